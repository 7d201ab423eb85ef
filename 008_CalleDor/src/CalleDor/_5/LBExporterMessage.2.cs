/*
 * Builds the export message form through an internal constructor: sets components to null, then
 * calls InitializeComponent.
 */
using System.Resources;
using System.Windows.Forms;
namespace CalleDor._5
{
	internal partial class LBExporterMessage : Form
	{
		internal LBExporterMessage()
		{
			components = null;
			InitializeComponent();
		}
	}
}
