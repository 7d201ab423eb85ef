/*
 * Form whose constructor sets b to null before calling a.
 */
using System.Windows.Forms;
using System.Web;
using CalleDor._5;

namespace CalleDor._5
{
    partial class Temp : Form
    {
        public Temp()
        {
            b = null;
            a();
        }
    }
}
