/*
 * Custom radio button control that starts unchecked, with isChecked false before
 * InitializeComponent runs.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class LBRadioButton : UserControl
	{
		public LBRadioButton()
		{
			components = null;
			isChecked = false;
			InitializeComponent();
		}
    }
}
