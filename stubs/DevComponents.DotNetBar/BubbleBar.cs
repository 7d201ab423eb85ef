// Stand-in for DotNetBar's BubbleBar, BubbleBarTab and BubbleButton: a strip that draws the selected
// tab's buttons (their images) in a row and raises a button's Click when it is clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public partial class BubbleButton : Component
    {
        public Image Image { get; set; }
        public Image ImageLarge { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string TagString { get; set; }
        public string TooltipText { get; set; }
        public bool Enabled { get; set; } = true;
        public event EventHandler Click;
        internal void PerformClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    public partial class BubbleButtonCollection : List<BubbleButton> { }

    public partial class BubbleBarTab : Component
    {
        public BubbleBarTab() { }
        public BubbleBarTab(IContainer container) { container?.Add(this); }
        public BubbleButtonCollection Buttons { get; } = new BubbleButtonCollection();
        public string Name { get; set; }
        public string Text { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color TextColor { get; set; }
        public Color DarkBorderColor { get; set; }
        public Color LightBorderColor { get; set; }
        public eTabItemColor PredefinedColor { get; set; }
    }

    public partial class TabColors
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
    }

    public partial class BubbleBar : Control, ISupportInitialize
    {
        public BubbleBar() { SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true); }

        public eBubbleButtonAlignment Alignment { get; set; }
        public bool AntiAlias { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle ButtonBackAreaStyle { get; } = new ElementStyle();
        public Size ImageSizeNormal { get; set; } = new Size(24, 24);
        public Size ImageSizeLarge { get; set; } = new Size(48, 48);
        public string LicenseKey { get; set; }
        public TabColors MouseOverTabColors { get; } = new TabColors();
        public TabColors SelectedTabColors { get; } = new TabColors();
        public List<BubbleBarTab> Tabs { get; } = new List<BubbleBarTab>();
        public BubbleBarTab SelectedTab { get; set; }
        public Font TooltipFont { get; set; }
        public Color TooltipTextColor { get; set; }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        private Rectangle ButtonBounds(int i)
        {
            int y = Alignment == eBubbleButtonAlignment.Top ? 0 : Math.Max(0, Height - ImageSizeNormal.Height);
            return new Rectangle(i * (ImageSizeNormal.Width + 4), y, ImageSizeNormal.Width, ImageSizeNormal.Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (SelectedTab == null) return;
            for (int i = 0; i < SelectedTab.Buttons.Count; i++)
            {
                Rectangle r = ButtonBounds(i);
                if (SelectedTab.Buttons[i].Image != null) e.Graphics.DrawImage(SelectedTab.Buttons[i].Image, r);
                else e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (SelectedTab == null) return;
            for (int i = 0; i < SelectedTab.Buttons.Count; i++)
                if (ButtonBounds(i).Contains(e.Location) && SelectedTab.Buttons[i].Enabled) SelectedTab.Buttons[i].PerformClick();
        }
    }
}
