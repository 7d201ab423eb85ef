using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using log4net;
using SitNGoWizard.General.Interfaces;
using SitNGoWizard.Poker;

namespace SitNGoWizard
{
    /// <summary>
    /// One hand of a sit-and-go: the players in preflop action order (small blind second to last, big
    /// blind last), the blinds, hero and his hole cards. Analyze builds the PlayerActionTree, which asks
    /// the opponent models for ranges and values each outcome with ICM, giving hero's equity when he
    /// pushes and when he folds.
    /// </summary>
    public partial class Game : IGame
    {
        [Flags]
        public enum GameFlags
        {
            None = 0x00,
            /// <summary>Set after an edit: the next Analyze rebuilds the tree and its ranges.</summary>
            ComputeHandRange = 0x01,
            /// <summary>Outcomes are valued in chips instead of ICM dollars.</summary>
            ChipEquityModel = 0x02,
            CHIP_EQUITY_COMPUTATION_MODE = ChipEquityModel,
            Tournament = ChipEquityModel,
            /// <summary>Only hero's push and fold equities, no future games.</summary>
            QuickAnalysis = 0x04,
            EdgeIsAmount = 0x08,
            SimulateFutureGames = 0x10,
        }

        /// <summary>The older names of the flag bits.</summary>
        [Flags]
        public enum Flag { None = 0x00, Cash = GameFlags.ChipEquityModel, Invalid = 0x20 }

        public enum AnalysisErrorType { Normal, HeroStackTooSmall, NoActiveOpponents, TooManyActiveOpponents, HeroNodePruned }

        [Flags]
        public enum HandAnalysisWarning { None = 0x00, HandValueConflict = 0x01, SignificantBranchPruned = 0x02 }

        private static readonly ILog log = LogManager.GetLogger(typeof(Game));

        protected PlayerActionTree _playerActionTree;
        private ArrayList _players = new ArrayList();
        private IPokerSiteManager _pokerSiteManager;
        private Options _options;
        private GameFlags _flags;
        private Hashtable _userDefinedHandRanges = new Hashtable();
        private Hashtable _expandedNodes = new Hashtable();
        private List<string> _errorMessages = new List<string>();
        private string[] _heroHoleCards = { string.Empty, string.Empty };
        private Tournament.TournamentInfo _tournamentInfo = new Tournament.TournamentInfo();
        private double _equityPush = double.NaN;
        private double _equityFold = double.NaN;
        private DateTime _startTime = DateTime.MinValue;

        public Game(IPokerSiteManager pokerSiteManager, Options options)
        {
            _pokerSiteManager = pokerSiteManager;
            _options = options ?? new Options();
            Name = string.Empty;
            Description = string.Empty;
            HeroPlayerID = ButtonPlayerID = SmallBlindPlayerID = BigBlindPlayerID = FirstToActPlayerID = string.Empty;
            SiteID = TournamentStructureID = TournamentID = string.Empty;
            PlayerToKeepIndex = -1;
            Index = -1;
        }

        /// <summary>Reads a game saved by ToElement in the tournament of the given name.</summary>
        public Game(IPokerSiteManager pokerSiteManager, Options options, XmlElement elem, string tournamentName)
            : this(pokerSiteManager, options)
        {
            Name = elem.GetAttribute(Attr.name.ToString());
            SiteID = elem.GetAttribute(Attr.siteID.ToString());
            // A saved tournament is named after its file, and its games belong to it.
            TournamentID = string.IsNullOrEmpty(tournamentName) ? elem.GetAttribute(Attr.tournamentID.ToString()) : tournamentName;
            TournamentStructureID = elem.GetAttribute(Attr.tournamentStructure.ToString());
            SmallBlind = Util.ParseInt(elem.GetAttribute(Attr.smallBlind.ToString()));
            BigBlind = Util.ParseInt(elem.GetAttribute(Attr.bigBlind.ToString()));
            Ante = Util.ParseInt(elem.GetAttribute(Attr.ante.ToString()));
            HeroPlayerID = elem.GetAttribute(Attr.heroPlayerID.ToString());
            ButtonPlayerID = elem.GetAttribute("button");
            SmallBlindPlayerID = elem.GetAttribute(Attr.smallBlindPlayerID.ToString());
            BigBlindPlayerID = elem.GetAttribute(Attr.bigBlindPlayerID.ToString());
            string cards = elem.GetAttribute(Attr.heroHoleCards.ToString());
            if (4 == cards.Length) _heroHoleCards = new[] { cards.Substring(0, 2), cards.Substring(2, 2) };
            foreach (XmlElement player in elem.GetElementsByTagName(Elem.Player.ToString()))
            {
                Player p = new Player(player);
                p.Game = this;
                foreach (XmlElement action in player.GetElementsByTagName(Elem.Action.ToString())) p.Action = new Action(action);
                Players.Add(p);
            }
        }

