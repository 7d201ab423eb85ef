/*
 * Builds the tester window with an empty log, isRunning true and no worker, then calls
 * InitializeComponent.
 */
using System.Windows.Forms;

namespace ZalvoTraTester
{
	internal partial class TesterForm : Form
	{
		public TesterForm()
		{
			logText = "";
			isRunning = true;
			worker = null;
			this.InitializeComponent();
		}
    }
}
