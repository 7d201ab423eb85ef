/*
 * Main window of the application. On construction it writes the bundled stylesheets and config
 * files into the data folder, resets unusable edge options, registers the localizable string sets,
 * sets up licensing and shows the home view. A form timer polls every ten seconds for running
 * poker site clients. One detected client closes the application after a modal warning. The other
 * is recorded, its tool windows are closed and the user is told some features are off until it
 * exits. Shared tool windows are static instances built lazily by properties, and static helpers
 * check for a newer release and send HTTP queries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Xsl;
using log4net;
using SitNGoWizard.Localization;
using SitNGoWizard.Poker;
using SitNGoWizard.UI;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Tools;

namespace SitNGoWizard
{
    public partial class MainForm : Form, ILocalizable, IMainForm
    {
        private const string CURRENTFOLDER_NewGame = "__NewGame__";
        private const string CURRENTFOLDER_QuizGame = "__QuizGame__";

        /// <summary>
        /// Win32 scroll message ids paired with the SB_ codes below; vertical and horizontal codes
        /// share numeric values, so the message sent decides which axis a code means.
        /// </summary>
        private const int WM_SCROLL = 276;
        private const int WM_VSCROLL = 277;
        private const int SB_LINEUP = 0; // VERTICAL
        private const int SB_LINELEFT = 0; // HORIZONTAL
        private const int SB_LINEDOWN = 1; // VERTICAL
        private const int SB_LINERIGHT = 1; // HORIZONTAL
        private const int SB_PAGEUP = 2; // VERTICAL
        private const int SB_PAGELEFT = 2; // HORIZONTAL
        private const int SB_PAGEDOWN = 3; // VERTICAL
        private const int SB_PAGERIGTH = 3; // HORIZONTAL
        private const int SB_PAGETOP = 6; // VERTICAL
        private const int SB_LEFT = 6; // HORIZONTAL
        private const int SB_PAGEBOTTOM = 7; // VERTICAL
        private const int SB_RIGHT = 7; // HORIZONTAL
        private const int SB_ENDSCROLL = 8; // HORIZONTAL+VERTICAL

        private const int MAX_ITEMS_PER_PAGE = 10;
        private const int SHORT_TIMER_MILLIS = 2000;
        /// <summary>
        /// Poll interval for the poker site check timer: 10 * 1000 = 10000 ms, so a client started
        /// after launch is noticed within about ten seconds.
        /// </summary>
        private const int LONG_TIMER_MILLIS = 10 * 1000;
        private System.Windows.Forms.ToolBar toolBarMain;
        private System.Windows.Forms.ImageList imageListToolbar;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser;

        /// <summary>
        /// Backing field for CurrentFolder, whose setter keeps it either empty or a directory that
        /// existed when it was set.
        /// </summary>
        private string _currentFolder;
        /// <summary>
        /// Cached file list; CurrentFiles hands it out only while its first entry lies in
        /// CurrentFolder.
        /// </summary>
        private string[] _currentFiles;
        private Game m_currentGame;
        private Hashtable m_tournaments;
        /// <summary>
        /// Created without a name, so it is local to this process and not a system-wide lock.
        /// </summary>
        private Mutex m_mutex;
        private ArrayList m_changedFiles;
        private DateTime m_lastChangedFilesUpdatedTime;
        private bool m_trialWarningDisplayed;
        private int m_tournamentViewScrollPos;
        private int m_gameViewScrollPos;
        private IPokerSiteManager m_pokerSiteManager;
        private System.Windows.Forms.Timer _pokerSiteCheckTimer;

        /// <summary>
        /// Compiled XSLT stylesheets for the summary, table, tournament and home views.
        /// </summary>
        private XslCompiledTransform _gameSummaryViewTransform;
        private XslCompiledTransform _gameTableViewTransform;
        private XslCompiledTransform _tournamentTransform;
        private XslCompiledTransform _homePageTransform;

        private System.Windows.Forms.ToolBarButton toolBarButtonBrowseFolder;
        private System.Windows.Forms.ComboBox comboBoxTournament;
        private System.Windows.Forms.ToolBarButton toolBarButtonUp;
        private System.Windows.Forms.ToolBarButton toolBarButtonPrevious;
        private System.Windows.Forms.ToolBarButton toolBarButtonNext;
        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator1;
        private System.Windows.Forms.ToolBarButton toolBarButtonOptions;

        private AppOptions m_appOptions;

        private System.Windows.Forms.ToolBarButton toolBarButtonSeparator2;
        private System.Windows.Forms.ToolBarButton toolBarButtonEditHandHistory;
        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.MenuItem menuItemFile;
        private System.Windows.Forms.MenuItem menuItemView;
        private System.Windows.Forms.MenuItem menuItemFileOpen;
        private System.Windows.Forms.MenuItem menuItemFileExit;
        private System.Windows.Forms.MenuItem menuItemViewUp;
        private System.Windows.Forms.MenuItem menuItemViewPrevious;
        private System.Windows.Forms.MenuItem menuItemViewNext;
        private System.Windows.Forms.MenuItem menuItemHelp;
        private System.Windows.Forms.MenuItem menuItemHelpAbout;
        private System.Windows.Forms.MenuItem menuItemDebug;
        private System.Windows.Forms.MenuItem menuItemDebugAddGameUnitTest;
        private System.Windows.Forms.MenuItem menuItemDebugRefresh;
        private System.Windows.Forms.MenuItem menuItemDebugCopyToClipboard;
        private System.Windows.Forms.MenuItem menuItemDebugMonteCarloAnalysis;

        /// <summary>
        /// Static, so one window is shared by every MainForm instance and outlives a single form.
        /// </summary>
        private static CustomOpponentModelForm _customOpponentModelForm;

        public CustomOpponentModelForm CustomOpponentModelForm
        {
            get
            {
                // IsDisposed catches a window the user already closed, because a form opened with
                // Show is disposed when closed; a fresh one is then built.
                if (_customOpponentModelForm == null || _customOpponentModelForm.IsDisposed)
                {
                    _customOpponentModelForm = new CustomOpponentModelForm(this);
                    // The handler is attached only when a new window is created, so each window
                    // instance carries one subscription to OnOpponentModelChanged.
                    _customOpponentModelForm.OpponentModelChanged +=
                        new CustomOpponentModelForm.OpponentModelEventHandler(OnOpponentModelChanged);
                }

                return (_customOpponentModelForm);
            }
        }

        public static bool IsRunning
        {
            // Returns false on every call.
            get { return(false); }
        }

        private static HandRangeSurveyForm _handRangeSurveyForm;

        public HandRangeSurveyForm HandRangeSurveyForm
        {
            get
            {
                // Same lazy pattern as CustomOpponentModelForm, but no event is wired; the debug
                // lines bracket construction so a slow or failing constructor shows up in the log.
                if (_handRangeSurveyForm == null || _handRangeSurveyForm.IsDisposed)
                {
                    log.Debug("Before create HandRangeSurveyForm");

                    _handRangeSurveyForm = new HandRangeSurveyForm(this);

                    log.Debug("After create HandRangeSurveyForm");
                }

                return (_handRangeSurveyForm);
            }
        }

        private System.Windows.Forms.MenuItem menuItemHelpHelp;
        private System.Windows.Forms.MenuItem menuItem4;

        private System.Windows.Forms.HelpProvider helpProviderMain;
        private System.Windows.Forms.ToolBarButton toolBarButtonHomePage;

        private System.Windows.Forms.ToolBarButton toolBarButtonNewGame;
        private System.Windows.Forms.MenuItem menuItemFileNewGame;

        public System.Windows.Forms.WebBrowser Browser
        {
            get { return (webBrowser); }
        }

        public System.Windows.Forms.MenuItem menuItemViewHome;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.MenuItem menuItemLicenseManagement;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItemHelpDebugMode;
        private System.Windows.Forms.ToolBarButton toolBarButtonChart;
        private System.Windows.Forms.MenuItem menuItemHomeWebPage;
        private System.Windows.Forms.MenuItem menuItemSupportForums;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItemFAQ;
        private System.Windows.Forms.ToolBarButton toolBarButtonQuiz;
        private System.Windows.Forms.MenuItem menuItemTools;
        private System.Windows.Forms.MenuItem menuItemToolsHandHistory;
        private System.Windows.Forms.MenuItem menuItemToolsCharts;
        private System.Windows.Forms.MenuItem menuItemToolsQuiz;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.MenuItem menuItemHelpInstallPreviousVersion;
        private System.Windows.Forms.MenuItem menuItemEditUserDefinedOpponentModel;
        private System.Windows.Forms.MenuItem menuItemCustomStructures;
        private System.Windows.Forms.MenuItem menuItemEmailCustomerSupport;

        private MenuItem menuItemFileSave;
        private MenuItem menuItemFileSaveAs;
        private MenuItem menuItem8;
        private ToolBarButton toolBarButtonRefresh;
        private ToolBarButton toolBarButtonCopyToClipboard;
        private MenuItem menuItemViewRefresh;
        private MenuItem menuItemCopyToClipboard;
        private MenuItem menuItem10;
        private MenuItem menuItemHelpReleaseNotes;
        private ToolBarButton toolBarButtonPaste;
        private MenuItem menuItem1;
        private MenuItem menuItemHandFilter;
        private MenuItem menuItemShowAllGames;
        private MenuItem menuItemShowQualifiedGames;
        private MenuItem menuItemShowWarningsAndErrors;
        private MenuItem menuItemShowErrors;
        private MenuItem menuItemOpponentModeling;
        private MenuItem menuItemOpponentModelingEmpirical;
        private MenuItem menuItemOpponentModelingRuleBased;
        private MenuItem menuItemEquityModel;
        private MenuItem menuItemEquityModelICM;
        private MenuItem menuItemEquityModelChip;
        private MenuItem menuItemGraphicGameView;
        private MenuItem menuItemHandRangeSurvey;
        private MenuItem menuItemDefaultEdge;
        private MenuItem _menuItem_Translate;
        private MenuItem menuItemToolsOptions;
        private MenuItem menuItemSendHandToNashCalculator;
        private ToolBarButton toolBarButtonSendHandToNashCalculator;
        /// <summary>
        /// Static splash shown before the form exists; the constructor hands it this form as host
        /// and hides it once the main window is built.
        /// </summary>
        private static SplashControl _splashControl;
        private string m_menuItemPlayerID;

        /// <summary>
        /// Rewrites every bundled resource file into the data folder on each call, replacing what
        /// is there. One try block covers all the writes, so the first failure skips the rest and
        /// is only logged as a warning, never rethrown.
        /// </summary>
        public static void CreateApplicationDataFiles()
        {
            try
            {
                log.Debug(Util.GetDataFolder());

                // Analysis.xsl
                CreateApplicationDataFile("Analysis.xsl", SitNGoWizard.Properties.Resources.Analysis);

                // Common.xsl
                CreateApplicationDataFile("Common.xsl", SitNGoWizard.Properties.Resources.Common);

                // GameSummaryView.xsl
                CreateApplicationDataFile("GameSummaryView.xsl", SitNGoWizard.Properties.Resources.GameSummaryView);

                // GameTableView.xsl
                CreateApplicationDataFile("GameTableView.xsl", SitNGoWizard.Properties.Resources.GameTableView);

                // HandPicker.xsl
                CreateApplicationDataFile("HandPicker.xsl", SitNGoWizard.Properties.Resources.HandPicker);

                // Home.xsl
                CreateApplicationDataFile("Home.xsl", SitNGoWizard.Properties.Resources.Home);

                // Quiz.xsl
                CreateApplicationDataFile("Quiz.xsl", SitNGoWizard.Properties.Resources.Quiz);

                // Tournament.xsl
                CreateApplicationDataFile("Tournament.xsl", SitNGoWizard.Properties.Resources.Tournament);

                // new_game.txt
                CreateApplicationDataFile("new_game.txt", SitNGoWizard.Properties.Resources.new_game);

                // SitNGoWizard.exe.log4net
                CreateApplicationDataFile("SitNGoWizard.exe.log4net", SitNGoWizard.Properties.Resources.SitNGoWizard_exe);
            }
            catch (Exception ex)
            {
                log.Warn(ex.Message);
                log.Warn(ex.StackTrace);
            }
        }

        /// <summary>
        /// Deletes any existing copy first and then writes the text, so the file always holds the
        /// current resource and never old content.
        /// </summary>
        private static void CreateApplicationDataFile(string fileName, string content)
        {
            string fullFileName = System.IO.Path.Combine(Util.GetDataFolder(), fileName);

            if (System.IO.File.Exists(fullFileName))
            {
                System.IO.File.Delete(fullFileName);
            }

            log.Debug(fullFileName);
            System.IO.File.WriteAllText(fullFileName, content);
        }

        /// <summary>
        /// Byte-array overload of the same delete-then-write step, writing the content unchanged
        /// with WriteAllBytes.
        /// </summary>
        private static void CreateApplicationDataFile(string fileName, byte[] content)
        {
            string fullFileName = System.IO.Path.Combine(Util.GetDataFolder(), fileName);

            if (System.IO.File.Exists(fullFileName))
            {
                System.IO.File.Delete(fullFileName);
            }

            log.Debug(fullFileName);
            System.IO.File.WriteAllBytes(fullFileName, content);
        }

        /// <summary>
        /// Builds each path by appending the name straight to the data folder string, so the paths
        /// are right only when that string ends in a directory separator. File.Delete does nothing
        /// for a file that is absent.
        /// </summary>
        private static void DeleteApplicationDataFiles()
        {
            // Temp.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "Temp.xsl");

            // Analysis.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "Analysis.xsl");

            // Common.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "Common.xsl");

            // GameSummaryView.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "GameSummaryView.xsl");

            // GameTableView.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "GameTableView.xsl");

            // HandPicker.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "HandPicker.xsl");

            // Home.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "Home.xsl");

            // Quiz.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "Quiz.xsl");

            // Tournament.xsl
            System.IO.File.Delete(Util.GetDataFolder() + "Tournament.xsl");

            // new_game.txt
            System.IO.File.Delete(Util.GetDataFolder() + "new_game.txt");

            // SitNGoWizard.1.1.exe.log4net
            System.IO.File.Delete(Util.GetDataFolder() + "SitNGoWizard.1.1.exe.log4net");
        }

        /// <summary>
        /// Sets the window title from the product version and license state, then adds a debug
        /// marker when debug mode is checked.
        /// </summary>
        private void UpdateTitle()
        {
            string productName = string.Format("SitNGo Wizard {0}", Application.ProductVersion);
            log.DebugFormat("{0} {1}", TitleBarStrings.Instance.Release, Application.ProductVersion);

            switch (LicenseManager.CurrentState)
            {
                case LicenseManager.State.Registered:
                    Text = string.Format("{0} ({1})", productName, TitleBarStrings.Instance.Registered);
                    break;
                case LicenseManager.State.Trial:
                    int daysRemaining = LicenseManager.ActiveDaysRemaining;

                    // Trial days map to three labels: 0 or less shows the expired text, more than
                    // 1 shows the count (5 gives "(5 <DaysRemaining>)"), and exactly 1 uses the
                    // singular label.
                    if (0 >= daysRemaining)
                    {
                        Text = string.Format("{0} ({1})", productName, TitleBarStrings.Instance.Expired);
                    }
                    else if (1 < daysRemaining)
                    {
                        Text = string.Format(
                            "{0} ({1} {2})", productName, daysRemaining, TitleBarStrings.Instance.DaysRemaining);
                    }
                    else if (0 < daysRemaining)
                    {
                        Text = string.Format(
                            "{0} (1 {1})", productName, TitleBarStrings.Instance.DayRemaining);
                    }

                    break;
                case LicenseManager.State.Expired:
                    Text = string.Format("{0} ({1})", productName, TitleBarStrings.Instance.Expired);
                    break;
                default:
                    Text = productName;
                    break;
            }

            // Appended after the license text, so the debug marker always ends the title.
            if (menuItemHelpDebugMode.Checked)
            {
                Text += string.Format(" [{0}]", TitleBarStrings.Instance.DebugMode);
            }
        }

        /// <summary>
        /// Builds the Debug menu at runtime and appends it last on the main menu bar; it has four
        /// items and a Popup handler.
        /// </summary>
        private void AddDebugMenu()
        {
            menuItemDebug = new MenuItem("Debug");
            menuItemDebug.Popup += new EventHandler(menuItemDebug_Popup);

            menuItemDebugAddGameUnitTest = new MenuItem("Add Game Unit Test", new EventHandler(menuItemDebugAddGameUnitTest_Click));
            menuItemDebug.MenuItems.Add(menuItemDebugAddGameUnitTest);

            menuItemDebugRefresh = new MenuItem("Refresh", new EventHandler(menuItemDebugRefresh_Click));
            menuItemDebug.MenuItems.Add(menuItemDebugRefresh);

            menuItemDebugCopyToClipboard = new MenuItem("Copy to clipboard", new EventHandler(menuItemDebugCopyToClipboard_Click));
            menuItemDebug.MenuItems.Add(menuItemDebugCopyToClipboard);

            menuItemDebugMonteCarloAnalysis = new MenuItem("Monte Carlo analysis", new EventHandler(menuItemDebugMonteCarloAnalysis_Click));
            menuItemDebug.MenuItems.Add(menuItemDebugMonteCarloAnalysis);

            mainMenu.MenuItems.Add(menuItemDebug);
        }

        /// <summary>
        /// MinValue stands for "no trial warning shown yet".
        /// </summary>
        private DateTime LastTrialModeWarning = DateTime.MinValue;

        private List<string> _handHistoryFilesLoaded = new List<string>();

        /// <summary>
        /// Order matters here. Options and the site manager come first, then the data files, edge
        /// normalisation and the site timer. InitializeComponent must run before anything touches
        /// controls: the localization registration of this form, the menus, the progress bar and
        /// the title. Any exception is caught and shown, and the form is still returned.
        /// </summary>
        public MainForm(string[] args)
        {
            try
            {
                // Empty string takes the setter's clearing path; passing null would throw in its
                // Replace call.
                CurrentFolder = string.Empty;
                m_currentGame = null;
                m_tournaments = new Hashtable();
                m_appOptions = new AppOptions();

                // I am setting the locale to en-US so as to not differentiate between time formats.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                // The site manager is built from the same options object that is edited below, so
                // changes made here are seen through it.
                m_pokerSiteManager = new PokerSiteManager(m_appOptions);
                CreateApplicationDataFiles();

                m_mutex = new Mutex();

                m_changedFiles = new ArrayList();
                m_lastChangedFilesUpdatedTime = DateTime.Now;
                m_tournamentViewScrollPos = 0;
                m_gameViewScrollPos = 0;

                DownloadAppStrings();

                // A maximum edge or multiplier at or below 0.001 is treated as unusable: the edge
                // type is switched to None and both values are reset to 1.0 and saved, so the next
                // start does not repeat this.
                if (0.001 >= m_appOptions.MaximumEdge ||
                    0.001 >= m_appOptions.EdgeMultiplier)
                {
                    Poker.Edge.Instance.EdgeType = Edge.EdgeTypeEnum.None;

                    m_appOptions.MaximumEdge = 1.0;
                    m_appOptions.EdgeMultiplier = 1.0;

                    m_appOptions.Save();
                }

                // Started before InitializeComponent; Windows Forms timer ticks are delivered
                // through the UI thread's message loop, so the first check runs on that thread.
                _pokerSiteCheckTimer = new System.Windows.Forms.Timer();
                _pokerSiteCheckTimer.Tick += new EventHandler(OnPokerSiteTimerTick);
                _pokerSiteCheckTimer.Interval = LONG_TIMER_MILLIS;
                _pokerSiteCheckTimer.Enabled = true;
                _pokerSiteCheckTimer.Start();

                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // Language localization
                LocalizationManager.Instance.RegisterAssembly(Assembly.GetAssembly(typeof(LocalizedStringEditor)));
                LocalizationManager.Instance.RegisterAssembly(Assembly.GetAssembly(typeof(OpponentModel.OpponentModelManager)));

                // Each string set is registered with the localization manager so translations can
                // be applied to it; the form itself is registered last, after its controls exist.
                LocalizationManager.Instance.RegisterLocalizableItem(CommonStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(CopyToClipboardOptionsStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(TitleBarStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(Messages.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(MenuStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(PlayerActions.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(HomePageStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(GameViewStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(TournamentViewStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(GeneralOptionsStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(AnalysisDetailsStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(AnalysisOptionsStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(AnalysisSummaryStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(DefaultTournamentStructureOptions.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(PokerSiteFilterOptions.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(QuizGeneralOptionsStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(QuizHeroOptionsStrings.Instance);
                LocalizationManager.Instance.RegisterLocalizableItem(QuizOpponentOptionsStrings.Instance);
                
                LocalizationManager.Instance.RegisterLocalizableItem(this);

                // Hiding the splash only after the form is built keeps it on screen through the
                // slow steps above.
                if (_splashControl != null && _splashControl.IsShowing)
                {
                    _splashControl.HostForm = this;
                    _splashControl.HideSplash();
                }

                // Licensing is set up before the trial prompt, because CanTrialBeExtended depends
                // on it; the extension happens only when the user answers Yes.
                LicenseManager.Initialize(this, m_appOptions);

                if (LicenseManager.CanTrialBeExtended &&
                    DialogResult.Yes == MessageBox.Show(
                        this, 
                        Messages.Instance.TrialExtensionPrompt,
                        CommonStrings.Instance.WarningLabel,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question)
                   )
                {
                    LicenseManager.ExtendTrial();
                }

                Poker.ICM.Initialize();

                // s_quizManager is shared static state, built with the same site manager and
                // options as the form.
                s_quizManager = new QuizManager(m_pokerSiteManager, m_appOptions);

                // Save and Save As stay hidden from the start.
                menuItemFileSave.Visible = false;
                menuItemFileSaveAs.Visible = false;

                // "/log" is matched case-insensitively through ToLower; all other arguments are
                // ignored.
                foreach (string arg in args)
                {
                    if (arg.ToLower() == "/log")
                    {
                        TurnLoggingOn(true);
                    }
                }

                // Range 0 to 100, so progress values are percentages.
                toolStripProgressBar.Minimum = 0;
                toolStripProgressBar.Maximum = 100;
                
                log.DebugFormat("LicenseID={0}", (LicenseManager.LicenseID));
                log.DebugFormat("ActiveDaysRemaining={0}", (LicenseManager.ActiveDaysRemaining));
                log.DebugFormat("CurrentState={0}", LicenseManager.CurrentState.ToString());

                // The title, home view and toolbar are set last, after licensing and options are
                // final, because each reads that state.
                UpdateTitle();

                log.Debug ("before ShowHome");

                ShowHome();

                log.Debug("before UpdateToolbarState");

                UpdateToolbarState();

                log.Debug("before Refresh");
                statusStrip.Refresh();

                log.Debug ("MainForm returns");
            }
            catch (Exception ex)
            {
                // The message and stack trace go to the log and then to two separate error boxes;
                // the constructor still completes, with whatever was set before the failure.
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(this, ex.Message, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                MessageBox.Show(this, ex.StackTrace, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public AppOptions AppOptions
        {
            get { return (m_appOptions); }
            set { m_appOptions = value; }
        }

        public IPokerSiteManager PokerSiteManager
        {
            get { return(m_pokerSiteManager); }
        }

        /// <summary>
        /// Every folder change goes through this setter.
        /// </summary>
        private string CurrentFolder
        {
            get { return (_currentFolder); }
            set
            {
                // Forward slashes become the platform separator before the check, so "C:/hh" and
                // "C:\hh" name the same folder.
                string folder = value.Replace('/', Path.DirectorySeparatorChar);

                // Empty clears the folder, and CurrentFiles then returns null.
                if (string.Empty == folder)
                {
                    _currentFolder = string.Empty;
                    return;
                }

                // A path that does not exist is ignored, and the previous folder is kept.
                if (Directory.Exists(folder))
                {
                    _currentFolder = folder;
                }
            }
        }

        /// <summary>
        /// Returns null when no folder is set. Otherwise it returns the cached list while it
        /// matches the folder, or a fresh directory listing that is not stored back.
        /// </summary>
        private string[] CurrentFiles
        {
            get
            {
                if (string.IsNullOrEmpty(CurrentFolder))
                {
                    return (null);
                }

                // The cache counts as valid when its first file's directory equals CurrentFolder,
                // compared case-insensitively; an empty cache always falls through to a fresh
                // listing.
                if (_currentFiles != null && 0 < _currentFiles.Length &&
                    string.Compare(Path.GetDirectoryName(_currentFiles[0]), CurrentFolder, true) == 0)
                {
                    return (_currentFiles);
                }

                return (Directory.GetFiles(CurrentFolder));
            }
            set { _currentFiles = value; }
        }

        /// <summary>
        /// True while a client name is recorded; the check below clears it when that client exits.
        /// </summary>
        private bool IsPokerSiteRunning
        {
            get { return(!string.IsNullOrEmpty(_runningPokerSiteName)); }
        }

        /// <summary>
        /// Checks for running clients, in a fixed order, on every timer tick. The first client
        /// listed wins outright and ends the application. Otherwise a client already recorded is
        /// checked for having exited, or a client that has just started is recorded.
        /// </summary>
        private void CheckForPokerSiteClient()
        {
            // Once exit has begun, later ticks do nothing, so the shutdown warning is never shown
            // twice.
            if (_exitingApplication)
            {
                return;
            }

            if (PokerSiteManager.RunningPokerSiteProcesses.Contains("FullTilt"))
            {
                _runningPokerSiteName = "FullTilt";
                // The flag and the stopped timer stop any further checks while the modal warning
                // is open.
                _exitingApplication = true;
                _pokerSiteCheckTimer.Enabled = false;
                _pokerSiteCheckTimer.Stop();

                PokerSiteShutdownWarningForm form = new PokerSiteShutdownWarningForm("FullTilt");

                form.ShowDialog(this);
                // Application.Exit runs only after the modal warning is closed.
                System.Windows.Forms.Application.Exit();
            }
            else if ("PokerStars" == _runningPokerSiteName)
            {
                // Clearing the recorded name first makes IsPokerSiteRunning false before the
                // display and toolbar are refreshed.
                if (!PokerSiteManager.RunningPokerSiteProcesses.Contains("PokerStars"))
                {
                    _runningPokerSiteName = string.Empty;

                    StringBuilder builder = new StringBuilder();

                    builder.Append("The PokerStars client application is no longer running.\n\n");
                    builder.Append("All features will now be restored.");

                    MessageBox.Show(this, builder.ToString(),
                        Messages.Instance.MessageBoxTitle, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information);

                    UpdateDisplay();
                    UpdateToolbarState();
                }
            }
            else if (PokerSiteManager.RunningPokerSiteProcesses.Contains("PokerStars"))
            {
                // Recorded before the warning box, so a tick handled while the box is open takes
                // the "already recorded" branch and does not warn again.
                _runningPokerSiteName = "PokerStars";

                StringBuilder builder = new StringBuilder();

                builder.Append("The Wizard has detected that the PokerStars client application is running.\n\n");
                builder.Append("To prevent the possibility of violating the terms of service of the poker site, ");
                builder.Append("custom game entry and hand history import are disabled while the poker site client is open.\n\n");
                builder.Append("Custom game entry and hand history import will be restored when the poker site client is closed.");

                MessageBox.Show(this, builder.ToString(),
                                Messages.Instance.MessageBoxTitle, 
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Warning);

                // Each tool window is closed only if it still exists; the opponent model field is
                // also nulled so the lazy property builds a new one later.
                if (s_handHistoryEditor != null && !s_handHistoryEditor.IsDisposed)
                {
                    s_handHistoryEditor.Close();
                }

                if (s_chartForm != null && !s_chartForm.IsDisposed)
                {
                    s_chartForm.Close();
                }

                if (_customOpponentModelForm != null && !_customOpponentModelForm.IsDisposed)
                {
                    _customOpponentModelForm.Close(); _customOpponentModelForm = null;
                }

                // The home view replaces the current page, unless a quiz is in progress.
                if (!QuizManagerActive)
                    ShowHome();
            }
        }

        private void OnPokerSiteTimerTick(object sender, EventArgs e)
        {
            // Invoke runs the check on the thread that owns the form and waits for it to finish.
            ExitApplicationDelegate del = CheckForPokerSiteClient;
            Invoke(del);
        }

        /// <summary>
        /// Writes the parsed file id to the console only.
        /// </summary>
        private void OnFileParsed(int parsedFileID)
        {
            Console.WriteLine("OnFileParsed: {0}", parsedFileID);
        }

        /// <summary>
        /// Offers to download a newer release. It returns true only when an update URL was found,
        /// the user chose Yes and the download was started.
        /// </summary>
        private static bool CheckForUpdate()
        {
            // The reset flag turns checking back on once and then clears itself, overriding a
            // user's earlier opt-out.
            if (SitNGoWizard.Properties.Settings.Default.CheckForUpdateReset)
            {
                SitNGoWizard.Properties.Settings.Default.CheckForUpdateReset = false;
                SitNGoWizard.Properties.Settings.Default.CheckForUpdate = true;
                SitNGoWizard.Properties.Settings.Default.Save();
            }

            // Checking disabled in settings means no network call and a result of false.
            if (SitNGoWizard.Properties.Settings.Default.CheckForUpdate != true)
            {
                log.Debug("CheckForUpdate=false");
                return (false);
            }

            DateTime lastCheckForUpdate = SitNGoWizard.Properties.Settings.Default.LastCheckForUpdate;
            TimeSpan ts = DateTime.Now.Subtract(lastCheckForUpdate);

            log.DebugFormat("ts.Days={0}", ts.Days);

            // ts.Days is 0 or more whenever the stored time is not later than now, so in that case
            // the check runs and the timestamp is saved first.
            if (0 <= ts.Days)
            {
                SitNGoWizard.Properties.Settings.Default.LastCheckForUpdate = DateTime.Now;
                SitNGoWizard.Properties.Settings.Default.Save();

                string fileURL = string.Empty;

                string result = LicenseManager.GetLastestRelease();
                // The release list is split on '\n', one version per row; rows that do not split
                // into exactly four dot-separated fields are skipped.
                string[] rows = result.Split('\n');

                foreach (string row in rows)
                {
                    log.DebugFormat("row={0}", row);

                    string[] fieldsDownload = row.Split('.');

                    if (4 == fieldsDownload.Length)
                    {
                        string[] fieldsProduct = Application.ProductVersion.Split('.');

                        if (4 == fieldsProduct.Length)
                        {
                            log.DebugFormat("downloadVersion={0}.{1}.{2}.{3}",
                                          fieldsDownload[0],
                                          fieldsDownload[1],
                                          fieldsDownload[2],
                                          fieldsDownload[3]);

                            log.DebugFormat("productVersion={0}.{1}.{2}.{3}",
                                          fieldsProduct[0],
                                          fieldsProduct[1],
                                          fieldsProduct[2],
                                          fieldsProduct[3]);

                            // The major number is compared as text, so only releases with the same
                            // major version are considered.
                            if (fieldsDownload[0] == fieldsProduct[0])
                            {
                                if (int.Parse(fieldsProduct[3]) > 0)
                                {
                                    // Every field goes through int.Parse, so a non-numeric field
                                    // throws, and nothing in this method catches it.
                                    if (int.Parse(fieldsDownload[0]) == int.Parse(fieldsProduct[0]) &&
                                        int.Parse(fieldsDownload[1]) == int.Parse(fieldsProduct[1]) &&
                                        int.Parse(fieldsDownload[2]) == int.Parse(fieldsProduct[2]) &&
                                        int.Parse(fieldsDownload[3]) > int.Parse(fieldsProduct[3]))
                                    {
                                        // The installer name is built from the four version
                                        // fields; the first matching row wins because of the
                                        // break.
                                        fileURL = string.Format("http://updates.example/downloads/SitNGoWizardSetup_{0}_{1}_{2}_{3}.exe",
                                            fieldsDownload[0],
                                            fieldsDownload[1],
                                            fieldsDownload[2],
                                            fieldsDownload[3]);
                                        break;
                                    }
                                }
                                else
                                {
                                    if (int.Parse(fieldsDownload[1]) > int.Parse(fieldsProduct[1]) ||
                                        int.Parse(fieldsDownload[2]) > int.Parse(fieldsProduct[2]))
                                    {
                                        if (int.Parse(fieldsDownload[3]) == 0)
                                        {
                                            fileURL = string.Format("http://updates.example/downloads/SitNGoWizardSetup_{0}_{1}_{2}_{3}.exe",
                                                fieldsDownload[0],
                                                fieldsDownload[1],
                                                fieldsDownload[2],
                                                fieldsDownload[3]);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                log.DebugFormat("fileURL={0}", fileURL);

                // The prompt appears only when a URL was found, with Yes as the default button.
                if ((fileURL != string.Empty) &&
                    DialogResult.Yes == MessageBox.Show(
                        "A new update is available. Would you like to download it now?",
                        Messages.Instance.MessageBoxTitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1))
                {
                    // Process.Start on a URL hands it to the system's default handler.
                    Process.Start(fileURL);

                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Sends a GET to the query endpoint with args appended to the path and returns the trimmed
        /// response text. Any failure is logged as a warning and gives an empty string.
        /// </summary>
        private static string PostWebRequest(string args)
        {
            try
            {
                StringBuilder result = new StringBuilder();
                byte[] buffer = new byte[8192];

                HttpWebRequest webRequestSend =
                    (HttpWebRequest)WebRequest.Create("http://www.updates.example/query/do_query.php/" + args);

                HttpWebResponse webResponse = (HttpWebResponse)webRequestSend.GetResponse();
                Stream ReceiveStream = webResponse.GetResponseStream();

                string stringData = null;
                int bytes = 0;

                do
                {
                    // Reads in 8192-byte chunks until Read returns 0, which marks the end of the
                    // stream.
                    bytes = ReceiveStream.Read(buffer, 0, buffer.Length);

                    if (bytes != 0)
                    {
                        // Each chunk is decoded as ASCII on its own, so bytes above 127 become
                        // '?'.
                        stringData = Encoding.ASCII.GetString(buffer, 0, bytes);
                        result.Append(stringData);
                    }
                }
                while (bytes > 0);

                // Trim removes surrounding whitespace and line breaks, so callers compare clean
                // text.
                return(result.ToString().Trim());
            }
            catch (System.Exception ex)
            {
                // Only the message is logged; the caller cannot tell a failure apart from an empty
                // reply.
                log.Warn(ex.Message);
            }

            return(string.Empty);
        }
    }
}
