using System;
using System.Collections;
using System.Windows.Forms;
using log4net;

namespace SitNGoWizard
{
	/// <summary>
	/// Game modelled after an outcome of a parent game, with stacks taken from that outcome and
	/// seats rotated for the next hand.
	/// </summary>
	public class FutureGame : Game
	{
		private const int MAX_RECUSION_LEVEL = 3;
		private const int MAX_SHORT_STACK_IN_BB = 5;
		private const int MAX_PLAYER_COUNT = 6;

		private Outcome _parentOutcome;

		public FutureGame(Outcome parentOutcome)
			: base (parentOutcome.ParentGame)
		{
			Name = "Future game: " + parentOutcome.Label;
			_parentOutcome = parentOutcome;
			_playerActionTree = null;
			HeroPlayerID = parentOutcome.ParentGame.Hero.ID;
		
			// Recreate players
			int[] stacks = parentOutcome.Stacks;
			int foldedPlayerIndex = -1;
			for (int i=0; i<stacks.Length; i++)
			{
				// A zero stack marks a busted player; only the last one found is removed.
				if (0 == stacks[i])
				{
					foldedPlayerIndex = i;
					continue;
				}
				
				Player p = (Player)Players[i];
				p.Stack = stacks[i];
			}

			if (0 <= foldedPlayerIndex)
			{
				Players.Remove(Players[foldedPlayerIndex]);
			}

			// Players act in the index order with the big blind acting last, so we shift the players 
			Player dealer = (Player)Players[0];
			Players.Remove(dealer);
			Players.Add(dealer);

			// Because of the shift, the big blind is the last player
			BigBlindPlayerID = ((Player)Players[Players.Count-1]).ID;

			// If the first player is the big blind player, then there is no small blind
			if (foldedPlayerIndex == stacks.Length-1)
			{
				SmallBlindPlayerID = string.Empty;
			}
			else if(2 <= Players.Count)
			{

				// Small blind is the second to last player
				SmallBlindPlayerID = ((Player)Players[Players.Count-2]).ID;
			}
			else
			{
				// There must be a new dealer
				SmallBlindPlayerID = ((Player)Players[0]).ID;
			}
		}

		public Outcome ParentOutcome
		{
			get
			{
				return _parentOutcome;
			}
		}

		public override PlayerActionTree PlayerActionTree
		{
			get
			{
				if (null == _playerActionTree)
				{
					_playerActionTree = new FutureGameTree(this);
				}
				return _playerActionTree;
			}
			set
			{
				base.PlayerActionTree = value;
			}
		}

		public override Hashtable FutureGameOpponentModelNames
		{
			get
			{
				return ParentOutcome.ParentGame.FutureGameOpponentModelNames;
			}
		}

		public override int RecursionLevel
		{
			get
			{
				if (null != _parentOutcome && null != _parentOutcome.ParentGame)
				{
					// Each nested future game sits one level deeper than its parent; IsQualified
					// stops at 3.
					return _parentOutcome.ParentGame.RecursionLevel + 1;
				}
				else
				{
					return 0;
				}
			}
		}

		public override double GlobalProbability
		{
			get 
			{ 
				return _parentOutcome.GlobalProbability; 
			}
		}

		public override void ClearCache()
		{
			if (null != _playerActionTree && _playerActionTree.Root != null)
			{
				_playerActionTree.Root.ClearCache();
			}
		}

		public static bool IsQualified(Game game)
		{
			if (MAX_PLAYER_COUNT < game.Players.Count) return false;

			// Current implementation requires at lesst one player have a short stack to make a smaller tree.
			int shortStack = game.BigBlindsToChips(MAX_SHORT_STACK_IN_BB);
			
			foreach (Player player in game.Players)
			{
				if (player.Stack<=shortStack)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Check to see if the stacks represent a future game.
		/// </summary>
		public static bool IsQualified(Game prevGame, int[] stacks)
		{
			if (MAX_PLAYER_COUNT < stacks.Length) return false;
			// Exact type check, so a subclass of FutureGame skips the depth limit.
			if (typeof(FutureGame) == prevGame.GetType())
			{
				if (MAX_RECUSION_LEVEL <= prevGame.RecursionLevel) return false;
			}

			// Current implementation requires at lesst one player have a short stack to make a smaller tree.
			int playersRemaining = 0;
			int shortStack = prevGame.BigBlindsToChips(MAX_SHORT_STACK_IN_BB);
			bool isShortStack = false;
			foreach (int stack in stacks)
			{
				if (0 < stack)
				{
					playersRemaining++;
					if (stack <= shortStack)
					{
						isShortStack = true;
					}
				}
			}

			// Busted zero stacks do not count toward the six-player limit.
			return isShortStack && MAX_PLAYER_COUNT >= playersRemaining;
		}

		public double Equity
		{
			get
			{
				// Initialize the path probabilities
				InitializePlayerActionTree();

				// Roll those pathes up
				double remainingProbablitlies = 1.0;
				double equity = 0;
				// Each node takes its hold probability out of what earlier nodes left; e.g.
				// probabilities 0.3 then 0.5 weigh 0.3 and 0.35.
				for (PlayerActionTreeNode node = _playerActionTree.Root; null != node; node = (PlayerActionTreeNode)node.NextNode)
				{
					double nodeProbability = remainingProbablitlies * node.HoldProbability;
					equity += nodeProbability * node.Equity;
					remainingProbablitlies -= nodeProbability;
				}

				return equity;
			}
		}

		private void InitializePlayerActionTree()
		{
			if (null == _playerActionTree)
			{
				_playerActionTree = new FutureGameTree(this);
			}
		}

		public override HandRange GetUserDefinedHandRange(string path)
		{
			// No user defined input for future games
			return null;
		}

		public string Label
		{
			get
			{
				return _parentOutcome.Label;
			}
		}

		public override string ToString()
		{
			return "FG: " + _parentOutcome.ToString() + "(" + RecursionLevel + ")";
		}
		private static readonly ILog log = LogManager.GetLogger(typeof(FutureGame));		
	}
}