        /// <summary>Empties the game for a new deal with the given site manager and options.</summary>
        public void Reset(IPokerSiteManager pokerSiteManager, Options options)
        {
            CopyFrom(new Game(pokerSiteManager, options));
        }

        /// <summary>Copies src with players of its own, so a future game can change their stacks.</summary>
        public Game(Game src) : this(src.PokerSiteManager, src.Options)
        {
            CopyFrom(src);
        }

        /// <summary>Takes over everything of src (players are copied and bound to this game).</summary>
        public void CopyFrom(Game src)
        {
            _pokerSiteManager = src._pokerSiteManager;
            _options = src._options;
            _flags = src._flags;
            Name = src.Name;
            ID = src.ID;
            Index = src.Index;
            Description = src.Description;
            SmallBlind = src.SmallBlind;
            BigBlind = src.BigBlind;
            Ante = src.Ante;
            HeroPlayerID = src.HeroPlayerID;
            ButtonPlayerID = src.ButtonPlayerID;
            ButtonSeat = src.ButtonSeat;
            SmallBlindPlayerID = src.SmallBlindPlayerID;
            BigBlindPlayerID = src.BigBlindPlayerID;
            FirstToActPlayerID = src.FirstToActPlayerID;
            SiteID = src.SiteID;
            TournamentStructureID = src.TournamentStructureID;
            TournamentID = src.TournamentID;
            StartTime = src.StartTime;
            MaxPlayerCount = src.MaxPlayerCount;
            Tournament = src.Tournament;
            CustomGame = src.CustomGame;
            ShowHeroPushDetails = src.ShowHeroPushDetails;
            ShowHeroFoldDetails = src.ShowHeroFoldDetails;
            _tournamentInfo.CopyFrom(src._tournamentInfo);
            _heroHoleCards = (string[])src._heroHoleCards.Clone();
            _userDefinedHandRanges = (Hashtable)src._userDefinedHandRanges.Clone();
            _expandedNodes = (Hashtable)src._expandedNodes.Clone();
            _errorMessages = new List<string>(src._errorMessages);
            _players = new ArrayList();
            foreach (Player p in src.Players)
            {
                Player copy = new Player(this, p.ID, p.Seat, p.Stack);
                copy.Action = new Action(p.Action.Type, p.Action.Index, p.Action.Amount);
                if (p.AnteInitialized)
                    copy.Ante = p.Ante;
                _players.Add(copy);
            }
            InvalidateAnalysis();
        }

        #region Players and blinds

        public ArrayList Players { get { return _players; } }

        public string Name { get; set; }
        public int ID { get; set; }
        /// <summary>Position of the game in its tournament.</summary>
        public int Index { get; set; }
        /// <summary>BradeBexControl's position and count of an imported hand among the host's hands.</summary>
        public int FilteredIndexOverride { get; set; }
        public int TournamentGameCountOverride { get; set; }
        /// <summary>The analysed game as a view document (BradeBexControl's game view).</summary>
        public XmlDocument Doc
        {
            get
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(Analyze(doc));
                return doc;
            }
        }
        public string Description { get; set; }
        public int SmallBlind { get; set; }
        public int BigBlind { get; set; }
        public int Ante { get; set; }

