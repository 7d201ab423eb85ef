/*
 * Runs hand filters in four categories, lists each category's non-empty results in a scrollable
 * side panel, and rates a category with a letter-grade image and an all-in equity gauge. Clicking
 * a result fills the grid with its hands, and double-clicking a row replays that hand in the
 * embedded replayer. ProcessFilters computes the results (or takes saved ones) and stores them in
 * categoryComboBox.Tag as {overall average equity, four lists}. It then selects a category, whose
 * handler rebuilds the result controls, grade and gauge. loadingProgressBar.Tag counts the filters
 * processed, and the replayer exists only after the Load handler has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using IxreTro;
using CalleDor.@_;
using CalleDor._5.Step_8;
using CalleDor._5.Properties;
using PokerHandHistory;
using Config;
using StringLookup;
using Diagnostics2;
using Formatting;
using HandExport;
using Replayer;
using Translations;
using ZedGraph;
using Label = System.Windows.Forms.Label;

namespace CalleDor._5
{
	public class UCStep8 : UserControl
	{
		private IContainer components;
		private SplitContainer mainSplitContainer;
		private SplitContainer leftSplitContainer;
		private PanelEx replayerPanel;
		private HandGridView handsGrid;
		private PanelEx sidePanel;
		private PanelEx addFilterButton;
		private Label leaksTitleLabel;
		private PanelEx equityPanel;
		private Label overallLabel;
		private PictureBox equityGaugePictureBox;
		private ZedGraphControl equityGraph;
		private Label equityPercentLabel;
		private RadioOption allHandsOption;
		private RadioOption hands100kOption;
		private RadioOption hands50kOption;
		private RadioOption hands10kOption;
		private Splitter sideSplitter;
		private PictureBox biggestLeaksPictureBox;
		private PanelEx categoryPanel;
		private ComboBoxEx categoryComboBox;
		private ComboItem categoryItem0;
		private ComboItem categoryItem1;
		private ComboItem categoryItem2;
		private ComboItem categoryItem3;
		private StyleManager styleManager;
		private PictureBox gradePictureBox;
		private PanelEx filterResultsPanel;
		private VScrollBarAdv filterResultsScrollBar;
		private System.Windows.Forms.Panel filterResultsContainer;
		private DataGridViewTextBoxColumn timeStampColumn;
		private DataGridViewTextBoxColumn gameTypeColumn;
		private DataGridViewImageColumn holeCardsColumn;
		private DataGridViewTextBoxColumn preflopActionColumn;
		private DataGridViewImageColumn flopCardsColumn;
		private DataGridViewTextBoxColumn flopActionColumn;
		private DataGridViewImageColumn turnCardColumn;
		private DataGridViewTextBoxColumn turnActionColumn;
		private DataGridViewImageColumn riverCardColumn;
		private DataGridViewTextBoxColumn riverActionColumn;
		private DataGridViewTextBoxColumn netWonColumn;
		private DataGridViewTextBoxColumn netWonBigBlindsColumn;
		private DataGridViewTextBoxColumn profitColumn;
		private DataGridViewTextBoxColumn positionColumn;
		private DataGridViewTextBoxColumn preflopSequenceColumn;
		private DataGridViewTextBoxColumn actionColumn;
		private DataGridViewTextBoxColumn allInStreetColumn;
		private DataGridViewTextBoxColumn equityColumn;
		private DataGridViewTextBoxColumn handTextColumn;
		private DataGridViewImageColumn extraImageColumn;
		private DataGridViewTextBoxColumn seatAmountColumn;
		private Label winratesLabel;
		private Label hands100kLabel;
		private Label hands50kLabel;
		private Label hands10kLabel;
		private System.Windows.Forms.ToolTip toolTip;
		private PanelEx loadingPanel;
		private ProgressBarX loadingProgressBar;
		private Label loadingLabel;
		private FilterDialog filterDialog;
		private UCReplayer replayer;

        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed instance.
        /// </summary>
        internal static UCStep8 Instance;

        /// <summary>
        /// True only while LoadFilters runs; during that time each progress message is also written
        /// to the activity log.
        /// </summary>
        private bool IamLoading;

        #region "Public"

        /// <summary>
        /// ResetFilterData must come after InitializeComponent because it writes to
        /// categoryComboBox.Tag, which every later filter step reads.
        /// </summary>
        public UCStep8()
		{
			components = null;
			filterDialog = new FilterDialog();
			IamLoading = false;
			InitializeComponent();
			Instance = this;
			this.DoubleBuffered = true;
			ResetFilterData();
			FilterData placeholder = new FilterData();
			placeholder.Name = StringTable.Get(6876);
			placeholder.Score = 241.0;
			placeholder.Description = StringTable.Get(6900);
			placeholder.Notes = "";
			placeholder.Hands = new List<PokerHand>();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Picks the leaks banner for the current language, falling back to the default image for
		/// any other language, then retranslates the fixed labels.
		/// </summary>
		internal void ApplyLanguage()
		{
			biggestLeaksPictureBox.Image = ((Formatting.ConfigReader.GetLanguage() != Languages.French) ? ((Formatting.ConfigReader.GetLanguage() != Languages.Italian) ? ((Formatting.ConfigReader.GetLanguage() != Languages.Russian) ? ((Formatting.ConfigReader.GetLanguage() != Languages.Spanish) ? ((Formatting.ConfigReader.GetLanguage() != Languages.German) ? ((Formatting.ConfigReader.GetLanguage() != Languages.Dutch) ? Resources.biggestLeaks1 : Resources.biggestLeaks_DUTCH) : Resources.biggestLeaks_GERMAN) : Resources.biggestLeaks_SPN) : Resources.biggestLeaks_RSN) : Resources.biggestLeaks_ITA) : Resources.biggestLeaks_FRA);
			leaksTitleLabel.Text = Formatting.ConfigReader.Translate(StringTable.Get(6924));
			addFilterButton.Text = Formatting.ConfigReader.Translate(StringTable.Get(6936));
			winratesLabel.Text = Formatting.ConfigReader.Translate(StringTable.Get(6948));
			overallLabel.Text = Formatting.ConfigReader.Translate(StringTable.Get(6960));
			// Calling the selection handler with null arguments works because it reads only the
			// combo box state; it clears and rebuilds the result list, grade and gauge for the
			// current category.
			categoryComboBox_SelectedIndexChanged(null, null);
		}

		#endregion

		#region "Designer"

		/// <summary>
		/// Left side: the replayer area above the hands grid. Right side: the filter button, the
		/// hand-count options, the equity panel, the category picker and the result list. Control
		/// names and most texts come from StringTable.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(UCStep8));
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
			mainSplitContainer = new SplitContainer();
			leftSplitContainer = new SplitContainer();
			replayerPanel = new PanelEx();
			loadingPanel = new PanelEx();
			loadingLabel = new Label();
			loadingProgressBar = new ProgressBarX();
			equityGraph = new ZedGraphControl();
			handsGrid = new HandGridView();
			timeStampColumn = new DataGridViewTextBoxColumn();
			gameTypeColumn = new DataGridViewTextBoxColumn();
			holeCardsColumn = new DataGridViewImageColumn();
			preflopActionColumn = new DataGridViewTextBoxColumn();
			flopCardsColumn = new DataGridViewImageColumn();
			flopActionColumn = new DataGridViewTextBoxColumn();
			turnCardColumn = new DataGridViewImageColumn();
			turnActionColumn = new DataGridViewTextBoxColumn();
			riverCardColumn = new DataGridViewImageColumn();
			riverActionColumn = new DataGridViewTextBoxColumn();
			netWonColumn = new DataGridViewTextBoxColumn();
			netWonBigBlindsColumn = new DataGridViewTextBoxColumn();
			profitColumn = new DataGridViewTextBoxColumn();
			positionColumn = new DataGridViewTextBoxColumn();
			preflopSequenceColumn = new DataGridViewTextBoxColumn();
			actionColumn = new DataGridViewTextBoxColumn();
			allInStreetColumn = new DataGridViewTextBoxColumn();
			equityColumn = new DataGridViewTextBoxColumn();
			handTextColumn = new DataGridViewTextBoxColumn();
			extraImageColumn = new DataGridViewImageColumn();
			seatAmountColumn = new DataGridViewTextBoxColumn();
			sidePanel = new PanelEx();
			hands100kOption = new RadioOption();
			hands100kLabel = new Label();
			hands50kLabel = new Label();
			hands10kLabel = new Label();
			filterResultsPanel = new PanelEx();
			filterResultsScrollBar = new VScrollBarAdv();
			filterResultsContainer = new System.Windows.Forms.Panel();
			categoryPanel = new PanelEx();
			gradePictureBox = new PictureBox();
			categoryComboBox = new ComboBoxEx();
			categoryItem0 = new ComboItem();
			categoryItem1 = new ComboItem();
			categoryItem2 = new ComboItem();
			categoryItem3 = new ComboItem();
			biggestLeaksPictureBox = new PictureBox();
			sideSplitter = new Splitter();
			allHandsOption = new RadioOption();
			hands50kOption = new RadioOption();
			hands10kOption = new RadioOption();
			equityPanel = new PanelEx();
			equityPercentLabel = new Label();
			equityGaugePictureBox = new PictureBox();
			overallLabel = new Label();
			leaksTitleLabel = new Label();
			addFilterButton = new PanelEx();
			winratesLabel = new Label();
			styleManager = new StyleManager();
			toolTip = new System.Windows.Forms.ToolTip(components);
			mainSplitContainer.Panel1.SuspendLayout();
			mainSplitContainer.Panel2.SuspendLayout();
			mainSplitContainer.SuspendLayout();
			leftSplitContainer.Panel1.SuspendLayout();
			leftSplitContainer.Panel2.SuspendLayout();
			leftSplitContainer.SuspendLayout();
			replayerPanel.SuspendLayout();
			loadingPanel.SuspendLayout();
			((ISupportInitialize)handsGrid).BeginInit();
			sidePanel.SuspendLayout();
			filterResultsPanel.SuspendLayout();
			categoryPanel.SuspendLayout();
			((ISupportInitialize)gradePictureBox).BeginInit();
			((ISupportInitialize)biggestLeaksPictureBox).BeginInit();
			equityPanel.SuspendLayout();
			((ISupportInitialize)equityGaugePictureBox).BeginInit();
			this.SuspendLayout();
			mainSplitContainer.Dock = DockStyle.Fill;
			mainSplitContainer.FixedPanel = FixedPanel.Panel1;
			mainSplitContainer.Location = new Point(0, 0);
			mainSplitContainer.Name = StringTable.Get(3442);
			mainSplitContainer.Panel1.Controls.Add(leftSplitContainer);
			mainSplitContainer.Panel2.Controls.Add(sidePanel);
			mainSplitContainer.Size = new Size(933, 663);
			mainSplitContainer.SplitterDistance = 734;
			mainSplitContainer.SplitterWidth = 1;
			mainSplitContainer.TabIndex = 99999;
			mainSplitContainer.TabStop = false;
			leftSplitContainer.Dock = DockStyle.Fill;
			leftSplitContainer.FixedPanel = FixedPanel.Panel1;
			leftSplitContainer.Location = new Point(0, 0);
			leftSplitContainer.Name = StringTable.Get(3476);
			leftSplitContainer.Orientation = Orientation.Horizontal;
			leftSplitContainer.Panel1.Controls.Add(replayerPanel);
			leftSplitContainer.Panel2.Controls.Add(handsGrid);
			leftSplitContainer.Size = new Size(734, 663);
			leftSplitContainer.SplitterDistance = 470;
			leftSplitContainer.SplitterWidth = 1;
			leftSplitContainer.TabIndex = 9999;
			leftSplitContainer.TabStop = false;
			replayerPanel.CanvasColor = SystemColors.Control;
			replayerPanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			replayerPanel.Controls.Add(loadingPanel);
			replayerPanel.Controls.Add(equityGraph);
			replayerPanel.Dock = DockStyle.Fill;
			replayerPanel.Location = new Point(0, 0);
			replayerPanel.Name = StringTable.Get(3510);
			replayerPanel.Size = new Size(734, 470);
			replayerPanel.Style.Alignment = StringAlignment.Center;
			replayerPanel.Style.BackColor1.Color = Color.Black;
			replayerPanel.Style.BackColor2.Color = Color.Black;
			replayerPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			replayerPanel.Style.Font = new Font(StringTable.Get(3536), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			replayerPanel.Style.ForeColor.Color = Color.White;
			replayerPanel.Style.GradientAngle = 90;
			replayerPanel.TabIndex = 0;
			replayerPanel.Text = StringTable.Get(3580);
			loadingPanel.CanvasColor = SystemColors.Control;
			loadingPanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			loadingPanel.Controls.Add(loadingLabel);
			loadingPanel.Controls.Add(loadingProgressBar);
			loadingPanel.Dock = DockStyle.Fill;
			loadingPanel.Location = new Point(0, 0);
			loadingPanel.Name = StringTable.Get(3600);
			loadingPanel.Size = new Size(734, 470);
			loadingPanel.Style.Alignment = StringAlignment.Center;
			loadingPanel.Style.BackColor1.Color = Color.Black;
			loadingPanel.Style.BackColor2.Color = Color.FromArgb(46, 44, 45);
			loadingPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			loadingPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			loadingPanel.Style.GradientAngle = 120;
			loadingPanel.TabIndex = 31;
			loadingPanel.Visible = false;
			loadingLabel.Font = new Font(StringTable.Get(3624), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			loadingLabel.ForeColor = Color.WhiteSmoke;
			loadingLabel.Location = new Point(3, 222);
			loadingLabel.Name = StringTable.Get(3668);
			loadingLabel.Size = new Size(726, 34);
			loadingLabel.TabIndex = 1;
			loadingLabel.TextAlign = ContentAlignment.MiddleCenter;
			loadingProgressBar.BackgroundStyle.Class = "";
			loadingProgressBar.ChunkColor = Color.DarkRed;
			loadingProgressBar.ChunkColor2 = Color.Red;
			loadingProgressBar.Font = new Font(StringTable.Get(3704), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			loadingProgressBar.Location = new Point(221, 259);
			loadingProgressBar.Name = StringTable.Get(3748);
			loadingProgressBar.Size = new Size(291, 23);
			loadingProgressBar.Style = eDotNetBarStyle.Office2000;
			loadingProgressBar.TabIndex = 0;
			loadingProgressBar.TextVisible = true;
			equityGraph.BackColor = Color.Transparent;
			equityGraph.Font = new Font(StringTable.Get(3770), 20f, FontStyle.Regular, GraphicsUnit.Point, 0);
			equityGraph.Location = new Point(0, 0);
			equityGraph.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
			equityGraph.Name = StringTable.Get(3814);
			equityGraph.ScrollGrace = 0.0;
			equityGraph.ScrollMaxX = 0.0;
			equityGraph.ScrollMaxY = 0.0;
			equityGraph.ScrollMaxY2 = 0.0;
			equityGraph.ScrollMinX = 0.0;
			equityGraph.ScrollMinY = 0.0;
			equityGraph.ScrollMinY2 = 0.0;
			equityGraph.Size = new Size(86, 47);
			equityGraph.TabIndex = 49;
			equityGraph.Visible = false;
			handsGrid.AllowUserToAddRows = false;
			handsGrid.AllowUserToDeleteRows = false;
			handsGrid.AllowUserToResizeColumns = false;
			handsGrid.AllowUserToResizeRows = false;
			handsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			handsGrid.BackgroundColor = SystemColors.ControlLightLight;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Control;
			dataGridViewCellStyle1.Font = new Font(StringTable.Get(3838), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			handsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			handsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			handsGrid.Columns.AddRange(new DataGridViewColumn[21]
			{
				timeStampColumn, gameTypeColumn, holeCardsColumn, preflopActionColumn, flopCardsColumn, flopActionColumn, turnCardColumn, turnActionColumn, riverCardColumn, riverActionColumn,
				netWonColumn, netWonBigBlindsColumn, profitColumn, positionColumn, preflopSequenceColumn, actionColumn, allInStreetColumn, equityColumn, handTextColumn, extraImageColumn,
				seatAmountColumn
			});
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Window;
			dataGridViewCellStyle2.Font = new Font(StringTable.Get(3882), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			handsGrid.DefaultCellStyle = dataGridViewCellStyle2;
			handsGrid.Dock = DockStyle.Fill;
			handsGrid.GridColor = Color.FromArgb(169, 181, 205);
			handsGrid.HighlightSelectedColumnHeaders = false;
			handsGrid.Location = new Point(0, 0);
			handsGrid.MultiSelect = false;
			handsGrid.Name = StringTable.Get(3926);
			handsGrid.ReadOnly = true;
			handsGrid.RowHeadersVisible = false;
			dataGridViewCellStyle3.SelectionBackColor = Color.Red;
			handsGrid.RowsDefaultCellStyle = dataGridViewCellStyle3;
			handsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			handsGrid.Size = new Size(734, 192);
			handsGrid.TabIndex = 43;
			handsGrid.CellDoubleClick += handsGrid_CellDoubleClick;
			timeStampColumn.DataPropertyName = StringTable.Get(3960);
			timeStampColumn.HeaderText = StringTable.Get(3990);
			timeStampColumn.Name = StringTable.Get(4002);
			timeStampColumn.ReadOnly = true;
			timeStampColumn.Width = 55;
			gameTypeColumn.DataPropertyName = StringTable.Get(4020);
			gameTypeColumn.HeaderText = StringTable.Get(4062);
			gameTypeColumn.Name = StringTable.Get(4078);
			gameTypeColumn.ReadOnly = true;
			gameTypeColumn.Width = 65;
			holeCardsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
			holeCardsColumn.DataPropertyName = StringTable.Get(4098);
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle4.NullValue = resources.GetObject(StringTable.Get(4124));
			holeCardsColumn.DefaultCellStyle = dataGridViewCellStyle4;
			holeCardsColumn.HeaderText = StringTable.Get(4194);
			holeCardsColumn.Name = StringTable.Get(4208);
			holeCardsColumn.ReadOnly = true;
			holeCardsColumn.Resizable = DataGridViewTriState.True;
			holeCardsColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			holeCardsColumn.Width = 5;
			preflopActionColumn.DataPropertyName = StringTable.Get(4228);
			preflopActionColumn.HeaderText = "";
			preflopActionColumn.Name = StringTable.Get(4278);
			preflopActionColumn.ReadOnly = true;
			preflopActionColumn.Width = 19;
			flopCardsColumn.DataPropertyName = StringTable.Get(4298);
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle5.NullValue = resources.GetObject(StringTable.Get(4314));
			flopCardsColumn.DefaultCellStyle = dataGridViewCellStyle5;
			flopCardsColumn.HeaderText = StringTable.Get(4384);
			flopCardsColumn.Name = StringTable.Get(4396);
			flopCardsColumn.ReadOnly = true;
			flopCardsColumn.Resizable = DataGridViewTriState.True;
			flopCardsColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			flopCardsColumn.Width = 52;
			flopActionColumn.DataPropertyName = StringTable.Get(4416);
			flopActionColumn.HeaderText = "";
			flopActionColumn.Name = StringTable.Get(4460);
			flopActionColumn.ReadOnly = true;
			flopActionColumn.Width = 19;
			turnCardColumn.DataPropertyName = StringTable.Get(4480);
			dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle6.NullValue = resources.GetObject(StringTable.Get(4496));
			turnCardColumn.DefaultCellStyle = dataGridViewCellStyle6;
			turnCardColumn.FillWeight = 16f;
			turnCardColumn.HeaderText = StringTable.Get(4566);
			turnCardColumn.Name = StringTable.Get(4578);
			turnCardColumn.ReadOnly = true;
			turnCardColumn.Resizable = DataGridViewTriState.True;
			turnCardColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			turnCardColumn.Width = 54;
			turnActionColumn.DataPropertyName = StringTable.Get(4598);
			turnActionColumn.HeaderText = "";
			turnActionColumn.Name = StringTable.Get(4642);
			turnActionColumn.ReadOnly = true;
			turnActionColumn.Width = 19;
			riverCardColumn.DataPropertyName = StringTable.Get(4662);
			dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle7.NullValue = resources.GetObject(StringTable.Get(4680));
			riverCardColumn.DefaultCellStyle = dataGridViewCellStyle7;
			riverCardColumn.FillWeight = 16f;
			riverCardColumn.HeaderText = StringTable.Get(4750);
			riverCardColumn.Name = StringTable.Get(4764);
			riverCardColumn.ReadOnly = true;
			riverCardColumn.Resizable = DataGridViewTriState.True;
			riverCardColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			riverCardColumn.Width = 57;
			riverActionColumn.DataPropertyName = StringTable.Get(4784);
			riverActionColumn.HeaderText = "";
			riverActionColumn.Name = StringTable.Get(4830);
			riverActionColumn.ReadOnly = true;
			riverActionColumn.Width = 19;
			netWonColumn.DataPropertyName = StringTable.Get(4850);
			dataGridViewCellStyle8.Format = StringTable.Get(4886);
			netWonColumn.DefaultCellStyle = dataGridViewCellStyle8;
			netWonColumn.HeaderText = StringTable.Get(4900);
			netWonColumn.Name = StringTable.Get(4906);
			netWonColumn.ReadOnly = true;
			netWonColumn.Width = 38;
			netWonBigBlindsColumn.DataPropertyName = StringTable.Get(4930);
			dataGridViewCellStyle9.Format = StringTable.Get(4958);
			netWonBigBlindsColumn.DefaultCellStyle = dataGridViewCellStyle9;
			netWonBigBlindsColumn.HeaderText = StringTable.Get(4970);
			netWonBigBlindsColumn.Name = StringTable.Get(4980);
			netWonBigBlindsColumn.ReadOnly = true;
			netWonBigBlindsColumn.Width = 49;
			profitColumn.DataPropertyName = StringTable.Get(5000);
			dataGridViewCellStyle10.Format = StringTable.Get(5024);
			profitColumn.DefaultCellStyle = dataGridViewCellStyle10;
			profitColumn.HeaderText = StringTable.Get(5038);
			profitColumn.Name = StringTable.Get(5060);
			profitColumn.ReadOnly = true;
			profitColumn.Width = 74;
			positionColumn.DataPropertyName = StringTable.Get(5080);
			positionColumn.HeaderText = StringTable.Get(5108);
			positionColumn.Name = StringTable.Get(5118);
			positionColumn.ReadOnly = true;
			positionColumn.Width = 50;
			preflopSequenceColumn.DataPropertyName = StringTable.Get(5138);
			preflopSequenceColumn.HeaderText = StringTable.Get(5168);
			preflopSequenceColumn.Name = StringTable.Get(5200);
			preflopSequenceColumn.ReadOnly = true;
			actionColumn.DataPropertyName = StringTable.Get(5220);
			actionColumn.HeaderText = StringTable.Get(5236);
			actionColumn.Name = StringTable.Get(5252);
			actionColumn.ReadOnly = true;
			actionColumn.Width = 62;
			allInStreetColumn.DataPropertyName = StringTable.Get(5272);
			allInStreetColumn.HeaderText = StringTable.Get(5294);
			allInStreetColumn.Name = StringTable.Get(5310);
			allInStreetColumn.ReadOnly = true;
			allInStreetColumn.Width = 55;
			equityColumn.DataPropertyName = StringTable.Get(5330);
			dataGridViewCellStyle11.Format = StringTable.Get(5360);
			dataGridViewCellStyle11.NullValue = StringTable.Get(5368);
			equityColumn.DefaultCellStyle = dataGridViewCellStyle11;
			equityColumn.HeaderText = StringTable.Get(5378);
			equityColumn.Name = StringTable.Get(5398);
			equityColumn.ReadOnly = true;
			equityColumn.Width = 72;
			handTextColumn.DataPropertyName = StringTable.Get(5418);
			handTextColumn.HeaderText = StringTable.Get(5442);
			handTextColumn.Name = StringTable.Get(5458);
			handTextColumn.ReadOnly = true;
			handTextColumn.Width = 66;
			extraImageColumn.DataPropertyName = StringTable.Get(5478);
			dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle12.NullValue = resources.GetObject(StringTable.Get(5520));
			extraImageColumn.DefaultCellStyle = dataGridViewCellStyle12;
			extraImageColumn.HeaderText = StringTable.Get(5590);
			extraImageColumn.Name = StringTable.Get(5604);
			extraImageColumn.ReadOnly = true;
			extraImageColumn.Resizable = DataGridViewTriState.True;
			extraImageColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			extraImageColumn.Width = 59;
			seatAmountColumn.DataPropertyName = StringTable.Get(5624);
			dataGridViewCellStyle13.Format = StringTable.Get(5672);
			dataGridViewCellStyle13.NullValue = StringTable.Get(5680);
			seatAmountColumn.DefaultCellStyle = dataGridViewCellStyle13;
			seatAmountColumn.HeaderText = StringTable.Get(5692);
			seatAmountColumn.Name = StringTable.Get(5706);
			seatAmountColumn.ReadOnly = true;
			seatAmountColumn.Width = 64;
			sidePanel.CanvasColor = SystemColors.Control;
			sidePanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			sidePanel.Controls.Add(hands100kOption);
			sidePanel.Controls.Add(hands100kLabel);
			sidePanel.Controls.Add(hands50kLabel);
			sidePanel.Controls.Add(hands10kLabel);
			sidePanel.Controls.Add(filterResultsPanel);
			sidePanel.Controls.Add(categoryPanel);
			sidePanel.Controls.Add(biggestLeaksPictureBox);
			sidePanel.Controls.Add(sideSplitter);
			sidePanel.Controls.Add(allHandsOption);
			sidePanel.Controls.Add(hands50kOption);
			sidePanel.Controls.Add(hands10kOption);
			sidePanel.Controls.Add(equityPanel);
			sidePanel.Controls.Add(leaksTitleLabel);
			sidePanel.Controls.Add(addFilterButton);
			sidePanel.Controls.Add(winratesLabel);
			sidePanel.Dock = DockStyle.Fill;
			sidePanel.Location = new Point(0, 0);
			sidePanel.Name = StringTable.Get(5726);
			sidePanel.Size = new Size(198, 663);
			sidePanel.Style.Alignment = StringAlignment.Center;
			sidePanel.Style.BackColor1.Color = Color.White;
			sidePanel.Style.BackColor2.Color = Color.Gainsboro;
			sidePanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			sidePanel.Style.Font = new Font(StringTable.Get(5746), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
			sidePanel.Style.ForeColor.Color = Color.White;
			sidePanel.Style.GradientAngle = 50;
			sidePanel.TabIndex = 1;
			hands100kOption.SetChecked(false);
			hands100kOption.Location = new Point(105, 36);
			hands100kOption.Name = StringTable.Get(5790);
			hands100kOption.Size = new Size(12, 12);
			hands100kOption.TabIndex = 21;
			hands100kLabel.AutoSize = true;
			hands100kLabel.Font = new Font(StringTable.Get(5806), 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
			hands100kLabel.ForeColor = Color.Black;
			hands100kLabel.Location = new Point(116, 35);
			hands100kLabel.Name = StringTable.Get(5850);
			hands100kLabel.Size = new Size(36, 13);
			hands100kLabel.TabIndex = 29;
			hands100kLabel.Text = StringTable.Get(5866);
			hands50kLabel.AutoSize = true;
			hands50kLabel.Font = new Font(StringTable.Get(5878), 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
			hands50kLabel.ForeColor = Color.Black;
			hands50kLabel.Location = new Point(68, 35);
			hands50kLabel.Name = StringTable.Get(5922);
			hands50kLabel.Size = new Size(29, 13);
			hands50kLabel.TabIndex = 28;
			hands50kLabel.Text = StringTable.Get(5938);
			hands10kLabel.AutoSize = true;
			hands10kLabel.Font = new Font(StringTable.Get(5948), 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
			hands10kLabel.ForeColor = Color.Black;
			hands10kLabel.Location = new Point(19, 35);
			hands10kLabel.Name = StringTable.Get(5992);
			hands10kLabel.Size = new Size(29, 13);
			hands10kLabel.TabIndex = 27;
			hands10kLabel.Text = StringTable.Get(6008);
			filterResultsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			filterResultsPanel.CanvasColor = SystemColors.Control;
			filterResultsPanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			filterResultsPanel.Controls.Add(filterResultsScrollBar);
			filterResultsPanel.Controls.Add(filterResultsContainer);
			filterResultsPanel.Location = new Point(5, 282);
			filterResultsPanel.Name = StringTable.Get(6018);
			filterResultsPanel.Size = new Size(190, 381);
			filterResultsPanel.Style.Alignment = StringAlignment.Center;
			filterResultsPanel.Style.BackColor1.Color = Color.FromArgb(62, 61, 62);
			filterResultsPanel.Style.BackColor2.Color = Color.FromArgb(46, 44, 45);
			filterResultsPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			filterResultsPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			filterResultsPanel.Style.GradientAngle = 120;
			filterResultsPanel.TabIndex = 26;
			filterResultsScrollBar.Appearance = eScrollBarAppearance.ApplicationScroll;
			filterResultsScrollBar.Dock = DockStyle.Right;
			filterResultsScrollBar.LargeChange = 1;
			filterResultsScrollBar.Location = new Point(170, 0);
			filterResultsScrollBar.Name = StringTable.Get(6044);
			filterResultsScrollBar.Size = new Size(20, 381);
			filterResultsScrollBar.TabIndex = 44;
			filterResultsScrollBar.Scroll += filterResultsScrollBar_Scroll;
			filterResultsContainer.BackColor = Color.Transparent;
			filterResultsContainer.Location = new Point(0, 0);
			filterResultsContainer.Name = StringTable.Get(6076);
			filterResultsContainer.Size = new Size(182, 0);
			filterResultsContainer.TabIndex = 45;
			categoryPanel.CanvasColor = SystemColors.Control;
			categoryPanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			categoryPanel.Controls.Add(gradePictureBox);
			categoryPanel.Controls.Add(categoryComboBox);
			categoryPanel.Location = new Point(5, 214);
			categoryPanel.Name = StringTable.Get(6100);
			categoryPanel.Size = new Size(190, 62);
			categoryPanel.Style.Alignment = StringAlignment.Center;
			categoryPanel.Style.BackColor1.Color = Color.Black;
			categoryPanel.Style.BackColor2.Color = Color.FromArgb(46, 44, 45);
			categoryPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			categoryPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			categoryPanel.Style.GradientAngle = 120;
			categoryPanel.TabIndex = 25;
			gradePictureBox.BackColor = Color.Transparent;
			gradePictureBox.Image = Resources.grade_circled_a_plus_pt_res;
			gradePictureBox.Location = new Point(136, 17);
			gradePictureBox.Name = StringTable.Get(6120);
			gradePictureBox.Size = new Size(47, 32);
			gradePictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			gradePictureBox.TabIndex = 17;
			gradePictureBox.TabStop = false;
			gradePictureBox.Visible = false;
			categoryComboBox.DisplayMember = StringTable.Get(6138);
			categoryComboBox.DrawMode = DrawMode.OwnerDrawFixed;
			categoryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			categoryComboBox.FocusHighlightColor = Color.DarkRed;
			categoryComboBox.FormattingEnabled = true;
			categoryComboBox.ItemHeight = 14;
			categoryComboBox.Items.AddRange(new object[4] { categoryItem0, categoryItem1, categoryItem2, categoryItem3 });
			categoryComboBox.Location = new Point(8, 24);
			categoryComboBox.Name = StringTable.Get(6150);
			categoryComboBox.Size = new Size(122, 20);
			categoryComboBox.Style = eDotNetBarStyle.StyleManagerControlled;
			categoryComboBox.TabIndex = 16;
			categoryComboBox.SelectedIndexChanged += categoryComboBox_SelectedIndexChanged;
			categoryItem0.Text = StringTable.Get(6170);
			categoryItem1.Text = StringTable.Get(6188);
			categoryItem2.Text = StringTable.Get(6200);
			categoryItem3.Text = StringTable.Get(6212);
			biggestLeaksPictureBox.BackColor = Color.Transparent;
			biggestLeaksPictureBox.Image = Resources.biggestLeaks1;
			biggestLeaksPictureBox.Location = new Point(5, 165);
			biggestLeaksPictureBox.Name = StringTable.Get(6226);
			biggestLeaksPictureBox.Size = new Size(190, 49);
			biggestLeaksPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			biggestLeaksPictureBox.TabIndex = 24;
			biggestLeaksPictureBox.TabStop = false;
			sideSplitter.BackColor = Color.Gray;
			sideSplitter.Location = new Point(0, 0);
			sideSplitter.Name = StringTable.Get(6260);
			sideSplitter.Size = new Size(1, 663);
			sideSplitter.TabIndex = 23;
			sideSplitter.TabStop = false;
			allHandsOption.SetChecked(false);
			allHandsOption.Location = new Point(159, 36);
			allHandsOption.Name = StringTable.Get(6282);
			allHandsOption.Size = new Size(12, 12);
			allHandsOption.TabIndex = 22;
			hands50kOption.SetChecked(false);
			hands50kOption.Location = new Point(56, 36);
			hands50kOption.Name = StringTable.Get(6296);
			hands50kOption.Size = new Size(12, 12);
			hands50kOption.TabIndex = 20;
			hands10kOption.SetChecked(true);
			hands10kOption.Location = new Point(7, 36);
			hands10kOption.Name = StringTable.Get(6310);
			hands10kOption.Size = new Size(12, 12);
			hands10kOption.TabIndex = 19;
			equityPanel.CanvasColor = SystemColors.Control;
			equityPanel.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			equityPanel.Controls.Add(equityPercentLabel);
			equityPanel.Controls.Add(equityGaugePictureBox);
			equityPanel.Controls.Add(overallLabel);
			equityPanel.Location = new Point(5, 92);
			equityPanel.Name = StringTable.Get(6324);
			equityPanel.Size = new Size(190, 73);
			equityPanel.Style.Alignment = StringAlignment.Center;
			equityPanel.Style.BackColor1.Color = Color.Black;
			equityPanel.Style.BackColor2.Color = Color.FromArgb(46, 44, 45);
			equityPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			equityPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			equityPanel.Style.GradientAngle = 120;
			equityPanel.TabIndex = 18;
			equityPercentLabel.Font = new Font(StringTable.Get(6344), 7f, FontStyle.Bold, GraphicsUnit.Point, 0);
			equityPercentLabel.ForeColor = Color.Green;
			equityPercentLabel.Location = new Point(97, 1);
			equityPercentLabel.Name = StringTable.Get(6388);
			equityPercentLabel.Size = new Size(86, 16);
			equityPercentLabel.TabIndex = 16;
			equityPercentLabel.TextAlign = ContentAlignment.MiddleCenter;
			equityGaugePictureBox.BackColor = Color.Transparent;
			equityGaugePictureBox.Location = new Point(97, 14);
			equityGaugePictureBox.Name = StringTable.Get(6414);
			equityGaugePictureBox.Size = new Size(86, 50);
			equityGaugePictureBox.TabIndex = 15;
			equityGaugePictureBox.TabStop = false;
			overallLabel.Font = new Font(StringTable.Get(6432), 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			overallLabel.ForeColor = Color.White;
			overallLabel.Location = new Point(9, 11);
			overallLabel.Name = StringTable.Get(6476);
			overallLabel.Size = new Size(79, 51);
			overallLabel.TabIndex = 14;
			overallLabel.Text = StringTable.Get(6522);
			leaksTitleLabel.AutoSize = true;
			leaksTitleLabel.Font = new Font(StringTable.Get(6568), 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			leaksTitleLabel.ForeColor = Color.Black;
			leaksTitleLabel.Location = new Point(6, 15);
			leaksTitleLabel.Name = StringTable.Get(6612);
			leaksTitleLabel.Size = new Size(87, 15);
			leaksTitleLabel.TabIndex = 13;
			leaksTitleLabel.Text = StringTable.Get(6652);
			addFilterButton.CanvasColor = SystemColors.Control;
			addFilterButton.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
			addFilterButton.Location = new Point(5, 60);
			addFilterButton.Name = StringTable.Get(6680);
			addFilterButton.Size = new Size(190, 23);
			addFilterButton.Style.Alignment = StringAlignment.Center;
			addFilterButton.Style.BackColor1.Color = Color.FromArgb(187, 187, 162);
			addFilterButton.Style.BackColor2.Color = Color.FromArgb(242, 241, 235);
			addFilterButton.Style.Border = eBorderType.SingleLine;
			addFilterButton.Style.BorderColor.Color = Color.FromArgb(146, 146, 118);
			addFilterButton.Style.Font = new Font(StringTable.Get(6700), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			addFilterButton.Style.ForeColor.Color = Color.Black;
			addFilterButton.Style.GradientAngle = 90;
			addFilterButton.StyleMouseOver.Alignment = StringAlignment.Center;
			addFilterButton.StyleMouseOver.BackColor1.Color = Color.FromArgb(155, 186, 237);
			addFilterButton.StyleMouseOver.BackColor2.Color = Color.FromArgb(155, 186, 237);
			addFilterButton.StyleMouseOver.Border = eBorderType.SingleLine;
			addFilterButton.StyleMouseOver.BorderColor.Color = Color.FromArgb(49, 106, 197);
			addFilterButton.TabIndex = 12;
			addFilterButton.Text = StringTable.Get(6744);
			addFilterButton.Click += addFilterButton_Click;
			winratesLabel.AutoSize = true;
			winratesLabel.Font = new Font(StringTable.Get(6780), 7.5f, FontStyle.Bold, GraphicsUnit.Point, 0);
			winratesLabel.ForeColor = Color.Black;
			winratesLabel.Location = new Point(170, 35);
			winratesLabel.Name = StringTable.Get(6824);
			winratesLabel.Size = new Size(29, 13);
			winratesLabel.TabIndex = 30;
			winratesLabel.Text = StringTable.Get(6848);
			styleManager.ManagerColorTint = Color.Black;
			styleManager.ManagerStyle = eStyle.Office2007VistaGlass;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.Gray;
			this.Controls.Add(mainSplitContainer);
			this.Name = StringTable.Get(6858);
			this.Size = new Size(933, 663);
			Load += UCStep8_Load;
			mainSplitContainer.Panel1.ResumeLayout(false);
			mainSplitContainer.Panel2.ResumeLayout(false);
			mainSplitContainer.ResumeLayout(false);
			leftSplitContainer.Panel1.ResumeLayout(false);
			leftSplitContainer.Panel2.ResumeLayout(false);
			leftSplitContainer.ResumeLayout(false);
			replayerPanel.ResumeLayout(false);
			loadingPanel.ResumeLayout(false);
			((ISupportInitialize)handsGrid).EndInit();
			sidePanel.ResumeLayout(false);
			sidePanel.PerformLayout();
			filterResultsPanel.ResumeLayout(false);
			categoryPanel.ResumeLayout(false);
			((ISupportInitialize)gradePictureBox).EndInit();
			((ISupportInitialize)biggestLeaksPictureBox).EndInit();
			equityPanel.ResumeLayout(false);
			((ISupportInitialize)equityGaugePictureBox).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
        
        #region "Event Handlers"
        
        /// <summary>
        /// Creates the replayer here, not in the constructor, so the double-click handler can only
        /// replay after this has run. BringToFront keeps the loading panel above the replayer,
        /// which is added after it.
        /// </summary>
        private void UCStep8_Load(object sender, EventArgs e)
        { 
            Logger.Log(StringTable.Get(6972));
			// ProcessFilters removes and re-adds this same handler before each run, so the handler
			// stays attached only once.
			FilterData.FilterProcessed += FilterData_FilterProcessed;
			replayer = new UCReplayer();
			replayer.Dock = DockStyle.Fill;
			UCReplayer.ApplicationID = 1;
			replayerPanel.Controls.Add(replayer);
			loadingPanel.BringToFront();
			Logger.Log(StringTable.Get(6998));
        }
        
		private void FilterData_FilterProcessed(object sender, EventArgs e)
		{
			Logger.Log(StringTable.Get(7032));
			// Fixed denominator for the progress bar: after 5 events the bar shows round(5 * 100 /
			// 19) = 26.
			int totalFilters = 19;
			loadingLabel.Text = Formatting.ConfigReader.Translate(StringTable.Get(7076)) + StringTable.Get(7088) + sender.ToString() + StringTable.Get(7096);
			if (IamLoading)
			{
				Logger.Log(StringTable.Get(7102));
				AppSettings.ActivityLog.Write(loadingLabel.Text);
			}
			Logger.Log(sender.ToString());
			Logger.Log(StringTable.Get(7142));
			// The bar's Tag is the running count that ShowLoadingPanel resets to 0 before each
			// computed run.
			int filtersProcessed = (int)loadingProgressBar.Tag + 1;
			loadingProgressBar.Tag = filtersProcessed;
			int progressValue = (int)Math.Round((double)filtersProcessed * 100.0 / (double)totalFilters);
			loadingProgressBar.Value = progressValue;
			loadingProgressBar.Text = progressValue.ToString() + StringTable.Get(7172);
			// Filters run on the UI thread, so DoEvents lets the label and bar repaint between
			// events.
			Application.DoEvents();
			Logger.Log(StringTable.Get(7178));
		}

        #endregion

        #region "UC Loading"
		
        /// <summary>
        /// Resets the counter kept in the bar's Tag along with the visible value, then pumps
        /// messages so the panel is shown before the long filter run starts.
        /// </summary>
        private void ShowLoadingPanel()
        {
            loadingProgressBar.Value = 0;
			loadingProgressBar.Tag = 0;
			loadingProgressBar.Text = StringTable.Get(7216);
            loadingLabel.Text = StringTable.Get(7224);
            loadingPanel.Show();
            Application.DoEvents();
        }

        private void HideLoadingPanel()
        {
            Cursor = Cursors.Default;
            loadingPanel.Hide();
        }

        /// <summary>
        /// Draws a gas-gauge chart in the hidden equityGraph, renders it to a bitmap, and shows
        /// that bitmap in the equity panel with the chart background made transparent.
        /// </summary>
        public void CreateAllInEquityChart(double avgEquity)
        {
            equityGraph.BackColor = Color.Green;
			GraphPane pane = equityGraph.GraphPane;
			pane.Title.IsVisible = false;
			pane.Title.FontSpec.Size = 80f;
			pane.Legend.IsVisible = false;
			equityGraph.BorderStyle = BorderStyle.None;
			pane.Chart.Border.IsVisible = false;
			pane.Border.IsVisible = false;
			pane.Border.Width = 0f;
			pane.Chart.Border.Width = 0f;
			pane.Fill.Type = FillType.Solid;
			pane.Chart.Fill.Type = FillType.Solid;
			pane.Fill.Color = Color.Black;
			pane.Chart.Fill.Color = Color.Black;
			pane.XAxis.IsVisible = false;
			pane.Y2Axis.IsVisible = false;
			pane.YAxis.IsVisible = false;
			// Clearing first stops repeated calls from stacking needles and regions on one pane.
			pane.CurveList.Clear();
			// The needle is inverted: an average equity of 70 puts it at 30, inside the green 0–33
			// region, so higher equity reads as green.
			GasGaugeNeedle needle = new GasGaugeNeedle(StringTable.Get(7268), (float)(100.0 - avgEquity), Color.Black);
			needle.LabelDetail.Text = avgEquity.ToString();
			needle.LabelDetail.IsVisible = true;
			pane.CurveList.Add(needle);
			GasGaugeRegion greenRegion = new GasGaugeRegion(StringTable.Get(7284), 0.0, 33.0, Color.Green);
			GasGaugeRegion yellowRegion = new GasGaugeRegion(StringTable.Get(7298), 33.0, 66.0, Color.Yellow);
			GasGaugeRegion redRegion = new GasGaugeRegion(StringTable.Get(7314), 66.0, 100.0, Color.Red);
			pane.CurveList.Add(greenRegion);
			pane.CurveList.Add(yellowRegion);
			pane.CurveList.Add(redRegion);
			equityGraph.AxisChange();
			equityGraph.Refresh();
			equityGraph.Update();
			Bitmap image = pane.GetImage();
			// The pixel at (1,1) is the black pane fill, so the whole background becomes
			// transparent over the panel gradient.
			image.MakeTransparent(image.GetPixel(1, 1));
			equityGaugePictureBox.Image = image;
			// Rounds for display, so 66.6 shows as 67 followed by the suffix.
			equityPercentLabel.Text = ((int)Math.Round(avgEquity)).ToString() + StringTable.Get(7324);
		}

		/// <summary>
		/// Tag layout shared with ProcessFilters and the selection handler: index 0 is the overall
		/// average equity (a double) and index 1 holds four lists, one per combo item in the same
		/// order.
		/// </summary>
		private void ResetFilterData()
		{
			List<List<FilterData>> filtersData = new List<List<FilterData>>();
			filtersData.Add(new List<FilterData>());
			filtersData.Add(new List<FilterData>());
			filtersData.Add(new List<FilterData>());
			filtersData.Add(new List<FilterData>());
			categoryComboBox.Tag = new object[2] { 0.0, filtersData };
		}
        
        /// <summary>
        /// Resets the container to the top with zero height, so the next AddFilterResult starts at
        /// y = 0.
        /// </summary>
        internal void ClearResults()
		{
            handsGrid.Rows.Clear();
            filterResultsContainer.Location = new Point(0, 0);
            filterResultsContainer.Height = 0;
			// The count is taken up front and index 0 is removed each time, because removal shifts
			// the collection; each removed control is disposed.
			int controlsCount = filterResultsContainer.Controls.Count;
			while (controlsCount > 0)
            {
				Control ctl = filterResultsContainer.Controls[0];
				filterResultsContainer.Controls.RemoveAt(0);
                ctl.Dispose();
                controlsCount--;
            }
        }
        
        #endregion
        
        #region "Public Methods"

		private void addFilterButton_Click(object sender, EventArgs e)
		{
			// A fresh dialog for each click; it stays in the field because RunFilters reads its
			// settings.
			filterDialog = new FilterDialog();
			if (filterDialog.ShowDialog() == DialogResult.OK)
			{
				RunFilters(null, false);
			}
		}

		/// <summary>
		/// Fills the grid with one row per hand, with cell values in the same order as the 21
		/// designer columns. An exception stops the fill and is logged; rows already added stay.
		/// </summary>
		private void GatherData(List<PokerHand> allHands)
		{
			Logger.Log(StringTable.Get(7330));
			handsGrid.Rows.Clear();
			try
			{
				// These images are only starting values; each loop pass replaces them with the
				// images rendered for that hand.
				Image image = null;
				string[] value = new string[1] { StringTable.Get(7388) };
				Image stackImage = PokerHand.RenderHandImage(value);
				value = new string[3] { StringTable.Get(7396), StringTable.Get(7402), StringTable.Get(7408) };
				Image flopImage = PokerHand.RenderHandImage(value);
				value = new string[2] { StringTable.Get(7414), StringTable.Get(7420) };
				Image riverImage = PokerHand.RenderHandImage(value);
				value = new string[1] { StringTable.Get(7426) };
				Image turnImage = PokerHand.RenderHandImage(value);
				foreach (PokerHand item in allHands)
				{
					value = new string[2] { item.GetHoleCard1(), item.GetHoleCard2() };
					image = PokerHand.RenderHandImage(value);
					value = new string[2] { item.GetStackSize(), item.GetChipCount() };
					stackImage = PokerHand.RenderHandImage(value);
					value = new string[3] { item.FlopCard1int, item.GetFlopCard2(), item.GetFlopCard3() };
					flopImage = PokerHand.RenderHandImage(value);
					value = new string[1] { item.RiverCardint };
					riverImage = PokerHand.RenderHandImage(value);
					value = new string[1] { item.TurnCardint };
					turnImage = PokerHand.RenderHandImage(value);
					// Net won is divided by 100 (2550 gives 25.5), and the big-blind column
					// divides it by BigBlind. EquityPct is divided by 10 ("655" gives 65.5) and
					// stays empty when blank. The all-in street is mapped to a display label. The
					// hand text is cut at a marker when present. The seat value is divided by 100,
					// or is 0 when null.
					int rowIndex = handsGrid.Rows.Add(item.HandTimeStamp, item.GameTypeDescription, image, item.PreFlopPlayerActionType, flopImage, item.FlopplayerActionType, turnImage, item.TurnplayerActionType, riverImage, item.RiverplayerActionType, double.Parse(item.NetAmountWon) / 100.0, double.Parse(item.NetAmountWon) / double.Parse(item.BigBlind), item.GetProfit(), item.PositionType, item.Preflopaction, item.Action, item.StreetWentAllin.Equals(StringTable.Get(7432)) ? "" : item.StreetWentAllin.Equals(StringTable.Get(7438)) ? StringTable.Get(7494) : item.StreetWentAllin.Equals(StringTable.Get(7444)) ? StringTable.Get(7482) : item.StreetWentAllin.Equals(StringTable.Get(7450)) ? StringTable.Get(7470) : StringTable.Get(7456), item.EquityPct.Equals("") ? "" : (double.Parse(item.EquityPct) / 10.0).ToString(), item.GetHandHistoryText().Contains(StringTable.Get(7512)) ? item.GetHandHistoryText().Substring(0, item.GetHandHistoryText().IndexOf(StringTable.Get(7518))) : "", stackImage, (item.GetSeatName() != null) ? (double.Parse(item.GetSeatName()) / 100.0) : 0.0);
					// Losing hands get a red row and winning or break-even hands get a green one;
					// the named cell gets the matching dark text color.
					handsGrid.Rows[rowIndex].DefaultCellStyle.BackColor = ((double.Parse(item.NetAmountWon) < 0.0) ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189));
					handsGrid.Rows[rowIndex].Cells[StringTable.Get(7524)].Style.ForeColor = ((double.Parse(item.NetAmountWon) < 0.0) ? Color.DarkRed : Color.DarkGreen);
					// The row keeps its PokerHand so a double-click can rebuild the replay.
					handsGrid.Rows[rowIndex].Tag = item;
					handsGrid.Rows[rowIndex].Selected = false;
				}
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				ErrorReporter.Log(ex, StringTable.Get(7548));
			}
			Cursor = Cursors.Default;
			Logger.Log(StringTable.Get(7578));
		}

		private void handsGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A negative row index means the header was double-clicked, which has no hand.
			if (e.RowIndex < 0)
			{
				return;
			}
			PokerHand hand = handsGrid.Rows[e.RowIndex].Tag as PokerHand;
			string xmlText = "";
			try
			{
				xmlText = BuildReplayXml(hand);
				Logger.Log(StringTable.Get(7628));
				// The XML is parsed only so malformed text throws before it reaches the replayer;
				// the catch block then logs the text and shows an error box.
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(xmlText);
				replayer.ReplayHand(xmlText, true);
			}
			catch (Exception ex)
			{
				Logger.Log(ex.ToString());
				Logger.Log(xmlText);
				MessageBox.Show(StringTable.Get(7660), StringTable.Get(7702), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Loads the hand's action records and writes one fragment per action (number, player,
		/// type, amount, cards). It then replaces a marker in the standardized hand string with
		/// those fragments followed by closing text.
		/// </summary>
		private string BuildReplayXml(PokerHand hand)
		{
			List<ActionRecord> list = ActionRecord.LoadForHand(hand.PokerHand_ID);
			string text = new IxreTro.Hand(hand.lookupKey, string.Empty).StandardizedHandString;
			string replacementAction = "";
			foreach (ActionRecord item in list)
			{
				replacementAction = replacementAction + StringTable.Get(7716) + item.Number + StringTable.Get(7796) + item.Detail.Player.ToString() + StringTable.Get(7814) + item.Detail.Type.ToString() + StringTable.Get(7832) + item.Detail.Amount.ToString() + StringTable.Get(7852) + item.Detail.Cards.ToString() + StringTable.Get(7880);
			}
			text = text.Replace(StringTable.Get(7890), replacementAction + StringTable.Get(7922));
			return text;
		}

		private void AddFilterResult(FilterData filterData)
		{
			UCStep8FilterResult result = new UCStep8FilterResult(filterData);
			// Stacks results with a 5-pixel gap: if the container is 120 high, the new result goes
			// at y = 125, and the container grows to that result's bottom.
			result.Location = ((filterResultsContainer.Height != 0) ? new Point(0, filterResultsContainer.Height + 5) : new Point(0, 0));
			filterResultsContainer.Controls.Add(result);
			result.ExpandedChanged += FilterResult_ExpandedChanged;
			result.FilterClicked += FilterResult_FilterClicked;
			filterResultsContainer.Height = result.Bottom;
			UpdateScrollBar();
		}

		private void FilterResult_FilterClicked(object sender, EventArgs e)
		{
			// The result control raises this event with its FilterData as sender; any other sender
			// resets the gauge to 0 and empties the grid.
			if (sender is FilterData data)
			{
				CreateAllInEquityChart(data.AverageEquity);
				// Hands loaded only by id are fetched on the first click, and the ids are cleared
				// so later clicks reuse the loaded list.
				if (data.Hands.Count == 0 && data.HandIds != null)
				{
					data.Hands = PokerHand.LoadHandsByIds(data.HandIds);
					data.HandIds = null;
				}
				GatherData(data.Hands);
			}
			else
			{
				CreateAllInEquityChart(0.0);
				GatherData(new List<PokerHand>());
			}
		}

		private void UpdateScrollBar()
		{
			// The scroll range is the number of pixels the container overflows the panel. For
			// example, a container 500 high in a 381 panel gives a maximum of 119, and scrolling
			// sets the container top to minus the value.
			filterResultsScrollBar.Minimum = (filterResultsScrollBar.Maximum = 0);
			filterResultsScrollBar.Enabled = false;
			if (filterResultsContainer.Height > filterResultsPanel.Height)
			{
				filterResultsScrollBar.Minimum = 0;
				filterResultsScrollBar.Maximum = filterResultsContainer.Height - filterResultsPanel.Height;
				filterResultsScrollBar.Enabled = true;
			}
			else if (filterResultsContainer.Top < 0)
			{
				filterResultsContainer.Location = new Point(0, 0);
				filterResultsScrollBar.Value = 0;
			}
		}

		private List<UCStep8FilterResult> GetFilterResults()
		{
            // Controls keeps insertion order, so the list runs from the top result to the bottom
            // one.
            List<UCStep8FilterResult> readOnlyList = new List<UCStep8FilterResult>();
            foreach (Control control in filterResultsContainer.Controls)
            {
                if (control is UCStep8FilterResult)
                {
                    readOnlyList.Add(control as UCStep8FilterResult);
                }
            }
            return readOnlyList;
        }

		private void FilterResult_ExpandedChanged(object sender, EventArgs e)
		{
			List<UCStep8FilterResult> list = GetFilterResults();
			// Restacks each result under its predecessor after one expands or collapses, then
			// sizes the container to the last result's bottom.
			for (int i = 0; i < list.Count - 1; i++)
			{
				list[i + 1].Location = new Point(list[i + 1].Left, list[i].Bottom + 5);
			}
			filterResultsContainer.Height = list[list.Count - 1].Bottom;
			UpdateScrollBar();
		}

		private void filterResultsScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			filterResultsContainer.Location = new Point(0, -e.NewValue);
		}

		internal void LoadSavedFilters()
		{
			// Saved results bypass the loading panel, recalculation, export and step marking in
			// ProcessFilters.
			List<List<FilterData>> list = FilterExporter.LoadFilters(false, null, true);
			if (list != null)
			{
				RunFilters(list, true);
			}
		}

		/// <summary>
		/// Runs a fresh calculation with no hand limit (-1) and no random option; isExternalLoad =
		/// true skips the step-complete mark.
		/// </summary>
		internal void LoadFilters(ReportFilter filter, string tableType, bool tableTypeAll, bool holeCardsAll, bool stakesAll, DateTime startDate, DateTime endDate)
		{
			IamLoading = true;
			ProcessFilters(true, null, false, filter, false, holeCardsAll, stakesAll, tableType, tableTypeAll, startDate, endDate, -1);
			IamLoading = false;
		}

		#endregion

		#region "Private Methods"
		
		private void RunFilters(List<List<FilterData>> savedData, bool useSavedData)
		{
			// Chosen hand option to cap: 10k gives 10000, 50k gives 50000, 100k gives 100000, and
			// anything else (the all-hands option) gives -1.
			int maxHandsCount = hands10kOption.IsChecked() ? 10000 : ((!hands50kOption.IsChecked()) ? (hands100kOption.IsChecked() ? 100000 : (-1)) : 50000);
			ProcessFilters(false, savedData, useSavedData, filterDialog.Filter, filterDialog.RandomChecked, filterDialog.HoleCardsAll, filterDialog.StakesAll, filterDialog.TableType, filterDialog.TableTypeAll, filterDialog.StartDate, filterDialog.EndDate, maxHandsCount);
		}

		/// <summary>
		/// For categories 0–3, takes saved or freshly calculated results and keeps only the
		/// non-empty ones in the Tag lists. Equity totals and all-in counts are summed over all
		/// categories: 3300 over 50 all-ins gives 66. Errors are reported, and the loading panel is
		/// hidden either way.
		/// </summary>
		private void ProcessFilters(bool isExternalLoad, List<List<FilterData>> savedData, bool useSavedData, ReportFilter filter, bool randomChecked, bool holeCardsAll, bool stakesAll, string tableType, bool tableTypeAll, DateTime startDate, DateTime endDate, int maxHands)
		{
			try
			{
				FilterData.FilterProcessed -= FilterData_FilterProcessed;
				FilterData.FilterProcessed += FilterData_FilterProcessed;
				if (!useSavedData)
				{
					ShowLoadingPanel();
				}
				Cursor = Cursors.WaitCursor;
				ClearResults();
				ResetFilterData();
				double num = 0.0;
				double num2 = 0.0;
				for (int i = 0; i <= 3; i++)
				{
					List<FilterData> list = (useSavedData ? savedData[i] : FilterData.Calculate(i, filter, randomChecked, holeCardsAll, stakesAll, tableType, tableTypeAll, startDate, endDate, maxHands));
					foreach (FilterData item in list)
					{
						// A result counts as empty when it has neither loaded hands nor hand ids.
						if (item == null || (item.Hands.Count == 0 && (item.HandIds == null || item.HandIds.Count == 0)))
						{
							continue;
						}
						((List<List<FilterData>>)((object[])categoryComboBox.Tag)[1])[i].Add(item);
						num += item.EquityTotal;
						num2 += item.AllInCount;
					}
				}
				double num3 = ((num2 == 0.0) ? 0.0 : (num / num2));
				((object[])categoryComboBox.Tag)[0] = num3;
				CreateAllInEquityChart(num3);
				Cursor = Cursors.Default;
				List<List<FilterData>> filtersData = (List<List<FilterData>>)((object[])categoryComboBox.Tag)[1];
				// Only freshly calculated results are exported, so saved data is never written
				// back.
				if (!useSavedData)
				{
					FilterExporter.ExportFilters(filtersData, holeCardsAll, stakesAll, filter, tableTypeAll, startDate, endDate, tableType, randomChecked);
					if (!isExternalLoad)
					{
						AppSettings.ActivityLog.MarkStepComplete(false, 8);
					}
				}
				// Resetting to -1 first makes the next assignment raise SelectedIndexChanged even
				// when the index does not change. The first non-empty category is chosen, or 0
				// when all are empty.
				categoryComboBox.SelectedIndex = -1;
				categoryComboBox.SelectedIndex = ((filtersData[0].Count > 0) ? 0 : ((filtersData[1].Count > 0) ? 1 : ((filtersData[2].Count > 0) ? 2 : ((filtersData[3].Count > 0) ? 3 : 0))));
			}
			catch (Exception ex)
			{
				ErrorReporter.Handle(ex);
			}
            HideLoadingPanel();
        }

		/// <summary>
		/// Shows the hand cursor over a control wired to it; Button_MouseLeave restores the
		/// default.
		/// </summary>
		private void Button_MouseEnter(object sender, EventArgs e)
		{
			Cursor = Cursors.Hand;
		}

		private void Button_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Default;
		}

		private void categoryComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ClearResults();
			object[] obj = categoryComboBox.Tag as object[];
			int selectedIndex = categoryComboBox.SelectedIndex;
			// With no category selected, hides the grade and shows the overall average stored in
			// Tag[0].
			if (selectedIndex == -1)
			{
				gradePictureBox.Hide();
				CreateAllInEquityChart((double)obj[0]);
				return;
			}
			List<List<FilterData>> list = obj[1] as List<List<FilterData>>;
			List<FilterData> list2 = list[selectedIndex];
			UpdateGrade(selectedIndex, list2);
			double num = 0.0;
			double num2 = 0.0;
			foreach (FilterData item in list2)
			{
				AddFilterResult(item);
				num2 += item.AllInCount;
				num += item.EquityTotal;
			}
			// Same averaging as in ProcessFilters, limited to the selected category; no all-ins
			// gives 0.
			double num3 = ((num2 == 0.0) ? 0.0 : (num / num2));
			CreateAllInEquityChart(num3);
		}

		/// <summary>
		/// Averages win rate weighted by hand count and maps it to a 0–10 band. Rates between bands
		/// (such as -50.5) or below -1100 leave 0. The band is combined with how many filters the
		/// category produced against a per-category count. The grade image shows only when the
		/// category has results.
		/// </summary>
		private void UpdateGrade(int category, List<FilterData> filtersData)
		{
			double num = 0.0;
			double num2 = 0.0;
			foreach (FilterData item in filtersData)
			{
				num += item.WinRate * (double)item.Hands.Count;
				num2 += (double)item.Hands.Count;
			}
			double num3 = num / num2;
			double num4 = 0.0;
			if (num3 > -50.0)
			{
				num4 = 10.0;
			}
			else if (num3 >= -150.0 && num3 <= -51.0)
			{
				num4 = 9.0;
			}
			else if (num3 >= -200.0 && num3 <= -151.0)
			{
				num4 = 8.0;
			}
			else if (num3 >= -250.0 && num3 <= -201.0)
			{
				num4 = 7.0;
			}
			else if (num3 >= -350.0 && num3 <= -251.0)
			{
				num4 = 6.0;
			}
			else if (num3 >= -450.0 && num3 <= -351.0)
			{
				num4 = 5.0;
			}
			else if (num3 >= -600.0 && num3 <= -451.0)
			{
				num4 = 4.0;
			}
			else if (num3 >= -750.0 && num3 <= -601.0)
			{
				num4 = 3.0;
			}
			else if (num3 >= -900.0 && num3 <= -751.0)
			{
				num4 = 2.0;
			}
			else if (num3 >= -1100.0 && num3 <= -901.0)
			{
				num4 = 1.0;
			}
			int num5 = category switch
			{
				0 => 5, 
				1 => 7, 
				2 => 3, 
				_ => 4, 
			};
			// Example for category 0 with 2 results at a -100 average: band 9, round((5 - 2) * 10
			// / 5) = 6, and (9 + 6) / (9 + 10) * 100 = 78.9, which selects B+. Scores under 20
			// keep the F image.
			double num6 = (num4 + Math.Round((double)(num5 - filtersData.Count) * 10.0 / (double)num5)) / (num4 + 10.0) * 100.0;
			Image image = Resources.grade_circled_f_pt_res;
			if (num6 >= 90.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_a_plus_pt_res;
			}
			else if (num6 >= 85.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_a_pt_res;
			}
			else if (num6 >= 80.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_a_minus_pt_res;
			}
			else if (num6 >= 70.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_b_plus_pt_res;
			}
			else if (num6 >= 60.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_b_pt_res;
			}
			else if (num6 >= 50.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_b_minus_pt_res;
			}
			else if (num6 >= 45.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_c_plus_pt_res;
			}
			else if (num6 >= 40.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_c_pt_res;
			}
			else if (num6 >= 35.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_c_minus_pt_res;
			}
			else if (num6 >= 30.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_d_plus_pt_res;
			}
			else if (num6 >= 25.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_d_pt_res;
			}
			else if (num6 >= 20.0 && num6 <= 100.0)
			{
				image = Resources.grade_circled_d_minus_pt_res;
			}
			gradePictureBox.Image = image;
			gradePictureBox.Visible = filtersData.Count > 0;
		}

		#endregion
    }
}
