/*
 * About window form. Its constructor sets b to null before calling a, so a sees b empty.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    partial class AboutDialog : Form
    {
        public AboutDialog()
        {
            this.b = null;
            this.a();
        }
    }
}
