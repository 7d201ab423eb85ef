/*
 * A Windows Forms user control that lists clickable stat previews and shows the selected section's
 * history chart, advice panels, a rating gauge and a report image. The constructor adds columns to
 * the history grid from ConfigReader, stores the instance in the static ao and shows an empty
 * section. Clicking a preview calls showSection, which redraws the chart through drawHistoryGraph.
 * The chart reads its rows from ao.ay.bhj through the static a(string, bool, Stake), so ao must be
 * set before any chart with data is drawn. c() runs a chain of modal dialogs, starts a loading
 * window on a BackgroundWorker and passes the gathered choices to a(...). The static a overloads
 * choose grade images and fit text into PanelEx controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using ZedGraph;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using ElbeNex.Step_2;


namespace ElbeNex
{
    partial class UCStep2Advanced : UserControl
    {
        /// <summary>
        /// Set to this instance in the constructor. The static a(string, bool, Stake) reads the
        /// grid through it, so that method needs a constructed control.
        /// </summary>
        internal static UCStep2Advanced ao;
        /// <summary>
        /// Height of pnlList saved by setExpanded(false) and used by setExpanded(true) to undo the
        /// resize.
        /// </summary>
        int expandedHeight;

        /// <summary>
        /// Static dialog shared by every instance, so its values stay the same between calls to
        /// c(). c() also reads its current values as the defaults before showing it.
        /// </summary>
        internal static DataType2 ar = new DataType2(true);
        /// <summary>
        /// Static dialog shown by c() only when the first dialog reports that no match filters were
        /// applied. Is6Max is read from it.
        /// </summary>
        internal static DataType at = new DataType(true);
        List<string> statCaptions = new List<string>(new string[] { "?", "\uDD26", "?" });
        /// <summary>
        /// Compared in setExpanded so that a repeat request for the current state does nothing.
        /// </summary>
        bool isExpanded = false;
        /// <summary>
        /// loadingWorker_DoWork keeps its loading window open and pumps messages for as long as
        /// this is true.
        /// </summary>
        bool isLoading = false;
        /// <summary>
        /// The leak and ok preview lists feed g() and the report image: g() refuses to export when
        /// both are empty, and the image lists the leak sections first, then the ok ones.
        /// </summary>
        List<StatPreview> leakPreviews = new List<StatPreview>();
        List<StatPreview> okPreviews = new List<StatPreview>();
        List<StatPreview> otherPreviews = new List<StatPreview>();
        /// <summary>
        /// Its grid bhj gets one column per name from ConfigReader in the constructor. b() shows it
        /// as a modal dialog.
        /// </summary>
        internal LeakHistory ay = new LeakHistory();
        /// <summary>
        /// Passed to the static a as its is1000 argument in drawHistoryGraph. It also picks the
        /// title suffix and goes to AllModulesVideos.
        /// </summary>
        internal bool az = true;       
        /// <summary>
        /// Used as the stake-name filter for the history rows and as the start of the chart title.
        /// The row filter lowercases it, so it must be set before a section with data is shown.
        /// </summary>
        string selectedStake = null;
        bool firstRun = true;
        /// <summary>
        /// The section last passed to showSection. btnVideos_Click shows it again so that a change
        /// to be takes effect.
        /// </summary>
        ConfigSection currentSection = null;
        /// <summary>
        /// When true, showSection takes the branch that shows every advice text the section has. It
        /// is replaced by the videos dialog's bna after e().
        /// </summary>
        internal bool be = false;
        internal static List<string> bc = new List<string>(new string[] { "덜띘뱏더\uDC27", "띘뽀녖\uDC27", "쭌퍜않\uE639뵂셂왙뵞\uEB2C띘ꙩ酲驭鉭", "?", "?", "?", "?", "?" });

        //----------------------------------------------------------------------------------------------------
        public UCStep2Advanced()
        {
            // InitializeComponent must run first, because every later line touches controls that
            // it creates.
            InitializeComponent();

            lblArt.Text = "";

            // When this check fails the constructor stops here. No grid columns are added, ao is
            // not set and no section is drawn, so the lblArt clear above is all that happens.
            if (!UCIDE.a(this)) return;
            CheckForIllegalCrossThreadCalls = false;

            // Each name becomes both the key and the header of a new grid column. The static a
            // reads cells by position (0, 1, 4, 5, 9 and 11 onward), so this order fixes what each
            // position means.
            string[] ay2 = ConfigReader.a(false, false);
            foreach (string item in ay2)
            {
                this.ay.bhj.Columns.Add(item, item);
            }

            // a(int) renders zgMR to a bitmap that is shown in mrrVal, so matching the sizes makes
            // the image fit that picture box.
            zgMR.Size = mrrVal.Size;
                        
            // ao is assigned before showSection(null) so that the static lookup can find this
            // instance from here on. With a null section the chart gets an empty data list and
            // does not read the grid.
            ao = this;
            showSection(null);

            setTooltips();
        }

        /// <summary>
        /// Turns every tooltip on the shared toolTip component on or off at once. The two buttons'
        /// own SetTooltipMsg texts are not covered.
        /// </summary>
        internal void a(bool b)
        {
            this.toolTip.Active = b;
        }
        //Tooltips:-------------------------------------------------------------------------------------------
        void setTooltips()
        {
            // Each text goes through GeneralFuncs.a before it is attached to its control.
            toolTip.SetToolTip(this.linkLabel2, GeneralFuncs.a("C-Betting Tendency is a color-coded display of how frequently you do (or don't) C-Bet the flop. In general, the higher the frequency of C-Betting (cbetting), the more blind steals you get--but with reduced profit with each bet you win, and also increased post-flop aggression against you."));
            toolTip.SetToolTip(this.pnlHistory, GeneralFuncs.a("Let's see a graph of played hands over the time, you can adjust witch stat by clicking arrow in the middle top of window..."));

            toolTip.SetToolTip(this.pcThreeBet, GeneralFuncs.a("Countered Steal is a grade describing your ability to fight back against post-flop aggression from observed regulars on your stake level. It is based on how often you call multi-street bets when holding face cards, compared to the restUCStep2FastCore. Generally, a high value indicates that you may be getting overly reckless with your hard-earned chips, but check your Call Statistics Report under the \"Test and Fix\" tab for more details."));
            toolTip.SetToolTip(this.pcTft, GeneralFuncs.a("Stake Defense Index is an combination of your post-flop strength and 3-bet percentage to determine if you should be defending yourself more against reg 3-bet and other post-flop aggression. The higher your SDI, the better you are playing, and the more you should resist the urge to just give away weak hands when faced with aggression."));

            toolTip.SetToolTip(this.pnlLoad, GeneralFuncs.a("TRAINING POST-FLOP STRATEGY\n\nWe have plenty of post-flop videos, so be sure to check those out for training, tutorials, and more in-depth analysis."));
            // The two LBButton controls keep their own tooltip text through SetTooltipMsg rather
            // than the shared toolTip.
            btnExport.SetTooltipMsg(GeneralFuncs.a("EXPORT TO FILE"));
            btnVideos.SetTooltipMsg(GeneralFuncs.a("RELEASE ALL MODULES VIDEOS"));


            toolTip.SetToolTip(this.mrrVal, GeneralFuncs.a("IF YOU STILL NOT HAVE GRATUATED, DONT GIVE UP, MORE WORK AHEAD!"));
            toolTip.SetToolTip(this.lblBreakDown, GeneralFuncs.a("BREAK IT DOWN"));
            toolTip.SetToolTip(this.lblMarksmanship, GeneralFuncs.a("MARKSMANSHIP"));
            toolTip.SetToolTip(this.lblQuotient, GeneralFuncs.a("MARKSMANSHIP QUOTIENT"));
            toolTip.SetToolTip(this.picToggle, GeneralFuncs.a("SHOW/HIDE GRAPH"));


        }

        //----------------------------------------------------------------------------------------------------
        void UCStep2Advanced_Load(object b, EventArgs n)
        {
        }

        //----------------------------------------------------------------------------------------------------
        void fillStatPanel(List<StatPreview> previews)
        {
            // Running top offset. Each preview is placed one pixel above the bottom of the one
            // before, so neighbouring borders overlap. For example, previews 40 px high land at y
            // 0, 39 and 78.
            int c = 0;

            foreach (StatPreview preview in previews)
            {
                // d() runs before the preview is placed and sized.
                preview.d();
                preview.Location = new Point(0, c);
                // Previews are made 17 px narrower than pnlStats.
                preview.Width = pnlStats.Width - 17;
                // The handlers are attached on every call, so passing the same preview again
                // attaches them a second time.
                preview.MouseClick += new MouseEventHandler(statPreview_MouseClick);
                preview.MouseEnter += new EventHandler(statPreview_MouseEnter);
                preview.MouseLeave += new EventHandler(statPreview_MouseLeave);
                pnlStats.Controls.Add(preview);

                preview.Refresh();
                c += preview.Height - 1;
            }
        }

        //----------------------------------------------------------------------------------------------------
        void statPreview_MouseLeave(object b, EventArgs n)
        {
            this.Cursor = Cursors.Default;
        }

        //----------------------------------------------------------------------------------------------------
        void statPreview_MouseEnter(object b, EventArgs n)
        {
            // Uses the same blocking test as statPreview_MouseClick, so a preview that ignores
            // clicks shows the No cursor while hovered.
            if ((b as StatPreview).pd || (b as StatPreview).pc.btw)
                this.Cursor = Cursors.No;
        }

        //----------------------------------------------------------------------------------------------------
        void picture_Paint(object b, PaintEventArgs n)
        {
            // Draws one-pixel black lines down the left edge and at x = Width of the painted
            // PictureBox.
            PictureBox a = b as PictureBox;
            Graphics g = n.Graphics;
            Pen p = new Pen(Brushes.Black, 1);
            g.DrawLine(p, 0, 0, 0, a.Height);
            g.DrawLine(p, a.Width, 0, a.Width, a.Height);
        }

        //----------------------------------------------------------------------------------------------------
        void statPreview_MouseClick(object b, MouseEventArgs n)
        {

            StatPreview c = b as StatPreview;

            // A click is ignored for the same pd or pc.btw condition that shows the No cursor.
            if (c.pd || c.pc.btw)
                return;

            // The clicked preview gets b() and every other StatPreview in pnlStats gets c(). Other
            // kinds of child control are skipped.
            c.b();
            foreach (Control a in pnlStats.Controls)
            {
                if (!(a is StatPreview))
                    continue;

                StatPreview d = a as StatPreview;
                if (d != b)
                    d.c();
            }

            // The list layout is reset before the new section is drawn, so a click in the enlarged
            // view returns the list to its normal size.
            setExpanded(false);

            showSection(c.pc);
        }

        //----------------------------------------------------------------------------------------------------                
        void picToggle_Click(object b, EventArgs n)
        {
            // Flips between the two layouts handled by setExpanded.
            setExpanded(!isExpanded);
        }

        //----------------------------------------------------------------------------------------------------
        void setExpanded(bool b)
        {
            // The no-op check matters: running the false branch twice would overwrite
            // expandedHeight with the already enlarged height.
            if (isExpanded == b)
                return;


            // The false branch moves pcTbl up onto gpHistory and stretches pnlList upward so its
            // bottom edge stays put. With the designer layout, pcTbl goes to y 113 (bottom 149),
            // upper_diff is 319 - 149 = 170, and pnlList moves to y 149 with height 328 + 170 =
            // 498.
            if (b == false)
            {
                expandedHeight = pnlList.Height;
                picToggle.Image = Properties.Resources.arrowDown;

                // Both panels are brought to the front so they are drawn over gpHistory, which
                // they now cover.
                pnlList.BringToFront();
                pcTbl.BringToFront();

                //***** change upper panel location **********                    
                pcTbl.Location = gpHistory.Location;                
                int upper_diff = pnlList.Top - pcTbl.Bottom;                
                pnlList.Location = new Point(pnlList.Location.X, pcTbl.Bottom);
                pnlList.Height += upper_diff;
                //**********************************************
            }
            else
            {
                // The true branch reverses the move. With the example above, change is 498 - 328 =
                // 170, the height goes back to 328, the top goes to 149 + 170 = 319, and pcTbl
                // sits at 319 - 36 = 283.
                picToggle.Image = Properties.Resources.arrowUp;

                int change = pnlList.Height - expandedHeight;
                pnlList.Height -= change;
                pnlList.Location = new Point(pnlList.Location.X, pnlList.Location.Y + change);

                //change upper panel location
                pcTbl.Location = new Point(pcTbl.Location.X, pnlList.Top - pcTbl.Height);
                //----------------------
            }

            isExpanded = b;
        }

        //----------------------------------------------------------------------------------------------------
        void picToggle_MouseEnter(object b, EventArgs n)
        {
            this.Cursor = Cursors.Hand;
        }

        //----------------------------------------------------------------------------------------------------
        void picToggle_MouseLeave(object b, EventArgs n)
        {
            this.Cursor = Cursors.Default;
        }

        //----------------------------------------------------------------------------------------------------        
        internal void b()
        {
            // Modal, so the caller waits until the history window closes.
            ay.ShowDialog();
        }

        //----------------------------------------------------------------------------------------------------
        void pnlHistory_Click(object b, EventArgs n)
        {
            this.b();
        }
                
        //----------------------------------------------------------------------------------------------------
        internal void c()
        {
            // Runs the load flow: the filter dialog ar, then either the dialog at or the
            // stake-level picker, then the loading worker and the call to a(...). Cancelling any
            // dialog returns before anything is loaded.
            bool noMatchGameFiltersApplied;
            bool flag = true;
            // The dates start as the dialog's current values, and flag starts as true. On an OK
            // result both are read again from the dialog.
            DateTime pst = UCStep2Advanced.ar.arr;
            DateTime ped = UCStep2Advanced.ar.ars;
            string GameTypeDesc;
            // -1 is kept only when the dialog is cancelled, and the method returns in that case,
            // so a(...) always gets the dialog's value.
            int SelectedHistoryIDLoadMode = -1;

            if (UCStep2Advanced.ar.ShowDialog() == DialogResult.OK)
            {
                noMatchGameFiltersApplied = UCStep2Advanced.ar.arq;
                pst = UCStep2Advanced.ar.arr;// start date
                ped = UCStep2Advanced.ar.ars;// end date                                                
                flag = UCStep2Advanced.ar.aru;//is1Table                
                GameTypeDesc = UCStep2Advanced.ar.arw;
                SelectedHistoryIDLoadMode = UCStep2Advanced.ar.arx;
            }
            else return;

            //-----------------------                        

            //step 3:

            string GameTypeID = null;
            string GameTypeDescription = null;
            bool Is6Max = true;
            Stake stake = null;



            // Read after the dialog closes. The same value is passed to GetAllStakes and to
            // a(...).
            bool armHHRulesApplied = UCStep2Advanced.ar.art;

            // On this branch only Is6Max changes. GameTypeID, GameTypeDescription and stake stay
            // null when they reach a(...).
            if (!noMatchGameFiltersApplied)
            {
                if (UCStep2Advanced.at.ShowDialog() == DialogResult.OK)
                {
                    Is6Max = UCStep2Advanced.at.akn;
                }
                else return;
            }
            else
            {
                // The wait cursor covers the stake query. It is restored before the picker opens.
                this.Cursor = Cursors.WaitCursor;

                List<Stake> _stakes = Stake.GetAllStakes(flag, pst, ped, GameTypeDesc, SelectedHistoryIDLoadMode, armHHRulesApplied);
                LeakHistoryStakeLevels levels = new LeakHistoryStakeLevels(_stakes);
                this.Cursor = Cursors.Default;

                // Returns without loading when the picker form is already disposed or its dialog
                // does not end with OK.
                if (levels.IsDisposed || levels.ShowDialog() != DialogResult.OK) return;

                //---------------------
                stake = levels.bai;
                // The picker's bai supplies the stake, the game type ID and Is6Max. Its
                // description is prefixed with a fixed string.
                GameTypeDescription = "\uDD26" + levels.bai.GameTypeDescription;
                GameTypeID = levels.bai.GameTypeID;
                Is6Max = levels.bai.Is6Max;

            }

            //-----------------------

            Application.DoEvents();

            //---------------------
            BackgroundWorker worker = new BackgroundWorker();
            // The worker receives false as its argument, which loadingWorker_DoWork passes on to
            // the loading window's b().
            worker.DoWork += new DoWorkEventHandler(this.loadingWorker_DoWork);
            worker.RunWorkerAsync(false);

            // GlobalizationHelper.b() runs before the call to a(...) and GlobalizationHelper.c()
            // after it, so the two calls stay paired around it.
            GlobalizationHelper.b();

            //-------------------------------------------------------------------------------------
            a(                                
                false,
                flag,
                noMatchGameFiltersApplied, // noMatchGameFitersApplied
                Is6Max,
                armHHRulesApplied, // armHHRulesApplied
                pst,
                ped,
                GameTypeDesc,
                SelectedHistoryIDLoadMode,
                GameTypeID,
                GameTypeDescription,
                stake,
                (List<object[]>)null,
                (Step23Info)null,
                false
            );
            //-------------------------------------------------------------------------------------       

            GlobalizationHelper.c();

        }

        //----------------------------------------------------------------------------------------------------        
        void loadingWorker_DoWork(object b, DoWorkEventArgs n)
        {
            // Runs on the worker thread. The loading window is centred over this control's bounds.
            // For example, a 933 px control and a 300 px window give x = p.X + 466 - 150.
            DataLoading loading = new DataLoading(false);
            Point p = this.PointToScreen(this.Location);
            loading.Location = new Point(p.X + this.Width / 2 - loading.Width / 2, p.Y + this.Height / 2 - loading.Height / 2);
            loading.b((bool)n.Argument);
            loading.Show();
            // The position is set again after Show, so the window stays centred even if Show
            // places it elsewhere.
            loading.Location = new Point(p.X + this.Width / 2 - loading.Width / 2, p.Y + this.Height / 2 - loading.Height / 2);

            // Pumps this thread's messages so the loading window keeps painting until isLoading
            // turns false.
            while (isLoading == true)
            {
                Application.DoEvents();
            }

            loading.Close();
            
        }

        //----------------------------------------------------------------------------------------------------
        internal static Image a(double diff, double score, bool noMatch)
        {
            // The list runs from best grade at index 0 to F at index 12, so a higher index means a
            // worse grade. It is built on every call.
            List<Image> a = new List<Image>(new Image[] { Properties.Resources.grade_circled_a_plus_pt_res, Properties.Resources.grade_circled_a_pt_res, Properties.Resources.grade_circled_a_minus_pt_res, Properties.Resources.grade_circled_b_plus_pt_res, Properties.Resources.grade_circled_b_pt_res, Properties.Resources.grade_circled_b_minus_pt_res, Properties.Resources.grade_circled_c_plus_pt_res, Properties.Resources.grade_circled_c_pt_res, Properties.Resources.grade_circled_c_minus_pt_res, Properties.Resources.grade_circled_d_plus_pt_res, Properties.Resources.grade_circled_d_pt_res, Properties.Resources.grade_circled_d_minus_pt_res, Properties.Resources.grade_circled_f_pt_res });

            // The F threshold is 160 normally and 152 when noMatch is true. Each 10 points above
            // it moves up one grade.
            int ind = !noMatch ? 160 : 152;
            int a3 = 12;

            // A score at or below the threshold is F. Above it, each band is half-open, for
            // example 160 < score < 170 gives index 11. A score of ind + 110 or more gives index
            // 0.
            if (score <= ind)
                a3 = 12;

            else if (score < ind + 10)
                a3 = 11;
            else if (score < ind + 20)
                a3 = 10;
            else if (score < ind + 30)
                a3 = 9;
            else if (score < ind + 40)
                a3 = 8;
            else if (score < ind + 50)
                a3 = 7;
            else if (score < ind + 60)
                a3 = 6;
            else if (score < ind + 70)
                a3 = 5;
            else if (score < ind + 80)
                a3 = 4;
            else if (score < ind + 90)
                a3 = 3;
            else if (score < ind + 100)
                a3 = 2;
            else if (score < ind + 110)
                a3 = 1;
            else
                a3 = 0;

            // A negative diff moves one grade down, except at F, which has no grade below it. For
            // example, with noMatch false and score 185, 185 < 190 gives index 9 (D+), and diff -1
            // then gives index 10 (D).
            if (diff < 0 && a3 < a.Count - 1)
                return a[a3 + 1];

            return a[a3];

        }

        //----------------------------------------------------------------------------------------------------
        internal static List<HEMData> a(string stakeName, bool is1000, Stake s)
        {
            // With a Stake, the stakeName and is1000 arguments are replaced by values taken from
            // the stake. Without one, the arguments are used as given.
            if (s != null)
            {
                is1000 = s.NameAndCurrencyAndGameType.ToLower().Contains("1000");
                // The stake name is lowercased, fixed currency symbols and one other fixed string
                // are removed, and the result is trimmed.
                stakeName = s.Name.ToLower().Replace("$", "").Replace("£", "").Replace("퐯", "").Trim();
                if (stakeName.Contains("픮"))
                {
                    // When the marker string is present, the name is cut at it and its first
                    // character is replaced by a fixed prefix.
                    stakeName = stakeName.Substring(0, stakeName.IndexOf("픮"));
                    stakeName = "\uDD26" + stakeName.Substring(1);
                }
            }

            List<HEMData> lst = new List<HEMData>();
            // Rows come from the history grid of the instance stored in ao, not from this call's
            // caller.
            foreach (DataGridViewRow r in ao.ay.bhj.Rows)
            {
                var v = new HEMData();
                // These parses run before the null check below, so every row, including one that
                // is then skipped, needs numeric text in cells 4 and 9.
                v.bky = float.Parse(r.Cells[4].Value.ToString());
                v.bhv = float.Parse(r.Cells[9].Value.ToString());

                if (r.Cells[0].Value == null || r.Cells[1].Value == null)
                {
                    continue;
                }

                // A row is kept only when cell 0 matches stakeName, ignoring case and surrounding
                // spaces, and cell 1 is "1000" with is1000 or "180" without it. && binds tighter
                // than ||, which pairs each value with its flag.
                if ((r.Cells[0].Value.ToString().ToLower().Trim().Equals(stakeName.ToLower()) && (r.Cells[1].Value.ToString().ToLower().Equals("1000") && is1000 || r.Cells[1].Value.ToString().ToLower().Equals("180") && !is1000)) == false)
                    continue;

                // Cell 5 holds the row's date, parsed with the current culture. It is used later
                // for removing duplicates and for sorting.
                v.bij = DateTime.Parse(r.Cells[5].Value.ToString());

                // Columns from index 11 onward map in order to the 32 value fields. For example,
                // column 15 is relative index 4, so it goes to bld. Columns past index 42 match no
                // case and are ignored.
                int cell_from = 11, cell_index = cell_from;

                for (; cell_index < ao.ay.bhj.Columns.Count; cell_index++)
                {
                    // A null cell is skipped, so its field keeps the value it had when the HEMData
                    // was created.
                    if (r.Cells[cell_index].Value == null)
                    {
                        continue;
                    }
                    int reletive_int = cell_index - cell_from;

                    float buff = Single.NaN;
                    // TryParse sets buff to 0 when parsing fails, replacing the NaN start value,
                    // so text that does not parse is stored as 0.
                    Single.TryParse(r.Cells[cell_index].Value.ToString(), out buff);

                    switch (reletive_int)
                    {
                        case 0: v.bkz = buff;
                            break;
                        case 1: v.bla = buff;
                            break;
                        case 2: v.blb = buff;
                            break;
                        case 3: v.blc = buff;
                            break;
                        case 4: v.bld = buff;
                            break;
                        case 5: v.ble = buff;
                            break;
                        case 6: v.blf = buff;
                            break;
                        case 7: v.blg = buff;
                            break;
                        case 8: v.blh = buff;
                            break;
                        case 9: v.bli = buff;
                            break;
                        case 10: v.blj = buff;
                            break;
                        case 11: v.blk = buff;
                            break;
                        case 12: v.bll = buff;
                            break;
                        case 13: v.blm = buff;
                            break;
                        case 14: v.bln = buff;
                            break;
                        case 15: v.blo = buff;
                            break;
                        case 16: v.blp = buff;
                            break;
                        case 17: v.blq = buff;
                            break;
                        case 18: v.blr = buff;
                            break;
                        case 19: v.bls = buff;
                            break;
                        case 20: v.blt = buff;
                            break;
                        case 21: v.blu = buff;
                            break;
                        case 22: v.blv = buff;
                            break;
                        case 23: v.blw = buff;
                            break;
                        case 24: v.blx = buff;
                            break;
                        case 25: v.bly = buff;
                            break;
                        case 26: v.blz = buff;
                            break;
                        case 27: v.bmb = buff;
                            break;
                        case 28: v.bmc = buff;
                            break;
                        case 29: v.bmd = buff;
                            break;
                        case 30: v.bme = buff;
                            break;
                        case 31: v.bmf = buff;
                            break;
                    }
                }

                lst.Add(v);

            }
                       
            //---
            List<DateTime> dates = new List<DateTime>();
            // For each exact timestamp, the first row in grid order is kept. Any later row with
            // the same date is collected here.
            List<HEMData> occuedlst = new List<HEMData>();
            foreach (var ccurr in lst)
            {                                                
                    if (dates.Contains(ccurr.bij))
                        occuedlst.Add(ccurr);
                    else
                        dates.Add(ccurr.bij);
            }

            // The collected rows are removed one by one from the result.
            while (occuedlst.Count > 0)
            {
                lst.Remove(occuedlst[0]);
                occuedlst.RemoveAt(0);
            }

            //lets do our sort.
            for (int i = 0; i < lst.Count - 1; i++)
            {
                // Selection sort into ascending date order. Dates are unique after the step above,
                // so the result does not depend on the sort being unstable. An empty or one-item
                // list passes through unchanged.
                int farthest = i; //initial farthest to left

                for (int j = i + 1; j < lst.Count; j++)
                {

                    if (lst[j].bij < lst[farthest].bij)
                        farthest = j;
                }
                //swap the values here

                if (farthest != i)
                {

                    var temp = lst[i];

                    lst[i] = lst[farthest];

                    lst[farthest] = temp;

                }
            }

            return lst;
        }

        //----------------------------------------------------------------------------------------------------
        private List<Step1UserStatInfo> toUserStatInfos(List<StatPreview> b)
        {
            // Builds one Step1UserStatInfo per preview by copying fields from its ConfigSection.
            // Order and count match the input list.
            List<Step1UserStatInfo> lst = new List<Step1UserStatInfo>();
            foreach (StatPreview a in b)
            {
                ConfigSection c = a.pc;
                Step1UserStatInfo s = new Step1UserStatInfo();
                s.btn = c.bvq;
                s.bto = c.bvr;
                s.btq = c.bvp;
                s.b = c.bvm;
                s.btt = c.bvn;

                // True when bvn exceeds btz for a section with bvs set, or exceeds bub otherwise.
                // The same choice of bound is made elsewhere from bvs.
                s.btp = c.bvs && c.bvn > c.btz || !c.bvs && c.bvn > c.bub;
                s.btk = c.bvu;
                s.btl = c.bvv;

                lst.Add(s);
            }

            return lst;
        }

        //----------------------------------------------------------------------------------------------------
        private void evaluateSection(ConfigSection b, bool is6Max)
        {
            // bvs records which parameter set was used, so that later code (showSection,
            // toUserStatInfos and the report image) picks matching bounds.
            b.bvs = is6Max;

            // Each pair takes its first member when is6Max is true and the second otherwise.
            double c = is6Max ? b.buh : b.buj;
            double d = is6Max ? b.bui : b.buk;

            double e = is6Max ? b.btz : b.bub;
            double f = is6Max ? b.bua : b.buc;

            // The text argument joins two section values with a fixed separator before it is
            // passed to Mainf.a, together with bvn and the two bounds.
            string g = (is6Max ? b.bul : b.bun).ToString();
            g += "셂" + (is6Max ? b.bum : b.buo);

            int h = Mainf.a((float)b.bvn, (float)c, (float)d, g);

            b.bvo = h;

            float j = a(b);

            b.bvp = j;

            // With bvo below 8, bvq is set for bvp < 7 and bvr for 7 <= bvp < 8.5. With bvo at 8
            // or more, bvq is set for bvp < 5 and bvr for 5 <= bvp < 7. For example, bvo 9 and bvp
            // 6 set only bvr.
            if (b.bvo < 8 && b.bvp < 8.5) b.bvr = true;

            if (b.bvo < 8 && b.bvp < 7) b.bvq = true;

            if (b.bvo >= 8 && b.bvp < 7) b.bvr = true;

            if (b.bvo >= 8 && b.bvp < 5) b.bvq = true;

            // bvq wins when both apply. These flags are only set here, never cleared, so a section
            // evaluated twice keeps any earlier true bvq.
            if (b.bvr && b.bvq) b.bvr = false;

            if (b.bvq || b.bvr)
            {
                // k is the midpoint of the two bounds. For example, e = 10 and f = 4 give k = 7,
                // so bvn = 8 sets bvl. When bvn equals k, neither bvl nor bvk is set and all three
                // strings become empty.
                double k = f + (e - f) / 2;

                b.bvl = (b.bvn > k);

                b.bvk = (b.bvn < k);

                // The three texts come from the matching group of section values for bvl or for
                // bvk.
                b.bvt = b.bvl ? b.bup : b.bvk ? b.bus : "";

                b.bvu = b.bvl ? b.buq : b.bvk ? b.but : "";

                b.bvv = b.bvl ? b.bur : b.bvk ? b.buu : "";
            }
        }

        //----------------------------------------------------------------------------------------------------        
        void showSection(ConfigSection b)
        {
            // The chart is redrawn and the leak list cleared even for a null section. For null the
            // method stops there and leaves the advice panels and expLeaks as they were.
            currentSection = b;

            this.drawHistoryGraph(b);
            lstLeaks.Items.Clear();

            if (b == null)
                return;

            //0
            foreach (int a in b.buw)
            {
                // Indices are shifted by one when looking up the display names in Mainf.uq.uw.
                lstLeaks.Items.Add(Mainf.uq.uw[a + 1]);
            }

            //1
            foreach (int a in b.bux)
            {
                // Entries already added from buw are skipped. Repeats inside bux itself are not
                // filtered.
                if (b.buw.Contains(a))
                    continue;
                lstLeaks.Items.Add(Mainf.uq.uw[a + 1]);
            }


            ////
            double c = b.bvs ? b.bua : b.buc;
            double d = b.bvs ? b.btz : b.bub;
            //----------------------------------------------------------------------------------------------------

            Point left = new Point(220, 102);
            // right sits 14 px higher than left. In help mode pcThreeBet moves there and takes
            // pcTft's height when both advice panels are shown.
            Point right = new Point(220, 88);
            int tbh = btnExport.Height;
            int tbf = pcTft.Height;

            lblArt.Text = b.bvt;
            pcTft.Hide();
            // Both advice panels start hidden. Only the branches below make them visible again.
            pcThreeBet.Hide();

           
            pcThreeBet.Location = left;
            pcThreeBet.Height = tbh;

            //newbie high or silver low
            if (!be)
            {
                if (b.bvl)
                {
                    // pcThreeBet stays hidden when the chosen text is empty. A section with
                    // neither bvl nor bvk also leaves it hidden, and the fallback below handles
                    // that case.
                    pcThreeBet.Visible = !b.buq.Equals("");
                    // The panel is sized for the text between 238 and 260 px wide. The Tag is the
                    // value that pnlAdvice_Click passes on when the panel is clicked.
                    a(pcThreeBet, b.buq, 8, 238, 260);
                    pcThreeBet.Tag = b.bur;
                }
                else if (b.bvk)
                {
                    pcThreeBet.Visible = !b.but.Equals("");
                    a(pcThreeBet, b.but, 8, 238, 260);
                    pcThreeBet.Tag = b.buu;
                }
            }
            //in help mode we show all available
            else
            {
                // Two panels are shown only when both texts exist and their tags differ. Otherwise
                // a single panel shows buq if it has text, and but if it does not.
                if (!b.buq.Equals("") && !b.but.Equals("") && !b.bur.Equals(b.buu))
                {
                    pcThreeBet.Show();
                    pcTft.Show();
                    pcThreeBet.Location = right;
                    pcThreeBet.Height = tbf;
                    a(pcThreeBet, b.buq, 8, 238, 260);
                    pcThreeBet.Tag = b.bur;
                    a(pcTft, b.but, 8, 238, 260);
                    pcTft.Tag = b.buu;
                }
                else
                {
                    if (!b.buq.Equals(""))
                    {
                        pcThreeBet.Show();
                        a(pcThreeBet, b.buq, 8, 238, 260);
                        pcThreeBet.Tag = b.bur;
                    }
                    else if (!b.but.Equals(""))
                    {
                        pcThreeBet.Show();
                        a(pcThreeBet, b.but, 8, 238, 260);
                        pcThreeBet.Tag = b.buu;
                    }
                }

            }

            //if somenting failed while assigning :) 
            if (!pcThreeBet.Visible)
            {

                // The fallback shows an empty panel with a null Tag, which pnlAdvice_Click
                // ignores.
                a(pcThreeBet, "", 8, 238, 260);
                pcThreeBet.Tag = null;
                pcThreeBet.Show();
            }

            // expLeaks is shown only when at least one leak name was added.
            expLeaks.Visible = lstLeaks.Items.Count > 0;



            // Runs last because the centring depends on the widths that the sizing calls above
            // have just set.
            alignPanels();
        }

        //----------------------------------------------------------------------------------------------------        
        void sendBack_Click(object a, EventArgs n)
        {
            this.SendToBack();
        }

        //----------------------------------------------------------------------------------------------------        
        void drawHistoryGraph(ConfigSection b)
        {
            // zgShow starts hidden and is first shown here.
            zgShow.Show();
            GraphPane o = zgShow.GraphPane;
            //----- Start set a own layout-----        
            if (b != null)
                o.Title.Text = selectedStake + "\uE526혩\uE122" + (az ? "" : "?");
            else
                o.Title.Text = "ꙹ쥚鹡鱩轰곴걖? COMPLETE LESSON TO SEE DATA Completa la Lesson per vedere i dati";

            // A null section plots no points. Otherwise rows are filtered by selectedStake, with
            // az as the is1000 flag and no Stake.
            List<HEMData> data = b == null ? new List<HEMData>() : UCStep2Advanced.a(selectedStake, az, null);

            o.Title.FontSpec.Size = 40;

            o.XAxis.Title.Text = "";
            o.XAxis.Title.IsVisible = false;
            o.XAxis.Title.FontSpec.Size = 12f;
            // With a text axis and null X values, points are placed in order and each one takes
            // the label at the same position in TextLabels.
            o.XAxis.Type = AxisType.Text;

            o.Legend.Position = LegendPos.BottomFlushLeft;


            o.YAxis.Title.Text = "";

            List<string> label = new List<string>();
            List<double> valueh = new List<double>();

            for (int i = 0; i < data.Count; i++)
            {
                var curr = data[i];

                double[] imports = new double[] { curr.bkz, curr.bla, curr.blb, curr.blc, curr.bld, curr.ble, curr.blf, curr.blg, curr.blh, curr.bli, curr.blj, curr.blk, curr.bll, curr.blm, curr.bln, curr.blo, curr.blp, curr.blq, curr.blr, curr.bls, curr.blt, curr.blu, curr.blv, curr.blw, curr.blx, curr.bly, curr.blz, curr.bmb, curr.bmc, curr.bmd, curr.bme, curr.bmf };

                // buv picks one of the 32 values, in the same field order as the column mapping in
                // the static a, so it must be between 0 and 31.
                double height = imports[b.buv];

                // The label joins month and day with a fixed separator. The year is not shown.
                string addlabel = data[i].bij.Month.ToString() + "툭" + data[i].bij.Day.ToString();
                label.Add(addlabel);
                valueh.Add(height);

            }


            zgShow.GraphPane.Chart.Fill.Color = Color.FromArgb(240, 240, 240);
            o.Fill.Color = Color.FromArgb(240, 240, 240);

            o.Fill.Type = FillType.Solid;
            zgShow.GraphPane.Chart.Fill.Type = FillType.Solid;
            // These FromName colours replace the ARGB colours set just above for both the pane and
            // the chart.
            o.Fill.Color = Color.FromName("쩍鱣魤鍼鍴鑫镮");  //set chart's panel color 
            zgShow.GraphPane.Chart.Fill.Color = Color.FromName("쩍鱣魤鍼鍴鑫镮");  //set chart's panel color 



            o.XAxis.MajorTic.IsBetweenLabels = false;
            o.XAxis.Scale.FontSpec.Size = 25f;
            o.YAxis.Scale.FontSpec.Size = 30f;
            o.XAxis.Scale.FontSpec.IsBold = true;
            o.YAxis.Scale.FontSpec.IsBold = true;

            o.XAxis.Scale.TextLabels = label.ToArray();
            // The old curves are removed so each redraw plots only the current section.
            o.CurveList.Clear();
            LineItem curve0 = o.AddCurve("", null, valueh.ToArray(), Color.Red);
            curve0.Line.Width = 2;
            o.XAxis.Scale.MinGrace = 2000; //set min x axis

            o.Legend.IsVisible = false;
            // AxisChange recalculates the scales from the new points before Refresh repaints.
            zgShow.AxisChange();
            zgShow.Refresh();
        }

        //----------------------------------------------------------------------------------------------------        

        internal void e()
        {
            // The dialog receives be and az. After it closes, its bna becomes the new be.
            AllModulesVideos lvds = new AllModulesVideos(false, be, az);
            lvds.ShowDialog();
            be = lvds.bna;
        }

        //----------------------------------------------------------------------------------------------------
        void btnVideos_Click(object a, EventArgs n)
        {
            // The scroll position of pnlStats is saved before the dialog and restored after it.
            int backup = pnlStats.VerticalScroll.Value;
            e();
            // The current section is shown again so that any change to be from the dialog appears
            // in the advice panels.
            if (currentSection != null)
                showSection(currentSection);

            pnlStats.Refresh();
            pnlStats.VerticalScroll.Value = backup;
            pnlStats.Refresh();
            pnlStats.Invalidate();
            pnlStats.Update();


        }

        //----------------------------------------------------------------------------------------------------
        void lstLeaks_DoubleClick(object a, EventArgs n)
        {
            ListBox b = a as ListBox;
            // Double-clicks with no selected item are ignored. Otherwise the selected item's text
            // goes to Mainf.uq.b.
            if (b.SelectedIndex < 0)
                return;
            Mainf.uq.b(lstLeaks.Text);

        }

        //----------------------------------------------------------------------------------------------------
        internal static void a(DevComponents.DotNetBar.PanelEx b, string value, int font_size, int current_width, int max_width)
        {
            // The width is reset to current_width first, so sizing starts from that value every
            // time.
            b.Font = new Font(b.Font.FontFamily, font_size);
            b.Width = current_width;
            Graphics gr = b.CreateGraphics();

            SizeF size = gr.MeasureString(value, b.Font);

            // 20 px of padding is added to the measured text. The result can only widen the panel,
            // up to max_width. With 238 and 260, a 200 px text stays at 238, a 230 px text becomes
            // 250, and a 300 px text is clamped to 260.
            size.Width += 20f;

            if (size.Width > b.Width || size.Width > max_width)
            {
                if (size.Width > max_width)
                    size.Width = max_width;

                b.Width = (int)size.Width;
            }

            b.Text = value;

            // will call the rest
            a(b);
        }

        //----------------------------------------------------------------------------------------------------
        void alignPanels()
        {
            // Both advice panels are centred on gpHistory's middle. For example, a width of 691
            // gives a centre of 345, so a 250 px panel starts at x 220.
            int ch_center = gpHistory.Width / 2;

            pcThreeBet.Location = new Point(ch_center - pcThreeBet.Width / 2, pcThreeBet.Location.Y);
            pcTft.Location = new Point(ch_center - pcTft.Width / 2, pcTft.Location.Y);


            // pcTft is used only when it is visible and wider. The buttons then sit 6 px outside
            // the chosen panel, for example btnVideos at 220 - 38 = 182 for a 32 px button.
            PanelEx panel = pcTft.Width > pcThreeBet.Width && pcTft.Visible ? pcTft : pcThreeBet;

            btnVideos.Location = new Point(panel.Left - (btnVideos.Width + 6), btnVideos.Location.Y);
            btnExport.Location = new Point(panel.Right + 6, btnExport.Location.Y);
        }

        //----------------------------------------------------------------------------------------------------        
        void pnlAdvice_Click(object a, EventArgs n)
        {
            PanelEx p = a as PanelEx;

            // A null Tag, such as the one set by the showSection fallback, makes the click do
            // nothing.
            if (p.Tag == null)
                return;
            string b = p.Tag.ToString();

            Mainf.cbz(b);
        }

        internal static void a(DevComponents.DotNetBar.PanelEx c)
        {
            // Measuring restarts at 8 pt bold, whatever font size the caller set before. The text
            // is compared with the panel's full width.
            string text = c.Text;
            float size = 8f;
            Font f = new Font(c.Font.FontFamily, size, FontStyle.Bold);

            Graphics g = c.CreateGraphics();

            // Measure string.
            bool flag = false;

            while (flag == false)
            {
                SizeF stringSize = g.MeasureString(text, f);
                if (stringSize.Width <= c.Width)
                {
                    flag = true;
                    break;
                }
                
                // The size drops by half a point per pass until the text fits, for example 8, 7.5,
                // 7. No minimum size is enforced.
                size -= .5f;
                f = new Font(c.Font.FontFamily, size, FontStyle.Bold);

            }

            c.Font = f;
            
            c.Text = text;
            // The font is set both on the control and on its Style.
            c.Style.Font = f;
            
            c.Refresh();
        }

        public void a(int mrr)
        {
            // Draws a gas-gauge chart in zgMR, then copies its rendered bitmap into mrrVal. zgMR
            // stays hidden.
            zgMR.BackColor = Color.Green;
            GraphPane a = zgMR.GraphPane;
            a.Title.IsVisible = false;
            a.Title.FontSpec.Size = 80;
            a.Legend.IsVisible = false;
            zgMR.BorderStyle = BorderStyle.None;
            a.Chart.Border.IsVisible = false;
            a.Border.IsVisible = false;
            a.Border.Width = 0;
            a.Chart.Border.Width = 0;
            a.Fill.Type = FillType.Solid;
            a.Chart.Fill.Type = FillType.Solid;
            a.Fill.Color = Color.White;
            a.Chart.Fill.Color = Color.White;
            a.XAxis.IsVisible = false;
            a.Y2Axis.IsVisible = false;
            a.YAxis.IsVisible = false;
            a.CurveList.Clear();

            double amt = 0;

            //(200;100-0)
            //(100;80-100)
            //(50;70-80)
            //(0;0-70)

            if (mrr >= 200000)
                amt = 100;
            else if (mrr >= 100000)
            {
                amt = 80 + 20 * (mrr - 100000) / 100000.0;
            }
            else if (mrr >= 50000)
            {
                amt = 70 + 10 * (mrr - 50000) / 50000.0;
            }
            else
            {
                amt = 70 * mrr / 50000.0;
            }

            // The clamp limits the value to 0..100. Without it, negative input would give a
            // negative value.
            amt = amt > 100 ? 100 : amt < 0 ? 0 : amt;

            lblMRR.Text = "" + Math.Round(amt) + "\uDC27";

            // The needle is placed at 100 - amt, so a high rating points into the 0 to 33 region.
            // For example, 90 puts the needle at 10.
            GasGaugeNeedle needle1 = new GasGaugeNeedle("", (float)(100 - amt), Color.Black);
            needle1.LabelDetail.Text = amt.ToString();
            needle1.LabelDetail.IsVisible = true;

            a.CurveList.Add(needle1);

            //green
            GasGaugeRegion region1 = new GasGaugeRegion("", 0, 33, Color.Green);

            //yello
            GasGaugeRegion region2 = new GasGaugeRegion("뉕ꑯ魤饪鑫詵", 33, 66, Color.Yellow);

            //
            GasGaugeRegion region3 = new GasGaugeRegion("더鹡鵦", 66, 100, Color.Red);


            a.CurveList.Add(region1);
            a.CurveList.Add(region2);
            a.CurveList.Add(region3);

            zgMR.AxisChange();

            zgMR.Refresh();
            zgMR.Update();

            // prettify the guage
            Bitmap i = a.GetImage();
            i.MakeTransparent(i.GetPixel(1, 1));
            mrrVal.Image = i;
        }


        internal void g()
        {
            // Export runs only when there is at least one leak or ok preview. Otherwise a message
            // box is shown and the method returns.
            if (!(leakPreviews.Count > 0 || okPreviews.Count > 0))
            {
                MessageBox.Show("GYaHkiVZTrWRY셂윱랴˴˩˧˺ὤῚΛƟԻȯᶳ컊濦?", "앞쵒\uED2E왉酲靸险酶赶", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            LBExporter.a(2);
        }

        //----------------------------------------------------------------------------------------------------
        void btnExport_Click(object a, EventArgs n)
        {
            g();
        }

        //----------------------------------------------------------------------------------------------------
        internal Image a(bool xtd_flag, bool add_xtd_width)
        {
            // Row count for the table: leak plus ok sections, plus 3 extra rows when xtd_flag is
            // true.
            int player_count = (leakPreviews.Count + okPreviews.Count);
            if (xtd_flag)
                player_count += 3;

            // The image is 850 px wide. Its height is max((rows + 2) × 23, 145) + 205. For
            // example, 5 rows give 161 + 205 = 366 px, and 2 rows give 145 + 205 = 350 px.
            Bitmap bitmap2 = new Bitmap(850, Math.Max((player_count + 2) * 23, 145) + 205);
            Image image = bitmap2;
            Graphics gfx = Graphics.FromImage(image);

            Font font = new Font(this.Font, FontStyle.Bold);
            Font font2 = new Font(this.Font.FontFamily, 16f, FontStyle.Bold);
            Font font3 = new Font(this.Font.FontFamily, 13f, FontStyle.Regular);

            // The background image keeps its own height and is stretched only to the full width.
            gfx.DrawImage(Properties.Resources.Step2_Back, 0, 0, image.Width, Properties.Resources.Step2_Back.Height);
            
            gfx.DrawString("퉵꽐뱇꽐﴾\uE92E\uDF20\uF738쥚깱끳ꑻ\uED2E쥎鑿鑻酲鹡轰", font2, Brushes.White, 320, 65);
            // The subtitle is drawn only when add_xtd_width is true and Mainf.uq.cce() returns a
            // value. That method is called once for the check and again to draw.
            if (add_xtd_width && Mainf.uq.cce() != null)
                gfx.DrawString(Mainf.uq.cce(), font3, Brushes.White, 350, 89);

            List<ConfigSection> list = new List<ConfigSection>();

            foreach (StatPreview player in leakPreviews)
            {
                list.Add(player.pc);
            }

            foreach (StatPreview player in okPreviews)
            {
                list.Add(player.pc);
            }

            //gray bg
            gfx.FillRectangle(Brushes.Black, 0, image.Height - 5, image.Width, image.Height - 5);

            int stat_y;
            int stat_x = 545;

            stat_y = 190;

            // The stat box is 250 × 145 at x 545. Its four rows are 25 px apart and take their
            // values from the labels lblPFR, lblVPIP, lblAF and lblWTSD.
            gfx.FillRectangle(Brushes.White, new Rectangle(stat_x, stat_y, 250, 145));
            gfx.DrawRectangle(Pens.Black, new Rectangle(stat_x, stat_y, 250, 145));

            gfx.FillRectangle(Brushes.Black, new Rectangle(stat_x + 25, stat_y - 10, 200, 20));
            gfx.DrawRectangle(Pens.Black, new Rectangle(stat_x + 25, stat_y - 10, 200, 20));
            gfx.DrawString("HAND PERSONALITY", font, Brushes.White, stat_x + 70, stat_y - 6);

            //1
            gfx.DrawString("レイズ%", font, new SolidBrush(Color.FromArgb(139, 0, 0)), stat_x + 20, stat_y + 35);
            gfx.DrawString(lblPFR.Text, font, Brushes.Black, stat_x + 195, stat_y + 35);

            //2
            gfx.DrawString("Pre-flop Entry Positions", font, new SolidBrush(Color.FromArgb(139, 0, 0)), stat_x + 20, stat_y + 60);
            gfx.DrawString(lblVPIP.Text, font, Brushes.Black, stat_x + 195, stat_y + 60);

            //3
            gfx.DrawString("フロップライン", font, new SolidBrush(Color.FromArgb(139, 0, 0)), stat_x + 20, stat_y + 85);
            gfx.DrawString(lblAF.Text, font, Brushes.Black, stat_x + 195, stat_y + 85);

            //4
            gfx.DrawString("コールの傾向", font, new SolidBrush(Color.FromArgb(139, 0, 0)), stat_x + 20, stat_y + 110);
            gfx.DrawString(lblWTSD.Text, font, Brushes.Black, stat_x + 195, stat_y + 110);

            int A = 60;  // Pl X Pl Name Width
            int B = 60;
            int print_cells_height = stat_y;
            // The table's column widths. Each cell is its width plus 10 px, so the five columns
            // total 380 + 50 = 430 px, the width of the title bar.
            int[] print_cells_width_h = { 160, 50, 70, 50, 50 };


            //draw head
            int i = 0;
            SizeF sizef = gfx.MeasureString("ストリート別の勧告", font);

            // The table starts at x 55 and at the same y as the stat box. It ends at x 485, left
            // of the box at 545.
            gfx.FillRectangle(Brushes.Black, B - 5, print_cells_height - 5, (430), 23);
            gfx.DrawRectangle(Pens.Black, B - 5, print_cells_height - 5, (430), 23);
            gfx.DrawString("ストリート別の勧告", font, Brushes.White, (B - 5) + ((215) - sizef.Width / 2), print_cells_height);

            gfx.DrawLine(new Pen(Color.FromArgb(205, 32, 38)), B - 5, print_cells_height + 17, (B - 5) + (430), print_cells_height + 17);

            // Each table row, the title and the header included, is 23 px tall.
            print_cells_height += 23;

            string[] headers = new string[] { "プレイヤーズ", "3Bet%", "カウンター率", "CO-F-RT", "CO-F-ST" };
            foreach (string item in headers)
            {
                string curr_item = item.Trim();

                sizef = gfx.MeasureString(curr_item, font);

                gfx.FillRectangle(Brushes.Black, B - 5, print_cells_height - 5, print_cells_width_h[i] + 10, sizef.Height + 10);
                gfx.DrawRectangle(Pens.Black, B - 5, print_cells_height - 5, print_cells_width_h[i] + 10, sizef.Height + 10);

                gfx.DrawString(curr_item, font, Brushes.White, (B - 5) + (((print_cells_width_h[i] + 10) / 2) - sizef.Width / 2), print_cells_height);

                // B moves to the next column's start. The same step is used for the data rows
                // below, so headers and cells line up.
                B += print_cells_width_h[i++] + 10;
            }

            print_cells_height += 23;


            // The three extra rows are labelled with two fixed strings and one empty string. They
            // take their values from lblER, lblCR and lblFOLD, and their last three cells are left
            // empty.
            if (xtd_flag)
            {
                int i_ext = 0;

                while (i_ext < 3)
                {
                    B = A;

                    string command = "";
                    switch (i_ext)
                    {
                        case 0: command = "ハンドの種類";
                            break;
                        case 1: command = "\uDD26";
                            break;
                        default: break;
                    }

                    string curr_item = command;

                    sizef = gfx.MeasureString(curr_item, font);
                    gfx.FillRectangle(new SolidBrush(Color.WhiteSmoke), B - 5, print_cells_height - 5, print_cells_width_h[0] + 10, 23);
                    gfx.DrawRectangle(Pens.Black, B - 5, print_cells_height - 5, print_cells_width_h[0] + 10, 23);

                    gfx.DrawString(curr_item, font, Brushes.Black, new PointF(B + ((print_cells_width_h[0] / 2) - sizef.Width / 2), print_cells_height));
                    B += print_cells_width_h[0] + 10;


                    curr_item = i_ext.Equals(0) ? lblER.Text : i_ext.Equals(1) ? lblCR.Text : lblFOLD.Text;
                    sizef = gfx.MeasureString(curr_item, font);
                    gfx.FillRectangle(new SolidBrush(Color.WhiteSmoke), B - 5, print_cells_height - 5, print_cells_width_h[1] + 10, 23);
                    gfx.DrawRectangle(Pens.Black, B - 5, print_cells_height - 5, print_cells_width_h[1] + 10, 23);
                    gfx.DrawString(curr_item, font, Brushes.Black, new PointF(B + ((print_cells_width_h[1] / 2) - sizef.Width / 2), print_cells_height));

                    B += print_cells_width_h[1] + 10;

                    //Skip 3 cell for better watch of image.
                    gfx.FillRectangle(new SolidBrush(Color.WhiteSmoke), B - 5, print_cells_height - 5, print_cells_width_h[2] + 10, 23);
                    gfx.DrawRectangle(Pens.Black, B - 5, print_cells_height - 5, print_cells_width_h[2] + 10, 23);
                    B += print_cells_width_h[2] + 10;
                    gfx.FillRectangle(new SolidBrush(Color.WhiteSmoke), B - 5, print_cells_height - 5, print_cells_width_h[3] + 10, 23);
                    gfx.DrawRectangle(Pens.Black, B - 5, print_cells_height - 5, print_cells_width_h[3] + 10, 23);
                    B += print_cells_width_h[3] + 10;
                    gfx.FillRectangle(new SolidBrush(Color.WhiteSmoke), B - 5, print_cells_height - 5, print_cells_width_h[4] + 10, 23);
                    gfx.DrawRectangle(Pens.Black, B - 5, print_cells_height - 5, print_cells_width_h[4] + 10, 23);

                    print_cells_height += 23;

                    i_ext++;
                }
            }

            foreach (ConfigSection item in list)
            {
                // B goes back to the left margin at the start of each section row.
                B = A;

                int subIdx = 0;
                while (subIdx < headers.Length)
                {
                    // The range uses the bound pair chosen by bvs, joined by a fixed separator.
                    string range = item.bvs ? item.btz + "\uE526혩\uE122" + item.bua : item.bub + "\uE526혩\uE122" + item.buc;

                    // The columns are name, bvn rounded to 2 decimals, range, an icon and bvp.
                    // Column 3 gets no text, because the icon is drawn there instead.
                    string curr_item = subIdx.Equals(0) ? item.bvm :
                                    (subIdx.Equals(1)) ? Math.Round(item.bvn, 2).ToString() :
                                    subIdx.Equals(2) ? range :
                                    subIdx.Equals(4) ? item.bvp.ToString() :
                                    "";

                    sizef = gfx.MeasureString(curr_item, font);

                    Color cell_color = Color.White;

                    int print_cells_height_d = print_cells_height;
                    gfx.FillRectangle(new SolidBrush(cell_color), B - 5, print_cells_height_d - 5, print_cells_width_h[subIdx] + 10, 23);
                    gfx.DrawRectangle(Pens.Black, B - 5, print_cells_height_d - 5, print_cells_width_h[subIdx] + 10, 23);

                    if (subIdx != 3)
                        gfx.DrawString(curr_item, font, Brushes.Black, new PointF(B + ((print_cells_width_h[subIdx] / 2) - sizef.Width / 2), print_cells_height_d));
                    else
                    {
                        // A larger 16 × 15 icon is drawn when bvq is set, and a 13 × 13 one
                        // otherwise. Both are centred in the column and vertically in the 23 px
                        // cell.
                        Image img1 = item.bvq ? Properties.Resources.drop : Properties.Resources.smallDrop;

                        int width_img1 = 13;
                        int height_img1 = 13;

                        if (item.bvq)
                        {
                            width_img1 = 16;
                            height_img1 = 15;
                        }
                        gfx.DrawImage(img1, B + ((print_cells_width_h[subIdx] / 2) - width_img1 / 2), print_cells_height_d - 5 + 11 - height_img1 / 2, width_img1, height_img1);
                    }

                    B += print_cells_width_h[subIdx] + 10;

                    subIdx++;
                }

                print_cells_height += 23;
            }

            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo jpgEncoder = null;
            foreach (ImageCodecInfo encoder in encoders)
            {
                if (encoder.MimeType == "image/jpeg")
                    jpgEncoder = encoder;
            }

            EncoderParameters parameters = new EncoderParameters();
            parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);

            return image;


        }

        //----------------------------------------------------------------------------------------------------        
        void pnlLoad_Click(object b, EventArgs n)
        {
            // The load panel starts the full dialog chain in c().
            c();
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Clicking the link sends the whole control behind its siblings.
            this.SendToBack();
        }


        internal void h()
        {
            // Delegates to b() on the shared static dialog ar.
            ar.b();
        }

        /// <summary>
        /// Disposes the components container created in InitializeComponent. The child controls are
        /// disposed by the base class.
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
        /// Container for non-control components. It is the only thing this class's Dispose releases
        /// before calling the base.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Splitter splCR;
        private System.Windows.Forms.Label lblCRTitle;
        private PanelEx pnlWTSD;
        private System.Windows.Forms.Splitter splWTSD;
        private System.Windows.Forms.Label lblWTSDTitle;
        private System.Windows.Forms.Label lblERTitle;
        private System.Windows.Forms.Splitter splFOLD;
        private PanelEx pnlER;
        private System.Windows.Forms.Splitter splER;
        private System.Windows.Forms.Label lblFOLDTitle;
        private PanelEx pnlCR;
        private System.Windows.Forms.Label lblAFTitle;
        private PanelEx pnlAF;
        private System.Windows.Forms.Splitter splAF;
        private PanelEx pnlFOLD;
        private System.Windows.Forms.Label lblArt;
        private PanelEx pnlVPIP;
        private System.Windows.Forms.Splitter splVPIP;
        private System.Windows.Forms.Label lblVPIPTitle;
        private GroupPanel gpHistory;
        private PanelEx pnlPFR;
        private System.Windows.Forms.Splitter splPFR;
        private System.Windows.Forms.Label lblPFRTitle;
        private PanelEx pcTbl;
        private PanelEx pnlList;
        private LBButton btnExport;
        private ExpandablePanel expLeaks;
        private PanelEx pnlHistory;
        private System.Windows.Forms.Label lblWTSD;
        private System.Windows.Forms.Label lblER;
        private System.Windows.Forms.Label lblCR;
        private System.Windows.Forms.Label lblAF;
        private System.Windows.Forms.Label lblFOLD;
        private System.Windows.Forms.Label lblVPIP;
        private System.Windows.Forms.Label lblPFR;
        private System.Windows.Forms.Panel pnlStats;
        private System.Windows.Forms.ListBox lstLeaks;
        private LBButton btnVideos;
        private System.Windows.Forms.PictureBox picToggle;
        private PanelEx pcTft;
        private PanelEx pcThreeBet;
        private System.Windows.Forms.PictureBox picGrade;
        private System.Windows.Forms.Label lblQuotient;
        private System.Windows.Forms.Label lblBreakDown;
        private System.Windows.Forms.Label lblMarksmanship;
        private ZedGraphControl zgShow;
        private PanelEx pnlLoad;
        private ZedGraphControl zgMR;
        private System.Windows.Forms.PictureBox mrrVal;
        private System.Windows.Forms.Label lblMRR;
        private System.Windows.Forms.Label lblMRRTitle;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private a toolTip;

        /// <summary>
        /// Creates and lays out every child control and wires the event handlers. Clicks on pcTft
        /// and pcThreeBet both go to pnlAdvice_Click, and picToggle handles click, enter and leave.
        /// zgShow and zgMR start hidden, and expLeaks starts hidden and collapsed. The preview
        /// mouse handlers are attached in fillStatPanel rather than here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCStep2Advanced));
            splCR = new System.Windows.Forms.Splitter();
            lblCRTitle = new System.Windows.Forms.Label();
            pnlWTSD = new PanelEx();
            picGrade = new System.Windows.Forms.PictureBox();
            lblWTSD = new System.Windows.Forms.Label();
            splWTSD = new System.Windows.Forms.Splitter();
            lblWTSDTitle = new System.Windows.Forms.Label();
            lblERTitle = new System.Windows.Forms.Label();
            splFOLD = new System.Windows.Forms.Splitter();
            pnlER = new PanelEx();
            lblER = new System.Windows.Forms.Label();
            splER = new System.Windows.Forms.Splitter();
            lblFOLDTitle = new System.Windows.Forms.Label();
            pnlCR = new PanelEx();
            lblCR = new System.Windows.Forms.Label();
            lblAFTitle = new System.Windows.Forms.Label();
            pnlAF = new PanelEx();
            lblAF = new System.Windows.Forms.Label();
            splAF = new System.Windows.Forms.Splitter();
            pnlFOLD = new PanelEx();
            lblFOLD = new System.Windows.Forms.Label();
            lblArt = new System.Windows.Forms.Label();
            pnlVPIP = new PanelEx();
            lblVPIP = new System.Windows.Forms.Label();
            splVPIP = new System.Windows.Forms.Splitter();
            lblVPIPTitle = new System.Windows.Forms.Label();
            gpHistory = new GroupPanel();
            expLeaks = new ExpandablePanel();
            lstLeaks = new System.Windows.Forms.ListBox();
            pcTft = new PanelEx();
            pcThreeBet = new PanelEx();
            btnVideos = new LBButton();
            pnlHistory = new PanelEx();
            btnExport = new LBButton();
            pnlPFR = new PanelEx();
            lblPFR = new System.Windows.Forms.Label();
            splPFR = new System.Windows.Forms.Splitter();
            lblPFRTitle = new System.Windows.Forms.Label();
            pcTbl = new PanelEx();
            mrrVal = new System.Windows.Forms.PictureBox();
            lblMRR = new System.Windows.Forms.Label();
            lblMRRTitle = new System.Windows.Forms.Label();
            pnlLoad = new PanelEx();
            lblQuotient = new System.Windows.Forms.Label();
            lblBreakDown = new System.Windows.Forms.Label();
            lblMarksmanship = new System.Windows.Forms.Label();
            picToggle = new System.Windows.Forms.PictureBox();
            pnlList = new PanelEx();
            pnlStats = new System.Windows.Forms.Panel();
            zgShow = new ZedGraphControl();
            zgMR = new ZedGraphControl();
            linkLabel2 = new System.Windows.Forms.LinkLabel();
            toolTip = new a();
            pnlWTSD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picGrade).BeginInit();
            pnlER.SuspendLayout();
            pnlCR.SuspendLayout();
            pnlAF.SuspendLayout();
            pnlFOLD.SuspendLayout();
            pnlVPIP.SuspendLayout();
            gpHistory.SuspendLayout();
            expLeaks.SuspendLayout();
            pnlPFR.SuspendLayout();
            pcTbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mrrVal).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picToggle).BeginInit();
            pnlList.SuspendLayout();
            this.SuspendLayout();
            // 
            // splCR
            // 
            splCR.BackColor = SystemColors.ControlDark;
            splCR.Dock = DockStyle.Top;
            splCR.Location = new Point(0, 39);
            splCR.Name = "splCR";
            splCR.Size = new Size(128, 1);
            splCR.TabIndex = 32;
            splCR.TabStop = false;
            // 
            // lblCRTitle
            // 
            lblCRTitle.Dock = DockStyle.Top;
            lblCRTitle.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblCRTitle.Location = new Point(0, 0);
            lblCRTitle.Name = "lblCRTitle";
            lblCRTitle.Size = new Size(128, 39);
            lblCRTitle.TabIndex = 31;
            lblCRTitle.Text = "\uDD26";
            lblCRTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlWTSD
            // 
            pnlWTSD.CanvasColor = SystemColors.Control;
            pnlWTSD.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlWTSD.Controls.Add(picGrade);
            pnlWTSD.Controls.Add(lblWTSD);
            pnlWTSD.Controls.Add(splWTSD);
            pnlWTSD.Controls.Add(lblWTSDTitle);
            pnlWTSD.Font = new Font("", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            pnlWTSD.Location = new Point(396, 14);
            pnlWTSD.Name = "pnlWTSD";
            pnlWTSD.Size = new Size(142, 89);
            pnlWTSD.Style.Alignment = StringAlignment.Center;
            pnlWTSD.Style.BackColor1.Color = Color.White;
            pnlWTSD.Style.BackColor2.Color = Color.Gainsboro;
            pnlWTSD.Style.Border = eBorderType.SingleLine;
            pnlWTSD.Style.BorderColor.Color = Color.Black;
            pnlWTSD.Style.ForeColor.Color = Color.Black;
            pnlWTSD.Style.GradientAngle = 90;
            pnlWTSD.TabIndex = 43;
            // 
            // picGrade
            // 
            picGrade.Location = new Point(32, 41);
            picGrade.Name = "picGrade";
            picGrade.Size = new Size(75, 46);
            picGrade.SizeMode = PictureBoxSizeMode.StretchImage;
            picGrade.TabIndex = 32;
            picGrade.TabStop = false;
            // 
            // lblWTSD
            // 
            lblWTSD.Dock = DockStyle.Top;
            lblWTSD.Font = new Font("", 27f, FontStyle.Bold);
            lblWTSD.ForeColor = Color.FromArgb(152, 0, 0);
            lblWTSD.Location = new Point(0, 40);
            lblWTSD.Name = "lblWTSD";
            lblWTSD.Size = new Size(142, 49);
            lblWTSD.TabIndex = 31;
            lblWTSD.TextAlign = ContentAlignment.MiddleCenter;
            lblWTSD.Visible = false;
            // 
            // splWTSD
            // 
            splWTSD.BackColor = SystemColors.ControlDark;
            splWTSD.Dock = DockStyle.Top;
            splWTSD.Location = new Point(0, 39);
            splWTSD.Name = "splWTSD";
            splWTSD.Size = new Size(142, 1);
            splWTSD.TabIndex = 29;
            splWTSD.TabStop = false;
            // 
            // lblWTSDTitle
            // 
            lblWTSDTitle.Dock = DockStyle.Top;
            lblWTSDTitle.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblWTSDTitle.Location = new Point(0, 0);
            lblWTSDTitle.Name = "lblWTSDTitle";
            lblWTSDTitle.Size = new Size(142, 39);
            lblWTSDTitle.TabIndex = 28;
            lblWTSDTitle.Text = "쩕셎큓셆큓썜셂\uEB2C쉍땚쑇뽀뱇";
            lblWTSDTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblERTitle
            // 
            lblERTitle.Dock = DockStyle.Top;
            lblERTitle.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblERTitle.Location = new Point(0, 0);
            lblERTitle.Name = "lblERTitle";
            lblERTitle.Size = new Size(123, 39);
            lblERTitle.TabIndex = 31;
            lblERTitle.Text = "쉅퉕쑟뽀셂왉\uE92A둛뱏\uA95E뱇";
            lblERTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // splFOLD
            // 
            splFOLD.BackColor = SystemColors.ControlDark;
            splFOLD.Dock = DockStyle.Top;
            splFOLD.Location = new Point(0, 39);
            splFOLD.Name = "splFOLD";
            splFOLD.Size = new Size(128, 1);
            splFOLD.TabIndex = 30;
            splFOLD.TabStop = false;
            // 
            // pnlER
            // 
            pnlER.CanvasColor = SystemColors.Control;
            pnlER.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlER.Controls.Add(lblER);
            pnlER.Controls.Add(splER);
            pnlER.Controls.Add(lblERTitle);
            pnlER.Font = new Font("", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            pnlER.Location = new Point(791, 14);
            pnlER.Name = "pnlER";
            pnlER.Size = new Size(123, 89);
            pnlER.Style.Alignment = StringAlignment.Center;
            pnlER.Style.BackColor1.Color = Color.White;
            pnlER.Style.BackColor2.Color = Color.Gainsboro;
            pnlER.Style.Border = eBorderType.SingleLine;
            pnlER.Style.BorderColor.Color = Color.Black;
            pnlER.Style.ForeColor.Color = Color.Black;
            pnlER.Style.GradientAngle = 90;
            pnlER.TabIndex = 46;
            // 
            // lblER
            // 
            lblER.Dock = DockStyle.Fill;
            lblER.Font = new Font("", 21f, FontStyle.Bold);
            lblER.ForeColor = Color.FromArgb(152, 0, 0);
            lblER.Location = new Point(0, 40);
            lblER.Name = "lblER";
            lblER.Size = new Size(123, 49);
            lblER.TabIndex = 33;
            lblER.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // splER
            // 
            splER.BackColor = SystemColors.ControlDark;
            splER.Dock = DockStyle.Top;
            splER.Location = new Point(0, 39);
            splER.Name = "splER";
            splER.Size = new Size(123, 1);
            splER.TabIndex = 32;
            splER.TabStop = false;
            // 
            // lblFOLDTitle
            // 
            lblFOLDTitle.Dock = DockStyle.Top;
            lblFOLDTitle.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblFOLDTitle.Location = new Point(0, 0);
            lblFOLDTitle.Name = "lblFOLDTitle";
            lblFOLDTitle.Size = new Size(128, 39);
            lblFOLDTitle.TabIndex = 29;
            lblFOLDTitle.Text = "쥎읈\uD827퐷팴턲";
            lblFOLDTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlCR
            // 
            pnlCR.CanvasColor = SystemColors.Control;
            pnlCR.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlCR.Controls.Add(lblCR);
            pnlCR.Controls.Add(splCR);
            pnlCR.Controls.Add(lblCRTitle);
            pnlCR.Font = new Font("", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            pnlCR.Location = new Point(664, 14);
            pnlCR.Name = "pnlCR";
            pnlCR.Size = new Size(128, 89);
            pnlCR.Style.Alignment = StringAlignment.Center;
            pnlCR.Style.BackColor1.Color = Color.White;
            pnlCR.Style.BackColor2.Color = Color.Gainsboro;
            pnlCR.Style.Border = eBorderType.SingleLine;
            pnlCR.Style.BorderColor.Color = Color.Black;
            pnlCR.Style.ForeColor.Color = Color.Black;
            pnlCR.Style.GradientAngle = 90;
            pnlCR.TabIndex = 45;
            // 
            // lblCR
            // 
            lblCR.Dock = DockStyle.Fill;
            lblCR.Font = new Font("", 21f, FontStyle.Bold);
            lblCR.ForeColor = Color.FromArgb(152, 0, 0);
            lblCR.Location = new Point(0, 40);
            lblCR.Name = "lblCR";
            lblCR.Size = new Size(128, 49);
            lblCR.TabIndex = 33;
            lblCR.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblAFTitle
            // 
            lblAFTitle.Dock = DockStyle.Top;
            lblAFTitle.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblAFTitle.Location = new Point(0, 0);
            lblAFTitle.Name = "lblAFTitle";
            lblAFTitle.Size = new Size(132, 39);
            lblAFTitle.TabIndex = 31;
            lblAFTitle.Text = "셂쑛뵆칑셂\uEB2C뙙쑋뙉녖뱇";
            lblAFTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlAF
            // 
            pnlAF.CanvasColor = SystemColors.Control;
            pnlAF.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlAF.Controls.Add(lblAF);
            pnlAF.Controls.Add(splAF);
            pnlAF.Controls.Add(lblAFTitle);
            pnlAF.Font = new Font("", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            pnlAF.Location = new Point(267, 14);
            pnlAF.Name = "pnlAF";
            pnlAF.Size = new Size(132, 89);
            pnlAF.Style.Alignment = StringAlignment.Center;
            pnlAF.Style.BackColor1.Color = Color.White;
            pnlAF.Style.BackColor2.Color = Color.Gainsboro;
            pnlAF.Style.Border = eBorderType.SingleLine;
            pnlAF.Style.BorderColor.Color = Color.Black;
            pnlAF.Style.ForeColor.Color = Color.Black;
            pnlAF.Style.GradientAngle = 90;
            pnlAF.TabIndex = 42;
            // 
            // lblAF
            // 
            lblAF.Dock = DockStyle.Fill;
            lblAF.Font = new Font("", 27f, FontStyle.Bold);
            lblAF.ForeColor = Color.FromArgb(152, 0, 0);
            lblAF.Location = new Point(0, 40);
            lblAF.Name = "lblAF";
            lblAF.Size = new Size(132, 49);
            lblAF.TabIndex = 33;
            lblAF.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // splAF
            // 
            splAF.BackColor = SystemColors.ControlDark;
            splAF.Dock = DockStyle.Top;
            splAF.Location = new Point(0, 39);
            splAF.Name = "splAF";
            splAF.Size = new Size(132, 1);
            splAF.TabIndex = 32;
            splAF.TabStop = false;
            // 
            // pnlFOLD
            // 
            pnlFOLD.CanvasColor = SystemColors.Control;
            pnlFOLD.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlFOLD.Controls.Add(lblFOLD);
            pnlFOLD.Controls.Add(splFOLD);
            pnlFOLD.Controls.Add(lblFOLDTitle);
            pnlFOLD.Font = new Font("", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            pnlFOLD.Location = new Point(537, 14);
            pnlFOLD.Name = "pnlFOLD";
            pnlFOLD.Size = new Size(128, 89);
            pnlFOLD.Style.Alignment = StringAlignment.Center;
            pnlFOLD.Style.BackColor1.Color = Color.White;
            pnlFOLD.Style.BackColor2.Color = Color.Gainsboro;
            pnlFOLD.Style.Border = eBorderType.SingleLine;
            pnlFOLD.Style.BorderColor.Color = Color.Black;
            pnlFOLD.Style.ForeColor.Color = Color.Black;
            pnlFOLD.Style.GradientAngle = 90;
            pnlFOLD.TabIndex = 44;
            // 
            // lblFOLD
            // 
            lblFOLD.Dock = DockStyle.Fill;
            lblFOLD.Font = new Font("", 27f, FontStyle.Bold);
            lblFOLD.ForeColor = Color.FromArgb(152, 0, 0);
            lblFOLD.Location = new Point(0, 40);
            lblFOLD.Name = "lblFOLD";
            lblFOLD.Size = new Size(128, 49);
            lblFOLD.TabIndex = 31;
            lblFOLD.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblArt
            // 
            lblArt.BackColor = Color.Transparent;
            lblArt.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblArt.ForeColor = Color.FromArgb(152, 0, 0);
            lblArt.Location = new Point(9, 8);
            lblArt.Name = "lblArt";
            lblArt.Size = new Size(668, 90);
            lblArt.TabIndex = 0;
            lblArt.Text = resources.GetString("");
            lblArt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlVPIP
            // 
            pnlVPIP.CanvasColor = SystemColors.Control;
            pnlVPIP.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlVPIP.Controls.Add(lblVPIP);
            pnlVPIP.Controls.Add(splVPIP);
            pnlVPIP.Controls.Add(lblVPIPTitle);
            pnlVPIP.Font = new Font("", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            pnlVPIP.Location = new Point(139, 14);
            pnlVPIP.Name = "pnlVPIP";
            pnlVPIP.Size = new Size(129, 89);
            pnlVPIP.Style.Alignment = StringAlignment.Center;
            pnlVPIP.Style.BackColor1.Color = Color.White;
            pnlVPIP.Style.BackColor2.Color = Color.Gainsboro;
            pnlVPIP.Style.Border = eBorderType.SingleLine;
            pnlVPIP.Style.BorderColor.Color = Color.Black;
            pnlVPIP.Style.ForeColor.Color = Color.Black;
            pnlVPIP.Style.GradientAngle = 90;
            pnlVPIP.TabIndex = 41;
            // 
            // lblVPIP
            // 
            lblVPIP.Dock = DockStyle.Fill;
            lblVPIP.Font = new Font("", 27f, FontStyle.Bold);
            lblVPIP.ForeColor = Color.FromArgb(152, 0, 0);
            lblVPIP.Location = new Point(0, 40);
            lblVPIP.Name = "lblVPIP";
            lblVPIP.Size = new Size(129, 49);
            lblVPIP.TabIndex = 31;
            lblVPIP.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // splVPIP
            // 
            splVPIP.BackColor = SystemColors.ControlDark;
            splVPIP.Dock = DockStyle.Top;
            splVPIP.Location = new Point(0, 39);
            splVPIP.Name = "splVPIP";
            splVPIP.Size = new Size(129, 1);
            splVPIP.TabIndex = 30;
            splVPIP.TabStop = false;
            // 
            // lblVPIPTitle
            // 
            lblVPIPTitle.Dock = DockStyle.Top;
            lblVPIPTitle.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblVPIPTitle.Location = new Point(0, 0);
            lblVPIPTitle.Name = "lblVPIPTitle";
            lblVPIPTitle.Size = new Size(129, 39);
            lblVPIPTitle.TabIndex = 29;
            lblVPIPTitle.Text = "쵎챓앎퉝의뽀졛칑셂\uEB2C뵆쉍쑇롏깑";
            lblVPIPTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // gpHistory
            // 
            gpHistory.CanvasColor = SystemColors.Control;
            gpHistory.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            gpHistory.Controls.Add(expLeaks);
            gpHistory.Controls.Add(pcTft);
            gpHistory.Controls.Add(pcThreeBet);
            gpHistory.Controls.Add(btnVideos);
            gpHistory.Controls.Add(pnlHistory);
            gpHistory.Controls.Add(btnExport);
            gpHistory.Controls.Add(lblArt);
            gpHistory.Font = new Font("", 8f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            gpHistory.Location = new Point(19, 113);
            gpHistory.Name = "gpHistory";
            gpHistory.Size = new Size(691, 164);
            gpHistory.Style.BackColor = Color.White;
            gpHistory.Style.BackColor2 = Color.Gainsboro;
            gpHistory.Style.BackColorGradientAngle = 90;
            gpHistory.Style.BorderBottom = eStyleBorderType.Solid;
            gpHistory.Style.BorderBottomWidth = 1;
            gpHistory.Style.BorderColor = Color.Black;
            gpHistory.Style.BorderLeft = eStyleBorderType.Solid;
            gpHistory.Style.BorderLeftWidth = 1;
            gpHistory.Style.BorderRight = eStyleBorderType.Solid;
            gpHistory.Style.BorderRightWidth = 1;
            gpHistory.Style.BorderTop = eStyleBorderType.Solid;
            gpHistory.Style.BorderTopWidth = 1;
            gpHistory.Style.Class = "";
            gpHistory.Style.CornerDiameter = 3;
            gpHistory.Style.CornerType = eCornerType.Rounded;
            gpHistory.Style.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            gpHistory.Style.TextAlignment = eStyleTextAlignment.Center;
            gpHistory.Style.TextColor = Color.Black;
            gpHistory.Style.TextLineAlignment = eStyleTextAlignment.Near;
            gpHistory.StyleMouseDown.Class = "";
            gpHistory.StyleMouseOver.Class = "";
            gpHistory.TabIndex = 40;
            gpHistory.Text = "흨\uDC67\uDE61퉕לּ흘쉍쉅뽀챗뵂\uED2E쩍앎녞뱏쁇뱇";
            // 
            // expLeaks
            // 
            expLeaks.CanvasColor = SystemColors.Control;
            expLeaks.CollapseDirection = eCollapseDirection.BottomToTop;
            expLeaks.ColorSchemeStyle = eDotNetBarStyle.Office2007;
            expLeaks.Controls.Add(lstLeaks);
            expLeaks.Expanded = false;
            expLeaks.ExpandedBounds = new Rectangle(527, 24, 150, 104);
            expLeaks.Location = new Point(527, 102);
            expLeaks.Name = "expLeaks";
            expLeaks.Size = new Size(150, 26);
            expLeaks.Style.Alignment = StringAlignment.Center;
            expLeaks.Style.BackColor1.Color = Color.FromArgb(187, 187, 162);
            expLeaks.Style.BackColor2.Color = Color.FromArgb(242, 241, 235);
            expLeaks.Style.Border = eBorderType.SingleLine;
            expLeaks.Style.BorderColor.Color = Color.FromArgb(146, 146, 118);
            expLeaks.Style.ForeColor.ColorSchemePart = eColorSchemePart.ItemText;
            expLeaks.Style.GradientAngle = 90;
            expLeaks.StyleMouseOver.Alignment = StringAlignment.Center;
            expLeaks.StyleMouseOver.BorderColor.Color = Color.FromArgb(146, 146, 118);
            expLeaks.TabIndex = 6;
            expLeaks.TitleStyle.Alignment = StringAlignment.Center;
            expLeaks.TitleStyle.BackColor1.Color = Color.FromArgb(245, 244, 239);
            expLeaks.TitleStyle.BackColor2.Color = Color.FromArgb(187, 187, 162);
            expLeaks.TitleStyle.Border = eBorderType.SingleLine;
            expLeaks.TitleStyle.BorderColor.Color = Color.FromArgb(146, 146, 118);
            expLeaks.TitleStyle.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            expLeaks.TitleStyle.ForeColor.Color = Color.Black;
            expLeaks.TitleStyle.GradientAngle = 90;
            expLeaks.TitleStyleMouseOver.Alignment = StringAlignment.Center;
            expLeaks.TitleStyleMouseOver.BorderColor.Color = Color.FromArgb(146, 146, 118);
            expLeaks.TitleText = "";
            expLeaks.Visible = false;
            // 
            // lstLeaks
            // 
            lstLeaks.Dock = DockStyle.Fill;
            lstLeaks.FormattingEnabled = true;
            lstLeaks.Location = new Point(0, 26);
            lstLeaks.Name = "lstLeaks";
            lstLeaks.Size = new Size(150, 4);
            lstLeaks.TabIndex = 1;
            lstLeaks.DoubleClick += new EventHandler(lstLeaks_DoubleClick);
            // 
            // pcTft
            // 
            pcTft.Anchor = AnchorStyles.Top;
            pcTft.CanvasColor = SystemColors.Control;
            pcTft.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pcTft.Location = new Point(224, 118);
            pcTft.Name = "pcTft";
            pcTft.Size = new Size(238, 24);
            pcTft.Style.Alignment = StringAlignment.Center;
            pcTft.Style.BackColor1.Color = Color.FromArgb(187, 187, 162);
            pcTft.Style.BackColor2.Color = Color.FromArgb(242, 241, 235);
            pcTft.Style.Border = eBorderType.SingleLine;
            pcTft.Style.BorderColor.Color = Color.FromArgb(146, 146, 118);
            pcTft.Style.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            pcTft.Style.ForeColor.Color = Color.Black;
            pcTft.Style.GradientAngle = 90;
            pcTft.StyleMouseOver.Alignment = StringAlignment.Center;
            pcTft.StyleMouseOver.BackColor1.Color = Color.FromArgb(155, 186, 237);
            pcTft.StyleMouseOver.BackColor2.Color = Color.FromArgb(155, 186, 237);
            pcTft.StyleMouseOver.Border = eBorderType.SingleLine;
            pcTft.StyleMouseOver.BorderColor.Color = Color.FromArgb(49, 106, 197);
            pcTft.TabIndex = 10;
            pcTft.Text = "않끳덼끳ꑻ\uF132\uE03F\uED2E빁驥ꍬ遳靨鱧";
            pcTft.Visible = false;
            pcTft.Click += new EventHandler(pnlAdvice_Click);
            // 
            // pcThreeBet
            // 
            pcThreeBet.Anchor = AnchorStyles.Top;
            pcThreeBet.CanvasColor = SystemColors.Control;
            pcThreeBet.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pcThreeBet.Location = new Point(224, 102);
            pcThreeBet.Name = "pcThreeBet";
            pcThreeBet.Size = new Size(238, 28);
            pcThreeBet.Style.Alignment = StringAlignment.Center;
            pcThreeBet.Style.BackColor1.Color = Color.FromArgb(187, 187, 162);
            pcThreeBet.Style.BackColor2.Color = Color.FromArgb(242, 241, 235);
            pcThreeBet.Style.Border = eBorderType.SingleLine;
            pcThreeBet.Style.BorderColor.Color = Color.FromArgb(146, 146, 118);
            pcThreeBet.Style.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            pcThreeBet.Style.ForeColor.Color = Color.Black;
            pcThreeBet.Style.GradientAngle = 90;
            pcThreeBet.StyleMouseOver.Alignment = StringAlignment.Center;
            pcThreeBet.StyleMouseOver.BackColor1.Color = Color.FromArgb(155, 186, 237);
            pcThreeBet.StyleMouseOver.BackColor2.Color = Color.FromArgb(155, 186, 237);
            pcThreeBet.StyleMouseOver.Border = eBorderType.SingleLine;
            pcThreeBet.StyleMouseOver.BorderColor.Color = Color.FromArgb(49, 106, 197);
            pcThreeBet.TabIndex = 9;
            pcThreeBet.Text = "않끳덼끳ꑻ\uF132\uE03F\uED2E빁驥ꍬ遳靨鱧";
            pcThreeBet.Click += new EventHandler(pnlAdvice_Click);
            // 
            // btnVideos
            // 
            btnVideos.Anchor = AnchorStyles.Top;
            btnVideos.BackgroundImage = Properties.Resources.video;
            btnVideos.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            btnVideos.Image = Properties.Resources.video;
            btnVideos.Location = new Point(186, 102);
            btnVideos.Name = "btnVideos";
            btnVideos.On = false;
            btnVideos.Size = new Size(32, 28);
            btnVideos.TabIndex = 9;
            btnVideos.UseVisualStyleBackColor = true;
            btnVideos.Click += new EventHandler(btnVideos_Click);
            // 
            // pnlHistory
            // 
            pnlHistory.Anchor = AnchorStyles.Top;
            pnlHistory.CanvasColor = SystemColors.Control;
            pnlHistory.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlHistory.Location = new Point(9, 102);
            pnlHistory.Name = "pnlHistory";
            pnlHistory.Size = new Size(148, 28);
            pnlHistory.Style.Alignment = StringAlignment.Center;
            pnlHistory.Style.BackColor1.Color = Color.FromArgb(187, 187, 162);
            pnlHistory.Style.BackColor2.Color = Color.FromArgb(242, 241, 235);
            pnlHistory.Style.Border = eBorderType.SingleLine;
            pnlHistory.Style.BorderColor.Color = Color.FromArgb(146, 146, 118);
            pnlHistory.Style.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            pnlHistory.Style.ForeColor.Color = Color.Black;
            pnlHistory.Style.GradientAngle = 90;
            pnlHistory.StyleMouseOver.Alignment = StringAlignment.Center;
            pnlHistory.StyleMouseOver.BackColor1.Color = Color.FromArgb(155, 186, 237);
            pnlHistory.StyleMouseOver.BackColor2.Color = Color.FromArgb(155, 186, 237);
            pnlHistory.StyleMouseOver.Border = eBorderType.SingleLine;
            pnlHistory.StyleMouseOver.BorderColor.Color = Color.FromArgb(49, 106, 197);
            pnlHistory.TabIndex = 7;
            pnlHistory.Text = "쭔끳뉵ꙹ\uEF30앆ꉥ陹鍼险酶衻";
            pnlHistory.Click += new EventHandler(pnlHistory_Click);
            // 
            // btnExport
            // 
            btnExport.Anchor = AnchorStyles.Top;
            btnExport.BackgroundImage = Properties.Resources.export_small;
            btnExport.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            btnExport.Image = Properties.Resources.video;
            btnExport.Location = new Point(468, 102);
            btnExport.Name = "btnExport";
            btnExport.On = false;
            btnExport.Size = new Size(32, 28);
            btnExport.TabIndex = 4;
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += new EventHandler(btnExport_Click);
            // 
            // pnlPFR
            // 
            pnlPFR.CanvasColor = SystemColors.Control;
            pnlPFR.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlPFR.Controls.Add(lblPFR);
            pnlPFR.Controls.Add(splPFR);
            pnlPFR.Controls.Add(lblPFRTitle);
            pnlPFR.Font = new Font("", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            pnlPFR.Location = new Point(19, 14);
            pnlPFR.Name = "pnlPFR";
            pnlPFR.Size = new Size(121, 89);
            pnlPFR.Style.Alignment = StringAlignment.Center;
            pnlPFR.Style.BackColor1.Color = Color.White;
            pnlPFR.Style.BackColor2.Color = Color.Gainsboro;
            pnlPFR.Style.Border = eBorderType.SingleLine;
            pnlPFR.Style.BorderColor.Color = Color.Black;
            pnlPFR.Style.ForeColor.Color = Color.Black;
            pnlPFR.Style.GradientAngle = 90;
            pnlPFR.TabIndex = 39;
            // 
            // lblPFR
            // 
            lblPFR.Dock = DockStyle.Fill;
            lblPFR.Font = new Font("", 27f, FontStyle.Bold);
            lblPFR.ForeColor = Color.FromArgb(152, 0, 0);
            lblPFR.Location = new Point(0, 40);
            lblPFR.Name = "lblPFR";
            lblPFR.Size = new Size(121, 49);
            lblPFR.TabIndex = 30;
            lblPFR.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // splPFR
            // 
            splPFR.BackColor = SystemColors.ControlDark;
            splPFR.Dock = DockStyle.Top;
            splPFR.Location = new Point(0, 39);
            splPFR.Name = "splPFR";
            splPFR.Size = new Size(121, 1);
            splPFR.TabIndex = 29;
            splPFR.TabStop = false;
            // 
            // lblPFRTitle
            // 
            lblPFRTitle.Dock = DockStyle.Top;
            lblPFRTitle.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblPFRTitle.Location = new Point(0, 0);
            lblPFRTitle.Name = "lblPFRTitle";
            lblPFRTitle.Size = new Size(121, 39);
            lblPFRTitle.TabIndex = 28;
            lblPFRTitle.Text = "뵆쉍쑇롏깑";
            lblPFRTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pcTbl
            // 
            pcTbl.CanvasColor = SystemColors.Control;
            pcTbl.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pcTbl.Controls.Add(mrrVal);
            pcTbl.Controls.Add(lblMRR);
            pcTbl.Controls.Add(lblMRRTitle);
            pcTbl.Controls.Add(pnlLoad);
            pcTbl.Controls.Add(lblQuotient);
            pcTbl.Controls.Add(lblBreakDown);
            pcTbl.Controls.Add(lblMarksmanship);
            pcTbl.Controls.Add(picToggle);
            pcTbl.Font = new Font("", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            pcTbl.Location = new Point(19, 283);
            pcTbl.Name = "pcTbl";
            pcTbl.Size = new Size(895, 36);
            pcTbl.Style.Alignment = StringAlignment.Center;
            pcTbl.Style.BackColor1.Color = Color.White;
            pcTbl.Style.BackColor2.Color = Color.Gainsboro;
            pcTbl.Style.Border = eBorderType.SingleLine;
            pcTbl.Style.BorderColor.Color = Color.Black;
            pcTbl.Style.ForeColor.Color = Color.Black;
            pcTbl.Style.GradientAngle = 90;
            pcTbl.TabIndex = 38;
            // 
            // mrrVal
            // 
            mrrVal.BackColor = Color.Transparent;
            mrrVal.Location = new Point(454, 11);
            mrrVal.Name = "mrrVal";
            mrrVal.Size = new Size(91, 25);
            mrrVal.TabIndex = 11;
            mrrVal.TabStop = false;
            // 
            // lblMRR
            // 
            lblMRR.BackColor = Color.Transparent;
            lblMRR.Font = new Font("", 6.5f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblMRR.Location = new Point(454, 0);
            lblMRR.Name = "lblMRR";
            lblMRR.Size = new Size(91, 18);
            lblMRR.TabIndex = 12;
            lblMRR.TextAlign = ContentAlignment.TopCenter;
            // 
            // lblMRRTitle
            // 
            lblMRRTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblMRRTitle.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblMRRTitle.Location = new Point(277, 3);
            lblMRRTitle.Name = "lblMRRTitle";
            lblMRRTitle.Size = new Size(121, 30);
            lblMRRTitle.TabIndex = 13;
            lblMRRTitle.Text = "뙙덜쑇꽐깑";
            lblMRRTitle.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // pnlLoad
            // 
            pnlLoad.CanvasColor = SystemColors.Control;
            pnlLoad.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlLoad.Location = new Point(15, 5);
            pnlLoad.Name = "pnlLoad";
            pnlLoad.Size = new Size(148, 27);
            pnlLoad.Style.Alignment = StringAlignment.Center;
            pnlLoad.Style.BackColor1.Color = Color.DarkRed;
            pnlLoad.Style.BackColor2.Color = Color.Red;
            pnlLoad.Style.Border = eBorderType.SingleLine;
            pnlLoad.Style.BorderColor.Color = Color.FromArgb(146, 146, 118);
            pnlLoad.Style.Font = new Font("", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            pnlLoad.Style.ForeColor.Color = Color.White;
            pnlLoad.Style.GradientAngle = 90;
            pnlLoad.StyleMouseOver.Alignment = StringAlignment.Center;
            pnlLoad.StyleMouseOver.BackColor1.Color = Color.Red;
            pnlLoad.StyleMouseOver.BackColor2.Color = Color.Red;
            pnlLoad.StyleMouseOver.Border = eBorderType.SingleLine;
            pnlLoad.StyleMouseOver.BorderColor.Color = Color.DarkRed;
            pnlLoad.StyleMouseOver.ForeColor.Color = Color.WhiteSmoke;
            pnlLoad.TabIndex = 8;
            pnlLoad.Text = "";
            pnlLoad.Click += new EventHandler(pnlLoad_Click);
            // 
            // lblQuotient
            // 
            lblQuotient.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblQuotient.AutoSize = true;
            lblQuotient.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblQuotient.Location = new Point(819, 11);
            lblQuotient.Name = "lblQuotient";
            lblQuotient.Size = new Size(35, 13);
            lblQuotient.TabIndex = 6;
            lblQuotient.Text = "";
            // 
            // lblBreakDown
            // 
            lblBreakDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblBreakDown.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblBreakDown.Location = new Point(586, 3);
            lblBreakDown.Name = "lblBreakDown";
            lblBreakDown.Size = new Size(121, 30);
            lblBreakDown.TabIndex = 7;
            lblBreakDown.Text = "";
            lblBreakDown.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // lblMarksmanship
            // 
            lblMarksmanship.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            lblMarksmanship.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lblMarksmanship.Location = new Point(718, 0);
            lblMarksmanship.Name = "lblMarksmanship";
            lblMarksmanship.Size = new Size(85, 36);
            lblMarksmanship.TabIndex = 5;
            lblMarksmanship.Text = "";
            lblMarksmanship.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // picToggle
            // 
            picToggle.Image = Properties.Resources.arrowUp;
            picToggle.Location = new Point(880, 2);
            picToggle.Name = "picToggle";
            picToggle.Size = new Size(13, 13);
            picToggle.SizeMode = PictureBoxSizeMode.StretchImage;
            picToggle.TabIndex = 0;
            picToggle.TabStop = false;
            picToggle.MouseLeave += new EventHandler(picToggle_MouseLeave);
            picToggle.Click += new EventHandler(picToggle_Click);
            picToggle.MouseEnter += new EventHandler(picToggle_MouseEnter);
            // 
            // pnlList
            // 
            pnlList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            pnlList.AutoScroll = true;
            pnlList.CanvasColor = SystemColors.Control;
            pnlList.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            pnlList.Controls.Add(pnlStats);
            pnlList.Font = new Font("", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            pnlList.Location = new Point(19, 319);
            pnlList.Name = "pnlList";
            pnlList.Size = new Size(895, 328);
            pnlList.Style.Alignment = StringAlignment.Center;
            pnlList.Style.BackColor1.Color = Color.White;
            pnlList.Style.BackColor2.Color = Color.Gainsboro;
            pnlList.Style.Border = eBorderType.SingleLine;
            pnlList.Style.BorderColor.Color = Color.Black;
            pnlList.Style.ForeColor.Color = Color.Black;
            pnlList.Style.GradientAngle = 90;
            pnlList.TabIndex = 37;
            // 
            // pnlStats
            // 
            pnlStats.AutoScroll = true;
            pnlStats.BackColor = Color.WhiteSmoke;
            pnlStats.BorderStyle = BorderStyle.FixedSingle;
            pnlStats.Dock = DockStyle.Fill;
            pnlStats.Location = new Point(0, 0);
            pnlStats.Name = "pnlStats";
            pnlStats.Size = new Size(895, 328);
            pnlStats.TabIndex = 0;
            // 
            // zgShow
            // 
            zgShow.BackColor = Color.Transparent;
            zgShow.Font = new Font("", 20f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            zgShow.Location = new Point(716, 122);
            zgShow.Margin = new Padding(8, 7, 8, 7);
            zgShow.Name = "zgShow";
            zgShow.ScrollGrace = 0d;
            zgShow.ScrollMaxX = 0d;
            zgShow.ScrollMaxY = 0d;
            zgShow.ScrollMaxY2 = 0d;
            zgShow.ScrollMinX = 0d;
            zgShow.ScrollMinY = 0d;
            zgShow.ScrollMinY2 = 0d;
            zgShow.Size = new Size(198, 155);
            zgShow.TabIndex = 47;
            zgShow.Visible = false;
            // 
            // zgMR
            // 
            zgMR.BackColor = Color.Transparent;
            zgMR.Font = new Font("", 20f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            zgMR.Location = new Point(0, 0);
            zgMR.Margin = new Padding(8, 7, 8, 7);
            zgMR.Name = "zgMR";
            zgMR.ScrollGrace = 0d;
            zgMR.ScrollMaxX = 0d;
            zgMR.ScrollMaxY = 0d;
            zgMR.ScrollMaxY2 = 0d;
            zgMR.ScrollMinX = 0d;
            zgMR.ScrollMinY = 0d;
            zgMR.ScrollMinY2 = 0d;
            zgMR.Size = new Size(91, 27);
            zgMR.TabIndex = 48;
            zgMR.Visible = false;
            // 
            // linkLabel2
            // 
            linkLabel2.ActiveLinkColor = Color.Black;
            linkLabel2.AutoSize = true;
            linkLabel2.BackColor = Color.DarkRed;
            linkLabel2.BorderStyle = BorderStyle.FixedSingle;
            linkLabel2.Font = new Font("", 8f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            linkLabel2.ForeColor = Color.White;
            linkLabel2.LinkBehavior = LinkBehavior.NeverUnderline;
            linkLabel2.LinkColor = Color.White;
            linkLabel2.Location = new Point(19, 122);
            linkLabel2.Name = "linkLabel2";
            linkLabel2.Size = new Size(126, 15);
            linkLabel2.TabIndex = 12;
            linkLabel2.TabStop = true;
            linkLabel2.Text = "";
            linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel2_LinkClicked);
            // 
            // UCStep2Advanced
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(linkLabel2);
            this.Controls.Add(pnlWTSD);
            this.Controls.Add(pcTbl);
            this.Controls.Add(pnlER);
            this.Controls.Add(pnlCR);
            this.Controls.Add(pnlAF);
            this.Controls.Add(pnlFOLD);
            this.Controls.Add(pnlVPIP);
            this.Controls.Add(gpHistory);
            this.Controls.Add(pnlPFR);
            this.Controls.Add(pnlList);
            this.Controls.Add(zgShow);
            this.Controls.Add(zgMR);
            this.Name = "UCStep2Advanced";
            this.Size = new Size(933, 663);
            this.Load += new EventHandler(UCStep2Advanced_Load);
            pnlWTSD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picGrade).EndInit();
            pnlER.ResumeLayout(false);
            pnlCR.ResumeLayout(false);
            pnlAF.ResumeLayout(false);
            pnlFOLD.ResumeLayout(false);
            pnlVPIP.ResumeLayout(false);
            gpHistory.ResumeLayout(false);
            expLeaks.ResumeLayout(false);
            pnlPFR.ResumeLayout(false);
            pcTbl.ResumeLayout(false);
            pcTbl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)mrrVal).EndInit();
            ((System.ComponentModel.ISupportInitialize)picToggle).EndInit();
            pnlList.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
