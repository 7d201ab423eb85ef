/*
 * Builds the options dialog: sets components to null, then calls InitializeComponent.
 */
using System.Windows.Forms;

namespace CalleDor.Main
{
	internal partial class OptionsForm : Form
	{
		public OptionsForm()
		{
			this.components = null;
			this.InitializeComponent();
		}
	}
}
