/*
 * Base dialog form. The constructor clears nn and oe before calling a, so a sees both reset.
 * HideControl hides nq and throws if nq is null.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    partial class BaseDialog : Form
    {
        public BaseDialog()
        {
            nn = null;
            oe = false;
            this.a();
        }

        public void HideControl()
        {
            nq.Hide();
        }
    }
}
