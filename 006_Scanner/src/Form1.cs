// The rest of the main window Scanner.Form1, missing from the repository, written from what
// Form1.gui.cs uses: its controls and workers, the scan filters, the result list and the iPoker
// lobby calls (answered by the IPokerLobby stand-in).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using OnGame;

namespace Scanner
{
    public partial class Form1 : Form
    {
        private BackgroundWorker bwScanIP;
        private BackgroundWorker bwScanOG;
        private PictureBox pbScanIPoker;
        private PictureBox pbScanOngame;
        private ComboBox cbGame;
        private ProgressBar progress;
        private DataGridView dgvTables;
        private bool m_Wizzard;
        private string m_User = "";
        internal SortableBindingList<Table> m_Tables = new SortableBindingList<Table>();

        public Form1()
        {
            InitializeComponent();
            Global.ReadSettings();
        }

        private void InitializeComponent()
        {
            bwScanIP = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            bwScanIP.DoWork += bwScanIP_DoWork;
            bwScanIP.ProgressChanged += bwScanIP_ProgressChanged;
            bwScanIP.RunWorkerCompleted += bwScanIP_RunWorkerCompleted;
            bwScanOG = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            bwScanOG.DoWork += bwScanOG_DoWork;
            bwScanOG.ProgressChanged += bwScanOG_ProgressChanged;
            bwScanOG.RunWorkerCompleted += bwScanOG_RunWorkerCompleted;
            pbScanIPoker = new PictureBox { Name = "pbScanIPoker", Location = new Point(10, 10), Size = new Size(32, 32), BackgroundImage = Properties.Resources.scan };
            pbScanIPoker.Click += pbScan_Click;
            pbScanOngame = new PictureBox { Name = "pbScanOngame", Location = new Point(50, 10), Size = new Size(32, 32), BackgroundImage = Properties.Resources.scan };
            pbScanOngame.Click += pbScan_Click;
            ToolTip tips = new ToolTip();
            tips.SetToolTip(pbScanIPoker, "Scan iPoker");
            tips.SetToolTip(pbScanOngame, "Scan Ongame");
            cbGame = new ComboBox { Name = "cbGame", Location = new Point(90, 15), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            cbGame.Items.AddRange(Enum.GetNames(typeof(PokerGame)));
            cbGame.SelectedIndex = 0;
            progress = new ProgressBar { Name = "progress", Location = new Point(220, 15), Width = 200 };
            dgvTables = new DataGridView
            {
                Name = "dgvTables", Location = new Point(10, 50), Size = new Size(620, 400), ReadOnly = true, AllowUserToAddRows = false,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, DataSource = m_Tables
            };
            Controls.AddRange(new Control[] { pbScanIPoker, pbScanOngame, cbGame, progress, dgvTables });
            ClientSize = new Size(640, 460);
            Name = "Form1";
            Text = "Scanner";
        }

        // A scan button starts its scan, or stops it while it runs.
        private void pbScan_Click(object sender, EventArgs e)
        {
            BackgroundWorker worker = sender == pbScanIPoker ? bwScanIP : bwScanOG;
            if (worker.IsBusy)
                worker.CancelAsync();
            else
            {
                m_Tables.Clear();
                worker.RunWorkerAsync();
            }
        }

        private void CheckButtonStates()
        {
            pbScanIPoker.BackgroundImage = bwScanIP.IsBusy ? Properties.Resources.stop : Properties.Resources.scan;
            pbScanOngame.BackgroundImage = bwScanOG.IsBusy ? Properties.Resources.stop : Properties.Resources.scan;
        }

        private PokerGame GetGame()
        {
            return (PokerGame)cbGame.SelectedIndex;
        }

        private SortableBindingList<ScanProfile> GetScanProfile(PokerRoom room)
        {
            return new SortableBindingList<ScanProfile>(Global.m_ScanProfiles.Where(p => p.Room == room).ToList());
        }

        // A table is scanned when one profile takes its game, structure, stakes, table size and currency.
        private bool MeetScanFilter(ref Table tx, ref SortableBindingList<ScanProfile> profiles)
        {
            string[] players = tx.Players.Split('/');
            int seats = 0;
            if (players.Length > 1)
                int.TryParse(players[1], out seats);
            foreach (ScanProfile sp in profiles)
            {
                PokerGame game = sp.Holdem ? PokerGame.Holdem : sp.Omaha ? PokerGame.Omahahi : PokerGame.Omahahilo;
                if (game != tx.Game)
                    continue;
                if (tx.Structure == TStruc.NL ? !sp.NL : tx.Structure == TStruc.PL ? !sp.PL : tx.Structure == TStruc.FL && !sp.FL)
                    continue;
                if (Array.IndexOf(sp.Stakes.Split('-'), tx.Stakes) < 0)
                    continue;
                if (seats > 0 && (seats == 2 ? !sp.Headsup : seats <= 6 ? !sp.Shorthanded : !sp.Fullring))
                    continue;
                if (tx.Currency == "$" ? !sp.USD : tx.Currency == "€" ? !sp.EURO : tx.Currency == "£" && !sp.GBP)
                    continue;
                return true;
            }
            return false;
        }

        private bool CheckPlayerCount(int count)
        {
            return count >= Global.m_stProfile.m_MinPlayers && count <= Global.m_stProfile.m_MaxPlayers;
        }

        private bool CheckWaitlistCount(string waitlist)
        {
            return Convert.ToInt32(waitlist) <= Global.m_stProfile.m_MaxWaitlist;
        }

        // Lists the table with the names from its player list, starting at the given field. No tracker
        // database is at hand, so no player's statistics are fetched, one by one or several at once.
        private void QueryForPlayer2(string[] players, int first, ref Table tx, PokerRoom room, bool multiFetch)
        {
            Table table = tx;
            table.PlayerNames = string.Join(", ", players.Skip(first).Where(p => p.Length != 0));
            if (InvokeRequired)
                Invoke((MethodInvoker)delegate { m_Tables.Add(table); });
            else
                m_Tables.Add(table);
        }

        private static void setHandlesIP() { IPokerLobby.setHandlesIP(); }
        private static int GetIPokerVersion() { return IPokerLobby.GetIPokerVersion(); }
        private static void SelectFirstTableIP() { IPokerLobby.SelectFirstTableIP(); }
        private static void SelectNextTableIP() { IPokerLobby.SelectNextTableIP(); }
        private static void ReSelectTableIP() { IPokerLobby.ReSelectTableIP(); }
        private static int GetNumTablesInLobbyIP() { return IPokerLobby.GetNumTablesInLobbyIP(); }
        private static int GetSelectedTableIndexIP() { return IPokerLobby.GetSelectedTableIndexIP(); }
        private static void GetTableAtIP(int index, StringBuilder text) { IPokerLobby.GetTableAtIP(index, text); }
        private static bool getSelectedTableIP(StringBuilder text) { return IPokerLobby.getSelectedTableIP(text); }
        private static void GetPlayerListIP(StringBuilder text) { IPokerLobby.GetPlayerListIP(text); }
    }
}
