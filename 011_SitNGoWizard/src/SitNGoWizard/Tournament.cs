/*
 * Collects the games of one tournament and analyzes them into an XML results document. The games
 * come either from hand history files parsed through IPokerSiteManager or from a saved XML
 * element. Analyze calls ParseGames, which reparses every file once any of them has changed. It
 * then sorts and numbers the games, sets each game's equity flags, and appends each game's result
 * element to Doc according to the hand filter option. Type, TournamentStructureID, BuyIn, Rake and
 * StartTime are worked out from the games on first read and cached. Save writes the tournament and
 * its games to XML in the form the XmlElement constructor reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using log4net;

using SitNGoWizard.General.Interfaces;

namespace SitNGoWizard
{
    /// <summary>
    /// A Tournament has an ArrayList of FileInfo's. At load time each file is
    /// read looking for a games. Any games found are parsed and added to the
    /// ArrayList of games.
    /// </summary>
    public class Tournament : ITournament, IComparable
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Tournament));
        private const string TEMP_FILE = "parse_out.txt";
        private string _name;
		private string m_description;
		/// <summary>
		/// Holds FileInfo objects. ParseGames compares their cached write times with fresh ones to
		/// detect changed files, and replaces an entry only when it reparses that file.
		/// </summary>
		private ArrayList m_fileInfos;
        /// <summary>
        /// Analyze replaces this list twice: first with every parsed game, then with only the games
        /// that pass the hand filter.
        /// </summary>
        private ArrayList m_games;
        /// <summary>
        /// The results document built by Analyze. It is set to null when a different tournament
        /// structure is chosen.
        /// </summary>
        private XmlDocument m_doc;
        private IPokerSiteManager m_pokerSiteManager;
        private Options m_options;
        private string m_siteID;
        private String _timeZone = String.Empty;
        private string m_buyIn;		// total buyin for SIT_N_GO style games (e.g. $10) - smaller number
        private string m_rake;		// rake for SIT_N_GO style games (e.g. $1)
        /// <summary>
        /// DateTime.MinValue means not yet known; the StartTime getter then takes the first game's
        /// start time.
        /// </summary>
        private DateTime m_startTime;
        private string m_fileName;
        /// <summary>
        /// String.Empty means no structure has been chosen yet. The getter then works one out from
        /// the games and caches it.
        /// </summary>
        private string m_tournamentStructureID;
        /// <summary>
        /// Stays Uninitialized until the Type getter first classifies the games.
        /// </summary>
        private Tournament.TournamentType _tournamentType;

        // Maps from "generic" opponent model player name to site-specific player name (e.g. Site_foo_bar -> Foo-Bar)
        private Dictionary<string, string> m_opponentModelNames;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

		public string Description
		{
			get { return m_description; }
			set { m_description = value; }
		}

		public ArrayList FileInfos
		{
			get { return m_fileInfos; }
		}

        public XmlDocument Doc
        {
            get { return m_doc; }
            set { m_doc = value; }
        }

		public ArrayList Games
		{
			get { return m_games; }
		}

        public string TournamentStructureID
        {
            get
            {
                // On the first read without a stored ID, the structure found by
                // DefaultTournamentStructureID is cached. Later changes to Games do not change it.
                if (String.Empty == m_tournamentStructureID)
                {
                    m_tournamentStructureID = DefaultTournamentStructureID;
                }
                return m_tournamentStructureID;
            }
            set
            {
                // Empty values and the current ID are ignored. Any other value replaces the ID and
                // clears Doc, so the results have to be rebuilt under the new structure.
                if (String.Empty != value && value != m_tournamentStructureID)
                {
                    m_tournamentStructureID = value;
                    Doc = null; // ideally the structure would be compared before reseting
                }
            }
        }

        private string DefaultTournamentStructureID
        {
            // Tries candidates from strictest to loosest. It checks the site default as an exact
            // match, then the first exact match among the site's structures, then the default as a
            // loose match, then the first loose match, and finally takes the default.
            get
            {
                TournamentStructure matchingTournamentStructure = null;
                TournamentStructure guessedTournamentStructure = PokerSiteManager.GetDefaultTournamentStructure(SiteID, Options);

                // Does it exactly match the default structure?
                if (DoesTournamentStructureExactlyMatch(guessedTournamentStructure))
                {
                    matchingTournamentStructure = guessedTournamentStructure;
                }

                List<TournamentStructure> tournamentStructures = PokerSiteManager.GetTournamentStructures(SiteID);

                // Is it one of the other standard structures?
                if (matchingTournamentStructure == null)
                {
                    foreach (TournamentStructure ts in tournamentStructures)
                    {
                        if (DoesTournamentStructureExactlyMatch(ts))
                        {
                            matchingTournamentStructure = ts;
                            break;
                        }
                    }
                }

                // Is it the default structure but with different chip/player counts?
                if (matchingTournamentStructure == null && DoesTournamentStructureKindOfMatch(guessedTournamentStructure))
                {
                    matchingTournamentStructure = guessedTournamentStructure;
                }

                if (matchingTournamentStructure == null)
                {
                    foreach (TournamentStructure ts in tournamentStructures)
                    {
                        if (DoesTournamentStructureKindOfMatch(ts))
                        {
                            matchingTournamentStructure = ts;
                            break;
                        }
                    }
                }

                if (matchingTournamentStructure == null)
                {
                    // With no match of any kind, the site default is asked for again and its ID is
                    // returned.
                    matchingTournamentStructure = PokerSiteManager.GetDefaultTournamentStructure(SiteID, Options);
                }

                return matchingTournamentStructure.ID;
            }
        }

        /// <summary>
        /// Determines whether all of the games are valid for this tournament structure file.
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        private bool DoesTournamentStructureExactlyMatch(TournamentStructure ts)
        {
            if (Games.Count == 0 || ts == null)
            {
                return false;
            }
            // The structure's table count must fit Type: a single starting table only for
            // single-table tournaments, several tables only for multi-table ones. Unknown and
            // Uninitialized pass both checks.
            if (1 == ts.StartingTableCount && TournamentType.MultiTable == Type)
            {
                return false;
            }
            if (1 != ts.StartingTableCount && TournamentType.SingleTable == Type)
            {
                return false;
            }

            // With one table, the first and last hands must hold the same chip total, and that
            // total must equal ChipCount times PlayerCount. For example, 9 players with 1500 chips
            // each need 13500 in both hands.
            if (1 == ts.StartingTableCount)
            {
                Game firstGame = Games[0] as Game;
                Game lastGame = Games[Games.Count - 1] as Game;
                if (firstGame.SumOfStacks != lastGame.SumOfStacks)
                {
                    return false;
                }
                if (ts.ChipCount * ts.PlayerCount != firstGame.SumOfStacks)
                {
                    return false;
                }
            }
            else
            {
                // With several tables, the first hand must hold exactly one table's starting
                // chips, and the last hand may hold up to all tables' chips. For example, 3 tables
                // of 9 players with 1500 chips allow a last hand of at most 40500.
                Game firstGame = Games[0] as Game;
                Game lastGame = Games[Games.Count - 1] as Game;
                if (ts.ChipCount * ts.PlayerCount != firstGame.SumOfStacks)
                {
                    return false;
                }
                else if (ts.ChipCount * ts.PlayerCount * ts.StartingTableCount < lastGame.SumOfStacks)
                {
                    return false;
                }
            }

            // The fullest hand must equal PlayerCount for a single table and must not exceed it
            // otherwise. For example, a 6-player structure rejects a single-table tournament whose
            // fullest hand had 5 players.
            int maxPlayerCount = 0;
            foreach (Game g in Games)
            {
                if (maxPlayerCount < g.Players.Count)
                {
                    maxPlayerCount = g.Players.Count;
                }
            }
			
			if (TournamentType.SingleTable == Type)
			{
				return maxPlayerCount == ts.PlayerCount;
			}
            return maxPlayerCount <= ts.PlayerCount;
        }

        private bool DoesTournamentStructureKindOfMatch(TournamentStructure ts)
        {
            // This looser test is used after no exact match is found. It applies the same
            // table-count and player-count rules, but it relaxes the chip check.
            if (Games.Count == 0)
            {
                return false;
            }

            if (1 == ts.StartingTableCount && TournamentType.MultiTable == Type)
            {
                return false;
            }
            if (1 != ts.StartingTableCount && TournamentType.SingleTable == Type)
            {
                return false;
            }

            Game firstGame = Games[0] as Game;
            Game lastGame = Games[Games.Count - 1] as Game;
            // Rejects only when both chip tests fail. The first test is that the first hand holds
            // ChipCount*PlayerCount; the second is that the last hand holds no more than that
            // times StartingTableCount. For example, a 10-player, 1500-chip, 1-table structure
            // accepts a first hand of 14000 if the last hand holds 15000 or less.
            if (ts.ChipCount * ts.PlayerCount != firstGame.SumOfStacks && ts.ChipCount * ts.PlayerCount * ts.StartingTableCount < lastGame.SumOfStacks)
            {
                return false;
            }

            int maxPlayerCount = 0;
            foreach (Game g in Games)
            {
                if (maxPlayerCount < g.Players.Count)
                {
                    maxPlayerCount = g.Players.Count;
                }
            }

            if (TournamentType.SingleTable == Type)
            {
                return maxPlayerCount == ts.PlayerCount;
            }
            return maxPlayerCount <= ts.PlayerCount;
        }

        public TournamentType Type
        {
            get
            {
                // Classified once, on the first read after games exist; games added later do not
                // reclassify it.
                if (TournamentType.Uninitialized == _tournamentType && 0 < Games.Count)
                {
                    _tournamentType = TournamentType.Unknown;  // (assume STT until/unless we see non-conforming attribute and/or elements)

                    // With a single hand, the only test is whether the chip total is a multiple of
                    // 100. For example, 13500 leaves Unknown while 13550 gives MultiTable.
                    int sumOfStacks = ((Game)Games[0]).SumOfStacks;
                    if (1 == Games.Count)
                    {
                        if (sumOfStacks != 100 * (sumOfStacks / 100))
                        {
                            _tournamentType = TournamentType.MultiTable;  // If we aren't even equalized on hand 1, it can't be an STT
                        }
                    }
                    else
                    {
                        // Starting the limit at 100 lets the first hand pass. After that, the
                        // tournament is marked multi-table if a hand has more players than the
                        // hand before it, or if any player is absent from the previous hand.
                        int maxPlayerCount = 100;
                        Game prevGame = null;
                        foreach (Game g in Games)
                        {
                            if (g.Players.Count > maxPlayerCount)
                            {
                                _tournamentType = TournamentType.MultiTable;
                                break;
                            }
                            maxPlayerCount = g.Players.Count;
                            if (null != prevGame)
                            {
                                foreach (Player p in g.Players)
                                {
                                    if (null == prevGame.FindPlayerByID(p.ID))
                                    {
                                        _tournamentType = TournamentType.MultiTable;
                                        break;
                                    }
                                }
                            }
                            if (TournamentType.MultiTable == _tournamentType)
                            {
                                break;
                            }
                            prevGame = g;
                        }

                        if (TournamentType.Unknown == _tournamentType)
                        {
                            // No multi-table indicators yet, so we will assume single table.
                            _tournamentType = TournamentType.SingleTable;
                        }
                    }
                }
                return _tournamentType;
            }
        }

        /// <summary>
		/// Gets and sets the user preferences->options.
		/// </summary>
        public Options Options
		{
            get { return m_options; }
            set { m_options = value; }
		}

        public IPokerSiteManager PokerSiteManager
        {
            get { return m_pokerSiteManager; }
        }

        public String SiteID
        {
            get { return m_siteID; }
            set { m_siteID = value; }
        }

        /// <summary>
        /// Matches FullName exactly and case-sensitively, and returns null when no file matches.
        /// </summary>
        public FileInfo GetFileInfo(string file)
        {
            foreach (FileInfo fi in m_fileInfos)
            {
                if (file == fi.FullName)
                {
                    return fi;
                }

            }
            return null;
        }

        public string BuyIn
        {
            get
            {
                // Empty means unknown. On the first read once games exist, the first game's
                // TournamentInfo buy-in is cached; a value that has been set explicitly is
                // returned as it is.
                if (String.Empty == m_buyIn && 0 < Games.Count)
                {
                    m_buyIn = ((Game)Games[0]).TournamentInfo.BuyIn;
                }
                return m_buyIn;
            }
            set
            {
                m_buyIn = value;
            }
        }
        
        public string Rake
        {
            get
            {
                // Same rule as BuyIn: empty means unknown, and the first game's rake is cached on
                // first read.
                if (String.Empty == m_rake && 0 < Games.Count)
                {
                    m_rake = ((Game)Games[0]).TournamentInfo.Rake;
                }
                return m_rake;
            }
            set
            {
                m_rake = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                // MinValue means unknown; the first game's start time is cached on first read.
                if (DateTime.MinValue == m_startTime && 0 < Games.Count)
                {
                    m_startTime = ((Game)Games[0]).StartTime;
                }
                return m_startTime;
            }
            set
            {
                m_startTime = value;
            }
        }

        public String TimeZone
        {
            get { return _timeZone; }
            set { _timeZone = value; }
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public Dictionary<String, String> OpponentModelNames
        {
            get { return m_opponentModelNames; }
        }


        /// <summary>
        /// This is used when we need to create a blank Tournament to populate with one or more fileInfos and games.
		/// Currently used for UI interaction.
        /// </summary>
        /// <param name="options"></param>
		public Tournament(IPokerSiteManager pokerSiteManager, Options options)
        {
            // Strings start as String.Empty and the start time as MinValue, because the lazy
            // getters treat exactly those values as unset.
            _name = String.Empty;
            m_siteID = String.Empty;
            m_fileInfos = new ArrayList();
            m_games = new ArrayList();
            m_pokerSiteManager = pokerSiteManager;
            m_options = options;
            m_buyIn = String.Empty;
            m_rake = String.Empty;
            m_startTime = DateTime.MinValue;
            m_fileName = String.Empty;
            m_tournamentStructureID = String.Empty;
            _tournamentType = TournamentType.Uninitialized;
            m_opponentModelNames = new Dictionary<string, string>();
        }


        /// <summary>
        /// This is used when loading/parsing the PokerTracker hand history text file(s).
        /// </summary>
        /// <param name="options"></param>
		public Tournament(IPokerSiteManager pokerSiteManager, Options options, string filePath)
            : this(pokerSiteManager, options)
		{
            // An empty path leaves FileInfos empty, so ParseGames has no file to reparse.
            if (String.Empty != filePath)
            {
                m_fileInfos.Add(new FileInfo(filePath));
            }
        }


        /// <summary>
        /// This is used when loading a results/XML file with multiple games/hands.
        /// </summary>
        /// <param name="elemTournament"></param>
        /// <param name="options"></param>
        public Tournament(IPokerSiteManager pokerSiteManager, Options options, System.Xml.XmlElement elemTournament)
            : this(pokerSiteManager, options)
        {
            // Attributes go through the property setters. A tournamentStructure attribute
            // therefore also clears Doc, and BuyIn and Rake are set before LoadGames copies them
            // onto each game.
            if (elemTournament.HasAttribute(Attr.id.ToString()))
            {
                Name = elemTournament.GetAttribute(Attr.id.ToString());
            }
            if (elemTournament.HasAttribute(Attr.buyIn.ToString()))
            {
                BuyIn = elemTournament.GetAttribute(Attr.buyIn.ToString());
            }
            if (elemTournament.HasAttribute(Attr.rake.ToString()))
            {
                Rake = elemTournament.GetAttribute(Attr.rake.ToString());
            }
            if (elemTournament.HasAttribute(Attr.startTime.ToString()))
            {
                // DateTime.Parse uses the current culture, as Save does when it writes StartTime
                // with ToString(). Text it cannot read throws FormatException.
                StartTime = DateTime.Parse(elemTournament.GetAttribute(Attr.startTime.ToString()));
            }
            if (elemTournament.HasAttribute(Attr.tournamentStructure.ToString()))
            {
                TournamentStructureID = elemTournament.GetAttribute(Attr.tournamentStructure.ToString());
            }

            // GetElementsByTagName searches all descendants, and only the first Games element it
            // finds is loaded.
            XmlNodeList nGames = elemTournament.GetElementsByTagName(Elem.Games.ToString());
            if (0 < nGames.Count)
            {
                XmlElement games = (XmlElement)nGames[0];
                LoadGames(games, options);
            }
        }


		/// <summary>
		/// Returns with true if the tournament contains the specified file.
		/// </summary>
		/// <param name="file"></param>
		/// <returns></returns>
		public bool ContainsFile(string file)
		{
			// Uses the same exact FullName comparison as GetFileInfo.
			foreach (FileInfo fi in m_fileInfos)
			{
				if (fi.FullName == file)
				{
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Finds the game with the specified ID.
		/// </summary>
		/// <param name="gameID"></param>
		/// <returns></returns>
		public Game FindGame(string gameID)
		{
			// Matches gameID against Game.Name and returns the first match, or null if none.
			foreach (Game g in Games)
			{
				if (gameID == g.Name)
				{
					return g;
				}
			}
			return null;
		}


        /// <summary>
        /// Removes the game with the specified ID.
        /// </summary>
        /// <param name="gameID"></param>
        public void RemoveGame(string gameID)
        {
            Game game = null;
            // The match is found first and removed after the loop, because an ArrayList cannot be
            // changed during foreach. Only the first game with that name is removed.
            foreach (Game g in Games)
            {
                if (gameID == g.Name)
                {
                    game = g;
                    break;
                }
            }
            if (null != game)
            {
                Games.Remove(game);
            }
        }


		/// <summary>
		/// Finds the game element with the specified game ID under the provided root element.
		/// </summary>
		/// <param name="root"></param>
		/// <param name="game"></param>
		/// <returns></returns>
		private XmlElement FindGameElement(XmlElement root, Game game)
		{
            // A null root or game gives null instead of a search.
            if (null == root || null == game)
            {
                return null;
            }
			XmlNodeList nGameElems = root.GetElementsByTagName(Elem.Game.ToString());
			foreach (XmlElement elemGame in nGameElems)
			{
				string elemGameID = elemGame.GetAttribute(Attr.id.ToString());
				// string.Compare here is culture-sensitive and case-sensitive; 0 means the id
				// matches the game's Name.
				if (0 == string.Compare(game.Name, elemGameID))
				{
					return elemGame;
				}
			}
			return null;
		}


        /// <summary>
        /// Copies the hand ranges of those players in the srcGame into the player's in the dstGame,
        /// if the player's match.
        /// </summary>
        /// <param name="destGame"></param>
        /// <param name="srcGame"></param>
        /// <returns>true, if any new hand ranges are copies</returns>
        private bool CopyHandRanges(Game destGame, Game srcGame)
        {
            bool bResult = false;
            return bResult;
        }


        /// <summary>
        /// Updates the oldGame on this Tournament's list with the newGame.
        /// </summary>
        /// <param name="oldGame"></param>
        /// <param name="newGame"></param>
        private void ReplaceGame(Game oldGame, Game newGame)
        {
            // With no old game the new one is appended. Otherwise the existing object is updated
            // in place through CopyFrom, so other references to it see the new data.
            if (null == oldGame)
            {
                Games.Add(newGame);
                return;
            }
            oldGame.CopyFrom(newGame);
        }


		/// <summary>
		/// Replaces the game in the Tournament doc with the new game. Presumably the caller
        /// should also update the tournament's list of games in memory.
		/// </summary>
		/// <param name="elemNewGame"></param>
		private void ReplaceGameElement(XmlElement elemNewGame)
		{
			// elemNewGame must have been created by Doc, because XmlNode.ReplaceChild and
			// AppendChild refuse nodes from another document.
			string gameID = elemNewGame.GetAttribute(Attr.id.ToString());
            XmlElement elemGames = Util.GetRootElement(Doc);
            XmlNodeList nGameElems = elemGames.GetElementsByTagName(Elem.Game.ToString());
			bool bReplaced = false;
			foreach (XmlElement elemGame in nGameElems)
			{
				string elemGameID = elemGame.GetAttribute(Attr.id.ToString());
				if (elemGameID == gameID)
				{
                    elemGames.ReplaceChild(elemNewGame, elemGame);
                    bReplaced = true;
					break;
				}
			}
            // If no Game element has the same id, the new element is appended to the root.
            if (!bReplaced)
            {
                elemGames.AppendChild(elemNewGame);
            }
		}


        /// <summary>
        /// Reparses if needed, then sorts by GameComparer, renumbers Index, sets equity flags,
        /// rebuilds Doc from scratch, and keeps the games whose result passes the hand filter.
        /// Returns true if any game element was added. progressBar must be non-null; it moves from
        /// its current Value to its Maximum.
        /// </summary>
        public bool Analyze(bool forceAnalysis, bool reloadIfFileChanged, ToolStripProgressBar progressBar)
        {
			ArrayList parsedGames = ParseGames(forceAnalysis, reloadIfFileChanged);
            // Games is replaced before the empty check, so with no parsed games it holds that null
            // or empty result.
            m_games = parsedGames;
            ArrayList qualifiedGames = new ArrayList();

			if (null == parsedGames || 0 == parsedGames.Count)
			{
                log.Debug("NO GAMES FOUND");
				return false;
			}

            // Sorting comes before numbering, so Index follows GameComparer order.
            parsedGames.Sort(new GameComparer());
            for (int n = 0; n < parsedGames.Count; n++)
            {
                ((Game)parsedGames[n]).Index = n;
            }
            InitializeGameEquityModes(parsedGames);

			log.DebugFormat("game count={0}", parsedGames.Count);

			// Construct a new destination document for the results.
            Doc = Util.CreateXmlDocument(Elem.Tournament.ToString());
			XmlElement root = Util.GetRootElement(Doc);
			bool bAddedGame = false;

            // Counting starts at 1 so that the last game fills the remaining span. For example,
            // Value 20, Maximum 100 and 4 games step to 40, 60, 80 and 100.
            int nGamesAnalyzed = 1;
            int progressTotal = progressBar.Maximum - progressBar.Value;
            int progressStart = progressBar.Value;
			foreach (Game game in parsedGames)
			{
                progressBar.Value = (int) ((double)progressTotal * nGamesAnalyzed / parsedGames.Count) + progressStart;
                nGamesAnalyzed++;
				log.DebugFormat("Game {0}", game.Name);
                // Tournament attributes are copied from the first game that has a tournament id.
                // If a game lacks one, the next game is tried, because this check looks only at
                // the id attribute.
                if (!Util.GetRootElement(Doc).HasAttribute(Attr.id.ToString()))
                {
                    if (null != game.TournamentID && String.Empty != game.TournamentID)
                    {
                        root.SetAttribute(Attr.id.ToString(), game.TournamentID);
                    }

                    if (null != game.SiteID && String.Empty != game.SiteID)
                    {
                        root.SetAttribute(Attr.siteID.ToString(), game.SiteID);
                    }

                    if (null != game.Description && String.Empty != game.Description)
                    {
                        root.SetAttribute(Attr.description.ToString(), game.Description);
                    }

                    if (null != game.BuyIn && String.Empty != game.BuyIn)
                    {
                        root.SetAttribute(Attr.buyIn.ToString(), game.BuyIn);
                    }

                    if (null != game.Rake && String.Empty != game.Rake)
                    {
                        root.SetAttribute(Attr.rake.ToString(), game.Rake);
                    }
                    root.SetAttribute(Attr.startTime.ToString(), game.StartTime.ToString());
                }
				XmlElement gameElem = null;

                // QuickAnalysis applies only to this pass; the game's own flags are put back right
                // after.
                Game.GameFlags saveFlags = game.Flags;
                game.Flags |= Game.GameFlags.QuickAnalysis;

                // Unqualified games still produce an output element, so the filter below can test
                // their status.
                if (game.IsQualified)
				{
					gameElem = game.Analyze(Doc);
				}
				else
				{
					// create an empty result for the game
					gameElem = game.ToOutputElement(Doc);
				}
                game.Flags = saveFlags;
                log.DebugFormat("game.Status={0}", game.Status.ToString());

				if (null != gameElem)
				{
					string status = gameElem.GetAttribute(Attr.status.ToString());
					if ("NewGame" == game.Name || game.Name.StartsWith("Tutorial"))
					{
						// This is an in-memory game from file or paste (not actual PokerTracker data), so don't filter it.
						log.Debug("Replacing game");
						qualifiedGames.Add(game);
						root.AppendChild(gameElem);
						bAddedGame = true;
					}
					else
					{
						bool bAddedToResults = false;
						// The stored option is cast directly to the enum, and any value not listed
						// falls to default and shows the game.
						switch ((Options.HandFilterOption)Options["handFilter"])
						{
                            case Options.HandFilterOption.ShowAll:
                            default:
								bAddedToResults = true;
								break;
							case Options.HandFilterOption.ShowQualified:
								bAddedToResults = game.IsQualified;
								break;
							case Options.HandFilterOption.ShowWarningsAndErrors:
                                // Status strings are compared with culture-sensitive,
                                // case-sensitive string.Compare.
                                bAddedToResults = 0 == string.Compare(status, StatusDefs.Warning.ToString())
                                    || 0 == string.Compare(status, StatusDefs.Error.ToString());
								break;
							case Options.HandFilterOption.ShowErrors:
                                bAddedToResults = 0 == string.Compare(status, StatusDefs.Error.ToString());
								break;
						}
						if (bAddedToResults)
						{
							qualifiedGames.Add(game);
							root.AppendChild(gameElem);
							bAddedGame = true;
						}
					}
				}
			}

            m_games = qualifiedGames; // overwrite all games with the games that we analyzed
            // Finishes the bar even when the per-game steps stopped short of Maximum.
            progressBar.Value = progressBar.Maximum;
			return bAddedGame;
		}


   
        /// <summary>
        /// Parses the games from the tournament's hand history files.
        /// </summary>
        /// <param name="forceAnalysis"></param>
        /// <param name="reloadIfFileChanged"></param>
        /// <returns></returns>
        public ArrayList ParseGames(bool forceAnalysis, bool reloadIfFileChanged)
        {
            // Unless files are reparsed, the current m_games list itself is returned, not a copy.
            ArrayList games = new ArrayList();
            if (reloadIfFileChanged)
            {
                bool bUpdatedFileInfo = false;
                Hashtable gameIDs = new Hashtable();

                // A change to any file reparses all of them, so the combined list stays complete.
                for (int n = 0; n < FileInfos.Count && !forceAnalysis; n++)
                {
                    FileInfo fi = (FileInfo)FileInfos[n];
                    // A stored FileInfo keeps the write time cached when it was first read, while
                    // the new FileInfo reads the current one. Any difference means the file was
                    // rewritten since it was loaded.
                    forceAnalysis = fi.LastWriteTime != new FileInfo(fi.FullName).LastWriteTime;
                }

                for (int n = 0; n < FileInfos.Count; n++)
                {
                    FileInfo origFileInfo = (FileInfo)FileInfos[n];
                    FileInfo currFileInfo = new FileInfo(origFileInfo.FullName);
                    if (forceAnalysis)
                    {
                        bUpdatedFileInfo = true;
                        // The write time is read now, so the next check compares against this load.
                        currFileInfo.Refresh();
                        FileInfos[n] = currFileInfo;
                        // Each file is parsed under the tournament's Name. A game whose Name
                        // appeared in an earlier file is skipped, so the first file's copy is
                        // kept.
                        ArrayList parseGames = m_pokerSiteManager.ParseHandHistoryFile(Name, Options, currFileInfo.FullName, false);
                        if (null != parseGames)
                        {
                            foreach (Game g in parseGames)
                            {
                                if (!gameIDs.Contains(g.Name))
                                {
                                    games.Add(g);
                                    gameIDs[g.Name] = g;
                                    // SiteID is taken from the first new game while it is still
                                    // empty.
                                    if (String.Empty == SiteID)
                                    {
                                        SiteID = g.SiteID;
                                    }
                                }
                            }
                        }
                    }
                }

                if (bUpdatedFileInfo)
                {
                    // Here Index follows file and parse order, which Analyze later re-sorts and
                    // renumbers. Each game also gets its back-reference to this tournament.
                    for (int n = 0; n < games.Count; n++)
                    {
                        Game g = (Game)games[n];
                        g.Index = n;
                        g.Tournament = this;
                    }
                }
                else
                {
                    // We didn't need to reload/parse and game files, so just return the original list.
                    games = m_games;
                }

            }
            else
            {
                games = m_games;
            }
            return games;
        }

        public void InitializeGameEquityModes()
        {
            // Applies the same rules to the current Games list.
            InitializeGameEquityModes(Games);
        }

        private void InitializeGameEquityModes(ArrayList games)
        {
            // Null lists, empty lists and lists of quiz games are left unchanged.
            if (null == games || 0 == games.Count || games[0] is QuizGame)
            {
                return;
            }
            Game firstGame = (Game)games[0];
            // The equity model is read from the first game's options and applied to all the games.
            Options.EquityModelEnum equityModel = (Options.EquityModelEnum)firstGame.Options["equityModel"];

            // Use Chip EV if the users says to do so
            if (Options.EquityModelEnum.Chip == equityModel)
            {
                foreach (Game g in games)
                {
                    g.Flags |= Game.GameFlags.ChipEquityModel;
                }
            }

            // Use ICM if the user says to do so
            if (Options.EquityModelEnum.ICM == equityModel)
            {
                // After Chip, execution continues past here. The later steps only add the same
                // ChipEquityModel flag, which every game already has.
                return;
            }

            // Single Table games use ICM
            if (TournamentType.SingleTable == Type)
            {
                return;
            }

            // If new players join, the tournament doesn't conform to what we
            // think is the tournament structure, and the user is asking us
            // to figure out what to do, Determine if new players enter the
            // tournament.  If the don't, then we can determine if it is a
            // standard SnG, MTT, or HORSE event
            List<String> playerIDs = new List<String>();
            // The first hand's player IDs are the baseline for spotting players who join later.
            foreach (Player p in ((Game)games[0]).Players)
            {
                playerIDs.Add(p.ID);
            }

            /* Look for new players */
            bool bNewPlayers = false;
            foreach (Game g in games)
            {
                foreach (Player p in g.Players)
                {
                    if (!playerIDs.Contains(p.ID))
                    {
                        bNewPlayers = true;
                        break;
                    }
                }
                if (bNewPlayers)
                {
                    break;
                }
            }

            if (bNewPlayers)
            {
                // With new entrants, chips per player is the first hand's average when it divides
                // evenly, or 100 otherwise. For example, 13500 chips over 9 players gives 1500.
                int nSumOfStacks = firstGame.SumOfStacks;
                int nChipsPerPlayer = nSumOfStacks / firstGame.Players.Count;
                if (nSumOfStacks != nChipsPerPlayer * firstGame.Players.Count)
                {
                    nChipsPerPlayer = 100; // try to make something up
                }
                foreach (Game g in games)
                {
                    int nCurrSumOfStacks = g.SumOfStacks;
                    // A hand uses chip equity if its total is below twice the first hand's total,
                    // or if it is not a whole multiple of chips per player. For example, with
                    // 13500 and 1500, a 20000-chip hand is flagged but a 27000-chip hand is not.
                    if (nCurrSumOfStacks < 2 * nSumOfStacks
                        || nCurrSumOfStacks != nChipsPerPlayer * (nCurrSumOfStacks / nChipsPerPlayer))
                    {
                        g.Flags |= Game.GameFlags.ChipEquityModel;
                    }
                }
            }
            else
            {
                // With no entrants and a multi-table structure, each hand holding fewer chips than
                // all tables started with is flagged. A one-table structure flags nothing here.
                TournamentStructure ts = PokerSiteManager.GetTournamentStructure(SiteID, TournamentStructureID);
                
                foreach (Game g in games)
                {
                    if (1 < ts.StartingTableCount && g.SumOfStacks < (ts.StartingTableCount * ts.ChipCount * ts.PlayerCount) )
                    {
                        g.Flags |= Game.GameFlags.ChipEquityModel;
                    }
                }
            }
        }

        static bool IsSTT(ArrayList games)
        {
            // True for zero or one game, or when every game holds the same chip total as the
            // first.
            if (1 >= games.Count)
            {
                return true;
            }
            bool bIsSTT = true;
            int sumOfStacks = ((Game)games[0]).SumOfStacks;
            for (int n = 1; n < games.Count; n++)
            {
                Game g = (Game)games[n];
                if (g.SumOfStacks != sumOfStacks)
                {
                    bIsSTT = false;
                    break;
                }
            }
            return bIsSTT;
        }
        
        private void LoadGames(XmlElement elemGames, Options options)
        {
            // Only direct children named Game are loaded. Each game gets this tournament's Name,
            // BuyIn and Rake. A game whose constructor throws is logged as a warning and skipped.
            foreach (XmlElement elem in elemGames)
            {
                if (elem.Name == Elem.Game.ToString())
                {
                    try
                    {
                        Game g = new Game(m_pokerSiteManager, options, elem, Name);
                        g.BuyIn = BuyIn;
                        g.Rake = Rake;
						m_games.Add(g);
                    }
                    catch (Exception ex)
                    {
                        log.Warn(ex.Message);
                    }
                }
            }
        }

        public void Save(string filename)
        {
            // Builds a new document instead of saving Doc, so the saved file holds game elements,
            // not analysis results.
            XmlDocument doc = Util.CreateXmlDocument(Elem.Tournament.ToString());
            XmlElement elemTournament = Util.GetRootElement(doc);

            FileInfo fi= new FileInfo(filename);
            // The id is the file name cut at its extension; for example, T123.xml gives T123.
            elemTournament.SetAttribute(Attr.id.ToString(), fi.Name.Substring(0, fi.Name.IndexOf(fi.Extension)));
            elemTournament.SetAttribute(Attr.siteID.ToString(), SiteID);
            elemTournament.SetAttribute(Attr.buyIn.ToString(), BuyIn);
            elemTournament.SetAttribute(Attr.rake.ToString(), Rake);
            elemTournament.SetAttribute(Attr.startTime.ToString(), StartTime.ToString());
            // Writes the stored field rather than the property, so the value is empty if a
            // structure was never chosen or derived.
            elemTournament.SetAttribute(Attr.tournamentStructure.ToString(), m_tournamentStructureID);

			XmlElement elemGames = doc.CreateElement(Elem.Games.ToString());
            foreach (Game g in Games)
            {
                // Both hero detail flags are turned on while each game serializes and then set
                // back, so ToElement sees them on.
                bool bHeroPushedOriginalSavedShowValue = g.ShowHeroPushDetails;
                bool bHeroCalledAllInOriginalSavedShowValue = g.ShowHeroFoldDetails;
                g.ShowHeroPushDetails = true;
                g.ShowHeroFoldDetails = true;
                elemGames.AppendChild(g.ToElement(doc));
                g.ShowHeroPushDetails = bHeroPushedOriginalSavedShowValue;
                g.ShowHeroFoldDetails = bHeroCalledAllInOriginalSavedShowValue;
            }
            elemTournament.AppendChild(elemGames);

            // XmlDocument.Save overwrites any existing file at that path.
            doc.Save(filename);
        }


        public static string DescriptionFromElement(XmlElement elem)
        {
            // Missing attributes stay empty, so the result can have stray spaces; only an id of
            // T123 gives " T123 ".
            string ID = String.Empty;
            string siteID = String.Empty;
            string startTime = String.Empty;

            if (elem.HasAttribute(Attr.id.ToString()))
            {
                ID = elem.GetAttribute(Attr.id.ToString());
            }
            if (elem.HasAttribute(Attr.siteID.ToString()))
            {
                siteID = elem.GetAttribute(Attr.siteID.ToString());
            }
            if (elem.HasAttribute(Attr.startTime.ToString()))
            {
                startTime = elem.GetAttribute(Attr.startTime.ToString());
            }

            return String.Format("{0} {1} {2}", siteID, ID, startTime);
        }


        /// <summary>
        /// Returns a string description of the hand.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Prefers Description, then Name, and falls back to the type name.
            if (String.Empty != Description)
            {
                return Description;
            }

            if (String.Empty != Name)
            {
                return Name;
            }

            return base.ToString();
        }


        /// <summary>
        /// Compares a game by index.
        /// </summary>
        /// <returns></returns>
        int IComparable.CompareTo(Object obj)
        {
            // Orders tournaments by Name using culture-sensitive String.Compare. obj must be a
            // Tournament or the cast throws.
            return String.Compare(this.Name, ((Tournament)obj).Name);
        }

        //
        // ITournament interface
        //

        public int ID
        {
            get { return 0; }
        }

        public string SiteName
        {
            get { return this.SiteID; }
        }
 
        public int EntryFeePrizePool
        {
            get { 
                // TryParse accepts only plain integers and leaves 0 otherwise. For example, 10
                // gives 10, but $10 or 10.50 give 0.
                int nBuyIn = 0;
                int.TryParse(this.BuyIn, out nBuyIn);
                return nBuyIn;
            }
        }

        public int EntryFeeRake
        {
            get { 
                // Parsed the same way as the buy-in, so a rake that is not an integer counts as 0.
                int nRake = 0;
                int.TryParse(this.Rake, out nRake);
                return nRake;
            }
        }

        public List<double> Payouts
        {
            get {
                // The structure is looked up on every read, and a new copy of its payouts is
                // returned.
                TournamentStructure ts = PokerSiteManager.GetTournamentStructure(SiteID, TournamentStructureID);
                return new List<double>(ts.Payouts);
            }
        }

        public List<IGame> IGames
        {
            get
            {
                // Builds a new list on each read, so changes to it do not affect Games.
                List<IGame> games = new List<IGame>();
                foreach (Game g in Games)
                {
                    games.Add( (IGame) g );
                }
                return games;
            }
        }


        public class TournamentInfo
        {
            /// <summary>
            /// The constructor sets -1 for numbers and String.Empty for strings, and those values
            /// mean the field is not yet known.
            /// </summary>
            public String SiteID;
            public String ID;
            public String BuyIn;
            public String Rake;
            public int Year;
            public int Month;
            public int Day;
            public int Hour;
            public int Minute;
            public int Second;
            public String TimeZone = String.Empty;
            public String TournamentStructureID;

            public TournamentInfo()
            {
                SiteID = String.Empty;
                ID = String.Empty;
                BuyIn = string.Empty;
                Rake = string.Empty;
                Year = -1;
                Month = -1;
                Day = -1;
                Hour = -1;
                Minute = -1;
                Second = -1;
                TournamentStructureID = string.Empty;
            }

            public void CopyFrom(TournamentInfo src)
            {
                // Fills only fields that are still unknown, so values already set are kept.
                if (string.Empty == this.SiteID && string.Empty != src.SiteID)
                {
                    this.SiteID = src.SiteID;
                }
                if (string.Empty == this.ID && string.Empty != src.ID)
                {
                    this.ID = src.ID;
                }
                if (string.Empty == this.BuyIn && string.Empty != src.BuyIn)
                {
                    this.BuyIn = src.BuyIn;
                }
                if (string.Empty == this.Rake && string.Empty != src.Rake)
                {
                    this.Rake = src.Rake;
                }
                if (0 > this.Year && 0 <= src.Year)
                {
                    this.Year = src.Year;
                }
                if (0 > this.Month && 0 <= src.Month)
                {
                    this.Month = src.Month;
                }
                if (0 > this.Day && 0 <= src.Day)
                {
                    this.Day = src.Day;
                }
                if (0 > this.Hour && 0 <= src.Hour)
                {
                    this.Hour = src.Hour;
                }
                if (0 > this.Minute && 0 <= src.Minute)
                {
                    this.Minute = src.Minute;
                }
                if (0 > this.Second && 0 <= src.Second)
                {
                    this.Second = src.Second;
                }
                // TimeZone and TournamentStructureID are always overwritten, even with empty
                // values.
                this.TimeZone = src.TimeZone;
                this.TournamentStructureID = src.TournamentStructureID;
            }

            public DateTime StartTime
            {
                get
                {
                    // Needs a known date; the time of day is used only when all three time parts
                    // are known, otherwise midnight. An unknown date gives MinValue.
                    if (0 <= Year && 0 <= Month && 0 <= Day)
                    {
                        if (0 <= Hour && 0 <= Minute && 0 <= Second)
                        {
                            return new DateTime(Year, Month, Day, Hour, Minute, Second);
                        }
                        else
                        {
                            return new DateTime(Year, Month, Day);
                        }
                    }
                    return DateTime.MinValue;
                }
            }

            public string GetDescription(string siteID)
            {
                // For example, site X with ID 42, BuyIn 10 and Rake 1 gives "X 42: $10+$1",
                // followed by the date and time when known.
                StringBuilder s = new StringBuilder();
                s.Append(siteID);

                if (String.Empty != ID)
                {
                    s.Append(" " + ID);
                }
                if (String.Empty != BuyIn)
                {
                    if (String.Empty != Rake)
                    {
                        s.Append( String.Format(": ${0}+${1}", BuyIn, Rake) );
                    }
                    else
                    {
                        s.Append( String.Format(": ${0}", BuyIn) );
                    }
                }
                if (0 <= Year && 0 <= Month && 0 <= Day)
                {
                    if (0 <= Hour && 0 <= Minute && 0 <= Second)
                    {
                        DateTime dt = new DateTime(Year, Month, Day, Hour, Minute, Second);
                        // Only a time zone of exactly UTC is converted to local time; other zones
                        // are shown as stored.
                        if ("UTC" == TimeZone)
                        {
                            dt = dt.ToLocalTime();
                        }
                        s.Append(" " + dt.ToShortDateString() + " " + dt.ToShortTimeString());
                    }
                    else
                    {
                        DateTime dt = new DateTime(Year, Month, Day);
                        s.Append(" " + dt.ToShortDateString());
                    }
                }
                return s.ToString();
            }
        }

        public enum TournamentType
        {
            /// <summary>
            /// -1 keeps it apart from the enum's default 0, Unknown, so Type can tell "not yet
            /// classified" from "classified as unknown".
            /// </summary>
            Uninitialized = -1,
            Unknown,
            SingleTable,  // STT
            MultiTable,   // MTT (includes sit-n-go)
        }
	}
}
