using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using SitNGoWizard.Localization;
using SitNGoWizard.Properties;

namespace SitNGoWizard
{
    /// <summary>
    /// The main window's commands: open a folder, file, pasted text, the samples or a new game;
    /// move home, up, to the previous or next game; refresh; copy; and the display of the current
    /// view (home page, tournament, or game through its XSLT view). BradeBexControl does the same
    /// for its own shell.
    /// </summary>
    public partial class MainForm
    {
        private const string SAMPLES_FOLDER = "SampleHandHistories";
        private const string TUTORIAL_FOLDER = "Tutorial";

        #region Opening

        private void OpenTournamentCommand()
        {
            if (!LicenseManager.IsValid)
            {
                return;
            }
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = Settings.Default.LastOpenedFolder;
                if (DialogResult.OK != dialog.ShowDialog(this))
                {
                    return;
                }
                OpenFile(dialog.SelectedPath);
            }
        }

        /// <summary>
        /// Opens a folder of hand histories, or one file (its folder's tournaments are listed and
        /// the file's first tournament selected). False when nothing could be opened.
        /// </summary>
        private bool OpenFile(string path)
        {
            if (!LicenseManager.IsValid || string.IsNullOrEmpty(path))
            {
                return false;
            }
            string tournamentID = string.Empty;
            string folder = path;
            if (File.Exists(path))
            {
                folder = Path.GetDirectoryName(Path.GetFullPath(path));
                Hashtable descriptions = PokerSiteManager.ParseTournamentDescriptionsFromFile(path);
                if (null != descriptions)
                {
                    foreach (string id in descriptions.Keys)
                    {
                        tournamentID = id;
                        break;
                    }
                }
            }
            CurrentFolder = folder;
            if (!Directory.Exists(folder) || !PopulateTournamentComboBox(true, tournamentID))
            {
                ShowHome();
                return false;
            }
            AddMRUFolders(CurrentFolder);
            Settings.Default.LastOpenedFolder = CurrentFolder;
            Settings.Default.Save();
            return true;
        }

        /// <summary>
        /// Lists the tournaments of the current folder's files in the tournament box; with
        /// selectTournament the given one (or the first) is selected, which loads and shows it.
        /// </summary>
        private bool PopulateTournamentComboBox(bool selectTournament, string tournamentID)
        {
            m_currentGame = null;
            m_tournaments.Clear();
            comboBoxTournament.Items.Clear();
            string[] files = CurrentFiles;
            if (null != files)
            {
                Array.Sort(files);
                foreach (string file in files)
                {
                    Hashtable descriptions = PokerSiteManager.ParseTournamentDescriptionsFromFile(file);
                    if (null == descriptions)
                    {
                        continue;
                    }
                    if (!_handHistoryFilesLoaded.Contains(file))
                    {
                        _handHistoryFilesLoaded.Add(file);
                    }
                    foreach (DictionaryEntry entry in descriptions)
                    {
                        string id = (string)entry.Key;
                        Tournament tournament = (Tournament)m_tournaments[id];
                        if (null == tournament)
                        {
                            tournament = new Tournament(PokerSiteManager, m_appOptions, file);
                            tournament.Name = id;
                            tournament.Description = (string)entry.Value ?? id;
                            m_tournaments[id] = tournament;
                            comboBoxTournament.Items.Add(tournament);
                        }
                        else if (!tournament.ContainsFile(file))
                        {
                            tournament.FileInfos.Add(new FileInfo(file));
                        }
                    }
                }
            }
            UpdateToolbarState();
            if (0 == comboBoxTournament.Items.Count)
            {
                return false;
            }
            if (selectTournament)
            {
                CurrentTournamentID = m_tournaments.ContainsKey(tournamentID) ? tournamentID : ((Tournament)comboBoxTournament.Items[0]).Name;
            }
            return true;
        }

        /// <summary>Puts the folder first in the recent folders (at most MAX_ITEMS_PER_PAGE).</summary>
        private void AddMRUFolders(string folder)
        {
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            StringCollection mru = Settings.Default.MRUFolders ?? new StringCollection();
            mru.Remove(folder);
            mru.Insert(0, folder);
            while (MAX_ITEMS_PER_PAGE < mru.Count)
            {
                mru.RemoveAt(mru.Count - 1);
            }
            Settings.Default.MRUFolders = mru;
            Settings.Default.Save();
        }

