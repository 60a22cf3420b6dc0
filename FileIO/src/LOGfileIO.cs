/*
 * Declares an empty class, LOGfileIO, with no members in the FileIO namespace.
 */
namespace FileIO
{
    public class LOGfileIO
    {
    }
}
