using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.Diagnostics;
using log4net;

namespace SitNGoWizard
{
	// For use in the decision support tool
	public class PlayerActionTree
	{
		/// <summary>
		/// Bit flags for Dump: All (0x07) combines the three detail bits, and TreeNodeSummary is
		/// the zero value with no bit set.
		/// </summary>
		public enum DumpOption
		{
			TreeNodeSummary = 0x00,
			TreeNodeDetails = 0x01,
			OutcomeSummary  = 0x02,
			OutcomeDetails  = 0x04,
			All             = 0x07,
			Details         = OutcomeDetails
		}
		/// <summary>
		/// Both is HeroPush | HeroFold, so a node filtered as Both takes part in either equity
		/// pass.
		/// </summary>
		public enum ViewFilter { None=0x00, HeroPush=0x01, HeroFold=0x2, Both=0x03 };

		private static readonly ILog log = LogManager.GetLogger(typeof(PlayerActionTree));

		#region Local variables
			protected Game					_game;
			private	  string				_heroHoleCards;
			protected PlayerActionTreeNode	_root;
		private bool _significantBranchPruned;
		protected ViewFilter		_viewMode;
		private bool _tooManyActiveOpponennts;
		#endregion

		public PlayerActionTree(Game game, string heroHoleCards)
		{
			_game             = game;
			_heroHoleCards    = heroHoleCards;
			_root             = null;
			_significantBranchPruned = false;
			_viewMode         = ViewFilter.Both;
			ClearCache();
		}

		public ViewFilter ViewMode
		{
			get { return _viewMode; }
			set { _viewMode = value; }
		}

		public Game Game
		{
			get { return _game; }
		}

		public string HeroHoleCards
		{
			get { return _heroHoleCards; }
			set { _heroHoleCards = value; }
		}

		public PlayerActionTreeNode Root
		{
			get
			{
				// The root is built lazily, so reading Root or HeroNode can trigger the whole tree
				// build.
				if (null == _root) Initialize();
				return _root;
			}
		}

		public PlayerActionTreeNode HeroNode
		{
			get
			{
				if (null == _root) Initialize();
				if (_root.IsHeroNode) return _root;
				// Hero is searched only among the root's direct children; returns null when hero
				// sits deeper.
				foreach (PlayerActionTreeNode node in _root)
				{
					if (node.IsHeroNode) return node;
				}
				return null;
			}
		}

		public virtual bool ShowDetails
		{
			get { return false; }
		}

		public void Clear()
		{
			_root = null;
		}

		public virtual void ClearCache()
		{
			if (null != _root) _root.ClearCache();
		}

		// Total equity for hero in the hero push case (uses only the Hero's decision node)
		public virtual double EquityHeroPush
		{
			get
			{
				Initialize();
				_viewMode = ViewFilter.HeroPush;
				double equity = Root.Equity;
				_viewMode = ViewFilter.Both;
				return equity;
			}
		}

		// Total equity for hero in the hero fold case
		public virtual double EquityHeroFold
		{
			get
			{
				Initialize();
				_viewMode = ViewFilter.HeroFold;

				double remainingProbability = 1.0;
				double equity = 0.0;
				// Walks the sibling chain from the root: each node takes the share of probability
				// that earlier nodes left over. With hold probabilities 0.5 and 0.4, the weights
				// are 0.5, then 0.5 * 0.4 = 0.2, leaving 0.3 unassigned.
				for (PlayerActionTreeNode node = Root; null != node; node = (PlayerActionTreeNode) node.NextNode)
				{
					// Hero vs opponent equity for this action node
					double probability = remainingProbability * node.HoldProbability;
 					equity += probability * node.Equity;
					remainingProbability -= probability;
				}
				_viewMode = ViewFilter.Both;
				return equity;
			}
		}

		// The path must have a form like OJFJFQF where the letter corresponds to the player name from
		// PlayerActionTreeNode.ShortName (e.g. H=Hero, J=Player 0, etc.) and the appended letter
		// is the action code taken: J=Jam, F=Fold, Q=Call, R=Raise.  This is used for testing.
		public void SetHandRange(string path, HandRange handRange)
		{
			PlayerActionTreeNode node = FindNode(path);
			if (null != node) node.HandRange = handRange;
		}

