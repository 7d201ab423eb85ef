/*
 * Shows a player's reports in the upper grid and the hands behind the selected report in the lower
 * grid. RunFilterAndLoad takes filter values from a dialog, stores them in fields, and calls
 * LoadHandHistory while a background worker keeps a loading form up until isLoading goes false.
 * LoadHandHistory fills reportsGrid and tags each row with its ReportRecord.
 * OnReportSelectionChanged reads that tag to load the hands into handsGrid, and
 * OnHandCellDoubleClick replays the hand tagged on a hand row. AddStatColumns must run before any
 * load, so that report rows have a column for each of their values.
 */
namespace HandHistoryViewer {
    internal partial class HandHistoryView : System.Windows.Forms.UserControl {
        /// <summary>
        /// Cleared on the UI thread (after the load, or in LoadHandHistory's catch);
        /// ShowLoadingForm polls it, and its loop and form end when it goes false.
        /// </summary>
        bool isLoading;
        /// <summary>
        /// Chooses the Primary or Secondary bounds when cells are coloured, and is passed to both
        /// record loaders; it defaults to primary until a dialog is accepted.
        /// </summary>
        private bool usePrimaryRanges;
        /// <summary>
        /// Set from the filter dialog; both loaders read the start and end dates, and only
        /// LoadReports reads referenceDate.
        /// </summary>
        private System.DateTime startDate;
        private System.DateTime endDate;
        private System.DateTime referenceDate;
        // Where ShowLoadingForm centres its form, read on the UI thread.
        private System.Drawing.Rectangle loadingArea;

        /// <summary>
        /// reportsGrid is null until InitializeComponent creates it, so the hover setting must come
        /// after that call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HandHistoryView() {
            isLoading = false;
            usePrimaryRanges = true;
            this.InitializeComponent();
            reportsGrid.EnableHoverHighlight = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddStatColumns() {
            // Thirty-two stat headers, each used as both the column name and the header text; with
            // the five designer columns this gives the 37 cells that LoadHandHistory fills per
            // row.
            string[] statColumns = new[] { Localization.StringTable.Get(8530), Localization.StringTable.Get(8544), Localization.StringTable.Get(8556), Localization.StringTable.Get(8588), Localization.StringTable.Get(8602), Localization.StringTable.Get(8632), Localization.StringTable.Get(8656), Localization.StringTable.Get(8668), Localization.StringTable.Get(8682), Localization.StringTable.Get(8696), Localization.StringTable.Get(8710), Localization.StringTable.Get(8720), Localization.StringTable.Get(8732), Localization.StringTable.Get(8754), Localization.StringTable.Get(8776), Localization.StringTable.Get(8800), Localization.StringTable.Get(8824), Localization.StringTable.Get(8864), Localization.StringTable.Get(8888), Localization.StringTable.Get(8926), Localization.StringTable.Get(8968), Localization.StringTable.Get(8990), Localization.StringTable.Get(9018), Localization.StringTable.Get(9048), Localization.StringTable.Get(9078), Localization.StringTable.Get(9108), Localization.StringTable.Get(9130), Localization.StringTable.Get(9190), Localization.StringTable.Get(9236), Localization.StringTable.Get(9272), Localization.StringTable.Get(9308), Localization.StringTable.Get(9344) };
            foreach (string statColumn in statColumns) {
                int columnIndex = ((System.Windows.Forms.DataGridView)reportsGrid).Columns.Add(statColumn, statColumn);
            }
            // Covers the five designer columns as well as the new ones, so every column in both
            // grids sizes to its content.
            for (int columnIndex = 0; columnIndex < ((System.Windows.Forms.DataGridView)reportsGrid).Columns.Count; columnIndex++) {
                ((System.Windows.Forms.DataGridView)reportsGrid).Columns[columnIndex].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            }
            for (int columnIndex = 0; columnIndex < ((System.Windows.Forms.DataGridView)handsGrid).Columns.Count; columnIndex++) {
                ((System.Windows.Forms.DataGridView)handsGrid).Columns[columnIndex].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            }
        }

