/*
 * RedrawGraph sets shouldDraw before calling Refresh, so the synchronous repaint that Refresh
 * forces sees the flag already true.
 */
using System.Windows.Forms;

namespace CalleDor._5Limit
{
    partial class GraphThermometer : UserControl
    {
        internal void RedrawGraph()
        {
            shouldDraw = true;
            this.Refresh();
        }
    }
}
