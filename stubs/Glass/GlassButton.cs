// Stand-in for the Glass button control library (Glass.GlassButton): a Button painted with a
// shine over its upper half, an outer border, and a glow while the mouse is over it.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Glass
{
    public partial class GlassButton : Button
    {
        private bool hot;

        public Color GlowColor { get; set; } = Color.FromArgb(141, 189, 255);
        public Color ShineColor { get; set; } = Color.White;
        public Color OuterBorderColor { get; set; } = Color.White;
        public bool FadeOnFocus { get; set; }

        protected override void OnMouseEnter(System.EventArgs e) { hot = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(System.EventArgs e) { hot = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            g.Clear(Parent != null ? Parent.BackColor : BackColor);
            using (var back = new SolidBrush(BackColor)) g.FillRectangle(back, r);
            if (BackgroundImage != null) g.DrawImage(BackgroundImage, r);
            Rectangle top = new Rectangle(r.X, r.Y, r.Width, System.Math.Max(1, r.Height / 2));
            using (var shine = new LinearGradientBrush(top, Color.FromArgb(150, ShineColor), Color.FromArgb(30, ShineColor), LinearGradientMode.Vertical))
                g.FillRectangle(shine, top);
            if (hot || (FadeOnFocus && Focused))
                using (var glow = new SolidBrush(Color.FromArgb(90, GlowColor))) g.FillRectangle(glow, r);
            if (Image != null)
                g.DrawImage(Image, (r.Width - Image.Width) / 2, (r.Height - Image.Height) / 2, Image.Width, Image.Height);
            TextRenderer.DrawText(g, Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            using (var pen = new Pen(OuterBorderColor)) g.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
        }
    }
}
