/*
 * Info message form. Its constructor sets b to null and then calls a.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    partial class InfoMessage : Form
    {
        public InfoMessage()
        {
            b = null;
            a();
        }
    }
}
