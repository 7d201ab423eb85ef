// The lost designer half of Mainf, rebuilt with the controls the code declares, looks up or wires, laid out
// plainly: a menu of ten page buttons on the left, the pages filling the right, the report area below.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using StringLookup;

namespace CalleDor._
{
    public partial class Mainf
    {
        private CalleDor.AboutDialogs.AboutDialog activeAboutDialog;
        private AnalysisPanel analysisPanel;
        private StatsPanel statsPanel;
        private LinkControl menuButton1, menuButton2, menuButton3, menuButton4, menuButton5, menuButton6, menuButton7, menuButton8, menuButton9, menuButton10;
        private LinkControl pageLink1, pageLink2, pageLink3, pageLink4, pageLink5, pageLink6, pageLink7, pageLink8, pageLink9, pageLink10, statusLink;
        private Button configureButton, configureAdvancedButton, leakOptionsButton, radarButton;
        private GroupPanel filterGroupPanel;
        private Panel optionsFrame, periodPanel;
        private Label lblAdviceTitle, lbl_sections, leakFinderLabel, periodLabel, reportHeader, sidebarTitle, sidebarRanges, sidebarStats, sidebarCaption;
        private PictureBox leakFinderPicture, registeredBadge, sidebarIcon;

        private static T Put<T>(Control parent, T c, int x, int y, int w, int h, string text = null) where T : Control
        {
            c.SetBounds(x, y, w, h);
            if (text != null) c.Text = text;
            parent.Controls.Add(c);
            return c;
        }