        public string HeroPlayerID { get; set; }
        public string ButtonPlayerID { get; set; }
        public string SmallBlindPlayerID { get; set; }
        public string BigBlindPlayerID { get; set; }
        public string FirstToActPlayerID { get; set; }

        public Player Hero
        {
            get
            {
                // Without a named hero, hero is the player whose hole cards were dealt face up to us.
                if (string.IsNullOrEmpty(HeroPlayerID))
                {
                    foreach (Player p in Players)
                    {
                        if (null != p.HoleCards && 2 == p.HoleCards.Length && !string.IsNullOrEmpty(p.HoleCards[0]) && !string.IsNullOrEmpty(p.HoleCards[1]))
                        {
                            HeroPlayerID = p.ID;
                            _heroHoleCards = (string[])p.HoleCards.Clone();
                            break;
                        }
                    }
                }
                return FindPlayerByID(HeroPlayerID);
            }
            set { HeroPlayerID = null == value ? string.Empty : value.ID; }
        }

        /// <summary>The button's seat, -1 when the hand history does not tell.</summary>
        public int ButtonSeat { get; set; }

        /// <summary>
        /// The player named the button, else the one in the button's seat (a seat line may come after the
        /// blinds); a hand that tells neither gives it to the player before the small blind, heads-up to
        /// the small blind, as a quiz deals it.
        /// </summary>
        public Player Button
        {
            get
            {
                Player button = FindPlayerByID(ButtonPlayerID) ?? (0 <= ButtonSeat ? FindPlayerBySeat(ButtonSeat) : null);
                if (null == button && 2 <= Players.Count)
                    button = (Player)Players[Players.Count - (2 < Players.Count ? 3 : 2)];
                return button;
            }
        }
        public Player BigBlindPlayer { get { return FindPlayerByID(BigBlindPlayerID); } }

        /// <summary>No small blind was posted (its player is gone or was never named).</summary>
        public bool SmallBlindEliminated
        {
            get { return null == FindPlayerByID(SmallBlindPlayerID); }
            set { SmallBlindPlayerID = value ? string.Empty : PlayerBefore(BigBlindPlayerID); InvalidateAnalysis(); }
        }

        public int ActualSmallBlind { get { return SmallBlindEliminated ? 0 : SmallBlind; } }
        public int ActualBigBlind { get { return BigBlind; } }

        public int SumOfStacks
        {
            get
            {
                int sum = 0;
                foreach (Player p in Players) sum += p.Stack;
                return sum;
            }
        }

        public int MaxPlayerCount { get; set; }

        public double ChipsToBigBlinds(int chips)
        {
            return 0 < ActualBigBlind ? (double)chips / ActualBigBlind : 0.0;
        }

        public int BigBlindsToChips(int bigBlinds)
        {
            return bigBlinds * ActualBigBlind;
        }

        public string[] HeroHoleCards
        {
            get { return _heroHoleCards; }
            set { _heroHoleCards = value ?? new[] { string.Empty, string.Empty }; InvalidateAnalysis(); }
        }

        /// <summary>"AhKd" when both of hero's cards are known, else empty (hero then plays a range).</summary>
        private string HeroHoleCardsString
        {
            get
            {
                return (2 <= _heroHoleCards.Length && 2 == _heroHoleCards[0].Length && 2 == _heroHoleCards[1].Length)
                    ? _heroHoleCards[0] + _heroHoleCards[1] : string.Empty;
            }
        }

        public Player FindPlayerByID(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            foreach (Player p in Players)
                if (p.ID == id) return p;
            return null;
        }

        public Player FindPlayerBySeat(int seat)
        {
            foreach (Player p in Players)
                if (p.Seat == seat) return p;
            return null;
        }

        public bool ContainsPlayer(string id)
        {
            return null != FindPlayerByID(id);
        }

        public Player AddPlayer(string id, int seat, int stack)
        {
            Player player = new Player(this, id, seat, stack);
            Players.Add(player);
            return player;
        }

        /// <summary>Adds the player a parser line describes (id, seat, stack ...).</summary>
        public Player AddPlayer(Hashtable attributes)
        {
            Player player = new Player(this, attributes);
            if (string.IsNullOrEmpty(player.ID) || ContainsPlayer(player.ID))
                return null;
            Players.Add(player);
            return player;
        }

