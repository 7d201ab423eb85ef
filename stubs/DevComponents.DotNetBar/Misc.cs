// Stand-in for DotNetBar's ExpandableSplitter (a Splitter that collapses its neighbour on double-click),
// VScrollBarAdv (a VScrollBar), StyleManager (holds the chosen style) and Editors.ComboItem (a combo entry).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public partial class ExpandableSplitter : Splitter
    {
        public Control ExpandableControl { get; set; }
        public bool ExpandActionDoubleClick { get; set; }
        public bool Expanded { get; set; } = true;
        public eSplitterStyle Style { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (!ExpandActionDoubleClick || ExpandableControl == null) return;
            Expanded = !Expanded;
            ExpandableControl.Visible = Expanded;
        }
    }

    public partial class VScrollBarAdv : VScrollBar
    {
        public eScrollBarAppearance Appearance { get; set; }
    }

    public partial class StyleManager : Component
    {
        public StyleManager() { }
        public StyleManager(IContainer container) { container?.Add(this); }
        public eStyle ManagerStyle { get; set; }
        public Color ManagerColorTint { get; set; }
    }
}

namespace DevComponents.Editors
{
    public partial class ComboItem
    {
        public string Text { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public override string ToString() { return Text; }
    }
}
