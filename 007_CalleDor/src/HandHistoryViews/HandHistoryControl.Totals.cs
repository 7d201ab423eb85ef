using System.Windows.Forms;

namespace HandHistoryViews
{
    internal partial class HandHistoryControl : UserControl
    {
        /// <summary>Shows the loaded hands' count and sums (net, position, folded, gross) in the footer's first label.</summary>
        private void UpdateTotals(int handCount, double net, double position, double folded, double gross)
        {
            footerLabelOne.Text = handCount + " hands   net " + net.ToString("0.00") + "   position " + position.ToString("0.00")
                + "   folded " + folded.ToString("0.00") + "   gross " + gross.ToString("0.00");
        }
    }
}
