using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using ZaltaVex.Licensing.v3;
using BreachReports;
using BrowserWindows;
using Registration;
using ResultViews;

namespace ElbeNex
{
    /// <summary>
    /// The part the sources lack: the constructor that runs the designer, the start-up the host
    /// triggers (InitializeZalvoTra), the fields of the designer's controls, and the old control
    /// names Mainf.Handlers still uses, joined to the designer's controls.
    /// </summary>
    public partial class Mainf : UserControl
    {
        internal static Mainf Instance;
        public static string LHfile;
        public static int currentVersion;
        public static string startupLabel;
        private static vYVHLOZrWdehgyebvdP.LicenseValidator licenseValidator;
        private static ModeDialog protectionMonitor;
        private static PageViewerForm Foea8hgSTx;   // the viewer window opened last
        private PageViewerForm registrationViewer;

        private SecureLicense mySecureLicense;
        private object licenseOwner;
        private LicenseValidationRequestInfo masterValidationInfo = new LicenseValidationRequestInfo();
        private RegistrationDialogs.RegisterForm registrationDialog;
        private SourceDialog sourceDialog = new SourceDialog();
        private NewFilterForm NewFilterDialog = new NewFilterForm();
        private BreachRecord selectedGame;
        private string tableTypeCode = "";
        private int iCurrentSelectedIndex;
        private int currentPage;
        private bool isFirstPageRunAllDone;
        private bool SearchForLeakIsDone;
        private bool PersonalTablePanelIsRun;
        private string tsrLink = "";
        private string tsrPages = "";
        private string[] pub = new string[3];
        private List<string> tableLinks = new List<string>();
        private List<string> situationNames = new List<string>();
        private string[] ColNames = new string[] { "", "", "", "", "", "", "", "", "", "" };
        private string[] MenuList = new string[10];
        private string dataCondition;

        // Controls created by InitializeComponent (Mainf.Designer.cs).
        private GroupPanel mainGroupPanel, resultGroupPanel, optionsGroupPanel, menuGroupPanel, contentGroupPanel, messageGroupPanel;
        private ButtonX actionButton1, actionButton2, actionButton3;
        private ResultPanel resultView;
        private Panel resultPanel, gridPanel;
        private Label resultLabel, gridSubLabel, gridLabel, gameLabel, optionsInfoLabel, infoTitleLabel, infoTextLabel, warningLabel, menuInfoLabel;
        private HostControl titleLabel, validateButton, registrationButton, openNamedButton, openFirstButton, helpButton, popupButton;
        private HostControl tabButton1, tabButton2, tabButton3, tabButton4, tabButton5, tabButton6, tabButton7, tabButton8, tabButton9, tabButton10;
        private TextBox gameTextBox;
        private ComboBox gameTypeComboBox, modeComboBox;
        private DetailGrid gridControl;
        private DataGridView handsGrid;
        private DataGridViewTextBoxColumn detailColumn1, detailColumn2, detailColumn3, handsColumn1, handsColumn2, handsColumn3;
        private LinkLabel infoLinkLabel;
        private UCStep1 step1Control;
        private UCStep2 step2Control;
        private Glass.GlassButton videoButton;
        private StepPanel stepPanel;
        private StatViews.StatTableView statTableView;
        private ContentPanel contentPanel;
        private OptionGrid.HandFilterControl handFilterControl;
        private UpdatePanel updatePanel;
        private BackgroundWorker updateWorker;
        private SplitContainer splitContainer;
        private Button syncHeightButton;
        private PictureBox stepIcon1, stepIcon2, stepIcon3, stepIcon4, stepIcon5, backImage, backAltImage, backRedImage, smallIcon, statusIcon;

        // Controls the code reads under no designer name: plain, never shown.
        private TabControl tcTableView = new TabControl();
        private ComboBox cbTableView = new ComboBox();
        private GroupBox gbTableView = new GroupBox();

