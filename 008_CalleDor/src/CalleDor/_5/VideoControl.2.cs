using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class VideoControl : UserControl
	{
		private sealed class VideoState
		{
			public VideoState()
			{
			}
        }

        // The tutorial-movie area of each wizard step (007's wizard calls Load and Stop). The movies stream
        // from the vendor's site, which is not reached here: the control shows which movie and playlist
        // it was given.
        private readonly Label caption = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

        public VideoControl()
        {
            BackColor = System.Drawing.Color.Black;
            caption.ForeColor = System.Drawing.Color.White;
            Controls.Add(caption);
        }

        public void Load(string link, string playlistUrl, bool autoPlay)
        {
            caption.Text = link + "\n" + playlistUrl;
        }

        public void Stop() { }
    }
}
