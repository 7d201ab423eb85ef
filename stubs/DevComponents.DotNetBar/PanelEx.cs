// Stand-in for DotNetBar's PanelEx: a Panel that paints its Style (two-colour gradient, border, text).
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public partial class PanelEx : Panel
    {
        public PanelEx() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true); }

        public Color CanvasColor { get; set; } = SystemColors.Control;
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();

        [Browsable(true)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintStyle(e.Graphics, ClientRectangle, Style, Text, Font, BackColor, ForeColor);
        }

        internal static void PaintStyle(Graphics g, Rectangle r, ItemStyle s, string text, Font font, Color back, Color fore)
        {
            if (r.Width <= 0 || r.Height <= 0) return;
            Color c1 = s.BackColor1.Resolve(back), c2 = s.BackColor2.Resolve(c1);
            using (var b = new LinearGradientBrush(r, c1, c2, s.GradientAngle)) g.FillRectangle(b, r);
            if (s.BackgroundImage != null) g.DrawImage(s.BackgroundImage, r.X, r.Y, s.BackgroundImage.Width, s.BackgroundImage.Height);
            if (s.Border != eBorderType.None)
                using (var p = new Pen(s.BorderColor.Resolve(SystemColors.ControlDark), s.BorderWidth))
                    g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
            if (!string.IsNullOrEmpty(text))
                using (var sf = new StringFormat { Alignment = s.Alignment, LineAlignment = s.LineAlignment })
                using (var tb = new SolidBrush(s.ForeColor.Resolve(fore)))
                {
                    if (!s.WordWrap) sf.FormatFlags = StringFormatFlags.NoWrap;
                    g.DrawString(text, s.Font ?? font, tb, r, sf);
                }
        }
    }

    // ExpandablePanel: a PanelEx with a title bar that collapses the panel to the title when clicked.
    public partial class ExpandablePanel : PanelEx
    {
        private bool expanded = true;
        private int fullHeight;

        public ItemStyle TitleStyle { get; } = new ItemStyle();
        public ItemStyle TitleStyleMouseOver { get; } = new ItemStyle();
        public ItemStyle TitleStyleMouseDown { get; } = new ItemStyle();
        public int TitleHeight { get; set; } = 26;
        public Rectangle ExpandedBounds { get; set; }
        public string TitleText { get { return Text; } set { Text = value; } }
        public eCollapseDirection CollapseDirection { get; set; }
        public bool ExpandButtonVisible { get; set; } = true;
        public bool ExpandOnTitleClick { get; set; }
        public bool HideControlsWhenCollapsed { get; set; }
        public event System.EventHandler ExpandedChanged;

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                expanded = value;
                if (!value) { fullHeight = Height; Height = TitleHeight; }
                else if (fullHeight > 0) Height = fullHeight;
                if (HideControlsWhenCollapsed) foreach (Control c in Controls) c.Visible = value;
                ExpandedChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < TitleHeight && (ExpandOnTitleClick || ExpandButtonVisible)) Expanded = !Expanded;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintStyle(e.Graphics, ClientRectangle, Style, null, Font, BackColor, ForeColor);
            PaintStyle(e.Graphics, new Rectangle(0, 0, Width, System.Math.Min(TitleHeight, Height)), TitleStyle, Text, Font, BackColor, ForeColor);
        }
    }
}
