/*
 * Switch control that starts with _is6Max true and MoveSliderRight false; ApplySwitchState runs
 * after InitializeComponent, so it acts on the controls that InitializeComponent built.
 */
using System.Windows.Forms;

namespace CalleDor._5.Step_1
{
	internal partial class FR6MaxSwitch : UserControl
	{
		public FR6MaxSwitch()
		{
			components = null;
			_is6Max = true;
			MoveSliderRight = false;
			InitializeComponent();
			ApplySwitchState();
        }
    }
}
