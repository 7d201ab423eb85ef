using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KeyGenerateClassLibrary;
using CalleDor._5;
using ZaltaVex.Licensing.v3;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.Globalization;
using CalleDor.Main;
using CalleDor.AboutDialogs;
using Config;
using Diagnostics2;
using Formatting;
using HandHistoryStats;
using Locale;
using StringLookup;
namespace CalleDor._
{
    public partial class Mainf : UserControl
    {
        #region Variables
        public static int currentVersion = 0;
        #region Public Static References
        /// <summary>
        /// The one current Mainf; each new instance replaces the reference.
        /// </summary>
        internal static Mainf Instance; // MAIN SINGLETON CLASS
        internal PlayerPanel PrimaryPlayer;
        internal Connector DataConnector;
        internal Logger2 PlayerHost;
        /// <summary>
        /// Header height as designed, captured once in the constructor.
        /// </summary>
        private int formFixedHeight;
        private int resizeCount;
        internal static string[] LoadedPages;
        internal static string ProductName;
        #endregion Public Static Reference
        /// <summary>
        /// Controls whose fonts have already been rescaled; used to keep scaling to once per
        /// control.
        /// </summary>
        private List<Control> processedControls = new List<Control>();

        #region Key Generation
        private string[] messageTexts = { StringTable.Get(249854), StringTable.Get(249960), StringTable.Get(249966), StringTable.Get(250072), StringTable.Get(250178), StringTable.Get(250284), StringTable.Get(250390), "", StringTable.Get(250496) }; private string[] helpTexts = { StringTable.Get(250602), StringTable.Get(250696), StringTable.Get(250702), "", StringTable.Get(250798), StringTable.Get(250894), StringTable.Get(250990), StringTable.Get(251086), "", StringTable.Get(251182) };

        public static string LHfile;
        private string licenseFileName;
        private string serialNumber;
        private string productCode = StringTable.Get(251278);
        private string productKey = StringTable.Get(251360);
        private KeyGenerate KG = new KeyGenerate();
        private string registrationUrl = StringTable.Get(251442);
        private List<string> licenseNotes = new List<string>(new string[] { StringTable.Get(251538), StringTable.Get(251552), StringTable.Get(251558) });
        private SecureLicense secureLicense = null;
        private LicenseValidationRequestInfo validationRequest = new LicenseValidationRequestInfo();
        private AboutForm activationClient = new AboutForm();
        internal static Control activeContainer;
        private bool isBusy = false;
        private BackgroundWorker backgroundWorker = new BackgroundWorker();
        #endregion Key Generation

        public static string HEMConfigPathForTester;

        private AboutDialog aboutDialog;
        private StatusReporter statusReporter;
        internal static ActivityLog eventLog;
        internal static Record hardwareInfo;
        private bool isInitialized = false;
        internal static BrowserForm BrowserWindow;
        private string statusText = StringTable.Get(251574);
        private StringFormat textFormat;
        private ArrayList pendingItems = new ArrayList();
        private ArrayList completedItems = new ArrayList();
        private int itemCount = 0;
        private int errorCount = 0;
        private int warningCount = 0;
        private bool isScanning = false;
        private bool isPaused = false;
        private int currentStep = 0;
        private string[] linkUrls = { StringTable.Get(251602), StringTable.Get(251704), StringTable.Get(251820), StringTable.Get(251938), StringTable.Get(252048) };
        private StepController stepController = new StepController();
        private ReportBuilder reportBuilder = new ReportBuilder();
        private int selectedIndex = 0;
        private RegistrationDialog scanOptions = new RegistrationDialog();
        private bool isCancelled = false;
        private bool isCompleted = false;
        private int pageNumber = 1;
        private string searchText = "";
        private string filterText = "";
        private ReportFilter fileScanner = null;
        private string defaultTitle = StringTable.Get(252164);
        private DateRangeDialog reportSettings = new DateRangeDialog(true, false, true);

