// Stand-in for Syncfusion's SplashControl: shows SplashImage in a borderless, centred window for
// TimerInterval milliseconds, or until HideSplash is called.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public partial class SplashControl : Component
    {
        private Form splash;

        public Image SplashImage { get; set; }
        public int TimerInterval { get; set; } = 5000;
        /// <summary>The form that is activated when the splash goes away.</summary>
        public Form HostForm { get; set; }
        public bool IsShowing { get { return splash != null; } }

        public void ShowSplash()
        {
            if (splash != null) return;
            Size size = SplashImage != null ? SplashImage.Size : new Size(400, 300);
            splash = new Form
            {
                FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false, TopMost = true, ClientSize = size, BackgroundImage = SplashImage
            };
            var timer = new Timer { Interval = Math.Max(1, TimerInterval) };
            timer.Tick += (s, e) => { timer.Dispose(); HideSplash(); };
            splash.Show();
            timer.Start();
        }

        public void HideSplash()
        {
            Form f = splash;
            splash = null;
            if (f == null) return;
            f.Close();
            f.Dispose();
            if (HostForm != null && !HostForm.IsDisposed) HostForm.Activate();
        }
    }
}
