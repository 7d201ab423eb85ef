// Stand-in for DotNetBar's Controls.GroupPanel: a Panel painting its ElementStyle background and border,
// with its Text as a title; and Controls.ProgressBarX, ComboBoxEx, DataGridViewX over the WinForms ones.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public partial class GroupPanel : Panel
    {
        public GroupPanel() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true); }

        public Color CanvasColor { get; set; } = SystemColors.Control;
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public bool DrawTitleBox { get; set; } = true;
        public bool IsShadowEnabled { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        [System.ComponentModel.Browsable(true)]
        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0) return;
            Graphics g = e.Graphics;
            Color c1 = Style.BackColor.IsEmpty ? BackColor : Style.BackColor;
            Color c2 = Style.BackColor2.IsEmpty ? c1 : Style.BackColor2;
            using (var b = new LinearGradientBrush(r, c1, c2, Style.BackColorGradientAngle)) g.FillRectangle(b, r);
            if (Style.BorderTop != eStyleBorderType.None || Style.BorderBottom != eStyleBorderType.None)
                using (var p = new Pen(Style.BorderColor.IsEmpty ? SystemColors.ControlDark : Style.BorderColor))
                    g.DrawRectangle(p, 0, 0, r.Width - 1, r.Height - 1);
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(g, Text, Style.Font ?? Font, new Rectangle(4, 2, r.Width - 8, Font.Height + 4),
                    Style.TextColor.IsEmpty ? ForeColor : Style.TextColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    public partial class ProgressBarX : ProgressBar
    {
        public eDotNetBarStyle ColorTable { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool TextVisible { get; set; }
        public System.Drawing.Color ChunkColor { get; set; }
        public System.Drawing.Color ChunkColor2 { get; set; }
    }

    public partial class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }
        public string WatermarkText { get; set; }
        public System.Drawing.Color FocusHighlightColor { get; set; }
    }

    public partial class DataGridViewX : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; } = true;
    }
}
