// Stand-in for the DevComponents DotNetBar enumerations the plug-ins set on its controls.
namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { OfficeXP, Office2000, VS2005, Office2003, Office2007, StyleManagerControlled }
    public enum eStyle { Office2007Blue, Office2007Silver, Office2007Black, Office2007VistaGlass }
    public enum eBorderType { None, SingleLine, DoubleLine, Sunken, Raised, Etched, Bump }
    public enum eStyleBorderType { None, Solid, Dash, Dot, DashDot, DashDotDot, Double, Etched }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eCornerType { Inherit, Square, Rounded, Diagonal }
    public enum eGradientType { Linear, Radial }
    public enum eButtonColor { Flat, BlueWithBackground, OrangeWithBackground, Office2007WithBackground, MagentaWithBackground }
    public enum eTabItemColor { Default, Blue, Yellow, Green, Red, Purple, Orange }
    public enum eCollapseDirection { TopToBottom, BottomToTop, LeftToRight, RightToLeft }
    public enum eSplitterStyle { Default, Office2003, Office2007, Mozilla }
    public enum eScrollBarAppearance { Default, ApplicationScroll }
    public enum eBubbleButtonAlignment { Top, Bottom }
    public enum eColorSchemePart
    {
        None, BarBackground, BarBackground2, BarDockedBorder, ButtonPressedBackground, ItemBorder, ItemHotBackground,
        ItemPressedBackground, ItemPressedBackground2, ItemText, MenuUnusedSide, PanelBackground, PanelBackground2,
        PanelBorder, PanelText
    }
}
