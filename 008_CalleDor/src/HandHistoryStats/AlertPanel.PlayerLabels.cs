/*
 * Loads hand results into an alert panel, shows them as a row of player labels and a hand grid,
 * and keeps each label's summary on the DataAccess.RecordLookup in its Tag: Score holds the net
 * result, Rank the hand count and Weight the summed win percent. PopulateHandGrid fills those
 * records and appends a second text line to each selected label. ResetPlayerLabels strips that
 * line and zeroes the record. GetNetResult, GetHandCount and RefreshLabelTexts read the records
 * back. Clicking a label loads that player's hands into the grid. ApplyFilterSelection steps
 * through the radio buttons in batch mode and then returns the panel to a blank state.
 */
namespace HandHistoryStats
{
    internal partial class AlertPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Finds the name's position in playerNames and reads the label at the same position in
        /// playerButtons, so the two lists must stay in the same order. Returns the Score that
        /// PopulateHandGrid stored, which is the summed net divided by 100. Returns 0.0 when the
        /// name is not listed or ResetPlayerLabels has just run.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private double GetNetResult(string playerName)
        {
            int index;
            if ((index = playerNames.IndexOf(playerName)) != -1)
            {
                return (playerButtons[index].Tag as
                    DataAccess.RecordLookup).Score;
            }
            return 0.0;
        }

        /// <summary>
        /// Uses the same lookup as GetNetResult but returns Rank, the number of hands
        /// PopulateHandGrid counted for the player. Returns 0 when the name is not listed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetHandCount(string playerName)
        {
            int index;
            if ((index = playerNames.IndexOf(playerName)) != -1)
            {
                return (playerButtons[index].Tag as
                    DataAccess.RecordLookup).Rank;
            }
            return 0;
        }

        /// <summary>
        /// The foreach casts every control in resultsPanel to BorderedLabel and every Tag to
        /// RecordLookup, so the panel must hold only such labels.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetPlayerLabels()
        {
            int newLineIndex;
            foreach (
                App.Controls.BorderedLabel label
                in resultsPanel.Controls)
            {
                // Keeps only the text before the first NewLine, which drops the figure
                // PopulateHandGrid appended. For example, "Name\r\n12.50" becomes "Name", and text
                // without a newline is left unchanged.
                if ((newLineIndex = label.Text.IndexOf(System.Environment.NewLine)) != -1)
                    label.Text = label.Text.Substring(0, newLineIndex);
                (label.Tag as DataAccess.RecordLookup).Score =
                    0.0;
                (label.Tag as DataAccess.RecordLookup).Rank = 0;
            }
        }

        /// <summary>
        /// Loads the clicked player's hands into handGrid under the current radio, combo,
        /// date-range and custom filters, one row per hand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPlayerClick(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            // The catch below does not rethrow, so RestoreLocale and the cursor reset at the end
            // run after both success and failure. The double.Parse calls in the loop read text in
            // whatever culture is in effect between the two locale calls.
            Locale.CultureHelper.ApplyLocaleOverride();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // Every button's border is cleared before the sender's border is set, so only the
            // clicked label stays outlined.
            foreach (App.Controls.BorderedLabel button in
                playerButtons)
            {
                button.ShowBorder = false;
                button.Refresh();
            }
            (sender as App.Controls.BorderedLabel).ShowBorder = true;
            (sender as App.Controls.BorderedLabel).Refresh();

            // The Label of the clicked label's record is the player key passed to LoadPlayerHands.
            DataAccess.RecordLookup record =
                (sender as App.Controls.BorderedLabel).Tag as
                DataAccess.RecordLookup;

