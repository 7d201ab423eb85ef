/*
 * Confirmation form. Its constructor sets b to null first and only then calls a.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    partial class ConfirmDialog : Form
    {
        public ConfirmDialog()
        {
            this.b = null;
            this.a();
        }
    }
}
