/*
 * Hosts the main view: a toolbar, a status strip and an embedded web browser that shows
 * XSLT-rendered pages for the home screen and for analyzed poker games. Games arrive by three
 * paths: hand-history XML passed to SetHandHistories, a custom game built in a dialog, or a quiz
 * manager that deals one game at a time. Each game is analyzed, turned into an XML document and
 * rendered by UpdateDisplay through ShowPage. Links in the rendered pages use pseudo-URLs such as
 * "action:<player>" that OnWebBrowserNavigating intercepts and maps to menus and editor dialogs,
 * and each edit re-analyzes the current game and redraws. The shown game is chosen by _quizMode
 * together with either _currentGameIndex into _tournaments or _currentQuizGameIndex into the quiz
 * tournament, and Initialize must run after construction before most buttons respond.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using SitNGoWizard.General;
using SitNGoWizard.Localization;
using SitNGoWizard.Poker;
using SitNGoWizard.UI;
using log4net;
using log4net.Config;

using System.Linq;

using Action = SitNGoWizard.Action;

namespace SitNGoWizard
{
   /// <summary>
   /// ILocalizable lets Initialize register this control with the localization manager;
   /// OnEndLocalize is where the page transforms are compiled.
   /// </summary>
   public class BradeBexControl : UserControl, ILocalizable, IMainForm
   {
      /// <summary>
      /// Static, so all instances share one logger. It is assigned in the constructor before
      /// CreateApplicationDataFiles, which logs through it.
      /// </summary>
      private static log4net.ILog log;
      /// <summary>
      /// Set true at the start of Initialize, before any work, so a second call returns at once
      /// even if the first one failed partway.
      /// </summary>
      private bool _initialized;
      /// <summary>
      /// Compiled page transforms. The two game views and the tournament view are assigned only in
      /// OnEndLocalize; the home transform is also built lazily by HomePageTransform.
      /// </summary>
      private XslCompiledTransform _gameSummaryViewTransform;
      private XslCompiledTransform _gameTableViewTransform;
      private XslCompiledTransform _tournamentTransform;
      private XslCompiledTransform _homePageTransform;
      private AppOptions _appOptions;
      private IPokerSiteManager _pokerSiteManager;
      /// <summary>
      /// Static, so one opponent-model editor is shared by every instance; the
      /// CustomOpponentModelForm property recreates it after it is disposed.
      /// </summary>
      private static SitNGoWizard.UI.CustomOpponentModelForm _customOpponentModelForm;
      private bool _loggingOn;
      /// <summary>
      /// Index into _tournaments of the game shown outside quiz mode; -1 means the home page. Each
      /// imported or custom tournament holds its game at Games[0], so this counts tournaments, not
      /// games.
      /// </summary>
      private int _currentGameIndex;
      /// <summary>
      /// One tournament per imported hand or custom game; cleared by ShowHome, SetHandHistories and
      /// NewGameCommand.
      /// </summary>
      private List<Tournament> _tournaments;
      private QuizManager _quizManager;
      /// <summary>
      /// Selects which index and collection CurrentGame, SetCurrentGameIndex and the previous/next
      /// properties use.
      /// </summary>
      private bool _quizMode;
      /// <summary>
      /// Index into _quizTournament.Games of the quiz game shown; -1 before any quiz game has been
      /// dealt.
      /// </summary>
      private int _currentQuizGameIndex;
      /// <summary>
      /// Replaced on each quiz start; holds every game dealt in the current quiz, in order.
      /// </summary>
      private Tournament _quizTournament;
      /// <summary>
      /// Player ID captured when an action or model menu opens. The click handlers read it back,
      /// because a MenuItem click carries only the item.
      /// </summary>
      private string m_menuItemPlayerID;
      /// <summary>
      /// Body scroll offset saved before each page command and restored after it, so rewriting the
      /// page keeps the view in place.
      /// </summary>
      private int _gameViewScrollPos;
      private int _lastRunningPokerSiteProcessesCount;
      /// <summary>
      /// Static, so one chart window is shared by every instance; it is reused until the user
      /// closes and so disposes it.
      /// </summary>
      private static ChartForm _chartForm = null;

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Panel _topPanel;
      private System.Windows.Forms.ToolStripContainer _toolStripContainer;
      private System.Windows.Forms.ToolStrip _toolStrip;
      private System.Windows.Forms.ToolStripButton _newGameToolStripButton;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
      private System.Windows.Forms.ToolStripButton _homeToolStripButton;
      private System.Windows.Forms.ToolStripButton _previousToolStripButton;
      private System.Windows.Forms.ToolStripButton _nextToolStripButton;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
      private System.Windows.Forms.ToolStripButton _copyToClipboardToolStripButton;
      private System.Windows.Forms.ToolStripButton _chartToolStripButton;
      private System.Windows.Forms.ToolStripButton _quizToolStripButton;
      private System.Windows.Forms.ToolStripButton _optionsToolStripButton;
      private System.Windows.Forms.ToolStripDropDownButton _toolsToolStripDropDownButton;
      private System.Windows.Forms.ToolStripMenuItem opponentModelsToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem handRangeSurveyToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem userDefinedTournamentStructuresToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem defaultEdgeToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem translateToolStripMenuItem;
      private System.Windows.Forms.ToolStripDropDownButton _helpToolStripDropDownButton;
      private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem bradeBexWebPageToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem frequentlyAskedQuestionsToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem releaseNotesToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem supportForumsToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem emailCustomerSupportToolStripMenuItem;
      private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
      private System.Windows.Forms.ToolStripMenuItem licenseManagementToolStripMenuItem;
      private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
      /// <summary>
      /// Shows every page. Its Navigating event is the command channel from rendered links back to
      /// this control.
      /// </summary>
      private System.Windows.Forms.WebBrowser _webBrowser;
      private System.Windows.Forms.StatusStrip _statusStrip;
      private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
      private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
      /// <summary>
      /// Shows the version and license state written by SetLicenseStatus.
      /// </summary>
      private System.Windows.Forms.Label _releaseLabel;
      private System.Windows.Forms.ToolStripButton _sendToNashCalcualatorToolStripButton;

      /// <summary>
      /// Runs before Initialize: it configures logging from the data folder and writes any missing
      /// template and config files, then builds the controls. License, options and manager state
      /// are left for Initialize.
      /// </summary>
      public BradeBexControl()
      {
          //
          // required for Windows Form Designer support
          //
          FileInfo configFile = new FileInfo(System.IO.Path.Combine(Util.GetDataFolder(), "BradeBex.exe.log4net"));
          // ConfigureAndWatch keeps watching the file, so later edits to it, such as those made by
          // TurnLoggingOn, take effect without a restart.
          log4net.Config.XmlConfigurator.ConfigureAndWatch(configFile);
          log = log4net.LogManager.GetLogger(typeof(BradeBexControl));

          // Needs log assigned first, since it logs through the static field.
          CreateApplicationDataFiles();

          InitializeComponent();

          log.Debug("starts");

         // Initialize checks this flag; it stays false until that first call.
         _initialized = false;
      }

      /// <summary>
      /// Setup kept out of the constructor: options, site manager, localization registrations,
      /// license check, ICM.Initialize and quiz state, then the first display and event wiring. It
      /// can be called many times, and SetHandHistories calls it on every import; only the first
      /// call does anything.
      /// </summary>
      public void Initialize()
      {
         if (_initialized) return;
         _initialized = true;

         try
         {
            // Hooked first so assemblies that fail normal probing during the rest of setup can be
            // loaded from the Assemblies folder by OnAssemblyResolve.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
            _currentGameIndex = -1;
            _tournaments = new List<Tournament>();
            _appOptions = new AppOptions();
            // The same AppOptions instance is handed to the site manager and, later, to the quiz
            // manager and the dialogs, so edits made through any of them are seen by all.
            _pokerSiteManager = new PokerSiteManager(_appOptions);
            System.Console.WriteLine( "before LocalizationManager");
            // register any assemblies that contain localizable strings.
            LocalizationManager.Instance.RegisterAssembly(System.Reflection.Assembly.GetAssembly(typeof(SitNGoWizard.UI.LocalizedStringEditor)));
            LocalizationManager.Instance.RegisterAssembly(System.Reflection.Assembly.GetAssembly(typeof(SitNGoWizard.OpponentModel.OpponentModelManager)));
            LocalizationManager.Instance.RegisterLocalizableItem(CommonStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(CopyToClipboardOptionsStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(TitleBarStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(Messages.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(MenuStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(PlayerActions.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(HomePageStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(GameViewStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(TournamentViewStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(GeneralOptionsStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(AnalysisDetailsStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(AnalysisOptionsStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem(AnalysisSummaryStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem( DefaultTournamentStructureOptions.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem( PokerSiteFilterOptions.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem( QuizGeneralOptionsStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem( QuizHeroOptionsStrings.Instance);
            LocalizationManager.Instance.RegisterLocalizableItem( QuizOpponentOptionsStrings.Instance);
            // Registering this control makes it take part in localization passes through its
            // ILocalizable methods.
            LocalizationManager.Instance.RegisterLocalizableItem(this);

            // License initialization needs the options and the parent form. The trial-extension
            // prompt after it appears only when the license manager reports that an extension is
            // possible.
            SitNGoWizard.LicenseManager.Initialize(ParentForm, _appOptions);
            if( LicenseManager.CanTrialBeExtended && DialogResult.Yes == MessageBox.Show( this, Messages.Instance.TrialExtensionPrompt, CommonStrings.Instance.WarningLabel, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
               LicenseManager.ExtendTrial();
            }

            ICM.Initialize();

            // Creates the quiz manager, which depends on the site manager and options created
            // above, and resets both game indexes to -1.
            InitializeQuizMode();

            // Second call after the constructor's; CreateApplicationDataFile skips files that
            // already exist, so only files missing since construction are written.
            this.CreateApplicationDataFiles();
            log.DebugFormat("LicenseID={0}", LicenseManager.LicenseID);
            log.DebugFormat("ActiveDaysRemaining={0}", LicenseManager.ActiveDaysRemaining);
            log.DebugFormat("CurrentState={0}", LicenseManager.CurrentState.ToString());
            // Renders the first page before the handlers below are attached.
            UpdateDisplay();

            // Most toolbar and menu handlers are attached here rather than in InitializeComponent,
            // so they stay inert until Initialize has run. The calculator button, the license item
            // and the Tools drop-down are wired in InitializeComponent instead.
            _webBrowser.Navigating += new WebBrowserNavigatingEventHandler(OnWebBrowserNavigating);
            _newGameToolStripButton.Click += new EventHandler(OnNewGameToolStripButton_Click);
            _homeToolStripButton.Click += new EventHandler(OnHomeToolStripButton_Click);
            _previousToolStripButton.Click += new EventHandler(OnPreviousToolStripButton_Click);
            _nextToolStripButton.Click += new EventHandler(OnNextToolStripButton_Click);
            _copyToClipboardToolStripButton.Click += new EventHandler(OnCopyToClipboardToolStripButton_Click);
            _chartToolStripButton.Click += new EventHandler(OnChartToolStripButton_Click);
            _quizToolStripButton.Click += new EventHandler(OnQuizToolStripButton_Click);
            _optionsToolStripButton.Click += new EventHandler(OnOptionsToolStripButton_Click);
            opponentModelsToolStripMenuItem.Click += new EventHandler(OnOpponentModelsToolStripMenuItem_Click);
            handRangeSurveyToolStripMenuItem.Click += new EventHandler(OnHandRangeSurveyToolStripMenuItem_Click);
            userDefinedTournamentStructuresToolStripMenuItem.Click += new EventHandler(this.userDefinedTournamentStructuresToolStripMenuItem_Click);
            this.defaultEdgeToolStripMenuItem.Click += new System.EventHandler(this.OnDefaultEdgeToolStripMenuItem_Click);
            translateToolStripMenuItem.Click += new EventHandler(OnTranslateToolStripMenuItem_Click);
            helpToolStripMenuItem.Click += new EventHandler(OnHelpToolStripMenuItem_Click);
            bradeBexWebPageToolStripMenuItem.Click += new EventHandler(OnBradeBexWebPageToolStripMenuItem_Click);
            frequentlyAskedQuestionsToolStripMenuItem.Click += new EventHandler(OnFrequentlyAskedQuestionsToolStripMenuItem_Click);
            releaseNotesToolStripMenuItem.Click += new EventHandler(OnReleaseNotesToolStripMenuItem_Click);
            supportForumsToolStripMenuItem.Click += new EventHandler(OnSupportForumsToolStripMenuItem_Click);
            emailCustomerSupportToolStripMenuItem.Click += new EventHandler(OnEmailCustomerSupportToolStripMenuItem_Click);
            aboutToolStripMenuItem.Click += new EventHandler(OnAboutToolStripMenuItem_Click);
            // The site manager raises this when poker client processes start or stop; the handler
            // marshals the update to the UI thread.
            _pokerSiteManager.PokerSiteProcessStateChanged += new EventHandler(OnPokerSiteProcessStateChanged);
         }
         catch (Exception e)
         {
            // Setup errors are only reported, the message first and the stack trace in a second
            // box. _initialized stays true, so setup is not retried.
            System.Windows.Forms.MessageBox.Show(e.Message);
            System.Windows.Forms.MessageBox.Show(e.StackTrace);
         }
      }

      #region BradeBexControl Properties
      /// <summary>
      /// The setter ignores its value; options change only by mutating this shared instance.
      /// </summary>
      public AppOptions AppOptions { get { return _appOptions; } set { } }
      #endregion

      /// <summary>
      /// Builds the release label as "&lt;Release&gt; &lt;assembly version&gt;" plus a license
      /// suffix. Example: a trial with 5 days left gives " (&lt;TrialMode&gt;: 5
      /// &lt;DaysRemaining&gt;)", exactly 1 day gives the singular form, and 0 or fewer gives the
      /// expired marker. Registered and Expired each add one word, and other states add nothing.
      /// </summary>
      private void SetLicenseStatus()
      {
         // The label shows the assembly version, while the log line below records
         // Application.ProductVersion; the two can differ.
         StringBuilder releaseText = new StringBuilder(string.Format("{0} {1}", TitleBarStrings.Instance.Release, this.GetType().Assembly.GetName().Version.ToString()));
         log.DebugFormat("{0} {1}", TitleBarStrings.Instance.Release, Application.ProductVersion);
         switch (LicenseManager.CurrentState)
         {
            case LicenseManager.State.Registered:
               {
                  releaseText.Append(string.Format(" ({0})", TitleBarStrings.Instance.Registered));
               } break;
            case LicenseManager.State.Trial:
               {
                  int daysRemaining = LicenseManager.ActiveDaysRemaining;
                  if (0 >= daysRemaining)
                  {
                     releaseText.Append(string.Format(" ({0}: {1})", TitleBarStrings.Instance.TrialMode, TitleBarStrings.Instance.Expired));
                  }
                  else if (1 < daysRemaining)
                  {
                     releaseText.Append(string.Format(" ({0}: {1} {2})", TitleBarStrings.Instance.TrialMode, daysRemaining, TitleBarStrings.Instance.DaysRemaining));
                  }
                  else if (0 < daysRemaining)
                  {
                     releaseText.Append(string.Format(" ({0}: 1 {1})", TitleBarStrings.Instance.TrialMode, TitleBarStrings.Instance.DayRemaining));
                  }
               } break;
            case LicenseManager.State.Expired:
               {
                  releaseText.Append(string.Format(" ({0})", TitleBarStrings.Instance.Expired));
               } break;
         }
         _releaseLabel.Text = releaseText.ToString();
      }

      /// <summary>
      /// Resets quiz state. The QuizManager built here shares the site manager and options already
      /// created by Initialize.
      /// </summary>
      private void InitializeQuizMode()
      {
         _quizManager = new QuizManager(_pokerSiteManager, _appOptions);
         _currentGameIndex = -1;
         _currentQuizGameIndex = -1;
         _quizTournament = null;
      }

      /// <summary>
      /// Handles "quiz:&lt;command&gt;" links and the quiz toolbar button. "start" opens the
      /// options dialog, starts a quiz and, because it is not "quit", falls through to the else
      /// branch to fetch the first game with that same command string. "quit" trims an unanswered
      /// last game or leaves quiz mode, and any other command goes to the quiz manager, which
      /// returns the next game. Returns false only when the start dialog is cancelled.
      /// </summary>
      private bool QuizCommand(string command)
      {
         if ("start" == command)
         {
            QuizOptionsDialog dialog = new QuizOptionsDialog(this.ParentForm, _pokerSiteManager, _appOptions);
            // Cancelling leaves quiz mode and the previous quiz tournament untouched.
            if (DialogResult.OK != dialog.ShowDialog(this)) return false;
            _quizMode = true;
            log.Debug("before start quiz");
            _quizManager.StartQuiz(dialog.QuizOptions);
            log.Debug("after start quiz");
            // A new tournament per quiz start, so the games of an earlier quiz are dropped.
            _quizTournament = new Tournament( _pokerSiteManager, _appOptions);
            _quizTournament.Name = QuizManager.QuizTournamentID;
            log.Debug("after add tournament");
         }

         if ("quit" == command)
         {
            // With two or more games the user stays in quiz mode on the last answered game; with
            // one or none the quiz ends and the home page shows.
            if (null != _quizTournament && 1 < _quizTournament.Games.Count)
            {
               Game lastGame = (Game)_quizTournament.Games[_quizTournament.Games.Count - 1];
               // A hero action of None means the last dealt game was never answered, so it is
               // removed. Example: 4 games with the fourth unanswered leaves 3 and shows index 2.
               if (Action.ActionType.None == lastGame.Hero.Action.Type)
               {
                  _quizTournament.Games.RemoveAt(_quizTournament.Games.Count - 1);
               }
               // SetCurrentGameIndex returns early in quiz mode when the index is unchanged, so
               // the explicit toolbar and display calls below still refresh the view.
               SetCurrentGameIndex(_quizTournament.Games.Count - 1);
               UpdateToolbarState();
               UpdateDisplay();
            }
            else
            {
               _quizMode = false;
               ShowHome();
            }
         }
         else
         {
            Cursor savedCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
               log.Debug("before GetNextGame");
               // The manager receives the full list of earlier quiz games along with the command.
               QuizGame quizGame = _quizManager.GetNextGame(command, _quizTournament.Games);
               log.Debug("after GetNextGame");
               if (null != quizGame)
               {
                  // Taken before the add so it refers to the game just answered; it is used only
                  // for the review log below.
                  Game lastGame = (0 < _quizTournament.Games.Count ? (Game)_quizTournament.Games[_quizTournament.Games.Count - 1] : null);
                  _quizTournament.Games.Add(quizGame);
                  // The tournament takes the site and structure of the newest game, so each dealt
                  // game can change them.
                  _quizTournament.SiteID = quizGame.SiteID;
                  _quizTournament.TournamentStructureID = quizGame.TournamentStructureID;
                  // Back-link so the game can reach tournament-level data, such as the per-player
                  // opponent models that ModelMenuItem_Click stores.
                  quizGame.Tournament = _quizTournament;
                  SetCurrentGameIndex(_quizTournament.Games.Count - 1);
                  log.Debug("before Analyze");
                  this.CurrentGame.Analyze();
                  UpdateToolbarState();
                  log.Debug("before UpdateDisplay");
                  UpdateDisplay();
                  log.Debug("after UpdateDisplay");

                  // The answered game's outcome is logged only when the quiz manager flagged it
                  // for review.
                  if (null != lastGame && ((QuizGame)lastGame).NeedsReview)
                  {
                     log.DebugFormat("{0}: action={1}, recommend={2}, status={3}", lastGame.Name, ((QuizGame)lastGame).UserActionType.ToString(), lastGame.Recommendation, lastGame.Status.ToString());
                     log.DebugFormat("   eqp={0}", lastGame.EquityPush);
                  }
               }
               else
               {
                  // A null game means the manager produced none; the user is told and sent home.
                  MessageBox.Show(this, Messages.Instance.QuizError, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                  ShowHome();
               }
            }
            catch (Exception e)
            {
               log.Warn(e.Message);
               MessageBox.Show(this, Messages.Instance.QuizError, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
               ShowHome();
            }
            finally
            {
               // Restores the cursor on every path, including the error path.
               Cursor.Current = savedCursor;
            }
         }
         return true;
      }

      /// <summary>
      /// Entry point for imported hands: each string is an XML hand-history document parsed into a
      /// one-game tournament. Hands that fail to parse are dropped silently, and the rest replace
      /// any earlier import and the view jumps to the first. When the license check fails nothing
      /// is loaded, but the display is still refreshed.
      /// </summary>
      public void SetHandHistories(List<string> handHistories)
      {
         try
         {
            log.DebugFormat("LicenseManager.CurrentState={0}", LicenseManager.CurrentState.ToString());
            // Relies on enum order: only license states declared after Expired let the import run.
            if (LicenseManager.State.Expired < LicenseManager.CurrentState)
            {
               // Initialize returns at once after its first run, so calling it on every import
               // costs nothing further.
               this.Initialize();
               log.DebugFormat("handHistories.Count={0}", handHistories.Count);
               _tournaments.Clear();
               foreach (string handHistory in handHistories)
               {
                  log.Debug(handHistory);
                  // ParseHandHistory returns null on failure, and such hands are not added to the
                  // list.
                  Tournament tournament = this.ParseHandHistory(handHistory);
                  if (null != tournament && 0 < tournament.Games.Count && null != tournament.Games[0]) _tournaments.Add(tournament);
               }
               // Index 0 is set even when no hand parsed. UpdateDisplay then finds no current game
               // and, since the index is not negative, shows the cannot-analyze warning before
               // going home.
               _currentGameIndex = 0;
               _quizMode = false;
               // Each game is stamped with its position among all imports and the import count,
               // because each tournament on its own holds only one game. Example: the second of
               // three hands gets 1 and 3.
               for (int index = 0; index < _tournaments.Count; index++)
               {
                  Game game = (Game)_tournaments[index].Games[0];
                  game.FilteredIndexOverride = index;
                  game.TournamentGameCountOverride = _tournaments.Count;
               }

            }
            this.UpdateDisplay();
         }
         catch (System.Exception e)
         {
            MessageBox.Show("An error occurred: " + e.Message, "BelteLin");
         }
      }
      
      /// <summary>
      /// Reads one hand-history XML document and builds a preflop-only Game: blinds and ante from
      /// the first qualifying HandDetails element, seats and stacks from Seat lines, blind posters
      /// and hero cards from their lines, and each player's first preflop action. The game gets the
      /// site's default tournament structure, is validated and analyzed, and is returned inside a
      /// new one-game tournament. Any exception, including a missing attribute, yields null.
      /// </summary>
      private Tournament ParseHandHistory(string text)
      {
         log.Debug("Starts");
         Tournament tournament = null;
         try
         {

            System.Xml.Linq.XDocument doc;
            using (var reader = new StringReader(text))
            {
               doc = System.Xml.Linq.XDocument.Load(reader);
            }

            // Only tournament no-limit hold'em hands qualify. A HandDetails element lacking any of
            // these three attributes throws, which ends the parse with null.
            var handDetails =
                from hd in doc.Descendants("HandDetails")
                where 
                    hd.Attribute("PokerGame").Value == "TexasHoldem" &&
                    hd.Attribute("PokerGameType").Value.Contains("NLHoldem") &&
                    hd.Attribute("IsTourney").Value == "True"
                select new
                {
                    SiteName = hd.Attribute("SiteName"),
                    TourneyNumber = hd.Attribute("TourneyNumber"),
                    GameNumber = hd.Attribute("GameNumber"),
                    BigBlindAmount = hd.Attribute("BigBlindAmount"),
                    SmallBlindAmount = hd.Attribute("SmallBlindAmount"),
                    Ante = hd.Attribute("Ante")
                };

            // Detail lines are collected from the whole document, not from inside the chosen
            // HandDetails element, and this deferred query is run again by each foreach below.
            var detailLines =
                from d in doc.Descendants("DetailLine")
                select new
                {
                    PlayerName = d.Attribute("PlayerName"),
                    Action = d.Attribute("Action"),
                    SeatNumber = d.Attribute("SeatNumber"),
                    StackSize = d.Attribute("StackSize"),
                    Cards = d.Attribute("Cards"),
                    Amount = d.Attribute("Amount")
                };

            Game game = null;
            foreach(var hd in handDetails)
            {
                log.Debug("new game");
                game = new Game(this._pokerSiteManager, this._appOptions);
                // Maps the hand-history site name to this program's site ID through the site
                // manager.
                game.SiteID = this._pokerSiteManager.HEMPokerSiteIDToSNGWIZPokerSiteID(hd.SiteName.Value);
                game.TournamentID = hd.TourneyNumber.Value;
                game.Name = hd.GameNumber.Value;

                // Blind and ante attributes are optional; absent ones leave the Game's own values.
                if (hd.BigBlindAmount != null)
                    game.BigBlind = Util.ParseInt(hd.BigBlindAmount.Value);

                if (hd.SmallBlindAmount != null)
                    game.SmallBlind = Util.ParseInt(hd.SmallBlindAmount.Value);

                if (hd.Ante != null)
                    game.Ante = Util.ParseInt(hd.Ante.Value);

                log.Debug("players");
                // First pass seats every player, so the second pass can find each of them by name.
                foreach (var dl in detailLines)
                {
                    if (dl.Action.Value == "Seat")
                    {
                        log.Debug("before player");
                        game.AddPlayer(dl.PlayerName.Value, Util.ParseInt(dl.SeatNumber.Value), Util.ParseInt(dl.StackSize.Value));
                        log.Debug("after player");
                    }
                }
                
                log.Debug("player actions");
                foreach (var dl in detailLines)
                {
                    Player player = null;
                    // Lines without a player name leave player null and fall through to the
                    // DealingFlop test.
                    if (dl.PlayerName != null)
                        player = game.FindPlayerByID(dl.PlayerName.Value);

                    // Only a player's first action is kept: once Type leaves None, later lines for
                    // that player are ignored. Blind posts and the hero-cards line set game fields
                    // without touching Type, so they do not count as that first action.
                    if (player != null && player.Action.Type == Action.ActionType.None)
                    {
                        log.DebugFormat("player={0}", player.ToString());
                        log.DebugFormat("action={0}", dl.Action.Value);
                        switch (dl.Action.Value)
                        {
                            case "PostedSB":
                                game.SmallBlindPlayerID = player.Name;
                                break;
                            case "PostedBB":
                                game.BigBlindPlayerID = player.Name;
                                break;
                            case "HeroCards":
                                game.HeroPlayerID = player.Name;
                                // Hero hole cards come from the line's Cards attribute, converted
                                // to a card array.
                                game.HeroHoleCards = DeckUtil.CardStringToArray(dl.Cards.Value).ToArray();
                                break;
                            case "Folds":
                                player.Action.Type = Action.ActionType.Fold;
                                break;
                            case "Checks":
                                player.Action.Type = Action.ActionType.Check;
                                break;
                            case "Calls":
                                player.Action.Type = Action.ActionType.Call;
                                player.Action.Amount = Util.ParseInt(dl.Amount.Value);
                                break;
                            case "Raises":
                                player.Action.Type = Action.ActionType.Raise;
                                player.Action.Amount = Util.ParseInt(dl.Amount.Value);
                                break;
                            default:
                                break;
                        }
                    }
                    else if (dl.Action.Value == "DealingFlop")
                    {
                        break;
                    }
                }
                // Only the first qualifying HandDetails is used. With none, game stays null, the
                // access to game.SiteID below throws, and the catch returns null.
                break; // Just one for now
            }
            
            log.Debug("new tournament");
            tournament = new Tournament(this._pokerSiteManager, this._appOptions);
            tournament.Games.Add(game);
            tournament.SiteID = game.SiteID;
            tournament.Name = game.TournamentID;
            // The hand history carries no structure, so the site's default is used, and the game
            // gets the same ID.
            tournament.TournamentStructureID = _pokerSiteManager.GetDefaultTournamentStructure(tournament.SiteID, _appOptions).ID;
            game.TournamentStructureID = tournament.TournamentStructureID;
            log.Debug("before validate");
            // An exception from Validate or Analyze also lands in the catch and drops the hand.
            game.Validate("");
            log.Debug("before analyze");
            game.Analyze();
         }
         catch (Exception e)
         {
            log.Debug(e.Message);
            log.Debug(e.StackTrace);
            tournament = null;
         }

         return tournament;
      }

      /// <summary>
      /// Opens the new-game dialog and, on OK, wraps a Game built from its result in a fresh
      /// tournament that replaces every loaded tournament, then shows it. Does nothing without a
      /// valid license; errors are logged and shown.
      /// </summary>
      private void NewGameCommand()
      {
         if (!LicenseManager.IsValid) return;
         try
         {
            NewGameForm form = new NewGameForm(this.ParentForm, _pokerSiteManager, _appOptions);
            log.Debug("before NewGameForm");
            if (DialogResult.OK == form.ShowDialog())
            {
               log.Debug("after NewGameForm");
               if (null == form.NewGame) return;
               Game newGame = new Game(form.NewGame);
               log.DebugFormat("game={0}", newGame.ToString());
               log.Debug("before AutoRenamePlayers");
               newGame.AutoRenamePlayers();
               log.Debug("after AutoRenamePlayers");
               newGame.CustomGame = true;
               // Marks hand ranges for recomputation before the first analysis;
               // SetCurrentGameIndex sets the flag again when the game is shown.
               newGame.Flags |= Game.GameFlags.ComputeHandRange;
               foreach (Player player in newGame.Players)
               {
                  log.DebugFormat("player={0}, stack={1}, action={2}", player.ID, player.Stack, player.Action.ToString());
               }
               log.Debug("before Analyze");
               newGame.Analyze();
               log.Debug("after Analyze");
			   Tournament tournament = new Tournament(this._pokerSiteManager, this._appOptions);
               tournament.Name = "New Tournament";
               tournament.SiteID = newGame.SiteID;
               newGame.Tournament = tournament;
               tournament.Games.Add(newGame);
               _tournaments.Clear();
               _tournaments.Add(tournament);
               // Index 0 is the new tournament; SetCurrentGameIndex analyzes it again and redraws.
               SetCurrentGameIndex(0);
            }
         }
         catch (System.Exception exception)
         {
            log.Warn(exception.Message);
            log.Warn(exception.StackTrace);
            MessageBox.Show(exception.Message, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      }

      /// <summary>
      /// Moves one game back. PreviousGameIndex is -1 at the first game, so nothing happens there.
      /// </summary>
      private void PreviousGameCommand()
      {
         if (!LicenseManager.IsValid) return;
         try
         {
            if (0 <= this.PreviousGameIndex)
            {
               SetCurrentGameIndex(this.PreviousGameIndex);
            }
         }
         catch (System.Exception e)
         {
            log.Warn(e.Message);
            log.Warn(e.StackTrace);
            MessageBox.Show(e.Message, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      }

      /// <summary>
      /// Moves one game forward. NextGameIndex is -1 at the last game, so nothing happens there.
      /// </summary>
      private void NextGameCommand()
      {
         if (!LicenseManager.IsValid) return;
         try
         {
            if (0 <= this.NextGameIndex)
            {
               SetCurrentGameIndex(this.NextGameIndex);
            }
         }
         catch (System.Exception e)
         {
            log.Warn(e.Message);
            log.Warn(e.StackTrace);
            MessageBox.Show(e.Message, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      }

      /// <summary>
      /// SetCurrentGameIndex with -1 assigns neither index and only redraws. ShowHome is what
      /// resets _currentGameIndex to -1 and clears the loaded tournaments.
      /// </summary>
      private void HomePageCommand()
      {
         SetCurrentGameIndex(-1);
         UpdateToolbarState();
         ShowHome();
      }

      /// <summary>
      /// On OK, saves and applies the options, re-localizes when the language changed, and redraws.
      /// Returns false when the dialog is cancelled.
      /// </summary>
      private bool OptionsCommand()
      {
         string savedLanguage = _appOptions.Language;
         OptionsDialog dialog = new OptionsDialog(this.ParentForm, _appOptions);
         if (DialogResult.OK == dialog.ShowDialog(this))
         {
            this.UpdateOptions();
            // Only a language change triggers re-localization, which is comparatively costly.
            if (_appOptions.Language != savedLanguage)
            {
               LocalizationManager.Instance.LocalizeItems();
            }

            UpdateDisplay();
         }
         else
         {
            // Cancelling the dialog reloads the saved options into the same AppOptions, which the
            // site and quiz managers share, so the dialog's in-memory edits are discarded there too.
            _appOptions.Clear();
            foreach (KeyValuePair<string, object> option in new AppOptions()) _appOptions[option.Key] = option.Value;
            return false;
         }
         return true;
      }

      /// <summary>
      /// Persists the options and clears the text parser's regex cache. When a game is shown it is
      /// re-analyzed with the new options under a wait cursor. This method does not redraw; callers
      /// do that.
      /// </summary>
      private void UpdateOptions()
      {
         _appOptions.Save();
         TextParser.ClearRegexCache();
         if (null != this.CurrentGame)
         {
            toolStripProgressBar.Value = 0;
            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Paints the reset progress bar before the analysis blocks the UI thread.
            _statusStrip.Refresh();
            if (null != this.CurrentGame)
            {
               this.CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
               this.CurrentGame.Analyze();
            }
            Cursor.Current = saveCursor;
            toolStripProgressBar.Value = 0;
            toolStripStatusLabel.Text = string.Empty;
         }
      }

      /// <summary>
      /// Changing the site also resets the structure to the new site's default, since structures
      /// are looked up per site. Picking the current site does nothing.
      /// </summary>
      private void OnSiteIDMenuItem_Click(object sender, System.EventArgs e)
      {
         MenuItem menuItem = (MenuItem)sender;
         if (menuItem.Text != this.CurrentGame.SiteID)
         {
            CurrentGame.SiteID = menuItem.Text;
            CurrentGame.TournamentStructureID = _pokerSiteManager.GetDefaultTournamentStructure(this.CurrentGame.SiteID, this.AppOptions).ID;
            CurrentGame.Analyze();
            this.UpdateDisplay();
         }
      }

      /// <summary>
      /// Lists the sites allowed by the options' site filter, ticking the current one. The click
      /// handler does the work; the false return matches the other menu helpers.
      /// </summary>
      private bool ShowSiteIDMenu()
      {
         string siteID = CurrentGame.SiteID;
         List<MenuItem> menuItems = new List<MenuItem>();
         List<string> siteIDs = _pokerSiteManager.GetFilteredPokerSiteIDs(this.AppOptions);
         foreach (string id in siteIDs)
         {
            MenuItem menuItem = new MenuItem(id, new EventHandler(OnSiteIDMenuItem_Click));
            menuItems.Add(menuItem);
            if (this.CurrentGame.SiteID == id) menuItem.Checked = true;
         }
         ContextMenu cm = new ContextMenu(menuItems.ToArray());
         Point pt = _webBrowser.PointToClient(Cursor.Position);
         cm.Show(this, pt, LeftRightAlignment.Right);

         return false;
      }

      /// <summary>
      /// Stores the clicked item's text as the structure ID, then re-analyzes and redraws.
      /// </summary>
      private void OnStructureMenuItem_Click(object sender, System.EventArgs e)
      {
         MenuItem menuItem = (MenuItem)sender;
         CurrentGame.TournamentStructureID = menuItem.Text;
         CurrentGame.Analyze();
         this.UpdateDisplay();
      }

      /// <summary>
      /// Lists the current site's structures by their display text, ticking the one whose ID
      /// matches the game's.
      /// </summary>
      private bool ShowStructureMenu()
      {
         string siteID = this.CurrentGame.SiteID;
         string currentTournamentStructureID = CurrentGame.TournamentStructureID;
         List<MenuItem> menuItems = new List<MenuItem>();
         List<TournamentStructure> tournamentStructures = _pokerSiteManager.GetTournamentStructures(siteID);
         foreach (TournamentStructure tournamentStructure in tournamentStructures)
         {
            string text = tournamentStructure.ToString();
            MenuItem menuItem = new MenuItem(text, new EventHandler(OnStructureMenuItem_Click));
            menuItems.Add(menuItem);
            if (this.CurrentGame.TournamentStructureID == tournamentStructure.ID) menuItem.Checked = true;
         }
         ContextMenu cm = new ContextMenu(menuItems.ToArray());
         Point pt = _webBrowser.PointToClient(Cursor.Position);
         cm.Show(this, pt, LeftRightAlignment.Right);

         return false;
      }

      /// <summary>
      /// Opens the modeless hand picker at the cursor, starting from "88" when no hand is given.
      /// The player ID rides in Tag and comes back through HandPickerEventArgs when the picker
      /// closes.
      /// </summary>
      private bool ShowHandPicker(string playerID, string hand)
      {
         if (string.Empty == hand) hand = "88";
         HandPicker picker = new HandPicker(hand, Cursor.Position, this.RectangleToScreen(this.DisplayRectangle));
         picker.Tag = playerID;
         picker.HandPickerClosed += new HandPicker.HandPickerClosedHandler(this.OnHandPicker_HandPickerClosed);
         picker.Show(this);
         return false;
      }

      /// <summary>
      /// Applies a picked hand. A pick for a different player folds the old hero, makes that player
      /// the hero and sets them to push their whole stack. A null tag, or the same hand for the
      /// same hero, leaves the game alone.
      /// </summary>
      private void OnHandPicker_HandPickerClosed(object sender, HandPickerEventArgs e)
      {
         string oldHand = DeckUtil.CardsToString(CurrentGame.HeroHoleCards);
         string playerID = (string)e.Tag;
         if (null != playerID)
         {
            if (oldHand == e.Hand && playerID == CurrentGame.Hero.ID) return;
            if (CurrentGame.Hero.ID != playerID)
            {
               // The old hero's action is cleared to fold before HeroPlayerID moves, because Hero
               // refers to the new player afterwards.
               CurrentGame.Hero.Action.Type = Action.ActionType.Fold;
               CurrentGame.Hero.Action.Amount = 0;
               CurrentGame.HeroPlayerID = playerID;
               CurrentGame.Hero.Action.Type = Action.ActionType.Push;
               CurrentGame.Hero.Action.Amount = CurrentGame.Hero.Stack;
            }
            CurrentGame.HeroHoleCards = DeckUtil.StringToCards(e.Hand);
            CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
            CurrentGame.Analyze();
            this.UpdateDisplay();
         }
      }

      /// <summary>
      /// Shows the current hero's hand-range mask and its description in a modal browser.
      /// </summary>
      private void ShowHeroHandRangeBrowser()
      {
         ShowHandRangeBrowser(this.CurrentGame.HeroHandRangeMask, this.CurrentGame.HeroHandRangeDescription);
      }

      private void ShowHandRangeBrowser(bool[,] handRangeMask, string handRangeDescription)
      {
         HeroHandRangeBrowser browser = new HeroHandRangeBrowser(this.ParentForm, handRangeMask, handRangeDescription, Cursor.Position, this.RectangleToScreen(this.DisplayRectangle));
         browser.ShowDialog();
      }

      /// <summary>
      /// Modal stack editor for one player; on OK the game is re-analyzed and redrawn. Returns
      /// whether the user pressed OK.
      /// </summary>
      private bool ShowStackEditor(string playerID)
      {
         StackEditor stackEditor = new StackEditor(this.ParentForm, CurrentGame, playerID);
         Util.CenterForm(stackEditor, this.ParentForm, Cursor.Position);
         DialogResult dr = stackEditor.ShowDialog();
         if (DialogResult.OK == dr)
         {
            CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
            CurrentGame.Analyze();
            this.UpdateDisplay();
         }
         return (DialogResult.OK == dr);
      }

      /// <summary>
      /// Blinds and ante are copied back from the picker only on OK.
      /// </summary>
      private bool ShowBlindPicker()
      {
         BlindPicker blindPicker = new BlindPicker(this.ParentForm, CurrentGame);
         Util.CenterForm(blindPicker, this.ParentForm, Cursor.Position);
         DialogResult dr = blindPicker.ShowDialog();
         if (DialogResult.OK == dr)
         {
            CurrentGame.BigBlind = blindPicker.BigBlind;
            CurrentGame.SmallBlind = blindPicker.SmallBlind;
            CurrentGame.Ante = blindPicker.Ante;
            CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
            CurrentGame.Analyze();
            this.UpdateDisplay();
         }
         return (DialogResult.OK == dr);
      }

      /// <summary>
      /// Applies the chosen action to the player saved in m_menuItemPlayerID, using the ActionType
      /// stored in the item's Tag. Only a real change sets amountChanged, which triggers a pass
      /// that re-prices calls, demotes short pushes to calls and re-analyzes.
      /// </summary>
      private void ActionMenuItem_Click(object sender, System.EventArgs e)
      {
         MenuItem menuItem = (MenuItem)sender;
         if (string.Empty != menuItem.Text)
         {
            Player player = CurrentGame.FindPlayerByID(m_menuItemPlayerID);
            bool amountChanged = false;
            switch ((Action.ActionType)menuItem.Tag)
            {
               // Raise opens an editor; nothing changes on cancel or when the amount is unchanged.
               case Action.ActionType.RaiseTo:
                  {
                     RaiseEditor raiseEditor = new RaiseEditor(player);
                     Util.CenterForm(raiseEditor, this.ParentForm, Cursor.Position);
                     if (DialogResult.OK == raiseEditor.ShowDialog())
                     {
                        if (player.Action.Amount != raiseEditor.Amount)
                        {
                           player.Action.Type = Action.ActionType.RaiseTo;
                           player.Action.Amount = raiseEditor.Amount;
                           amountChanged = true;
                        }
                     }
                  }
                  break;
               case Action.ActionType.Call:
                  if (Action.ActionType.Call != player.Action.Type)
                  {
                     player.Action.Type = Action.ActionType.Call;
                     // A call takes the amount the player needs to match, as computed by the
                     // player.
                     player.Action.Amount = player.ComputeAmountToCall();
                     amountChanged = true;
                  }
                  break;
               case Action.ActionType.Check:
                  if (Action.ActionType.Check != player.Action.Type)
                  {
                     player.Action.Type = Action.ActionType.Check;
                     player.Action.Amount = 0;
                     amountChanged = true;
                  }
                  break;
               // Check|Fold, Fold and any unlisted type all become a fold. Default catches only
               // types without their own case, so Push below still gets its own branch.
               case (Action.ActionType.Check | Action.ActionType.Fold):
               case Action.ActionType.Fold:
               default:
                  if (Action.ActionType.Fold != player.Action.Type)
                  {
                     player.Action.Type = Action.ActionType.Fold;
                     player.Action.Amount = 0;
                     amountChanged = true;
                  }
                  break;
               case Action.ActionType.Push:
                  if (Action.ActionType.Push != player.Action.Type)
                  {
                     player.Action.Type = Action.ActionType.Push;
                     player.Action.Amount = player.Stack;
                     amountChanged = true;
                  }
                  break;
            }

            // Walks the players in list order, keeping the largest amount so far in matchBet.
            // Calls are re-priced, and a push no larger than matchBet becomes a call. Example: a
            // raise to 600 followed by a push of 400 turns the push into a call.
            if (amountChanged)
            {
               int matchBet = 0;
               foreach (Player p in CurrentGame.Players)
               {
                  if (Action.ActionType.Call == p.Action.Type)
                  {
                     p.Action.Amount = p.ComputeAmountToCall();
                  }
                  else if (Action.ActionType.Push == p.Action.Type && p.Action.Amount <= matchBet)
                  {
                     p.Action.Type = Action.ActionType.Call;
                  }
                  if (p.Action.Amount > matchBet) matchBet = p.Action.Amount;
               }

               Player hero = CurrentGame.Hero;
               // A hero call that costs less than the hero's stack becomes a push of the full
               // stack. Example: stack 1500 with 600 to call gives a push of 1500.
               if (Action.ActionType.Call == hero.Action.Type && hero.ComputeAmountToCall() < hero.Stack)
               {
                  hero.Action.Type = Action.ActionType.Push;
                  hero.Action.Amount = hero.Stack;
               }

               CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
               CurrentGame.Analyze();
               UpdateDisplay();
            }
         }
      }

      /// <summary>
      /// Builds one item per allowed action, tagging each with its ActionType for the click
      /// handler; the raise item gets "..." because it opens an editor. A player with no allowed
      /// list gets no menu.
      /// </summary>
      private bool ShowActionMenu(string playerID)
      {
         Player player = CurrentGame.FindPlayerByID(playerID);
         Action.ActionType[] allowableActionTypes = player.AllowableActionTypesArray;
         if (null == allowableActionTypes) return false;
         MenuItem[] menuItems = new MenuItem[allowableActionTypes.Length];
         for (int i = 0; i < allowableActionTypes.Length; ++i)
         {
            if (Action.ActionType.RaiseTo == allowableActionTypes[i])
            {
               menuItems[i] = new MenuItem(Action.GetLocalizedString(allowableActionTypes[i]) + "...", new EventHandler(ActionMenuItem_Click));
               menuItems[i].Tag = allowableActionTypes[i];
            }
            else
            {
               menuItems[i] = new MenuItem(Action.GetLocalizedString(allowableActionTypes[i]), new EventHandler(ActionMenuItem_Click));
               menuItems[i].Tag = allowableActionTypes[i];
            }
         }
         ContextMenu cm = new ContextMenu(menuItems);
         Point pt = _webBrowser.PointToClient(Cursor.Position);
         // Stored before the menu is shown, because the click handler reads it.
         m_menuItemPlayerID = playerID;
         cm.Show(this, pt, LeftRightAlignment.Right);
         return false;
      }

      /// <summary>
      /// Handles both the "Edit &lt;model&gt;" item, matched case-insensitively against the
      /// localized prefix plus a space, and a plain model choice. Choosing a different model clears
      /// the player's user-defined hand ranges.
      /// </summary>
      private void ModelMenuItem_Click(object sender, System.EventArgs e)
      {
         MenuItem menuItem = (MenuItem)sender;
         if (string.IsNullOrEmpty(menuItem.Text))
         {
            return;
         }
         Player player = CurrentGame.FindPlayerByID(m_menuItemPlayerID);
         if (menuItem.Text.ToLower().StartsWith(GameViewStrings.Instance.EditMessage.ToLower() + " "))
         {
             // Loads the model into the shared editor along with the table size and the player's
             // index.
             CustomOpponentModelForm.SetModel(player.OpponentModelName, player.Game.Players.Count, player.Index);
             CustomOpponentModelForm.Show();

            return;
         }
         if (player.OpponentModelName != menuItem.Text)
         {
            player.ClearUserDefinedHandRanges();
            // Inside a tournament the choice is kept in the tournament's map keyed by player ID,
            // and the player's own model name is blanked; outside one it is stored on the player.
            if (null != CurrentGame.Tournament)
            {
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

      /// <summary>
      /// The hero gets no menu. The ticked model is the player's own, or else the options' default
      /// model name; if that name is unknown, the manager's default hero model decides whether an
      /// edit item is added.
      /// </summary>
      private bool ShowModelMenu(string playerID)
      {
         log.DebugFormat("playerID={0}", playerID);
         Player player = CurrentGame.FindPlayerByID(playerID);
         if (player == CurrentGame.Hero) return false;
         string opponentModelName = (string.Empty != player.OpponentModelName ? player.OpponentModelName : _appOptions["opponentModelName"].ToString());
         log.DebugFormat("opponentModelName={0}", opponentModelName);
         SitNGoWizard.OpponentModel.IOpponentModel om;
         if (!SitNGoWizard.OpponentModel.OpponentModelManager.Instance.OpponentModels.TryGetValue(opponentModelName, out om))
         {
            om = SitNGoWizard.OpponentModel.OpponentModelManager.Instance.DefaultHeroOpponentModel;
         }
         
         MenuItem[] menuItems;
         int menuItemIndex = 0;
         log.DebugFormat("opponentModel={0}", om);
         // A custom model gets two extra leading items, the edit entry and a separator, so the
         // array is two longer and filling starts at index 2.
         if (null != om && om is SitNGoWizard.OpponentModel.CustomOpponentModel)
         {
            log.Debug("is custom model");
            menuItems = new MenuItem[SitNGoWizard.OpponentModel.OpponentModelManager.Instance.OpponentModels.Count+2];
            menuItems[0] = new MenuItem( GameViewStrings.Instance.EditMessage + " " + om.Name, new EventHandler(ModelMenuItem_Click));
            menuItems[1] = new MenuItem("-");
            menuItemIndex = 2;
         }
         else
         {
            menuItems = new MenuItem[SitNGoWizard.OpponentModel.OpponentModelManager.Instance.OpponentModels.Count];
         }

         log.DebugFormat("menu items count={0}", menuItems.Length);
         log.DebugFormat("OpponentModelManager.Instance.OpponentModelNames count={0}", SitNGoWizard.OpponentModel.OpponentModelManager.Instance.OpponentModelNames.Count);
         foreach (string name in SitNGoWizard.OpponentModel.OpponentModelManager.Instance.OpponentModelNames)
         {
            log.DebugFormat("name={0}", name);
            menuItems[menuItemIndex] = new MenuItem(name, new EventHandler(ModelMenuItem_Click));
            if (opponentModelName == name) menuItems[menuItemIndex].Checked = true;
            ++menuItemIndex;
         }
         ContextMenu cm = new ContextMenu(menuItems);
         Point pt = _webBrowser.PointToClient(Cursor.Position);
         m_menuItemPlayerID = playerID;
         cm.Show(this, pt, LeftRightAlignment.Right);
         return false;
      }

      /// <summary>
      /// Opens the edge picker with the value from the link; on OK the result becomes the hero's
      /// edge and the game is re-analyzed.
      /// </summary>
      private bool EditEdge(double edge)
      {
         EdgePicker edgePicker = new EdgePicker(this.ParentForm, edge, CurrentGame);
         Util.CenterForm(edgePicker, this.ParentForm, Cursor.Position);
         DialogResult dr = edgePicker.ShowDialog();
         if (DialogResult.OK == dr)
         {
            CurrentGame.Hero.HeroEdge = edgePicker.Edge;
            CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
            CurrentGame.Analyze();
            UpdateDisplay();
         }
         return (DialogResult.OK == dr);
      }

      /// <summary>
      /// Opens the hand-range picker for one action-node path. The picker receives UpdateHandRange
      /// as a callback, so changes are applied and drawn while it is open. Closing without OK
      /// re-analyzes once more if anything changed and returns false; OK returns true.
      /// </summary>
      private bool EditHandRange(string path)
      {
         CurrentGame.GetUserDefinedHandRange(path);
         DelegateUpdateHandRange updateHandRange = new DelegateUpdateHandRange(UpdateHandRange);
         CurrentGame.GetHandRange(path);
         HandRangePicker handRangePicker = new HandRangePicker(this.ParentForm, CurrentGame, path, updateHandRange);
         Util.CenterForm(handRangePicker, this.ParentForm, Cursor.Position);
         if (DialogResult.OK != handRangePicker.ShowDialog())
         {
            if (handRangePicker.HandRangeChanged)
            {
               CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
               CurrentGame.Analyze();
               UpdateDisplay();
            }
            return false;
         }
         return true;
      }

      /// <summary>
      /// Callback from the picker: stores the include/exclude pair as the user-defined range for
      /// the path, then re-analyzes and redraws.
      /// </summary>
      private void UpdateHandRange(string path, double includeHandRange, double excludeHandRange)
      {
         CurrentGame.FindPlayerActionNode(path);
         CurrentGame.SetUserDefinedHandRange(path, new HandRange(includeHandRange, excludeHandRange));
         CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
         CurrentGame.Analyze();
         UpdateDisplay();
      }

      /// <summary>
      /// Two toggles: chip-equity mode, a flag on the current game, and the graphic table view, an
      /// application option. The option enum sits in each item's Tag.
      /// </summary>
      private bool ShowGameOptionsMenu()
      {
         ArrayList menuItems = new ArrayList();
         MenuItem menuItem = new MenuItem(GameViewStrings.Instance.ChipEquityModeMenuItem, new System.EventHandler(GameOptionsMenuItem_Click));
         menuItem.Tag = Game.GameViewOptions.ChipEquityMode;
         menuItem.Checked = (Game.GameFlags.None != (Game.GameFlags.ChipEquityModel & CurrentGame.Flags));
         menuItems.Add(menuItem);

         menuItem = new MenuItem(GameViewStrings.Instance.GraphicGameViewMenuItem, new System.EventHandler(GameOptionsMenuItem_Click));
         menuItem.Tag = Game.GameViewOptions.GraphicGameView;
         menuItem.Checked = (bool)_appOptions["graphicGameView"];
         menuItems.Add(menuItem);

         ContextMenu cm = new ContextMenu((MenuItem[])menuItems.ToArray(typeof(MenuItem)));
         Point pt = _webBrowser.PointToClient(Cursor.Position);
         cm.Show(this, pt, LeftRightAlignment.Right);
         return false;
      }

      private void GameOptionsMenuItem_Click(object sender, System.EventArgs e)
      {
         MenuItem menuItem = (MenuItem)sender;
         Game.GameViewOptions option = (Game.GameViewOptions)menuItem.Tag;
         switch (option)
         {
            case Game.GameViewOptions.ChipEquityMode:
               // Flips the ChipEquityModel bit on this game only.
               if (Game.GameFlags.None != (Game.GameFlags.ChipEquityModel & this.CurrentGame.Flags)) this.CurrentGame.Flags &= ~Game.GameFlags.ChipEquityModel;
               else this.CurrentGame.Flags |= Game.GameFlags.ChipEquityModel;
               break;
            case Game.GameViewOptions.GraphicGameView:
               // Flips the shared option in memory; nothing here saves it.
               bool checkValue = !(bool)_appOptions["graphicGameView"];
               _appOptions["graphicGameView"] = checkValue;
               break;
         }
         CurrentGame.Analyze();
         UpdateDisplay();
      }

      /// <summary>
      /// Expands or collapses one analysis tree node, then re-analyzes so the game document
      /// reflects the change.
      /// </summary>
      private void ExpandAnalysisTreeNode(string path, bool expand)
      {
         CurrentGame.ExpandNode(path, expand);
         CurrentGame.Analyze();
         UpdateDisplay();
      }

      /// <summary>
      /// Writes each embedded stylesheet, the new-game text and the logging config into the data
      /// folder, skipping files that exist. Runs in the constructor and again in Initialize;
      /// failures are logged and ignored.
      /// </summary>
      private void CreateApplicationDataFiles()
      {
         try
         {
            log.Debug(Util.GetDataFolder());
            this.CreateApplicationDataFile("Analysis.xsl", Properties.Resources.Analysis);
            this.CreateApplicationDataFile("Common.xsl", Properties.Resources.Common);
            this.CreateApplicationDataFile("GameSummaryView.xsl", Properties.Resources.GameSummaryView);
            this.CreateApplicationDataFile("GameTableView.xsl", Properties.Resources.GameTableView);
            this.CreateApplicationDataFile("HandPicker.xsl", Properties.Resources.HandPicker);
            this.CreateApplicationDataFile("Home.xsl", Properties.Resources.Home);
            this.CreateApplicationDataFile("Quiz.xsl", Properties.Resources.Quiz);
            this.CreateApplicationDataFile("Tournament.xsl", Properties.Resources.Tournament);
            this.CreateApplicationDataFile("new_game.txt", Properties.Resources.new_game);
            this.CreateApplicationDataFile("BradeBex.exe.log4net", Properties.Resources.BradeBex_exe);
            log.Debug("returns");
         }
         catch (System.Exception e)
         {
            log.Warn(e.Message);
            log.Warn(e.StackTrace);
         }
      }

      /// <summary>
      /// Writes only when the file is missing, so a stylesheet localized in place by LocalizeFile
      /// or a config edited by TurnLoggingOn is never overwritten by the embedded copy.
      /// </summary>
      private void CreateApplicationDataFile(string name, string text)
      {
         string path = System.IO.Path.Combine(Util.GetDataFolder(), name);
         if (!File.Exists(path))
         {
            log.DebugFormat("Writing {0}", path);
            File.WriteAllText(path, text);
         }
      }

      /// <summary>
      /// Overload for resources stored as bytes, with the same skip-if-present rule.
      /// </summary>
      private void CreateApplicationDataFile(string name, byte[] text)
      {
         string path = System.IO.Path.Combine(Util.GetDataFolder(), name);
         if (!File.Exists(path))
         {
            log.DebugFormat("Writing {0}", path);
            File.WriteAllBytes(path, text);
         }
      }

      private void DeleteApplicationDataFiles()
      {
         File.Delete(Util.GetDataFolder() + @"Temp.xsl");
         File.Delete(Util.GetDataFolder() + @"Analysis.xsl");
         File.Delete(Util.GetDataFolder() + @"Common.xsl");
         File.Delete(Util.GetDataFolder() + @"GameSummaryView.xsl");
         File.Delete(Util.GetDataFolder() + @"GameTableView.xsl");
         File.Delete(Util.GetDataFolder() + @"HandPicker.xsl");
         File.Delete(Util.GetDataFolder() + @"Home.xsl");
         File.Delete(Util.GetDataFolder() + @"Quiz.xsl");
         File.Delete(Util.GetDataFolder() + @"Tournament.xsl");
         File.Delete(Util.GetDataFolder() + @"new_game.txt");
         File.Delete(Util.GetDataFolder() + @"BradeBex.1.1.exe.log4net");
      }

      /// <summary>
      /// Builds the home page from the license state: expired shows a register or waiting message,
      /// error shows a message chosen by error code with a retry link, and otherwise the normal
      /// page with command links appears. The links are pseudo-URLs handled by
      /// OnWebBrowserNavigating. Every successful path also resets _currentGameIndex and clears
      /// _tournaments, so loaded hands are discarded.
      /// </summary>
      private void ShowHome()
      {
         log.Debug("ShowHome starts");
         try
         {

            HomePage homePage = new HomePage(this);
            log.Debug("before check license");
            if (LicenseManager.CurrentState == LicenseManager.State.Expired)
            {
               log.Debug("license expired");
               // Once registration has been submitted, the expired page waits for activation
               // instead of offering a link.
               if (Properties.Settings.Default.RegistrationSubmitted)
               {
                  homePage.Heading = Messages.Instance.WaitingForActivationHeading;
                  homePage.Message = Messages.Instance.WaitingForActivationMessage;
                  homePage.Show();
               }
               else
               {
                  homePage.Heading = Messages.Instance.TrialPeriodExpiredHeading;
                  homePage.Message = Messages.Instance.TrialPeriodExpired;
                  homePage.AddLink("unlock", Messages.Instance.RegisterNow, "register:");
               }
            }
            else
            {
               if (LicenseManager.State.Error == LicenseManager.CurrentState)
               {
                  log.Debug("License error");
                  homePage.Heading = Messages.Instance.LicenseErrorHeading;
                  switch (LicenseManager.CurrentErrorCode)
                  {
                     case LicenseManager.ErrorCode.ServerConnection:
                        {
                           homePage.Message = Messages.Instance.ConnectionError;
                           homePage.AddLinkSpacer();
                           // The link text depends on whether a license ID exists (0 or above);
                           // both texts use the "initlicense:" target.
                           homePage.AddLink("lock", (0 <= LicenseManager.LicenseID ? Messages.Instance.VerifyLicenseMessage : Messages.Instance.GetTrial), "initlicense:");
                        }
                        break;
                     case LicenseManager.ErrorCode.SystemClock:
                        {
                           homePage.Message = Messages.Instance.SystemClock;
                        }
                        break;
                     default:
                        {
                           homePage.Message = Messages.Instance.LicenseError;
                           homePage.AddLinkSpacer();
                           homePage.AddLink("lock", (0 <= LicenseManager.LicenseID ? Messages.Instance.VerifyLicenseMessage : Messages.Instance.GetTrial), "initlicense:");
                        }
                        break;
                  }
               }
               else
               {
                  homePage.Heading = HomePageStrings.Instance.HeadingString;
                  StringBuilder msg = new StringBuilder();
                  // While any poker site client runs, the page shows a warning instead of
                  // instructions, and NewGameEnabled is false, so the new-game link is left out.
                  if (0 < _pokerSiteManager.RunningPokerSiteProcesses.Count)
                  {
                     homePage.Heading = "Warning! A poker site client is running.";
                     msg.Append("The Wizard has detected that a poker site client application is running.\n\n");
                     msg.Append("To prevent the possibility of violating the terms of service of the poker site, ");
                     msg.Append("custom game entry and hand history import are disabled while the poker site client is open.\n\n");
                     msg.Append("Custom game entry and hand history import will be restored when the poker site client is closed.");
                  }
                  else
                  {
                     msg.Append("To analyze your database hands:\n");
                     msg.Append("Open the tournament hands view and select the hands you want to analyze.\n");
                     msg.Append("Then right-click and select \"Analyze in SitNGo Wizard\".");
                  }
                  
                  homePage.Message = msg.ToString();
                  homePage.AddLinkSpacer();
                  log.Debug("add new game link");
                  if (NewGameEnabled)
                  {
                     homePage.AddLink("newgame", HomePageStrings.Instance.NewGamePrompt, "newgame:");
                  }
                  homePage.AddLink("survey", HomePageStrings.Instance.HandRangeSurveyPrompt, "survey:");
                  if (QuizEnabled)
                  {
                     homePage.AddLink("quiz", HomePageStrings.Instance.QuizPrompt, "quiz:start");
                  }
                  // The translate link appears only when the language is not English.
                  if ("en" != LocalizationManager.Instance.LanguageName)
                  {
                     homePage.AddLink("translate", CommonStrings.Instance.TranslateLabel, "translate:");
                  }
                  if (OptionsEnabled)
                  {
                     homePage.AddLink("options", HomePageStrings.Instance.OptionsPrompt, "options:");
                  }
                  if (LicenseManager.State.Trial == LicenseManager.CurrentState)
                  {
                     homePage.AddLink("unlock", HomePageStrings.Instance.LicenseManagementPrompt, "register:");
                  }
                  log.Debug("end of add links");
               }
            }
            log.Debug("before home.Show");
            homePage.Title = string.Empty;
            // Resetting here means any caller reading the index afterwards sees -1 with an empty
            // list.
            _currentGameIndex = -1;
            _tournaments.Clear();
            homePage.Show();
            log.Debug("ShowHome returns"); ;
         }
         catch (System.Exception e)
         {
            log.Error(e.Message);
            log.Error(e.StackTrace);
            MessageBox.Show(this, e.Message, Messages.Instance.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Renders doc through transform into the browser. The first time, when the browser has no
      /// document, the HTML is written to a temp file and navigated to; later pages are written
      /// into the existing document. With debug logging on, a copy also goes to the temp file. On
      /// any error the file-and-navigate path is tried once more, and a second failure is only
      /// logged.
      /// </summary>
      public void ShowPage(XmlDocument doc, System.Xml.Xsl.XslCompiledTransform transform, System.Xml.Xsl.XsltArgumentList args)
      {
         string htmlFile = Util.GetTempHtmlFile();
         log.DebugFormat("doc={0}", doc.Name);
         log.DebugFormat("htmlFile={0}", htmlFile);
         try
         {
            log.DebugFormat("this.webBrowser.Document={0}", _webBrowser.Document);
            if (null == _webBrowser.Document)
            {
               log.Debug("this.webBrowser.Document is null");
               log.Debug("using (TextWriter writer = new StreamWriter(htmlFile))");
               using (TextWriter writer = new StreamWriter(htmlFile))
               {
                  log.Debug("transform.Transform(doc, args, writer);");
                  transform.Transform(doc, args, writer);
                  writer.Flush();
                  writer.Close();
               }
               log.Debug("this.webBrowser.Navigate(htmlFile)");
               // Navigate is asynchronous, so Document can still be null right after it; then the
               // in-place block below is skipped and the file load shows the page.
               _webBrowser.Navigate(htmlFile);
               log.DebugFormat("this.webBrowser.Document={0}", _webBrowser.Document);
            }

            log.Debug("if (null != this.webBrowser.Document)");
            if (null != _webBrowser.Document)
            {
               log.Debug("using (StringWriter htmlStringWriter = new StringWriter())");
               using (StringWriter htmlStringWriter = new StringWriter())
               {
                  transform.Transform(doc, args, htmlStringWriter);
                  htmlStringWriter.Close();
                  // OpenNew(true) opens a fresh document that replaces the current history entry,
                  // and Write fills it with the new HTML.
                  _webBrowser.Document.OpenNew(true);
                  _webBrowser.Document.Write(htmlStringWriter.ToString());
               }

               if (log.IsDebugEnabled)
               {
                  log.DebugFormat("Writing file {0}", htmlFile);
                  using (TextWriter writer = new StreamWriter(htmlFile))
                  {
                     transform.Transform(doc, args, writer);
                     writer.Flush();
                     writer.Close();
                  }
                  log.Debug("After writing file");
               }
            }
         }
         catch (System.Exception e1)
         {
            try
            {
               log.WarnFormat("e1={0}", e1.Message);
               log.WarnFormat("Stack={0}", e1.StackTrace);
               using (TextWriter writer = new StreamWriter(htmlFile))
               {
                  transform.Transform(doc, args, writer);
                  writer.Flush();
                  writer.Close();
               }
               log.WarnFormat("htmlFile={0}", htmlFile);
               _webBrowser.Navigate(htmlFile);
               log.Warn("after e1 navigate");
            }
            catch (System.Exception e2)
            {
               log.WarnFormat("e2={0}", e2.Message);
               log.Warn("stack=" + e2.StackTrace);
               log.Warn("source=" + e2.Source);
               log.Warn("tostring=" + e2.ToString());
            }
         }
      }

      /// <summary>
      /// Needs a valid license, no running poker site client and no active quiz.
      /// </summary>
      private bool NewGameEnabled
      {
         get
         {
            return (LicenseManager.IsValid && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count && !_quizMode && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count);
         }
      }

      /// <summary>
      /// Previous and Next also need a valid neighbour index, so each is disabled at its end of the
      /// list.
      /// </summary>
      private bool PreviousEnabled
      {
         get
         {
            return (LicenseManager.IsValid && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count && 0 <= PreviousGameIndex);
         }
      }

      private bool NextEnabled
      {
         get
         {
            return (LicenseManager.IsValid && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count && 0 <= NextGameIndex);
         }
      }

      /// <summary>
      /// Always true: with no game, the copy command falls back to a screenshot.
      /// </summary>
      private bool CopyToClipboardEnabled
      {
         get { return true; }
      }

      /// <summary>
      /// Fewer than 10 players, matching the calculator handler's limit of nine stacks.
      /// </summary>
      private bool SendHandToNashCalculatorEnabled
      {
         get { return (LicenseManager.IsValid && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count && null != this.CurrentGame && 10 > this.CurrentGame.Players.Count); }
      }

      private bool PasteEnabled
      {
         get
         {
            return (LicenseManager.IsValid && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count && !_quizMode && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count);
         }
      }

      /// <summary>
      /// Charts also need a current game and are off during a quiz.
      /// </summary>
      private bool ChartEnabled
      {
         get
         {
            return (LicenseManager.IsValid && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count && !_quizMode  && null != this.CurrentGame && 0 == _pokerSiteManager.RunningPokerSiteProcesses.Count);
         }
      }

      /// <summary>
      /// Quiz, options and the tool menu items below depend only on the license.
      /// </summary>
      private bool QuizEnabled
      {
         get
         {
            return (LicenseManager.IsValid);
         }
      }

      private bool OptionsEnabled
      {
         get
         {
            return (LicenseManager.IsValid);
         }
      }

      private bool OpponentModelsEnabled
      {
         get
         {
            return (LicenseManager.IsValid);
         }
      }

      private bool HandRangeSurveyEnabled
      {
         get
         {
            return (LicenseManager.IsValid);
         }
      }

      private bool UserDefinedTournamentStructuresEnabled
      {
         get
         {
            return (LicenseManager.IsValid);
         }
      }
      private bool DefaultEdgeEnabled
      {
         get
         {
            return (LicenseManager.IsValid);
         }
      }

      /// <summary>
      /// Translation is offered only for a language other than English.
      /// </summary>
      private bool TranslateEnabled
      {
         get
         {
            return ("en" != LocalizationManager.Instance.LanguageName);
         }
      }

      /// <summary>
      /// Pushes each Enabled property into its button or menu item, with Home always enabled.
      /// Called after each redraw and whenever the Tools menu opens.
      /// </summary>
      public void UpdateToolbarState()
      {
         _newGameToolStripButton.Enabled = this.NewGameEnabled;
         _homeToolStripButton.Enabled = true;
         _previousToolStripButton.Enabled = this.PreviousEnabled;
         _nextToolStripButton.Enabled = this.NextEnabled;
         _copyToClipboardToolStripButton.Enabled = this.CopyToClipboardEnabled;
         _sendToNashCalcualatorToolStripButton.Enabled = this.SendHandToNashCalculatorEnabled;
         _chartToolStripButton.Enabled = this.ChartEnabled;
         _quizToolStripButton.Enabled = this.QuizEnabled;
         _optionsToolStripButton.Enabled = this.OptionsEnabled;
         opponentModelsToolStripMenuItem.Enabled = this.OpponentModelsEnabled;
         handRangeSurveyToolStripMenuItem.Enabled = this.HandRangeSurveyEnabled;
         userDefinedTournamentStructuresToolStripMenuItem.Enabled = this.UserDefinedTournamentStructuresEnabled;
         defaultEdgeToolStripMenuItem.Enabled = this.DefaultEdgeEnabled;
         translateToolStripMenuItem.Enabled = this.TranslateEnabled;
      }

      /// <summary>
      /// In quiz mode the quiz index selects from the quiz tournament's games; otherwise
      /// _currentGameIndex selects a tournament and its first game is returned. Out-of-range
      /// indexes and empty tournaments give null.
      /// </summary>
      private Game CurrentGame
      {
         get
         {
            Game game = null;
            if (_quizMode)
            {
               if (0 <= _currentQuizGameIndex && _currentQuizGameIndex < _quizTournament.Games.Count)
                  game = (Game)_quizTournament.Games[_currentQuizGameIndex];
            }
            else if (0 <= _currentGameIndex && null != _tournaments && _currentGameIndex < _tournaments.Count && 0 < _tournaments[_currentGameIndex].Games.Count)
               game = (Game)_tournaments[_currentGameIndex].Games[0];
            return game;
         }
      }

      /// <summary>
      /// Selects a game and forces a fresh hand-range analysis before redrawing. A negative index
      /// assigns neither stored index and only redraws. In quiz mode, selecting the index that is
      /// already current returns at once, without analyzing or redrawing.
      /// </summary>
      private void SetCurrentGameIndex(int gameIndex)
      {
         Game game = null;
         if (0 <= gameIndex)
         {
            if (_quizMode)
            {
               if (_currentQuizGameIndex == gameIndex) return;
               _currentQuizGameIndex = gameIndex;
               if (0 <= _currentQuizGameIndex && _currentQuizGameIndex < _quizTournament.Games.Count)
                  game = (Game)_quizTournament.Games[_currentQuizGameIndex];
            }
            else
            {
               _currentGameIndex = gameIndex;
               if (0 <= _currentGameIndex && _currentGameIndex < _tournaments.Count)
                  game = (Game)_tournaments[_currentGameIndex].Games[0];
            }
         }
         
         // force re-analyze
         if (null != game)
         {
            game.Flags |= Game.GameFlags.ComputeHandRange;
            game.Analyze();
         }

         UpdateDisplay();
      }

      /// <summary>
      /// One before the current index, or -1 at the first game or when the index is out of range.
      /// Example: index 2 gives 1, index 0 gives -1.
      /// </summary>
      private int PreviousGameIndex
      {
         get
         {
            int previousGameIndex = -1;
            if (_quizMode)
            {
               if (0 < _currentQuizGameIndex && _currentQuizGameIndex < _quizTournament.Games.Count)
               {
                  previousGameIndex = _currentQuizGameIndex - 1;
               }

            }
            else if (0 < _currentGameIndex && _currentGameIndex < _tournaments.Count)
            {
               previousGameIndex = _currentGameIndex - 1;
            }

            return previousGameIndex;
         }
      }

      /// <summary>
      /// One after the current index, or -1 at the last game. Example: with 3 tournaments, index 1
      /// gives 2 and index 2 gives -1.
      /// </summary>
      public int NextGameIndex
      {
         get
         {
            int nextGameIndex = -1;
            if (_quizMode)
            {
               if (0 <= _currentQuizGameIndex && _currentQuizGameIndex < _quizTournament.Games.Count - 1)
               {
                  nextGameIndex = _currentQuizGameIndex + 1;
               }

            }
            else if (0 <= _currentGameIndex && _currentGameIndex < _tournaments.Count - 1)
            {
               nextGameIndex = _currentGameIndex + 1;
            }
            return nextGameIndex;
         }
      }

      private void RefreshCommand()
      {
      }

      /// <summary>
      /// Reads ScrollTop of the first body element; a page without a body leaves the saved value
      /// unchanged.
      /// </summary>
      private void SaveGameViewScrollPosition()
      {
         HtmlDocument doc = _webBrowser.Document;
         HtmlElementCollection bodyElementCollection = doc.GetElementsByTagName("body");
         System.Collections.IEnumerator bodyTags = bodyElementCollection.GetEnumerator();
         if (bodyTags.MoveNext())
         {
            HtmlElement bodyElement = (HtmlElement)bodyTags.Current;
            _gameViewScrollPos = bodyElement.ScrollTop;
         }
      }

      /// <summary>
      /// Scrolls the parent of the document's window back to the saved vertical offset, at
      /// horizontal offset 0.
      /// </summary>
      private void RestoreGameViewScrollPosition()
      {
         HtmlDocument doc = _webBrowser.Document;
         doc.Window.Parent.ScrollTo(0, _gameViewScrollPos);
      }

      /// <summary>
      /// Central redraw. It refreshes the license label, then picks what to show: the home page
      /// when a poker client runs or the license is in error or expired, the current quiz game in
      /// quiz mode, or else the current imported or custom game, re-analyzed first. The game's XML
      /// is saved to a temp file and rendered with the table or summary transform, then the toolbar
      /// and any open chart are refreshed. The finally block clears the status bar and restores the
      /// cursor on every exit, including the early returns.
      /// </summary>
      public void UpdateDisplay()
      {
         log.Debug("Starts");
         Cursor saveCursor = Cursor.Current;
         try
         {
            Cursor.Current = Cursors.WaitCursor;
            this.SetLicenseStatus();
            XslCompiledTransform transform = null;
            string gameDocFilename = string.Empty;
            XsltArgumentList args = new XsltArgumentList();
            // Parameters use an empty namespace URI, so the stylesheets see them under plain names
            // such as data-folder.
            args.AddParam("data-folder", "", Util.GetDataFolder());
            // The four-colour deck option goes to the template as a plain boolean.
            args.AddParam("four-color-deck", "", (bool)_appOptions["fourColorDeck"]);
            XmlDocument gameDoc = null;
            bool graphicGameView = (bool)_appOptions["graphicGameView"];
            log.DebugFormat("_quizMode={0}", _quizMode.ToString());
            log.DebugFormat("currentGame={0}", this.CurrentGame);
            // Because ShowHome clears the loaded tournaments, a poker client starting while hands
            // are shown discards them.
            if (0 < _pokerSiteManager.RunningPokerSiteProcesses.Count || LicenseManager.State.Error == LicenseManager.CurrentState || LicenseManager.CurrentState == LicenseManager.State.Expired)
            {
               ShowHome();
               return;
            }
            else if (_quizMode)
            {
               log.Debug("QuizManagerActive");
               if (null != this.CurrentGame)
               {
                  if (this.CurrentGame.Index == _quizTournament.Games.Count - 1)
                  {
                     gameDoc = this.CurrentGame.Doc;
                     gameDocFilename = Util.GetTempXmlFile("Game");
                     // The graphic option picks the table-view transform, otherwise the summary
                     // view; both are built in OnEndLocalize.
                     transform = graphicGameView ? _gameTableViewTransform : _gameSummaryViewTransform;
                     args.AddParam("game_id", "", this.CurrentGame.Name);
                     
                     // Passes the localization manager's answer for the GameViewStrings group to
                     // the template.
                     args.AddParam("allow-translate", "", LocalizationManager.Instance.AllowTranslation(typeof(GameViewStrings).Name) );
                  }
                  else
                  {
                     gameDoc = this.CurrentGame.Doc;
                     gameDocFilename = Util.GetTempXmlFile("Game");
                     transform = graphicGameView ? _gameTableViewTransform : _gameSummaryViewTransform;
                     args.AddParam("game_id", "", this.CurrentGame.Name);
                     args.AddParam("allow-translate", "", LocalizationManager.Instance.AllowTranslation(typeof(GameViewStrings).Name) );
                  }
               }
               gameDoc.Save(gameDocFilename);
            }
            else if (null != this.CurrentGame && string.Empty != this.CurrentGame.Name && null != this.CurrentGame.Doc)
            {
               log.DebugFormat("CurrentGame={0}", this.CurrentGame.Name);
               gameDocFilename = Util.GetTempXmlFile("Game");
               // Outside quiz mode the game is re-analyzed on every redraw, so edits reach its
               // document even when a caller did not analyze.
               this.CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
               this.CurrentGame.Analyze();
               gameDoc = this.CurrentGame.Doc;
               transform = graphicGameView ? _gameTableViewTransform : _gameSummaryViewTransform;
               args.AddParam("game_id", "", this.CurrentGame.Name);
               args.AddParam("allow-translate", "", LocalizationManager.Instance.AllowTranslation(typeof(GameViewStrings).Name) );
               gameDoc.Save(gameDocFilename);
            }
            else
            {
               // A non-negative index with no usable game means the selected hand could not be
               // analyzed, so the user is warned before going home.
               if (0 <= _currentGameIndex)
               {
                  MessageBox.Show(this.ParentForm, "The selected hand cannot be analyzed by the SitNGo Wizard.", CommonStrings.Instance.WarningLabel, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
               }
               toolStripStatusLabel.Text = Messages.Instance.NoGamesFound;
               ShowHome();
               return;
            }

            log.Debug("before ShowPage");
            this.ShowPage(gameDoc, transform, args);
            this.UpdateToolbarState();
            UpdateChart();
         }
         catch (Exception e)
         {
            MessageBox.Show(this, e.Message, Messages.Instance.MessageBoxTitle);
				log.Warn( e.Message);
            log.Warn( e.StackTrace);
            return;
         }
         finally
         {
            toolStripStatusLabel.Text = string.Empty;
            toolStripProgressBar.Value = 0;
            Cursor.Current = saveCursor;
         }
         log.Debug( "returns");
      }

        /// <summary>
        /// Lazily creates the shared editor, and creates it again after it has been closed and
        /// disposed. The change handler is attached only on creation, so one form never holds two
        /// subscriptions from here.
        /// </summary>
        private SitNGoWizard.UI.CustomOpponentModelForm CustomOpponentModelForm
        {
            get
            {
                if (_customOpponentModelForm == null || _customOpponentModelForm.IsDisposed)
                {
                    _customOpponentModelForm = new SitNGoWizard.UI.CustomOpponentModelForm(this.ParentForm);
                    _customOpponentModelForm.OpponentModelChanged += new SitNGoWizard.UI.CustomOpponentModelForm.OpponentModelEventHandler(OnOpponentModelChanged);
                }
                return _customOpponentModelForm;
            }
        }

        /// <summary>
        /// Any edit in the model editor re-analyzes and redraws the current game, when one is
        /// shown.
        /// </summary>
        private void OnOpponentModelChanged(object sender, OpponentModelEventArgs e)
        {
            if (null != this.CurrentGame)
            {
                this.CurrentGame.Flags |= Game.GameFlags.ComputeHandRange;
                this.CurrentGame.Analyze();
                this.UpdateDisplay();
            }
        }

        private void ShowHandRangeSurveyForm()
        {
            SitNGoWizard.UI.HandRangeSurveyForm handRangeSurveyForm = new SitNGoWizard.UI.HandRangeSurveyForm(this.ParentForm);
            handRangeSurveyForm.ShowDialog();
        }

        /// <summary>
        /// Redraws only when the editor closes with OK.
        /// </summary>
        private void ShowUserDefinedTournamentStructuresForm()
        {
            UserDefinedTournamentStructureEditor editor = new UserDefinedTournamentStructureEditor(this.ParentForm, _pokerSiteManager, this.AppOptions);
            if (DialogResult.OK == editor.ShowDialog(this))
            {
                this.UpdateDisplay();
            }
        }

        /// <summary>
        /// On OK the options' minimum edge, maximum edge and multiplier are reset to -1, 1 and 1,
        /// then saved through UpdateOptions, which re-analyzes but does not redraw.
        /// </summary>
        private void ShowDefaultEdgeEditor()
        {
            SitNGoWizard.UI.EdgeEditor dialog = new SitNGoWizard.UI.EdgeEditor(this.ParentForm);
            if (DialogResult.OK == dialog.ShowDialog())
            {
                this.AppOptions.MinimumEdge = -1;
                this.AppOptions.MaximumEdge = 1;
                this.AppOptions.EdgeMultiplier = 1;
                this.UpdateOptions();
            }
        }

       /// <summary>
       /// Redraws on OK so edited strings appear in the page.
       /// </summary>
       private void ShowLocalizationEditor()
      {
         if (DialogResult.OK == LocalizedStringEditor.Show(this.ParentForm, string.Empty))
         {
            this.UpdateDisplay();
         }
      }

      /// <summary>
      /// With a game shown, the options dialog picks an exporter that copies the game's data, and
      /// no exporter means a screenshot. With no game, a screenshot is taken directly.
      /// </summary>
      private void CopyToClipboardCommand()
      {
         if (null != this.CurrentGame)
         {
            SitNGoWizard.UI.CopyToClipboardOptions copyOptions = new SitNGoWizard.UI.CopyToClipboardOptions(this.ParentForm);
            if (DialogResult.OK == copyOptions.ShowDialog())
            {
               if (null != copyOptions.Exporter)
               {
                  copyOptions.Exporter.CopyToClipboard(this.AppOptions, this.CurrentGame);
               }
               else
               {
                  this.CopyMainWindowToClipboard();
               }
            }
         }
         else
         {
            this.CopyMainWindowToClipboard();
         }
      }

      /// <summary>
      /// Screenshots the browser area from the screen. The browser's ClientRectangle starts at 0,0
      /// but is converted with this control's origin, so it is shifted down and shortened by the
      /// tool strip plus top panel heights: 25 + 65 = 90 pixels with the designer sizes. Because
      /// the pixels come from the screen, anything covering the window is captured too.
      /// </summary>
      private void CopyMainWindowToClipboard()
      {
         IntPtr hdcScreen = User32.GetWindowDC(User32.GetDesktopWindow());
         System.Drawing.Rectangle screenRect = this.RectangleToScreen(_webBrowser.ClientRectangle);
         int toolAndTopHeight = _toolStrip.Height + _topPanel.Height;
         screenRect.Y += toolAndTopHeight;
         screenRect.Height -= toolAndTopHeight;
         IntPtr hdcMem = GDI32.CreateCompatibleDC(hdcScreen);
         IntPtr hBitmap = GDI32.CreateCompatibleBitmap(hdcScreen, screenRect.Width, screenRect.Height);
         // If the bitmap cannot be created, the memory DC is released and nothing is copied.
         if (IntPtr.Zero == hBitmap)
         {
            GDI32.DeleteDC(hdcMem);
            return;
         }
         IntPtr hbmPrev = GDI32.SelectObject(hdcMem, hBitmap);

         // 0x00CC0020 is the GDI SRCCOPY raster operation, a straight pixel copy from the screen
         // DC into the memory bitmap.
         GDI32.BitBlt(hdcMem, 0, 0, screenRect.Width, screenRect.Height, hdcScreen, screenRect.X, screenRect.Y, 0x00CC0020);
         // The previous bitmap is selected back before the bitmap is converted and deleted,
         // because GDI objects still selected into a DC must not be deleted.
         GDI32.SelectObject(hdcMem, hbmPrev);
         Image image = Image.FromHbitmap(hBitmap);
         GDI32.DeleteDC(hdcMem);
         GDI32.DeleteObject(hBitmap);
         Clipboard.SetImage(image);
      }

      private void ShowLicenseManagementForm()
      {
         LicenseManagementForm managementForm = new LicenseManagementForm(this.ParentForm);
         if (DialogResult.OK == managementForm.ShowDialog())
         {
            UpdateDisplay();
         }
      }

      private void ShowAbout()
      {
         AboutDialog dialog = new AboutDialog(this.ParentForm);
         dialog.ShowDialog();
      }

      /// <summary>
      /// Rewrites the logging config file: sets the root level to ALL or OFF and points the first
      /// File param of each appender at a log file in the data folder, then saves. This is the file
      /// ConfigureAndWatch watches, so the new settings apply while running. Only element children
      /// are examined, and within root and each appender the first match ends the search.
      /// </summary>
      private void TurnLoggingOn(bool turnOn)
      {
         _loggingOn = turnOn;
         string configPath = System.IO.Path.Combine(Util.GetDataFolder(), "BradeBex.exe.log4net");
         XmlDocument configDoc = new XmlDocument();
         configDoc.Load(configPath);
         XmlElement log4netElement = configDoc.DocumentElement;
         foreach (XmlNode element in log4netElement)
         {
            if (typeof(XmlElement) == element.GetType())
            {
               XmlElement xmlElement = (XmlElement)element;
               if ("root" == xmlElement.Name)
               {
                  foreach (XmlNode option in xmlElement)
                  {
                     if (typeof(XmlElement) == option.GetType())
                     {
                        XmlElement optionElement = (XmlElement)option;
                        if ("level" == optionElement.Name)
                        {
                           optionElement.SetAttribute("value", turnOn ? "ALL" : "OFF");
                           break;
                        }
                     }
                  }
               }
               else if ("appender" == xmlElement.Name)
               {
                  foreach (XmlNode option in xmlElement)
                  {
                     if (typeof(XmlElement) == option.GetType())
                     {
                        XmlElement optionElement = (XmlElement)option;
                        if ("param" == optionElement.Name && "File" == optionElement.GetAttribute("name"))
                        {
                           optionElement.SetAttribute("value", Path.Combine(Util.GetDataFolder(), @"BradeBex.exe.log.txt"));
                           break;
                        }
                     }
                  }
               }
            }
         }
         using (TextWriter writer = new StreamWriter(configPath))
         {
            configDoc.Save(writer);
            writer.Close();
            // Blocks the calling thread for one second after saving.
            System.Threading.Thread.Sleep(1000);
         }
      }

      /// <summary>
      /// Toolbar entry: opens the chart with the Diff model and no action node.
      /// </summary>
      private void ChartsCommand()
      {
         ChartsCommand(ChartForm.DataModelType.Diff, string.Empty);
      }

      /// <summary>
      /// Creates the shared chart window when none is open, otherwise retargets the existing one
      /// and brings it to the front. Both paths set the game, model and node path before
      /// DataChanged refreshes it.
      /// </summary>
      private void ChartsCommand(ChartForm.DataModelType dataModelType, string playerActionNodePath)
      {
         if (null == _chartForm || _chartForm.IsDisposed)
         {
            _chartForm = new ChartForm();
            _chartForm.Game = this.CurrentGame;
            _chartForm.CurrentDataModelType = dataModelType;
            _chartForm.ActivePlayerActionNodePath = playerActionNodePath;
            _chartForm.Show();
         }
         else
         {
            _chartForm.Game = this.CurrentGame;
            _chartForm.CurrentDataModelType = dataModelType;
            _chartForm.ActivePlayerActionNodePath = playerActionNodePath;
            _chartForm.BringToFront();
         }
         _chartForm.DataChanged();
      }

      /// <summary>
      /// Called after each successful redraw; keeps an open chart on the current game and does
      /// nothing when no chart is open.
      /// </summary>
      private void UpdateChart()
      {
         if (null == _chartForm || _chartForm.IsDisposed) return;
         _chartForm.Game = this.CurrentGame;
         _chartForm.DataChanged();
      }

      /// <summary>
      /// Compiled on first read; OnEndLocalize rebuilds it, and the setter lets callers replace it.
      /// </summary>
      public XslCompiledTransform HomePageTransform
      {
         get
         {
            if (null == _homePageTransform)
            {
               _homePageTransform = this.CompileTransform(Util.GetXslFile("Home"));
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
      /// Runs after a localization pass: sets translated tool tips, rewrites the Analysis, Common
      /// and Quiz stylesheets in place, then compiles the four page stylesheets in the new
      /// language. The game-view transforms used by UpdateDisplay are assigned only here.
      /// </summary>
      public void OnEndLocalize()
      {
         // Localize tool tips
         this._newGameToolStripButton.ToolTipText = CommonStrings.Instance.NewDescription;
         this._homeToolStripButton.ToolTipText = CommonStrings.Instance.HomeDescription;
         this._previousToolStripButton.ToolTipText = CommonStrings.Instance.PreviousDescription;
         this._nextToolStripButton.ToolTipText = CommonStrings.Instance.NextDescription;
         this._copyToClipboardToolStripButton.ToolTipText = CommonStrings.Instance.CopyMainWindowLabel;
         this._chartToolStripButton.ToolTipText = CommonStrings.Instance.ChartsLabel;
         this._quizToolStripButton.ToolTipText = CommonStrings.Instance.QuizLabel;
         this._optionsToolStripButton.ToolTipText = CommonStrings.Instance.OptionsLabel;

         // Localize xsl files
         this.LocalizeFile(Util.GetXslFile("Analysis"));
         this.LocalizeFile(Util.GetXslFile("Common"));
         this.LocalizeFile(Util.GetXslFile("Quiz"));

         _homePageTransform = this.CompileTransform(Util.GetXslFile("Home"));
         _gameSummaryViewTransform = this.CompileTransform(Util.GetXslFile("GameSummaryView"));
         _gameTableViewTransform = this.CompileTransform(Util.GetXslFile("GameTableView"));
         _tournamentTransform = this.CompileTransform(Util.GetXslFile("Tournament"));
      }

      #endregion

      /// <summary>
      /// Localizes srcXslFile into the shared scratch file Temp.xsl and loads it, leaving the
      /// source untouched. A load failure is written to the console and an unloaded transform is
      /// still returned, so the error appears when that transform is first used. Calls share
      /// Temp.xsl and must not overlap.
      /// </summary>
      public XslCompiledTransform CompileTransform(string srcXslFile)
      {
         XslCompiledTransform xslTransform = new XslCompiledTransform();
         try
         {
            string tempFile = System.IO.Path.Combine(Util.GetDataFolder(), "Temp.xsl");
            LocalizationManager.Instance.LocalizeFile(srcXslFile, tempFile);
            xslTransform.Load(tempFile);
         }
         catch (Exception e1)
         {
            Console.Write(e1.Message);
         }
         return xslTransform;
      }

      /// <summary>
      /// Localizes a stylesheet in place: the file is copied to Temp.xsl and the localized result
      /// is written back over the original path.
      /// </summary>
      public void LocalizeFile(string file)
      {
         string tempFile = System.IO.Path.Combine(Util.GetDataFolder(), "Temp.xsl");
         File.Copy(file, tempFile, true);
         LocalizationManager.Instance.LocalizeFile(tempFile, file);
      }

      /// <summary>
      /// Command channel from the rendered pages. A link URL such as "stack:&lt;player&gt;" is
      /// split on ':' into a command and its arguments, after "[HASH]" is turned back into '#'. The
      /// matching dialog or menu runs, with the page scroll position saved before and restored
      /// after when a game is shown, and any exception sends the user home. Last, every URL that
      /// does not start with "file:" is cancelled, so command links never navigate and only local
      /// page files load.
      /// </summary>
      private void OnWebBrowserNavigating(object sender, WebBrowserNavigatingEventArgs e)
      {
         try
         {
            char[] seperator = { ':' };
            // Arguments are positional, so a missing one throws IndexOutOfRangeException, which
            // the catch turns into the home page.
            string url = e.Url.ToString().Replace("[HASH]", "#");
            string[] args = url.Split(seperator);
            log.InfoFormat("command={0}, e.Url={1}", args[0], e.Url.ToString());
            for (int i = 1; i < args.Length; ++i)
            {
               log.DebugFormat("arg[{0}]={1}", i, args[i]);
            }
            if (null != this.CurrentGame)
            {
               this.SaveGameViewScrollPosition();
            }

            switch (args[0])
            {
               case "home":
                  ShowHome();
                  e.Cancel = true;
                  break;
               case "newgame":
                  this.NewGameCommand();
                  e.Cancel = true;
                  break;
               case "quiz":
                  // The quiz command is the first argument, e.g. "start" from the home page's
                  // "quiz:start" link.
                  this.QuizCommand(args[1]);
                  break;
               case "survey":
                  this.ShowHandRangeSurveyForm();
                  break;
               case "options":
                  this.OptionsCommand();
                  e.Cancel = true;
                  break;
               case "register":
                  this.ShowLicenseManagementForm();
                  e.Cancel = true;
                  break;
               case "action":
                  this.ShowActionMenu(args[1]);
                  e.Cancel = true;
                  break;
               case "blinds":
                  if (!this.ShowBlindPicker())
                  {
                     e.Cancel = true;
                  }
                  break;
               case "cards":
                  {
                     log.InfoFormat("cards={0}", args[1]);
                     string hand = args[1];
                     string playerID = (2 < args.Length ? args[2] : string.Empty);
                     this.ShowHandPicker(hand, playerID);
                     e.Cancel = true;
                  }
                  break;
               case "edge":
                  if (!this.EditEdge(double.Parse(args[1])))
                  {
                     e.Cancel = true;
                  }
                  break;
               case "expand":
                  // Expands only when the second argument is exactly "true"; anything else
                  // collapses.
                  this.ExpandAnalysisTreeNode(args[1], "true" == args[2]);
                  e.Cancel = true;
                  break;
               case "handrange":
                  if (!this.EditHandRange(args[1]))
                  {
                     e.Cancel = true;
                  }
                  break;
               case "herohandrange":
                  this.ShowHeroHandRangeBrowser();
                  break;
               case "model":
                  this.ShowModelMenu(args[1]);
                  e.Cancel = true;
                  break;
               case "gameoptions":
                  this.ShowGameOptionsMenu();
                  e.Cancel = true;
                  break;
               case "stack":
                  if (!this.ShowStackEditor(args[1]))
                  {
                     e.Cancel = true;
                  }
                  break;
               case "structure":
                  ShowStructureMenu();
                  e.Cancel = true;
                  break;
               case "chart":
                  {
                     // Needs both a model name and a node path. "HandRange" selects the hero
                     // hand-range chart, and any other name the Diff chart.
                     if (2 < args.Length)
                     {
                        ChartForm.DataModelType dataModelType = (("HandRange" == args[1]) ? ChartForm.DataModelType.HeroHandRange : ChartForm.DataModelType.Diff);
                        this.ChartsCommand(dataModelType, args[2]);
                     }
                  }
                  break;
            }
         }
         catch (System.Exception exception)
         {
            log.Error(exception.Message);
            log.Error(exception.StackTrace);
            this.ShowHome();
            e.Cancel = true;
         }
         if (null != this.CurrentGame)
         {
            this.RestoreGameViewScrollPosition();
         }
         // Runs last and overrides the per-command Cancel values above for every non-file URL.
         if (!e.Url.ToString().StartsWith("file:"))
         {
            e.Cancel = true;
         }
         log.Debug("returns");
      }

      #region Toolbar and Menu Event Handlers
      private void OnNewGameToolStripButton_Click(object sender, System.EventArgs e)
      {
         this.NewGameCommand();
      }

      private void OnHomeToolStripButton_Click(object sender, System.EventArgs e)
      {
         this.HomePageCommand();
      }

      private void OnPreviousToolStripButton_Click(object sender, System.EventArgs e)
      {
         this.PreviousGameCommand();
      }

      private void OnNextToolStripButton_Click(object sender, System.EventArgs e)
      {
         this.NextGameCommand();
      }

      private void OnCopyToClipboardToolStripButton_Click(object sender, System.EventArgs e)
      {
         this.CopyToClipboardCommand();
      }

      private void OnChartToolStripButton_Click(object sender, System.EventArgs e)
      {
        this.ChartsCommand();
      }


      private void OnQuizToolStripButton_Click(object sender, System.EventArgs e)
      {
         // The toolbar starts a quiz the same way as the home page's "quiz:start" link.
         this.QuizCommand("start");
      }
		
      private void OnOptionsToolStripButton_Click(object sender, System.EventArgs e)
      {
        this.OptionsCommand();
      }

      private void OnOpponentModelsToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
         this.CustomOpponentModelForm.Show();
      }

      private void OnHandRangeSurveyToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
         this.ShowHandRangeSurveyForm();
      }

      private void userDefinedTournamentStructuresToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
         this.ShowUserDefinedTournamentStructuresForm();
      }

      private void OnDefaultEdgeToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
         this.ShowDefaultEdgeEditor();
      }

      private void OnTranslateToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
         this.ShowLocalizationEditor();
      }


      /// <summary>
      /// Refreshes item enablement each time the Tools menu drops down, since license and client
      /// state can change between openings.
      /// </summary>
      private void OnToolsToolStripDropDownButton_DropDownOpened(object sender, System.EventArgs e)
      {
        UpdateToolbarState();
      }

      private void OnHelpToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
        System.Windows.Forms.Help.ShowHelp(this, "BradeBex.chm");
      }

      private void OnBradeBexWebPageToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
        System.Diagnostics.Process.Start("http://www.vendor-site.example/tiki/tiki-index.php");
      }

      private void OnFrequentlyAskedQuestionsToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
        System.Diagnostics.Process.Start("http://www.vendor-site.example/tiki/tiki-list_faqs.php");
      }

      private void OnReleaseNotesToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
        System.Diagnostics.Process.Start("http://www.vendor-site.example/tiki/Release%2BNotes");
      }

      private void OnSupportForumsToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
        System.Diagnostics.Process.Start("http://www.vendor-site.example/tiki/tiki-forums.php");
      }

      /// <summary>
      /// Any error from starting the mailto handler is shown to the user instead of escaping.
      /// </summary>
      private void OnEmailCustomerSupportToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
        try
        {
          System.Diagnostics.Process.Start("mailto:support@vendor-site.example");
        }
        catch (Exception exception)
        {
          MessageBox.Show(this.ParentForm, exception.Message, CommonStrings.Instance.WarningLabel, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }

      private void OnLicenseManagementToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
        this.ShowLicenseManagementForm();
      }

      private void OnAboutToolStripMenuItem_Click(object sender, System.EventArgs e)
      {
        this.ShowAbout();
      }

      #endregion

      /// <summary>
      /// Invoke runs PokerSiteProcessStateChanged on the thread that owns this control and blocks
      /// the raising thread until it finishes.
      /// </summary>
      private void OnPokerSiteProcessStateChanged(object sender, System.EventArgs e)
      {
         OnPokerSiteProcessStateChangedDelegate del = new OnPokerSiteProcessStateChangedDelegate(this.PokerSiteProcessStateChanged);
         this.Invoke(del);
      }

      public delegate void OnPokerSiteProcessStateChangedDelegate();

      /// <summary>
      /// Records the running-client count, then redraws; UpdateDisplay shows the home warning while
      /// any client runs.
      /// </summary>
      private void PokerSiteProcessStateChanged()
      {
         _lastRunningPokerSiteProcessesCount = _pokerSiteManager.RunningPokerSiteProcesses.Count;
         this.UpdateDisplay();
         this.UpdateToolbarState();
      }

      /// <summary>
      /// Resolves a failed assembly load from the Assemblies subfolder of the application path. The
      /// simple name is the text before the first comma, so "Foo, Culture=neutral" looks for
      /// Assemblies\Foo.dll. Returning null lets the load fail as usual.
      /// </summary>
      private System.Reflection.Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
      {
         log.DebugFormat("name={0}", args.Name);
         string assemblyPath = System.IO.Path.Combine(Util.GetAppPath(), "Assemblies");
         int commaIndex = args.Name.IndexOf(",");
         string simpleName = (0 <= commaIndex ? args.Name.Substring(0, commaIndex) : args.Name);
         assemblyPath = System.IO.Path.Combine(assemblyPath, simpleName + ".dll");
         log.DebugFormat("assemblyPath={0}", assemblyPath);
         if (File.Exists(assemblyPath))
         {
            return System.Reflection.Assembly.LoadFrom(assemblyPath);
         }
         else
         {
            return null;
         }
      }

      /// <summary>
      /// Opens an external ICM calculator page in the default browser, with the current game in the
      /// query string: blinds, ante, the structure's payouts joined by %2C (an encoded comma), and
      /// stacks s1 to s9. Example: six players fill s1–s6 and send s7–s9 empty. With more than nine
      /// players, no game or no valid license, it does nothing.
      /// </summary>
      private void OnSendToNashCalcualatorToolStripButton_Click(object sender, EventArgs e)
      {
         if (false == LicenseManager.IsValid || null == this.CurrentGame || 9 < this.CurrentGame.Players.Count) return;
         StringBuilder url = new StringBuilder("http://www.holdemresources.net/hr/sngs/icmcalculator.html?action=calculate");
         url.Append("&bb=" + this.CurrentGame.BigBlind.ToString());
         url.Append("&sb=" + this.CurrentGame.SmallBlind.ToString());
         url.Append("&ante=" + this.CurrentGame.Ante.ToString());
         TournamentStructure structure = _pokerSiteManager.GetTournamentStructure(this.CurrentGame.SiteID, this.CurrentGame.TournamentStructureID);
         url.Append("&structure=");
         for (int i = 0; i < structure.Payouts.Length; ++i)
         {
            if (0 < i) url.Append("%2C");
            url.Append(structure.Payouts[i].ToString());
         }
         for (int i = 0; i < this.CurrentGame.Players.Count; ++i)
         {
            url.Append("&s" + (i + 1).ToString() + "=" + ((Player)this.CurrentGame.Players[i]).Stack.ToString());
         }
         for (int i = this.CurrentGame.Players.Count; i < 9; ++i)
         {
            url.Append("&s" + (i + 1).ToString() + "=");
         }
         System.Diagnostics.Process.Start(url.ToString());
      }

      /// <summary>
      /// Disposes the designer's component container before the base class disposes the controls.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Designer layout: a 65-pixel top panel holds the release label, and a tool strip container
      /// fills the rest, with the tool strip on top, the browser in the content area and the status
      /// strip below. The browser's own context menu and shortcuts are off and its script errors
      /// suppressed, so pages act only through command links. The calculator button, license item
      /// and Tools drop-down handlers are wired here; the others are wired in Initialize.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BradeBexControl));
         this._topPanel = new System.Windows.Forms.Panel();
         this._releaseLabel = new System.Windows.Forms.Label();
         this._toolStripContainer = new System.Windows.Forms.ToolStripContainer();
         this._statusStrip = new System.Windows.Forms.StatusStrip();
         this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
         this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
         this._webBrowser = new System.Windows.Forms.WebBrowser();
         this._toolStrip = new System.Windows.Forms.ToolStrip();
         this._newGameToolStripButton = new System.Windows.Forms.ToolStripButton();
         this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
         this._homeToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._previousToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._nextToolStripButton = new System.Windows.Forms.ToolStripButton();
         this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
         this._copyToClipboardToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._chartToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._quizToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._sendToNashCalcualatorToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._optionsToolStripButton = new System.Windows.Forms.ToolStripButton();
         this._toolsToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
         this.opponentModelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.handRangeSurveyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.userDefinedTournamentStructuresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.defaultEdgeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.translateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this._helpToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
         this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.bradeBexWebPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.frequentlyAskedQuestionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.releaseNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.supportForumsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.emailCustomerSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
         this.licenseManagementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this._topPanel.SuspendLayout();
         this._toolStripContainer.BottomToolStripPanel.SuspendLayout();
         this._toolStripContainer.ContentPanel.SuspendLayout();
         this._toolStripContainer.TopToolStripPanel.SuspendLayout();
         this._toolStripContainer.SuspendLayout();
         this._statusStrip.SuspendLayout();
         this._toolStrip.SuspendLayout();
         this.SuspendLayout();
         // 
         // _topPanel
         // 
         this._topPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(122)))), ((int)(((byte)(145)))));
         this._topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_topPanel.BackgroundImage")));
         this._topPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
         this._topPanel.Controls.Add(this._releaseLabel);
         this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
         this._topPanel.Location = new System.Drawing.Point(0, 0);
         this._topPanel.Name = "_topPanel";
         this._topPanel.Size = new System.Drawing.Size(818, 65);
         this._topPanel.TabIndex = 0;
         // 
         // _releaseLabel
         // 
         this._releaseLabel.AutoSize = true;
         this._releaseLabel.ForeColor = System.Drawing.Color.White;
         this._releaseLabel.Location = new System.Drawing.Point(323, 26);
         this._releaseLabel.Name = "_releaseLabel";
         this._releaseLabel.Size = new System.Drawing.Size(0, 13);
         this._releaseLabel.TabIndex = 0;
         // 
         // _toolStripContainer
         // 
         this._toolStripContainer.BottomToolStripPanel.Controls.Add(this._statusStrip);
         this._toolStripContainer.ContentPanel.Controls.Add(this._webBrowser);
         this._toolStripContainer.ContentPanel.Size = new System.Drawing.Size(818, 500);
         this._toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
         this._toolStripContainer.LeftToolStripPanelVisible = false;
         this._toolStripContainer.Location = new System.Drawing.Point(0, 65);
         this._toolStripContainer.Name = "_toolStripContainer";
         this._toolStripContainer.RightToolStripPanelVisible = false;
         this._toolStripContainer.Size = new System.Drawing.Size(818, 547);
         this._toolStripContainer.TabIndex = 1;
         this._toolStripContainer.Text = "toolStripContainer1";
         this._toolStripContainer.TopToolStripPanel.Controls.Add(this._toolStrip);
         // 
         // _statusStrip
         // 
         this._statusStrip.Dock = System.Windows.Forms.DockStyle.None;
         this._statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar,
            this.toolStripStatusLabel});
         this._statusStrip.Location = new System.Drawing.Point(0, 0);
         this._statusStrip.Name = "_statusStrip";
         this._statusStrip.ShowItemToolTips = true;
         this._statusStrip.Size = new System.Drawing.Size(818, 22);
         this._statusStrip.TabIndex = 7;
         this._statusStrip.Text = "statusStrip";
         // 
         // toolStripProgressBar
         // 
         this.toolStripProgressBar.Name = "toolStripProgressBar";
         this.toolStripProgressBar.Size = new System.Drawing.Size(300, 16);
         this.toolStripProgressBar.ToolTipText = "Load Tournament Progress";
         // 
         // toolStripStatusLabel
         // 
         this.toolStripStatusLabel.Name = "toolStripStatusLabel";
         this.toolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
         // 
         // _webBrowser
         // 
         this._webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
         this._webBrowser.IsWebBrowserContextMenuEnabled = false;
         this._webBrowser.Location = new System.Drawing.Point(0, 0);
         this._webBrowser.MinimumSize = new System.Drawing.Size(100, 50);
         this._webBrowser.Name = "_webBrowser";
         this._webBrowser.ScriptErrorsSuppressed = true;
         this._webBrowser.Size = new System.Drawing.Size(818, 500);
         this._webBrowser.TabIndex = 6;
         this._webBrowser.WebBrowserShortcutsEnabled = false;
         // 
         // _toolStrip
         // 
         this._toolStrip.Dock = System.Windows.Forms.DockStyle.None;
         this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
         this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._newGameToolStripButton,
            this.toolStripSeparator1,
            this._homeToolStripButton,
            this._previousToolStripButton,
            this._nextToolStripButton,
            this.toolStripSeparator2,
            this._copyToClipboardToolStripButton,
            this._sendToNashCalcualatorToolStripButton,
            this._chartToolStripButton,
            this._quizToolStripButton,
            this._optionsToolStripButton,
            this._toolsToolStripDropDownButton,
            this._helpToolStripDropDownButton});
         this._toolStrip.Location = new System.Drawing.Point(3, 0);
         this._toolStrip.Name = "_toolStrip";
         this._toolStrip.Size = new System.Drawing.Size(311, 25);
         this._toolStrip.TabIndex = 9;
         // 
         // _newGameToolStripButton
         // 
         this._newGameToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._newGameToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_newGameToolStripButton.Image")));
         this._newGameToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._newGameToolStripButton.Name = "_newGameToolStripButton";
         this._newGameToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._newGameToolStripButton.Text = "New Game";
         this._newGameToolStripButton.ToolTipText = "Create a new custom game";
         // 
         // toolStripSeparator1
         // 
         this.toolStripSeparator1.Name = "toolStripSeparator1";
         this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
         // 
         // _homeToolStripButton
         // 
         this._homeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._homeToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_homeToolStripButton.Image")));
         this._homeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._homeToolStripButton.Name = "_homeToolStripButton";
         this._homeToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._homeToolStripButton.Text = "Home";
         this._homeToolStripButton.ToolTipText = "Go to home page";
         // 
         // _previousToolStripButton
         // 
         this._previousToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._previousToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_previousToolStripButton.Image")));
         this._previousToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._previousToolStripButton.Name = "_previousToolStripButton";
         this._previousToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._previousToolStripButton.Text = "Previous";
         this._previousToolStripButton.ToolTipText = "Go to previous game";
         // 
         // _nextToolStripButton
         // 
         this._nextToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._nextToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_nextToolStripButton.Image")));
         this._nextToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._nextToolStripButton.Name = "_nextToolStripButton";
         this._nextToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._nextToolStripButton.Text = "Next";
         this._nextToolStripButton.ToolTipText = "Go to next game";
         // 
         // toolStripSeparator2
         // 
         this.toolStripSeparator2.Name = "toolStripSeparator2";
         this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
         // 
         // _copyToClipboardToolStripButton
         // 
         this._copyToClipboardToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._copyToClipboardToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_copyToClipboardToolStripButton.Image")));
         this._copyToClipboardToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._copyToClipboardToolStripButton.Name = "_copyToClipboardToolStripButton";
         this._copyToClipboardToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._copyToClipboardToolStripButton.Text = "Copy";
         this._copyToClipboardToolStripButton.ToolTipText = "Copy image to clipboard";
         // 
         // _chartToolStripButton
         // 
         this._chartToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._chartToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_chartToolStripButton.Image")));
         this._chartToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._chartToolStripButton.Name = "_chartToolStripButton";
         this._chartToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._chartToolStripButton.Text = "Chart";
         this._chartToolStripButton.ToolTipText = "Show chart";
         // 
         // _quizToolStripButton
         // 
         this._quizToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._quizToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_quizToolStripButton.Image")));
         this._quizToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._quizToolStripButton.Name = "_quizToolStripButton";
         this._quizToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._quizToolStripButton.Text = "Quiz";
         this._quizToolStripButton.ToolTipText = "Start quiz";
         // 
         // _sendToNashCalcualatorToolStripButton
         // 
         this._sendToNashCalcualatorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._sendToNashCalcualatorToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_sendToNashCalcualatorToolStripButton.Image")));
         this._sendToNashCalcualatorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._sendToNashCalcualatorToolStripButton.Name = "_sendToNashCalcualatorToolStripButton";
         this._sendToNashCalcualatorToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._sendToNashCalcualatorToolStripButton.ToolTipText = "Send hand to Nash Calculator";
         this._sendToNashCalcualatorToolStripButton.Click += new System.EventHandler(this.OnSendToNashCalcualatorToolStripButton_Click);
         // 
         // _optionsToolStripButton
         // 
         this._optionsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._optionsToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_optionsToolStripButton.Image")));
         this._optionsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._optionsToolStripButton.Name = "_optionsToolStripButton";
         this._optionsToolStripButton.Size = new System.Drawing.Size(23, 22);
         this._optionsToolStripButton.Text = "Options";
         // 
         // _toolsToolStripDropDownButton
         // 
         this._toolsToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._toolsToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.opponentModelsToolStripMenuItem,
            this.handRangeSurveyToolStripMenuItem,
            this.userDefinedTournamentStructuresToolStripMenuItem,
            this.defaultEdgeToolStripMenuItem,
            this.translateToolStripMenuItem});
         this._toolsToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("_toolsToolStripDropDownButton.Image")));
         this._toolsToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._toolsToolStripDropDownButton.Name = "_toolsToolStripDropDownButton";
         this._toolsToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
         this._toolsToolStripDropDownButton.Text = "Tools";
         this._toolsToolStripDropDownButton.DropDownOpened += new System.EventHandler(this.OnToolsToolStripDropDownButton_DropDownOpened);
         // 
         // opponentModelsToolStripMenuItem
         // 
         this.opponentModelsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("opponentModelsToolStripMenuItem.Image")));
         this.opponentModelsToolStripMenuItem.Name = "opponentModelsToolStripMenuItem";
         this.opponentModelsToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
         this.opponentModelsToolStripMenuItem.Text = "Opponent models...";
         // 
         // handRangeSurveyToolStripMenuItem
         // 
         this.handRangeSurveyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("handRangeSurveyToolStripMenuItem.Image")));
         this.handRangeSurveyToolStripMenuItem.Name = "handRangeSurveyToolStripMenuItem";
         this.handRangeSurveyToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
         this.handRangeSurveyToolStripMenuItem.Text = "Hand range survey...";
         // 
         // userDefinedTournamentStructuresToolStripMenuItem
         // 
         this.userDefinedTournamentStructuresToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("userDefinedTournamentStructuresToolStripMenuItem.Image")));
         this.userDefinedTournamentStructuresToolStripMenuItem.Name = "userDefinedTournamentStructuresToolStripMenuItem";
         this.userDefinedTournamentStructuresToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
         this.userDefinedTournamentStructuresToolStripMenuItem.Text = "User defined tournament structures...";
         // 
         // defaultEdgeToolStripMenuItem
         // 
         this.defaultEdgeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("defaultEdgeToolStripMenuItem.Image")));
         this.defaultEdgeToolStripMenuItem.Name = "defaultEdgeToolStripMenuItem";
         this.defaultEdgeToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
         this.defaultEdgeToolStripMenuItem.Text = "Default edge...";
         // 
         // translateToolStripMenuItem
         // 
         this.translateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("translateToolStripMenuItem.Image")));
         this.translateToolStripMenuItem.Name = "translateToolStripMenuItem";
         this.translateToolStripMenuItem.Size = new System.Drawing.Size(270, 22);
         this.translateToolStripMenuItem.Text = "Translate...";
         // 
         // _helpToolStripDropDownButton
         // 
         this._helpToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this._helpToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem,
            this.bradeBexWebPageToolStripMenuItem,
            this.frequentlyAskedQuestionsToolStripMenuItem,
            this.releaseNotesToolStripMenuItem,
            this.supportForumsToolStripMenuItem,
            this.emailCustomerSupportToolStripMenuItem,
            this.toolStripSeparator4,
            this.licenseManagementToolStripMenuItem,
            this.aboutToolStripMenuItem});
         this._helpToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("_helpToolStripDropDownButton.Image")));
         this._helpToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this._helpToolStripDropDownButton.Name = "_helpToolStripDropDownButton";
         this._helpToolStripDropDownButton.Size = new System.Drawing.Size(29, 22);
         this._helpToolStripDropDownButton.Text = "Help";
         // 
         // helpToolStripMenuItem
         // 
         this.helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpToolStripMenuItem.Image")));
         this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
         this.helpToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
         this.helpToolStripMenuItem.Text = "Help...";
         // 
         // bradeBexWebPageToolStripMenuItem
         // 
         this.bradeBexWebPageToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("bradeBexWebPageToolStripMenuItem.Image")));
         this.bradeBexWebPageToolStripMenuItem.Name = "bradeBexWebPageToolStripMenuItem";
         this.bradeBexWebPageToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
         this.bradeBexWebPageToolStripMenuItem.Text = "SitNGo Wizard web page";
         // 
         // frequentlyAskedQuestionsToolStripMenuItem
         // 
         this.frequentlyAskedQuestionsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("frequentlyAskedQuestionsToolStripMenuItem.Image")));
         this.frequentlyAskedQuestionsToolStripMenuItem.Name = "frequentlyAskedQuestionsToolStripMenuItem";
         this.frequentlyAskedQuestionsToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
         this.frequentlyAskedQuestionsToolStripMenuItem.Text = "Frequently asked questions";
         // 
         // releaseNotesToolStripMenuItem
         // 
         this.releaseNotesToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("releaseNotesToolStripMenuItem.Image")));
         this.releaseNotesToolStripMenuItem.Name = "releaseNotesToolStripMenuItem";
         this.releaseNotesToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
         this.releaseNotesToolStripMenuItem.Text = "Release notes";
         // 
         // supportForumsToolStripMenuItem
         // 
         this.supportForumsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("supportForumsToolStripMenuItem.Image")));
         this.supportForumsToolStripMenuItem.Name = "supportForumsToolStripMenuItem";
         this.supportForumsToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
         this.supportForumsToolStripMenuItem.Text = "Support forums";
         // 
         // emailCustomerSupportToolStripMenuItem
         // 
         this.emailCustomerSupportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("emailCustomerSupportToolStripMenuItem.Image")));
         this.emailCustomerSupportToolStripMenuItem.Name = "emailCustomerSupportToolStripMenuItem";
         this.emailCustomerSupportToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
         this.emailCustomerSupportToolStripMenuItem.Text = "Email customer support";
         // 
         // toolStripSeparator4
         // 
         this.toolStripSeparator4.Name = "toolStripSeparator4";
         this.toolStripSeparator4.Size = new System.Drawing.Size(214, 6);
         // 
         // licenseManagementToolStripMenuItem
         // 
         this.licenseManagementToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("licenseManagementToolStripMenuItem.Image")));
         this.licenseManagementToolStripMenuItem.Name = "licenseManagementToolStripMenuItem";
         this.licenseManagementToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
         this.licenseManagementToolStripMenuItem.Text = "License management...";
         this.licenseManagementToolStripMenuItem.Click += new System.EventHandler(this.OnLicenseManagementToolStripMenuItem_Click);
         // 
         // aboutToolStripMenuItem
         // 
         this.aboutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutToolStripMenuItem.Image")));
         this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
         this.aboutToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
         this.aboutToolStripMenuItem.Text = "About...";
         // 
         // BradeBexControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this._toolStripContainer);
         this.Controls.Add(this._topPanel);
         this.Name = "BradeBexControl";
         this.Size = new System.Drawing.Size(818, 612);
         this._topPanel.ResumeLayout(false);
         this._topPanel.PerformLayout();
         this._toolStripContainer.BottomToolStripPanel.ResumeLayout(false);
         this._toolStripContainer.BottomToolStripPanel.PerformLayout();
         this._toolStripContainer.ContentPanel.ResumeLayout(false);
         this._toolStripContainer.TopToolStripPanel.ResumeLayout(false);
         this._toolStripContainer.TopToolStripPanel.PerformLayout();
         this._toolStripContainer.ResumeLayout(false);
         this._toolStripContainer.PerformLayout();
         this._statusStrip.ResumeLayout(false);
         this._statusStrip.PerformLayout();
         this._toolStrip.ResumeLayout(false);
         this._toolStrip.PerformLayout();
         this.ResumeLayout(false);
      }

      #endregion
   
   }
}
