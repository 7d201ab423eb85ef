/*
 * User control whose constructor clears ays and sets ayv false before calling a.
 */
using System.Windows.Forms;
using CalleDor._5;

namespace CalleDor._5
{
    partial class LBRadioButton : UserControl
    {
        public LBRadioButton()
        {
            ays = null;
            ayv = false;
            a();
        }
    }
}
