/*
 * Runs a step-based screen for the user control, plus its report, grid and update handlers. Step
 * buttons call OnStepButtonClick, which takes the step number from the button's Tag and calls
 * ShowStep. ShowStep hides every step panel, shows only the one for the requested step, loads an
 * intro movie for some steps and records currentStep. StartProcessing collects a date range and
 * options from two static dialogs, and for per-player runs also a player chosen from loaded
 * records, then calls GenerateReport between BusyState.Begin and End. The grid handlers sort two
 * columns as numbers, move three header rows to the top and draw icon cells, and both update
 * checks can start an external updater and then kill this process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using AppConfiguration;
using GridSorting;
using Localization;
using Logging;
using PlayerStatistics;
using RegistryUpdates;
using Ui.Controls;
using Filters;

namespace CalleDor._
{
    public partial class Mainf_Limit : UserControl 
	{
        /// <summary>
        /// Runs once per type before first use. currentVersion is later sent to the updater as its
        /// rev= argument. The two dialogs are static, so every instance and every StartProcessing
        /// call reuses the same dialog objects.
        /// </summary>
        static Mainf_Limit()
        {
            currentVersion = 60;
            RangeDialog = new CriteriaDialog();
            ExportOptions = new FilterDialog();
        }

		/// <summary>
		/// Step is expected to be 1 to 9 and also indexes moviePaths and movieTitles with Step - 1.
		/// noautoselect is true when the call comes from RunFilter, through a null EventArgs, and
		/// it stops step 6 from resetting the filter and reloading its movie. CancelAsync only
		/// requests cancellation of the worker and does not wait for it to stop.
		/// </summary>
		private void ShowStep(int Step, bool noautoselect) {
            if (backgroundWorker.IsBusy) backgroundWorker.CancelAsync();

            //current step is >4 but have no permission for step 5+
            if ((Step > 4) && (!AppSettings.IsExtended))
            {
                // Returns before any panel changes, so currentStep and the visible step stay as
                // they were.
                registrationForm.ShowDialog();
                return;
            }

            //current step is same as goto step
            if (Step == currentStep)
            {
                // Selecting the step already shown does not rebuild the layout. Steps 4 and 8
                // reload their content and every other step does nothing.
                switch (Step)
                {
                    case 4:
                        previewPanel.RefreshPreview();
                        break;
                    case 8:
                        reportPanel.RunFilterAndLoad();
                        break;
                }
                return;
            }

            // Stops any playing movie before the step changes, because a new one may be loaded
            // below.
            videoControl.Stop();

            // Layout is suspended on both containers while many visibility flags change, and it is
            // resumed further down once they are all set.
            this.SuspendLayout();

            movieListPanel.SuspendLayout();

            SetStepControlsVisible(false);

            // Every step panel starts hidden, and each block below shows only the panel that
            // matches Step.
            movieListPanel.Hide();
            previewPanel.Hide();
            reportPanel.Hide();
            licensePanel.Hide();

            // infoPanel shows only for steps 1, 6, 7 and 9. For example, Step 7 matches none of
            // the listed values, so the panel is visible.
            this.infoPanel.Visible = !((Step == 2) || (Step == 3) || (Step == 8) || (Step == 4) || (Step == 5));
            welcomeLabel.Visible = Step == 1;

            SetStepControlsVisible(Step == 2);

            if (Step == 3)
            {
                // The busy overlay stays visible while the rest of the step is set up, and it is
                // hidden again after loading, near the end of this method.
                movieListPanel.SetBusyPanelVisible(true);
                movieListPanel.BringToFront();
                movieListPanel.Show();
            }else
                movieListPanel.Hide();

            if (Step == 8)
            {
                reportPanel.BringToFront();

                reportPanel.Show();
            }
            else
                reportPanel.Hide();

            if (Step == 4)
            {
                previewPanel.BringToFront();
                previewPanel.Show();

                // DoEvents lets the newly shown panel paint before the refresh, which may take
                // some time. skipAutoLoad turns this initial refresh off.
                if (!skipAutoLoad)
                {
                    System.Windows.Forms.Application.DoEvents();
                    previewPanel.RefreshPreview();
                }
            }
            else
                previewPanel.Hide();

            if (Step == 5)
            {
                licensePanel.BringToFront();
                licensePanel.Show();
            }
            else
                licensePanel.Hide();


            extraPanel.Visible = (Step == 9);

            // The activation panel needs both the first step and an extended license.
            activationPanel.Visible = Step == 1 && AppSettings.IsExtended;
            helpPanel.Visible = (Step == 1);

            filterComboBox.Visible = Step == 6;

            this.filterGroupBox.Hide();
            this.summaryGrid.Hide();
            if (Step == 6)
            {
                this.filterGroupBox.Show();

                if (!noautoselect)
                {
                    // Index 0 is skipped by OnFilterIndexChanged, so the text handler is called
                    // directly to apply the first filter.
                    filterComboBox.SelectedIndex = 0;

                    OnFilterTextChanged(filterComboBox, null);
                }
            }

            this.ResumeLayout(true);
            movieListPanel.ResumeLayout(true);


            if (Step == 6)
            {
                if (!noautoselect)
                {
                    // Step 6 plays moviePaths[5] and passes 6 as the third argument.
                    LoadMovie(null, moviePaths[Step - 1], 6, 0);
                    stepTitleLabel.Text = movieTitles[Step - 1];
                }
            }
            else if (!((Step == 2) || (Step == 3) || (Step == 6) || (Step == 8) || (Step == 4) || (Step == 5)))
            {
                // Only steps 1, 7 and 9 reach here. The third argument drops by one from step 8
                // upward, so step 9 passes 8 while steps 1 and 7 pass themselves.
                LoadMovie(null, moviePaths[Step - 1], Step >= 8 ? Step - 1 : Step, 0);
                stepTitleLabel.Text = movieTitles[Step -1];
            }
            
            if (Step == 8)
            {
                System.Windows.Forms.Application.DoEvents();
                // The report's return value is stored in reportCompleted. DoEvents first lets the
                // report panel paint.
                reportCompleted = reportPanel.RunFilterAndLoad();
            }
            movieListPanel.SetBusyPanelVisible(false);


            if (Step == 1)
            {
                titleLabel.Visible = true;
                subtitleLabel.Visible = true;
                helpLinkLabel.Visible = true;
            }else{
                titleLabel.Visible = false;
                subtitleLabel.Visible = false;
                helpLinkLabel.Visible = false;
            }

            // currentStep is set last, so the same-step check at the top compares against the step
            // that was last fully shown.
            currentStep = Step;
        }

        private void OpenWebsite(object sender, EventArgs e)
        {
            try
            {
                // Any failure to start the file is caught, and a message is built from two
                // string-table parts around the application directory.
                Process.Start(AppSettings.AppDirectory + StringTable.GetString(460322));
            }
            catch
            {
                MessageBox.Show(StringTable.GetString(460394) + AppSettings.AppDirectory + StringTable.GetString(460442));
            }
        }

        private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void ShowMoviePreview(object sender, EventArgs e)
        {
            // The viewer is 680x640 and is centered on the primary screen. On a 1920x1080 screen
            // it is placed at (620, 220).
            HelpViewer viewer = new HelpViewer();
            viewer.Size = new Size(680, 640);

            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;
            int displacementX = screenWidth - viewer.Width;
            int displacementY = screenHeight - viewer.Height;
            viewer.Location = new Point(displacementX / 2, displacementY / 2);

            // TopMost is turned on only while the viewer opens, so it appears in front, and then
            // turned off.
            viewer.TopMost = true;
            viewer.Show();
            viewer.ShowContent(movieFileName, movieFolder, false);

            // The same movie is also loaded into this control's own player, with 0 as its third
            // argument.
            LoadMovie(movieFolder, movieFileName, 0, 0);

            viewer.TopMost = false;
        }

        private void SetStepControlsVisible(bool visible)
        {
            // Shows or hides the step-2 controls as one group, and ShowStep turns them on only for
            // step 2.
            backdropBox.Visible = visible;
            optionsPanel.Visible = visible;
            stepsPanel.Visible = visible;
            bottomPanel.Visible = visible;
            toggleButton.Visible = visible;
            ResultsGrid.Visible = visible;
        }

        private void OnToggleAdvicesClick(object sender, EventArgs e)
        {
            // Flips the advice mode. The tooltip is a fixed prefix followed by one of two strings,
            // and the button turns white when advice is on and black when it is off.
            advicesVisible = !advicesVisible;
            toolTip.SetToolTip(toggleButton, StringTable.GetString(460514) + (advicesVisible ? StringTable.GetString(460582) : StringTable.GetString(460574)));
            toggleButton.BackColor = advicesVisible ? Color.White : Color.Black;

            // Applies the new mode at once to the first selected row, if any row is selected.
            if (ResultsGrid.SelectedRows.Count > 0)
                CheckAdvices(ResultsGrid.SelectedRows[0].Index);
        }

        private void OnFilterSelected(object sender, EventArgs e)
        {
            // SelectedIndex -1 means nothing is selected, and that is ignored.
            if (filterList.SelectedIndex < 0) return;

            this.RunFilter(filterList.Text);
        }

        public void RunFilter(string filterTxt)
        {
            if (AppSettings.IsExtended)
            {
                // A null EventArgs makes OnStepButtonClick call ShowStep with noautoselect true,
                // so the combo box is not reset to index 0 before filterTxt is put into it.
                OnStepButtonClick(stepButton7, null);

                filterComboBox.Text = filterTxt;
            }
            else
            {
                // Without an extended license the upgrade dialog is shown instead.
                UpgradeDialog upgrade = new UpgradeDialog();
                upgrade.ShowDialog();
            }
        }

        private void OnRefreshClick(object sender, EventArgs e)
        {
            RefreshStep6Grid();
        }

        private void OnLicenseLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor-site.example", "http://www.vendor-site.example");
        }

        private void OnResultsCellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void OnCheckUpdateClick(object sender, EventArgs e)
        {

            // The update check runs on the UI thread, so the wait cursor is shown for the whole
            // call. The false argument differs from the background check, which passes true.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            bool bOk = UpdateChecker.IsReminderDue("getupdatecheck", false);

            this.Cursor = System.Windows.Forms.Cursors.Default;

            if (!bOk)
            {
                // A false result is reported as being up to date, and nothing else happens.
                System.Windows.Forms.MessageBox.Show("You're using the most actual version.\r\n", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (System.Windows.Forms.MessageBox.Show("There is a new version of LEAK!@#$ NL2.5 available. Upgrade now?", "CalleDor.5", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {

                // The updater receives the current version number. This thread then loops, calling
                // SetForegroundWindow, until that process's main window is the foreground window,
                // and after that the current process is killed.
                System.Diagnostics.Process p = System.Diagnostics.Process.Start("CepControl.exe", "silent=1 rev=" + currentVersion.ToString());
                while (Mainf_Limit.GetForegroundWindow() != p.MainWindowHandle)
                {
                    SetForegroundWindow(p.MainWindowHandle);

                }
                Process.GetCurrentProcess().Kill();

            }
        }

        public void dgView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            try
            {
                double val1 = -1;
                double val2 = -1;
                
                // Column 19 and the column named colEp_Br are compared as numbers, and other
                // columns keep the grid's default comparison. A cell that doesn't parse keeps -1.
                if (e.Column.Index == 19)
                {
                    try
                    {
                        val1 = double.Parse(e.CellValue1.ToString());
                    }
                    catch (Exception exp)
                    {
                    }

                    try
                    {
                        val2 = double.Parse(e.CellValue2.ToString());
                    }
                    catch (Exception exp)
                    {
                    }

                    // -1 sorts before every parsed value. For example, "3.5" against "n/a" gives
                    // val2 = -1 and SortResult 1, so "n/a" comes first in ascending order. A real
                    // -1 is treated the same as a value that doesn't parse.
                    if (val1 == -1 && val2 == -1) e.SortResult = 0;
                    else if (val1 == -1) e.SortResult = -1;
                    else if (val2 == -1) e.SortResult = 1;
                    else { if (val1 > val2) e.SortResult = 1; else if (val2 > val1) e.SortResult = -1; else e.SortResult = 0; }

                    // Handled tells the grid to use SortResult instead of its own comparison.
                    e.Handled = true;
                }
                //Ep/br
                if (e.Column.Name.Equals("colEp_Br"))
                {
                    try
                    {
                        val1 = double.Parse(e.CellValue1.ToString());
                    }
                    catch (Exception exp)
                    {
                    }

                    try
                    {
                        val2 = double.Parse(e.CellValue2.ToString());
                    }
                    catch (Exception exp)
                    {
                    }

                    if (val1 == -1 && val2 == -1) e.SortResult = 0;
                    else if (val1 == -1) e.SortResult = -1;
                    else if (val2 == -1) e.SortResult = 1;
                    else { if (val1 > val2) e.SortResult = 1; else if (val2 > val1) e.SortResult = -1; else e.SortResult = 0; }

                    e.Handled = true;
                }

            }
            catch (Exception exp)
            {
                // Any exception is only logged, and the grid then sorts without a custom result
                // for that pair.
                ErrorLogger.Log("Error : " + exp.ToString());
            }


        }


        private void MoveHeaderRowsToTop(object sender, System.EventArgs e)
        {

            try
            {
                // The rows whose Type cell is Maxbet, Stack and Position are moved to positions 0,
                // 1 and 2 in that order. If a Type occurs more than once, the last matching row is
                // the one moved.
                DataGridViewRow rowSpins = null;
                DataGridViewRow rowStack = null;
                DataGridViewRow rowPosition = null;

                foreach (DataGridViewRow row in ResultsGrid.Rows)
                {
                    if (row.Cells["Type"].Value.ToString() == "Maxbet")
                        rowSpins = row;
                    else if (row.Cells["Type"].Value.ToString() == "Stack")
                        rowStack = row;
                    else if (row.Cells["Type"].Value.ToString() == "Position")
                        rowPosition = row;
                }
                // A row has to be removed before it is inserted again at the new index. If one of
                // the three rows is missing, Remove fails and the error is logged, and the moves
                // already made stay in place.
                ResultsGrid.Rows.Remove(rowSpins);
                ResultsGrid.Rows.Insert(0, rowSpins);
                ResultsGrid.Rows.Remove(rowStack);
                ResultsGrid.Rows.Insert(1, rowStack);
                ResultsGrid.Rows.Remove(rowPosition);
                ResultsGrid.Rows.Insert(2, rowPosition);
            }
            catch (Exception exb)
            {
                ErrorLogger.Log("Error : " + exb.ToString());
            }

        }

        private void OnResultsHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            try
            {
                // Only column 8 uses a custom sort. An Ascending glyph leads to
                // NumericRowComparer(1) and a Descending glyph. Any other glyph, including None on
                // the first click, leads to NumericRowComparer(0) and an Ascending glyph.
                if (e.ColumnIndex == 8)
                {
                    if (ResultsGrid.Columns[8].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                    {
                        ResultsGrid.Sort(new NumericRowComparer(1));
                        ResultsGrid.Columns[8].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    }
                    else
                    {
                        ResultsGrid.Sort(new NumericRowComparer(0));
                        ResultsGrid.Columns[8].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    }
                }

            }
            catch (Exception exb)
            {
                ErrorLogger.Log("Error : " + exb.ToString());
            }
        }

        private void OnResultsCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

            try
            {
                // Every cell except row headers is drawn here, including column header cells whose
                // RowIndex is -1.
                if (e.ColumnIndex >= 0)
                {
                    // The neutral icon is the default. It stays if the label text doesn't parse,
                    // if the Tag is not a label list, or if the index is out of range, because
                    // those exceptions are swallowed.
                    Image imgDraw = neutralIconBox.Image;

                    try
                    {
                        float d = 0;
                        List<Label> lbls = summaryGrid.Tag as List<Label>;
                        // Only column 1 in rows 1 and 2 shows a result icon, read from the label
                        // at the same index in summaryGrid.Tag. A value above 0 shows the pass
                        // icon, and 0 or a negative value shows the fail icon.
                        if (e.ColumnIndex == 1 && (e.RowIndex == 1 || e.RowIndex == 2) && float.TryParse(lbls[e.RowIndex].Text, out d))
                            if (d > 0)
                                imgDraw = passIconBox.Image;
                            else
                                imgDraw = failIconBox.Image;
                    }
                    catch (Exception)
                    {
                    }

                    // The icon is stretched over the whole cell. Setting Handled then skips the
                    // default painting, so the cell's own value is not drawn.
                    e.Graphics.DrawImage(imgDraw, new Rectangle(e.CellBounds.Location.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height));
                    e.Graphics.DrawLine(Pens.Gray, e.CellBounds.Width, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Y + e.CellBounds.Height);
                    e.Handled = true;
                }
            }
            catch (Exception exb)
            {
                ErrorLogger.Log("Error : " + exb.ToString());
            }
        }

        private void OnFilterIndexChanged(object sender, EventArgs e)
        {
            // Index 0 does not refresh the grid here, and ShowStep applies it through
            // OnFilterTextChanged instead.
            if (filterComboBox.SelectedIndex != 0)
                RefreshStep6Grid();
        }

        private void OnStepButtonClick(object sender1, EventArgs e)
        {
            SelectableButton sender = sender1 as SelectableButton;

            // The step number comes from the button's Tag, so a Tag that is not numeric makes
            // Convert.ToInt16 throw.
            int Step = System.Convert.ToInt16(sender.Tag.ToString());

            if (sender.IsSelectable)
            {
                // For a selectable button, only the clicked button is left pressed. A button that
                // is not selectable changes no pressed states but still changes the step.
                stepButton1.Pressed = sender.Equals(stepButton1);
                stepButton2.Pressed = sender.Equals(stepButton2);
                stepButton3.Pressed = sender.Equals(stepButton3);
                stepButton4.Pressed = sender.Equals(stepButton4);
                stepButton5.Pressed = sender.Equals(stepButton5);
                stepButton7.Pressed = sender.Equals(stepButton7);
                stepButton6.Pressed = sender.Equals(stepButton6);
                stepButton8.Pressed = sender.Equals(stepButton8);
                stepButton9.Pressed = sender.Equals(stepButton9);

                RefreshStepButtonsState();
            }

            // A null EventArgs marks a call made from code, such as RunFilter, and becomes
            // noautoselect.
            ShowStep(Step, e == null);
        }

        private void StartProcessing(object sender, EventArgs e)
        {
            ErrorLogger.Log(StringTable.GetString(460902));

            bool perPlayer;
            bool currentWeekSelected = true;
            DateTime dtDu = RangeDialog.DateFrom;
            DateTime dtDa = RangeDialog.DateTo;
            string flopTypes;
            int limit = -1;

            // Cancelling the range dialog ends processing. On OK, all five options are read from
            // the dialog.
            if (RangeDialog.ShowDialog() == DialogResult.OK)
            {
                perPlayer = RangeDialog.PerPlayer;
                dtDu = RangeDialog.DateFrom;
                dtDa = RangeDialog.DateTo;
                currentWeekSelected = RangeDialog.CurrentWeekSelected;
                flopTypes = RangeDialog.FlopTypes;
                limit = RangeDialog.Limit;
            }
            else
                return;

            bool isGuest = true;
            string details = null;
            string baseName = null;

            // A run that is not per player only asks whether it is for a guest. A per-player run
            // loads the players for the chosen range and takes details, baseName and the guest
            // flag from the selected player.
            if (!perPlayer)
            {
                if (ExportOptions.ShowDialog() == DialogResult.OK)
                    isGuest = ExportOptions.IsGuest;
                else
                    return;
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                FileSelectionDialog selection;
                try
                {
                    selection = new FileSelectionDialog(PlayerRecord.LoadPlayers(currentWeekSelected, dtDu, dtDa, flopTypes, limit));
                }
                catch (Exception ex)
                {
                    // Reported as GenerateReport reports its failures; processing stops.
                    Diagnostics2.ErrorReporter.Report(ex);
                    return;
                }
                finally { this.Cursor = System.Windows.Forms.Cursors.Default; }

                // A dialog that is already disposed cannot be shown, so it is handled like a
                // cancel.
                if (selection.IsDisposed || selection.ShowDialog() != DialogResult.OK) return;

                details = selection.SelectedPlayer.Details;
                baseName = selection.SelectedPlayer.BaseName;
                isGuest = selection.SelectedPlayer.IsGuest;
            }

            // WaitWhileBusy starts on its own worker with the argument false. GenerateReport then
            // runs on the UI thread between BusyState.Begin and End.
            System.Windows.Forms.Application.DoEvents();

            BackgroundWorker waitWorker = new BackgroundWorker();
            waitWorker.DoWork += new DoWorkEventHandler(WaitWhileBusy);
            waitWorker.RunWorkerAsync(false);

            BusyState.Begin();
            GenerateReport(currentWeekSelected, perPlayer, isGuest, dtDu, dtDa, flopTypes, limit, details, baseName);
            BusyState.End();
        }

        private void OnHelpClick(object sender, EventArgs e)
        {

            HelpForm.ShowDialog();
        }

        private void OpenHelpLink(object sender, EventArgs e)
        {
            // Opens the third entry of helpUrls.
            OpenBrowser(helpUrls[2]);
        }

        private void OpenDocumentation(object sender, EventArgs e)
        {
            string strDocumentation = "email=sales@vendor.example&subject=0010LB2.5IP_CheckLicense";
            
            OpenBrowser(strDocumentation);
        }

        private void ShowLicenseInfo(object sender, EventArgs e)
        {
            // License details are shown only for extended licenses.
            if (!AppSettings.IsExtended) return;

            string strLicenseEmail = license.RegistrationInfo["E-mail"];
            string strSerial = this.license.SerialNumber;
            // The e-mail, the raw serial and its Base32 form are joined between four string-table
            // parts to build the address that the viewer opens.
            string base32encodedSerial = SerialCodec.Base32Encode(strSerial);

                // The new 848x523 viewer takes the place of any earlier PreviewForm reference.
                PreviewForm = new HelpViewer();

                PreviewForm.Size = new Size(848, 523);


                PreviewForm.Browser.Navigate(StringTable.GetString(461272) + strLicenseEmail + StringTable.GetString(461394) + strSerial + StringTable.GetString(461414) + base32encodedSerial + StringTable.GetString(461430));
                PreviewForm.Show();
        }

        private void OnEmptyEventHandled(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Update server message check
        /// </summary>
        private void OnUpdateCheckWork(object sender, DoWorkEventArgs e)
        {
            // Passes true, where the manual check passes false. When no update is due it shows
            // nothing, and otherwise it runs the same prompt, updater launch, foreground loop and
            // process kill as OnCheckUpdateClick.
            if (UpdateChecker.IsReminderDue("getupdatecheck", true))
            {
                if (MessageBox.Show("There is a new version of LEAK!@#$ NL2.5 available. Upgrade now?", "CalleDor.5", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {

                    System.Diagnostics.Process p = System.Diagnostics.Process.Start("CepControl.exe", "silent=1 rev=" + currentVersion.ToString());
                    while (Mainf_Limit.GetForegroundWindow() != p.MainWindowHandle)
                    {
                        SetForegroundWindow(p.MainWindowHandle);

                    }
                    Process.GetCurrentProcess().Kill();

                }
            }
        }
	
	}
}
