// Stand-in for streams.exe, the outside Windows tool that the main program runs once at its
// first start ("streams -s -d *.*": delete the alternate data streams, such as the downloaded-file
// mark, of every file in the program folder). This file system has no alternate data streams, so
// there is nothing to delete: it does nothing and exits with 0.
static class Program
{
    static int Main(string[] args)
    {
        return 0;
    }
}
