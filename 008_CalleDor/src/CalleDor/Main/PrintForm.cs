/*
 * Builds the print dialog: sets components to null, then calls InitializeComponent.
 */
using System.Windows.Forms;
using BelteLin;

namespace CalleDor.Main
{
	internal partial class PrintForm : Form
	{
		public PrintForm()
		{
			this.components = null;
			this.InitializeComponent();
        }
    }
}
