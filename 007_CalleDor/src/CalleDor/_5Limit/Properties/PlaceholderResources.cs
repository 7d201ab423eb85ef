using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace CalleDor._5Limit.Properties
{
    /// <summary>
    /// The images the code asks for were not shipped: every lookup gets a blank placeholder of the
    /// image's size (16x16 where it is not known), an icon for "$this.Icon", and for a text a
    /// placeholder built from its name.
    /// </summary>
    internal class PlaceholderResourceManager : ComponentResourceManager
    {
        // Cards31 is the card sheet PokerHandRecord cuts 30x42 cards from: 13 columns, 4 suits.
        private static readonly Dictionary<string, Size> Sizes = new Dictionary<string, Size> { { "Cards31", new Size(390, 168) } };

        public PlaceholderResourceManager(Type type) : base(type) { }

        public override object GetObject(string name, CultureInfo culture)
        {
            if (name.EndsWith("Icon", StringComparison.Ordinal)) return (Icon)SystemIcons.Application.Clone();
            Size size;
            if (!Sizes.TryGetValue(name, out size)) size = new Size(16, 16);
            return new Bitmap(size.Width, size.Height);
        }

        public override object GetObject(string name) { return GetObject(name, null); }

        // Texts that lived in the missing .resx: a placeholder built from the name.
        public override string GetString(string name, CultureInfo culture) { return "[res:" + name + "]"; }

        public override string GetString(string name) { return GetString(name, null); }
    }

    internal partial class Resources
    {
        internal static Bitmap back { get { return (Bitmap)ResourceManager.GetObject("back", resourceCulture); } }
        internal static Bitmap back_red { get { return (Bitmap)ResourceManager.GetObject("back_red", resourceCulture); } }
        internal static Bitmap video { get { return (Bitmap)ResourceManager.GetObject("video", resourceCulture); } }
        internal static Bitmap printer { get { return (Bitmap)ResourceManager.GetObject("printer", resourceCulture); } }
        internal static Bitmap BigBlind1 { get { return (Bitmap)ResourceManager.GetObject("BigBlind1", resourceCulture); } }
        internal static Bitmap Cards31 { get { return (Bitmap)ResourceManager.GetObject("Cards31", resourceCulture); } }
        internal static Bitmap Frame1 { get { return (Bitmap)ResourceManager.GetObject("Frame1", resourceCulture); } }
        internal static Bitmap Frame2 { get { return (Bitmap)ResourceManager.GetObject("Frame2", resourceCulture); } }
        internal static Bitmap Frame3 { get { return (Bitmap)ResourceManager.GetObject("Frame3", resourceCulture); } }
        internal static Bitmap Frame41 { get { return (Bitmap)ResourceManager.GetObject("Frame41", resourceCulture); } }
        internal static Bitmap Frame5 { get { return (Bitmap)ResourceManager.GetObject("Frame5", resourceCulture); } }
        internal static Bitmap ZALVOTRA_LOGO_3_copy { get { return (Bitmap)ResourceManager.GetObject("ZALVOTRA_LOGO_3_copy", resourceCulture); } }
    }
}
