/*
 * RefreshSummary calls b on frmTroubleConfig's static bcb, the same call RefreshTrouble makes as
 * its first step.
 */
using System.Windows.Forms;
using CalleDor._5;
using CalleDor._5.Step_4;

namespace CalleDor._5
{
    class UCStep5 : UserControl
    {
        internal void RefreshSummary()
        {
            frmTroubleConfig.bcb.b();
        }
    }
}
