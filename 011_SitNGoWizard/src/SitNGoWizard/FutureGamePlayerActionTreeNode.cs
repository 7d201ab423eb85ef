using System;
using System.Collections;
using log4net;

namespace SitNGoWizard
{
	/// <summary>
	/// Node in a future-game tree: each later player either pushes or calls an all-in, and every
	/// leaf lists the player indexes that can win the pot.
	/// </summary>
	public class FutureGamePlayerActionTreeNode : PlayerActionTreeNode
	{
		public FutureGamePlayerActionTreeNode(PlayerActionTree playerActionTree, Player player, Action action) 
			: base(playerActionTree, player, null, SitNGoWizard.PlayerActionTree.ViewFilter.Both)
		{
			_playerAction = action;
		}

		public override void InitializeHeroPush()
		{
			Initialize();
		}

		public override void InitializeHeroFold()
		{
			Initialize();
		}

		/// <summary>
		/// Builds the same subtree for hero push and hero fold, so both paths model later hands
		/// identically.
		/// </summary>
		public void Initialize()
		{
			Game game = _playerActionTree.Game;

			// Only players after this node's player act, since players act in index order with the
			// big blind last.
			for (int i=Player.Index+1; i<game.Players.Count; i++)
			{
				Player player = (Player)game.Players[i];
				FutureGamePlayerActionTreeNode playerFoldNode = null;

				// A push, or any stack that cannot cover the amount, leaves only an all-in call;
				// the call is capped at the smaller of stack and amount, e.g. stack 300 against
				// 500 calls 300.
				if (Action.ActionType.Push == _playerAction.Type ||
					player.Stack <= _playerAction.Amount)
				{
					// Player goes all-in
					Action callPushAction = new Action(Action.ActionType.Call, player.Index, (player.Stack < _playerAction.Amount) ? player.Stack : _playerAction.Amount);
					playerFoldNode = new FutureGamePlayerActionTreeNode(_playerActionTree, player, callPushAction);
					AddChild(playerFoldNode);

					// And there are no other nodes from this node
					playerFoldNode.AddOutcome(Player.Index);
					playerFoldNode.AddOutcome(player.Index);
				}
				else
				{
					// Player pushes
					Action pushAction = new Action(Action.ActionType.Push, player.Index, player.Stack);
					playerFoldNode = new FutureGamePlayerActionTreeNode(_playerActionTree, player, pushAction);
					AddChild(playerFoldNode);

					// Either the player wins the pot
					playerFoldNode.AddOutcome(player.Index);

					// Or someone calls his push
					Action playerCallAction = new Action(Action.ActionType.Call, player.Index, (player.Stack < Player.Stack) ? player.Stack : Player.Stack);
					FutureGamePlayerActionTreeNode playerCallNode = new FutureGamePlayerActionTreeNode(_playerActionTree, Player, playerCallAction);
					playerFoldNode.AddChild(playerCallNode);

					// And there are no other nodes from this node
					playerCallNode.AddOutcome(Player.Index);
					playerCallNode.AddOutcome(player.Index);
				}
			}

			// Add outcome that someone other than the hero wins all the blinds
			AddOutcome(Player.Index);
		}
		private void AddOutcome(int playerIndex)
		{
			if (null == _outcomes)
			{
				_outcomes = new ArrayList();
			}
			_outcomes.Add(new Outcome(this, playerIndex));
		}

		protected override void InitializeOutcomes()
		{
			// Outcomes added during Initialize are kept; building here only happens once.
			if (null != _outcomes) return;
			_outcomes = new ArrayList();

			if (null == _player) return;

			Player pusher = FindPusher();
			if (null != pusher)
			{
				// The calling player loses
				_outcomes.Add(new Outcome(this, pusher.Index));

				// Or the calling players wins
				_outcomes.Add(new Outcome(this, _player.Index));
			}
			else
			{
				// No one pushed, so the player will win the blinds
				_outcomes.Add(new Outcome(this, _player.Index));
			}
		}

		public override double HoldRange
		{
			get
			{
				return HandRange.IncludeRange;
			}
		}

		public override double HoldProbability
		{
			get
			{
				if (!Enabled) return 0;

				// Do we need to scale?
				double parentHoldRange = 1.0;
				double scale = 1.0;
				// Walks up to the nearest ancestor for the same player, whose range this node
				// narrows.
				for (PlayerActionTreeNode ptn = (PlayerActionTreeNode)this.Parent; null != ptn; ptn = (PlayerActionTreeNode)ptn.Parent)
				{
					if (ptn.Player.ID == Player.ID)
					{
						parentHoldRange = ptn.HoldRange;
						break;
					}
				}

				// Scales only when the earlier range is below 1 and still covers this one, within
				// 0.001 rounding; e.g. earlier 0.4 and current 0.2 give 0.5.
				if ((1 > parentHoldRange) &&
					(parentHoldRange+0.001 >= HoldRange))
				{
					scale = HoldRange/parentHoldRange;
				}
				else
				{
					scale = HoldRange;
				}
				return scale;
			}
		}

		public override string ToString()
		{
			return base.ToString ();
		}

		private static readonly ILog log = LogManager.GetLogger(typeof(PlayerActionTreeNode));
	}
}
