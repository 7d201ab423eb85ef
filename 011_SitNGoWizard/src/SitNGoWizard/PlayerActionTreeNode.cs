/*
 * Models one player's preflop decision as a Windows Forms tree node in a tree of possible betting
 * lines. A node's ancestors are the actions already taken in its line, and its children are the
 * alternative next actions. Probabilities are built top-down: each enabled earlier sibling takes
 * its share first (p -= p * HoldProbability), and the remainder flows to later siblings and
 * children. Equity flows bottom-up from child equities and lazily built Outcomes. Hand ranges are
 * estimated through opponent models and cached per node until ClearCache. InitializeHeroPush,
 * InitializeHeroFold and InitializePreviousActionNode grow the tree, PruneTree marks branches, and
 * ToOutputElement renders the result as XML.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

using SitNGoWizard.General;
using SitNGoWizard.General.Interfaces;
using SitNGoWizard.Localization;
using SitNGoWizard.OpponentModel;
using SitNGoWizard.Poker;

using log4net;

namespace SitNGoWizard
{
	/// <summary>
	/// Navigation relies on the TreeNode links (FirstNode, NextNode, Parent), cast to this type.
	/// Every node in the tree is expected to be a PlayerActionTreeNode; a plain TreeNode would make
	/// the explicit casts throw InvalidCastException.
	/// </summary>
	public class PlayerActionTreeNode : TreeNode, IActionNode
	{
		#region IActionNode Members

		/// <summary>
		/// Null when the node has no children; otherwise the first of the ordered alternatives that
		/// follow this action.
		/// </summary>
		public IActionNode FirstChild
		{
			get 
			{
				return (PlayerActionTreeNode)this.FirstNode;
			}
		}

		/// <summary>
		/// Null for the last alternative at this level; sibling order matters because earlier
		/// siblings consume probability before later ones.
		/// </summary>
		public IActionNode NextSibling
		{
			get
			{
				return (PlayerActionTreeNode)this.NextNode;
			}
		}

		#endregion IActionNode Members

		/// <summary>
		/// Pre-order walk: this node, then the first child's full enumeration (which also covers
		/// that child's later siblings), then this node's later siblings. Called on a root without
		/// siblings, it therefore yields the whole tree. Iterators nest once per depth level and
		/// once per sibling step.
		/// </summary>
		public IEnumerable<IActionNode> GetAll()
		{
			yield return this;
			if (null != FirstChild)
			{
				foreach (IActionNode child in FirstChild.GetAll())
				{
					yield return child;
				}
			}
			if (null != NextSibling)
			{
				foreach (IActionNode sibling in NextSibling.GetAll())
				{
					yield return sibling;
				}
			}
		}

		/// <summary>
		/// None means "inherit": the tree's current ViewMode is returned instead, so such a node
		/// always matches the active view whenever ViewMode has any bit set.
		/// </summary>
		public virtual PlayerActionTree.ViewFilter ViewFilter
		{
			get
			{
				if (PlayerActionTree.ViewFilter.None == _viewFilter)
				{
					return this.PlayerActionTree.ViewMode;
				}
				return _viewFilter;
			}
			set
			{
				_viewFilter = value;
			}
		}

		/// <summary>
		/// Treats the filters as bit flags. The node is visible when its filter and the tree's
		/// ViewMode share at least one set bit.
		/// </summary>
		public bool IsInActiveView
		{
			get
			{
				return !(0 == ((int)ViewFilter & (int)this.PlayerActionTree.ViewMode));
			}
		}

		/// <summary>
		/// Same bitwise overlap test, but against a caller-supplied filter; AvailableProbability
		/// uses it so only siblings sharing a bit with this node's filter reduce its probability.
		/// </summary>
		private bool IsInViewFilter(PlayerActionTree.ViewFilter viewFilter)
		{
			return !(0 == ((int)viewFilter & (int)ViewFilter));
		}

		public Player Player
		{
			get { return _player; }
			set { _player = value; }
		}

		public Action PlayerAction
		{
			get { return _playerAction; }
		}

		public PlayerActionTree PlayerActionTree
		{
			get { return _playerActionTree; }
		}

		/// <summary>
		/// The expansion state is stored in the game, keyed by Path, so it survives rebuilding a
		/// node with the same path. The "showAnalysisDetails" option forces true, and it must hold
		/// a boxed bool or the cast fails.
		/// </summary>
		public bool Expanded
		{
			get 
			{ 
				return (bool)PlayerActionTree.Game.Options["showAnalysisDetails"] 
					|| PlayerActionTree.Game.IsNodeExpanded(this.Path); 
			}
			set
			{
				PlayerActionTree.Game.ExpandNode(this.Path, value);
			}
		}

		/// <summary>
		/// Walks from this node up to the root, prepending each ancestor. The text reads
		/// root-first, e.g. "A push, B call, C fold" for this node C. Every node in the line needs
		/// a non-null Player and PlayerAction.
		/// </summary>
		public virtual string Description
		{
			get
			{
				StringBuilder descriptionBuilder = new StringBuilder();
			
				for (PlayerActionTreeNode node = this; node != null; node = (PlayerActionTreeNode)node.Parent)
				{
					if (0 == descriptionBuilder.Length)
					{
						descriptionBuilder.Append(node.Player.DisplayID + " " + node.PlayerAction.LocalizedTypeString);
					}
					else
					{
						descriptionBuilder.Insert(0, node.Player.DisplayID + " " + node.PlayerAction.LocalizedTypeString + ", ");
					}
				}
				
				return descriptionBuilder.ToString();

			}
		}

		/// <summary>
		/// Stored in the game by Path rather than on the node. Setting it clears the cached ranges
		/// of this node's subtree and of its later siblings, so they are re-estimated.
		/// </summary>
		public HandRange UserDefinedHandRange
		{
			get
			{
				return Player.Game.GetUserDefinedHandRange(Path);
			}
			set
			{
				Player.Game.SetUserDefinedHandRange(Path, value);
				ClearCache();
			}
		}
		
		public bool IsBeforeHero
		{
			get
			{
				return _isBeforeHero;
			}
		}

        /// <summary>
        /// Effective enablement: the node's own flag must be set, it must not be pruned, it must be
        /// in the active view, and every ancestor must pass the same test. The setter only writes
        /// the node's own flag.
        /// </summary>
        public bool Enabled
        {
            get
            {
                if (!_enabled || _pruned || !IsInActiveView)
                {
                    return false;
                }

                for (PlayerActionTreeNode node = this.Parent as PlayerActionTreeNode;
                    null != node;
                    node = node.Parent as PlayerActionTreeNode)
                {
                    if (!node.Enabled)
                    {
                        return false;
                    }
                }
                return true;
            }
            set
            {
                _enabled = value;
            }
        }

		public bool Pruned
		{
			get { return _pruned; }
			set { _pruned = value; }
		}
		
		/// <summary>
		/// Returns the single _handRange instance, mutated in place, so every caller sees the same
		/// object and later calls overwrite its ranges. The setter stores a user-defined range.
		/// </summary>
		public HandRange HandRange
		{
			get
			{
				HandRange handRange = null;
				// By operator precedence this reads (big blind AND leaf AND facing no more than
				// already posted) OR (posted chips cover the stack). In both cases the player
				// never decides, so the range is irrelevant.
				if (IsBigBlind && null == FirstNode && MaximumPreviousAction.Amount <= Player.AmountPosted
					|| Player.AmountPosted >= Player.Stack)
				{
					_handRange.IncludeRange = 1.0;  // irrelevant
					handRange = _handRange;
				}
				else if (Action.ActionType.Limp < PlayerAction.Type && null != UserDefinedHandRange)
				{
					handRange = UserDefinedHandRange;
				}
				else
				{
					// A negative cache value is the sentinel written by ClearCache, so the
					// opponent-model estimate runs once per cache lifetime.
					if (0.0 > _includeHandRangeCache)
					{
						_handRange.IncludeRange = EstimateIncludeHandRange();
						// An estimate that maps to a hand rank below 1 (no hands at all) is
						// widened to 0.01, so the range is never empty.
						if (1 > _handRange.IncludeRangeHandRank)
						{
							_handRange.IncludeRange = 0.01;
						}
						_includeHandRangeCache = _handRange.IncludeRange;
					}
					else
					{
						_handRange.IncludeRange = _includeHandRangeCache;
					}
					
					handRange = _handRange;
				}

				// When this player acted earlier in the line, the current range is bounded by that
				// earlier one: the exclusion is copied, and the inclusion cannot widen. Example:
				// earlier include 0.20, estimate 0.30 → 0.20.
				PlayerActionTreeNode openNode = OpenNode;
				if (null != openNode)
				{
					handRange.ExcludeRange = openNode.HandRange.ExcludeRange;

					if (handRange.IncludeRange > openNode.HandRange.IncludeRange)
					{
						handRange.IncludeRange = openNode.HandRange.IncludeRange;
					}
				}

				return handRange;
			}
			set
			{
				UserDefinedHandRange = value;
			}
		}

		// This is the double value with a finer granularity than hand rank.
		public virtual double HoldRange
		{
			get
			{
				// The hero has no estimated range: the hero holds fully when enabled and not at
				// all otherwise.
				if (IsHeroNode)
				{
					return (Enabled) ? 1.0 : 0.0;
				}

				// A big blind whose post already covers the effective stack has nothing left to
				// decide, so it always holds.
				if (IsBigBlind && EffectiveStack <= Player.AmountPosted)
				{
					return 1.0;
				}

				// A player already all in through posted chips always stays in.
				if (Player.AmountPosted >= Player.Stack)
				{
					return 1.0;
				}

				// In every other case the value comes from the node's hand range, evaluated
				// against the hero's hole cards.
				return HandRange.ComputeHoldRange(_playerActionTree.HeroHoleCards);
			}
		}
		
		/// <summary>
		/// Chance, given that the line reached this point, that this player takes this node's
		/// action.
		/// </summary>
		public virtual double HoldProbability
		{
			get
			{
				if (!Enabled)
				{
					return 0.0;
				}

                double probability = 1.0;
				// In a FutureGame the include range is used directly as the chance of continuing.
				if (typeof(FutureGame) == Player.Game.GetType())
				{
					probability = HandRange.IncludeRange; // game is continuing
				}
				else if (IsBeforeHero || IsHeroNode)
				{
					probability = 1.0; // game is continuing
				}
				else
				{
					// Otherwise the hold range is made conditional on this player's own previous
					// hold range in the line, if any.
					double previousHoldRange = 1.0;
					for (PlayerActionTreeNode node = (PlayerActionTreeNode)Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
					{
						if (node.Player.ID == Player.ID)
						{
							previousHoldRange = node.HoldRange;
							break;
						}
					}

					// The ratio is used only when the earlier range is narrower than 1 and the new
					// one is not wider (0.001 tolerance). Example: earlier 0.20, now 0.10 → 0.5.
					// If now is 0.25, the raw 0.25 is used.
					if (1.0 > previousHoldRange && previousHoldRange + 0.001 >= HoldRange)
					{
						probability = HoldRange / previousHoldRange;
					}
					else
					{
						probability = HoldRange;
					}
				}
				return probability;
			}
		}

		/// <summary>
		/// Chance of reaching this node and taking its action. It starts from the parent's value
		/// (which already includes the parent's HoldProbability), but only when this node is in the
		/// active view.
		/// </summary>
		public double AvailableProbability
		{
			get
			{
				double probability = 1.0;
				PlayerActionTreeNode parent = (PlayerActionTreeNode) Parent;
				if (null != parent && IsInActiveView)
				{
					probability = parent.AvailableProbability;
				}

				// Rewinds to the first sibling, then visits the siblings before this one in order.
				// Each enabled sibling sharing a view bit takes its share. Example: earlier holds
				// 0.3 then 0.5 give 1 → 0.7 → 0.35 left for this node.
				if (null != PreviousNode)
				{
					PlayerActionTreeNode node = (PlayerActionTreeNode)PreviousNode;
					while (null != node.PreviousNode)
					{
						node = (PlayerActionTreeNode)node.PreviousNode;
					}
					for (; null != node && node != this; node = (PlayerActionTreeNode)node.NextNode)
					{
						if (node.Enabled && node.IsInViewFilter(this.ViewFilter))
						{
							probability -= probability * node.HoldProbability;
						}
					}
				}
				return probability * HoldProbability;
			}
		}

		/// <summary>
		/// Same sibling chain as AvailableProbability, but local: it ignores the parent and the
		/// view filter, and starts from 1.
		/// </summary>
		public double Probability
		{
			get
			{
				double probability = 1.0;

				if (null != PreviousNode)
				{
					PlayerActionTreeNode node = (PlayerActionTreeNode)PreviousNode;
					while (null != node.PreviousNode)
					{
						node = (PlayerActionTreeNode)node.PreviousNode;
					}
					for (; null != node && node != this; node = (PlayerActionTreeNode)node.NextNode)
					{
						if (node.Enabled)
						{
							probability -= probability * node.HoldProbability;
						}
					}
				}
				return probability * HoldProbability;
			}
		}

		/// <summary>
		/// Chance that the line ends at this node: the available probability minus what enabled
		/// children take, scaled by the game's own global probability. Example: available 0.4, one
		/// child holding 0.25 → 0.4 × 0.75 = 0.3 before scaling.
		/// </summary>
		public virtual double GlobalProbability
		{
			get
			{
				if (!Enabled)
				{
					return 0;
				}

				double probability = AvailableProbability;

				for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
				{
					if (node.Enabled)
					{
						probability -= probability * node.HoldProbability;
					}
				}

				return probability * Player.Game.GlobalProbability;
			}
		}
		
		/// <summary>
		/// Recursive mixture: enabled children, in order, take the remaining probability times
		/// their hold. They contribute their own Equity, and whatever remains weights LocalEquity.
		/// Example: child holds 0.5 and 0.4 give weights 0.5, 0.2, with 0.3 left for local.
		/// </summary>
		public double Equity
		{
			get
			{
				if (!Enabled)
				{
					return 0.0;
				}

				double probability = 1.0;
				double assignedEquity = 0.0;
				for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
				{
					if (node.Enabled)
					{
						double holdProbability = probability * node.HoldProbability;
						assignedEquity += holdProbability * node.Equity;
						probability = probability - holdProbability;
					}
				}
				return assignedEquity + probability * LocalEquity;
			}
		}
		
		/// <summary>
		/// Probability-weighted sum over the outcomes; 0 when none were produced.
		/// </summary>
		public double LocalEquity
		{
			get
			{
				double localEquity = 0.0;
				if (null != Outcomes)
				{
					foreach (Outcome outcome in Outcomes)
					{
						localEquity += outcome.Probability * outcome.Equity;
					}
				}
				return localEquity;
			}
		}

		/// <summary>
		/// Built on first access and kept for the node's lifetime; ClearCache does not reset it.
		/// </summary>
		public ArrayList Outcomes
		{
			get
			{
				if (null == _outcomes)
				{
					InitializeOutcomes();
				}
				return _outcomes;
			}
		}

        /// <summary>
        /// The caches are reset before the action is attached. At this point the node has no
        /// children or siblings, so only its own range is cleared.
        /// </summary>
        public PlayerActionTreeNode(PlayerActionTree playerActionTree, Player player, Action action, PlayerActionTree.ViewFilter viewFilter)
        {
            _playerActionTree = playerActionTree;
            _player = player;
            _handRange = new HandRange();
            _isBeforeHero = false;
            _enabled = true;
            _pruned = false;
            _initialized = false;
            _viewFilter = viewFilter;
            ClearCache();

            _playerAction = action;
            if (null != action)
            {
                _playerAction = action;

                // Mutates the caller's Action object: its amount is never below what the player
                // has already posted.
                if (_playerAction.Amount < player.AmountPosted)
                {
                    _playerAction.Amount = player.AmountPosted;
                }

                // A call is raised to the amount needed, capped at the stack. Example: posted 50,
                // to call 200, stack 150 → 50 is raised to 150.
                if (Action.ActionType.Call == PlayerAction.Type)
                {
                    int amountToCall = Player.ComputeAmountToCall();

                    if (PlayerAction.Amount < amountToCall && PlayerAction.Amount < Player.Stack)
                    {
                        PlayerAction.Amount = (Player.Stack < amountToCall) ? Player.Stack : amountToCall;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the node as lying before the hero, which makes Depth 0 and HoldProbability 1.
        /// </summary>
        public PlayerActionTreeNode(PlayerActionTree playerActionTree,
                                    Player player, 
                                    Action action,
                                    PlayerActionTree.ViewFilter viewFilter,
                                    bool isBeforeHero)
                                    : this(playerActionTree, player, action, viewFilter)
        {
            _isBeforeHero = isBeforeHero;
        }

		/// <summary>
		/// Recurses into the first child and the next sibling, so it clears this node, its whole
		/// subtree, and every later sibling with its subtree. The -1 value is the re-estimate
		/// sentinel used by HandRange.
		/// </summary>
		public void ClearCache()
		{
			_handRange.Clear();
			_includeHandRangeCache = -1.0;
			if (null != FirstNode)
			{
				((PlayerActionTreeNode)FirstNode).ClearCache();
			}
			if (null != NextNode)
			{
				((PlayerActionTreeNode)NextNode).ClearCache();
			}
		}
		
		/// <summary>
		/// Prints only this node and does not recurse into children. Nodes with zero local
		/// Probability are skipped. Options of level 1 and up add range and probability lines;
		/// level 2 and up also dumps outcomes with positive global probability.
		/// </summary>
		public void Dump(TextWriter dw, PlayerActionTree.DumpOption dumpOption, int indentLevel)
		{
			if (0 == Probability)
			{
				return;
			}

			string indent = new string(' ', 2 * indentLevel);

			dw.WriteLine("{0}Node         : Root|{1}", indent, Path);
		
			if (1 <= (int)dumpOption)
			{
				dw.WriteLine("{0}  Hand Range : {1}", indent, HandRange.ToString());
				dw.WriteLine("{0}  Hold Range : {1:0.0000}", indent, HoldRange);
				dw.WriteLine("{0}  HoldProbability: {1:0.0000}", indent, HoldProbability);
				dw.WriteLine("{0}  Probability: {1:0.0000}", indent, Probability);
				dw.WriteLine("{0}  LocalEquity: {1}", indent, Math.Round(LocalEquity));
				dw.WriteLine("{0}  Equity     : {1}", indent, Math.Round(Equity));
			
				if (2 <= (int)dumpOption && null != Outcomes)
				{
					dw.WriteLine("{0}  Outcomes:", indent);
					foreach (Outcome outcome in Outcomes)
					{
						if (0 < outcome.GlobalProbability)
						{
							outcome.Dump(dw, dumpOption, indentLevel);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns this node or the nearest ancestor whose player sits at the given seat index, or
		/// null if none does.
		/// </summary>
		public PlayerActionTreeNode FindNodeByIndex(int index)
		{
			PlayerActionTreeNode node = this;
			for (; null != node; node = (PlayerActionTreeNode)node.Parent)
			{
				if (node.Player.Index == index)
				{
					break;
				}
			}
			return node;
		}

		/// <summary>
		/// The path is a '|'-separated list of player IDs, as built by Path, so the search normally
		/// starts at the root. It matches a whole element, or peels off a matching first element
		/// and searches the children with the rest. Failing that, it tries later siblings. Example:
		/// "A|B" at node A searches A's children for "B".
		/// </summary>
		public PlayerActionTreeNode FindNode(string path)
		{
			if (this.PathElementName == path)
			{
				return this;
			}

			PlayerActionTreeNode foundNode = null;
			
			// Splitting into at most two parts keeps any remaining separators inside the tail for
			// the next level.
			string[] pathElements = path.Split(new char[]{'|'}, 2);
			if (2 == pathElements.Length && this.PathElementName == pathElements[0])
			{
				PlayerActionTreeNode child = (PlayerActionTreeNode)this.FirstNode;
				if (null != child)
				{
					if (null != (foundNode = child.FindNode(pathElements[1])))
					{
						return foundNode;
					}
				}
			}

			PlayerActionTreeNode nextSibling = (PlayerActionTreeNode)this.NextNode;
			if (null != nextSibling)
			{
				if (null != (foundNode = nextSibling.FindNode(path)))
				{
					return foundNode;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Nearest strict ancestor belonging to the same player, i.e. this player's earlier action
		/// in the line; null if this is the player's first action.
		/// </summary>
		public PlayerActionTreeNode OpenNode
		{
			get
			{
				PlayerActionTreeNode node = (PlayerActionTreeNode)this.Parent;
				while (null != node && node.Player.ID != Player.ID)
				{
					node = (PlayerActionTreeNode)node.Parent;
				}
				return node;
			}
		}

		/// <summary>
		/// How a push is presented. It may be shown as a check, a call or a push depending on what
		/// it can actually win or lose.
		/// </summary>
		public Action DisplayPlayerAction
		{
			get
			{
				// Only pushes are adjusted for display
				if (Action.ActionType.Push > PlayerAction.Type)
				{
					return PlayerAction;
				}

				int maximumAmount = 0;
				int maximumStack = 0;

				// Collects the largest bet and the largest stack among the actions since this
				// player last acted.
				for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
				{
					if (Player.ID == node.Player.ID)
					{
						break;
					}
                   
					if (maximumAmount < node.PlayerAction.Amount)
					{
						maximumAmount = node.PlayerAction.Amount;
					}
                    if (maximumStack < node.Player.Stack)
					{
						maximumStack = node.Player.Stack;
					}
				}
				// A bet larger than this player's stack can only be matched up to the stack.
				if (maximumAmount > Player.Stack)
				{
					maximumAmount = Player.Stack;
				}
				
				// If any player still to act (a child) has more chips than the bet to match, a
				// real push is shown.
				for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
				{
					if (maximumAmount < node.Player.Stack)
					{
						return new Action(Action.ActionType.Push, Player.Index, Player.Stack);
					}
				}
				
				// Example: the largest previous bet is 300, the stack 1000, every child stack ≤
				// 300, and the blind posted 100. It is not a check; no previous stack exceeds 300,
				// so it shows Call 300.
				if (maximumAmount <= Player.BlindPosted)
				{
					return new Action(Action.ActionType.Check, Player.Index, Player.AmountPosted);
				}
				if (maximumAmount >= Player.Stack || maximumStack <= maximumAmount)
				{
					return new Action(Action.ActionType.Call, Player.Index, maximumAmount);
				}

                return new Action(Action.ActionType.Push, Player.Index, Player.Stack);
			}
		}

		// Returns true if the player has already gone all in.
		private bool IsPreviouslyAllIn(string playerID)
		{
			for (PlayerActionTreeNode node = this; null != node; node = (PlayerActionTreeNode)node.Parent)
			{
				if (node.Player.ID == playerID)
				{
					if (Action.ActionType.Push == node.PlayerAction.Type
						|| node.PlayerAction.Amount >= node.Player.Stack)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the player's recorded action in the game, not the tree. Types at or below Call
		/// never count; otherwise all in when the bet or posts cover the stack, or when no other
		/// player in the line has more chips than the bet.
		/// </summary>
		private bool IsPlayerAllIn(Player player)
		{
			if (Action.ActionType.Call >= player.Action.Type)
			{
				return false;
			}

			if (player.Action.Amount >= player.Stack
				|| player.AmountPosted >= player.Stack)
			{
				return true;
			}

			for (PlayerActionTreeNode node = this; null != node; node = node.Parent as PlayerActionTreeNode)
			{
				if (node.Player.ID != player.ID && node.Player.Stack > player.Action.Amount)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True when no action from this node up to the root has a type ordered above Raise.
		/// </summary>
		private bool GameHasLimpersOnly
		{
			get
			{
				bool gameHasLimpersOnly = false;
				for (PlayerActionTreeNode node = this; null != node; node = node.Parent as PlayerActionTreeNode)
				{
					if (Action.ActionType.Raise < node.PlayerAction.Type)
					{
						gameHasLimpersOnly = true;
						break;
					}
				}
				return !gameHasLimpersOnly;
			}
		}

		/// <summary>
		/// Grows the HeroPush view below the hero's action, adding push children for the players
		/// who can still respond. The _initialized flag (shared with InitializeHeroFold) makes it
		/// run once per node.
		/// </summary>
		public virtual void InitializeHeroPush()
		{
			if(_initialized)
			{
				return;
			}

            _initialized = true;

			// Expands only lines that contain the hero and lie at most three steps past the hero,
			// which bounds the tree's size.
			if (null == FindHeroNode() || Depth > 3)
			{
				return;
			}

			Game game = _player.Game;
			int playerIndex = _player.Index;
			int heroIndex = game.Hero.Index;

			// Players seated strictly between this player and the hero, taken only if their
			// recorded action ranks above Call and they are not already all in on this line.
			for (int i = playerIndex + 1; i < heroIndex; i++)
			{
				Player player = (Player)game.Players[i];
				if (i > heroIndex || (i < heroIndex && Action.ActionType.Call < player.Action.Type))
				{
					if (IsPreviouslyAllIn(player.ID))
					{
						continue;
					}

					PlayerActionTreeNode node = new PlayerActionTreeNode(_playerActionTree, player, new Action(Action.ActionType.Push, player.Index, player.Stack), PlayerActionTree.ViewFilter.HeroPush);
					AddChild(node);

					node.InitializeHeroPush();
				}
			}

			// Players seated after both are added when this player sits after the hero, or when
			// neither the hero nor this player appears above this node.
			if (playerIndex > heroIndex || (!IsChildOf(game.Hero.ID) && !IsChildOf(Player.ID)))
			{
				// Example: this player at seat 5 and hero at seat 3 start the scan at 6; this
				// player at 1 and hero at 3 start it at 4.
				int afterHero = ((playerIndex > heroIndex) ? playerIndex : heroIndex) + 1;
				for (int i = afterHero; i < game.Players.Count; i++)
				{
					Player player = (Player)game.Players[i];
					if (IsPreviouslyAllIn(player.ID))
					{
						continue;
					}
					
					PlayerActionTreeNode node = new PlayerActionTreeNode(_playerActionTree, player, new Action(Action.ActionType.Push, player.Index, player.Stack), PlayerActionTree.ViewFilter.HeroPush);
					AddChild(node);
					node.InitializeHeroPush();
				}
			}
            
			// After wrapping past the hero, earlier-seated players who raised get another push
			// response.
			if (playerIndex >= heroIndex)
			{
				for (int i = 0; i < playerIndex && i < heroIndex; i++)
				{
					Player player = (Player)game.Players[i];
					if (Action.ActionType.Call < player.Action.Type)
					{
						if (IsPreviouslyAllIn(player.ID))
						{
							continue;
						}

						PlayerActionTreeNode node = new PlayerActionTreeNode(_playerActionTree, player, new Action(Action.ActionType.Push, player.Index, player.Stack), PlayerActionTree.ViewFilter.HeroPush);
						AddChild(node);
						
						node.InitializeHeroPush();
					}
				}
			}

			// Only a node that committed its stack has previous all-in opponents; otherwise this
			// block is skipped.
			if (1 <= PreviousAllInOpponents.Count)
			{
				PlayerActionTreeNode foldNode = null;
				for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
				{
					if (node.IsHeroNode)
					{
						continue;
					}
					// A child that holds with certainty and has not acted before in the line is
					// sure to call. All other non-hero children are pruned, because the certain
					// caller ends the alternatives.
					if (1.0 <= node.HoldProbability)
					{
						// Only handle previously unmatched pushes (FindPreviousPlayerActionNode == null)
						if (null == node.FindPreviousPlayerActionNode(node.Player))
						{
							foldNode = node;
							break;
						}
					}
				}
				if (null != foldNode)
				{
					for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
					{
						if (!node.IsHeroNode)
						{
							if (node != foldNode)
							{
								node.Pruned = true;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Grows the HeroFold view for lines in which the hero is not involved. It shares the
		/// _initialized guard with InitializeHeroPush.
		/// </summary>
		public virtual void InitializeHeroFold()
		{
			if (_initialized)
			{
				return;
			}

			_initialized = true;

			bool gameHasLimpersOnly = GameHasLimpersOnly;
			
			// Stops once the hero is above, beyond one step, or, when some action ranks above
			// Raise, when four or more outcomes already exist. Reading Outcomes here builds them.
			if (null != FindHeroNode() 
				|| 1 < Depth 
				|| (!gameHasLimpersOnly && 4 <= Outcomes.Count))
			{
				return;
			}
			
			// Tests the Limp bits of the action type as flags: a big blind whose action includes
			// them gets no responses.
			if (IsBigBlind && 0 != ((byte)Action.ActionType.Limp & (byte)PlayerAction.Type))
			{
				return;
			}

			Game game = _player.Game;
			int playerIndex = _player.Index;
			int heroIndex = game.Hero.Index;

			for (int i = playerIndex + 1; i < heroIndex; i++)
			{
				Player player = (Player)game.Players[i];
				if (i > heroIndex || (i < heroIndex && Action.ActionType.Call < player.Action.Type))
				{
					if (IsPreviouslyAllIn(player.ID))
					{
						continue;
					}
					
					PlayerActionTreeNode node = new PlayerActionTreeNode(_playerActionTree, player, new Action(Action.ActionType.Push, player.Index, player.Stack), PlayerActionTree.ViewFilter.HeroFold);
					AddChild(node);
					
					node.InitializeHeroFold();
				}
			}

			if (playerIndex > heroIndex || (!IsChildOf(game.Hero.ID) && !IsChildOf(Player.ID)))
			{
				int afterHero = ((playerIndex > heroIndex) ? playerIndex : heroIndex) + 1;
				for (int i = afterHero; i < game.Players.Count; i++)
				{
					Player player = (Player)game.Players[i];
					if (IsPreviouslyAllIn(player.ID))
					{
						continue;
					}
					
					PlayerActionTreeNode node = new PlayerActionTreeNode(_playerActionTree, player, new Action(Action.ActionType.Push, player.Index, player.Stack), PlayerActionTree.ViewFilter.HeroFold);
					AddChild(node);
					node.InitializeHeroFold();
				}
			}

			// When only limps and raises occurred, earlier-seated players do not get push
			// responses.
			if (!gameHasLimpersOnly)
			{
				for (int i = 0; i < playerIndex && i < heroIndex; i++)
				{
					Player player = (Player)game.Players[i];
					if (Action.ActionType.Call < player.Action.Type)
					{
						if (IsPreviouslyAllIn(player.ID))
						{
							continue;
						}

						PlayerActionTreeNode node = new PlayerActionTreeNode(_playerActionTree, player, new Action(Action.ActionType.Push, player.Index, player.Stack), PlayerActionTree.ViewFilter.HeroFold);
						AddChild(node);
						
						node.InitializeHeroFold();
					}
				}
			}
			
			// A limped line whose only response so far is the tree's hero node also gets a
			// big-blind check, so the line has a non-hero continuation.
			if (gameHasLimpersOnly && FirstNode == PlayerActionTree.HeroNode)
			{
				Player player = (Player)game.BigBlindPlayer;
				PlayerActionTreeNode node = new PlayerActionTreeNode(_playerActionTree, player, new Action(Action.ActionType.Check, player.Index, 0), PlayerActionTree.ViewFilter.HeroFold);
				AddChild(node);
				
				node.InitializeHeroFold();
			}

			PlayerActionTreeNode foldNode = null;
			for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
			{
				if (node.IsHeroNode)
				{
					continue;
				}
				// Same certain-caller pruning as for HeroPush, except that children whose action
				// includes the Limp bits cannot be the certain caller.
				if (1.0 <= node.HoldProbability)
				{
					// Only handle previously unmatched pushes (FindPreviousPlayerActionNode == null)
					if (null == node.FindPreviousPlayerActionNode(node.Player)
						&& Action.ActionType.Limp != (Action.ActionType.Limp & node.PlayerAction.Type))
					{
						foldNode = node;
						break;
					}
				}
			}
			if (null != foldNode)
			{
				for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
				{
					if (!node.IsHeroNode)
					{
						if (node != foldNode)
						{
							node.Pruned = true;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// True if any strict ancestor belongs to the given player.
		/// </summary>
		private bool IsChildOf(string playerID)
		{
			bool isChild = false;
			for (PlayerActionTreeNode node = (PlayerActionTreeNode)Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
			{
				if (node.Player.ID == playerID)
				{
					isChild = true;
					break;
				}
			}
			return isChild;
		}
		
		/*
		 * If the opponent called, the previous action determines whether the opponent
		 * called a limp, open raiser or all-in. Following function
		 * ensures that at least one child node has been added to each node in the game tree.
		 */
		public void InitializePreviousActionNode()
		{
			// Reading Outcomes builds them first; a node with two or more already needs no extra
			// children.
			if (2 <= Outcomes.Count)
			{
				return;
			}

			// Only when the first child is the tree's hero node: walks down the root's first-child
			// chain until this player is reached.
			if (this.FirstNode == PlayerActionTree.HeroNode)
			{
				for (PlayerActionTreeNode node = PlayerActionTree.Root; null != node; node = (PlayerActionTreeNode)node.FirstNode)
				{
					if (Player.ID == node.Player.ID)
					{
						break;
					}
					
					// Each earlier player who raised short of their stack and below this node's
					// amount gets a push child, which is then expanded with InitializeHeroFold.
					if (Action.ActionType.Call < node.PlayerAction.Type && node.PlayerAction.Amount < node.Player.Stack && node.PlayerAction.Amount < PlayerAction.Amount)
					{
						PlayerActionTreeNode child = new PlayerActionTreeNode(_playerActionTree, node.Player, new Action(Action.ActionType.Push, node.Player.Index, node.Player.Stack), ViewFilter);
						AddChild(child);
						
						child.InitializeHeroFold();
					}
				}
			}
		}
		
		/// <summary>
		/// Empty unless this node's action covers its stack. Otherwise it lists the enabled
		/// ancestors whose players are in the pot against this all-in. Each is inserted at the
		/// front, so the list runs root-first.
		/// </summary>
		public ArrayList PreviousAllInOpponents
		{
			get
			{
				ArrayList allInOpponents = new ArrayList();
				if (null == PlayerAction || PlayerAction.Amount < Player.Stack)
				{
					return allInOpponents;
				}

				for (PlayerActionTreeNode node = (PlayerActionTreeNode)Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
				{
					if (node.Enabled)
					{
						if (node.PlayerAction.Amount >= node.Player.Stack)
						{
                            allInOpponents.Insert(0, node.Player);
                        }
						else
						{
							// A short ancestor still counts when its bet matches the largest among
							// this node and the other enabled ancestors. Example: this pushes 500,
							// A bet 300 of 1000, B bet 500 of 2000 → only B counts.
							int maximumAmount = PlayerAction.Amount;
							for (PlayerActionTreeNode previousNode = (PlayerActionTreeNode)Parent; null != previousNode; previousNode = (PlayerActionTreeNode)previousNode.Parent)
							{
								if (previousNode.Enabled)
								{
									if (previousNode != node && maximumAmount < previousNode.PlayerAction.Amount)
									{
										maximumAmount = previousNode.PlayerAction.Amount;
									}
								}
							}
							if (node.PlayerAction.Amount >= maximumAmount)
							{
								allInOpponents.Insert(0, node.Player);
							}
						}
					}
				}

				return allInOpponents;
			}			
		}

		 // return the number of opponents certain to call due to pot committment
		public int PreviousPotCommittedOpponentCount
		{
			// Counts enabled ancestors that are all in, or that have a caller node with an include
			// range no wider than their own, or whose bet matches the largest bet in the line.
			// Evaluating HandRange here may trigger range estimation on ancestors.
			get
			{
				int count = 0; // return 0 if no previous opponents pot commit

				for (PlayerActionTreeNode node = (PlayerActionTreeNode)Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
				{
					if (node.Enabled)
					{
						if (node.PlayerAction.Amount >= node.Player.Stack)
						{
							count++;
						}
						else
						{
							// Second condition -- node cannot be pot committed
							// to the previous node, by definition

							PlayerActionTreeNode otherNode = null;

							PlayerActionTreeNode callerNode = node.FindCallerNode();
							otherNode = callerNode;
							if (null != callerNode && node.HandRange.IncludeRange >= otherNode.HandRange.IncludeRange)
							{
								count++;
							}
							else
							{
								int maximumAmount = PlayerAction.Amount;
								for (PlayerActionTreeNode previousNode = (PlayerActionTreeNode)Parent; previousNode != null; previousNode = (PlayerActionTreeNode)previousNode.Parent)
								{
									if (previousNode.Enabled)
									{
										if (previousNode != node && maximumAmount < previousNode.PlayerAction.Amount)
										{
											maximumAmount = previousNode.PlayerAction.Amount;
										}
									}
								}

								if (node.PlayerAction.Amount >= maximumAmount)
								{
									count++;
								}								

							}
						}
					}
				}

				return count;
			}
		}
		
		/// <summary>
		/// A disabled node skips its own subtree but still passes pruning on to its next sibling.
		/// </summary>
		public void PruneTree()
		{
			if (!Enabled)
			{
				if (null != this.NextNode)
				{
					((PlayerActionTreeNode)this.NextNode).PruneTree();
				}
				return;
			}

			PlayerActionTreeNode node;
			// Follows the first-child chain; each of those calls also walks its own later
			// siblings.
			for (node = this.FirstNode as PlayerActionTreeNode; null != node; node = node.FirstNode as PlayerActionTreeNode)
			{
				node.PruneTree();
			}

			for (node = this.NextNode as PlayerActionTreeNode; null != node; node = node.NextNode as PlayerActionTreeNode)
			{
                node.PruneTree();
			}

			// More than two opponents already all in is treated as too deep to analyse. Global
			// probability is read before the node is pruned, so the tree flag reflects the
			// branch's weight.
			ArrayList allInOpponents = PreviousAllInOpponents;
			if (2 < allInOpponents.Count)
			{
				if (0.1 <= GlobalProbability)
				{
					PlayerActionTree.SignificantBranchPruned = true;
				}

				Pruned = true;
			}
		}

        /// <summary>
        /// Builds the showdown outcomes from the number of opponents already all in; three or more
        /// leave the list empty. heroIndex holds this node's player seat index.
        /// </summary>
        protected virtual void InitializeOutcomes()
        {
            if (null != _outcomes)
            {
                return;
            }

            _outcomes = new ArrayList();
            ArrayList allInOpponents = PreviousAllInOpponents;
            int heroIndex = _player.Index;
            Player prevPlayer1, prevPlayer2;
            switch (allInOpponents.Count)
            { 
                default:
                    break;

                // With no all-in opponent, outcomes exist only for actions above Call.
                case 0:
                    if ((null != PlayerAction) && (Action.ActionType.Call < PlayerAction.Type))
                    {
                        int maximumAmount = 0;
                        if (Action.ActionType.Push > PlayerAction.Type)  // Only handles simple bringins case
                        {
                            for (PlayerActionTreeNode node = this; null != node; node = (PlayerActionTreeNode)node.Parent)
                            {
                                if (maximumAmount < node.PlayerAction.Amount)
                                {
                                    maximumAmount = node.PlayerAction.Amount;
                                }
                            }
                        }

                        Game game = Player.Game;
                        // A walk: this player is not the hero, and the hero is the big blind and
                        // the only response. If either the hero's stack or the largest bet fits
                        // within big blind plus ante, a hero check child is added and no outcomes
                        // are recorded.
                        if ((Player != game.Hero) && (game.Hero == game.BigBlindPlayer) && 
                            (1 == ChildCount) && (game.Hero == ((PlayerActionTreeNode)FirstNode).Player) && 
                            (0 < maximumAmount) && (game.Hero.Stack <= game.BigBlind + game.Ante || maximumAmount <= game.BigBlind + game.Ante))
                        {
                            PlayerActionTreeNode child = new PlayerActionTreeNode(_playerActionTree, game.Hero, new Action(Action.ActionType.Check, game.Hero.Index, game.ActualBigBlind), ViewFilter);
                            AddChild(child);

                            return;
                        }

                        // A big blind checking meets every caller on the root's first-child chain
                        // down to the hero.
                        if ((Action.ActionType.Check == PlayerAction.Type) && IsBigBlind)
                        {
                            for (PlayerActionTreeNode node = (PlayerActionTreeNode)Root; null != node && !node.IsHeroNode; node = (PlayerActionTreeNode)node.FirstChild)
                            {
                                if (Action.ActionType.Call == node.PlayerAction.Type)
                                {
                                    _outcomes.Add(new Outcome(this, node.Player.Index));
                                }
                            }
                        } 
                        else if (Action.ActionType.Push > PlayerAction.Type)  // Only handles simple bringins case
                        {
                            // For a bet below a push, any ancestor that went all in or bet at
                            // least as much is in the pot.
                            for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
                            {
                                if (node.PlayerAction.Amount >= node.Player.Stack || node.PlayerAction.Amount >= PlayerAction.Amount)
                                {
                                    _outcomes.Add(new Outcome(this, node.Player.Index));
                                }
                            }
                        }
                        _outcomes.Add(new Outcome(this, heroIndex));
                    }
                    break;

                // One all-in opponent always gets an outcome. Other earlier callers are included
                // only when this node calls with a stack larger than the all-in player's.
                case 1:
                    prevPlayer1 = (Player)allInOpponents[0];
                    _outcomes.Add(new Outcome(this, prevPlayer1.Index));
                    if (Action.ActionType.Call == this.PlayerAction.Type &&
                        Player.Stack > prevPlayer1.Stack)
                    {
                        // If hero has a call, other callers besides the allin player
                        // can only be required to show down if hero had a better stack

                        for (PlayerActionTreeNode node = (PlayerActionTreeNode)this.Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
                        {                            
                            if (node.Enabled
                                && node.Player.ID != prevPlayer1.ID 
                                && Action.ActionType.Call == node.PlayerAction.Type)
                            {
                                _outcomes.Add(new Outcome(this, node.Player.Index));
                            }
                        }
                    }
                    if (Action.ActionType.Call < PlayerAction.Type)
                    {
                        _outcomes.Add(new Outcome(this, heroIndex));
                    }
                    break;

                // Two all-in opponents: the outcome set depends on how this player's stack
                // compares with theirs. Example: stacks this 800, first 1000, second 500 → the
                // second branch below (this is shorter than the first only).
                case 2:
                    prevPlayer1 = (Player)allInOpponents[0];
                    prevPlayer2 = (Player)allInOpponents[1];
                    if (Action.ActionType.Call >= PlayerAction.Type)
                    {
                        _outcomes.Add(new Outcome(this, prevPlayer1.Index));
                        _outcomes.Add(new Outcome(this, prevPlayer2.Index));
                    }
                    else if (this.Player.Stack < prevPlayer1.Stack)
                    {
                        if (this.Player.Stack < prevPlayer2.Stack)
                        {
                            _outcomes.Add(new Outcome(this, prevPlayer1.Index));
                            _outcomes.Add(new Outcome(this, prevPlayer2.Index));
                            _outcomes.Add(new Outcome(this, heroIndex, prevPlayer1.Index));
                            _outcomes.Add(new Outcome(this, heroIndex, prevPlayer2.Index));
                        }
                        else
                        {
                            _outcomes.Add(new Outcome(this, prevPlayer1.Index));
                            _outcomes.Add(new Outcome(this, prevPlayer2.Index, prevPlayer1.Index));
                            _outcomes.Add(new Outcome(this, prevPlayer2.Index, heroIndex));
                            _outcomes.Add(new Outcome(this, heroIndex));
                        }
                    }
                    else if (prevPlayer1.Stack < prevPlayer2.Stack)
                    {
                        _outcomes.Add(new Outcome(this, prevPlayer1.Index, prevPlayer2.Index));
                        _outcomes.Add(new Outcome(this, prevPlayer1.Index, heroIndex));
                        _outcomes.Add(new Outcome(this, prevPlayer2.Index));
                        _outcomes.Add(new Outcome(this, heroIndex));
                    }
                    else
                    {
                        _outcomes.Add(new Outcome(this, prevPlayer1.Index));
                        _outcomes.Add(new Outcome(this, prevPlayer2.Index, prevPlayer1.Index));
                        _outcomes.Add(new Outcome(this, prevPlayer2.Index, heroIndex));
                        _outcomes.Add(new Outcome(this, heroIndex));
                    }
                    break;
            }
        }

		 // return the most recent node in the same position
		public PlayerActionTreeNode FindFirstPlayerActionNode(Player player)
		{
			if (null == Player)
			{
				return null;
			}

			if (Player.ID == player.ID)
			{
				return this;
			}

			PlayerActionTreeNode foundNode = null;
			if (null != NextNode)
			{
				foundNode = ((PlayerActionTreeNode)NextNode).FindFirstPlayerActionNode(player);
			}
			if (null == foundNode && null != FirstNode)
			{
				foundNode = ((PlayerActionTreeNode)FirstNode).FindFirstPlayerActionNode(player);
			}

			return foundNode;
		}

		 // return the previous position's node
		public PlayerActionTreeNode FindPreviousPlayerActionNode(Player player)
		{
			if (null != Parent)
			{
				PlayerActionTreeNode parent = (PlayerActionTreeNode)Parent;
				if (null == parent.Player)
				{
					return null;
				}

				if (parent.Player.ID == player.ID)
				{
					return parent;
				}
				return parent.FindPreviousPlayerActionNode(player);
			}
			return null;
		}

		 // returns the earliest pusher's node
		public PlayerActionTreeNode FindPusherNode()
		{
			// Keeps overwriting while walking up, so the result is the topmost ancestor whose bet
			// covers its stack. This node itself is never considered.
			PlayerActionTreeNode pushingNode = null;
			for (PlayerActionTreeNode node = (PlayerActionTreeNode)Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
			{
				if (null != node._player && node.PlayerAction.Amount >= node._player.Stack)
				{ 					
					pushingNode = node;
				}
			}
			return pushingNode;
		}
		
		public Player FindPusher()
		{
			PlayerActionTreeNode pusher = FindPusherNode();
			if (null == pusher)
			{
				return null;
			}
			return pusher.Player;
		}

		// returns the node of the player who called or raised one of the pushers
		public PlayerActionTreeNode FindCallerNode()
		{
			// Null when nobody pushed or the pusher is the direct parent. Otherwise it is the
			// first ancestor below the pusher whose bet reaches its own effective stack.
			PlayerActionTreeNode pusherNode = FindPusherNode();
			if (null == pusherNode || pusherNode == Parent)
			{
				return null;
			}

			for (PlayerActionTreeNode node = (PlayerActionTreeNode)Parent; null != node && node != pusherNode; node = (PlayerActionTreeNode)node.Parent)
			{
				if (node.PlayerAction.Amount >= node.EffectiveStack)
				{
					return node;
				}
			}

			return null;
		}
		
		public Player FindCaller()
		{
			PlayerActionTreeNode caller = FindCallerNode();
			if (null == caller)
			{
				return null;
			}
			return caller._player;
		}
		
		/// <summary>
		/// Compares the Player reference with game.Hero, unlike IsHeroNode, which compares IDs.
		/// </summary>
		public PlayerActionTreeNode FindHeroNode()
		{
			if (IsHeroNode)
			{
				return this;
			}
			
			PlayerActionTreeNode node = (PlayerActionTreeNode)Parent;
			Player hero = Player.Game.Hero;
			for (; null != node; node = (PlayerActionTreeNode)node.Parent)
			{
				if (node.Player == hero)
				{
					return node;
				}
			}
			return null;
		}

		private int MaximumPreviousStack
		{
			get
			{
				int maximumStack = 0;
				// Largest stack among ancestors acting since this player last acted; the walk also
				// stops at an ancestor with a null player.
				for (PlayerActionTreeNode node = (PlayerActionTreeNode)Parent; null != node && null != node.Player && node.Player.ID != Player.ID; node = (PlayerActionTreeNode)node.Parent)
				{
					if (maximumStack < node.Player.Stack)
					{
						maximumStack = node.Player.Stack;
					}
				}
				return maximumStack;
			}
		}

		private int MaximumLeftToActStack
		{
			get
			{
				int maximumStack = 0;
				// Largest stack among the children, the players still to respond.
				for (PlayerActionTreeNode node = (PlayerActionTreeNode)FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
				{
					if (maximumStack < node.Player.Stack)
					{
						maximumStack = node.Player.Stack;
					}
				}
				return maximumStack;
			}
		}

		/// <summary>
		/// This player's stack capped at the larger of the two stack maxima. Example: previous
		/// 1500, left to act 800, own 2000 → 1500; with own 1000 → 1000. With no ancestors and no
		/// children both maxima are 0, giving 0.
		/// </summary>
		public int EffectiveStack
		{
			get
			{
				int maximumPreviousStack = MaximumPreviousStack;
				int maximumLeftToActStack = MaximumLeftToActStack;

				if (maximumPreviousStack > maximumLeftToActStack)
				{
					if (Player.Stack >= maximumPreviousStack)
					{
						return maximumPreviousStack;
					}
					return Player.Stack;
				}
				
				if (Player.Stack >= maximumLeftToActStack)
				{
					return maximumLeftToActStack;
				}
				return Player.Stack;
			}
		}

		private Action MaximumPreviousAction
		{
			get
			{
				Action maximumAction = null;
				// On equal amounts the nearer ancestor is kept, because the comparison is strict.
				// The result is never null: a None action stands in when there are no ancestors.
				for (PlayerActionTreeNode node = (PlayerActionTreeNode)Parent; null != node; node = (PlayerActionTreeNode)node.Parent)
				{
					if (null == maximumAction || maximumAction.Amount < node.PlayerAction.Amount)
					{
						maximumAction = node.PlayerAction;
					}
				}
				if (null == maximumAction)
				{
					maximumAction = new Action(Action.ActionType.None);
				}
				return maximumAction;
			}
		}

		/// <summary>
		/// Chooses an action only when none is set. It returns false when this player's previous
		/// action already matches the largest bet, leaving nothing to respond to.
		/// </summary>
		protected bool InitializeAction()
		{
			if (null != _playerAction)
			{
				return true;
			}

			Action maximumPreviousAction = MaximumPreviousAction;
			
			if (null != maximumPreviousAction)
			{
				PlayerActionTreeNode previousPositionNode = FindPreviousPlayerActionNode(Player);
				if (null != previousPositionNode && maximumPreviousAction.Amount <= previousPositionNode.PlayerAction.Amount)
				{
					return false;
				}
			}

			int effectiveStack = EffectiveStack;

			// Order of choices: no bet above Call → check; posts cover the stack → check; the bet
			// covers the stack → call all; the bet reaches the effective stack → call it;
			// otherwise push.
			if (null == maximumPreviousAction || Action.ActionType.Call >= maximumPreviousAction.Type)
			{
				_playerAction = new Action(Action.ActionType.Check, Player.Index, Player.AmountPosted);
			}
			else if (Player.AmountPosted >= Player.Stack)
			{
				_playerAction = new Action(Action.ActionType.Check, Player.Index, Player.Stack);
			}
			else if (maximumPreviousAction.Amount >= Player.Stack)
			{
				_playerAction = new Action(Action.ActionType.Call, Player.Index, Player.Stack);
			}
			else if (maximumPreviousAction.Amount >= effectiveStack)
			{
				_playerAction = new Action(Action.ActionType.Call, Player.Index, maximumPreviousAction.Amount);
			}
			else
			{
				_playerAction = new Action(Action.ActionType.Push, Player.Index, Player.Stack);
			}

			return (null != _playerAction);
		}

		public virtual bool IsHeroNode
		{
			get
			{
				return Player.ID == Player.Game.Hero.ID;
			}
		}
		
		/// <summary>
		/// The big blind is taken to be the last seat in the game's player list.
		/// </summary>
		public virtual bool IsBigBlind
		{
			get
			{
				return Player.Index == Player.Game.Players.Count - 1;
			}
		}
		
		/// <summary>
		/// "Null" is the path element for a node without a player, which keeps Path and FindNode
		/// consistent.
		/// </summary>
		public virtual string PathElementName
		{
			get
			{
				if (null == Player)
				{
					return "Null";
				}
				return Player.ID;
			}
		}
		
		/// <summary>
		/// Root-first player IDs joined by '|', e.g. "P1|P4|P6". An ID containing '|' would be
		/// split differently by FindNode.
		/// </summary>
		public string Path
		{
			get
			{
				StringBuilder pathBuilder = new StringBuilder();
				
				for (PlayerActionTreeNode node = this; null != node; node = (PlayerActionTreeNode)node.Parent)
				{
					if (0 < pathBuilder.Length)
					{
						pathBuilder.Insert(0, "|");
					}
					pathBuilder.Insert(0, node.PathElementName);
				}
				
				return pathBuilder.ToString();
			}
		}

		/// <summary>
		/// Posted chips covering the stack give 1.0. Otherwise the open or first-call bounds from
		/// game options apply, depending on whether someone pushed earlier in the line.
		/// </summary>
		private double EstimateIncludeHandRange()
		{
			PlayerActionTreeNode pusherNode = FindPusherNode();

			if (Player.Stack <= Player.AmountPosted)
			{
				return 1.0;
			}
			
			Game game = Player.Game;

			double range = 0.0;
			double minimumIncludeRange = 0.0;
			double maximumIncludeRange = 1.0;
			
			if (null == pusherNode) // return expected open range
			{
				minimumIncludeRange = Util.ParseDouble(game.Options["opponentOpenRangeMin"].ToString());
				maximumIncludeRange = Util.ParseDouble(game.Options["opponentOpenRangeMax"].ToString());				
				range = EstimateOpenRange();
			}
			else 
			{
				minimumIncludeRange = Util.ParseDouble(game.Options["opponentCall1RangeMin"].ToString());
				maximumIncludeRange = Util.ParseDouble(game.Options["opponentCall1RangeMax"].ToString());				
				range = EstimateCallRange(pusherNode);
			}

			// Values outside the bounds return the bound directly and skip normalization.
			if (range < minimumIncludeRange)
			{
				return minimumIncludeRange;
			}
			if (range > maximumIncludeRange)
			{
				return maximumIncludeRange;
			}

			// A range whose hand rank is not positive is replaced by a fixed small constant before
			// normalizing.
			if (0 >= HandRankingManager.Instance.CurrentHandRanking.ToHandRank(range))
			{
				range = 0.004524886877828055;
			}

			range = NormalizeRange(range);

			return range;
		}

		// calls the opponent model
		private double EstimateOpenRange()
		{
			IOpponentModel model = null;
			if (!OpponentModelManager.Instance.OpponentModels.TryGetValue(Player.OpponentModelName, out model))
			{
                model = OpponentModelManager.Instance.DefaultOpponentModel;
			}

            double expectedRange = model.EstimateIncludeHandRange(GetEOMGame(), Player.Index);

            if (Properties.Settings.Default.OpponentOpenRangeMin > expectedRange)
            {
                expectedRange = Properties.Settings.Default.OpponentOpenRangeMin;
            }
            if (Properties.Settings.Default.OpponentOpenRangeMax < expectedRange)
			{
                expectedRange = Properties.Settings.Default.OpponentOpenRangeMax;
			}

            return expectedRange;
			
		}

		// calls the opponent model
		private double EstimateCallRange(PlayerActionTreeNode pusherNode)
		{
			double range = 0.0;
			Game game = Player.Game;
			
			PlayerActionTreeNode callerNode = FindCallerNode();
			// The stack at risk is the larger of the caller's and pusher's stacks, capped at this
			// player's stack, in big blinds.
			int maximumStack = ((null != callerNode) && callerNode.Player.Stack > pusherNode.Player.Stack) ? callerNode.Player.Stack : pusherNode.Player.Stack;
			if (maximumStack > Player.Stack)
			{
				maximumStack = Player.Stack;
			}
			double effectiveBigBlinds = game.ChipsToBigBlinds(maximumStack);

			PlayerActionTreeNode openRaiseNode = _playerActionTree.FindOpenPlayerActionNode(Player);
			
			// if there's an open player who is active and the same as this Player, expect call range is between min and max.
			if (null != openRaiseNode && this != openRaiseNode)
			{
				if (0 < openRaiseNode.HandRange.IncludeRangeHandRank)
				{
				    double openRange = openRaiseNode.HandRange.IncludeRange;
					if (Player.IsPotCommitted)
					{
						return openRange;
					}

					double openBet = game.ChipsToBigBlinds(openRaiseNode.PlayerAction.Amount);
					double openBetToEffectiveStack = openBet / effectiveBigBlinds;
				
					// Without a caller, an open of at least 0.3 of the effective stack keeps the
					// full open range. Below that, the open range is scaled by Bias with 0.75, and
					// the argument 3.33333 × ratio reaches 1 at the 0.3 threshold.
					if (null == callerNode)
					{
						if (0.3 <= openBetToEffectiveStack)
						{
							range = openRange;
						}
						else
						{
							range = Util.Bias(0.75, 3.33333 * openBetToEffectiveStack) * openRange;
						}
					}
					else
					{
					    if (0.5 <= openBetToEffectiveStack)
						{
							range = openRange;
						}
						else
						{
							range = Util.Bias(0.25, 2.0 * openBetToEffectiveStack) * openRange;
						}
					}
				}
				else if (Player.IsPotCommitted)
				{
					range = 1.0;
				}
				else
				{
				    range = 0.004524886877828055;
				}
			}
			else
			{
				// Allow opponent models to handle call range estimation as needed - default uses open range estimate
                IOpponentModel model = null;
                // Without an earlier open by this player, the opponent model's estimate is
                // returned unclamped; EstimateIncludeHandRange clamps it.
                if (!OpponentModelManager.Instance.OpponentModels.TryGetValue(Player.OpponentModelName, out model))
                {
                    model = OpponentModelManager.Instance.DefaultOpponentModel;
                }
				return model.EstimateIncludeHandRange(GetEOMGame(), Player.Index);
			}
			return range;
		}

		/// <summary>
		/// Builds a fresh model snapshot with every seat's stack and posted amount, then records
		/// each bet in the line as that seat's FirstBet.
		/// </summary>
		private IGame GetEOMGame()
		{
			Game gameObj = Player.Game;
			IGame game = new EOMGame(gameObj.ID, gameObj.SmallBlind, gameObj.BigBlind, gameObj.Ante, gameObj.HeroIndex);
			for (int i = 0; i < gameObj.Players.Count; i++)
			{
				Player p = (Player)gameObj.Players[i];
                game.IPlayers.Add(new EOMPlayer(game, p.ID, p.Stack, p.AmountPosted, 0, string.Empty));
			}

			// assert pushers
			for (PlayerActionTreeNode node = this; null != node; node = (PlayerActionTreeNode)node.Parent)
			{
				if (0 > node.Player.Index || node.Player.Index >= game.IPlayers.Count)
				{
					break;
				}
				game.IPlayers[node.Player.Index].FirstBet = node.PlayerAction.Amount;
			}

			return game;
		}
		
		/// <summary>
		/// Clamped to [0, 1]; values above 0.1 are rounded to whole percent. Example: 0.237 →
		/// (int)(23.7 + 0.5) = 24 → 0.24. Values at or below 0.1 keep full precision.
		/// </summary>
		private static double NormalizeRange(double value)
		{
			double normalizedValue = Util.Clamp(value, 0, 1.0);
			
			if (0.1 < normalizedValue)
			{
				const double rangeResolution = 0.01;
				normalizedValue = 
					rangeResolution * (int)(100.0 * normalizedValue + 0.5);
			}
			return normalizedValue;
		}

		/// <summary>
		/// Steps after the nearest anchor: the root, before-hero nodes and hero nodes all report 0.
		/// </summary>
		public int Depth
		{
			get
			{
				if (null == Parent || IsBeforeHero || IsHeroNode)
				{
					return 0;
				}
				return ((PlayerActionTreeNode)Parent).Depth + 1;
			}
		}

		/// <summary>
		/// Returns null for disabled nodes and for leaves with negligible global probability. Inner
		/// nodes are kept so their descendants can still appear.
		/// </summary>
		public virtual XmlElement ToOutputElement(XmlDocument doc)
		{
			if (!Enabled)
			{
				return null;
			}

            if (0.0001 > GlobalProbability && null == this.FirstNode)
            {
                return null;
            }
			XmlElement prob = null;

			if (IsHeroNode)
			{
				prob = doc.CreateElement(Elem.HeroAction.ToString());
				
				// '#' is written as "[HASH]" in the path attribute.
				prob.SetAttribute(Attr.path.ToString(), Path.Replace("#", "[HASH]"));
				
                prob.SetAttribute(Attr.id.ToString(), _player.ID);
                prob.SetAttribute(Attr.displayID.ToString(), _player.DisplayID);

                prob.SetAttribute(Attr.description.ToString(), Description);
                prob.SetAttribute(Attr.depth.ToString(), Depth.ToString());
                prob.SetAttribute(Attr.action.ToString(), _playerAction.LocalizedTypeString);
                
				// The hero's probability, expansion and outcomes are emitted only for actions
				// ranked above Call.
				if (Action.ActionType.Call < _playerAction.Type)
				{
					prob.SetAttribute(Attr.probability.ToString(), string.Format("{0:0.000}", GlobalProbability));
                
					prob.SetAttribute(Attr.expanded.ToString(), Expanded.ToString());

					if (Expanded && 0 < Outcomes.Count)
					// child outcomes are needed to display equity at any time.
					{
						XmlElement outcomes = doc.CreateElement(Elem.Outcomes.ToString());
						
						foreach (Outcome outcome in Outcomes)
						{
							outcomes.AppendChild(outcome.ToElement(doc));
						}

						prob.AppendChild(outcomes);
					}
				}
			}
			else
			{
				prob = doc.CreateElement(Elem.PlayerAction.ToString());
				
				prob.SetAttribute(Attr.path.ToString(), Path.Replace("#", "[HASH]"));
				prob.SetAttribute(Attr.id.ToString(), _player.ID);
				prob.SetAttribute(Attr.displayID.ToString(), _player.DisplayID);

				prob.SetAttribute(Attr.description.ToString(), Description);
				prob.SetAttribute(Attr.depth.ToString(), Depth.ToString());
				prob.SetAttribute(Attr.action.ToString(), DisplayPlayerAction.LocalizedTypeString);
                prob.SetAttribute(Attr.editable.ToString(), IsEditable.ToString());

				prob.SetAttribute(Attr.handRange.ToString(), HandRange.ShortDescription);
				prob.SetAttribute(Attr.handRangeDescription.ToString(), HandRange.LongDescription);

				double globalProbability = GlobalProbability;
				// Probability details appear only when outcomes exist and the global probability
				// exceeds 0.0001; outcome details only when the node is expanded.
				if (null != Outcomes && 0 < Outcomes.Count && 0.0001 < globalProbability)
				{
					prob.SetAttribute(Attr.holdRange.ToString(), string.Format("{0:0.000}", HoldRange));
					prob.SetAttribute(Attr.probability.ToString(), string.Format("{0:0.000}", globalProbability));
					
					prob.SetAttribute(Attr.expanded.ToString(), Expanded.ToString());

					if (Expanded)
					{
						prob.SetAttribute(Attr.sumEquity.ToString(), string.Format("{0:0.000}", LocalEquity));

						XmlElement outcomes = doc.CreateElement(Elem.Outcomes.ToString());
						
						foreach (Outcome outcome in Outcomes)
						{
							outcomes.AppendChild(outcome.ToElement(doc));
						}

						prob.AppendChild(outcomes);
					}
				}
			}
			// Children are rendered recursively in sibling order; those returning null are left
			// out.
			for (PlayerActionTreeNode node = (PlayerActionTreeNode)FirstNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
			{
				XmlElement child = node.ToOutputElement(doc);

				if (null != child)
				{
					prob.AppendChild(child);
				}
			}
			
			return prob;
		}

        /// <summary>
        /// True when the displayed action commits more than the player has already posted.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return DisplayPlayerAction.Amount > Player.AmountPosted;
            }
        }

		public string Validate()
		{
			if (Enabled && 0 < Outcomes.Count && 0.01 < GlobalProbability)
			{
				double totalProbability = 0;
				foreach (Outcome outcome in Outcomes)
				{
					totalProbability += outcome.Probability;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Falls back to "No Action" without a player and to the bare display ID without an action;
		/// otherwise the display ID is followed by the displayed action.
		/// </summary>
		public override string Label
		{
			get
			{
				string label = string.Empty;
				if (null == _player)
				{
					label = "No Action";
				}
				else if (null == _playerAction)
				{
					label = string.Format("{0}", Player.DisplayID);
				}
				else
				{
					label = string.Format("{0} {1}", Player.DisplayID, DisplayPlayerAction);
				}
				return label;
			}
		}
		
		/// <summary>
		/// The root shows the player ID, the hero shows its path and amount, and other nodes show
		/// path and action. A node with neither player nor action falls through to Path.
		/// </summary>
		public override string ToString()
		{
			string s = string.Empty;
			if (null == _player)
			{
				s = "Null Player Action";
			}

			if (null != _playerAction)
			{
				if (null != Parent)
				{
					if (IsHeroNode)
					{
						s = string.Format("{0} {1}", Path, _playerAction.Amount);
					}
					else
					{
						s = string.Format("{0} {1}", Path, _playerAction);
					}
				}
				else
				{
					s = string.Format("{0} {1}", Player.ID, _playerAction);
				}
			}
			else
			{
				s = string.Format("{0}", Path);
			}

			return s;
		}

        public int IncludeHandRank
        {
            get
            {
                return HandRange.IncludeRangeHandRank;
            }
        }

        public int ExcludeHandRank
        {
            get
            {
                return HandRange.ExcludeRangeHandRank;
            }
        }

		public int AmountBet
		{
			get
			{
				return PlayerAction.Amount;
			}
		}
		
		#region Private members

        private static readonly ILog log = LogManager.GetLogger(typeof(PlayerActionTreeNode));

		/// <summary>
		/// Shared by InitializeHeroPush and InitializeHeroFold, so running either one makes the
		/// other a no-op on the same node.
		/// </summary>
		private bool _initialized;

		protected PlayerActionTree _playerActionTree;
		protected Player _player;
		protected Action _playerAction;
		protected bool _isBeforeHero;
		protected bool _enabled;
		protected bool _pruned;
		protected ArrayList _outcomes;

		/// <summary>
		/// The one range object handed out by HandRange and updated in place on each read.
		/// </summary>
		private HandRange _handRange;
		/// <summary>
		/// Cached estimated include range; -1 means "not estimated yet".
		/// </summary>
		private double _includeHandRangeCache;
		/// <summary>
		/// None defers to the tree's ViewMode; see ViewFilter.
		/// </summary>
		protected PlayerActionTree.ViewFilter _viewFilter;
		#endregion
    }
}
