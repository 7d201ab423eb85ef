using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace HandHistoryViews
{
    /// <summary>
    /// Shows the results of the played hands per starting-hand cell and lists the hands of a chosen cell.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl" />
    internal partial class HandHistoryControl : UserControl
    {
        /// <summary>
        /// Sums the totals of the cells with the given texts.
        /// </summary>
        /// <param name="texts">The cell texts.</param>
        /// <returns>System.Double.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        double SumPlayerTotals(string[] texts)
        {
            double total = 0;

            foreach (string text in texts)
            {
                total += GetPlayerTotal(text);
            }
            return total;
        }

        /// <summary>
        /// Sums the stakes of the hands under the given cells that match the chosen flags.
        /// </summary>
        /// <param name="texts">The cell texts.</param>
        /// <param name="raised">if set to <c>true</c>, adds the stakes of raised hands.</param>
        /// <param name="flopSeen">if set to <c>true</c>, adds the stakes of hands that saw the flop.</param>
        /// <param name="showdown">if set to <c>true</c>, adds the stakes of hands that went to showdown.</param>
        /// <param name="smallBlindPosted">if set to <c>true</c>, adds the stakes of hands with the small blind posted.</param>
        /// <param name="buttonOnly">if set to <c>true</c>, counts only hands on the button.</param>
        /// <returns>System.Double.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        double SumFilteredAmounts(string[] texts, bool raised, bool flopSeen, bool showdown, bool smallBlindPosted, bool buttonOnly)
        {
            double sum = 0;
            foreach (string text in texts)
            {
                Statistics.PlayerButtonTag stats = FindPlayerStats(text);
                if (stats != null)
                    foreach (PokerHistory.PokerHandRecord hand in stats.Hands)
                    {
                        // When buttonOnly is set, hands not on the button are skipped before any
                        // other flag is checked.
                        if (buttonOnly && !hand.isButton) continue;
                        // The flags are checked separately, so a hand matching several flags adds
                        // its stake once for each flag it matches.
                        if (raised && hand.isRaised) sum += hand.stake;
                        if (flopSeen && hand.isFlopSeen) sum += hand.stake;
                        if (showdown && hand.isShowdown) sum += hand.stake;
                        if (smallBlindPosted && hand.isSmallBlindPosted) sum += hand.stake;
                    }
            }

            return sum;
        }

        /// <summary>
        /// Gets the statistics attached to the cell with the given text.
        /// </summary>
        /// <param name="text">The cell text.</param>
        /// <returns>Statistics.PlayerButtonTag.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Statistics.PlayerButtonTag FindPlayerStats(string text)
        {
            int index = -1;
            // cellTexts must stay index-aligned with cellLabels. A text that is not found gives
            // null here, and 0 in the two methods below.
            if ((index = cellTexts.IndexOf(text)) != -1)
            {
                return (cellLabels[index].Tag as Statistics.PlayerButtonTag);
            }
            else
                return null;

        }

        /// <summary>
        /// Gets the total of the cell with the given text.
        /// </summary>
        /// <param name="text">The cell text.</param>
        /// <returns>System.Double.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        double GetPlayerTotal(string text)
        {
            int index = -1;
            if ((index = cellTexts.IndexOf(text)) != -1)
            {
                // A label whose Tag is not a PlayerButtonTag makes this throw a
                // NullReferenceException.
                return (cellLabels[index].Tag as Statistics.PlayerButtonTag).Total;
            }
            else
                return 0;

        }

        /// <summary>
        /// Gets the hand count of the cell with the given text.
        /// </summary>
        /// <param name="text">The cell text.</param>
        /// <returns>System.Int32.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int GetPlayerHandCount(string text)
        {
            int index = -1;
            if ((index = cellTexts.IndexOf(text)) != -1)
            {
                return (cellLabels[index].Tag as Statistics.PlayerButtonTag).HandCount;
            }
            else
                return 0;

        }

        /// <summary>
        /// Strips the amounts from the cell texts and resets the cell totals.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ResetCells()
        {
            int o = -1;
            foreach (Widgets.PlayerButton pictureBox in this.seatPanel.Controls)
            {
                //Check if ends with extra string;
                if ((o = pictureBox.Text.IndexOf(Environment.NewLine)) != -1)
                    pictureBox.Text = pictureBox.Text.Substring(0, o);


                (pictureBox.Tag as Statistics.PlayerButtonTag).Total = 0;
                (pictureBox.Tag as Statistics.PlayerButtonTag).HandCount = 0;
                (pictureBox.Tag as Statistics.PlayerButtonTag).Hands.Clear();

            }
        }

        /// <summary>
        /// Selects the clicked cell and lists its hands in the grid.
        /// </summary>
        /// <param name="sender">The cell.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnSeatClick(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Every cell is cleared first, so only the clicked cell ends up selected.
            foreach (Widgets.PlayerButton cell in cellLabels)
            {
                cell.IsSelected = false;
                cell.Refresh();

            }
            (sender as Widgets.PlayerButton).IsSelected = true;
            (sender as Widgets.PlayerButton).Refresh();

            // The cell's HandKey limits the loaded hands to the clicked cell.
            Statistics.PlayerButtonTag cellTag = ((sender as Widgets.PlayerButton).Tag as Statistics.PlayerButtonTag);

            List<PokerHistory.PokerHandRecord> hands = PokerHistory.PokerHandRecord.LoadFilteredHands(RadioOtherGames.Checked, RadioCashGames.Checked, RadioTournamentGames.Checked,
                                RadioSitAndGoGames.Checked, RadioSpinGames.Checked, RadioTurboGames.Checked, RadioHoldemGames.Checked,
                                RadioOmahaGames.Checked, RadioAllHands.Checked, RadioBreakEvenHands.Checked, RadioLosingHands.Checked,
                                RadioWinningHands.Checked, cellTag.HandKey, ModeComboBox.Text.Equals("USD"), PlayerComboBox.Text);

            handGrid.EnableHeadersVisualStyles = false;
            handGrid.Rows.Clear();

            // An exception stops the listing at the failing hand, and the rows added before it
            // stay in the grid.
            try
            {
                Image holeCardsImage;
                Image tableImage, flopImage, riverImage, turnImage;
                foreach (PokerHistory.PokerHandRecord hand in hands)
                {

                    holeCardsImage = PokerHistory.PokerHandRecord.BuildHandImage(new string[] { hand.GetHoleCardOne(), hand.GetHoleCardTwo() });
                    tableImage = PokerHistory.PokerHandRecord.BuildHandImage(new string[] { hand.GetTableName(), hand.GetSeatNumber() });
                    flopImage = PokerHistory.PokerHandRecord.BuildHandImage(new string[] { hand.FlopCard1int, hand.GetFlopCardTwo(), hand.GetFlopCardThree() });
                    riverImage = PokerHistory.PokerHandRecord.BuildHandImage(new string[] { hand.RiverCardint });
                    turnImage = PokerHistory.PokerHandRecord.BuildHandImage(new string[] { hand.TurnCardint });


                    // Amounts are stored in hundredths, so 1234 shows as 12.34. EquityPct is
                    // stored in tenths, so 455 shows as 45.5, and an empty value leaves the cell
                    // blank. Any StreetWentAllin value not matched here is shown as "Turn".
                    int rowIndex = handGrid.Rows.Add(hand.HandTimeStamp, hand.GameTypeDescription, holeCardsImage, hand.PreFlopPlayerActionType, flopImage, hand.FlopplayerActionType, turnImage, hand.TurnplayerActionType, riverImage, hand.RiverplayerActionType, (double.Parse(hand.NetAmountWon) / 100d), (double.Parse(hand.NetAmountWon) / 100d), hand.GetProfit(), hand.PositionType, hand.Preflopaction, hand.Action, hand.StreetWentAllin.Equals("TurnFlopAllin") ? "" : (hand.StreetWentAllin.Equals("PreFlopAllin") ? "PreFlop" : (hand.StreetWentAllin.Equals("FlopAllin") ? "Flop" : (hand.StreetWentAllin.Equals("RiverAllin") ? "River" : "Turn"))), (hand.EquityPct.Equals("") ? null : (object)(double.Parse(hand.EquityPct) / 10d)), hand.GetHandText().Contains("-cbet") ? hand.GetHandText().Substring(0, hand.GetHandText().IndexOf("-")) : "", tableImage, hand.GetPotSize() != null ? (object)((double.Parse(hand.GetPotSize())) / 100d) : null);

                    // A row is drawn red only when the net amount is below zero, so a break-even
                    // hand is drawn green.
                    handGrid.Rows[rowIndex].DefaultCellStyle.BackColor = double.Parse(hand.NetAmountWon) < 0 ? System.Drawing.Color.FromArgb(247, 143, 143) : System.Drawing.Color.FromArgb(170, 215, 189);
                    handGrid.Rows[rowIndex].Cells["NetAmountWon"].Style.ForeColor = double.Parse(hand.NetAmountWon) < 0 ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkGreen;


                    handGrid.Rows[rowIndex].Tag = hand;

                    handGrid.Rows[rowIndex].Selected = false;
                }
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                Diagnostics2.ErrorReporter.Report(ex);
            }
            // The cursor is reset again after the catch, so it always ends as the default cursor.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Handles a mouse button press on a cell.
        /// </summary>
        /// <param name="sender">The cell.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnSeatMouseDown(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Handles a mouse button release on a cell.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="o">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnSeatMouseUp(object e, MouseEventArgs o)
        {

        }

        /// <summary>
        /// Restores the default cursor when the pointer leaves a cell.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="o">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnSeatMouseLeave(object e, EventArgs o)
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Shows the hand cursor and the amount of the cell as a tool tip.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="o">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnSeatMouseEnter(object e, EventArgs o)
        {
            this.Cursor = Cursors.Hand;
            Label l = e as Label;
            // The "+ 2" skips the two characters of a Windows new line. This tooltip shows only
            // the amount line.
            if (l.Text.Contains(Environment.NewLine)) hoverTip.SetToolTip(l, l.Text.Substring(l.Text.IndexOf(Environment.NewLine) + 2));

        }

        /// <summary>
        /// Handles a change of a filter.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="o">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnFilterChanged(object e, EventArgs o)
        {

        }

        /// <summary>
        /// Draws a black border around the panel.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="o">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void DrawPanelBorder(object e, PaintEventArgs o)
        {
            Panel p = e as Panel;
            System.Drawing.Pen blackPen = new Pen(System.Drawing.Brushes.Black, 2);
            // The pen width is subtracted so the 2-pixel border stays inside the panel's drawn
            // area.
            o.Graphics.DrawRectangle(blackPen, new Rectangle(0, 0, p.Width - (int)(blackPen.Width), p.Height - (int)(blackPen.Width)));
        }



        /// <summary>
        /// Points the settings at the heat map page and sets the running flag.
        /// </summary>
        /// <param name="e">The e.</param>
        /// <param name="o">if set to <c>true</c> [o].</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LogMessage(string e, bool o)
        {
            AppConfiguration.AppSettings.SchemaName = @"file:///" + e + @"/0_apple/heatmap_highcontrast.html";
            AppConfiguration.AppSettings.IsRunning = o;
        }

        /// <summary>
        /// Reads the summary values from a report file.
        /// </summary>
        /// <param name="e">The e.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadSessionFile(string e)
        {
            Logging.ErrorLogger.Write("AhKX_1732180235.mp4");
            try
            {
                string m = null;
                // A null path means the report is read from the fixed file under the application
                // directory.
                if (e == null) m = File.ReadAllText(AppConfiguration.AppSettings.AppDirectory + @"/0_apple/heroallhands.txt");
                else m = File.ReadAllText(e);

                // Every following value is read from the section that starts at this heading and
                // ends at the first closing table tag.
                string os = Parsing.TextExtractor.Between(m, "Won when Dealt Counters", "</table>", false);
                AppConfiguration.AppSettings.ExportFolder = Parsing.TextExtractor.Between(os, "Total", "\n", false);
                AppConfiguration.AppSettings.TempFolder = Parsing.TextExtractor.Between(os, "Hands", "\n", false);
                AppConfiguration.AppSettings.BackupFolder = Parsing.TextExtractor.Between(os, "Won", "\n", false);
                // This reads from the section's first new line to the end of the section.
                AppConfiguration.AppSettings.ArchiveFolder = Parsing.TextExtractor.Between(os, "\n", string.Empty, false);




                AppConfiguration.AppSettings.DownloadFolder = Parsing.TextExtractor.Between(m, "Hands Played, Won, Won %", "$", false);

            }
            catch (Exception ex)
            {
                Diagnostics2.ErrorReporter.Report(ex);
            }
            // This line is written even when reading failed, and it then shows the values left
            // from before.
            Logging.ErrorLogger.Write(@"SESSION: " + AppConfiguration.AppSettings.ExportFolder + @"HANDSPLAYED = " + AppConfiguration.AppSettings.BackupFolder + @"WON = " + AppConfiguration.AppSettings.TempFolder + @"TOTALEARNINGS = " + AppConfiguration.AppSettings.ArchiveFolder + "WONPERCENT = " + AppConfiguration.AppSettings.DownloadFolder);
        }

        /// <summary>
        /// Refreshes the filtered sessions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshStatistics()
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                handGrid.Rows.Clear();
                isLoaded = true;
                ClearGameTypeFilters();

                // Clearing the appended amounts and totals first keeps repeated refreshes from
                // stacking a second amount line onto each cell.
                ResetCells();

                List<PokerHistory.PokerHandRecord> e = PokerHistory.PokerHandRecord.LoadPositionHands(RadioOtherGames.Checked, RadioCashGames.Checked, RadioTournamentGames.Checked,
                                RadioSitAndGoGames.Checked, RadioSpinGames.Checked, RadioTurboGames.Checked, RadioHoldemGames.Checked,
                                RadioOmahaGames.Checked, RadioAllHands.Checked, false, RadioBreakEvenHands.Checked, false,
                                RadioLosingHands.Checked, false, RadioWinningHands.Checked, false, ModeComboBox.Text.Equals("USD"),
                                PlayerComboBox.Text, false);

                // The second load passes the hand-result flags in pairs and ends with true, while
                // the first passes false for every second flag. Both result lists are merged
                // before the totals are built.
                e.AddRange(PokerHistory.PokerHandRecord.LoadPositionHands(RadioOtherGames.Checked, RadioCashGames.Checked, RadioTournamentGames.Checked,
                                RadioSitAndGoGames.Checked, RadioSpinGames.Checked, RadioTurboGames.Checked, RadioHoldemGames.Checked,
                                RadioOmahaGames.Checked, RadioAllHands.Checked, RadioAllHands.Checked, RadioBreakEvenHands.Checked, RadioBreakEvenHands.Checked,
                                RadioLosingHands.Checked, RadioLosingHands.Checked, RadioWinningHands.Checked, RadioWinningHands.Checked, ModeComboBox.Text.Equals("USD"),
                                PlayerComboBox.Text, true));


                int o = -1;
                Widgets.PlayerButton v;
                foreach (Widgets.PlayerButton pictureBox in cellLabels)
                {
                    v = pictureBox;
                    v.BackColor = System.Drawing.Color.White;
                    v.ForeColor = System.Drawing.Color.Black;
                    v.IsSelected = false;
                    v.Refresh();
                }
                Hashtable h = new Hashtable();
                int r = 0;
                Statistics.PlayerButtonTag w;
                foreach (PokerHistory.PokerHandRecord c in e)
                {
                    int t = cellKeys.IndexOf(c.GetHandKey());
                    if (t != -1)
                    {
                        v = cellLabels[t];
                        w = (v.Tag as Statistics.PlayerButtonTag);
                        w.Hands.Add(c);
                    }

                    if (h.ContainsKey(c.GetHandKey()))
                    {
                        double[] nArr = h[c.GetHandKey()] as double[];
                        nArr[0]++;

                        nArr[1] += double.Parse(c.NetAmountWon) / 100d;

                        // nArr[2] tracks the game kinds seen for this key: 1 = only non-tournament
                        // hands, 2 = only tournament hands, 3 = both. Once a key reaches 3 it
                        // stays 3; a tournament hand moves 1 to 3 and 0 to 2, and a non-tournament
                        // hand moves 2 to 3.
                        if (!c.GetIsTournamentHand() && (nArr[2] == 2)) nArr[2] = 3;
                        else if (c.GetIsTournamentHand() && nArr[2] == 1) nArr[2] = 3;
                        else if (c.GetIsTournamentHand() && nArr[2] != 3) nArr[2] = 2;

                        nArr[3] += (c.GetIsTournamentHand() ? 0 : double.Parse(c.NetAmountWon) / 100d);
                        nArr[4] += (c.GetIsTournamentHand() ? double.Parse(c.NetAmountWon) / 100d : 0);

                        h[c.GetHandKey()] = nArr;
                        r++;
                    }
                    else
                    {
                        // Slots are: 0 hand count, 1 net total, 2 game-kind flag, 3 non-tournament
                        // net, 4 tournament net. A NetAmountWon of "250" becomes 2.5 here.
                        double[] doubles = new double[] { 1, double.Parse(c.NetAmountWon) / 100d, 0, 0, 0 };
                        // Keys without a cell are neither stored nor counted, so r counts only
                        // hands that land on a grid cell. The existing-key branch needs no such
                        // check because only cell keys are ever added.
                        if (cellKeys.Contains(c.GetHandKey()))
                        {
                            doubles[2] = c.GetIsTournamentHand() ? 2 : 1;
                            doubles[3] = (c.GetIsTournamentHand() ? 0 : double.Parse(c.NetAmountWon) / 100d);
                            doubles[4] = (c.GetIsTournamentHand() ? double.Parse(c.NetAmountWon) / 100d : 0);


                            h.Add(c.GetHandKey(), doubles);
                            r++;
                        }
                    }

                }

                double totalSessionProfit = 0;
                double totalSessionGrossUp = 0;
                double totalWonFolded = 0;
                foreach (DictionaryEntry kv in h)
                {

                    o = cellKeys.IndexOf(kv.Key.ToString());
                    if (o != -1)
                    {
                        double[] nArr = kv.Value as double[];
                        int i = (int)nArr[0];
                        double b = nArr[1];
                        double cs = nArr[2];


                        v = cellLabels[o];

                        // Light green or red means only one game kind and dark green or red means
                        // only the other. Blue or black means both kinds were seen. The choice
                        // between each pair depends on whether the net total is above zero, so a
                        // zero total is drawn as a loss.
                        Color color = cs == 1 ? (b > 0 ? System.Drawing.Color.FromArgb(170, 215, 189) : System.Drawing.Color.FromArgb(247, 143, 143)) : cs == 2 ? (b > 0 ? System.Drawing.Color.FromArgb(33, 160, 86) : System.Drawing.Color.FromArgb(213, 50, 50)) : (b > 0 ? Color.Blue : Color.Black);
                        v.BackColor = color;
                        v.ForeColor = cs == 1 ? System.Drawing.Color.Black : (cs == 2 ? System.Drawing.Color.Black : Color.White);
                        (v.Tag as Statistics.PlayerButtonTag).Total = b;
                        (v.Tag as Statistics.PlayerButtonTag).HandCount = i;
                        // The amount is appended after a new line. ResetCells and OnSeatMouseEnter
                        // both split the text at the first new line, so the cell name itself must
                        // stay on one line.
                        v.Text = v.Text + Environment.NewLine + Math.Round(b, 2).ToString("0.00");

                        totalSessionProfit += b;
                        totalWonFolded += nArr[3];
                        totalSessionGrossUp += nArr[4];
                    }
                }
                UpdateTotals(r, totalSessionProfit, 0, totalWonFolded, totalSessionGrossUp);
            }
            catch (Exception k)
            {
                this.Cursor = Cursors.Default;
                Diagnostics2.ErrorReporter.Report(k);
            }
            this.Cursor = Cursors.Default;
        }
    }
}
