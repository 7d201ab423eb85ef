/*
 * Builds the status window through an internal constructor: sets components to null, then calls
 * InitializeComponent.
 */
using System.Windows.Forms;

namespace CalleDor.Main
{
	internal partial class StatusForm : Form
	{
		internal StatusForm()
		{
			components = null;
			this.InitializeComponent();
		}
	}
}
