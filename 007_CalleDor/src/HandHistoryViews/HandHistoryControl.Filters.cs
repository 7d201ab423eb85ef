/*
 * Rebuilds a grid of per-position hand results from the selected filter radios, and handles the
 * filter, visibility and grid events that trigger it. RefreshHands loads hands through
 * PokerHandRecord.LoadPositionHands, adds each hand to its matching cell's tag, and sums count and
 * net won per hand key. It then colours and labels the cells and passes the totals to
 * UpdateTotals. The isLoaded flag decides whether a filter change reloads everything or only calls
 * RefreshStatistics, and isInitializing makes the first showing load once. Game-type and hand-type
 * radios each act as one exclusive group, and without AppSettings.IsExtended only some of them can
 * be picked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AppConfiguration;
using Diagnostics2;
using BelteLin;
using Localization;
using PokerHistory;
using CalleDor._;
using Statistics;
using Widgets;

namespace HandHistoryViews
{
    internal partial class HandHistoryControl : UserControl
    {
        #region Private Methods

        private void RefreshHands()
        {
            // The wait cursor is set back to default both in the catch and after it, so it returns
            // whether or not loading throws.
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // Marks the data as not loaded and clears the grid rows and the cells before
                // loading, so old rows are not mixed with the new set.
                isLoaded = false;
                ((DataGridView)handGrid).Rows.Clear();
                ResetCells();

                List<PokerHandRecord> hands = PokerHandRecord.LoadPositionHands(
                    RadioOtherGames.Checked,
                    RadioCashGames.Checked,
                    RadioTournamentGames.Checked,
                    RadioSitAndGoGames.Checked,
                    RadioSpinGames.Checked,
                    RadioTurboGames.Checked,
                    RadioHoldemGames.Checked,
                    RadioOmahaGames.Checked,
                    RadioAllHands.Checked,
                    false,
                    RadioBreakEvenHands.Checked,
                    false,
                    RadioLosingHands.Checked,
                    false,
                    RadioWinningHands.Checked,
                    false,
                    ModeComboBox.Text.Equals(StringTable.a4hP92QMpn(91102)),
                    PlayerComboBox.Text,
                    false);

                // Every cell goes back to unselected black on white, so only cells that get hands
                // below are recoloured.
                foreach (PlayerButton cell in cellLabels)
                {
                    cell.BackColor = Color.White;
                    cell.ForeColor = Color.Black;
                    cell.IsSelected = false;
                    cell.Refresh();
                }

                // Maps each hand key to a double[3] holding the hand count, the summed net won,
                // and the net won summed only over hands whose PositionType matches one of two
                // values.
                Hashtable totalsByKey = new Hashtable();
                int handCount = 0;

                foreach (PokerHandRecord hand in hands)
                {
                    string key = hand.GetHandKey();
                    // NetAmountWon is parsed under the current culture and divided by 100, so a
                    // stored 1250 becomes 12.5.
                    double netWon = double.Parse(hand.NetAmountWon) / 100d;

                    int cellIndex = cellKeys.IndexOf(key);
                    if (cellIndex != -1)
                    {
                        PlayerButtonTag cellTag = cellLabels[cellIndex].Tag as PlayerButtonTag;
                        cellTag.Hands.Add(hand);
                    }

                    double[] values;
                    // A key already in the table is always updated and counted. A new key enters
                    // the table only if cellKeys contains it, so the hands of a key without a cell
                    // are never counted and never summed.
                    if (totalsByKey.ContainsKey(key))
                    {
                        values = totalsByKey[key] as double[];
                        values[0]++;
                        values[1] += netWon;
                        totalsByKey[key] = values;
                        if (hand.PositionType.Equals(StringTable.a4hP92QMpn(91116)) || hand.PositionType.Equals(StringTable.a4hP92QMpn(91124)))
                            values[2] += netWon;
                        handCount++;
                    }
                    else
                    {
                        values = new double[3];
                        values[0] = 1d;
                        values[1] = netWon;
                        if (cellKeys.Contains(key))
                        {
                            // The first hand for a key seeds the position sum with its whole net
                            // won when its PositionType matches.
                            if (hand.PositionType.Equals(StringTable.a4hP92QMpn(91132)) || hand.PositionType.Equals(StringTable.a4hP92QMpn(91140)))
                                values[2] = values[1];
                            totalsByKey.Add(key, values);
                            handCount++;
                        }
                    }
                }

                double totalWon = 0d;
                double positionWon = 0d;

                // Each entry whose key has a cell sets that cell's colour, text and tag totals,
                // and adds to the overall and position sums.
                foreach (DictionaryEntry entry in totalsByKey)
                {
                    int cellIndex = cellKeys.IndexOf(entry.Key.ToString());
                    if (cellIndex == -1)
                        continue;

                    double[] values = entry.Value as double[];
                    int count = (int)values[0];
                    double net = values[1];

                    PlayerButton cell = cellLabels[cellIndex];
                    // A net above zero colours the cell green, and a net of zero or a loss colours
                    // it red.
                    cell.BackColor = net > 0d ? Color.FromArgb(170, 215, 189) : Color.FromArgb(247, 143, 143);

                    PlayerButtonTag cellTag = cell.Tag as PlayerButtonTag;
                    cellTag.Total = net;
                    cellTag.HandCount = count;

                    // Appends the absolute net, rounded to two places, on a new line under the
                    // cell's current text, so the sign shows only through the colour: -3.456
                    // appears as 3.46 on red.
                    cell.Text = cell.Text + Environment.NewLine + Math.Abs(Math.Round(net, 2)).ToString(StringTable.a4hP92QMpn(91148));

                    totalWon += net;
                    positionWon += values[2];
                }

                loadingIndicator.Visible = false;
                // Passes the counted hands, the total net and the position net, with zero for the
                // last two arguments.
                UpdateTotals(handCount, totalWon, positionWon, 0d, 0d);
            }
            catch (Exception exep)
            {
                this.Cursor = Cursors.Default;
                ErrorReporter.Report(exep);
            }

            this.Cursor = Cursors.Default;
        }

        private void HandleVisibleChanged(object sender, EventArgs e)
        {
            if (DesignModeChecker.IsDesignMode(this))
                return;

            // Loads only on the first showing. Application.DoEvents lets pending messages, such as
            // painting, run before the blocking load.
            if (this.Visible && isInitializing)
            {
                Application.DoEvents();
                RefreshHands();
                isInitializing = false;
            }
        }

        private void HandleCellClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks arrive with row index -1 and are ignored. The clicked row's Tag must
            // hold a PokerHandRecord whose PokerHand_ID parses as an int, or this throws.
            if (e.RowIndex == -1)
                return;

            PokerHandRecord hand = ((DataGridView)handGrid).Rows[e.RowIndex].Tag as PokerHandRecord;
            CommonFunctions.ReplayHand(int.Parse(hand.PokerHand_ID));
        }

        private void ClearHandTypeFilters()
        {
            RadioAllHands.Checked = false;
            RadioWinningHands.Checked = false;
            RadioLosingHands.Checked = false;
            RadioBreakEvenHands.Checked = false;
        }

        private void ClearGameTypeFilters()
        {
            RadioCashGames.Checked = false;
            RadioHoldemGames.Checked = false;
            RadioSpinGames.Checked = false;
            RadioOmahaGames.Checked = false;
            RadioOtherGames.Checked = false;
            RadioSitAndGoGames.Checked = false;
            RadioTournamentGames.Checked = false;
            RadioTurboGames.Checked = false;
        }

        private void HandleFilterChanged(object sender, EventArgs e)
        {
            // While isLoaded is false, a filter change runs the full reload. Otherwise only the
            // statistics are recomputed.
            if (!isLoaded)
                RefreshHands();
            else
                RefreshStatistics();
        }

        private void HandleGameTypeChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            // Goes on only when the sender is not checked. It then clears the whole group and
            // checks the sender, so exactly one game type stays selected.
            if (radio.Checked)
                return;

            // Without the extended setting, only the cash and tournament radios can be selected.
            // Any other radio opens the upgrade dialog and leaves the current selection as it is.
            if (!AppSettings.IsExtended && !sender.Equals(RadioCashGames) && !sender.Equals(RadioTournamentGames))
            {
                UpgradeDialog upgradeDialog = new UpgradeDialog();
                upgradeDialog.ShowDialog();
            }
            else
            {
                ClearGameTypeFilters();
                radio.Checked = true;
                // The game-type radios are arguments of LoadPositionHands, so a change here reruns
                // the full load.
                RefreshHands();
            }
        }

        private void HandleHandTypeChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            if (radio.Checked)
                return;

            // Without the extended setting, only the all-hands radio can be selected, and any
            // other radio opens the upgrade dialog.
            if (!AppSettings.IsExtended && !sender.Equals(RadioAllHands))
            {
                UpgradeDialog upgradeDialog = new UpgradeDialog();
                upgradeDialog.ShowDialog();
            }
            else
            {
                ClearHandTypeFilters();
                radio.Checked = true;
                // A hand-type change only recomputes the statistics and does not reload the hands.
                RefreshStatistics();
            }
        }

        private void OpenStatisticsWindow(object sender, EventArgs e)
        {
            HelpViewer viewer = new HelpViewer();
            viewer.Show();
            viewer.ShowContent(StringTable.a4hP92QMpn(91162), StringTable.a4hP92QMpn(91258), false);
        }

        #endregion
    }
}
