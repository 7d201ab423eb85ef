/*
 * Builds the history window with isLoaded set to false before InitializeComponent, and lets
 * callers hide its overlay panel through HideOverlay.
 */
using Npgsql;
using System.Windows.Forms;
namespace CalleDor.Main
{
	internal partial class HistoryForm : Form
	{
		public HistoryForm()
		{
			components = null;
			isLoaded = false;
			this.InitializeComponent();
		}
		public void HideOverlay()
		{
			overlayPanel.Hide();
        }
    }
}
