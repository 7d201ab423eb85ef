using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using umcnknwu8RviURxOkLE;

namespace CalleDor._
{
    public partial class Mainf_Limit : System.Windows.Forms.UserControl
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container() ;
            System.Windows.Forms.DataGridViewCellStyle style = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.Windows.Forms.DataGridViewCellStyle style2 = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.Windows.Forms.DataGridViewCellStyle style3 = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.Windows.Forms.DataGridViewCellStyle style4 = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.Windows.Forms.DataGridViewCellStyle style5 = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.Windows.Forms.DataGridViewCellStyle style6 = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.Windows.Forms.DataGridViewCellStyle style7 = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.Windows.Forms.DataGridViewCellStyle style8 = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.Windows.Forms.DataGridViewCellStyle style9 = new System.Windows.Forms.DataGridViewCellStyle() ;
            System.ComponentModel.ComponentResourceManager resources = new global::CalleDor._5Limit.Properties.PlaceholderResourceManager(typeof(CalleDor._.Mainf_Limit)) ;
            this.contextMenuGrid = new System.Windows.Forms.ContextMenuStrip(this.components) ;
            this.findMenuItem = new System.Windows.Forms.ToolStripMenuItem() ;
            this.workerScan = new System.ComponentModel.BackgroundWorker() ;
            this.labelFilter = new System.Windows.Forms.Label() ;
            this.toolTip = new System.Windows.Forms.ToolTip(this.components) ;
            this.infoPanel = new DevComponents.DotNetBar.Controls.GroupPanel() ;
            this.buttonSecondary = new DevComponents.DotNetBar.ButtonX() ;
            this.buttonTertiary = new DevComponents.DotNetBar.ButtonX() ;
            this.buttonPrimary = new DevComponents.DotNetBar.ButtonX() ;
            this.groupPanelActions = new DevComponents.DotNetBar.Controls.GroupPanel() ;
            this.helpLinkLabel = new System.Windows.Forms.LinkLabel() ;
            this.titleLabel = new System.Windows.Forms.Label() ;
            this.subtitleLabel = new System.Windows.Forms.Label() ;
            this.welcomeLabel = new System.Windows.Forms.Label() ;
            this.filterGroupBox = new System.Windows.Forms.GroupBox() ;
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox() ;
            this.radioButtonThird = new System.Windows.Forms.RadioButton() ;
            this.radioButtonSecond = new System.Windows.Forms.RadioButton() ;
            this.radioButtonFirst = new System.Windows.Forms.RadioButton() ;
            this.summaryGrid = new System.Windows.Forms.DataGridView() ;
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnValue = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.filterComboBox = new System.Windows.Forms.ComboBox() ;
            this.stepTitleLabel = new System.Windows.Forms.Label() ;
            this.groupPanelSummary = new DevComponents.DotNetBar.Controls.GroupPanel() ;
            this.groupPanelHeader = new DevComponents.DotNetBar.Controls.GroupPanel() ;
            this.optionsPanel = new DevComponents.DotNetBar.Controls.GroupPanel() ;
            this.FourthCountLabel = new System.Windows.Forms.Label() ;
            this.ThirdCountLabel = new System.Windows.Forms.Label() ;
            this.SecondCountLabel = new System.Windows.Forms.Label() ;
            this.FirstCountLabel = new System.Windows.Forms.Label() ;
            this.labelName = new System.Windows.Forms.Label() ;
            this.labelSize = new System.Windows.Forms.Label() ;
            this.labelAction = new System.Windows.Forms.Label() ;
            this.labelKind = new System.Windows.Forms.Label() ;
            this.adviceGroup = new DevComponents.DotNetBar.Controls.GroupPanel() ;
            this.expandablePanelDetail = new DevComponents.DotNetBar.ExpandablePanel() ;
            this.filterList = new System.Windows.Forms.ListBox() ;
            this.noticePanel = new System.Windows.Forms.Panel() ;
            this.adviceText = new System.Windows.Forms.Label() ;
            this.labelHeader = new System.Windows.Forms.Label() ;
            this.detailGroup = new DevComponents.DotNetBar.Controls.GroupPanel() ;
            this.ResultsGrid = new System.Windows.Forms.DataGridView() ;
            this.columnPath = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnSize = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnDate = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnImage = new System.Windows.Forms.DataGridViewImageColumn() ;
            this.columnCount = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnOwner = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnKind = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnNote = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnTitle = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnCode = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnLimit = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnMin = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnMax = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnRegion = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnGroup = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnRank = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnRef = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnSource = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnTarget = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnResult = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.columnTotal = new System.Windows.Forms.DataGridViewTextBoxColumn() ;
            this.workerLoad = new System.ComponentModel.BackgroundWorker() ;
            this.pictureBoxArrowE = new System.Windows.Forms.PictureBox() ;
            this.pictureBoxArrowD = new System.Windows.Forms.PictureBox() ;
            this.pictureBoxArrowC = new System.Windows.Forms.PictureBox() ;
            this.pictureBoxArrowB = new System.Windows.Forms.PictureBox() ;
            this.pictureBoxArrowA = new System.Windows.Forms.PictureBox() ;
            this.neutralIconBox = new System.Windows.Forms.PictureBox() ;
            this.passIconBox = new System.Windows.Forms.PictureBox() ;
            this.failIconBox = new System.Windows.Forms.PictureBox() ;
            this.amberIcon = new System.Windows.Forms.PictureBox() ;
            this.toggleButton = new Glass.GlassButton() ;
            this.buttonGlassClose = new Glass.GlassButton() ;
            this.backdropBox = new System.Windows.Forms.PictureBox() ;
            this.goldIcon = new System.Windows.Forms.PictureBox() ;
            this.greenIcon = new System.Windows.Forms.PictureBox() ;
            this.pictureBoxLogoA = new System.Windows.Forms.PictureBox() ;
            this.stepButton9 = new Ui.Controls.SelectableButton() ;
            this.stepButton1 = new Ui.Controls.SelectableButton() ;
            this.stepButton8 = new Ui.Controls.SelectableButton() ;
            this.stepButton7 = new Ui.Controls.SelectableButton() ;
            this.stepButton6 = new Ui.Controls.SelectableButton() ;
            this.stepButton5 = new Ui.Controls.SelectableButton() ;
            this.stepButton4 = new Ui.Controls.SelectableButton() ;
            this.stepButton3 = new Ui.Controls.SelectableButton() ;
            this.stepButton2 = new Ui.Controls.SelectableButton() ;
            this.helpPanel = new Ui.Controls.SelectableButton() ;
            this.activationPanel = new Ui.Controls.SelectableButton() ;
            this.extraPanel = new Ui.Controls.SelectableButton() ;
            this.limitEditK = new Ui.Controls.SelectableButton() ;
            this.limitEditJ = new Ui.Controls.SelectableButton() ;
            this.limitEditI = new Ui.Controls.SelectableButton() ;
            this.limitEditR = new Ui.Controls.SelectableButton() ;
            this.bottomPanel = new Ui.Controls.SelectableButton() ;
            this.stepsPanel = new Ui.Controls.SelectableButton() ;
            this.limitEditN = new Ui.Controls.SelectableButton() ;
            this.limitEditO = new Ui.Controls.SelectableButton() ;
            this.reportPanel = new HandHistoryViewer.HandHistoryView() ;
            this.previewPanel = new PreviewPanel() ;
            this.movieListPanel = new ResultsView() ;
            this.licensePanel = new HandHistoryViews.HandHistoryControl() ;
            this.videoControl = new CalleDor._5.VideoControl() ;
            this.contextMenuGrid.SuspendLayout() ;
            this.infoPanel.SuspendLayout() ;
            this.groupPanelActions.SuspendLayout() ;
            this.filterGroupBox.SuspendLayout() ;
            ((System.ComponentModel.ISupportInitialize)(this.summaryGrid)).BeginInit() ;
            this.groupPanelSummary.SuspendLayout() ;
            this.groupPanelHeader.SuspendLayout() ;
            this.optionsPanel.SuspendLayout() ;
            this.adviceGroup.SuspendLayout() ;
            this.expandablePanelDetail.SuspendLayout() ;
            this.noticePanel.SuspendLayout() ;
            ((System.ComponentModel.ISupportInitialize)(this.ResultsGrid)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowE)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowD)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowC)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowB)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowA)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.neutralIconBox)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.passIconBox)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.failIconBox)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.amberIcon)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.backdropBox)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.goldIcon)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.greenIcon)).BeginInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoA)).BeginInit() ;
            this.SuspendLayout() ;

            // contextMenuGrid
            this.contextMenuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem [] {this.findMenuItem}) ;
            this.contextMenuGrid.Name = "QJOkLWr673";
            this.contextMenuGrid.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.contextMenuGrid.Size = new System.Drawing.Size(100, 26) ;
            // findMenuItem
            this.findMenuItem.Name = "p0ifp7pX4n";
            this.findMenuItem.Size = new System.Drawing.Size(99, 22) ;
            this.findMenuItem.Text = "Find";
            this.findMenuItem.Click += new System.EventHandler(this.OnFindMenuClick) ;
            // workerScan
            this.workerScan.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnWorkerDoWork) ;
            // labelFilter
            this.labelFilter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.labelFilter.ForeColor = System.Drawing.Color.Red;
            this.labelFilter.Location = new System.Drawing.Point(847, 9) ;
            this.labelFilter.Name = "XSikuqjkk0";
            this.labelFilter.Size = new System.Drawing.Size(103, 45) ;
            this.labelFilter.TabIndex = 26;
            this.labelFilter.Text = "SOUND OFF";
            this.labelFilter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFilter.Visible = false;
            this.labelFilter.Click += new System.EventHandler(this.OkLbl_backClick) ;
            // toolTip
            this.toolTip.AutomaticDelay = 1000;
            this.toolTip.AutoPopDelay = 1000;
            this.toolTip.InitialDelay = 1000;
            this.toolTip.ReshowDelay = 1000;
            // infoPanel
            this.infoPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.infoPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.infoPanel.Controls.Add(this.buttonSecondary) ;
            this.infoPanel.Controls.Add(this.buttonTertiary) ;
            this.infoPanel.Controls.Add(this.buttonPrimary) ;
            this.infoPanel.Controls.Add(this.groupPanelActions) ;
            this.infoPanel.Controls.Add(this.groupPanelSummary) ;
            this.infoPanel.Location = new System.Drawing.Point(10, 60) ;
            this.infoPanel.Name = "_Dai1uBJTJ";
            this.infoPanel.Size = new System.Drawing.Size(937, 664) ;
            this.infoPanel.Style.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (234)))), ((int) (((byte) (233)))), ((int) (((byte) (224))))) ;
            this.infoPanel.Style.BackColor2 = System.Drawing.Color.Silver;
            this.infoPanel.Style.BackColorGradientAngle = 90;
            this.infoPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.infoPanel.Style.BorderBottomWidth = 1;
            this.infoPanel.Style.BorderColor = System.Drawing.Color.Gray;
            this.infoPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.infoPanel.Style.BorderLeftWidth = 1;
            this.infoPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.infoPanel.Style.BorderRightWidth = 1;
            this.infoPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.infoPanel.Style.BorderTopWidth = 1;
            this.infoPanel.Style.Class = "";
            this.infoPanel.Style.CornerDiameter = 4;
            this.infoPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.infoPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.infoPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.infoPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.infoPanel.StyleMouseDown.Class = "";
            this.infoPanel.StyleMouseOver.Class = "";
            this.infoPanel.TabIndex = 11;
            // buttonSecondary
            this.buttonSecondary.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSecondary.BackColor = System.Drawing.Color.Khaki;
            this.buttonSecondary.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonSecondary.Location = new System.Drawing.Point(581, 626) ;
            this.buttonSecondary.Name = "ZTvip54Rks";
            this.buttonSecondary.Size = new System.Drawing.Size(150, 23) ;
            this.buttonSecondary.TabIndex = 18;
            this.buttonSecondary.Tag = "display";
            this.buttonSecondary.Text = "DISPLAY";
            this.buttonSecondary.Visible = false;
            this.buttonSecondary.Click += new System.EventHandler(this.OnViewButtonClick) ;
            // buttonTertiary
            this.buttonTertiary.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonTertiary.BackColor = System.Drawing.Color.Khaki;
            this.buttonTertiary.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonTertiary.Location = new System.Drawing.Point(209, 626) ;
            this.buttonTertiary.Name = "b8fipIprRr";
            this.buttonTertiary.Size = new System.Drawing.Size(150, 23) ;
            this.buttonTertiary.TabIndex = 16;
            this.buttonTertiary.Tag = "front";
            this.buttonTertiary.Text = "P/U CARDS";
            this.buttonTertiary.Visible = false;
            this.buttonTertiary.Click += new System.EventHandler(this.OnViewButtonClick) ;
            // buttonPrimary
            this.buttonPrimary.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonPrimary.BackColor = System.Drawing.Color.Khaki;
            this.buttonPrimary.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonPrimary.Location = new System.Drawing.Point(23, 626) ;
            this.buttonPrimary.Name = "ngTipgQ0VP";
            this.buttonPrimary.Size = new System.Drawing.Size(150, 23) ;
            this.buttonPrimary.TabIndex = 15;
            this.buttonPrimary.Tag = "ofc";
            this.buttonPrimary.Text = "SC/WH";
            this.buttonPrimary.Visible = false;
            this.buttonPrimary.Click += new System.EventHandler(this.OnViewButtonClick) ;
            // groupPanelActions
            this.groupPanelActions.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupPanelActions.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelActions.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelActions.Controls.Add(this.helpPanel) ;
            this.groupPanelActions.Controls.Add(this.activationPanel) ;
            this.groupPanelActions.Controls.Add(this.helpLinkLabel) ;
            this.groupPanelActions.Controls.Add(this.titleLabel) ;
            this.groupPanelActions.Controls.Add(this.subtitleLabel) ;
            this.groupPanelActions.Controls.Add(this.welcomeLabel) ;
            this.groupPanelActions.Controls.Add(this.extraPanel) ;
            this.groupPanelActions.Controls.Add(this.limitEditK) ;
            this.groupPanelActions.Controls.Add(this.limitEditJ) ;
            this.groupPanelActions.Controls.Add(this.limitEditI) ;
            this.groupPanelActions.Controls.Add(this.filterGroupBox) ;
            this.groupPanelActions.Controls.Add(this.summaryGrid) ;
            this.groupPanelActions.Controls.Add(this.filterComboBox) ;
            this.groupPanelActions.Controls.Add(this.stepTitleLabel) ;
            this.groupPanelActions.Location = new System.Drawing.Point(690, 24) ;
            this.groupPanelActions.Name = "P7siOI48Na";
            this.groupPanelActions.Size = new System.Drawing.Size(234, 580) ;
            this.groupPanelActions.Style.BackColor = System.Drawing.Color.Silver;
            this.groupPanelActions.Style.BackColor2 = System.Drawing.Color.Silver;
            this.groupPanelActions.Style.BackColorGradientAngle = 90;
            this.groupPanelActions.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
            this.groupPanelActions.Style.BackgroundImage = global::CalleDor._5Limit.Properties.Resources.back;
            this.groupPanelActions.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelActions.Style.BorderBottomWidth = 1;
            this.groupPanelActions.Style.BorderColor = System.Drawing.Color.Gray;
            this.groupPanelActions.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelActions.Style.BorderLeftWidth = 1;
            this.groupPanelActions.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelActions.Style.BorderRightWidth = 1;
            this.groupPanelActions.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelActions.Style.BorderTopWidth = 1;
            this.groupPanelActions.Style.Class = "";
            this.groupPanelActions.Style.CornerDiameter = 4;
            this.groupPanelActions.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelActions.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelActions.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelActions.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelActions.StyleMouseDown.Class = "";
            this.groupPanelActions.StyleMouseOver.Class = "";
            this.groupPanelActions.TabIndex = 14;
            // helpLinkLabel
            this.helpLinkLabel.AutoSize = true;
            this.helpLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.helpLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F) ;
            this.helpLinkLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 4) ;
            this.helpLinkLabel.Location = new System.Drawing.Point(64, 395) ;
            this.helpLinkLabel.Name = "h4EipCbgXP";
            this.helpLinkLabel.Size = new System.Drawing.Size(33, 19) ;
            this.helpLinkLabel.TabIndex = 68;
            this.helpLinkLabel.TabStop = true;
            this.helpLinkLabel.Text = "Free Stuff";
            this.helpLinkLabel.UseCompatibleTextRendering = true;
            this.helpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnLicenseLinkClicked) ;
            // titleLabel
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold) ;
            this.titleLabel.Location = new System.Drawing.Point(4, 350) ;
            this.titleLabel.Name = "xPhi9QZQTR";
            this.titleLabel.Size = new System.Drawing.Size(48, 15) ;
            this.titleLabel.TabIndex = 69;
            this.titleLabel.Text = "NEWS";
            // subtitleLabel
            this.subtitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.subtitleLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.subtitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F) ;
            this.subtitleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.subtitleLabel.Location = new System.Drawing.Point(4, 350) ;
            this.subtitleLabel.Name = "C3Y0vitTcs";
            this.subtitleLabel.Size = new System.Drawing.Size(214, 63) ;
            this.subtitleLabel.TabIndex = 66;
            this.subtitleLabel.Text = "No Info";
            // welcomeLabel
            this.welcomeLabel.AutoSize = true;
            this.welcomeLabel.BackColor = System.Drawing.Color.Transparent;
            this.welcomeLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.welcomeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.welcomeLabel.ForeColor = System.Drawing.Color.Red;
            this.welcomeLabel.Location = new System.Drawing.Point(5, 14) ;
            this.welcomeLabel.Name = "cizi2YC6zR";
            this.welcomeLabel.Size = new System.Drawing.Size(205, 13) ;
            this.welcomeLabel.TabIndex = 65;
            this.welcomeLabel.Text = "If L.B.1.7.0 IS NOT WORKING";
            this.welcomeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // filterGroupBox
            this.filterGroupBox.BackColor = System.Drawing.Color.Transparent;
            this.filterGroupBox.Controls.Add(this.checkBoxEnabled) ;
            this.filterGroupBox.Controls.Add(this.radioButtonThird) ;
            this.filterGroupBox.Controls.Add(this.radioButtonSecond) ;
            this.filterGroupBox.Controls.Add(this.radioButtonFirst) ;
            this.filterGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.filterGroupBox.Location = new System.Drawing.Point(4, 178) ;
            this.filterGroupBox.Name = "uPiiaT59rG";
            this.filterGroupBox.Size = new System.Drawing.Size(219, 72) ;
            this.filterGroupBox.TabIndex = 28;
            this.filterGroupBox.TabStop = false;
            this.filterGroupBox.Text = "BOARD";
            this.filterGroupBox.Visible = false;
            // checkBoxEnabled
            this.checkBoxEnabled.AutoSize = true;
            this.checkBoxEnabled.Location = new System.Drawing.Point(6, 19) ;
            this.checkBoxEnabled.Name = "cuzi26AyuC";
            this.checkBoxEnabled.Size = new System.Drawing.Size(43, 17) ;
            this.checkBoxEnabled.TabIndex = 3;
            this.checkBoxEnabled.Text = "old";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEnabled.CheckedChanged += new System.EventHandler(this.OnRefreshClick) ;
            // radioButtonThird
            this.radioButtonThird.AutoSize = true;
            this.radioButtonThird.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.radioButtonThird.Location = new System.Drawing.Point(140, 42) ;
            this.radioButtonThird.Name = "cfWiC6aYGA";
            this.radioButtonThird.Size = new System.Drawing.Size(74, 17) ;
            this.radioButtonThird.TabIndex = 2;
            this.radioButtonThird.Text = "5/6 CARD";
            this.radioButtonThird.UseVisualStyleBackColor = true;
            this.radioButtonThird.CheckedChanged += new System.EventHandler(this.OnFilterIndexChanged) ;
            // radioButtonSecond
            this.radioButtonSecond.AutoSize = true;
            this.radioButtonSecond.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.radioButtonSecond.Location = new System.Drawing.Point(74, 42) ;
            this.radioButtonSecond.Name = "wuzilyqx94";
            this.radioButtonSecond.Size = new System.Drawing.Size(62, 17) ;
            this.radioButtonSecond.TabIndex = 1;
            this.radioButtonSecond.Text = "4 CARD";
            this.radioButtonSecond.UseVisualStyleBackColor = true;
            this.radioButtonSecond.CheckedChanged += new System.EventHandler(this.OnFilterIndexChanged) ;
            // radioButtonFirst
            this.radioButtonFirst.AutoSize = true;
            this.radioButtonFirst.Checked = true;
            this.radioButtonFirst.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.radioButtonFirst.Location = new System.Drawing.Point(6, 42) ;
            this.radioButtonFirst.Name = "MLii5rAfME";
            this.radioButtonFirst.Size = new System.Drawing.Size(65, 17) ;
            this.radioButtonFirst.TabIndex = 0;
            this.radioButtonFirst.TabStop = true;
            this.radioButtonFirst.Text = "HAND";
            this.radioButtonFirst.UseVisualStyleBackColor = true;
            this.radioButtonFirst.CheckedChanged += new System.EventHandler(this.OnFilterIndexChanged) ;
            // summaryGrid
            this.summaryGrid.AllowUserToAddRows = false;
            this.summaryGrid.AllowUserToDeleteRows = false;
            this.summaryGrid.AllowUserToResizeColumns = false;
            this.summaryGrid.AllowUserToResizeRows = false;
            this.summaryGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.summaryGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.summaryGrid.ColumnHeadersVisible = false;
            this.summaryGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn [] {this.columnName, this.columnValue}) ;
            this.summaryGrid.Location = new System.Drawing.Point(45, 259) ;
            this.summaryGrid.Name = "YpXivgWltA";
            this.summaryGrid.ReadOnly = true;
            this.summaryGrid.RowHeadersVisible = false;
            this.summaryGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.summaryGrid.Size = new System.Drawing.Size(138, 150) ;
            this.summaryGrid.TabIndex = 27;
            this.summaryGrid.Visible = false;
            this.summaryGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.OnResultsCellPainting) ;
            this.summaryGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnResultsCellClick) ;
            // columnName
            style.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            style.ForeColor = System.Drawing.Color.Black;
            this.columnName.DefaultCellStyle = style;
            this.columnName.FillWeight = 104.5685F;
            this.columnName.HeaderText = "Name";
            this.columnName.Name = "eTnipwNGLN";
            this.columnName.ReadOnly = true;
            // columnValue
            this.columnValue.FillWeight = 95.43147F;
            this.columnValue.HeaderText = "Result";
            this.columnValue.Name = "nQGi60YiMf";
            this.columnValue.ReadOnly = true;
            // filterComboBox
            this.filterComboBox.BackColor = System.Drawing.Color.White;
            this.filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.filterComboBox.FormattingEnabled = true;
            this.filterComboBox.Items.AddRange(new object[] {
            "100  Value hand",
            "75r  Top 1/4 of range",
            "75x  Pot sized raise som.",
            "75v  Three bet and more (es)",
            "75x  Active defence vs. raises",
            "75c  Back to false fold equit",
            "50x  Multiple limped pots",
            "50x  Limped pot sized bets",
            "50x  Bet for information",
            "50r  Overbetting trees",
            "30r  Bottom 1/3 of range",
            "25c  Medium ICM-play",
            "25r  All in calls",
            "25x  Donk bets - big pairs",
            "25c  Pilot´s nonsense bets",
            "25x  Button steal attempts",
            "25x  Squeeze attempts",
            "25x  3-Way check/raise X",
            "25x  Half pot sized bets",
            "50x  Exploitable unbalance",
            "0c  Pot control",
            "0x  Part time stabbers",
            "-75v  Check raises last street",
            "-50c  PI & PO draw bets",
            "-50c  Blocking calls",
            "-50x  Value overbets",
            "-50r  Monster passiveness",
            "-50r  Monster under raises",
            "-50c  Pot control badly timed",
            "-50x  Limped pot standard bets",
            "-25x  Bet with center stack",
            "-25c  Marginal draw calling",
            "0c  Pots valued by raised amout",
            "-30r  Range balance & pot control",
            "-30c  Balancing river call downs",
            "-30r  Trips under raise mud pots",
            "-30r  Trips V under raise spec. pots",
            "-30c  Trips V paying under raises",
            "-30r  Sets V raising marg. hands",
            "-30r  Sets+ raise V turn/river",
            "-30r  Two pair V under raise bet",
            "-30c  Blocking river checks",
            "-20v  Non value bets",
            "-10r  Baiting turn under raise",
            "-20c  De-jamming bets + all in",
            "-10x  Marginal spew river bet",
            "-15c  P.O. + P.I. FD calls",
            "-15c  Multiway B-trp V free card X",
            "10x  Flop c/r V EM blind N/O",
            "50x  Donk-leads V EM 3B CO N/O",
            "10c  Pension calls"});
            this.filterComboBox.Location = new System.Drawing.Point(3, 11) ;
            this.filterComboBox.Name = "M8oiHesn7o";
            this.filterComboBox.Size = new System.Drawing.Size(222, 21) ;
            this.filterComboBox.TabIndex = 21;
            this.filterComboBox.Visible = false;
            this.filterComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFilterTextChanged) ;
            // stepTitleLabel
            this.stepTitleLabel.BackColor = System.Drawing.Color.Transparent;
            this.stepTitleLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.stepTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F) ;
            this.stepTitleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.stepTitleLabel.Location = new System.Drawing.Point(4, 38) ;
            this.stepTitleLabel.Name = "s06iRJQAHo";
            this.stepTitleLabel.Size = new System.Drawing.Size(221, 398) ;
            this.stepTitleLabel.TabIndex = 13;
            // groupPanelSummary
            this.groupPanelSummary.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelSummary.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelSummary.Controls.Add(this.videoControl) ;
            this.groupPanelSummary.Location = new System.Drawing.Point(10, 24) ;
            this.groupPanelSummary.Name = "pT5ilj1c5i";
            this.groupPanelSummary.Size = new System.Drawing.Size(674, 581) ;
            this.groupPanelSummary.Style.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (238)))), ((int) (((byte) (241)))), ((int) (((byte) (246))))) ;
            this.groupPanelSummary.Style.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (213)))), ((int) (((byte) (220)))), ((int) (((byte) (231))))) ;
            this.groupPanelSummary.Style.BackColorGradientAngle = 90;
            this.groupPanelSummary.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
            this.groupPanelSummary.Style.BackgroundImage = global::CalleDor._5Limit.Properties.Resources.back;
            this.groupPanelSummary.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelSummary.Style.BorderBottomWidth = 1;
            this.groupPanelSummary.Style.BorderColor = System.Drawing.Color.Gray;
            this.groupPanelSummary.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelSummary.Style.BorderLeftWidth = 1;
            this.groupPanelSummary.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelSummary.Style.BorderRightWidth = 1;
            this.groupPanelSummary.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelSummary.Style.BorderTopWidth = 1;
            this.groupPanelSummary.Style.Class = "";
            this.groupPanelSummary.Style.CornerDiameter = 4;
            this.groupPanelSummary.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelSummary.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelSummary.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelSummary.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelSummary.StyleMouseDown.Class = "";
            this.groupPanelSummary.StyleMouseOver.Class = "";
            this.groupPanelSummary.TabIndex = 12;
            // groupPanelHeader
            this.groupPanelHeader.Controls.Add(this.limitEditR) ;
            this.groupPanelHeader.Controls.Add(this.bottomPanel) ;
            this.groupPanelHeader.Controls.Add(this.stepsPanel) ;
            this.groupPanelHeader.Controls.Add(this.toggleButton) ;
            this.groupPanelHeader.Controls.Add(this.buttonGlassClose) ;
            this.groupPanelHeader.Controls.Add(this.optionsPanel) ;
            this.groupPanelHeader.Controls.Add(this.backdropBox) ;
            this.groupPanelHeader.Controls.Add(this.adviceGroup) ;
            this.groupPanelHeader.Controls.Add(this.detailGroup) ;
            this.groupPanelHeader.Controls.Add(this.ResultsGrid) ;
            this.groupPanelHeader.Controls.Add(this.reportPanel) ;
            this.groupPanelHeader.Controls.Add(this.previewPanel) ;
            this.groupPanelHeader.Controls.Add(this.movieListPanel) ;
            this.groupPanelHeader.Controls.Add(this.licensePanel) ;
            this.groupPanelHeader.Location = new System.Drawing.Point(12, 60) ;
            this.groupPanelHeader.Name = "X4DikGxQWN";
            this.groupPanelHeader.Size = new System.Drawing.Size(935, 663) ;
            this.groupPanelHeader.Style.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (234)))), ((int) (((byte) (233)))), ((int) (((byte) (224))))) ;
            this.groupPanelHeader.Style.BackColor2 = System.Drawing.Color.Silver;
            this.groupPanelHeader.Style.BackColorGradientAngle = 90;
            this.groupPanelHeader.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
            this.groupPanelHeader.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelHeader.Style.BorderBottomWidth = 1;
            this.groupPanelHeader.Style.BorderColor = System.Drawing.Color.Gray;
            this.groupPanelHeader.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelHeader.Style.BorderLeftWidth = 1;
            this.groupPanelHeader.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelHeader.Style.BorderRightWidth = 1;
            this.groupPanelHeader.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelHeader.Style.BorderTopWidth = 1;
            this.groupPanelHeader.Style.Class = "";
            this.groupPanelHeader.Style.CornerDiameter = 4;
            this.groupPanelHeader.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelHeader.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelHeader.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelHeader.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelHeader.StyleMouseDown.Class = "";
            this.groupPanelHeader.StyleMouseOver.Class = "";
            this.groupPanelHeader.TabIndex = 1;
            // optionsPanel
            this.optionsPanel.BackColor = System.Drawing.Color.Transparent;
            this.optionsPanel.CanvasColor = System.Drawing.Color.Transparent;
            this.optionsPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.optionsPanel.Controls.Add(this.FourthCountLabel) ;
            this.optionsPanel.Controls.Add(this.ThirdCountLabel) ;
            this.optionsPanel.Controls.Add(this.SecondCountLabel) ;
            this.optionsPanel.Controls.Add(this.FirstCountLabel) ;
            this.optionsPanel.Controls.Add(this.labelName) ;
            this.optionsPanel.Controls.Add(this.labelSize) ;
            this.optionsPanel.Controls.Add(this.labelAction) ;
            this.optionsPanel.Controls.Add(this.labelKind) ;
            this.optionsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold) ;
            this.optionsPanel.Location = new System.Drawing.Point(555, 206) ;
            this.optionsPanel.Name = "KXliuyaKk4";
            this.optionsPanel.Size = new System.Drawing.Size(274, 150) ;
            this.optionsPanel.Style.BackColor = System.Drawing.Color.White;
            this.optionsPanel.Style.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (245)))), ((int) (((byte) (246)))), ((int) (((byte) (248))))) ;
            this.optionsPanel.Style.BackColorGradientAngle = 90;
            this.optionsPanel.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
            this.optionsPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.optionsPanel.Style.BorderBottomWidth = 1;
            this.optionsPanel.Style.BorderColor = System.Drawing.Color.Black;
            this.optionsPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.optionsPanel.Style.BorderLeftWidth = 1;
            this.optionsPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.optionsPanel.Style.BorderRightWidth = 1;
            this.optionsPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.optionsPanel.Style.BorderTopWidth = 1;
            this.optionsPanel.Style.Class = "";
            this.optionsPanel.Style.CornerDiameter = 10;
            this.optionsPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.optionsPanel.Style.TextColor = System.Drawing.Color.DarkRed;
            this.optionsPanel.Style.TextShadowColor = System.Drawing.SystemColors.ActiveBorder;
            this.optionsPanel.Style.TextShadowOffset = new System.Drawing.Point(1, 1) ;
            this.optionsPanel.StyleMouseDown.Class = "";
            this.optionsPanel.StyleMouseOver.Class = "";
            this.optionsPanel.TabIndex = 5;
            this.optionsPanel.Text = "HERO";
            // FourthCountLabel
            this.FourthCountLabel.BackColor = System.Drawing.Color.Transparent;
            this.FourthCountLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.FourthCountLabel.Location = new System.Drawing.Point(179, 95) ;
            this.FourthCountLabel.Name = "sUHiqPbyuU";
            this.FourthCountLabel.Size = new System.Drawing.Size(50, 13) ;
            this.FourthCountLabel.TabIndex = 15;
            this.FourthCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // ThirdCountLabel
            this.ThirdCountLabel.BackColor = System.Drawing.Color.Transparent;
            this.ThirdCountLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.ThirdCountLabel.Location = new System.Drawing.Point(179, 68) ;
            this.ThirdCountLabel.Name = "uTUirsdgqP";
            this.ThirdCountLabel.Size = new System.Drawing.Size(50, 13) ;
            this.ThirdCountLabel.TabIndex = 14;
            this.ThirdCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // SecondCountLabel
            this.SecondCountLabel.BackColor = System.Drawing.Color.Transparent;
            this.SecondCountLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.SecondCountLabel.Location = new System.Drawing.Point(179, 40) ;
            this.SecondCountLabel.Name = "FTbipplxUv";
            this.SecondCountLabel.Size = new System.Drawing.Size(50, 13) ;
            this.SecondCountLabel.TabIndex = 13;
            this.SecondCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // FirstCountLabel
            this.FirstCountLabel.BackColor = System.Drawing.Color.Transparent;
            this.FirstCountLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.FirstCountLabel.Location = new System.Drawing.Point(179, 14) ;
            this.FirstCountLabel.Name = "QlbiRG8Khe";
            this.FirstCountLabel.Size = new System.Drawing.Size(50, 13) ;
            this.FirstCountLabel.TabIndex = 12;
            this.FirstCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // labelName
            this.labelName.AutoSize = true;
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.labelName.ForeColor = System.Drawing.Color.DarkRed;
            this.labelName.Location = new System.Drawing.Point(15, 95) ;
            this.labelName.Name = "jWBiw66FjQ";
            this.labelName.Size = new System.Drawing.Size(90, 13) ;
            this.labelName.TabIndex = 11;
            this.labelName.Text = "POSTFLOP (BB)";
            // labelSize
            this.labelSize.AutoSize = true;
            this.labelSize.BackColor = System.Drawing.Color.Transparent;
            this.labelSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.labelSize.ForeColor = System.Drawing.Color.DarkRed;
            this.labelSize.Location = new System.Drawing.Point(15, 68) ;
            this.labelSize.Name = "iyoiWHMwsG";
            this.labelSize.Size = new System.Drawing.Size(71, 13) ;
            this.labelSize.TabIndex = 10;
            this.labelSize.Text = "PREFLOP (BB)";
            // labelAction
            this.labelAction.AutoSize = true;
            this.labelAction.BackColor = System.Drawing.Color.Transparent;
            this.labelAction.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.labelAction.ForeColor = System.Drawing.Color.DarkRed;
            this.labelAction.Location = new System.Drawing.Point(15, 40) ;
            this.labelAction.Name = "o5siSNoNpz";
            this.labelAction.Size = new System.Drawing.Size(158, 13) ;
            this.labelAction.TabIndex = 9;
            this.labelAction.Text = "VP$IP (Post/Preflop action %)";
            // labelKind
            this.labelKind.AutoSize = true;
            this.labelKind.BackColor = System.Drawing.Color.Transparent;
            this.labelKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.labelKind.ForeColor = System.Drawing.Color.DarkRed;
            this.labelKind.Location = new System.Drawing.Point(15, 14) ;
            this.labelKind.Name = "E7EiQsGAdK";
            this.labelKind.Size = new System.Drawing.Size(104, 13) ;
            this.labelKind.TabIndex = 8;
            this.labelKind.Text = "LVL/LVL2/LVL3 (BB)";
            // adviceGroup
            this.adviceGroup.BackColor = System.Drawing.Color.Transparent;
            this.adviceGroup.CanvasColor = System.Drawing.Color.Transparent;
            this.adviceGroup.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.adviceGroup.Controls.Add(this.expandablePanelDetail) ;
            this.adviceGroup.Controls.Add(this.noticePanel) ;
            this.adviceGroup.Controls.Add(this.limitEditN) ;
            this.adviceGroup.Controls.Add(this.limitEditO) ;
            this.adviceGroup.Controls.Add(this.labelHeader) ;
            this.adviceGroup.Controls.Add(this.goldIcon) ;
            this.adviceGroup.Controls.Add(this.greenIcon) ;
            this.adviceGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold) ;
            this.adviceGroup.Location = new System.Drawing.Point(555, 362) ;
            this.adviceGroup.Name = "C1Liwp6gSp";
            this.adviceGroup.Size = new System.Drawing.Size(274, 255) ;
            this.adviceGroup.Style.BackColor = System.Drawing.Color.White;
            this.adviceGroup.Style.BackColor2 = System.Drawing.Color.FromArgb(((int) (((byte) (245)))), ((int) (((byte) (246)))), ((int) (((byte) (248))))) ;
            this.adviceGroup.Style.BackColorGradientAngle = 180;
            this.adviceGroup.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
            this.adviceGroup.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.adviceGroup.Style.BorderBottomWidth = 1;
            this.adviceGroup.Style.BorderColor = System.Drawing.Color.Black;
            this.adviceGroup.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.adviceGroup.Style.BorderLeftWidth = 1;
            this.adviceGroup.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.adviceGroup.Style.BorderRightWidth = 1;
            this.adviceGroup.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.adviceGroup.Style.BorderTopWidth = 1;
            this.adviceGroup.Style.Class = "";
            this.adviceGroup.Style.CornerDiameter = 4;
            this.adviceGroup.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.adviceGroup.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.adviceGroup.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.adviceGroup.Style.TextShadowColor = System.Drawing.SystemColors.ActiveBorder;
            this.adviceGroup.Style.TextShadowOffset = new System.Drawing.Point(1, 1) ;
            this.adviceGroup.StyleMouseDown.Class = "";
            this.adviceGroup.StyleMouseOver.Class = "";
            this.adviceGroup.TabIndex = 8;
            this.adviceGroup.Text = "SAVED HANDS";
            this.adviceGroup.Visible = false;
            // expandablePanelDetail
            this.expandablePanelDetail.CanvasColor = System.Drawing.SystemColors.Control;
            this.expandablePanelDetail.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.TopToBottom;
            this.expandablePanelDetail.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.expandablePanelDetail.Controls.Add(this.filterList) ;
            this.expandablePanelDetail.Expanded = false;
            this.expandablePanelDetail.ExpandedBounds = new System.Drawing.Rectangle(-1, 3, 274, 231) ;
            this.expandablePanelDetail.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold) ;
            this.expandablePanelDetail.Location = new System.Drawing.Point(-1, 216) ;
            this.expandablePanelDetail.Name = "GPCiV45QPw";
            this.expandablePanelDetail.Size = new System.Drawing.Size(274, 18) ;
            this.expandablePanelDetail.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanelDetail.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelDetail.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelDetail.Style.BackgroundImage = global::CalleDor._5Limit.Properties.Resources.back;
            this.expandablePanelDetail.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanelDetail.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandablePanelDetail.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandablePanelDetail.Style.GradientAngle = 90;
            this.expandablePanelDetail.TabIndex = 19;
            this.expandablePanelDetail.TitleHeight = 18;
            this.expandablePanelDetail.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanelDetail.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelDetail.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelDetail.TitleStyle.BackgroundImage = global::CalleDor._5Limit.Properties.Resources.button_normal_big;
            this.expandablePanelDetail.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanelDetail.TitleStyle.BorderColor.Color = System.Drawing.Color.Black;
            this.expandablePanelDetail.TitleStyle.ForeColor.Color = System.Drawing.Color.Black;
            this.expandablePanelDetail.TitleStyle.GradientAngle = 90;
            this.expandablePanelDetail.TitleText = "TEMP. SAVED HANDS";
            // filterList
            this.filterList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.filterList.FormattingEnabled = true;
            this.filterList.Location = new System.Drawing.Point(0, 18) ;
            this.filterList.Name = "ywRioeML3x";
            this.filterList.Size = new System.Drawing.Size(274, 4) ;
            this.filterList.TabIndex = 1;
            this.filterList.DoubleClick += new System.EventHandler(this.OnFilterSelected) ;
            // noticePanel
            this.noticePanel.AutoScroll = true;
            this.noticePanel.Controls.Add(this.adviceText) ;
            this.noticePanel.Location = new System.Drawing.Point(51, 6) ;
            this.noticePanel.Name = "RuKip2fgBc";
            this.noticePanel.Size = new System.Drawing.Size(219, 146) ;
            this.noticePanel.TabIndex = 20;
            // adviceText
            this.adviceText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold) ;
            this.adviceText.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (174)))), ((int) (((byte) (0)))), ((int) (((byte) (0))))) ;
            this.adviceText.Location = new System.Drawing.Point(3, 3) ;
            this.adviceText.Name = "TXPistuPMG";
            this.adviceText.Size = new System.Drawing.Size(199, 192) ;
            this.adviceText.TabIndex = 13;
            this.adviceText.Text = resources.GetString("XdA1od55Mc.Text");
            // labelHeader
            this.labelHeader.AutoSize = true;
            this.labelHeader.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F) ;
            this.labelHeader.ForeColor = System.Drawing.Color.Crimson;
            this.labelHeader.Location = new System.Drawing.Point(57, 18) ;
            this.labelHeader.Name = "EmJiwiMVTI";
            this.labelHeader.Size = new System.Drawing.Size(0, 13) ;
            this.labelHeader.TabIndex = 11;
            // detailGroup
            this.detailGroup.BackColor = System.Drawing.Color.Transparent;
            this.detailGroup.CanvasColor = System.Drawing.Color.Transparent;
            this.detailGroup.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.detailGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold) ;
            this.detailGroup.Location = new System.Drawing.Point(1000, 352) ;
            this.detailGroup.Name = "YW8i3tsCE2";
            this.detailGroup.Size = new System.Drawing.Size(260, 207) ;
            this.detailGroup.Style.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.detailGroup.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.MenuUnusedSide;
            this.detailGroup.Style.BackColorGradientAngle = 90;
            this.detailGroup.Style.BorderBottomWidth = 1;
            this.detailGroup.Style.BorderColor = System.Drawing.Color.DarkSalmon;
            this.detailGroup.Style.BorderLeftWidth = 1;
            this.detailGroup.Style.BorderRightWidth = 1;
            this.detailGroup.Style.BorderTopWidth = 1;
            this.detailGroup.Style.Class = "";
            this.detailGroup.Style.CornerDiameter = 10;
            this.detailGroup.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.detailGroup.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.detailGroup.Style.TextColor = System.Drawing.Color.DarkRed;
            this.detailGroup.Style.TextShadowColor = System.Drawing.SystemColors.ActiveBorder;
            this.detailGroup.Style.TextShadowOffset = new System.Drawing.Point(1, 1) ;
            this.detailGroup.StyleMouseDown.Class = "";
            this.detailGroup.StyleMouseOver.Class = "";
            this.detailGroup.TabIndex = 17;
            this.detailGroup.Visible = false;
            // ResultsGrid
            this.ResultsGrid.AllowUserToAddRows = false;
            this.ResultsGrid.AllowUserToDeleteRows = false;
            style2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            style2.BackColor = System.Drawing.SystemColors.Control;
            style2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F) ;
            style2.ForeColor = System.Drawing.SystemColors.WindowText;
            style2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ResultsGrid.ColumnHeadersDefaultCellStyle = style2;
            this.ResultsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ResultsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn [] {this.columnPath, this.columnSize, this.columnDate, this.columnImage, this.columnCount, this.columnStatus, this.columnOwner, this.columnKind, this.columnNote, this.columnTitle, this.columnCode, this.columnLimit, this.columnMin, this.columnMax, this.columnRegion, this.columnGroup, this.columnRank, this.columnRef, this.columnSource, this.columnTarget, this.columnResult, this.columnTotal}) ;
            this.ResultsGrid.ContextMenuStrip = this.contextMenuGrid;
            style3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            style3.BackColor = System.Drawing.SystemColors.Window;
            style3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F) ;
            style3.ForeColor = System.Drawing.SystemColors.ControlText;
            style3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ResultsGrid.DefaultCellStyle = style3;
            this.ResultsGrid.Location = new System.Drawing.Point(18, 0) ;
            this.ResultsGrid.Name = "DrkiOIM247";
            this.ResultsGrid.ReadOnly = true;
            style4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            style4.BackColor = System.Drawing.SystemColors.Control;
            style4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F) ;
            style4.ForeColor = System.Drawing.SystemColors.WindowText;
            style4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            style4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            style4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ResultsGrid.RowHeadersDefaultCellStyle = style4;
            this.ResultsGrid.RowHeadersWidth = 20;
            this.ResultsGrid.RowTemplate.Height = 18;
            this.ResultsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ResultsGrid.Size = new System.Drawing.Size(454, 654) ;
            this.ResultsGrid.TabIndex = 0;
            this.ResultsGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.RecalculateRowScore) ;
            this.ResultsGrid.Sorted += new System.EventHandler(this.MoveHeaderRowsToTop) ;
            this.ResultsGrid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnResultsHeaderClick) ;
            this.ResultsGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnResultCellClick) ;
            // columnPath
            style5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            style5.BackColor = System.Drawing.Color.LavenderBlush;
            this.columnPath.DefaultCellStyle = style5;
            this.columnPath.HeaderText = "θᵉᵏẁ𝕕ᵃ𝕫܀ℋᵃɈƖ𝕖ϴэαꝑ𖭐ɖΞτƖ℮ժɨβd#";
            this.columnPath.Name = "OufiCUw21h";
            this.columnPath.ReadOnly = true;
            this.columnPath.Width = 140;
            // columnSize
            style6.BackColor = System.Drawing.Color.AliceBlue;
            this.columnSize.DefaultCellStyle = style6;
            this.columnSize.HeaderText = "ℐ𝕫ԁɑθᵉνƖᵉ𝖜ܪƖᶷてᵉϴэαꝑ𖭐ɖΞτɖ𝗳ᵃ𝕕℮ժɨβd#";
            this.columnSize.Name = "kyzi2qWFNV";
            this.columnSize.ReadOnly = true;
            this.columnSize.Width = 80;
            // columnDate
            style7.BackColor = System.Drawing.Color.Linen;
            this.columnDate.DefaultCellStyle = style7;
            this.columnDate.HeaderText = "𝕗𝕀α𝑅𐑌𞻁ᵉ𝖜Ɩנփᵉᶷ℮ժɨβd#";
            this.columnDate.Name = "rbVioGK2pv";
            this.columnDate.ReadOnly = true;
            this.columnDate.Width = 80;
            // columnImage
            style8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            style8.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (244)))), ((int) (((byte) (244))))) ;
            style8.NullValue = null;
            this.columnImage.DefaultCellStyle = style8;
            this.columnImage.HeaderText = "Ԅ𐊨𐌀𐌀𐍉𐌀𐌳𐌹𐍄𐌹𐌻𝐀𐱅𝐀𐲐𝐀𐱅𝑄𐍼ɖ𝖽𝕖";
            this.columnImage.Name = "jNJikl39uv";
            this.columnImage.ReadOnly = true;
            this.columnImage.Width = 50;
            // columnCount
            this.columnCount.HeaderText = "<@>";
            this.columnCount.Name = "r8misqhQjF";
            this.columnCount.ReadOnly = true;
            this.columnCount.Visible = false;
            // columnStatus
            this.columnStatus.HeaderText = "ẖ__";
            this.columnStatus.Name = "ObV6UwtJ69";
            this.columnStatus.ReadOnly = true;
            this.columnStatus.Visible = false;
            // columnOwner
            this.columnOwner.HeaderText = "@ID";
            this.columnOwner.Name = "FYoiiam2hV";
            this.columnOwner.ReadOnly = true;
            this.columnOwner.Visible = false;
            // columnKind
            this.columnKind.HeaderText = "ˇID";
            this.columnKind.Name = "f2WijKCmyE";
            this.columnKind.ReadOnly = true;
            this.columnKind.Visible = false;
            // columnNote
            style9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            style9.BackColor = System.Drawing.Color.LemonChiffon;
            style9.Format = "";
            style9.NullValue = null;
            this.columnNote.DefaultCellStyle = style9;
            this.columnNote.HeaderText = "ℐ𝕫૪ॠƖנփᵉθᵉ𝖜ƖnаßᵉήаñƖ𝄞";
            this.columnNote.Name = "hbHipgx8XD";
            this.columnNote.ReadOnly = true;
            this.columnNote.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.columnNote.Width = 80;
            // columnTitle
            this.columnTitle.HeaderText = "Ԅ𐊨𐌀𐌰𐌾𐍅𖽐ꮮ𐌼𐍃𐌹𐌼𐍶𐍄𐌹Ԅ";
            this.columnTitle.Name = "rViDtmeL7d";
            this.columnTitle.ReadOnly = true;
            this.columnTitle.Visible = false;
            // columnCode
            this.columnCode.HeaderText = "Ԅ𐊨𐌀𐌳𐌹𐍀Ԅ";
            this.columnCode.Name = "aGyiEP9q6H";
            this.columnCode.ReadOnly = true;
            this.columnCode.Visible = false;
            // columnLimit
            this.columnLimit.HeaderText = "𐌀𐍄𐍐𐍃𐌼𝗑ẖԄ𐊨𐌀𐌾𐌼𐌼𐍅Ԁ𐍶𐌹𐌰𝗟ẖ𝗃𝙀";
            this.columnLimit.Name = "HPEiopUtgw";
            this.columnLimit.ReadOnly = true;
            this.columnLimit.Visible = false;
            // columnMin
            this.columnMin.HeaderText = "<A>";
            this.columnMin.Name = "T8CipUYHKI";
            this.columnMin.ReadOnly = true;
            this.columnMin.Visible = false;
            // columnMax
            this.columnMax.HeaderText = "<B>";
            this.columnMax.Name = "cVSibAFOEo";
            this.columnMax.ReadOnly = true;
            this.columnMax.Visible = false;
            // columnRegion
            this.columnRegion.HeaderText = "ẖˀ1_";
            this.columnRegion.Name = "Z4qiKQqr5G";
            this.columnRegion.ReadOnly = true;
            this.columnRegion.Visible = false;
            // columnGroup
            this.columnGroup.HeaderText = "ẖˀ2_";
            this.columnGroup.Name = "NVAig4PT9a";
            this.columnGroup.ReadOnly = true;
            this.columnGroup.Visible = false;
            // columnRank
            this.columnRank.HeaderText = "˄EG";
            this.columnRank.Name = "NyHi29cOsH";
            this.columnRank.ReadOnly = true;
            this.columnRank.Visible = false;
            // columnRef
            this.columnRef.HeaderText = "ẖˀ3_";
            this.columnRef.Name = "ueXid4CFZE";
            this.columnRef.ReadOnly = true;
            this.columnRef.Visible = false;
            // columnSource
            this.columnSource.HeaderText = "ℐᐣ𖭐८αßᵉήаñƖ𝄞𝗾ƖƚƖμαԁ૪ƖντᵃnƖα";
            this.columnSource.Name = "bPKio4bPEC";
            this.columnSource.ReadOnly = true;
            this.columnSource.Visible = false;
            // columnTarget
            this.columnTarget.HeaderText = "𐍄𐌾𐍀𐌻𐌳𐌹𖜝ᵃꜛnƖα°Ʉ";
            this.columnTarget.Name = "t3ZiuW0sW2";
            this.columnTarget.ReadOnly = true;
            this.columnTarget.Visible = false;
            // columnResult
            this.columnResult.HeaderText = "𐌀𐍄𐍐𐍃𐌼𝗑૪८αßᵉήаñᵉήϴnᵉθƖα";
            this.columnResult.Name = "yhmiTwf2i7";
            this.columnResult.ReadOnly = true;
            this.columnResult.Visible = false;
            // columnTotal
            this.columnTotal.HeaderText = "𐌀𐍄𐍐𐍃𐌼𝗑૪८αßᵉήаñᵉήϴ𝕙ɭτύˀ𝗓ẘᶷ℮ժɨβd#";
            this.columnTotal.Name = "FenoixMPmQ";
            this.columnTotal.ReadOnly = true;
            this.columnTotal.Visible = false;
            // workerLoad
            this.workerLoad.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnUpdateCheckWork) ;
            // pictureBoxArrowE
            this.pictureBoxArrowE.Image = global::CalleDor._5Limit.Properties.Resources.Frame2;
            this.pictureBoxArrowE.Location = new System.Drawing.Point(3, 9) ;
            this.pictureBoxArrowE.Name = "oZViIT5EUA";
            this.pictureBoxArrowE.Size = new System.Drawing.Size(25, 22) ;
            this.pictureBoxArrowE.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxArrowE.TabIndex = 55;
            this.pictureBoxArrowE.TabStop = false;
            this.pictureBoxArrowE.Visible = false;
            // pictureBoxArrowD
            this.pictureBoxArrowD.Image = global::CalleDor._5Limit.Properties.Resources.Frame1;
            this.pictureBoxArrowD.Location = new System.Drawing.Point(3, 9) ;
            this.pictureBoxArrowD.Name = "PP7idi4xjp";
            this.pictureBoxArrowD.Size = new System.Drawing.Size(25, 22) ;
            this.pictureBoxArrowD.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxArrowD.TabIndex = 54;
            this.pictureBoxArrowD.TabStop = false;
            this.pictureBoxArrowD.Visible = false;
            // pictureBoxArrowC
            this.pictureBoxArrowC.Image = global::CalleDor._5Limit.Properties.Resources.Frame3;
            this.pictureBoxArrowC.Location = new System.Drawing.Point(3, 9) ;
            this.pictureBoxArrowC.Name = "rEwiMaRzFA";
            this.pictureBoxArrowC.Size = new System.Drawing.Size(25, 22) ;
            this.pictureBoxArrowC.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxArrowC.TabIndex = 53;
            this.pictureBoxArrowC.TabStop = false;
            this.pictureBoxArrowC.Visible = false;
            // pictureBoxArrowB
            this.pictureBoxArrowB.Image = global::CalleDor._5Limit.Properties.Resources.Frame41;
            this.pictureBoxArrowB.Location = new System.Drawing.Point(3, 9) ;
            this.pictureBoxArrowB.Name = "EsHi12JHQw";
            this.pictureBoxArrowB.Size = new System.Drawing.Size(25, 22) ;
            this.pictureBoxArrowB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxArrowB.TabIndex = 52;
            this.pictureBoxArrowB.TabStop = false;
            this.pictureBoxArrowB.Visible = false;
            // pictureBoxArrowA
            this.pictureBoxArrowA.Image = global::CalleDor._5Limit.Properties.Resources.Frame5;
            this.pictureBoxArrowA.Location = new System.Drawing.Point(3, 9) ;
            this.pictureBoxArrowA.Name = "uQHi3b0bKu";
            this.pictureBoxArrowA.Size = new System.Drawing.Size(25, 22) ;
            this.pictureBoxArrowA.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxArrowA.TabIndex = 51;
            this.pictureBoxArrowA.TabStop = false;
            this.pictureBoxArrowA.Visible = false;
            // neutralIconBox
            this.neutralIconBox.Image = global::CalleDor._5Limit.Properties.Resources.back;
            this.neutralIconBox.Location = new System.Drawing.Point(925, 0) ;
            this.neutralIconBox.Name = "py9i22jxl5";
            this.neutralIconBox.Size = new System.Drawing.Size(25, 19) ;
            this.neutralIconBox.TabIndex = 28;
            this.neutralIconBox.TabStop = false;
            this.neutralIconBox.Visible = false;
            // passIconBox
            this.passIconBox.Image = ((System.Drawing.Image) (resources.GetObject("avi16peu1W.Image"))) ;
            this.passIconBox.Location = new System.Drawing.Point(925, 0) ;
            this.passIconBox.Name = "myGiUPC0Sq";
            this.passIconBox.Size = new System.Drawing.Size(25, 19) ;
            this.passIconBox.TabIndex = 49;
            this.passIconBox.TabStop = false;
            this.passIconBox.Visible = false;
            // failIconBox
            this.failIconBox.Image = global::CalleDor._5Limit.Properties.Resources.back_red;
            this.failIconBox.Location = new System.Drawing.Point(925, 0) ;
            this.failIconBox.Name = "BtOiHBc6LK";
            this.failIconBox.Size = new System.Drawing.Size(25, 19) ;
            this.failIconBox.TabIndex = 50;
            this.failIconBox.TabStop = false;
            this.failIconBox.Visible = false;
            // amberIcon
            this.amberIcon.BackColor = System.Drawing.Color.Transparent;
            this.amberIcon.Image = ((System.Drawing.Image) (resources.GetObject("XCBkKj42JS.Image"))) ;
            this.amberIcon.InitialImage = ((System.Drawing.Image) (resources.GetObject("XCBkKj42JS.InitialImage"))) ;
            this.amberIcon.Location = new System.Drawing.Point(50, 17) ;
            this.amberIcon.Name = "Hkdi8MgrV1";
            this.amberIcon.Size = new System.Drawing.Size(11, 13) ;
            this.amberIcon.TabIndex = 8;
            this.amberIcon.TabStop = false;
            this.amberIcon.Visible = false;
            // toggleButton
            this.toggleButton.Anchor = (System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right))) ;
            this.toggleButton.FadeOnFocus = true;
            this.toggleButton.GlowColor = System.Drawing.Color.Red;
            this.toggleButton.Image = global::CalleDor._5Limit.Properties.Resources.video;
            this.toggleButton.Location = new System.Drawing.Point(664, 160) ;
            this.toggleButton.Name = "rdeipvxTTK";
            this.toggleButton.OuterBorderColor = System.Drawing.Color.DarkGray;
            this.toggleButton.ShineColor = System.Drawing.Color.FromArgb(((int) (((byte) (210)))), ((int) (((byte) (210)))), ((int) (((byte) (210))))) ;
            this.toggleButton.Size = new System.Drawing.Size(0, 32) ;
            this.toggleButton.TabIndex = 19;
            this.toggleButton.Tag = "show_controls";
            this.toggleButton.Click += new System.EventHandler(this.OnToggleAdvicesClick) ;
            // buttonGlassClose
            this.buttonGlassClose.BackColor = System.Drawing.Color.FromArgb(242, 244, 244) ;
            this.buttonGlassClose.FadeOnFocus = true;
            this.buttonGlassClose.GlowColor = System.Drawing.Color.Red;
            this.buttonGlassClose.Image = ((System.Drawing.Image) (resources.GetObject("fKv1QeN0bL.Image"))) ;
            this.buttonGlassClose.Location = new System.Drawing.Point(670, 616) ;
            this.buttonGlassClose.Name = "IYTiZXZkE5";
            this.buttonGlassClose.OuterBorderColor = System.Drawing.Color.DarkGray;
            this.buttonGlassClose.ShineColor = System.Drawing.Color.FromArgb(210, 210, 210) ;
            this.buttonGlassClose.Size = new System.Drawing.Size(44, 32) ;
            this.buttonGlassClose.TabIndex = 15;
            this.buttonGlassClose.Visible = false;
            this.buttonGlassClose.Click += new System.EventHandler(this.OnSettingsClick) ;
            // backdropBox
            this.backdropBox.BackColor = System.Drawing.Color.Transparent;
            this.backdropBox.Image = global::CalleDor._5Limit.Properties.Resources.ZALVOTRA_LOGO_3_copy;
            this.backdropBox.Location = new System.Drawing.Point(572, 5) ;
            this.backdropBox.Name = "EjBiun92gs";
            this.backdropBox.Size = new System.Drawing.Size(242, 195) ;
            this.backdropBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.backdropBox.TabIndex = 10;
            this.backdropBox.TabStop = false;
            // goldIcon
            this.goldIcon.Image = ((System.Drawing.Image) (resources.GetObject("I8xktCE5WX.Image"))) ;
            this.goldIcon.Location = new System.Drawing.Point(9, 7) ;
            this.goldIcon.Name = "ikiiuRBVta";
            this.goldIcon.Size = new System.Drawing.Size(36, 36) ;
            this.goldIcon.TabIndex = 10;
            this.goldIcon.TabStop = false;
            this.goldIcon.Visible = false;
            // greenIcon
            this.greenIcon.Image = ((System.Drawing.Image) (resources.GetObject("LOXkhiuCnV.Image"))) ;
            this.greenIcon.Location = new System.Drawing.Point(3, 6) ;
            this.greenIcon.Name = "o4liveDUg3";
            this.greenIcon.Size = new System.Drawing.Size(48, 48) ;
            this.greenIcon.TabIndex = 9;
            this.greenIcon.TabStop = false;
            this.greenIcon.Visible = false;
            // pictureBoxLogoA
            this.pictureBoxLogoA.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxLogoA.Image = ((System.Drawing.Image) (resources.GetObject("pffkiBL7sy.Image"))) ;
            this.pictureBoxLogoA.InitialImage = ((System.Drawing.Image) (resources.GetObject("pffkiBL7sy.InitialImage"))) ;
            this.pictureBoxLogoA.Location = new System.Drawing.Point(3, 9) ;
            this.pictureBoxLogoA.Name = "kHSihR1oc6";
            this.pictureBoxLogoA.Size = new System.Drawing.Size(16, 19) ;
            this.pictureBoxLogoA.TabIndex = 7;
            this.pictureBoxLogoA.TabStop = false;
            this.pictureBoxLogoA.Visible = false;
            // stepButton9
            this.stepButton9.Enabled = false;
            this.stepButton9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton9.Location = new System.Drawing.Point(760, 9) ;
            this.stepButton9.Name = "GCQif2klYZ";
            this.stepButton9.Pressed = false;
            this.stepButton9.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton9.TabIndex = 64;
            this.stepButton9.Tag = "9";
            this.stepButton9.Text = "FREE STUFF";
            this.stepButton9.UseVisualStyleBackColor = true;
            this.stepButton9.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // stepButton1
            this.stepButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton1.Location = new System.Drawing.Point(32, 9) ;
            this.stepButton1.Name = "sLgiUxuC3R";
            this.stepButton1.Pressed = false;
            this.stepButton1.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton1.TabIndex = 56;
            this.stepButton1.Tag = "1";
            this.stepButton1.Text = "HELP";
            this.stepButton1.UseVisualStyleBackColor = true;
            this.stepButton1.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // stepButton8
            this.stepButton8.Enabled = false;
            this.stepButton8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton8.Location = new System.Drawing.Point(669, 9) ;
            this.stepButton8.Name = "AGSiEVm9qf";
            this.stepButton8.Pressed = false;
            this.stepButton8.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton8.TabIndex = 63;
            this.stepButton8.Tag = "8";
            this.stepButton8.Text = "EVENTS";
            this.stepButton8.UseVisualStyleBackColor = true;
            this.stepButton8.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // stepButton7
            this.stepButton7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton7.Location = new System.Drawing.Point(487, 9) ;
            this.stepButton7.Name = "mM4iZ5JSHH";
            this.stepButton7.Pressed = false;
            this.stepButton7.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton7.TabIndex = 61;
            this.stepButton7.Tag = "6";
            this.stepButton7.Text = "BLOGS";
            this.stepButton7.UseVisualStyleBackColor = true;
            this.stepButton7.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // stepButton6
            this.stepButton6.Enabled = false;
            this.stepButton6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton6.Location = new System.Drawing.Point(578, 9) ;
            this.stepButton6.Name = "HXLip0cWpJ";
            this.stepButton6.Pressed = false;
            this.stepButton6.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton6.TabIndex = 62;
            this.stepButton6.Tag = "7";
            this.stepButton6.Text = "CONTACT";
            this.stepButton6.UseVisualStyleBackColor = true;
            this.stepButton6.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // stepButton5
            this.stepButton5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton5.Location = new System.Drawing.Point(396, 9) ;
            this.stepButton5.Name = "MOHigjUznx";
            this.stepButton5.Pressed = false;
            this.stepButton5.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton5.TabIndex = 60;
            this.stepButton5.Tag = "5";
            this.stepButton5.Text = "DEMO";
            this.stepButton5.UseVisualStyleBackColor = true;
            this.stepButton5.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // stepButton4
            this.stepButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton4.Location = new System.Drawing.Point(305, 9) ;
            this.stepButton4.Name = "j1li6Szdtn";
            this.stepButton4.Pressed = false;
            this.stepButton4.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton4.TabIndex = 59;
            this.stepButton4.Tag = "4";
            this.stepButton4.Text = "CHARTS";
            this.stepButton4.UseVisualStyleBackColor = true;
            this.stepButton4.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // stepButton3
            this.stepButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton3.Location = new System.Drawing.Point(214, 9) ;
            this.stepButton3.Name = "FdciBavgXw";
            this.stepButton3.Pressed = false;
            this.stepButton3.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton3.TabIndex = 58;
            this.stepButton3.Tag = "3";
            this.stepButton3.Text = "UPGRADE";
            this.stepButton3.UseVisualStyleBackColor = true;
            this.stepButton3.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // stepButton2
            this.stepButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0))) ;
            this.stepButton2.Location = new System.Drawing.Point(123, 9) ;
            this.stepButton2.Name = "jC0ipaiyIk";
            this.stepButton2.Pressed = false;
            this.stepButton2.Size = new System.Drawing.Size(85, 45) ;
            this.stepButton2.TabIndex = 57;
            this.stepButton2.Tag = "2";
            this.stepButton2.Text = "HOME";
            this.stepButton2.UseVisualStyleBackColor = true;
            this.stepButton2.Click += new System.EventHandler(this.OnStepButtonClick) ;
            // helpPanel
            this.helpPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.helpPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpPanel.Location = new System.Drawing.Point(36, 41);
            this.helpPanel.Name = "HSMihjaJpx";
            this.helpPanel.Pressed = false;
            this.helpPanel.Size = new System.Drawing.Size(150, 23);
            this.helpPanel.TabIndex = 0x47;
            this.helpPanel.Tag = "open";
            this.helpPanel.Text = "OPEN HAND";
            this.helpPanel.UseVisualStyleBackColor = true;
            this.helpPanel.Click += new System.EventHandler(this.OnCheckUpdateClick);
            // activationPanel
            this.activationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.activationPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.activationPanel.Location = new System.Drawing.Point(36, 446);
            this.activationPanel.Name = "JaQijVTOWH";
            this.activationPanel.Pressed = false;
            this.activationPanel.Size = new System.Drawing.Size(150, 23);
            this.activationPanel.TabIndex = 70;
            this.activationPanel.Tag = "opentxt";
            this.activationPanel.Text = "OPEN TXT";
            this.activationPanel.UseVisualStyleBackColor = true;
            this.activationPanel.Visible = false;
            this.activationPanel.Click += new System.EventHandler(this.ShowLicenseInfo);
            // extraPanel
            this.extraPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.extraPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.extraPanel.Location = new System.Drawing.Point(36, 253);
            this.extraPanel.Name = "hldisUGA3d";
            this.extraPanel.Pressed = false;
            this.extraPanel.Size = new System.Drawing.Size(150, 23);
            this.extraPanel.TabIndex = 0x20;
            this.extraPanel.Tag = "delete";
            this.extraPanel.Text = "DELETE";
            this.extraPanel.UseVisualStyleBackColor = true;
            this.extraPanel.Visible = false;
            this.extraPanel.Click += new System.EventHandler(this.OpenDocumentation);
            // limitEditK
            this.limitEditK.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.limitEditK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limitEditK.Location = new System.Drawing.Point(36, 475);
            this.limitEditK.Name = "Mp0ice7nie";
            this.limitEditK.Pressed = false;
            this.limitEditK.Size = new System.Drawing.Size(150, 23);
            this.limitEditK.TabIndex = 0x1f;
            this.limitEditK.Tag = "buy";
            this.limitEditK.Text = "BLIND BUY-OUT INFO";
            this.limitEditK.UseVisualStyleBackColor = true;
            this.limitEditK.Click += new System.EventHandler(this.OpenHelpLink);
            // limitEditJ
            this.limitEditJ.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.limitEditJ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limitEditJ.Location = new System.Drawing.Point(36, 505);
            this.limitEditJ.Name = "qxZijXpE22";
            this.limitEditJ.Pressed = false;
            this.limitEditJ.Size = new System.Drawing.Size(150, 23);
            this.limitEditJ.TabIndex = 30;
            this.limitEditJ.Tag = "save";
            this.limitEditJ.Text = "SAVE HAND";
            this.limitEditJ.UseVisualStyleBackColor = true;
            this.limitEditJ.Click += new System.EventHandler(this.OpenWebsite);
            // limitEditI
            this.limitEditI.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.limitEditI.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.limitEditI.Location = new System.Drawing.Point(36, 535);
            this.limitEditI.Name = "t98iSfn00z";
            this.limitEditI.Pressed = false;
            this.limitEditI.Size = new System.Drawing.Size(150, 23);
            this.limitEditI.TabIndex = 0x1d;
            this.limitEditI.Tag = "more";
            this.limitEditI.Text = "WHAT IF";
            this.limitEditI.UseVisualStyleBackColor = true;
            this.limitEditI.Click += new System.EventHandler(this.ShowMoviePreview);
            // limitEditR
            this.limitEditR.BackgroundImage = global::CalleDor._5Limit.Properties.Resources.video;
            this.limitEditR.Location = new System.Drawing.Point(660, 623);
            this.limitEditR.Name = "Jwhi3jc9rc";
            this.limitEditR.Pressed = false;
            this.limitEditR.Size = new System.Drawing.Size(42, 32);
            this.limitEditR.TabIndex = 52;
            this.limitEditR.UseVisualStyleBackColor = true;
            this.limitEditR.Visible = false;
            this.limitEditR.Click += new System.EventHandler(this.OnToggleAdvicesClick);
            // bottomPanel
            this.bottomPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bottomPanel.Location = new System.Drawing.Point(712, 623);
            this.bottomPanel.Name = "mkeiaLeHKM";
            this.bottomPanel.Pressed = false;
            this.bottomPanel.Size = new System.Drawing.Size(117, 32);
            this.bottomPanel.TabIndex = 51;
            this.bottomPanel.Text = "CLEAR DATA";
            this.bottomPanel.UseVisualStyleBackColor = true;
            this.bottomPanel.Click += new System.EventHandler(this.OnHelpClick);
            // stepsPanel
            this.stepsPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stepsPanel.Location = new System.Drawing.Point(555, 623);
            this.stepsPanel.Name = "iChipORZdi";
            this.stepsPanel.Pressed = false;
            this.stepsPanel.Size = new System.Drawing.Size(99, 32);
            this.stepsPanel.TabIndex = 50;
            this.stepsPanel.Text = "OPEN DATABASE";
            this.stepsPanel.UseVisualStyleBackColor = true;
            this.stepsPanel.Click += new System.EventHandler(this.StartProcessing);
            // limitEditN
            this.limitEditN.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.limitEditN.Location = new System.Drawing.Point(3, 34);
            this.limitEditN.Name = "TJ0iWL3AWU";
            this.limitEditN.Pressed = false;
            this.limitEditN.Size = new System.Drawing.Size(264, 35);
            this.limitEditN.TabIndex = 0x11;
            this.limitEditN.UseVisualStyleBackColor = true;
            this.limitEditN.Click += new System.EventHandler(this.OnAdviceLinkClick);
            // limitEditO
            this.limitEditO.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.limitEditO.Location = new System.Drawing.Point(4, 163);
            this.limitEditO.Name = "bMbiR6CK3V";
            this.limitEditO.Pressed = false;
            this.limitEditO.Size = new System.Drawing.Size(264, 35);
            this.limitEditO.TabIndex = 0x12;
            this.limitEditO.UseVisualStyleBackColor = true;
            this.limitEditO.Click += new System.EventHandler(this.OnAdviceLinkClick);
            // reportPanel
            this.reportPanel.Location = new System.Drawing.Point(0, 0) ;
            this.reportPanel.Name = "VtfiPp2Of0";
            this.reportPanel.Size = new System.Drawing.Size(934, 660) ;
            this.reportPanel.TabIndex = 1;
            this.reportPanel.Visible = false;
            // previewPanel
            this.previewPanel.BackColor = System.Drawing.Color.Transparent;
            this.previewPanel.Location = new System.Drawing.Point(0, 0) ;
            this.previewPanel.Name = "acSilXWiDz";
            this.previewPanel.Size = new System.Drawing.Size(934, 660) ;
            this.previewPanel.TabIndex = 19;
            this.previewPanel.Visible = false;
            // movieListPanel
            this.movieListPanel.BackColor = System.Drawing.Color.Transparent;
            this.movieListPanel.Location = new System.Drawing.Point(0, 0) ;
            this.movieListPanel.Name = "bKVidVi4CX";
            this.movieListPanel.Size = new System.Drawing.Size(934, 660) ;
            this.movieListPanel.TabIndex = 49;
            this.movieListPanel.Visible = false;
            // licensePanel
            this.licensePanel.BackColor = System.Drawing.SystemColors.Control;
            this.licensePanel.Location = new System.Drawing.Point(0, 0) ;
            this.licensePanel.Name = "qP9ifUPEDT";
            this.licensePanel.Size = new System.Drawing.Size(933, 663) ;
            this.licensePanel.TabIndex = 53;
            this.licensePanel.Visible = false;
            // videoControl
            this.videoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.videoControl.Location = new System.Drawing.Point(0, 0) ;
            this.videoControl.Name = "JGei0J7DbW";
            this.videoControl.Size = new System.Drawing.Size(668, 575) ;
            this.videoControl.TabIndex = 0;
            // Mainf_Limit
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.stepButton9) ;
            this.Controls.Add(this.stepButton1) ;
            this.Controls.Add(this.stepButton8) ;
            this.Controls.Add(this.stepButton7) ;
            this.Controls.Add(this.stepButton6) ;
            this.Controls.Add(this.stepButton5) ;
            this.Controls.Add(this.stepButton4) ;
            this.Controls.Add(this.stepButton3) ;
            this.Controls.Add(this.stepButton2) ;
            this.Controls.Add(this.infoPanel) ;
            this.Controls.Add(this.pictureBoxArrowE) ;
            this.Controls.Add(this.pictureBoxArrowD) ;
            this.Controls.Add(this.pictureBoxArrowC) ;
            this.Controls.Add(this.pictureBoxArrowB) ;
            this.Controls.Add(this.pictureBoxArrowA) ;
            this.Controls.Add(this.neutralIconBox) ;
            this.Controls.Add(this.passIconBox) ;
            this.Controls.Add(this.failIconBox) ;
            this.Controls.Add(this.labelFilter) ;
            this.Controls.Add(this.amberIcon) ;
            this.Controls.Add(this.groupPanelHeader) ;
            this.Controls.Add(this.pictureBoxLogoA) ;
            this.Name = "empty";
            this.Size = new System.Drawing.Size(950, 730) ;
            this.Load += new System.EventHandler(this.OnEmptyEventHandled) ;
            this.contextMenuGrid.ResumeLayout(false) ;
            this.infoPanel.ResumeLayout(false) ;
            this.groupPanelActions.ResumeLayout(false) ;
            this.groupPanelActions.PerformLayout() ;
            this.filterGroupBox.ResumeLayout(false) ;
            this.filterGroupBox.PerformLayout() ;
            ((System.ComponentModel.ISupportInitialize)(this.summaryGrid)).EndInit() ;
            this.groupPanelSummary.ResumeLayout(false) ;
            this.groupPanelHeader.ResumeLayout(false) ;
            this.optionsPanel.ResumeLayout(false) ;
            this.optionsPanel.PerformLayout() ;
            this.adviceGroup.ResumeLayout(false) ;
            this.adviceGroup.PerformLayout() ;
            this.expandablePanelDetail.ResumeLayout(false) ;
            this.noticePanel.ResumeLayout(false) ;
            ((System.ComponentModel.ISupportInitialize)(this.ResultsGrid)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowE)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowD)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowC)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowB)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxArrowA)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.neutralIconBox)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.passIconBox)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.failIconBox)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.amberIcon)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.backdropBox)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.goldIcon)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.greenIcon)).EndInit() ;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogoA)).EndInit() ;
            this.ResumeLayout(false) ;
        }
    }
}
