/*
 * Turns hand results into colored option panels and a hand grid. LoadPrimaryGroupResults and
 * LoadSecondaryGroupResults run when a radio in their group is checked. Each gives every loaded
 * HandResult to the first tagged panel whose CoverageNode lists the hand's tag, then sums ratio,
 * covered amount and count per node and appends each node's average to its panel text. Each then
 * calls ColorPanelsByResult and ShowTotal and saves a LevelRecord. Clicking a panel lists that
 * node's entries in handsGrid. SetFilterSelection checks each permitted radio in turn so that a
 * record is saved for every level, then clears the view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using System.Runtime.CompilerServices;
using ElbeNex;
using Reporting;
using Storage;
using LookupTables;
using Registration;
using Sessions;
namespace OptionGrid
{
    internal partial class HandFilterControl : UserControl
    {
        /// <summary>
        /// Colors each tagged panel by its node's result. A node that is not expanded gets a
        /// gray-to-white gradient with no entries, red with a negative ratio, and green otherwise.
        /// An expanded node is colored from its two children. Both children filled and non-negative
        /// gives blue; both filled and negative gives black. Otherwise a filled second child gives
        /// dark red or dark green, and a filled first child gives light red or light green.
        /// Example: first child ratio -2 with 3 entries and second child 5 with 1 entry gives dark
        /// green (33,160,86).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ColorPanelsByResult()
        {
            CoverageNode node;
            Color mixedColor;
            CoverageNode firstChild;
            CoverageNode secondChild;
            foreach (PanelEx p in GetTaggedPanels())
            {
                node = p.Tag as CoverageNode;
                // Only primary-group loads leave nodes unexpanded, so their panels are colored
                // from the node's own ratio.
                if (!node.IsExpanded())
                {
                    p.Style.BackColor1.Color = node.Entries.Count == 0 ? Color.FromArgb(243, 239, 239) : node.Ratio < 0 ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189);
                    p.Style.BackColor2.Color = node.Entries.Count == 0 ? Color.White : p.Style.BackColor1.Color;

                    continue;
                }
                // Light green is the fallback when neither child has entries.
                mixedColor = Color.FromArgb(170, 215, 189);
                firstChild = node.Children[0];
                secondChild = node.Children[1];
                // White text is set only in the blue and black cases and is not reset by the other
                // branches.
                if (firstChild.Ratio >= 0 && firstChild.Entries.Count > 0 && secondChild.Ratio >= 0 && secondChild.Entries.Count > 0)
                {

                    mixedColor = Color.Blue;
                    p.Style.ForeColor.Color = Color.White;
                }
                else
                    if (firstChild.Ratio < 0 && secondChild.Ratio < 0 && firstChild.Entries.Count > 0 && secondChild.Entries.Count > 0)
                    {

                        mixedColor = Color.Black;
                        p.Style.ForeColor.Color = Color.White;
                    }
                    else
                        if (secondChild.Ratio < 0 && secondChild.Entries.Count > 0)

                            mixedColor = Color.FromArgb(213, 50, 50);
                        else
                            if (secondChild.Ratio >= 0 && secondChild.Entries.Count > 0)

                                mixedColor = Color.FromArgb(33, 160, 86);
                            else
                                if (firstChild.Ratio < 0 && firstChild.Entries.Count > 0)

                                    mixedColor = Color.FromArgb(247, 143, 143);
                                else
                                    if (firstChild.Ratio >= 0 && firstChild.Entries.Count > 0)

                                        mixedColor = Color.FromArgb(170, 215, 189);

                // A node with no entries stays gray even if it is expanded, whatever the children
                // gave.
                p.Style.BackColor1.Color = node.Entries.Count == 0 ? Color.FromArgb(243, 239, 239) : mixedColor;
                p.Style.BackColor2.Color = node.Entries.Count == 0 ? Color.White : p.Style.BackColor1.Color;
            }
        }
        /// <summary>
        /// Builds a new list on each call, so callers iterate a snapshot. Every child of
        /// optionPanel must be a PanelEx, because the foreach cast throws on any other control.
        /// Only panels carrying a Tag, which the other methods read as a CoverageNode, are
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<PanelEx> GetTaggedPanels()
        {
            List<PanelEx> result = new List<PanelEx>();
            foreach (PanelEx panel in optionPanel.Controls)
            {
                if (panel.Tag != null)
                    result.Add(panel);
            }
            return result;
        }
        /// <summary>
        /// Clears the border highlight on every tagged panel. OnPanelClick and both loaders call
        /// this before highlighting or recoloring.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeselectAllPanels()
        {
            foreach (PanelEx p in GetTaggedPanels())
            {
                SetBorderHighlight(p, false);
            }
        }
        /// <summary>
        /// Highlights only the clicked panel, then rebuilds handsGrid from that panel's node
        /// entries. Net won is shown as NetAmountWon/100 and as NetAmountWon/BigBlind; for example
        /// "250" with big blind "50" gives 2.5 and 5. An exception is logged and stops the listing,
        /// but rows already added stay in the grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPanelClick(object sender, MouseEventArgs e)
        {
            // Paired with EndActivity below; the catch swallows errors, so both calls and the
            // cursor reset run on every path.
            SessionTracker.BeginActivity();
            Cursor = Cursors.WaitCursor;

            DeselectAllPanels();
            PanelEx panel = sender as PanelEx;
            SetBorderHighlight(panel, true);
            CoverageNode node = panel.Tag as CoverageNode;
            List<HandResult> entries = node.Entries;
            handsGrid.EnableHeadersVisualStyles = false;
            handsGrid.Rows.Clear();

            try
            {
                Image actionimage = null;
                Image HandSituationGraphic = HandResult.GetHandImage(new string[] { Localization.Strings.Get(170734) });
                Image Flopimage = HandResult.GetHandImage(new string[] { Localization.Strings.Get(170742), Localization.Strings.Get(170748), Localization.Strings.Get(170754) });
                Image Turnimage = HandResult.GetHandImage(new string[] { Localization.Strings.Get(170760), Localization.Strings.Get(170766) });
                Image Riverimage = HandResult.GetHandImage(new string[] { Localization.Strings.Get(170772) });
                foreach (HandResult hand in entries)
                {
                    // Each hand's images are built from its own card and seat values, passed to
                    // GetHandImage as string arrays.
                    actionimage = HandResult.GetHandImage(new string[] { hand.GetChipStack(), hand.GetSeatNumber(), hand.GetRank(), hand.GetSuit() });
                    HandSituationGraphic = HandResult.GetHandImage(new string[] { hand.GetBoard(), hand.GetRange() });
                    Flopimage = HandResult.GetHandImage(new string[] { hand.FlopCard1int, hand.GetTableSize(), hand.GetDealerSeat() });
                    Turnimage = HandResult.GetHandImage(new string[] { hand.TurnCardint });
                    Riverimage = HandResult.GetHandImage(new string[] { hand.RiverCardint });

                    // Cells are passed in grid column order. The all-in street is matched against
                    // localized strings in turn, and a value that matches none falls through to
                    // the last localized default. Equity is divided by 10 ("455" gives 45.5), and
                    // an empty equity gives a null cell. Hole cards containing the localized
                    // marker show only the text before a marker. double.Parse follows the current
                    // culture, and a FormatException lands in the catch.
                    int i = handsGrid.Rows.Add(hand.HandTimeStamp, hand.GameTypeDescription, actionimage, hand.PreFlopPlayerActionType, Flopimage, hand.FlopplayerActionType, Turnimage, hand.TurnplayerActionType, Riverimage, hand.RiverplayerActionType, double.Parse(hand.NetAmountWon) / 100, double.Parse(hand.NetAmountWon) / double.Parse(hand.BigBlind), hand.GetAmount(), hand.PositionType, hand.Preflopaction, hand.Action, hand.StreetWentAllin.Equals(Localization.Strings.Get(170778)) ? "" : hand.StreetWentAllin.Equals(Localization.Strings.Get(170784)) ? Localization.Strings.Get(170840) : hand.StreetWentAllin.Equals(Localization.Strings.Get(170790)) ? Localization.Strings.Get(170828) : hand.StreetWentAllin.Equals(Localization.Strings.Get(170796)) ? Localization.Strings.Get(170816) : Localization.Strings.Get(170802), hand.EquityPct.Equals("") ? null : (object)(double.Parse(hand.EquityPct) / 10), hand.GetHoleCards().Contains(Localization.Strings.Get(170858)) ? hand.GetHoleCards().Substring(0, hand.GetHoleCards().IndexOf(Localization.Strings.Get(170864))) : "", HandSituationGraphic, hand.GetComment() != null ? (object)(double.Parse(hand.GetComment()) / 100) : null);
                    // Rows are red for a net loss and green otherwise, matching the panel colors.
                    handsGrid.Rows[i].DefaultCellStyle.BackColor = double.Parse(hand.NetAmountWon) < 0 ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189);
                    handsGrid.Rows[i].Cells[Localization.Strings.Get(170870)].Style.ForeColor = double.Parse(hand.NetAmountWon) < 0 ? Color.DarkRed : Color.DarkGreen;
                    // Keeps the HandResult on the row so later handlers can reach it from the row.
                    handsGrid.Rows[i].Tag = hand;
                    handsGrid.Rows[i].Selected = false;
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                ErrorHandling.ErrorLogger.Log(ex, Localization.Strings.Get(170894));
            }

            SessionTracker.EndActivity();
            Cursor = Cursors.Default;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPanelMouseDown(object sender, MouseEventArgs e)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPanelMouseUp(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Undoes the hand cursor that SetPanelToolTip sets when the pointer enters a panel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetCursorOnLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// The loaders append each panel's average after a newline. The tool tip swaps that newline
        /// for a localized separator so the tip reads as one line.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPanelToolTip(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            PanelEx panel = sender as PanelEx;
            if (panel.Text.Contains(Environment.NewLine))
                panelToolTip.SetToolTip(panel, panel.Text.Replace(Environment.NewLine, Localization.Strings.Get(170924)));
            else
                panelToolTip.SetToolTip(panel, panel.Text);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPanelEnterNoOp(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Draws a 2-pixel black frame. The pen width is subtracted so the right and bottom edges
        /// stay inside the panel; a 100-pixel-wide panel gets a 98-pixel rectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawPanelBorder(object sender, PaintEventArgs e)
        {
            Panel panel = sender as Panel;
            Pen borderPen = new Pen(Brushes.Black, 2);
            e.Graphics.DrawRectangle(borderPen, new Rectangle(0, 0, panel.Width - (int)borderPen.Width, panel.Height - (int)borderPen.Width));
        }
        /// <summary>
        /// Builds a key from localized text around sender for RegistrationState.SetLicenseKey, then
        /// sets demo mode from e.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TrackFilterUsage(string sender, bool e)
        {
            RegistrationState.SetLicenseKey(Localization.Strings.Get(170930) + sender + Localization.Strings.Get(170936));
            RegistrationState.SetDemoMode(e);
        }
        /// <summary>
        /// Computes and saves results for every permitted filter level in one pass. The combo
        /// handler is detached while its index is set, so OnFilterComboChanged does not fire. The
        /// index is 2 when a record is given, otherwise 0 or 1 from useFirstSource. loadedRecord is
        /// set before the loops, so LoadSecondaryGroupResults, which queries with loadedRecord,
        /// uses the same record it saves under.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetFilterSelection(BreachReports.BreachRecord record, bool useFirstSource, bool useDateRange, string filterText, DateTime fromDate, DateTime toDate)
        {
            filterCombo.SelectedIndexChanged -= OnFilterComboChanged;
            filterCombo.SelectedIndex = record != null ? 2 : (useFirstSource ? 0 : 1);
            loadedRecord = record;
            jo0iEdodK1 = filterCombo.SelectedIndex;
            filterCombo.SelectedIndexChanged += OnFilterComboChanged;


            foreach (RadioButton c in primaryFilterRadios)
            {
                // When not registered, only the first two primary radios are run.
                if (!RegistrationState.Registered && !(c.Equals(radioFirstFilter) || c.Equals(radioSecondFilter)))
                    continue;

                // Unchecking first leaves exactly one radio checked, because the loader reads the
                // Checked states to choose both its query flags and its level.
                UncheckPrimaryRadios();
                c.Checked = true;

                UCStep1.Instance.SetStatusText(Localization.Strings.Get(170942) + c.Text + Localization.Strings.Get(171000));
                LoadPrimaryGroupResults(true, record, useFirstSource, useDateRange, filterText, fromDate, toDate);
            }

            // Primary radios are cleared before the secondary pass, so no primary level stays
            // selected while secondary levels load.
            UncheckPrimaryRadios();


            foreach (RadioButton radio in secondaryFilterRadios)
            {
                // When not registered, only radioModeFirst in the secondary group is run.
                if (!RegistrationState.Registered && !radio.Equals(radioModeFirst))
                    continue;

                UncheckSecondaryRadios();
                radio.Checked = true;

                UCStep1.Instance.SetStatusText(Localization.Strings.Get(171006) + radio.Text + Localization.Strings.Get(171064));
                LoadSecondaryGroupResults(true, record, useFirstSource, useDateRange, filterText, fromDate, toDate);
            }

            // Leaves no radio selected, no highlight and empty labels, so the saved levels are not
            // left on screen.
            ResetEntries();
            UncheckPrimaryRadios();
            UncheckSecondaryRadios();

            DeselectAllPanels();
            summaryLabel.Text = ""; statusLabel.Text = "";
        }
        /// <summary>
        /// Reloads the checked secondary level from the stored record and date state.
        /// useFirstSource is true only when the combo text equals a localized string. It then sets
        /// isRefreshing to true, while ResetPrimaryResults sets it to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RefreshSecondaryResults()
        {
            LoadSecondaryGroupResults(false, loadedRecord, filterCombo.Text.Equals(Localization.Strings.Get(171070)), dateRangeState.UseDateRange, dateRangeState.Filter, dateRangeState.From, dateRangeState.To);
            isRefreshing = true;
        }
        /// <summary>
        /// Returns at once unless a secondary radio is checked. Wagers are loaded twice, with the
        /// last argument false and then true, and the two lists are joined. Each hand counts toward
        /// the first tagged panel whose node tags contain its tag. It is also added to that node's
        /// child 1 if all-in, otherwise child 0. Hands that match no panel are left out of every
        /// total.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadSecondaryGroupResults(bool initialLoad, BreachReports.BreachRecord record, bool useFirstSource, bool useDateRange, string filterText, DateTime fromDate, DateTime toDate)
        {
            bool noneChecked = true;
            foreach (RadioButton c in secondaryFilterRadios)
            {
                if (c.Checked)
                {
                    noneChecked = false;
                    break;
                }
            }
            if (noneChecked)
                return;

            SessionTracker.BeginActivity();
            Cursor = Cursors.WaitCursor;
            resultsPopup.Hide();
            try
            {
                handsGrid.Rows.Clear();
                // Primary and secondary selections are exclusive, so the primary radios are
                // cleared before loading.
                UncheckPrimaryRadios();
                ResetEntries();
                List<HandResult> results = HandResult.LoadWagersForPeriod(radioModeFirst.Checked, radioModeSecond.Checked, radioAllHands.Checked, useFirstSource, useDateRange, filterText, fromDate, toDate, loadedRecord, false);
                results.AddRange(HandResult.LoadWagersForPeriod(radioModeFirst.Checked, radioModeSecond.Checked, radioAllHands.Checked, useFirstSource, useDateRange, filterText, fromDate, toDate, loadedRecord, true));
                DeselectAllPanels();
                foreach (HandResult hand in results)
                {
                    foreach (PanelEx i in GetTaggedPanels())
                    {
                        CoverageNode node = i.Tag as CoverageNode;
                        if (node.Tags.Contains(hand.GetTag()))
                        {
                            node.Ratio += double.Parse(hand.NetAmountWon) / 100;
                            node.Covered += hand.HandAmount;
                            
                            node.Total++;
                            node.Entries.Add(hand);
                            // Marking the node expanded makes ColorPanelsByResult color it from
                            // its children.
                            if (!node.IsExpanded())
                                node.SetExpanded(true);
                            CoverageNode child = node.Children[hand.GetIsAllIn() ? 1 : 0];
                            child.Ratio += double.Parse(hand.NetAmountWon) / 100;
                            child.Covered += hand.HandAmount;
                            child.Total++;
                            child.Entries.Add(hand);
                            break;
                        }
                    }
                }
                double totalRatio = 0;
                double firstChildRatio = 0;
                double secondChildRatio = 0;
                double totalCovered = 0;
                int totalHands = 0;
                foreach (PanelEx i in GetTaggedPanels())
                {
                    CoverageNode node = i.Tag as CoverageNode;
                    if (node.Total > 0)
                    {
                        totalRatio += node.Ratio;
                        firstChildRatio += node.Children[0].Ratio;
                        secondChildRatio += node.Children[1].Ratio;
                        totalCovered += node.Covered;
                        totalHands += node.Total;
                        // Average is covered amount times 100 over hand count; covered 3 over 4
                        // hands gives 75.
                        node.Average = node.Covered * 100d / node.Total;
                        // Appends to the panel's existing text on a new line.
                        i.Text = i.Text + Environment.NewLine + Math.Round(node.Average, 2).ToString() + Localization.Strings.Get(171084);
                    }
                }
                ColorPanelsByResult();
                ShowTotal(totalRatio, true);
                List<string> messages = BuildResultMessages(true);
                List<object[]> rows = new List<object[]>();
                foreach (string message in messages)
                {
                    rows.Add(new object[] { totalRatio, message });
                }
                // Secondary levels are 7, 8 and 9. With none of those three radios checked the
                // level is 0 and nothing is saved.
                int level = radioModeFirst.Checked ? 7 : (radioModeSecond.Checked ? 8 : (radioAllHands.Checked ? 9 : 0));
                if (level != 0)
                {
                    // Averaged across all panels; for example, covered 10 over 40 hands gives 25.
                    double average = totalCovered * 100 / totalHands;
                    LevelRecord levelRecord = new LevelRecord(level, totalRatio, average);
                    // Each result message is stored with the same total ratio beside it.
                    LevelRecord.SaveRecord(levelRecord, rows, useFirstSource, record);
                    UCStep1.Instance.RefreshStep(false, 6);
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                ErrorHandling.ErrorLogger.Log(ex, Localization.Strings.Get(171102));
            }

            SessionTracker.EndActivity();
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Reloads the checked primary level, mirroring RefreshSecondaryResults, and sets
        /// isRefreshing to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetPrimaryResults()
        {
            LoadPrimaryGroupResults(false, loadedRecord, filterCombo.Text.Equals(Localization.Strings.Get(171142)), dateRangeState.UseDateRange, dateRangeState.Filter, dateRangeState.From, dateRangeState.To);
            isRefreshing = false;
        }
        /// <summary>
        /// Returns at once unless a primary radio is checked. It makes one LoadRecentWagers call
        /// with the six primary flags and accumulates totals on nodes without touching the
        /// children. The nodes stay unexpanded, so panel colors come from each node's own ratio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPrimaryGroupResults(bool initialLoad, BreachReports.BreachRecord record, bool useFirstSource, bool useDateRange, string filterText, DateTime fromDate, DateTime toDate)
        {
            bool noneChecked = true;
            foreach (RadioButton radio in primaryFilterRadios)
            {
                if (radio.Checked)
                {
                    noneChecked = false;
                    break;
                }
            }
            if (noneChecked)
                return;

            SessionTracker.BeginActivity();
            Cursor = Cursors.WaitCursor;
            try
            {
                handsGrid.Rows.Clear();
                // Clears the secondary group, since only one group's radios may drive a load.
                UncheckSecondaryRadios();
                ResetEntries();

                List<HandResult> results = HandResult.LoadRecentWagers(radioFirstFilter.Checked, radioSecondFilter.Checked, radioThirdFilter.Checked, radioFour.Checked, radioFifthFilterAlt.Checked, radioFifthFilter.Checked, useFirstSource, useDateRange, filterText, fromDate, toDate, record);
                DeselectAllPanels();
                foreach (HandResult hand in results)
                {
                    foreach (PanelEx i in GetTaggedPanels())
                    {
                        CoverageNode node = i.Tag as CoverageNode;
                        if (node.Tags.Contains(hand.GetTag()))
                        {
                            node.Ratio += double.Parse(hand.NetAmountWon) / 100;
                            node.Covered += hand.HandAmount;
                            node.Total++;
                            node.Entries.Add(hand);
                            break;
                        }
                    }
                }
                double totalRatio = 0;
                double totalCovered = 0;
                int totalHands = 0;
                foreach (PanelEx i in GetTaggedPanels())
                {
                    CoverageNode node = i.Tag as CoverageNode;
                    if (node.Total > 0)
                    {
                        totalRatio += node.Ratio;
                        totalCovered += node.Covered;
                        totalHands += node.Total;
                        node.Average = node.Covered * 100d / node.Total;
                        i.Text = i.Text + Environment.NewLine + Math.Round(node.Average, 2).ToString() + Localization.Strings.Get(171156);
                    }
                }
                ColorPanelsByResult();
                ShowTotal(totalRatio, false);
                List<string> messages = BuildResultMessages(false);
                List<object[]> rows = new List<object[]>();
                foreach (string message in messages)
                {
                    rows.Add(new object[] { totalRatio, message });
                }
                // Levels 1 to 5 follow the first five radios in this order. Level 6 covers every
                // other case, so a primary load never yields level 0.
                int level = radioFirstFilter.Checked ? 1 : (radioSecondFilter.Checked ? 2 : (radioThirdFilter.Checked ? 3 : (radioFour.Checked ? 4 : (radioFifthFilter.Checked ? 5 : 6))));
                if (level != 0)
                {
                    double average = totalCovered * 100 / totalHands;
                    LevelRecord levelRecord = new LevelRecord(level, totalRatio, average);
                    LevelRecord.SaveRecord(levelRecord, rows, useFirstSource, record);
                    UCStep1.Instance.RefreshStep(false, 6);
                }
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                ErrorHandling.ErrorLogger.Log(ex, Localization.Strings.Get(171174));
            }
            // The cursor is reset and the activity ended after success and after a logged failure
            // alike.
            Cursor = Cursors.Default;
            SessionTracker.EndActivity();
        }
    }
}
