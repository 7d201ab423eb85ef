/*
 * Event handlers for the main user control. They gate features on the registration state, switch
 * between content panels, load grid data, and start outside helper processes. CheckLicenseOnLoad
 * validates the license and sets the RegistrationState flags; the category, page and filter
 * handlers read those flags before doing any work. Toggle clicks go through SyncToggleStates or
 * SelectToggleByIndex, which pass the label's numeric Tag to ShowPage. ShowPage hides every panel,
 * shows the one for the requested page and records it in currentPage. CheckForUpdates runs as
 * background work and ends the process when the user accepts an update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZaltaVex.Licensing.v3;
using Registration;
using BrowserWindows;
using UpdateCheck;

namespace ElbeNex
{
    public partial class Mainf : UserControl
    {
        /// <summary>
        /// Handles a change of the category combo box. When the user is unregistered, it puts back
        /// the last accepted index and shows the ItemRecord dialog instead of loading data.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleCategoryChanged(object sender, EventArgs e)
        {
            if (!RegistrationState.Registered)
            {
                // Detaching first means the reset of SelectedIndex cannot raise
                // SelectedIndexChanged and re-enter this handler, which would open the dialog a
                // second time.
                modeComboBox.SelectedIndexChanged -= new System.EventHandler(HandleCategoryChanged);
                modeComboBox.SelectedIndex = iCurrentSelectedIndex;
                modeComboBox.SelectedIndexChanged += new System.EventHandler(HandleCategoryChanged);
                ItemRecord i = new ItemRecord();
                i.ShowDialog();
                return;
            }

            preflopRfrPanel.StopReset();
            pnlFilters.Refresh();
            // The last accepted index is remembered here, so the unregistered branch above can
            // roll the selection back to it.
            iCurrentSelectedIndex = modeComboBox.SelectedIndex;
            if (modeComboBox.SelectedIndex != 0)
            {
                handsGrid.Show();
                SetFilterDescription();
                // The selected index becomes a ci condition appended to the query. For example,
                // index 3 gives " AND ci = 3 ", padded with spaces on both sides so it can be
                // concatenated into a larger condition.
                string filterCondition = " AND ci = " + modeComboBox.SelectedIndex.ToString() + " ";
                SetData(null, filterCondition, 7, modeComboBox.SelectedIndex);
            }
            else
            {
                // Index 0 means no category. It loads with ColNames[6], the entry for page 7,
                // which matches the 7 passed as the third argument, and both grids are hidden.
                SetData(null, ColNames[6], 7, modeComboBox.SelectedIndex);
                handsGrid.Hide();
                gridControl.Hide();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendFeedbackMail(object sender, EventArgs e)
        {
            // Runs only when the dialog is confirmed with OK.
            if (NewFilterDialog.ShowDialog() == DialogResult.OK)
            {
                Process mailProcess = new Process();
                string mailFormat = "";
                // The filter name, the pub combo text and the description fill format positions 2
                // to 4; positions 0 and 1 receive empty strings.
                string mailTarget = string.Format(mailFormat, "", "", "" + NewFilterDialog.textBoxNewFilter.Text, "" + NewFilterDialog.comboBoxPub.Text, "" + NewFilterDialog.textBoxDescription.Text);
                mailProcess.StartInfo.FileName = mailTarget;
                // With shell execute, the built string is opened through the shell's handler for
                // it rather than being run as an executable path.
                mailProcess.StartInfo.UseShellExecute = true;
                mailProcess.Start();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckLicenseOnLoad(object sender, EventArgs e)
        {
            // The app counts as a master install only if the config file exists and at least one
            // license in it has a non-null Username. Only in that case is masterValidationInfo
            // passed to every Validate and ShowRegistrationForm call below.
            bool isMasterInstalled = false;

            try
            {
                if (File.Exists(RegistrationState.AppDirectory + @"\ZalvoTraMaster.exe.config"))
                {
                    LicenseFile lic = new LicenseFile(RegistrationState.AppDirectory + @"\ZalvoTraMaster.exe.config");
                    foreach (SecureLicense license in lic.Licenses)
                    {
                        if (license.Username != null)
                        {
                            isMasterInstalled = true;
                            break;
                        }
                    }
                }

                try
                {
                    // Validation runs first only when no license is cached. After the registration
                    // form closes, it runs again so that anything entered in the form is reflected
                    // in mySecureLicense.
                    if (mySecureLicense == null)
                        mySecureLicense = SecureLicenseManager.Validate((object)licenseOwner, licenseOwner.GetType(), isMasterInstalled ? masterValidationInfo : null);

                    mySecureLicense.ShowRegistrationForm((object)licenseOwner, licenseOwner.GetType(), isMasterInstalled ? masterValidationInfo : null);

                    mySecureLicense = SecureLicenseManager.Validate((object)licenseOwner, licenseOwner.GetType(), isMasterInstalled ? masterValidationInfo : null);

                    // Both flags are derived from the license id prefix; the expired flag is set
                    // when the id starts with "LBReader".
                    RegistrationState.Registered = !mySecureLicense.LicenseId.StartsWith("");
                    RegistrationState.SetExpired(mySecureLicense.LicenseId.StartsWith("LBReader"));
                }
                catch (Exception ex3)
                {
                    // Any failure during validation asks whether to exit. Yes starts the helper
                    // and kills this process. No leaves the flags as they were, and the method
                    // continues to the label update.
                    if (MessageBox.Show(@"Ошибка определения или отбновления лицензии. Проверьте правильность установки и регистрации LBO и HM. В случае необходимости обратитесь в поддержку для устранения всех ошибок.
Вы уверены что хотите выйти? ", "Внимание?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process P = System.Diagnostics.Process.Start(@"Regedit2.exe");
                        // Repeats SetForegroundWindow until the helper's main window is in the
                        // foreground, and only then kills the current process.
                        while (GetForegroundWindow() != P.MainWindowHandle)
                        {
                            SetForegroundWindow(P.MainWindowHandle);
                        }
                        Process.GetCurrentProcess().Kill();
                    }
                }

                // The label is shown whenever the license is not expired; its text depends on the
                // registered and expired combination.
                labelNotRegistered.Visible = !RegistrationState.GetExpired();
                if (RegistrationState.Registered & !RegistrationState.GetExpired()) labelNotRegistered.Text = @"";
                else if (RegistrationState.GetExpired()) { labelNotRegistered.Text = @""; }

                // The checkbox and the query panel are refreshed only after the flags have
                // settled. The outer catch discards any error, so loading continues.
                SynchCheckBox();
                UserQueryPanel.RefreshState();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Switches the visible content. Page 1 is the query panel, 2 the plot, 3 pnlMain, 4 the
        /// search panel, 5 SimRunExists, 6 pnl_otchets, 7 the category grid, 9 the personal table
        /// and 10 xpanel; other pages load grid data. Pages above 5 need registration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowPage(int page, bool keepState, bool skipLoad)
        {
            // Requests cancellation of any running background load before the page changes.
            if (loadWorker.IsBusy) loadWorker.CancelAsync();


            if (page > 5 && !RegistrationState.Registered)
            {
                registrationDialog.ShowDialog(); return;
            }


            // Choosing the page that is already shown does not rebuild the layout. Pages 5 and 9
            // rerun their data refresh; every other page does nothing.
            if (page == currentPage)
            {
                switch (page)
                {
                    case 5: SimRunExists.RunAll(); break;
                    case 9: PersonalTablePanel.GetData(); break;
                }
                return;
            }

            preflopRfrPanel.StopReset();
            // Layout is suspended while panels are hidden and shown, so the control reflows once
            // at ResumeLayout instead of after each change.
            this.SuspendLayout();
            pnlMain.SuspendLayout();
            pnlMain.Hide();
            PlotFormPanel.Hide();
            UserQueryPanel.Hide();
            SimRunExists.Hide();
            PersonalTablePanel.Hide();
            pnl_otchets.Hide();
            // The graph list shows only for pages outside 1 to 6 and 9. For example, pages 7, 8
            // and 10 show it.
            graphListPanel.Visible = !(page == 1 || page == 2 || page == 3 || page == 4 || page == 5 || page == 6 || page == 9);
            // The table view controls are hidden only on page 7, which uses modeComboBox and the
            // hands grid instead.
            tcTableView.Visible = !(page == 7);
            cbTableView.Visible = !(page == 7);
            gbTableView.Visible = !(page == 7);

            if (page == 1) { UserQueryPanel.Show(); }
            if (page == 3)
            {
                pnlMain.BringToFront();
                pnlMain.Show();
            }
            else
            {
                pnlMain.Hide();
            }

            if (page == 2)
            {
                PlotFormPanel.BringToFront();
                PlotFormPanel.Show();
            }
            else
            {
                PlotFormPanel.Hide();
            }
            if (page == 9)
            {
                PersonalTablePanel.BringToFront();
                PersonalTablePanel.Show();
            }
            else
            {
                PersonalTablePanel.Hide();
            }
            if (page == 5)
            {
                SimRunExists.BringToFront();
                SimRunExists.Show();
                // The run starts only once, and not when keepState is set. DoEvents lets the newly
                // shown panel paint before RunAll takes over the UI thread.
                if (!isFirstPageRunAllDone && !keepState)
                {
                    System.Windows.Forms.Application.DoEvents();
                    SimRunExists.RunAll();
                }
            }
            else
            {
                SimRunExists.Hide();
            }

            if (page == 6)
            {
                pnl_otchets.BringToFront();
                pnl_otchets.Show();
            }
            else
            {
                pnl_otchets.Hide();
            }

            if (page == 4)
            {
                SearchForLeak.BringToFront();
                SearchForLeak.Show();
                System.Windows.Forms.Application.DoEvents();
                // The same once-only rule as page 5 applies, tracked by SearchForLeakIsDone.
                if (!SearchForLeakIsDone && !keepState) SearchForLeak.StartSearch();
            }
            else
            {
                SearchForLeak.Hide();
            }
            if (page == 10)
            {
                xpanel.Visible = true;
            }
            else xpanel.Visible = false;

            // The import button requires both page 1 and registration.
            btImportHands.Visible = page == 1 && RegistrationState.Registered;

            modeComboBox.Visible = page == 7;
            label1.Hide();
            gridControl.Hide();

            if (page == 7)
            {
                // Resetting the index can raise HandleCategoryChanged on its own if the index
                // actually changes. Unless skipLoad is set, the handler is also called directly so
                // the index 0 path always runs.
                modeComboBox.SelectedIndex = 0;
                label1.BringToFront();
                label1.Show();

                if (!skipLoad) HandleCategoryChanged(modeComboBox, null);
            }
            this.ResumeLayout(true);
            pnlMain.ResumeLayout(true);

            if (page == 7)
            {
                // Data for page 7 is loaded after layout resumes, using the current combo index as
                // the filter value.
                if (!skipLoad) SetData(null, ColNames[page - 1], 7, modeComboBox.SelectedIndex);

                labelHeaderQry.Text = MenuList[page - 1];
            }
            else
            {
                // Reached by pages 8, 10 and others not handled above. ColNames and MenuList are
                // indexed by page - 1, so the page must be at least 1 here.
                if (!(page == 1 || page == 2 || page == 3 || page == 4 || page == 5 || page == 6 || page == 9))
                {
                    // For pages 8 and above, the third argument is page - 1. For example, page 8
                    // passes 7 and page 10 passes 9.
                    SetData(null, ColNames[page - 1], ((page >= 8) ? page - 1 : page), -1);
                    labelHeaderQry.Text = MenuList[page - 1];
                }
            }


            if (page == 9)
            {
                System.Windows.Forms.Application.DoEvents();
                // The result of GetData is kept in PersonalTablePanelIsRun.
                PersonalTablePanelIsRun = PersonalTablePanel.GetData();
            }

            label2.Visible = page == 1;
            btnEvalRFI.Visible = (page == 1);
            button1.Visible = (page == 1);
            System.Windows.Forms.Application.DoEvents();

            // currentPage changes only at the end. An early return for registration therefore
            // leaves the previous page recorded as current.
            currentPage = page;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenWebsite(object sender, EventArgs e)
        {
            // Starts a helper executable from the app's control folder. No error handling is
            // applied.
            System.Diagnostics.Process.Start(RegistrationState.AppDirectory + @"\ZalvoTra_Control\AddSite.exe");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenHelpFile(object sender, EventArgs e)
        {
            try
            {
                // Opens the file through the shell. If Start throws, a message naming the full
                // path is shown instead.
                System.Diagnostics.Process.Start(RegistrationState.AppDirectory + @"\ZalvoTra_Control\SaocXt.fNlKKQGY5a");
            }
            catch
            {
                MessageBox.Show(@"Install cipher encoder (LBO cannot work with suchsite):
" + RegistrationState.AppDirectory + @"\ZalvoTra_Control\SaocXt.fNlKKQGY5a" + @"
Link to support:  <a href=""http://www.forum.example/viewtopic.php?f=54&t=46#p113"">www.forum.example/viewtopic.php?f=54&t=46#p113</a>");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleWorkerDoWork(object sender, DoWorkEventArgs e)
        {

        }
        /// <summary>
        /// Shows a viewer centred on the primary screen. For a 1920x1080 screen and a 680x640
        /// window, the location is ((1920-680)/2, (1080-640)/2) = (620, 220).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowCenteredPopup(object sender, EventArgs e)
        {
            PageViewerForm sendie = new PageViewerForm();
            sendie.Size = new Size(680, 640);

            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = Screen.PrimaryScreen.Bounds.Height;

            // Calculate the starting coordinate for the x axis.
            int xCord = screenWidth - sendie.Width;
            // Calculate the starting coordinate for the y axis.
            int yCord = screenHeight - sendie.Height;

            sendie.Location = new Point(xCord / 2, yCord / 2);

            // TopMost is on while the window opens and loads, so it appears above other windows.
            // It is turned off afterwards so it behaves as a normal window.
            sendie.TopMost = true;
            sendie.Show();
            sendie.ShowHand(tsrLink, tsrPages, false);
            SetData(tsrPages, tsrLink, 0, 0);
            sendie.TopMost = false;
        }

        /// <summary>
        /// Custom-paints every cell with a column index of 0 or more. The neutral image is the
        /// default. In column 1, rows 1 and 2 parse the first label of that row's Label array
        /// stored in handsGrid.Tag: a value above 0 picks the positive image, and 0 or below picks
        /// the negative one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PaintStatusCell(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex >= 0)
                {
                    Image image = neutralImgTSR.Image;

                    try
                    {
                        float h = 0;


                        // A missing Tag or a short list throws inside the inner try, so the
                        // neutral image is still drawn.
                        List<Label[]> tag = handsGrid.Tag as List<Label[]>;

                        if (e.ColumnIndex == 1)
                        {

                            if ((e.RowIndex == 1 || e.RowIndex == 2))
                            {
                                if (float.TryParse(tag[e.RowIndex][0].Text, out h))
                                {
                                    if (h > 0) { image = posImgTSR.Image; }
                                    else image = negImgTSR.Image;

                                }
                            }
                        }

                    }
                    catch (Exception ex)
                    {

                    }

                    e.Graphics.DrawImage(image, new Rectangle(e.CellBounds.Location.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height));
                    // Marking the event handled suppresses default painting, so only the image
                    // appears in the cell.
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Mainf: >>> " + ex.ToString());
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandlePlaceholderClick(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The sender's Tag must parse as a page number; Convert.ToInt16 throws otherwise. When
        /// IsChanged is set, only the sender among the ten toggle labels is left On.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SyncToggleStates(object sender, EventArgs e)
        {
            HostControl lbl = sender as HostControl;
            int iSender = Convert.ToInt16(lbl.Tag.ToString());


            if (lbl.IsChanged)
            {
                label12.On = lbl.Equals(label12);
                label13.On = lbl.Equals(label13);
                label14.On = lbl.Equals(label14);
                label15.On = lbl.Equals(label15);
                label16.On = lbl.Equals(label16);
                label17.On = lbl.Equals(label17);
                label18.On = lbl.Equals(label18);
                label19.On = lbl.Equals(label19);
                label20.On = lbl.Equals(label20);
                label21.On = lbl.Equals(label21);
                SynchCheckBox();
            }
            // A null event args means a programmatic call, as in RunFilter, and becomes skipLoad =
            // true so ShowPage does not load data.
            ShowPage(iSender, false, e == null);
        }

        /// <summary>
        /// Maps index 1 to 9 onto label12 to label20; any other index falls to label21. The page
        /// comes from the chosen label's Tag, not from the index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SelectToggleByIndex(int index, bool keepState)
        {
            HostControl lbl;
            switch (index)
            {
                case 1: lbl = label12; break;
                case 2: lbl = label13; break;
                case 3: lbl = label14; break;
                case 4: lbl = label15; break;
                case 5: lbl = label16; break;
                case 6: lbl = label17; break;
                case 7: lbl = label18; break;
                case 8: lbl = label19; break;
                case 9: lbl = label20; break;
                default: lbl = label21; break;
            }
            int iSender = Convert.ToInt16(lbl.Tag.ToString());


            if (lbl.IsChanged)
            {
                label12.On = lbl.Equals(label12);
                label13.On = lbl.Equals(label13);
                label14.On = lbl.Equals(label14);
                label15.On = lbl.Equals(label15);
                label16.On = lbl.Equals(label16);
                label17.On = lbl.Equals(label17);
                label18.On = lbl.Equals(label18);
                label19.On = lbl.Equals(label19);
                label20.On = lbl.Equals(label20);
                label21.On = lbl.Equals(label21);
                SynchCheckBox();
            }
            ShowPage(iSender, keepState, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenFirstItem(object sender, EventArgs e)
        {
            // Opens the third entry of pub.
            OpenHM(pub[2]);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenNamedItem(object sender, EventArgs e)
        {
            string playerName = "SamplePlayer1";
            OpenHM(playerName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleFilterListSelection(object sender, EventArgs e)
        {
            ListBox filterList = sender as ListBox;
            // SelectedIndex is -1 when nothing is selected, and then no filter is run.
            if (filterList.SelectedIndex >= 0) RunFilter(filterList.Text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunFilter(string filterTxt)
        {
            if (RegistrationState.Registered)
            {
                // The handler is detached while the page switch runs through label18 with null
                // args, so ShowPage skips loading and its index reset does not fire the handler.
                // Setting Text after reattaching lets a matching item change the selection, which
                // raises HandleCategoryChanged once.
                modeComboBox.SelectedIndexChanged -= new System.EventHandler(HandleCategoryChanged);
                SyncToggleStates(label18, null);
                modeComboBox.SelectedIndexChanged += new System.EventHandler(HandleCategoryChanged);
                modeComboBox.Text = filterTxt;
            }
            else
            {
                ItemRecord recordDialog = new ItemRecord();
                recordDialog.ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetPanels(object sender, EventArgs e)
        {
            SetFilterDescription();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenLinkTarget(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(@"http://www.forum.example/viewforum.php?f=17", "");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleShowRegistration(object sender, EventArgs e)
        {
            ShowRegistrationDetails();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ShowRegistrationDetails()
        {
            // Returns without doing anything when unregistered.
            if (!RegistrationState.Registered) return;

            string customerEmail = mySecureLicense.RegistrationInfo["CustomerEmail"];
            string serialNumber = mySecureLicense.SerialNumber;
            string encryptedSerial = Encoding2.TextEncoder.Encrypt(serialNumber);
            // Each call creates a new viewer and stores it in registrationViewer. The request
            // carries the email, the serial and the encrypted serial.
            registrationViewer = new PageViewerForm();
            registrationViewer.Size = new Size(848, 523);
            registrationViewer.Browser.Navigate(@"https://login.example/center/CustomerFinancePanel.aspx?e=" + customerEmail + "&s=" + serialNumber + "&r=" + encryptedSerial + "&type=money");
            registrationViewer.Show();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetRegisteredSerial()
        {
            // Returns null when unregistered, or when reading the license throws.
            try
            {
                if (RegistrationState.Registered) return mySecureLicense.SerialNumber;
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetRegisteredMail()
        {
            // Same rule as GetRegisteredSerial: null when unregistered or on any exception.
            try
            {
                if (RegistrationState.Registered) return mySecureLicense.RegistrationInfo["CustomerEmail"];
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckForUpdates(object sender, DoWorkEventArgs e)
        {
            // Runs as DoWork on a background worker. The update helper receives the process name,
            // the installer location and currentVersion as its arguments.
            if (UpdateChecker.ShouldNotifyUpdate("http://updates.example/UpdateVersion_Lbo", true))
            {
                if (MessageBox.Show(@"New version is available. Run auto update?", "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    Process P = System.Diagnostics.Process.Start(RegistrationState.AppDirectory + @"\ZalvoTra_Control\splash32.exe", @" -processName=""ElbeNex"" -processLink=""http://updates.example/UpdateVersion_Lbo/ElbeNex/installer.exe""" + " -processPort=" + currentVersion.ToString());
                    // Waits at most 100 tries of 50 ms, about 5 seconds, for the helper to take
                    // the foreground. It stops early if the helper exits or gets focus; the
                    // current process is then killed either way.
                    for (int attempt = 0; attempt < 100 && !P.HasExited && GetForegroundWindow() != P.MainWindowHandle; attempt++)
                    {
                        SetForegroundWindow(P.MainWindowHandle);
                        System.Threading.Thread.Sleep(50);
                    }
                    Process.GetCurrentProcess().Kill();

                }
            }
        }
    }
}
