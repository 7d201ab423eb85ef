using System;
using System.IO;
using System.Windows.Forms;
using ElbeNex;

namespace ElbeNexHost
{
    /// <summary>
    /// The host's part: a window docking the plug-in, pointed at a host config (config/BelteLin.xml
    /// with dbHost, dbPort, dbName) and a leak-history file, both given on the command line or
    /// taken from the program's folder, and handed the tracker's player (third argument, 1 by
    /// default) as the tracker does before it shows the control.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Mainf.HostConfigPath = args.Length > 0 ? args[0] : Path.Combine(folder, "config", "BelteLin.xml");
            Mainf.LHfile = args.Length > 1 ? args[1] : Path.Combine(folder, "LeakHound.txt");
            Application.EnableVisualStyles();
            Form host = new Form { Text = "ElbeNex", Width = 980, Height = 780 };
            Mainf plugin = new Mainf { Dock = DockStyle.Fill };
            plugin.TrackFilterUsage(args.Length > 2 ? args[2] : "1", false);
            host.Controls.Add(plugin);
            host.Shown += (s, e) => plugin.InitializeZalvoTra();
            Application.Run(host);
        }
    }
}
