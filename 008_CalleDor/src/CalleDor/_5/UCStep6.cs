/*
 * RefreshPanels calls b on hu first and then j on this control.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    partial class UCStep6 : UserControl
    {
        internal void RefreshPanels()
        {
            hu.b();
            this.j();
        }
    }
}
