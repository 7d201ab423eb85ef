namespace HandHistoryViews
{
    internal partial class HandHistoryControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Radios have AutoCheck off, so their Click handlers must set Checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new global::CalleDor._5Limit.Properties.PlaceholderResourceManager(typeof(HandHistoryControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.seatPanel = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.mainSplit = new System.Windows.Forms.SplitContainer();
            this.firstCaptionLabel = new System.Windows.Forms.Label();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.eighthCaptionLabel = new System.Windows.Forms.Label();
            this.ninthCaptionLabel = new System.Windows.Forms.Label();
            this.tenthCaptionLabel = new System.Windows.Forms.Label();
            this.eleventhCaptionLabel = new System.Windows.Forms.Label();
            this.thirdCaptionLabel = new System.Windows.Forms.Label();
            this.RadioWinningHands = new System.Windows.Forms.RadioButton();
            this.fourthCaptionLabel = new System.Windows.Forms.Label();
            this.RadioLosingHands = new System.Windows.Forms.RadioButton();
            this.fifthCaptionLabel = new System.Windows.Forms.Label();
            this.RadioBreakEvenHands = new System.Windows.Forms.RadioButton();
            this.secondCaptionLabel = new System.Windows.Forms.Label();
            this.RadioAllHands = new System.Windows.Forms.RadioButton();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.RadioOtherGames = new System.Windows.Forms.RadioButton();
            this.RadioOmahaGames = new System.Windows.Forms.RadioButton();
            this.RadioHoldemGames = new System.Windows.Forms.RadioButton();
            this.RadioTurboGames = new System.Windows.Forms.RadioButton();
            this.RadioSpinGames = new System.Windows.Forms.RadioButton();
            this.RadioSitAndGoGames = new System.Windows.Forms.RadioButton();
            this.RadioTournamentGames = new System.Windows.Forms.RadioButton();
            this.RadioCashGames = new System.Windows.Forms.RadioButton();
            this.divider = new System.Windows.Forms.Splitter();
            this.footerLabelEight = new System.Windows.Forms.Label();
            this.footerLabelNine = new System.Windows.Forms.Label();
            this.footerLabelSeven = new System.Windows.Forms.Label();
            this.footerLabelFour = new System.Windows.Forms.Label();
            this.footerLabelFive = new System.Windows.Forms.Label();
            this.footerLabelSix = new System.Windows.Forms.Label();
            this.fifthIconBox = new System.Windows.Forms.PictureBox();
            this.sixthIconBox = new System.Windows.Forms.PictureBox();
            this.secondIconBox = new System.Windows.Forms.PictureBox();
            this.thirdIconBox = new System.Windows.Forms.PictureBox();
            this.fourthIconBox = new System.Windows.Forms.PictureBox();
            this.firstIconBox = new System.Windows.Forms.PictureBox();
            this.comboPanel = new System.Windows.Forms.Panel();
            this.PlayerComboBox = new System.Windows.Forms.ComboBox();
            this.ModeComboBox = new System.Windows.Forms.ComboBox();
            this.sixthCaptionLabel = new System.Windows.Forms.Label();
            this.seventhCaptionLabel = new System.Windows.Forms.Label();
            this.optionsGroup = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.footerPanel = new System.Windows.Forms.Panel();
            this.loadingIndicator = new Ui.Controls.SelectableButton();
            this.footerLabelTwo = new System.Windows.Forms.Label();
            this.footerLabelThree = new System.Windows.Forms.Label();
            this.footerLabelOne = new System.Windows.Forms.Label();
            this.detailSplit = new System.Windows.Forms.SplitContainer();
            this.handGrid = new GridContracts.IHandGrid();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusIconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flagIconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.typeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeIconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.unitColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.warningIconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.extraColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maximumColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.defaultColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.resultColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.targetColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.formatColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.orderColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.commentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lengthColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.liveIconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.keyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.hoverTip = new System.Windows.Forms.ToolTip(this.components);
            this.mainSplit.Panel1.SuspendLayout();
            this.mainSplit.Panel2.SuspendLayout();
            this.mainSplit.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.leftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fifthIconBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sixthIconBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondIconBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thirdIconBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fourthIconBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstIconBox)).BeginInit();
            this.comboPanel.SuspendLayout();
            ((System.Windows.Forms.Control)(this.optionsGroup)).SuspendLayout();
            this.footerPanel.SuspendLayout();
            this.detailSplit.Panel1.SuspendLayout();
            this.detailSplit.Panel2.SuspendLayout();
            this.detailSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.handGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // seatPanel
            // 
            this.seatPanel.BackColor = System.Drawing.Color.Transparent;
            this.seatPanel.Location = new System.Drawing.Point(2, 37);
            this.seatPanel.Name = "seatPanel";
            this.seatPanel.Size = new System.Drawing.Size(507, 390);
            this.seatPanel.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(68, 16);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(87, 15);
            this.titleLabel.TabIndex = 3;
            this.titleLabel.Text = "Set your limits";
            // 
            // mainSplit
            // 
            this.mainSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplit.Location = new System.Drawing.Point(0, 0);
            this.mainSplit.Name = "mainSplit";
            // 
            // mainSplit.Panel1
            // 
            this.mainSplit.Panel1.Controls.Add(this.firstCaptionLabel);
            this.mainSplit.Panel1.Controls.Add(this.rightPanel);
            this.mainSplit.Panel1.Controls.Add(this.titleLabel);
            this.mainSplit.Panel1.Controls.Add(this.leftPanel);
            this.mainSplit.Panel1.Controls.Add(this.divider);
            // 
            // mainSplit.Panel2
            // 
            this.mainSplit.Panel2.Controls.Add(this.footerLabelEight);
            this.mainSplit.Panel2.Controls.Add(this.footerLabelNine);
            this.mainSplit.Panel2.Controls.Add(this.footerLabelSeven);
            this.mainSplit.Panel2.Controls.Add(this.footerLabelFour);
            this.mainSplit.Panel2.Controls.Add(this.footerLabelFive);
            this.mainSplit.Panel2.Controls.Add(this.footerLabelSix);
            this.mainSplit.Panel2.Controls.Add(this.fifthIconBox);
            this.mainSplit.Panel2.Controls.Add(this.sixthIconBox);
            this.mainSplit.Panel2.Controls.Add(this.secondIconBox);
            this.mainSplit.Panel2.Controls.Add(this.thirdIconBox);
            this.mainSplit.Panel2.Controls.Add(this.fourthIconBox);
            this.mainSplit.Panel2.Controls.Add(this.firstIconBox);
            this.mainSplit.Panel2.Controls.Add(this.comboPanel);
            this.mainSplit.Panel2.Controls.Add(this.optionsGroup);
            this.mainSplit.Panel2.Controls.Add(this.seatPanel);
            this.mainSplit.Size = new System.Drawing.Size(933, 433);
            this.mainSplit.SplitterDistance = 222;
            this.mainSplit.TabIndex = 4;
            // 
            // firstCaptionLabel
            // 
            this.firstCaptionLabel.AutoSize = true;
            this.firstCaptionLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstCaptionLabel.Location = new System.Drawing.Point(46, 231);
            this.firstCaptionLabel.Name = "firstCaptionLabel";
            this.firstCaptionLabel.Size = new System.Drawing.Size(128, 15);
            this.firstCaptionLabel.TabIndex = 5;
            this.firstCaptionLabel.Text = "Assign your status";
            // 
            // rightPanel
            // 
            this.rightPanel.BackColor = System.Drawing.Color.Transparent;
            this.rightPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rightPanel.Controls.Add(this.eighthCaptionLabel);
            this.rightPanel.Controls.Add(this.ninthCaptionLabel);
            this.rightPanel.Controls.Add(this.tenthCaptionLabel);
            this.rightPanel.Controls.Add(this.eleventhCaptionLabel);
            this.rightPanel.Controls.Add(this.thirdCaptionLabel);
            this.rightPanel.Controls.Add(this.RadioWinningHands);
            this.rightPanel.Controls.Add(this.fourthCaptionLabel);
            this.rightPanel.Controls.Add(this.RadioLosingHands);
            this.rightPanel.Controls.Add(this.fifthCaptionLabel);
            this.rightPanel.Controls.Add(this.RadioBreakEvenHands);
            this.rightPanel.Controls.Add(this.secondCaptionLabel);
            this.rightPanel.Controls.Add(this.RadioAllHands);
            this.rightPanel.Location = new System.Drawing.Point(6, 249);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(212, 178);
            this.rightPanel.TabIndex = 4;
            this.rightPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawPanelBorder);
            // 
            // eighthCaptionLabel
            // 
            this.eighthCaptionLabel.AutoSize = true;
            this.eighthCaptionLabel.Location = new System.Drawing.Point(1, 155);
            this.eighthCaptionLabel.Name = "eighthCaptionLabel";
            this.eighthCaptionLabel.Size = new System.Drawing.Size(127, 13);
            this.eighthCaptionLabel.TabIndex = 30;
            this.eighthCaptionLabel.Text = "Winning over $20k (VIP)";
            // 
            // ninthCaptionLabel
            // 
            this.ninthCaptionLabel.AutoSize = true;
            this.ninthCaptionLabel.Location = new System.Drawing.Point(16, 108);
            this.ninthCaptionLabel.Name = "ninthCaptionLabel";
            this.ninthCaptionLabel.Size = new System.Drawing.Size(195, 13);
            this.ninthCaptionLabel.TabIndex = 29;
            this.ninthCaptionLabel.Text = "Winning between $10k to $20k (Red)";
            // 
            // tenthCaptionLabel
            // 
            this.tenthCaptionLabel.AutoSize = true;
            this.tenthCaptionLabel.Location = new System.Drawing.Point(1, 66);
            this.tenthCaptionLabel.Name = "tenthCaptionLabel";
            this.tenthCaptionLabel.Size = new System.Drawing.Size(131, 13);
            this.tenthCaptionLabel.TabIndex = 28;
            this.tenthCaptionLabel.Text = "Winning up to $3k (Green)";
            // 
            // eleventhCaptionLabel
            // 
            this.eleventhCaptionLabel.AutoSize = true;
            this.eleventhCaptionLabel.Location = new System.Drawing.Point(1, 26);
            this.eleventhCaptionLabel.Name = "eleventhCaptionLabel";
            this.eleventhCaptionLabel.Size = new System.Drawing.Size(145, 13);
            this.eleventhCaptionLabel.TabIndex = 27;
            this.eleventhCaptionLabel.Text = "Winning between $3k to $6k";
            // 
            // thirdCaptionLabel
            // 
            this.thirdCaptionLabel.AutoSize = true;
            this.thirdCaptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.thirdCaptionLabel.Location = new System.Drawing.Point(128, 137);
            this.thirdCaptionLabel.Name = "thirdCaptionLabel";
            this.thirdCaptionLabel.Size = new System.Drawing.Size(20, 13);
            this.thirdCaptionLabel.TabIndex = 25;
            this.thirdCaptionLabel.Text = "H3";
            // 
            // RadioWinningHands
            // 
            this.RadioWinningHands.AutoCheck = false;
            this.RadioWinningHands.AutoSize = true;
            this.RadioWinningHands.Location = new System.Drawing.Point(3, 135);
            this.RadioWinningHands.Name = "RadioWinningHands";
            this.RadioWinningHands.Size = new System.Drawing.Size(129, 17);
            this.RadioWinningHands.TabIndex = 24;
            this.RadioWinningHands.Text = "Leaks greater than";
            this.RadioWinningHands.UseVisualStyleBackColor = true;
            this.RadioWinningHands.Click += new System.EventHandler(this.HandleHandTypeChanged);
            // 
            // fourthCaptionLabel
            // 
            this.fourthCaptionLabel.AutoSize = true;
            this.fourthCaptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fourthCaptionLabel.Location = new System.Drawing.Point(0, 108);
            this.fourthCaptionLabel.Name = "fourthCaptionLabel";
            this.fourthCaptionLabel.Size = new System.Drawing.Size(20, 13);
            this.fourthCaptionLabel.TabIndex = 22;
            this.fourthCaptionLabel.Text = "H2";
            // 
            // RadioLosingHands
            // 
            this.RadioLosingHands.AutoCheck = false;
            this.RadioLosingHands.AutoSize = true;
            this.RadioLosingHands.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RadioLosingHands.Location = new System.Drawing.Point(3, 90);
            this.RadioLosingHands.Name = "RadioLosingHands";
            this.RadioLosingHands.Size = new System.Drawing.Size(211, 17);
            this.RadioLosingHands.TabIndex = 21;
            this.RadioLosingHands.Text = "Leaks between -$0.1k to $1k per 100hands";
            this.RadioLosingHands.UseVisualStyleBackColor = true;
            this.RadioLosingHands.Click += new System.EventHandler(this.HandleHandTypeChanged);
            // 
            // fifthCaptionLabel
            // 
            this.fifthCaptionLabel.AutoSize = true;
            this.fifthCaptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fifthCaptionLabel.Location = new System.Drawing.Point(128, 47);
            this.fifthCaptionLabel.Name = "fifthCaptionLabel";
            this.fifthCaptionLabel.Size = new System.Drawing.Size(20, 13);
            this.fifthCaptionLabel.TabIndex = 19;
            this.fifthCaptionLabel.Text = "H1";
            // 
            // RadioBreakEvenHands
            // 
            this.RadioBreakEvenHands.AutoCheck = false;
            this.RadioBreakEvenHands.AutoSize = true;
            this.RadioBreakEvenHands.Location = new System.Drawing.Point(3, 46);
            this.RadioBreakEvenHands.Name = "RadioBreakEvenHands";
            this.RadioBreakEvenHands.Size = new System.Drawing.Size(129, 17);
            this.RadioBreakEvenHands.TabIndex = 18;
            this.RadioBreakEvenHands.Text = "Leaks lower than";
            this.RadioBreakEvenHands.UseVisualStyleBackColor = true;
            this.RadioBreakEvenHands.Click += new System.EventHandler(this.HandleHandTypeChanged);
            // 
            // secondCaptionLabel
            // 
            this.secondCaptionLabel.AutoSize = true;
            this.secondCaptionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondCaptionLabel.Location = new System.Drawing.Point(158, 7);
            this.secondCaptionLabel.Name = "secondCaptionLabel";
            this.secondCaptionLabel.Size = new System.Drawing.Size(20, 13);
            this.secondCaptionLabel.TabIndex = 16;
            this.secondCaptionLabel.Text = "All";
            // 
            // RadioAllHands
            // 
            this.RadioAllHands.AutoCheck = false;
            this.RadioAllHands.AutoSize = true;
            this.RadioAllHands.Location = new System.Drawing.Point(3, 6);
            this.RadioAllHands.Name = "RadioAllHands";
            this.RadioAllHands.Size = new System.Drawing.Size(159, 17);
            this.RadioAllHands.TabIndex = 15;
            this.RadioAllHands.Text = "Leaks between -$0.1k to $0.1k (WB)";
            this.RadioAllHands.UseVisualStyleBackColor = true;
            this.RadioAllHands.Click += new System.EventHandler(this.HandleHandTypeChanged);
            // 
            // leftPanel
            // 
            this.leftPanel.BackColor = System.Drawing.Color.Transparent;
            this.leftPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.leftPanel.Controls.Add(this.RadioOtherGames);
            this.leftPanel.Controls.Add(this.RadioOmahaGames);
            this.leftPanel.Controls.Add(this.RadioHoldemGames);
            this.leftPanel.Controls.Add(this.RadioTurboGames);
            this.leftPanel.Controls.Add(this.RadioSpinGames);
            this.leftPanel.Controls.Add(this.RadioSitAndGoGames);
            this.leftPanel.Controls.Add(this.RadioTournamentGames);
            this.leftPanel.Controls.Add(this.RadioCashGames);
            this.leftPanel.Location = new System.Drawing.Point(6, 37);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(212, 190);
            this.leftPanel.TabIndex = 3;
            this.leftPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawPanelBorder);
            // 
            // RadioOtherGames
            // 
            this.RadioOtherGames.AutoCheck = false;
            this.RadioOtherGames.AutoSize = true;
            this.RadioOtherGames.Location = new System.Drawing.Point(3, 97);
            this.RadioOtherGames.Name = "RadioOtherGames";
            this.RadioOtherGames.Size = new System.Drawing.Size(137, 17);
            this.RadioOtherGames.TabIndex = 0;
            this.RadioOtherGames.Text = "Leaks by session (RIGHT)";
            this.RadioOtherGames.UseVisualStyleBackColor = true;
            this.RadioOtherGames.VisibleChanged += new System.EventHandler(this.HandleVisibleChanged);
            this.RadioOtherGames.Click += new System.EventHandler(this.HandleGameTypeChanged);
            // 
            // RadioOmahaGames
            // 
            this.RadioOmahaGames.AutoCheck = false;
            this.RadioOmahaGames.AutoSize = true;
            this.RadioOmahaGames.Location = new System.Drawing.Point(3, 166);
            this.RadioOmahaGames.Name = "RadioOmahaGames";
            this.RadioOmahaGames.Size = new System.Drawing.Size(150, 17);
            this.RadioOmahaGames.TabIndex = 14;
            this.RadioOmahaGames.Text = "Leaks by config (RIGHT)";
            this.RadioOmahaGames.UseVisualStyleBackColor = true;
            this.RadioOmahaGames.Click += new System.EventHandler(this.HandleGameTypeChanged);
            // 
            // RadioHoldemGames
            // 
            this.RadioHoldemGames.AutoCheck = false;
            this.RadioHoldemGames.AutoSize = true;
            this.RadioHoldemGames.Location = new System.Drawing.Point(3, 120);
            this.RadioHoldemGames.Name = "RadioHoldemGames";
            this.RadioHoldemGames.Size = new System.Drawing.Size(163, 17);
            this.RadioHoldemGames.TabIndex = 13;
            this.RadioHoldemGames.Text = "Leaks by position (RIGHT)";
            this.RadioHoldemGames.UseVisualStyleBackColor = true;
            this.RadioHoldemGames.Click += new System.EventHandler(this.HandleGameTypeChanged);
            // 
            // RadioTurboGames
            // 
            this.RadioTurboGames.AutoCheck = false;
            this.RadioTurboGames.AutoSize = true;
            this.RadioTurboGames.Location = new System.Drawing.Point(3, 74);
            this.RadioTurboGames.Name = "RadioTurboGames";
            this.RadioTurboGames.Size = new System.Drawing.Size(142, 17);
            this.RadioTurboGames.TabIndex = 12;
            this.RadioTurboGames.Text = "Leaks by hour (RIGHT)";
            this.RadioTurboGames.UseVisualStyleBackColor = true;
            this.RadioTurboGames.Click += new System.EventHandler(this.HandleGameTypeChanged);
            // 
            // RadioSpinGames
            // 
            this.RadioSpinGames.AutoCheck = false;
            this.RadioSpinGames.AutoSize = true;
            this.RadioSpinGames.Location = new System.Drawing.Point(3, 51);
            this.RadioSpinGames.Name = "RadioSpinGames";
            this.RadioSpinGames.Size = new System.Drawing.Size(146, 17);
            this.RadioSpinGames.TabIndex = 11;
            this.RadioSpinGames.Text = "Leaks by month (RIGHT)";
            this.RadioSpinGames.UseVisualStyleBackColor = true;
            this.RadioSpinGames.Click += new System.EventHandler(this.HandleGameTypeChanged);
            // 
            // RadioSitAndGoGames
            // 
            this.RadioSitAndGoGames.AutoCheck = false;
            this.RadioSitAndGoGames.AutoSize = true;
            this.RadioSitAndGoGames.Location = new System.Drawing.Point(3, 28);
            this.RadioSitAndGoGames.Name = "RadioSitAndGoGames";
            this.RadioSitAndGoGames.Size = new System.Drawing.Size(189, 17);
            this.RadioSitAndGoGames.TabIndex = 10;
            this.RadioSitAndGoGames.Text = "Leaks with date evolution (RIGHT)";
            this.RadioSitAndGoGames.UseVisualStyleBackColor = true;
            this.RadioSitAndGoGames.Click += new System.EventHandler(this.HandleGameTypeChanged);
            // 
            // RadioTournamentGames
            // 
            this.RadioTournamentGames.AutoCheck = false;
            this.RadioTournamentGames.AutoSize = true;
            this.RadioTournamentGames.Location = new System.Drawing.Point(3, 143);
            this.RadioTournamentGames.Name = "RadioTournamentGames";
            this.RadioTournamentGames.Size = new System.Drawing.Size(164, 17);
            this.RadioTournamentGames.TabIndex = 6;
            this.RadioTournamentGames.Text = "Leaks by player type (RIGHT)";
            this.RadioTournamentGames.UseVisualStyleBackColor = true;
            this.RadioTournamentGames.Click += new System.EventHandler(this.HandleGameTypeChanged);
            // 
            // RadioCashGames
            // 
            this.RadioCashGames.AutoCheck = false;
            this.RadioCashGames.AutoSize = true;
            this.RadioCashGames.Checked = true;
            this.RadioCashGames.Location = new System.Drawing.Point(3, 5);
            this.RadioCashGames.Name = "RadioCashGames";
            this.RadioCashGames.Size = new System.Drawing.Size(50, 17);
            this.RadioCashGames.TabIndex = 5;
            this.RadioCashGames.TabStop = true;
            this.RadioCashGames.Text = "Total";
            this.RadioCashGames.UseVisualStyleBackColor = true;
            this.RadioCashGames.Click += new System.EventHandler(this.HandleGameTypeChanged);
            // 
            // divider
            // 
            this.divider.BackColor = System.Drawing.Color.DarkGray;
            this.divider.Dock = System.Windows.Forms.DockStyle.Right;
            this.divider.Location = new System.Drawing.Point(221, 0);
            this.divider.Name = "divider";
            this.divider.Size = new System.Drawing.Size(1, 433);
            this.divider.TabIndex = 0;
            this.divider.TabStop = false;
            // 
            // footerLabelEight
            // 
            this.footerLabelEight.AutoSize = true;
            this.footerLabelEight.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footerLabelEight.Location = new System.Drawing.Point(590, 7);
            this.footerLabelEight.Name = "footerLabelEight";
            this.footerLabelEight.Size = new System.Drawing.Size(95, 12);
            this.footerLabelEight.TabIndex = 56;
            this.footerLabelEight.Text = "Win over $20k";
            // 
            // footerLabelNine
            // 
            this.footerLabelNine.AutoSize = true;
            this.footerLabelNine.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footerLabelNine.Location = new System.Drawing.Point(453, 7);
            this.footerLabelNine.Name = "footerLabelNine";
            this.footerLabelNine.Size = new System.Drawing.Size(95, 12);
            this.footerLabelNine.TabIndex = 55;
            this.footerLabelNine.Text = "Win over $10k";
            // 
            // footerLabelSeven
            // 
            this.footerLabelSeven.AutoSize = true;
            this.footerLabelSeven.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footerLabelSeven.Location = new System.Drawing.Point(318, 7);
            this.footerLabelSeven.Name = "footerLabelSeven";
            this.footerLabelSeven.Size = new System.Drawing.Size(87, 12);
            this.footerLabelSeven.TabIndex = 54;
            this.footerLabelSeven.Text = "Win over $6k";
            // 
            // footerLabelFour
            // 
            this.footerLabelFour.AutoSize = true;
            this.footerLabelFour.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footerLabelFour.Location = new System.Drawing.Point(185, 7);
            this.footerLabelFour.Name = "footerLabelFour";
            this.footerLabelFour.Size = new System.Drawing.Size(87, 12);
            this.footerLabelFour.TabIndex = 53;
            this.footerLabelFour.Text = "Win of $3k";
            // 
            // footerLabelFive
            // 
            this.footerLabelFive.AutoSize = true;
            this.footerLabelFive.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footerLabelFive.Location = new System.Drawing.Point(106, 7);
            this.footerLabelFive.Name = "footerLabelFive";
            this.footerLabelFive.Size = new System.Drawing.Size(36, 12);
            this.footerLabelFive.TabIndex = 52;
            this.footerLabelFive.Text = "Losing";
            // 
            // footerLabelSix
            // 
            this.footerLabelSix.AutoSize = true;
            this.footerLabelSix.Font = new System.Drawing.Font("Tahoma", 6.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.footerLabelSix.Location = new System.Drawing.Point(31, 7);
            this.footerLabelSix.Name = "footerLabelSix";
            this.footerLabelSix.Size = new System.Drawing.Size(36, 12);
            this.footerLabelSix.TabIndex = 51;
            this.footerLabelSix.Text = "Winning";
            // 
            // fifthIconBox
            // 
            this.fifthIconBox.BackColor = System.Drawing.Color.Black;
            this.fifthIconBox.Location = new System.Drawing.Point(561, 5);
            this.fifthIconBox.Name = "fifthIconBox";
            this.fifthIconBox.Size = new System.Drawing.Size(25, 15);
            this.fifthIconBox.TabIndex = 50;
            this.fifthIconBox.TabStop = false;
            // 
            // sixthIconBox
            // 
            this.sixthIconBox.BackColor = System.Drawing.Color.Blue;
            this.sixthIconBox.Location = new System.Drawing.Point(422, 5);
            this.sixthIconBox.Name = "sixthIconBox";
            this.sixthIconBox.Size = new System.Drawing.Size(25, 15);
            this.sixthIconBox.TabIndex = 49;
            this.sixthIconBox.TabStop = false;
            // 
            // secondIconBox
            // 
            this.secondIconBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.secondIconBox.Location = new System.Drawing.Point(287, 5);
            this.secondIconBox.Name = "secondIconBox";
            this.secondIconBox.Size = new System.Drawing.Size(25, 15);
            this.secondIconBox.TabIndex = 48;
            this.secondIconBox.TabStop = false;
            // 
            // thirdIconBox
            // 
            this.thirdIconBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(160)))), ((int)(((byte)(86)))));
            this.thirdIconBox.Location = new System.Drawing.Point(157, 5);
            this.thirdIconBox.Name = "thirdIconBox";
            this.thirdIconBox.Size = new System.Drawing.Size(25, 15);
            this.thirdIconBox.TabIndex = 47;
            this.thirdIconBox.TabStop = false;
            // 
            // fourthIconBox
            // 
            this.fourthIconBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(143)))), ((int)(((byte)(143)))));
            this.fourthIconBox.Location = new System.Drawing.Point(78, 5);
            this.fourthIconBox.Name = "fourthIconBox";
            this.fourthIconBox.Size = new System.Drawing.Size(25, 15);
            this.fourthIconBox.TabIndex = 46;
            this.fourthIconBox.TabStop = false;
            // 
            // firstIconBox
            // 
            this.firstIconBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(170)))), ((int)(((byte)(215)))), ((int)(((byte)(189)))));
            this.firstIconBox.Location = new System.Drawing.Point(3, 5);
            this.firstIconBox.Name = "firstIconBox";
            this.firstIconBox.Size = new System.Drawing.Size(25, 15);
            this.firstIconBox.TabIndex = 45;
            this.firstIconBox.TabStop = false;
            // 
            // comboPanel
            // 
            this.comboPanel.BackColor = System.Drawing.Color.Transparent;
            this.comboPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.comboPanel.Controls.Add(this.PlayerComboBox);
            this.comboPanel.Controls.Add(this.ModeComboBox);
            this.comboPanel.Controls.Add(this.sixthCaptionLabel);
            this.comboPanel.Controls.Add(this.seventhCaptionLabel);
            this.comboPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboPanel.Location = new System.Drawing.Point(515, 360);
            this.comboPanel.Name = "comboPanel";
            this.comboPanel.Size = new System.Drawing.Size(189, 67);
            this.comboPanel.TabIndex = 15;
            this.comboPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.DrawPanelBorder);
            // 
            // PlayerComboBox
            // 
            this.PlayerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PlayerComboBox.FormattingEnabled = true;
            this.PlayerComboBox.Items.AddRange(new object[] {
            "limit may be changed",
            "limit may not be changed"});
            this.PlayerComboBox.Location = new System.Drawing.Point(79, 37);
            this.PlayerComboBox.Name = "PlayerComboBox";
            this.PlayerComboBox.Size = new System.Drawing.Size(100, 21);
            this.PlayerComboBox.TabIndex = 3;
            this.PlayerComboBox.SelectedIndexChanged += new System.EventHandler(this.HandleFilterChanged);
            // 
            // ModeComboBox
            // 
            this.ModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModeComboBox.FormattingEnabled = true;
            this.ModeComboBox.Items.AddRange(new object[] {
            "limit already set",
            "leak not set yet"});
            this.ModeComboBox.Location = new System.Drawing.Point(79, 7);
            this.ModeComboBox.Name = "ModeComboBox";
            this.ModeComboBox.Size = new System.Drawing.Size(100, 21);
            this.ModeComboBox.TabIndex = 2;
            this.ModeComboBox.SelectedIndexChanged += new System.EventHandler(this.HandleFilterChanged);
            // 
            // sixthCaptionLabel
            // 
            this.sixthCaptionLabel.AutoSize = true;
            this.sixthCaptionLabel.Location = new System.Drawing.Point(3, 40);
            this.sixthCaptionLabel.Name = "sixthCaptionLabel";
            this.sixthCaptionLabel.Size = new System.Drawing.Size(75, 13);
            this.sixthCaptionLabel.TabIndex = 1;
            this.sixthCaptionLabel.Text = "Change mode";
            // 
            // seventhCaptionLabel
            // 
            this.seventhCaptionLabel.AutoSize = true;
            this.seventhCaptionLabel.Location = new System.Drawing.Point(3, 10);
            this.seventhCaptionLabel.Name = "seventhCaptionLabel";
            this.seventhCaptionLabel.Size = new System.Drawing.Size(70, 13);
            this.seventhCaptionLabel.TabIndex = 0;
            this.seventhCaptionLabel.Text = "Current mode";
            // 
            // optionsGroup
            // 
            this.optionsGroup.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.optionsGroup.CanvasColor = System.Drawing.SystemColors.Control;
            this.optionsGroup.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.optionsGroup.Controls.Add(this.footerPanel);
            this.optionsGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.optionsGroup.Location = new System.Drawing.Point(515, 27);
            this.optionsGroup.Name = "optionsGroup";
            this.optionsGroup.Size = new System.Drawing.Size(189, 327);
            // 
            // 
            // 
            this.optionsGroup.Style.BackColor = System.Drawing.Color.White;
            this.optionsGroup.Style.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
            this.optionsGroup.Style.BackColorGradientAngle = 90;
            this.optionsGroup.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
            this.optionsGroup.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.optionsGroup.Style.BorderBottomWidth = 1;
            this.optionsGroup.Style.BorderColor = System.Drawing.Color.Black;
            this.optionsGroup.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.optionsGroup.Style.BorderLeftWidth = 1;
            this.optionsGroup.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.optionsGroup.Style.BorderRightWidth = 1;
            this.optionsGroup.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.optionsGroup.Style.BorderTopWidth = 1;
            this.optionsGroup.Style.Class = "";
            this.optionsGroup.Style.CornerDiameter = 10;
            this.optionsGroup.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.optionsGroup.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.optionsGroup.Style.TextColor = System.Drawing.Color.DarkRed;
            this.optionsGroup.Style.TextShadowColor = System.Drawing.SystemColors.ActiveBorder;
            this.optionsGroup.Style.TextShadowOffset = new System.Drawing.Point(1, 1);
            this.optionsGroup.StyleMouseDown.Class = "";
            this.optionsGroup.StyleMouseOver.Class = "";
            this.optionsGroup.TabIndex = 44;
            this.optionsGroup.Text = "Status links";
            // 
            // footerPanel
            // 
            this.footerPanel.AutoScroll = true;
            this.footerPanel.Controls.Add(this.loadingIndicator);
            this.footerPanel.Controls.Add(this.footerLabelTwo);
            this.footerPanel.Controls.Add(this.footerLabelThree);
            this.footerPanel.Controls.Add(this.footerLabelOne);
            this.footerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footerPanel.Location = new System.Drawing.Point(0, 0);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new System.Drawing.Size(177, 300);
            this.footerPanel.TabIndex = 45;
            // 
            // loadingIndicator
            // 
            this.loadingIndicator.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.loadingIndicator.Location = new System.Drawing.Point(10, 42);
            this.loadingIndicator.Name = "loadingIndicator";
            this.loadingIndicator.Pressed = false;
            this.loadingIndicator.Size = new System.Drawing.Size(135, 22);
            this.loadingIndicator.TabIndex = 59;
            this.loadingIndicator.Text = "Looking Good";
            this.loadingIndicator.UseVisualStyleBackColor = true;
            this.loadingIndicator.Visible = false;
            this.loadingIndicator.Click += new System.EventHandler(this.OpenStatisticsWindow);
            // 
            // footerLabelTwo
            // 
            this.footerLabelTwo.AutoSize = true;
            this.footerLabelTwo.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.footerLabelTwo.Location = new System.Drawing.Point(90, 14);
            this.footerLabelTwo.Name = "footerLabelTwo";
            this.footerLabelTwo.Size = new System.Drawing.Size(75, 12);
            this.footerLabelTwo.TabIndex = 6;
            this.footerLabelTwo.Text = "0  TO  2000";
            this.footerLabelTwo.Visible = false;
            // 
            // footerLabelThree
            // 
            this.footerLabelThree.AutoSize = true;
            this.footerLabelThree.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline);
            this.footerLabelThree.Location = new System.Drawing.Point(4, 14);
            this.footerLabelThree.Name = "footerLabelThree";
            this.footerLabelThree.Size = new System.Drawing.Size(76, 12);
            this.footerLabelThree.TabIndex = 0;
            this.footerLabelThree.Text = "Looking Good";
            this.footerLabelThree.Visible = false;
            // 
            // footerLabelOne
            // 
            this.footerLabelOne.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.footerLabelOne.Location = new System.Drawing.Point(3, 16);
            this.footerLabelOne.Name = "footerLabelOne";
            this.footerLabelOne.Size = new System.Drawing.Size(149, 284);
            this.footerLabelOne.TabIndex = 5;
            // 
            // detailSplit
            // 
            this.detailSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailSplit.Location = new System.Drawing.Point(0, 0);
            this.detailSplit.Name = "detailSplit";
            this.detailSplit.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // detailSplit.Panel1
            // 
            this.detailSplit.Panel1.Controls.Add(this.mainSplit);
            // 
            // detailSplit.Panel2
            // 
            this.detailSplit.Panel2.Controls.Add(this.handGrid);
            this.detailSplit.Size = new System.Drawing.Size(933, 663);
            this.detailSplit.SplitterDistance = 433;
            this.detailSplit.TabIndex = 5;
            // 
            // handGrid
            // 
            this.handGrid.AllowUserToAddRows = false;
            this.handGrid.AllowUserToDeleteRows = false;
            this.handGrid.AllowUserToResizeColumns = false;
            this.handGrid.AllowUserToResizeRows = false;
            this.handGrid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.handGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.handGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.handGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.descriptionColumn,
            this.statusIconColumn,
            this.valueColumn,
            this.flagIconColumn,
            this.typeColumn,
            this.typeIconColumn,
            this.unitColumn,
            this.warningIconColumn,
            this.extraColumn,
            this.maximumColumn,
            this.defaultColumn,
            this.resultColumn,
            this.targetColumn,
            this.formatColumn,
            this.orderColumn,
            this.groupColumn,
            this.commentColumn,
            this.lengthColumn,
            this.liveIconColumn,
            this.keyColumn});
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.handGrid.DefaultCellStyle = dataGridViewCellStyle12;
            this.handGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.handGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.handGrid.HighlightSelectedColumnHeaders = false;
            this.handGrid.Location = new System.Drawing.Point(0, 0);
            this.handGrid.MultiSelect = false;
            this.handGrid.Name = "handGrid";
            this.handGrid.ReadOnly = true;
            this.handGrid.RowHeadersVisible = false;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.Red;
            this.handGrid.RowsDefaultCellStyle = dataGridViewCellStyle13;
            this.handGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.handGrid.Size = new System.Drawing.Size(933, 226);
            this.handGrid.TabIndex = 43;
            this.handGrid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.HandleCellClick);
            // 
            // nameColumn
            // 
            this.nameColumn.DataPropertyName = "sessionNum";
            this.nameColumn.HeaderText = "Status";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.ReadOnly = true;
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.DataPropertyName = "group";
            this.descriptionColumn.HeaderText = "Group";
            this.descriptionColumn.Name = "descriptionColumn";
            this.descriptionColumn.ReadOnly = true;
            // 
            // statusIconColumn
            // 
            this.statusIconColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            this.statusIconColumn.DataPropertyName = "sessionDate";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle2.NullValue")));
            this.statusIconColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.statusIconColumn.HeaderText = "";
            this.statusIconColumn.Name = "statusIconColumn";
            this.statusIconColumn.ReadOnly = true;
            this.statusIconColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.statusIconColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.statusIconColumn.Width = 5;
            // 
            // valueColumn
            // 
            this.valueColumn.DataPropertyName = "auxText1";
            this.valueColumn.HeaderText = "";
            this.valueColumn.Name = "valueColumn";
            this.valueColumn.ReadOnly = true;
            this.valueColumn.Width = 5;
            // 
            // flagIconColumn
            // 
            this.flagIconColumn.DataPropertyName = "siteId";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle3.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle3.NullValue")));
            this.flagIconColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.flagIconColumn.HeaderText = "";
            this.flagIconColumn.Name = "flagIconColumn";
            this.flagIconColumn.ReadOnly = true;
            this.flagIconColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.flagIconColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // typeColumn
            // 
            this.typeColumn.DataPropertyName = "auxText2";
            this.typeColumn.HeaderText = "";
            this.typeColumn.Name = "typeColumn";
            this.typeColumn.ReadOnly = true;
            this.typeColumn.Width = 5;
            // 
            // typeIconColumn
            // 
            this.typeIconColumn.DataPropertyName = "tableType";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle4.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle4.NullValue")));
            this.typeIconColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.typeIconColumn.HeaderText = "";
            this.typeIconColumn.Name = "typeIconColumn";
            this.typeIconColumn.ReadOnly = true;
            this.typeIconColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.typeIconColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // unitColumn
            // 
            this.unitColumn.DataPropertyName = "auxText3";
            this.unitColumn.HeaderText = "";
            this.unitColumn.Name = "unitColumn";
            this.unitColumn.ReadOnly = true;
            this.unitColumn.Width = 5;
            // 
            // warningIconColumn
            // 
            this.warningIconColumn.DataPropertyName = "tableSize";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle5.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle5.NullValue")));
            this.warningIconColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.warningIconColumn.HeaderText = "";
            this.warningIconColumn.Name = "warningIconColumn";
            this.warningIconColumn.ReadOnly = true;
            this.warningIconColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.warningIconColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // extraColumn
            // 
            this.extraColumn.DataPropertyName = "auxText4";
            this.extraColumn.HeaderText = "";
            this.extraColumn.Name = "extraColumn";
            this.extraColumn.ReadOnly = true;
            this.extraColumn.Width = 5;
            // 
            // maximumColumn
            // 
            this.maximumColumn.DataPropertyName = "nbHands";
            dataGridViewCellStyle6.Format = "N0";
            this.maximumColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.maximumColumn.HeaderText = "Hands";
            this.maximumColumn.Name = "maximumColumn";
            this.maximumColumn.ReadOnly = true;
            // 
            // defaultColumn
            // 
            this.defaultColumn.DataPropertyName = "totalRake";
            dataGridViewCellStyle7.Format = "N0";
            this.defaultColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.defaultColumn.HeaderText = "Rake";
            this.defaultColumn.Name = "defaultColumn";
            this.defaultColumn.ReadOnly = true;
            // 
            // resultColumn
            // 
            this.resultColumn.DataPropertyName = "totalWin";
            dataGridViewCellStyle8.Format = "N0";
            this.resultColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.resultColumn.HeaderText = "WIN";
            this.resultColumn.Name = "resultColumn";
            this.resultColumn.ReadOnly = true;
            // 
            // targetColumn
            // 
            this.targetColumn.DataPropertyName = "totalWinBB";
            this.targetColumn.HeaderText = "  WIN  $/100";
            this.targetColumn.Name = "targetColumn";
            this.targetColumn.ReadOnly = true;
            // 
            // formatColumn
            // 
            this.formatColumn.DataPropertyName = "winRate3";
            this.formatColumn.HeaderText = "   WIN  \r\n$/100";
            this.formatColumn.Name = "formatColumn";
            this.formatColumn.ReadOnly = true;
            // 
            // orderColumn
            // 
            this.orderColumn.DataPropertyName = "winRate1";
            this.orderColumn.HeaderText = "  NET WIN\r\n$/1000";
            this.orderColumn.Name = "orderColumn";
            this.orderColumn.ReadOnly = true;
            // 
            // groupColumn
            // 
            this.groupColumn.DataPropertyName = "winRate2";
            this.groupColumn.HeaderText = "  NET WIN\r\n$/100";
            this.groupColumn.Name = "groupColumn";
            this.groupColumn.ReadOnly = true;
            // 
            // commentColumn
            // 
            this.commentColumn.DataPropertyName = "sdWinRate1000";
            dataGridViewCellStyle9.Format = "N2";
            dataGridViewCellStyle9.NullValue = null;
            this.commentColumn.DefaultCellStyle = dataGridViewCellStyle9;
            this.commentColumn.HeaderText = "STD DEV \r\n$/1000";
            this.commentColumn.Name = "commentColumn";
            this.commentColumn.ReadOnly = true;
            // 
            // lengthColumn
            // 
            this.lengthColumn.DataPropertyName = "sdWinRate100";
            this.lengthColumn.HeaderText = "STD DEV \r\n$/100";
            this.lengthColumn.Name = "lengthColumn";
            this.lengthColumn.ReadOnly = true;
            // 
            // liveIconColumn
            // 
            this.liveIconColumn.DataPropertyName = "soparated";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle10.NullValue = ((object)(resources.GetObject("dataGridViewCellStyle10.NullValue")));
            this.liveIconColumn.DefaultCellStyle = dataGridViewCellStyle10;
            this.liveIconColumn.HeaderText = "Live";
            this.liveIconColumn.Name = "liveIconColumn";
            this.liveIconColumn.ReadOnly = true;
            this.liveIconColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.liveIconColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // keyColumn
            // 
            this.keyColumn.DataPropertyName = "startTime";
            dataGridViewCellStyle11.Format = "N0";
            this.keyColumn.DefaultCellStyle = dataGridViewCellStyle11;
            this.keyColumn.HeaderText = "time (unix)";
            this.keyColumn.Name = "keyColumn";
            this.keyColumn.ReadOnly = true;
            // 
            // hoverTip
            // 
            this.hoverTip.AutomaticDelay = 100;
            // 
            // HandHistoryControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.detailSplit);
            this.Name = "HandHistoryControl";
            this.Size = new System.Drawing.Size(933, 663);
            this.Load += new System.EventHandler(this.OnFilterChanged);
            this.mainSplit.Panel1.ResumeLayout(false);
            this.mainSplit.Panel1.PerformLayout();
            this.mainSplit.Panel2.ResumeLayout(false);
            this.mainSplit.Panel2.PerformLayout();
            this.mainSplit.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.rightPanel.PerformLayout();
            this.leftPanel.ResumeLayout(false);
            this.leftPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fifthIconBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sixthIconBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondIconBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thirdIconBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fourthIconBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstIconBox)).EndInit();
            this.comboPanel.ResumeLayout(false);
            this.comboPanel.PerformLayout();
            ((System.Windows.Forms.Control)(this.optionsGroup)).ResumeLayout(false);
            this.footerPanel.ResumeLayout(false);
            this.footerPanel.PerformLayout();
            this.detailSplit.Panel1.ResumeLayout(false);
            this.detailSplit.Panel2.ResumeLayout(false);
            this.detailSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.handGrid)).EndInit();
            this.ResumeLayout(false);

        }

    }

}
