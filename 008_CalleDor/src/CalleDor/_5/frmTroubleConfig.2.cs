/*
 * ApplyTroubleSettings resets TroubleSettings, then calls UpdateControls so the form shows the
 * reset values.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class frmTroubleConfig : Form
	{
		internal void ApplyTroubleSettings()
		{
			TroubleSettings.Reset();
			UpdateControls();
        }
    }
}
