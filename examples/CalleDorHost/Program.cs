// The host tracker's part: the database settings file, the player, then the advisor's own start-up.
using System;
using System.IO;
using System.Windows.Forms;
using CalleDor._;
using ZalvoTraTester;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Mainf.HEMConfigPathForTester = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BelteLin.xml");
        TesterForm form = new TesterForm();
        form.zalvoTra.InitializePlayer(args.Length > 1 ? args[1] : "1", false);
        form.Shown += (s, e) => form.zalvoTra.InitializeZalvoTra();
        Application.Run(form);
    }
}