		// The path must have a form like OJFJFQF where the letter corresponds to the player name from
		// PlayerActionTreeNode.ShortName (e.g. H=Hero, J=Player 0, etc.) and the appended letter
		// is the action code taken: J=Jam, F=Fold, Q=Call, R=Raise.  This is used for testing.
		public PlayerActionTreeNode FindNode(string path)
		{
			Initialize();
			return _root.FindNode(path);
		}

		public PlayerActionTreeNode FindOpenPlayerActionNode(Player player)
		{
			if (null == Root) Initialize();
			// Follows only the first child down the line of players who acted before hero, and
			// stops at the hero node.
			for (PlayerActionTreeNode node = Root; null != node && !node.IsHeroNode; node = (PlayerActionTreeNode) node.FirstNode)
			{
				if (node.Player.ID == player.ID)
				{
					return node;
				}
			}
			return null;
		}

		public PlayerActionTreeNode FindCallPlayerActionNode(Player player)
		{
			if (null == Root) Initialize();
			if (null == HeroNode) return null;
			// Scans the siblings of hero's first child, meaning players who act after hero pushes.
			for (PlayerActionTreeNode node = (PlayerActionTreeNode) HeroNode.FirstNode; null != node; node = (PlayerActionTreeNode) node.NextNode)
			{
				if (node.Player.ID == player.ID)
				{
					return node;
				}
			}
			return null;
		}

		public void Dump(TextWriter dw)
		{
			Dump(dw, ViewFilter.HeroPush);
			Dump(dw, ViewFilter.HeroFold); 
		}

		public void Dump(TextWriter dw, ViewFilter viewMode)
		{
			Dump(dw, viewMode, DumpOption.All);
		}

		public void Dump(TextWriter dw, ViewFilter viewMode, DumpOption dumpOption)
		{
			Initialize();
			// Any filter other than HeroPush is labelled as the fold pass, including None and
			// Both.
			dw.WriteLine((ViewFilter.HeroPush == viewMode) ? "Start EquityHeroPush" : "Start EquityHeroFold");
			// The filter is not restored to Both afterwards, unlike the equity properties.
			_viewMode = viewMode;
			foreach (PlayerActionTreeNode child in Root)
			{
				// Branches with zero global probability are left out of the dump.
				if (0.0 < child.GlobalProbability)
				{
					child.Dump(dw, dumpOption, 0);
				}
			}
		}

		public virtual string ShortName
		{
			get	{ return "PlayerActionTree"; }
		}

		public virtual void Initialize()
		{
			// Builds at most once; call Clear to force a rebuild. On an analysis error the partial
			// tree stays, and PruneTree and the all-in limit are skipped.
			if (_root != null) return;
            InitializeHeroPushTree();
			if (Game.AnalysisError != Game.AnalysisErrorType.Normal || TooManyActiveOpponennts) return;
            InitializeHeroFoldTree();
			if (Game.AnalysisError != Game.AnalysisErrorType.Normal) return;
            PruneTree();
			foreach (PlayerActionTreeNode child in Root)
			{
				// Children that follow more than two earlier all-in opponents are disabled, so
				// they drop out of later evaluation.
				if (2 < child.PreviousAllInOpponents.Count)
				{
					child.Enabled = false;
				}
			}
		}

