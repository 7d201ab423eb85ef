/*
 * Custom check box control that starts unchecked, with isChecked false before InitializeComponent
 * runs.
 */
using System.Windows.Forms;
namespace CalleDor._5
{
	internal partial class LBCheckBox : UserControl
	{
		public LBCheckBox()
		{
			isChecked = false;
			components = null;
			InitializeComponent();
        }
    }
}
