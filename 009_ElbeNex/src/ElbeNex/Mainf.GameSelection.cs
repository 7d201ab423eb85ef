/*
 * Handles parts of the main user control's UI: the update check and updater launch, saving filters
 * through a mode dialog, replaying a hand from a grid row, and choosing the game type and data
 * source. Game-type selection keeps the combo box index and the stored table type code in step,
 * and falls back to the previous choice when a game dialog is cancelled. Source changes redraw the
 * title label, sizing its font by text length, and then the selected situation. The remaining
 * handlers keep heights and panel visibility in line with other controls.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BelteLin;
using BreachReports;
using DataReports;
using ReferenceData;
using UpdateCheck;
namespace ElbeNex {
    public partial class Mainf : UserControl {

        /// <summary>
        /// Shows a wait cursor while the check runs. If a newer version is found and the user
        /// agrees, starts the updater with the current version as its argument and then ends this
        /// process; otherwise reports that the version is current.
        /// </summary>
        internal void CheckForUpdate() {
            Cursor = Cursors.WaitCursor;
            bool hasNewVersion = UpdateChecker.ShouldNotifyUpdate("https://updates.example/omaha", false);
            Cursor = Cursors.Default;
            if (hasNewVersion) {
                if (MessageBox.Show("There is a new version of ElbeNex.\nDo you want to update now?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes) {
                    Process p = Process.Start("UpdateLEX.exe", "ElbeNex.lex " + currentVersion);
                    // Repeatedly hands focus to the updater's main window, for a limited time, until it becomes the
                    // foreground window, so it stays in front after this process ends.
                    for (int attempt = 0; attempt < 100 && !p.HasExited && (GetForegroundWindow() != p.MainWindowHandle); attempt++) { SetForegroundWindow(p.MainWindowHandle); System.Threading.Thread.Sleep(50); }
                    // Kills the current process outright, so no closing events or Dispose run
                    // after the updater has started.
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            } else MessageBox.Show("Your version is updated.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Only an OK result from the dialog leads to a save; the success or error text names the
        /// filter group from fm.filter.
        /// </summary>
        private void ValidateSelection(object sender, EventArgs e) {
            ModeDialog fm = new ModeDialog(false);
            if (fm.ShowDialog() == DialogResult.OK) {
                if (ReferenceTables.HasXmlTag(fm.filter)) MessageBox.Show("Filters of " + (fm.filter ? "Hold'em and OMAHA" : "Arbitrary") + " myHands were saved successfully.", "Filters", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else MessageBox.Show("There was a mistake while saving the filters of " + (fm.filter ? "Hold'em and OMAHA" : "Arbitrary") + " myHands. Restart your HUD.\n\nIf the problem persists, contact with support@helpdesk.example", "Filters", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e) {
            // Row index -1 is the column header row, which has no record to replay.
            if (e.RowIndex == -1) return;
            StatisticsRecord cell = gridControl.Rows[e.RowIndex].Tag as StatisticsRecord;
            // The hand to replay is identified by the record's Duration value.
            BelteLin.CommonFunctions.ReplayHand(cell.Duration);
        }

        private void OnRefreshRequested(object sender, EventArgs e) {
            HandlePlaceholderClick(sender, e);
        }

        /// <summary>
        /// Needs both Parent and Parent.Parent to be set; this control and its parent both take the
        /// grandparent's height.
        /// </summary>
        private void SyncHeightToParent(object sender, EventArgs e) {
            Height = Parent.Parent.Height;
            Parent.Height = Parent.Parent.Height;
        }

        private void OnGameTypeChanged(object sender, EventArgs e) {
            // Case-insensitive match on the combo box text, so "Others" also opens the game
            // dialog.
            bool flag = gameTypeComboBox.Text.ToLower().Equals("others");
            if (flag) {
                GameSelectDialog f = new GameSelectDialog(BreachRecord.LoadRecords(true, DateTime.MinValue, DateTime.Now, "You must select a database from which the players will be imported.", -1, false));
                if (f.IsDisposed || f.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
                    // The handler is detached while the index is restored, so resetting it does
                    // not run this method again. Codes map OFC to 0, MTT to 1, SNG to 2 and
                    // anything else to 3.
                    gameTypeComboBox.SelectedIndexChanged -= OnGameTypeChanged;
                    gameTypeComboBox.SelectedIndex = (tableTypeCode.Equals("OFC") ? 0 : tableTypeCode.Equals("MTT") ? 1 : tableTypeCode.Equals("SNG") ? 2 : 3);
                    gameTypeComboBox.SelectedIndexChanged += OnGameTypeChanged;
                    return;
                }
                selectedGame = f.databaseSelected;
                gameTextBox.Text = selectedGame.NameAndCurrencyAndGameType;
            } else {
                selectedGame = null;
                gameTextBox.Text = gameTypeComboBox.Text;
            }
            // Inverse of the mapping above; for example, index 2 stores "SNG".
            tableTypeCode = (gameTypeComboBox.SelectedIndex == 0) ? "OFC" : (gameTypeComboBox.SelectedIndex == 1) ? "MTT" : (gameTypeComboBox.SelectedIndex == 2) ? "SNG" : "CAS";

            System.Windows.Forms.Application.DoEvents();
            // The situation is redrawn only when the mode combo box is not on its first entry.
            if (modeComboBox.SelectedIndex != 0) ShowSelectedSituation();
        }

        private void OnSourceClick(object sender, EventArgs e) {
            if (sourceDialog.ShowDialog() == DialogResult.OK) {
                UpdateTitle();
                ShowSelectedSituation();
            }
        }

        /// <summary>
        /// Reloads the source dialog and title without redrawing the situation.
        /// </summary>
        internal void RefreshSource() {
            sourceDialog.Init();
            UpdateTitle();
        }

        private void UpdateTitle() {
            if (sourceDialog.strNot) {
                titleLabel.Text = sourceDialog.Just_No_Null;
            } else {
                titleLabel.Text = sourceDialog.Just_No_Null;
            }
            // Font size falls with title length: under 30 characters gives 7, 30 to 39 gives 6.5
            // (a 35-character title gets 6.5), and 40 or more gives 6.
            int e = titleLabel.Text.Length;
            titleLabel.Font = new Font(titleLabel.Font.FontFamily, (e < 30) ? 7 : (e < 40) ? 6.5F : 6, FontStyle.Bold);
            System.Windows.Forms.Application.DoEvents();
        }

        private void UpdatePanelVisibility(object sender, EventArgs e) {
            Panel panel1 = resultPanel;
            DataGridView dw = handsGrid;
            // The chained assignment makes the result panel and grid panel follow the hands grid's
            // visibility.
            panel1.Visible = dw.Visible = gridPanel.Visible = handsGrid.Visible;
        }

        private void OnParentResized(object sender, EventArgs e) {
            Height = Parent.Height;
            ocultarControlFiltros();
        }

        /// <summary>
        /// Releases the components container, when one exists, before the base control disposes.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
