namespace SitNGoWizard
{
    partial class ChartForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Syncfusion.Windows.Forms.Chart.ChartSeries chartSeries1 = new Syncfusion.Windows.Forms.Chart.ChartSeries();
            Syncfusion.Windows.Forms.Chart.ChartBorder chartBorder1 = new Syncfusion.Windows.Forms.Chart.ChartBorder();
            Syncfusion.Windows.Forms.Chart.ChartSeries chartSeries2 = new Syncfusion.Windows.Forms.Chart.ChartSeries();
            Syncfusion.Windows.Forms.Chart.ChartToolBarSaveItem chartToolBarSaveItem1 = new Syncfusion.Windows.Forms.Chart.ChartToolBarSaveItem();
            Syncfusion.Windows.Forms.Chart.ChartToolBarCopyItem chartToolBarCopyItem1 = new Syncfusion.Windows.Forms.Chart.ChartToolBarCopyItem();
            Syncfusion.Windows.Forms.Chart.ChartToolBarPrintItem chartToolBarPrintItem1 = new Syncfusion.Windows.Forms.Chart.ChartToolBarPrintItem();
            Syncfusion.Windows.Forms.Chart.ChartToolBarPrintPreviewItem chartToolBarPrintPreviewItem1 = new Syncfusion.Windows.Forms.Chart.ChartToolBarPrintPreviewItem();
            Syncfusion.Windows.Forms.Chart.ChartToolBarSplitter chartToolBarSplitter1 = new Syncfusion.Windows.Forms.Chart.ChartToolBarSplitter();
            Syncfusion.Windows.Forms.Chart.ChartToolBarSeries3DItem chartToolBarSeries3DItem1 = new Syncfusion.Windows.Forms.Chart.ChartToolBarSeries3DItem();
            Syncfusion.Windows.Forms.Chart.ChartToolBarShowLegendItem chartToolBarShowLegendItem1 = new Syncfusion.Windows.Forms.Chart.ChartToolBarShowLegendItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartForm));
            this.splitContainer = new Syncfusion.Windows.Forms.Tools.SplitContainerAdv();
            this.comboBoxDataModels = new System.Windows.Forms.ComboBox();
            this.treeView = new Syncfusion.Windows.Forms.Tools.TreeViewAdv();
            this.progressBar = new Syncfusion.Windows.Forms.Tools.ProgressBarAdv();
            this.chart = new Syncfusion.Windows.Forms.Chart.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.Location = new System.Drawing.Point(12, 12);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.comboBoxDataModels);
            this.splitContainer.Panel1.Controls.Add(this.treeView);
            this.splitContainer.Panel1.Controls.Add(this.progressBar);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.chart);
            this.splitContainer.Size = new System.Drawing.Size(686, 393);
            this.splitContainer.SplitterDistance = 212;
            this.splitContainer.TabIndex = 0;
            this.splitContainer.Text = "splitContainerAdv1";
            // 
            // comboBoxDataModels
            // 
            this.comboBoxDataModels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDataModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataModels.FormattingEnabled = true;
            this.comboBoxDataModels.Location = new System.Drawing.Point(0, 1);
            this.comboBoxDataModels.Name = "comboBoxDataModels";
            this.comboBoxDataModels.Size = new System.Drawing.Size(212, 21);
            this.comboBoxDataModels.TabIndex = 2;
            this.comboBoxDataModels.SelectedIndexChanged += new System.EventHandler(this.comboBoxDataModels_SelectedIndexChanged);
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // 
            // 
            this.treeView.HelpTextControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView.HelpTextControl.Location = new System.Drawing.Point(0, 0);
            this.treeView.HelpTextControl.Name = "helpText";
            this.treeView.HelpTextControl.Size = new System.Drawing.Size(49, 15);
            this.treeView.HelpTextControl.TabIndex = 0;
            this.treeView.HelpTextControl.Text = "help text";
            this.treeView.Location = new System.Drawing.Point(0, 28);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(212, 336);
            this.treeView.TabIndex = 0;
            this.treeView.Text = "treeViewAdv1";
            // 
            // 
            // 
            this.treeView.ToolTipControl.BackColor = System.Drawing.SystemColors.Info;
            this.treeView.ToolTipControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView.ToolTipControl.Location = new System.Drawing.Point(0, 0);
            this.treeView.ToolTipControl.Name = "toolTip";
            this.treeView.ToolTipControl.Size = new System.Drawing.Size(41, 15);
            this.treeView.ToolTipControl.TabIndex = 1;
            this.treeView.ToolTipControl.Text = "toolTip";
            this.treeView.Click += new System.EventHandler(this.treeView_Click);
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.BackGradientEndColor = System.Drawing.Color.White;
            this.progressBar.BackGradientStartColor = System.Drawing.Color.LightGray;
            this.progressBar.BackMultipleColors = new System.Drawing.Color[0];
            this.progressBar.BackSegments = false;
            this.progressBar.BackTubeEndColor = System.Drawing.Color.White;
            this.progressBar.BackTubeStartColor = System.Drawing.Color.LightGray;
            this.progressBar.BorderColor = System.Drawing.Color.Black;
            this.progressBar.CustomWaitingRender = false;
            this.progressBar.FontColor = System.Drawing.Color.White;
            this.progressBar.ForegroundImage = null;
            this.progressBar.GradientEndColor = System.Drawing.Color.Lime;
            this.progressBar.GradientStartColor = System.Drawing.Color.Red;
            this.progressBar.Location = new System.Drawing.Point(1, 370);
            this.progressBar.MultipleColors = new System.Drawing.Color[0];
            this.progressBar.Name = "progressBar";
            this.progressBar.SegmentWidth = 12;
            this.progressBar.Size = new System.Drawing.Size(212, 23);
            this.progressBar.TabIndex = 1;
            this.progressBar.Text = "progressBarAdv1";
            this.progressBar.ThemesEnabled = false;
            this.progressBar.TubeEndColor = System.Drawing.Color.Black;
            this.progressBar.TubeStartColor = System.Drawing.Color.Red;
            this.progressBar.WaitingGradientWidth = 400;
            // 
            // chart
            // 
            this.chart.AddRandomSeries = false;
            this.chart.BackInterior = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.ForwardDiagonal, new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(221, 220, 220),
                System.Drawing.Color.FromArgb(250, 241, 231),
                System.Drawing.Color.FromArgb(221, 220, 220)});
            this.chart.BorderAppearance.SkinStyle = (Syncfusion.Windows.Forms.Chart.ChartBorderSkinStyle)13;
            this.chart.ChartArea.BackInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
            this.chart.ChartInterior = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
            this.chart.CustomPalette = new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(230, 69, 153),
                System.Drawing.Color.FromArgb(238, 44, 36),
                System.Drawing.Color.FromArgb(66, 88, 167),
                System.Drawing.Color.FromArgb(39, 95, 47),
                System.Drawing.Color.FromArgb(203, 83, 27),
                System.Drawing.Color.FromArgb(191, 31, 64)};
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.ForeColor = System.Drawing.Color.FromArgb(101, 103, 103);
            this.chart.Legend.Location = new System.Drawing.Point(291, 75);
            this.chart.Legend.Visible = false;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.Palette = (Syncfusion.Windows.Forms.Chart.ChartColorPalette)12;
            this.chart.PrimaryXAxis.DrawMinorGrid = true;
            this.chart.PrimaryXAxis.ForceZero = true;
            this.chart.PrimaryXAxis.Title = "Opponent Hand Range(%)";
            this.chart.PrimaryYAxis.DrawMinorGrid = true;
            this.chart.PrimaryYAxis.ForceZero = true;
            this.chart.PrimaryYAxis.Title = "Diff%";
            chartSeries1.Name = "Default0";
            chartSeries1.Points.Add(1D, new double[] { 20D, 70D });
            chartSeries1.Points.Add(2D, new double[] { 25D, 60D });
            chartSeries1.Points.Add(3D, new double[] { 25D, 75D });
            chartSeries1.Points.Add(4D, new double[] { 30D, 70D });
            chartSeries1.Points.Add(5D, new double[] { 15D, 70D });
            chartSeries1.Points.Add(6D, new double[] { 20D, 65D });
            chartSeries1.Points.Add(7D, new double[] { 30D, 55D });
            chartSeries1.Style.ElementBorders.Inner = chartBorder1;
            chartSeries1.Style.Font.Facename = "Microsoft Sans Serif";
            chartSeries1.Text = "Default0";
            chartSeries1.Type = Syncfusion.Windows.Forms.Chart.ChartSeriesType.RangeArea;
            chartSeries2.Name = "Default1";
            chartSeries2.Points.Add(1D, new double[] { 30D, 80D });
            chartSeries2.Points.Add(2D, new double[] { 35D, 75D });
            chartSeries2.Points.Add(3D, new double[] { 40D, 85D });
            chartSeries2.Points.Add(4D, new double[] { 35D, 75D });
            chartSeries2.Points.Add(5D, new double[] { 30D, 80D });
            chartSeries2.Points.Add(6D, new double[] { 35D, 75D });
            chartSeries2.Points.Add(7D, new double[] { 35D, 75D });
            chartSeries2.Style.ElementBorders.Inner = chartBorder1;
            chartSeries2.Style.Font.Facename = "Microsoft Sans Serif";
            chartSeries2.Text = "Default1";
            chartSeries2.Type = Syncfusion.Windows.Forms.Chart.ChartSeriesType.RangeArea;
            this.chart.Series.Add(chartSeries1);
            this.chart.Series.Add(chartSeries2);
            this.chart.ShowToolbar = true;
            this.chart.Size = new System.Drawing.Size(467, 393);
            this.chart.TabIndex = 0;
            this.chart.Text = "Hand Ranges";
            // 
            // 
            // 
            this.chart.Title.Name = "Default";
            this.chart.Titles.Add(this.chart.Title);
            // 
            // 
            // 
            this.chart.ToolBar.Border.Width = 0F;
            this.chart.ToolBar.Items.Add(chartToolBarSaveItem1);
            this.chart.ToolBar.Items.Add(chartToolBarCopyItem1);
            this.chart.ToolBar.Items.Add(chartToolBarPrintItem1);
            this.chart.ToolBar.Items.Add(chartToolBarPrintPreviewItem1);
            this.chart.ToolBar.Items.Add(chartToolBarSplitter1);
            this.chart.ToolBar.Items.Add(chartToolBarSeries3DItem1);
            this.chart.ToolBar.Items.Add(chartToolBarShowLegendItem1);
            this.chart.ToolBar.ShowBorder = false;
            this.chart.ToolBar.ShowGrip = false;
            this.chart.ToolBar.Visible = true;
            // 
            // ChartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 417);
            this.Controls.Add(this.splitContainer);
            this.HelpButton = true;
            this.Icon = System.Drawing.SystemIcons.Application;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Charts";
            this.Load += new System.EventHandler(this.ChartForm_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChartForm_FormClosing);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
            this.ResumeLayout(false);

        }

        private Syncfusion.Windows.Forms.Tools.SplitContainerAdv splitContainer;
        private Syncfusion.Windows.Forms.Tools.TreeViewAdv treeView;
        private Syncfusion.Windows.Forms.Chart.ChartControl chart;
        private Syncfusion.Windows.Forms.Tools.ProgressBarAdv progressBar;
        private System.Windows.Forms.ComboBox comboBoxDataModels;
    }
}
