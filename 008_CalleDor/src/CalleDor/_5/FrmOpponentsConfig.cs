/*
 * RefreshOpponents calls b on tb first and then b on this form, in that order.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
    partial class frmOpponentsConfig : Form
    {
        internal void RefreshOpponents()
        {
            tb.b();
            this.b();
        }
    }
}
