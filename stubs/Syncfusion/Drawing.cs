// Stand-in for Syncfusion.Drawing's BrushInfo: a solid colour or a gradient over several colours,
// turned into a GDI+ brush for a given rectangle.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Syncfusion.Drawing
{
    public enum GradientStyle { ForwardDiagonal, BackwardDiagonal }

    public partial class BrushInfo
    {
        private readonly GradientStyle style;
        private readonly Color[] colors;

        public BrushInfo(Color color) { colors = new[] { color }; }
        public BrushInfo(GradientStyle style, Color from, Color to) : this(style, new[] { from, to }) { }
        public BrushInfo(GradientStyle style, Color[] colors) { this.style = style; this.colors = colors; }

        /// <summary>The first colour: the one a line drawn with this brush takes.</summary>
        public Color BackColor { get { return colors.Length > 0 ? colors[0] : Color.Empty; } }

        public Brush CreateBrush(Rectangle bounds)
        {
            if (colors.Length < 2 || bounds.Width <= 0 || bounds.Height <= 0) return new SolidBrush(BackColor);
            var brush = new LinearGradientBrush(bounds, colors[0], colors[colors.Length - 1],
                style == GradientStyle.ForwardDiagonal ? LinearGradientMode.ForwardDiagonal : LinearGradientMode.BackwardDiagonal);
            if (colors.Length > 2)
            {
                var blend = new ColorBlend(colors.Length) { Colors = colors, Positions = new float[colors.Length] };
                for (int i = 0; i < colors.Length; i++) blend.Positions[i] = (float)i / (colors.Length - 1);
                brush.InterpolationColors = blend;
            }
            return brush;
        }
    }
}
