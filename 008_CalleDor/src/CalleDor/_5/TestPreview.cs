/*
 * Preview form. Its constructor clears b first and then calls a.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
    partial class TestPreview : Form
    {
        public TestPreview()
        {
            b = null;
            a();
        }
    }
}
