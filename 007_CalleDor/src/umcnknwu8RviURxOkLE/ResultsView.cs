#pragma warning disable 169,414
namespace umcnknwu8RviURxOkLE {
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.ComponentModel;
    using System.Text;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Drawing;
    using System.Xml;
    using System.Runtime.CompilerServices;
    using Localization;

    /// <summary>
    /// The fields below the designer controls are the state shared between the report, painting,
    /// detail and print handlers; most are set in the constructor before InitializeComponent runs.
    /// </summary>
    internal class ResultsView : UserControl {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox totalIconPicture;
        private System.Windows.Forms.PictureBox graphIconPicture;
        private System.Windows.Forms.PictureBox backgroundPicture;
        private System.Windows.Forms.PictureBox badgePicture;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private DevComponents.DotNetBar.Controls.GroupPanel percentPanel;
        private System.Windows.Forms.PictureBox logoPicture;
        private DevComponents.DotNetBar.Controls.GroupPanel lowerSidePanel;
        private DevComponents.DotNetBar.Controls.GroupPanel upperSidePanel;
        private System.Windows.Forms.Panel commentsPanel;
        private System.Windows.Forms.DataGridView statsGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn positionColumn;
        private Ui.Controls.SelectableButton viewToggleButton;
        private Ui.Controls.SelectableButton summaryButton;
        private Ui.Controls.SelectableButton filtersButton;
        private DevComponents.DotNetBar.Controls.GroupPanel detailPanel;
        private DevComponents.DotNetBar.ExpandablePanel filterPreviewPanel;
        private System.Windows.Forms.ListBox filterListBox;
        private Ui.Controls.SelectableButton primaryLinkButton;
        private Ui.Controls.SelectableButton secondaryLinkButton;
        public DevComponents.DotNetBar.LabelX messageLabel;
        private System.Windows.Forms.Label hintLabel;
        private System.Windows.Forms.PictureBox warningIcon;
        private System.Windows.Forms.PictureBox alertIcon;
        private Glass.GlassButton legendButton;
        private DevComponents.DotNetBar.Controls.GroupPanel summaryPanel;
        private System.Windows.Forms.Label averageScoreLabel;
        private System.Windows.Forms.Label scoreTotalLabel;
        private System.Windows.Forms.Label warningCountLabel;
        private System.Windows.Forms.Label alertCountLabel;
        private System.Windows.Forms.Label captionLabel4;
        private System.Windows.Forms.Label captionLabel3;
        private System.Windows.Forms.Label captionLabel2;
        private System.Windows.Forms.Label captionLabel1;
        private DevComponents.DotNetBar.Controls.GroupPanel busyPanel;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Panel messagePanel;
        private System.Windows.Forms.PictureBox printPicture;
        /// <summary>
        /// Assigned from outside this class. UpdateDetailPanel calls GetFilterTextFromCombo on it
        /// and filterList_DoubleClick calls RunFilter on it, so it must be set before the table
        /// view is clicked.
        /// </summary>
        public CalleDor._.Mainf_Limit parentReport;
        /// <summary>
        /// Set by RunReport only after a report fills the view. linkButton_Click reads it to decide
        /// whether a target ending in "hem3" is swapped for a fixed page. Starts true.
        /// </summary>
        private bool lastReverseOrder;
        /// <summary>
        /// One RichTextBox per manifest row, in manifest order, added by BuildResultGrid(true).
        /// BuildResultGrid(false) indexes it by row number, so the manifest must not gain rows
        /// between the two calls.
        /// </summary>
        private List<RichTextBox> commentBoxes;
        private bool firstLoad;
        /// <summary>
        /// Left edge of the position column and height of the column headers, cached on the first
        /// paint. The value -1 marks "not read yet", and once read they are never refreshed.
        /// </summary>
        private int headerLeft;
        private int headerTop;
        /// <summary>
        /// Set by the paint handler once the grid holds 24 rows, which is six manifest rows of four
        /// grid rows each.
        /// </summary>
        private bool gridFullyPainted;
        /// <summary>
        /// Static, so every instance of this view shares one dialog; GetPathDialog hands out the
        /// same object.
        /// </summary>
        public static Filters.FilterDialog PathDialog = new Filters.FilterDialog();
        private Filters.CriteriaDialog criteriaDialog;
        private bool hasResults;
        /// <summary>
        /// Read by the worker thread's loop in busyWorker_DoWork and written on the UI thread.
        /// While it is true the loading form stays open; RunReport clears it on every exit path.
        /// </summary>
        private bool isBusy;
        // Where busyWorker_DoWork centres its loading form, read on the UI thread.
        private Rectangle busyArea;
        /// <summary>
        /// Passed to every ReadData call, so it decides which of the manifest's two value sets the
        /// tags hold. Starts true; RunReport recomputes it from each report's records.
        /// </summary>
        private bool useAlternateData;
        /// <summary>
        /// Created by PrepareSummaryWindow. FillGridValues inserts a row into its grid and exports
        /// it, and summaryButton_Click shows it, so both need that method to have run first.
        /// </summary>
        public ExportTool.ExportForm summaryWindow;
        /// <summary>
        /// Toggled by legendButton_Click. UpdateDetailPanel uses it to choose the link-only layout
        /// for in-range cells and to show the fixed message for restricted cells.
        /// </summary>
        private bool videoMode;
        /// <summary>
        /// The order chosen in the last filtersButton_Click. UpdateDetailPanel picks the slot
        /// indices into a cell's tag from it, and these must match the indices FillGridValues used.
        /// </summary>
        private bool currentReverseOrder;
        /// <summary>
        /// True while the percent panel is in front. UpdateDetailPanel returns at once while it is
        /// true, so the detail panel only reacts in the table view.
        /// </summary>
        private bool percentViewActive;
        /// <summary>
        /// Number of data columns already printed. It is reset to zero when printing begins and
        /// advanced by each page, and it tells each page where to continue.
        /// </summary>
        private int printedColumnCount;

        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, only on an explicit
        /// dispose; child controls are released by the base class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. The top half of the split container stacks the percent panel
        /// and the grid, both docked to fill, and the bottom half holds the buttons and the summary
        /// and detail panels; busyPanel covers the whole control. The hidden badge, background,
        /// graph and total picture boxes are never shown: their images are templates used when
        /// badges, grid blocks, icons and printed pages are drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new global::CalleDor._5Limit.Properties.PlaceholderResourceManager(typeof(ResultsView));
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.percentPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lowerSidePanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.upperSidePanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.commentsPanel = new System.Windows.Forms.Panel();
            this.statsGrid = new System.Windows.Forms.DataGridView();
            this.positionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.viewToggleButton = new Ui.Controls.SelectableButton();
            this.summaryButton = new Ui.Controls.SelectableButton();
            this.filtersButton = new Ui.Controls.SelectableButton();
            this.detailPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.messagePanel = new System.Windows.Forms.Panel();
            this.messageLabel = new DevComponents.DotNetBar.LabelX();
            this.filterPreviewPanel = new DevComponents.DotNetBar.ExpandablePanel();
            this.filterListBox = new System.Windows.Forms.ListBox();
            this.primaryLinkButton = new Ui.Controls.SelectableButton();
            this.secondaryLinkButton = new Ui.Controls.SelectableButton();
            this.hintLabel = new System.Windows.Forms.Label();
            this.summaryPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.averageScoreLabel = new System.Windows.Forms.Label();
            this.scoreTotalLabel = new System.Windows.Forms.Label();
            this.warningCountLabel = new System.Windows.Forms.Label();
            this.alertCountLabel = new System.Windows.Forms.Label();
            this.captionLabel4 = new System.Windows.Forms.Label();
            this.captionLabel3 = new System.Windows.Forms.Label();
            this.captionLabel2 = new System.Windows.Forms.Label();
            this.captionLabel1 = new System.Windows.Forms.Label();
            this.busyPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.logoPicture = new System.Windows.Forms.PictureBox();
            this.printPicture = new System.Windows.Forms.PictureBox();
            this.warningIcon = new System.Windows.Forms.PictureBox();
            this.alertIcon = new System.Windows.Forms.PictureBox();
            this.legendButton = new Glass.GlassButton();
            this.badgePicture = new System.Windows.Forms.PictureBox();
            this.backgroundPicture = new System.Windows.Forms.PictureBox();
            this.graphIconPicture = new System.Windows.Forms.PictureBox();
            this.totalIconPicture = new System.Windows.Forms.PictureBox();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.percentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statsGrid)).BeginInit();
            this.statsGrid.SuspendLayout();
            this.detailPanel.SuspendLayout();
            this.messagePanel.SuspendLayout();
            this.filterPreviewPanel.SuspendLayout();
            this.summaryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.badgePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.graphIconPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.totalIconPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.BackColor = System.Drawing.Color.Transparent;
            this.mainSplitContainer.IsSplitterFixed = true;
            this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.mainSplitContainer.Name = "EDrlxaPB8s";
            this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.percentPanel);
            this.mainSplitContainer.Panel1.Controls.Add(this.statsGrid);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.viewToggleButton);
            this.mainSplitContainer.Panel2.Controls.Add(this.summaryButton);
            this.mainSplitContainer.Panel2.Controls.Add(this.filtersButton);
            this.mainSplitContainer.Panel2.Controls.Add(this.detailPanel);
            this.mainSplitContainer.Panel2.Controls.Add(this.legendButton);
            this.mainSplitContainer.Panel2.Controls.Add(this.summaryPanel);
            this.mainSplitContainer.Size = new System.Drawing.Size(933, 663);
            this.mainSplitContainer.SplitterDistance = 507;
            this.mainSplitContainer.TabIndex = 26;
            // 
            // percentPanel
            // 
            this.percentPanel.BackColor = System.Drawing.Color.Transparent;
            this.percentPanel.Controls.Add(this.logoPicture);
            this.percentPanel.Controls.Add(this.lowerSidePanel);
            this.percentPanel.Controls.Add(this.upperSidePanel);
            this.percentPanel.Controls.Add(this.commentsPanel);
            this.percentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.percentPanel.Location = new System.Drawing.Point(0, 0);
            this.percentPanel.Name = "Fo8ld3RHYe";
            this.percentPanel.Size = new System.Drawing.Size(933, 507);
            this.percentPanel.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(233)))), ((int)(((byte)(224)))));
            this.percentPanel.Style.BackColor2 = System.Drawing.Color.Silver;
            this.percentPanel.Style.BackColorGradientAngle = 90;
            this.percentPanel.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Linear;
            this.percentPanel.Style.BorderBottomWidth = 1;
            this.percentPanel.Style.BorderColor = System.Drawing.Color.Gray;
            this.percentPanel.Style.BorderLeftWidth = 1;
            this.percentPanel.Style.BorderRightWidth = 1;
            this.percentPanel.Style.BorderTopWidth = 1;
            this.percentPanel.Style.Class = "";
            this.percentPanel.Style.CornerDiameter = 4;
            this.percentPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.percentPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.percentPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.percentPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.percentPanel.StyleMouseDown.Class = "";
            this.percentPanel.StyleMouseOver.Class = "";
            this.percentPanel.TabIndex = 25;
            // 
            // lowerSidePanel
            // 
            this.lowerSidePanel.BackColor = System.Drawing.Color.Transparent;
            this.lowerSidePanel.CanvasColor = System.Drawing.Color.Transparent;
            this.lowerSidePanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lowerSidePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lowerSidePanel.Location = new System.Drawing.Point(1000, 352);
            this.lowerSidePanel.Name = "V2MlmnTy56";
            this.lowerSidePanel.Size = new System.Drawing.Size(260, 207);
            this.lowerSidePanel.Style.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.lowerSidePanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonPressedBackground;
            this.lowerSidePanel.Style.BackColorGradientAngle = 90;
            this.lowerSidePanel.Style.BorderBottomWidth = 1;
            this.lowerSidePanel.Style.BorderColor = System.Drawing.Color.DarkSalmon;
            this.lowerSidePanel.Style.BorderLeftWidth = 1;
            this.lowerSidePanel.Style.BorderRightWidth = 1;
            this.lowerSidePanel.Style.BorderTopWidth = 1;
            this.lowerSidePanel.Style.Class = "";
            this.lowerSidePanel.Style.CornerDiameter = 10;
            this.lowerSidePanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.lowerSidePanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.lowerSidePanel.Style.TextColor = System.Drawing.Color.DarkRed;
            this.lowerSidePanel.Style.TextShadowColor = System.Drawing.SystemColors.ActiveBorder;
            this.lowerSidePanel.Style.TextShadowOffset = new System.Drawing.Point(1, 1);
            this.lowerSidePanel.StyleMouseDown.Class = "";
            this.lowerSidePanel.StyleMouseOver.Class = "";
            this.lowerSidePanel.TabIndex = 17;
            this.lowerSidePanel.Visible = false;
            // 
            // upperSidePanel
            // 
            this.upperSidePanel.BackColor = System.Drawing.Color.Transparent;
            this.upperSidePanel.CanvasColor = System.Drawing.Color.Transparent;
            this.upperSidePanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.upperSidePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.upperSidePanel.Location = new System.Drawing.Point(1000, 56);
            this.upperSidePanel.Name = "pFTliS7xbk";
            this.upperSidePanel.Size = new System.Drawing.Size(276, 213);
            this.upperSidePanel.Style.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.upperSidePanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ButtonPressedBackground;
            this.upperSidePanel.Style.BackColorGradientAngle = 90;
            this.upperSidePanel.Style.BorderBottomWidth = 1;
            this.upperSidePanel.Style.BorderColor = System.Drawing.Color.DarkSalmon;
            this.upperSidePanel.Style.BorderLeftWidth = 1;
            this.upperSidePanel.Style.BorderRightWidth = 1;
            this.upperSidePanel.Style.BorderTopWidth = 1;
            this.upperSidePanel.Style.Class = "";
            this.upperSidePanel.Style.CornerDiameter = 10;
            this.upperSidePanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.upperSidePanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.upperSidePanel.Style.TextColor = System.Drawing.Color.DarkRed;
            this.upperSidePanel.Style.TextShadowColor = System.Drawing.SystemColors.ActiveBorder;
            this.upperSidePanel.Style.TextShadowOffset = new System.Drawing.Point(1, 1);
            this.upperSidePanel.StyleMouseDown.Class = "";
            this.upperSidePanel.StyleMouseOver.Class = "";
            this.upperSidePanel.TabIndex = 18;
            // 
            // commentsPanel
            // 
            this.commentsPanel.AutoScroll = true;
            this.commentsPanel.BackColor = System.Drawing.Color.Transparent;
            this.commentsPanel.Location = new System.Drawing.Point(0, 0);
            this.commentsPanel.Name = "MXklKe5ESr";
            this.commentsPanel.Size = new System.Drawing.Size(646, 482);
            this.commentsPanel.TabIndex = 20;
            // 
            // statsGrid
            // 
            this.statsGrid.AllowUserToAddRows = false;
            this.statsGrid.AllowUserToDeleteRows = false;
            this.statsGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.statsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.statsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.statsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.positionColumn});
            this.statsGrid.Controls.Add(this.printPicture);
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.statsGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.statsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statsGrid.Location = new System.Drawing.Point(0, 0);
            this.statsGrid.Name = "ahBl5uu2fv";
            this.statsGrid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.statsGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.statsGrid.RowHeadersVisible = false;
            this.statsGrid.RowHeadersWidth = 20;
            this.statsGrid.RowTemplate.Height = 18;
            this.statsGrid.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.statsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.statsGrid.Size = new System.Drawing.Size(933, 507);
            this.statsGrid.TabIndex = 0;
            this.statsGrid.Visible = false;
            this.statsGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.statsGrid_CellPainting);
            this.statsGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.statsGrid_CellClick);
            this.statsGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.statsGrid_Paint);
            // 
            // positionColumn
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.positionColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.positionColumn.Frozen = true;
            this.positionColumn.HeaderText = "Position";
            this.positionColumn.Name = "ISulE7qGSM";
            this.positionColumn.ReadOnly = true;
            // 
            // viewToggleButton
            // 
            this.viewToggleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.viewToggleButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewToggleButton.Location = new System.Drawing.Point(618, 12);
            this.viewToggleButton.Name = "gFOlU978Pr";
            this.viewToggleButton.Pressed = false;
            this.viewToggleButton.Size = new System.Drawing.Size(20, 137);
            this.viewToggleButton.TabIndex = 27;
            this.viewToggleButton.Text = "T A B L E";
            this.viewToggleButton.UseVisualStyleBackColor = true;
            this.viewToggleButton.Click += new System.EventHandler(this.viewToggleButton_Click);
            // 
            // summaryButton
            // 
            this.summaryButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.summaryButton.Location = new System.Drawing.Point(819, 118);
            this.summaryButton.Name = "PtolgpBqUl";
            this.summaryButton.Pressed = false;
            this.summaryButton.Size = new System.Drawing.Size(99, 32);
            this.summaryButton.TabIndex = 26;
            this.summaryButton.Text = "P E R C E N T  V I E W";
            this.summaryButton.UseVisualStyleBackColor = true;
            this.summaryButton.Click += new System.EventHandler(this.summaryButton_Click);
            // 
            // filtersButton
            // 
            this.filtersButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.filtersButton.Location = new System.Drawing.Point(644, 118);
            this.filtersButton.Name = "jpilX6GTCR";
            this.filtersButton.Pressed = false;
            this.filtersButton.Size = new System.Drawing.Size(99, 32);
            this.filtersButton.TabIndex = 25;
            this.filtersButton.Text = "F I L T E R S";
            this.filtersButton.UseVisualStyleBackColor = true;
            this.filtersButton.Click += new System.EventHandler(this.filtersButton_Click);
            // 
            // detailPanel
            // 
            this.detailPanel.BackColor = System.Drawing.Color.Transparent;
            this.detailPanel.CanvasColor = System.Drawing.Color.Transparent;
            this.detailPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.detailPanel.Controls.Add(this.messagePanel);
            this.detailPanel.Controls.Add(this.filterPreviewPanel);
            this.detailPanel.Controls.Add(this.primaryLinkButton);
            this.detailPanel.Controls.Add(this.secondaryLinkButton);
            this.detailPanel.Controls.Add(this.hintLabel);
            this.detailPanel.Controls.Add(this.warningIcon);
            this.detailPanel.Controls.Add(this.alertIcon);
            this.detailPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.detailPanel.Location = new System.Drawing.Point(3, 3);
            this.detailPanel.Name = "DpalHdFUMC";
            this.detailPanel.Size = new System.Drawing.Size(518, 147);
            this.detailPanel.Style.BackColor = System.Drawing.Color.White;
            this.detailPanel.Style.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
            this.detailPanel.Style.BackColorGradientAngle = 180;
            this.detailPanel.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Linear;
            this.detailPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.detailPanel.Style.BorderBottomWidth = 1;
            this.detailPanel.Style.BorderColor = System.Drawing.Color.Black;
            this.detailPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.detailPanel.Style.BorderLeftWidth = 1;
            this.detailPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.detailPanel.Style.BorderRightWidth = 1;
            this.detailPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.detailPanel.Style.BorderTopWidth = 1;
            this.detailPanel.Style.Class = "";
            this.detailPanel.Style.CornerDiameter = 4;
            this.detailPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.detailPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.detailPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.detailPanel.Style.TextShadowColor = System.Drawing.SystemColors.ActiveBorder;
            this.detailPanel.Style.TextShadowOffset = new System.Drawing.Point(1, 1);
            this.detailPanel.StyleMouseDown.Class = "";
            this.detailPanel.StyleMouseOver.Class = "";
            this.detailPanel.TabIndex = 22;
            this.detailPanel.Text = "groupPanel2";
            this.detailPanel.Visible = false;
            // 
            // messagePanel
            // 
            this.messagePanel.AutoScroll = true;
            this.messagePanel.Controls.Add(this.messageLabel);
            this.messagePanel.Location = new System.Drawing.Point(52, 1);
            this.messagePanel.Name = "jeDfsnEGSx";
            this.messagePanel.Size = new System.Drawing.Size(461, 69);
            this.messagePanel.TabIndex = 29;
            // 
            // messageLabel
            // 
            this.messageLabel.BackColor = System.Drawing.Color.Transparent;
            this.messageLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.messageLabel.BackgroundStyle.Class = "";
            this.messageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.messageLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.messageLabel.Location = new System.Drawing.Point(3, 7);
            this.messageLabel.Name = "qkclh6EShd";
            this.messageLabel.SingleLineColor = System.Drawing.SystemColors.ButtonFace;
            this.messageLabel.Size = new System.Drawing.Size(409, 71);
            this.messageLabel.TabIndex = 12;
            global::System.Resources.ResourceManager global__resources = resources;
            this.messageLabel.Text = global__resources.GetString("qkclh6EShd.Text");
            this.messageLabel.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.messageLabel.WordWrap = true;
            // 
            // filterPreviewPanel
            // 
            this.filterPreviewPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.filterPreviewPanel.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.TopToBottom;
            this.filterPreviewPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.filterPreviewPanel.Controls.Add(this.filterListBox);
            this.filterPreviewPanel.Expanded = false;
            this.filterPreviewPanel.ExpandedBounds = new System.Drawing.Rectangle(0, 3, 516, 127);
            this.filterPreviewPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.filterPreviewPanel.Location = new System.Drawing.Point(0, 112);
            this.filterPreviewPanel.Name = "VPal0wA0Pf";
            this.filterPreviewPanel.Size = new System.Drawing.Size(516, 18);
            this.filterPreviewPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.filterPreviewPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.filterPreviewPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.filterPreviewPanel.Style.BackgroundImage = global::CalleDor._5Limit.Properties.Resources.back;
            this.filterPreviewPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.filterPreviewPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorder;
            this.filterPreviewPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.filterPreviewPanel.Style.GradientAngle = 90;
            this.filterPreviewPanel.TabIndex = 28;
            this.filterPreviewPanel.TitleHeight = 18;
            this.filterPreviewPanel.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.filterPreviewPanel.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.filterPreviewPanel.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.filterPreviewPanel.TitleStyle.BackgroundImage = global::CalleDor._5Limit.Properties.Resources.button_normal_big;
            this.filterPreviewPanel.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.filterPreviewPanel.TitleStyle.BorderColor.Color = System.Drawing.Color.Black;
            this.filterPreviewPanel.TitleStyle.ForeColor.Color = System.Drawing.Color.Black;
            this.filterPreviewPanel.TitleStyle.GradientAngle = 90;
            this.filterPreviewPanel.TitleText = "CLICK TO CLOSE FILTER PREVIEW";
            this.filterPreviewPanel.Visible = false;
            this.filterPreviewPanel.DoubleClick += new System.EventHandler(this.filterList_DoubleClick);
            // 
            // filterListBox
            // 
            this.filterListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterListBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.filterListBox.FormattingEnabled = true;
            this.filterListBox.Location = new System.Drawing.Point(0, 18);
            this.filterListBox.Name = "LIPlcaKFRo";
            this.filterListBox.Size = new System.Drawing.Size(516, 4);
            this.filterListBox.TabIndex = 1;
            this.filterListBox.DoubleClick += new System.EventHandler(this.filterList_DoubleClick);
            // 
            // primaryLinkButton
            // 
            this.primaryLinkButton.Location = new System.Drawing.Point(117, 71);
            this.primaryLinkButton.Name = "gMOlWc74fw";
            this.primaryLinkButton.Pressed = false;
            this.primaryLinkButton.Size = new System.Drawing.Size(264, 37);
            this.primaryLinkButton.TabIndex = 18;
            this.primaryLinkButton.UseVisualStyleBackColor = true;
            this.primaryLinkButton.Click += new System.EventHandler(this.linkButton_Click);
            // 
            // secondaryLinkButton
            // 
            this.secondaryLinkButton.Location = new System.Drawing.Point(117, 24);
            this.secondaryLinkButton.Name = "cBilMSVRbo";
            this.secondaryLinkButton.Pressed = false;
            this.secondaryLinkButton.Size = new System.Drawing.Size(264, 37);
            this.secondaryLinkButton.TabIndex = 17;
            this.secondaryLinkButton.UseVisualStyleBackColor = true;
            this.secondaryLinkButton.Click += new System.EventHandler(this.linkButton_Click);
            // 
            // hintLabel
            // 
            this.hintLabel.AutoSize = true;
            this.hintLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.hintLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.hintLabel.ForeColor = System.Drawing.Color.Crimson;
            this.hintLabel.Location = new System.Drawing.Point(57, 18);
            this.hintLabel.Name = "n53ltvCxCl";
            this.hintLabel.Size = new System.Drawing.Size(0, 13);
            this.hintLabel.TabIndex = 11;
            // 
            // summaryPanel
            // 
            this.summaryPanel.BackColor = System.Drawing.Color.Transparent;
            this.summaryPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.summaryPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.summaryPanel.Controls.Add(this.averageScoreLabel);
            this.summaryPanel.Controls.Add(this.scoreTotalLabel);
            this.summaryPanel.Controls.Add(this.warningCountLabel);
            this.summaryPanel.Controls.Add(this.alertCountLabel);
            this.summaryPanel.Controls.Add(this.captionLabel4);
            this.summaryPanel.Controls.Add(this.captionLabel3);
            this.summaryPanel.Controls.Add(this.captionLabel2);
            this.summaryPanel.Controls.Add(this.captionLabel1);
            this.summaryPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.summaryPanel.Location = new System.Drawing.Point(644, 1);
            this.summaryPanel.Name = "Gjvlw11X41";
            this.summaryPanel.Size = new System.Drawing.Size(274, 111);
            this.summaryPanel.Style.BackColor = System.Drawing.Color.White;
            this.summaryPanel.Style.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
            this.summaryPanel.Style.BackColorGradientAngle = 90;
            this.summaryPanel.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Linear;
            this.summaryPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.summaryPanel.Style.BorderBottomWidth = 1;
            this.summaryPanel.Style.BorderColor = System.Drawing.Color.Black;
            this.summaryPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.summaryPanel.Style.BorderLeftWidth = 1;
            this.summaryPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.summaryPanel.Style.BorderRightWidth = 1;
            this.summaryPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.summaryPanel.Style.BorderTopWidth = 1;
            this.summaryPanel.Style.Class = "";
            this.summaryPanel.Style.CornerDiameter = 10;
            this.summaryPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.summaryPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.summaryPanel.Style.TextColor = System.Drawing.Color.DarkRed;
            this.summaryPanel.Style.TextShadowColor = System.Drawing.SystemColors.ActiveBorder;
            this.summaryPanel.Style.TextShadowOffset = new System.Drawing.Point(1, 1);
            this.summaryPanel.StyleMouseDown.Class = "";
            this.summaryPanel.StyleMouseOver.Class = "";
            this.summaryPanel.TabIndex = 21;
            this.summaryPanel.Text = "groupPanel1";
            // 
            // averageScoreLabel
            // 
            this.averageScoreLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.averageScoreLabel.Location = new System.Drawing.Point(179, 68);
            this.averageScoreLabel.Name = "QrolCsZu4W";
            this.averageScoreLabel.Size = new System.Drawing.Size(50, 13);
            this.averageScoreLabel.TabIndex = 15;
            this.averageScoreLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // scoreTotalLabel
            // 
            this.scoreTotalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.scoreTotalLabel.Location = new System.Drawing.Point(179, 47);
            this.scoreTotalLabel.Name = "UYllTPMeBK";
            this.scoreTotalLabel.Size = new System.Drawing.Size(50, 13);
            this.scoreTotalLabel.TabIndex = 14;
            this.scoreTotalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // warningCountLabel
            // 
            this.warningCountLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.warningCountLabel.Location = new System.Drawing.Point(179, 26);
            this.warningCountLabel.Name = "lWElz2MWmh";
            this.warningCountLabel.Size = new System.Drawing.Size(50, 13);
            this.warningCountLabel.TabIndex = 13;
            this.warningCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // alertCountLabel
            // 
            this.alertCountLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.alertCountLabel.Location = new System.Drawing.Point(179, 7);
            this.alertCountLabel.Name = "m8WfrUGdp1";
            this.alertCountLabel.Size = new System.Drawing.Size(50, 13);
            this.alertCountLabel.TabIndex = 12;
            this.alertCountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // captionLabel4
            // 
            this.captionLabel4.AutoSize = true;
            this.captionLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.captionLabel4.ForeColor = System.Drawing.Color.DarkRed;
            this.captionLabel4.Location = new System.Drawing.Point(15, 68);
            this.captionLabel4.Name = "iTVfyM3HXs";
            this.captionLabel4.Size = new System.Drawing.Size(90, 13);
            this.captionLabel4.TabIndex = 11;
            this.captionLabel4.Text = "Mediocre Play:";
            // 
            // captionLabel3
            // 
            this.captionLabel3.AutoSize = true;
            this.captionLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.captionLabel3.ForeColor = System.Drawing.Color.DarkRed;
            this.captionLabel3.Location = new System.Drawing.Point(15, 47);
            this.captionLabel3.Name = "Q9rfeqM888";
            this.captionLabel3.Size = new System.Drawing.Size(71, 13);
            this.captionLabel3.TabIndex = 10;
            this.captionLabel3.Text = "Good Play:";
            // 
            // captionLabel2
            // 
            this.captionLabel2.AutoSize = true;
            this.captionLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.captionLabel2.ForeColor = System.Drawing.Color.DarkRed;
            this.captionLabel2.Location = new System.Drawing.Point(15, 26);
            this.captionLabel2.Name = "BmgfIMMHZ2";
            this.captionLabel2.Size = new System.Drawing.Size(158, 13);
            this.captionLabel2.TabIndex = 9;
            this.captionLabel2.Text = "Inside Range Percentage";
            // 
            // captionLabel1
            // 
            this.captionLabel1.AutoSize = true;
            this.captionLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.captionLabel1.ForeColor = System.Drawing.Color.DarkRed;
            this.captionLabel1.Location = new System.Drawing.Point(15, 6);
            this.captionLabel1.Name = "j9qfVWCTT3";
            this.captionLabel1.Size = new System.Drawing.Size(104, 13);
            this.captionLabel1.TabIndex = 8;
            this.captionLabel1.Text = "Average Score:";
            // 
            // busyPanel
            // 
            this.busyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.busyPanel.Location = new System.Drawing.Point(0, 0);
            this.busyPanel.Name = "e2mfQyykvQ";
            this.busyPanel.Size = new System.Drawing.Size(933, 663);
            this.busyPanel.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(233)))), ((int)(((byte)(224)))));
            this.busyPanel.Style.BackColor2 = System.Drawing.Color.Silver;
            this.busyPanel.Style.BackColorGradientAngle = 90;
            this.busyPanel.Style.BorderBottomWidth = 1;
            this.busyPanel.Style.BorderColor = System.Drawing.Color.Gray;
            this.busyPanel.Style.BorderLeftWidth = 1;
            this.busyPanel.Style.BorderRightWidth = 1;
            this.busyPanel.Style.BorderTopWidth = 1;
            this.busyPanel.Style.Class = "";
            this.busyPanel.Style.CornerDiameter = 4;
            this.busyPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.busyPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.busyPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.busyPanel.StyleMouseDown.Class = "";
            this.busyPanel.StyleMouseOver.Class = "";
            this.busyPanel.TabIndex = 27;
            this.busyPanel.Visible = false;
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 1000;
            this.toolTip.AutoPopDelay = 1000;
            this.toolTip.InitialDelay = 1000;
            this.toolTip.ReshowDelay = 1000;
            // 
            // logoPicture
            // 
            this.logoPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logoPicture.Image = global::CalleDor._5Limit.Properties.Resources.ZALVOTRA_LOGO_3_copy;
            this.logoPicture.Location = new System.Drawing.Point(652, 156);
            this.logoPicture.Name = "SEslajXhHC";
            this.logoPicture.Size = new System.Drawing.Size(278, 213);
            this.logoPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.logoPicture.TabIndex = 19;
            this.logoPicture.TabStop = false;
            // 
            // printPicture
            // 
            this.printPicture.BackColor = System.Drawing.Color.Transparent;
            this.printPicture.Image = global::CalleDor._5Limit.Properties.Resources.printer;
            this.printPicture.Location = new System.Drawing.Point(75, 10);
            this.printPicture.Name = "dm2f8X78Pj";
            this.printPicture.Size = new System.Drawing.Size(16, 16);
            this.printPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.printPicture.TabIndex = 21;
            this.printPicture.TabStop = false;
            this.toolTip.SetToolTip(this.printPicture, "Open print preview window to print all tables");
            this.printPicture.MouseLeave += new System.EventHandler(this.printPicture_MouseLeave);
            this.printPicture.Click += new System.EventHandler(this.printPicture_Click);
            this.printPicture.MouseEnter += new System.EventHandler(this.printPicture_MouseEnter);
            // 
            // warningIcon
            // 
            this.warningIcon.Image = ((System.Drawing.Image)(resources.GetObject("e8elJpmgLO.Image")));
            this.warningIcon.Location = new System.Drawing.Point(9, 4);
            this.warningIcon.Name = "e8elJpmgLO";
            this.warningIcon.Size = new System.Drawing.Size(36, 36);
            this.warningIcon.TabIndex = 10;
            this.warningIcon.TabStop = false;
            this.warningIcon.Visible = false;
            // 
            // alertIcon
            // 
            this.alertIcon.Image = ((System.Drawing.Image)(resources.GetObject("V9HlL5gtob.Image")));
            this.alertIcon.Location = new System.Drawing.Point(3, 3);
            this.alertIcon.Name = "V9HlL5gtob";
            this.alertIcon.Size = new System.Drawing.Size(48, 48);
            this.alertIcon.TabIndex = 9;
            this.alertIcon.TabStop = false;
            this.alertIcon.Visible = false;
            // 
            // legendButton
            // 
            this.legendButton.FadeOnFocus = true;
            this.legendButton.GlowColor = System.Drawing.Color.Red;
            this.legendButton.Image = global::CalleDor._5Limit.Properties.Resources.video;
            this.legendButton.Location = new System.Drawing.Point(759, 118);
            this.legendButton.Name = "R9XloZhuvb";
            this.legendButton.OuterBorderColor = System.Drawing.Color.DarkGray;
            this.legendButton.ShineColor = System.Drawing.Color.FromArgb(((int)(((byte)(210)))), ((int)(((byte)(210)))), ((int)(((byte)(210)))));
            this.legendButton.Size = new System.Drawing.Size(44, 32);
            this.legendButton.TabIndex = 23;
            this.legendButton.Tag = "VIDEO_IMAGE";
            this.legendButton.Click += new System.EventHandler(this.legendButton_Click);
            // 
            // badgePicture
            // 
            this.badgePicture.Image = global::CalleDor._5Limit.Properties.Resources.BigBlind1;
            this.badgePicture.Location = new System.Drawing.Point(0, 0);
            this.badgePicture.Name = "G90lR1NUee";
            this.badgePicture.Size = new System.Drawing.Size(25, 19);
            this.badgePicture.TabIndex = 24;
            this.badgePicture.TabStop = false;
            this.badgePicture.Visible = false;
            // 
            // backgroundPicture
            // 
            this.backgroundPicture.Image = global::CalleDor._5Limit.Properties.Resources.back;
            this.backgroundPicture.Location = new System.Drawing.Point(2, 0);
            this.backgroundPicture.Name = "hbYlAbh3dS";
            this.backgroundPicture.Size = new System.Drawing.Size(25, 19);
            this.backgroundPicture.TabIndex = 19;
            this.backgroundPicture.TabStop = false;
            this.backgroundPicture.Visible = false;
            // 
            // graphIconPicture
            // 
            this.graphIconPicture.BackColor = System.Drawing.Color.Transparent;
            this.graphIconPicture.Image = ((System.Drawing.Image)(resources.GetObject("yBflNpDHO8.Image")));
            this.graphIconPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("yBflNpDHO8.InitialImage")));
            this.graphIconPicture.Location = new System.Drawing.Point(8, 6);
            this.graphIconPicture.Name = "yBflNpDHO8";
            this.graphIconPicture.Size = new System.Drawing.Size(11, 13);
            this.graphIconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.graphIconPicture.TabIndex = 23;
            this.graphIconPicture.TabStop = false;
            this.graphIconPicture.Visible = false;
            // 
            // totalIconPicture
            // 
            this.totalIconPicture.BackColor = System.Drawing.Color.Transparent;
            this.totalIconPicture.Image = ((System.Drawing.Image)(resources.GetObject("nkVlpP3V4n.Image")));
            this.totalIconPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("nkVlpP3V4n.InitialImage")));
            this.totalIconPicture.Location = new System.Drawing.Point(3, 3);
            this.totalIconPicture.Name = "nkVlpP3V4n";
            this.totalIconPicture.Size = new System.Drawing.Size(16, 19);
            this.totalIconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.totalIconPicture.TabIndex = 22;
            this.totalIconPicture.TabStop = false;
            this.totalIconPicture.Visible = false;
            // 
            // ResultsView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.busyPanel);
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.badgePicture);
            this.Controls.Add(this.backgroundPicture);
            this.Controls.Add(this.graphIconPicture);
            this.Controls.Add(this.totalIconPicture);
            this.Name = "h2zlYl0kBO";
            this.Size = new System.Drawing.Size(933, 663);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            this.mainSplitContainer.ResumeLayout(false);
            this.percentPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statsGrid)).EndInit();
            this.statsGrid.ResumeLayout(false);
            this.statsGrid.PerformLayout();
            this.detailPanel.ResumeLayout(false);
            this.detailPanel.PerformLayout();
            this.messagePanel.ResumeLayout(false);
            this.filterPreviewPanel.ResumeLayout(false);
            this.summaryPanel.ResumeLayout(false);
            this.summaryPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warningIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.alertIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.badgePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.graphIconPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.totalIconPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Sets the field defaults, builds the designer controls, builds the grid and the comment
        /// boxes from the manifest, and sizes the grid. Failures while building are caught so the
        /// control can still be created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResultsView() {
            // These defaults are set before InitializeComponent. percentViewActive starts true
            // because the designer leaves the grid hidden and the percent panel visible.
            components = null;
            lastReverseOrder = true;
            commentBoxes = new List<RichTextBox>();
            firstLoad = true;
            headerLeft = -1;
            headerTop = -1;
            gridFullyPainted = false;
            criteriaDialog = new Filters.CriteriaDialog();
            hasResults = false;
            isBusy = false;
            useAlternateData = true;
            videoMode = false;
            currentReverseOrder = false;
            percentViewActive = true;
            printedColumnCount = 0;
            InitializeComponent();
            // The initial tooltip of the legend button; legendButton_Click replaces it on every
            // toggle.
            toolTip.SetToolTip(legendButton, "Legend: Normal Dictionary - Color,Gray - Video,Ormandy - Players");

            // Must come after InitializeComponent because it resizes the split container and the
            // comments panel.
            ApplySplitterDistance();
            // RemoveUnlistedColumns builds its layout file path from this directory, which is the
            // folder of the running assembly.
            AppConfiguration.AppSettings.AppDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            this.DoubleBuffered = true;
            try {
                // RefreshGrid(false) creates the columns, the four-row blocks and their tags. The
                // grid sizing below reads cell rectangles from these rows, so it must run first.
                RefreshGrid(false);
                // Both the percent panel and the grid fill the same split panel; this puts the
                // percent view on top to match percentViewActive.
                percentPanel.BringToFront();

                // Only this call creates the badges and text boxes; later calls pass false and
                // only replace the boxes' tags.
                BuildResultGrid(true);

                // percentViewActive is still true here, so UpdateDetailPanel returns before it
                // touches any control.
                UpdateDetailPanel(0, 0);

                // Sets the grid height to the bottom of the display rectangle of the cell in
                // column 1, row 23, which is the last row of six four-row blocks, plus the header
                // height, less 14 pixels.
                statsGrid.Size = new Size(statsGrid.Width, statsGrid.GetCellDisplayRectangle(1, 23, true).Bottom + statsGrid.ColumnHeadersHeight - 14);
            } catch(Exception e) {
                // An exception whose text contains "unknown field" is dropped without a report;
                // any other is reported, and in both cases the constructor goes on.
                if(!e.ToString().Contains("unknown field")) Diagnostics2.ErrorReporter.Report(e);
            }
            // Outside the try, so the shadow is turned off even when building the grid failed.
            detailPanel.IsShadowEnabled = false;
        }

        /// <summary>
        /// Chooses the splitter position from the height of the virtual screen, which spans all
        /// monitors. For example, a 768-pixel-high screen gives 427, and a 1080-pixel-high screen
        /// gives 485.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplySplitterDistance() {
            int screenHeight = SystemInformation.VirtualScreen.Size.Height;

            if(screenHeight < 800) {
                mainSplitContainer.SplitterDistance = 427;

                // On short screens the comments panel also loses 58 pixels of height, and each
                // further call on such a screen takes off another 58.
                commentsPanel.Size = new Size(commentsPanel.Width, commentsPanel.Height - 58);
            } else {
                mainSplitContainer.SplitterDistance = 485;
            }
        }

        /// <summary>
        /// Reads the manifest and, for each manifest row, gathers a list with one 22-slot entry per
        /// data column. With createControls true it also creates that row's badge and text box;
        /// with false it only replaces the tag of the existing box for that row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BuildResultGrid(bool createControls) {

            DataGridViewCellStyle boldStyle = new DataGridViewCellStyle();

            boldStyle.Font = new Font(statsGrid.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);

            string manifest = Parsing.TextExtractor.ReadAllText(AppConfiguration.AppSettings.ManifestFilePath, Parsing.TextExtractor.DefaultEncoding);

            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities named in the
            // manifest.
            document.XmlResolver = null;

            document.LoadXml(manifest);

            // Row names come from the FORMAT_rows entry as a comma-separated list, and column
            // names come from FORMAT_cols in the same way.
            string rowList = Parsing.TextExtractor.GetValue(document, "FORMAT_rows", "6DSeXGO6NL");

            string[] rows = rowList.Split(',');

            String[] columns = Parsing.TextExtractor.GetValue(
              document,
              "FORMAT_cols",
              "rzV74xRDu6,RHyXWs4Tbh").Split(',');

            // The first badge goes at (10, 50), and each following row is placed 70 pixels lower,
            // so rows start at y = 50, 120, 190 and so on.
            int left = 10;

            int top = 50;

            int rowIndex = 0;

            for(; rowIndex < rows.Length; rowIndex++) {

                List<Object[]> columnData = new List<Object[]>();

                string rowName = rows[rowIndex];

                // The first three names in FORMAT_cols are not data columns. Entry 0 of columnData
                // belongs to columns[3], and this matches RefreshGrid, where grid column 1 also
                // belongs to columns[3].
                int columnIndex = 3;
                for(; columnIndex < columns.Length; columnIndex++) {

                    String column = columns[columnIndex];

                    // Every manifest value is looked up by a "column,row" key, so a column name
                    // containing a comma would produce a different key.
                    String key = column + "," + rows[rowIndex];

                    string value1 = Parsing.TextExtractor.ReadData(document, key, "qsLrAKIwCj", useAlternateData);
                    string value2 = Parsing.TextExtractor.ReadData(document, key, "KSmrqNUt1x", useAlternateData);
                    string value3 = Parsing.TextExtractor.ReadData(document, key, "r2IrFpnj9Q", useAlternateData);
                    string value4 = Parsing.TextExtractor.ReadData(document, key, "UStrI5Lt5j", useAlternateData);

                    // Values five to eight fall back to values one to four when the manifest
                    // returns an empty string, so the second set of thresholds defaults to the
                    // first.
                    string value5 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245156), useAlternateData);
                    if(value5 == "")
                        value5 = value1;

                    string value6 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245178), useAlternateData);
                    if(value6 == "")
                        value6 = value2;

                    string value7 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245198), useAlternateData);
                    if(value7 == "")
                        value7 = value3;

                    string value8 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245220), useAlternateData);
                    if(value8 == "")
                        value8 = value4;

                    string value9 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245240), useAlternateData);
                    string value10 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245262), useAlternateData);
                    string value11 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245282), useAlternateData);
                    string value12 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245304), useAlternateData);

                    // Joined here with a literal comma. RefreshGrid joins the same two readings
                    // with a separator taken from the string table.
                    string pair1 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245324), useAlternateData) +
                        "," +
                        Parsing.TextExtractor.ReadData(
                          document,
                          key,
                          StringTable.a4hP92QMpn(245348),
                          useAlternateData);

                    string pair2 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245366), useAlternateData) +
                        "," +
                        Parsing.TextExtractor.ReadData(
                          document,
                          key,
                          StringTable.a4hP92QMpn(245390),
                          useAlternateData);

                    string lowComment = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245408), useAlternateData);
                    string lowLinkText = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245434), useAlternateData);
                    string lowLink = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245472), useAlternateData);
                    string highComment = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245508), useAlternateData);
                    string highLinkText = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245532), useAlternateData);
                    string highLink = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(245568), useAlternateData);

                    // Each array holds a comment, a link caption and a link target, in that order;
                    // FillCommentBoxes reads them back by position.
                    string[] lowTexts = new string[3] { lowComment, lowLinkText, lowLink };
                    string[] highTexts = new string[3] { highComment, highLinkText, highLink };

                    // Slots 0 to 21 follow the same layout as RefreshGrid's 24-slot cell tags, so
                    // the index sets chosen in FillCommentBoxes (4, 5, 9 to 13, or 6, 7, 14 to 18)
                    // read the same fields here. Slot 3 stays null. The two text arrays must
                    // remain the last two slots, because they are read through Length - 1 and
                    // Length - 2.
                    Object[] entry = new Object[22];
                    entry[0] = column;
                    entry[1] = StringTable.a4hP92QMpn(245602);
                    entry[2] = "";
                    entry[4] = value1;
                    entry[5] = value2;
                    entry[6] = value3;
                    entry[7] = value4;
                    entry[8] = StringTable.a4hP92QMpn(245608);
                    entry[9] = value5;
                    entry[10] = value6;
                    entry[11] = value9;
                    entry[12] = value10;
                    entry[13] = pair1;
                    entry[14] = value7;
                    entry[15] = value8;
                    entry[16] = value11;
                    entry[17] = value12;
                    entry[18] = pair2;
                    entry[19] = "";
                    entry[20] = lowTexts;
                    entry[21] = highTexts;

                    columnData.Add(entry);
                }

                // The badge is a picture box with the shared badge image; the text box is placed
                // 20 pixels to its right and has the badge's height, and its tag carries this
                // row's column data.
                if(createControls) {

                    PictureBox badge = new PictureBox();

                    badge.SizeMode = PictureBoxSizeMode.AutoSize;

                    commentsPanel.Controls.Add(badge);

                    badge.Location = new System.Drawing.Point(left, top);

                    // AutoSize makes the badge take the image's size, so badge.Height and
                    // badge.Width below are the template image's dimensions.
                    badge.Image = badgePicture.Image;

                    badge.BackColor = Color.Transparent;

                    RichTextBox commentBox = new RichTextBox();

                    // Every comment box is 500 pixels wide and as tall as the badge image.
                    commentBox.Size = new Size(500, badge.Height);

                    commentBox.ReadOnly = true;

                    commentBox.BackColor = Color.White;

                    commentsPanel.Controls.Add(commentBox);

                    commentBox.Location =
                      new Point(badge.Location.X + badge.Width + 20, badge.Location.Y);

                    // FillCommentBoxes reads the thresholds and comment texts for this row from
                    // this tag.
                    commentBox.Tag = columnData;

                    commentBoxes.Add(commentBox);

                    // The comments panel grows or shrinks to end one pixel past the right edge of
                    // the last box.
                    commentsPanel.Width = commentBox.Right + 1;

                    // Centres the logo in the space to the right of the comments panel. For
                    // example, with a panel 933 wide, comments 600 wide and a logo 278 wide: 600 +
                    // (333 / 2 = 166) - 139 = 627.
                    logoPicture.Left = commentsPanel.Width + ((percentPanel.Width - commentsPanel.Width) / 2) - (logoPicture.Width / 2);

                    Image badgeImage = backgroundPicture.Image.Clone() as Image;

                    badgeImage = badge.Image;

                    Graphics badgeGraphics = Graphics.FromImage(badgeImage);

                    StringFormat format = new StringFormat();

                    format.Alignment = StringAlignment.Center;

                    format.LineAlignment = StringAlignment.Center;

                    format.Trimming = StringTrimming.EllipsisCharacter;

                    Label badgeLabel = new Label();

                    badgeLabel.AutoSize = false;

                    badgeLabel.TextAlign = ContentAlignment.MiddleCenter;

                    // Capitalises the first letter, so "early" becomes "Early"; an empty row name
                    // makes Substring throw.
                    rowName = rowName.Substring(0, 1).ToUpper() + rowName.Substring(1);

                    // Uses the first "B", "T" and "N" anywhere in the name. The result is the text
                    // before the first B, then the two characters from the first T in upper case,
                    // then the text from two past the first N. For example, "BTNxyz" becomes "" +
                    // "TN" + "yz" = "TNyz". A name that ends at or one character after its first N
                    // makes the last Substring throw.
                    if(rowName.IndexOf("BTN") != -1)
                        rowName = rowName.Substring(0, rowName.IndexOf("B")) + rowName.Substring(rowName.IndexOf("T"), 2).ToUpper() + rowName.Substring(rowName.IndexOf("N") + 2);

                    badgeLabel.Text = rowName;

                    badge.Controls.Add(badgeLabel);

                    // The label sits at (12, 8) inside the badge with a 50 by 30 box and a 7-point
                    // bold font, so long row names are clipped.
                    badgeLabel.Location = new Point(12, 8);

                    badgeLabel.Size = new Size(50, 30);

                    Font smallFont = new Font(filtersButton.Font.FontFamily, 7, FontStyle.Bold);

                    badgeLabel.Font = new Font(smallFont, FontStyle.Bold);

                    // Only the created-controls branch moves down; the else branch places nothing.
                    top += 70;
                } else {
                    // Relies on an earlier call with true having created at least as many boxes as
                    // there are rows; otherwise the index throws.
                    commentBoxes[rowIndex].Tag = columnData;
                }
            }
        }

        /// <summary>
        /// Creates a fresh export form on each call and replaces any earlier one. It passes the
        /// owner's HelpForm grid to SetGrids, then clears the columns and defines twenty new ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareSummaryWindow(CalleDor._.Mainf_Limit owner) {

            summaryWindow = new ExportTool.ExportForm();

            summaryWindow.HideSearchButton();

            summaryWindow.SetGrids(false, owner.HelpForm.resultGrid);

            // Twenty columns are added below. FillGridValues fills 2 + 2 × records + 6 cells per
            // summary row, which is twenty for six records.
            summaryWindow.resultGrid.Columns.Clear();

            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245638), StringTable.a4hP92QMpn(245646));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245692), StringTable.a4hP92QMpn(245700));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245722), StringTable.a4hP92QMpn(245730));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245752), StringTable.a4hP92QMpn(245760));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245782), StringTable.a4hP92QMpn(245790));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245812), StringTable.a4hP92QMpn(245820));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245842), StringTable.a4hP92QMpn(245850));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245872), StringTable.a4hP92QMpn(245880));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245902), StringTable.a4hP92QMpn(245910));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245924), StringTable.a4hP92QMpn(245934));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245948), StringTable.a4hP92QMpn(245958));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245972), StringTable.a4hP92QMpn(245982));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(245996), StringTable.a4hP92QMpn(246006));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(246020), StringTable.a4hP92QMpn(246030));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(246044), StringTable.a4hP92QMpn(246054));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(246066), StringTable.a4hP92QMpn(246076));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(246088), StringTable.a4hP92QMpn(246098));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(246112), StringTable.a4hP92QMpn(246122));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(246156), StringTable.a4hP92QMpn(246166));
            summaryWindow.resultGrid.Columns.Add(StringTable.a4hP92QMpn(246180), StringTable.a4hP92QMpn(246190));

            summaryWindow.resultGrid.AutoResizeColumns();
        }

        /// <summary>
        /// Reads the manifest and stores a 24-slot tag on the top cell of every block. With
        /// keepLayout false it first clears the comment boxes and rebuilds the columns, rows and
        /// range texts. With keepLayout true the grid's shape and displayed values stay, and only
        /// tags and colours are rewritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshGrid(bool keepLayout) {

            string manifest = Parsing.TextExtractor.ReadAllText(AppConfiguration.AppSettings.ManifestFilePath, Parsing.TextExtractor.DefaultEncoding);

            System.Xml.XmlDocument document = new System.Xml.XmlDocument();
            document.XmlResolver = null;

            document.LoadXml(manifest);

            string rowList = Parsing.TextExtractor.GetValue(document, "FORMAT_rows", "TxHAdv4AC3");

            string[] rows = rowList.Split(',');

            string columnList = Parsing.TextExtractor.GetValue(document, "FORMAT_cols", "fRENttL43I");

            string[] columns = columnList.Split(',');

            DataGridView grid = statsGrid;

            if(!keepLayout) {

                // Written on every rebuild, including the one in the constructor.
                Logging.ErrorLogger.sQLPSm0tcl("Rebuild HEM data table in the view");

                foreach(RichTextBox box in commentBoxes) {
                    box.Text = "";
                }

                grid.Rows.Clear();

                // Column 0 is the frozen position column from the designer and is kept; every data
                // column is removed and added again.
                while(grid.Columns.Count > 1)
                    grid.Columns.RemoveAt(1);

                DataGridViewCellStyle boldStyle = new DataGridViewCellStyle();

                boldStyle.Font = new Font(grid.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);

                grid.Columns[0].HeaderCell.Style.Font = new Font(grid.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);

                grid.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // Skips the first three names, so grid column k (k ≥ 1) shows columns[k + 2].
                for(int i = 3; i < columns.Length; i++) {

                    int added = grid.Columns.Add(columns[i], columns[i]);

                    grid.Columns[added].SortMode = DataGridViewColumnSortMode.NotSortable;
                    grid.Columns[added].HeaderCell.Style.Font = new Font(grid.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);

                    grid.Columns[added].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }

                // Each manifest row becomes a block: a head row whose first cell holds the row
                // name, plus three blank rows. Block r therefore covers grid rows r × 4 to r × 4 +
                // 3, and FillGridValues, the paint handler and the click handler all rely on that.
                foreach(string rowName in rows) {

                    int headRow = grid.Rows.Add(rowName);

                    DataGridViewCellStyle whiteStyle = new DataGridViewCellStyle();

                    whiteStyle.ForeColor = Color.White;

                    grid.Rows[headRow].DefaultCellStyle = boldStyle;

                    // White text hides the row name in its cell; statsGrid_Paint draws the name
                    // centred over the whole block instead.
                    grid.Rows[headRow].Cells[0].Style = whiteStyle;

                    for(int k = 0; k < 3; k++) {

                        int extraRow = statsGrid.Rows.Add("");

                        statsGrid.Rows[extraRow].DefaultCellStyle = boldStyle;
                    }
                }
            }

            // The grid column advances once per manifest column, and the inner loop walks the rows
            // of that column.
            Int32 gridColumn = 1;

            // Counts every (column, row) pair across both loops, column by column. Pair (c, r)
            // gets (c - 3) × rows.Length + r, so with six rows columns[4], row 1 is pair 7.
            Int32 serial = 0;

            for(int c = 3; c < columns.Length; c++) {

                string column = columns[c];

                for(int r = 0; r < rows.Length; r++) {

                    string key = column + "," + rows[r];

                    string value1 = Parsing.TextExtractor.ReadData(document, key, "H9V2SOU4LJ", useAlternateData);

                    string value2 = Parsing.TextExtractor.ReadData(document, key, "9PlZlCDZkP", useAlternateData);

                    string value3 = Parsing.TextExtractor.ReadData(document, key, "MuNlVNgzSp", useAlternateData);

                    string value4 = Parsing.TextExtractor.ReadData(document, key, "QFXl5arTzi", useAlternateData);

                    string value5 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246424), useAlternateData);
                    if(value5 == "")
                        value5 = value1;

                    string value6 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246446), useAlternateData);
                    if(value6 == "")
                        value6 = value2;

                    string value7 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246466), useAlternateData);
                    if(value7 == "")
                        value7 = value3;

                    string value8 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246488), useAlternateData);
                    if(value8 == "")
                        value8 = value4;

                    string value9 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246508), useAlternateData);

                    string value10 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246530), useAlternateData);

                    string value11 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246550), useAlternateData);

                    string value12 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246572), useAlternateData);

                    string pair1 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246592), useAlternateData) +
                       StringTable.a4hP92QMpn(246610) +
                       Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246616), useAlternateData);

                    string pair2 = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246634), useAlternateData) +
                       StringTable.a4hP92QMpn(246652) +
                       Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246658), useAlternateData);

                    string lowComment = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246676), useAlternateData);

                    string lowLinkText = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246702), useAlternateData);

                    string lowLink = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246740), useAlternateData);

                    string highComment = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246776), useAlternateData);

                    string highLinkText = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246800), useAlternateData);

                    string highLink = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246836), useAlternateData);

                    string[] lowTexts = new String[] { lowComment, lowLinkText, lowLink };

                    string[] highTexts = new String[] { highComment, highLinkText, highLink };

                    string firstFilters = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246870), useAlternateData);

                    string secondFilters = Parsing.TextExtractor.ReadData(document, key, StringTable.a4hP92QMpn(246898), useAlternateData);

                    // Built from value two, a string-table separator and value one, in that order.
                    string rangeText = value2 + StringTable.a4hP92QMpn(246924) + value1;

                    string serialText = serial.ToString();
                    // A one-digit serial gets a fixed prefix from the string table; numbers of 10
                    // and above are kept as they are.
                    if(serialText.Length == 1)
                        serialText = StringTable.a4hP92QMpn(246934) + serialText;

                    serial++;

                    // Without the extended setting, only the first two blocks (r = 0 and r = 1)
                    // show range text.
                    if(!AppConfiguration.AppSettings.IsExtended && r > 1)
                        rangeText = "";

                    // Written only on a rebuild. With keepLayout the top cell keeps the "low/high"
                    // text that FillGridValues last wrote.
                    if(!keepLayout)
                        grid.Rows[r * 4].Cells[gridColumn].Value = rangeText;

                    DataGridViewCell cell = grid.Rows[r * 4].Cells[gridColumn];

                    // Same slot layout as BuildResultGrid's 22-slot entries, plus slot 2 with the
                    // range text, slot 19 with the serial, and slots 22 and 23 with two
                    // comma-separated lists of filter ids. UpdateDetailPanel reads the text arrays
                    // through Length - 4 and Length - 3, that is slots 20 and 21, so the array
                    // must keep 24 slots.
                    Object[] data = new Object[24];
                    data[0] = column;
                    data[1] = StringTable.a4hP92QMpn(246940);
                    data[2] = rangeText;
                    data[4] = value1;
                    data[5] = value2;
                    data[6] = value3;
                    data[7] = value4;
                    data[8] = StringTable.a4hP92QMpn(246946);
                    data[9] = value5;
                    data[10] = value6;
                    data[11] = value9;
                    data[12] = value10;
                    data[13] = pair1;
                    data[14] = value7;
                    data[15] = value8;
                    data[16] = value11;
                    data[17] = value12;
                    data[18] = pair2;
                    data[19] = serialText;
                    data[20] = lowTexts;
                    data[21] = highTexts;
                    data[22] = firstFilters;
                    data[23] = secondFilters;

                    cell.Tag = data;

                    Object[] stored = grid.Rows[r * 4].Cells[gridColumn].Tag as Object[];

                    try {
                        Double.Parse(stored[16].ToString());
                        Double.Parse(stored[17].ToString());
                        Double.Parse(stored[18].ToString().Substring(0, stored[18].ToString().IndexOf("+")));
                        Double.Parse(stored[18].ToString().Substring(stored[18].ToString().IndexOf("+") + 1));

                        Double.Parse(stored[11].ToString());
                        Double.Parse(stored[12].ToString());
                        Double.Parse(stored[13].ToString().Substring(0, stored[13].ToString().IndexOf("+")));
                        Double.Parse(stored[13].ToString().Substring(stored[13].ToString().IndexOf("+") + 1));
                    } catch(Exception) {
                    }

                    // Default colours of a block's four roles: range text, value, message and
                    // score. FillGridValues later replaces the value row's colour according to its
                    // band.
                    grid.Rows[r * 4].Cells[gridColumn].Style.BackColor = Color.Linen;

                    grid.Rows[r * 4 + 1].Cells[gridColumn].Style.BackColor = Color.AliceBlue;

                    grid.Rows[r * 4 + 2].Cells[gridColumn].Style.BackColor = Color.FromArgb(255, 244, 244);

                    grid.Rows[r * 4 + 3].Cells[gridColumn].Style.BackColor = Color.LemonChiffon;
                }

                gridColumn++;
            }

            // Repaints only after a rebuild; with keepLayout the changed tags and colours show at
            // the next paint.
            if(!keepLayout)
                grid.Refresh();
        }

        /// <summary>
        /// Paints over column 0 after the grid draws. For each four-row block it draws the
        /// background image across the block, a 3-pixel gray line along the block's top, and the
        /// row name centred in the block. Errors in one block are swallowed so the later blocks are
        /// still drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void statsGrid_Paint(object sender, PaintEventArgs e) {

            if(Diagnostics2.DesignModeChecker.IsDesignMode(this)) {
            } else {

                Rectangle unusedBounds = new Rectangle();

                try {

                    for(int row = 0; row < statsGrid.Rows.Count; row += 4) {

                        int lastRow = row + 3;

                        int columnWidth = statsGrid.Columns[0].Width;
                        int blockRow = row;
                        // All rows are assumed to share row 0's height, which the row template
                        // sets to 18.
                        int rowHeight = statsGrid.Rows[0].Height;

                        int firstVisible = statsGrid.FirstDisplayedCell.RowIndex;

                        if(headerLeft == -1)
                            headerLeft = statsGrid.GetCellDisplayRectangle(0, 0, true).Left;

                        if(headerTop == -1)
                            headerTop = statsGrid.ColumnHeadersHeight;

                        try {

                            Font blockFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold, GraphicsUnit.Point);

                            int probe = firstVisible + 1;
                            int offset = 0;

                            while(probe % 4 != 0) {
                                offset++;
                                probe++;
                            }

                            offset++;

                            // The block's top on screen is (blockRow - first displayed row) ×
                            // rowHeight + headerTop. For example, row 8 with no scrolling,
                            // 18-pixel rows and a 20-pixel header gives 8 × 18 + 20 = 164, and the
                            // block is 4 × 18 = 72 pixels tall.
                            Rectangle blockBounds = new Rectangle(
                                headerLeft,
                                blockRow * rowHeight + headerTop - statsGrid.FirstDisplayedCell.RowIndex * rowHeight,
                                columnWidth - 1,
                                4 * rowHeight);

                            e.Graphics.DrawImage(backgroundPicture.Image, blockBounds);

                            Pen separatorPen = new Pen(Brushes.Gray, 3);

                            // Walks back from the last column to the first one whose cell in row 1
                            // is on screen. Columns out of view return an empty rectangle, so
                            // their X is 0.
                            int lastColumn = statsGrid.Columns.Count - 1;
                            for(; lastColumn >= 0; lastColumn--) {
                                if(statsGrid.GetCellDisplayRectangle(lastColumn, 1, true).X > 0)
                                    break;
                            }

                            // The extra 9999 pixels make the separator run past the right edge of
                            // whatever part of the grid is shown.
                            e.Graphics.DrawLine(
                                separatorPen,
                                new Point(
                                    headerLeft,
                                    blockRow * rowHeight + headerTop - statsGrid.FirstDisplayedCell.RowIndex * rowHeight),
                                new Point(
                                    headerLeft +
                                    statsGrid.GetCellDisplayRectangle(lastColumn, 1, true).X +
                                    9999,
                                    blockRow * rowHeight + headerTop - statsGrid.FirstDisplayedCell.RowIndex * rowHeight));

                            StringFormat format = new StringFormat();

                            format.Alignment = StringAlignment.Center;

                            format.LineAlignment = StringAlignment.Center;

                            format.Trimming = StringTrimming.EllipsisCharacter;

                            // The name comes from the hidden head-row cell written by RefreshGrid;
                            // the loop steps by four, so only head rows are read.
                            e.Graphics.DrawString(
                                statsGrid.Rows[row].Cells[0].Value.ToString(),
                                new Font("Microsoft Sans Serif", 10, FontStyle.Bold),
                                Brushes.Black,
                                blockBounds,
                                format);
                        } catch(Exception) {
                        }
                    }
                } catch(Exception) {
                }

                // 24 rows is six blocks of four.
                if(statsGrid.Rows.Count == 24)
                    gridFullyPainted = true;

                // Resets the clip to a large rectangle so drawing after this handler is not held
                // to the grid's clip region.
                e.Graphics.SetClip(
                    new Rectangle(0, 0, 9999, 9999),
                    System.Drawing.Drawing2D.CombineMode.Replace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyBoldHeaderFont() {
            statsGrid.ColumnHeadersDefaultCellStyle.Font = new Font(
                statsGrid.ColumnHeadersDefaultCellStyle.Font,
                FontStyle.Bold);
        }

        /// <summary>
        /// Clears every comment box and then, for each record in turn, appends a comment for each
        /// out-of-range rate. Records and boxes are paired by position, so there must be no more
        /// records than boxes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillCommentBoxes(List<StatisticsReports.PerformanceRecord> allHemData, bool reverseOrderOfTableEntries, bool showAllDataRows) {

            // Fixes the calling thread's culture so the decimal strings in the tags parse with "."
            // as the separator. The setting stays on the thread after the method returns.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");

            List<RichTextBox> boxes = new List<RichTextBox>();

            // Collects the boxes in control-collection order, which is the order BuildResultGrid
            // added them; badges are picture boxes and are skipped.
            foreach(Control c in commentsPanel.Controls) {
                if(c is RichTextBox) {
                    boxes.Add(c as RichTextBox);

                    c.Text = "";
                }
            }

            String modeText;

            int boxIndex = 0;

            foreach(StatisticsReports.PerformanceRecord record in allHemData) {
                // Without the extended setting the method returns once two boxes have been used,
                // before a third record is handled.
                if(!AppConfiguration.AppSettings.IsExtended && boxIndex > 1) return;

                RichTextBox box = boxes[boxIndex++];

                // Entry i of this array is compared against columnData[i - 2], so entries 0 and 1
                // have no column. For example, entry 2, WinRate, uses columns[3].
                object[] values = new object[] {
                    record.Rating,
                    record.SuccessRate,
                    record.WinRate,
                    record.LossRate,
                    record.PointsPerOver,
                    record.CombinedRate,
                    record.ConversionRate,
                    record.WeightedRate,
                    record.CarryRate,
                    record.BreakRate,
                    record.TurnoverRate,
                    record.ExcessRate,
                    record.SecondaryRate,
                    record.PrimaryRate,
                    record.CompletionRate,
                    record.BoundaryRate,
                    record.SixRate,
                    record.CaptureRate,
                    record.PenaltyRatio
                };

                int rangeHighIndex, rangeLowIndex, outerHighIndex, outerLowIndex, weightAIndex, weightBIndex, handsIndex;

                // The same two index sets as FillGridValues and UpdateDetailPanel: slots 4, 5, 9
                // and 10 hold one set of thresholds, and slots 6, 7, 14 and 15 the other.
                if(reverseOrderOfTableEntries) {
                    rangeHighIndex = 4;
                    rangeLowIndex = 5;
                    outerHighIndex = 9;
                    outerLowIndex = 10;
                    weightAIndex = 11;
                    weightBIndex = 12;
                    handsIndex = 13;
                    modeText = StringTable.a4hP92QMpn(247018);
                } else {
                    rangeHighIndex = 6;
                    rangeLowIndex = 7;
                    outerHighIndex = 14;
                    outerLowIndex = 15;
                    weightAIndex = 16;
                    weightBIndex = 17;
                    handsIndex = 18;
                    modeText = StringTable.a4hP92QMpn(247036);
                }

                List<Object[]> columnData = box.Tag as List<Object[]>;

                for(int i = 0; i < values.Length; i++) {

                    if(i < 2)
                        continue;

                    // Without the extended setting only entries 2 to 6 are checked, which are the
                    // first five data columns.
                    if(!AppConfiguration.AppSettings.IsExtended && (i > 6))
                        continue;

                    Object[] column = columnData[i - 2];

                    float value = (float)Convert.ToDouble(values[i].ToString());

                    float weightA = (float)Convert.ToDouble(column[weightAIndex].ToString());

                    float weightB = (float)Convert.ToDouble(column[weightBIndex].ToString());

                    string handsText = column[handsIndex].ToString();

                    float rangeHigh = (float)Convert.ToDouble(column[rangeHighIndex].ToString());

                    float rangeLow = (float)Convert.ToDouble(column[rangeLowIndex].ToString());

                    float outerHigh = (float)Convert.ToDouble(column[outerHighIndex].ToString());

                    float outerLow = (float)Convert.ToDouble(column[outerLowIndex].ToString());

                    string[] highTexts = column[column.Length - 1] as string[];

                    string[] lowTexts = column[column.Length - 2] as string[];

                    string highComment = highTexts[0];
                    string highLinkText = highTexts[1];
                    string highLink = highTexts[2];

                    string lowComment = lowTexts[0];
                    string lowLinkText = lowTexts[1];
                    string lowLink = lowTexts[2];

                    // This branch is taken whenever the value is below rangeLow or below outerLow,
                    // and it appends the entry's high comment; a value above either upper bound
                    // appends the low comment. For example, with range 20–30 and outer bounds
                    // 15–40: 18 adds the high comment, 35 adds the low comment, and 25 adds
                    // nothing.
                    if((value > rangeLow && value < outerLow)
                        || value < outerLow
                        || value < rangeLow) {

                        if(!highComment.Equals(""))
                            box.Text = box.Text + highComment + StringTable.a4hP92QMpn(247058);

                    } else if(value > outerHigh || value > rangeHigh) {

                        if(!lowComment.Equals(""))
                            box.Text = box.Text + lowComment + StringTable.a4hP92QMpn(247070);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one record into each four-row block: range text on the top row, the value on the
        /// next, a message on the third and the score on the last. It colours the value cell by
        /// band, counts warnings, alerts and scores over every record, updates the summary labels,
        /// and adds and exports a summary row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FillGridValues(List<StatisticsReports.PerformanceRecord> allHemData, bool reverseOrderOfTableEntries, bool showAllDataRows, String name) {

            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");

            int rowOffset = 0;
            int alertCount = 0;
            int warningCount = 0;
            int scoreTotal = 0;
            int scoredCount = 0;

            String modeText = "";

            float totalSum = 0;

            float ratingSum = 0;

            int recordIndex = 0;

            foreach(StatisticsReports.PerformanceRecord record in allHemData) {

                // When showAllDataRows is false, only the first two records write to the grid, but
                // every record still adds to the counts and the score totals.
                bool showRow = showAllDataRows || (!showAllDataRows && recordIndex < 2);
                recordIndex++;

                totalSum += record.Total;

                ratingSum += record.Rating;

                Object[] values = new Object[] {
                    record.Rating,
                    record.SuccessRate,
                    record.WinRate,
                    record.LossRate,
                    record.PointsPerOver,
                    record.CombinedRate,
                    record.ConversionRate,
                    record.WeightedRate,
                    record.CarryRate,
                    record.BreakRate,
                    record.TurnoverRate,
                    record.ExcessRate,
                    record.SecondaryRate,
                    record.PrimaryRate,
                    record.CompletionRate,
                    record.BoundaryRate,
                    record.SixRate,
                    record.CaptureRate,
                    record.PenaltyRatio
                };

                int rangeHighIndex, rangeLowIndex, outerHighIndex, outerLowIndex, weightAIndex, weightBIndex, handsIndex;

                if(reverseOrderOfTableEntries) {
                    rangeHighIndex = 4;
                    rangeLowIndex = 5;
                    outerHighIndex = 9;
                    outerLowIndex = 10;
                    weightAIndex = 11;
                    weightBIndex = 12;
                    handsIndex = 13;

                    modeText = "Values";
                } else {
                    rangeHighIndex = 6;
                    rangeLowIndex = 7;
                    outerHighIndex = 14;
                    outerLowIndex = 15;
                    weightAIndex = 16;
                    weightBIndex = 17;
                    handsIndex = 18;

                    modeText = "Percentages";
                }

                for(int i = 0; i < values.Length; i++) {

                    if(i < 2)
                        continue;

                    // Entry i goes to grid column i - 1, so entry 2 lands in column 1, the first
                    // data column.
                    int cellIndex = i - 2;

                    if(showRow)
                        statsGrid.Rows[rowOffset + 1].Cells[cellIndex + 1].Value =
                            (values[i].ToString());

                    // The thresholds come from the tag on the block's top row, which RefreshGrid
                    // set for this column.
                    Object[] column = statsGrid.Rows[rowOffset].Cells[cellIndex + 1].Tag as Object[];

                    float value = (float)Convert.ToDouble(values[i].ToString());

                    float weightA = (float)Convert.ToDouble(column[weightAIndex].ToString());

                    float weightB = (float)Convert.ToDouble(column[weightBIndex].ToString());

                    string handsText = column[handsIndex].ToString();

                    float rangeHigh = (float)Convert.ToDouble(column[rangeHighIndex].ToString());

                    float rangeLow = (float)Convert.ToDouble(column[rangeLowIndex].ToString());

                    float outerHigh = (float)Convert.ToDouble(column[outerHighIndex].ToString());

                    float outerLow = (float)Convert.ToDouble(column[outerLowIndex].ToString());

                    int score = CalleDor._.Mainf_Limit.score(value,
                        weightA,
                        weightB,
                        handsText);

                    // Only non-zero scores from cells whose rangeHigh is non-zero add to the total
                    // and to the count used for the average.
                    if(score != 0)
                        if(rangeHigh != 0) {
                            scoreTotal += score;

                            scoredCount++;
                        }

                    // A cell with rangeHigh of zero shows "DIV@0" instead of a score;
                    // UpdateDetailPanel returns early when it sees that text.
                    if(showRow)
                        statsGrid.Rows[rowOffset + 3].Cells[cellIndex + 1].Value =
                            (rangeHigh != 0)
                            ? score.ToString()
                            : "DIV@0";

                    // Replaces the range text RefreshGrid wrote with "low/high" from the chosen
                    // slots, for example "20/30".
                    if(showRow)
                        statsGrid.Rows[rowOffset].Cells[cellIndex + 1].Value =
                            column[rangeLowIndex].ToString() + "/" +
                            column[rangeHighIndex].ToString();

                    Color goodColor = Color.FromArgb(210, 255, 210);

                    Color warningColor = Color.FromArgb(255, 255, 232);

                    Color alertColor = Color.FromArgb(255, 213, 213);

                    // A value inside [rangeLow, rangeHigh] is green with an empty message. A value
                    // above the range up to outerHigh, or below it down to outerLow, is yellow and
                    // counts as a warning. A value beyond either outer bound is red and counts as
                    // an alert. For example, with range 20–30 and outer bounds 15–40: 25 is green,
                    // 35 yellow, 45 and 12 red.
                    if(value <= rangeHigh && value >= rangeLow) {

                        if(showRow) {

                            statsGrid.Rows[rowOffset + 1].Cells[cellIndex + 1].Style.BackColor = goodColor;

                            statsGrid.Rows[rowOffset + 2].Cells[cellIndex + 1].Value = "";
                        }

                    } else if((value > rangeHigh & value <= outerHigh) ||
                        value < rangeLow & value >= outerLow) {

                        if(showRow) {

                            statsGrid.Rows[rowOffset + 1].Cells[cellIndex + 1].Style.BackColor = warningColor;

                            statsGrid.Rows[rowOffset + 2].Cells[cellIndex + 1].Value =
                                "Visit HEM site for more detail";
                        }

                        warningCount++;

                    } else if(value > outerHigh || value < outerLow) {
                        if(showRow) {

                            statsGrid.Rows[rowOffset + 1].Cells[cellIndex + 1].Style.BackColor = alertColor;

                            statsGrid.Rows[rowOffset + 2].Cells[cellIndex + 1].Value =
                                "GTO Alert!";
                        }

                        alertCount++;
                    }
                }

                rowOffset += 4;
            }

            alertCountLabel.Text = alertCount.ToString();

            warningCountLabel.Text = warningCount.ToString();

            scoreTotalLabel.Text = scoreTotal.ToString();

            // Float division, so when no score was counted 0 / 0 gives NaN, and the label shows
            // NaN's text without throwing. For example, a total of 7 over 3 scored cells gives
            // 2.333…, shown as 2.33.
            float averageScore = (float)scoreTotal / (float)scoredCount;

            string averageText = Math.Round(averageScore, 2).ToString();

            averageScoreLabel.Text = averageText;

            // Twenty-eight slots: name (or "None" when null), mode, each record's total, each
            // record's rating with an "N" prefix, date, time, alert count, warning count, score
            // total and average. That is 8 + 2 × records slots, so more than ten records would
            // write past the end.
            string[] summaryRow = new string[28];
            summaryRow[0] = (name == null ? "None" : name);
            summaryRow[1] = modeText;

            int position = 2;

            StatisticsReports.PerformanceRecord current;

            foreach(StatisticsReports.PerformanceRecord item in allHemData) {
                current = item;

                summaryRow[position++] = current.Total.ToString();
            }

            foreach(StatisticsReports.PerformanceRecord item in allHemData) {
                current = item;

                summaryRow[position++] = "N" + current.Rating.ToString();
            }

            foreach(StatisticsReports.PerformanceRecord item in allHemData)
                current = item;

            // "{0:d}" is the short date pattern of the current culture, which is en-GB after the
            // line above.
            string dateText =
                string.Format(
                  "{0:d}",
                  System.DateTime.Today);

            summaryRow[position++] = dateText;

            string timeText =
                string.Format(
                  "{0}",
                  System.DateTime.Now);

            summaryRow[position++] = timeText;

            summaryRow[position++] = alertCount.ToString();

            summaryRow[position++] = warningCount.ToString();

            summaryRow[position++] = scoreTotal.ToString();

            summaryRow[position++] = averageText;

            // Inserted at row 0, so the newest report is first in the summary grid before it is
            // exported.
            summaryWindow.resultGrid.Rows.Insert(0, summaryRow);

            summaryWindow.ExportToFile();
        }

        /// <summary>
        /// Makes sure an export folder is set, collects report criteria from the criteria dialog
        /// and then either the path dialog or a player chooser, then starts the loading-form worker
        /// and runs the report on the UI thread. Cancelling any dialog returns before a report
        /// starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filtersButton_Click(object sender, EventArgs e) {
            // With no export folder, the user is asked for one; an empty answer is skipped and the
            // report still runs.
            if(AppConfiguration.AppSettings.ExportFolder == "") {

                string folder =
                    CalleDor._.KeyEntryDialog.PromptFolder();

                if(folder != "") {

                    CalleDor._.KeyEntryDialog.SetFolder(folder);

                    CalleDor._.Mainf_Limit.SaveDatabaseConfig();
                }
            }

            bool reverseOrder = true;

            bool includeAll = true;

            System.DateTime from;

            System.DateTime to;

            string filter;

            int limit;

            bool choosePlayer;

            if(criteriaDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {

                choosePlayer = criteriaDialog.PerPlayer;

                from = criteriaDialog.DateFrom;

                to = criteriaDialog.DateTo;

                // includeAll comes from the current-week choice and is also passed to the player
                // loader below.
                includeAll = criteriaDialog.CurrentWeekSelected;

                filter = criteriaDialog.FlopTypes;

                limit = criteriaDialog.Limit;
            } else {
                return;
            }

            String details = null;

            String baseName = null;

            // Without the per-player option, only the order is chosen, from the path dialog's
            // guest flag, and details and the base name stay null. In that case FillGridValues
            // labels the summary row "None".
            if(choosePlayer == false) {

                if(PathDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    reverseOrder = PathDialog.IsGuest;
                } else {
                    return;
                }
            } else {

                // The wait cursor covers only the player loading, before the selection dialog
                // opens.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                Filters.FileSelectionDialog selection = new Filters.FileSelectionDialog(
                    PlayerStatistics.PlayerRecord.LoadPlayers(includeAll, from, to, filter, limit));

                this.Cursor = System.Windows.Forms.Cursors.Default;

                // Returns when the selection dialog is already disposed or is not confirmed.
                if(selection.IsDisposed || selection.ShowDialog() != DialogResult.OK)
                    return;

                details = selection.SelectedPlayer.Details;

                baseName = selection.SelectedPlayer.BaseName;

                reverseOrder = selection.SelectedPlayer.IsGuest;
            }

            // The worker only shows the loading form; the report runs in RunReport on this thread,
            // and the worker's loop ends when RunReport clears isBusy.
            BackgroundWorker worker = new BackgroundWorker();

            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(busyWorker_RunWorkerCompleted);

            worker.DoWork += new DoWorkEventHandler(busyWorker_DoWork);

            // The worker may not touch this control, so the place its form centres over is read
            // here. isBusy is set before it starts, so its loop cannot end before RunReport begins.
            busyArea = new Rectangle(this.PointToScreen(this.Location), this.Size);

            isBusy = true;

            // The order flag is passed to the worker, which hands it to the loading form's
            // SetBusy.
            worker.RunWorkerAsync(reverseOrder);

            // Set before the report so that UpdateDetailPanel picks tag slots for the order now
            // shown.
            currentReverseOrder = reverseOrder;

            RunReport(
                includeAll,
                reverseOrder,
                from,
                to,
                filter,
                limit,
                details,
                baseName);
        }

        /// <summary>
        /// RunWorkerCompleted is raised on the UI thread after the loading form has closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void busyWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

            // A failure of the worker, which only shows the loading form, is reported here.
            if(e.Error != null)
                Diagnostics2.ErrorReporter.Report(e.Error);
        }

        /// <summary>
        /// Loads the padded records for the given criteria and fills both views. It clears isBusy
        /// on every path, which lets the worker's loop close the loading form, and reports any
        /// failure instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunReport(bool includeAll, bool reverseOrder, DateTime from, DateTime to, string filter, int limit, string details, string baseName) {

            // Sets the same culture as the fill methods so the parsing and number text inside them
            // agree.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-GB");

            isBusy = true;

            try {

                List<StatisticsReports.PerformanceRecord> records = StatisticsReports.PerformanceRecord.LoadPaddedRecords(
                    AppConfiguration.AppSettings.IsExtended,
                    includeAll,
                    AppConfiguration.AppSettings.IsCompact,
                    reverseOrder,
                    from,
                    to,
                    filter,
                    limit,
                    details);

                // With no records, the view keeps its earlier contents and hasResults does not
                // change; only a notice is shown.
                if(records.Count == 0) {

                    isBusy = false;

                    this.Focus();

                    CalleDor._.EmptyResultNotifier.Show();
                } else {

                    bool previousMode = useAlternateData;

                    useAlternateData = false;

                    int sequenceSum = 0;
                    int totalSum = 0;

                    foreach(StatisticsReports.PerformanceRecord record in records) {

                        sequenceSum += record.Sequence;

                        totalSum += record.Total;
                    }

                    // Chooses the alternate data set when the records' Sequence values add up to
                    // at least half their Total values, using integer division. For example,
                    // totals 100 and 50 give 150 / 2 = 75, and sequences 40 and 30 give 70, so the
                    // flag is false.
                    useAlternateData = (sequenceSum >= totalSum / 2);

                    // Only when the flag changed are the grid tags and the comment box tags
                    // re-read with it, keeping the layout, so the fill below compares against the
                    // matching thresholds.
                    if(useAlternateData != previousMode) {

                        RefreshGrid(true);

                        BuildResultGrid(false);
                    }

                    // The extended setting decides whether every record is written to the grid or
                    // only the first two.
                    FillGridValues(
                        records, reverseOrder,
                        AppConfiguration.AppSettings.IsExtended,
                        baseName);

                    FillCommentBoxes(
                        records, reverseOrder,
                        AppConfiguration.AppSettings.IsExtended);

                    // Updated only after a successful fill, so a failed or empty report leaves the
                    // previous order in place.
                    lastReverseOrder = reverseOrder;

                    hasResults = true;
                }
            } catch(Exception e) {

                isBusy = false;

                Diagnostics2.ErrorReporter.Report(e);
            }

            isBusy = false;
        }

        /// <summary>
        /// Runs on a pool thread. It creates the loading form there, centres it over busyArea, and
        /// pumps messages on this thread until isBusy turns false. For example, an area at (100,
        /// 100) of 933 by 663 and a 300 by 100 form give (100 + 466 - 150, 100 + 331 - 50) = (416,
        /// 381).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void busyWorker_DoWork(object sender, DoWorkEventArgs e) {

            Progress.LoadingForm loading =
                new Progress.LoadingForm(false);

            Point origin =
                busyArea.Location;

            loading.Location =
                new System.Drawing.Point(
                  origin.X + (busyArea.Width / 2) - (loading.Width / 2),
                  origin.Y + (busyArea.Height / 2) - (loading.Height / 2));

            loading.SetBusy((bool)e.Argument);

            loading.Show();

            // Centred again after Show, using the form's size at that point.
            loading.Location =
                new System.Drawing.Point(
                  origin.X + (busyArea.Width / 2) - (loading.Width / 2),
                  origin.Y + (busyArea.Height / 2) - (loading.Height / 2));

            // DoEvents keeps the form, which belongs to this thread, painting while the UI thread
            // is busy with RunReport.
            while(isBusy)
                System.Windows.Forms.Application.DoEvents();

            loading.Close();
        }

        /// <summary>
        /// Custom-paints cells whose value is exactly "Range" or "Player's Hand Rank". It draws a
        /// light pink fill, a gray border shifted up and left by one pixel, and a centred icon: the
        /// graph icon for "Range", the total icon otherwise. Other cells get default painting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void statsGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {

            if(e.Value != null &&
                (e.Value.ToString().Equals(
                  "Player's Hand Rank") ||
                e.Value.ToString().Equals("Range"))) {

                Image icon =
                    (e.Value.ToString().Equals("Range"))
                    ? graphIconPicture.Image
                    : totalIconPicture.Image;

                Brush fill =
                    new SolidBrush(System.Drawing.Color.FromArgb(255, 244, 244));

                e.Graphics.FillRectangle(fill, e.CellBounds);

                e.Graphics.DrawRectangle(Pens.Gray, new Rectangle(e.CellBounds.X - 1, e.CellBounds.Y - 1, e.CellBounds.Width, e.CellBounds.Height));

                // The colour of pixel (1, 1) is made transparent in the shared template bitmap
                // itself, on every paint. An image that is not a Bitmap makes the cast throw.
                Color transparentColor =
                    ((Bitmap)icon).GetPixel(1, 1);

                ((Bitmap)icon).MakeTransparent(transparentColor);

                // The graph icon keeps its own size, 2 pixels below the cell's top; the total icon
                // is stretched to the cell height less 2.
                if(e.Value.ToString().Equals("Range")) {
                    e.Graphics.DrawImage(
                        icon,
                        new Rectangle(
                            e.CellBounds.Location.X +
                            e.CellBounds.Width /
                            2 -
                            icon.Width /
                            2,
                            e.CellBounds.Location.Y + 2,
                            icon.Width,
                            icon.Height));
                } else
                    e.Graphics.DrawImage(
                        icon,
                        new Rectangle(
                            e.CellBounds.Location.X + e.CellBounds.Width / 2 -
                            icon.Width / 2,
                            e.CellBounds.Location.Y + 1,
                            icon.Width,
                            e.CellBounds.Height - 2));

                // Marks the cell as painted so the grid does not draw its text over the icon.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Loads Hud_Layout_File.xml from the app directory and reads the comma-separated list in
        /// its col_filter entry. It removes every Column element after the first two whose
        /// attribute text, up to the first underscore, is not in that list; for example, an
        /// attribute "abc_1" is kept only if "abc" is listed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveUnlistedColumns(object sender, EventArgs e) {

            XmlDocument layout = new XmlDocument();
            layout.XmlResolver = null;

            layout.Load(
                AppConfiguration.AppSettings.AppDirectory +
                @"/Hud_Layout_File.xml");

            string[] allowed =
                Parsing.TextExtractor.GetValue(
                  layout,
                  "col_filter",
                  "8YtiNXIbte").Split(
                  new char[] { ',' });

            ArrayList allowedList =
                new ArrayList((System.Collections.ICollection)allowed);

            XmlNodeList columnNodes =
                layout.GetElementsByTagName("Column");

            int count = 0;

            List<XmlNode> toRemove = new List<XmlNode>();

            XmlNode node;

            // The first two Column elements are always kept. An element without the attribute, or
            // whose value has no underscore, throws inside the try and is kept.
            foreach(Object item in columnNodes) {

                node = (XmlNode)item;

                count++;

                if(count <= 2)
                    continue;

                try {

                    String attribute =
                        node.Attributes["t5wiKuPyAC"].Value;

                    string prefix =
                        attribute.Substring(0, attribute.IndexOf("_"));

                    if(!allowedList.Contains(prefix))
                        toRemove.Add(node);

                } catch(Exception) {
                }
            }

            // Removal happens in a second pass because GetElementsByTagName returns a live list,
            // and removing nodes while enumerating it would skip elements.
            foreach(XmlNode item in toRemove) {

                node = item;

                node.ParentNode.RemoveChild(node);
            }
        }

        /// <summary>
        /// Ignores clicks in the position column. For other columns it refreshes the detail panel
        /// and selects all four cells of the clicked block in that column; for example, row 6
        /// selects rows 4 to 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void statsGrid_CellClick(object sender, DataGridViewCellEventArgs e) {
            try {
                if(e.ColumnIndex > 0) {

                    UpdateDetailPanel(e.RowIndex, e.ColumnIndex);

                    int blockStart = e.RowIndex;
                    // A header click gives row -1. In C#, -1 % 4 is -1, so the loop goes down to
                    // -4, and the row lookup throws into the catch below.
                    while(blockStart % 4 != 0)
                        blockStart--;

                    for(Int32 row = blockStart;
                        row < blockStart + 4;
                        row++) {

                        statsGrid.Rows[row].Cells[e.ColumnIndex].Selected =
                            true;
                    }
                }

            } catch(Exception) {
            }
        }

        /// <summary>
        /// Does nothing in the percent view. In the table view it reads the clicked block's tag,
        /// lists its filters, and shows a message, icon and link buttons that depend on where the
        /// block's value falls against its range and outer bounds, on videoMode, and on whether the
        /// cell is outside the non-extended area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDetailPanel(int rowIndex, int columnIndex) {

            float weightA = 0;

            float weightB = 0;

            float rangeHigh = 0;

            float rangeLow = 0;

            float outerHigh = 0;

            float outerLow = 0;

            String highComment = "";

            String highLinkText = "";

            String highLink = "";

            String lowComment = "";

            String lowLinkText = "";

            String lowLink = "";

            String firstFilters = "";

            String secondFilters = "";

            if(percentViewActive)
                return;

            // Moves up to the block's top row, where RefreshGrid stored the tag and FillGridValues
            // wrote the range text.
            int blockStart = rowIndex;
            while(blockStart % 4 != 0) {
                blockStart--;
            }

            if(!percentViewActive) {

                int rangeHighIndex;

                int rangeLowIndex;

                int outerHighIndex;

                int outerLowIndex;

                int weightAIndex;

                int weightBIndex;

                // The index sets must match those FillGridValues used for the same report, which
                // is why filtersButton_Click stores the order in currentReverseOrder.
                if(currentReverseOrder) {

                    rangeHighIndex = 4;

                    rangeLowIndex = 5;

                    outerHighIndex = 9;

                    outerLowIndex = 10;

                    weightAIndex = 11;

                    weightBIndex = 12;
                } else {

                    rangeHighIndex = 6;

                    rangeLowIndex = 7;

                    outerHighIndex = 14;

                    outerLowIndex = 15;

                    weightAIndex = 16;

                    weightBIndex = 17;
                }

                Object[] data =
                    statsGrid.Rows[blockStart].Cells[columnIndex].Tag as Object[];

                weightA =
                    (float)Convert.ToDouble(data[weightAIndex].ToString());

                weightB =
                    (float)Convert.ToDouble(data[weightBIndex].ToString());

                rangeHigh =
                    (float)Convert.ToDouble(data[rangeHighIndex].ToString());

                rangeLow =
                    (float)Convert.ToDouble(data[rangeLowIndex].ToString());

                outerHigh =
                    (float)Convert.ToDouble(data[outerHighIndex].ToString());

                outerLow =
                    (float)Convert.ToDouble(data[outerLowIndex].ToString());

                // For the 24-slot tags from RefreshGrid, these are slots 21 (high texts) and 20
                // (low texts).
                String[] highTexts =
                    data[data.Length - 3] as String[];

                String[] lowTexts =
                    data[data.Length - 4] as String[];

                highComment = highTexts[0];

                highLinkText = highTexts[1];

                highLink = highTexts[2];

                lowComment = lowTexts[0];

                lowLinkText = lowTexts[1];

                lowLink = lowTexts[2];

                firstFilters = data[22].ToString();

                secondFilters = data[23].ToString();

                // The list is rebuilt from the two comma-separated id lists in slots 22 and 23.
                // Entries that are not integers, including the single empty entry an empty list
                // splits into, are skipped, and each id is turned into text by parentReport.
                filterListBox.Items.Clear();

                String[] firstIds =
                    firstFilters.Split(
                      new char[] { ',' });

                foreach(String id in firstIds) {

                    int filterId;

                    if(!Int32.TryParse(id, out filterId))
                        continue;

                    filterListBox.Items.Add(
                        parentReport.GetFilterTextFromCombo(filterId));
                }

                String[] secondIds =
                    secondFilters.Split(
                      new char[] { ',' });

                foreach(String id in secondIds) {

                    int filterId;

                    if(!Int32.TryParse(id, out filterId))
                        continue;

                    filterListBox.Items.Add(
                        parentReport.GetFilterTextFromCombo(filterId));
                }
            }

            // Every part of the panel is hidden and put back at its default size and place before
            // one of the layouts below is chosen.
            alertIcon.Hide();

            warningIcon.Hide();

            messageLabel.Hide();

            primaryLinkButton.Hide();

            secondaryLinkButton.Hide();

            detailPanel.Hide();

            detailPanel.Size = new Size(518, 147);

            detailPanel.Location = new Point(13, 3);

            secondaryLinkButton.Location = new System.Drawing.Point(51, 25);

            primaryLinkButton.Location = new System.Drawing.Point(51, 68);

            // Without the extended setting, cells past the fifth data column or in the third block
            // onward (top row 8 or higher) count as restricted; this matches the five columns and
            // two records that the fill methods handle in that mode.
            bool restricted =
                (!AppConfiguration.AppSettings.IsExtended && columnIndex > 5) ||
                (!AppConfiguration.AppSettings.IsExtended && blockStart > 4);

            // A "DIV@0" score cell returns here, leaving the detail panel hidden.
            if(statsGrid.Rows[blockStart + 3].Cells[columnIndex].Value != null) {

                String scoreText = statsGrid.Rows[blockStart + 3].Cells[columnIndex].Value.ToString();

                if(scoreText.Equals("DIV@0"))
                    return;
            }

            // Restricted cells show a fixed message with one link button when videoMode is on or
            // when their message row holds the warning or alert text.
            if(percentViewActive ||
                (restricted &&
                 (videoMode ||
                 (statsGrid.Rows[blockStart + 2].Cells[columnIndex].Value.ToString().Equals(
                   "Visit HEM site for more detail") ||
                  statsGrid.Rows[blockStart + 2].Cells[columnIndex].Value.ToString().Equals(
                    "GTO Alert!"))))) {

                primaryLinkButton.Location = new System.Drawing.Point(117, 71);

                detailPanel.Show();

                messageLabel.Show();

                alertIcon.Show();

                filterPreviewPanel.Hide();

                primaryLinkButton.Show();

                primaryLinkButton.BringToFront();

                if(!percentViewActive) {

                    messageLabel.Text = "Select the button to visit the HUD website";

                    primaryLinkButton.Tag = "http://www.beltelin.com";

                    primaryLinkButton.Text = "visit HUD site";
                } else {

                    messageLabel.Text =
                        "NOTE : THIS IS THE TABLE VIEW. CLICK ON THE ROW AND TABLE FIELD YOU WISH TO INSPECT FOR TABLE DETAIL.";

                    primaryLinkButton.Tag = "";

                    primaryLinkButton.Text = StringTable.a4hP92QMpn(248126);

                    if(!AppConfiguration.AppSettings.IsExtended)
                        primaryLinkButton.Hide();
                }

            } else {

                // The value row holds the number written by FillGridValues. When it is empty, the
                // value and all four bounds are set to zero, so neither out-of-range branch below
                // is taken.
                double current;

                if(statsGrid.Rows[blockStart + 1].Cells[columnIndex].Value
                    != null)

                    current =
                        Double.Parse(
                          statsGrid.Rows[blockStart + 1].Cells[columnIndex].Value.ToString());

                else {

                    float zero = 0;

                    outerHigh = zero;

                    rangeHigh = zero;

                    outerLow = zero;

                    rangeLow = zero;

                    current = zero;
                }

                bool isWonRow =
                    statsGrid.Rows[blockStart].Cells[columnIndex].Value.ToString().Equals(
                      "Most Common Hands Won");

                // A value above either upper bound shows the low comment with the alert icon, and
                // a value below either lower bound shows the high comment with the warning icon.
                // This is the same pairing FillCommentBoxes uses. A link button appears only when
                // that side has a link.
                if(isWonRow == false && (current > outerHigh || current > rangeHigh)) {

                    primaryLinkButton.Location = new System.Drawing.Point(117, 71);

                    detailPanel.Show();

                    messageLabel.Text = lowComment;

                    messageLabel.Show();

                    alertIcon.Show();

                    if(lowLink.Equals("") == false) {

                        primaryLinkButton.Tag = lowLink;

                        primaryLinkButton.Text = lowLinkText;

                        primaryLinkButton.Show();

                        primaryLinkButton.BringToFront();
                    }

                    // The filter preview appears only when at least one filter id turned into an
                    // entry in the list.
                    filterPreviewPanel.Visible = (filterListBox.Items.Count == 0)
                        ? false
                        : true;

                    filterPreviewPanel.Refresh();

                    filterListBox.Refresh();

                } else if(isWonRow == false &&
                    ((current > rangeLow &&
                      current < outerLow) ||
                     current < outerLow ||
                     current < rangeLow)) {

                    primaryLinkButton.Location = new System.Drawing.Point(117, 71);

                    detailPanel.Show();

                    messageLabel.Text = highComment;

                    messageLabel.Show();

                    if(highLink.Equals("") == false) {

                        primaryLinkButton.Tag = highLink;

                        primaryLinkButton.Text = highLinkText;

                        primaryLinkButton.Visible = true;

                        primaryLinkButton.BringToFront();
                    }

                    warningIcon.Show();

                    filterPreviewPanel.Visible = (filterListBox.Items.Count == 0)
                        ? false
                        : true;

                    filterPreviewPanel.Refresh();

                    filterListBox.Refresh();

                } else if(videoMode &&
                    !restricted) {

                    filterPreviewPanel.Hide();

                    detailPanel.Size = new Size(374, 147);

                    detailPanel.Location = new Point(85, 3);

                    if(lowLink.Equals("") == false && highLink.Equals("") == false &&
                        lowLink.Equals(highLink) == false) {

                        secondaryLinkButton.Tag = highLink;

                        secondaryLinkButton.Text = highLinkText;

                        secondaryLinkButton.Show();

                        secondaryLinkButton.BringToFront();

                        primaryLinkButton.Tag = lowLink;

                        primaryLinkButton.Text = lowLinkText;

                        primaryLinkButton.Show();

                        primaryLinkButton.BringToFront();

                        detailPanel.Show();

                    } else if(lowLink.Equals("") == false &&
                        lowLinkText.Equals("") == false) {

                        secondaryLinkButton.Location = new System.Drawing.Point(51, 40);

                        secondaryLinkButton.Tag = lowLink;

                        secondaryLinkButton.Text = lowLinkText;

                        secondaryLinkButton.Show();

                        detailPanel.Show();

                        secondaryLinkButton.BringToFront();

                    } else if(highLink.Equals("") == false &&
                        highLinkText.Equals("") == false) {

                        secondaryLinkButton.Location = new System.Drawing.Point(51, 40);

                        secondaryLinkButton.Tag = highLink;

                        secondaryLinkButton.Text = highLinkText;

                        secondaryLinkButton.Show();

                        detailPanel.Show();

                        secondaryLinkButton.BringToFront();
                    }
                }

                filterPreviewPanel.BringToFront();

                // Grows the label for wrapped text: height = ceil((text width / label width + 1) ×
                // line height). For example, 900-pixel text in a 409-pixel label with 13-pixel
                // lines gives (2.2 + 1) × 13 = 41.6, so 42.
                Graphics labelGraphics =
                    messageLabel.CreateGraphics();

                SizeF textSize =
                    labelGraphics.MeasureString(messageLabel.Text, messageLabel.Font);

                float textWidth = textSize.Width;

                float textHeight = textSize.Height;

                messageLabel.Height = (int)Math.Ceiling(((textWidth / (messageLabel.Width)) + 1) * textHeight);
            }
        }

        /// <summary>
        /// Returns the dialog shared by all instances through the static field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Filters.FilterDialog GetPathDialog() {
            return PathDialog;
        }

        /// <summary>
        /// Toggles videoMode, updates the legend tooltip and colour, and in the table view redraws
        /// the detail panel for the first selected cell so it follows the new mode; errors from
        /// that refresh are swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void legendButton_Click(object sender, EventArgs e) {

            videoMode =
                !videoMode;

            toolTip.SetToolTip(legendButton,
                "Legend: Normal Dictionary - Color," +
                ((videoMode == false)
                ? "Gray"
                : "Video"));

            legendButton.BackColor =
                (videoMode)
                ? Color.White
                : Color.Black;

            try {

                if(statsGrid.SelectedCells.Count > 0 && percentViewActive == false)

                    UpdateDetailPanel(
                        statsGrid.SelectedCells[0].RowIndex,
                        statsGrid.SelectedCells[0].ColumnIndex);

            } catch(Exception) {
            }
        }

        /// <summary>
        /// Shows the export form modally; PrepareSummaryWindow must have created it first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void summaryButton_Click(object sender, EventArgs e) {

            summaryWindow.ShowDialog();
        }

        /// <summary>
        /// Shared by both link buttons; the button's Tag holds the target. A caption containing
        /// "Videos" hands the target to Process.Start, one fixed caption opens a help viewer on
        /// fixed content, and any other caption opens the target in the browser, after the swap
        /// below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linkButton_Click(object sender, EventArgs e) {

            string target =
                (sender as Button).Tag.ToString();

            if((sender as Button).Text.Contains("Videos"))

                Process.Start(target);

            else if((sender as Button).Text.Equals(
                "RockPokerDB Compliance Panel Error")) {

                CalleDor._.HelpViewer viewer = new CalleDor._.HelpViewer();
                viewer.Show();
                viewer.ShowContent(
                    "r0Fr85R7u3w",
                    "https://www.youtube.com/watch?v=r0Fr85R7u3w", false);

            } else {

                // The swap applies only when the last report used the non-reverse order and the
                // target, lower-cased and with "/" replaced by a string-table value, ends with
                // "hem3".
                if(
                    lastReverseOrder == false &&
                    target.ToLower().Replace("/", StringTable.a4hP92QMpn(248550))
                    .EndsWith("hem3"))

                    target =
                        "https://htmlg.googlecode.com/svn/trunk/calbelor2013.html#";

                CalleDor._.Mainf_Limit.OpenBrowser(target);
            }
        }

        /// <summary>
        /// Switches between the percent view and the table view. The button caption alternates
        /// between two fixed texts, and the grid is always shown exactly when the percent panel is
        /// hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void viewToggleButton_Click(object sender, EventArgs e) {

            percentViewActive =
                !percentViewActive;

            viewToggleButton.Text =
                (viewToggleButton.Text.Equals("P E R C E N T  V I E W"))
                ? "T A B L E"
                : "P E R C E N T  V I E W";

            percentPanel.Visible =
                !percentPanel.Visible;

            statsGrid.Visible =
                !percentPanel.Visible;

            statsGrid.Refresh();

            // When switching to the percent view, UpdateDetailPanel returns at once and the panel
            // keeps its state; when switching to the table view, the panel is hidden until a cell
            // is clicked.
            if(percentViewActive)

                UpdateDetailPanel(0, 0);

            else

                detailPanel.Visible = false;
        }

        /// <summary>
        /// Wired to both the preview panel and its list box; with no selected filter a double-click
        /// does nothing, and otherwise the selected entry's text is passed to
        /// parentReport.RunFilter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void filterList_DoubleClick(object sender, EventArgs e) {

            if(filterListBox.SelectedIndex >= 0)

                parentReport.RunFilter(filterListBox.Text);
        }

        /// <summary>
        /// busyPanel was added first to the control collection, so it lies in front and covers the
        /// whole view when shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBusyPanelVisible(bool visible) {

            busyPanel.Visible = visible;
        }

        /// <summary>
        /// Opens a landscape print preview with zero margins. BeginPrint resets the column counter,
        /// so each preview or print run starts again from the first data column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowPrintPreview() {

            PrintPreviewDialog preview = new PrintPreviewDialog();

            System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument();
            document.DefaultPageSettings.Landscape = true;
            document.DefaultPageSettings.Margins =
                new System.Drawing.Printing.Margins(0, 0, 0, 0);

            document.BeginPrint
                += new System.Drawing.Printing.PrintEventHandler(printDocument_BeginPrint);

            document.PrintPage +=
                new System.Drawing.Printing.PrintPageEventHandler(printDocument_PrintPage);

            document.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;

            preview.Document = document;

            preview.ShowDialog();
        }

        /// <summary>
        /// Runs at the start of each print or preview pass, so printDocument_PrintPage always
        /// starts from the first data column.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void printDocument_BeginPrint(object sender,
          System.Drawing.Printing.PrintEventArgs e) {

            printedColumnCount = 0;
        }

        /// <summary>
        /// Draws one page: a centred title, a header row of up to nine data columns, six row titles
        /// down the left, then every grid row's cells for those columns. printedColumnCount grows
        /// by the number of columns drawn, and more pages are requested until every data column has
        /// been printed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void printDocument_PrintPage(object sender,
          System.Drawing.Printing.PrintPageEventArgs e) {

            Graphics graphics = e.Graphics;

            Font titleFont = new System.Drawing.Font(this.Font.FontFamily, 15, FontStyle.Bold | FontStyle.Underline);

            String title = "ZalvoTra 3 - Hand Range & Percentile Tables Detail";

            SizeF titleSize = graphics.MeasureString(title, titleFont);

            graphics.DrawString(title,
                titleFont, Brushes.Black,
                new PointF(
                  (float)(e.PageBounds.Width / 2 - titleSize.Width / 2),
                  10));

            // Column 0 is the position column and is never printed, so the page starts one past
            // the columns already done.
            int firstColumn = printedColumnCount + 1;

            int pageColumns = 9;

            // For example, with 20 data columns the pages hold 9, 9 and then 2 columns.
            int columnCount =
                Math.Min(
                    statsGrid.Columns.Count - 1 - printedColumnCount,
                    pageColumns);

            string[] rowTitles =
                new string[]
                {
                    "Hands-hand range",
                    "Hands-percentile",
                    "Won-hand range",
                    "Won-percentile",
                    "Lost-hand range",
                    "Lost-percentile"};

            int left = 10;

            int top = 10;

            int x = left;

            int y = top;

            int titleWidth = 100;

            int cellHeight = 70;

            Font boldFont =
                new Font(this.Font, FontStyle.Bold);

            Double[] columnWidths = new Double[pageColumns];

            Double tableWidth = titleWidth;

            for(Int32 column = firstColumn;
                column < firstColumn + columnCount;
                column++) {

                String header =
                    statsGrid.Columns[column].HeaderText;

                SizeF headerSize =
                    graphics.MeasureString(header, boldFont);

                // Each column is at least 100 wide, or 40 more than its header text; the same rule
                // is used again when drawing, so the widths match.
                float width = (float)Math.Max(
                    headerSize.Width + 40,
                    titleWidth);

                tableWidth += width;
            }

            // Centres the table in the page's margin bounds. For example, a page 1100 wide and a
            // table of 100 + 9 × 100 = 1000 give a left edge of 50.
            left = e.MarginBounds.Left + (int)((e.MarginBounds.Width / 2) - (tableWidth / 2d));

            x = left + titleWidth;

            top = (int)(e.PageBounds.Height / 2) - 7 * cellHeight / 2;

            top = 130;

            y = top;

            for(Int32 column = firstColumn;
                column < firstColumn + columnCount;
                column++) {

                String header =
                    statsGrid.Columns[column].HeaderText;

                SizeF headerSize =
                    graphics.MeasureString(header, boldFont);

                float width =
                    (float)Math.Max(
                        headerSize.Width + 40,
                        titleWidth);

                graphics.DrawImage(
                    backgroundPicture.Image,
                    (float)x,
                    (float)y,
                    width,
                    (float)cellHeight);

                graphics.DrawRectangle(Pens.Black,
                    (float)x, (float)y,
                    width, (float)cellHeight);

                graphics.DrawString(
                    header,
                    boldFont,
                    Brushes.Black,
                    x + (width / 2 - headerSize.Width / 2),
                    y + (cellHeight / 2 - headerSize.Height / 2));

                columnWidths[column - firstColumn] = width;

                x += (int)width;

                // The counter advances as each header is drawn, which is what moves the next page
                // on to the following columns.
                printedColumnCount++;
            }

            y += cellHeight;

            // Six titles, one per four-row block, each 70 high, so they line up with the six
            // blocks drawn below.
            foreach(String rowTitle in rowTitles) {

                x = left;

                graphics.DrawImage(
                    backgroundPicture.Image,
                    (float)x,
                    (float)y,
                    titleWidth,
                    (float)cellHeight);

                graphics.DrawRectangle(Pens.Black,
                    (float)x,
                    (float)y,
                    (float)titleWidth,
                    (float)cellHeight);

                SizeF rowTitleSize = graphics.MeasureString(rowTitle, boldFont);

                graphics.DrawString(
                    rowTitle,
                    boldFont,
                    Brushes.Black,
                    x + (titleWidth / 2 - rowTitleSize.Width / 2),
                    y + (cellHeight / 2 - rowTitleSize.Height / 2));

                y += (int)cellHeight;
            }

            y = top + cellHeight;

            x = left;

            Font cellFont = new Font(
                this.Font.FontFamily,
                8,
                FontStyle.Bold);

            for(Int32 row = 0; row < statsGrid.Rows.Count; row++) {

                x = left + titleWidth;

                // Each grid row gets a quarter of the title height, 70 / 4 = 17, and every fourth
                // row takes the remainder, 70 - 3 × 17 = 19, so a block is 17 + 17 + 17 + 19 = 70
                // and matches one title cell.
                int rowHeight = (int)cellHeight / 4;

                if(((row + 1) % 4 == 0))
                    rowHeight = (int)((cellHeight - (3f * ((int)cellHeight / 4))));

                int column = firstColumn;
                for(; column < firstColumn + columnCount; column++) {

                    String text =
                        (statsGrid.Rows[row].Cells[column].Value == null)
                        ? ""
                        : statsGrid.Rows[row].Cells[column].Value.ToString();

                    SizeF textSize =
                        graphics.MeasureString(text, cellFont);

                    // The fill uses the cell's own back colour. A cell with none set has
                    // Color.Empty, whose alpha is zero, so nothing is filled.
                    Brush cellBrush = new SolidBrush(
                        statsGrid.Rows[row].Cells[column].Style.BackColor);

                    int textX = (int)(x + columnWidths[column - firstColumn] / 2 -
                        textSize.Width / 2);

                    int textY = (int)(y + rowHeight / 2 -
                        textSize.Height / 2);

                    graphics.FillRectangle(
                        cellBrush,
                        (float)x, (float)y,
                        (float)columnWidths[column - firstColumn], (float)rowHeight);

                    graphics.DrawRectangle(Pens.Black,
                        (float)x, (float)y,
                        (float)columnWidths[column - firstColumn], (float)rowHeight);

                    // The "Total" and "Graph" texts are printed as their icons, with the height
                    // limited to two pixels less than the row when the icon is taller.
                    if(text.Equals("Total") ||
                        text.Equals("Graph")) {

                        PictureBox icon =
                            (text.Equals("Graph"))
                            ? graphIconPicture
                            : totalIconPicture;

                        int iconHeight =
                            (icon.Height >= rowHeight)
                            ? rowHeight - 2
                            : icon.Height;

                        int iconX = (int)(x + columnWidths[column - firstColumn] / 2 -
                            icon.Width / 2);

                        int iconY = y + rowHeight / 2 -
                            iconHeight / 2;

                        graphics.DrawImage(
                            icon.Image,
                            iconX,
                            iconY,
                            icon.Width,
                            iconHeight);
                    } else

                        graphics.DrawString(
                            text,
                            cellFont,
                            Brushes.Black,
                            new PointF(textX, textY));

                    x +=
                        (int)columnWidths[column - firstColumn];
                }

                y += rowHeight;
            }

            // Pages continue until the counter reaches the number of data columns, that is every
            // column except the position column.
            e.HasMorePages =
                (printedColumnCount != statsGrid.Columns.Count - 1)
                ? true
                : false;
        }

        /// <summary>
        /// The hand cursor is set on the whole control while the pointer is over the print icon and
        /// restored when it leaves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void printPicture_MouseEnter(object sender, EventArgs e) {
            this.Cursor = Cursors.Hand;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void printPicture_MouseLeave(object sender, EventArgs e) {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Clicking the print icon, which the designer placed inside the grid, opens the same
        /// preview as ShowPrintPreview.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void printPicture_Click(object sender, EventArgs e) {
            ShowPrintPreview();
        }
    }
}
