// Stands in for the missing Resources.resx: placeholder scan-button images (stop while a scan runs, scan
// otherwise), blank but for a border and the image's name.
using System.Drawing;

namespace Scanner.Properties
{
    internal static class Resources
    {
        internal static Bitmap stop { get { return Placeholder("stop"); } }
        internal static Bitmap scan { get { return Placeholder("scan"); } }

        private static Bitmap Placeholder(string name)
        {
            Bitmap image = new Bitmap(32, 32);
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
            using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.DrawRectangle(Pens.Black, 0, 0, 31, 31);
                g.DrawString(name, font, Brushes.Black, new RectangleF(0, 0, 32, 32), centre);
            }
            return image;
        }
    }
}
