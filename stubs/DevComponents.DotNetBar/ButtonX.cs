// Stand-in for DotNetBar's ButtonX and LabelX: a Button coloured after its ColorTable, a Label.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public partial class ButtonX : Button
    {
        private eButtonColor colorTable;

        public eDotNetBarStyle Style { get; set; }
        public string Tooltip { get; set; }

        public eButtonColor ColorTable
        {
            get { return colorTable; }
            set
            {
                colorTable = value;
                if (value == eButtonColor.OrangeWithBackground) BackColor = Color.FromArgb(255, 213, 140);
                else if (value == eButtonColor.BlueWithBackground) BackColor = Color.FromArgb(194, 217, 247);
                else if (value == eButtonColor.Office2007WithBackground) BackColor = Color.FromArgb(221, 231, 238);
            }
        }
    }

    public partial class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool WordWrap { get; set; }
        public StringAlignment TextLineAlignment { get; set; }
        public Color SingleLineColor { get; set; }
    }
}
