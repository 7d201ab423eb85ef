/*
 * ResetTroubleSettings resets the TroubleSettings object that it reaches through frmTroubleConfig.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal class UCStep5 : UserControl
	{
		internal void ResetTroubleSettings()
		{
			frmTroubleConfig.TroubleSettings.Reset();
		}
	}
}
