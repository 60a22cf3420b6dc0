/*
 * Creates and returns a new Records_Repeat instance on each call.
 */
namespace Records_Repeat
{
    class Cls_Interface
    {
        public Records_Repeat Create()
        {
            Records_Repeat CreateRecords = new Records_Repeat();
            return CreateRecords;
        }
    }
}
