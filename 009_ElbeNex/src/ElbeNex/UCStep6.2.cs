/*
 * Builds a grid of DotNetBar panels inside pnlGrid, with one row per entry in myHandType and one
 * cell per group in Hand.hgAll. Cells that get text carry a HandRange tag and mouse handlers, and
 * empty cells are left silver and untagged. analysisPanel copies styling from pnlInit so every
 * label and cell matches it. setValue shows a rounded stack value coloured by its sign and fills
 * the summary box from GetSummaryLines. The constructor must run before InitHandGrid, which
 * selects the first cbCondition entry before attaching its handler.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using DevComponents.DotNetBar.Controls;
#region test
#endregion

namespace ElbeNex
{
    partial class UCStep6 : UserControl
    {
        #region field
        #region match mistake
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The 17 row labels, drawn top to bottom in this order, with one grid row for each.
        /// </summary>
        List<string> myHandType = new List<string>() { "퀳", "켰", "츱", "촶", "찷", "쬴", "쨵", "줺", "젻", "툵턲", "툵퀳", "툵켰", "툵츱", "툵촶", "툵찷", "툵쬴", "툵쨵" };
        #endregion
        #region use to return current status to home
        List<Hand> hands = new List<Hand>();
        List<HandRange> handRanges = new List<HandRange>();
        int oldIndex = 0;
        bool isJustChangedStatusBar = false;
        bool canClick = true;
        internal bool flag = false;
        #endregion
        #region toggle pot
        int oldPotChoise = 0;
        Stake gpchStake = null;
        #endregion
        #region filter date
        DateFilter gpchFilterDate = new DateFilter(true, false, true);
        #endregion

        #endregion
        #region Construct
        public UCStep6()
        {
            InitializeComponent();
            // These arrays are filled after InitializeComponent, because the radio buttons only
            // exist once it has run.
            rbPreflop = new RadioButton[] { rbAvgPotSize, rbDefend, rbRaising, rbFlop, rbRaiseWhenFlop, rbTurnFlop, };
            rbPostflop = new RadioButton[] { rbAllPot, rbMyBet, rbOpBet, };
            // When UCIDE.b(this) is true, the constructor returns here, so instance is not set to
            // this control.
            if (UCIDE.b(this)) return;
            instance = this;
            cbCondition.SelectedIndexChanged -= new EventHandler(cbCondition_SelectedIndexChanged);
        }
        #endregion
        #region method
        #region genarate tool
        /// <summary>
        /// Status panels take pnlInit's background, and other panels get silver when red is true or
        /// a light gradient otherwise. Font, border, colours and alignment always come from
        /// pnlInit.
        /// </summary>
        private PanelEx analysisPanel(bool isStatus, bool red)
        {
            PanelEx pnl = new PanelEx();
            if (isStatus)
            {
                pnl.Style.BackColor1.Color = pnlInit.Style.BackColor1.Color;
                pnl.Style.BackColor2.Color = pnlInit.Style.BackColor2.Color;
            }
            else
            {
                pnl.Style.BackColor1.Color = red ? Color.Silver : Color.FromArgb(243, 239, 239);
                pnl.Style.BackColor2.Color = red ? Color.Silver : Color.White;
            }
            pnl.Style.Font = pnlInit.Style.Font;
            pnl.Font = pnlInit.Font;
            pnl.Style.BorderColor.Color = pnlInit.Style.BorderColor.Color;
            pnl.Style.ForeColor.Color = pnlInit.Style.ForeColor.Color;
            pnl.Style.Border = pnlInit.Style.Border;
            pnl.Style.Alignment = pnlInit.Style.Alignment;
            return pnl;
        }
        #endregion
        #region set form appertance
        public void InitHandGrid()
        {
            // Clearing first lets a later call rebuild the grid instead of stacking a second copy
            // on top.
            pnlGrid.Controls.Clear();
            // The index is set before the handler is attached, so this initial selection does not
            // run cbCondition_SelectedIndexChanged.
            cbCondition.SelectedIndex = 0;
            cbCondition.SelectedIndexChanged += new EventHandler(cbCondition_SelectedIndexChanged);
            for (int i = 0; i < dgvHand.Columns.Count; i++)
            {
                dgvHand.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }
            #region generate button grid
            int x = 34;
            int top = 0, width = 53, height = 36;
            foreach (string s in myHandType)
            {
                PanelEx pnl = analysisPanel(true, false);
                pnl.Text = s;
                // The row label is 22 wide at x=0, and the first cell starts at x=21, so the two
                // overlap by one pixel.
                pnl.Size = new Size(22, height);
                pnl.Location = new Point(0, top);
                pnlGrid.Controls.Add(pnl);

                x = 21;
                foreach (Hand.HandGroup hs in Hand.hgAll)
                {
                    string q = Hand.a(hs, s);
                    // If the plain label gives null, the label with each of the two suffixes is
                    // tried in turn. The cell stays empty only if all three give null.
                    if (q == null) q = Hand.a(hs, s + "ꁣ");
                    if (q == null) q = Hand.a(hs, s + "齠");
                    pnl = analysisPanel(false, q == null);
                    pnl.Text = q == null ? "" : q;
                    pnl.Size = new Size(width, height);
                    pnl.Location = new Point(x, top);
                    pnl.Font = new Font("", 6.2f, FontStyle.Bold);
                    if (q != null)
                    {
                        pnl.MouseEnter += new EventHandler(pnl_MouseEnter);
                        pnl.MouseLeave += new EventHandler(pnl_MouseLeave);
                        pnl.MouseDown += new MouseEventHandler(pnl_MouseDown);
                        pnl.MouseUp += new MouseEventHandler(pnl_MouseEnter);
                        pnl.MouseClick += new MouseEventHandler(pnl_MouseLeave);

                        HandRange hr = new HandRange(s, hs, q);
                        // AddRange relies on Hand.TurnsIntoList returning a list, not null. The
                        // tag then holds the entries for the base label and both suffixed forms.
                        hr.TurnsIntoList = Hand.TurnsIntoList(hs, s);
                        hr.TurnsIntoList.AddRange(Hand.TurnsIntoList(hs, s + "ꁣ"));
                        hr.TurnsIntoList.AddRange(Hand.TurnsIntoList(hs, s + "齠"));
                        pnl.Tag = hr;
                    }
                    else pnl.Tag = null;
                    // Each cell is 53 wide but steps 52, so neighbours share a border pixel. For
                    // example, the third cell sits at 21 + 2 × 52 = 125.
                    x += width - 1;
                    pnlGrid.Controls.Add(pnl);
                    // Each new cell goes behind the controls already added, so earlier panels,
                    // including the row label, are drawn over the shared edges.
                    pnl.SendToBack();
                }
                // Rows step 35 for a height of 36, so the border pixel is shared in the same way
                // and row 3 starts at top 70.
                top += height - 1;
            }
            #endregion
        }
        private void setValue(double v)
        {
            lbStack.Text = Math.Round(v, 2).ToString("\uE52E휸휨팴턲");
            // A value of zero or less shows in dark red, and only a positive value shows in green.
            lbStack.ForeColor = v > 0 ? Color.DarkGreen : Color.DarkRed;
            lbSummaryStack.Show();
            lbStack.Show();
            string s = "";
            if (btnDetail.Visible) s += "";
            foreach (string ats in GetSummaryLines())
            {
                s += ats + "";
            }
            txtSummary.Text = s;
            Graphics g = txtSummary.CreateGraphics();
            SizeF size = g.MeasureString(txtSummary.Text, txtSummary.Font);
            // The measured height is truncated to an integer and then multiplied by 8. For
            // example, 15.6 becomes 15, which gives a height of 120.
            txtSummary.Height = (int)size.Height * 8;
            pnlSummary.Invalidate();
            // The scroll position is reset so the newly filled summary is shown from the top.
            pnlSummary.VerticalScroll.Value = 0;
        }
        #endregion
        #endregion
    }
}