        /// <summary>Parses and analyses the tournament's hands (once), for the tournament view.</summary>
        private void LoadTournament(Tournament tournament)
        {
            if (0 < tournament.Games.Count && null != tournament.Doc)
            {
                return;
            }
            Cursor saved = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                toolStripStatusLabel.Text = string.Format("{0} {1}", Messages.Instance.LoadingTournament, tournament.Name);
                toolStripProgressBar.Value = 0;
                tournament.Analyze(true, true, toolStripProgressBar);
            }
            finally
            {
                toolStripProgressBar.Value = 0;
                toolStripStatusLabel.Text = string.Empty;
                Cursor.Current = saved;
            }
        }

        /// <summary>Opens the hand histories pasted from the clipboard.</summary>
        private void PasteHandHistory()
        {
            PasteHandHistory(Clipboard.GetText());
        }

        private bool PasteHandHistory(string text)
        {
            if (!LicenseManager.IsValid || IsPokerSiteRunning)
            {
                return false;
            }
            Dictionary<string, Tournament> tournaments = string.IsNullOrEmpty(text) ? null
                : PokerSiteManager.ParseHandHistoryText(m_appOptions, text, false);
            if (null == tournaments || 0 == tournaments.Count)
            {
                MessageBox.Show(this, Messages.Instance.NoGamesFound, Messages.Instance.MessageBoxTitle);
                return false;
            }
            CurrentFolder = string.Empty;
            m_currentGame = null;
            m_tournaments.Clear();
            comboBoxTournament.Items.Clear();
            foreach (Tournament tournament in tournaments.Values)
            {
                tournament.Description = tournament.Name;
                m_tournaments[tournament.Name] = tournament;
                comboBoxTournament.Items.Add(tournament);
            }
            CurrentTournamentID = ((Tournament)comboBoxTournament.Items[0]).Name;
            return true;
        }

        private void OpenSampleHandHistories()
        {
            OpenFile(Path.Combine(Application.StartupPath, SAMPLES_FOLDER));
        }

        private void OpenTutorialCommand()
        {
            OpenFile(Path.Combine(Application.StartupPath, TUTORIAL_FOLDER));
        }

        /// <summary>Shows the game of the current tournament with the given name.</summary>
        private bool OpenGame(string gameID)
        {
            Game game = null == CurrentTournament ? null : CurrentTournament.FindGame(gameID);
            if (null == game)
            {
                return false;
            }
            m_gameViewScrollPos = 0;
            CurrentGame = game;
            UpdateDisplay();
            return true;
        }

        private void NewGameCommand()
        {
            if (!LicenseManager.IsValid)
            {
                return;
            }
            NewGameForm form = new NewGameForm(this, PokerSiteManager, m_appOptions);
            if (DialogResult.OK != form.ShowDialog(this) || null == form.NewGame)
            {
                return;
            }
            Game game = new Game(form.NewGame);
            game.AutoRenamePlayers();
            game.CustomGame = true;
            game.Flags |= Game.GameFlags.ComputeHandRange;
            Tournament tournament = new Tournament(PokerSiteManager, m_appOptions);
            tournament.Name = "New Tournament";
            tournament.Description = tournament.Name;
            tournament.SiteID = game.SiteID;
            game.Tournament = tournament;
            tournament.Games.Add(game);
            m_tournaments.Clear();
            comboBoxTournament.Items.Clear();
            m_tournaments[tournament.Name] = tournament;
            // As for a quiz, the backing field marks that there is no folder behind the game.
            _currentFolder = CURRENTFOLDER_NewGame;
            CurrentGame = game;
            UpdateDisplay();
        }

        /// <summary>Writes the current game to the hand history editor's file (as a saved game).</summary>
        private void SaveCurrentGameHistory(string fileName)
        {
            CurrentGame.Save(fileName);
        }

        #endregion

        #region Navigation

        private void HomePageCommand()
        {
            CurrentFolder = string.Empty;
            CurrentTournamentID = string.Empty;
            CurrentGame = null;
            UpdateToolbarState();
            ShowHome();
        }

        /// <summary>From a game up to its tournament, from a tournament up to the home page.</summary>
        private void UpCommand()
        {
            if (null != CurrentGame && null != CurrentTournament && null != CurrentTournament.Doc)
            {
                CurrentGame = null;
                UpdateDisplay();
            }
            else
            {
                HomePageCommand();
            }
        }

        private void PreviousCommand()
        {
            MoveTo(null == CurrentGame ? null : PreviousGame, GetPreviousTournamentID());
        }

        private void NextCommand()
        {
            MoveTo(null == CurrentGame ? null : NextGame, GetNextTournamentID());
        }

        /// <summary>In a game: to the given game (selecting its tournament); in the tournament view: to the given tournament.</summary>
        private void MoveTo(Game game, string tournamentID)
        {
            if (!LicenseManager.IsValid)
            {
                return;
            }
            if (null == CurrentGame)
            {
                if (!string.IsNullOrEmpty(tournamentID))
                {
                    CurrentTournamentID = tournamentID;
                }
                return;
            }
            if (null == game)
            {
                return;
            }
            if (null != game.Tournament && CurrentTournament != game.Tournament && m_tournaments.ContainsKey(game.Tournament.Name))
            {
                CurrentTournamentID = game.Tournament.Name;
            }
            CurrentGame = game;
            UpdateDisplay();
        }

        /// <summary>Reads the current folder again, keeping the tournament and game shown.</summary>
        private void RefreshCommand()
        {
            if (string.IsNullOrEmpty(CurrentFolder) || !Directory.Exists(CurrentFolder))
            {
                UpdateDisplay();
                return;
            }
            string gameID = null == CurrentGame ? null : CurrentGame.Name;
            PopulateTournamentComboBox(true, CurrentTournamentID);
            if (null != gameID)
            {
                OpenGame(gameID);
            }
        }

        #endregion

        #region Copy

        private void CopyToClipboardCommand()
        {
            if (null != CurrentGame)
            {
                UI.CopyToClipboardOptions options = new UI.CopyToClipboardOptions(this);
                if (DialogResult.OK != options.ShowDialog(this))
                {
                    return;
                }
                if (null != options.Exporter)
                {
                    options.Exporter.CopyToClipboard(AppOptions, CurrentGame);
                    return;
                }
            }
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                DrawToBitmap(bitmap, new Rectangle(0, 0, Width, Height));
                Clipboard.SetImage(bitmap);
            }
        }

        #endregion

        #region Display

        private XslCompiledTransform Transform(ref XslCompiledTransform transform, string name)
        {
            return transform ?? (transform = CompileTransform(Util.GetXslFile(name)));
        }

        /// <summary>
        /// Shows the current game (analysed again) through the game view, else the current
        /// tournament's game list, else the home page; the home page alone while a poker client
        /// runs or the licence is expired or in error.
        /// </summary>
        public void UpdateDisplay()
        {
            Cursor saved = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (IsPokerSiteRunning || LicenseManager.State.Expired == LicenseManager.CurrentState
                    || LicenseManager.State.Error == LicenseManager.CurrentState)
                {
                    ShowHome();
                    return;
                }
                XsltArgumentList args = new XsltArgumentList();
                args.AddParam("data-folder", "", Util.GetDataFolder());
                args.AddParam("four-color-deck", "", (bool)m_appOptions["fourColorDeck"]);
                XmlDocument doc;
                XslCompiledTransform transform;
                if (null != CurrentGame)
                {
                    CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                    doc = new XmlDocument();
                    doc.AppendChild(CurrentGame.Analyze(doc));
                    doc.Save(Util.GetTempXmlFile("Game"));
                    transform = (bool)m_appOptions["graphicGameView"]
                        ? Transform(ref _gameTableViewTransform, "GameTableView")
                        : Transform(ref _gameSummaryViewTransform, "GameSummaryView");
                    args.AddParam("game_id", "", CurrentGame.Name);
                    args.AddParam("allow-translate", "", LocalizationManager.Instance.AllowTranslation(typeof(GameViewStrings).Name));
                }
                // A quiz's tournament gets its document when its answered games are first listed (quiz:quit).
                else if (null != CurrentTournament && (null != CurrentTournament.Doc
                    || QuizManagerActive && CurrentTournament.Analyze(true, true, toolStripProgressBar)))
                {
                    doc = CurrentTournament.Doc;
                    transform = Transform(ref _tournamentTransform, "Tournament");
                    args.AddParam("allow-translate", "", LocalizationManager.Instance.AllowTranslation(typeof(TournamentViewStrings).Name));
                }
                else
                {
                    ShowHome();
                    return;
                }
                ShowPage(doc, transform, args);
                UpdateToolbarState();
            }
            catch (Exception e)
            {
                log.Warn(e.Message);
                log.Warn(e.StackTrace);
                MessageBox.Show(this, e.Message, Messages.Instance.MessageBoxTitle);
            }
            finally
            {
                Cursor.Current = saved;
            }
        }

        #endregion
    }
}
