/*
 * ApplyOpponentSettings resets OpponentSettings, then calls UpdateControls so the form shows the
 * reset values.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class frmOpponentsConfig : Form
	{
		internal void ApplyOpponentSettings()
		{
			OpponentSettings.Reset();
			UpdateControls();
        }
    }
}
