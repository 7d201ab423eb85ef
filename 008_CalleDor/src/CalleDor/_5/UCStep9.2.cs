/*
 * ResetOpponents resets the OpponentSettings object that it reaches through frmOpponentsConfig.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal class UCStep9 : UserControl
	{
		internal void ResetOpponents()
		{
			frmOpponentsConfig.OpponentSettings.Reset();
        }
    }
}