        protected virtual void InitializeHeroPushTree()
        {
            if (_root != null) return;
            
			int index = _game.Hero.Index;
            PlayerActionTreeNode parentNode = null;
            int playerCount = 0;
			for (int i = 0; i < index; i++)
			{
				Player player = (Player) _game.Players[i];
				// Only players whose recorded action ranks above Fold become nodes, and each one
				// is chained as the child of the previous one.
				if (player.Action.Type > Action.ActionType.Fold)
				{
					PlayerActionTreeNode node = new PlayerActionTreeNode(this, player, player.Action, ViewFilter.None, true);
				    if (null == _root)
				    {
				        _root = node;
				    }
				    else
				    {
				        parentNode.AddChild(node);
				    }
				    playerCount++;
					parentNode = node;
				}
			}
            // With more than five active players ahead of hero, the flag is set and the hero node
            // is never built, so HeroNode stays null.
            if (5 < playerCount)
            {
                TooManyActiveOpponennts = true;
                return;
            }
            // Hero is always modelled as pushing the whole stack.
            PlayerActionTreeNode heroNode = new PlayerActionTreeNode(this, _game.Hero,
				new Action(Action.ActionType.Push, Game.Hero.Index, Game.Hero.Stack), ViewFilter.HeroPush);
			if (null != parentNode)
			{
				parentNode.AddChild(heroNode);
			}
			else
			{
				_root = heroNode;
			}
			heroNode.InitializeHeroPush();
        }

        private void InitializeHeroFoldTree()
        {
			// We are generating the game tree from the player's (e.g. hero's) viewpoint.  We are making these assumptions:
			// 1) If the hero pushes, he will take into account the action of the previous players.
			// 2) The hero assumes that players that come after him will fold if the hero pushes.
			// 3) The player folding equity is calculated for the remaining players.
		
			int index = _game.Hero.Index;
			if ((index + 1) < _game.Players.Count)
			{
				// There are other players that will act after the hero does.
				PlayerActionTreeNode parentNode, prevNode;
				// If players acted before hero, the fold branch is built from hero's parent node
				// rather than as siblings of hero.
				if (null != (parentNode = (PlayerActionTreeNode) HeroNode.Parent))
				{
					// There are players before the hero as well.
					parentNode.InitializeHeroFold();
					return;
				}

				// There are no players before the hero.
				prevNode = HeroNode;
				// Each later player becomes a sibling of hero that pushes its full stack; the
				// chain order follows seat order.
				for (int i = index + 1; i < _game.Players.Count; i++)
				{
					Player player = (Player) _game.Players[i];
					PlayerActionTreeNode node = new PlayerActionTreeNode(this, player,
						new Action(Action.ActionType.Push, i, player.Stack), ViewFilter.HeroFold);
					prevNode.AddSibling(node);
					prevNode = node;
					node.InitializeHeroFold();
				}
			}
			else
			{
				// There aren't any other people acting after the hero.
				PlayerActionTreeNode parentNode;
				if (null != HeroNode.Parent)
				{
					parentNode = (PlayerActionTreeNode) HeroNode.Parent;
					parentNode.InitializePreviousActionNode();
				}
				else
				{
					Player lastPlayer = (Player) _game.Players[_game.Players.Count-1];
					// When hero acts last and nobody acted first, a sibling with a null action is
					// added for the last player, so the fold pass still has a node.
					PlayerActionTreeNode node = new PlayerActionTreeNode(this, lastPlayer, null, ViewFilter.HeroFold);
					HeroNode.AddSibling(node);
				}
			}
		}

		// See if cards for a player have already been tried by a previous player and have resulted in a
		// final decision.  If so, eliminate these cards from further consideration.
		// Don't apply this idea to each player's fold cards.  When a player pushes, there are some
		// hand combinations that we eliminate (because we are assuming that they would have pushed first).
		// When a later player pushes, he eliminates a different set of hands.  We do not want to
		// carry the first player's eliminations over to the second player.
		// One concern is that the range may change for each player between the hero fold load and
		// the hero push load.  It may be that this pruning makes more and more sense as the game progresses.
		private void PruneTree()
		{
			Root.PruneTree();
		}

		public bool SignificantBranchPruned
		{
			get { return _significantBranchPruned; }
			set { _significantBranchPruned = value; }
		}

		public bool TooManyActiveOpponennts
		{
			get { return _tooManyActiveOpponennts; }
			set { _tooManyActiveOpponennts = value; }
		}

