/*
 * RefreshAdvanced calls Reload on advancedView so the view shows its data again.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class UCStep3Advanced : UserControl
	{
		internal void RefreshAdvanced()
		{
			advancedView.Reload();
		}
    }
}