        #region Controls
        private IContainer components = null;
        private GroupPanel headerPanel;
        private DataGridView resultsGrid;
        private PictureBox logoPictureBox;
        private PictureBox iconPictureBox;
        private GroupPanel summaryPanel;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private GroupPanel infoPanel;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Label label9;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem copyMenuItem;
        private GroupPanel groupPanel1;
        private GroupPanel groupPanel2;
        private GroupPanel groupPanel3;
        private Label label10;
        private ButtonX nextButton;
        private ButtonX backButton;
        private ButtonX cancelButton;
        private BackgroundWorker scanWorker;
        private PictureBox pictureBox3;
        private Glass.GlassButton continueButton;
        private GroupPanel optionsPanel;
        private ComboBox optionsComboBox;
        private Label optionsLabel;
        public LabelX txAdvice;
        private Glass.GlassButton helpButton;
        private PlayerPanel playerPrimary;
        private DataGridView detailsGrid;
        private PictureBox pictureBox4;
        private PictureBox pictureBox5;
        private PictureBox pictureBox6;
        private PictureBox pictureBox7;
        private PictureBox pictureBox8;
        private PictureBox pictureBox9;
        private PictureBox pictureBox10;
        private PictureBox pictureBox11;
        private LinkControl linkControl1;
        private LinkControl linkControl2;
        private LinkControl linkControl3;
        private LinkControl linkControl4;
        private LinkControl linkControl5;
        private LinkControl linkControl6;
        private LinkControl linkControl7;
        private LinkControl linkControl8;
        private LinkControl fontTemplate;
        private LinkControl linkControl9;
        private LinkControl linkControl10;
        private LinkControl linkControl11;
        private LinkControl linkControl12;
        private LinkControl linkControl13;
        private LinkControl helpLink;
        private LinkControl linkControl14;
        private Mapper mapper;
        private LinkControl linkControl15;
        private ExpandablePanel detailsExpander;
        private ListBox detailsList;
        private Logger2 playerSecondary;
        private Label label11;
        private Label label12;
        private LinkLabel linkLabel1;
        private Label label13;
        private LinkControl linkControl16;
        private ToolTip toolTip1;
        private AlertPanel dataProvider;
        private ExpandablePanel issuesExpander;
        private ListBox issuesList;
        private ExpandablePanel warningsExpander;
        private ListBox warningsList;
        private LinkControl linkControl17;
        private LinkControl linkControl18;
        private Connector playerTertiary;
        private BackgroundWorker refreshWorker;
        private LinkControl linkControl19;
        private AppSettings trackingService;
        private LinkControl linkControl20;
        private DataGridViewTextBoxColumn column1;
        private DataGridViewTextBoxColumn column2;
        private DataGridViewTextBoxColumn column3;
        private DataGridViewImageColumn column4;
        private DataGridViewTextBoxColumn column5;
        private DataGridViewTextBoxColumn column6;
        private DataGridViewTextBoxColumn column7;
        private DataGridViewTextBoxColumn column8;
        private DataGridViewTextBoxColumn column9;
        private DataGridViewTextBoxColumn column10;
        private DataGridViewTextBoxColumn column11;
        private DataGridViewTextBoxColumn column12;
        private DataGridViewTextBoxColumn column13;
        private DataGridViewTextBoxColumn column14;
        private DataGridViewTextBoxColumn column15;
        private DataGridViewTextBoxColumn column16;
        private DataGridViewTextBoxColumn column17;
        private DataGridViewTextBoxColumn column18;
        private DataGridViewTextBoxColumn column19;
        private DataGridViewTextBoxColumn column20;
        private DataGridViewTextBoxColumn column21;
        private DataGridViewTextBoxColumn column22;
        private DataGridViewTextBoxColumn column23;
        private DataGridViewTextBoxColumn column24;
        private DataGridViewTextBoxColumn column25;
        private DataGridViewTextBoxColumn column26;
        private ExportService exportService;
        private HandGridView reportService;
        private SplitContainer splitContainer;
        private Button finishButton;
        private GroupPanel finishPanel;
        private Label label14;
        private Label label15;
        private ComboBox driveComboBox;
        private TextBox pathTextBox;
        private LinkControl linkControl21;
        private DataGridViewTextBoxColumn column27;
        private DataGridViewTextBoxColumn column28;
        private DataGridViewTextBoxColumn column29;
        private Panel leftPanel;
        private Panel rightPanel;
        private Label label16;
        private Label label17;
        private Label label18;
        private VideoPlayer wizardStep;
        private CalleDor._5.UCStep8 step8Control;
        private DataGridViewTextBoxColumn column30;
        private DataGridViewTextBoxColumn column31;
        private DataGridViewTextBoxColumn column32;
        #endregion Controls

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        #endregion Variables
        #region Constructor
        [MethodImpl(MethodImplOptions.NoInlining)] public Mainf()
        {
            ProductName = StringTable.Get(252182);
            try
            {
                // GlobalDebug is true whenever the process name differs from the expected one.
                DesignTimeGuard.GlobalDebug = !System.Diagnostics.Process.GetCurrentProcess().ProcessName.Equals(StringTable.Get(252196));

                // Instance is assigned before any other setup, so the static reference exists even
                // if a later step throws into the catch below.
                Instance = this;
                CultureHelper.ReadSystemLocale();
                CultureHelper.ApplyLocaleOverride();
                // A fixed culture is set on this thread after the system locale is read, so
                // formatting during InitializeComponent does not depend on the user's regional
                // settings.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(StringTable.Get(252212));
                InitializeComponent();

                // In the designer the constructor stops here, so the player references, tooltip
                // and settings below stay unset.
                if (DesignTimeGuard.IsDesignTime(this))
                    return; // this is only if we are in the form designer!

                // The header's designed height is recorded before any resize can change it.
                formFixedHeight = this.headerPanel.Height;
                this.DoubleBuffered = true;

                PrimaryPlayer = playerPrimary;
                DataConnector = playerTertiary;
                PlayerHost = playerSecondary;

                Control.CheckForIllegalCrossThreadCalls = false; // use with caution

                backgroundWorker.WorkerSupportsCancellation = true;

                // setup control tooltips
                toolTip1.SetToolTip(helpButton, StringTable.Get(252226));

                // The locale is restored only after the controls are built with the fixed culture
                // above.
                CultureHelper.RestoreLocale();

                // Stored settings are loaded last. A failure here, or at any earlier step, is
                // reported by the catch and leaves the control partly initialised.
                trackingService.Load(StringTable.Get(252290));
                this.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left;
            }
            catch (Exception e) { ErrorReporter.Report(e, StringTable.Get(252314)); }
        }
        #endregion Constructor