        // Mainf.Handlers' older names for the designer's controls.
        private HostControl label12 => tabButton1;
        private HostControl label13 => tabButton2;
        private HostControl label14 => tabButton3;
        private HostControl label15 => tabButton4;
        private HostControl label16 => tabButton5;
        private HostControl label17 => tabButton6;
        private HostControl label18 => tabButton7;
        private HostControl label19 => tabButton8;
        private HostControl label20 => tabButton9;
        private HostControl label21 => tabButton10;
        private UCStep1 UserQueryPanel => step1Control;
        private UCStep2 PlotFormPanel => step2Control;
        private GroupPanel pnlMain => mainGroupPanel;
        private StepPanel SearchForLeak => stepPanel;
        private StepPanel preflopRfrPanel => stepPanel;
        private ContentPanel SimRunExists => contentPanel;
        private UpdatePanel pnl_otchets => updatePanel;
        private StatViews.StatTableView PersonalTablePanel => statTableView;
        private OptionGrid.HandFilterControl xpanel => handFilterControl;
        private GroupPanel graphListPanel => resultGroupPanel;
        private GroupPanel pnlFilters => optionsGroupPanel;
        private BackgroundWorker loadWorker => backgroundWorker;
        private Label labelNotRegistered => licenseLabel;
        private Label label1 => optionsInfoLabel;
        private Label label2 => menuInfoLabel;
        private Label labelHeaderQry => resultLabel;
        private ButtonX btnEvalRFI => actionButton1;
        private ButtonX button1 => actionButton2;
        private ButtonX btImportHands => actionButton3;
        private PictureBox neutralImgTSR => backImage;
        private PictureBox posImgTSR => backAltImage;
        private PictureBox negImgTSR => backRedImage;

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public Mainf()
        {
            Instance = this;
            licenseOwner = this;
            InitializeComponent();
            registrationDialog = new RegistrationDialogs.RegisterForm();
            Imaging2.Catalog.Current.LeakView.SetGrids(true, StatsViewer.StatsPanel.Instance.StatsGrid.RecordGrid);
            StatsViewer.StatsPanel.Instance.StatsGrid.SetGrids(false, Imaging2.Catalog.Current.LeakView.RecordGrid);
            for (int i = 0; i < 10; i++) MenuList[i] = TabButton(i + 1).Text;
            // The first page's actions (ShowPage shows them on page 1 only) sit on that page.
            step1Control.Controls.AddRange(new Control[] { actionButton1, actionButton2, actionButton3 });
            // The situation options show only while a data page has the main panel up.
            mainGroupPanel.VisibleChanged += (s, e) => { if (!mainGroupPanel.Visible) pnlFilters.Hide(); };
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        private HostControl TabButton(int index)
        {
            return new HostControl[] { tabButton1, tabButton2, tabButton3, tabButton4, tabButton5, tabButton6, tabButton7, tabButton8, tabButton9, tabButton10 }[index - 1];
        }

        /// <summary>
        /// What the host runs once the control is placed: its database settings, the leak-history
        /// file, the licence check, the situation list and the first page.
        /// </summary>
        public void InitializeZalvoTra()
        {
            LoadDatabaseConfig();
            if (LHfile == null) LHfile = Path.Combine(RegistrationState.AppDirectory, "LeakHound.txt");
            CheckLicenseOnLoad(this, EventArgs.Empty);
            PopulateSituations();
            LoadLeakHistory();
            // The first page opens by its number: the tabs carry theirs in hidden Tag strings.
            tabButton1.On = true;
            ShowPage(1, false, false);
            if (!updateWorker.IsBusy) updateWorker.RunWorkerAsync();
        }

        /// <summary>Host config path (config//BelteLin.xml under the host's folder) unless the host set another.</summary>
        public static string HostConfigPath;

        /// <summary>Reads dbHost, dbPort (inside Execute) and dbName from the host's config.</summary>
        public static void LoadDatabaseConfig()
        {
            try
            {
                string path = HostConfigPath ?? Path.Combine(Path.Combine(RegistrationState.AppDirectory, "config"), "BelteLin.xml");
                string config = File.ReadAllText(path);
                string execute = Between(config, "<Execute>", "</Execute>") ?? config;
                Database.DatabaseConnection.DbHost = Between(execute, "<dbHost>", "</dbHost>") ?? Database.DatabaseConnection.DbHost;
                Database.DatabaseConnection.DbPort = Between(execute, "<dbPort>", "</dbPort>") ?? Database.DatabaseConnection.DbPort;
                Database.DatabaseConnection.DbName = Between(config, "<dbName>", "</dbName>") ?? Database.DatabaseConnection.DbName;
            }
            catch (Exception ex)
            {
                ErrorHandling.ErrorLogger.Log(ex, "LoadDatabaseConfig");
            }
            Logger.Log("dbHost=" + Database.DatabaseConnection.DbHost + " dbPort=" + Database.DatabaseConnection.DbPort + " dbName=" + Database.DatabaseConnection.DbName);
        }

        private static string Between(string text, string start, string end)
        {
            int from = text.IndexOf(start);
            if (from < 0) return null;
            from += start.Length;
            int to = text.IndexOf(end, from);
            return to < 0 ? null : text.Substring(from, to - from);
        }

        /// <summary>Tabs 6 to 10 open only for a registered copy.</summary>
        private void SynchCheckBox()
        {
            for (int i = 6; i <= 10; i++) TabButton(i).Enabled = RegistrationState.Registered;
        }

        /// <summary>Shows the chosen situation under the filter panel.</summary>
        private void SetFilterDescription()
        {
            label1.Text = modeComboBox.Text;
        }

        /// <summary>
        /// Loads a page's data for the given condition. Page 7 is the situation page (situation
        /// 0 or more: the situation options, a chosen situation shown at once) and, with no
        /// situation, page 8: the advice the stored situation results give, in the result view.
        /// Page 9 is the hand-filter page (tab 10): every filter level is run for the source.
        /// Both show the main panel, which holds the result view, the options and the menu.
        /// </summary>
        internal void SetData(string pages, string condition, int page, int situation)
        {
            dataCondition = condition;
            if (page != 7 && page != 9) return;
            pnlMain.Show();
            pnlFilters.Visible = page == 7 && situation >= 0;
            if (page == 7 && situation > 0) ShowSelectedSituation();
            else if (page == 7 && situation < 0)
                resultView.ShowHand(string.Join(Environment.NewLine, Advisor.Seats.Seat.BuildCandidates(selectedGame != null && selectedGame.IsVerified, selectedGame).ToArray()), null, false);
            else if (page == 9)
            {
                xpanel.BringToFront();
                RunHandFilter();
            }
        }

        /// <summary>Runs every hand-filter level for the source the source dialog sets; the status shows on page 1.</summary>
        internal void RunHandFilter()
        {
            xpanel.SetFilterSelection(selectedGame, sourceDialog.IncludeSolutions, !sourceDialog.strNot, dataCondition ?? "", sourceDialog.FromDate, sourceDialog.ToDate);
        }

        /// <summary>
        /// The first page's actions: evaluate every situation (RFI), run every hand-filter level,
        /// and import the hero's hands from the tracker's database into a new analysis.
        /// </summary>
        private void OnActionButtonClick(object sender, EventArgs e)
        {
            if (sender == btnEvalRFI) RunAllSituations();
            else if (sender == button1) RunHandFilter();
            else if (sender == btImportHands) StatsViewer.StatsPanel.Instance.StartAnalysis();
        }

        /// <summary>
        /// What the tracker calls with its player before showing the control: the player's SQL
        /// fragment (the "licence key" the queries and the leak history read) and the demo flag.
        /// </summary>
        public void TrackFilterUsage(string playerId, bool demo)
        {
            xpanel.TrackFilterUsage(playerId, demo);
        }

        /// <summary>The filter panel belongs to the situation page only.</summary>
        private void ocultarControlFiltros()
        {
            pnlFilters.Visible = currentPage == 7;
        }

        /// <summary>Runs every situation for the source the source dialog sets.</summary>
        internal void RunAllSituations()
        {
            ProcessAllSituations(selectedGame, sourceDialog.IncludeSolutions, false, sourceDialog.HeroIsSmallBlind, sourceDialog.FromDate, sourceDialog.ToDate);
            isFirstPageRunAllDone = true;
        }

        /// <summary>The tracker that would open the player is the absent host: the request is logged.</summary>
        private void OpenHM(string playerName)
        {
            Logger.Log("OpenHM " + playerName);
        }
    }
}
