namespace HandHistoryViewer {
    internal partial class HandHistoryView {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new global::CalleDor._5Limit.Properties.PlaceholderResourceManager(typeof(HandHistoryView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.handsGrid = new GridContracts.IHandGrid();
            this.timeStampColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gameTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.holeCardsColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.preflopActionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flopCardsColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.flopActionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.turnCardColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.turnActionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.riverCardColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.riverActionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.netWonColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.winningsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.profitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.positionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.preflopSequenceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.allInStreetColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.equityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.handTextColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.potSizeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gridSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.lowerSidePanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.upperSidePanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.reportsGrid = new GridContracts.IHandGrid();
            this.reportNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minCountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxCountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.averageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bannerPanel = new System.Windows.Forms.Panel();
            this.bannerLabel = new System.Windows.Forms.Label();
            this.spacerPanel = new System.Windows.Forms.Panel();
            this.mainGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.handsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsGrid)).BeginInit();
            this.bannerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainGroupPanel
            // 
            this.mainGroupPanel.Controls.Add(this.spacerPanel);
            this.mainGroupPanel.Controls.Add(this.handsGrid);
            this.mainGroupPanel.Controls.Add(this.gridSplitter);
            this.mainGroupPanel.Controls.Add(this.lowerSidePanel);
            this.mainGroupPanel.Controls.Add(this.upperSidePanel);
            this.mainGroupPanel.Controls.Add(this.reportsGrid);
            this.mainGroupPanel.Location = new System.Drawing.Point(0, 5);
            this.mainGroupPanel.Name = Localization.StringTable.Get(6794);
            this.mainGroupPanel.Size = new System.Drawing.Size(930, 590);
            this.mainGroupPanel.Style.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(233)))), ((int)(((byte)(224)))));
            this.mainGroupPanel.Style.BackColor2 = System.Drawing.Color.Silver;
            this.mainGroupPanel.Style.BackColorGradientAngle = 90;
            this.mainGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.mainGroupPanel.Style.BorderBottomWidth = 1;
            this.mainGroupPanel.Style.BorderColor = System.Drawing.Color.Gray;
            this.mainGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.mainGroupPanel.Style.BorderLeftWidth = 1;
            this.mainGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.mainGroupPanel.Style.BorderRightWidth = 1;
            this.mainGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.mainGroupPanel.Style.BorderTopWidth = 1;
            this.mainGroupPanel.Style.Class = "";
            this.mainGroupPanel.Style.CornerDiameter = 4;
            this.mainGroupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.mainGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.mainGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.mainGroupPanel.StyleMouseDown.Class = "";
            this.mainGroupPanel.StyleMouseOver.Class = "";
            this.mainGroupPanel.TabIndex = 41;
            // 
            // spacerPanel
            // 
            this.spacerPanel.Location = new System.Drawing.Point(3, 594);
            this.spacerPanel.Name = Localization.StringTable.Get(6810);
            this.spacerPanel.Size = new System.Drawing.Size(913, 60);
            this.spacerPanel.TabIndex = 42;
            // 
            // handsGrid
            // 
            this.handsGrid.AllowUserToAddRows = false;
            this.handsGrid.AllowUserToDeleteRows = false;
            this.handsGrid.AllowUserToResizeColumns = false;
            this.handsGrid.AllowUserToResizeRows = false;
            this.handsGrid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.handsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.handsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.timeStampColumn,
            this.gameTypeColumn,
            this.holeCardsColumn,
            this.preflopActionColumn,
            this.flopCardsColumn,
            this.flopActionColumn,
            this.turnCardColumn,
            this.turnActionColumn,
            this.riverCardColumn,
            this.riverActionColumn,
            this.netWonColumn,
            this.winningsColumn,
            this.profitColumn,
            this.positionColumn,
            this.preflopSequenceColumn,
            this.actionColumn,
            this.allInStreetColumn,
            this.equityColumn,
            this.handTextColumn,
            this.tableImageColumn,
            this.potSizeColumn});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font(Localization.StringTable.Get(6826), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.handsGrid.DefaultCellStyle = dataGridViewCellStyle1;
            this.handsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.handsGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.handsGrid.HighlightSelectedColumnHeaders = false;
            this.handsGrid.Location = new System.Drawing.Point(0, 403);
            this.handsGrid.MultiSelect = false;
            this.handsGrid.Name = Localization.StringTable.Get(6870);
            this.handsGrid.ReadOnly = true;
            this.handsGrid.RowHeadersVisible = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Red;
            this.handsGrid.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.handsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.handsGrid.Size = new System.Drawing.Size(928, 185);
            this.handsGrid.TabIndex = 41;
            this.handsGrid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(OnHandCellDoubleClick);
            // 
            // timeStampColumn
            // 
            this.timeStampColumn.HeaderText = Localization.StringTable.Get(7430);
            this.timeStampColumn.Name = Localization.StringTable.Get(7442);
            this.timeStampColumn.ReadOnly = true;
            // 
            // gameTypeColumn
            // 
            this.gameTypeColumn.HeaderText = Localization.StringTable.Get(7460);
            this.gameTypeColumn.Name = Localization.StringTable.Get(7476);
            this.gameTypeColumn.ReadOnly = true;
            // 
            // holeCardsColumn
            // 
            this.holeCardsColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle3.NullValue = ((object)(resources.GetObject(Localization.StringTable.Get(7496))));
            this.holeCardsColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.holeCardsColumn.HeaderText = Localization.StringTable.Get(7564);
            this.holeCardsColumn.Name = Localization.StringTable.Get(7578);
            this.holeCardsColumn.ReadOnly = true;
            this.holeCardsColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.holeCardsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.holeCardsColumn.Width = 5;
            // 
            // preflopActionColumn
            // 
            this.preflopActionColumn.HeaderText = "";
            this.preflopActionColumn.Name = Localization.StringTable.Get(7598);
            this.preflopActionColumn.ReadOnly = true;
            this.preflopActionColumn.Width = 5;
            // 
            // flopCardsColumn
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle4.NullValue = ((object)(resources.GetObject(Localization.StringTable.Get(7618))));
            this.flopCardsColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.flopCardsColumn.HeaderText = Localization.StringTable.Get(7686);
            this.flopCardsColumn.Name = Localization.StringTable.Get(7698);
            this.flopCardsColumn.ReadOnly = true;
            this.flopCardsColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.flopCardsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // flopActionColumn
            // 
            this.flopActionColumn.HeaderText = "";
            this.flopActionColumn.Name = Localization.StringTable.Get(7718);
            this.flopActionColumn.ReadOnly = true;
            this.flopActionColumn.Width = 5;
            // 
            // turnCardColumn
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle5.NullValue = ((object)(resources.GetObject(Localization.StringTable.Get(7738))));
            this.turnCardColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.turnCardColumn.HeaderText = Localization.StringTable.Get(7806);
            this.turnCardColumn.Name = Localization.StringTable.Get(7818);
            this.turnCardColumn.ReadOnly = true;
            this.turnCardColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.turnCardColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // turnActionColumn
            // 
            this.turnActionColumn.HeaderText = "";
            this.turnActionColumn.Name = Localization.StringTable.Get(7838);
            this.turnActionColumn.ReadOnly = true;
            this.turnActionColumn.Width = 5;
            // 
            // riverCardColumn
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle6.NullValue = ((object)(resources.GetObject(Localization.StringTable.Get(7858))));
            this.riverCardColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.riverCardColumn.HeaderText = Localization.StringTable.Get(7926);
            this.riverCardColumn.Name = Localization.StringTable.Get(7940);
            this.riverCardColumn.ReadOnly = true;
            this.riverCardColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.riverCardColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // riverActionColumn
            // 
            this.riverActionColumn.HeaderText = "";
            this.riverActionColumn.Name = Localization.StringTable.Get(7960);
            this.riverActionColumn.ReadOnly = true;
            this.riverActionColumn.Width = 5;
            // 
            // netWonColumn
            // 
            dataGridViewCellStyle7.Format = Localization.StringTable.Get(7980);
            this.netWonColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.netWonColumn.HeaderText = Localization.StringTable.Get(7994);
            this.netWonColumn.Name = Localization.StringTable.Get(8000);
            this.netWonColumn.ReadOnly = true;
            // 
            // winningsColumn
            // 
            dataGridViewCellStyle8.Format = Localization.StringTable.Get(8024);
            this.winningsColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.winningsColumn.HeaderText = Localization.StringTable.Get(8038);
            this.winningsColumn.Name = Localization.StringTable.Get(8048);
            this.winningsColumn.ReadOnly = true;
            // 
            // profitColumn
            // 
            dataGridViewCellStyle9.Format = Localization.StringTable.Get(8068);
            this.profitColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.profitColumn.HeaderText = Localization.StringTable.Get(8082);
            this.profitColumn.Name = Localization.StringTable.Get(8104);
            this.profitColumn.ReadOnly = true;
            // 
            // positionColumn
            // 
            this.positionColumn.HeaderText = Localization.StringTable.Get(8124);
            this.positionColumn.Name = Localization.StringTable.Get(8134);
            this.positionColumn.ReadOnly = true;
            // 
            // preflopSequenceColumn
            // 
            this.preflopSequenceColumn.HeaderText = Localization.StringTable.Get(8154);
            this.preflopSequenceColumn.Name = Localization.StringTable.Get(8186);
            this.preflopSequenceColumn.ReadOnly = true;
            // 
            // actionColumn
            // 
            this.actionColumn.HeaderText = Localization.StringTable.Get(8206);
            this.actionColumn.Name = Localization.StringTable.Get(8222);
            this.actionColumn.ReadOnly = true;
            // 
            // allInStreetColumn
            // 
            this.allInStreetColumn.HeaderText = Localization.StringTable.Get(8242);
            this.allInStreetColumn.Name = Localization.StringTable.Get(8258);
            this.allInStreetColumn.ReadOnly = true;
            // 
            // equityColumn
            // 
            dataGridViewCellStyle10.Format = Localization.StringTable.Get(8278);
            this.equityColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.equityColumn.HeaderText = Localization.StringTable.Get(8286);
            this.equityColumn.Name = Localization.StringTable.Get(8306);
            this.equityColumn.ReadOnly = true;
            // 
            // handTextColumn
            // 
            this.handTextColumn.HeaderText = Localization.StringTable.Get(8326);
            this.handTextColumn.Name = Localization.StringTable.Get(8342);
            this.handTextColumn.ReadOnly = true;
            // 
            // tableImageColumn
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle11.NullValue = ((object)(resources.GetObject(Localization.StringTable.Get(8362))));
            this.tableImageColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.tableImageColumn.HeaderText = Localization.StringTable.Get(8430);
            this.tableImageColumn.Name = Localization.StringTable.Get(8444);
            this.tableImageColumn.ReadOnly = true;
            this.tableImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.tableImageColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // potSizeColumn
            // 
            dataGridViewCellStyle12.Format = Localization.StringTable.Get(8464);
            this.potSizeColumn.DefaultCellStyle = dataGridViewCellStyle12;
            this.potSizeColumn.HeaderText = Localization.StringTable.Get(8478);
            this.potSizeColumn.Name = Localization.StringTable.Get(8492);
            this.potSizeColumn.ReadOnly = true;
            // 
            // gridSplitter
            // 
            this.gridSplitter.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.gridSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gridSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.gridSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.gridSplitter.ExpandActionDoubleClick = true;
            this.gridSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.gridSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gridSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.gridSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gridSplitter.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.gridSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gridSplitter.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.gridSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gridSplitter.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.gridSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.gridSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.gridSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.gridSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.gridSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gridSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.gridSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gridSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.gridSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gridSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.gridSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gridSplitter.Location = new System.Drawing.Point(0, 397);
            this.gridSplitter.Name = Localization.StringTable.Get(6888);
            this.gridSplitter.Size = new System.Drawing.Size(928, 6);
            this.gridSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.gridSplitter.TabIndex = 40;
            this.gridSplitter.TabStop = false;
            // 
            // lowerSidePanel
            // 
            this.lowerSidePanel.BackColor = System.Drawing.Color.Transparent;
            this.lowerSidePanel.CanvasColor = System.Drawing.Color.Transparent;
            this.lowerSidePanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.lowerSidePanel.Font = new System.Drawing.Font(Localization.StringTable.Get(6930), 10F, System.Drawing.FontStyle.Bold);
            this.lowerSidePanel.Location = new System.Drawing.Point(1000, 352);
            this.lowerSidePanel.Name = Localization.StringTable.Get(6946);
            this.lowerSidePanel.Size = new System.Drawing.Size(260, 207);
            this.lowerSidePanel.Style.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.lowerSidePanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.MenuUnusedSide;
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
            this.upperSidePanel.Font = new System.Drawing.Font(Localization.StringTable.Get(6980), 10F, System.Drawing.FontStyle.Bold);
            this.upperSidePanel.Location = new System.Drawing.Point(1000, 56);
            this.upperSidePanel.Name = Localization.StringTable.Get(6996);
            this.upperSidePanel.Size = new System.Drawing.Size(276, 213);
            this.upperSidePanel.Style.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.upperSidePanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.MenuUnusedSide;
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
            // reportsGrid
            // 
            this.reportsGrid.AllowUserToAddRows = false;
            this.reportsGrid.AllowUserToDeleteRows = false;
            this.reportsGrid.AllowUserToResizeColumns = false;
            this.reportsGrid.AllowUserToResizeRows = false;
            this.reportsGrid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.reportsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.reportsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.reportNameColumn,
            this.minCountColumn,
            this.maxCountColumn,
            this.totalColumn,
            this.averageColumn});
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle13.Font = new System.Drawing.Font(Localization.StringTable.Get(7026), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.reportsGrid.DefaultCellStyle = dataGridViewCellStyle13;
            this.reportsGrid.Dock = System.Windows.Forms.DockStyle.Top;
            this.reportsGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.reportsGrid.HighlightSelectedColumnHeaders = false;
            this.reportsGrid.Location = new System.Drawing.Point(0, 0);
            this.reportsGrid.MultiSelect = false;
            this.reportsGrid.Name = Localization.StringTable.Get(7070);
            this.reportsGrid.ReadOnly = true;
            this.reportsGrid.RowHeadersVisible = false;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.Red;
            this.reportsGrid.RowsDefaultCellStyle = dataGridViewCellStyle14;
            this.reportsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.reportsGrid.Size = new System.Drawing.Size(928, 397);
            this.reportsGrid.TabIndex = 38;
            this.reportsGrid.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(OnReportCellMouseLeave);
            this.reportsGrid.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(OnReportCellMouseEnter);
            this.reportsGrid.SelectionChanged += new System.EventHandler(OnReportSelectionChanged);
            // 
            // reportNameColumn
            // 
            this.reportNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle15.Font = new System.Drawing.Font(Localization.StringTable.Get(7096), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportNameColumn.DefaultCellStyle = dataGridViewCellStyle15;
            this.reportNameColumn.HeaderText = Localization.StringTable.Get(7140);
            this.reportNameColumn.Name = Localization.StringTable.Get(7160);
            this.reportNameColumn.ReadOnly = true;
            this.reportNameColumn.Width = 79;
            // 
            // minCountColumn
            // 
            this.minCountColumn.HeaderText = Localization.StringTable.Get(7178);
            this.minCountColumn.Name = Localization.StringTable.Get(7190);
            this.minCountColumn.ReadOnly = true;
            // 
            // maxCountColumn
            // 
            this.maxCountColumn.HeaderText = Localization.StringTable.Get(7208);
            this.maxCountColumn.Name = Localization.StringTable.Get(7224);
            this.maxCountColumn.ReadOnly = true;
            // 
            // totalColumn
            // 
            this.totalColumn.HeaderText = Localization.StringTable.Get(7242);
            this.totalColumn.Name = Localization.StringTable.Get(7270);
            this.totalColumn.ReadOnly = true;
            // 
            // averageColumn
            // 
            this.averageColumn.HeaderText = Localization.StringTable.Get(7288);
            this.averageColumn.Name = Localization.StringTable.Get(7308);
            this.averageColumn.ReadOnly = true;
            // 
            // bannerPanel
            // 
            this.bannerPanel.BackgroundImage = global::CalleDor._5Limit.Properties.Resources.back;
            this.bannerPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bannerPanel.Controls.Add(this.bannerLabel);
            this.bannerPanel.Location = new System.Drawing.Point(1, 601);
            this.bannerPanel.Name = Localization.StringTable.Get(7326);
            this.bannerPanel.Size = new System.Drawing.Size(930, 56);
            this.bannerPanel.TabIndex = 42;
            // 
            // bannerLabel
            // 
            this.bannerLabel.BackColor = System.Drawing.Color.Transparent;
            this.bannerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bannerLabel.Font = new System.Drawing.Font(Localization.StringTable.Get(7344), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bannerLabel.Location = new System.Drawing.Point(0, 0);
            this.bannerLabel.Name = Localization.StringTable.Get(7388);
            this.bannerLabel.Size = new System.Drawing.Size(930, 56);
            this.bannerLabel.TabIndex = 0;
            this.bannerLabel.Text = resources.GetString(Localization.StringTable.Get(7404));
            // 
            // HandHistoryView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bannerPanel);
            this.Controls.Add(this.mainGroupPanel);
            this.Name = Localization.StringTable.Get(8512);
            this.Size = new System.Drawing.Size(933, 663);
            this.mainGroupPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.handsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsGrid)).EndInit();
            this.bannerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Controls.GroupPanel mainGroupPanel;
        private DevComponents.DotNetBar.Controls.GroupPanel lowerSidePanel;
        private DevComponents.DotNetBar.Controls.GroupPanel upperSidePanel;
        private DevComponents.DotNetBar.ExpandableSplitter gridSplitter;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn minCountColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxCountColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn averageColumn;
        private GridContracts.IHandGrid handsGrid;
        private GridContracts.IHandGrid reportsGrid;
        private System.Windows.Forms.Panel spacerPanel;
        private System.Windows.Forms.Panel bannerPanel;
        private System.Windows.Forms.Label bannerLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeStampColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn gameTypeColumn;
        private System.Windows.Forms.DataGridViewImageColumn holeCardsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn preflopActionColumn;
        private System.Windows.Forms.DataGridViewImageColumn flopCardsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn flopActionColumn;
        private System.Windows.Forms.DataGridViewImageColumn turnCardColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn turnActionColumn;
        private System.Windows.Forms.DataGridViewImageColumn riverCardColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn riverActionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn netWonColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn winningsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn profitColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn positionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn preflopSequenceColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn actionColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn allInStreetColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn equityColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn handTextColumn;
        private System.Windows.Forms.DataGridViewImageColumn tableImageColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn potSizeColumn;
    }
}