        /// <summary>Gives players without a name "Player 1", "Player 2" ... in table order.</summary>
        public void AutoRenamePlayers()
        {
            for (int i = 0; i < Players.Count; i++)
            {
                Player p = (Player)Players[i];
                if (string.IsNullOrEmpty(p.ID))
                    p.ID = "Player " + (i + 1);
            }
        }

        /// <summary>Records a player's preflop action; blinds and antes name the posting players.</summary>
        public void SetAction(string playerID, Action.ActionType type, int amount)
        {
            Player player = FindPlayerByID(playerID);
            if (null == player) return;
            if (Action.ActionType.Fold == type || Action.ActionType.Check == type)
                amount = player.Action.Amount;
            // A call matches the largest bet before it (hand histories give only what was added).
            if (Action.ActionType.Call == type)
            {
                amount = BigBlind;
                foreach (Player p in Players)
                    if (p != player && p.Action.Amount > amount) amount = p.Action.Amount;
                amount = Math.Min(amount, player.Stack);
            }
            // Only the first decision counts (later raises would be a second action).
            if (player.Action.Type > Action.ActionType.Fold && type > Action.ActionType.Fold && player != Hero)
            {
                if (null == player.SecondAction) player.SecondAction = new Action(type, player.Index, amount);
                return;
            }
            player.Action = new Action(type, player.Index, amount);
            InvalidateAnalysis();
        }

        public void SetAction(string playerID, Action.ActionType type)
        {
            SetAction(playerID, type, 0);
        }

        /// <summary>Puts the players in preflop action order: first to act after the big blind, the blinds last.</summary>
        public void OrderPlayers()
        {
            Player bigBlind = BigBlindPlayer;
            if (null == bigBlind) return;
            ArrayList seats = new ArrayList(Players);
            seats.Sort(Comparer<Player>.Create((a, b) => a.Seat.CompareTo(b.Seat)));
            int start = seats.IndexOf(bigBlind) + 1;
            Players.Clear();
            for (int i = 0; i < seats.Count; i++)
            {
                Player p = (Player)seats[(start + i) % seats.Count];
                p.ClearIndex();
                Players.Add(p);
            }
            FirstToActPlayerID = ((Player)Players[0]).ID;
            Player button = FindPlayerBySeat(ButtonSeat);
            if (null != button) ButtonPlayerID = button.ID;
        }

        /// <summary>The stacks as they were before the blinds and antes were posted.</summary>
        public int[] ComputeInitialStacksBeforePosting()
        {
            int[] stacks = new int[Players.Count];
            for (int i = 0; i < stacks.Length; i++)
                stacks[i] = ((Player)Players[i]).Stack;
            return stacks;
        }

        #endregion

        #region Tournament, site and options

        public IPokerSiteManager PokerSiteManager { get { return _pokerSiteManager; } }
        public Options Options { get { return _options; } set { _options = value; } }
        public GameFlags Flags { get { return _flags; } set { _flags = value; } }
        public bool CustomGame { get; set; }

        public string SiteID { get; set; }
        public string TournamentStructureID { get; set; }
        public string TournamentID { get; set; }
        /// <summary>The start time a parser set, else the date its hand history's lines gave.</summary>
        public DateTime StartTime
        {
            get { return DateTime.MinValue == _startTime ? _tournamentInfo.StartTime : _startTime; }
            set { _startTime = value; }
        }
        public Tournament Tournament { get; set; }
        public Tournament.TournamentInfo TournamentInfo { get { return _tournamentInfo; } }
        public string BuyIn { get { return _tournamentInfo.BuyIn; } set { _tournamentInfo.BuyIn = value; } }
        public string Rake { get { return _tournamentInfo.Rake; } set { _tournamentInfo.Rake = value; } }

        /// <summary>The game's structure, or the site's default one when it names none the site knows.</summary>
        public TournamentStructure TournamentStructure
        {
            get
            {
                if (null == PokerSiteManager) return null;
                return PokerSiteManager.GetTournamentStructure(SiteID, TournamentStructureID)
                    ?? PokerSiteManager.GetDefaultTournamentStructure(SiteID, Options);
            }
        }