        /// <summary>
        /// Returns false and leaves all state unchanged when the dialog is not confirmed with OK.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool RunFilterAndLoad() {
            Filters.FilterDialog filterDialog = new Filters.FilterDialog();
            if (filterDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                // Lets pending messages run, such as repainting where the closed dialog was,
                // before the long load blocks the UI thread.
                System.Windows.Forms.Application.DoEvents();
                System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += new System.ComponentModel.DoWorkEventHandler(ShowLoadingForm);
                // The worker may not touch this control, so the area its form centres over (the
                // grid's origin on screen, the control's width, the grid's height) is read here.
                loadingArea = new System.Drawing.Rectangle(this.PointToScreen(((System.Windows.Forms.DataGridView)reportsGrid).Location), new System.Drawing.Size(this.Width, ((System.Windows.Forms.DataGridView)reportsGrid).Height));
                // The flag is set before RunWorkerAsync, so the worker's loop cannot end before
                // the load has begun.
                isLoading = true;
                worker.RunWorkerAsync();
                // The load below runs on the UI thread, so the cursor and the flag are reset only
                // when it returns.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Filter values go into fields before the load because LoadHandHistory and later
                // OnReportSelectionChanged read them from there.
                usePrimaryRanges = filterDialog.UsePrimaryRanges;
                startDate = filterDialog.StartDate;
                endDate = filterDialog.EndDate;
                referenceDate = filterDialog.ReferenceDate;
                LoadHandHistory(filterDialog.PlayerId);
                this.Cursor = System.Windows.Forms.Cursors.Default;
                isLoading = false;
                return true;
            } else return false;
        }