        [DllImport("user32.dll")]
        internal static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        #region Resize Controls
        // Get all controls in a IList
        [MethodImpl(MethodImplOptions.NoInlining)] public List<Control> FindAllControls(Control container)
        {
            List<Control> ctrlList = new List<Control>();
            CollectLeafControls(container, ctrlList);
            return ctrlList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] private void CollectLeafControls(Control e, IList<Control> ctrlList)
        {
            foreach (Control c in e.Controls)
            {
                // Recursion stops at controls with no children, so the returned list never
                // contains a container.
                if (c.Controls.Count == 0)
                    ctrlList.Add(c);
                else
                    CollectLeafControls(c, ctrlList);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)] internal void ScaleFontsForDpi()
        {
            // Create a new graphics object for the current form
            // If not, the program will keep the value from the first instance where the method was called
            // and can't adapt to the current screen
            float ratio = this.CreateGraphics().DpiX;

            // Only leaf controls are scaled. A control that holds children never has its own font
            // changed here, only its children do.
            foreach (Control c in FindAllControls(this))
            {
                // Each control is scaled once. Without this check every parent resize would divide
                // the font again, so text would shrink on each call. The check is a linear search,
                // so its cost grows with the number of controls already scaled.
                if (processedControls.Contains(c)) continue;
                processedControls.Add(c);
                // The point size is divided by DPI/96. For example, at 144 DPI the ratio is 1.5,
                // so a 12 pt font becomes 8 pt. At 96 DPI sizes are unchanged.
                c.Font = new System.Drawing.Font(c.Font.FontFamily, c.Font.SizeInPoints / (ratio / 96), c.Font.Style);

                if (c is PanelEx)
                {
                    PanelEx panelEx = c as PanelEx;
                    // A PanelEx draws with its Style font when one is set; otherwise the control
                    // font (already scaled above) is used as the base.
                    Font wFont = (panelEx.Style.Font == null) ? panelEx.Font : panelEx.Style.Font;
                    // Because the fallback base was already divided once, it is used at its
                    // current size for a PanelEx with no Style font.
                    float wRatio = (panelEx.Style.Font == null) ? 1f : (ratio / 96);
                    panelEx.Style.Font = new System.Drawing.Font(wFont.FontFamily, wFont.SizeInPoints / wRatio, wFont.Style);
                }                
            }          
        }
        #endregion
        #region Messages To User
        [MethodImpl(MethodImplOptions.NoInlining)] private string[] BuildMessageArray()
        {
            // Ten slots are filled, indexed by message number. Empty entries mean there is no text
            // for that number.
            string[] sOut = new string[10];
            sOut[0] = "";
            sOut[1] = "";
            sOut[2] = "";
            sOut[3] = "";
            sOut[4] = "";
            sOut[5] = "";
            sOut[6] = StringTable.Get(252328);
            sOut[7] = StringTable.Get(252678);
            sOut[8] = "";
            // Slot 9 joins two translated texts with a blank line between them.
            sOut[9] = Formatting.ConfigReader.Translate(StringTable.Get(253062)) + System.Environment.NewLine + System.Environment.NewLine + Formatting.ConfigReader.Translate(StringTable.Get(253074));
            return sOut;
        }
        #endregion Messages To User