        /// <summary>Sets the values a parser line matched (name, blinds, ante, table and tournament ids).</summary>
        public void SetAttributes(Hashtable attributes)
        {
            foreach (string key in attributes.Keys)
            {
                string value = attributes[key].ToString();
                switch (key)
                {
                    case "name": case "gameid": Name = value; break;
                    case "smallblind": SmallBlind = Util.ParseInt(value); break;
                    case "bigblind": BigBlind = Util.ParseInt(value); break;
                    case "ante": Ante = Util.ParseInt(value); break;
                    case "tournamentid": TournamentID = value; break;
                    case "buyin": BuyIn = value; break;
                    case "rake": Rake = value; break;
                    case "button": ButtonPlayerID = value; break;
                    case "buttonseat": ButtonSeat = Util.ParseInt(value); break;
                    case "smallblindplayerid": SmallBlindPlayerID = value; break;
                    // Parsers that read no hole-card lines of their own (UltimateBet, converted hands) name hero here.
                    case "heroplayerid": HeroPlayerID = value; break;
                    case "holecard0": _heroHoleCards[0] = value; break;
                    case "holecard1": _heroHoleCards[1] = value; break;
                    case "bigblindplayerid":
                        BigBlindPlayerID = value;
                        OrderPlayers();
                        break;
                    case "starttime":
                        DateTime time;
                        if (DateTime.TryParse(value, out time)) StartTime = time;
                        break;
                    // The date of a hand's start line (TextParser's description keys): the game's start time.
                    case "year": _tournamentInfo.Year = Util.ParseInt(value); break;
                    case "month": _tournamentInfo.Month = Util.MonthStringToInt(value); break;
                    case "day": _tournamentInfo.Day = Util.ParseInt(value); break;
                    case "hour": _tournamentInfo.Hour = Util.ParseInt(value); break;
                    case "minute": _tournamentInfo.Minute = Util.ParseInt(value); break;
                    case "second": _tournamentInfo.Second = Util.ParseInt(value); break;
                }
            }
        }

        public List<string> ErrorMessages { get { return _errorMessages; } }

        /// <summary>Throws when the parsed hand cannot stand as a game of this program.</summary>
        public void Validate(string file)
        {
            string error = null;
            if (null == Hero) error = "hero not found";
            else if (2 > Players.Count) error = "fewer than two players";
            else if (0 >= BigBlind || SmallBlind > BigBlind) error = string.Format("invalid blinds {0}/{1}", SmallBlind, BigBlind);
            else if (null == BigBlindPlayer) error = "no big blind player";
            if (null != error)
            {
                _errorMessages.Add(error);
                throw new ApplicationException(string.Format("Game {0} in {1}: {2}", Name, file, error));
            }
        }

        #endregion

        #region Hand ranges and view state

        public Hashtable UserDefinedHandRanges
        {
            get { return _userDefinedHandRanges; }
            set { _userDefinedHandRanges = value ?? new Hashtable(); }
        }

        public virtual HandRange GetUserDefinedHandRange(string path)
        {
            return (HandRange)_userDefinedHandRanges[path];
        }

        public void SetUserDefinedHandRange(string path, HandRange handRange)
        {
            if (null == handRange) _userDefinedHandRanges.Remove(path);
            else _userDefinedHandRanges[path] = handRange;
            ClearEquities();
        }

        public PlayerActionTreeNode FindOpenPlayerActionNode(Player player)
        {
            return CanAnalyze ? PlayerActionTree.FindOpenPlayerActionNode(player) : null;
        }

        public PlayerActionTreeNode FindCallPlayerActionNode(Player player)
        {
            return CanAnalyze ? PlayerActionTree.FindCallPlayerActionNode(player) : null;
        }

        public bool IsNodeExpanded(string path)
        {
            return _expandedNodes.ContainsKey(path);
        }

        public void ExpandNode(string path, bool expand)
        {
            if (expand) _expandedNodes[path] = true;
            else _expandedNodes.Remove(path);
        }

