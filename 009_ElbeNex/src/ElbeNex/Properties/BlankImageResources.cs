using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ElbeNex.Properties
{
    /// <summary>
    /// The plug-in's bitmaps are absent (and their names hidden): every image it asks for is a
    /// blank placeholder made here.
    /// </summary>
    internal class BlankImageResources : ResourceManager
    {
        public override object GetObject(string name, CultureInfo culture)
        {
            return new Bitmap(16, 16);
        }
    }
}
