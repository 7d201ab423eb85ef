/*
 * Switch control. Its constructor sets _is6Max true and MoveSliderRight false and clears
 * components. It then calls InitializeComponent and a in that order, so both see those starting
 * values.
 */
using DotNetBarLM;
using System.Windows.Forms;

namespace CalleDor._5.Step_1
{
    internal partial class FR6MaxSwitch : UserControl
    {
        public FR6MaxSwitch()
        {
            _is6Max = true;
            MoveSliderRight = false;
            components = null;
            InitializeComponent();
            a();
        }
    }
}