            try
            {
                System.Collections.Generic.List<PokerHandHistory.PokerHand> hands = PokerHandHistory.PokerHand.LoadPlayerHands(
                    anyHandRadio.Checked, allPlayersRadio.Checked, registeredAllRadio.Checked,
                    playerGroupRadio.Checked, fullRingRadio.Checked, shortHandedRadio.Checked,
                    tableSizeRadio.Checked, sixMaxRadio.Checked, filterRadioA.Checked,
                    filterRadioB.Checked, filterRadioC.Checked, filterRadioD.Checked,
                    record.Label, filterCombo.Text.Equals(
                    StringLookup.StringTable.Get(405314)),
                    dateRangeDialog.UseDateRange, dateRangeDialog.PeriodName,
                    dateRangeDialog.StartDate, dateRangeDialog.EndDate, customFilter);

                (handGrid as System.Windows.Forms.DataGridView).EnableHeadersVisualStyles = false;
                (handGrid as System.Windows.Forms.DataGridView).Rows.Clear();
                System.Drawing.Image holeImage = null;
                // RenderHandImage builds one image from an array of string codes. The loop below
                // renders every image again for each hand.
                System.Drawing.Image stackImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { StringLookup.StringTable.Get(405328) });
                System.Drawing.Image flopImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { StringLookup.StringTable.Get(405336), StringLookup.StringTable.Get(405342), StringLookup.StringTable.Get(405348) });
                System.Drawing.Image riverImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { StringLookup.StringTable.Get(405354), StringLookup.StringTable.Get(405360) });
                System.Drawing.Image turnImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { StringLookup.StringTable.Get(405366) });
                int rowIndex;
                foreach (PokerHandHistory.PokerHand hand in hands)
                {
                    holeImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { hand.GetHoleCard1(), hand.GetHoleCard2() });
                    stackImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { hand.GetStackSize(), hand.GetChipCount() });
                    flopImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { hand.FlopCard1int, hand.GetFlopCard2(), hand.GetFlopCard3() });
                    riverImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { hand.RiverCardint });
                    turnImage = PokerHandHistory.PokerHand.RenderHandImage(new string[] { hand.TurnCardint });
                    // Columns are filled positionally, so the argument order must match the grid's
                    // column order. The net amount is shown divided by 100 and also divided by
                    // BigBlind; for example, "1500" with BigBlind "200" gives 15 and 7.5.
                    // StreetWentAllin is mapped through a nested conditional: the first match
                    // gives "", the next three give their own strings, and any other value falls
                    // to the last string. An empty EquityPct gives a null cell, and otherwise the
                    // value is divided by 10, so "455" becomes 45.5. Rows with a negative net get
                    // a red background, the others get green.
                    rowIndex = (handGrid as System.Windows.Forms.DataGridView).Rows.Add(hand.HandTimeStamp, hand.GameTypeDescription, holeImage, hand.PreFlopPlayerActionType, flopImage, hand.FlopplayerActionType, turnImage, hand.TurnplayerActionType, riverImage, hand.RiverplayerActionType, (double.Parse(hand.NetAmountWon)) / 100, double.Parse(hand.NetAmountWon) / double.Parse(hand.BigBlind), hand.GetProfit(), hand.PositionType, hand.Preflopaction, hand.Action, hand.StreetWentAllin.Equals(StringLookup.StringTable.Get(405372)) ? "" : (hand.StreetWentAllin.Equals(StringLookup.StringTable.Get(405378)) ? StringLookup.StringTable.Get(405434) : (hand.StreetWentAllin.Equals(StringLookup.StringTable.Get(405384)) ? StringLookup.StringTable.Get(405422) : (hand.StreetWentAllin.Equals(StringLookup.StringTable.Get(405390)) ? StringLookup.StringTable.Get(405410) : StringLookup.StringTable.Get(405396)))), hand.EquityPct.Equals("") ? null : (object)(double.Parse(hand.EquityPct) / 10), hand.GetHandHistoryText().Contains(StringLookup.StringTable.Get(405452)) ? hand.GetHandHistoryText().Substring(0, hand.GetHandHistoryText().IndexOf(StringLookup.StringTable.Get(405458))) : "", stackImage, (hand.GetSeatName() != null) ? (object)(double.Parse(hand.GetSeatName()) / 100) : null);
                    (handGrid as System.Windows.Forms.DataGridView).Rows[rowIndex].DefaultCellStyle.BackColor = double.Parse(hand.NetAmountWon) < 0 ? System.Drawing.Color.FromArgb(247, 143, 143) : System.Drawing.Color.FromArgb(170, 215, 189);
                    (handGrid as System.Windows.Forms.DataGridView).Rows[rowIndex].Cells[StringLookup.StringTable.Get(405464)].Style.ForeColor = double.Parse(hand.NetAmountWon) < 0 ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkGreen;
                    (handGrid as System.Windows.Forms.DataGridView).Rows[rowIndex].Tag = hand;
                    (handGrid as System.Windows.Forms.DataGridView).Rows[rowIndex].Selected = false;
                }
            }
            catch (System.Exception ex)
            {
                // The cursor is reset before the error is reported, and control then falls through
                // to the restore steps below.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Diagnostics2.ErrorReporter.Report(ex,
                    StringLookup.StringTable.Get(405488));
            }
            // Reached on both paths, which pairs the locale override and the wait cursor set at
            // the start.
            Locale.CultureHelper.RestoreLocale();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPlayerMouseEnter(object sender, System.Windows.Forms.MouseEventArgs args)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPlayerMouseLeave(object sender, System.Windows.Forms.MouseEventArgs args)
        {
        }

        /// <summary>
        /// Undoes the hand cursor that OnLabelHover sets.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnCursorReset(object sender, System.EventArgs args)
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLabelHover(object sender, System.EventArgs args)
        {
            // The tooltip shows the label's second line. The +2 skips the two characters of
            // Environment.NewLine, so "Name\r\n12.50" gives "12.50". Text without a newline leaves
            // any earlier tooltip in place.
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            System.Windows.Forms.Label label = sender as System.Windows.Forms.Label;
            if (label.Text.Contains(System.Environment.NewLine))
                labelTooltip.SetToolTip(label,
                    label.Text.Substring(
                        label.Text.IndexOf(System.Environment.NewLine) + 2));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPanelResize(object sender, System.EventArgs args)
        {
        }

        /// <summary>
        /// Draws a 2-pixel black frame. Width and height are reduced by the pen width so the right
        /// and bottom edges stay inside the panel; a 200x100 panel gets a 198x98 rectangle at
        /// (0,0).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPanelPaint(object sender, System.Windows.Forms.PaintEventArgs args)
        {
            System.Windows.Forms.Panel panel = sender as System.Windows.Forms.Panel;
            System.Drawing.Pen pen = new System.Drawing.Pen(
                System.Drawing.Brushes.Black, 2.0f);
            args.Graphics.DrawRectangle(pen, new System.Drawing.Rectangle(
                0, 0, panel.Width -
                (int)pen.Width, panel.Height -
                (int)pen.Width));
        }

        /// <summary>
        /// Runs each view radio through LoadStatistics and then each type radio through
        /// PopulateHandGrid, with isBatch true. After both passes it clears every radio, label
        /// text, colour and status line.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ApplyFilterSelection(AFy9ypRxdhDHY81lq77.ReportFilter filter,
            bool allSelected, bool useDateRange, string periodName, System.DateTime startDate, System.DateTime endDate)
        {
            System.Windows.Forms.RadioButton[] viewRadios = new System.Windows.Forms.
                RadioButton[] {
                allPlayersRadio     ,                 registeredAllRadio     ,
                playerGroupRadio    ,                 fullRingRadio          ,
                shortHandedRadio    ,                 anyHandRadio           ,
                tableSizeRadio      ,                 sixMaxRadio };
            System.Windows.Forms.RadioButton[] typeRadios = new System.Windows.Forms.
                RadioButton[] {
                    filterRadioA,                filterRadioB,
                    filterRadioC,                filterRadioD };
            foreach (System.Windows.Forms.RadioButton viewRadio in viewRadios)
            {
                // While unregistered, only allPlayersRadio and registeredAllRadio are processed,
                // and the rest are skipped.
                if (!LicenseState.LicenseManager.Registered && !viewRadio.Equals(allPlayersRadio) && !viewRadio.Equals(registeredAllRadio))
                {
                    continue;
                }
                // Clearing first leaves exactly one view radio checked when LoadStatistics reads
                // the radio states.
                ClearViewRadios();
                viewRadio.Checked = true;
                Config.AppSettings.ActivityLog.Write(
                    StringLookup.StringTable.Get(405518) + viewRadio.Text +
                    StringLookup.StringTable.
                    Get(405576));
                LoadStatistics(true, filter, allSelected, useDateRange, periodName, startDate, endDate);
            }
            // Leaves no view radio checked for the type pass. PopulateHandGrid also clears them
            // itself.
            ClearViewRadios();
            foreach (System.Windows.Forms.RadioButton typeRadio in typeRadios)
            {
                // While unregistered, only filterRadioA is processed.
                if (!LicenseState.LicenseManager.Registered && !typeRadio.Equals(filterRadioA))
                {
                    continue;
                }
                ClearTypeFilters();
                typeRadio.Checked = true;
                Config.AppSettings.ActivityLog.Write(
                    StringLookup.StringTable.Get(405582) + typeRadio.Text +
                    StringLookup.StringTable.
                    Get(405640));
                // isBatch true stops PopulateHandGrid from calling ActivityLog.Update on each
                // pass.
                PopulateHandGrid(true, filter, allSelected, useDateRange, periodName, startDate, endDate);
            }
            // Strips the figures appended during the passes and zeroes Score and Rank, so the
            // panel does not keep showing the last pass's results.
            ResetPlayerLabels();
            ClearViewRadios();
            ClearTypeFilters();
            foreach (App.Controls.BorderedLabel label in
                playerButtons)
            {
                label.BackColor = System.Drawing.Color.White;
                label.ForeColor = System.Drawing.Color.Black;
                label.ShowBorder = false;
                label.Refresh();
            }
            statusLabel.Text = "";
            summaryLabel.Text = "";
        }

        /// <summary>
        /// This is the non-batch path, so PopulateHandGrid also updates the activity log.
        /// allSelected is true only when the combo text equals the looked-up string.
        /// ClearStatistics sets filterApplied back to false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ApplyHandFilter()
        {
            PopulateHandGrid(false, customFilter, filterCombo.Text.Equals(
                StringLookup.StringTable.Get(405646)),
                dateRangeDialog.UseDateRange, dateRangeDialog.PeriodName,
                dateRangeDialog.StartDate, dateRangeDialog.EndDate);
            filterApplied = true;
        }

        /// <summary>
        /// Totals each selected player's seat results, colours and annotates the player labels, and
        /// passes the totals to NetworkLeakScanner.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PopulateHandGrid(bool isBatch, AFy9ypRxdhDHY81lq77.ReportFilter filter,
            bool allSelected, bool useDateRange, string periodName, System.DateTime startDate, System.DateTime endDate)
        {
            Locale.CultureHelper.ApplyLocaleOverride();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // The hint is hidden for the rest of this load.
            hintLabel.Hide();
            try
            {
                (handGrid as System.Windows.Forms.DataGridView).Rows.Clear();
                // ResetPlayerLabels removes each label's earlier second line. Without it, the
                // append further down would stack one figure per run.
                ClearViewRadios();
                ResetPlayerLabels();
                // The first call passes false for the second flag of each type pair and false
                // last. The second call passes each type radio twice and true last. Both result
                // lists go into the same totals.
                System.Collections.Generic.List<PokerHandHistory.PokerHand> hands = PokerHandHistory.PokerHand.LoadSeatResults(
                    customFilter, anyHandRadio.Checked, allPlayersRadio.Checked,
                    registeredAllRadio.Checked, playerGroupRadio.Checked, fullRingRadio.Checked,
                    shortHandedRadio.Checked, tableSizeRadio.Checked, sixMaxRadio.Checked,
                    filterRadioA.Checked, false, filterRadioB.Checked,
                    false, filterRadioC.Checked, false, filterRadioD.Checked,
                    false, allSelected, useDateRange, periodName, startDate, endDate, false);
                hands.AddRange(PokerHandHistory.PokerHand
                    .LoadSeatResults(
                    customFilter, anyHandRadio.Checked, allPlayersRadio.Checked,
                    registeredAllRadio.Checked, playerGroupRadio.Checked, fullRingRadio.Checked,
                    shortHandedRadio.Checked, tableSizeRadio.Checked, sixMaxRadio.Checked,
                    filterRadioA.Checked, filterRadioA.Checked, filterRadioB.Checked,
                    filterRadioB.Checked, filterRadioC.Checked, filterRadioC.Checked,
                    filterRadioD.Checked, filterRadioD.Checked, allSelected, useDateRange, periodName, startDate, endDate, true));


                // Every label starts white with no border, so labels that get no totals below stay
                // white.
                foreach (
                    App.Controls.BorderedLabel label in playerButtons)
                {
                    label.BackColor = System.Drawing.Color.White;
                    label.ForeColor = System.Drawing.Color.Black;
                    label.ShowBorder = false;
                    label.Refresh();
                }
                // Each player's double[6] holds: [0] hand count, [1] net/100, [2] a live flag, [3]
                // non-live net/100, [4] live net/100 and [5] the win-percent sum. handCount and
                // winPercentTotal count only hands that reach an entry.
                double winPercentTotal = 0.0;
                System.Collections.Hashtable playerTotals = new System.Collections.
                    Hashtable();
                int handCount = 0;
                foreach (PokerHandHistory.PokerHand hand in hands)
                {
                    // Entries are created only for labels in selectedPlayerNames. Hands of any
                    // other label never find an entry here and are skipped entirely.
                    if (playerTotals.ContainsKey(hand.GetPlayerLabel()))
                    {
                        double[] totals = playerTotals[
                            hand.GetPlayerLabel()] as double[];
                        ++totals[0];
                        totals[1] += (double.Parse(hand.NetAmountWon)) / 100;
                        // A non-live hand sets the flag to 1. A live hand turns 1 into 3, and
                        // otherwise sets 2 unless the flag is already 3. For example, live,
                        // non-live, live gives 2, 1, 3.
                        if (!hand.GetIsLive())
                            totals[2] = 1;
                        else if (hand.GetIsLive() && totals[2] == 1)
                            totals[2] = 3;
                        else if (hand.GetIsLive() && totals[2] != 3)
                            totals[2] = 2;
                        totals[3] += hand.GetIsLive() ? 0
                                                                        : double.Parse(hand.NetAmountWon) / 100;
                        totals[4] += hand.GetIsLive() ? double.Parse(hand.NetAmountWon ) / 100
                                                                        : 0;
                        totals[5] += hand.winPercent;
                        playerTotals[hand.GetPlayerLabel()] = totals;
                        ++handCount;
                        winPercentTotal += hand.winPercent;
                    }
                    else
                    {
                        // The first hand seeds the array, with the flag at 2 for a live hand and 1
                        // otherwise.
                        double[] totals = new double[6];
                        totals[0] = 1;
                        totals[1] = double.Parse(hand.NetAmountWon) / 100;
                        if (selectedPlayerNames.Contains(hand.GetPlayerLabel()))
                        {
                            totals[2] = hand.GetIsLive() ? 2 : 1;
                            totals[3] = hand.GetIsLive() ? 0
                                                                            : double.Parse(hand.NetAmountWon) / 100;
                            totals[4] = hand.GetIsLive() ? double.Parse(hand.NetAmountWon) / 100
                                                                            : 0;
                            totals[5] = hand.winPercent;
                            winPercentTotal += hand.winPercent;
                            playerTotals.Add(hand.GetPlayerLabel(), totals);
                            ++handCount;
                        }
                    }
                }
                double netTotal = 0.0;
                double nonLiveTotal = 0.0;
                double liveTotal = 0.0;
                // Hashtable order is unspecified, but each entry only touches its own label and
                // adds to the sums, so the result does not depend on order.
                foreach (System.Collections.DictionaryEntry entry in playerTotals)
                {
                    int labelIndex;
                    // The position in selectedPlayerNames selects the label in playerButtons, so
                    // the two must be in the same order.
                    if ((labelIndex = selectedPlayerNames.IndexOf(entry.Key.ToString())) != -1)
                    {
                        double[] totals = entry.Value as double[];
                        int playerHands = (int)totals[0];
                        double net = totals[1];
                        double liveFlag = totals[2];
                        double nonLiveNet = totals[3];
                        double liveNet = totals[4];
                        double winPercentSum = totals[5];
                        App.Controls.BorderedLabel label = playerButtons[labelIndex];
                        // The default is green. It stays when both nets are zero or no branch
                        // below matches.
                        label.BackColor = System.Drawing.Color.FromArgb(170, 215, 189);
                        label.ForeColor = System.Drawing.Color.Black;

                        // The first matching branch wins. Both nets positive gives blue, both
                        // negative gives black, a negative non-live net gives light red, and a
                        // negative live net gives dark red. Otherwise the flag picks green for 1
                        // or darker green for 2. For example, non-live -5 with live 3 gives light
                        // red.
                        if (nonLiveNet > 0f && liveNet > 0f)
                        {
                            label.BackColor = System.Drawing.Color.Blue;
                            label.ForeColor = System.Drawing.Color.White;
                        }
                        else if (nonLiveNet < 0f && liveNet < 0f)
                        {
                            label.BackColor = System.Drawing.Color.Black;
                            label.ForeColor = System.Drawing.Color.White;
                        }
                        else if (nonLiveNet < 0f)
                            label.BackColor = System.Drawing.Color.FromArgb(
                                247, 143, 143);
                        else if (liveNet < 0f)
                            label.BackColor = System.Drawing.Color.FromArgb(
                                213, 50, 50);
                        else if (nonLiveNet > 0f && liveFlag == 1)
                            label.BackColor = System.Drawing.Color.FromArgb(
                                170, 215, 189);
                        else if (liveNet > 0f && liveFlag == 2)
                            label.BackColor = System.Drawing.Color.FromArgb(
                                33, 160, 86);
                        (label.Tag as DataAccess.RecordLookup).
                            Score = net;
                        (label.Tag as DataAccess.RecordLookup).
                            Rank = playerHands;
                        (label.Tag as DataAccess.RecordLookup).
                            Weight = winPercentSum;
                        // Appends either the average win percent, rounded to one decimal place and
                        // followed by a suffix string (Weight 6.3 over 10 hands gives 63), or the
                        // net rounded to two decimal places with a format string.
                        label.Text = label.Text + System.
                            Environment.NewLine +
                            (Config.AppSettings.
                            ShowWinPercent ? System.Math.Round(100.0 * winPercentSum / playerHands, 1) +
                            StringLookup.StringTable.
                            Get(405674) : System.Math.Round(net, 2)
                            .ToString(StringLookup.StringTable.
                            Get(405660)));
                        // The grand totals include only selected players, matching the labels that
                        // were coloured.
                        netTotal += net;
                        nonLiveTotal += totals[3];
                        liveTotal += totals[4];
                    }
                }
                // For example, win percents of 0.5, 0.6 and 0.7 over 3 hands give 1.8*100/3 = 60.
                // With no counted hands this is 0/0, which gives NaN for doubles rather than an
                // exception.
                double averageWinPercent = winPercentTotal * 100 / handCount;
                System.Collections.Generic.List<string> alerts = BuildAlerts(
                    handCount, netTotal, averageWinPercent, 0.0, nonLiveTotal, liveTotal);
                System.Collections.Generic.List<object[]> alertRows = new System.
                    Collections.Generic.List<object[]>();
                // Each alert row pairs the overall net with one alert text.
                foreach (string alert in alerts)
                {
                    alertRows.Add(new object[] { netTotal, alert });
                }
                int tableType;
                // The first checked type radio, in the order A, B, C, D, gives 9 to 12, the same
                // codes GetTableTypeName names. With none checked the code is 0 and the scanner
                // step is skipped.
                if ((tableType = filterRadioA.Checked ? 9 : filterRadioB.Checked ? 10 :
                    filterRadioC.Checked ? 11 : filterRadioD.Checked ? 12 : 0) != 0)
                {
                    // HandCount is assigned after construction because the constructor takes only
                    // the type, the net and the average.
                    NetworkLeakScanner scanner = new
                        NetworkLeakScanner(tableType, netTotal, averageWinPercent);
                    scanner.HandCount = handCount;
                    NetworkLeakScanner.ShowAlerts(scanner,
                        alertRows, allSelected, filter);
                    // Only interactive runs update the activity log. ApplyFilterSelection passes
                    // true to skip it.
                    if (!isBatch)
                        Config.AppSettings.ActivityLog.
                            Update(false, 6);
                }
            }
            catch (System.Exception ex)
            {
                // Errors are reported and swallowed, so the locale and cursor restore below still
                // runs.
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Diagnostics2.ErrorReporter.Report(ex,
                    StringLookup.StringTable.Get(405692));
            }
            Locale.CultureHelper.RestoreLocale();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Maps codes 1 to 12 to their display strings and returns "" for any other value. Codes 9
        /// to 12 come from the type-radio selection in PopulateHandGrid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string GetTableTypeName(int tableType)
        {
            if (tableType == 9)
                return StringLookup.StringTable.Get(405732);
            else if (tableType == 10)
                return StringLookup.StringTable.Get(405884);
            else if (tableType == 11)
                return StringLookup.StringTable.Get(406044);
            else if (tableType == 12)
                return StringLookup.StringTable.Get(406172);
            else if (tableType == 1)
                return StringLookup.StringTable.Get(406304);
            else if (tableType == 2)
                return StringLookup.StringTable.Get(406318);
            else if (tableType == 3)
                return StringLookup.StringTable.Get(406342);
            else if (tableType == 4)
                return StringLookup.StringTable.Get(406408);
            else if (tableType == 5)
                return StringLookup.StringTable.Get(406452);
            else if (tableType == 6)
                return StringLookup.StringTable.Get(406506);
            else if (tableType == 7)
                return StringLookup.StringTable.Get(406540);
            else if (tableType == 8)
                return StringLookup.StringTable.Get(406572);
            return "";
        }

        /// <summary>
        /// Rebuilds each label from its record's Value. Labels whose text contains the marker
        /// string get their second line recomputed from the stored Weight/Rank or Score, so the
        /// display follows the current ShowWinPercent setting without reloading hands.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void RefreshLabelTexts()
        {
            DataAccess.RecordLookup record;
            foreach (System.Windows.Forms.Label label in resultsPanel.Controls)
            {
                record = label.Tag as DataAccess.RecordLookup;
                if (label.Text.Contains(StringLookup.StringTable.
                    Get(406622)))
                {
                    // For example, Weight 4.2 with Rank 6 gives Round(70.0, 1) = 70 plus the
                    // suffix when ShowWinPercent is on.
                    label.Text = record.Value;
                    label.Text = label.Text + System.Environment.NewLine
                        + (Config.AppSettings.ShowWinPercent ?
                        System.Math.Round(
                        100.0 * record.Weight / record.Rank, 1) +
                            StringLookup.StringTable.
                            Get(406644) :
                            System.Math.Round(
                            record.Score, 2).ToString(StringLookup.
                            StringTable.Get(406630)));
                }
                else
                    label.Text = record.Value;
            }
        }

        /// <summary>
        /// Reloads statistics in non-batch mode with the current filters. allSelected is true only
        /// when the combo text equals the looked-up string. Clears the filterApplied flag that
        /// ApplyHandFilter sets.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearStatistics()
        {
            LoadStatistics(false, customFilter,
                filterCombo.Text.Equals(StringLookup.StringTable.
                Get(406662)),
                dateRangeDialog.UseDateRange, dateRangeDialog.PeriodName,
                dateRangeDialog.StartDate, dateRangeDialog.EndDate);
            filterApplied = false;
        }
    }
}
