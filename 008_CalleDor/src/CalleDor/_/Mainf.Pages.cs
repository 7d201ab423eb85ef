/*
 * Drives a Windows Forms user control that switches between numbered pages, fills a report grid
 * and stat labels from query results, and handles license checks, a feedback mail and external
 * pages. A checked period link calls ShowPage, which hides every panel and shows the one for the
 * requested page. For page 7, ShowPage calls OnReportSelected, which responds to the options combo
 * box. ShowResults turns a query into grid rows and label pairs. The shared fields pageNumber,
 * selectedIndex and secureLicense carry state between calls, so a repeated request for the current
 * page only reloads data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Config;
using ZaltaVex.Licensing.v3;
using LicenseState;
using Locale;
using PatchToolkit;
using StringLookup;

namespace CalleDor._
{
    public partial class Mainf : UserControl
    {
        /// <summary>
        /// Selects entry filterIndex - 1 from the list MeasurementRecord.BuildQueries returns, so
        /// filterIndex is 1-based: filterIndex 1 picks the first query and 0 would throw. Totals
        /// always load; per-hand rows load only when fromQuery is false.
        /// </summary>
        internal void ShowResults(bool fromQuery, ReportFilter options, string player_screen_name, int filterIndex, bool limit, bool tablesFilter, bool gamesFilter, bool tournamentsFilter, DateTime startdate, DateTime enddate)
        {
            // Tag must hold at least eight Label pairs: element 0 shows the raw value and element
            // 1 its difference from a coefficient table. If Tag holds another type, the cast
            // yields null.
            List<Label[]> _lblStats = detailsGrid.Tag as List<Label[]>;


            Logger.Info(StringTable.Get(256826));
            string theQuery = MeasurementRecord.BuildQueries(options, player_screen_name, tournamentsFilter, startdate, enddate)[filterIndex - 1];
            
            // limit takes precedence, so gamesFilter is ignored whenever limit is true.
            if (limit)
                theQuery += tablesFilter ? StringTable.Get(256958) : StringTable.Get(256868);
            else if (gamesFilter)
                theQuery += StringTable.Get(257048);
            // When Postgres is not in use, a fixed substring is removed from the query text.
            if (!LicenseManager.UsesPostgres())
                theQuery = theQuery.Replace(StringTable.Get(257140), "");

            List<MeasurementRecord> handModels = new List<MeasurementRecord>();
            List<MeasurementRecord> totalHandModels = new List<MeasurementRecord>();

            // If the first Load throws, totalHandModels stays the empty list and the else branch
            // clears the labels. If only the second throws, the stats still fill but the grid
            // stays empty.
            try
            {                
                totalHandModels = MeasurementRecord.Load(theQuery);
                if (!fromQuery)
                    handModels = MeasurementRecord.Load(theQuery + StringTable.Get(257154));                 
            }
            catch (Exception)
            {                
            }

            if (totalHandModels.Count > 0)
            {               
                reportService.Rows.Clear();
                // With fromQuery true, handModels is never loaded, so the grid is cleared and left
                // empty.
                for (int i = 0; i < handModels.Count; i++)
                {
                    MeasurementRecord hh = handModels[i];
                    int index = reportService.Rows.Add(hh.hand, hh.VPIP, hh.PFR_NOLIMPS);
                    reportService.Rows[index].Tag = hh;
                    // A negative PFR_NOLIMPS colours the row red; zero or positive colours it
                    // green.
                    reportService.Rows[index].DefaultCellStyle.BackColor = hh.PFR_NOLIMPS < 0 ? Color.FromArgb(247, 143, 143) : Color.FromArgb(170, 215, 189);

                    reportService.Rows[index].Height = 30;
                }
                if (!fromQuery)
                    reportService.Show();

                // Only the first total record feeds the labels.
                MeasurementRecord lhm = totalHandModels[0];
                // Paired with RestoreLocale below, so the formatting here and the double.Parse in
                // the loop use the same culture. An exception in between skips the restore.
                CultureHelper.ApplyLocaleOverride();
                _lblStats[0][0].Text = "" + lhm.BB100;
                _lblStats[1][0].Text = "" + lhm.PFR_NOLIMPS;
                _lblStats[2][0].Text = "" + lhm.f_3BET_PRE_FACING;
                _lblStats[3][0].Text = "" + lhm.STEALING;
                _lblStats[4][0].Text = "" + lhm.FOLD_TO_STEAL;
                _lblStats[5][0].Text = "" + lhm.FOLD_TO_R_CHECK;
                _lblStats[6][0].Text = "" + lhm.FLOP_C_BET;
                _lblStats[7][0].Text = "" + lhm.BB_BLIND;

                // Rows 2 to 6 subtract a table value taken from row filterIndex - 1. The primary
                // table is used when limit is set or options.IsAll is true, otherwise the
                // secondary one. The columns read are 0, 1, 2, 3 and 5. Example: 7.456 minus 5.0
                // gives 2.456, which rounds to 2.46.
                _lblStats[2][1].Text = "" + Math.Round(lhm.f_3BET_PRE_FACING - (limit || (options != null && options.IsAll) ? PatchResources.PrimaryCoefficientTable : PatchResources.SecondaryCoefficientTable)[filterIndex - 1, 0], 2);
                _lblStats[3][1].Text = "" + Math.Round(lhm.STEALING - (limit || (options != null && options.IsAll) ? PatchResources.PrimaryCoefficientTable : PatchResources.SecondaryCoefficientTable)[filterIndex - 1, 1], 2);
                _lblStats[4][1].Text = "" + Math.Round(lhm.FOLD_TO_STEAL - (limit || (options != null && options.IsAll) ? PatchResources.PrimaryCoefficientTable : PatchResources.SecondaryCoefficientTable)[filterIndex - 1, 2], 2);
                _lblStats[5][1].Text = "" + Math.Round(lhm.FOLD_TO_R_CHECK - (limit || (options != null && options.IsAll) ? PatchResources.PrimaryCoefficientTable : PatchResources.SecondaryCoefficientTable)[filterIndex - 1, 3], 2);
                _lblStats[6][1].Text = "" + Math.Round(lhm.FLOP_C_BET - (limit || (options != null && options.IsAll) ? PatchResources.PrimaryCoefficientTable : PatchResources.SecondaryCoefficientTable)[filterIndex - 1, 5], 2);
                // Row 7 shows a fixed string instead of a computed difference.
                _lblStats[7][1].Text = StringTable.Get(257396);
                
                // Covers exactly the rows with computed differences. The text is parsed before the
                // prefix is added to positive values, so the prefix never reaches double.Parse.
                // Zero is black, negative dark red, positive dark green.
                for (int i = 2; i <= 6; i++)
                {
                    double r = double.Parse(_lblStats[i][1].Text);
                    _lblStats[i][1].ForeColor = r == 0 ? Color.Black : r < 0 ? Color.DarkRed : Color.DarkGreen;
                    if (r > 0) _lblStats[i][1].Text = StringTable.Get(257402) + _lblStats[i][1].Text;
                }
                CultureHelper.RestoreLocale();

                // The scanner gets the current combo index, four stats and an empty list. BB100 is
                // set separately before the static SetData call.
                MemoryLeakScanner rdc = new MemoryLeakScanner(optionsComboBox.SelectedIndex, lhm.PFR_NOLIMPS, lhm.f_3BET_PRE_FACING, lhm.BB_BLIND, lhm.FLOP_C_BET, new List<MeasurementRecord>());
                rdc.BB100 = lhm.BB100;
                MemoryLeakScanner.SetData(rdc, limit, options);

                // Switches tabs only for interactive calls, not for query-driven ones.
                if (!fromQuery) AppSettings.ActivityLog.SwitchTabs(false, 7);
            }
            else
            {
                // With no totals, every label pair gets placeholder texts, difference colours
                // reset to black and the grid is hidden.
                foreach (Label[] ls in _lblStats)
                {
                    ls[0].Text = StringTable.Get(257408);
                    ls[1].Text = StringTable.Get(257414);
                    ls[1].ForeColor = Color.Black;
                }
                reportService.Hide();
            }
            detailsGrid.Refresh();
            // The cursor is reset to the default in both branches.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// For unregistered users, the handler is detached while the previous selectedIndex is
        /// restored, so the assignment cannot re-enter this method; it is then reattached and the
        /// registration dialog opens. Registered users have the index recorded; index 0 hides both
        /// grids and shows general help.
        /// </summary>
        private void OnReportSelected(object sender, EventArgs e)
        {

            if (!LicenseManager.Registered)
            {
                optionsComboBox.SelectedIndexChanged -= new EventHandler(OnReportSelected);
                optionsComboBox.SelectedIndex = selectedIndex;
                optionsComboBox.SelectedIndexChanged += new EventHandler(OnReportSelected);
                RegistrationDialog regForm = new RegistrationDialog();
                regForm.ShowDialog();
            }
            else
            {
                reportHeader.Refresh();
                selectedIndex = optionsComboBox.SelectedIndex;
                if (optionsComboBox.SelectedIndex != 0)
                {
                    detailsGrid.Show();
                    RefreshSelection();
                    string description = BuildReportKey(optionsComboBox.SelectedIndex);
                    ReportStatus(null, description, 7, optionsComboBox.SelectedIndex);
                }
                else
                {
                    // helpTexts[6] is the entry ShowPage uses for page 7, since it indexes by page
                    // - 1.
                    ReportStatus(null, helpTexts[6], 7, optionsComboBox.SelectedIndex);
                    detailsGrid.Hide();
                    reportService.Hide();
                }
            }
        }

        /// <summary>
        /// Wraps the index in two lookup strings; index 3 yields prefix + "3" + suffix.
        /// </summary>
        internal static string BuildReportKey(int index)
        {
            return StringTable.Get(257440) + index + StringTable.Get(257530);
        }

        /// <summary>
        /// Acts only when the dialog returns OK. The three user fields go through
        /// Uri.EscapeDataString so spaces or ampersands cannot break the URI. UseShellExecute lets
        /// the shell pass the string to its registered handler.
        /// </summary>
        private void SendFeedbackMail(object sender, EventArgs e)
        {
            if (stepController.ShowDialog() == DialogResult.OK)
            {
                Process process = new Process();
                
                string mailTo = string.Format(StringTable.Get(257620),
                    StringTable.Get(257722),
                    StringTable.Get(257776),
                    StringTable.Get(257848) + Uri.EscapeDataString(stepController.subjectTextBox.Text),
                    StringTable.Get(257866) + Uri.EscapeDataString(stepController.messageTextBox.Text),
                    StringTable.Get(257884) + Uri.EscapeDataString(stepController.senderTextBox.Text));

                process.StartInfo.FileName = mailTo;
                process.StartInfo.UseShellExecute = true;

                process.Start();
            }
        }

        /// <summary>
        /// Checks the license file for any license with a username. If one exists,
        /// validationRequest is passed to every validation call; otherwise null is passed.
        /// </summary>
        private void CheckLicense(object sender, EventArgs e)
        {
            try
            {       
                bool userCreated = false;
                if (File.Exists(LicenseManager.AppPath + StringTable.Get(257906)))
                {
                    LicenseFile licFile = new LicenseFile(LicenseManager.AppPath + StringTable.Get(257948));
                    foreach (SecureLicense lic in licFile.Licenses)
                    {
                        if (lic.Username != null)
                        {
                            userCreated = true;
                            break;
                        }
                    }
                }
                try
                {
                    // secureLicense is cached across calls and validated before the form only the
                    // first time. It is validated again after the form so that changes made there
                    // are picked up. Registered and trial status both come from prefixes of
                    // LicenseId.
                    if (secureLicense == null)
                    {
                        secureLicense = SecureLicenseManager.Validate(activationClient, activationClient.GetType(), userCreated ? validationRequest : null);
                    }
                    secureLicense.ShowRegistrationForm(activationClient, activationClient.GetType(), userCreated ? validationRequest : null);
                    secureLicense = SecureLicenseManager.Validate(activationClient, activationClient.GetType(), userCreated ? validationRequest : null);
                    LicenseManager.Registered = !secureLicense.LicenseId.StartsWith(StringTable.Get(257990));
                    LicenseManager.SetTrial(secureLicense.LicenseId.StartsWith(StringTable.Get(258000)));
                }
                catch (Exception)
                {
                    // On failure, a Yes answer starts another process, keeps calling ShowWindow
                    // until that process's window is in the foreground, then kills this process. A
                    // No answer continues to the label update.
                    if (MessageBox.Show(StringTable.Get(258010), StringTable.Get(258360), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process xprocess = Process.Start(StringTable.Get(258442));
                        while (GetForegroundWindow() != xprocess.MainWindowHandle)
                        {
                            WindowHelper.ShowWindow(xprocess.MainWindowHandle);
                        }
                        Process.GetCurrentProcess().Kill();

                    }
                }

                // The label is visible only while not activated. It gets text when registered but
                // not activated and is cleared when activated. Otherwise its text is left as it
                // was.
                optionsLabel.Visible = !LicenseManager.IsActivated();
                if (LicenseManager.Registered & !LicenseManager.IsActivated())
                    optionsLabel.Text = StringTable.Get(258532);
                else if (LicenseManager.IsActivated())
                {
                    optionsLabel.Text = "";
                }
                // Exceptions here are also caught by the outer handler and ignored.
                SetControlsEnabled();
                trackingService.Reload();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Page numbers are 1-based. Unregistered users asking for a page above 5 get the
        /// scanOptions dialog, and pageNumber does not change. Asking for the current page only
        /// reloads pages 5 or 9. Any other request rebuilds the visible panels.
        /// </summary>
        private void ShowPage(int page, bool skipLoad, bool skipReport)
        {
            // CancelAsync only requests cancellation, so the worker may still be running during
            // the steps below.
            if (backgroundWorker.IsBusy)
                backgroundWorker.CancelAsync();

            if (page > 5 && !LicenseManager.Registered)
            {
                scanOptions.ShowDialog();
            }
            else if (page == pageNumber)
            {
                if (page == 5)
                    playerSecondary.LoadData();
                else if (page == 9)
                    analysisPanel.LoadData();
            }
            else
            {
                wizardStep.Reset();
                // Layout is suspended on both this control and playerPrimary and resumed further
                // down, so the many visibility changes cause a single layout pass.
                this.SuspendLayout();
                playerPrimary.SuspendLayout();
                SetSidebarVisible(false);
                playerPrimary.Hide();
                exportService.Hide();
                trackingService.Hide();
                playerSecondary.Hide();
                analysisPanel.Hide();
                dataProvider.Hide();
                step8Control.Hide();

                // The filter group is visible on page 7 and for numbers outside 1 to 9; the period
                // controls are hidden only on page 7.
                filterGroupPanel.Visible = page == 7 || page < 1 || page > 9;
                periodLabel.Visible = page != 7;
                periodPanel.Visible = page != 7;
                fontTemplate.Visible = page != 7;

                if (page == 1)
                    trackingService.Show();

                SetSidebarVisible(false);

                if (page == 3)
                {
                    playerPrimary.BringToFront();
                    playerPrimary.Show();
                }
                else
                    playerPrimary.Hide();

                if (page == 2)
                {
                    exportService.BringToFront();
                    exportService.Show();
                }
                else
                    exportService.Hide();

                if (page == 9)
                {
                    analysisPanel.BringToFront();
                    analysisPanel.Show();
                }
                else
                    analysisPanel.Hide();

                if (page == 5)
                {
                    playerSecondary.BringToFront();
                    playerSecondary.Show();
                    // DoEvents lets the panel paint before the load. The load is skipped when
                    // isCancelled or skipLoad is set.
                    if (!isCancelled && !skipLoad)
                    {
                        Application.DoEvents();
                        playerSecondary.LoadData();
                    }
                }
                else
                    playerSecondary.Hide();

                if (page == 6)
                {
                    dataProvider.BringToFront();
                    dataProvider.Show();
                }
                else
                    dataProvider.Hide();

                if (page == 8)
                {
                    step8Control.BringToFront();
                    step8Control.Show();
                }
                else
                    step8Control.Hide();

                if (page == 4)
                {
                    playerTertiary.BringToFront();
                    playerTertiary.Show();
                    // Unlike page 5, DoEvents runs even when the load is skipped; the load depends
                    // on isCompleted rather than isCancelled.
                    Application.DoEvents();
                    if (!isCompleted && !skipLoad)
                        playerTertiary.LoadData();
                }
                else
                    playerTertiary.Hide();

                configureButton.Visible = page == 10;
                // The advanced button also requires registration, and so does the leak options
                // button on page 1.
                configureAdvancedButton.Visible = LicenseManager.Registered && page == 10;
                leakOptionsButton.Visible = page == 1 && LicenseManager.Registered;
                optionsComboBox.Visible = page == 7;
                finishPanel.Hide();
                reportService.Hide();

                if (page == 7)
                {
                    // Setting SelectedIndex raises SelectedIndexChanged, and so OnReportSelected,
                    // when the index actually changes. The explicit call below runs only when
                    // skipReport is false.
                    optionsComboBox.SelectedIndex = 0;
                    finishPanel.BringToFront();
                    finishPanel.Show();
                    if (!skipReport)
                        OnReportSelected(optionsComboBox, null);
                }

                this.ResumeLayout(true);
                playerPrimary.ResumeLayout(true);

                // Page 7 passes the combo index. Pages 8 to 10 pass page - 1 as the section number
                // and other pages pass the page itself, always with -1.
                if (page == 7)
                {
                    if (!skipReport)
                        ReportStatus(null, helpTexts[page - 1], 7, optionsComboBox.SelectedIndex);
                }
                else if (page >= 1 && page <= 10)
                {
                    // helpTexts is indexed by page - 1, and SetStatusText does the same with
                    // BuildMessageArray. Page numbers are therefore 1-based, and only pages 1 to 10
                    // reach this call.
                    ReportStatus(null, helpTexts[page - 1], page >= 8 ? page - 1 : page, -1);
                }

                // Runs for every rebuilt page, so page must be at least 1 and within the message
                // array.
                SetStatusText(page);

                if (page == 9)
                {
                    Application.DoEvents();
                    // isBusy takes the value LoadData returns.
                    isBusy = analysisPanel.LoadData();
                }

                leakFinderLabel.Visible = page == 1;
                radarButton.Visible = page == 1;
                leakFinderPicture.Visible = page == 1;
                Application.DoEvents();

                // Stored last; the same-page check at entry compares against it.
                pageNumber = page;
            }
        }

        private void SetStatusText(int page)
        {
            // Example: page 3 shows array element 2.
            lbl_sections.Text = BuildMessageArray()[page - 1];
        }

        private void OpenWebsite(object sender, EventArgs e)
        {
            // Unlike OpenSupportPage, a failed start is not caught here.
            Process.Start(LicenseManager.AppPath + StringTable.Get(258598));
        }

        private void OpenSupportPage(object sender, EventArgs e)
        {
            try
            {
                Process.Start(LicenseManager.AppPath + StringTable.Get(258686));
            }
            catch
            {
                // The message includes AppPath so the user can see the folder that was searched.
                MessageBox.Show(StringTable.Get(258774) + LicenseManager.AppPath +
                          StringTable.Get(258822));
            }
        }

        /// <summary>
        /// Centres a 680 by 640 window on the primary screen: on a 1920 by 1080 screen, it is
        /// placed at (620, 220). TopMost is on while the window is shown and loaded, then turned
        /// off, so the window appears in front without staying on top.
        /// </summary>
        private void ShowPreviewWindow(object sender, EventArgs e)
        {
            BrowserForm gg = new BrowserForm();
            gg.Size = new System.Drawing.Size(680, 640);

            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;
            int controlWidth = gg.Width;
            int controlHeight = gg.Height;
            int controlX = screenWidth - controlWidth;
            int controlY = screenHeight - controlHeight;            
            gg.Location = new System.Drawing.Point(
                controlX / 2, controlY / 2);
            gg.TopMost = true;
            gg.Show();
            gg.LoadPage(searchText, filterText, false);
            ReportStatus(filterText, searchText, 0, 0);
            gg.TopMost = false;
        }

        /// <summary>
        /// Switches all eight sidebar controls together.
        /// </summary>
        private void SetSidebarVisible(bool show)
        {
            sidebarTitle.Visible = show;
            summaryPanel.Visible = show;
            sidebarRanges.Visible = show;
            sidebarStats.Visible = show;
            helpButton.Visible = show;
            resultsGrid.Visible = show;
            sidebarIcon.Visible = show;
            sidebarCaption.Visible = show;
        }

        private void OnPlaceholderClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// link.Tag must hold the page number as numeric text, or Convert.ToInt16 throws. When the
        /// sender is checked, only its On flag is set among the ten links. ShowPage runs either
        /// way, and a call with null event args, meaning a call from code, passes skipReport as
        /// true.
        /// </summary>
        private void OnPeriodRadioChanged(object sender, EventArgs e)
        {
            LinkControl link = sender as LinkControl;
            int page = Convert.ToInt16(link.Tag.ToString());
            if (link.Checked)
            {
                pageLink1.On = link.Equals(pageLink1);
                pageLink2.On = link.Equals(pageLink2);
                pageLink3.On = link.Equals(pageLink3);
                pageLink4.On = link.Equals(pageLink4);
                pageLink5.On = link.Equals(pageLink5);
                pageLink6.On = link.Equals(pageLink6);
                pageLink7.On = link.Equals(pageLink7);
                pageLink8.On = link.Equals(pageLink8);
                pageLink9.On = link.Equals(pageLink9);
                pageLink10.On = link.Equals(pageLink10);
                SetControlsEnabled();
            }
            ShowPage(page, false, e == null);
        }
    }
}
