namespace GradeMeter
{
    partial class GradeMeterControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GradeMeterControl));
            this.progressBar1 = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.lblBarValue = new System.Windows.Forms.Label();
            this.exDrop = new System.Windows.Forms.PictureBox();
            this.DropVal = new System.Windows.Forms.Label();
            this.lblDrop = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.metricPanel = new System.Windows.Forms.Panel();
            this.lblX2 = new System.Windows.Forms.Label();
            this.lblX1 = new System.Windows.Forms.Label();
            this.lblY2 = new System.Windows.Forms.Label();
            this.lblY1 = new System.Windows.Forms.Label();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.zoomIn = new System.Windows.Forms.PictureBox();
            this.zoomOut = new System.Windows.Forms.PictureBox();
            this.dropPicBox = new System.Windows.Forms.PictureBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblMaxdrop = new System.Windows.Forms.Label();
            this.lblGrade = new System.Windows.Forms.Label();
            this.value_lbl = new System.Windows.Forms.Label();
            this.zalvoTraGradePicBox = new System.Windows.Forms.PictureBox();
            this.arrowsPicBox = new System.Windows.Forms.PictureBox();
            this.scorePicBox = new System.Windows.Forms.PictureBox();
            this.exPanel = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.metricTip = new System.Windows.Forms.ToolTip(this.components);
            this.progressBar1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exDrop)).BeginInit();
            this.exDrop.SuspendLayout();
            this.metricPanel.SuspendLayout();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropPicBox)).BeginInit();
            this.dropPicBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zalvoTraGradePicBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.arrowsPicBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.Color.Gray;
            // 
            // 
            // 
            this.progressBar1.BackgroundStyle.Class = "";
            this.progressBar1.ChunkColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(39)))), ((int)(((byte)(39)))));
            this.progressBar1.ChunkColor2 = System.Drawing.Color.Red;
            this.progressBar1.Controls.Add(this.lblBarValue);
            this.progressBar1.Controls.Add(this.exDrop);
            this.progressBar1.Location = new System.Drawing.Point(118, 42);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Padding = new System.Windows.Forms.Padding(100, 100, 1000, 0);
            this.progressBar1.Size = new System.Drawing.Size(430, 23);
            this.progressBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressBar1.TabIndex = 12;
            this.progressBar1.Text = "progressBarX1";
            this.progressBar1.Value = 50;
            // 
            // lblBarValue
            // 
            this.lblBarValue.AutoSize = true;
            this.lblBarValue.BackColor = System.Drawing.Color.Transparent;
            this.lblBarValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBarValue.Location = new System.Drawing.Point(0, 5);
            this.lblBarValue.Name = "lblBarValue";
            this.lblBarValue.Size = new System.Drawing.Size(21, 13);
            this.lblBarValue.TabIndex = 50;
            this.lblBarValue.Text = "50";
            this.lblBarValue.Visible = false;
            // 
            // exDrop
            // 
            this.exDrop.BackColor = System.Drawing.Color.Transparent;
            this.exDrop.Controls.Add(this.DropVal);
            this.exDrop.Image = global::ElbeNex.Properties.Resources.water1_drop_small;
            this.exDrop.InitialImage = ((System.Drawing.Image)(resources.GetObject("exDrop.InitialImage")));
            this.exDrop.Location = new System.Drawing.Point(34, 0);
            this.exDrop.Name = "exDrop";
            this.exDrop.Size = new System.Drawing.Size(28, 23);
            this.exDrop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.exDrop.TabIndex = 49;
            this.exDrop.TabStop = false;
            this.exDrop.Visible = false;
            this.exDrop.Click += new System.EventHandler(this.exDrop_Click);
            // 
            // DropVal
            // 
            this.DropVal.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DropVal.Location = new System.Drawing.Point(0, 8);
            this.DropVal.Name = "DropVal";
            this.DropVal.Size = new System.Drawing.Size(27, 15);
            this.DropVal.TabIndex = 50;
            this.DropVal.Text = "0";
            this.DropVal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.DropVal, "0");
            // 
            // lblDrop
            // 
            this.lblDrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDrop.Location = new System.Drawing.Point(6, 20);
            this.lblDrop.Name = "lblDrop";
            this.lblDrop.Size = new System.Drawing.Size(91, 67);
            this.lblDrop.TabIndex = 13;
            this.lblDrop.Text = "30 BB Leak";
            this.lblDrop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Green;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 103);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(865, 1);
            this.splitter1.TabIndex = 40;
            this.splitter1.TabStop = false;
            this.splitter1.Visible = false;
            // 
            // metricPanel
            // 
            this.metricPanel.BackColor = System.Drawing.Color.Transparent;
            this.metricPanel.Controls.Add(this.lblX2);
            this.metricPanel.Controls.Add(this.lblX1);
            this.metricPanel.Controls.Add(this.lblY2);
            this.metricPanel.Controls.Add(this.lblY1);
            this.metricPanel.Location = new System.Drawing.Point(103, 5);
            this.metricPanel.Name = "metricPanel";
            this.metricPanel.Size = new System.Drawing.Size(460, 38);
            this.metricPanel.TabIndex = 41;
            this.metricPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.ZalvoTraReportMetric_Paint_1);
            // 
            // lblX2
            // 
            this.lblX2.AutoSize = true;
            this.lblX2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX2.Location = new System.Drawing.Point(193, 25);
            this.lblX2.Name = "lblX2";
            this.lblX2.Size = new System.Drawing.Size(9, 13);
            this.lblX2.TabIndex = 3;
            this.lblX2.Text = "+";
            this.lblX2.Visible = false;
            // 
            // lblX1
            // 
            this.lblX1.AutoSize = true;
            this.lblX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblX1.Location = new System.Drawing.Point(191, 12);
            this.lblX1.Name = "lblX1";
            this.lblX1.Size = new System.Drawing.Size(13, 13);
            this.lblX1.TabIndex = 2;
            this.lblX1.Text = "X";
            // 
            // lblY2
            // 
            this.lblY2.AutoSize = true;
            this.lblY2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY2.Location = new System.Drawing.Point(15, 25);
            this.lblY2.Name = "lblY2";
            this.lblY2.Size = new System.Drawing.Size(9, 13);
            this.lblY2.TabIndex = 1;
            this.lblY2.Text = "+";
            this.lblY2.Visible = false;
            // 
            // lblY1
            // 
            this.lblY1.AutoSize = true;
            this.lblY1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblY1.Location = new System.Drawing.Point(13, 12);
            this.lblY1.Name = "lblY1";
            this.lblY1.Size = new System.Drawing.Size(13, 13);
            this.lblY1.TabIndex = 0;
            this.lblY1.Text = "Y";
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.zoomIn);
            this.panelEx1.Controls.Add(this.zoomOut);
            this.panelEx1.Controls.Add(this.dropPicBox);
            this.panelEx1.Controls.Add(this.lblMaxdrop);
            this.panelEx1.Controls.Add(this.lblGrade);
            this.panelEx1.Controls.Add(this.zalvoTraGradePicBox);
            this.panelEx1.Controls.Add(this.value_lbl);
            this.panelEx1.Controls.Add(this.lblDrop);
            this.panelEx1.Controls.Add(this.arrowsPicBox);
            this.panelEx1.Controls.Add(this.progressBar1);
            this.panelEx1.Controls.Add(this.scorePicBox);
            this.panelEx1.Controls.Add(this.metricPanel);
            this.panelEx1.Controls.Add(this.exPanel);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(865, 103);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.Color.WhiteSmoke;
            this.panelEx1.Style.BackColor2.Color = System.Drawing.Color.LightGray;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.Black;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 45;
            this.panelEx1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelEx1_Paint);
            // 
            // zoomIn
            // 
            this.zoomIn.BackColor = System.Drawing.Color.Transparent;
            this.zoomIn.Image = global::ElbeNex.Properties.Resources.zoomIn;
            this.zoomIn.InitialImage = ((System.Drawing.Image)(resources.GetObject("zoomIn.InitialImage")));
            this.zoomIn.Location = new System.Drawing.Point(23, 86);
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.Size = new System.Drawing.Size(14, 15);
            this.zoomIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.zoomIn.TabIndex = 56;
            this.zoomIn.TabStop = false;
            this.zoomIn.Visible = false;
            this.zoomIn.MouseLeave += new System.EventHandler(this.zoomIn_MouseLeave);
            this.zoomIn.Click += new System.EventHandler(this.radioDecrease_Click);
            this.zoomIn.MouseEnter += new System.EventHandler(this.zoomIn_MouseEnter);
            // 
            // zoomOut
            // 
            this.zoomOut.BackColor = System.Drawing.Color.Transparent;
            this.zoomOut.Image = global::ElbeNex.Properties.Resources.zoomOut;
            this.zoomOut.InitialImage = ((System.Drawing.Image)(resources.GetObject("zoomOut.InitialImage")));
            this.zoomOut.Location = new System.Drawing.Point(4, 86);
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.Size = new System.Drawing.Size(14, 15);
            this.zoomOut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.zoomOut.TabIndex = 55;
            this.zoomOut.TabStop = false;
            this.zoomOut.Visible = false;
            this.zoomOut.MouseLeave += new System.EventHandler(this.zoomIn_MouseLeave);
            this.zoomOut.Click += new System.EventHandler(this.radioIncrease_Click);
            this.zoomOut.MouseEnter += new System.EventHandler(this.zoomIn_MouseEnter);
            // 
            // dropPicBox
            // 
            this.dropPicBox.BackColor = System.Drawing.Color.Transparent;
            this.dropPicBox.Controls.Add(this.lblDescription);
            this.dropPicBox.Image = global::ElbeNex.Properties.Resources.water1_drop_small;
            this.dropPicBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("dropPicBox.InitialImage")));
            this.dropPicBox.Location = new System.Drawing.Point(569, 42);
            this.dropPicBox.Name = "dropPicBox";
            this.dropPicBox.Size = new System.Drawing.Size(28, 23);
            this.dropPicBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.dropPicBox.TabIndex = 54;
            this.dropPicBox.TabStop = false;
            this.dropPicBox.Visible = false;
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(0, 8);
            this.lblDescription.Name = "lblDrop";
            this.lblDescription.Size = new System.Drawing.Size(27, 15);
            this.lblDescription.TabIndex = 50;
            this.lblDescription.Text = "0";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblDescription, "0");
            // 
            // lblMaxdrop
            // 
            this.lblMaxdrop.AutoSize = true;
            this.lblMaxdrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxdrop.Location = new System.Drawing.Point(55, 84);
            this.lblMaxdrop.Name = "lblMaxdrop";
            this.lblMaxdrop.Size = new System.Drawing.Size(28, 13);
            this.lblMaxdrop.TabIndex = 45;
            this.lblMaxdrop.Text = "Max";
            this.lblMaxdrop.Visible = false;
            // 
            // lblGrade
            // 
            this.lblGrade.BackColor = System.Drawing.Color.Transparent;
            this.lblGrade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGrade.Location = new System.Drawing.Point(733, 45);
            this.lblGrade.Name = "lblGrade";
            this.lblGrade.Size = new System.Drawing.Size(41, 13);
            this.lblGrade.TabIndex = 52;
            this.lblGrade.Text = "GRADE";
            this.lblGrade.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // value_lbl
            // 
            this.value_lbl.AutoSize = true;
            this.value_lbl.BackColor = System.Drawing.Color.LimeGreen;
            this.value_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.value_lbl.Location = new System.Drawing.Point(826, 46);
            this.value_lbl.Name = "value_lbl";
            this.value_lbl.Size = new System.Drawing.Size(25, 13);
            this.value_lbl.TabIndex = 50;
            this.value_lbl.Text = "A++";
            this.value_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.value_lbl.Visible = false;
            // 
            // zalvoTraGradePicBox
            // 
            this.zalvoTraGradePicBox.BackColor = System.Drawing.Color.Transparent;
            this.zalvoTraGradePicBox.Image = global::ElbeNex.Properties.Resources.grade_circled_f_pt_res;
            this.zalvoTraGradePicBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("zalvoTraGradePicBox.InitialImage")));
            this.zalvoTraGradePicBox.Location = new System.Drawing.Point(618, 24);
            this.zalvoTraGradePicBox.Name = "zalvoTraGradePicBox";
            this.zalvoTraGradePicBox.Size = new System.Drawing.Size(60, 50);
            this.zalvoTraGradePicBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.zalvoTraGradePicBox.TabIndex = 51;
            this.zalvoTraGradePicBox.TabStop = false;
            // 
            // arrowsPicBox
            // 
            this.arrowsPicBox.BackColor = System.Drawing.Color.Transparent;
            this.arrowsPicBox.Image = global::ElbeNex.Properties.Resources.smallDrop;
            this.arrowsPicBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("arrowsPicBox.InitialImage")));
            this.arrowsPicBox.Location = new System.Drawing.Point(832, 45);
            this.arrowsPicBox.Name = "arrowsPicBox";
            this.arrowsPicBox.Size = new System.Drawing.Size(11, 13);
            this.arrowsPicBox.TabIndex = 44;
            this.arrowsPicBox.TabStop = false;
            this.arrowsPicBox.Visible = false;
            // 
            // scorePicBox
            // 
            this.scorePicBox.BackColor = System.Drawing.Color.Transparent;
            this.scorePicBox.Image = global::ElbeNex.Properties.Resources.drop;
            this.scorePicBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("scorePicBox.InitialImage")));
            this.scorePicBox.Location = new System.Drawing.Point(830, 42);
            this.scorePicBox.Name = "scorePicBox";
            this.scorePicBox.Size = new System.Drawing.Size(16, 19);
            this.scorePicBox.TabIndex = 43;
            this.scorePicBox.TabStop = false;
            this.scorePicBox.Visible = false;
            // 
            // exPanel
            // 
            this.exPanel.BackColor = System.Drawing.Color.Transparent;
            this.exPanel.Location = new System.Drawing.Point(103, 65);
            this.exPanel.Name = "exPanel";
            this.exPanel.Size = new System.Drawing.Size(445, 32);
            this.exPanel.TabIndex = 53;
            this.exPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.exPanel_Paint);
            this.exPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.exPanel_MouseMove);
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipTitle = "Drop";
            // 
            // metricTip
            // 
            this.metricTip.AutomaticDelay = 0;
            // 
            // ZalvoTraReportMetric
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(254)))), ((int)(((byte)(255)))));
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.splitter1);
            this.Name = "ZalvoTraReportMetric";
            this.Size = new System.Drawing.Size(865, 104);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ZalvoTraReportMetric_Paint);
            this.progressBar1.ResumeLayout(false);
            this.progressBar1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exDrop)).EndInit();
            this.exDrop.ResumeLayout(false);
            this.metricPanel.ResumeLayout(false);
            this.metricPanel.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropPicBox)).EndInit();
            this.dropPicBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zalvoTraGradePicBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.arrowsPicBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scorePicBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblDrop;
        private System.Windows.Forms.Label lblDescription;
        private DevComponents.DotNetBar.Controls.ProgressBarX progressBar1;
        private System.Windows.Forms.Label lblBarValue;
        private System.Windows.Forms.Label lblX2;
        private System.Windows.Forms.Label lblX1;
        private System.Windows.Forms.Label lblY2;
        private System.Windows.Forms.Label lblY1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel metricPanel;
        private System.Windows.Forms.Label lblGrade;
        private System.Windows.Forms.PictureBox zalvoTraGradePicBox;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private System.Windows.Forms.Label value_lbl;
        private System.Windows.Forms.Label lblMaxdrop;
        private System.Windows.Forms.PictureBox scorePicBox;
        private System.Windows.Forms.PictureBox exDrop;
        private System.Windows.Forms.Label DropVal;
        private System.Windows.Forms.PictureBox arrowsPicBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel exPanel;
        private System.Windows.Forms.ToolTip metricTip;
        private System.Windows.Forms.PictureBox dropPicBox;
        private System.Windows.Forms.PictureBox zoomIn;
        private System.Windows.Forms.PictureBox zoomOut;
        public ConfigModels.ConfigEntry Model;
        public bool IsInvalid;
        private System.Drawing.Color normalColor = System.Drawing.Color.FromArgb(241, 241, 241);
        private System.Drawing.Color colorLight = System.Drawing.Color.FromArgb(253, 254, 255);
        private bool _inverted = false;
        private int _x_range = 100;
        private System.Collections.Generic.List<MarkerPoint> _draw_rects = new System.Collections.Generic.List<MarkerPoint>();
        private MarkerPoint last_rect = null;
    }
}
