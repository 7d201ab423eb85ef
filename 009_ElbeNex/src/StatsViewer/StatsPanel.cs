/*
 * Builds the stats panel for one player from per-position statistics, either loaded fresh between
 * two dates or taken from a saved profile. For each of six seat positions, LoadStats pairs each
 * stat row with its configuration entry to make a meter, sorts the meters into locked, visible,
 * other and invalid groups, and fills the summary labels and grade image. When the data is fresh,
 * it also adds a history row to the grid and writes a new profile built by BuildTableOptions.
 * LoadStoredRecords reads that grid back into records for one player and role, dropping rows with
 * duplicate dates and ordering them by date. The udk3soIqso flag is true only while LoadStats
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace StatsViewer {
    internal partial class StatsPanel : System.Windows.Forms.UserControl {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void LoadStats(bool silent, bool useFilter, bool hasPlayerName, bool asHero, bool reducedMode, DateTime fromDate, DateTime toDate, string filterText, int minHands, string playerFilter, string playerName, global::BreachReports.BreachRecord breachRecord, List<List<object[]>> savedStatsArray, Stats.ProfileRecord savedProfile, bool showSaved) {

            global::ElbeNex.Logger.Log("[STATS] LoadStatsControl");  // DEBUG LINE
            // Fixes number formatting for this thread to en-US, so the float-to-text conversions
            // below always use a period as the decimal separator. The change stays in place after
            // the method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // Raised for the whole run. The early return and the final line reset it.
            udk3soIqso = true;

            try {  // udk3soIqso must be set to false before any return statement executes
                List<DataReports.StatisticsRecord> records = new List<DataReports.StatisticsRecord>();
                if (!showSaved) {  // true if displaying saved stats
                    try {
                        records = DataReports.StatisticsRecord.LoadRecordsBetween(global::Registration.RegistrationState.Registered, useFilter, global::Registration.RegistrationState.GetExpired(), asHero, reducedMode, fromDate, toDate, filterText, minHands, playerFilter);
                    } catch (Exception ex) {
                        // The rethrown exception is caught by the outer handler below, which logs
                        // it. Control then reaches the final reset.
                        udk3soIqso = false;
                        throw ex;
                    }

                    // Only fresh loads can end here. In saved mode the records list stays empty
                    // and is never indexed.
                    if (records.Count == 0) {
                        udk3soIqso = false;  // for early return.
                        global::ElbeNex.Logger.Log("[STATS] LoadStatsControl -> no hands found");
                        Focus();  // to prevent focus on combobox
                        if (!silent) global::oKwgTnZpnV4gTY5ejDd.n3R3uUZkYCePTmoKMrV.X4dkQ8j3WJ();
                        return;
                    }
                }

                // The "Continuing Hand" option is left out in reduced mode, so item positions
                // after "VPIP" shift by one between modes.
                dNbjqSNnLT.Items.Clear();  // clear comboBox sorting options
                dNbjqSNnLT.Items.Add("Preflop");
                dNbjqSNnLT.Items.Add("VPIP");
                if (!reducedMode) dNbjqSNnLT.Items.Add("Continuing Hand");
                dNbjqSNnLT.Items.Add("Non-Fold");
                dNbjqSNnLT.Items.Add("NF w/o p/l/o/c");
                dNbjqSNnLT.Items.Add("TAM");

                YkdjxeEbjj.BorderStyle = BorderStyle.None;

                global::ElbeNex.HostControl hostControl = nTijSoZAiq;
                DevComponents.DotNetBar.PanelEx panel = yPhjGpy6fg;
                // Chained assignment: all three controls are made visible in one statement.
                zegjCKyOud.Visible = ((System.Windows.Forms.Control)panel).Visible = hostControl.Visible = true;
                g1o3u7LbRp = asHero;  // for using analysis role (hero vs ally)
                // With no player name, the field is set to an empty string rather than null.
                g8E3RUu8By = hasPlayerName ? playerName : ""; // hero is not applicable
                j2KjOv6vyt.Visible = RtJjIU3tOk.Visible = mRJjeIbfSL.Visible = true;
                nTijSoZAiq.Show();
                zegjCKyOud.Show();
                SoBjpxrDtx.Show();

                YkdjxeEbjj.Controls.Clear();

                // Entries are loaded once per call. The same entry objects are then changed in
                // place (Factor, flags, margin) as rows are matched.
                System.Collections.Hashtable entries = global::SecureConfig.EncryptedConfig.LoadEntries(true);

                int lockedCount = 0, visibleCount = 0, marginCount = 0;
                double marginTotal = 0;
                List<List<global::GradeMeter.GradeMeterControl>> metersByPosition = new List<List<global::GradeMeter.GradeMeterControl>>();
                int pos;

                // Six empty lists, one per position, are made up front so the loop below can index
                // metersByPosition[pos] directly.
                for (pos = 0; pos < 6; ++pos) {  // setup containers, pre-initialized by position
                    metersByPosition.Add(new List<global::GradeMeter.GradeMeterControl>());
                }

                // Index order matters: pos 0 is BTN, and records[pos] and savedStatsArray[pos] are
                // read by the same index.
                string[] positions = { "BTN", "CO", "HJ", "MP", "SB", "BB" };
                List<List<global::GradeMeter.GradeMeterControl>> orderedByPosition = new List<List<global::GradeMeter.GradeMeterControl>>();  // for positional tabs
                float averageTotal = 0, positiveTotal = 0; int handTotal = 0;
                for (pos = 0; pos < 6; ++pos) {
                    // In fresh mode, positions beyond the number of returned records are skipped.
                    // Only trailing positions can be skipped, so orderedByPosition stays aligned
                    // with position order but may hold fewer than six lists.
                    if (!showSaved && records.Count < pos + 1) continue;  // if no hands for one of the positions

                    DataReports.StatisticsRecord record = showSaved ? null : records[pos];
                    // In saved mode, every position uses the profile's total Games as its count,
                    // so no position is treated as empty.
                    int count = showSaved ? savedProfile.Games : record.TotalCount;  // number of hands in position

                    List<object[]> statRows = showSaved ? savedStatsArray[pos] : record.BuildNamedValues(true);
                    int i = 0;
                    while (i < statRows.Count) {
                        string statName = statRows[i][0].ToString();
                        // Config keys combine the stat name with the position, for example "VPIP"
                        // at pos 0 looks up "VPIP-BTN".
                        global::ConfigModels.ConfigEntry entry = entries[statName + "-" + positions[pos]] as global::ConfigModels.ConfigEntry;
                        entry.Factor = (float)statRows[i][1];
                        // The count check below runs after this call. For a position with no
                        // hands, the entry therefore ends with IsLocked false, IsVisible false and
                        // Margin 0, whatever was set before.
                        jEj3CB1mTV(entry, asHero);

                        if (count == 0) {
                            entry.IsLocked = false;
                            entry.IsVisible = false;
                            entry.Margin = 0;
                        }

                        global::GradeMeter.GradeMeterControl meter = new global::GradeMeter.GradeMeterControl(entry);
                        // Without registration, a meter stays valid only when pos is 0 or 1 (BTN
                        // or CO) and its stat name is in ExcludedNames. Every other meter is
                        // marked invalid.
                        meter.IsInvalid = !global::Registration.RegistrationState.Registered && (pos > 1 || !ExcludedNames.Contains(statName));
                        metersByPosition[pos].Add(meter);
                        // Only nonzero margins count toward the total and the divisor of the
                        // average. Zero-margin entries don't lower the average.
                        if (entry.Margin != 0) {
                            marginTotal += entry.Margin;
                            ++marginCount;
                        }

                        // Locked takes priority over visible in the counts. Invalid meters are
                        // still counted here, because this reads the entry flags and not
                        // IsInvalid.
                        if (entry.IsLocked)
                            lockedCount++;
                        else if (entry.IsVisible)
                            visibleCount++;

                        ++i;
                    }

                    List<global::GradeMeter.GradeMeterControl> lockedMeters = new List<global::GradeMeter.GradeMeterControl>();
                    List<global::GradeMeter.GradeMeterControl> visibleMeters = new List<global::GradeMeter.GradeMeterControl>();
                    List<global::GradeMeter.GradeMeterControl> otherMeters = new List<global::GradeMeter.GradeMeterControl>();
                    List<global::GradeMeter.GradeMeterControl> invalidMeters = new List<global::GradeMeter.GradeMeterControl>();

                    foreach (global::GradeMeter.GradeMeterControl item in metersByPosition[pos]) {
                        global::GradeMeter.GradeMeterControl meter = item;

                        // Invalid takes priority over every flag, so an invalid meter that is also
                        // locked goes only into invalidMeters.
                        if (meter.IsInvalid)
                            invalidMeters.Add(meter);
                        else if (meter.Model.IsLocked)
                            lockedMeters.Add(meter);
                        else if (meter.Model.IsVisible)
                            visibleMeters.Add(meter);
                        else
                            otherMeters.Add(meter);
                    }

                    // invalidMeters is not in these groups, so invalid meters stay in the order
                    // their rows were read.
                    List<global::GradeMeter.GradeMeterControl>[] groups = new List<global::GradeMeter.GradeMeterControl>[] { lockedMeters, visibleMeters, otherMeters };
                    int best, j;

                    foreach (List<global::GradeMeter.GradeMeterControl> group in groups) {

                        // First pass: selection sort by Margin, ascending. Each step moves the
                        // smallest remaining margin to index i. For example, margins 5, 2, 9
                        // become 2, 5, 9.
                        for (i = 0; i < group.Count - 1; ++i) {
                            best = i;

                            for (j = i + 1; j < group.Count; ++j) {
                                if (group[j].Model.Margin
                                 < group[best].Model.Margin)
                                    best = j;
                            }

                            if (i == best) continue;

                            global::GradeMeter.GradeMeterControl swap = group[best];
                            group[best] = group[i];
                            group[i] = swap;
                        }

                        // Second pass: best only moves to items with the same margin as group[i].
                        // After the first pass, equal margins sit next to each other, so this
                        // sorts each equal-margin run by Threshold, highest first. For example,
                        // margin 3 with thresholds 10 and 40 ends up as 40, 10.
                        for (i = 0; i < group.Count - 1; ++i) {
                            best = i;

                            for (j = i + 1; j < group.Count; ++j) {
                                if (group[j].Model.Margin
                                 == group[best].Model.Margin
                                 && group[j].Model.Threshold
                                  > group[best].Model.Threshold) {
                                    best = j;
                                }
                            }

                            if (i == best) continue;

                            global::GradeMeter.GradeMeterControl swap = group[best];
                            group[best] = group[i];
                            group[i] = swap;
                        }
                    }

                    // Final display order is locked, then visible, then other, then invalid.
                    List<global::GradeMeter.GradeMeterControl> ordered = new List<global::GradeMeter.GradeMeterControl>();
                    ordered.AddRange(lockedMeters);
                    ordered.AddRange(visibleMeters);
                    ordered.AddRange(otherMeters);
                    ordered.AddRange(invalidMeters);

                    // A position with zero hands gets an empty list, so its meters are built but
                    // never shown.
                    orderedByPosition.Add(count > 0 ? ordered : new List<global::GradeMeter.GradeMeterControl>());
                    // record is null in saved mode, so totals are only summed from fresh records.
                    // Saved totals are taken from the profile below.
                    if (!showSaved) {
                        averageTotal += record.AverageValue;
                        handTotal += record.TotalCount;
                        positiveTotal += record.PositiveAmount;
                    }
                }
                // Fresh rate is the positive share in percent. For example, positiveTotal 45 over
                // handTotal 300 gives 100 × 45 / 300 = 15. With handTotal 0, the float division
                // gives NaN.
                float rate = showSaved ? (float)savedProfile.Level
                    : 100f * positiveTotal / handTotal;
                if (showSaved) {
                    handTotal = savedProfile.Games;
                    averageTotal = savedProfile.Ratio;
                }

                // The per-position lists are kept on the combo box's Tag, so they stay with the
                // control after this method returns.
                dNbjqSNnLT.Tag = orderedByPosition;
                uSk3JekiDo(orderedByPosition[0]);

                global::StatViews.StatTableView.currentInstance.UpdateCategoryCounts(orderedByPosition);

                // Assigned again after the two calls above, so the field holds asHero when
                // WriteProfile reads it further down.
                g1o3u7LbRp = asHero;

                // In saved mode, the locked and visible counts shown come from the profile's Wins
                // and Losses, not from the entries just counted.
                if (showSaved) {
                    lockedCount = savedProfile.Wins;
                    visibleCount = savedProfile.Losses;
                }

                aW731JwBvQ(handTotal);

                jEMjfUHsPE.Text = lockedCount.ToString();
                rGJj9We6XL.Text = visibleCount.ToString();
                mWpjkllpv6.Text = ((int)Math.Round(marginTotal)).ToString();

                // If no entry had a nonzero margin, marginCount is 0 and this float division gives
                // NaN, which is then rounded and shown as text.
                float averageMargin = (float)marginTotal / marginCount;
                string averageText = Math.Round(averageMargin, 2).ToString();

                xBmjKRaysC.Text = averageText;
                hPDjc227gR.Image = GetGradeImage(rate, marginTotal, reducedMode);

                global::Utilities.DateTextHelpers.FitLabelText(Math.Round(rate, 2).ToString(), 27f, U7fj5Tkg2D);
                global::Utilities.DateTextHelpers.FitLabelText(averageTotal.ToString(), 21f, xXJjwEP1gT);
                global::Utilities.DateTextHelpers.FitLabelText(handTotal.ToString(), 21f, QM2jHaMaYk);

                // Only a fresh load records history. Showing a saved profile never writes a grid
                // row or a profile.
                if (!showSaved) {
                    string roleTag = asHero ? "-h" : "-a";

                    // Slot layout: name, role tag, one hand count per record, one "w:"-prefixed
                    // average per record, two timestamps, locked count, visible count, margin
                    // total, average margin. With six records this fills 20 of the 28 slots, and
                    // the rest stay null.
                    object[] row = new object[28];
                    row[0] = (playerName == null ? "N/A" : playerName);
                    row[1] = roleTag;
                    int col = 2; DataReports.StatisticsRecord current;

                    foreach (DataReports.StatisticsRecord item in records) {  // num hands in order of positions
                        current = item; row[col++] = current.TotalCount.ToString();
                    }

                    foreach (DataReports.StatisticsRecord item in records) {
                        current = item; row[col++] = "w:" + current.AverageValue.ToString();
                    }

                    row[col++] = DateTime.Now;
                    row[col++] = DateTime.Now;
                    row[col++] = lockedCount.ToString();
                    row[col++] = visibleCount.ToString();
                    row[col++] = marginTotal.ToString();
                    row[col++] = averageText;

                    // The new row goes at the top of the grid, and SaveRecords is called right
                    // after.
                    StatsGrid.RecordGrid.Rows.Insert(0, row);
                    StatsGrid.SaveRecords();

                    Stats.ProfileRecord profile = new Stats.ProfileRecord();
                    profile.Power = Math.Round(marginTotal, 2);
                    profile.Title = global::Utilities.DateTextHelpers.CurrentTimestamp();
                    profile.Wins = lockedCount;
                    // Level stores the rate rounded to two decimals. This is the value a later
                    // saved-mode call reads back as rate.
                    profile.Level = (float)System.Math.Round((double)rate, 2);
                    profile.Losses = visibleCount;
                    // Options are flattened from the display-ordered lists, so their order follows
                    // position first, then group.
                    profile.StatInfos = BuildTableOptions(orderedByPosition);
                    profile.Games = handTotal;
                    profile.Ratio = averageTotal;
                    global::Stats.ProfileRecord.WriteProfile(profile, false, g1o3u7LbRp, reducedMode, breachRecord);

                    global::ElbeNex.UCStep1.Instance.RefreshStep(false, 3);
                }

                // Previews the first BTN meter, which after sorting is the first locked one if any
                // exist. When BTN has no meters, the preview is cleared instead.
                if (orderedByPosition[0].Count > 0)  // for BTN
                    rEw3YOg83U(orderedByPosition[0][0], null);
                else
                    ClearPreview();

                // The handler is detached while the index is set, so selecting the first item here
                // does not call RJV3v2fwwe. It is reattached afterwards for user changes.
                dNbjqSNnLT.SelectedIndexChanged -= RJV3v2fwwe;
                dNbjqSNnLT.SelectedIndex = 0;
                dNbjqSNnLT.SelectedIndexChanged += RJV3v2fwwe;

            } catch (Exception ex) { global::ErrorHandling.ErrorLogger.Log(ex, "LoadStatsControl"); }

            global::ElbeNex.Logger.Log("[STATS] LoadStatsControl end");  // DEBUG LINE
            // Reached after a normal end or after the catch, so the flag is cleared on every path
            // except the early return, which clears it itself.
            udk3soIqso = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClearPreview() {
            // Empties the preview texts, drops the Tag, hides l5ajQkXWCG and then calls
            // Yly3HpAiQ1.
            PvMjV7uwYy.Text = "";
            l5ajQkXWCG.Hide();
            yPhjGpy6fg.Text = "";
            yPhjGpy6fg.Tag = null;
            Yly3HpAiQ1();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Image GetGradeImage(double rate, double score, bool reducedMode) {
            // Grade bands count down from a top score of 900, or 750 in reduced mode. The first
            // band below the top is 80 wide and each later one is 20 wide.
            double topScore = reducedMode ? 750 : 900;
            List<Image> grades = new List<Image>(new Image[] {
                global::ElbeNex.Properties.Resources.grade_circled_a_plus_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_a_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_a_minus_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_b_plus_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_b_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_b_minus_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_c_plus_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_c_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_c_minus_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_d_plus_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_d_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_d_minus_pt_res,
                global::ElbeNex.Properties.Resources.grade_circled_f_pt_res
            });
            // Worked example with topScore 900: score 790 fails 900, 820 and 800 but meets 780,
            // giving index 3 (B+). Score 830 meets 820, giving index 1 (A). Anything below 620
            // gets index 12 (F).
            int index = 12;
            if (score >= topScore) index = 0;
            else if (score >= topScore - 80) index = 1;
            else if (score >= topScore - 100) index = 2;
            else if (score >= topScore - 120) index = 3;
            else if (score >= topScore - 140) index = 4;
            else if (score >= topScore - 160) index = 5;
            else if (score >= topScore - 180) index = 6;
            else if (score >= topScore - 200) index = 7;
            else if (score >= topScore - 220) index = 8;
            else if (score >= topScore - 240) index = 9;
            else if (score >= topScore - 260) index = 10;
            else if (score >= topScore - 280) index = 11;
            else index = 12;
            // A negative rate drops the result one grade, for example A to A−, except when the
            // index is already at F.
            return rate < 0 && index < grades.Count - 1 ? grades[index + 1] : grades[index];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<DataReports.StatisticsRecord> LoadStoredRecords(string playerName, bool asHero) {
            List<DataReports.StatisticsRecord> records = new List<DataReports.StatisticsRecord>();
            DataReports.StatisticsRecord record;
            // Reads from the shared Instance's grid rather than from this object.
            foreach (DataGridViewRow row in Instance.StatsGrid.RecordGrid.Rows) {
                record = new DataReports.StatisticsRecord();
                // A row with both name and role empty is skipped.
                if (row.Cells[0].Value == null && row.Cells[1].Value == null)  // for the invisible row
                    continue;
                // These two cells are parsed before the player and role filter, so every non-empty
                // row must have numeric text in columns 4 and 9.
                record.ShareOfTotal = float.Parse(row.Cells[4].Value.ToString());
                record.Score = float.Parse(row.Cells[9].Value.ToString());
                // A row is kept only when its trimmed, lower-cased name equals the lower-cased
                // playerName, and its role cell is "hero" with asHero true or "ally" with asHero
                // false.
                if (!row.Cells[0].Value.ToString().ToLower().Trim().Equals(playerName.ToLower()) || (!row.Cells[1].Value.ToString().ToLower().Equals("hero") || !asHero) && (!row.Cells[1].Value.ToString().ToLower().Equals("ally") || asHero))
                    continue;
                record.ReportDate = (DateTime)row.Cells[5].Value;
                // Columns from 11 onward map by offset to rate fields: offset 0 is FirstRate and
                // offset 31 is RateAd. Columns past offset 31 are read but assigned nowhere.
                int firstStatColumn = 11;
                for (int col = firstStatColumn; col < Instance.StatsGrid.RecordGrid.Columns.Count; ++col) {
                    if (row.Cells[col].Value == null)
                        continue;
                    int offset = col - firstStatColumn; float value = float.NaN;
                    // On a failed parse, float.TryParse sets value to 0, so the NaN starting value
                    // is replaced and the field gets 0.
                    float.TryParse(row.Cells[col].Value.ToString(), out value);
                    if (offset == 0) record.FirstRate = value;
                    else if (offset == 1) record.SecondRate = value;
                    else if (offset == 2) record.ThirdRate = value;
                    else if (offset == 3) record.RateA = value;
                    else if (offset == 4) record.RateB = value;
                    else if (offset == 5) record.RateC = value;
                    else if (offset == 6) record.RateD = value;
                    else if (offset == 7) record.RateE = value;
                    else if (offset == 8) record.RateF = value;
                    else if (offset == 9) record.RateG = value;
                    else if (offset == 10) record.RateH = value;
                    else if (offset == 11) record.RateI = value;
                    else if (offset == 12) record.RateJ = value;
                    else if (offset == 13) record.RateK = value;
                    else if (offset == 14) record.RateL = value;
                    else if (offset == 15) record.RateM = value;
                    else if (offset == 16) record.RateN = value;
                    else if (offset == 17) record.RateO = value;
                    else if (offset == 18) record.RateP = value;
                    else if (offset == 19) record.RateQ = value;
                    else if (offset == 20) record.RateR = value;
                    else if (offset == 21) record.RateS = value;
                    else if (offset == 22) record.RateT = value;
                    else if (offset == 23) record.RateU = value;
                    else if (offset == 24) record.RateV = value;
                    else if (offset == 25) record.RateW = value;
                    else if (offset == 26) record.RateX = value;
                    else if (offset == 27) record.RateY = value;
                    else if (offset == 28) record.RateAa = value;
                    else if (offset == 29) record.RateAb = value;
                    else if (offset == 30) record.RateAc = value;
                    else if (offset == 31) record.RateAd = value;
                }
                records.Add(record);
            }
            // A record whose ReportDate was already seen is a duplicate. The first record with
            // each date is kept and the later ones are removed.
            List<DateTime> seenDates = new List<DateTime>();
            List<DataReports.StatisticsRecord> duplicates = new List<DataReports.StatisticsRecord>();
            foreach (DataReports.StatisticsRecord item in records) {
                record = item;
                if (seenDates.Contains(record.ReportDate))
                    duplicates.Add(record);
                else
                    seenDates.Add(record.ReportDate);
            }
            while (duplicates.Count > 0) {
                records.Remove(duplicates[0]);
                duplicates.RemoveAt(0);
            }
            // Selection sort by ReportDate, oldest first.
            for (int i = 0; i < records.Count - 1; ++i) {
                int min = i;
                for (int j = i + 1; j < records.Count; ++j) {
                    if (records[j].ReportDate < records[min].ReportDate)
                        min = j;
                }
                if (min == i)
                    continue;
                DataReports.StatisticsRecord swap = records[i];
                records[i] = records[min];
                records[min] = swap;
            }
            return records;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<global::Options.TableOptions> BuildTableOptions(List<List<global::GradeMeter.GradeMeterControl>> orderedStatPreviewsPos) {

            // Builds one TableOptions per meter, copying the entry's values field by field.
            List<global::Options.TableOptions> options = new List<global::Options.TableOptions>();
            global::ConfigModels.ConfigEntry entry; global::Options.TableOptions option;
            foreach (List<global::GradeMeter.GradeMeterControl> group in orderedStatPreviewsPos) {
                foreach (global::GradeMeter.GradeMeterControl meter in group) {
                    entry = meter.Model;  // statPreview
                    option = new global::Options.TableOptions();
                    // IsArchived is true when Factor is above BaseLeft for alternate entries, or
                    // above BaseRight for the rest. For example, with UseAlternate false, Factor
                    // 0.4 and BaseRight 0.3, it is true.
                    option.IsVisible = entry.IsLocked; option.IsLocked = entry.IsVisible; option.Limit = entry.Margin; option.Title = entry.SourceKey; option.Threshold = entry.Factor; option.IsArchived = (entry.UseAlternate && entry.Factor > entry.BaseLeft) || (!entry.UseAlternate && entry.Factor > entry.BaseRight); option.Description = entry.Extra; option.FilePath = entry.Footer;
                    options.Add(option);
                }
            }
            return options;
        }
    }
}
