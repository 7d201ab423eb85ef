/*
 * Settings form. Its constructor sets b to null and then calls a, in that fixed order.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    partial class SettingsDialog : Form
    {
        public SettingsDialog()
        {
            this.b = null;
            this.a();
        }
    }
}
