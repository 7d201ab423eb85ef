// Colour in hue/saturation/lightness (missing from the sources), written from its callers:
// HslColor.FromColor(c).Darken(x)/.Lighten(x).ToColor().
using System;
using System.Windows.Media;

namespace DorviNia
{
    public struct HslColor
    {
        public double H, S, L;   // H in degrees [0,360), S and L in [0,1]
        public byte A;

        public static HslColor FromColor(Color c) { return FromArgb(c.A, c.R, c.G, c.B); }

        public Color ToColor()
        {
            byte[] argb = ToArgb();
            return Color.FromArgb(argb[0], argb[1], argb[2], argb[3]);
        }

        public static HslColor FromArgb(byte a, byte red, byte green, byte blue)
        {
            double r = red / 255.0, g = green / 255.0, b = blue / 255.0;
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), d = max - min;
            var hsl = new HslColor { A = a, L = (max + min) / 2 };
            if (d > 0)
            {
                hsl.S = hsl.L > 0.5 ? d / (2 - max - min) : d / (max + min);
                double h = max == r ? (g - b) / d + (g < b ? 6 : 0) : max == g ? (b - r) / d + 2 : (r - g) / d + 4;
                hsl.H = h * 60;
            }
            return hsl;
        }

        /// <summary>{A, R, G, B}.</summary>
        public byte[] ToArgb()
        {
            double q = L < 0.5 ? L * (1 + S) : L + S - L * S, p = 2 * L - q, h = H / 360;
            return new[] { A, Channel(p, q, h + 1 / 3.0), Channel(p, q, h), Channel(p, q, h - 1 / 3.0) };
        }

        static byte Channel(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            double v = t < 1 / 6.0 ? p + (q - p) * 6 * t : t < 0.5 ? q : t < 2 / 3.0 ? p + (q - p) * (2 / 3.0 - t) * 6 : p;
            return (byte)Math.Round(v * 255);
        }

        /// <summary>Lightness lowered by the given amount (0..1), kept within range.</summary>
        public HslColor Darken(double amount) { var c = this; c.L = Math.Max(0, L - amount); return c; }

        public HslColor Lighten(double amount) { var c = this; c.L = Math.Min(1, L + amount); return c; }
    }
}
