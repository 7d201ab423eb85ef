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
        // The advisor's constructor stops where it sets the thread culture from a hidden name (see README),
        // so its start-up fails on the controls it did not build: the host reports that and stays open.
        form.Shown += (s, e) =>
        {
            try { form.zalvoTra.InitializeZalvoTra(); }
            catch (Exception ex) { Console.Error.WriteLine(ex); }
        };
        Application.Run(form);
    }
}
