/*
 * Login form. Its constructor sets pb to an empty string and pc to null before calling a.
 */
using System.Windows.Forms;

namespace CalleDor.Forms
{
    partial class LoginDialog : Form
    {
        public LoginDialog()
        {
            pb = "";
            pc = null;
            this.a();
        }
    }
}
