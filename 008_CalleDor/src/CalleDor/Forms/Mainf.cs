/*
 * Main user control with two entry points. CloseZalvoTra reaches through the static chain
 * UCStep2Advanced.wf.wo and calls c on it. RefreshMain calls b on aju first and then i on this
 * control.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    public partial class Mainf : UserControl
    {
        public void CloseZalvoTra()
        {
            CalleDor._5.UCStep2Advanced.wf.wo.c();
        }

        internal void RefreshMain()
        {
            aju.b();
            this.i();
        }
    }
}
