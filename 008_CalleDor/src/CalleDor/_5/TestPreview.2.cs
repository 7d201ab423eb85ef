/*
 * Builds the TestPreview form: sets components to null, then calls InitializeComponent.
 */
using System.Windows.Forms;
namespace CalleDor._5
{
	internal partial class TestPreview : Form
	{
		public TestPreview()
		{
			components = null;
			InitializeComponent();
		}
	}
}
