/*
 * Wizard host control that can close the application through the main form of
 * UCStep2Advanced.Current, or reset stepNavigator and then show the first step.
 */
using CalleDor._5;
using System.Windows.Forms;

namespace CalleDor.Main
{
	public partial class Mainf : UserControl
	{
		public void CloseZalvoTra()
		{
			UCStep2Advanced.Current.MainForm.CloseApplication();
		}

		internal void ResetMain()
		{
			stepNavigator.Reset();
			this.ShowFirstStep();
		}
    }
}
