/*
 * Drives the main window's home screen and navigation. UpdateToolbarState sets which toolbar
 * buttons work from the license state, the current folder mode and whether a poker site is
 * running. The home pages are built as lists of links whose targets are command strings such as
 * "pokerapp:site:user:page:folder", and those strings lead back into these methods. The tournament
 * and game properties move through the games of one tournament, and past its first or last game
 * into the tournament before or after, which they load as a side effect. Most of these members
 * share CurrentFolder, m_tournaments, comboBoxTournament and m_currentGame.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using log4net;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;


using SitNGoWizard.Localization;
using SitNGoWizard.UI;
using SitNGoWizard.Properties;




namespace SitNGoWizard
{
    public partial class MainForm : Form, ILocalizable, IMainForm
    {
        private const int WM_HOTKEY = 0x0312;

        #region helper functions

        /// <summary>
        /// Works in two passes: a baseline that follows only IsPokerSiteRunning and
        /// QuizManagerActive, then one branch by license and folder mode that overwrites part of
        /// it. The order matters. For example, Refresh starts enabled when no site is running, but
        /// the new-game branch then turns it off.
        /// </summary>
        public void UpdateToolbarState()
        {
            toolBarButtonNewGame.Enabled = !IsPokerSiteRunning;
            toolBarButtonBrowseFolder.Enabled = !IsPokerSiteRunning;
            toolBarButtonRefresh.Enabled = !IsPokerSiteRunning;
            toolBarButtonEditHandHistory.Enabled = !IsPokerSiteRunning;
            // Needs a loaded game with fewer than ten players and no running site: 9 players
            // enables it, 10 disables it.
            toolBarButtonSendHandToNashCalculator.Enabled = !IsPokerSiteRunning && null != CurrentGame && 10 > CurrentGame.Players.Count;
            toolBarButtonPaste.Enabled = !IsPokerSiteRunning;
            toolBarButtonQuiz.Enabled = !QuizManagerActive;
            // An empty tournament list keeps the combo box disabled even when no site is running.
            comboBoxTournament.Enabled = 0 < comboBoxTournament.Items.Count && !IsPokerSiteRunning;
            
            // An invalid license overrides every earlier setting. It also turns off Home and
            // Options, which no other branch touches.
            if (!LicenseManager.IsValid)
            {
                toolBarButtonNewGame.Enabled = false;
                toolBarButtonBrowseFolder.Enabled = false;
                toolBarButtonHomePage.Enabled = false;
                toolBarButtonUp.Enabled = false;
                toolBarButtonPrevious.Enabled = false;
                toolBarButtonNext.Enabled = false;
                toolBarButtonRefresh.Enabled = false;
                toolBarButtonEditHandHistory.Enabled = false;
                toolBarButtonSendHandToNashCalculator.Enabled = false;
                toolBarButtonChart.Enabled = false;
                toolBarButtonQuiz.Enabled = false;
                toolBarButtonOptions.Enabled = false;
                comboBoxTournament.Enabled = false;
            }
            else if (CURRENTFOLDER_NewGame == CurrentFolder)
            {
                // New-game mode has no tournament to browse, so navigation and Refresh are off.
                // Chart stays available unless a quiz is active.
                toolBarButtonUp.Enabled = false;
                toolBarButtonPrevious.Enabled = false;
                toolBarButtonNext.Enabled = false;
                toolBarButtonRefresh.Enabled = false;
                toolBarButtonChart.Enabled = !QuizManagerActive;
                comboBoxTournament.Enabled = false;
            }
            else if (CURRENTFOLDER_QuizGame == CurrentFolder)
            {
                // Quiz mode walks games through HasPreviousGame and HasNextGame. Chart follows
                // HasNextGame rather than the running-site flag.
                toolBarButtonUp.Enabled = (null != CurrentGame && string.Empty != CurrentGame.Name);
                toolBarButtonPrevious.Enabled = HasPreviousGame;
                toolBarButtonNext.Enabled = HasNextGame;
                toolBarButtonRefresh.Enabled = false;
                toolBarButtonChart.Enabled = HasNextGame;
                comboBoxTournament.Enabled = false;
            }
            else
            {
                // Folder mode with a tournament selected. When a named game is shown, Previous and
                // Next step through games. Otherwise they step between tournaments, and an empty
                // neighbouring ID leaves the button disabled.
                if (0 <= comboBoxTournament.SelectedIndex)
                {
                    toolBarButtonRefresh.Enabled = !IsPokerSiteRunning;

                    if (null != CurrentGame && string.Empty != CurrentGame.Name)
                    {
                        toolBarButtonPrevious.Enabled = HasPreviousGame && !IsPokerSiteRunning;
                        toolBarButtonNext.Enabled = HasNextGame && !IsPokerSiteRunning;
                        toolBarButtonChart.Enabled = !IsPokerSiteRunning;
                        toolBarButtonUp.Enabled = !IsPokerSiteRunning;
                    }
                    else
                    {
                        toolBarButtonPrevious.Enabled = (string.Empty != GetPreviousTournamentID() && !IsPokerSiteRunning);
                        toolBarButtonNext.Enabled = (string.Empty != GetNextTournamentID() && !IsPokerSiteRunning);
                        toolBarButtonChart.Enabled = false;
                        toolBarButtonUp.Enabled = false;
                    }
                }
                else
                {
                    // With no tournament selected, only Chart can stay on, and only while a game
                    // is loaded and no site runs.
                    toolBarButtonPrevious.Enabled = false;
                    toolBarButtonNext.Enabled = false;
                    toolBarButtonRefresh.Enabled = false;
                    toolBarButtonUp.Enabled = false;
                    toolBarButtonChart.Enabled = (null != CurrentGame && !IsPokerSiteRunning);
                }
            }
        }

        /// <summary>
        /// The element names come from the Elem and Attr enum names. XmlDocument.CreateElement does
        /// not insert the node, so the caller must append it to the tree.
        /// </summary>
        private System.Xml.XmlElement CreateLinkElement(XmlDocument doc, string description, string icon, string link)
        {
            System.Xml.XmlElement elem;

            elem = doc.CreateElement(Elem.Link.ToString());

            elem.SetAttribute(Attr.description.ToString(), description);
            elem.SetAttribute(Attr.icon.ToString(), icon);
            elem.SetAttribute(Attr.link.ToString(), link);

            return elem;
        }

        /// <summary>
        /// Check evaluation period and warn the user if necessary.
        /// </summary>
        private void ShowTrialWarning()
        {
            // The flow is: leave early while more than 30 days remain; allow at most one prompt
            // per hour through LastTrialModeWarning; pick a message; show it; then quit if the
            // trial has expired.
            log.DebugFormat("activeDays={0}", LicenseManager.ActiveDaysRemaining);

            // if we have more than 30 days left, the only thing we deserve is to be left alone...:-)
            if (30 < LicenseManager.ActiveDaysRemaining)
            {
                return;
            }

            // Allow the user to be interrupted at most once an hour
            TimeSpan timeDiff = DateTime.Now.Subtract(LastTrialModeWarning);
            // TotalHours below 1 means the last check was under an hour ago. For example, 45
            // minutes gives 0.75 and the method returns. The timestamp below is updated even when
            // no message ends up being chosen.
            if (1 > timeDiff.TotalHours)
            {
                return;
            }

            // Update the time stamp
            LastTrialModeWarning = DateTime.Now;

            // Encourage the user to license the application if necessary
            string msg = string.Empty;
            // The exit is deferred until after the dialog so the user can read why the application
            // is closing.
            bool exit = false;
            // The expired case does not check m_trialWarningDisplayed. It therefore repeats at the
            // hourly limit, while the other messages appear once per run.
            if (LicenseManager.State.Expired == LicenseManager.CurrentState)
            {
                if (Settings.Default.RegistrationSubmitted)
                {
                    msg = @"Your SitNGo Wizard trial has not been activated yet. Please try again later.";
                }
                else
                {
                    msg = @"Your SitNGo Wizard 30 day trial has expired. If you wish to continue using the software, please click the link below to register. Registration costs only $99US. And remember, registration comes with our no questions asked money back guarantee.";
                }

                exit = true;
            }
            else if(!m_trialWarningDisplayed)
            {
                // A submitted registration takes priority over the day count. The exact-one-day
                // case is tested before the five-day range so its wording is singular. With 3 days
                // left the formatted text says 3 days. Between 6 and 30 days with no registration,
                // msg stays empty and nothing is shown.
                if (Settings.Default.RegistrationSubmitted)
                {
                    msg = @"Your SitNGo Wizard license has not been activated yet. It will be activated within 24 hours after receiving payment.";
                }
                else if (1 == LicenseManager.ActiveDaysRemaining)
                {
                    msg = @"Your SitNGo Wizard trial expires in 1 day. Do you want to register now?";
                }
                else if (5 >= LicenseManager.ActiveDaysRemaining)
                {
                    msg = String.Format(@"Your SitNGo Wizard trial expires in {0} days. Do you want to register now?", LicenseManager.ActiveDaysRemaining);
                }
            }

            log.DebugFormat("msg={0}", msg);
            // An empty message skips the dialog and leaves m_trialWarningDisplayed unset, so a
            // later call can still warn.
            if (string.Empty != msg)
            {
                m_trialWarningDisplayed = true;
                // Once a registration has been submitted there is nothing to offer, so only OK is
                // shown. Otherwise a Yes answer opens the license dialog.
                if (Settings.Default.RegistrationSubmitted)
                {
                    MessageBox.Show(this, msg, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Question);
                }
                else if (DialogResult.Yes == MessageBox.Show(this, msg, Messages.Instance.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    ShowLicenseManagement();
                }
            }

            // The flag was set before the dialogs, so in the expired state the application exits
            // whatever the user answered in them.
            if (exit)
            {
                log.Error("Exiting");
                Application.Exit();
            }
        }

        /// <summary>
        /// Clears CurrentFolder, then builds one HomePage. The chain picks its content: expired
        /// license, license error, the normal start page, no tournaments, or no games. Every path
        /// except an exception reaches the single hp.Show at the end.
        /// </summary>
        private void ShowHome()
        {
            log.Debug(@"ShowHome starts");
            try
            {
                CurrentFolder = string.Empty;
                HomePage hp = new HomePage(this);
                log.Debug(@"before check license");
                // Expired and not yet registered: the page offers only "register:" and "exit:"
                // command links, so nothing else can be used.
                if (LicenseManager.State.Expired == LicenseManager.CurrentState)
                {
                    log.Debug(@"license expired");
                    if (Settings.Default.RegistrationSubmitted)
                    {
                        hp.Heading = Messages.Instance.WaitingForActivationHeading;
                        hp.Message = Messages.Instance.WaitingForActivationMessage;
                        hp.Show();
                    }
                    else
                    {
                        hp.Heading = Messages.Instance.TrialPeriodExpiredHeading;
                        hp.Message = Messages.Instance.TrialPeriodExpired;
                        hp.AddLink(@"unlock", Messages.Instance.RegisterNow, @"register:");
                        hp.AddLink(@"delete", @"Exit", @"exit:");
                    }
                }
                else if (LicenseManager.State.Error == LicenseManager.CurrentState)
                {
                    log.Debug(@"License error");
                    hp.Heading = Messages.Instance.LicenseErrorHeading;

                    // The error code chooses the message. Connection and generic errors add an
                    // "initlicense:" retry link. Its label depends on LicenseID: zero or more
                    // offers to verify the existing license, a negative value offers a trial. A
                    // system clock error gets no retry link. Every error page ends with the exit
                    // link.
                    switch (LicenseManager.CurrentErrorCode)
                    {
                        case LicenseManager.ErrorCode.ServerConnection:
                            hp.Message = Messages.Instance.ConnectionError;
                            hp.AddLinkSpacer();
                            hp.AddLink(@"lock", (0 <= LicenseManager.LicenseID) ? Messages.Instance.VerifyLicenseMessage : Messages.Instance.GetTrial, @"initlicense:");
                            break;
                        case LicenseManager.ErrorCode.SystemClock:
                            hp.Message = Messages.Instance.SystemClock;
                            break;
                        default:
                            hp.Message = Messages.Instance.LicenseError;
                            hp.AddLinkSpacer();
                            hp.AddLink(@"lock", (0 <= LicenseManager.LicenseID) ? Messages.Instance.VerifyLicenseMessage : Messages.Instance.GetTrial, @"initlicense:");
                            break;
                    }

                    hp.AddLinkSpacer();
                    hp.AddLink(@"delete", Messages.Instance.Exit, @"exit:");
                }
                else if (string.Empty == CurrentFolder)
                {
                    log.DebugFormat("current folder={0}", CurrentFolder);
                    hp.Title = string.Empty;
                    hp.Heading = HomePageStrings.Instance.HeadingString;

                    log.Debug(@"add new game link");
                    // Links that open hand histories, start games or show tutorials or samples are
                    // left out while a poker site runs. Survey, quiz, options and the final spacer
                    // are always added.
                    if (!IsPokerSiteRunning)
                        hp.AddLink(@"newgame", HomePageStrings.Instance.NewGamePrompt, @"newgame:");

                    if (!IsPokerSiteRunning)
                        hp.AddLink(@"open", HomePageStrings.Instance.OpenTournamentPrompt, @"openfolder:");

                    if (!IsPokerSiteRunning)
                        hp.AddLink(@"mru", HomePageStrings.Instance.RecentFoldersPrompt, @"mrufolders:");

                    if (!IsPokerSiteRunning)
                        hp.AddLinkSpacer();

                    hp.AddLink(@"survey", HomePageStrings.Instance.HandRangeSurveyPrompt, @"survey:");

                    if (!IsPokerSiteRunning)
                        hp.AddLinkSpacer();

                    hp.AddLink(@"quiz", HomePageStrings.Instance.QuizPrompt, @"quiz:start");

                    if (!IsPokerSiteRunning)
                        hp.AddLink(@"tutorial", HomePageStrings.Instance.TutorialPrompt, @"tutorial:");

                    if (!IsPokerSiteRunning)
                        hp.AddLink(@"mru", HomePageStrings.Instance.SampleHandHistoriesPrompt, @"sample:");

                    // The translate link appears only when the interface language name is not
                    // "en".
                    if (@"en" != LocalizationManager.Instance.LanguageName)
                    {
                        hp.AddLink(@"translate", CommonStrings.Instance.TranslateLabel, @"translate:");
                    }

                    hp.AddLink(@"options", HomePageStrings.Instance.OptionsPrompt, @"options:");

                    // License management is offered on the start page only in the trial state.
                    if (LicenseManager.State.Trial == LicenseManager.CurrentState)
                    {
                        hp.AddLink(@"unlock", HomePageStrings.Instance.LicenseManagementPrompt, @"register:");
                    }

                    hp.AddLinkSpacer();

                    if (!IsPokerSiteRunning)
                    {
                        log.Debug(@"add poker apps link");
                        // Each known site gets a link only if it resolves to a site object and
                        // reports hand histories. The label uses the listed ID; the command uses
                        // site.ID.
                        string[] siteIDs = PokerSiteManager.PokerSiteIDs;
                        if (null != siteIDs)
                        {
                            IPokerSite site;
                            foreach (string id in siteIDs)
                            {
                                site = PokerSiteManager.GetPokerSite(id);
                                if (null != site && site.HasHandHistories())
                                {
                                    hp.AddLink(site.AppIcon, String.Format(@"Open a {0} hand history", id), String.Format(@"pokerapp:{0}", site.ID));
                                }
                            }
                        }
                    }
                    log.Debug(@"end of add links");
                }
                else if (0 == comboBoxTournament.Items.Count || string.Empty == CurrentTournamentID)
                {
                    // Reached when no tournament is loaded or none can be identified, so the page
                    // offers only to open another folder or go home.
                    log.Debug(@"no tournaments found");
                    hp.Heading = Messages.Instance.NoTournamentsFoundHeading;
                    hp.Message = Messages.Instance.NoTournamentsFound;
                    hp.AddLink(@"open", Messages.Instance.OpenTournamentFolder, @"openfolder:");
                    hp.AddBackToHomeLink();
                }
                else
                {
                    // Tournaments exist, but the selected one yielded no games.
                    log.Debug(@"no games found");
                    hp.Heading = Messages.Instance.NoGamesFoundHeading;
                    hp.Message = Messages.Instance.NoGamesFound;
                    hp.AddBackToHomeLink();
                }

                log.Debug(@"before home.Show");
                hp.Show();
                log.Debug(@"ShowHome returns");
            }
            catch (Exception ex)
            {
                // Any failure while building the page is logged and reported. No page is shown in
                // that case.
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(this, ex.Message, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ShowLicenseManagement()
        {
            // The display is refreshed only when the dialog closes with OK. Cancel leaves the
            // current view as it is.
            LicenseManagementForm f = new LicenseManagementForm(ParentForm);
            if (DialogResult.OK == f.ShowDialog())
            {
                UpdateDisplay();
            }
        }

        private void ShowHandRangeSurvey()
        {
            HandRangeSurveyForm.ShowDialog();
        }

        private void ShowMRUFolders()
        {
            // Without a valid license no page is built at all, which matches the disabled toolbar.
            if (!LicenseManager.IsValid)
            {
                return;
            }

            HomePage hp = new HomePage(this);
            hp.Heading = HomePageStrings.Instance.RecentFoldersPrompt;

            StringCollection mru = Settings.Default.MRUFolders;
            // A null or empty list shows just the heading. Blank entries are skipped, and each
            // link carries the full folder path after "mrufolder:".
            if (null != mru && 0 < mru.Count)
            {
                foreach (string folder in mru)
                {
                    if (string.Empty != folder)
                    {
                        hp.AddLink(@"mru", folder, String.Format(@"mrufolder:{0}", folder));
                    }
                }
            }
            hp.Show();
        }

        /// <summary>
        /// Show the list of hand histories or a particular user's or particular folder's hand histories 
        /// </summary>
        /// <param name="siteID">Poker Site ID</param>
        /// <param name="userID">User ID ("" if we're supposed to guess)</param>
        /// <param name="page">Page number (0 for first page)</param>
        /// <returns>True if a hand history folder was successfully opened, false otherwise.</returns>
        private bool ShowPokerAppHandHistories(string siteID, string userID, int page)
        {
            // Works as a drill-down over three levels: choose a user, choose a folder one page at
            // a time, then open it. Each link re-enters through a
            // "pokerapp:site:user[:page[:folder]]" command, so the parameters arrive back here.
            HomePage hp = new HomePage(this);

            IPokerSite site = PokerSiteManager.GetPokerSite(siteID);
            // An unknown site or an empty application folder returns false without showing
            // anything.
            if (null == site || string.Empty == site.AppFolder)
            {
                return false;
            }

            string[] users = site.GetHandHistoryUserIDs();

            // If we're supposed to guess and there's only one user, take that one.
            if (string.Empty == userID && null != users && 1 == users.Length)
            {
                userID = users[0];
            }

            // Is this the subfolders level?
            string[] folderIDs = site.GetHandHistoryFolderIDs(userID);
            // A non-empty folder list means the chosen user has subfolders to pick from. Otherwise
            // the user level below decides.
            if (null != folderIDs && 0 < folderIDs.Length)
            {
                // If there's only one folder then no need to ask which folder is needed, this is good on laptops 
                // where we can never archieve the previous HHs.  
                if (1 == folderIDs.Length)
                {
                    // A single folder is opened directly, is recorded in the recent-folders list
                    // and redraws the display. Control then falls through to the final Show and
                    // returns true.
                    string[] folders = site.GetHandHistoryFolders(userID);
                    log.InfoFormat(@"folder={0}", folders[0]);
                    CurrentFolder = folders[0];
                    PopulateTournamentComboBox(true, string.Empty);
                    AddMRUFolders(CurrentFolder);
                    UpdateDisplay();
                }
                else
                {
                    hp.Heading = HomePageStrings.Instance.SelectFolderHeading;

                    string[] folders = site.GetHandHistoryFolders(userID);
                    // Pages are slices of folderIDs. With a page size of 10, page 2 gives first =
                    // 20 and last = min(30, Length). With 25 folders, last = 25 and no Next link
                    // is added. The folders array is indexed with the same bounds, so it must be
                    // at least as long as folderIDs.
                    int first = page * MAX_ITEMS_PER_PAGE;
                    int last = (first + MAX_ITEMS_PER_PAGE) < folderIDs.Length ? (first + MAX_ITEMS_PER_PAGE) : folderIDs.Length;

                    // Previous is offered only past the first page, so page - 1 is never negative.
                    if (0 < first)
                    {
                        hp.AddLink(@"open", CommonStrings.Instance.PreviousLabel, String.Format(@"pokerapp:{0}:{1}:{2}", siteID, userID, (page - 1)));
                    }

                    for (int i = first; i < last; i++)
                    {
                        // Only the last backslash-separated segment is shown as the label, so
                        // "C:\HH\Turbo" appears as "Turbo". The command keeps the full path.
                        string[] folderNameParts = folders[i].Split(new char[] { '\\' });
                        hp.AddLink(@"open", folderNameParts[folderNameParts.Length - 1], String.Format(@"pokerapp:{0}:{1}:{2}:{3}", siteID, userID, page, folders[i]));
                    }

                    // Next is added only while folders remain beyond this page.
                    if (last < folderIDs.Length)
                    {
                        hp.AddLink(@"open", CommonStrings.Instance.NextLabel, String.Format(@"pokerapp:{0}:{1}:{2}", siteID, userID, (page + 1)));
                    }
                }
            }
            else
            {
                // There are no subfolders. Several users force a choice, because any of them may
                // be the one holding hand histories.
                users = site.GetHandHistoryUserIDs();
                // user selection is required if there's multiple users.  Since users may have never played any games,
                // this is the only way to get to the one that has played
                if (null != users && 1 < users.Length)
                {
                    hp.Heading = Messages.Instance.SelectUserID;

                    // use this to make the user list clickable
                    foreach (string user in users)
                    {
                        hp.AddLink(@"open", user, String.Format(@"pokerapp:{0}:{1}", siteID, user));
                    }
                }
                else
                {
                    // With one user or none, the folder is the site's hand history folder plus
                    // userID plus a backslash, so an empty userID gives the base folder.
                    // Directory.GetFiles throws if the folder does not exist, and nothing here
                    // catches that.
                    string folder = site.GetHandHistoryFolder() + userID + @"\";
                    string[] files = System.IO.Directory.GetFiles(folder);

                    if (null != files && 0 < files.Length)
                    {
                        log.InfoFormat(@"folder={0}", folder);

                        CurrentFolder = folder;

                        // If no tournament can be read from the files, a no-tournaments page
                        // replaces the browser and the call reports failure.
                        if (!PopulateTournamentComboBox(true, string.Empty))
                        {
                            hp.Heading = Messages.Instance.NoTournamentsFoundHeading;
                            hp.Message = Messages.Instance.NoTournamentsFound;
                            hp.AddLink(@"open", Messages.Instance.OpenTournamentFolder, @"openfolder:");
                            hp.AddBackToHomeLink();
                            hp.Show();
                            return false;
                        }

                        // On success hp is never shown. The loaded folder takes over the view, and
                        // the toolbar and recent-folders list are updated.
                        UpdateToolbarState();
                        AddMRUFolders(CurrentFolder);
                        return true;
                    }
                    else
                    {
                        // An empty folder reports the site ID in a message box and returns false.
                        MessageBox.Show(this, (Messages.Instance.NoHandHistoriesFound + @": " + siteID + @"."), Messages.Instance.MessageBoxTitle);
                        return false;
                    }
                }
            }

            hp.Show();
            return true;
        }
        #endregion
        #region properties

        public Hashtable Tournaments
        {
            // Hands out the table itself, keyed by tournament name as CurrentTournament's lookup
            // shows. Changes made through it affect this form's state.
            get { return m_tournaments; }
        }

        public string CurrentTournamentID
        {
            // A sole tournament is returned by name whatever the combo box shows. With several,
            // the selected combo item decides, and no selection gives an empty string.
            get
            {
                if (null == m_tournaments || 0 == m_tournaments.Count)
                {
                    return string.Empty;
                }
                else if (1 == m_tournaments.Count)
                {
                    // Hashtable has no positional access, so the loop returns its only value on
                    // the first pass.
                    foreach (Tournament tournament in m_tournaments.Values)
                    {
                        return tournament.Name;
                    }
                }

                if (0 <= comboBoxTournament.SelectedIndex)
                {
                    Tournament t = (Tournament)(comboBoxTournament.Items[comboBoxTournament.SelectedIndex]);
                    if (null != t)
                    {
                        return t.Name;
                    }
                }

                return string.Empty;
            }
            set
            {
                // A non-empty name selects the combo item with the same name and clears the
                // current game. A name that no item has changes nothing. An empty value clears
                // both the table and the combo box.
                log.DebugFormat(@"value={0}", value);

                if (string.Empty != value)
                {
                    log.DebugFormat(@"comboBoxTournament.Items={0}", comboBoxTournament.Items);
                    log.DebugFormat(@"comboBoxTournament.Items.Count={0}", comboBoxTournament.Items.Count);
                    for (int i = 0; i < comboBoxTournament.Items.Count; i++)
                    {
                        Tournament t = (Tournament)comboBoxTournament.Items[i];
                        log.DebugFormat(@"t={0}", t);
                        if (null != t && value == t.Name)
                        {
                            m_currentGame = null;

                            // If the match is already selected, assigning SelectedIndex would not
                            // change the selection. In that case the tournament is loaded directly
                            // here, with the scroll position reset to the top. A failed load is
                            // reported in a message box and not rethrown.
                            if (comboBoxTournament.SelectedIndex != i)
                            {
                                comboBoxTournament.SelectedIndex = i;
                            }
                            else
                            {
                                Tournament tournament = (Tournament)m_tournaments[value];
                                log.DebugFormat(@"tournament={0}", tournament);
                                if (null != tournament)
                                {
                                    try
                                    {
                                        m_tournamentViewScrollPos = 0;
                                        log.Debug(@"before LoadTournament");
                                        LoadTournament(tournament);
                                        log.Debug(@"after LoadTournament");
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Debug(ex.Message);
                                        log.Debug(ex.StackTrace);
                                        MessageBox.Show(this, ex.Message, Messages.Instance.MessageBoxTitle);
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
                else
                {
                    m_tournaments.Clear();
                    comboBoxTournament.Items.Clear();
                }
            }
        }

        public Tournament CurrentTournament
        {
            // A sole tournament is always returned. With several and no ID, the result is null.
            // Otherwise it is a Hashtable lookup, which yields null for an unknown name rather
            // than throwing.
            get
            {
                if (null == m_tournaments || 0 == m_tournaments.Count)
                {
                    return null;
                }
                else if (1 == m_tournaments.Count)
                {
                    foreach (Tournament tournament in m_tournaments.Values)
                    {
                        return tournament;
                    }
                }

                if (string.Empty == CurrentTournamentID)
                {
                    if (1 < m_tournaments.Count)
                    {
                        return null;
                    }
                    else
                    {
                        foreach (Tournament tournament in m_tournaments.Values)
                        {
                            return tournament;
                        }
                    }
                }
                else
                {
                    return (Tournament)m_tournaments[CurrentTournamentID];
                }

                return null;
            }
        }

        public Game CurrentGame
        {
            get { return m_currentGame; }

            // Stores a new object built from value, not value itself. The exact-type test keeps a
            // QuizGame as a QuizGame, while any other type, including types derived from QuizGame,
            // is rebuilt as a plain Game.
            set
            {
                if (null == value)
                {
                    m_currentGame = null;
                }
                else
                {
                    if (typeof(QuizGame) == value.GetType())
                    {
                        m_currentGame = new QuizGame((QuizGame)value);
                    }
                    else
                    {
                        m_currentGame = new Game(value);
                    }
                }
            }
        }

        public Game PreviousGame
        {
            // Finds the current game's position by name. At index 0, or -1 when not found, it
            // moves to the previous tournament, loads it, and returns that tournament's last game.
            // Reading this property therefore changes the loaded tournament. Index 3 returns
            // Games[2].
            get
            {
                if (string.Empty == CurrentTournamentID || null == CurrentGame || string.Empty == CurrentGame.Name)
                {
                    return null;
                }

                Game target = CurrentTournament.FindGame(CurrentGame.Name);

                int index = CurrentTournament.Games.IndexOf(target);

                if (0 >= index)
                {
                    string id = GetPreviousTournamentID();
                    if (string.IsNullOrEmpty(id))
                    {
                        return null;
                    }
                    else
                    {
                        Tournament tournament = (Tournament)Tournaments[id];
                        LoadTournament(tournament);

                        if (0 == tournament.Games.Count)
                        {
                            return null;
                        }

                        return (Game)tournament.Games[tournament.Games.Count - 1];
                    }
                }

                return (Game)CurrentTournament.Games[index - 1];
            }
        }

        public bool HasPreviousGame
        {
            get
            {
                // Mirrors PreviousGame without loading anything: true when an earlier game exists
                // here or a previous tournament ID exists.
                if (string.Empty == CurrentTournamentID || null == CurrentGame || string.Empty == CurrentGame.Name)
                {
                    return false;
                }

                Game target = CurrentTournament.FindGame(CurrentGame.Name);

                int index = CurrentTournament.Games.IndexOf(target);

                return (0 < index || !string.IsNullOrEmpty(GetPreviousTournamentID()));
            }
        }

        public Game NextGame
        {
            get
            {
                // Mirrors PreviousGame forwards. With 5 games, index 4 meets Count - 1 and moves
                // on to the first game of the next tournament, which is loaded as a side effect.
                // Index 2 returns Games[3].
                if (string.Empty == CurrentTournamentID || null == CurrentGame || string.Empty == CurrentGame.Name)
                {
                    return null;
                }

                Game target = CurrentTournament.FindGame(CurrentGame.Name);

                int index = CurrentTournament.Games.IndexOf(target);

                if (index >= (CurrentTournament.Games.Count - 1))
                {
                    string id = GetNextTournamentID();
                    if (string.IsNullOrEmpty(id))
                    {
                        return null;
                    }
                    else
                    {
                        Tournament tournament = (Tournament)Tournaments[id];
                        LoadTournament(tournament);

                        if (0 == tournament.Games.Count)
                        {
                            return null;
                        }

                        return (Game)tournament.Games[0];
                    }
                }

                return (Game)CurrentTournament.Games[index + 1];
            }
        }

        public bool HasNextGame
        {
            get
            {
                // True when a later game exists in this tournament or a next tournament ID exists.
                // Nothing is loaded.
                if (string.Empty == CurrentTournamentID || null == CurrentGame || string.Empty == CurrentGame.Name)
                {
                    return false;
                }

                Game target = CurrentTournament.FindGame(CurrentGame.Name);

                int index = CurrentTournament.Games.IndexOf(target);

                return (index < (CurrentTournament.Games.Count - 1) || !string.IsNullOrEmpty(GetNextTournamentID()));
            }
        }
        #endregion
        #region override functions

        /// <summary>
        /// The hotkeys act only while this window holds focus. For WM_HOTKEY, WParam is the hotkey
        /// identifier, so this switch works only if each hotkey was registered with its Keys value
        /// as the identifier.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // For the life of me I don't understand why MainForm won't handle these keydown messages...
            if (ContainsFocus && WM_HOTKEY == m.Msg)
            {
                switch ((Keys)(int)m.WParam)
                {
                    case Keys.Right:
                        NextCommand();
                        break;
                    case Keys.Left:
                        PreviousCommand();
                        break;
                    case Keys.O:
                        OpenTournamentCommand();
                        break;
                    case Keys.H:
                        HomePageCommand();
                        break;
                    case Keys.Up:
                        UpCommand();
                        break;
                }
            }

            // Every message, including a handled hotkey, still goes to the base handler so normal
            // window processing continues.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Waits up to 100 ms for the mutex. If the wait fails, the method returns without
            // disposing components or calling base.Dispose.
            if (null != m_mutex && !m_mutex.WaitOne(100, false))
            {
                return;
            }

            try
            {
                if(disposing)
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                }
            }
            finally
            {
                // The release sits in finally so the mutex is freed even if disposing components
                // throws. base.Dispose then runs outside the mutex.
                if (null != m_mutex)
                    m_mutex.ReleaseMutex();
            }
            base.Dispose( disposing );
        }
        #endregion
    }
}
