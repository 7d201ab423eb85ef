using System.Windows.Forms;
using CalleDor._;
using LicenseState;
using Xunit;

namespace Tests.CalleDor5
{
    // The licence checks stay in force (the advisor is unregistered): pages 1-5 open, pages above 5 ask to register.
    [Collection("CalleDor5")]
    public class MainfTests
    {
        static (Form, Mainf) Shown()
        {
            LicenseManager.Registered = false;
            // The constructor sets the thread culture from a hidden name, which the placeholder is not:
            // it stops there (its catch reports it). The tests begin behind that point, where it goes on.
            Mainf m = new Mainf();
            Priv.Call(m, "InitializeComponent");
            m.PrimaryPlayer = Priv.Get<PlayerPanel>(m, "playerPrimary");
            m.DataConnector = Priv.Get<Connector>(m, "playerTertiary");
            m.PlayerHost = Priv.Get<Logger2>(m, "playerSecondary");
            Priv.Get<System.ComponentModel.BackgroundWorker>(m, "backgroundWorker").WorkerSupportsCancellation = true;
            Form f = new Form { Width = 1200, Height = 800 };
            f.Controls.Add(m);
            f.Show();
            return (f, m);
        }

        static void Click(Mainf m, int page) => Priv.Get<LinkControl>(m, "pageLink" + page).Checked ^= true;

        [Fact]
        public void Start_reads_the_host_settings_and_stays_unregistered_when_the_licence_is_refused()
        {
            var (f, m) = Shown();
            Mainf.HEMConfigPathForTester = System.IO.Path.Combine(Priv.TempDir(), "BelteLin.xml");
            System.IO.File.WriteAllText(Mainf.HEMConfigPathForTester, "<x><Execute><dbHost>127.0.0.1</dbHost><dbPort>5433</dbPort><dbPipe></dbPipe></Execute><dbName>hm</dbName></x>");
            m.InitializePlayer("42", false);
            Assert.Equal("str25308642str253092", LicenseManager.GetPlayerQuery());
            var asked = Priv.Answer<Form>(DialogResult.No, "MessageBoxForm"); // the refused licence asks whether to start the registration program
            m.InitializeZalvoTra();
            Assert.Equal(1, asked());
            Assert.False(LicenseManager.Registered);
            Assert.Equal("127.0.0.1", LicenseManager.DbHost);
            Assert.Equal("5433", LicenseManager.DbPort);
            Assert.Equal("hm", LicenseManager.DbName);
            Assert.True(Priv.Get<LinkControl>(m, "menuButton5").Available);
            Assert.False(Priv.Get<LinkControl>(m, "menuButton6").Available);
            Assert.False(Priv.Get<PictureBox>(m, "registeredBadge").Visible);
            Assert.True(Priv.Get<Config.AppSettings>(m, "trackingService").Started);
            Assert.Equal(8, Priv.Get<DataGridView>(m, "detailsGrid").Rows.Count); // the report's stat rows
            f.Close();
        }

        [Fact]
        public void Page_links_show_one_page_and_load_its_data()
        {
            var (f, m) = Shown();
            Click(m, 3);
            Assert.Equal(3, Priv.Get<int>(m, "pageNumber"));
            Assert.True(Priv.Get<LinkControl>(m, "pageLink3").On);
            Assert.False(Priv.Get<LinkControl>(m, "pageLink1").On);
            Assert.True(Priv.Get<PlayerPanel>(m, "playerPrimary").Visible);

            Click(m, 5);
            Logger2 page5 = Priv.Get<Logger2>(m, "playerSecondary");
            Assert.True(page5.Visible);
            Assert.False(Priv.Get<PlayerPanel>(m, "playerPrimary").Visible);
            Assert.Equal(1, page5.LoadCount);
            Click(m, 5); // the same page again reloads its data
            Assert.Equal(2, page5.LoadCount);

            Click(m, 4);
            Assert.Equal(1, Priv.Get<Connector>(m, "playerTertiary").LoadCount);
            Click(m, 1);
            Assert.True(Priv.Get<Config.AppSettings>(m, "trackingService").Visible);
            Assert.True(Priv.Get<Label>(m, "leakFinderLabel").Visible);
            f.Close();
        }

        [Fact]
        public void Pages_above_five_open_the_registration_dialog_when_unregistered()
        {
            var (f, m) = Shown();
            Click(m, 2);
            var answered = Priv.Answer<RegistrationDialog>(DialogResult.OK);
            foreach (int page in new[] { 6, 7, 8, 9, 10 })
                Click(m, page);
            Assert.Equal(5, answered());
            Assert.Equal(2, Priv.Get<int>(m, "pageNumber"));
            Assert.True(Priv.Get<ExportService>(m, "exportService").Visible);
            f.Close();
        }
    }
}
