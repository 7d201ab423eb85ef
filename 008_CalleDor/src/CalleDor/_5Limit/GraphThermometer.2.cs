/*
 * RequestRedraw sets shouldDraw before calling Refresh, so the repaint that Refresh forces sees
 * the flag already set.
 */
using System.Windows.Forms;

namespace CalleDor._5Limit
{
	internal partial class GraphThermometer : UserControl
	{
		internal void RequestRedraw()
		{
			shouldDraw = true;
			this.Refresh();
		}
	}
}