        public bool ShowHeroPushDetails { get; set; }
        public bool ShowHeroFoldDetails { get; set; }

        public virtual Hashtable FutureGameOpponentModelNames { get { return null; } }
        public virtual int RecursionLevel { get { return 0; } }
        public virtual double GlobalProbability { get { return 1.0; } }

        #endregion

        #region Analysis

        public virtual PlayerActionTree PlayerActionTree
        {
            get
            {
                if (null == _playerActionTree)
                    _playerActionTree = new PlayerActionTree(this, HeroHoleCardsString);
                return _playerActionTree;
            }
            set { _playerActionTree = value; }
        }

        /// <summary>Drops the tree and the equities, so the next Analyze starts again.</summary>
        public void InvalidateAnalysis()
        {
            _playerActionTree = null;
            ClearEquities();
        }

        private void ClearEquities()
        {
            _equityPush = _equityFold = double.NaN;
        }

        public virtual void ClearCache()
        {
            ClearEquities();
            if (null != _playerActionTree)
                _playerActionTree.ClearCache();
        }

        /// <summary>Why the game cannot be analysed, or Normal.</summary>
        public AnalysisErrorType AnalysisError
        {
            get
            {
                Player hero = Hero;
                if (null == hero) return AnalysisErrorType.HeroNodePruned;
                if (hero.Stack <= hero.AmountPosted && hero.Stack < ActualBigBlind + Ante)
                    return AnalysisErrorType.HeroStackTooSmall;
                int active = 0;
                foreach (Player p in Players)
                {
                    if (p == hero) continue;
                    if (p.Index < hero.Index ? p.Action.Type > Action.ActionType.Fold : 0 < p.Stack)
                        active++;
                }
                if (0 == active) return AnalysisErrorType.NoActiveOpponents;
                if (null != _playerActionTree && _playerActionTree.TooManyActiveOpponennts)
                    return AnalysisErrorType.TooManyActiveOpponents;
                return AnalysisErrorType.Normal;
            }
        }

        public HandAnalysisWarning AnalysisWarningFlags
        {
            get
            {
                HandAnalysisWarning warnings = HandAnalysisWarning.None;
                if (null != _playerActionTree && _playerActionTree.SignificantBranchPruned)
                    warnings |= HandAnalysisWarning.SignificantBranchPruned;
                // Hero's cards seen in another player's hand.
                foreach (Player p in Players)
                    if (p != Hero && null != p.HoleCards)
                        foreach (string card in p.HoleCards)
                            if (!string.IsNullOrEmpty(card) && Array.IndexOf(_heroHoleCards, card) >= 0)
                                warnings |= HandAnalysisWarning.HandValueConflict;
                return warnings;
            }
        }

        /// <summary>The text of the analysis error, or null.</summary>
        public string AnalysisErrorMessage
        {
            get
            {
                switch (AnalysisError)
                {
                    case AnalysisErrorType.HeroStackTooSmall: return Messages.Instance.HeroStackTooSmall;
                    case AnalysisErrorType.NoActiveOpponents: return Messages.Instance.NoActiveOpponents;
                    case AnalysisErrorType.TooManyActiveOpponents: return Messages.Instance.TooManyActiveOpponents;
                    case AnalysisErrorType.HeroNodePruned: return Messages.Instance.HeroNodePrunedError;
                }
                return 0 != (HandAnalysisWarning.SignificantBranchPruned & AnalysisWarningFlags) ? Messages.Instance.HeroNodePrunedWarning : null;
            }
        }

        public bool CanAnalyze
        {
            get { return AnalysisErrorType.Normal == AnalysisError; }
        }

        public bool IsQualified
        {
            get { return CanAnalyze; }
        }

