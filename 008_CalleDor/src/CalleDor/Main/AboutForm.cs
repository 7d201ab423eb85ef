/*
 * Builds the about dialog: sets components to null, then calls InitializeComponent to build the
 * form.
 */
using System.Windows.Forms;

namespace CalleDor.Main
{
	internal partial class AboutForm : Form
	{
		public AboutForm()
		{
			this.components = null;
			this.InitializeComponent();
        }
    }
}
