/*
 * Implements the main window's tool commands: toolbar dispatch, syncing with the hand history
 * editor, charts, options, the quiz flow, sending a hand to a web ICM calculator, and the context
 * menus and pickers that edit the current game. Most edits follow one pattern: change CurrentGame,
 * set ComputeHandRange where ranges must be recomputed, call Analyze, then UpdateDisplay. When
 * IsPokerSiteRunning, several accepted dialogs return to the home view instead of applying the
 * edit. Several commands take m_mutex with a 100 ms timeout and do nothing if it is busy. The
 * editor and chart windows live in static fields and are reused until disposed; action and model
 * menus pass their target player through m_menuItemPlayerID.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using log4net;
using Syncfusion.Windows.Forms.Tools;
using SitNGoWizard.Poker;
using SitNGoWizard.UI;
using SitNGoWizard.General;
using SitNGoWizard.Localization;
using SitNGoWizard.Properties;

namespace SitNGoWizard
{
	public partial class MainForm : System.Windows.Forms.Form, ILocalizable, IMainForm
	{
        /// <summary>
        /// Writes whatever is currently shown into the editor's file (HandHistoryEditor.FileName),
        /// picking the source by the current view: a new or quiz game has no file, so the editor
        /// file is deleted; a single game is serialized; a tournament's first source file is
        /// copied; with nothing loaded the editor file is deleted.
        /// </summary>
        void SaveHandHistory()
        {
            if (MainForm.CURRENTFOLDER_NewGame == this.CurrentFolder || 
                MainForm.CURRENTFOLDER_QuizGame == this.CurrentFolder)
            {
                // New and quiz games are built in memory, so any stale editor file is removed
                // rather than left for the editor to load.
                FileInfo fileInfo = new FileInfo(HandHistoryEditor.FileName);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
            }
            else if (null != this.CurrentGame)
            {
                SaveCurrentGameHistory(HandHistoryEditor.FileName);
            }
            else if (null != this.CurrentTournament)
            {
                FileInfo fileInfo = (FileInfo)CurrentTournament.FileInfos[0];
                if (fileInfo.Exists)
                {
                    // Skipped when the tournament was itself loaded from the editor file, because
                    // copying a file onto itself would fail.
                    if (fileInfo.FullName != HandHistoryEditor.FileName)
                    {
                        FileInfo targetFile = new FileInfo(HandHistoryEditor.FileName);
                        if (targetFile.Exists)
                        {
                            // File.Copy without the overwrite flag throws if the target exists, so
                            // the old editor file is removed first.
                            targetFile.Delete();
                        }
                        File.Copy(fileInfo.FullName, targetFile.FullName);
                    }
                }
            }
            else
            {
                FileInfo fileInfo = new FileInfo(HandHistoryEditor.FileName);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }
            }
        }
        /// <summary>
        /// Refreshes an open editor window from the current view; does nothing when no editor is
        /// open or it has been closed.
        /// </summary>
        private void UpdateHandHistoryEditor()
        {
            if (null == s_handHistoryEditor || s_handHistoryEditor.IsDisposed)
            {
                return;
            }
            FileInfo fileInfo = new FileInfo(HandHistoryEditor.FileName);

            // If the current folder already is the editor file's directory, the view was loaded
            // from that file, so it is reloaded as is instead of being rewritten from itself.
            if (CurrentFolder != fileInfo.DirectoryName)
            {
                this.SaveHandHistory();
            }

            s_handHistoryEditor.LoadHandHistory();
        }
        /// <summary>
        /// Opens the hand history editor, or refreshes it if it is already open, so at most one
        /// editor window exists at a time through the static field.
        /// </summary>
        private void EditHandHistoryCommand()
        {
            if (!LicenseManager.IsValid)
            {
                return;
            }

            if (s_handHistoryEditor == null || s_handHistoryEditor.IsDisposed)
            {
                s_handHistoryEditor =
                    new HandHistoryEditor(this,
                        new HandHistoryEditor.HandHistoryChangedDelegate(this.HandHistoryChanged));
                // The editor file is filled before Show so the new window opens on the current
                // hand rather than an old file.
                this.UpdateHandHistoryEditor();
                s_handHistoryEditor.Show(this);
            }
            else
            {
                this.UpdateHandHistoryEditor();
            }
        }
        /// <summary>
        /// Callback from the editor after it saves fileName: resets the current view and reopens
        /// the editor file's directory. If the mutex is busy for 100 ms the change is not applied;
        /// any exception while reloading is swallowed and the mutex is still released in finally.
        /// </summary>
        void HandHistoryChanged(string fileName)
        {
            if (!m_mutex.WaitOne(100, false))
            {
                return;
            }
            try
            {
                // Clearing folder, tournament and game first makes the following OpenFile and
                // UpdateDisplay treat this as a fresh load.
                this.CurrentFolder = string.Empty;
                this.CurrentTournamentID = string.Empty;
                this.CurrentGame = null;

                FileInfo fileInfo = new FileInfo(HandHistoryEditor.FileName);
                this.OpenFile(fileInfo.DirectoryName);
                if (null != Tournaments)
                {
                    // Only a single loaded tournament is auto-selected; with two or more the view
                    // is left without a selection.
                    if (1 == Tournaments.Count)
                    {
                        IEnumerator keyEnumerator = Tournaments.Keys.GetEnumerator();
                        if (keyEnumerator.MoveNext())
                        {
                            string tournamentId = (string)keyEnumerator.Current;
                            Tournament tournament = (Tournament)Tournaments[tournamentId];
                            // A tournament with one hand is shown directly as a custom game with
                            // hand ranges computed; with several hands the tournament view is
                            // selected instead.
                            if (1 == tournament.Games.Count)
                            {
                                Game game = (Game)tournament.Games[0];
                                game.CustomGame = true;
                                // The tournament combo box is emptied because a custom game is not
                                // listed among tournaments.
                                this.comboBoxTournament.Items.Clear();
                                game.Flags |= Game.GameFlags.ComputeHandRange;
                                game.Analyze();
                                this.CurrentGame = game;
                            }
                            else
                            {
                                this.CurrentGame = null;
                                this.CurrentTournamentID = tournamentId;
                            }
                        }
                    }
                }

                this.UpdateDisplay();
            } catch (Exception){}
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// Opens an external ICM calculator page for the current hand by building a query string
        /// and handing it to the shell. Requires a valid license and a game with at most nine
        /// players, since the page takes exactly nine stack fields s1 to s9.
        /// </summary>
        private void SendHandToNashCalculatorCommand()
        {
            if (!LicenseManager.IsValid)
            {
                return;
            }

            if (null == this.CurrentGame || this.CurrentGame.Players.Count > 9)
            {
                return;
            }
            StringBuilder sb = new StringBuilder("http://www.holdemresources.net/hr/sngs/icmcalculator.html?action=calculate");
            sb.Append("&bb=" + this.CurrentGame.BigBlind.ToString());
            sb.Append("&sb=" + this.CurrentGame.SmallBlind.ToString());
            sb.Append("&ante=" + this.CurrentGame.Ante.ToString());
            TournamentStructure tournamentStructure = this.PokerSiteManager.GetTournamentStructure(this.CurrentGame.SiteID, this.CurrentGame.TournamentStructureID);
            sb.Append("&structure=");
            // In chip equity mode the payout list is a single "100", so the whole prize goes to
            // first place; otherwise the structure's payouts are joined with "%2C", the
            // URL-encoded comma, e.g. 50, 30, 20 becomes "50%2C30%2C20".
            if (0 != (Game.GameFlags.ChipEquityModel & this.CurrentGame.Flags))
            {
                sb.Append("100");
            }
            else
            {
                for (int i = 0; i < tournamentStructure.Payouts.Length; i++)
                {
                    if (0 < i)
                    {
                        sb.Append("%2C");
                    }
                    sb.Append(tournamentStructure.Payouts[i].ToString());
                }
            }
            // Seats are numbered from 1 in player list order, e.g. stacks 1500 and 2500 give
            // "&s1=1500&s2=2500".
            for (int i = 0; i < this.CurrentGame.Players.Count; i++)
            {
                sb.Append("&s" + (i + 1).ToString() + "=" + ((Player)this.CurrentGame.Players[i]).Stack.ToString());
            }
            // Unused seats are still sent with empty values, so a 3-player hand adds "&s4="
            // through "&s9=".
            for (int i = this.CurrentGame.Players.Count; i < 9; i++)
            {
                sb.Append("&s" + (i + 1).ToString() + "=");
            }
            // Process.Start with a URL string opens it with the system's default handler, normally
            // the web browser.
            Process.Start(sb.ToString());
        }
        /// <summary>
        /// Toolbar entry point: opens the chart on the Diff data model with no action node selected
        /// (empty path).
        /// </summary>
        private void ChartsCommand()
        {
            ChartsCommand( ChartForm.DataModelType.Diff, string.Empty );
        }
        /// <summary>
        /// Shows the chart window for the current game, creating it on first use or when closed,
        /// otherwise updating and raising the existing one. Skipped entirely if the mutex cannot be
        /// taken within 100 ms.
        /// </summary>
        private void ChartsCommand(ChartForm.DataModelType dataModelType, string playerActionNodePath)
        {
            if (!m_mutex.WaitOne(100, false))
            {
                return;
            }
            try
            {
                if (null == s_chartForm || s_chartForm.IsDisposed)
                {
                    s_chartForm = new ChartForm();
                    s_chartForm.Game = this.CurrentGame;
                    s_chartForm.CurrentDataModelType = dataModelType;
                    s_chartForm.ActivePlayerActionNodePath = playerActionNodePath;
                    s_chartForm.Show();
                }
                else
                {
                    s_chartForm.Game = this.CurrentGame;
                    s_chartForm.CurrentDataModelType = dataModelType;
                    s_chartForm.ActivePlayerActionNodePath = playerActionNodePath;
                    s_chartForm.BringToFront();
                }
                // DataChanged is called after Game, data model and node path are all set, so the
                // chart redraws with the new values together.
                s_chartForm.DataChanged();
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// Pushes the current game into an open chart window; the disposed check comes before the
        /// mutex so nothing waits when no chart is open.
        /// </summary>
        private void UpdateChart()
        {
            if (null == s_chartForm || s_chartForm.IsDisposed)
            {
                return;
            }
            if (!m_mutex.WaitOne(100, false))
            {
                return;
            }
            try
            {
                s_chartForm.Game = this.CurrentGame;
                s_chartForm.DataChanged();
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }
        /// <summary>
        /// Runs the modal options dialog on the shared m_appOptions object. Returns true when the
        /// user confirms and the options are applied; returns false when the mutex is busy or the
        /// dialog is cancelled.
        /// </summary>
        private bool OptionsCommand()
        {

            if (!m_mutex.WaitOne(100, false))
            {
                return false;
            }
            try
            {
                OptionsDialog optionsDialog = new OptionsDialog(this, m_appOptions);
                if (DialogResult.OK == optionsDialog.ShowDialog(this))
                {
                    UpdateOptions();
                    LocalizationManager.Instance.LocalizeItems();
                    UpdateDisplay();
                }
                else
                {
                    //restore to old options, in the object the site and quiz managers share
                    m_appOptions.Clear();
                    // The existing object is refilled in place instead of being replaced, so every
                    // holder of the m_appOptions reference sees the values from a freshly
                    // constructed AppOptions.
                    foreach (KeyValuePair<string, object> option in new AppOptions()) m_appOptions[option.Key] = option.Value;
                    return false;
                }
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
            return true;
        }
        /// <summary>
        /// Persists the options and re-analyzes whatever is shown so option changes take effect;
        /// with no tournament ID and no game it only saves and clears the regex cache.
        /// </summary>
        void UpdateOptions()
        {
            m_appOptions.Save();

            //Clear regex cache to apply the regex parameter changes
            TextParser.ClearRegexCache();
            
            // Re-analysis runs only when a tournament or game is loaded; the progress bar, wait
            // cursor and status text show progress meanwhile and are reset afterwards.
            if( CurrentTournamentID != string.Empty ||
                null != CurrentGame )
            {
                toolStripProgressBar.Value = 0;
                Cursor currentCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                toolStripStatusLabel.Text =
                    string.Format( "{0} {1}",
                        Messages.Instance.LoadingTournament,
                        CurrentTournamentID);
                statusStrip.Refresh();
                // A single game is re-analyzed in place with hand ranges recomputed.
                if( null != CurrentGame )
                {
                    CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                    CurrentGame.Analyze();
                }
                else if (QuizManagerActive)
                {
                    this.CurrentTournament.Analyze(true, true, this.toolStripProgressBar);
                }
                else
                {
                    // For a normal tournament the parsed games and document are dropped before
                    // Analyze, so the tournament is analyzed again from scratch under the new
                    // options.
                    this.CurrentTournament.Games.Clear();
                    this.CurrentTournament.Doc = null;
                    this.CurrentTournament.Analyze(true, true, this.toolStripProgressBar);
                }
                UpdateDisplay();
                Cursor.Current = currentCursor;
                toolStripProgressBar.Value = 0;
                toolStripStatusLabel.Text = string.Empty;
            }
        }
        /// <summary>
        /// True when a tournament is loaded, has at least one game, and its first game's runtime
        /// type is exactly QuizGame; a subclass of QuizGame would not match.
        /// </summary>
        bool QuizManagerActive
        {
            get
            {
                return null != this.CurrentTournament &&
                    0 < this.CurrentTournament.Games.Count &&
                    typeof(QuizGame) ==
                        this.CurrentTournament.Games[0].GetType();
            }
        }
        /// <summary>
        /// Drives the quiz: "start" shows the quiz options dialog, starts a new quiz and replaces
        /// all tournaments with one quiz tournament; "quit" leaves the quiz; any other command,
        /// including "start" after setup, fetches the next quiz hand. Returns false if the mutex is
        /// busy or setup is cancelled, otherwise true, even after a quiz error.
        /// </summary>
        private bool QuizCommand(string command)
        {
            if (!m_mutex.WaitOne(100, false))
            {
                return false;
            }
            try
            {
                if ("start" == command)
                {
                    QuizOptionsDialog quizOptionsDialog =
                        new QuizOptionsDialog(this, this.PokerSiteManager, this.AppOptions);
                    if (DialogResult.OK != quizOptionsDialog.ShowDialog(this))
                    {
                        return false;
                    }

                    //This function resets the current score
                    //to 0/0.
                    log.Debug("before start quiz");
                    s_quizManager.StartQuiz(quizOptionsDialog.QuizOptions);
                    log.Debug("after start quiz");

                    // The quiz tournament is registered under QuizManager.QuizTournamentID after
                    // clearing Tournaments, so it is the only tournament loaded.
                    this.Tournaments.Clear();
                    Tournament tournament = new Tournament(this.PokerSiteManager, this.m_appOptions);
                    tournament.Name = QuizManager.QuizTournamentID;
                    Tournaments.Add(tournament.Name, tournament);
                    log.Debug("after add tournament");
                }

                if ("quit" == command)
                {
                    // With more than one hand played the quiz stays on screen: the last hand is
                    // removed if the hero never acted on it, so an unanswered question is not
                    // kept; with one hand or none the app returns home.
                    if (null != this.CurrentTournament && 1 < this.CurrentTournament.Games.Count)
                    {
                        this.CurrentGame = null;
                        Game game = (Game)CurrentTournament.Games[CurrentTournament.Games.Count - 1];
                        if (Action.ActionType.None == game.Hero.Action.Type)
                        {
                            this.CurrentTournament.Games.RemoveAt(
                                this.CurrentTournament.Games.Count - 1
                                );
                        }
                        this.UpdateToolbarState();
                        this.UpdateDisplay();
                    }
                    else
                    {
                        this.ShowHome();
                    }
                }
                else
                {
                    Cursor currentCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        log.Debug("before GetNextGame");
                        // Receives the games played so far along with the command.
                        QuizGame quizGame =
                            s_quizManager.GetNextGame(command, this.CurrentTournament.Games);
                        log.Debug("after GetNextGame");

                        if (null != quizGame)
                        {
                            Game previousGame = 0 < this.CurrentTournament.Games.Count ?
                                (Game)this.CurrentTournament.Games[this.CurrentTournament.Games.Count - 1]
                                :
                                null;
                            
                            this.comboBoxTournament.Items.Clear();
                            // The backing field is set directly rather than through the
                            // CurrentFolder property, marking the view as a quiz so
                            // SaveHandHistory deletes the editor file instead of writing it.
                            _currentFolder = MainForm.CURRENTFOLDER_QuizGame;
                            this.CurrentTournament.Games.Add(quizGame);
                            this.CurrentTournament.SiteID = quizGame.SiteID;
                            this.CurrentTournament.TournamentStructureID = quizGame.TournamentStructureID;
                            // The game is linked to its tournament and the tournament takes the
                            // game's site and structure before Analyze runs.
                            quizGame.Tournament = this.CurrentTournament;
                            this.CurrentGame = quizGame;

                            log.Debug("before Analyze");
                            CurrentGame.Analyze();
                            this.UpdateToolbarState();
                            log.Debug("before UpdateDisplay");
                            this.UpdateDisplay();
                            log.Debug("after UpdateDisplay");

                            // When the previous answer needs review, its details are logged and
                            // the view steps back to it with PreviousCommand after the new hand is
                            // added.
                            if (null != previousGame && ((QuizGame)previousGame).NeedsReview)
                            {
                                log.DebugFormat(
                                    "{0}: action={1}, recommend={2}, status={3}",
                                    previousGame.Name,
                                    ((QuizGame)previousGame).UserActionType.ToString(),
                                    previousGame.Recommendation,
                                    previousGame.Status.ToString()
                                    );
                                log.DebugFormat( "   eqp={0}", previousGame.EquityPush );
                                this.PreviousCommand();
                            }
                        }
                        else
                        {
                            // A null game from the quiz manager is treated like a failure: warn
                            // and go home.
                            MessageBox.Show(this,
                                Messages.Instance.QuizError,
                                Messages.Instance.MessageBoxTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                            this.ShowHome();
                        }
                    }
                    catch (Exception exception)
                    {
                        log.Warn(exception.Message);
                        MessageBox.Show(this,
                            Messages.Instance.QuizError,
                            Messages.Instance.MessageBoxTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        this.ShowHome();
                    }
                    finally
                    {
                        Cursor.Current = currentCursor;
                    }
                }
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
            return true;
        }
        /// <summary>
        /// Shows the hero's hand range mask and description in a modal browser positioned near the
        /// cursor and kept within the form's screen rectangle; assumes CurrentGame is set.
        /// </summary>
        private void ShowHeroHandRangeBrowser()
        {
            HeroHandRangeBrowser heroHandRangeBrowser = 
                new HeroHandRangeBrowser(this,
                    CurrentGame.HeroHandRangeMask,
                    CurrentGame.HeroHandRangeDescription,
                    Cursor.Position,
                    this.RectangleToScreen(this.DisplayRectangle));
            heroHandRangeBrowser.ShowDialog();
        }
        /// <summary>
        /// Maps each toolbar button to its command; with an invalid license no button does
        /// anything. The quiz button always sends "start".
        /// </summary>
        private void toolBarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (!LicenseManager.IsValid)
            {
                return;
            }

            if (this.toolBarButtonNewGame == e.Button)
            {
                this.NewGameCommand();
            }
            else if (this.toolBarButtonBrowseFolder == e.Button)
            {
                this.OpenTournamentCommand();
            }
            else if (this.toolBarButtonHomePage == e.Button)
            {
                this.HomePageCommand();
            }
            else if (this.toolBarButtonUp == e.Button)
            {
                this.UpCommand();
            }
            else if (this.toolBarButtonPrevious == e.Button)
            {
                this.PreviousCommand();
            }
            else if (this.toolBarButtonNext == e.Button)
            {
                this.NextCommand();
            }
            else if (this.toolBarButtonRefresh == e.Button)
            {
                this.RefreshCommand();
            }
            else if (this.toolBarButtonCopyToClipboard == e.Button)
            {
                this.CopyToClipboardCommand();
            }
            else if (this.toolBarButtonPaste == e.Button)
            {
                this.PasteHandHistory();
            }
            else if (this.toolBarButtonSendHandToNashCalculator == e.Button)
            {
                this.SendHandToNashCalculatorCommand();
            }
            else if (this.toolBarButtonEditHandHistory == e.Button)
            {
                this.EditHandHistoryCommand();
            }
            else if (this.toolBarButtonChart == e.Button)
            {
                this.ChartsCommand();
            }
            else if (this.toolBarButtonQuiz == e.Button)
            {
                this.QuizCommand("start");
            }
            else if (this.toolBarButtonOptions == e.Button)
            {
                this.OptionsCommand();
            }
        }
        private void OnLoad(object sender, System.EventArgs e)
        {
			try
			{
                // Restores the saved window position and size only when the position is
                // non-negative and both sides exceed 100 pixels, so a missing or collapsed setting
                // keeps the default layout.
                Point p = Settings.Default.AppLocation;
                Size s = Settings.Default.AppSize;
                if (0 <= p.X &&
                    0 <= p.Y &&
                    100 < s.Width &&
                    100 < s.Height)
                {
                    this.SetBounds(p.X, p.Y, s.Width, s.Height);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this, exception.Message,
                    Messages.Instance.MessageBoxTitle);
                log.Warn(exception.Message);
            }
            finally
            {
                // Placed in finally so the check for the poker site client runs even when reading
                // the settings fails.
                this.CheckForPokerSiteClient();
            }
        }
        /// <summary>
        /// Saves window bounds, closes the chart window and, when logging is on, shows the bug
        /// report form with the loaded hand history files before the app exits. Errors are shown
        /// and logged; the close is never cancelled here.
        /// </summary>
        private void OnClose(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Settings.Default.AppLocation = new Point(this.Left, this.Top);
                Settings.Default.AppSize = new Size(this.Width, this.Height);
                Settings.Default.Save();

                if (null != s_chartForm && !s_chartForm.IsDisposed)
                {
                    s_chartForm.Close();
                }
                if (m_loggingOn)
                {
                    BugReportForm bugReportForm = new BugReportForm(this, this._handHistoryFilesLoaded);
                    bugReportForm.ShowDialog();
                }
            }
            catch (System.Exception exception)
            {
                MessageBox.Show(this, exception.Message,
                    Messages.Instance.MessageBoxTitle);
                log.Warn(exception.Message);
            }
        }
        /// <summary>
        /// Lets the user pick the hero's edge; an accepted value is applied and hand ranges
        /// recomputed unless the poker site is running, in which case the app returns home. Returns
        /// whether the dialog was accepted.
        /// </summary>
        bool EditEdge(double edge)
        {
            EdgePicker edgePicker = new EdgePicker(this, edge, CurrentGame);
            Util.CenterForm(edgePicker, this, Cursor.Position);
            DialogResult dlgResult = edgePicker.ShowDialog();
            if (DialogResult.OK == dlgResult)
            {
                if (IsPokerSiteRunning)
                {
                    this.ShowHome();
                }
                else
                {
                    this.CurrentGame.Hero.HeroEdge = edgePicker.Edge;
                    this.CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                    this.CurrentGame.Analyze();
                    UpdateDisplay();
                }
            }
            return DialogResult.OK == dlgResult;
        }
        /// <summary>
        /// Callback handed to HandRangePicker: stores a user-defined range for the action node at
        /// path from the include and exclude values and re-analyzes, or returns home if the poker
        /// site is running.
        /// </summary>
        void UpdateHandRange(string path,
            double includeHandRange, double excludeHandRange)
        {
            if (IsPokerSiteRunning)
            {
                this.ShowHome();
            }
            else
            {
                this.CurrentGame.FindPlayerActionNode(path);
                CurrentGame.SetUserDefinedHandRange(path,
                    new HandRange(includeHandRange, excludeHandRange));
                CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                CurrentGame.Analyze();
                UpdateDisplay();
            }
        }
        /// <summary>
        /// Opens the hand range picker for the node at path. The picker applies changes through the
        /// UpdateHandRange delegate; if it closes without OK but reports a change, the game is
        /// re-analyzed here. Returns true only when the dialog result is OK.
        /// </summary>
        bool EditHandRange(string path)
        {
            this.CurrentGame.GetUserDefinedHandRange(path);
            DelegateUpdateHandRange updateHandRange =
                new DelegateUpdateHandRange(UpdateHandRange);
            //Make sure that the hand range is available.
            this.CurrentGame.GetHandRange(path);

            HandRangePicker picker = new HandRangePicker(this, this.CurrentGame, path, updateHandRange);
            Util.CenterForm(picker, this, Cursor.Position);
            if (DialogResult.OK != picker.ShowDialog())
            {
                if (IsPokerSiteRunning)
                {
                    this.ShowHome();
                }
                else if (picker.HandRangeChanged)
                {
                    CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                    this.CurrentGame.Analyze();
                    UpdateDisplay();
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Switches the game to the chosen site and resets its tournament structure to that site's
        /// default, because the old structure ID belongs to the previous site. Choosing the current
        /// site does nothing.
        /// </summary>
        private void OnSiteIDMenuItem_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (menuItem.Text != this.CurrentGame.SiteID)
            {
                this.CurrentGame.SiteID = menuItem.Text;
                this.CurrentGame.TournamentStructureID =
                    this.PokerSiteManager.GetDefaultTournamentStructure(
                        this.CurrentGame.SiteID, this.AppOptions).ID;
                CurrentGame.Analyze();
                UpdateDisplay();
            }
        }
        /// <summary>
        /// Shows a context menu at the cursor listing the site IDs that pass the app options
        /// filter, with the current one checked. Always returns false.
        /// </summary>
        bool ShowSiteIDMenu()
        {
            string siteID = this.CurrentGame.SiteID;
            List<MenuItem> menuItems = new List<MenuItem>();
            List<string> pokerSites =
                this.PokerSiteManager.GetFilteredPokerSiteIDs(this.AppOptions);
            foreach (string id in pokerSites)
            {
                MenuItem menuItem = new MenuItem(id, this.OnSiteIDMenuItem_Click);
                menuItems.Add(menuItem);
                if (this.CurrentGame.SiteID == id)
                {
                    menuItem.Checked = true;
                }
            }
            ContextMenu contextMenu =
                new System.Windows.Forms.ContextMenu(menuItems.ToArray());

            Point t = this.webBrowser.PointToClient(Cursor.Position);
            contextMenu.Show(this, t,
                LeftRightAlignment.Right);
            return false;
        }
        /// <summary>
        /// Stores the clicked item's text as the structure ID; the menu text comes from
        /// TournamentStructure.ToString in ShowStructureMenu.
        /// </summary>
        private void OnStructureMenuItem_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            this.CurrentGame.TournamentStructureID = menuItem.Text;
            this.CurrentGame.Analyze();
            this.UpdateDisplay();
        }
        /// <summary>
        /// Shows a context menu of the current site's tournament structures, checking the one whose
        /// ID matches the game's structure. Always returns false.
        /// </summary>
        bool ShowStructureMenu()
        {
            string siteId = this.CurrentGame.SiteID;
            string structureId = this.CurrentGame.TournamentStructureID;
            List<MenuItem> menuItems = new List<MenuItem>();
            List<TournamentStructure> tournamentStructures =
                this.PokerSiteManager.GetTournamentStructures( siteId );
            foreach (TournamentStructure tournamentStructure in tournamentStructures )
            {
                string tournamentStructureId = tournamentStructure.ToString();
                MenuItem menuItem = new MenuItem(tournamentStructureId, this.OnStructureMenuItem_Click);
                menuItems.Add(menuItem);
                if (this.CurrentGame.TournamentStructureID == tournamentStructure.ID)
                {
                    menuItem.Checked = true;
                }
            }
            ContextMenu contextMenu =
                new System.Windows.Forms.ContextMenu(menuItems.ToArray());

            Point t = webBrowser.PointToClient(Cursor.Position);
            contextMenu.Show(this, t,
                LeftRightAlignment.Right);
            return false;
        }
        /// <summary>
        /// Toggles the option stored in the item's Tag: the chip equity flag on the game, or the
        /// graphicGameView app option; then re-analyzes and redraws.
        /// </summary>
        void GameOptionsMenuItem_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            Game.GameViewOptions gameViewOption = (Game.GameViewOptions)menuItem.Tag;
            switch (gameViewOption)
            {
                case Game.GameViewOptions.ChipEquityMode:
                    if (0 != (this.CurrentGame.Flags & Game.GameFlags.ChipEquityModel))
                    {
                        this.CurrentGame.Flags &= ~Game.GameFlags.ChipEquityModel;
                    }
                    else
                    {
                        this.CurrentGame.Flags |= Game.GameFlags.ChipEquityModel;
                    }
                    break;
                case Game.GameViewOptions.GraphicGameView:
                    bool useGraphicGameView = !(bool)this.AppOptions["graphicGameView"];
                    this.AppOptions["graphicGameView"] = useGraphicGameView;
                    break;
            }

            this.CurrentGame.Analyze();
            this.UpdateDisplay();
        }
        /// <summary>
        /// Builds the game options context menu with check marks taken from the current flag and
        /// option values; the item Tags tell GameOptionsMenuItem_Click which option to toggle.
        /// Always returns false.
        /// </summary>
        bool ShowGameOptionsMenu()
        {
            ArrayList menuItems = new ArrayList();
            MenuItem menuItem;
            if (!QuizManagerActive)
            {
                //The chip equity mode is not applicable to quiz mode,
                //since quiz uses equity mode only.
                menuItem =
                    new MenuItem(
                        GameViewStrings.Instance.ChipEquityModeMenuItem,
                        this.GameOptionsMenuItem_Click);
                menuItem.Tag = Game.GameViewOptions.ChipEquityMode;
                menuItem.Checked = (0 != (this.CurrentGame.Flags & Game.GameFlags.ChipEquityModel));
                menuItems.Add(menuItem);
            }

            menuItem =
                new MenuItem(
                    GameViewStrings.Instance.GraphicGameViewMenuItem,
                    this.GameOptionsMenuItem_Click);
            menuItem.Tag = Game.GameViewOptions.GraphicGameView;
            menuItem.Checked = (bool)this.AppOptions["graphicGameView"];
            menuItems.Add(menuItem);

            ContextMenu contextMenu =
                new ContextMenu((MenuItem[])menuItems.ToArray(typeof(MenuItem)));
            Point t = webBrowser.PointToClient(Cursor.Position);
            contextMenu.Show(this, t,
                LeftRightAlignment.Right);
            return false;
        }
        /// <summary>
        /// Expands or collapses the analysis tree node at path, then re-analyzes and redraws.
        /// </summary>
        void ExpandAnalysisTreeNode(string path, bool expand)
        {
            this.CurrentGame.ExpandNode(path, expand);
            CurrentGame.Analyze();
            UpdateDisplay();
        }
        /// <summary>
        /// Opens a non-modal hand picker for playerID, defaulting to "88" when no hand is given.
        /// The player ID rides in the picker's Tag and is read back by handPicker_HandPickerClosed.
        /// Always returns false.
        /// </summary>
        bool ShowHandPicker(string playerID, string hand)
        {
            if (string.Empty == hand)
            {
                hand = "88";
            }
            HandPicker handPicker = new HandPicker(
                hand,
                Cursor.Position,
                this.RectangleToScreen(this.DisplayRectangle));
            handPicker.Tag = playerID;
            handPicker.HandPickerClosed +=
                new HandPicker.HandPickerClosedHandler(handPicker_HandPickerClosed);
            handPicker.Show(this);
            return false;
        }
        /// <summary>
        /// Applies the picked hand when it differs from the hero's hole cards or a different player
        /// was picked; closing with the same hand for the same hero changes nothing.
        /// </summary>
        void handPicker_HandPickerClosed(object sender, HandPickerEventArgs e)
        {
            string originalHoleCards = DeckUtil.CardsToString(this.CurrentGame.HeroHoleCards);
            string playerID = (string)e.Tag;
            if (null != playerID)
            {
                if (originalHoleCards != e.Hand ||
                    playerID != CurrentGame.Hero.ID)
                {
                    // Switching hero: the old hero is set to fold before HeroPlayerID changes,
                    // since Hero refers to the current hero; the new hero then pushes his whole
                    // stack, e.g. stack 1200 gives Push 1200.
                    if (CurrentGame.Hero.ID != playerID)
                    {
                        CurrentGame.Hero.Action.Type = Action.ActionType.Fold;
                        CurrentGame.Hero.Action.Amount = 0;
                        CurrentGame.HeroPlayerID = playerID;
                        CurrentGame.Hero.Action.Type = Action.ActionType.Push;
                        CurrentGame.Hero.Action.Amount = CurrentGame.Hero.Stack;
                    }
                    CurrentGame.HeroHoleCards = DeckUtil.StringToCards(e.Hand);
                    CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                    this.CurrentGame.Analyze();
                    this.UpdateDisplay();
                }
            }
        }
        /// <summary>
        /// Opens the stack editor for playerID; on OK the game is re-analyzed with ranges
        /// recomputed unless the poker site is running. Returns whether OK was pressed.
        /// </summary>
        bool ShowStackEditor(string playerID)
        {
            StackEditor stackEditor = new StackEditor(this, CurrentGame, playerID);
            Util.CenterForm(stackEditor, this, Cursor.Position);
            DialogResult dlgResult = stackEditor.ShowDialog();
            if (DialogResult.OK == dlgResult)
            {
                if (IsPokerSiteRunning)
                {
                    this.ShowHome();
                }
                else
                {
                    this.CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                    this.CurrentGame.Analyze();
                    UpdateDisplay();
                }
            }
            return DialogResult.OK == dlgResult;
        }
        /// <summary>
        /// On OK copies blinds, ante and the small-blind-eliminated flag from the picker into the
        /// game and re-analyzes, unless the poker site is running. Returns whether OK was pressed.
        /// </summary>
        bool ShowBlindPicker()
        {
            BlindPicker blindPicker = new BlindPicker(this, CurrentGame);
            Util.CenterForm(blindPicker, this, Cursor.Position);
            DialogResult dlgResult = blindPicker.ShowDialog( );
            if (DialogResult.OK == dlgResult)
            {
                if (IsPokerSiteRunning)
                {
                    this.ShowHome();
                }
                else
                {
                    this.CurrentGame.BigBlind = blindPicker.BigBlind;
                    this.CurrentGame.SmallBlind = blindPicker.SmallBlind;
                    this.CurrentGame.SmallBlindEliminated = blindPicker.SmallBlindEliminated;
                    this.CurrentGame.Ante = blindPicker.Ante;
                    this.CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                    this.CurrentGame.Analyze();
                    UpdateDisplay();
                }
            }
            return DialogResult.OK == dlgResult;
        }
        /// <summary>
        /// Applies the chosen action to the player stored in m_menuItemPlayerID by ShowActionMenu.
        /// Items with empty text are ignored, and re-analysis happens only if the action really
        /// changed.
        /// </summary>
        void ActionMenuItem_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (string.Empty != menuItem.Text)
            {
                Player player = this.CurrentGame.FindPlayerByID(m_menuItemPlayerID);
                bool playerActionChanged = false;
                switch ((Action.ActionType)menuItem.Tag)
                {
                    case Action.ActionType.RaiseTo:
                        RaiseEditor raiseEditor = new RaiseEditor(player);
                        Util.CenterForm(raiseEditor, this, Cursor.Position);
                        // The raise is applied only when the editor is confirmed with a new
                        // amount.
                        if (DialogResult.OK == raiseEditor.ShowDialog() &&
                            player.Action.Amount != raiseEditor.Amount)
                        {
                            player.Action.Type = Action.ActionType.RaiseTo;
                            player.Action.Amount = raiseEditor.Amount;
                            playerActionChanged = true;
                        }
                        break;
                    case Action.ActionType.Call:
                        if (Action.ActionType.Call != player.Action.Type)
                        {
                            player.Action.Type = Action.ActionType.Call;
                            player.Action.Amount = player.ComputeAmountToCall();
                            playerActionChanged = true;
                        }
                        break;
                    case Action.ActionType.Check:
                        if (Action.ActionType.Check != player.Action.Type)
                        {
                            player.Action.Type = Action.ActionType.Check;
                            player.Action.Amount = 0;
                            playerActionChanged = true;
                        }
                        break;
                    case Action.ActionType.Fold:
                    // The combined Fold|Check tag is handled as a plain fold.
                    case Action.ActionType.Fold | Action.ActionType.Check:
                        if (Action.ActionType.Fold != player.Action.Type)
                        {
                            player.Action.Type = Action.ActionType.Fold;
                            player.Action.Amount = 0;
                            playerActionChanged = true;
                        }
                        break;
                    case Action.ActionType.Push:
                        if (Action.ActionType.Push != player.Action.Type)
                        {
                            player.Action.Type = Action.ActionType.Push;
                            player.Action.Amount = player.Stack;
                            playerActionChanged = true;
                        }
                        break;
                }

                if (playerActionChanged)
                {
                    //Re-arrange fold, call, and all-in again.
                    int amountToCall = 0;
                    foreach (Player p in CurrentGame.Players)
                    {
                        if (Action.ActionType.Call == p.Action.Type)
                        {
                            p.Action.Amount = p.ComputeAmountToCall();
                        }
                        else if (Action.ActionType.Push == p.Action.Type &&
                            p.Action.Amount <= amountToCall)
                        {
                            p.Action.Type = Action.ActionType.Call;
                        }

                        if (p.Action.Amount > amountToCall)
                        {
                            amountToCall = p.Action.Amount;
                        }
                    }

                    Player hero = this.CurrentGame.Hero;
                    // A hero call for less than his stack is turned into a full push, e.g. stack
                    // 1500 and 400 to call becomes Push 1500.
                    if (Action.ActionType.Call == hero.Action.Type &&
                        hero.ComputeAmountToCall() < hero.Stack)
                    {
                        hero.Action.Type = Action.ActionType.Push;
                        hero.Action.Amount = hero.Stack;
                    }

                    CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                    this.CurrentGame.Analyze();
                    this.UpdateDisplay();
                }
            }
        }
        /// <summary>
        /// Builds a menu of the player's allowable actions with the action type in each item's Tag;
        /// returns false without a menu when the player has none. Always returns false.
        /// </summary>
        bool ShowActionMenu(string playerID)
        {
            Player player = this.CurrentGame.FindPlayerByID(playerID);
            Action.ActionType[] allowableActionTypes = player.AllowableActionTypesArray;
            if (null == allowableActionTypes)
            {
                return false;
            }
            MenuItem[] menuItems = new MenuItem[allowableActionTypes.Length];
            for (int i = 0; i < allowableActionTypes.Length; i++)
            {
                // RaiseTo gets "..." because choosing it opens the raise editor for an amount.
                if (Action.ActionType.RaiseTo == allowableActionTypes[i])
                {
                    menuItems[i] =
                        new MenuItem(
                            Action.GetLocalizedString(allowableActionTypes[i]) +
                                "...", this.ActionMenuItem_Click);
                    menuItems[i].Tag = allowableActionTypes[i];
                }
                else
                {
                    menuItems[i] =
                        new MenuItem(
                            Action.GetLocalizedString(allowableActionTypes[i]),
                            this.ActionMenuItem_Click);
                    menuItems[i].Tag = allowableActionTypes[i];
                }
            }
            ContextMenu contextMenu =
                new System.Windows.Forms.ContextMenu(menuItems);

            Point t = this.webBrowser.PointToClient(Cursor.Position);
            // Stored before the menu is shown because the click handlers read the target player
            // from this field.
            m_menuItemPlayerID = playerID;
            contextMenu.Show(this, t,
                LeftRightAlignment.Right);
            return false;
        }
        /// <summary>
        /// Handles the opponent model menu for the player in m_menuItemPlayerID: an item whose text
        /// starts with the localized edit word and a space opens the custom model form; any other
        /// new model name replaces the player's model.
        /// </summary>
        void ModelMenuItem_Click(object sender, System.EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            if (string.IsNullOrEmpty(menuItem.Text))
            {
                return;
            }

            Player player = CurrentGame.FindPlayerByID(m_menuItemPlayerID);

            if (menuItem.Text.ToLower().StartsWith(
                GameViewStrings.Instance.EditMessage.ToLower() + " "))
            {
                // The editor gets the model name, the game's player count and the player's index.
                CustomOpponentModelForm.SetModel(
                    player.OpponentModelName,
                    player.Game.Players.Count,
                    player.Index);
                CustomOpponentModelForm.Show();
                return;
            }

            if (player.OpponentModelName != menuItem.Text)
            {
                // User-defined ranges were based on the old model, so they are cleared before
                // switching.
                player.ClearUserDefinedHandRanges();
                if (null != CurrentGame.Tournament)
                {
                    // In a tournament the choice is stored per player ID on the tournament and the
                    // player's own name is cleared, so the tournament-level model is used; a
                    // standalone game keeps it on the player.
                    player.OpponentModelName = string.Empty;
                    CurrentGame.Tournament.OpponentModelNames[player.ID] = menuItem.Text;
                }
                else
                {
                    player.OpponentModelName = menuItem.Text;
                }
                CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                CurrentGame.Analyze();
                UpdateDisplay();
            }
        }
    }
}
