/*
 * Builds the report dialog: sets components to null, then calls InitializeComponent.
 */
using System.Resources;
using System.Windows.Forms;
namespace CalleDor.Main
{
	internal partial class ReportForm : Form
	{
		public ReportForm()
		{
			this.components = null;
			this.InitializeComponent();
        }
    }
}