        /// <summary>
        /// Runs on the worker thread: it builds its own form and pumps messages there until
        /// isLoading is cleared, then closes it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ShowLoadingForm(object sender, System.ComponentModel.DoWorkEventArgs e) {
            Progress.LoadingForm loadingForm = new Progress.LoadingForm(true);
            System.Drawing.Point gridOrigin = loadingArea.Location;
            // Centre by integer division: an origin X of 100, an area width of 933 and a form
            // width of 300 give 100 + 466 - 150 = 416.
            loadingForm.Location = new System.Drawing.Point(gridOrigin.X + (loadingArea.Width / 2) - (loadingForm.Width / 2), gridOrigin.Y + (loadingArea.Height / 2) - (loadingForm.Height / 2));
            loadingForm.SetBusy(true);
            loadingForm.Show();
            // Recomputed after Show in case the shown form's size differs from its size before
            // showing.
            loadingForm.Location = new System.Drawing.Point(gridOrigin.X + (loadingArea.Width / 2) - (loadingForm.Width / 2), gridOrigin.Y + (loadingArea.Height / 2) - (loadingForm.Height / 2));
            // Re-centres on each pass and calls DoEvents so the form keeps painting while the UI
            // thread is busy loading.
            while (isLoading) {
                loadingForm.Location = new System.Drawing.Point(gridOrigin.X + (loadingArea.Width / 2) - (loadingForm.Width / 2), gridOrigin.Y + (loadingArea.Height / 2) - (loadingForm.Height / 2));
                System.Windows.Forms.Application.DoEvents();
            }
            loadingForm.Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadHandHistory(int playerId) {
            // Records the player id and the range choice before the load; the closing log line
            // below is written whether or not the load throws.
            Logging.ErrorLogger.Log(Localization.StringTable.Get(9380) + playerId.ToString() + Localization.StringTable.Get(9416) + usePrimaryRanges.ToString());
            try {
                string[] statNames = Parsing.TextExtractor.GetStatNames(false);
                System.Collections.Hashtable statRanges = Parsing.TextExtractor.GetStatRanges();
                // Both grids are cleared only after the names, ranges and reports are fetched, so
                // an exception while fetching leaves the old rows in place.
                System.Collections.Generic.List<DataAccess.ReportRecord> reports = DataAccess.ReportRecord.LoadReports(playerId, usePrimaryRanges, startDate, endDate, referenceDate);
                ((System.Windows.Forms.DataGridView)reportsGrid).Rows.Clear();
                ((System.Windows.Forms.DataGridView)handsGrid).Rows.Clear();
                foreach (DataAccess.ReportRecord report in reports) {
                    StatisticsReports.PerformanceRecord performance = report.Template;
                    // Five report fields then 32 performance values, in the order of the columns:
                    // five from the designer, then those from AddStatColumns.
                    int rowIndex = ((System.Windows.Forms.DataGridView)reportsGrid).Rows.Add(new object[] { report.ReportName, report.MinCount, report.MaxCount, report.Total, report.Average, performance.WinRate, performance.LossRate, performance.Ratio, performance.ConversionRate, performance.GoalRate, performance.WeightedRate, performance.TryRate, performance.CarryRate, performance.BreakRate, performance.TurnoverRate, performance.PointsPerOver, performance.CombinedRate, performance.BoundaryRate, performance.SixRate, performance.CaptureRate, performance.ReviewRate, performance.RejectionRate, performance.CompletionRate, performance.ExitRate, performance.PassRate, performance.WriteRate, performance.HoldRate, performance.BirdieRate, performance.FallRate, performance.HaltRate, performance.RestartRate, performance.EfficiencyRate, performance.PenaltyRatio, performance.InspectionRate, performance.SubmissionRate, performance.NetAcceptance, performance.AcceptanceRate });
                    for (int statIndex = 0; statIndex < statNames.Length; statIndex++) {
                        // Each stat name's record from the range table supplies four values and
                        // the upper and lower normal and warning bounds.
                        PlayerStats.PlayerStatsRecord range = statRanges[statNames[statIndex]] as PlayerStats.PlayerStatsRecord;
                        double value1, value2, value3, value4, upperWarning, lowerWarning, upperNormal, lowerNormal;
                        if (usePrimaryRanges) {
                            value1 = range.PrimaryValue1;
                            value2 = range.PrimaryValue2;
                            value3 = range.PrimaryValue3;
                            value4 = range.PrimaryValue4;
                            upperWarning = range.PrimaryUpperWarning;
                            lowerWarning = range.PrimaryLowerWarning;
                            upperNormal = range.PrimaryUpperNormal;
                            lowerNormal = range.PrimaryLowerNormal;
                        } else {
                            value1 = range.SecondaryValue1;
                            value2 = range.SecondaryValue2;
                            value3 = range.SecondaryValue3;
                            value4 = range.SecondaryValue4;
                            upperWarning = range.SecondaryUpperWarning;
                            lowerWarning = range.SecondaryLowerWarning;
                            upperNormal = range.SecondaryUpperNormal;
                            lowerNormal = range.SecondaryLowerNormal;
                        }
                        // Stat cells start at index 5, after name, min, max, total and average;
                        // the value is read back from the cell text and parsed as a double.
                        double statValue = double.Parse(((System.Windows.Forms.DataGridView)reportsGrid).Rows[rowIndex].Cells[statIndex + 5].Value.ToString());
                        // & binds tighter than ||. With normal 10..20 and warning 5..25, 15 and 22
                        // keep the default colour, while 27 or 3 turn the cell red.
                        if (statValue <= upperNormal && statValue >= lowerNormal) {
                        } else if (statValue > upperNormal & statValue <= upperWarning || statValue < lowerNormal & statValue >= lowerWarning) {
                        } else if (statValue > upperWarning || statValue < lowerWarning) ((System.Windows.Forms.DataGridView)reportsGrid).Rows[rowIndex].Cells[statIndex + 5].Style.BackColor = System.Drawing.Color.FromArgb(247, 143, 143);
                        ((System.Windows.Forms.DataGridView)reportsGrid).Rows[rowIndex].Cells[Localization.StringTable.Get(9422)].Style.ForeColor = report.Average < 0d ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkGreen;
                        ((System.Windows.Forms.DataGridView)reportsGrid).Rows[rowIndex].Tag = report;
                        ((System.Windows.Forms.DataGridView)reportsGrid).Rows[rowIndex].Selected = false;
                    }
                }
            } catch (System.Exception ex) {
                // Ends the loading form's loop at once when loading fails; rows added before the
                // exception stay in the grid.
                isLoading = false;
                Diagnostics2.ErrorReporter.Report(ex);
            }
            Logging.ErrorLogger.Log(Localization.StringTable.Get(9440));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnReportCellMouseEnter(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnReportCellMouseLeave(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
        }

        /// <summary>
        /// Selecting a report replaces the hand list with that report's hands.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnReportSelectionChanged(object sender, System.EventArgs e) {
            // With nothing selected, both grids are left as they are.
            if (((System.Windows.Forms.DataGridView)reportsGrid).SelectedRows.Count == 0) {
            } else {
                try {
                    ((System.Windows.Forms.DataGridView)handsGrid).Rows.Clear();
                    // A row without a ReportRecord tag leaves handsGrid empty, since it was
                    // cleared on the line above.
                    DataAccess.ReportRecord report = ((System.Windows.Forms.DataGridView)reportsGrid).SelectedRows[0].Tag as DataAccess.ReportRecord;
                    if (report == null) return;
                    // Uses only the report code, the range choice and the start and end dates;
                    // referenceDate is not passed here.
                    System.Collections.Generic.List<PokerHistory.PokerHandRecord> hands = PokerHistory.PokerHandRecord.LoadHandsBetween(report.ReportCode, usePrimaryRanges, startDate, endDate);
                    foreach (PokerHistory.PokerHandRecord hand in hands) {
                        System.Drawing.Image holeCardsImage = PokerHistory.PokerHandRecord.BuildHandImage(new[] { hand.GetHoleCardOne(), hand.GetHoleCardTwo() });
                        System.Drawing.Image tableImage = PokerHistory.PokerHandRecord.BuildHandImage(new[] { hand.GetTableName(), hand.GetSeatNumber() });
                        // Money fields are stored in hundredths, so a NetAmountWon of "-250" shows
                        // as -2.5 in both the net and winnings columns. An empty equity gives a
                        // null cell, and the hand text is cut before the first match of its marker
                        // string.
                        int rowIndex = ((System.Windows.Forms.DataGridView)handsGrid).Rows.Add(hand.HandTimeStamp, hand.GameTypeDescription, holeCardsImage, hand.PreFlopPlayerActionType, PokerHistory.PokerHandRecord.BuildHandImage(new[] { hand.FlopCard1int, hand.GetFlopCardTwo(), hand.GetFlopCardThree() }), hand.FlopplayerActionType, PokerHistory.PokerHandRecord.BuildHandImage(new[] { hand.TurnCardint }), hand.TurnplayerActionType, PokerHistory.PokerHandRecord.BuildHandImage(new[] { hand.RiverCardint }), hand.RiverplayerActionType, double.Parse(hand.NetAmountWon) / 100d, double.Parse(hand.NetAmountWon) / 100d, hand.GetProfit(), hand.PositionType, hand.Preflopaction, hand.Action, hand.StreetWentAllin.Equals(Localization.StringTable.Get(9480)) ? "" : hand.StreetWentAllin.Equals(Localization.StringTable.Get(9486)) ? Localization.StringTable.Get(9542) : hand.StreetWentAllin.Equals(Localization.StringTable.Get(9492)) ? Localization.StringTable.Get(9530) : hand.StreetWentAllin.Equals(Localization.StringTable.Get(9498)) ? Localization.StringTable.Get(9518) : Localization.StringTable.Get(9504), hand.EquityPct.Equals("") ? null : (object)(double.Parse(hand.EquityPct) / 10d), hand.GetHandText().Substring(0, hand.GetHandText().IndexOf(Localization.StringTable.Get(9560))), tableImage, hand.GetPotSize() != null ? (object)(double.Parse(hand.GetPotSize()) / 100d) : null);
                        ((System.Windows.Forms.DataGridView)handsGrid).Rows[index: rowIndex].DefaultCellStyle.BackColor = double.Parse(hand.NetAmountWon) < 0d ? System.Drawing.Color.FromArgb(247, 143, 143) : System.Drawing.Color.FromArgb(170, 215, 189);
                        ((System.Windows.Forms.DataGridView)handsGrid).Rows[rowIndex].Cells[Localization.StringTable.Get(9566)].Style.ForeColor = double.Parse(hand.NetAmountWon) < 0d ? System.Drawing.Color.DarkRed : System.Drawing.Color.DarkGreen;
                        ((System.Windows.Forms.DataGridView)handsGrid).Rows[rowIndex].Tag = hand;
                        ((System.Windows.Forms.DataGridView)handsGrid).Rows[rowIndex].Selected = false;
                    }
                } catch (System.Exception ex) {
                    // One failing hand stops the loop, but rows already added stay in the grid.
                    Diagnostics2.ErrorReporter.Report(ex);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnHandCellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e) {
            // Row index -1 is the column header, which has no hand to replay.
            if (e.RowIndex == -1) return;
            PokerHistory.PokerHandRecord hand = ((System.Windows.Forms.DataGridView)handsGrid).Rows[e.RowIndex].Tag as PokerHistory.PokerHandRecord;
            // The hand's id text is parsed as an int before the replay is started.
            BelteLin.CommonFunctions.ReplayHand(int.Parse(hand.PokerHand_ID));
        }
    }
}