		#region Output stuff
		public XmlElement ToOutputElement(XmlDocument doc, ViewFilter viewMode)
		{
			XmlElement element = null;
			try
			{
				Initialize();

				element = doc.CreateElement(Elem.PlayerActionTree.ToString());
				if (ShowDetails) element.SetAttribute(Attr.showDetails.ToString(), true.ToString());
				element.SetAttribute(Attr.viewMode.ToString(), viewMode.ToString());
				// "C" marks cash-game equity and "$" marks tournament equity, based on the Cash
				// flag bit.
				string equityMode = ((int) _game.Flags & (int) Game.Flag.Cash) == (int) Game.Flag.Cash ? "C" : "$";
				element.SetAttribute("equityMode", equityMode);

				// Show the active equity part of the tree and then exit this part of the tree
				// as soon as we find the hero's node.
				if (ViewFilter.HeroPush == viewMode)
				{
					// Forces the ancestors of hero onto the push view so the output shows only the
					// path leading to hero.
					for (PlayerActionTreeNode parent = (PlayerActionTreeNode) HeroNode.Parent; null != parent; parent = (PlayerActionTreeNode) parent.Parent)
					{
						parent.ViewFilter = ViewFilter.HeroPush;
					}

					// The players that came after the hero don't have any effect on the equity in this
					// case - and so should be disabled on output
					for (PlayerActionTreeNode node = (PlayerActionTreeNode) HeroNode.NextNode; null != node; node = (PlayerActionTreeNode) node.NextNode)
					{
						node.Enabled = false;
					}
				}
				else
				{
					for (PlayerActionTreeNode parent = (PlayerActionTreeNode) HeroNode.Parent; null != parent; parent = (PlayerActionTreeNode) parent.Parent)
					{
						parent.ViewFilter = ViewFilter.HeroFold;
					}

					// The hero's node itself doesn't have any effect on equity in this case - so should
					// be disabled on output
					HeroNode.Enabled = false;
				}

                for (PlayerActionTreeNode node = _root; null != node; node = (PlayerActionTreeNode)node.NextNode)
                {
                    XmlElement child = node.ToOutputElement(doc);
                    if (null != child)
                    {
                        element.AppendChild(child);
                    }
                }
			}
			catch (Exception e)
			{
				log.Warn(e.Message);
                log.Warn(e.StackTrace);
			}
            finally
            {
                // Clear out all of the "viewMode" states that were set above
                for (PlayerActionTreeNode node = Root; node != HeroNode; node = (PlayerActionTreeNode)node.FirstNode)
                {
                    node.ViewFilter = ViewFilter.Both;
                }
                for (PlayerActionTreeNode node = HeroNode; null != node; node = (PlayerActionTreeNode)node.NextNode)
                {
                    node.Enabled = true;
                }
            }
			return element;
		}
		#endregion
	}

	public class FutureGameTree : PlayerActionTree
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(FutureGameTree));

		public FutureGameTree(Game game)
			: base(game, string.Empty)
		{
			// A future-game tree has no hero cards and evaluates both branches.
			_viewMode = ViewFilter.Both;
		}

		public override void Initialize()
		{
			if (null != _root) return;
			for (int i = 0; i < Game.Players.Count; i++)
			{
				Player player = (Player) Game.Players[i];

				// We are choosing a dummy action to initialize the nodes with, because we need to set
				// each player as the "Open" player for the subsequent game evaluation routines
				Action action = null;
				// The last seat checks for the smaller of the big blind and its stack; players
				// with 10 big blinds or fewer push; the rest raise to 3 big blinds. These actions
				// only mark each player as the opener.
				if (i == Game.Players.Count - 1)
				{
					action = new Action(Action.ActionType.Check, i, Game.ActualBigBlind < player.Stack ? Game.ActualBigBlind : player.Stack);
				}
				else if (10 >= player.EffectiveStackInBigBlinds)
				{
					action = new Action(Action.ActionType.Push, i, player.Stack);
				}
				else
				{
					action = new Action(Action.ActionType.RaiseTo, i, 3 * Game.ActualBigBlind);
				}
				FutureGamePlayerActionTreeNode node = new FutureGamePlayerActionTreeNode(this, player, action);
				if (null == _root)
				{
					_root = node;
				}
				else
				{
					// Every player is added as a sibling of the root, so the tree is flat at the
					// top level.
					_root.AddSibling(node);
				}
				node.Initialize();
			}
		}
	}
}
