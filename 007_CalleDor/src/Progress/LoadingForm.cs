using System.Drawing;
using System.Windows.Forms;

namespace Progress
{
    /// <summary>Small borderless "loading" window shown while a report or hand list loads.</summary>
    internal class LoadingForm : Form
    {
        private readonly Label label;
        private readonly ProgressBar bar;

        public LoadingForm(bool busy)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new Size(200, 60);
            label = new Label { Text = "Loading...", Dock = DockStyle.Top, TextAlign = ContentAlignment.MiddleCenter, Height = 30 };
            bar = new ProgressBar { Dock = DockStyle.Bottom, Height = 20 };
            Controls.Add(bar); Controls.Add(label);
            SetBusy(busy);
        }

        /// <summary>Busy shows a running marquee; otherwise the bar stands still.</summary>
        public void SetBusy(bool busy) { bar.Style = busy ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks; }

        public void SetMode(bool busy) { SetBusy(busy); }
    }
}
