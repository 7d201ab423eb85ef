// Stand-in for the VLC video player panel that 008's advisor names VideoPlayer (its wizard step's
// message area and the video test window). No video is played: the panel shows the title and the
// message, or the video id, it is given.
using System.Drawing;
using System.Windows.Forms;

namespace CalleDor._5
{
    public class VideoPlayer : Panel
    {
        private readonly Label TitleLabel = new Label { Dock = DockStyle.Top, Height = 20, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        private readonly Label MessageLabel = new Label { Dock = DockStyle.Fill };
        public VideoPlayer() { Controls.Add(MessageLabel); Controls.Add(TitleLabel); }
        public void Reset() { TitleLabel.Text = ""; MessageLabel.Text = ""; }
        public void ShowMessage(string message, string title, bool isVideo) { TitleLabel.Text = title; MessageLabel.Text = message; }
        public void InitVlcPlayer(string id, string language, bool autoPlay) { ShowMessage(id, language, true); }
    }
}
