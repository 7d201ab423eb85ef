/*
 * Estimates how often a preflop opponent continues with a hand, as a fraction of all hands, from a
 * table keyed by player count, seat position, the action faced and an effective-stack bucket, all
 * packed into one int by ToKey. Every constructor first seeds each allowable key with the -1
 * sentinel. The table is then filled by Load from XML, by the multiplicative default tables, by
 * copying or loosening another model, or by averaging empirical database ranges, and
 * CheckForZeroValues patches gaps from neighbouring buckets. For a live IGame,
 * EstimateIncludeHandRange derives player count, position, effective stack and bets from the
 * player list. It then picks table actions and blends between them and between stack buckets
 * through MathUtil. Save writes the same nested PlayerCount/Position/Action/Stack XML that Load
 * reads, and GetHandDescription builds a random sample hand per key for display and caches it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using SitNGoWizard.General;
using SitNGoWizard.General.Interfaces;

namespace SitNGoWizard.OpponentModel
{
    /// <summary>
    /// Each RuleBasedOpponentModel contains a set of subjective hand ranges that defines
    /// an opponent's expected playstyle. For example, the hand range for first to act 
    /// in a full STT is different than that of a 6 player STT.
    /// </summary>
    public class RuleBasedOpponentModel : IOpponentModel
    { 
        /// <summary>
        /// Saved models store these values by name through ToString, and Load reads them back with
        /// Enum.Parse, so renaming a member stops older files from matching; MinimumPlayerCount and
        /// MaximumPlayerCount also switch on it to bound the table's player counts.
        /// </summary>
        public enum TournamentTypeEnum : int
        {
            STT_Full = 0,
            STT_6Max,
            STT_Full_DON,
            STT_6Max_DON,
            STT_Satellite,
            STT_HeadsUp,
            
            /// <summary>
            /// Following types are so far unrecognized.
            /// </summary>
            MTT_Chip,
            MTT_FinalTable
        }

        /// <summary>
        /// Written to and read from the buyIn XML attribute by name; a value Enum.Parse rejects
        /// falls back to Low during Load.
        /// </summary>
        public enum BuyInEnum : int
        {
            Micro = 0,
            Low,
            Medium,
            High,
        }

        /// <summary>
        /// Defaults to Average in every constructor and forms the last part of the generated Name,
        /// for example "STT_Full_Low_Average".
        /// </summary>
        public enum OpponentTypeEnum : int
        {
            Average = 0,
            Expert,
            Tight,
            Loose,
        }

        /// <summary>
        /// The numeric value fills bits 16 to 23 of a key. None is only a "not parsed" marker:
        /// TryParsePosition rejects it and GetAllowablePositions never returns it.
        /// </summary>
        public enum Position : int
        {
            None = 0,
            Early, // Utg, UtgPlus1.
            Button,
            SmallBlind,
            BigBlind,
        }

        /// <summary>
        /// Bet options
        /// </summary>
        public enum OpponentAction : int
        {
            /// <summary>
            /// The numeric value fills bits 8 to 15 of a key, and Fold doubles as the "no action"
            /// result of ToOpponentAction and TryParseOpponentAction. No allowable-action list here
            /// contains RaiseRaise or RaisePush, so their estimates come from the last-resort
            /// branch of EstimateIncludeHandRange.
            /// </summary>
            Fold = 0,
            Call,
            Raise,
            Push,
            RaiseCall,
            RaiseRaise,
            RaisePush,
            PushCall,
            PushPushCall,
        }

        /// <summary>
        /// Accumulates integer range values from the empirical database for one key. Because it is
        /// a value type, AddHandRange must write each modified copy back into the dictionary.
        /// </summary>
        private struct Summation
        {
            /// <summary>
            /// How many empirical hand ranges are in the sum.
            /// </summary>
            internal int Count;

            /// <summary>
            /// Minimum value in sum.
            /// </summary>
            internal int Min;

            /// <summary>
            /// Maximum value in sum.
            /// </summary>
            internal int Max;

            /// <summary>
            /// Total.
            /// </summary>
            internal int Sum;

            /// <summary>
            /// Average in decimal percentage.
            /// </summary>
            internal double AverageHandRange
            {
                get
                {
                    // With no samples the average is 0.0 instead of the NaN that 0/0 would give.
                    // Otherwise raw values are on a 0 to 255 scale, so Sum 255 over Count 2 gives
                    // 127.5 / 255 = 0.5.
                    if (0 == Count)
                    {
                        return 0.0;
                    }
                    return (double)Sum / (double)Count / 255.0;
                }
            }
        }

        /// <summary>
        /// Imitate a game. This is the basic building blocks for a hand.
        /// </summary>
        public struct PlayerInfo
        {
            private string _name;
            public string Name
            {
                get
                {
                    return _name;
                }
            }

            private int _stack;
            public int Stack
            {
                get
                {
                    return _stack;
                }
            }

            private string _action;
            public string Action
            {
                get
                {
                    return _action;
                }
            }

            /// <summary>
            /// Immutable once built: the three fields have getters only, so a hand description list
            /// stays as GetHandDescription produced it.
            /// </summary>
            public PlayerInfo(string name, int stack, string action)
            {
                _name = name;
                _stack = stack;
                _action = action;
            }

            /// <summary>
            /// Renders one seat as name, stack in big blinds, then the action text, for example
            /// "name (7 BB) Folds".
            /// </summary>
            public override string ToString()
            {
                return string.Format("{0} ({1} BB) {2}", Name, Stack, Action);
            }
        }

        /// <summary>
        /// Together with MAXIMUM_PLAYER_COUNT this bounds the player counts the table holds;
        /// ToPlayerCount clamps larger games down to 6, but counts below 2 are passed through.
        /// </summary>
        public const int MINIMUM_PLAYER_COUNT = 2;
        public const int MAXIMUM_PLAYER_COUNT = 6;

        /// <summary>
        /// Stack buckets in big blinds; a key stores the bucket index 0 to 4 in its low byte, and
        /// FromKey turns the index back into these values. The private estimator clamps stacks to
        /// the 1 to 16 range these buckets span.
        /// </summary>
        public static int[] EffectiveStackBB = new int[] { 1, 3, 6, 11, 16 };
        public static int[] BuyIns = new int[] { 1, 2, 3, 5, 6, 10, 15, 20, 30, 50, 100, 200 };
        /// <summary>
        /// Sentinel for an entry not yet filled; IsValid treats any negative entry as unfilled, and
        /// CheckForZeroValues replaces it because it is below its 0.0001 threshold.
        /// </summary>
        public const double InvalidHandRange = -1.0;

        /// <summary>
        /// An empty name makes the Name getter build and cache one from the tournament type, buy-in
        /// and opponent type.
        /// </summary>
        private string _name = string.Empty;

        private TournamentTypeEnum _tournamentType;
        private BuyInEnum _buyIn;
        private OpponentTypeEnum _opponentType;

        /// <summary>
        /// Values are continuation fractions from 0 to 1, or -1 for unfilled. Reads go through
        /// HandRanges, which creates the dictionary if it is still null.
        /// </summary>
        private Dictionary<int, double> _handRanges;

        /// <summary>
        /// Used only when building sample hands, to pick an Early villain seat, other players'
        /// stacks and which earlier seats raise or push.
        /// </summary>
        private Random _random;

        /// <summary>
        /// Base fraction per stack bucket, keyed by the bucket's BB value rather than its index.
        /// InitializeFromDefaultValues multiplies it by the player-count, position and action
        /// factors below, for example 6 BB, 4 players, Button, Push gives 0.30 * 1.0 * 1.0 * 1.0 =
        /// 0.30.
        /// </summary>
        private Dictionary<int, double> _effectiveStackOpenPushHandRanges = new Dictionary<int, double>()
        {
            {  1, 0.80 },
            {  3, 0.60 },
            {  6, 0.30 },
            { 11, 0.15 },
            { 16, 0.10 },
        };

        /// <summary>
        /// Fewer players widen the range. Only keys 2 to 6 exist, which matches every player count
        /// the initialisation loops visit, since those loops run from MinimumPlayerCount to
        /// MaximumPlayerCount.
        /// </summary>
        private Dictionary<int, double> _playerCountAdjustment = new Dictionary<int, double>()
        {
            { 2, 1.4 },
            { 3, 1.2 },
            { 4, 1.0 },
            { 5, 0.9 },
            { 6, 0.8 },
        };

        /// <summary>
        /// Later positions get wider ranges. There is no entry for None, which
        /// GetAllowablePositions never returns, so default initialisation never looks it up.
        /// </summary>
        private Dictionary<Position, double> _positionAdjustment = new Dictionary<Position, double>()
        {
            { Position.Early, 0.80 },
            { Position.Button, 1.00 },
            { Position.SmallBlind, 1.20 },
            { Position.BigBlind, 1.50 },
        };
        
        /// <summary>
        /// Covers exactly the six actions the allowable-action lists return. Calling is widest and
        /// multi-way calls narrowest, for example 3 BB, 2 players, SmallBlind, Call gives 0.60 *
        /// 1.4 * 1.2 * 2.0 = 2.016, later clamped to 1.0.
        /// </summary>
        private Dictionary<OpponentAction, double> _actionAdjustment = new Dictionary<OpponentAction, double>()
        {
            { OpponentAction.Call, 2.0 },
            { OpponentAction.Raise, 1.3 },
            { OpponentAction.Push, 1.0 },
            { OpponentAction.RaiseCall, 1.0 },
            { OpponentAction.PushCall, 0.6 },
            { OpponentAction.PushPushCall, 0.2 },
        };

        /// <summary>
        /// Created fresh by InitializeFromEmpiricalOpponentModel; AddHandRange requires it to be
        /// non-null.
        /// </summary>
        private Dictionary<int, Summation> _handRangeSummations;
        /// <summary>
        /// Cache of sample hands per key, created on first use. Because the hands are random, a key
        /// keeps whichever hand was drawn first for the life of the model.
        /// </summary>
        private Dictionary<int, List<PlayerInfo>> _handDescriptions;

        /// <summary>
        /// Create an invalid opponent model on incorrect data.
        /// </summary>
        private RuleBasedOpponentModel()
        {            
            // The tournament type must be set before InitializeFromInvalidValues, because
            // MinimumPlayerCount and MaximumPlayerCount read it to decide which player counts get
            // seeded.
            _name = string.Empty;
            _tournamentType = TournamentTypeEnum.STT_Full;
            _buyIn = BuyInEnum.Low;
            _opponentType = OpponentTypeEnum.Average;
            _random = new Random();

            // Leaves every allowable key at -1, so IsValid stays false until real values are
            // loaded or computed.
            InitializeFromInvalidValues();
        }

        public RuleBasedOpponentModel(TournamentTypeEnum tournamentType, BuyInEnum buyIn)
        {
            _tournamentType = tournamentType;
            _buyIn = buyIn;
            _name = string.Empty;
            _opponentType = OpponentTypeEnum.Average;
            _random = new Random();

            // Seeds -1 entries for the player counts of the given tournament type; with
            // STT_HeadsUp only 2-player keys are created, with STT_Full_DON only 6-player keys.
            InitializeFromInvalidValues();
        }

        public RuleBasedOpponentModel(string name)
            : this()
        {
            // Runs after the parameterless constructor, so the model already holds STT_Full -1
            // entries when the name is applied.
            _name = name;
        }

        public RuleBasedOpponentModel(string name, StringReader sr) : this(name)
        {
            // Load(TextReader) turns any exception into false. In that case the multiplicative
            // defaults overwrite every allowable key, but enum fields Load had already parsed are
            // kept.
            if (!Load(sr))
            {
                InitializeFromDefaultValues();
            }
        }

        /// <summary>
        /// Shallow copy.
        /// </summary>
        /// <param name="src"></param>
        public RuleBasedOpponentModel(string name, RuleBasedOpponentModel src) : this(name)
        {
            // The copied enums decide which player counts Save writes. The seeded -1 table from
            // this(name) is discarded in favour of a new dictionary with the source's values, so
            // later edits to either table do not affect the other.
            _tournamentType = src.TournamentType;
            _buyIn = src.BuyIn;
            _opponentType = src.OpponentType;
            _handRanges = new Dictionary<int, double>();
            foreach (int key in src.HandRanges.Keys)
            {
                _handRanges[key] = src.HandRanges[key];
            }
        }

        /// <summary>
        /// 0.0 means play a 100% tight hand range.
        /// 0.5 means play average hand ranges.
        /// 1.0 means play a 100% loose hand range.
        /// </summary>
        /// <param name="looseness"></param>
        public RuleBasedOpponentModel(string name, RuleBasedOpponentModel src, double looseness) : this(name, src)
        {
            // Looseness is clamped to the 0 to 1 range before the blend below, so 1.7 behaves like
            // 1.0.
            if (0.0 > looseness)
            {
                looseness = 0.0;
            }
            else if (1.0 < looseness)
            {
                looseness = 1.0;
            }

            // Results go into a new dictionary that replaces the copied one only after every key
            // is processed.
            Dictionary<int, double> newHandRanges = new Dictionary<int, double>();
            foreach (int key in _handRanges.Keys)
            {
                double oldValue = _handRanges[key];
                double newValue;
                // If either looseness or the old value is at most 0.5, the value is scaled
                // linearly, so 0.5 keeps it and 0.0 gives zero. Example: looseness 0.25 on 0.4
                // gives 0.2. Otherwise it is lifted toward looseness. Example: looseness 0.8 on
                // 0.7 gives 0.8 + 0.8 * 0.2 = 0.96. The lifted value is never below the old value.
                if (0.5 >= looseness || 0.5 >= oldValue)
                {
                    newValue = 2.0 * looseness * oldValue;
                }
                else
                {
                    newValue = Math.Max(oldValue, looseness + (looseness * (oldValue - 0.5)));
                }
                // Only the upper end is capped: looseness 1.0 on 0.9 gives 1.0 + 0.4 = 1.4, stored
                // as 1.0. Negative sentinel values are not clamped and are scaled like any other
                // value.
                newHandRanges[key] = 1.0 < newValue ? 1.0 : newValue;
            }
            _handRanges = newHandRanges;
        }

        public string Name
        {
            get
            {
                // Built once on first read and cached, so changing TournamentType, BuyIn or
                // OpponentType afterwards does not change the name Save uses for the file.
                if (string.IsNullOrEmpty(_name))
                {
                    _name = TournamentType + "_" + BuyIn + "_" + OpponentType;
                }
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public TournamentTypeEnum TournamentType
        {
            get
            {
                return _tournamentType;
            }
            set
            {
                _tournamentType = value;
            }
        }

        public OpponentTypeEnum OpponentType
        {
            get
            {
                return _opponentType;
            }
            set
            {
                _opponentType = value;
            }
        }

        public BuyInEnum BuyIn
        {
            get
            {
                return _buyIn;
            }
            set
            {
                _buyIn = value;
            }
        }

        public int MinimumPlayerCount
        {
            get
            {
                // DON formats start higher: full-ring DON models hold only 6-player keys, 6-max
                // DON models 4 to 6 players, every other type 2 to 6.
                int minPlayerCount = OpponentModel.RuleBasedOpponentModel.MINIMUM_PLAYER_COUNT;
                switch (TournamentType)
                {
                    case TournamentTypeEnum.STT_Full_DON:
                        minPlayerCount = OpponentModel.RuleBasedOpponentModel.MAXIMUM_PLAYER_COUNT;
                        break;
                    case TournamentTypeEnum.STT_6Max_DON:
                        minPlayerCount = 4;
                        break;
                }
                return minPlayerCount;
            }
        }

        public int MaximumPlayerCount
        {
            get
            {
                // Heads-up models hold only 2-player keys; all other types go up to 6.
                if (TournamentTypeEnum.STT_HeadsUp != TournamentType)
                {
                    return OpponentModel.RuleBasedOpponentModel.MAXIMUM_PLAYER_COUNT;
                }
                return 2; // STT_HeadsUp
            }
        }

        public Dictionary<int, double> HandRanges
        {
            get
            {
                // Never returns null, so callers can index or enumerate it right after
                // construction.
                if (null == _handRanges)
                {
                    _handRanges = new Dictionary<int, double>();
                }
                return _handRanges;
            }
        }

        private int ValidHandRangeCount
        {
            get
            {
                // Counts entries that are zero or above; the -1 sentinel and any other negative
                // value are excluded.
                int handRangeCount = 0;
                foreach (double value in HandRanges.Values)
                {
                    if (0.0 <= value)
                    {
                        ++handRangeCount;
                    }
                }
                return handRangeCount;
            }
        }
        
        public bool IsValid
        {
            get
            {
                // True when no entry is negative, which includes an empty table, where 0 equals 0.
                return ValidHandRangeCount == HandRanges.Count;
            }
        }

        /// <summary>
        /// This returns the hand range of the villain at the villian index. Use this as an estimate to how often the
        /// villain will include his hand in his range. For example, if the return value is 0.2, then estimate the villian
        /// will showdown s/he hand 20% of the hands. Or estimate that the villain will fold 80% of the time.
        /// If the villain is first to act, and raises 2.0 x BB, then this return value estimates how often the villian
        /// will raise 2.0 x BB.
        /// In the case where the villian is overcalling a push, this returns the hand range for the push - push - call.
        /// </summary>
        /// <param name="game"></param>
        /// <param name="villianIndex"></param>
        /// <returns></returns>
        public virtual double EstimateIncludeHandRange(IGame game, int villianIndex)
        {
            // Missing game data or an out-of-range index gives a flat 10 percent rather than an
            // exception.
            if (null == game || null == game.IPlayers || 0 > villianIndex || villianIndex >= game.IPlayers.Count)
            {
                return 0.1;
            }

            // A villain who has put nothing in has no continuing range, so the answer is 0.0
            // regardless of the table.
            if (0 == game.IPlayers[villianIndex].FirstBet)
            {
                return 0.0;
            }

            // Player count is capped at 6, position is read from the seat's distance to the end of
            // the list, and the effective stack is the smaller of the villain's stack and the
            // deepest relevant opponent's.
            int playerCount = ToPlayerCount(game);
            Position position = ToPosition(game, villianIndex);
            double effectiveStackBB = ToEffectiveStackBB(game, villianIndex);
            // When the second-largest earlier bet is big relative to the villain's stack, the
            // villain is treated as calling two all-ins and the PushPushCall row answers directly.
            if (IsCallingTwoPushes(game, villianIndex))
            {
                return EstimateOvercallHandRange(playerCount, position, effectiveStackBB);
            }
            
            // Bets are converted to big blinds by plain division with no rounding, so FirstBet 250
            // with BigBlind 100 is 2.5 BB, which the private overload can blend between action
            // rows.
            double previousBetBB = GetPreviousBetBB(game, villianIndex);
            double villainBetBB = ToBigBlinds(game.IPlayers[villianIndex].FirstBet, game.BigBlind);
            return EstimateIncludeHandRange(playerCount, position, effectiveStackBB, previousBetBB, villainBetBB);
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Element and attribute names shared by Load and Save; changing one side alone stops saved
        /// files from loading back.
        /// </summary>
        protected const string ElemOpponentModel = "OpponentModel";
        protected const string ElemPlayerCount = "PlayerCount";
        protected const string ElemAction = "Action";
        protected const string ElemPosition = "Position";
        protected const string ElemStack = "Stack";
        protected const string AttrName = "name";
        protected const string AttrValue = "value";
        protected const string AttrTournamentType = "tournamentType";
        protected const string AttrBuyIn = "buyIn";
        protected const string AttrOpponentType = "opponentType";

        protected bool Load(TextReader tr)
        {
            bool succeeded = true;
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver the document loader does not fetch external DTDs or entities
                // referenced by the input.
                doc.XmlResolver = null;
                doc.Load(tr);
                // Any parse or load exception yields false. Entries Load(XmlDocument) had already
                // written before the failure stay in the table.
                succeeded = Load(doc);
            }
            catch (Exception)
            {
                succeeded = false;
            }
            return succeeded;
        }

        /// <summary>
        /// Walks root &gt; OpponentModel &gt; PlayerCount &gt; Position &gt; Action &gt; Stack,
        /// skipping elements whose names or value attributes do not parse. It returns true whenever
        /// the walk finishes, even if nothing matched, and each matching OpponentModel element
        /// overwrites the enum fields, so the last one wins.
        /// </summary>
        public virtual bool Load(XmlDocument doc)
        {
            bool succeeded = true;

            int playerCount = 0;
            Position position = Position.None;
            OpponentAction action = OpponentAction.Fold;
            int stackIndex = 0;
            XmlElement root = doc.DocumentElement;
            // Models are looked for among the root element's children, which is where
            // Save(XmlDocument) appends them.
            foreach (XmlElement node in root)
            {
                if (ElemOpponentModel != node.Name)
                {
                    continue;
                }
                // Each enum attribute is optional; an absent one keeps the current value, and an
                // unparsable one resets to STT_Full, Low or Average respectively.
                if (node.HasAttribute(AttrTournamentType))
                {
                    try
                    {
                        _tournamentType = (TournamentTypeEnum)Enum.Parse(typeof(TournamentTypeEnum), node.GetAttribute(AttrTournamentType));
                    }
                    catch (ArgumentException)
                    {
                        _tournamentType = TournamentTypeEnum.STT_Full;
                    }
                }

                if (node.HasAttribute(AttrBuyIn))
                {
                    try
                    {
                        _buyIn = (BuyInEnum)Enum.Parse(typeof(BuyInEnum), node.GetAttribute(AttrBuyIn));
                    }
                    catch (Exception)
                    {
                        _buyIn = BuyInEnum.Low;
                    }
                }
                if (node.HasAttribute(AttrOpponentType))
                {
                    try
                    {
                        _opponentType = (OpponentTypeEnum)Enum.Parse(typeof(OpponentTypeEnum), node.GetAttribute(AttrOpponentType));
                    }
                    catch (Exception)
                    {
                        _opponentType = OpponentTypeEnum.Average;
                    }
                }

                foreach (XmlElement child0 in node)
                {
                    if (ElemPlayerCount != child0.Name)
                    {
                        continue;
                    }
                    // Zero, negative or non-numeric player counts skip the whole subtree. Counts
                    // above 6 are still read and stored under their own keys.
                    if (!int.TryParse(child0.GetAttribute(AttrValue), out playerCount) || 0 >= playerCount)
                    {
                        continue;
                    }

                    foreach (XmlElement child1 in child0)
                    {
                        // Only the four real positions are accepted, so a Position element with
                        // value None or an unknown name is skipped with all its children.
                        if (!TryParsePosition(child1.GetAttribute(AttrValue), out position))
                        {
                            continue;
                        }

                        foreach (XmlElement child2 in child1)
                        {
                            if (!TryParseOpponentAction(child2.GetAttribute(AttrValue), out action))
                            {
                                continue;
                            }

                            foreach (XmlElement child3 in child2)
                            {
                                // The Stack value attribute is a bucket index, not a BB amount,
                                // matching what Save writes via EffectiveStackBBToNearestIndex.
                                if (!int.TryParse(child3.GetAttribute(AttrValue), out stackIndex))
                                {
                                    continue;
                                }

                                // Load writes into HandRanges, so keys from the file are added
                                // next to the -1 seeds; seeds with no matching Stack element stay
                                // at -1.
                                int key = ToKey(playerCount, position, action, stackIndex);
                                double handRange = 0.0;
                                // Commas become dots so values written under a comma-decimal
                                // culture by Save's string.Format parse under the invariant
                                // culture. Text that still fails to parse is stored as 0.0,
                                // because TryParse sets its out value to zero on failure.
                                double.TryParse(child3.InnerText.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out handRange);
                                HandRanges[key] = handRange;
                            }
                        }
                    }
                }
            }

            return succeeded;
        }

        /// <summary>
        /// This stores the reference model to the Average.xml file so developers can update the model.
        /// Do NOT use this when deploying user experience.
        /// </summary>
        public void SaveToAverageModel()
        {
            Save("C:\\dalvoto\\poker\\SitNGoWizard\\lib\\SitNGoWizard.OpponentModel\\Resources\\Average.xml");
        }
        
        /// <summary>
        /// Store the handrange to a file.
        /// </summary>
        public virtual void Save()
        {
            // The file name is the model's Name plus ".xml", inside the custom-model folder held
            // by the OpponentModelManager singleton.
            Save(Path.Combine(OpponentModelManager.Instance.CustomOpponentModelFolder, Name + ".xml"));
        }

        public void Save(string path)
        {
            try
            {
                // Save(XmlDocument) appends to doc.DocumentElement, so the document from
                // XmlUtil.CreateXmlDocument must already have a root. Every exception here,
                // including file write errors, is swallowed, so callers cannot tell whether the
                // file was written.
                XmlDocument doc = XmlUtil.CreateXmlDocument();
                Save(doc);
                doc.Save(path);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Aggregate all hand ranges in this dictionary into an xml document.
        /// </summary>
        /// <param name="doc"></param>
        public virtual void Save(XmlDocument doc)
        {
            // Writes the three enum attributes by name, which Load parses back with Enum.Parse.
            XmlElement opponentModelElem = doc.CreateElement(ElemOpponentModel);
            opponentModelElem.SetAttribute(AttrTournamentType, TournamentType.ToString());
            opponentModelElem.SetAttribute(AttrBuyIn, BuyIn.ToString());
            opponentModelElem.SetAttribute(AttrOpponentType, OpponentType.ToString());
            // The loop mirrors InitializeFromInvalidValues and CheckForZeroValues, so the same set
            // of keys is written that those methods seed and fill.
            for (int playerCount = MinimumPlayerCount; playerCount <= MaximumPlayerCount; playerCount++)
            {
                XmlElement playerCountElem = doc.CreateElement(ElemPlayerCount);
                playerCountElem.SetAttribute(AttrValue, playerCount.ToString());

                List<Position> allowablePositions = GetAllowablePositions(playerCount);
                foreach (Position position in allowablePositions)
                {
                    XmlElement positionElem = doc.CreateElement(ElemPosition);
                    positionElem.SetAttribute(AttrValue, position.ToString());

                    List<OpponentAction> allowableActions = GetAllowableOpponentActions(playerCount, position);
                    foreach (OpponentAction action in allowableActions)
                    {
                        XmlElement actionElem = doc.CreateElement(ElemAction);
                        actionElem.SetAttribute(AttrValue, action.ToString());

                        for (int i = 0; i < OpponentModel.RuleBasedOpponentModel.EffectiveStackBB.Length; i++)
                        {
                            int stackBB = OpponentModel.RuleBasedOpponentModel.EffectiveStackBB[i];
                            // Disallowed combinations get no Stack element, for example Raise
                            // below 6 BB or anything for the big blind at 1 BB.
                            if (OpponentModel.RuleBasedOpponentModel.IsAllowableAction(position, action, stackBB))
                            {
                                // The saved number comes from the estimator, not straight from the
                                // dictionary. For a bucket stack with a stored entry this is that
                                // entry; for a missing key it is the estimator's fallback, so gaps
                                // are written out filled.
                                double includeHandRange = EstimateIncludeHandRange(playerCount, position, action, stackBB);
                                XmlElement stackElem = doc.CreateElement(ElemStack);
                                // For exact bucket values the nearest index is the bucket's own
                                // index, for example 6 BB gives index 2, which Load turns back
                                // into the same key.
                                stackElem.SetAttribute(AttrValue, OpponentModel.RuleBasedOpponentModel.EffectiveStackBBToNearestIndex(stackBB).ToString());
                                // Format to 3 decimal places. 0.001 => 0.1%
                                stackElem.InnerText = string.Format("{0:0.000}", includeHandRange);
                                actionElem.AppendChild(stackElem);
                            }
                        }
                        positionElem.AppendChild(actionElem);
                    }
                    playerCountElem.AppendChild(positionElem);
                }
                opponentModelElem.AppendChild(playerCountElem);
            }
            doc.DocumentElement.AppendChild(opponentModelElem);
        }

        #region Hand Range = f(TheirPosition, TheirStack, YourBet, TheirBet)

        /// <summary>
        /// Any exception gets the hand range for the previous step.
        /// 
        /// previousBet   villainBet
        /// --------------------------------
        ///  > stack        > stack   PushCall
        ///  > stack       <= stack   Call
        /// <= 1.0          > 1.0     Commit
        /// <= 1.0         <= 1.0     Call
        ///  > 1.0         <= 3.0     Call..Raise
        ///  > 1.0          > 3.0     Raise..Push
        /// <= 3.0          > 3.0     RaiseCall..RaisePush
        /// <= 3.0         <= 3.0     RaiseCall
        /// </summary>
        /// <param name="playerCount"></param>
        /// <param name="position"></param>
        /// <param name="effectiveStackBB"></param>
        /// <param name="previousBetBB"></param>
        /// <param name="villainBetBB"></param>
        /// <returns></returns>
        private double EstimateIncludeHandRange(int playerCount, Position position, double effectiveStackBB, double previousBetBB, double villainBetBB)
        {
            // The stack is clamped to the 1 to 16 BB bucket span, and both bets are capped at it;
            // with a 20 BB stack facing a 25 BB bet, all three become 16. This capping lets the
            // branches below test "bet equals stack" as an all-in.
            effectiveStackBB = effectiveStackBB < 1.0 ? 1.0 : effectiveStackBB > 16.0 ? 16.0 : effectiveStackBB;
            previousBetBB = previousBetBB < effectiveStackBB ? previousBetBB : effectiveStackBB;
            villainBetBB = villainBetBB < effectiveStackBB ? villainBetBB : effectiveStackBB;

            // Support for GUI tree traversal
            int effectiveStackBBMinimumIndex = EffectiveStackBBToMinimumIndex(effectiveStackBB);
            int effectiveStackBBMaximumIndex = EffectiveStackBBToMaximumIndex(effectiveStackBB);

            // default
            double includeHandRange = 0.1;
            double includeHandRange0 = 0.0;
            double includeHandRange1 = 0.0;

            // push or fold preflop
            if (1.0 >= effectiveStackBB)
            {
                // At 1 BB every voluntary action is all-in, so only the Push row applies.
                includeHandRange = EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, effectiveStackBB);
            }
            // min Raise..Push or small Raise-Call preflop
            else if (3.0 >= effectiveStackBB)
            {
                // Between 1 and 3 BB: with only the blind to call, a 1 BB call uses Call and
                // anything more uses Push. A previous bet between 1 BB and the stack is blended
                // from the results at 1 BB and at the full stack, and a previous bet equal to the
                // stack uses PushCall.
                if (1.0 >= previousBetBB)
                {
                    if (1.0 >= villainBetBB)
                    {
                        includeHandRange = EstimateIncludeHandRange(playerCount, position, OpponentAction.Call, effectiveStackBB);
                    }
                    else
                    {
                        includeHandRange = EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, effectiveStackBB);
                    }
                }
                else if (effectiveStackBB > previousBetBB)
                {
                    // Both recursive calls end in the branches just above, since previous bet 1.0
                    // takes the first case and a previous bet equal to the stack takes the
                    // PushCall case. With stack 3, previous 2 and villain bet 3, the anchors are
                    // Push and PushCall, and 2 BB sits halfway between the 1 BB and 3 BB anchors.
                    includeHandRange0 = EstimateIncludeHandRange(playerCount, position, effectiveStackBB, 1.0, villainBetBB);
                    includeHandRange1 = EstimateIncludeHandRange(playerCount, position, effectiveStackBB, effectiveStackBB, villainBetBB);
                    includeHandRange = MathUtil.ComputeLinearInterpolation(previousBetBB, 1.0, effectiveStackBB, includeHandRange0, includeHandRange1);
                }
                else
                {
                    includeHandRange = EstimateIncludeHandRange(playerCount, position, OpponentAction.PushCall, effectiveStackBB);
                }
            }
            // First to act
            else if (1.0 >= previousBetBB)
            {
                // Above 3 BB with nothing but the blind in front, the villain's own bet picks the
                // row: a call of 1 BB uses Call, up to 3 BB blends Call toward Raise, and larger
                // bets blend Raise toward Push at the full stack.
                if (1.0 >= villainBetBB)
                {
                    includeHandRange = EstimateIncludeHandRange(playerCount, position, OpponentAction.Call, effectiveStackBB);
                }
                else if (3.0 >= villainBetBB)
                {
                    // A 2 BB open sits halfway between the 1 BB Call anchor and the 3 BB Raise
                    // anchor.
                    includeHandRange0 = EstimateIncludeHandRange(playerCount, position, OpponentAction.Call, effectiveStackBB);
                    includeHandRange1 = EstimateIncludeHandRange(playerCount, position, OpponentAction.Raise, effectiveStackBB);
                    includeHandRange = MathUtil.ComputeLinearInterpolation(villainBetBB, 1.0, 3.0, includeHandRange0, includeHandRange1);
                }
                else
                {
                    // Bets between 3 BB and the stack move from the Raise row toward the Push row;
                    // a bet equal to the stack is a shove.
                    includeHandRange0 = EstimateIncludeHandRange(playerCount, position, OpponentAction.Raise, effectiveStackBB);
                    includeHandRange1 = EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, effectiveStackBB);
                    includeHandRange = MathUtil.ComputeLinearInterpolation(villainBetBB, 3.0, effectiveStackBB, includeHandRange0, includeHandRange1);
                }
            }
            else if (3.0 > previousBetBB)
            {
                // A previous raise strictly between 1 and 3 BB is blended from the answers at
                // exactly 1 and exactly 3 BB. Those recursive calls land in the first-to-act
                // branch and the following branch, so the recursion stops.
                includeHandRange0 = EstimateIncludeHandRange(playerCount, position, effectiveStackBB, 1.0, villainBetBB);
                includeHandRange1 = EstimateIncludeHandRange(playerCount, position, effectiveStackBB, 3.0, villainBetBB);
                includeHandRange = MathUtil.ComputeLinearInterpolation(previousBetBB, 1.0, 3.0, includeHandRange0, includeHandRange1);
            }
            else if (3.0 >= previousBetBB)
            {
                // Only a previous bet of exactly 3 BB reaches here. Calling it uses RaiseCall, and
                // re-raising blends RaiseCall toward RaisePush as the villain's bet grows to the
                // stack; RaisePush itself is always answered by the last-resort rules.
                if (3.0 >= villainBetBB)
                {
                    includeHandRange = EstimateIncludeHandRange(playerCount, position, OpponentAction.RaiseCall, effectiveStackBB);
                }
                else
                {
                    includeHandRange0 = EstimateIncludeHandRange(playerCount, position, OpponentAction.RaiseCall, effectiveStackBB);
                    includeHandRange1 = EstimateIncludeHandRange(playerCount, position, OpponentAction.RaisePush, effectiveStackBB);
                    includeHandRange = MathUtil.ComputeLinearInterpolation(villainBetBB, 3.0, effectiveStackBB, includeHandRange0, includeHandRange1);
                }
            }
            else if (effectiveStackBB > previousBetBB)
            {
                // A previous bet between 3 BB and the stack is blended from the answers at 3 BB
                // and at the full stack, which take the branches just above and just below.
                includeHandRange0 = EstimateIncludeHandRange(playerCount, position, effectiveStackBB, 3.0, villainBetBB);
                includeHandRange1 = EstimateIncludeHandRange(playerCount, position, effectiveStackBB, effectiveStackBB, villainBetBB);
                includeHandRange = MathUtil.ComputeLinearInterpolation(previousBetBB, 3.0, effectiveStackBB, includeHandRange0, includeHandRange1);
            }
            // overcall push or push preflop.
            else
            {
                // The previous bet has reached the capped stack, so the villain is calling an
                // all-in.
                includeHandRange = EstimateIncludeHandRange(playerCount, position, OpponentAction.PushCall, effectiveStackBB);
            }

            return includeHandRange;
        }

        /// <summary>
        /// Given a few characteristics of the villain, return the hand range this villain will include in the showdown.
        /// Adjust this model to the villain's effective stack. 
        /// The villain raises, calls, and opens a push range in accordance to his effective stack
        /// Given three stack sizes A, B, and C, such that A is 1 BB, B is 3 BB, and C is 6 BB,
        ///  effective stack C may raise into effective stack A or B.
        ///  effective stack B may raise into effective stack A or B.
        ///  effective stack A may only open for a push.
        ///  
        /// Effective stack is the deepest stack in the hand. GUI will need to devise an algo to correctly
        /// shade this value.
        /// </summary>
        /// <param name="playerCount"></param>
        /// <param name="position"></param>
        /// <param name="action"></param>
        /// <param name="effectiveStackBB"></param>
        /// <returns></returns>
        public double EstimateIncludeHandRange(int playerCount, Position position, OpponentAction action, double effectiveStackBB)
        {
            double includeHandRange;

            //
            // Coverage for Raise and RaiseX opponent actions
            //
            if (OpponentAction.Raise == action)
            {
                // Raise has no stored entries below 6 BB because IsAllowableAction rejects it
                // there. At 3 BB or less it is answered with Push, and between 3 and 6 BB it is
                // blended from Push at 3 BB to Raise at 6 BB; a 4.5 BB stack sits halfway.
                if (3 >= effectiveStackBB)
                {
                    return EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, effectiveStackBB);
                }
                else if (6 > effectiveStackBB)
                {
                    double handRange0 = EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, 3.0);
                    double handRange1 = EstimateIncludeHandRange(playerCount, position, OpponentAction.Raise, 6.0);
                    return MathUtil.ComputeLinearInterpolation(effectiveStackBB, 3.0, 6.0, handRange0, handRange1);
                }
            }

            //
            // No inference or psychology.
            //
            includeHandRange = 0.1;
            bool foundHandRange = false;
            // The minimum index is the largest bucket at or below the stack, and the maximum is
            // the next bucket up unless the stack is on a bucket. For 4.5 BB that gives indices 1
            // and 2 (3 and 6 BB); for 6.0 BB both are 2, and stacks below 1 BB map to index 0.
            int effectiveStackMinIndex = OpponentModel.RuleBasedOpponentModel.EffectiveStackBBToMinimumIndex(effectiveStackBB);
            int effectiveStackMaxIndex = OpponentModel.RuleBasedOpponentModel.EffectiveStackBBToMaximumIndex(effectiveStackBB);
            // The key for the lower bucket serves both the exact lookup and the lower end of the
            // interpolation.
            int key = ToKey(playerCount, position, action, effectiveStackMinIndex);

            // Exact Hit.
            if (effectiveStackMinIndex == effectiveStackMaxIndex)
            {
                // An exact bucket returns whatever is stored, including 0 or the -1 sentinel. Only
                // a missing key counts as not found and goes to the last-resort rules.
                foundHandRange = HandRanges.TryGetValue(key, out includeHandRange);
            }
            // Linear Interpolation.
            else
            {
                double actionHandRange0 = 0.0;
                double actionHandRange1 = 0.0;
                // The interpolation needs a positive value at the upper bucket; a missing, zero or
                // negative one falls to the last-resort rules.
                int key1 = ToKey(playerCount, position, action, effectiveStackMinIndex + 1);
                HandRanges.TryGetValue(key1, out actionHandRange1);
                if (0.0 < actionHandRange1)
                {
                    // Big-blind entries at 1 BB are never stored because IsAllowableAction rejects
                    // them, so the lower end is taken as 1.0. For example, a 2 BB big blind with
                    // 0.4 stored at 3 BB is blended between 1.0 at 1 BB and 0.4 at 3 BB.
                    if (Position.BigBlind == position && 0 == effectiveStackMinIndex)
                    {
                        actionHandRange0 = 1.0;
                    }
                    else
                    {
                        HandRanges.TryGetValue(key, out actionHandRange0);
                    }

                    if (0.0 < actionHandRange0)
                    {
                        // The bucket BB values bracket the stack, for example 3 and 6 for a 4.5 BB
                        // stack.
                        includeHandRange = MathUtil.ComputeLinearInterpolation(effectiveStackBB, EffectiveStackBB[effectiveStackMinIndex],
                            EffectiveStackBB[effectiveStackMinIndex + 1], actionHandRange0, actionHandRange1);
                        foundHandRange = true;
                    }
                }
            }
            
            // Last resort.
            if (!foundHandRange)
            {
                // Fallbacks are fixed numbers or averages of other rows, and every chain ends at
                // the constants for Call and Push, so the recursion terminates. With an empty
                // table, Call 0.3 and Push 0.2 give Raise 0.25, RaiseCall 0.225, PushCall 0.1 and
                // PushPushCall 0.05. Fold matches no case and keeps 0.0 from the failed exact
                // lookup, or 0.1 on the interpolation path.
                switch (action)
                {
                    case OpponentAction.Call:
                        includeHandRange = 0.3;
                        break;
                    case OpponentAction.Raise:
                        includeHandRange = 0.5 * (EstimateIncludeHandRange(playerCount, position, OpponentAction.Call, effectiveStackBB) + EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, effectiveStackBB));
                        break;
                    case OpponentAction.Push:
                        includeHandRange = 0.2;
                        break;
                    case OpponentAction.RaiseCall:
                        includeHandRange = 0.5 * (EstimateIncludeHandRange(playerCount, position, OpponentAction.Raise, effectiveStackBB) + EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, effectiveStackBB));
                        break;
                    case OpponentAction.RaiseRaise:
                        includeHandRange = EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, effectiveStackBB);
                        break;
                    case OpponentAction.RaisePush:
                        includeHandRange = 0.5 * (EstimateIncludeHandRange(playerCount, position, OpponentAction.RaiseRaise, effectiveStackBB) + EstimateIncludeHandRange(playerCount, position, OpponentAction.PushCall, effectiveStackBB));
                        break;
                    case OpponentAction.PushCall:
                        includeHandRange = 0.5 * EstimateIncludeHandRange(playerCount, position, OpponentAction.Push, effectiveStackBB);
                        break;
                    case OpponentAction.PushPushCall:
                        includeHandRange = 0.5 * EstimateIncludeHandRange(playerCount, position, OpponentAction.PushCall, effectiveStackBB);
                        break;
                }
            }

            return includeHandRange;
        }

        private double EstimateOvercallHandRange(int playerCount, Position position, double effectiveStackBB)
        {
            // An overcall of two all-ins always uses the PushPushCall row for the villain's stack.
            return EstimateIncludeHandRange(playerCount, position, OpponentAction.PushPushCall, effectiveStackBB);
        }

        public static List<Position> GetAllowablePositions(int playerCount)
        {
            // Two players have only the blinds, three add the button, and four or more add Early,
            // a single row shared by every seat before the button.
            List<Position> positions = new List<Position>();
            if (3 < playerCount)
            {
                positions.Add(Position.Early);
            }
            if (2 < playerCount)
            {
                positions.Add(Position.Button);
            }
            positions.Add(Position.SmallBlind);
            positions.Add(Position.BigBlind);
            return positions;
        }

        public static List<OpponentAction> GetAllowableOpponentActions(int playerCount)
        {
            // Position-independent list: the five two-player actions plus PushPushCall once a
            // third player exists to make a second all-in possible.
            List<OpponentAction> actions = new List<OpponentAction>();
            actions.Add(OpponentAction.Call);
            actions.Add(OpponentAction.Raise);
            actions.Add(OpponentAction.Push);
            actions.Add(OpponentAction.RaiseCall);
            actions.Add(OpponentAction.PushCall);
            if (2 < playerCount)
            {
                actions.Add(OpponentAction.PushPushCall);
            }
            return actions;
        }

        public static List<OpponentAction> GetAllowableOpponentActions(int playerCount, Position position)
        {
            // Raise and Push are always listed, and every position but the big blind can also
            // Call. Multi-way actions need enough seats before the villain for GetHandDescription
            // to place the earlier raise or pushes: RaiseCall and PushCall need one earlier seat,
            // PushPushCall two. For example, a Button villain at index playerCount - 3 gets
            // PushPushCall only from 5 players.
            List<OpponentAction> actions = new List<OpponentAction>();
            actions.Add(OpponentAction.Raise);
            actions.Add(OpponentAction.Push);
            switch (position)
            {
                case Position.Early:
                    actions.Add(OpponentAction.Call);
                    if (4 < playerCount)
                    {
                        actions.Add(OpponentAction.RaiseCall);
                        actions.Add(OpponentAction.PushCall);
                        if (5 < playerCount)
                        {
                            actions.Add(OpponentAction.PushPushCall);
                        }
                    }
                    break;
                case Position.Button:
                    actions.Add(OpponentAction.Call);
                    if (3 < playerCount)
                    {
                        actions.Add(OpponentAction.RaiseCall);
                        actions.Add(OpponentAction.PushCall);
                        if (4 < playerCount)
                        {
                            actions.Add(OpponentAction.PushPushCall);
                        }
                    }
                    break;
                case Position.SmallBlind:
                    actions.Add(OpponentAction.Call);
                    if (2 < playerCount)
                    {
                        actions.Add(OpponentAction.RaiseCall);
                        actions.Add(OpponentAction.PushCall);
                        if (3 < playerCount)
                        {
                            actions.Add(OpponentAction.PushPushCall);
                        }
                    }
                    break;
                case Position.BigBlind:
                    actions.Add(OpponentAction.RaiseCall);
                    actions.Add(OpponentAction.PushCall);
                    if (2 < playerCount)
                    {
                        actions.Add(OpponentAction.PushPushCall);
                    }
                    break;
            }
            return actions;
        }

        public static bool IsAllowableAction(Position position, OpponentAction action, int effectiveStackBB)
        {
            // Returns false for every action by the big blind at 1 BB. Otherwise Call needs more
            // than 1 BB and Raise or RaiseCall more than 5 BB, which leaves only the 6, 11 and 16
            // BB buckets; every other action is allowed at any stack.
            bool isAllowable = true;
            if (Position.BigBlind == position && 1 >= effectiveStackBB)
            {
                // Big blind has a closed action when effective stack is 1 BB.
                isAllowable = false;
            }
            else
            {
                switch (action)
                {
                    case OpponentAction.Call:
                        isAllowable = 1 < effectiveStackBB;
                        break;
                    case OpponentAction.Raise:      // fall through
                    case OpponentAction.RaiseCall:
                        isAllowable = 5 < effectiveStackBB;
                        break;
                }
            }
            return isAllowable;
        }

        public static int ToKey(int playerCount, Position position, OpponentAction action, int effectiveStackIndex)
        {
            // Player count sits above bit 24, position in bits 16 to 23, action in bits 8 to 15
            // and the stack index in the low byte. For example 6 players, Button (2), Push (3) and
            // index 2 give 0x06020302, which is 100795138.
            return (playerCount << 24) | ((int)position << 16) | ((int)action << 8) | effectiveStackIndex;
        }

        public static int ToKey(IGame game, int playerIndex)
        {
            // Classifies a live seat for the empirical aggregation: the stack is rounded to the
            // nearest bucket and the action comes from the bets in front of the seat.
            double effectiveStackBB = ToEffectiveStackBB(game, playerIndex);
            int stackBBIndex = OpponentModel.RuleBasedOpponentModel.EffectiveStackBBToNearestIndex(effectiveStackBB);
            return ToKey(ToPlayerCount(game), ToPosition(game, playerIndex), ToOpponentAction(game, playerIndex), stackBBIndex);
        }

        public static void FromKey(int key, out int playerCount, out Position position, out OpponentAction action, out int effectiveStackBB)
        {
            // Reverses ToKey, except that the last output is the bucket's BB value rather than its
            // index, so index 2 comes back as 6.
            playerCount = key >> 24;
            position = (Position)((key >> 16) & 0xFF);
            action = (OpponentAction)((key >> 8) & 0xFF);
            effectiveStackBB = EffectiveStackBB[key & 0xFF];
        }

        private static int ToPlayerCount(IGame game)
        {
            // Tables larger than six share the 6-player rows; smaller counts are returned
            // unchanged.
            if (OpponentModel.RuleBasedOpponentModel.MAXIMUM_PLAYER_COUNT < game.IPlayers.Count)
            {
                return OpponentModel.RuleBasedOpponentModel.MAXIMUM_PLAYER_COUNT;
            }
            return game.IPlayers.Count;
        }

        private static Position ToPosition(IGame game, int playerIndex)
        {
            // Seats are read from the end of the list: the last player is the big blind, then the
            // small blind, then the button, and every earlier seat is Early. IPlayers must
            // therefore be in preflop acting order with the blinds last; in a 2-player game index
            // 0 is the small blind.
            if (game.IPlayers.Count - 1 == playerIndex)
            {
                return Position.BigBlind;
            }
            else if (game.IPlayers.Count - 2 == playerIndex)
            {
                return Position.SmallBlind;
            }
            else if (game.IPlayers.Count - 3 == playerIndex)
            {
                return Position.Button;
            }
            return Position.Early;
        }

        private static OpponentAction ToOpponentAction(IGame game, int villainIndex)
        {
            // The largest bet among seats before the villain is the bet the villain faces.
            int maxPreviousBet = 0;

            // Find out if this villain is next to act after an open preflop raise, all-in, or a raise-call.
            for (int i = 0; i < villainIndex; i++)
            {
                if (maxPreviousBet < game.IPlayers[i].FirstBet)
                {
                    maxPreviousBet = game.IPlayers[i].FirstBet;
                }
            }
            IPlayer villain          = game.IPlayers[villainIndex];
            double effectiveStackBB  = ToEffectiveStackBB(game, villainIndex);
            // Bets are rounded to the nearest whole big blind by adding half a blind before
            // integer division; 250 with BigBlind 100 gives 350 / 100 = 3 BB.
            int maxPreviousBetBB     = (maxPreviousBet + game.BigBlind / 2) / game.BigBlind;
            int villainBetBB         = (villain.FirstBet + game.BigBlind / 2) / game.BigBlind;
            return ToOpponentAction(effectiveStackBB, maxPreviousBetBB, villainBetBB);
        }

        /// <summary>
        /// If the hero raises, what action does the villain take? Fold, Call, or Push combined with 16 or less effective stack BB.
        /// </summary>
        /// <param name="effectiveStackBB"></param>
        /// <param name="maxPreviousBetBB"></param>
        /// <param name="heroBetBB"></param>
        /// <returns></returns>
        private static OpponentAction ToOpponentAction(double effectiveStackBB, int maxPreviousBetBB, int heroBetBB)
        {
            //
            // Explanation: Which push or fold range does the villain use is based on the Action the villain faces.
            //  Action                 Use Push Range
            //  ------                 --------------
            //  Villain Big Blind      (maxPreviousBetBB <= heroBetBB)
            //  Villain Pushes         (maxPreviousBetBB  > heroBetBB)
            //  Villain Raise Pushes   (maxPreviousBetBB  > heroBetBB)
            //  Villain Raise Calls    (maxPreviousBetBB <= heroBetBB)
            //  Villain RaiseX Calls   (maxPreviousBetBB <= heroBetBB)
            //  Villain Call Pushes    (maxPreviousBetBB  > heroBetBB)
            //  Villain Open Raises    (maxPreviousBetBB is 1.0 and heroBetBB > 0.0)
            //

            OpponentAction opponentAction = OpponentAction.Fold;
            // Checked in order: a prior bet above half the stack means calling an all-in (PushCall
            // if matched, else Fold). A prior bet above 1 BB gives Push when re-raised and
            // RaiseCall otherwise. With only the blind in front, a bet above half the stack is
            // Push, above 1 BB Raise, and 1 BB Call. For example, stack 10, prior 3 and villain 3
            // give RaiseCall; stack 10, prior 1 and villain 6 give Push.
            if (2 * maxPreviousBetBB > effectiveStackBB)
            {
                if (maxPreviousBetBB <= heroBetBB)
                {
                    opponentAction = OpponentAction.PushCall;
                }
            }
            else if (1 < maxPreviousBetBB)
            {
                if (maxPreviousBetBB < heroBetBB)
                {
                    opponentAction = OpponentAction.Push;
                }
                else
                {
                    opponentAction = OpponentAction.RaiseCall;
                }
            }
            else if (2 * heroBetBB > effectiveStackBB)
            {
                opponentAction = OpponentAction.Push;
            }
            else if (1 < heroBetBB)
            {
                opponentAction = OpponentAction.Raise;
            }
            else if (0 < heroBetBB)
            {
                opponentAction = OpponentAction.Call;
            }
            return opponentAction;
        }

        /// <summary>
        /// Test if the villain may overcall a push.
        /// </summary>
        /// <param name="game"></param>
        /// <param name="villainIndex"></param>
        /// <returns></returns>
        private static bool IsCallingTwoPushes(IGame game, int villainIndex)
        {
            // Keeps the two largest earlier bets, and equal bets count twice: bets of 500 and 500
            // leave both trackers at 500.
            int maxBet0 = 0;  // highest bet preceding villain
            int maxBet1 = 0;  // second highest bet preceding villain 
            for (int i = 0; i < villainIndex; i++)
            {
                if (maxBet0 < game.IPlayers[i].FirstBet)
                {
                    maxBet1 = maxBet0;
                    maxBet0 = game.IPlayers[i].FirstBet;
                }
                else if (maxBet1 < game.IPlayers[i].FirstBet)
                {
                    maxBet1 = game.IPlayers[i].FirstBet;
                }
            }

            double effectiveStackBB = ToEffectiveStackBB(game, villainIndex);
            // Integer division happens before the comparison. With a second-largest bet of 300,
            // BigBlind 100 and a 10 BB stack, 12 > 10 means an overcall; at 20 BB it is not. With
            // fewer than two earlier bettors the left side is 0, and the effective stack is always
            // positive, so the result is false.
            return (4 * maxBet1 / game.BigBlind > effectiveStackBB);
        }

        private static double GetPreviousBetBB(IGame game, int villainIndex)
        {
            // Only seats before the villain count, so a blind seated after the villain is not part
            // of the bet faced.
            int previousBet = 0; // highest bet prior to villain amount ($)
            for (int i = 0; i < villainIndex; i++)
            {
                if (previousBet < game.IPlayers[i].FirstBet)
                {
                    previousBet = game.IPlayers[i].FirstBet;
                }
            }
            return ToBigBlinds(previousBet, game.BigBlind);
        }

        private static double ToBigBlinds(int amount, int bigBlind)
        {
            return (double)amount / (double)bigBlind;
        }

        private static int EffectiveStackBBToNearestIndex(double effectiveStackBB)
        {
            // Picks the first bucket whose midpoint with the next bucket is at or above the stack,
            // with ties going down. 4.5 BB maps to index 1 (3 BB), 8.6 BB to index 3 (11 BB), and
            // anything above 13.5 BB to index 4.
            int index = 0;
            for (; index < EffectiveStackBB.Length - 1; index++)
            {
                if (effectiveStackBB <= 0.5 * (EffectiveStackBB[index] + EffectiveStackBB[index + 1]))
                {
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Maps the opponent's stack to a hand range. For example, if the effective stack is 4.5 BB, return 3 BB.
        /// </summary>
        /// <param name="effectiveStackBB"></param>
        /// <returns></returns>
        private static int EffectiveStackBBToMinimumIndex(double effectiveStackBB)
        {
            // Scans from the top bucket down and stops at the first bucket not above the stack;
            // stacks below 1 BB end at index 0.
            int index = EffectiveStackBB.Length - 1;  // Last index
            for (; 0 < index; index--)
            {
                if (effectiveStackBB >= EffectiveStackBB[index])
                {
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Maps the opponent's stack to a hand range. For example, if the effective stack is 4.5 BB, return 6 BB.
        /// </summary>
        /// <param name="effectiveStackBB"></param>
        /// <returns></returns>
        private static int EffectiveStackBBToMaximumIndex(double effectiveStackBB)
        {
            int index = EffectiveStackBBToMinimumIndex(effectiveStackBB);
            // The small tolerance lets a stack that is numerically just above a bucket count as an
            // exact hit. A stack beyond 16 BB stays on the top bucket because there is no higher
            // one to blend toward.
            if (effectiveStackBB <= EffectiveStackBB[index] + 0.0001)
            {
                return index;
            }
            if (EffectiveStackBB.Length - 1 <= index)
            {
                return index;
            }
            return index + 1;
        }

        private static double ToEffectiveStackBB(IGame game, int playerIndex)
        {
            // The deepest stack that still matters is taken from every player after the villain,
            // folded or not, plus earlier players who put chips in. Earlier players who folded are
            // ignored.
            int maxPlayerStack = 0;
            bool isAfterHero = false;
            for (int i = 0; i < game.IPlayers.Count; i++)
            {
                if (isAfterHero)
                {
                    if (maxPlayerStack < game.IPlayers[i].Stack)
                    {
                        maxPlayerStack = game.IPlayers[i].Stack;
                    }
                }
                else if (i == playerIndex)
                {
                    isAfterHero = true;
                }
                else if (0 < game.IPlayers[i].FirstBet)
                {
                    if (maxPlayerStack < game.IPlayers[i].Stack)
                    {
                        maxPlayerStack = game.IPlayers[i].Stack;
                    }
                }
            }

            // The villain's own stack caps the result. With stacks of 2000 (folded), 800 (bet),
            // the villain's 1500 and 3000 after, and BigBlind 100, the deepest is 3000 and the
            // result is 1500 chips, 15 BB.
            double chips = maxPlayerStack < game.IPlayers[playerIndex].Stack ? maxPlayerStack : game.IPlayers[playerIndex].Stack;
            double effectiveStackBB = ToBigBlinds((int)chips, game.BigBlind);  // truncate
            // Zero, negative or NaN results become 1 BB. This happens, for example, when the
            // villain is last and nobody before him bet, so callers never receive a non-positive
            // stack.
            if (!(0.0 < effectiveStackBB))
            {
                return 1.0;
            }
            return effectiveStackBB;
        }

        private bool TryParsePosition(string positionString, out Position position)
        {
            // Matching is exact and case-sensitive against the enum names that Save writes; None
            // means no match.
            position = Position.None;
            if (Position.Early.ToString() == positionString)
            {
                position = Position.Early;
            }
            else if (Position.Button.ToString() == positionString)
            {
                position = Position.Button;
            }
            else if (Position.SmallBlind.ToString() == positionString)
            {
                position = Position.SmallBlind;
            }
            else if (Position.BigBlind.ToString() == positionString)
            {
                position = Position.BigBlind;
            }
            return Position.None != position;
        }

        private bool TryParseOpponentAction(string actionString, out OpponentAction action)
        {
            // Only the six table actions are accepted, so XML rows named Fold, RaiseRaise or
            // RaisePush are skipped by Load.
            action = OpponentAction.Fold;
            if (OpponentAction.Call.ToString() == actionString)
            {
                action = OpponentAction.Call;
            }
            else if (OpponentAction.Raise.ToString() == actionString)
            {
                action = OpponentAction.Raise;
            }
            else if (OpponentAction.Push.ToString() == actionString)
            {
                action = OpponentAction.Push;
            }
            else if (OpponentAction.RaiseCall.ToString() == actionString)
            {
                action = OpponentAction.RaiseCall;
            }
            else if (OpponentAction.PushCall.ToString() == actionString)
            {
                action = OpponentAction.PushCall;
            }
            else if (OpponentAction.PushPushCall.ToString() == actionString)
            {
                action = OpponentAction.PushPushCall;
            }
            return OpponentAction.Fold != action;
        }
        #endregion

        /// <summary>
        /// This method creams the existing hand range values and creates a new set of initial values.
        /// </summary>
        public static void CreateDefaultModel()
        {
            // The private constructor fixes STT_Full, so the written model covers 2 to 6 players;
            // SaveToAverageModel replaces whatever file is at its target.
            OpponentModel.RuleBasedOpponentModel opponentModel = new OpponentModel.RuleBasedOpponentModel("DefaultRuleBasedOpponentModel");
            opponentModel.InitializeFromDefaultValues();
            opponentModel.SaveToAverageModel();
        }

        #region Load Empirical Opponent Model Database
        private void InitializeFromEmpiricalOpponentModel()
        {
            // Reuses an existing table, so keys not produced from the database keep their previous
            // values.
            if (null == _handRanges)
            {
                _handRanges = new Dictionary<int, double>();
            }
            _handRangeSummations = new Dictionary<int, Summation>();

            try
            {
                // For each stack combination in the empirical database, the per-seat stacks are
                // decoded into a pseudo-game, and each recorded betting pattern for that
                // combination is applied as FirstBet values.
                System.Collections.ArrayList stackIDs = EmpiricalOpponentModel.Database.GetStackIDs();

                int progress = 0;
                for (int i = 0; i < stackIDs.Count; i++)
                {
                    uint stackID = uint.Parse(stackIDs[i].ToString());
                    int playerCount = EmpiricalOpponentModel.GetValueCount(stackID);
                    int[] stacksBB = new int[playerCount];
                    for (int j = 0; j < playerCount; j++)
                    {
                        stacksBB[j] = EmpiricalOpponentModel.ToStackBB(stackID, j);
                    }

                    // A single game object per stack combination is reused for all its betting
                    // patterns; SetActions overwrites every seat's FirstBet each time.
                    EOMGame game = CreateGame(stacksBB);
                    Dictionary<uint, int> rangeIDs = EmpiricalOpponentModel.Database.QueryHandRanges(stackID);
                    foreach (uint key in rangeIDs.Keys)
                    {
                        int[] actionsBB = new int[playerCount];
                        for (int j = 0; j < playerCount; j++)
                        {
                            actionsBB[j] = EmpiricalOpponentModel.ToBetBB(key, j);
                        }
                        // The same range value is then added under the key of every seat, each
                        // classified by its own position, stack bucket and action.
                        SetActions(game, actionsBB);

                        for (int j = 0; j < playerCount; j++)
                        {
                            game.HeroIndex = j;
                            int validKey = OpponentModel.RuleBasedOpponentModel.ToKey(game, j);
                            AddHandRange(validKey, rangeIDs[key]);
                        }
                    }
                    // Progress is an integer percentage and is printed only when it increases.
                    int newProgress = (100 * i) / stackIDs.Count;
                    if (progress < newProgress)
                    {
                        progress = newProgress;
                        Console.WriteLine("Done: " + progress);
                    }
                }

                // Compute averages
                foreach (int key in _handRangeSummations.Keys)
                {
                    // The separate summation dictionary is enumerated while HandRanges is written,
                    // so the loop is not disturbed; the average is Sum / Count / 255.
                    HandRanges[key] = _handRangeSummations[key].AverageHandRange;
                }

                // Fill-in missing test cases
                CheckForZeroValues();
            }
            catch (Exception ex)
            {
                // On any exception the message is printed and averaging and gap filling are
                // skipped, so the table keeps whatever state it had.
                Console.WriteLine(ex.Message);
            }
        }

        private void InitializeFromInvalidValues()
        {
            // Existing entries outside the allowable set are kept; only allowable keys are
            // overwritten with -1.
            if (null == _handRanges)
            {
                _handRanges = new Dictionary<int, double>();
            }

            // Walks player count, position, action and stack bucket in the same nesting as Save
            // and CheckForZeroValues, so all three cover the same keys.
            for (int playerCount = MinimumPlayerCount; playerCount <= MaximumPlayerCount; playerCount++)
            {
                List<Position> allowablePositions = GetAllowablePositions(playerCount);
                foreach (Position position in allowablePositions)
                {
                    List<OpponentAction> allowableActions = GetAllowableOpponentActions(playerCount, position);
                    foreach (OpponentAction action in allowableActions)
                    {
                        for (int i = 0; i < EffectiveStackBB.Length; i++)
                        {
                            if (IsAllowableAction(position, action, EffectiveStackBB[i]))
                            {
                                int key = ToKey(playerCount, position, action, i);
                                // The sentinel makes IsValid false until every one of these keys
                                // holds a real value.
                                HandRanges[key] = OpponentModel.RuleBasedOpponentModel.InvalidHandRange;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Iterative programming.
        /// </summary>
        private void InitializeFromDefaultValues()
        {
            // Fills each allowable key with the product of the four lookup tables. Unlike the
            // invalid-values pass it does not create the dictionary itself but relies on the
            // HandRanges getter.
            for (int playerCount = MinimumPlayerCount; playerCount <= MaximumPlayerCount; playerCount++)
            {
                List<Position> allowablePositions = GetAllowablePositions(playerCount);
                foreach (Position position in allowablePositions)
                {
                    List<OpponentAction> allowableActions = GetAllowableOpponentActions(playerCount, position);
                    foreach (OpponentAction action in allowableActions)
                    {
                        for (int i = 0; i < EffectiveStackBB.Length; i++)
                        {
                            if (IsAllowableAction(position, action, EffectiveStackBB[i]))
                            {
                                int key = ToKey(playerCount, position, action, i);
                                int hack_playerCount;
                                Position hack_position = Position.None;
                                OpponentAction hack_action = OpponentAction.Fold;
                                int hack_effectiveStackBB = 0;
                                FromKey(key, out hack_playerCount, out hack_position, out hack_action, out hack_effectiveStackBB);
                                // For example 11 BB, 6 players, Early and Raise give 0.15 * 0.8 *
                                // 0.8 * 1.3 = 0.1248, and 16 BB, 6 players, Early and PushPushCall
                                // give 0.10 * 0.8 * 0.8 * 0.2 = 0.0128.
                                double handRange = _effectiveStackOpenPushHandRanges[EffectiveStackBB[i]] * _playerCountAdjustment[playerCount] * _positionAdjustment[position] * _actionAdjustment[action];
                                // Results are clamped to the 0.005 to 1.0 range, so large products
                                // like 2.016 become 1.0.
                                HandRanges[key] = handRange < 0.005 ? 0.005 : handRange > 1.0 ? 1.0 : handRange;
                            }
                            else
                            {
                                Console.WriteLine();
                            }
                        }
                    }
                }
            }

            // Fill-in missing test cases
            CheckForZeroValues();
        }

        /// <summary>
        /// Create specific hand ranges files to help with the concept of a rechability function.
        /// </summary>
        private void InitializeFromDebugValues()
        {
            // Unlike the other initialisers, no IsAllowableAction filter is applied, so keys are
            // also written for combinations the other methods never store, such as Raise at 1 BB.
            if (null == _handRanges)
            {
                _handRanges = new Dictionary<int, double>();
            }

            for (int playerCount = MinimumPlayerCount; playerCount <= MaximumPlayerCount; playerCount++)
            {
                List<Position> allowablePositions = GetAllowablePositions(playerCount);
                foreach (Position position in allowablePositions)
                {
                    List<OpponentAction> allowableActions = GetAllowableOpponentActions(playerCount, position);
                    foreach (OpponentAction action in allowableActions)
                    {
                        for (int i = 0; i < EffectiveStackBB.Length; i++)
                        {
                            int key = ToKey(playerCount, position, action, i);

                            // Common hand range for all stack sizes.
                            double handRange = 0.0;

                            // The value depends only on position: 0.25 Early, 0.50 Button, 0.75
                            // small blind and 1.00 big blind, the same for every stack and action.
                            switch (position)
                            {
                                case Position.Early:
                                    handRange = 0.25;
                                    break;
                                case Position.Button:
                                    handRange = 0.50;
                                    break;
                                case Position.SmallBlind:
                                    handRange = 0.75;
                                    break;
                                case Position.BigBlind:
                                    handRange = 1.00;
                                    break;
                            }

                            HandRanges[key] = handRange < 0.005 ? 0.005 : handRange > 1.0 ? 1.0 : handRange;
                        }
                    }
                }
            }

            // Fill-in missing test cases
            CheckForZeroValues();
        }
        
        private void AddHandRange(int key, int handRange)
        {
            // TryGetValue hands back a copy of the struct; the first sample sets Count 1 and Min,
            // Max and Sum all to the value.
            Summation summation;
            if (_handRangeSummations.TryGetValue(key, out summation))
            {
                ++summation.Count;
                summation.Sum += handRange;
                if (summation.Min > handRange)
                {
                    summation.Min = handRange;
                }
                if (summation.Max < handRange)
                {
                    summation.Max = handRange;
                }
            }
            else
            {
                summation = new Summation();
                summation.Count = 1;
                summation.Min = handRange;
                summation.Max = handRange;
                summation.Sum = handRange;
            }
            // Writing the copy back is required because Summation is a value type; without it the
            // updated count and sum would be lost.
            _handRangeSummations[key] = summation;
        }

        private EOMGame CreateGame(int[] stacksBB)
        {
            // Each stack becomes one seat named by index, with FirstBet left at 0 until SetActions
            // runs.
            EOMGame game = new EOMGame(0, 0, 1, 0, 0);
            for (int i = 0; i < stacksBB.Length; i++)
            {
                game.IPlayers.Add(new EOMPlayer(game, "Player" + i.ToString(), stacksBB[i], 0, 0, String.Empty));
            }
            return game;
        }

        private void SetActions(IGame game, int[] actionsBB)
        {
            for (int i = 0; i < game.IPlayers.Count; i++)
            {
                // actionsBB must have at least one entry per player, in the same seat order as the
                // stacks.
                game.IPlayers[i].FirstBet= actionsBB[i];
            }
        }

        /// <summary>
        /// After loading from empirical hand database with hand ranges, fill-in missing test cases.
        /// </summary>
        private void CheckForZeroValues()
        {
            // Any allowable key that is missing, zero, negative or below 0.0001 is filled from
            // neighbouring buckets of the same player count, position and action. Buckets are
            // visited in ascending order, so a lower bucket filled earlier in the pass can feed
            // the next one.
            for (int playerCount = MinimumPlayerCount; playerCount <= MaximumPlayerCount; playerCount++)
            {
                List<Position> allowablePositions = GetAllowablePositions(playerCount);
                foreach (Position position in allowablePositions)
                {
                    List<OpponentAction> allowableActions = GetAllowableOpponentActions(playerCount, position);
                    foreach (OpponentAction action in allowableActions)
                    {
                        for (int i = 0; i < EffectiveStackBB.Length; i++)
                        {
                            if (!IsAllowableAction(position, action, EffectiveStackBB[i]))
                            {
                                continue;
                            }

                            // The -1 sentinel falls under the 0.0001 test below, so every unfilled
                            // seed is treated as missing.
                            int key                 = ToKey(playerCount, position, action, i);
                            double handRange        = 0.0;
                            if (!HandRanges.TryGetValue(key, out handRange) || 0.0001 > handRange)
                            {
                                // Push-push-call ranges come from a fixed baseline.
                                if (OpponentAction.PushPushCall == action)
                                {
                                    // The baseline depends on the stack index only, for example
                                    // index 2 (6 BB) gives 0.05.
                                    handRange = GetPushPushCallHandRange(i);
                                }
                                // Hardest case to satisfy: The smallest stack size may not always be available.
                                else if (0 == i)
                                {
                                    // For the smallest bucket the next bucket is tried first; a
                                    // missing key leaves handRange at 0, which sends the code on
                                    // to the bucket after that.
                                    int newKey = ToKey(playerCount, position, action, i + 1);
                                    if (HandRanges.TryGetValue(newKey, out handRange))
                                    {
                                        ;
                                    }
                                    // If the 3 BB value is also unusable, the 6 BB value is taken
                                    // as is; a missing one becomes 0.10, and a -1 there is
                                    // replaced by the 0.1 default below.
                                    if (0.0001 >= handRange)
                                    {
                                        newKey = ToKey(playerCount, position, action, i + 2);
                                        if (HandRanges.TryGetValue(newKey, out handRange))
                                        {
                                            ;
                                        }
                                        else
                                        {
                                            handRange = 0.10;
                                        }
                                    }
                                }
                                // Big stacks.
                                else if (EffectiveStackBB.Length - 1 == i)
                                {
                                    // The top bucket copies the one below it, which this pass has
                                    // already visited.
                                    int newKey = ToKey(playerCount, position, action, i - 1);
                                    if (HandRanges.TryGetValue(newKey, out handRange))
                                    {
                                        ;
                                    }
                                    else
                                    {
                                        handRange = 0.10;
                                    }
                                }
                                // 3-6-11
                                else
                                {
                                    // A middle bucket takes the average of positive neighbours,
                                    // for example 0.2 and 0.1 give 0.15, or the single positive
                                    // neighbour; with neither, it gets the 0.1 default below.
                                    int belowKey = ToKey(playerCount, position, action, i - 1);
                                    double belowHandRange = 0.0;
                                    HandRanges.TryGetValue(belowKey, out belowHandRange);

                                    int upperKey = ToKey(playerCount, position, action, i + 1);
                                    double upperHandRange = 0.0;
                                    HandRanges.TryGetValue(upperKey, out upperHandRange);
                                    
                                    // Negative neighbours such as the -1 sentinel count as
                                    // unusable here.
                                    if (0.0 < belowHandRange)
                                    {
                                        if (0.0 < upperHandRange)
                                        {
                                            handRange = 0.5 * (belowHandRange + upperHandRange);
                                        }
                                        else
                                        {
                                            handRange = belowHandRange;
                                        }
                                    }
                                    else if (0.0 < upperHandRange)
                                    {
                                        handRange = upperHandRange;
                                    }
                                }
                            }
                            // Catches every path that still ended at or below the threshold,
                            // including sentinels copied from a neighbour.
                            if (0.0001 >= handRange)
                            {
                                handRange = 0.1; // default to ten percent
                            }

                            // Every allowable key now holds a value above 0.0001, so IsValid
                            // becomes true for that range of keys.
                            HandRanges[key] = handRange;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Instead of loading every single push-push-call combination, we define a baseline
        /// per effective stack index.
        /// </summary>
        /// <param name="stackIndex"></param>
        /// <returns></returns>
        private double GetPushPushCallHandRange(int stackIndex)
        {
            // Indices 0 to 4 match the 1, 3, 6, 11 and 16 BB buckets; shorter stacks call two
            // all-ins with wider ranges.
            double handRange = OpponentModel.RuleBasedOpponentModel.InvalidHandRange;
            switch (stackIndex)
            {
                case 0:
                    handRange = 0.20;
                    break;
                case 1:
                    handRange = 0.10;
                    break;
                case 2:
                    handRange = 0.05;
                    break;
                case 3:
                    handRange = 0.03;
                    break;
                case 4:
                    handRange = 0.02;
                    break;
                case 5:
                    handRange = 0.01;
                    break;
                default:
                    handRange = 0.02;
                    break;
            }
            return handRange;
        }

        #region Hand description methods
        public List<PlayerInfo> GetHandDescription(int key)
        {
            //
            // GUI Service support for the game tree UI element.
            //

            // Construct dictionary lazily.
            if (null == _handDescriptions)
            {
                // Created on first call so models that never show sample hands do not allocate it.
                _handDescriptions = new Dictionary<int, List<PlayerInfo>>();
            }

            // Find hand description for key.
            List<PlayerInfo> hand = null;
            // A cached hand is returned unchanged, so repeated requests for one key show the same
            // random seats and stacks.
            if (!_handDescriptions.TryGetValue(key, out hand))
            {
                // Unpack the bits.
                int playerCount = 0;
                Position position = Position.None;
                OpponentAction action = OpponentAction.Fold;
                int effectiveStackBB = 0; 
                FromKey(key, out playerCount, out position, out action, out effectiveStackBB);

                // Select index for the villain.
                int villainIndex = 0;
                // Blind and button seats sit at fixed offsets from the end of the table. Early
                // seats are drawn at random from the first seat to the one four from the end,
                // starting later when earlier seats must hold a raise or one or two pushes.
                switch (position)
                {
                    case Position.BigBlind:
                        villainIndex = playerCount - 1;
                        break;
                    case Position.SmallBlind:
                        villainIndex = playerCount - 2;
                        break;
                    case Position.Button:
                        villainIndex = playerCount - 3;
                        break;
                    case Position.Early:
                        // lowIndex leaves room before the villain for one earlier raise or push
                        // (index 1) or for two pushes (index 2).
                        int lowIndex = 0;
                        if (OpponentAction.PushCall == action || OpponentAction.RaiseCall == action)
                        {
                            lowIndex = 1;
                        }
                        else if (OpponentAction.PushPushCall == action)
                        {
                            lowIndex = 2;
                        }
                        int highIndex = playerCount - 4;
                        // Random.Next excludes its upper bound, hence the +1 to allow the last
                        // Early seat.
                        villainIndex = _random.Next(lowIndex, highIndex + 1);
                        break;
                }

                // Create the opponent model's pseudo-game
                int[] stackSizes = GetStacks(playerCount, villainIndex, effectiveStackBB);
                // Only seats up to the villain get action text; later seats get an empty string
                // when the list is built below.
                string[] actionSequences = GetActions(playerCount, stackSizes, villainIndex, position, action, effectiveStackBB);

                // Construct the hand.
                hand = new List<PlayerInfo>();
                for (int i = 0; i < playerCount; i++)
                {
                    string name = i == villainIndex ? Localization.Resources.GetString("HandRangeSurvey_Villain") : GetName(i, playerCount);
                    // actionSequences has villainIndex + 1 entries, so every seat after the
                    // villain takes the empty-action branch.
                    if (i < actionSequences.Length)
                    {
                        hand.Add(new PlayerInfo(name, stackSizes[i], actionSequences[i]));
                    }
                    else
                    {
                        hand.Add(new PlayerInfo(name, stackSizes[i], String.Empty));
                    }
                }
                // The villain's label comes from the localised resources instead of a seat name.
                _handDescriptions[key] = hand;
            }
            return hand;
        }

        public string GetName(int playerIndex, int playerCount)
        {
            string name;
            // Seats are named by distance from the end: last is big blind, then small blind, then
            // button, and the rest are UTG or UTG plus their index, so seat 2 of 6 is UTG+2.
            switch (playerCount - playerIndex)
            {
                case 1:
                    name = Localization.Resources.GetString("HandRangeSurvey_Position_BigBlind");
                    break;
                case 2:
                    name = Localization.Resources.GetString("HandRangeSurvey_Position_SmallBlind");
                    break;
                case 3:
                    name = Localization.Resources.GetString("HandRangeSurvey_Position_Button");
                    break;
                default:
                    name = Localization.Resources.GetString("HandRangeSurvey_Position_UTG");
                    if (0 < playerIndex)
                    {
                        name += "+" + playerIndex.ToString();
                    }
                    break;
            }
            return name;
        }

        private int[] GetStacks(int playerCount, int villainIndex, int villainEffectiveStack)
        {
            // Every other seat gets a random stack strictly above the villain's, which keeps the
            // villain's stack as the effective stack.
            int[] stacks = new int[playerCount];
            int lowStackUpperBound = villainEffectiveStack + 1;
            // Random.Next excludes the upper bound, so a 6 BB villain faces stacks of 7 to 17 BB,
            // while villains under 3 BB face 2 to 8 BB.
            int highStackUpperBound = 3 > villainEffectiveStack ? 9 : 3 * villainEffectiveStack;
            for (int i = 0; i < playerCount; i++)
            {
                if (i == villainIndex)
                {
                    stacks[i] = villainEffectiveStack;
                }
                else
                {
                    // The lower bound is one above the villain's stack, so no opponent ever ties
                    // him.
                    stacks[i] = _random.Next(lowStackUpperBound, highStackUpperBound);
                }
            }
            return stacks;
        }

        private string[] GetActions(int playerCount, int[] stacks, int villainIndex, Position villainPosition, OpponentAction villainAction, int villainEffectiveStack)
        {
            // Every seat before the villain folds at first; one or two of them may then be changed
            // to the bet the villain is responding to.
            string[] actions = new string[villainIndex + 1];
            for (int i = 0; i < villainIndex; i++)
            {
                actions[i] = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Folds");
            }

            string villainActionText = String.Empty;
            int villainActionBB = 0;
            int wildBetIndex = 0;
            int wildRaiseIndex = 0;
            int wildPushIndex = 0;
            // Each action sets the villain's text and BB amount plus which earlier bet to show.
            // Call shows 1 BB, Raise 3 BB and Push the villain's stack, with a big-blind villain
            // facing an earlier 1 BB call; RaiseCall faces a 3 BB raise, PushCall one all-in and
            // PushPushCall two.
            switch (villainAction)
            {
                case OpponentAction.Call:
                    villainActionText       = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Calls");
                    villainActionBB         = 1;
                    if (Position.BigBlind == villainPosition)
                    {
                        wildBetIndex        = 1;
                    }
                    break;
                case OpponentAction.Raise:
                    villainActionText       = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Raises");
                    villainActionBB         = 3;
                    if (Position.BigBlind == villainPosition)
                    {
                        wildBetIndex        = 1;
                    }
                    break;
                case OpponentAction.Push:
                    villainActionText       = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Pushes");
                    villainActionBB         = villainEffectiveStack;
                    if (Position.BigBlind == villainPosition)
                    {
                        wildBetIndex        = 1;
                    }
                    break;
                case OpponentAction.RaiseCall:
                    villainActionText       = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Calls");
                    villainActionBB         = 3;
                    wildRaiseIndex          = 1;
                    break;
                case OpponentAction.PushCall:
                    villainActionText       = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Calls");
                    villainActionBB         = villainEffectiveStack;
                    wildPushIndex           = 1;
                    break;
                case OpponentAction.PushPushCall:
                    villainActionText       = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Calls");
                    villainActionBB         = villainEffectiveStack;
                    wildPushIndex           = 2;
                    break;
            }

            if (0 < wildBetIndex)
            {
                // The exclusive upper bound limits the caller to seats 0 through villainIndex - 2.
                int index = _random.Next(0, villainIndex - 1);
                actions[index] = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Calls") + " 1 BB";
            }
            else if (0 < wildRaiseIndex)
            {
                // Raise-call hands show an earlier 3 BB raise from one of seats 0 through
                // villainIndex - 2.
                int index = _random.Next(0, villainIndex - 1);
                actions[index] = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Raises") + " 3 BB";
            }
            else if (0 < wildPushIndex)
            {
                // The pushing seat shows its own full stack from GetStacks as the amount.
                int index = _random.Next(0, villainIndex);
                actions[index] = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Pushes") + " " + stacks[index] + " BB";

                // A second all-in is only drawn for PushPushCall, which the allowable-action rules
                // list only when the villain has at least two earlier seats.
                if (2 == wildPushIndex)
                {
                    int index2 = _random.Next(0, villainIndex);
                    // Redraws until a different seat is found; with villainIndex of at least 2
                    // there is always one, so the loop ends.
                    while (index2 == index)
                    {
                        index2 = _random.Next(0, villainIndex);
                    }
                    actions[index2] = Localization.Resources.GetString("HandRangeSurvey_Player_Action_Pushes") + " " + stacks[index2] + " BB";
                }
            }

            // The villain's line is the action text followed by the amount, for example a PushCall
            // at 6 BB reads as the localised call text plus " 6 BB".
            actions[villainIndex] = villainActionText + " " + villainActionBB + " BB";
            return actions;
        }
        #endregion
    }
}
