/*
 * ResetAdvanced restores the advanced settings by calling Reset on advancedSettings.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class UCStep2Advanced : UserControl
	{
		internal void ResetAdvanced()
		{
			advancedSettings.Reset();
        }
    }
}
