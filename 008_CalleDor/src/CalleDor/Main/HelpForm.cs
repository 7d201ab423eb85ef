/*
 * Builds the help dialog: components is set to null before InitializeComponent runs and creates
 * the form's contents.
 */
using KeyGenerateClassLibrary;
using CalleDor._5;
using CalleDor._5.Step_1;
using System.Windows.Forms;

namespace CalleDor.Main
{
	internal partial class HelpForm : Form
	{
		public HelpForm()
		{
			this.components = null;
			this.InitializeComponent();
		}
    }
}
