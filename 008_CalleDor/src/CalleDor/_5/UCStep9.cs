/*
 * RefreshOptions calls b on frmOpponentsConfig's static tb, matching the first step of
 * RefreshOpponents.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    class UCStep9 : UserControl
    {
        internal void RefreshOptions()
        {
            frmOpponentsConfig.tb.b();
        }
    }
}
