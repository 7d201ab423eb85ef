// Stand-in for the host tracker's hand replayer window (BelteLin.frmReplayer): it lists the hands it is given.
using System.Windows.Forms;

namespace BelteLin
{
    public class frmReplayer : Form
    {
        readonly ListBox _hands = new ListBox { Dock = DockStyle.Fill };

        public frmReplayer()
        {
            Text = "Replayer";
            Controls.Add(_hands);
        }

        /// <summary>Shows the standardized hand strings; the second argument names the hero (unused here).</summary>
        public void InitializeWithHands(string[] hands, string hero)
        {
            _hands.Items.Clear();
            _hands.Items.AddRange(hands);
            Show();
        }
    }
}
