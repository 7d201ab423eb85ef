// The replayer control its hosts create (008's UCStep8), missing from the repository: the remote above
// the player summary. The hand XML's tag names are hidden strings in its callers, so ReplayHand reads
// the document (malformed text throws, as the callers expect) and goes no further than that.
using System.Windows.Forms;
using System.Xml;
using Replayer.Controls;

namespace Replayer
{
    public class UCReplayer : UserControl
    {
        public static int ApplicationID;

        private UCNewRemote remote = new UCNewRemote();
        private PlayerSummaryControl players = new PlayerSummaryControl();

        public UCReplayer()
        {
            remote.Dock = DockStyle.Top;
            players.Top = remote.Bottom;
            Controls.Add(players);
            Controls.Add(remote);
        }

        public void ReplayHand(string xml, bool fromStart)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            if (fromStart)
            {
                remote.CurrentValue = remote.MinValue;
                remote.RefreshButtons();
            }
        }
    }
}
