// Stand-in for the host tracker's BelteLin.CommonFunctions (the plug-ins ask it to replay a hand).
// The tracker is not rebuilt: this records and shows which hand it was asked to replay.
using System.Windows.Forms;

namespace BelteLin
{
    public static partial class CommonFunctions
    {
        public static int LastReplayedHand { get; private set; }

        // Set false (tests) to record without showing a message box.
        public static bool ShowMessage = true;

        public static void ReplayHand(int handId)
        {
            LastReplayedHand = handId;
            if (ShowMessage) MessageBox.Show("Replay hand " + handId, "BelteLin");
        }
    }
}
