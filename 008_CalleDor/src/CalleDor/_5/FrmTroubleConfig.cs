/*
 * RefreshTrouble calls b on bcb and, after it returns, calls c on this form.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    partial class frmTroubleConfig : Form
    {
        internal void RefreshTrouble()
        {
            bcb.b();
            this.c();
        }
    }
}