        /// <summary>
        /// Sets the ICM payouts of the game's structure, rebuilds the tree when the ComputeHandRange flag
        /// asks for it, and computes hero's push and fold equities. Quick analysis leaves future games out.
        /// </summary>
        public bool Analyze()
        {
            TournamentStructure structure = TournamentStructure;
            if (null != structure)
            {
                ICM.Payouts = structure.Payouts;
                ICM.ChipPayout = structure.ChipPayout;
            }
            if (0 != (Flags & GameFlags.ComputeHandRange))
            {
                Flags &= ~GameFlags.ComputeHandRange;
                InvalidateAnalysis();
            }
            if (!CanAnalyze) return false;

            GameFlags saved = Flags;
            if (0 != (Flags & GameFlags.QuickAnalysis))
                Flags &= ~GameFlags.SimulateFutureGames;
            try
            {
                PlayerActionTree.Initialize();
                if (!CanAnalyze) return false;
                if (double.IsNaN(_equityPush)) _equityPush = PlayerActionTree.EquityHeroPush;
                if (double.IsNaN(_equityFold)) _equityFold = PlayerActionTree.EquityHeroFold;
            }
            finally
            {
                Flags = saved;
            }
            log.DebugFormat("{0}: push={1} fold={2}", Name, _equityPush, _equityFold);
            return true;
        }

        public XmlElement Analyze(XmlDocument doc)
        {
            Analyze();
            return ToOutputElement(doc);
        }

        /// <summary>Hero's push minus fold equity holding the given hand ("AKs", "77", "AhKd").</summary>
        public double AnalyzeHand(string hand)
        {
            HeroHoleCards = 4 == hand.Length ? DeckUtilCards(hand) : new[] { hand[0] + "h", hand[1] + (hand.EndsWith("s") ? "h" : "d") };
            Analyze();
            return EquityPush - EquityFold;
        }

        private static string[] DeckUtilCards(string hand)
        {
            return new[] { hand.Substring(0, 2), hand.Substring(2, 2) };
        }

        public double EquityPush
        {
            get
            {
                if (double.IsNaN(_equityPush)) Analyze();
                return double.IsNaN(_equityPush) ? 0.0 : _equityPush;
            }
        }

        public double EquityFold
        {
            get
            {
                if (double.IsNaN(_equityFold)) Analyze();
                return double.IsNaN(_equityFold) ? 0.0 : _equityFold;
            }
        }

        public virtual StatusDefs Status
        {
            get
            {
                if (null == Hero) return StatusDefs.None;
                if (!CanAnalyze) return StatusDefs.Error;
                return HandAnalysisWarning.None != AnalysisWarningFlags ? StatusDefs.Warning : StatusDefs.Success;
            }
        }

        /// <summary>Push (a call when someone pushed before) when it gains at least hero's edge, else fold.</summary>
        public virtual Action.ActionType Recommendation
        {
            get
            {
                if (!CanAnalyze) return Action.ActionType.None;
                if (EquityPush - EquityFold >= Hero.HeroEdge)
                    return Hero.AllowCall ? Action.ActionType.Call : Action.ActionType.Push;
                return Hero.AllowCheck ? Action.ActionType.Check : Action.ActionType.Fold;
            }
        }

        #endregion

        #region IGame

        public int HeroIndex
        {
            get { return null == Hero ? -1 : Hero.Index; }
            set { HeroPlayerID = ((Player)Players[value]).ID; }
        }

        public int PlayerToKeepIndex { get; set; }

        public bool IsValid
        {
            get { return null != Hero && 2 <= Players.Count && 0 < BigBlind && 0 == ((int)Flag.Invalid & (int)Flags); }
        }

        public List<IPlayer> IPlayers
        {
            get
            {
                List<IPlayer> players = new List<IPlayer>();
                foreach (Player p in Players) players.Add(p);
                return players;
            }
        }

        public IActionNode GetActionNode(string path)
        {
            return PlayerActionTree.FindNode(path);
        }

        public IEnumerable<IActionNode> GetActionNodes()
        {
            return null == PlayerActionTree.Root ? null : PlayerActionTree.Root.GetAll();
        }

        #endregion

        #region XML

