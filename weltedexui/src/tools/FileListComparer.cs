using System;
#if NET20
using NET20Compatibility;
#endif
namespace weltedex.ui.tools
{
    public class FileListComparer : System.Collections.IComparer
    {
        public FileListComparer()
        {
        }
        public int Compare(System.Object x, System.Object y)
        {
            String sX = (String)x;
            String sY = (String)y;
            return String.Compare(sX, sY);
        }
    }
}
