/*
 * Help window form. Its constructor sets b to null before handing control to a.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    partial class HelpDialog : Form
    {
        public HelpDialog()
        {
            this.b = null;
            this.a();
        }
    }
}
