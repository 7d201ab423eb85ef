using System;
using System.IO;
using System.Windows.Forms;
using CalleDor._;

namespace CalleDorLimitHost
{
    // The host's part: a window holding the advisor control, given the config file and player id
    // and initialised the way the tracker does it (InitializePlayer, then InitializeZalvoTra).
    internal class HostForm : Form
    {
        public HostForm(string playerId)
        {
            Text = "CalleDor Limit";
            ClientSize = new System.Drawing.Size(1280, 760);
            Mainf_Limit advisor = new Mainf_Limit { Dock = DockStyle.Fill };
            advisor.HEMConfigPathForTester = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LbConfig.xml");
            Controls.Add(advisor);
            Mainf_Limit.MainParent = this;
            advisor.InitializePlayer(playerId, false);
            Shown += (s, e) => advisor.InitializeZalvoTra();
        }
    }

    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new HostForm(args.Length > 0 ? args[0] : "1"));
        }
    }
}
