/*
 * Hosts a picture of a table with six clickable category areas, each with a grade image and a list
 * of player names. UpdateCategoryCounts fills the per-category name lists and sets the grade
 * images from grade meter controls passed in by the caller. A click on an area copies that
 * category's names into shownPlayers and resets paging. ShowPlayerName and the two arrow handlers
 * then page through those names. Analysis, export and import buttons pass straight through to the
 * embedded StatsPanel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DesignTimeSupport;
using ErrorHandling;
using GradeMeter;
using ElbeNex;
using Registration;
using Utilities;
using StatsViewer;

namespace StatViews {
    internal partial class StatTableView : UserControl {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox iconPicture;
        private System.Windows.Forms.PictureBox smallIconPicture;
        private System.Windows.Forms.PictureBox backPicture;
        private System.Windows.Forms.PictureBox bigBlindPicture;
        private DevComponents.DotNetBar.Controls.GroupPanel mainGroupPanel;
        private HostControl statsToggleButton;
        private System.Windows.Forms.PictureBox tablePicture;
        private System.Windows.Forms.PictureBox previousArrow;
        private System.Windows.Forms.PictureBox nextArrow;
        private System.Windows.Forms.Label playerNameLabel;
        private System.Windows.Forms.Label categoryLabel;
        private System.Windows.Forms.Label pagerLabel;
        private StatsPanel statsPanel;
        private DevComponents.DotNetBar.PanelEx newAnalysisButton;
        private System.Windows.Forms.PictureBox gradePicture4;
        private System.Windows.Forms.PictureBox gradePicture3;
        private System.Windows.Forms.PictureBox gradePicture2;
        private System.Windows.Forms.PictureBox gradePicture1;
        private System.Windows.Forms.PictureBox gradePicture0;
        private System.Windows.Forms.PictureBox gradePicture5;
        private DevComponents.DotNetBar.Controls.GroupPanel analysisGroupPanel;
        private DevComponents.DotNetBar.PanelEx exportAllButton;
        private DevComponents.DotNetBar.PanelEx startAnalysisButton;
        private HostControl exportButton;
        private System.Windows.Forms.Label descriptionLabel;
        private DevComponents.DotNetBar.PanelEx importDataButton;
        private System.Windows.Forms.LinkLabel similarPlayersLink;
        private System.Windows.Forms.ToolTip toolTip;
        private HostControl videoButton;

        public Mainf mainForm;

        /// <summary>
        /// Hit areas in tablePicture client coordinates, since the mouse handlers read locations
        /// from tablePicture's own events.
        /// </summary>
        private Rectangle topRightArea = new Rectangle(725, 55, 84, 60);
        private Rectangle leftArea = new Rectangle(76, 275, 84, 60);
        private Rectangle bottomLeftArea = new Rectangle(307, 398, 84, 60);
        private Rectangle bottomRightArea = new Rectangle(542, 397, 84, 60);
        private Rectangle rightArea = new Rectangle(751, 280, 84, 60);
        private Rectangle topLeftArea = new Rectangle(118, 55, 84, 60);

        /// <summary>
        /// One name list per category, indexed the same as categoryAreas, the grade pictures and
        /// the category names in the click handler.
        /// </summary>
        private List<string>[] categoryPlayers = new List<string>[]
        {
            new List<string>(),
            new List<string>(),
            new List<string>(),
            new List<string>(),
            new List<string>(),
            new List<string>()
        };

        /// <summary>
        /// Order fixes each category's index: 0 top right, 1 right, 2 bottom right, 3 bottom left,
        /// 4 left, 5 top left.
        /// </summary>
        private Rectangle[] categoryAreas;

        /// <summary>
        /// Set at the end of the constructor, so it holds the most recently built instance; never
        /// set in design mode.
        /// </summary>
        internal static StatTableView currentInstance;

        /// <summary>
        /// True until the hint has been shown for the area under the cursor, so moving inside one
        /// area does not re-show the tooltip.
        /// </summary>
        bool showHint = true;

        /// <summary>
        /// Position within shownPlayers of the name on screen; reset to 0 on each area click.
        /// </summary>
        int playerIndex = 0;

        /// <summary>
        /// A copy of one category's list, so a later UpdateCategoryCounts does not change the list
        /// being paged.
        /// </summary>
        List<string> shownPlayers = new List<string>();

        public StatTableView()
            : base()
        {
            // Built before InitializeComponent because it copies only the rectangle fields, which
            // are already initialised.
            categoryAreas = new Rectangle[]
            {
                topRightArea,
                rightArea,
                bottomRightArea,
                bottomLeftArea,
                leftArea,
                topLeftArea
            };
            InitializeComponent();
            // In the designer the control stops here, so LoadData, tooltips and currentInstance
            // are skipped.
            if (DesignModeHelper.IsDesignMode(this))
                return;

            GetScreenHeight();

            RegistrationState.AppDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            this.DoubleBuffered = true;

            try
            {
                mainGroupPanel.BringToFront();
                LoadData();
            }
            catch (Exception ex)
            {
                Mainf.startupLabel = "pluginloading";
                
                // Logs every failure except one whose text contains this marker string;
                // startupLabel is set in both cases.
                if (!ex.ToString().Contains("prLKzwRC7v6KZrP4"))
                    ErrorLogger.Log(ex, "");
            }

            currentInstance = this;
            test();
        }


        internal void SetToolTipActive(bool e)
        {
            toolTip.Active = e;
        }
        private void test()
        {
            toolTip.SetToolTip(similarPlayersLink, "After players have been selected in the table, filter hands you obtain from cash games with players who play similarly to those" +
            " players.");
            toolTip.SetToolTip(newAnalysisButton, "Starting a new analysis will purge the existing hand data.");
            toolTip.SetToolTip(exportAllButton, "Export all Player Analysis Data.");
            toolTip.SetToolTip(importDataButton, "Import exported Player Analysis Data file.");
            videoButton.SetHelpText(DateTextHelpers.WrapText("off"));
            exportButton.SetHelpText(DateTextHelpers.WrapText("off"));
        }

        public void GetScreenHeight()
        {
            int screenHeight = SystemInformation.VirtualScreen.Size.Height;
        }
        public void LoadData()
        {
        }

        public void UpdateCategoryCounts(List<List<GradeMeterControl>> allStatPreviews)
        {
            // Same index order as categoryAreas, so image i belongs to area i.
            PictureBox[] allImages = new PictureBox[]
            {
                gradePicture0,
                gradePicture1,
                gradePicture2,
                gradePicture3,
                gradePicture4,
                gradePicture5
            };
            // Replaces the lists rather than clearing them, which leaves any earlier copy in
            // shownPlayers unchanged.
            categoryPlayers = new List<string>[]
            {
                new List<string>(),
                new List<string>(),
                new List<string>(),
                new List<string>(),
                new List<string>(),
                new List<string>()
            };

            // Reads indices 0 to 5, so allStatPreviews needs at least six inner lists.
            for (int i = 0; i < 6; i++)
            {
                double percent = 0;
                foreach (GradeMeterControl os in allStatPreviews[i])
                {
                    // Entries with Model.IsEnabled true add neither a factor nor a name.
                    if (os.Model.IsEnabled)
                        continue;

                    percent += os.Model.Factor;
                    // Invalid entries still add their factor to the total but do not add a name.
                    if (os.IsInvalid)
                        continue;
                    string name = os.Model.Title;
                    // Null or empty titles are dropped; duplicate titles are kept.
                    if (name != null && !name.Equals(""))
                        categoryPlayers[i].Add(name);
                }

                // Without registration only categories 0 and 1 can show a grade; empty categories
                // are always hidden. The grade divides by the full list count, including skipped
                // entries. Example: four entries where three are not enabled, with factors 0.2,
                // 0.4 and 0.6, give 1.2 / 4 = 0.3.
                if (allStatPreviews[i].Count > 0 && (RegistrationState.Registered || (!RegistrationState.Registered && i < 2)))
                {
                    allImages[i].Show();
                    allImages[i].Image = GradeMeterControl.GradeImageFor(percent / allStatPreviews[i].Count);
                }
                else
                    allImages[i].Hide();
            }
        }

        private void StatsToggleButton_Click(object sender, EventArgs w1)
        {
            statsPanel.BringToFront();
            statsPanel.Show();
        }

        private void TablePicture_MouseMove(object sc, MouseEventArgs w1)
        {
            bool overArea = false;
            Point location = w1.Location;
            foreach (Rectangle area in categoryAreas)
            {
                // Edges are inclusive, so an area at X 725 with width 84 matches X 725 through
                // 809.
                if (location.X >= area.Location.X && location.X <= area.Location.X + area.Width &&
                    location.Y >= area.Location.Y && location.Y <= area.Location.Y + area.Height)
                {
                    overArea = true;
                    if (UCStep1.HintsEnabled && showHint)
                        toolTip.Show("Click to see players with similar playing styles!", tablePicture, 1000);
                    // The first matching area wins, following categoryAreas order.
                    break;
                }
            }
            // Leaving all areas rearms the hint; staying inside one suppresses it until the cursor
            // leaves.
            showHint = !overArea;
            if (!overArea)
                toolTip.Hide(tablePicture);
            this.Cursor = overArea ? Cursors.Hand : Cursors.Default;
        }

        private void TablePicture_MouseClick(object sc, MouseEventArgs w1)
        {
            int selected = -1;
            Point location = w1.Location;
            for(int i = 0; i < categoryAreas.Length; i++)
            {
                Rectangle area = categoryAreas[i];
                if (location.X >= area.Location.X && location.X <= area.Location.X + area.Width &&
                    location.Y >= area.Location.Y && location.Y <= area.Location.Y + area.Height)
                {
                    selected = i;
                    break;
                }
            }

            // Index matches categoryAreas; a click outside every area changes nothing.
            string[] categoryNames = new string[] { "PREFLOP LIMP", "PREFLOP RAISE", "THREE BET PRE", "CHECKRAISE FLOP", "CBET TURN", "RIVER BET" };
            if (selected != -1)
            {
                categoryLabel.Text = categoryNames[selected];
                // The table background depends on whether the chosen category has any names.
                if (categoryPlayers[selected].Count > 0)
                    tablePicture.Image = ElbeNex.Properties.Resources.table_resized_withoutLogo;
                else
                    tablePicture.Image = ElbeNex.Properties.Resources.table_resized;

                shownPlayers = new List<string>();
                shownPlayers.AddRange(categoryPlayers[selected]);
                playerIndex = 0;
                // With started true, the first name is shown and playerIndex stays at 0 as set
                // above.
                ShowPlayerName(true, true);
            }
        }


        /// <summary>
        /// Shows the first name when started is true. Otherwise it moves playerIndex one step in
        /// the direction given by increment and shows that name. Arrow visibility is then
        /// recomputed from the new index.
        /// </summary>
        private void ShowPlayerName(bool started, bool increment)
        {
            playerNameLabel.Show();
            List<string> players = shownPlayers;

            // For an empty list the label is blanked. Both arrows end hidden, since index 0 is
            // neither below -1 nor above 0.
            if (shownPlayers.Count == 0)
            {
                previousArrow.Hide();
                nextArrow.Hide();
                playerNameLabel.Text = "";
            }
            else
            {
                if (started)
                {
                    playerNameLabel.Text = players[0];
                }
                else if(increment)
                {
                    playerIndex++;
                    playerNameLabel.Text = players[playerIndex];
                }
                else if(!increment)
                {
                    playerIndex--;
                    playerNameLabel.Text = players[playerIndex];
                }
            }

            // The arrows are hidden at the ends, which keeps the index in range. Example with
            // three names: at index 0 only next shows, and after two next clicks, at index 2, only
            // previous shows.
            nextArrow.Visible = playerIndex < (players.Count - 1);
            previousArrow.Visible = playerIndex > 0;
        }
        private void PreviousArrow_Click(object sender, EventArgs e)
        {
            ShowPlayerName(false, false);
        }

        private void NextArrow_Click(object sender, EventArgs e)
        {
            ShowPlayerName(false, true);
        }

        private void Arrow_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void Arrow_MouseLeave(object sc, EventArgs w1)
        {
            this.Cursor = Cursors.Default;
        }

        private void TablePicture_Paint(object sc, PaintEventArgs w1)
        {
        }

        internal void ShowEntryDetails(string first, string second, string third, Image image, string firstValue, string secondValue, string thirdValue)
        {
        }

        private void NewAnalysisButton_Click(object sender, EventArgs e)
        {
        }

        private void ExportAllButton_Click(object sender, EventArgs e)
        {
        }

        internal void UpdateGradeImage(Bitmap image, double value)
        {
        }

        private void StartAnalysisButton_Click(object sc, EventArgs w1)
        {
            statsPanel.StartAnalysis();
        }

        private void ExportButton_Click(object sc, EventArgs w1)
        {
            statsPanel.ExportAnalysisData();
        }

        private void ImportDataButton_Click(object sc, EventArgs w1)
        {
            statsPanel.ImportAnalysisData();
        }

        private void SimilarPlayersLink_LinkClicked(object sc, LinkLabelLinkClickedEventArgs w1)
        {
            statsPanel.BringToFront();
        }

        private void VideoButton_Click(object e, EventArgs o)
        {
            statsPanel.ShowHandPlayer(e, o);
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base class disposes
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. The grade pictures and arrows are children of tablePicture, so
        /// their positions are relative to it, and they start hidden until UpdateCategoryCounts or
        /// a click reveals them. statsPanel fills mainGroupPanel. Because it is added last it sits
        /// behind the table, and the toggle and link handlers bring it forward.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatTableView));
            this.mainGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.similarPlayersLink = new System.Windows.Forms.LinkLabel();
            this.analysisGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.videoButton = new HostControl();
            this.importDataButton = new DevComponents.DotNetBar.PanelEx();
            this.exportAllButton = new DevComponents.DotNetBar.PanelEx();
            this.startAnalysisButton = new DevComponents.DotNetBar.PanelEx();
            this.exportButton = new HostControl();
            this.descriptionLabel = new System.Windows.Forms.Label();
            this.newAnalysisButton = new DevComponents.DotNetBar.PanelEx();
            this.statsToggleButton = new HostControl();
            this.tablePicture = new System.Windows.Forms.PictureBox();
            this.gradePicture2 = new System.Windows.Forms.PictureBox();
            this.gradePicture1 = new System.Windows.Forms.PictureBox();
            this.gradePicture0 = new System.Windows.Forms.PictureBox();
            this.gradePicture5 = new System.Windows.Forms.PictureBox();
            this.gradePicture3 = new System.Windows.Forms.PictureBox();
            this.gradePicture4 = new System.Windows.Forms.PictureBox();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.previousArrow = new System.Windows.Forms.PictureBox();
            this.nextArrow = new System.Windows.Forms.PictureBox();
            this.playerNameLabel = new System.Windows.Forms.Label();
            this.pagerLabel = new System.Windows.Forms.Label();
            this.statsPanel = new StatsPanel();
            this.bigBlindPicture = new System.Windows.Forms.PictureBox();
            this.backPicture = new System.Windows.Forms.PictureBox();
            this.smallIconPicture = new System.Windows.Forms.PictureBox();
            this.iconPicture = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mainGroupPanel.SuspendLayout();
            this.analysisGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tablePicture)).BeginInit();
            this.tablePicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture0)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.previousArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nextArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bigBlindPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallIconPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // mainGroupPanel
            // 
            this.mainGroupPanel.BackColor = System.Drawing.Color.FromArgb(205, 205, 201);
            this.mainGroupPanel.Controls.Add(this.similarPlayersLink);
            this.mainGroupPanel.Controls.Add(this.analysisGroupPanel);
            this.mainGroupPanel.Controls.Add(this.newAnalysisButton);
            this.mainGroupPanel.Controls.Add(this.statsToggleButton);
            this.mainGroupPanel.Controls.Add(this.tablePicture);
            this.mainGroupPanel.Controls.Add(this.statsPanel);
            this.mainGroupPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainGroupPanel.Location = new System.Drawing.Point(0, 0);
            this.mainGroupPanel.Name = "mainGroupPanel";
            this.mainGroupPanel.Size = new System.Drawing.Size(933, 663);
            this.mainGroupPanel.Style.BackColor = System.Drawing.Color.FromArgb(205, 205, 201);
            this.mainGroupPanel.Style.BackColor2 = System.Drawing.Color.FromArgb(205, 205, 201);
            this.mainGroupPanel.Style.BackColorGradientAngle = 90;
            this.mainGroupPanel.Style.BackColorGradientType = DevComponents.DotNetBar.eGradientType.Radial;
            this.mainGroupPanel.Style.BorderBottomWidth = 1;
            this.mainGroupPanel.Style.BorderColor = System.Drawing.Color.Gray;
            this.mainGroupPanel.Style.BorderLeftWidth = 1;
            this.mainGroupPanel.Style.BorderRightWidth = 1;
            this.mainGroupPanel.Style.BorderTopWidth = 1;
            this.mainGroupPanel.Style.Class = "";
            this.mainGroupPanel.Style.CornerDiameter = 4;
            this.mainGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.mainGroupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.mainGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.mainGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.mainGroupPanel.StyleMouseDown.Class = "";
            this.mainGroupPanel.StyleMouseOver.Class = "";
            this.mainGroupPanel.TabIndex = 25;
            // 
            // similarPlayersLink
            // 
            this.similarPlayersLink.ActiveLinkColor = System.Drawing.Color.Black;
            this.similarPlayersLink.AutoSize = true;
            this.similarPlayersLink.BackColor = System.Drawing.Color.DarkRed;
            this.similarPlayersLink.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.similarPlayersLink.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.similarPlayersLink.ForeColor = System.Drawing.Color.White;
            this.similarPlayersLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.similarPlayersLink.LinkColor = System.Drawing.Color.White;
            this.similarPlayersLink.Location = new System.Drawing.Point(19, 121);
            this.similarPlayersLink.Name = "similarPlayersLink";
            this.similarPlayersLink.Size = new System.Drawing.Size(158, 15);
            this.similarPlayersLink.TabIndex = 68;
            this.similarPlayersLink.TabStop = true;
            this.similarPlayersLink.Text = "Find similar players";
            this.similarPlayersLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.SimilarPlayersLink_LinkClicked);
            // 
            // analysisGroupPanel
            // 
            this.analysisGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.analysisGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.analysisGroupPanel.Controls.Add(this.videoButton);
            this.analysisGroupPanel.Controls.Add(this.importDataButton);
            this.analysisGroupPanel.Controls.Add(this.exportAllButton);
            this.analysisGroupPanel.Controls.Add(this.startAnalysisButton);
            this.analysisGroupPanel.Controls.Add(this.exportButton);
            this.analysisGroupPanel.Controls.Add(this.descriptionLabel);
            this.analysisGroupPanel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.analysisGroupPanel.Location = new System.Drawing.Point(18, 113);
            this.analysisGroupPanel.Name = "analysisGroupPanel";
            this.analysisGroupPanel.Size = new System.Drawing.Size(895, 111);
            this.analysisGroupPanel.Style.BackColor = System.Drawing.Color.White;
            this.analysisGroupPanel.Style.BackColor2 = System.Drawing.Color.Gainsboro;
            this.analysisGroupPanel.Style.BackColorGradientAngle = 90;
            this.analysisGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.analysisGroupPanel.Style.BorderBottomWidth = 1;
            this.analysisGroupPanel.Style.BorderColor = System.Drawing.Color.Black;
            this.analysisGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.analysisGroupPanel.Style.BorderLeftWidth = 1;
            this.analysisGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.analysisGroupPanel.Style.BorderRightWidth = 1;
            this.analysisGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.analysisGroupPanel.Style.BorderTopWidth = 1;
            this.analysisGroupPanel.Style.Class = "";
            this.analysisGroupPanel.Style.CornerDiameter = 3;
            this.analysisGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.analysisGroupPanel.Style.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.analysisGroupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.analysisGroupPanel.Style.TextColor = System.Drawing.Color.Black;
            this.analysisGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.analysisGroupPanel.StyleMouseDown.Class = "";
            this.analysisGroupPanel.StyleMouseOver.Class = "";
            this.analysisGroupPanel.TabIndex = 67;
            this.analysisGroupPanel.Text = "Player Analysis";
            // 
            // videoButton
            // 
            this.videoButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.videoButton.BackgroundImage = ElbeNex.Properties.Resources.video;
            this.videoButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.videoButton.Image = ElbeNex.Properties.Resources.video;
            this.videoButton.Location = new System.Drawing.Point(288, 58);
            this.videoButton.Name = "videoButton";
            this.videoButton.On = false;
            this.videoButton.Size = new System.Drawing.Size(32, 28);
            this.videoButton.TabIndex = 13;
            this.videoButton.UseVisualStyleBackColor = true;
            this.videoButton.Click += new System.EventHandler(this.VideoButton_Click);
            // 
            // importDataButton
            // 
            this.importDataButton.CanvasColor = System.Drawing.SystemColors.Control;
            this.importDataButton.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.importDataButton.Location = new System.Drawing.Point(9, 58);
            this.importDataButton.Name = "importDataButton";
            this.importDataButton.Size = new System.Drawing.Size(148, 28);
            this.importDataButton.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.importDataButton.Style.BackColor1.Color = System.Drawing.Color.DarkRed;
            this.importDataButton.Style.BackColor2.Color = System.Drawing.Color.Red;
            this.importDataButton.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.importDataButton.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 146, 118);
            this.importDataButton.Style.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importDataButton.Style.ForeColor.Color = System.Drawing.Color.White;
            this.importDataButton.Style.GradientAngle = 90;
            this.importDataButton.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.importDataButton.StyleMouseOver.BackColor1.Color = System.Drawing.Color.Red;
            this.importDataButton.StyleMouseOver.BackColor2.Color = System.Drawing.Color.Red;
            this.importDataButton.StyleMouseOver.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.importDataButton.StyleMouseOver.BorderColor.Color = System.Drawing.Color.DarkRed;
            this.importDataButton.StyleMouseOver.ForeColor.Color = System.Drawing.Color.WhiteSmoke;
            this.importDataButton.TabIndex = 12;
            this.importDataButton.Text = "Import Data";
            this.importDataButton.Click += new System.EventHandler(this.ImportDataButton_Click);
            // 
            // exportAllButton
            // 
            this.exportAllButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.exportAllButton.CanvasColor = System.Drawing.SystemColors.Control;
            this.exportAllButton.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.exportAllButton.Location = new System.Drawing.Point(326, 58);
            this.exportAllButton.Name = "exportAllButton";
            this.exportAllButton.Size = new System.Drawing.Size(230, 28);
            this.exportAllButton.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.exportAllButton.Style.BackColor1.Color = System.Drawing.Color.FromArgb(187, 187, 162);
            this.exportAllButton.Style.BackColor2.Color = System.Drawing.Color.FromArgb(242, 241, 235);
            this.exportAllButton.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.exportAllButton.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 146, 118);
            this.exportAllButton.Style.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportAllButton.Style.ForeColor.Color = System.Drawing.Color.Black;
            this.exportAllButton.Style.GradientAngle = 90;
            this.exportAllButton.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.exportAllButton.StyleMouseOver.BackColor1.Color = System.Drawing.Color.FromArgb(155, 186, 237);
            this.exportAllButton.StyleMouseOver.BackColor2.Color = System.Drawing.Color.FromArgb(155, 186, 237);
            this.exportAllButton.StyleMouseOver.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.exportAllButton.StyleMouseOver.BorderColor.Color = System.Drawing.Color.FromArgb(49, 106, 197);
            this.exportAllButton.TabIndex = 9;
            this.exportAllButton.Click += new System.EventHandler(this.ExportAllButton_Click);
            // 
            // startAnalysisButton
            // 
            this.startAnalysisButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.startAnalysisButton.CanvasColor = System.Drawing.SystemColors.Control;
            this.startAnalysisButton.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.startAnalysisButton.Location = new System.Drawing.Point(722, 58);
            this.startAnalysisButton.Name = "startAnalysisButton";
            this.startAnalysisButton.Size = new System.Drawing.Size(148, 28);
            this.startAnalysisButton.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.startAnalysisButton.Style.BackColor1.Color = System.Drawing.Color.FromArgb(187, 187, 162);
            this.startAnalysisButton.Style.BackColor2.Color = System.Drawing.Color.FromArgb(242, 241, 235);
            this.startAnalysisButton.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.startAnalysisButton.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 146, 118);
            this.startAnalysisButton.Style.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.startAnalysisButton.Style.ForeColor.Color = System.Drawing.Color.Black;
            this.startAnalysisButton.Style.GradientAngle = 90;
            this.startAnalysisButton.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.startAnalysisButton.StyleMouseOver.BackColor1.Color = System.Drawing.Color.FromArgb(155, 186, 237);
            this.startAnalysisButton.StyleMouseOver.BackColor2.Color = System.Drawing.Color.FromArgb(155, 186, 237);
            this.startAnalysisButton.StyleMouseOver.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.startAnalysisButton.StyleMouseOver.BorderColor.Color = System.Drawing.Color.FromArgb(49, 106, 197);
            this.startAnalysisButton.TabIndex = 7;
            this.startAnalysisButton.Text = "Start Analysis";
            this.startAnalysisButton.Click += new System.EventHandler(this.StartAnalysisButton_Click);
            // 
            // exportButton
            // 
            this.exportButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.exportButton.BackgroundImage = ElbeNex.Properties.Resources.export_small;
            this.exportButton.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportButton.Image = ElbeNex.Properties.Resources.video;
            this.exportButton.Location = new System.Drawing.Point(562, 58);
            this.exportButton.Name = "exportButton";
            this.exportButton.On = false;
            this.exportButton.Size = new System.Drawing.Size(32, 28);
            this.exportButton.TabIndex = 4;
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.ExportButton_Click);
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.descriptionLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descriptionLabel.ForeColor = System.Drawing.Color.FromArgb(152, 0, 0);
            this.descriptionLabel.Location = new System.Drawing.Point(7, 8);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(864, 48);
            this.descriptionLabel.TabIndex = 0;
            this.descriptionLabel.Text = resources.GetString("descriptionLabel.Text");
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // newAnalysisButton
            // 
            this.newAnalysisButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.newAnalysisButton.CanvasColor = System.Drawing.SystemColors.Control;
            this.newAnalysisButton.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.newAnalysisButton.Location = new System.Drawing.Point(777, 629);
            this.newAnalysisButton.Name = "newAnalysisButton";
            this.newAnalysisButton.Size = new System.Drawing.Size(112, 31);
            this.newAnalysisButton.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.newAnalysisButton.Style.BackColor1.Color = System.Drawing.Color.FromArgb(187, 187, 162);
            this.newAnalysisButton.Style.BackColor2.Color = System.Drawing.Color.FromArgb(242, 241, 235);
            this.newAnalysisButton.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.newAnalysisButton.Style.BorderColor.Color = System.Drawing.Color.FromArgb(146, 146, 118);
            this.newAnalysisButton.Style.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newAnalysisButton.Style.ForeColor.Color = System.Drawing.Color.Black;
            this.newAnalysisButton.Style.GradientAngle = 90;
            this.newAnalysisButton.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.newAnalysisButton.StyleMouseOver.BackColor1.Color = System.Drawing.Color.FromArgb(155, 186, 237);
            this.newAnalysisButton.StyleMouseOver.BackColor2.Color = System.Drawing.Color.FromArgb(155, 186, 237);
            this.newAnalysisButton.StyleMouseOver.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.newAnalysisButton.StyleMouseOver.BorderColor.Color = System.Drawing.Color.FromArgb(49, 106, 197);
            this.newAnalysisButton.TabIndex = 56;
            this.newAnalysisButton.Text = "New Analysis";
            this.newAnalysisButton.Visible = false;
            this.newAnalysisButton.Click += new System.EventHandler(this.NewAnalysisButton_Click);
            // 
            // statsToggleButton
            // 
            this.statsToggleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.statsToggleButton.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statsToggleButton.Location = new System.Drawing.Point(895, 526);
            this.statsToggleButton.Name = "statsToggleButton";
            this.statsToggleButton.On = false;
            this.statsToggleButton.Size = new System.Drawing.Size(20, 137);
            this.statsToggleButton.TabIndex = 27;
            this.statsToggleButton.Text = "Stats";
            this.statsToggleButton.UseVisualStyleBackColor = true;
            this.statsToggleButton.Visible = false;
            this.statsToggleButton.Click += new System.EventHandler(this.StatsToggleButton_Click);
            // 
            // tablePicture
            // 
            this.tablePicture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tablePicture.BackColor = System.Drawing.Color.FromArgb(205, 205, 201);
            this.tablePicture.Controls.Add(this.gradePicture2);
            this.tablePicture.Controls.Add(this.gradePicture1);
            this.tablePicture.Controls.Add(this.gradePicture0);
            this.tablePicture.Controls.Add(this.gradePicture5);
            this.tablePicture.Controls.Add(this.gradePicture3);
            this.tablePicture.Controls.Add(this.gradePicture4);
            this.tablePicture.Controls.Add(this.categoryLabel);
            this.tablePicture.Controls.Add(this.previousArrow);
            this.tablePicture.Controls.Add(this.nextArrow);
            this.tablePicture.Controls.Add(this.playerNameLabel);
            this.tablePicture.Controls.Add(this.pagerLabel);
            this.tablePicture.Image = ElbeNex.Properties.Resources.table_resized;
            this.tablePicture.Location = new System.Drawing.Point(0, 182);
            this.tablePicture.Name = "tablePicture";
            this.tablePicture.Size = new System.Drawing.Size(933, 600);
            this.tablePicture.TabIndex = 20;
            this.tablePicture.TabStop = false;
            this.tablePicture.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TablePicture_MouseMove);
            this.tablePicture.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TablePicture_MouseClick);
            this.tablePicture.Paint += new System.Windows.Forms.PaintEventHandler(this.TablePicture_Paint);
            // 
            // gradePicture2
            // 
            this.gradePicture2.BackColor = System.Drawing.Color.Transparent;
            this.gradePicture2.Image = ((System.Drawing.Image)(resources.GetObject("gradePicture2.Image")));
            this.gradePicture2.Location = new System.Drawing.Point(598, 440);
            this.gradePicture2.Name = "gradePicture2";
            this.gradePicture2.Size = new System.Drawing.Size(47, 34);
            this.gradePicture2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.gradePicture2.TabIndex = 72;
            this.gradePicture2.TabStop = false;
            this.gradePicture2.Visible = false;
            // 
            // gradePicture1
            // 
            this.gradePicture1.BackColor = System.Drawing.Color.Transparent;
            this.gradePicture1.Image = ((System.Drawing.Image)(resources.GetObject("gradePicture1.Image")));
            this.gradePicture1.Location = new System.Drawing.Point(810, 333);
            this.gradePicture1.Name = "gradePicture1";
            this.gradePicture1.Size = new System.Drawing.Size(47, 34);
            this.gradePicture1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.gradePicture1.TabIndex = 71;
            this.gradePicture1.TabStop = false;
            this.gradePicture1.Visible = false;
            // 
            // gradePicture0
            // 
            this.gradePicture0.BackColor = System.Drawing.Color.Transparent;
            this.gradePicture0.Image = ((System.Drawing.Image)(resources.GetObject("gradePicture0.Image")));
            this.gradePicture0.Location = new System.Drawing.Point(786, 98);
            this.gradePicture0.Name = "gradePicture0";
            this.gradePicture0.Size = new System.Drawing.Size(47, 34);
            this.gradePicture0.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.gradePicture0.TabIndex = 70;
            this.gradePicture0.TabStop = false;
            this.gradePicture0.Visible = false;
            // 
            // gradePicture5
            // 
            this.gradePicture5.BackColor = System.Drawing.Color.Transparent;
            this.gradePicture5.Image = ((System.Drawing.Image)(resources.GetObject("gradePicture5.Image")));
            this.gradePicture5.Location = new System.Drawing.Point(85, 98);
            this.gradePicture5.Name = "gradePicture5";
            this.gradePicture5.Size = new System.Drawing.Size(47, 34);
            this.gradePicture5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.gradePicture5.TabIndex = 69;
            this.gradePicture5.TabStop = false;
            this.gradePicture5.Visible = false;
            // 
            // gradePicture3
            // 
            this.gradePicture3.BackColor = System.Drawing.Color.Transparent;
            this.gradePicture3.Image = ((System.Drawing.Image)(resources.GetObject("gradePicture3.Image")));
            this.gradePicture3.Location = new System.Drawing.Point(271, 440);
            this.gradePicture3.Name = "gradePicture3";
            this.gradePicture3.Size = new System.Drawing.Size(47, 34);
            this.gradePicture3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.gradePicture3.TabIndex = 68;
            this.gradePicture3.TabStop = false;
            this.gradePicture3.Visible = false;
            // 
            // gradePicture4
            // 
            this.gradePicture4.BackColor = System.Drawing.Color.Transparent;
            this.gradePicture4.Image = ((System.Drawing.Image)(resources.GetObject("gradePicture4.Image")));
            this.gradePicture4.Location = new System.Drawing.Point(59, 333);
            this.gradePicture4.Name = "gradePicture4";
            this.gradePicture4.Size = new System.Drawing.Size(47, 34);
            this.gradePicture4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.gradePicture4.TabIndex = 67;
            this.gradePicture4.TabStop = false;
            this.gradePicture4.Visible = false;
            // 
            // categoryLabel
            // 
            this.categoryLabel.BackColor = System.Drawing.Color.Transparent;
            this.categoryLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.categoryLabel.ForeColor = System.Drawing.Color.White;
            this.categoryLabel.Location = new System.Drawing.Point(369, 104);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Size = new System.Drawing.Size(180, 28);
            this.categoryLabel.TabIndex = 21;
            this.categoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // previousArrow
            // 
            this.previousArrow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previousArrow.BackColor = System.Drawing.Color.Transparent;
            this.previousArrow.Image = ElbeNex.Properties.Resources.left_black;
            this.previousArrow.Location = new System.Drawing.Point(372, 322);
            this.previousArrow.Name = "previousArrow";
            this.previousArrow.Size = new System.Drawing.Size(25, 25);
            this.previousArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.previousArrow.TabIndex = 5;
            this.previousArrow.TabStop = false;
            this.previousArrow.Visible = false;
            this.previousArrow.MouseLeave += new System.EventHandler(this.Arrow_MouseLeave);
            this.previousArrow.Click += new System.EventHandler(this.PreviousArrow_Click);
            this.previousArrow.MouseEnter += new System.EventHandler(this.Arrow_MouseEnter);
            // 
            // nextArrow
            // 
            this.nextArrow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nextArrow.BackColor = System.Drawing.Color.Transparent;
            this.nextArrow.Image = ElbeNex.Properties.Resources.right_black;
            this.nextArrow.Location = new System.Drawing.Point(527, 322);
            this.nextArrow.Name = "nextArrow";
            this.nextArrow.Size = new System.Drawing.Size(25, 25);
            this.nextArrow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.nextArrow.TabIndex = 22;
            this.nextArrow.TabStop = false;
            this.nextArrow.Visible = false;
            this.nextArrow.MouseLeave += new System.EventHandler(this.Arrow_MouseLeave);
            this.nextArrow.Click += new System.EventHandler(this.NextArrow_Click);
            this.nextArrow.MouseEnter += new System.EventHandler(this.Arrow_MouseEnter);
            // 
            // playerNameLabel
            // 
            this.playerNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.playerNameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.playerNameLabel.ForeColor = System.Drawing.Color.White;
            this.playerNameLabel.Location = new System.Drawing.Point(281, 152);
            this.playerNameLabel.Name = "playerNameLabel";
            this.playerNameLabel.Size = new System.Drawing.Size(359, 126);
            this.playerNameLabel.TabIndex = 22;
            this.playerNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.playerNameLabel.Visible = false;
            // 
            // pagerLabel
            // 
            this.pagerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pagerLabel.BackColor = System.Drawing.Color.Transparent;
            this.pagerLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pagerLabel.ForeColor = System.Drawing.Color.White;
            this.pagerLabel.Location = new System.Drawing.Point(372, 321);
            this.pagerLabel.Name = "pagerLabel";
            this.pagerLabel.Size = new System.Drawing.Size(180, 26);
            this.pagerLabel.TabIndex = 22;
            this.pagerLabel.Text = "";
            this.pagerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statsPanel
            // 
            this.statsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statsPanel.Location = new System.Drawing.Point(0, 0);
            this.statsPanel.Name = "statsPanel";
            this.statsPanel.Size = new System.Drawing.Size(933, 663);
            this.statsPanel.TabIndex = 23;
            // 
            // bigBlindPicture
            // 
            this.bigBlindPicture.Image = ElbeNex.Properties.Resources.BigBlind1;
            this.bigBlindPicture.Location = new System.Drawing.Point(0, 0);
            this.bigBlindPicture.Name = "bigBlindPicture";
            this.bigBlindPicture.Size = new System.Drawing.Size(25, 19);
            this.bigBlindPicture.TabIndex = 24;
            this.bigBlindPicture.TabStop = false;
            this.bigBlindPicture.Visible = false;
            // 
            // backPicture
            // 
            this.backPicture.Image = ElbeNex.Properties.Resources.back;
            this.backPicture.Location = new System.Drawing.Point(2, 0);
            this.backPicture.Name = "backPicture";
            this.backPicture.Size = new System.Drawing.Size(25, 19);
            this.backPicture.TabIndex = 19;
            this.backPicture.TabStop = false;
            this.backPicture.Visible = false;
            // 
            // smallIconPicture
            // 
            this.smallIconPicture.BackColor = System.Drawing.Color.Transparent;
            this.smallIconPicture.Image = ((System.Drawing.Image)(resources.GetObject("smallIconPicture.Image")));
            this.smallIconPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("smallIconPicture.InitialImage")));
            this.smallIconPicture.Location = new System.Drawing.Point(8, 6);
            this.smallIconPicture.Name = "smallIconPicture";
            this.smallIconPicture.Size = new System.Drawing.Size(11, 13);
            this.smallIconPicture.TabIndex = 23;
            this.smallIconPicture.TabStop = false;
            this.smallIconPicture.Visible = false;
            // 
            // iconPicture
            // 
            this.iconPicture.BackColor = System.Drawing.Color.Transparent;
            this.iconPicture.Image = ((System.Drawing.Image)(resources.GetObject("iconPicture.Image")));
            this.iconPicture.InitialImage = ((System.Drawing.Image)(resources.GetObject("iconPicture.InitialImage")));
            this.iconPicture.Location = new System.Drawing.Point(3, 3);
            this.iconPicture.Name = "iconPicture";
            this.iconPicture.Size = new System.Drawing.Size(16, 19);
            this.iconPicture.TabIndex = 22;
            this.iconPicture.TabStop = false;
            this.iconPicture.Visible = false;
            // 
            // StatTableView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(205, 205, 201);
            this.Controls.Add(this.mainGroupPanel);
            this.Controls.Add(this.bigBlindPicture);
            this.Controls.Add(this.backPicture);
            this.Controls.Add(this.smallIconPicture);
            this.Controls.Add(this.iconPicture);
            this.Name = "StatTableView";
            this.Size = new System.Drawing.Size(933, 663);
            this.mainGroupPanel.ResumeLayout(false);
            this.mainGroupPanel.PerformLayout();
            this.analysisGroupPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tablePicture)).EndInit();
            this.tablePicture.ResumeLayout(false);
            this.tablePicture.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture0)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradePicture4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.previousArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nextArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bigBlindPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallIconPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.iconPicture)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
