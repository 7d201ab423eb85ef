/*
 * Drives the main form's menus and toolbar text. When the form is first shown it runs a series of
 * one-time or conditional dialogs. The File menu saves the current game or tournament, with the
 * game taking priority when both are set. The View and Tools handlers write a value into
 * AppOptions or the current game's flags, then call UpdateOptions, Analyze or UpdateDisplay. Each
 * popup handler sets its check marks from those same values when the menu opens, not when an item
 * is clicked. When localization ends, the labels are retranslated and the XSL views are rebuilt
 * through a shared Temp.xsl scratch file.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Xsl;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Chart;
using SitNGoWizard.Localization;
using log4net;
using SitNGoWizard.Poker;
using SitNGoWizard.UI;
using SitNGoWizard.OpponentModel;

namespace SitNGoWizard
{
    public partial class MainForm : System.Windows.Forms.Form, ILocalizable, IMainForm
    {
        /// <summary>
        /// Read-only pair of a site ID and a structure ID, set only through the constructor.
        /// </summary>
        private struct GameOptionsTag
        {
            private string m_siteID;
            private string m_structureID;

            public string SiteID { get { return m_siteID; } }
            public string StructureID { get { return m_structureID; } }

            public GameOptionsTag(string siteID, string structureID)
            {
                m_siteID = siteID;
                m_structureID = structureID;
            }
        }

        private static readonly ILog log = LogManager.GetLogger(typeof(MainForm));
        /// <summary>
        /// Key codes for H, O, Up, Left and Right, stored as ints.
        /// </summary>
        private static int[] HOTKEYS = { (int) Keys.H, (int) Keys.O, (int) Keys.Up, (int) Keys.Left, (int) Keys.Right };
        /// <summary>
        /// These tool windows are static, so one instance of each is shared by every MainForm; each
        /// starts as null.
        /// </summary>
        private static ChartForm s_chartForm = null;
        private static QuizManager s_quizManager = null;
        private static HandHistoryEditor s_handHistoryEditor = null;
        public delegate void ExitApplicationDelegate();
        private static bool _exitingApplication = false;
        private static string _runningPokerSiteName = string.Empty;

        /// <summary>
        /// Display the opponent modeling warning if the user hasn't hidden it. Also
        /// show the contribute to hand database introduction if user hasn't hidden it. 
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.ShowOpponentModelingWarning)
            {
                // HtmlMessageDialog takes a file path, so the embedded HTML is written to the data
                // folder first and deleted once the modal dialog has closed.
                string fileName = Util.GetDataFolder() + "OpponentModelingWarning.html";
                File.WriteAllText(fileName, Properties.Resources.OpponentModelingWarning);

                HtmlMessageDialog dialog = new HtmlMessageDialog(this, Messages.Instance.MessageBoxTitle, fileName);
                dialog.ShowDialog();

                File.Delete(fileName);

                // Clearing and saving the flag means the warning appears on the first launch only.
                Properties.Settings.Default.ShowOpponentModelingWarning = false;
                Properties.Settings.Default.Save();
            }

            // This handler never clears ShowCollectStatsIntroduction, so the introduction appears
            // on every launch while that setting stays true.
            if (Properties.Settings.Default.ShowCollectStatsIntroduction)
            {
                CollectStatisticsIntroductionForm dialog = new CollectStatisticsIntroductionForm(this);
                dialog.ShowDialog();
            }

            // Runs only for a non-English interface language, and only until
            // DoNotShowTranslateIntroduction has been saved as true.
            if ("en" != LocalizationManager.Instance.LanguageName && !EnvironmentOptions.Instance.DoNotShowTranslateIntroduction)
            {
                LocalizedStringEditorIntroduction dialog = new LocalizedStringEditorIntroduction(this);
                // Only a Yes answer enables translation; No, closing the dialog or any other
                // result turns it off.
                bool allowTranslation = DialogResult.Yes == dialog.ShowDialog();
                this.AppOptions["showTranslateLinks"] = allowTranslation;
                LocalizationManager.Instance.SetAllowTransation(allowTranslation);
                // The flag is saved whatever the answer, so the user is asked once; UpdateDisplay
                // then redraws with or without the translate links.
                EnvironmentOptions.Instance.DoNotShowTranslateIntroduction = true;
                EnvironmentOptions.Instance.Save();
                UpdateDisplay();
            }

            // In logging mode, the bug-report instructions use the same write, show and delete
            // temporary-file pattern as the warning, and appear on every launch.
            if (m_loggingOn)
            {
                string fileName = Util.GetDataFolder() + "BugReportInstructions.html";
                File.WriteAllText(fileName, Properties.Resources.BugReportInstructions);

                HtmlMessageDialog dialog = new HtmlMessageDialog(this, "Debug Mode", fileName);
                dialog.ShowDialog();

                File.Delete(fileName);
            }
        }

        /// <summary>
        /// Downloads UI strings for non-English languages at most once per gap: every day when
        /// translation is allowed, otherwise every 7 days.
        /// </summary>
        private void DownloadAppStrings()
        {
            if ("en" != LocalizationManager.Instance.LanguageName)
            {
                int gap = LocalizationManager.Instance.AllowTranslation() ? 1 : 7;
                // TimeSpan.Days counts whole days only, so 23 hours since the last download gives
                // 0 and nothing is downloaded; 3 days passes the 1-day gap but not the 7-day one.
                if ((DateTime.Now - Properties.Settings.Default.LastAppStringsDownload).Days >= gap)
                {
                    LocalizationManager.Instance.DownloadAppStrings();
                    // The timestamp is written only after the download call returns, so if that
                    // call throws, the next call tries again.
                    Properties.Settings.Default.LastAppStringsDownload = DateTime.Now;
                    Properties.Settings.Default.Save();
                }
            }
        }

        private void menuItemCustomStructures_Click(object sender, System.EventArgs e)
        {
            UserDefinedTournamentStructureEditor dialog = new UserDefinedTournamentStructureEditor(this, PokerSiteManager, m_appOptions);

            // The display is refreshed only when the structure editor is closed with OK.
            if (DialogResult.OK == dialog.ShowDialog(this))
            {
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Saves the game when there is one, otherwise the tournament; with neither, nothing is
        /// written.
        /// </summary>
        private void SaveCurrent(string filename)
        {
            if (null != CurrentGame)
            {
                CurrentGame.Save(filename);
            }
            else if (null != CurrentTournament)
            {
                CurrentTournament.Save(filename);
            }
        }

        private void menuItemFileSave_Click(object sender, EventArgs e)
        {
            // A direct save needs a tournament that already has a non-empty FileName; in every
            // other case, including a game on its own, the Save As dialog is shown.
            if (CurrentTournament != null && string.Empty != CurrentTournament.FileName)
            {
                SaveCurrent(CurrentTournament.FileName);
            }
            else
            {
                menuItemFileSaveAs_Click(sender, e);
            }
        }

        private void menuItemFileSaveAs_Click(object sender, EventArgs e)
        {
            // With no game and no tournament there is nothing to save, so no dialog is shown.
            if (null != CurrentGame || null != CurrentTournament)
            {
                // displays a save file dialog and allows you to 
                // create or overwrite an existing file
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

                if (CurrentTournament != null)
                {
                    // A tournament saved before reopens in its own folder under its own name; a
                    // new one starts in the last used folder with a name made from SiteID and
                    // Name, e.g. "A" and "B" give "A B.xml".
                    if (string.Empty != CurrentTournament.FileName)
                    {
                        FileInfo info = new FileInfo(CurrentTournament.FileName);
                        saveFileDialog.InitialDirectory = info.DirectoryName;
                        saveFileDialog.FileName = info.Name;
                    }
                    else
                    {
                        saveFileDialog.InitialDirectory = Properties.Settings.Default.LastOpenedFolder;
                        saveFileDialog.FileName = CurrentTournament.SiteID + " " + CurrentTournament.Name + ".xml";
                    }
                }

                saveFileDialog.Filter = "SitNGo Wizard files (*.xml)|*.xml|All files (*.*)|*.*";
                saveFileDialog.FilterIndex = 0;
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                saveFileDialog.RestoreDirectory = true;

                // If the dialog is cancelled, nothing is saved and neither the file name nor the
                // remembered folder changes.
                if (DialogResult.OK != saveFileDialog.ShowDialog())
                {
                    return;
                }

                SaveCurrent(saveFileDialog.FileName);

                if (CurrentTournament != null)
                {
                    // Only the tournament keeps the chosen path, so a later Save writes straight
                    // to it without asking.
                    CurrentTournament.FileName = saveFileDialog.FileName;
                }

                FileInfo fileInfo = new FileInfo(saveFileDialog.FileName);
                // The folder is saved to the settings and reused as the starting folder the next
                // time a new tournament goes through Save As.
                Properties.Settings.Default.LastOpenedFolder = fileInfo.DirectoryName;
                Properties.Settings.Default.Save();
            }
        }

        private void menuItemCopyToClipboard_Click(object sender, EventArgs e)
        {
            CopyToClipboardCommand();
        }

        private void menuItemViewRefresh_Click(object sender, EventArgs e)
        {
            Refresh();
        }

        private void menuItemShowAllGames_Click(object sender, EventArgs e)
        {
            // Clicking the item that is already checked does nothing; the check marks themselves
            // are set from AppOptions by menuItemHandFilter_Popup.
            if (!menuItemShowAllGames.Checked)
            {
                AppOptions["handFilter"] = Options.HandFilterOption.ShowAll;
                UpdateOptions();
            }
        }

        private void menuItemShowQualifiedGames_Click(object sender, EventArgs e)
        {
            if (!menuItemShowQualifiedGames.Checked)
            {
                AppOptions["handFilter"] = Options.HandFilterOption.ShowQualified;
                UpdateOptions();
            }
        }

        private void menuItemShowWarningsAndErrors_Click(object sender, EventArgs e)
        {
            if (!menuItemShowWarningsAndErrors.Checked)
            {
                AppOptions["handFilter"] = Options.HandFilterOption.ShowWarningsAndErrors;
                UpdateOptions();
            }
        }

        private void menuItemShowErrors_Click(object sender, EventArgs e)
        {
            if (!menuItemShowErrors.Checked)
            {
                AppOptions["handFilter"] = Options.HandFilterOption.ShowErrors;
                UpdateOptions();
            }
        }

        private void menuItemOpponentModelingEmpirical_Click(object sender, EventArgs e)
        {
            // UpdateOptions runs only when the mode actually changes; the unboxing cast requires
            // the option to hold a bool.
            if (false == (bool)AppOptions["empiricalOpponentModeling"])
            {
                AppOptions["empiricalOpponentModeling"] = true;
                UpdateOptions();
            }
        }

        private void menuItemOpponentModelingRuleBased_Click(object sender, EventArgs e)
        {
            if (true == (bool)AppOptions["empiricalOpponentModeling"])
            {
                AppOptions["empiricalOpponentModeling"] = false;
                UpdateOptions();
            }
        }

        /// <summary>
        /// Flips the ChipEquityModel bit on the current game, then calls Analyze again because the
        /// results depend on the flag; with no game, nothing happens.
        /// </summary>
        private void OnMenuItemEquityModelClick(object sender, EventArgs e)
        {
            if (null != CurrentGame)
            {
                // The bit test is nonzero when chip equity is on, so that case clears the bit
                // (back to ICM); otherwise the bit is set.
                if (0 != (Game.GameFlags.ChipEquityModel & CurrentGame.Flags))
                {
                    CurrentGame.Flags &= ~Game.GameFlags.ChipEquityModel;
                }
                else
                {
                    CurrentGame.Flags |= Game.GameFlags.ChipEquityModel;
                }

                CurrentGame.Analyze();
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Toggles SimulateFutureGames the same way as the equity model, then re-analyzes and
        /// redraws the current game.
        /// </summary>
        private void menuItemSimulateFutureGames_Click(object sender, EventArgs e)
        {
            if (null != CurrentGame)
            {
                if (0 != (Game.GameFlags.SimulateFutureGames & CurrentGame.Flags))
                {
                    CurrentGame.Flags &= ~Game.GameFlags.SimulateFutureGames;
                }
                else
                {
                    CurrentGame.Flags |= Game.GameFlags.SimulateFutureGames;
                }

                CurrentGame.Analyze();
                UpdateDisplay();
            }
        }

        private void menuItemGraphicGameView_Click(object sender, System.EventArgs e)
        {
            // Inverts the stored view choice; UpdateDisplay follows UpdateOptions so that the
            // current page is redrawn in the new view.
            bool useGraphicGameView = !(bool)AppOptions["graphicGameView"];
            AppOptions["graphicGameView"] = useGraphicGameView;
            UpdateOptions();
            UpdateDisplay();
        }

        private void menuItemHandFilter_Popup(object sender, System.EventArgs e)
        {
            // Exactly one of the four items is checked when the menu opens; if the stored value is
            // none of the four, none is checked.
            Options.HandFilterOption filter = (Options.HandFilterOption)AppOptions["handFilter"];
            menuItemShowAllGames.Checked = Options.HandFilterOption.ShowAll == filter;
            menuItemShowQualifiedGames.Checked = Options.HandFilterOption.ShowQualified == filter;
            menuItemShowWarningsAndErrors.Checked = Options.HandFilterOption.ShowWarningsAndErrors == filter;
            menuItemShowErrors.Checked = Options.HandFilterOption.ShowErrors == filter;
        }

        private void menuItemOpponentModeling_Popup(object sender, System.EventArgs e)
        {
            bool empirical = (bool)AppOptions["empiricalOpponentModeling"];

            menuItemOpponentModelingEmpirical.Checked = empirical;
            menuItemOpponentModelingRuleBased.Checked = !empirical;
        }

        private void menuItemEquityModel_Popup(object sender, System.EventArgs e)
        {
            // With no current game, both items keep whatever check state they had before.
            if (null != CurrentGame)
            {
                menuItemEquityModelICM.Checked = 0 == (Game.GameFlags.ChipEquityModel & CurrentGame.Flags);
                menuItemEquityModelChip.Checked = 0 != (Game.GameFlags.ChipEquityModel & CurrentGame.Flags);
            }
        }

        private void OnToolsMenuHandRangeSurveyClick(object sender, EventArgs e)
        {
            ShowHandRangeSurvey();
        }

        private void menuItemDefaultEdge_Click(object sender, EventArgs e)
        {
            EdgeEditor dialog = new EdgeEditor(this);
            if (DialogResult.OK == dialog.ShowDialog())
            {
                // On OK, the minimum edge, maximum edge and multiplier are set to -1.0, 1.0 and
                // 1.0; nothing is read back from the dialog.
                m_appOptions.MinimumEdge = -1.0;
                m_appOptions.MaximumEdge = 1.0;
                m_appOptions.EdgeMultiplier = 1.0;
                UpdateOptions();
            }
        }

        private void menuItemTranslate_Click(object sender, EventArgs e)
        {
            // Opens the string editor with an empty string, where PlayerNotesEditor passes its own
            // type name.
            if (DialogResult.OK == LocalizedStringEditor.Show(this, string.Empty))
            {
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Specifies the home page XSL transform.
        /// </summary>
        public XslCompiledTransform HomePageTransform
        {
            get
            {
                // The home transform is compiled on the first get; after that the cached one is
                // used, and assigning null makes the next get compile it again.
                if (_homePageTransform == null)
                {
                    _homePageTransform = CompileTransform(Util.GetXslFile("Home"));
                }

                return _homePageTransform;
            }
            set
            {
                _homePageTransform = value;
            }
        }

        #region ILocalizable Members

        public void OnBeginLocalize()
        {
        }

        /// <summary>
        /// Order matters here: the menu and tooltip labels are set first, then the shared Analysis,
        /// Common and Quiz XSL files are localized in place, and only then are the four view
        /// transforms recompiled.
        /// </summary>
        public void OnEndLocalize()
        {
            menuItemFile.Text = MenuStrings.Instance.FileMenuLabel;
            menuItemView.Text = MenuStrings.Instance.ViewMenuLabel;
            menuItemTools.Text = MenuStrings.Instance.ToolsMenuLabel;
            menuItemHelp.Text = MenuStrings.Instance.HelpMenuLabel;

            menuItemShowAllGames.Text = CommonStrings.Instance.ShowAllGamesLabel;
            menuItemShowQualifiedGames.Text = CommonStrings.Instance.ShowQualifiedGamesLabel;
            menuItemShowWarningsAndErrors.Text = CommonStrings.Instance.ShowWarningsLabel;
            menuItemShowErrors.Text = CommonStrings.Instance.ShowErrorsLabel;
            menuItemOpponentModelingEmpirical.Text = CommonStrings.Instance.EmpiricalLabel;
            menuItemOpponentModelingRuleBased.Text = CommonStrings.Instance.RuleBasedLabel;
            menuItemEquityModelICM.Text = CommonStrings.Instance.ICMLabel;
            menuItemEquityModelChip.Text = CommonStrings.Instance.ChipLabel;

            toolBarButtonNewGame.ToolTipText = CommonStrings.Instance.NewDescription;
            toolBarButtonBrowseFolder.ToolTipText = CommonStrings.Instance.OpenDescription;
            toolBarButtonHomePage.ToolTipText = CommonStrings.Instance.HomeDescription;
            toolBarButtonUp.ToolTipText = CommonStrings.Instance.UpDescription;
            toolBarButtonPrevious.ToolTipText = CommonStrings.Instance.PreviousDescription;
            toolBarButtonNext.ToolTipText = CommonStrings.Instance.NextDescription;
            toolBarButtonRefresh.ToolTipText = CommonStrings.Instance.RefreshDescription;
            toolBarButtonCopyToClipboard.ToolTipText = CommonStrings.Instance.CopyMainWindowLabel;
            toolBarButtonPaste.ToolTipText = CommonStrings.Instance.PasteHandHistoryDescription;
            toolBarButtonEditHandHistory.ToolTipText = CommonStrings.Instance.EditHandHistoryLabel;
            toolBarButtonSendHandToNashCalculator.ToolTipText = CommonStrings.Instance.SendHandToNashCalculatorLabel;
            toolBarButtonChart.ToolTipText = CommonStrings.Instance.ChartsLabel;
            toolBarButtonQuiz.ToolTipText = CommonStrings.Instance.QuizLabel;
            toolBarButtonOptions.ToolTipText = CommonStrings.Instance.OptionsLabel;

            LocalizeFile(Util.GetXslFile("Analysis"));
            LocalizeFile(Util.GetXslFile("Common"));
            LocalizeFile(Util.GetXslFile("Quiz"));

            _homePageTransform = CompileTransform(Util.GetXslFile("Home"));
            _gameSummaryViewTransform = CompileTransform(Util.GetXslFile("GameSummaryView"));
            _gameTableViewTransform = CompileTransform(Util.GetXslFile("GameTableView"));
            _tournamentTransform = CompileTransform(Util.GetXslFile("Tournament"));
        }

        /// <summary>
        /// Apply the XSL file's localized strings.
        /// </summary>
        /// <param name="srcXslFile">Specifies the XSL file name to compile.</param>
        /// <returns>Returns the compiled XSL transform.</returns>
        public XslCompiledTransform CompileTransform(string srcXslFile)
        {
            // The localized copy is written to the shared Temp.xsl and then loaded; LocalizeFile
            // uses the same path, so the two must not run at the same time.
            string dstXslFile = Path.Combine(Util.GetDataFolder(), "Temp.xsl");
            LocalizationManager.Instance.LocalizeFile(srcXslFile, dstXslFile);
            XslCompiledTransform transform = new XslCompiledTransform();
            transform.Load(dstXslFile);
            return transform;
        }

        /// <summary>
        /// Localize the specified XSL file's strings and save the results to the same file.
        /// </summary>
        /// <param name="file">Specifies the XSL file's full path.</param>
        public void LocalizeFile(string file)
        {
            // Copies the original to Temp.xsl and writes the localized result back over the
            // original path, so the source file on disk is changed and a later call works on text
            // that has already been localized.
            string temp = Path.Combine(Util.GetDataFolder(), "Temp.xsl");

            File.Copy(file, temp, true);

            LocalizationManager.Instance.LocalizeFile(temp, file);
        }

        #endregion
    }

    /// <summary>
    /// Orders FileInfo objects by LastWriteTime, newest first: if x was written later than y,
    /// Compare returns -1, so x sorts ahead; a non-FileInfo argument throws InvalidCastException.
    /// </summary>
    internal class FileComparer : IComparer
    {
        public FileComparer()
        {
        }

        public int Compare(object x, object y)
        {
            FileInfo xx = (FileInfo)x;
            FileInfo yy = (FileInfo)y;

            if (xx.LastWriteTime < yy.LastWriteTime)
            {
                return 1;
            }

            return xx.LastWriteTime == yy.LastWriteTime ? 0 : -1;
        }
    }
}
