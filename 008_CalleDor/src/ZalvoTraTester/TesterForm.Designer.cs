// The lost designer half of the code's own test host: a window holding the advisor control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalvoTraTester
{
    internal partial class TesterForm
    {
        private string logText;
        private bool isRunning;
        private BackgroundWorker worker;
        internal CalleDor._.Mainf zalvoTra;

        private void InitializeComponent()
        {
            zalvoTra = new CalleDor._.Mainf { Dock = DockStyle.Fill };
            Text = "ZalvoTra Tester";
            ClientSize = new Size(1100, 760);
            Controls.Add(zalvoTra);
        }
    }
}