        /// <summary>The game as saved: its values and its players.</summary>
        public XmlElement ToElement(XmlDocument doc)
        {
            XmlElement elem = doc.CreateElement(Elem.Game.ToString());
            elem.SetAttribute(Attr.name.ToString(), Name);
            elem.SetAttribute(Attr.siteID.ToString(), SiteID);
            elem.SetAttribute(Attr.tournamentID.ToString(), TournamentID);
            elem.SetAttribute(Attr.tournamentStructure.ToString(), TournamentStructureID);
            elem.SetAttribute(Attr.smallBlind.ToString(), SmallBlind.ToString());
            elem.SetAttribute(Attr.bigBlind.ToString(), BigBlind.ToString());
            elem.SetAttribute(Attr.ante.ToString(), Ante.ToString());
            elem.SetAttribute(Attr.heroPlayerID.ToString(), HeroPlayerID);
            elem.SetAttribute("button", null == Button ? string.Empty : Button.ID);
            elem.SetAttribute(Attr.smallBlindPlayerID.ToString(), SmallBlindPlayerID);
            elem.SetAttribute(Attr.bigBlindPlayerID.ToString(), BigBlindPlayerID);
            elem.SetAttribute(Attr.heroHoleCards.ToString(), HeroHoleCardsString);
            XmlElement players = doc.CreateElement(Elem.Players.ToString());
            foreach (Player p in Players) players.AppendChild(p.ToElement(doc)).AppendChild(p.Action.ToElement(doc));
            elem.AppendChild(players);
            return elem;
        }

        /// <summary>
        /// The game for the views: values, status, the players, a Summary of hero's equities and the
        /// recommendation, and (unless quick analysis) the push and fold trees. The summary is a child
        /// element, so a quiz question (QuizGame keeps only the players) does not give its answer away.
        /// </summary>
        public virtual XmlElement ToOutputElement(XmlDocument doc)
        {
            XmlElement elem = doc.CreateElement(Elem.Game.ToString());
            elem.SetAttribute(Attr.name.ToString(), Name);
            elem.SetAttribute(Attr.id.ToString(), ID.ToString());
            elem.SetAttribute(Attr.index.ToString(), Index.ToString());
            elem.SetAttribute(Attr.tournamentID.ToString(), TournamentID);
            elem.SetAttribute(Attr.smallBlind.ToString(), SmallBlind.ToString());
            elem.SetAttribute(Attr.bigBlind.ToString(), BigBlind.ToString());
            elem.SetAttribute(Attr.ante.ToString(), Ante.ToString());
            elem.SetAttribute(Attr.heroIndex.ToString(), HeroIndex.ToString());
            elem.SetAttribute(Attr.status.ToString(), Status.ToString());
            string message = null == Hero ? null : AnalysisErrorMessage;
            if (!string.IsNullOrEmpty(message))
                elem.SetAttribute(Attr.warning.ToString(), message);
            if (CanAnalyze && !double.IsNaN(_equityPush))
            {
                XmlElement summary = (XmlElement)elem.AppendChild(doc.CreateElement(Elem.Summary.ToString()));
                summary.SetAttribute(Attr.pushDEV.ToString(), EquityPush.ToString());
                summary.SetAttribute(Attr.foldDEV.ToString(), EquityFold.ToString());
                summary.SetAttribute(Attr.diff.ToString(), (EquityPush - EquityFold).ToString());
                summary.SetAttribute(Attr.edge.ToString(), Hero.HeroEdge.ToString());
                summary.SetAttribute(Attr.recommendation.ToString(), Recommendation.ToString());
            }
            XmlElement players = doc.CreateElement(Elem.Players.ToString());
            foreach (Player p in Players) players.AppendChild(p.ToOutputElement(doc));
            elem.AppendChild(players);
            if (CanAnalyze && 0 == (Flags & GameFlags.QuickAnalysis))
            {
                if (ShowHeroPushDetails) elem.AppendChild(PlayerActionTree.ToOutputElement(doc, PlayerActionTree.ViewFilter.HeroPush));
                if (ShowHeroFoldDetails) elem.AppendChild(PlayerActionTree.ToOutputElement(doc, PlayerActionTree.ViewFilter.HeroFold));
            }
            return elem;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("Game {0}: {1} players, blinds {2}/{3}/{4}", Name, Players.Count, SmallBlind, BigBlind, Ante);
        }
    }
}
