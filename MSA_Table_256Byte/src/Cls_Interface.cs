/*
 * Provides a static factory that returns a new MSA_Table_256Byte made with its parameterless
 * constructor.
 */
namespace MSA_Table_256Byte
{
    class Cls_Interface
    {
        public static MSA_Table_256Byte Create()
        {
            MSA_Table_256Byte msa_table = new MSA_Table_256Byte();
            return msa_table;
        }
    }
}
