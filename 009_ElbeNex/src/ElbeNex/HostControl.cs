using System.Drawing;
using System.Windows.Forms;

namespace ElbeNex
{
    /// <summary>The toggle button of the tab strip and dialogs: On marks the selected one.</summary>
    public class HostControl : Button
    {
        private bool on;
        private ToolTip helpTip;

        public bool On
        {
            get { return on; }
            set { on = value; BackColor = value ? Color.Khaki : SystemColors.Control; }
        }

        /// <summary>True when a click would change the selection, i.e. the button is not on yet.</summary>
        public bool IsChanged { get { return !on; } }

        public void SetHelpText(string text)
        {
            if (helpTip == null) helpTip = new ToolTip();
            helpTip.SetToolTip(this, text);
        }
    }
}
