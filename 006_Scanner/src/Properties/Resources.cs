// Stands in for the missing Resources.resx: blank scan-button images (stop while a scan runs, scan otherwise).
using System.Drawing;

namespace Scanner.Properties
{
    internal static class Resources
    {
        internal static Bitmap stop { get { return new Bitmap(32, 32); } }
        internal static Bitmap scan { get { return new Bitmap(32, 32); } }
    }
}
