namespace CalleDor._
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Glass;
	using Filters;
	using umcnknwu8RviURxOkLE;
	public partial class Mainf_Limit : UserControl
	{
		private IContainer components;

		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelHeader;

		private DataGridView ResultsGrid;

		private PictureBox pictureBoxLogoA;

		private PictureBox amberIcon;

		private DevComponents.DotNetBar.Controls.GroupPanel optionsPanel;

		private Label FourthCountLabel;

		private Label ThirdCountLabel;

		private Label SecondCountLabel;

		private Label FirstCountLabel;

		private Label labelName;

		private Label labelSize;

		private Label labelAction;

		private Label labelKind;

		private DevComponents.DotNetBar.Controls.GroupPanel adviceGroup;

		private PictureBox greenIcon;

		private PictureBox goldIcon;

		private Label labelHeader;

		private ContextMenuStrip contextMenuGrid;

		private ToolStripMenuItem findMenuItem;

		private DevComponents.DotNetBar.Controls.GroupPanel infoPanel;

		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelActions;

		private DevComponents.DotNetBar.Controls.GroupPanel groupPanelSummary;

		private Label stepTitleLabel;

		private DevComponents.DotNetBar.ButtonX buttonPrimary;

		private DevComponents.DotNetBar.ButtonX buttonSecondary;

		private DevComponents.DotNetBar.ButtonX buttonTertiary;

		private BackgroundWorker workerScan;

		private PictureBox backdropBox;

		private GlassButton buttonGlassClose;

		private DevComponents.DotNetBar.Controls.GroupPanel detailGroup;

		private ComboBox filterComboBox;

		private Label labelFilter;

		private GlassButton toggleButton;

		private ResultsView movieListPanel;

		private DataGridView summaryGrid;

		private DataGridViewTextBoxColumn columnName;

		private DataGridViewTextBoxColumn columnValue;

		private PictureBox neutralIconBox;

		private PictureBox passIconBox;

		private PictureBox failIconBox;

		private GroupBox filterGroupBox;

		private RadioButton radioButtonFirst;

		private RadioButton radioButtonSecond;

		private RadioButton radioButtonThird;

		private PictureBox pictureBoxArrowA;

		private PictureBox pictureBoxArrowB;

		private PictureBox pictureBoxArrowC;

		private PictureBox pictureBoxArrowD;

		private PictureBox pictureBoxArrowE;

		private Ui.Controls.SelectableButton stepButton1;

		private Ui.Controls.SelectableButton stepButton2;

		private Ui.Controls.SelectableButton stepButton3;

		private Ui.Controls.SelectableButton stepButton4;

		private Ui.Controls.SelectableButton stepButton5;

		private Ui.Controls.SelectableButton stepButton6;

		private Ui.Controls.SelectableButton stepButton7;

		private Ui.Controls.SelectableButton stepButton8;

		private Ui.Controls.SelectableButton limitEditI;

		private Ui.Controls.SelectableButton limitEditJ;

		private Ui.Controls.SelectableButton limitEditK;

		private Ui.Controls.SelectableButton stepsPanel;

		private Ui.Controls.SelectableButton bottomPanel;

		private Ui.Controls.SelectableButton limitEditN;

		private Ui.Controls.SelectableButton limitEditO;

		private Ui.Controls.SelectableButton extraPanel;

		private HandHistoryViewer.HandHistoryView reportPanel;

		private Ui.Controls.SelectableButton stepButton9;

		private DevComponents.DotNetBar.ExpandablePanel expandablePanelDetail;

		private ListBox filterList;

		private PreviewPanel previewPanel;

		private Label welcomeLabel;

		private CheckBox checkBoxEnabled;

		private Label subtitleLabel;

		private LinkLabel helpLinkLabel;

		private Label titleLabel;

		private Ui.Controls.SelectableButton limitEditR;

		private ToolTip toolTip;

		private HandHistoryViews.HandHistoryControl licensePanel;

		private Ui.Controls.SelectableButton activationPanel;

		private Panel noticePanel;

		private Label adviceText;

		private DataGridViewTextBoxColumn columnPath;

		private DataGridViewTextBoxColumn columnSize;

		private DataGridViewTextBoxColumn columnDate;

		private DataGridViewImageColumn columnImage;

		private DataGridViewTextBoxColumn columnCount;

		private DataGridViewTextBoxColumn columnStatus;

		private DataGridViewTextBoxColumn columnOwner;

		private DataGridViewTextBoxColumn columnKind;

		private DataGridViewTextBoxColumn columnNote;

		private DataGridViewTextBoxColumn columnTitle;

		private DataGridViewTextBoxColumn columnCode;

		private DataGridViewTextBoxColumn columnLimit;

		private DataGridViewTextBoxColumn columnMin;

		private DataGridViewTextBoxColumn columnMax;

		private DataGridViewTextBoxColumn columnRegion;

		private DataGridViewTextBoxColumn columnGroup;

		private DataGridViewTextBoxColumn columnRank;

		private DataGridViewTextBoxColumn columnRef;

		private DataGridViewTextBoxColumn columnSource;

		private DataGridViewTextBoxColumn columnTarget;

		private DataGridViewTextBoxColumn columnResult;

		private DataGridViewTextBoxColumn columnTotal;

		private Ui.Controls.SelectableButton helpPanel;

		private BackgroundWorker workerLoad;

		private CalleDor._5.VideoControl videoControl;

		public static int currentVersion;

		private string[] pathsPrimary;

		private string[] moviePaths;

		private string[] movieTitles;

		public static string LHfile;

		private string textValueA;

		private string textValueB;

		private string textValueC;

		private string textValueD;

		private string textValueE;

		private List<string> ColumnNames;

		private LicenseDialog licenseStore;

		private ZaltaVex.Licensing.v3.SecureLicense license;

		private ZaltaVex.Licensing.v3.LicenseValidationRequestInfo licenseRequest;

		private SettingsStore settingsStore;

		public static Control MainParent;

		private bool reportCompleted;

		private BackgroundWorker backgroundWorker;

		public string HEMConfigPathForTester;

		private bool UseAlternateColumns;

		private KeyEntryDialog keyEntryDialog;

		private ProfileSource profileSource;

		internal static CriteriaDialog RangeDialog;

		internal static FilterDialog ExportOptions;

		private bool isVisibleA;

		private bool isSorting;

		private bool isVerified;

		private bool isBusy;

		private int valueColumnIndex;

		private int countColumnIndex;

		private int statusColumnIndex;

		private int dateColumnIndex;

		private int extraColumnIndex;

		private int userColumnIndex;

		private int mailColumnIndex;

		private int countH;

		private int firstCount;

		private int secondCount;

		private int thirdCount;

		private int totalRows;

		private Color colorPrimary;

		private Color amberColor;

		private Color colorAccent;

		private bool isPopulating;

		internal static HelpViewer PreviewForm;

		internal ExportTool.ExportForm HelpForm;

		private string formatText;

		private StringFormat printFormat;

		private ArrayList itemsA;

		private ArrayList itemsB;

		private int indexA;

		private int indexB;

		private int indexC;

		private bool isRunning;

		private bool isCancelled;

		private int totalCount;

		private string[] helpUrls;

		private SettingsStore activeSettings;

		private int depthLevel;

		private UpgradeDialog registrationForm;

		private bool skipAutoLoad;

		private int currentStep;

		private string nameFilter;

		private string movieFileName;

		private string movieFolder;

		private bool advicesVisible;

		[DllImport("kernel32.dll", EntryPoint= "SetLocaleInfo")]
		private static extern bool SetLocaleInfo(uint locale, uint lcType, string data);

		[DllImport("kernel32.dll", EntryPoint= "GetUserDefaultLCID")]
		private static extern uint GetUserDefaultLCID();

		[DllImport("User32.dll", EntryPoint= "SetParent")]
		public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

		[DllImport("User32.dll", EntryPoint= "SetForegroundWindow")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("User32.dll", EntryPoint= "GetForegroundWindow")]
		private static extern IntPtr GetForegroundWindow();

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
