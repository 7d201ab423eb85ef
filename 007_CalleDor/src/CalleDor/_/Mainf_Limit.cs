/*
 * Drives a stepwise main screen. The constructor fills three parallel per-step tables (form
 * records, movie paths and titles), default flags, column indices and colours, then opens the busy
 * state before the controls are created. InitializeZalvoTra is then called to lay out the controls
 * and load the step-1 movie. It next validates the licence, sets the AppSettings flags that
 * RefreshStepButtonsState and the panels read, starts two background workers and closes the busy
 * state. LoadMovie builds a media URL from a step and filter number and hands it to videoControl,
 * while registry helpers keep a first-run flag and five folder settings.
 */
namespace CalleDor._
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using AppConfiguration;
	using Filters;
	
	public partial class Mainf_Limit : UserControl
	{
		public Mainf_Limit()
		{
			textValueD = null;
			
			// Each record is a semicolon-separated string; the three rivereqfrm records differ
			// only in the fifth field (1, 2, 3), so a lookup by the first field alone would match
			// three entries.
			pathsPrimary = new string[] {
				"playeridfrm;1;125;917;1;0",
				"playerhistoryfrm;2;125;917;1;0",
				"preflopp_foldfrm;3;125;917;1;0",
				"flopp_foldfrm;4;125;917;1;0",
				"turnp_foldfrm;5;125;917;1;0",
				"rivereqfrm;6;125;917;1;0",
				"rivereqfrm;6;125;917;2;0",
				"rivereqfrm;6;125;917;3;0",
				"rc/prfrm_2;7;125;917;3;0"
			};
			
			// This array, movieTitles and pathsPrimary each hold nine entries. Index 0 goes
			// with step 1 (see the LoadMovie call and stepTitleLabel below), so adding a step
			// means extending all three in the same order.
			moviePaths = new string[] {
				Localization.StringTable.GetString(446250),
				Localization.StringTable.GetString(446344),
				Localization.StringTable.GetString(446350),
				Localization.StringTable.GetString(446446),
				Localization.StringTable.GetString(446542),
				Localization.StringTable.GetString(446638),
				Localization.StringTable.GetString(446734),
				"",
				Localization.StringTable.GetString(446830)
			};
			
			// Entries may hold a {0} placeholder that InitializeZalvoTra replaces with a newline,
			// but only for indices 0 to 7; index 8 is built here with its newlines already in
			// place, and the empty entries at 1 and 7 stay empty.
			movieTitles = new string[] {
				Localization.StringTable.GetString(446936) + '™' + Localization.StringTable.GetString(447002),
				"",
				Localization.StringTable.GetString(447932),
				Localization.StringTable.GetString(448198),
				Localization.StringTable.GetString(448490),
				Localization.StringTable.GetString(449126),
				Localization.StringTable.GetString(449476),
				"",
				Localization.StringTable.GetString(449860) + Environment.NewLine + Environment.NewLine + Localization.StringTable.GetString(450268)
			};
			
			textValueA = Localization.StringTable.GetString(450734);
			
			textValueB = Localization.StringTable.GetString(450816);
			
			// Page opened by CheckFirstCall when the user answers Yes in the licence dialog.
			textValueC = "https://www.vendor.example/practice";
			
			ColumnNames = new List<string>(new string[] {
				Localization.StringTable.GetString(451008),
				Localization.StringTable.GetString(451022),
				Localization.StringTable.GetString(451028)
			});
			
			// Shown only by CheckFirstCall, whose next step depends on the DialogResult this
			// dialog leaves set.
			licenseStore = new LicenseDialog();
			license = null;
			licenseRequest = new ZaltaVex.Licensing.v3.LicenseValidationRequestInfo();
			
			settingsStore = new SettingsStore();
			
			reportCompleted = false;
			
			backgroundWorker = new System.ComponentModel.BackgroundWorker();
			
			HEMConfigPathForTester = null;
			
			UseAlternateColumns = true;

			isVisibleA = false;
			isSorting		= false;
			isVerified		= true;
			isBusy		= false;

			valueColumnIndex = 4;
			countColumnIndex = 5;

			statusColumnIndex = 9;
			dateColumnIndex = 10;
			extraColumnIndex = 11;
			userColumnIndex = 12;
			mailColumnIndex = 13;
			countH = 18;
			
			// Three light background colours: green (210, 255, 210), pale yellow (255, 255, 232)
			// and pink (255, 213, 213).
			colorPrimary = System.Drawing.Color.FromArgb(210, 255, 210);
			amberColor = System.Drawing.Color.FromArgb(255, 255, 232);
			colorAccent = System.Drawing.Color.FromArgb(255, 213, 213);

			isPopulating = false;
		
			HelpForm = new ExportTool.ExportForm();
			formatText = "preflopf";
			itemsA = new System.Collections.ArrayList();
			itemsB = new System.Collections.ArrayList();
			indexA = 0;
			indexB = 0;
			indexC = 0;
			isRunning = false;
			isCancelled = false;
			totalCount = 0;
			
			helpUrls = new string[] {
				Localization.StringTable.GetString(451072),
				Localization.StringTable.GetString(451174),
				Localization.StringTable.GetString(451290),
				Localization.StringTable.GetString(451408),
				Localization.StringTable.GetString(451518)
			};
			
			activeSettings = new SettingsStore();
			depthLevel = 0;
			registrationForm = new UpgradeDialog();
			skipAutoLoad = false;
			// Starts at 1 to match InitializeZalvoTra, which loads the step-1 movie and presses
			// stepButton1.
			currentStep = 1;
			nameFilter = Localization.StringTable.GetString(451634);
			movieFileName = "";
			movieFolder = "";
			advicesVisible = false;
			
			// The busy state starts here before the controls exist, and it ends only at the close
			// of InitializeZalvoTra.
			BusyState.Reset();
			BusyState.Begin();
			
			InitializeComponent();
			
			// Turns off the WinForms check that throws when a control is touched from a thread
			// other than its creator, so worker code can update controls directly;
			// InitializeZalvoTra sets it again.
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false; 
			// Fixes number and date formatting on the UI thread to en-US, so parsing and display
			// don't change with the user's regional settings.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			toolTip.SetToolTip(this.toggleButton, "Pair versus Pair");
			welcomeLabel.Text = Localization.StringTable.GetString(453588);

		}
		void OkLbl_backClick(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Shows the licence dialog only on the first run for the current Windows user, tracked by
		/// a registry flag.
		/// </summary>
		void CheckFirstCall()
		{
			Microsoft.Win32.RegistryKey rsKey1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Localization.StringTable.GetString(453664), true);
			if (rsKey1 == null)
			{
				rsKey1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Localization.StringTable.GetString(453664));
			}
			// SetValue stores a bool as the string "True", which Convert.ToBoolean parses back; a
			// missing value falls back to false, so a new key counts as a first run.
			bool firstCall = System.Convert.ToBoolean(rsKey1.GetValue("firstCall", false));
			if(!firstCall)
			{
				// The flag is written before the dialog opens, so the prompt won't appear again
				// even if the program ends while it is showing.
				rsKey1.SetValue("firstCall", true);
				
				licenseStore.ShowDialog();
				
				if(licenseStore.DialogResult == DialogResult.Yes)
					OpenBrowser(textValueC);
			}
		}
		
		/// <summary>
		/// SchemaName becomes the query string wrapped between two table strings; the flag is
		/// passed straight into AppSettings.IsRunning.
		/// </summary>
		public void InitializePlayer(string PlayerIDQueryString, bool IsAnOptimizedPlayer)
		{
			AppSettings.SchemaName = Localization.StringTable.GetString(453794) + PlayerIDQueryString + Localization.StringTable.GetString(453800);
			AppSettings.IsRunning = IsAnOptimizedPlayer;
		}

		public void InitializeZalvoTra()
		{
			// Empties the log at the start of initialisation so AddLog calls below begin a fresh
			// log.
			Logging.ErrorLogger.ClearLogFile("ZalvoTra_logfile.txt", true);

			this.DoubleBuffered = true;
			
			// Gives the list panel a reference back to this control before any of its methods are
			// called below.
			movieListPanel.parentReport = this;
			
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
			
			//defalt tags
			
			limitEditO.Tag = "";
			limitEditN.Tag = "";
			
			//form layouting
			
			bool IsOK;
			int i;
			
			toggleButton.Top = stepsPanel.Top;
			// Worked example: with a 120-pixel gap between stepsPanel.Right and bottomPanel.Left,
			// the width is 120 * 4 / 6 = 80 and Left is stepsPanel.Right + 20, leaving 20 pixels
			// on each side, so the button is centred in the gap.
			toggleButton.Width = (bottomPanel.Left - stepsPanel.Right) * 4 / 6;
			toggleButton.Left = stepsPanel.Right + (bottomPanel.Left - stepsPanel.Right) / 6;
			
			infoPanel.Top = 60;
			
			groupPanelHeader.Top = infoPanel.Top + 5;
			groupPanelHeader.Left = infoPanel.Left + 5;
			groupPanelHeader.Width = infoPanel.Width;
			
			
			stepButton1.Text = Localization.StringTable.GetString(453836) + Environment.NewLine + Localization.StringTable.GetString(453852);
			stepButton2.Text = Localization.StringTable.GetString(453870) + Environment.NewLine + Localization.StringTable.GetString(453886);
			stepButton3.Text = Localization.StringTable.GetString(453916) + Environment.NewLine + Localization.StringTable.GetString(453932);
			stepButton4.Text = Localization.StringTable.GetString(453956) + Environment.NewLine + Localization.StringTable.GetString(453972);
			stepButton5.Text = Localization.StringTable.GetString(454006) + Environment.NewLine + Localization.StringTable.GetString(454022);
			stepButton7.Text = Localization.StringTable.GetString(454052) + Environment.NewLine + Localization.StringTable.GetString(454068);
			stepButton6.Text = Localization.StringTable.GetString(454090) + Environment.NewLine + Localization.StringTable.GetString(454106);
			stepButton8.Text = Localization.StringTable.GetString(454138) + Environment.NewLine + Localization.StringTable.GetString(454154);
			stepButton9.Text = Localization.StringTable.GetString(454180) + Environment.NewLine + Localization.StringTable.GetString(454196);
			
			// Only header columns 0 to 3 and 8 are centred; the others keep the grid's default
			// alignment.
			this.ResultsGrid.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.ResultsGrid.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.ResultsGrid.Columns[2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.ResultsGrid.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.ResultsGrid.Columns[8].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			
			// Only labels that are direct children of optionsPanel become transparent; labels
			// inside nested containers are not reached.
			foreach (Control ctrl in optionsPanel.Controls) {
				if (ctrl is Label) ((Label)ctrl).BackColor = Color.Transparent;

			}
			
			subtitleLabel.BackColor = Color.Transparent;
			stepTitleLabel.BackColor = Color.Transparent;
			
			
			// With imgUrl null, LoadMovie builds the URL from step 1; the returned value is kept
			// in IsOK and tested near the end of this method.
			IsOK = LoadMovie(null, moviePaths[0], 1, 0);
			stepButton1.Pressed = true;
			
			
			// The bound of 8 leaves index 8 untouched. For indices 0 to 7, {0} becomes a newline
			// and one table string is then removed.
			for (i = 0; i < 8; i++) {
				movieTitles[i] = String.Format(movieTitles[i], Environment.NewLine);
				movieTitles[i] = movieTitles[i].Replace(Localization.StringTable.GetString(454210), "");
			}
			
			stepTitleLabel.Text = movieTitles[0];
			
			backdropBox.Show();
			backdropBox.Text = Localization.StringTable.GetString(454242);
		

			AppSettings.IsTraceEnabled = false;
			AppSettings.IsTestMode = false;
			
			RegistryKey rsKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Localization.StringTable.GetString(454282), true);
			if(rsKey == null)
			{
				rsKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Localization.StringTable.GetString(454332));
			}

			// Pumps pending messages so backdropBox and its text paint before licence
			// validation blocks the UI thread.
			Application.DoEvents();

			try
			{
				// One prefix test on LicenseId sets both flags as opposites: an ID beginning
				// "CalleDor.5 Trial" gives IsTrial true and IsExtended false, and any other ID
				// gives the reverse. If Validate throws, neither flag is set here.
				license = ZaltaVex.Licensing.v3.SecureLicenseManager.Validate(this, null, null);
				
				AppSettings.IsExtended  = !license.LicenseId.StartsWith("CalleDor.5 Trial");

				AppSettings.IsTrial		= license.LicenseId.StartsWith("CalleDor.5 Trial");
			}
			catch (Exception LicenseException)
			{
			   // On any exception the user is asked whether to download the full version. Yes
			   // starts the process named by a table string and keeps calling SetForegroundWindow
			   // until that process's main window is in the foreground, then ends this process at
			   // once. No lets startup continue with the flags unchanged.
			   DialogResult downloadNewDefinitions = MessageBox.Show(
					"Veuillez télécharger la version complete de ZalvoTra", 
					"Mettre à jour?",
					MessageBoxButtons.YesNo,   MessageBoxIcon.Question);
				if (downloadNewDefinitions == DialogResult.Yes)
				{
					System.Diagnostics.Process downloadProc = System.Diagnostics.Process.Start(Localization.StringTable.GetString(454834));
					while (GetForegroundWindow() != downloadProc.MainWindowHandle) {
						SetForegroundWindow(downloadProc.MainWindowHandle);
					}
					Process.GetCurrentProcess().Kill();
				}
			}
			
			backdropBox.Hide();
			backdropBox.Text = Localization.StringTable.GetString(454924);
			

			movieListPanel.UpdateDetailPanel(0, 0);

			Logging.ErrorLogger.AddLog(AppSettings.IsExtended.ToString() + " " + AppSettings.IsCompact.ToString());
			// Runs after the licence flags are set, because steps 5 to 9 take their appearance
			// from IsExtended.
			RefreshStepButtonsState();

			movieListPanel.SetBusyPanelVisible(false);
			
			backdropBox.Visible = !AppSettings.IsCompact;
			activationPanel.Visible = AppSettings.IsExtended;
			
			helpPanel.Visible = true;
			
			// The extended-mode text is used only when the box is also visible, that is, when
			// compact mode is off.
			if (AppSettings.IsExtended && !AppSettings.IsCompact)
				backdropBox.Text = Localization.StringTable.GetString(454958);
			
			LoadDatabaseConfig();
			PokerHistory.PokerHandRecord.LoadCardImages();
			reportPanel.AddStatColumns();
			previewPanel.Initialize();
			licensePanel.BuildBoard();
			
			Logging.ErrorLogger.AddLog(Localization.StringTable.GetString(455024));
			
			LHfile =
				AppSettings.AppDirectory +
				Localization.StringTable.GetString(455052);
			
			// Replaces the ExportForm created in the constructor with a new instance before its
			// grids are set.
			HelpForm = new ExportTool.ExportForm();
			
			// Runs before summaryWindow.resultGrid is read on the next line.
			movieListPanel.PrepareSummaryWindow(this);
			
			HelpForm.SetGrids(true, movieListPanel.summaryWindow.resultGrid);
			
			RefreshResultsGrid();
			
			DefaultFilter.Filters = new FilterDialog[] {ExportOptions, movieListPanel.GetPathDialog()};
			
			// FileInfo splits LHfile into parts: a file at folder\data\hist.txt gives DirName
			// folder\data and FileName hist.txt.
			FileInfo HistoryFile = new FileInfo(LHfile);
			DirName = HistoryFile.DirectoryName.ToString();
			FileName = HistoryFile.Name.ToString();
			
			InitializeSixStepOptimisationParValues();
			
			
			// RunWorkerAsync throws InvalidOperationException on a BackgroundWorker that is
			// already running, hence the IsBusy test.
			if (!workerLoad.IsBusy)
			{
				workerLoad.RunWorkerAsync();
			}
			
			Logging.ErrorLogger.AddLog(Localization.StringTable.GetString(455092));
			
			InitStep6Grid();
			
			if (!IsOK)
			{
				Mainf2 mainf2Form = new Mainf2();
				mainf2Form.ShowDialog();
			}
			
			// Closes the busy state opened in the constructor; the scan worker starts only after
			// that.
			BusyState.End();

			workerScan.RunWorkerAsync();
			
		}
		
		/// <summary>
		/// Steps 1 to 4 always look enabled, and steps 5 to 9 look enabled only when IsExtended is
		/// true. Every button still gets Enabled = true, so all nine stay clickable whatever their
		/// appearance.
		/// </summary>
		public void RefreshStepButtonsState()
		{
			stepButton1.SetAppearanceEnabled(true);
			stepButton2.SetAppearanceEnabled(true);
			stepButton3.SetAppearanceEnabled(true);
			stepButton4.SetAppearanceEnabled(true);
			stepButton5.SetAppearanceEnabled(AppSettings.IsExtended);
			stepButton7.SetAppearanceEnabled(AppSettings.IsExtended);
			stepButton6.SetAppearanceEnabled(AppSettings.IsExtended);
			stepButton8.SetAppearanceEnabled(AppSettings.IsExtended);
			stepButton9.SetAppearanceEnabled(AppSettings.IsExtended);

			stepButton1.Enabled = true;
			stepButton2.Enabled = true;
			
			stepButton3.Enabled = true;
			stepButton4.Enabled = true;
			
			stepButton5.Enabled = true;
			stepButton7.Enabled = true;
			stepButton6.Enabled = true;
			
			stepButton8.Enabled = true;
			stepButton9.Enabled = true;
			
		}
		
		/// <summary>
		/// A non-null imgUrl is used as given. Otherwise step 6 picks ptr_home.xml for filter 0 and
		/// preflopsolo-N_home.xml for filter N, and any other step uses ptr_0 plus the step number,
		/// so step 3 gives ptr_03_home.xml. The link and URL are stored in movieFileName and
		/// movieFolder before videoControl loads them, and the method returns true on every path.
		/// </summary>
		public bool LoadMovie(string imgUrl, string link, int stepNo, int filterNo)
		{
			Logging.ErrorLogger.AddLog("LoadMovie Function");
			string urlStr = "";
			
			if (imgUrl != null)
				urlStr = imgUrl;
			else if (stepNo == 6)
			{
				if (filterNo == 0)
					urlStr = "http://www.vendor.example/media/ptr_home.xml";
				else
					urlStr = "http://www.vendor.example/media/preflopsolo-" + filterNo + "_home.xml";
			}
			else
				urlStr = "http://www.vendor.example/media/ptr_0" + stepNo.ToString() + "_home.xml";
			
			movieFileName = link;
			
			movieFolder = urlStr;
			
			videoControl.Load (link, urlStr, false);
			
			Logging.ErrorLogger.AddLog("End of LoadMovie Function");
			return true;
		}
		
		/// <summary>
		/// Static, so it needs no instance. It opens the key writable, creating it if absent, then
		/// writes the five AppSettings folder values under the value names paired on each line.
		/// </summary>
		public static void SaveDatabaseConfig()
		{
			Microsoft.Win32.RegistryKey rsKey1 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Localization.StringTable.GetString(455492), true);
			if (rsKey1 == null)
			{
				rsKey1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Localization.StringTable.GetString(455560));
			}
			
			rsKey1.SetValue("dbhost", AppSettings.BackupFolder);
			rsKey1.SetValue("dbport", AppSettings.ExportFolder);
			rsKey1.SetValue("dbname", AppSettings.TempFolder);
			rsKey1.SetValue("dbuid", AppSettings.ArchiveFolder);
			rsKey1.SetValue("dbpwd", AppSettings.DownloadFolder);
		}
		
		/// <summary>
		/// Returns the text between &lt;key&gt; and &lt;/key&gt; in user.txt in the application
		/// directory, or null when reading or parsing throws, for example when the file is absent.
		/// </summary>
		string GetSubscriptionType()
		{
			string fileData;
			string token;
			
			try
			{
				fileData = System.IO.File.ReadAllText(AppSettings.AppDirectory + "\\user.txt");
				token = Parsing.TextExtractor.GetValueFromTokenizedString(fileData, "<key>", "</key>", false);
			}
			catch (Exception)
			{
				return null;
			}
			return token;
		}
	}
}
