using System;
using System.IO;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace SitNGoWizard
{
    internal static class Program
    {
        /// <summary>Starts SitNGo Wizard ("/log" turns logging on).</summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Logging follows the data folder's log4net file, as BradeBexControl's does: the form writes
            // that file, and "/log" (or Help > Debug Mode) rewrites it, which the watch picks up.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Util.GetDataFolder(), "SitNGoWizard.exe.log4net")));
            Application.EnableVisualStyles();
            Application.Run(new MainForm(args));
        }
    }
}