        #region Events
        [MethodImpl(MethodImplOptions.NoInlining)] private void OnParentResize(object sender, EventArgs e)
        {
            if (DesignTimeGuard.IsDesignTime(this))
                return; // this is only if we are in the form designer!

            // Fonts are scaled before the height changes. Controls created since the last call are
            // picked up, while already scaled ones are skipped.
            ScaleFontsForDpi();
            // The control always takes the parent's full height. This needs a parent, which a
            // resize event from the parent implies.
            this.Height = Parent.Height;
        }
        #endregion Events
        #region User Functions
        [MethodImpl(MethodImplOptions.NoInlining)] public void InitializePlayer(string PlayerIDQueryString, bool IsAnOptimizedPlayer)
        {
            // The player ID is placed between two fixed pieces to form the query. The ID is
            // inserted as given, with no escaping.
            LicenseState.LicenseManager.SetPlayerQuery(StringTable.Get(253086) + PlayerIDQueryString + StringTable.Get(253092));
            LicenseState.LicenseManager.SetOptimizedPlayer(IsAnOptimizedPlayer);
            // The stored query is read back for the log, so the log shows what was actually set.
            Logger.Write(StringTable.Get(253098) + LicenseState.LicenseManager.GetPlayerQuery() + StringTable.Get(253122) + IsAnOptimizedPlayer.ToString());
        }

        #region Key Generation
        // Check the stored user and product key
        [MethodImpl(MethodImplOptions.NoInlining)] internal bool CheckRegistration(string sKey)
        {
            // Nothing is read from the key file unless this file exists in the install folder;
            // without it the method returns false at once.
            if (!File.Exists(LicenseState.LicenseManager.InstallFolder + StringTable.Get(253146))) return false;

            // The stored value holds the user name, the company name and the key in that order,
            // each ended by a separator looked up from the string table.
            string keyData = Formatting.ConfigReader.ReadValue(LicenseState.LicenseManager.KeyFilePath, Formatting.ConfigReader.SerialKeyTag);
            string UserName;
            string CompanyName;
            // With no separator the whole value is taken as the user name.
            UserName = keyData.IndexOf(StringTable.Get(253164)) == -1 ? keyData : keyData.Substring(0, keyData.IndexOf(StringTable.Get(253172)));
            // The +2 assumes the separator is two characters long; the offset and the separator
            // have to change together.
            if (keyData.IndexOf(StringTable.Get(253180)) != -1)
                keyData = keyData.Substring(keyData.IndexOf(StringTable.Get(253188)) + 2);
            // The company name is cut the same way, from what is left after the user name.
            CompanyName = keyData.IndexOf(StringTable.Get(253196)) == -1 ? keyData : keyData.Substring(0, keyData.IndexOf(StringTable.Get(253204)));
            // Unlike the step above, this cut is not guarded, so it relies on the company name
            // being followed by a separator.
            keyData = keyData.Substring(keyData.IndexOf(StringTable.Get(253212)) + 2);
            // The key runs to the next separator, or to the end when none follows.
            string sKey2 = keyData.IndexOf(StringTable.Get(253220)) == -1 ? keyData : keyData.Substring(0, keyData.IndexOf(StringTable.Get(253228)));
            // The result depends only on the fixed product key and the three parsed fields; sKey
            // is not used.
            return KG.Is_Registered(productKey, UserName, CompanyName, sKey2);
        }
        #endregion
        #endregion User Functions
    }
}
