/*
 * Error window form. The constructor clears b and then calls a, in that order.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    partial class ErrorDialog : Form
    {
        public ErrorDialog()
        {
            this.b = null;
            this.a();
        }
    }
}
