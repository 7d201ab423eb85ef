using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using ZedGraph;
using Locale;
using StringLookup;
using Formatting;
using Diagnostics2;
using LicenseState;
using CalleDor.Main;
using CalleDor.AboutDialogs;
using PokerHandHistory;
using DataAccess2;
using Startup;

namespace CalleDor._
{
    public partial class Mainf : System.Windows.Forms.UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeZalvoTra()
        {
            if (!DesignTimeGuard.CanRun(this))
                return;
            ProductName = StringTable.Get(253236);
            try
            {
                CultureHelper.ReadSystemLocale();

                CultureHelper.ApplyLocaleOverride();
                Logger.AppendToLogFile(StringTable.Get(253280) + currentVersion, false);
                Logger.Log(StringTable.Get(253312) + LicenseManager.GetLicenseText() + StringTable.Get(253336) + LicenseManager.GetLicenseValue().ToString());
                DoubleBuffered = true;
                playerPrimary.Owner = this;
                Control.CheckForIllegalCrossThreadCalls = false;
                int screenHeight = SystemInformation.VirtualScreen.Size.Height;
                helpLink.Tag = "";
                statusLink.Tag = "";

                optionsPanel.Top = optionsFrame.Top + 5;
                optionsPanel.Left = optionsFrame.Left + 5;
                optionsPanel.Width = optionsFrame.Width;

                menuButton1.Text = StringTable.Get(253342) + Environment.NewLine + StringTable.Get(253358);
                menuButton2.Text = StringTable.Get(253376) + Environment.NewLine + StringTable.Get(253392);
                menuButton3.Text = StringTable.Get(253422) + Environment.NewLine + StringTable.Get(253438);
                menuButton4.Text = StringTable.Get(253462) + Environment.NewLine + StringTable.Get(253478);
                menuButton5.Text = StringTable.Get(253502) + Environment.NewLine + StringTable.Get(253518);
                menuButton6.Text = StringTable.Get(253552) + Environment.NewLine + StringTable.Get(253568);
                menuButton7.Text = StringTable.Get(253586) + Environment.NewLine + StringTable.Get(253602);
                menuButton8.Text = StringTable.Get(253624) + Environment.NewLine + StringTable.Get(253640);
                menuButton9.Text = StringTable.Get(253672) + Environment.NewLine + StringTable.Get(253688);
                menuButton10.Text = StringTable.Get(253714) + Environment.NewLine + StringTable.Get(253732);

                resultsGrid.Columns[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                resultsGrid.Columns[1].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                resultsGrid.Columns[2].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                resultsGrid.Columns[3].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                resultsGrid.Columns[8].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                resultsGrid.Columns[StringTable.Get(253746)].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;



                foreach (Control ctrl in summaryPanel.Controls)
                {
                    if (ctrl is System.Windows.Forms.Label)
                        (ctrl as System.Windows.Forms.Label).BackColor = System.Drawing.Color.Transparent;
                }
                txAdvice.BackColor = Color.Transparent;
                lblAdviceTitle.BackColor = Color.Transparent;

                bool breakouted = true;

                menuButton1.On = true;

                for (int i = 0; i < 8; i++)
                {
                    BuildMessageArray()[i] = string.Format(BuildMessageArray()[i], Environment.NewLine);
                    BuildMessageArray()[i] = BuildMessageArray()[i].Replace("%{adjusted}", "");
                }
                lblAdviceTitle.Text = BuildMessageArray()[0];

                optionsLabel.Show();
                optionsLabel.Text = "Checking Database";
                LicenseManager.PendingRegistration = false;
                LicenseManager.PendingUpgrade = false;
                try
                {
                    LicenseManager.PendingRegistration = CheckRegistration(productKey);
                }
                catch (Exception ex) { }
                if (LicenseManager.PendingRegistration)
                {
                    SplashDialog RawConnect = new SplashDialog();
                    RawConnect.ShowDialog();
                    try
                    {
                        File.Move(LicenseManager.PendingLicensePath, LicenseManager.LicensePath);
                    }
                    catch (Exception ex) { }
                }

                Application.DoEvents();

                try
                {
                    bool foundLic = false;
                    try
                    {
                        if (File.Exists(LicenseManager.InstallFolder + "calrenor_test_license.dll"))
                        {
                            ZaltaVex.Licensing.v3.LicenseFile lf = new ZaltaVex.Licensing.v3.LicenseFile(LicenseManager.InstallFolder + "calrenor_test_license.dll");
                            foreach (ZaltaVex.Licensing.v3.SecureLicense testLicense in lf.Licenses)
                            {
                                if (testLicense.Username != null)
                                {
                                    foundLic = true;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex) { }

                    validationRequest.AddSearchPath(LicenseManager.InstallFolder + StringTable.Get(253914));
                    secureLicense = ZaltaVex.Licensing.v3.SecureLicenseManager.Validate(activationClient, activationClient.GetType(), (foundLic ? validationRequest : null));

                    LicenseManager.Registered = !secureLicense.LicenseId.StartsWith("@1460");

                    LicenseManager.SetFreeVersion(secureLicense.LicenseId.StartsWith("@1460"));
                }
                catch (Exception ex)
                {
                    if (MessageBox.Show(StringTable.Get(253954), StringTable.Get(254304), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        Process pt4Updater = Process.Start(StringTable.Get(254386));
                        while (GetForegroundWindow() != pt4Updater.MainWindowHandle)
                            WindowHelper.BringToFront(pt4Updater.MainWindowHandle);

                        Process.GetCurrentProcess().Kill();
                    }
                }
                optionsLabel.Hide();
                optionsLabel.Text = "Initializing";

                Logger.Log(LicenseManager.Registered + ":" + LicenseManager.IsFullVersion());
                SetControlsEnabled();
                optionsLabel.Visible = !(LicenseManager.IsFullVersion());

                registeredBadge.Visible = LicenseManager.Registered;
                if ((LicenseManager.Registered && !LicenseManager.IsFullVersion()))
                    optionsLabel.Text = "Non-Registered Verison";

                LoadDatabaseConfig();
                PokerHand.LoadCardImages();
                Logger.Log("PHH - Loaded.");

                LHfile = LicenseManager.InstallFolder + "LeakHound.txt";

                Scheduler.Clock.Initialize();
                PreviewSurface.Reporter.ReportWindow.Configure(true, Scheduler.Clock.Settings.Interval);
                LoadReport();


                statsPanel.Initialize();
                playerSecondary.Initialize();
                dataProvider.Initialize();
                exportService.Initialize();

                driveComboBox.SelectedIndexChanged -= new System.EventHandler(this.OnDriveComboBoxSelectedIndexChanged);
                driveComboBox.SelectedIndex = 0;
                driveComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDriveComboBoxSelectedIndexChanged);

                AppState.Items = new Record[] { hardwareInfo, Scheduler.Clock.GetSnapshot() };
                if (!scanWorker.IsBusy)
                {
                    scanWorker.RunWorkerAsync();
                }

                Logger.Log(StringTable.Get(254634));
                BuildResultsGrid();
                CultureHelper.RestoreLocale();
                if (!breakouted)
                {
                    AboutForm TheRegFix = new AboutForm();
                    TheRegFix.ShowDialog();
                }

                trackingService.Start();
            }
            catch (Exception ex)
            {
                ErrorReporter.Report(ex, "e6MbOXzM1c");
            }


            refreshWorker.RunWorkerAsync();

        }

       

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int RegisterFix(ref string validationError, ref string mail, ref string serial, bool silent, bool resetCache)
        {
            ZaltaVex.Licensing.v3.LicenseValidationRequestInfo requestInfo = null;
            try
            {
                if (resetCache) ZaltaVex.Licensing.v3.SecureLicenseManager.ResetCache();
                if (silent)
                {
                    requestInfo = new ZaltaVex.Licensing.v3.LicenseValidationRequestInfo();
                    requestInfo.DontShowForms = true;
                }
                ZaltaVex.Licensing.v3.SecureLicense testLicense = ZaltaVex.Licensing.v3.SecureLicenseManager.Validate(activationClient, null, requestInfo);
                try
                {
                    mail = testLicense.RegistrationInfo["Mail"];
                    serial = testLicense.SerialNumber;
                }
                catch (Exception ex)
                {
                }
                if (testLicense.LicenseId.StartsWith(StringTable.Get(254728))) return 2;
                if (testLicense.LicenseId.StartsWith(StringTable.Get(254738))) return 1;
            }
            catch (Exception ex)
            {
                validationError = ex.ToString();
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetControlsEnabled()
        {
            menuButton1.SetAvailable(true);
            menuButton2.SetAvailable(true);
            menuButton3.SetAvailable(true);
            menuButton4.SetAvailable(true);
            menuButton5.SetAvailable(true);
            menuButton6.SetAvailable(LicenseManager.Registered);
            menuButton7.SetAvailable(LicenseManager.Registered);
            menuButton8.SetAvailable(LicenseManager.Registered);
            menuButton9.SetAvailable(LicenseManager.Registered);
            menuButton10.SetAvailable(LicenseManager.Registered);
            menuButton1.Enabled = true;
            menuButton2.Enabled = true;
            menuButton3.Enabled = true;
            menuButton4.Enabled = true;
            menuButton5.Enabled = true;
            menuButton6.Enabled = true;
            menuButton7.Enabled = true;
            menuButton8.Enabled = true;
            menuButton9.Enabled = true;
            menuButton10.Enabled = true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ReportStatus(string caption, string details, int ErrorType, int StepType)
        {
            string StepName = "";
            if (caption != null) StepName = caption;
            else if (ErrorType == 7 && StepType >= 0)
            {
                if (StepType == 0) StepName = "SqlError in player_winloss_limit";
                else StepName = "SqlError in Rays Table Step " + StepType + "";
            }
            else StepName = "Debug Error::" + ErrorType.ToString() + " / Please see error log in \\config";
            searchText = details;
            filterText = StepName;
            wizardStep.Reset();
            wizardStep.ShowMessage(details, StepName, false);
            return true;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<string> GetListItems()
        {
            List<string> TheLocations = new List<string>();
            for (int i = 1; i < optionsComboBox.Items.Count; i++)
            {
                TheLocations.Add(optionsComboBox.Items[i].ToString());
            }
            return TheLocations;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadLicenseFile()
        {
            try
            {
                string licensePath = LicenseManager.InstallFolder + "config\\QRaxsR2_32Bit.txt";
                if (!File.Exists(licensePath))
                    licensePath = licensePath.Replace("Program Files (x86)", "Program Files");

                string data = File.ReadAllText(licensePath);
                string result = ConfigReader.ExtractBetween(data, "<dbHost>", "</dbHost>", false);
                return result;
            }
            catch
            {
            }

            return null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadDatabaseConfig()
        {
            Logger.Log("PHH - LoadDatabaseConfig()");
            try
            {
                string pt7Config;

                if (HEMConfigPathForTester == null)
                {
                    string pt7ConfigPath = LicenseManager.InstallFolder + "config//BelteLin.xml";
                    if (!File.Exists(pt7ConfigPath))
                        pt7ConfigPath = pt7ConfigPath.Replace("Program Files (x86)", "Program Files");

                    pt7Config = File.ReadAllText(pt7ConfigPath);
                }
                else
                    pt7Config = File.ReadAllText(HEMConfigPathForTester);

                string executeNode = ConfigReader.ExtractBetween(pt7Config, "<Execute>", "</Execute>", false);
                LicenseManager.DbHost = ConfigReader.ExtractBetween(executeNode, "<dbHost>", "</dbHost>", false);
                LicenseManager.DbPort = ConfigReader.ExtractBetween(executeNode, "<dbPort>", "</dbPort>", false);
                LicenseManager.DbPipe = ConfigReader.ExtractBetween(executeNode, "<dbPipe>", "</dbPipe>", false);
                LicenseManager.DbSuffix = ConfigReader.ExtractBetween(executeNode, "<dbSuffix>", string.Empty, false);
                LicenseManager.DbName = ConfigReader.ExtractBetween(pt7Config, "<dbName>", "</dbName>", false);
            }
            catch (Exception Ex)
            {
                ErrorReporter.Report(Ex, StringTable.Get(255622));
            }

            Logger.Log("PHH - dbHost=" + LicenseManager.DbHost + " dbPipe=" + LicenseManager.DbPipe + " dbPort=" + LicenseManager.DbPort + " dbSuffix=" + LicenseManager.DbSuffix + " dbName=" + LicenseManager.DbName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAboutClicked(object sender, System.EventArgs e)
        {
            activeAboutDialog = new AboutDialog();
            if (activeAboutDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                MessageBox.Show(activeAboutDialog.GetResultText());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnWaitDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            WaitDialog m_Spinner = new WaitDialog(false);
            Point pt = PointToScreen(Location);
            m_Spinner.Location = new Point(pt.X + (Width / 2) - m_Spinner.Width / 2, pt.Y + (Height / 2) - m_Spinner.Height / 2);
            m_Spinner.SetCaption((System.Boolean)e.Argument);
            m_Spinner.Show();
            m_Spinner.Location = new Point(pt.X + (Width / 2) - m_Spinner.Width / 2, pt.Y + (Height / 2) - m_Spinner.Height / 2);

            while (isInitialized)
            {
                Application.DoEvents();
            }

            m_Spinner.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string InitHMDB()
        {
            return LicenseManager.DbName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetPlayerIDQuery(string playerID)
        {
            LoadDatabaseConfig(); // This is so we can change the PIPE after we have initialized.
            PostgresGateway test = new PostgresGateway();
            string phhQuery = StringTable.Get(255748) + playerID;

            Npgsql.NpgsqlDataReader postRead = test.ExecuteReader(phhQuery);
            List<string> _reader = new List<string>();

            while (postRead.Read())
            {
                _reader.Add(postRead["player_id"].ToString());
            }
            postRead.Close();
            test.CloseConnection();

            return _reader;
        }
    }
}
