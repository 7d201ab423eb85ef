/*
 * ResetSteps resets stepSettings first, then calls UpdateControls so the controls show the reset
 * values.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class UCStep6 : UserControl
	{
		internal void ResetSteps()
		{
			stepSettings.Reset();
			UpdateControls();
        }
    }
}
