/*
 * Builds the main window's controls and wires their events to handlers defined elsewhere in the
 * partial class. It also renders pages into the embedded browser. ShowPage runs an XSLT transform
 * over an XML document and shows the HTML in one of two ways: it writes a temp file and navigates
 * to it, or it writes straight into the browser's already loaded document. The two helpers read
 * the tournaments just before and after the selection in the sorted tournament combo box.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

using SitNGoWizard.Localization;
using SitNGoWizard.Poker;


using log4net;

namespace SitNGoWizard
{
    public partial class MainForm : Form, ILocalizable, IMainForm
    {
        /// <summary>
        /// The image list is filled with 14 blank 16x16 bitmaps before SetKeyName runs, because
        /// SetKeyName and every button's ImageIndex (0 to 13) need those slots to exist.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolBarMain = new System.Windows.Forms.ToolBar();
            this.toolBarButtonNewGame = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonBrowseFolder = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonHomePage = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonUp = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonPrevious = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonNext = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonRefresh = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonSeparator2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonCopyToClipboard = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonPaste = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonEditHandHistory = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonChart = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonQuiz = new System.Windows.Forms.ToolBarButton();
            this.toolBarButtonOptions = new System.Windows.Forms.ToolBarButton();
            this.imageListToolbar = new System.Windows.Forms.ImageList(this.components);
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.comboBoxTournament = new System.Windows.Forms.ComboBox();
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemFileNewGame = new System.Windows.Forms.MenuItem();
            this.menuItemFileOpen = new System.Windows.Forms.MenuItem();
            this.menuItemFileSave = new System.Windows.Forms.MenuItem();
            this.menuItemFileSaveAs = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItemFileExit = new System.Windows.Forms.MenuItem();
            this.menuItemView = new System.Windows.Forms.MenuItem();
            this.menuItemViewHome = new System.Windows.Forms.MenuItem();
            this.menuItemViewUp = new System.Windows.Forms.MenuItem();
            this.menuItemViewPrevious = new System.Windows.Forms.MenuItem();
            this.menuItemViewNext = new System.Windows.Forms.MenuItem();
            this.menuItemViewRefresh = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemHandFilter = new System.Windows.Forms.MenuItem();
            this.menuItemShowAllGames = new System.Windows.Forms.MenuItem();
            this.menuItemShowQualifiedGames = new System.Windows.Forms.MenuItem();
            this.menuItemShowWarningsAndErrors = new System.Windows.Forms.MenuItem();
            this.menuItemShowErrors = new System.Windows.Forms.MenuItem();
            this.menuItemOpponentModeling = new System.Windows.Forms.MenuItem();
            this.menuItemOpponentModelingEmpirical = new System.Windows.Forms.MenuItem();
            this.menuItemOpponentModelingRuleBased = new System.Windows.Forms.MenuItem();
            this.menuItemEquityModel = new System.Windows.Forms.MenuItem();
            this.menuItemEquityModelICM = new System.Windows.Forms.MenuItem();
            this.menuItemEquityModelChip = new System.Windows.Forms.MenuItem();
            this.menuItemGraphicGameView = new System.Windows.Forms.MenuItem();
            this.menuItemTools = new System.Windows.Forms.MenuItem();
            this.menuItemCopyToClipboard = new System.Windows.Forms.MenuItem();
            this.menuItemToolsHandHistory = new System.Windows.Forms.MenuItem();
            this.menuItemSendHandToNashCalculator = new System.Windows.Forms.MenuItem();
            this.menuItemToolsCharts = new System.Windows.Forms.MenuItem();
            this.menuItemToolsQuiz = new System.Windows.Forms.MenuItem();
            this.menuItemToolsOptions = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuItemEditUserDefinedOpponentModel = new System.Windows.Forms.MenuItem();
            this.menuItemHandRangeSurvey = new System.Windows.Forms.MenuItem();
            this.menuItemCustomStructures = new System.Windows.Forms.MenuItem();
            this.menuItemDefaultEdge = new System.Windows.Forms.MenuItem();
            this._menuItem_Translate = new System.Windows.Forms.MenuItem();
            this.menuItemHelp = new System.Windows.Forms.MenuItem();
            this.menuItemHelpHelp = new System.Windows.Forms.MenuItem();
            this.menuItemHomeWebPage = new System.Windows.Forms.MenuItem();
            this.menuItemFAQ = new System.Windows.Forms.MenuItem();
            this.menuItemHelpReleaseNotes = new System.Windows.Forms.MenuItem();
            this.menuItemSupportForums = new System.Windows.Forms.MenuItem();
            this.menuItemEmailCustomerSupport = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuItemLicenseManagement = new System.Windows.Forms.MenuItem();
            this.menuItemHelpInstallPreviousVersion = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItemHelpDebugMode = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemHelpAbout = new System.Windows.Forms.MenuItem();
            this.helpProviderMain = new System.Windows.Forms.HelpProvider();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolBarButtonSendHandToNashCalculator = new System.Windows.Forms.ToolBarButton();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBarMain
            // 
            this.toolBarMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this.toolBarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonNewGame,
            this.toolBarButtonBrowseFolder,
            this.toolBarButtonSeparator1,
            this.toolBarButtonHomePage,
            this.toolBarButtonUp,
            this.toolBarButtonPrevious,
            this.toolBarButtonNext,
            this.toolBarButtonRefresh,
            this.toolBarButtonSeparator2,
            this.toolBarButtonCopyToClipboard,
            this.toolBarButtonPaste,
            this.toolBarButtonEditHandHistory,
            this.toolBarButtonSendHandToNashCalculator,
            this.toolBarButtonChart,
            this.toolBarButtonQuiz,
            this.toolBarButtonOptions});
            this.toolBarMain.Divider = false;
            this.toolBarMain.DropDownArrows = true;
            this.helpProviderMain.SetHelpKeyword(this.toolBarMain, "3120");
            this.helpProviderMain.SetHelpNavigator(this.toolBarMain, System.Windows.Forms.HelpNavigator.TopicId);
            this.toolBarMain.ImageList = this.imageListToolbar;
            this.toolBarMain.Location = new System.Drawing.Point(0, 0);
            this.toolBarMain.Name = "toolBarMain";
            this.helpProviderMain.SetShowHelp(this.toolBarMain, true);
            this.toolBarMain.ShowToolTips = true;
            this.toolBarMain.Size = new System.Drawing.Size(792, 26);
            this.toolBarMain.TabIndex = 0;
            this.toolBarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarMain_ButtonClick);
            // 
            // toolBarButtonNewGame
            // 
            this.toolBarButtonNewGame.ImageIndex = 0;
            this.toolBarButtonNewGame.Name = "toolBarButtonNewGame";
            this.toolBarButtonNewGame.ToolTipText = "New Game";
            // 
            // toolBarButtonBrowseFolder
            // 
            this.toolBarButtonBrowseFolder.ImageIndex = 1;
            this.toolBarButtonBrowseFolder.Name = "toolBarButtonBrowseFolder";
            this.toolBarButtonBrowseFolder.ToolTipText = "Open hand history folder";
            // 
            // toolBarButtonSeparator1
            // 
            this.toolBarButtonSeparator1.Name = "toolBarButtonSeparator1";
            this.toolBarButtonSeparator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonHomePage
            // 
            this.toolBarButtonHomePage.ImageIndex = 2;
            this.toolBarButtonHomePage.Name = "toolBarButtonHomePage";
            this.toolBarButtonHomePage.ToolTipText = "Home";
            // 
            // toolBarButtonUp
            // 
            this.toolBarButtonUp.ImageIndex = 3;
            this.toolBarButtonUp.Name = "toolBarButtonUp";
            this.toolBarButtonUp.ToolTipText = "Up to tournament view";
            // 
            // toolBarButtonPrevious
            // 
            this.toolBarButtonPrevious.ImageIndex = 4;
            this.toolBarButtonPrevious.Name = "toolBarButtonPrevious";
            this.toolBarButtonPrevious.ToolTipText = "Previous tournament or game";
            // 
            // toolBarButtonNext
            // 
            this.toolBarButtonNext.ImageIndex = 5;
            this.toolBarButtonNext.Name = "toolBarButtonNext";
            this.toolBarButtonNext.ToolTipText = "Next tournament or game";
            // 
            // toolBarButtonRefresh
            // 
            this.toolBarButtonRefresh.ImageIndex = 6;
            this.toolBarButtonRefresh.Name = "toolBarButtonRefresh";
            this.toolBarButtonRefresh.ToolTipText = "Refresh";
            // 
            // toolBarButtonSeparator2
            // 
            this.toolBarButtonSeparator2.Name = "toolBarButtonSeparator2";
            this.toolBarButtonSeparator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButtonCopyToClipboard
            // 
            this.toolBarButtonCopyToClipboard.ImageIndex = 7;
            this.toolBarButtonCopyToClipboard.Name = "toolBarButtonCopyToClipboard";
            this.toolBarButtonCopyToClipboard.ToolTipText = "Copy to clipboard";
            // 
            // toolBarButtonPaste
            // 
            this.toolBarButtonPaste.ImageIndex = 8;
            this.toolBarButtonPaste.Name = "toolBarButtonPaste";
            this.toolBarButtonPaste.ToolTipText = "Paste hand history";
            // 
            // toolBarButtonEditHandHistory
            // 
            this.toolBarButtonEditHandHistory.ImageIndex = 9;
            this.toolBarButtonEditHandHistory.Name = "toolBarButtonEditHandHistory";
            this.toolBarButtonEditHandHistory.ToolTipText = "Edit Hand History";
            // 
            // toolBarButtonChart
            // 
            this.toolBarButtonChart.ImageIndex = 11;
            this.toolBarButtonChart.Name = "toolBarButtonChart";
            this.toolBarButtonChart.ToolTipText = "Charts";
            // 
            // toolBarButtonQuiz
            // 
            this.toolBarButtonQuiz.ImageIndex = 12;
            this.toolBarButtonQuiz.Name = "toolBarButtonQuiz";
            this.toolBarButtonQuiz.ToolTipText = "Start Quiz";
            // 
            // toolBarButtonOptions
            // 
            this.toolBarButtonOptions.ImageIndex = 13;
            this.toolBarButtonOptions.Name = "toolBarButtonOptions";
            this.toolBarButtonOptions.ToolTipText = "Options";
            // 
            // imageListToolbar
            // 
            for (int i = 0; i < 14; i++) this.imageListToolbar.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageListToolbar.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListToolbar.Images.SetKeyName(0, "newgame.gif");
            this.imageListToolbar.Images.SetKeyName(1, "");
            this.imageListToolbar.Images.SetKeyName(2, "Home.gif");
            this.imageListToolbar.Images.SetKeyName(3, "");
            this.imageListToolbar.Images.SetKeyName(4, "");
            this.imageListToolbar.Images.SetKeyName(5, "");
            this.imageListToolbar.Images.SetKeyName(6, "refresh.gif");
            this.imageListToolbar.Images.SetKeyName(7, "copytoclipboard.gif");
            this.imageListToolbar.Images.SetKeyName(8, "Paste.gif");
            this.imageListToolbar.Images.SetKeyName(9, "");
            this.imageListToolbar.Images.SetKeyName(10, "Calculator.gif");
            this.imageListToolbar.Images.SetKeyName(11, "Chart.gif");
            this.imageListToolbar.Images.SetKeyName(12, "Quiz.gif");
            this.imageListToolbar.Images.SetKeyName(13, "Options.gif");
            // 
            // webBrowser
            // 
            this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 26);
            this.webBrowser.MinimumSize = new System.Drawing.Size(100, 50);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(792, 402);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.OnWebBrowserNavigating);
            // 
            // comboBoxTournament
            // 
            this.comboBoxTournament.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTournament.DropDownWidth = 300;
            this.helpProviderMain.SetHelpKeyword(this.comboBoxTournament, "html\\Tutorial.htm");
            this.helpProviderMain.SetHelpNavigator(this.comboBoxTournament, System.Windows.Forms.HelpNavigator.Topic);
            this.comboBoxTournament.Location = new System.Drawing.Point(350, 0);
            this.comboBoxTournament.MaxDropDownItems = 20;
            this.comboBoxTournament.Name = "comboBoxTournament";
            this.helpProviderMain.SetShowHelp(this.comboBoxTournament, true);
            this.comboBoxTournament.Size = new System.Drawing.Size(320, 21);
            this.comboBoxTournament.Sorted = true;
            this.comboBoxTournament.TabIndex = 1;
            this.comboBoxTournament.SelectedIndexChanged += new System.EventHandler(this.comboBoxTournament_SelectedIndexChanged);
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemView,
            this.menuItemTools,
            this.menuItemHelp});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFileNewGame,
            this.menuItemFileOpen,
            this.menuItemFileSave,
            this.menuItemFileSaveAs,
            this.menuItem8,
            this.menuItemFileExit});
            this.menuItemFile.Text = "&File";
            this.menuItemFile.Popup += new System.EventHandler(this.menuItemFile_Popup);
            // 
            // menuItemFileNewGame
            // 
            this.menuItemFileNewGame.Index = 0;
            this.menuItemFileNewGame.Text = "&New Game...";
            this.menuItemFileNewGame.Click += new System.EventHandler(this.menuItemFileNewGame_Click);
            // 
            // menuItemFileOpen
            // 
            this.menuItemFileOpen.Index = 1;
            this.menuItemFileOpen.Text = "&Open...";
            this.menuItemFileOpen.Click += new System.EventHandler(this.menuItemFileOpen_Click);
            // 
            // menuItemFileSave
            // 
            this.menuItemFileSave.Index = 2;
            this.menuItemFileSave.Text = "&Save";
            this.menuItemFileSave.Click += new System.EventHandler(this.menuItemFileSave_Click);
            // 
            // menuItemFileSaveAs
            // 
            this.menuItemFileSaveAs.Index = 3;
            this.menuItemFileSaveAs.Text = "Save &As...";
            this.menuItemFileSaveAs.Click += new System.EventHandler(this.menuItemFileSaveAs_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 4;
            this.menuItem8.Text = "-";
            // 
            // menuItemFileExit
            // 
            this.menuItemFileExit.Index = 5;
            this.menuItemFileExit.Text = "E&xit";
            this.menuItemFileExit.Click += new System.EventHandler(this.menuItemFileExit_Click);
            // 
            // menuItemView
            // 
            this.menuItemView.Index = 1;
            this.menuItemView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemViewHome,
            this.menuItemViewUp,
            this.menuItemViewPrevious,
            this.menuItemViewNext,
            this.menuItemViewRefresh,
            this.menuItem1,
            this.menuItemHandFilter,
            this.menuItemOpponentModeling,
            this.menuItemEquityModel,
            this.menuItemGraphicGameView});
            this.menuItemView.Text = "&View";
            this.menuItemView.Popup += new System.EventHandler(this.menuItemView_Popup);
            // 
            // menuItemViewHome
            // 
            this.menuItemViewHome.Index = 0;
            this.menuItemViewHome.Text = "&Home";
            this.menuItemViewHome.Click += new System.EventHandler(this.menuItemViewHome_Click);
            // 
            // menuItemViewUp
            // 
            this.menuItemViewUp.Index = 1;
            this.menuItemViewUp.Text = "&Up";
            this.menuItemViewUp.Click += new System.EventHandler(this.menuItemViewUp_Click);
            // 
            // menuItemViewPrevious
            // 
            this.menuItemViewPrevious.Index = 2;
            this.menuItemViewPrevious.Text = "&Previous";
            this.menuItemViewPrevious.Click += new System.EventHandler(this.menuItemViewPrevious_Click);
            // 
            // menuItemViewNext
            // 
            this.menuItemViewNext.Index = 3;
            this.menuItemViewNext.Text = "&Next";
            this.menuItemViewNext.Click += new System.EventHandler(this.menuItemViewNext_Click);
            // 
            // menuItemViewRefresh
            // 
            this.menuItemViewRefresh.Index = 4;
            this.menuItemViewRefresh.Text = "&Refresh";
            this.menuItemViewRefresh.Click += new System.EventHandler(this.menuItemViewRefresh_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 5;
            this.menuItem1.Text = "-";
            // 
            // menuItemHandFilter
            // 
            this.menuItemHandFilter.Index = 6;
            this.menuItemHandFilter.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemShowAllGames,
            this.menuItemShowQualifiedGames,
            this.menuItemShowWarningsAndErrors,
            this.menuItemShowErrors});
            this.menuItemHandFilter.Text = "&Hand filter";
            this.menuItemHandFilter.Popup += new System.EventHandler(this.menuItemHandFilter_Popup);
            // 
            // menuItemShowAllGames
            // 
            this.menuItemShowAllGames.Index = 0;
            this.menuItemShowAllGames.Text = "Show &all games";
            this.menuItemShowAllGames.Click += new System.EventHandler(this.menuItemShowAllGames_Click);
            // 
            // menuItemShowQualifiedGames
            // 
            this.menuItemShowQualifiedGames.Index = 1;
            this.menuItemShowQualifiedGames.Text = "Show &qualified games";
            this.menuItemShowQualifiedGames.Click += new System.EventHandler(this.menuItemShowQualifiedGames_Click);
            // 
            // menuItemShowWarningsAndErrors
            // 
            this.menuItemShowWarningsAndErrors.Index = 2;
            this.menuItemShowWarningsAndErrors.Text = "Show &warnings and errors";
            this.menuItemShowWarningsAndErrors.Click += new System.EventHandler(this.menuItemShowWarningsAndErrors_Click);
            // 
            // menuItemShowErrors
            // 
            this.menuItemShowErrors.Index = 3;
            this.menuItemShowErrors.Text = "Show &errors";
            this.menuItemShowErrors.Click += new System.EventHandler(this.menuItemShowErrors_Click);
            // 
            // menuItemOpponentModeling
            // 
            this.menuItemOpponentModeling.Index = 7;
            this.menuItemOpponentModeling.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemOpponentModelingEmpirical,
            this.menuItemOpponentModelingRuleBased});
            this.menuItemOpponentModeling.Text = "&Opponent modeling";
            this.menuItemOpponentModeling.Popup += new System.EventHandler(this.menuItemOpponentModeling_Popup);
            // 
            // menuItemOpponentModelingEmpirical
            // 
            this.menuItemOpponentModelingEmpirical.Index = 0;
            this.menuItemOpponentModelingEmpirical.Text = "&Empirical";
            this.menuItemOpponentModelingEmpirical.Click += new System.EventHandler(this.menuItemOpponentModelingEmpirical_Click);
            // 
            // menuItemOpponentModelingRuleBased
            // 
            this.menuItemOpponentModelingRuleBased.Index = 1;
            this.menuItemOpponentModelingRuleBased.Text = "&Rule based";
            this.menuItemOpponentModelingRuleBased.Click += new System.EventHandler(this.menuItemOpponentModelingRuleBased_Click);
            // 
            // menuItemEquityModel
            // 
            this.menuItemEquityModel.Index = 8;
            this.menuItemEquityModel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemEquityModelICM,
            this.menuItemEquityModelChip});
            this.menuItemEquityModel.Text = "E&quity model";
            this.menuItemEquityModel.Popup += new System.EventHandler(this.menuItemEquityModel_Popup);
            // 
            // menuItemEquityModelICM
            // 
            this.menuItemEquityModelICM.Index = 0;
            this.menuItemEquityModelICM.Text = "&ICM";
            this.menuItemEquityModelICM.Click += new System.EventHandler(this.OnMenuItemEquityModelClick);
            // 
            // menuItemEquityModelChip
            // 
            this.menuItemEquityModelChip.Index = 1;
            this.menuItemEquityModelChip.Text = "&Chip";
            this.menuItemEquityModelChip.Click += new System.EventHandler(this.OnMenuItemEquityModelClick);
            // 
            // menuItemGraphicGameView
            // 
            this.menuItemGraphicGameView.Index = 9;
            this.menuItemGraphicGameView.Text = "&Graphic game view";
            this.menuItemGraphicGameView.Click += new System.EventHandler(this.menuItemGraphicGameView_Click);
            // 
            // menuItemTools
            // 
            this.menuItemTools.Index = 2;
            this.menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemCopyToClipboard,
            this.menuItemToolsHandHistory,
            this.menuItemSendHandToNashCalculator,
            this.menuItemToolsCharts,
            this.menuItemToolsQuiz,
            this.menuItemToolsOptions,
            this.menuItem10,
            this.menuItemEditUserDefinedOpponentModel,
            this.menuItemHandRangeSurvey,
            this.menuItemCustomStructures,
            this.menuItemDefaultEdge,
            this._menuItem_Translate});
            this.menuItemTools.Text = "&Tools";
            this.menuItemTools.Popup += new System.EventHandler(this.menuItemTools_Popup);
            // 
            // menuItemCopyToClipboard
            // 
            this.menuItemCopyToClipboard.Index = 0;
            this.menuItemCopyToClipboard.Text = "Copy to Clipboard";
            this.menuItemCopyToClipboard.Click += new System.EventHandler(this.menuItemCopyToClipboard_Click);
            // 
            // menuItemToolsHandHistory
            // 
            this.menuItemToolsHandHistory.Index = 1;
            this.menuItemToolsHandHistory.Text = "Edit &Hand History...";
            this.menuItemToolsHandHistory.Click += new System.EventHandler(this.menuItemToolsHandHistory_Click);
            // 
            // menuItemSendHandToNashCalculator
            // 
            this.menuItemSendHandToNashCalculator.Index = 2;
            this.menuItemSendHandToNashCalculator.Text = "Send Hand to Nash Calculator";
            this.menuItemSendHandToNashCalculator.Click += new System.EventHandler(this.menuItemSendHandToNashCalculator_Click);
            // 
            // menuItemToolsCharts
            // 
            this.menuItemToolsCharts.Index = 3;
            this.menuItemToolsCharts.Text = "&Charts...";
            this.menuItemToolsCharts.Click += new System.EventHandler(this.menuItemToolsCharts_Click);
            // 
            // menuItemToolsQuiz
            // 
            this.menuItemToolsQuiz.Index = 4;
            this.menuItemToolsQuiz.Text = "&Quiz...";
            this.menuItemToolsQuiz.Click += new System.EventHandler(this.menuItemToolsQuiz_Click);
            // 
            // menuItemToolsOptions
            // 
            this.menuItemToolsOptions.Index = 5;
            this.menuItemToolsOptions.Text = "&Options...";
            this.menuItemToolsOptions.Click += new System.EventHandler(this.menuItemToolsOptions_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 6;
            this.menuItem10.Text = "-";
            // 
            // menuItemEditUserDefinedOpponentModel
            // 
            this.menuItemEditUserDefinedOpponentModel.Index = 7;
            this.menuItemEditUserDefinedOpponentModel.Text = "Opponent &Models...";
            this.menuItemEditUserDefinedOpponentModel.Click += new System.EventHandler(this.menuItemEditUserDefinedOpponentModel_Click);
            // 
            // menuItemHandRangeSurvey
            // 
            this.menuItemHandRangeSurvey.Index = 8;
            this.menuItemHandRangeSurvey.Text = "Hand &Range Survey...";
            this.menuItemHandRangeSurvey.Click += new System.EventHandler(this.OnToolsMenuHandRangeSurveyClick);
            // 
            // menuItemCustomStructures
            // 
            this.menuItemCustomStructures.Index = 9;
            this.menuItemCustomStructures.Text = "User Defined &Tournament Structures...";
            this.menuItemCustomStructures.Click += new System.EventHandler(this.menuItemCustomStructures_Click);
            // 
            // menuItemDefaultEdge
            // 
            this.menuItemDefaultEdge.Index = 10;
            this.menuItemDefaultEdge.Text = "&Default Edge...";
            this.menuItemDefaultEdge.Click += new System.EventHandler(this.menuItemDefaultEdge_Click);
            // 
            // _menuItem_Translate
            // 
            this._menuItem_Translate.Index = 11;
            this._menuItem_Translate.Text = "Translate...";
            this._menuItem_Translate.Click += new System.EventHandler(this.menuItemTranslate_Click);
            // 
            // menuItemHelp
            // 
            this.menuItemHelp.Index = 3;
            this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemHelpHelp,
            this.menuItemHomeWebPage,
            this.menuItemFAQ,
            this.menuItemHelpReleaseNotes,
            this.menuItemSupportForums,
            this.menuItemEmailCustomerSupport,
            this.menuItem9,
            this.menuItemLicenseManagement,
            this.menuItemHelpInstallPreviousVersion,
            this.menuItem4,
            this.menuItemHelpDebugMode,
            this.menuItem5,
            this.menuItemHelpAbout});
            this.menuItemHelp.Text = "&Help";
            this.menuItemHelp.Popup += new System.EventHandler(this.menuItemHelp_Popup);
            // 
            // menuItemHelpHelp
            // 
            this.menuItemHelpHelp.Index = 0;
            this.menuItemHelpHelp.Text = "&Help";
            this.menuItemHelpHelp.Click += new System.EventHandler(this.menuItemHelpHelp_Click);
            // 
            // menuItemHomeWebPage
            // 
            this.menuItemHomeWebPage.Index = 1;
            this.menuItemHomeWebPage.Text = "Home Web Page";
            this.menuItemHomeWebPage.Click += new System.EventHandler(this.menuItemHomeWebPage_Click);
            // 
            // menuItemFAQ
            // 
            this.menuItemFAQ.Index = 2;
            this.menuItemFAQ.Text = "&Frequenty Asked Questions";
            this.menuItemFAQ.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // menuItemHelpReleaseNotes
            // 
            this.menuItemHelpReleaseNotes.Index = 3;
            this.menuItemHelpReleaseNotes.Text = "Release &Notes";
            this.menuItemHelpReleaseNotes.Click += new System.EventHandler(this.menuItemHelpReleaseNotes_Click);
            // 
            // menuItemSupportForums
            // 
            this.menuItemSupportForums.Index = 4;
            this.menuItemSupportForums.Text = "Support Forums";
            this.menuItemSupportForums.Click += new System.EventHandler(this.menuItemSupportForums_Click);
            // 
            // menuItemEmailCustomerSupport
            // 
            this.menuItemEmailCustomerSupport.Index = 5;
            this.menuItemEmailCustomerSupport.Text = "&Email Customer Support...";
            this.menuItemEmailCustomerSupport.Click += new System.EventHandler(this.menuItemEmailCustomerSupport_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 6;
            this.menuItem9.Text = "-";
            // 
            // menuItemLicenseManagement
            // 
            this.menuItemLicenseManagement.Index = 7;
            this.menuItemLicenseManagement.Text = "&License Management...";
            this.menuItemLicenseManagement.Click += new System.EventHandler(this.menuItemLicenseManagement_Click);
            // 
            // menuItemHelpInstallPreviousVersion
            // 
            this.menuItemHelpInstallPreviousVersion.Index = 8;
            this.menuItemHelpInstallPreviousVersion.Text = "&Install Previous Version...";
            this.menuItemHelpInstallPreviousVersion.Click += new System.EventHandler(this.menuItemHelpInstallPreviousVersion_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 9;
            this.menuItem4.Text = "-";
            // 
            // menuItemHelpDebugMode
            // 
            this.menuItemHelpDebugMode.Index = 10;
            this.menuItemHelpDebugMode.Text = "Debug Mode";
            this.menuItemHelpDebugMode.Click += new System.EventHandler(this.menuItemDebugMode_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 11;
            this.menuItem5.Text = "-";
            // 
            // menuItemHelpAbout
            // 
            this.menuItemHelpAbout.Index = 12;
            this.menuItemHelpAbout.Text = "&About...";
            this.menuItemHelpAbout.Click += new System.EventHandler(this.menuItem2_Click);
            // 
            // helpProviderMain
            // 
            this.helpProviderMain.HelpNamespace = "SitNGoWizard.chm";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 431);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.Size = new System.Drawing.Size(792, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.Size = new System.Drawing.Size(300, 16);
            this.toolStripProgressBar.ToolTipText = "Load Tournament Progress";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // toolBarButtonSendHandToNashCalculator
            // 
            this.toolBarButtonSendHandToNashCalculator.ImageIndex = 10;
            this.toolBarButtonSendHandToNashCalculator.Name = "toolBarButtonSendHandToNashCalculator";
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(792, 453);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.comboBoxTournament);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.toolBarMain);
            this.HelpButton = true;
            this.Icon = System.Drawing.SystemIcons.Application;
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(800, 300);
            this.Name = "MainForm";
            this.Text = "SitNGo Wizard";
            this.Load += new System.EventHandler(this.OnLoad);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClose);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainForm_HelpRequested);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        void DocumentBegin(object sender, EventArgs e)
        {
        }

        void DocumentComplete(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The combo box is sorted, so "previous" means the previous item in sort order. Example:
        /// SelectedIndex 3 returns the Name of item 2. Index 0, or -1 when nothing is selected,
        /// returns an empty string.
        /// </summary>
        string GetPreviousTournamentID()
        {
            if (this.comboBoxTournament.SelectedIndex > 0)
            {
                Tournament tournament = (Tournament)this.comboBoxTournament.Items[this.comboBoxTournament.SelectedIndex - 1];
                return tournament.Name;
            }
            else
            {
                return string.Empty;
            }
        }
    
        /// <summary>
        /// With no selection (-1) this returns the first item if the list has any. Example: with 5
        /// items, SelectedIndex 4 gives 5, which is not less than 5, so it returns an empty string.
        /// </summary>
        string GetNextTournamentID()
        {
            if ((this.comboBoxTournament.SelectedIndex + 1) < this.comboBoxTournament.Items.Count)
            {
                Tournament tournament = (Tournament)this.comboBoxTournament.Items[this.comboBoxTournament.SelectedIndex + 1];
                return tournament.Name;
            }
            else
            {
                return string.Empty;
            }
        }

        public void ShowPage(XmlDocument doc, XslCompiledTransform transform, XsltArgumentList args)
        {
            string htmlFile = Util.GetTempHtmlFile();
            log.DebugFormat("doc={0}", doc.Name);
            log.DebugFormat("htmlFile={0}", htmlFile);
            try
            {
                log.DebugFormat("this.Browser.Document={0}", this.Browser.Document);
                // With no document loaded yet, the page goes through a file. Navigate is
                // asynchronous, so Document is usually still null afterwards and the next block is
                // skipped.
                if (null == this.Browser.Document)
                {
                    log.Debug("this.Browser.Document is null");
                    log.Debug("using (TextWriter writer = new StreamWriter(htmlFile))");
                    using (TextWriter writer = new StreamWriter(htmlFile))
                    {
                        log.Debug("transform.Transform(doc, args, writer);");
                        transform.Transform(doc, args, writer);
                        writer.Flush();
                        writer.Close();
                    }

                    log.Debug("this.Browser.Navigate(htmlFile)");
                    this.Browser.Navigate(htmlFile);
                    log.DebugFormat("this.Browser.Document={0}", this.Browser.Document);
                }
            
                log.Debug("if (null != this.Browser.Document)");
                if (null != this.Browser.Document)
                {
                    log.Debug("using (StringWriter htmlStringWriter = new StringWriter())");
                    using (StringWriter htmlStringWriter = new StringWriter())
                    {
                        transform.Transform(doc, args, htmlStringWriter);
                        htmlStringWriter.Close();
                        // Passing true makes the new content replace the current entry in the
                        // browser history instead of adding one.
                        this.Browser.Document.OpenNew(true);
                        this.Browser.Document.Write(htmlStringWriter.ToString());
                    }

                    // The temp file is rewritten only when debug logging is on, so otherwise it
                    // can hold an older page.
                    if (log.IsDebugEnabled)
                    {
                        log.DebugFormat("Writing file {0}", htmlFile);
                        using (TextWriter writer = new StreamWriter(htmlFile))
                        {
                            transform.Transform(doc, args, writer);
                            writer.Flush();
                            writer.Close();
                        }
                        log.Debug("After writing file");
                    }
                }
            }
            catch (Exception e1)
            {
                // Fallback: the page is shown through the temp file. A second failure is only
                // logged, so ShowPage never throws to its caller.
                try
                {
                    log.WarnFormat("e1={0}", e1.Message);
                    log.WarnFormat("Stack={0}", e1.StackTrace);
                    using (TextWriter writer = new StreamWriter(htmlFile))
                    {
                        transform.Transform(doc, args, writer);
                        writer.Flush();
                        writer.Close();
                    }
                    log.WarnFormat("htmlFile={0}", htmlFile);
                    this.Browser.Navigate(htmlFile);
                    log.Warn("after e1 navigate");
                }
                catch (Exception e2)
                {
                    log.WarnFormat("e2={0}", e2.Message);
                    log.Warn("stack=" + e2.StackTrace);
                    log.Warn("source=" + e2.Source);
                    log.Warn("tostring=" + e2.ToString());
                }
            }
        }
    }
}
