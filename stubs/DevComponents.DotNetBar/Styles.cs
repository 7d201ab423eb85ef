// Stand-in for the DotNetBar style objects: ItemStyle (PanelEx/ExpandablePanel, with ColorEx colours)
// and ElementStyle (GroupPanel, ButtonX backgrounds). They hold what the code sets; the controls paint from them.
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public partial class ColorEx
    {
        public Color Color { get; set; } = Color.Empty;
        public eColorSchemePart ColorSchemePart { get; set; }
        public int Alpha { get; set; } = 255;
        // A scheme part stands for a plain system colour here.
        public Color Resolve(Color fallback)
        {
            if (!Color.IsEmpty) return Color;
            switch (ColorSchemePart)
            {
                case eColorSchemePart.None: return fallback;
                case eColorSchemePart.PanelText: case eColorSchemePart.ItemText: return SystemColors.ControlText;
                case eColorSchemePart.PanelBorder: case eColorSchemePart.ItemBorder: case eColorSchemePart.BarDockedBorder: return SystemColors.ControlDark;
                default: return SystemColors.Control;
            }
        }
    }

    public partial class ItemStyle
    {
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int BorderWidth { get; set; } = 1;
        public int GradientAngle { get; set; }
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public StringAlignment LineAlignment { get; set; } = StringAlignment.Center;
        public bool WordWrap { get; set; }
        public Font Font { get; set; }
        public Image BackgroundImage { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
    }

    public partial class ElementStyle
    {
        public string Class { get; set; } = "";
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackColor2 { get; set; } = Color.Empty;
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eGradientType BackColorGradientType { get; set; }
        public int BackColorGradientAngle { get; set; }
        public Image BackgroundImage { get; set; }
        public Color BorderColor { get; set; } = Color.Empty;
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; } = eStyleTextAlignment.Center;
        public Color TextColor { get; set; } = Color.Empty;
        public eColorSchemePart TextColorSchemePart { get; set; }
        public Color TextShadowColor { get; set; } = Color.Empty;
        public Point TextShadowOffset { get; set; }
        public Font Font { get; set; }
    }
}
