using System.Drawing;
using System.Windows.Forms;

namespace CalleDor._5
{
    /// <summary>
    /// The tutorial-movie area of each wizard step. The movies stream from the vendor's site, which is not
    /// reached here: the control keeps and shows which movie and playlist it was given.
    /// </summary>
    internal class VideoControl : UserControl
    {
        private readonly Label caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public string MovieLink { get; private set; }
        public string PlaylistUrl { get; private set; }
        public bool IsPlaying { get; private set; }

        public VideoControl()
        {
            BackColor = Color.Black;
            caption.ForeColor = Color.White;
            Controls.Add(caption);
        }

        public void Load(string link, string playlistUrl, bool autoPlay)
        {
            MovieLink = link;
            PlaylistUrl = playlistUrl;
            IsPlaying = autoPlay;
            caption.Text = link + "\n" + playlistUrl;
        }

        public void Stop() { IsPlaying = false; }
    }
}
