/*
 * Progress form. The constructor is internal, so only this assembly can create it. It clears b and
 * then calls pt.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    partial class ProgressDialog : Form
    {
        internal ProgressDialog()
        {
            this.b = null;
            pt();
        }
    }
}
