/*
 * Builds a board of clickable hand cells for a hand-history view. The constructor detaches the
 * filter handler from both combo boxes, and BuildBoard reattaches it only after setting their
 * starting selections. BuildBoard then creates one button per pair of ranks, with a tag holding
 * its key. Each cell is added at the same index to four parallel lists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Statistics;
using PokerHistory;
using GridContracts;
using Widgets;
using Bootstrap;
using Localization;

namespace HandHistoryViews {
    internal partial class HandHistoryControl : System.Windows.Forms.UserControl {
        public HandHistoryControl() {
            AppBootstrap.Initialize();

            InitializeComponent();

            // Detaching here, before BuildBoard resets both indexes to 0, keeps those resets from
            // triggering a filter pass.
            this.ModeComboBox.SelectedIndexChanged -= OnFilterChanged;
            this.PlayerComboBox.SelectedIndexChanged -= OnFilterChanged;
        }

        /// <summary>
        /// Must run once, after construction; a second call would add another full set of buttons
        /// and attach each filter handler twice.
        /// </summary>
        public void BuildBoard() {
            ModeComboBox.SelectedIndex = 0;
            PlayerComboBox.SelectedIndex = 0;

            ModeComboBox.SelectedIndexChanged += OnFilterChanged;
            PlayerComboBox.SelectedIndexChanged += OnFilterChanged;

            for (int column = 0; column < handGrid.Columns.Count; column++) {
                handGrid.Columns[column].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            }

            int left = 0, top = 0, cellWidth = 39, cellHeight = 30;
            // Each outer pass fills one on-screen column, so left grows by 39 per pass and top
            // restarts at 0.
            for (int row = PlayerButtonTag.Ranks.Length - 1; row >= 0; row--) {
                bool pastPair = false;
                top = 0;
                for (int col = PlayerButtonTag.Ranks.Length - 1; col >= 0; col--) {
                    // Putting the higher index first names both mirror cells alike: row 2 with col
                    // 5, and row 5 with col 2, both give Ranks[5]+Ranks[2].
                    string highRank = PlayerButtonTag.Ranks[row > col ? row : col];
                    string lowRank = PlayerButtonTag.Ranks[row > col ? col : row];
                    string handName = highRank + lowRank;

                    // The pair cell gets no suffix; it switches every later cell in this column to
                    // the other suffix.
                    if (pastPair)
                        handName += StringTable.Get(14948);
                    else
                        if (!highRank.Equals(lowRank))
                            handName += StringTable.Get(14954);
                        else
                            pastPair = true;

                    PlayerButton button = new PlayerButton();
                    button.Text = handName;
                    button.Size = new Size(cellWidth, cellHeight);
                    button.TextAlign = ContentAlignment.MiddleCenter;
                    button.Location = new Point(left, top);
                    button.BackColor = Color.White;
                    button.Font = new Font(StringTable.Get(14960), 7f, FontStyle.Bold);
                    button.BorderStyle = BorderStyle.FixedSingle;
                    button.MouseEnter += OnSeatMouseEnter;
                    button.MouseLeave += OnSeatMouseLeave;
                    button.MouseDown += OnSeatMouseUp;
                    button.MouseUp += OnSeatMouseDown;
                    button.MouseClick += OnSeatClick;
                    
                    PlayerButtonTag tag = new PlayerButtonTag(handName);
                    tag.Key = PlayerButtonTag.GetKey(handName);
                    // These four list adds must stay together so one index refers to the same cell
                    // in every list.
                    playerTags.Add(tag);
                    cellKeys.Add(tag.Key);
                    cellTexts.Add(handName);
 
                    cellLabels.Add(button);

                    button.Tag = tag;
                     
                    top += cellHeight;

                    seatPanel.Controls.Add(button);
                }
                left += cellWidth;
            }
        }
    }
}
