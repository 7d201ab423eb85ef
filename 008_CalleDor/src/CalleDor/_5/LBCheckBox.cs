/*
 * User control whose constructor sets nk false and nl null before calling b.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    partial class LBCheckBox : UserControl
    {
        public LBCheckBox()
        {
            nk = false;
            nl = null;

            b();
        }
    }
}
