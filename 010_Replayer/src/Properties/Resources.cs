// Stands in for the missing Resources.resx of the replayer: blank images of the sizes the designer code gives.
using System.Drawing;

namespace Replayer.Properties
{
    internal static class Resources
    {
        private static Bitmap Blank(int width, int height) { return new Bitmap(width, height); }

        internal static Bitmap play { get { return Blank(21, 19); } }
        internal static Bitmap pbPause { get { return Blank(21, 19); } }
        internal static Bitmap pbFR { get { return Blank(19, 13); } }
        internal static Bitmap fr_gray { get { return Blank(19, 13); } }
        internal static Bitmap pbPrevious { get { return Blank(15, 15); } }
        internal static Bitmap previous_gray1 { get { return Blank(15, 15); } }
        internal static Bitmap next_button { get { return Blank(15, 15); } }
        internal static Bitmap next_gray1 { get { return Blank(15, 15); } }
        internal static Bitmap pbFF { get { return Blank(19, 13); } }
        internal static Bitmap ff_gray { get { return Blank(19, 13); } }
        internal static Bitmap remote_small { get { return Blank(150, 39); } }
    }
}