        private LinkControl PageButton(Control parent, int page, int y)
        {
            LinkControl b = Put(parent, new LinkControl(), 5, y, 150, 36, "Page " + page);
            b.Tag = page.ToString();
            b.CheckedChanged += OnPeriodRadioChanged;
            return b;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            Size = new Size(1100, 760);
            toolTip1 = new ToolTip(components);
            contextMenu = new ContextMenuStrip(components);
            copyMenuItem = new ToolStripMenuItem("Copy");
            contextMenu.Items.Add(copyMenuItem);
            scanWorker = new BackgroundWorker();
            scanWorker.DoWork += OnBackgroundWork;
            refreshWorker = new BackgroundWorker();

            leftPanel = Put(this, new Panel(), 0, 0, 160, 760);
            rightPanel = Put(this, new Panel(), 160, 0, 940, 760);
            headerPanel = Put(rightPanel, new GroupPanel(), 0, 0, 940, 60);
            logoPictureBox = Put(headerPanel, new PictureBox(), 5, 5, 48, 48);
            iconPictureBox = Put(headerPanel, new PictureBox(), 60, 5, 48, 48);
            registeredBadge = Put(headerPanel, new PictureBox(), 880, 5, 48, 48);
            lbl_sections = Put(headerPanel, new Label(), 115, 5, 500, 48);
            optionsLabel = Put(headerPanel, new Label(), 620, 5, 250, 20);
            statusLink = Put(headerPanel, new LinkControl(), 620, 30, 120, 22, "Status");
            helpLink = Put(headerPanel, new LinkControl(), 745, 30, 120, 22, "Help");
            helpLink.Click += OnHelpLinkClick;

            menuButton1 = PageButton(leftPanel, 1, 5); menuButton2 = PageButton(leftPanel, 2, 45); menuButton3 = PageButton(leftPanel, 3, 85);
            menuButton4 = PageButton(leftPanel, 4, 125); menuButton5 = PageButton(leftPanel, 5, 165); menuButton6 = PageButton(leftPanel, 6, 205);
            menuButton7 = PageButton(leftPanel, 7, 245); menuButton8 = PageButton(leftPanel, 8, 285); menuButton9 = PageButton(leftPanel, 9, 325);
            menuButton10 = PageButton(leftPanel, 10, 365);
            periodPanel = Put(leftPanel, new Panel(), 0, 405, 160, 230);
            periodLabel = Put(periodPanel, new Label(), 5, 0, 150, 18, "Pages");
            pageLink1 = PageButton(periodPanel, 1, 20); pageLink2 = PageButton(periodPanel, 2, 20); pageLink3 = PageButton(periodPanel, 3, 20);
            pageLink4 = PageButton(periodPanel, 4, 20); pageLink5 = PageButton(periodPanel, 5, 20); pageLink6 = PageButton(periodPanel, 6, 20);
            pageLink7 = PageButton(periodPanel, 7, 20); pageLink8 = PageButton(periodPanel, 8, 20); pageLink9 = PageButton(periodPanel, 9, 20);
            pageLink10 = PageButton(periodPanel, 10, 20);
            foreach (Control link in periodPanel.Controls) if (link is LinkControl) { link.Top = 20 + 21 * (int.Parse((string)link.Tag) - 1); link.Height = 20; }
            fontTemplate = Put(leftPanel, new LinkControl(), 5, 640, 150, 20, "ZalvoTra");
            linkControl1 = Put(leftPanel, new LinkControl(), 5, 665, 75, 20, "About"); linkControl1.Click += OnAboutClicked;
            linkControl2 = Put(leftPanel, new LinkControl(), 80, 665, 75, 20, "Feedback"); linkControl2.Click += SendFeedbackMail;
            linkControl3 = Put(leftPanel, new LinkControl(), 5, 687, 75, 20, "Register"); linkControl3.Click += CheckLicense;
            linkControl4 = Put(leftPanel, new LinkControl(), 80, 687, 75, 20, "Website"); linkControl4.Click += OpenWebsite;
            linkControl5 = Put(leftPanel, new LinkControl(), 5, 709, 75, 20, "Support"); linkControl5.Click += OpenSupportPage;
            linkControl6 = Put(leftPanel, new LinkControl(), 80, 709, 75, 20, "Preview"); linkControl6.Click += ShowPreviewWindow;
            linkControl7 = Put(leftPanel, new LinkControl(), 5, 731, 75, 20, "Settings"); linkControl7.Click += OnSettingsClick;

            // The pages, one at a time in the same place.
            trackingService = Put(rightPanel, new Config.AppSettings(), 0, 60, 940, 500);
            exportService = Put(rightPanel, new ExportService(), 0, 60, 940, 500);
            playerPrimary = Put(rightPanel, new PlayerPanel(), 0, 60, 940, 500);
            playerTertiary = Put(rightPanel, new Connector(), 0, 60, 940, 500);
            playerSecondary = Put(rightPanel, new Logger2(), 0, 60, 940, 500);
            dataProvider = Put(rightPanel, new HandHistoryStats.AlertPanel(), 0, 60, 940, 500);
            step8Control = Put(rightPanel, new CalleDor._5.UCStep8(), 0, 60, 940, 500);
            analysisPanel = Put(rightPanel, new AnalysisPanel(), 0, 60, 940, 500);
            statsPanel = Put(rightPanel, new StatsPanel(), 0, 60, 940, 500);
            mapper = Put(rightPanel, new Mapper(), 0, 60, 940, 500);
            mapper.Hide(); statsPanel.Hide();

            // Page 7: the report chooser, the stats grid and the per-hand grid.
            finishPanel = Put(rightPanel, new GroupPanel(), 0, 60, 940, 500);
            optionsComboBox = Put(finishPanel, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 5, 5, 300, 21);
            optionsComboBox.Items.Add(SelectReportText);
            if (LoadedPages == null) LoadedPages = new string[0]; // the report names (the combo's entries) are not in the repository
            optionsComboBox.SelectedIndexChanged += OnReportSelected;
            driveComboBox = Put(finishPanel, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 310, 5, 150, 21);
            driveComboBox.Items.AddRange(new object[] { StringTable.FYqtlkQS2E(256666), StringTable.FYqtlkQS2E(256688), StringTable.FYqtlkQS2E(256702), StringTable.FYqtlkQS2E(256724) });
            driveComboBox.SelectedIndexChanged += OnDriveComboBoxSelectedIndexChanged;
            pathTextBox = Put(finishPanel, new TextBox(), 465, 5, 200, 21);
            finishButton = Put(finishPanel, new Button(), 670, 5, 80, 23, "Run");
            reportHeader = Put(finishPanel, new Label(), 5, 30, 400, 18);
            filterGroupPanel = Put(finishPanel, new GroupPanel(), 760, 0, 175, 60);
            detailsGrid = Put(finishPanel, new DataGridView { AllowUserToAddRows = false, RowHeadersVisible = false, ColumnHeadersVisible = false }, 5, 50, 210, 200);
            column30 = new DataGridViewTextBoxColumn { Width = 70 }; column31 = new DataGridViewTextBoxColumn { Width = 70 }; column32 = new DataGridViewTextBoxColumn { Width = 70 };
            detailsGrid.Columns.AddRange(column30, column31, column32);
            reportService = Put(finishPanel, new CalleDor._5.HandGridView { AllowUserToAddRows = false }, 220, 50, 500, 440);
            column27 = new DataGridViewTextBoxColumn { HeaderText = "Hand" }; column28 = new DataGridViewTextBoxColumn { HeaderText = "VPIP" }; column29 = new DataGridViewTextBoxColumn { HeaderText = "PFR" };
            reportService.Columns.AddRange(column27, column28, column29);

            // The sidebar summary with the advice text and the results grid.
            optionsFrame = Put(rightPanel, new Panel(), 0, 560, 940, 200);
            optionsPanel = Put(rightPanel, new GroupPanel(), 5, 565, 300, 30);
            summaryPanel = Put(optionsFrame, new GroupPanel(), 0, 35, 300, 160);
            sidebarTitle = Put(summaryPanel, new Label(), 5, 0, 290, 18);
            lblAdviceTitle = Put(summaryPanel, new Label(), 5, 20, 290, 18);
            txAdvice = Put(summaryPanel, new LabelX(), 5, 40, 290, 60);
            label1 = Put(summaryPanel, new Label(), 5, 100, 70, 18); label2 = Put(summaryPanel, new Label(), 75, 100, 70, 18);
            label3 = Put(summaryPanel, new Label(), 145, 100, 70, 18); label4 = Put(summaryPanel, new Label(), 215, 100, 70, 18);
            label5 = Put(summaryPanel, new Label(), 5, 120, 70, 18); label6 = Put(summaryPanel, new Label(), 75, 120, 70, 18);
            label7 = Put(summaryPanel, new Label(), 145, 120, 70, 18); label8 = Put(summaryPanel, new Label(), 215, 120, 70, 18);
            sidebarRanges = Put(optionsFrame, new Label(), 305, 0, 150, 18);
            sidebarStats = Put(optionsFrame, new Label(), 460, 0, 150, 18);
            sidebarIcon = Put(optionsFrame, new PictureBox(), 615, 0, 18, 18);
            sidebarCaption = Put(optionsFrame, new Label(), 640, 0, 200, 18);
            helpButton = Put(optionsFrame, new Glass.GlassButton(), 850, 0, 80, 24, "?");
            resultsGrid = Put(optionsFrame, new DataGridView { AllowUserToAddRows = false }, 305, 25, 630, 170);
            column1 = new DataGridViewTextBoxColumn(); column2 = new DataGridViewTextBoxColumn(); column3 = new DataGridViewTextBoxColumn();
            column4 = new DataGridViewImageColumn(); column5 = new DataGridViewTextBoxColumn(); column6 = new DataGridViewTextBoxColumn();
            column7 = new DataGridViewTextBoxColumn(); column8 = new DataGridViewTextBoxColumn(); column9 = new DataGridViewTextBoxColumn();
            column10 = new DataGridViewTextBoxColumn { Name = StringTable.Get(253746) };
            resultsGrid.Columns.AddRange(column1, column2, column3, column4, column5, column6, column7, column8, column9, column10);

            // Page controls: the configure buttons (page 10), the leak finder (page 1), the message panel.
            configureButton = Put(rightPanel, new Button(), 320, 565, 120, 25, "Configure");
            configureAdvancedButton = Put(rightPanel, new Button(), 445, 565, 120, 25, "Advanced");
            leakOptionsButton = Put(rightPanel, new Button(), 570, 565, 120, 25, "Leak options");
            radarButton = Put(rightPanel, new Button(), 695, 565, 80, 25, "Radar");
            leakFinderLabel = Put(rightPanel, new Label(), 780, 565, 100, 18, "Leak finder");
            leakFinderPicture = Put(rightPanel, new PictureBox(), 885, 565, 25, 25);
            continueButton = Put(rightPanel, new Glass.GlassButton(), 320, 595, 120, 25, "Continue");
            continueButton.Tag = "1";
            continueButton.Click += OnLinkButtonClick;
            wizardStep = Put(rightPanel, new CalleDor._5.VideoPlayer(), 320, 625, 610, 130);
            linkLabel1 = Put(rightPanel, new LinkLabel(), 780, 595, 150, 18, "Website");
            linkLabel1.Click += OpenWebsite;

            Controls.SetChildIndex(leftPanel, 0);
            ResumeLayout(false);
        }

        private static readonly string SelectReportText = StringTable.Get(252164);

        /// <summary>The report kind changed (hero, opponents or both): the selected report is shown again.</summary>
        private void OnDriveComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            RefreshSelection();
        }
    }
}
