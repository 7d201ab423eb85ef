/*
 * Models one player at a poker table inside a Game. It holds the player's id, seat, stack, current
 * action and cached position in the game's player list, and from the game's blinds, antes, hero
 * position and the other players' actions it works out what the player has posted, may do and must
 * call. Players are built in one of several ways: from defaults, from a site tournament structure,
 * from XML, from a keyed attribute table, or from a positional string array; the string array can
 * queue hand ranks that UpdateConvertedHandRanks later writes into the game's player action tree.
 * The hand range properties and the quick analysis read and temporarily override nodes of that
 * tree, and the output methods render the player as display XML, storage XML or a text line. Most
 * getters compare Index with the hero's Index, so Game and its Players list must be in place
 * before they are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;

using SitNGoWizard.General;
using SitNGoWizard.General.Interfaces;
using SitNGoWizard.Poker;
using log4net;
using ActionType = SitNGoWizard.Action.ActionType;

namespace SitNGoWizard
{
    /// <summary>
    /// Most members reach into the owning Game, so Game must be assigned before any derived
    /// property is read; only the XML constructor leaves it unset.
    /// </summary>
    public class Player : IPlayer
    {
        /// <summary>
        /// Negative sentinels for hand range values, kept distinct from each other and from the
        /// non-negative inclusion fractions used by the quick analysis.
        /// </summary>
        public const double HANDRANGE_Undefined = -1;
        public const double HANDRANGE_NotUsed = -2;

        #region Private Members
        private Game _game;
        /// <summary>
        /// A negative value means no ante has been assigned; the Ante getter then falls back to the
        /// game's ante, and AnteInitialized reports false.
        /// </summary>
        private int _ante = -1;
        private string _id;
        private int _seat;
        private int _stack;
        /// <summary>
        /// Cached position in Game.Players; -1 means not yet looked up, and the Index getter fills
        /// it on first read.
        /// </summary>
        private int _index;
        private Action _action;
        private Action _secondAction;
        private string _opponentModelName;
        /// <summary>
        /// Sentinel marking an edge the user has not set; HeroEdge uses a stored user edge only
        /// when it differs from this value.
        /// </summary>
        private const double EDGE_Undefined = -10.0;
        /// <summary>
        /// Two independent user edges are kept, one for chip-equity (tournament) mode and one for
        /// the other mode, so switching the game's mode does not lose either value.
        /// </summary>
        private double _userDefinedHeroEdge = EDGE_Undefined;
        private double _userDefinedHeroEdgeChipEquity = EDGE_Undefined;
        private const double EDGEFACTOR_OpenPush = 1.0;
        private const double EDGEFACTOR_PushCall = 2.0;
        private const double EDGEFACTOR_PushCallCall = 5.0;
        /// <summary>
        /// Always a two-element array; the default constructor fills both entries with empty
        /// strings.
        /// </summary>
        private string[] _holeCards;
        #endregion

        #region Initialization
        /// <summary>
        /// Every other constructor chains here, so each Player starts with a None action, no second
        /// action, an index of -1 and empty hole cards before its specific fields are applied.
        /// </summary>
        public Player()
        {
            // The shared static generator is created by the first Player constructed and reused by
            // later ones.
            if (s_random == null)
            {
                s_random = new Random();
            }

            _game = null;
            ID = string.Empty;
            // A negative seat makes the Seat getter fall back to Index until a real seat is
            // assigned.
            Seat = -1;
            Stack = 0;
            _index = -1;
            _userDefinedHeroEdge = EDGE_Undefined;
            _opponentModelName = string.Empty;
             // The action starts as a None action rather than null, so getters that read
             // Action.Type and Action.Amount work before any action is assigned.
             _action = new Action(ActionType.None);
            _secondAction = null;
            _holeCards = new String[2];
            _holeCards[0] = String.Empty;
            _holeCards[1] = String.Empty;
        }

        public Player(Game game, string id, int seat, int stack) : this()
        {
            Game = game;
            ID = id;
            Seat = seat;
            Stack = stack;
        }

        /// <summary>
        /// Chains to the default constructor for the action, hole card, index and edge fields; the
        /// stack falls back to the site's default
        /// structure when the configured structure is not found.
        /// </summary>
        public Player(Game game, string id) : this()
        {
            Game = game;
            ID = id;

            // Looks up the structure configured for the game's site; if the site has no such
            // structure, the site's default for the game's options is used, and its chip count
            // becomes the starting stack.
            TournamentStructure structure = game.PokerSiteManager.GetTournamentStructure(
                               game.SiteID, game.TournamentStructureID);
            if (null == structure)
            {
                structure = game.PokerSiteManager.GetDefaultTournamentStructure(game.SiteID, game.Options);
            }
            Stack = structure.ChipCount;
            // The seat is the number of players already in the list, so a player created while
            // three players are listed gets seat 3.
            Seat = game.Players.Count;
        }

        /// <summary>
        /// Only attributes present on the element are applied; the others keep their defaults.
        /// Int32.Parse throws on non-numeric text. Game is not set here, so it must be assigned
        /// before any Game-dependent member is used.
        /// </summary>
        public Player(XmlElement elem) : this()
        {
            if (elem.HasAttribute(Attr.id.ToString()))
            {
                ID = elem.GetAttribute(Attr.id.ToString());
            }
            if (elem.HasAttribute(Attr.index.ToString()))
            {
                // Writes the cached index directly, so the Index getter will not search
                // Game.Players for this player.
                _index = Int32.Parse(elem.GetAttribute(Attr.index.ToString()));
            }
            if (elem.HasAttribute(Attr.stack.ToString()))
            {
                Stack = Int32.Parse(elem.GetAttribute(Attr.stack.ToString()));
            }
            if (elem.HasAttribute(Attr.seat.ToString()))
            {
                Seat = Int32.Parse(elem.GetAttribute(Attr.seat.ToString()));
            }
        }

        /// <summary>
        /// Keys are cast to string while iterating, and unknown keys are ignored. Stack starts at 0
        /// from the default constructor and both stack keys add to it; for example, "stack"=500 and
        /// "stackk"=2 together give 2500.
        /// </summary>
        public Player(Game game, Hashtable attributes) : this()
        {
            Game = game;

            ICollection keys = attributes.Keys;
            foreach (string attribute in keys)
            {
                switch (attribute)
                {
                    #region case KEY_Action
                    case KEY_Action:
                        Action = new Action(Action.TypeFromString((string)attributes[attribute]));
                        break;
                    #endregion
                    #region case KEY_ID
                    case KEY_ID:
                        // Every ':' in the id is replaced by '_' before the id is stored.
                        ID = attributes[attribute].ToString().Replace(':', '_');
                        break;
                    #endregion
                    #region case KEY_Stack
                    case KEY_Stack:
                        Stack += Util.ParseInt((string)attributes[attribute]);
                        break;
                    #endregion
                    #region case KEY_Stack2
                    case "stackk":
                        Stack += 1000 * Util.ParseInt((string)attributes[attribute]);
                        break;
                    #endregion
                    #region case KEY_Seat
                    case KEY_Seat:
                        Seat = Int32.Parse((string)attributes[attribute]);
                        break;
                    #endregion
                    #region case KEY_OpenRange
                    case KEY_OpenRange:
                        // The OpenRange setter writes to the open-action node found for this
                        // player in the game's action tree, so that node must already exist when
                        // this key is read.
                        OpenRange.IncludeRange = Double.Parse((string)attributes[attribute]);
                        break;
                    #endregion
                    #region case KEY_CallRange
                    case KEY_CallRange:
                        // Unlike OpenRange, the CallRange setter ignores the value when the tree
                        // has no call node for this player.
                        CallRange.IncludeRange = Double.Parse((string)attributes[attribute]);
                        break;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Positional layout: [0] id, [1] stack, then either hero hole cards in [2] and [3], or an
        /// action type in [2] and an amount in [3], an optional opponent model in [4], and hand
        /// ranks from [5] on. At least four elements are read in every case.
        /// </summary>
        public Player(Game game, string[] attributes) : this()
        {
            Game = game;
            // Assigns the backing fields directly, so no ':' replacement happens here; a stack
            // that does not parse leaves 0, because TryParse sets its out value to zero.
            _id = attributes[0];
            Int32.TryParse(attributes[1], out _stack);

            // The comparison ignores case. The hero's cards go to the game's HeroHoleCards, not to
            // this player's own _holeCards.
            if ("hero" == attributes[0].ToLower())
            {
                game.HeroHoleCards = new String[] { attributes[2], attributes[3] };
            }
            else
            {
                Action = new Action(Action.TypeFromString(attributes[2]));

                if (!string.IsNullOrEmpty(attributes[3]))
                {
                    int amount = 0;
                    Int32.TryParse(attributes[3], out amount);
                    // An amount that does not parse sets the action amount to 0.
                    _action.Amount = amount;
                }

                if (attributes.Length > 4)
                {
                    // Game is already assigned above, which the OpponentModelName setter needs
                    // because it invalidates the game's analysis and clears its cache.
                    OpponentModelName = attributes[4];
                    if (attributes.Length > 5)
                    {
                        // One slot is created per extra element. The ranks are only queued here
                        // and are applied to tree nodes later by UpdateConvertedHandRanks.
                        _convertedIncludedHandRanks = new int[attributes.Length - 5];
                        _convertedExcludedHandRanks = new int[attributes.Length - 5];
                        for (int i = 0; i < _convertedIncludedHandRanks.Length; i++)
                        {
                            // "a-b" gives exclude a and include b; for example, "10-40" stores
                            // exclude 10 and include 40, while a bare "40" stores include 40 and
                            // exclude 0. Text that does not parse leaves both slots at their
                            // default of 0.
                            if (attributes[5 + i].Contains("-"))
                            {
                                string[] range = attributes[5 + i].Split('-');
                                int include = 0;
                                int exclude = 0;
                                if (Int32.TryParse(range[0], out exclude) && Int32.TryParse(range[1], out include))
                                {
                                    _convertedIncludedHandRanks[i] = include;
                                    _convertedExcludedHandRanks[i] = exclude;
                                }
                            }
                            else
                            {
                                int included = 0;
                                if(Int32.TryParse(attributes[5+i], out included))
                                {
                                    _convertedIncludedHandRanks[i] = included;
                                    _convertedExcludedHandRanks[i] = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the internal array itself, so callers that modify an element change this
        /// player's cards.
        /// </summary>
        public string[] HoleCards
        {
            get
            {
                return _holeCards;
            }
        }

        #endregion

        private int[] _convertedIncludedHandRanks = null;
        private int[] _convertedExcludedHandRanks = null;
        /// <summary>
        /// Does nothing when no ranks were queued by the string array constructor; otherwise walks
        /// the game's action tree from its root, giving this player's nodes the queued ranges in
        /// visit order. The tree must be built first.
        /// </summary>
        public void UpdateConvertedHandRanks()
        {
            if ((_convertedIncludedHandRanks == null) || (_convertedIncludedHandRanks.Length == 0))
            {
                return;
            }

            int rangeIndex = 0;
            UpdateConvertedHandRanks(ref rangeIndex, Game.PlayerActionTree.Root);
        }

        /// <summary>
        /// Visits the node, then its NextNode chain (with their subtrees, through the recursion),
        /// then its FirstChild. Because the counter is passed by ref, numbering continues across
        /// branches. For example, if this player owns the root and one of the root's children, rank
        /// 0 goes to the root, and rank 1 goes to that child unless a sibling owned by this player
        /// is visited first. Ownership is matched by reference.
        /// </summary>
        private void UpdateConvertedHandRanks(ref int handRankIndex, 
                PlayerActionTreeNode playerActionTreeNode)
        {
            if (playerActionTreeNode.Player == this)
            {
                playerActionTreeNode.HandRange = 
                    new HandRange(_convertedIncludedHandRanks[handRankIndex],
                    _convertedExcludedHandRanks[handRankIndex]);
                handRankIndex++;
            }

            if (playerActionTreeNode.NextNode != null)
            {
                UpdateConvertedHandRanks(ref handRankIndex, (PlayerActionTreeNode) playerActionTreeNode.NextNode);
            }

            if (playerActionTreeNode.FirstChild != null)
            {
                UpdateConvertedHandRanks(ref handRankIndex, (PlayerActionTreeNode) playerActionTreeNode.FirstChild);
            }
        }

        /// <summary>
        /// Removes every user-defined range on nodes whose player has this player's ID, by passing
        /// null to the game. Unlike UpdateConvertedHandRanks, it matches on ID rather than on the
        /// object reference.
        /// </summary>
        public void ClearUserDefinedHandRanges()
        {
            IEnumerator e = Game.PlayerActionTree.Root.GetEnumerator();
            while (e.MoveNext())
            {
                PlayerActionTreeNode node = (PlayerActionTreeNode) e.Current;
                if (node.Player.ID == this.ID)
                {
                    Game.SetUserDefinedHandRange(node.Path, null);
                }
            }
        }

        /// <summary>
        /// Returns five grade characters, one per trial range for this player's node. The game's
        /// user-defined ranges are swapped for an empty table so each trial sees only its own
        /// override, and they are restored in finally even when a slice throws. Any exception
        /// yields "00000". The cache is cleared after a normal return so equities computed from
        /// trial ranges are not reused.
        /// </summary>
        public string GetQuickPlayerAnalysisAttribute(PlayerActionTreeNode node)
        {
            Game game = Game;
            Hashtable originalUserDefinedHandRanges = game.UserDefinedHandRanges;
            game.UserDefinedHandRanges = new Hashtable();
            PlayerActionTreeNode previousNode = node.FindPreviousPlayerActionNode(this);
            // A trial range is only tried if it is no wider than what this player's previous node
            // in the tree already allows; with no previous node, every range up to 1.0 is tried.
            double maxRange = ((null == previousNode) ? 1.000 : previousNode.HandRange.IncludeRange);
            StringBuilder sb = new StringBuilder("00000");
            try
            {
                // Slots 0, 2 and 4 are always computed. An odd slot copies its neighbours when
                // both agree and is computed only when they differ; for example, '4' at slots 0
                // and 2 makes slot 1 '4' without another equity evaluation.
                sb[0] = GetQuickPlayerAnalysisAttributeSlice(0, maxRange, game, node);
                sb[2] = GetQuickPlayerAnalysisAttributeSlice(2, maxRange, game, node);
                sb[4] = GetQuickPlayerAnalysisAttributeSlice(4, maxRange, game, node);
                sb[1] = ((sb[0] == sb[2]) ? sb[0] : GetQuickPlayerAnalysisAttributeSlice(1, maxRange, game, node));
                sb[3] = ((sb[2] == sb[4]) ? sb[2] : GetQuickPlayerAnalysisAttributeSlice(3, maxRange, game, node));
            }
            catch (Exception)
            {
                return "00000";
            }
            finally
            {
                game.UserDefinedHandRanges = originalUserDefinedHandRanges;
            }

            game.ClearCache();
            return sb.ToString();
        }

        private char GetQuickPlayerAnalysisAttributeSlice(int rangeIndex, 
            double maxRange, Game game, PlayerActionTreeNode node)
        {
            char sliceResult = '0';
            // Slot 0 tries a fixed narrow fraction of 1/221; slots 1 to 4 try 0.25, 0.5, 0.75 and
            // 1.0.
            double range = (rangeIndex == 0) ? 1.0 / 221.0 : (rangeIndex / 4.0);
            // A range wider than maxRange is not tried and its slot stays '0'.
            if (range <= maxRange)
            {
                game.SetUserDefinedHandRange(node.Path, new HandRange(range));
                // The cache is cleared after setting the override so that EquityPush and
                // EquityFold are computed from the trial range.
                game.ClearCache();
                // The hero's push-minus-fold edge is graded against HeroEdge: more than twice
                // gives '5', more than once gives '4', more than half gives '3', above zero gives
                // '2', otherwise '1'. With HeroEdge 0.01, an edge of 0.015 gives '4'.
                double edge = (game.EquityPush - game.EquityFold);
                if (edge > (2.0 * game.Hero.HeroEdge))
                {
                    sliceResult = '5';
                }
                else if (edge > game.Hero.HeroEdge)
                {
                    sliceResult = '4';
                }
                else if (edge > 0.5 * game.Hero.HeroEdge)
                {
                    sliceResult = '3';
                }
                else if (edge > 0.0)
                {
                    sliceResult = '2';
                }
                else
                {
                    sliceResult = '1';
                }
            }
            return sliceResult;
        }

        /// <summary>
        /// Builds the display element. The options "showStacksAfterAction" and "graphicGameView"
        /// are cast to bool, so both must be present as booleans.
        /// </summary>
        public XmlElement ToOutputElement(XmlDocument doc)
        {
            XmlElement elem = doc.CreateElement(Elem.Player.ToString());
            elem.SetAttribute(Attr.id.ToString(), ID);
            elem.SetAttribute(Attr.displayID.ToString(), DisplayID);
            if (((bool)Game.Options["showStacksAfterAction"]))
            {
                elem.SetAttribute(Attr.stack.ToString(), string.Format("{0}", StackAfterAction));
            }
            else
            {
                elem.SetAttribute(Attr.stack.ToString(), string.Format("{0}", Stack));
            }
            if (0 < AmountPosted)
            {
                elem.SetAttribute(Attr.amountPosted.ToString(), string.Format("{0}", AmountPosted));
            }
            elem.SetAttribute(Attr.editable.ToString(), true.ToString());

            // "C" for tournament (chip) mode and "$" otherwise, the same flag that ComputeEquity
            // uses to choose chip or dollar equity.
            string equityMode  = ((Game.GameFlags.Tournament & Game.Flags) != 0) ? "C" : "$";
            elem.SetAttribute("equityMode", equityMode);

            IPokerSite site = Game.PokerSiteManager.GetPokerSite(Game.SiteID);
            // Note editing is offered only for players other than the hero, and only when the site
            // supports it.
            if ((null != site) && site.CanEditPlayerNotes && (this != Game.Hero))
            {
                elem.SetAttribute(Attr.allowNotes.ToString(), true.ToString());
            }
            // Equity is computed from the game's stacks before blinds and antes are posted, not
            // from this player's current Stack.
            int[] initialStacks = _game.ComputeInitialStacksBeforePosting();
            elem.SetAttribute(Attr.equity.ToString(), string.Format("{0:F3}", ComputeEquity(initialStacks)));
            // When the action is None, exactly one of the Check and Fold branches applies, because
            // AllowFold is defined as the negation of AllowCheck.
            if (ShowAction)
            {
                if (ActionType.RaiseTo == Action.Type)
                {
                    elem.SetAttribute(Attr.action.ToString(), Action.GetLocalizedString(ActionType.RaiseTo));
                }
                else if (ActionType.None != Action.Type)
                {
                    elem.SetAttribute(Attr.action.ToString(), Action.LocalizedTypeString);
                }
                else if (AllowCheck)
                {
                    elem.SetAttribute(Attr.action.ToString(), Action.GetLocalizedString(ActionType.Check));
                }
                else if (AllowFold)
                {
                    elem.SetAttribute(Attr.action.ToString(), Action.GetLocalizedString(ActionType.Fold));
                }
            }
            elem.SetAttribute(Attr.relativeSeat.ToString(), RelativeSeat.ToString());

            bool showOpponentModelName = false;
            PlayerActionTreeNode playerActionTreeNode = null;
            // An editable open node is shown when it comes before the hero or still has a positive
            // probability of being reached. Each '#' in its path becomes "[HASH]" in the path
            // attribute and in the chart link.
            playerActionTreeNode = Game.FindOpenPlayerActionNode(this);
            if ((null != playerActionTreeNode) && playerActionTreeNode.IsEditable)
            {
                if (playerActionTreeNode.IsBeforeHero || playerActionTreeNode.AvailableProbability > 0.0)
                {
                    showOpponentModelName = true;
                    elem.SetAttribute(Attr.firstHandRange.ToString(), playerActionTreeNode.HandRange.ShortDescription);
                    elem.SetAttribute(Attr.firstHandRangeDescription.ToString(), playerActionTreeNode.HandRange.LongDescription);
                    elem.SetAttribute(Attr.firstHandRangePath.ToString(), playerActionTreeNode.Path.Replace("#", "[HASH]"));
                    // The quick analysis is attached only at tables of five or fewer players; each
                    // call can run up to five equity evaluations.
                    if (5 >= Game.Players.Count)
                    {
                        elem.SetAttribute(Attr.firstHandRangeQuickAnalysis.ToString(),
                            GetQuickPlayerAnalysisAttribute(playerActionTreeNode));
                        elem.SetAttribute(Attr.firstHandRangeQuickAnalysisChartLink.ToString(),
                            "chart:Diff:" + playerActionTreeNode.Path.Replace("#", "[HASH]"));
                    }
                }
            }
            // A call node is shown only when it is editable and has a positive probability of
            // being reached; coming before the hero is not enough for this node.
            playerActionTreeNode = Game.FindCallPlayerActionNode(this);
            if ((null != playerActionTreeNode) && playerActionTreeNode.IsEditable && (0.0 < playerActionTreeNode.AvailableProbability))
            {
                showOpponentModelName = true;
                elem.SetAttribute(Attr.secondHandRange.ToString(), playerActionTreeNode.HandRange.ShortDescription);
                elem.SetAttribute(Attr.secondHandRangeDescription.ToString(), playerActionTreeNode.HandRange.LongDescription);
                elem.SetAttribute(Attr.secondHandRangePath.ToString(), playerActionTreeNode.Path.Replace("#", "[HASH]"));
                if (5 >= Game.Players.Count)
                {
                    elem.SetAttribute(Attr.secondHandRangeQuickAnalysis.ToString(),
                        GetQuickPlayerAnalysisAttribute(playerActionTreeNode));
                    elem.SetAttribute(Attr.secondHandRangeQuickAnalysisChartLink.ToString(),
                        "chart:Diff:" + playerActionTreeNode.Path.Replace("#", "[HASH]"));
                }
            }

            if (this != Game.Hero)
            {
                if (showOpponentModelName)
                {
                    // For non-hero players with a shown range, the model name is written when they
                    // act after the hero or their action type ranks above Fold in ActionType's
                    // ordering. An empty name falls back to the game's opponentModelName option.
                    if ((Index > Game.Hero.Index) || (Action.Type > ActionType.Fold))
                    {
                        elem.SetAttribute(Attr.opponentModelName.ToString(),
                            (string.Empty != OpponentModelName) ? OpponentModelName : Game.Options["opponentModelName"].ToString());
                    }
                }
            }
            // Shows the action amount when it exceeds what was posted, otherwise the posted amount
            // if any, so a blind who folds still shows the blind.
            if (AmountPosted < Action.Amount)
            {
                elem.SetAttribute(Attr.amount.ToString(), string.Format("{0}", Action.Amount));
            }
            else if (0 < AmountPosted)
            {
                elem.SetAttribute(Attr.amount.ToString(), string.Format("{0}", AmountPosted));
            }

            if ((bool)Game.Options["graphicGameView"])
            {
                if (ID == Game.Button.ID)
                {
                    elem.SetAttribute(Attr.isButton.ToString(), true.ToString());
                }
                if (ID == Game.Hero.ID)
                {
                    elem.SetAttribute(Attr.card0.ToString(), Game.HeroHoleCards[0]);
                    elem.SetAttribute(Attr.card1.ToString(), Game.HeroHoleCards[1]);
                }
                // Chips are drawn for the larger of the action amount and the posted amount. Each
                // of the first four image slots is written only when it is non-null.
                string[] chipImages = GameTableView.GetChipImages((Action.Amount >= AmountPosted) ? Action.Amount
                                                                                                  : AmountPosted);
                if (null != chipImages[0])
                {
                    elem.SetAttribute(Attr.chipImage0.ToString(),chipImages[0]);
                }
                if (null != chipImages[1])
                {
                    elem.SetAttribute(Attr.chipImage1.ToString(), chipImages[1]);
                }
                if (null != chipImages[2])
                {
                    elem.SetAttribute(Attr.chipImage2.ToString(), chipImages[2]);
                }
                if (null != chipImages[3])
                {
                    elem.SetAttribute(Attr.chipImage3.ToString(), chipImages[3]);
                }
            }
            return elem;
        }

        /// <summary>
        /// Players before the hero show their actions and players after the hero do not; the hero's
        /// own action is hidden only while a QuizGame is active.
        /// </summary>
        private bool ShowAction
        {
            get
            {
                if (Index < Game.Hero.Index)
                {
                    return true;
                }
                else if (Index > Game.Hero.Index)
                {
                    return false;
                }
                else
                {
                    if ((Game is QuizGame) && ((QuizGame)Game).ActiveQuizGame)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Storage form, read back by the XML constructor. Seat is written through its getter, so
        /// an unset seat is stored as the index. amountPosted is derived on each read and is not
        /// read back by that constructor.
        /// </summary>
        public XmlElement ToElement(XmlDocument doc)
        {
            XmlElement elem = doc.CreateElement(Elem.Player.ToString());
            elem.SetAttribute(Attr.id.ToString(), ID);
            elem.SetAttribute(Attr.index.ToString(), Index.ToString());
            elem.SetAttribute(Attr.stack.ToString(), Stack.ToString());
            elem.SetAttribute(Attr.seat.ToString(), Seat.ToString());

            if (0 < AmountPosted)
            {
                elem.SetAttribute(Attr.amountPosted.ToString(), AmountPosted.ToString());
            }
            return elem;
        }

        /// <summary>
        /// Writes "  ID (stack[-posted][ action])". Actions appear only for players up to the hero,
        /// and amounts are the chips added beyond what was posted; for example, stack 1500, posted
        /// 20 and a raise to 60 print "  ID (1500-20 Raise 40)".
        /// </summary>
        public void Dump(StreamWriter dw)
        {
            StringBuilder sb = new StringBuilder("  ");
            sb.Append(ID);
            sb.Append(" (");
            sb.Append(Stack.ToString());
            if (0 < AmountPosted)
            {
                sb.Append("-");
                sb.Append(AmountPosted.ToString());
            }
            if (Index <= Game.Hero.Index)
            {
                if (null != Action)
                {
                    sb.Append(" ");
                    switch (Action.Type)
                    {
                        case ActionType.Bet:
                        case ActionType.Raise:
                        case ActionType.Reraise:
                        case ActionType.Push:
                        case ActionType.Call:
                            {
                                sb.Append(Action.Type.ToString());
                                sb.Append(" ");
                                sb.Append((Action.Amount - AmountPosted).ToString());
                                break;
                            }
                        case ActionType.RaiseTo:
                            {
                                sb.Append(ActionType.Raise.ToString());
                                sb.Append(" ");
                                sb.Append((Action.Amount - AmountPosted).ToString());
                                break;
                            }
                        // A None action is printed as Check for the hero and as Fold for everyone
                        // else.
                        case ActionType.None:
                            {
                                if (this == Game.Hero)
                                {
                                    sb.Append(ActionType.Check.ToString());
                                }
                                else
                                {
                                    sb.Append(ActionType.Fold.ToString());
                                }
                                break;
                            }
                        default:
                            {
                                sb.Append(Action.Type.ToString());
                                break;
                            }
                    }
                }
            }
            sb.Append(")");
            dw.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Returns the smallest legal raise-to total: the largest raise-class amount made before
        /// this player, plus the size of the last increment. It starts from twice the big blind.
        /// With a big blind of 20 and no raises the result is 40; after a raise to 60 it is 120;
        /// after a further reraise to 200 it is 340. Only players listed before this one, by ID,
        /// are scanned.
        /// </summary>
        public int GetMinRaiseAmount()
        {
            // Find out how big the last raise was.
            int minRaiseAmount = 2 * Game.ActualBigBlind;
            int maxAction = 0;
            foreach (Player player in Game.Players)
            {
                if (player.ID == this.ID)
                {
                    break;
                }
                // Relies on ActionType ordering, so every type ranked at or above Raise counts as
                // a raise.
                if (player.Action.Type >= ActionType.Raise)
                {
                    if (player.Action.Amount > maxAction)
                    {
                        minRaiseAmount = player.Action.Amount - maxAction;
                        maxAction = player.Action.Amount;
                    }
                }
            }

            return maxAction + minRaiseAmount;
        }

        /// <summary>
        /// Among players before this one and no later than the hero, returns the action with the
        /// highest amount, keeping the earliest on ties. When there is no such player, for example
        /// at index 0, it returns a fresh None action instead of null.
        /// </summary>
        private Action MaximumPreviousAction
        {
            get
            {
                Action maximumPreviousAction = null;
                // Determine the maximum amount which must be called.
                for (int i = 0; ((i <= Game.Hero.Index) && (i < Index)); i++)
                {
                    Player player = (Player)Game.Players[i];
                    if ((null == maximumPreviousAction) || (maximumPreviousAction.Amount < player.Action.Amount))
                    {
                        maximumPreviousAction = player.Action;
                    }
                }
                if (null == maximumPreviousAction)
                {
                    maximumPreviousAction = new Action(ActionType.None);
                }
                return maximumPreviousAction;
            }
        }

        /// <summary>
        /// Returns a combination of ActionType flags. Players after the hero get None. The checks
        /// run in order: already all in gives Check only; facing an amount that covers the stack
        /// gives Fold and Call; the hero gets Fold or Check plus Push or Call; players before the
        /// hero get Fold with Call, Raise and Push, or Fold and Call. For example, a hero with
        /// stack 1000 who posted the 20 big blind, facing no more than 20 with effective stack 800,
        /// gets Check and Push.
        /// </summary>
        public ActionType AllowableActions
        {
            get
            {
                // if this player has already acted, don't allow any action
                if (Index > Game.Hero.Index)
                {
                    return ActionType.None;
                }

                ActionType allowedActionTypes = ActionType.None;
                Action maximumPreviousAction = MaximumPreviousAction;

                int effectiveStack = EffectiveStack;

                // When nobody ahead of the hero stayed in and nobody follows, EffectiveStack is 0,
                // so this branch applies and only Check is allowed.
                if ((AmountPosted >= Stack) || (AmountPosted >= effectiveStack))
                {
                    // you're all in already
                    allowedActionTypes |= ActionType.Check;
                }
                else if (maximumPreviousAction.Amount >= Stack)
                {
                    // the maximum action is someone else's all in action, and it covers your stack
                    allowedActionTypes |= ActionType.Fold | ActionType.Call;
                }
                else if (Index == Game.Hero.Index)
                {
                    // it's up to hero
                    if (Stack <= AmountPosted)
                    {
                        allowedActionTypes |= ActionType.Check;
                    }
                    else if ((maximumPreviousAction.Amount > AmountPosted) ||
                             (Game.ActualBigBlind > AmountPosted))
                    {
                        allowedActionTypes |= ActionType.Fold;
                    }
                    else
                    {
                        allowedActionTypes |= ActionType.Check;
                    }
                    if (effectiveStack > maximumPreviousAction.Amount)
                    {
                        allowedActionTypes |= ActionType.Push;
                    }
                    else
                    {
                        allowedActionTypes |= ActionType.Call;
                    }
                }
                else
                {
                    // previous action exists, and hero has not acted yet
                    allowedActionTypes |= ActionType.Fold;
                    if (effectiveStack > maximumPreviousAction.Amount)
                    {
                        allowedActionTypes |= ActionType.Call;
                        // Raise is offered only while the largest previous amount is below twice
                        // this player's stack.
                        if (maximumPreviousAction.Amount < 2 * Stack)
                        {
                            allowedActionTypes |= ActionType.Raise;
                        }
                        allowedActionTypes |= ActionType.Push;
                    }
                    else
                    {
                        allowedActionTypes |= ActionType.Call;
                    }
                }
                return allowedActionTypes;
            }
        }

        /// <summary>
        /// Flags are ordered Push, RaiseTo, Call, with Check or Fold always last; the count starts
        /// at 1 for that final slot. Returns null when no action is allowed. Only the RaiseTo bit
        /// decides whether the raise entry is included.
        /// </summary>
        public ActionType[] AllowableActionTypesArray
        {
            get
            {
                ActionType allowableActions = AllowableActions;
                if (ActionType.None == allowableActions)
                {
                    return null;
                }

                bool allowCheck = (0 != ((int)allowableActions & (int)ActionType.Check));
                bool allowPush = (0 != ((int)allowableActions & (int)ActionType.Push));
                bool allowRaise = (0 != ((int)allowableActions & (int)ActionType.RaiseTo));
                bool allowCall = (0 != ((int)allowableActions & (int)ActionType.Call));

                int actionTypeCount = 1;
                if (allowPush)
                {
                    actionTypeCount++;
                }
                if (allowRaise)
                {
                    actionTypeCount++;
                }
                if (allowCall)
                {
                    actionTypeCount++;
                }

                ActionType[] actionTypes = new ActionType[actionTypeCount];
                int index = 0;
                if (allowPush)
                {
                    actionTypes[index++] = ActionType.Push;
                }
                if (allowRaise)
                {
                    actionTypes[index++] = ActionType.RaiseTo;
                }
                if (allowCall)
                {
                    actionTypes[index++] = ActionType.Call;
                }
                actionTypes[index++] = allowCheck ? ActionType.Check : ActionType.Fold;
                return actionTypes;
            }
        }

        /// <summary>
        /// Defined as the exact negation of AllowCheck, so it is also true when no action is
        /// allowed at all.
        /// </summary>
        public bool AllowFold
        {
            get
            {
                return !AllowCheck;
            }
        }
        
        public bool AllowCheck
        {
            get
            {
                ActionType allowableActions = AllowableActions;
                return (0 != ((int)allowableActions & (int)ActionType.Check));
            }
        }

        public bool AllowCall
        {
            get
            {
                ActionType allowableActions = AllowableActions;
                return (0 != ((int)allowableActions & (int)ActionType.Call));
            }
        }

        public bool AllowPush
        {
            get
            {
                ActionType allowableActions = AllowableActions;
                return (0 != ((int)allowableActions & (int)ActionType.Push));
            }
        }

        /// <summary>
        /// Starts from the larger actual blind plus the ante and rises to the largest action amount
        /// among players before this one. For players after this one, an amount below the big blind
        /// plus ante and below this stack is raised to that level. The result is capped at Stack;
        /// for example, with a big blind of 20 and an earlier raise to 60, a 1000 stack owes 60 and
        /// a 50 stack owes 50.
        /// </summary>
        public int ComputeAmountToCall()
        {
            int callAmount = 0;
            // The larger of the two actual blinds is used, which covers a small blind that exceeds
            // the big blind.
            if (Game.ActualBigBlind >= Game.ActualSmallBlind)
            {
                callAmount = Game.ActualBigBlind + Game.Ante;
            }
            else
            {
                callAmount = Game.ActualSmallBlind + Game.Ante;
            }

            bool foundThisPlayer = false;
            foreach (Player player in Game.Players)
            {
                if (foundThisPlayer)
                {
                    // need to take into consideration
                    // that player could be all in for
                    // less than big blind amount.
                    if (callAmount < (Game.BigBlind + Game.Ante))
                    {
                        if (callAmount < Stack)
                        {
                            callAmount = (Game.BigBlind < Stack)
                                             ? Game.BigBlind + Game.Ante
                                             : Stack;
                        }
                    }
                }
                else if (player.ID == ID)
                {
                    foundThisPlayer = true;
                }
                else if (player.Action.Amount > callAmount)
                {
                    callAmount = player.Action.Amount;
                }
            }

            if (callAmount >= Stack)
                return Stack;

            return callAmount;
        }

        #region Hand Edge

        /// <summary>
        /// The last player in the list is looked up as position 0, and the stack is rounded to
        /// whole big blinds; for example, index 5 of 6 players with 12.4 big blinds is looked up as
        /// (0, 12).
        /// </summary>
        private double Edge
        {
            get
            {
                int index = (Index == (Game.Players.Count - 1)) ? 0 : Index;
                int roundedStack = (int)MathUtil.RoundToNearestStep(StackInBigBlinds, 1.0);
                double edge = SitNGoWizard.Poker.Edge.Instance.ComputeEdge(index, roundedStack);
                return edge;
            }
        }

        /// <summary>
        /// Tournament mode uses the user's chip-equity edge, or 10 × Edge × Stack when none is set
        /// (Edge 0.002 with a 1500 stack gives 30). The other mode uses the user's edge or the raw
        /// Edge. A NaN or infinite result becomes 0. The setter chooses the slot by the mode at the
        /// time it is called.
        /// </summary>
        public double HeroEdge
        {
            get
            {
                double edge = 0;
                if ((Game.GameFlags.Tournament & Game.Flags) != 0)
                {
                    if (EDGE_Undefined != _userDefinedHeroEdgeChipEquity)
                    {
                        edge = _userDefinedHeroEdgeChipEquity;
                    }
                    else
                    {
                        edge = (10.0 * Edge * Stack);
                    }
                }
                else
                {
                    if (EDGE_Undefined != _userDefinedHeroEdge)
                    {
                        edge = _userDefinedHeroEdge;
                    }
                    else
                    {
                        edge = Edge;
                    }
                }
                if (double.IsNaN(edge) || double.IsInfinity(edge))
                {
                    edge = 0;
                }
                log.DebugFormat("edge={0}", edge);

                return edge;
            }
            set
            {
                if ((Game.GameFlags.Tournament & Game.Flags) != 0)
                {
                    _userDefinedHeroEdgeChipEquity = value;
                }
                else
                {
                    _userDefinedHeroEdge = value;
                }

            }
        }

        /// <summary>
        /// Precedence: no Game gives "Average"; a user-defined range on the open or call node gives
        /// "Overridden"; then come the explicit name, the tournament's per-ID mapping, the hero
        /// default option and the game option, with "Average" if none applies. The setter needs the
        /// game to be assigned, since it invalidates the game's analysis and clears its cache.
        /// </summary>
        public string OpponentModelName
        {
            get
            {
                if (null == Game)
                {
                    return "Average";
                }
                string opponentModelName = "Average";
                PlayerActionTreeNode playerActionTreeNode = Game.FindOpenPlayerActionNode(this);
                
                if ((null != playerActionTreeNode) && (null != playerActionTreeNode.UserDefinedHandRange))
                {
                    opponentModelName = "Overridden";
                }
                else 
                {
                    playerActionTreeNode = Game.FindCallPlayerActionNode(this);
                    if ((null != playerActionTreeNode) && (null != playerActionTreeNode.UserDefinedHandRange))
                    {
                        opponentModelName = "Overridden";
                    }
                    else if (string.Empty != _opponentModelName)
                    {
                        opponentModelName = _opponentModelName;
                    }
                    else if ((null != Game.Tournament) &&
                             Game.Tournament.OpponentModelNames.ContainsKey(ID))
                    {
                        opponentModelName = Game.Tournament.OpponentModelNames[ID];
                    }
                    else if ((Game.Hero == this) && Game.Options.ContainsKey("defaultHeroOpponentModel"))
                    {
                        opponentModelName = Game.Options["defaultHeroOpponentModel"].ToString();
                    }
                    else if (Game.Options.ContainsKey("opponentModelName"))
                    {
                        opponentModelName = Game.Options["opponentModelName"].ToString();
                    }
                }
                return opponentModelName;
            }
            set
            {
                _opponentModelName = value;
                _game.InvalidateAnalysis();
                _game.ClearCache();
            }
        }

        /// <summary>
        /// Committed means not folded and an action amount of at least a third of the stack; with a
        /// 900 stack, 300 counts and 299 does not.
        /// </summary>
        public bool IsPotCommitted
        {
            get
            {
                if (ActionType.Fold == Action.Type)
                {
                    return false;
                }
                return (3 * Action.Amount >= Stack);
            }
        }

        #endregion

        /// <summary>
        /// Tournament mode returns ICM chip equity. Otherwise a surviving stack gets ICM dollar
        /// equity, and a busted stack is paid by finishing place. The first other busted player
        /// found by index decides the order, using starting Stack values, since the array holds the
        /// outcome. With three stacks and payouts of 0.5, 0.3 and 0.2: a larger starting stack gets
        /// 0.3, an equal one 0.25 and a smaller one 0.2.
        /// </summary>
        private double ComputeEquity(int[] stacks)
        {
            int userIndex = Index;
            double equity = 0;

            if ((Game.GameFlags.Tournament & Game.Flags) != 0)
            {
                equity = ICM.ComputeChipEquity(stacks, userIndex);
            }
            else
            {
                if (0 == stacks[userIndex])
                {
                    // if knocked out, find out which knockout place
                    int whoKnockedUsOut = -1;
                    for (int i = 0; i < Game.Players.Count; i++)
                    {
                        if (i == userIndex)
                        {
                            continue;
                        }
                        if (0 == stacks[i])
                        {
                            whoKnockedUsOut = i;
                            break;
                        }
                    }

                    double[] payouts = ICM.Payouts;
                    if (0 <= whoKnockedUsOut)
                    {
                        if (stacks.Length <= payouts.Length)
                        {
                            Player whoKnockedUsOutPlayer = (Player)Game.Players[whoKnockedUsOut];
                            if (Stack == whoKnockedUsOutPlayer.Stack)
                            {
                                equity = 0.5f * (
                                    payouts[stacks.Length - 2] +
                                    payouts[stacks.Length - 1]);
                            }
                            else if (Stack > whoKnockedUsOutPlayer.Stack)
                            {
                                equity = payouts[stacks.Length - 2];
                            }
                            else
                            {
                                equity = payouts[stacks.Length - 1];
                            }
                        }
                        else if ((stacks.Length - 1) == payouts.Length)
                        {
                            Player whoKnockedUsOutPlayer = (Player)Game.Players[whoKnockedUsOut];
                            if (Stack == whoKnockedUsOutPlayer.Stack)
                            {
                                equity = 0.5f * (payouts[stacks.Length - 2]);
                            }
                            else if (Stack > whoKnockedUsOutPlayer.Stack)
                            {
                                equity = payouts[stacks.Length - 2];
                            }
                            else
                            {
                                equity = 0;
                            }
                        }
                        else 
                        {
                            equity = 0;
                        }
                    }
                    else
                    {
                        // When no other player busted, this player finishes last and receives the
                        // last payout only if that place is paid.
                        if (stacks.Length <= payouts.Length)
                        {
                            equity = payouts[stacks.Length - 1];
                        }
                        else
                        {
                            equity = 0;
                        }
                    }
                }
                else
                {
                    equity = ICM.ComputeDollarEquity(stacks, userIndex);
                }
            }
            return equity;
        }

        public override string ToString()
        {
            if (Action != null)
            {
                return string.Format("{0} ({1},{2})",
                                     ID, Stack, Action.ToString());
            }
            return ID;
        }

        public string HoleCardsString
        {
            get
            {
                return DeckUtil.CardsToString(HoleCards);
            }
        }

        #region Properties
        public Game Game
        {
            get { return _game; }
            set { _game = value; }
        }
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// With anonymous names enabled, the hero shows as "Hero" and everyone else as "Seat n".
        /// </summary>
        public string DisplayID
        {
            get
            {
                if (SitNGoWizard.Properties.Settings.Default.ShowAnonymousPlayerNames)
                {
                    if (ID == Game.Hero.ID)
                    {
                        return "Hero";
                    }
                    else
                    {
                        return string.Format("Seat {0}", Seat);
                    }
                }
                else
                {
                    return ID;
                }
            }
        }

        /// <summary>
        /// A negative stored seat falls back to Index, so unseated players are numbered by list
        /// position.
        /// </summary>
        public int Seat
        {
            get
            {
                if (0 > _seat)
                {
                    return Index;
                }
                return _seat;
            }
            set
            {
                _seat = value;
            }
        }

        /// <summary>
        /// Seat distance from the hero on a ten-seat wrap; for example, with the hero in seat 7,
        /// seat 9 gives 2 and seat 2 gives 10 + 2 − 7 = 5.
        /// </summary>
        public int RelativeSeat
        {
            get
            {
                int heroSeat = Game.Hero.Seat;
                if (Seat == heroSeat)
                {
                    return 0;
                }
                else if (Seat > heroSeat)
                {
                    return (Seat - heroSeat);
                }
                else
                {
                    return (10 + Seat - heroSeat);
                }
            }
        }

        /// <summary>
        /// Relative seats 3–5 map to "UL", 6–7 to "UR", 8–9 to "LR", and every other value,
        /// including the hero's 0, to "LL".
        /// </summary>
        public string SeatLayout
        {
            get
            {
                string seatLayout = "LL";
                switch (RelativeSeat)
                {
                    case 3:
                    case 4:
                    case 5:
                        {
                            seatLayout = "UL";
                            break;
                        }
                    case 6:
                    case 7:
                        {
                            seatLayout = "UR";
                            break;
                        }
                    case 8:
                    case 9:
                        {
                            seatLayout = "LR";
                            break;
                        }
                }
                return seatLayout;
            }
        }

        public string Name
        {
            get { return ID; }
        }

        public int Stack
        {
            get { return _stack; }
            set { _stack = value; }
        }

        /// <summary>
        /// An unassigned ante is the game's ante capped at this stack, so an ante of 25 with a
        /// stack of 10 gives 10. An assigned ante is returned as stored.
        /// </summary>
        public int Ante
        {
            get
            {
                if (0 > _ante)
                {
                    if (Game.Ante > Stack)
                        return Stack;
                    else
                        return Game.Ante;
                }
                return _ante;
            }
            set { _ante = value; }
        }

        public bool AnteInitialized
        {
            get
            {
                return (0 <= _ante);
            }
        }

        /// <summary>
        /// Players after the hero lose only what they posted. Others lose the larger of their
        /// action amount and what they posted; for example, stack 1000, posted 20 and a raise to 60
        /// leave 940.
        /// </summary>
        public int StackAfterAction
        {
            get
            {
                if (Index > Game.Hero.Index)
                {
                    return (Stack - AmountPosted);
                }

                else if (Action.Amount > AmountPosted)
                {
                    return (Stack - Action.Amount);
                }
                else
                {
                    return (Stack - AmountPosted);
                }
            }
        }

        public double StackInBigBlinds
        {
            get
            {
                return Game.ChipsToBigBlinds(Stack);
            }
        }

        /// <summary>
        /// Largest stack among players before the hero who did more than fold and players after
        /// this one, capped at this player's own stack. The local named heroIndex holds this
        /// player's Index, and playerIndex holds the hero's.
        /// </summary>
        public int EffectiveStack
        {
            get
            {
                int effectiveStack = 0;

                int heroIndex = Index;
                int playerIndex = Game.Hero.Index;
                for (int i = 0; i < Game.Players.Count; i++)
                {
                    Player player = (Player)Game.Players[i];
                    if(player.Index < playerIndex)
                    {
                        if (player.Action.Type > ActionType.Fold)
                        {
                            if (effectiveStack < player.Stack)
                            {
                                effectiveStack = player.Stack;
                            }
                        }
                    }
                    else if (player.Index > heroIndex)
                    {
                        if (effectiveStack < player.Stack)
                        {
                            effectiveStack = player.Stack;
                        }
                    }

                }
                if (effectiveStack > Stack)
                {
                    effectiveStack = Stack;
                }
                return effectiveStack;
            }
        }

        public double EffectiveStackInBigBlinds
        {
            get
            {
                return Game.ChipsToBigBlinds(EffectiveStack);
            }
        }

        public SitNGoWizard.Action Action
        {
            get { return _action; }
            set { _action = value; }
        }

        public SitNGoWizard.Action SecondAction
        {
            get { return _secondAction; }
            set { _secondAction = value; }
        }

        /// <summary>
        /// Returns null when the action tree has no open node for this player. The setter
        /// dereferences the node it finds, so that node must exist.
        /// </summary>
        public HandRange OpenRange
        {
            get
            {
                PlayerActionTreeNode playerActionTreeNode 
                    = Game.PlayerActionTree.FindOpenPlayerActionNode(this);
                if (null == playerActionTreeNode)
                {
                    return null;
                }
                else
                {
                    return playerActionTreeNode.HandRange;
                }
            }
            set
            {
                PlayerActionTreeNode playerActionTreeNode 
                    = Game.PlayerActionTree.FindOpenPlayerActionNode(this);
                playerActionTreeNode.HandRange = value;
            }
        }

        public HandRange CallRange
        {
            get
            {
                PlayerActionTreeNode playerActionTreeNode 
                    = Game.PlayerActionTree.FindCallPlayerActionNode(this);
                if (null == playerActionTreeNode)
                {
                    return null;
                }
                else
                {
                    return playerActionTreeNode.HandRange;
                }
            }
            set
            {
                PlayerActionTreeNode playerActionTreeNode 
                    = Game.PlayerActionTree.FindCallPlayerActionNode(this);
                if (null != playerActionTreeNode)
                {
                    playerActionTreeNode.HandRange = value;
                }
            }
        }

        /// <summary>
        /// The small blind posts the ante plus the small blind, or the ante alone when the small
        /// blind is eliminated. The big blind posts the big blind plus the ante, and everyone else
        /// posts the ante. The total is capped at Stack; a small blind of 10 with an ante of 2 and
        /// a stack of 8 posts 8.
        /// </summary>
        public int AmountPosted
        {
            get
            {
                int amountPosted = 0;
                if (string.Compare(ID, Game.SmallBlindPlayerID) == 0)
                {
                    if (Game.SmallBlindEliminated)
                    {
                        amountPosted = Ante;
                    }
                    else
                    {
                        amountPosted = Game.ActualSmallBlind + Ante;
                    }
                }
                else if (string.Compare(ID, Game.BigBlindPlayerID) == 0)
                {
                    amountPosted = Game.ActualBigBlind + Ante;
                }
                else
                {
                    amountPosted = Ante;
                }
                if (amountPosted > Stack)
                {
                    amountPosted = Stack;
                }
                return amountPosted;
            }
        }

        /// <summary>
        /// Because AmountPosted is capped at the stack, the blind part can be smaller than the
        /// game's blind; for example, 8 posted with a 2 ante gives 6.
        /// </summary>
        public int BlindPosted
        {
            get
            {
                return (AmountPosted - Ante);
            }
        }

        /// <summary>
        /// Found by reference in Game.Players and cached. If the player is not in the list the
        /// index stays -1 and the search repeats on every read; call ClearIndex after the list is
        /// reordered.
        /// </summary>
        public int Index
        {
            get
            {
                if (0 > _index)
                {
                    for (int i = 0; i < Game.Players.Count; i++)
                    {
                        if (this == (Player)Game.Players[i])
                        {
                            _index = i;
                            break;
                        }
                    }
                }
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        public void ClearIndex()
        {
            _index = -1;
        }

        /// <summary>
        /// Players before this one whose action type ranks at or below Fold count as folded; the
        /// result is the remaining players excluding this one.
        /// </summary>
        private int ActiveOpponentCount
        {
            get
            {
                int foldedOpponentCount = 0;
                for(int i = 0; i < Index; i++)
                {
                    Player player = Game.Players[i] as Player;
                    if (ActionType.Fold >= player.Action.Type)
                    {
                        foldedOpponentCount++;
                    }
                }
                return Game.Players.Count - foldedOpponentCount - 1;
            }
        }
        #endregion

        #region Constants
        /// <summary>
        /// Keys read by the Hashtable constructor; switch on a string compares ordinally, so the
        /// keys must match exactly, including case.
        /// </summary>
        private const string KEY_Action = "action";
        private const string KEY_Game = "game";
        private const string KEY_ID = "id";
        private const string KEY_Stack = "stack";
        private const string KEY_Seat = "seat";
        private const string KEY_OpenRange = "openrange";
        private const string KEY_CallRange = "callrange";
        #endregion

        /// <summary>
        /// The chips this player adds beyond what was posted, or 0 when there is no action. Values
        /// passed to the setter are discarded.
        /// </summary>
        public int FirstBet
        {
            get
            {
                if (null == Action)
                {
                    return 0;
                }
                else
                {
                    return (Action.Amount - AmountPosted);
                }
            }

            set
            {
            }
        }

        /// <summary>
        /// Shared logger for the class; HeroEdge writes each computed edge to it at debug level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Player));
        private static Random s_random = null;
    }
}
