/*
 * Models one possible result of a poker hand at a node of a player action tree: who takes the main
 * pot and, optionally, who takes a side pot. From that node and its ancestors it derives the chip
 * stack each seat ends with, the probability of this result, and the hero's equity. The equity
 * comes from a follow-on FutureGame when one qualifies; otherwise it is an ICM chip or dollar
 * equity over the stacks. Stacks and FutureGame are computed once and cached, while Probability
 * and Equity are recomputed on every read. GlobalProbability feeds both the FutureGame
 * qualification test and dollar equity, and ToElement, Dump, Label and ToString render the result.
 */
#region Using directives

using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;
using System.Xml;
using log4net;
using SitNGoWizard.General;
using SitNGoWizard.Poker;

using Trace = System.Diagnostics.Trace;

#endregion

namespace SitNGoWizard
{
	//
	// class Outcome
	//

	public class Outcome
	{
		//
		// Class variables
		//

		private const double MIN_GLOBAL_PROBABILITY = 0.1;

		//
		// Member variables
		//

		private PlayerActionTreeNode m_playerActionTreeNode;
		/// <summary>
		/// Player index of the main pot winner. ToString and Label treat negative values as "no
		/// winner known".
		/// </summary>
		private int m_winnerIndex;
		/// <summary>
		/// Player index of the side pot winner, or -1 when none was given; ComputeStacks then
		/// searches the ancestor nodes for one.
		/// </summary>
		private int m_sidePotWinnerIndex;

		/// <summary>
		/// Holds the last equity computed; the Equity getter overwrites it on every read.
		/// </summary>
		private double m_equity;
		/// <summary>
		/// Null until Stacks is first read, then one entry per game player index, filled by
		/// ComputeStacks.
		/// </summary>
		private int[] m_stacks;

		private FutureGame m_futureGame;
		/// <summary>
		/// Kept apart from m_futureGame because null is a valid cached answer (not qualified, or
		/// construction failed), and the check must not rerun.
		/// </summary>
		private bool _futureGameInitialized;

		//
		// Constructors
		//

		public Outcome(PlayerActionTreeNode playerActionTreeNode, int winnerIndex)
		{
			m_playerActionTreeNode = playerActionTreeNode;
			m_winnerIndex = winnerIndex;
			m_sidePotWinnerIndex = -1;

			m_equity = -1;
			m_stacks = null;
			m_futureGame = null;
			_futureGameInitialized = false;
		}

		/// <summary>
		/// Used when the side pot winner is already known, so ComputeStacks does not infer one.
		/// </summary>
		public Outcome(PlayerActionTreeNode playerActionTreeNode, int winnerIndex, int sidePotWinnerIndex)
			: this(playerActionTreeNode, winnerIndex)
		{
			m_sidePotWinnerIndex = sidePotWinnerIndex;
		}

		//
		// Public properties
		//

		public PlayerActionTreeNode ActionNode
		{
			get { return m_playerActionTreeNode; }
		}

		public FutureGame FutureGame
		{
			get
			{
				// The check runs once; later reads return the cached value even when it is null.
				if (!_futureGameInitialized)
				{
					try
					{
						Game game = m_playerActionTreeNode.Player.Game;
						// A FutureGame is built only when game flag bit 16 is set, bit 2 is clear,
						// the hero still has chips after this outcome, GlobalProbability exceeds
						// MIN_GLOBAL_PROBABILITY, and FutureGame.IsQualified accepts the stacks.
						// Reading Stacks here triggers ComputeStacks.
						if ((16 & (int)game.Flags) != 0 &&
							(2 != (((int)game.Flags) & 2) &&
							 0 < Stacks[game.Hero.Index] &&
							 MIN_GLOBAL_PROBABILITY < GlobalProbability &&
							 FutureGame.IsQualified(game, Stacks)))
						{
							m_futureGame = new FutureGame(this);
						}
					}
					catch (Exception ex)
					{
						// Any failure in the qualification test or in construction is logged and
						// treated as "no future game"; the flag below is still set, so it is not
						// retried.
						m_futureGame = null;
						log.Warn(ex.Message);
						log.Warn(ex.StackTrace);
					}

					_futureGameInitialized = true;
				}

				return m_futureGame;
			}
		}

		public int WinnerIndex
		{
			get { return m_winnerIndex; }
		}

		public Game ParentGame
		{
			get { return m_playerActionTreeNode.Player.Game; }
		}

		public int[] Stacks
		{
			get
			{
				if (m_stacks == null)
				{
					ComputeStacks();
				}
				return m_stacks;
			}
		}

		public double Equity
		{
			get
			{
				Game game = m_playerActionTreeNode.Player.Game;
				// Priority order: future game equity first, then chip equity in chip mode, else
				// dollar equity weighted by GlobalProbability. Reading FutureGame builds it on
				// first access.
				if (FutureGame != null)
				{
					m_equity = FutureGame.Equity;
				}
				else if ((Game.GameFlags.CHIP_EQUITY_COMPUTATION_MODE & game.Flags) != 0)
				{
					m_equity = ICM.ComputeChipEquity(Stacks, m_playerActionTreeNode.Player.Game.Hero.Index);
				}
				else
				{
					m_equity = ICM.ComputeDollarEquity(Stacks,
					                                   m_playerActionTreeNode.Player.Game.Hero.Index, GlobalProbability);
				}
				return m_equity;
			}
		}

		public double Probability
		{
			get
			{
				// When the node's include and exclude hand ranks coincide, the outcome is given
				// probability 0 before any win rate is looked up.
				if (m_playerActionTreeNode.HandRange.IncludeRangeHandRank == m_playerActionTreeNode.HandRange.ExcludeRangeHandRank)
				{
					return 0.0;
				}

				// In this branch the win rate comes from the node's and its parent's hand ranges;
				// otherwise the value returned is ComputeWinRate.
				if (typeof(FutureGame) == ParentGame.GetType())
				{
					// For future game, the winner's include hand range has already been adjusted for the number of hands in that include hand range.
					// However, the winner's exclude hand range does not contain the number of hands at the players at all for the actions that
					// resulting into a player (or the winner of the future game) winning a side pot.
					PlayerActionTreeNode parentActionNode = m_playerActionTreeNode.Parent as PlayerActionTreeNode;
					// A node whose parent is not a PlayerActionTreeNode gets probability 1.
					if (parentActionNode == null)
					{
						return 1.0;
					}

					// The last argument is 0 when this node's player is the winner and 1
					// otherwise; it is passed through to the hand ranking's GetWinRate.
					if (m_playerActionTreeNode.Player.Index == m_winnerIndex)
					{
						return GetWinRate(m_playerActionTreeNode.HandRange, parentActionNode.HandRange, 0);
					}
					else
					{
						return GetWinRate(m_playerActionTreeNode.HandRange, parentActionNode.HandRange, 1);
					}
				}
				return ComputeWinRate();
			}
		}

		public double GlobalProbability
		{
			// For example, a node global probability of 0.5 times an outcome probability of 0.3
			// gives 0.15, which is above the 0.1 FutureGame threshold.
			get { return m_playerActionTreeNode.GlobalProbability*Probability; }
		}

		//
		// Public methods
		//

		public void Dump(TextWriter dw, PlayerActionTree.DumpOption dumpOption, int indentLevel)
		{
			// Two spaces per level plus four extra, so indentLevel 1 gives six spaces.
			string fullIndent = new string(' ', 2*(indentLevel + 2));

			dw.WriteLine("{0}Outcome      : Root|{1}", fullIndent, ToString());
			// Everything below is written only for Details or a higher dump option.
			if (PlayerActionTree.DumpOption.Details <= dumpOption)
			{
				dw.WriteLine("{0}  Probability: {1:0.0000}", fullIndent, Probability);
				string flags = string.Empty;
				if (FutureGame != null)
				{
					flags = "FutureGame";
				}
				else if ((Game.GameFlags.CHIP_EQUITY_COMPUTATION_MODE & ParentGame.Flags) != 0)
				{
					flags = "ChipEquityMode";
				}
				if (string.Empty != flags)
				{
					dw.WriteLine("{0}  Flags      : {1}", fullIndent, flags);
				}
				dw.WriteLine("{0}  Hero index : {1}", fullIndent, m_playerActionTreeNode.Player.Game.Hero.Index);
				dw.WriteLine("{0}  Stacks", fullIndent);
				for (int i = 0; i < Stacks.Length; i++)
				{
					dw.WriteLine("{0}    {1,-10}: {2}", fullIndent, ((Player) ParentGame.Players[i]).ID, Stacks[i]);
				}
				// The payout list appears only in dollar mode. The WriteLine after this block ends
				// that line, or emits an empty line in chip mode.
				if ((Game.GameFlags.CHIP_EQUITY_COMPUTATION_MODE & ParentGame.Flags) == 0)
				{
					dw.Write("{0}    Payouts    : ", fullIndent);
					double[] payouts = ICM.Payouts;
					for (int i = 0; i < payouts.Length; i++)
					{
						dw.Write("{0}{1}", (0 < i) ? "," : "", payouts[i]);
					}
				}
				dw.WriteLine();
				// Equity is printed rounded to a whole number.
				dw.WriteLine("{0}  Equity     : {1}", fullIndent, Math.Round(Equity));
			}
		}

		/// <summary>
		/// Builds the stacks after the hand is settled. The main winner gets back their own
		/// Player.Stack and collects each other player's contribution up to the winner's action
		/// amount. The side pot winner collects the part above that, up to their own amount, and
		/// every player keeps the rest. Example: winner all-in for 100 with stack 100, side winner
		/// amount 300 with stack 500, another player amount 300 with stack 400. The result is
		/// winner 100+100+100=300, side winner 400+200=600, other player 100. The total is still
		/// 1000.
		/// </summary>
		private void ComputeStacks()
		{
			// Computes the stacks assuming we win the current hand.
			Player player = m_playerActionTreeNode.Player;
			Game game = player.Game;

			PlayerActionTreeNode winner = m_playerActionTreeNode.FindNodeByIndex(m_winnerIndex);
			int sidePotWinnerIndex = m_sidePotWinnerIndex;
			// With no side winner given, the walk goes from this node up to the root. It picks the
			// non-winner whose action type value is above 1 and whose amount exceeds both the
			// winner's amount and any larger amount found so far.
			if (0 > sidePotWinnerIndex)
			{
				int amountOfSidePot = winner.PlayerAction.Amount;
				for (PlayerActionTreeNode node = m_playerActionTreeNode;
				     node != null;
				     node = (PlayerActionTreeNode) node.Parent)
				{
					if (node.Player != null &&
						node.Player.Index != m_winnerIndex &&
						1 < (int) node.PlayerAction.Type &&
					    amountOfSidePot < node.PlayerAction.Amount)
					{
						sidePotWinnerIndex = node.Player.Index;
						amountOfSidePot = node.PlayerAction.Amount;
					}
				}
			}
			// sidePotWinner is read only on branches where sidePotWinnerIndex is non-negative.
			PlayerActionTreeNode sidePotWinner = m_playerActionTreeNode.FindNodeByIndex(sidePotWinnerIndex);

			m_stacks = new int[game.Players.Count];
			for (int i = 0; i < m_stacks.Length; i++)
			{
				m_stacks[i] = 0;
			}

			for (int i = 0; i < game.Players.Count; i++)
			{
				if (i == m_winnerIndex)
				{
					// The winner's own contribution returns to them, so they start from their full
					// Stack.
					m_stacks[m_winnerIndex] += winner.Player.Stack;
				}
				else if (i == sidePotWinnerIndex)
				{
					// The side pot winner pays the main pot only up to the winner's amount and
					// keeps the remainder of their stack.
					m_stacks[m_winnerIndex] += winner.PlayerAction.Amount;
					m_stacks[sidePotWinnerIndex] += sidePotWinner.Player.Stack - winner.PlayerAction.Amount;
				}
				else
				{
					// Players with a node on this path contribute their action amount; players
					// without one contribute what they posted, handled in the else branch below.
					PlayerActionTreeNode loser = m_playerActionTreeNode.FindNodeByIndex(i);
					if (loser != null)
					{
						// A contribution not above the winner's amount goes entirely to the main
						// pot winner.
						if (loser.PlayerAction.Amount <= winner.PlayerAction.Amount)
						{
							m_stacks[m_winnerIndex] += loser.PlayerAction.Amount;
							m_stacks[i] += loser.Player.Stack - loser.PlayerAction.Amount;
						}
						else if (0 <= sidePotWinnerIndex)
						{
							// A contribution above the winner's amount is split: the winner's
							// amount goes to the main pot, the excess up to the side winner's
							// amount goes to the side pot winner, and anything beyond that stays
							// with the player.
							if (loser.PlayerAction.Amount <= sidePotWinner.PlayerAction.Amount)
							{
								m_stacks[m_winnerIndex] += winner.PlayerAction.Amount;
								m_stacks[sidePotWinnerIndex] += loser.PlayerAction.Amount - winner.PlayerAction.Amount;
								m_stacks[i] += loser.Player.Stack - loser.PlayerAction.Amount;
							}
							else
							{
								m_stacks[m_winnerIndex] += winner.PlayerAction.Amount;
								m_stacks[sidePotWinnerIndex] += sidePotWinner.PlayerAction.Amount - winner.PlayerAction.Amount;
								m_stacks[i] += loser.Player.Stack - sidePotWinner.PlayerAction.Amount;
							}
						}
						else
						{
							m_stacks[m_winnerIndex] += winner.PlayerAction.Amount;
							m_stacks[i] += loser.Player.Stack - winner.PlayerAction.Amount;
						}
					}
					else
					{
						Player p = (Player) game.Players[i];
						if (p != null)
						{
							// A player who posted nothing and has no node keeps their whole stack.
							if (0 == p.AmountPosted)
							{
								m_stacks[i] = p.Stack;
							}
							else if (p.AmountPosted <= winner.PlayerAction.Amount)
							{
								m_stacks[m_winnerIndex] += p.AmountPosted;
								m_stacks[i] += p.Stack - p.AmountPosted;
							}
							else if (0 <= sidePotWinnerIndex)
							{
								if (p.AmountPosted <= sidePotWinner.PlayerAction.Amount)
								{
									m_stacks[m_winnerIndex] += winner.PlayerAction.Amount;
									m_stacks[sidePotWinnerIndex] += p.AmountPosted - winner.PlayerAction.Amount;
									m_stacks[i] += p.Stack - p.AmountPosted;
								}
								else
								{
									m_stacks[m_winnerIndex] += winner.PlayerAction.Amount;
									m_stacks[sidePotWinnerIndex] += sidePotWinner.PlayerAction.Amount - winner.PlayerAction.Amount;
									m_stacks[i] += p.Stack - sidePotWinner.PlayerAction.Amount;
								}
							}
							else
							{
								m_stacks[m_winnerIndex] += winner.PlayerAction.Amount;
								m_stacks[i] += p.Stack - winner.PlayerAction.Amount;
							}
						}
					}
				}
			}
			
			// Handle the case where two all-ins come out the same, so there is "0" parameter to Equity computation, which is undefined.
			int nZeroStacks = 0;
			// Counts seats that ended with zero chips and, among them, finds the one whose
			// original Player.Stack is largest. With stacks {300, 0, 0} and original stacks 200
			// and 150 at indices 1 and 2, the result becomes {300, 1, 0}. A single zero seat is
			// left unchanged.
			int nonZeroStackPlayerIndex = -1;
			int biggestNonZeroStack = 0;
			for (int i = 0; i < m_stacks.Length; i++)
			{
				if (0 == m_stacks[i])
				{
					nZeroStacks++;
					Player p = (Player)game.Players[i];
					if (biggestNonZeroStack < p.Stack)
					{
						biggestNonZeroStack = p.Stack;
						nonZeroStackPlayerIndex = i;
					}
				}
			}
			// We assume 1-chip for winning player, for all-in situations. 
			// Note that this situation can become fatal if only one player has non-zero stack, as we render the computations infeasible.
			if (1 < nZeroStacks)
			{
				m_stacks[nonZeroStackPlayerIndex] = 1;
			}
		}

		/// <summary>
		/// The hand may differ from m_playerActionTreeNode.HandRange.
		///   For instance it includes all hands in m_playerActionTreeNode PlayerActionTree.HeroHoleCards when hero's HoleCardsFromDisplay is false.
		/// So we need to consider this hand too.
		/// </summary>
		private double ComputeWinRate()
		{
			Player player = m_playerActionTreeNode.Player;
			Game game = player.Game;
			// Hero hole cards as a string; an empty string makes case 1 below fall back to the
			// hero all-in node's hand range.
			string hand = m_playerActionTreeNode.PlayerActionTree.HeroHoleCards;

			// Hero's last action node if he went all-in
			PlayerActionTreeNode allInNode = null;
			ArrayList nodesBeforeHeroAction = new ArrayList();

			int amountToCall = 0;
			// Walks from this node up to the root. amountToCall tracks the largest amount seen so
			// far. allInNode ends as the qualifying hero node nearest the root, because each match
			// overwrites it. Opponent nodes that are all-in or reach amountToCall are collected,
			// and Insert(0) leaves the list in root-first (earliest action first) order.
			for (PlayerActionTreeNode node = m_playerActionTreeNode;
			     node != null;
			     node = (PlayerActionTreeNode) node.Parent)
			{
				// Skip sentinels
				if (node.Player != null)
				{
					if (node.IsHeroNode &&
						2 < (int) node.PlayerAction.Type)
					{
						// All-in hero node (not a call, not fold, not a check..)
						if (1 < (int) node.PlayerAction.Type)
						{
							if (amountToCall < node.PlayerAction.Amount)
							{
								amountToCall = node.PlayerAction.Amount;
							}
							allInNode = node;
						}
					}
					else if (node.Player.Stack <= node.PlayerAction.Amount ||
					         amountToCall <= node.PlayerAction.Amount)
					{
						// Opponent's all-in node or other's players call nodes... Hand excludeds..
						if (amountToCall < node.PlayerAction.Amount)
						{
							amountToCall = node.PlayerAction.Amount;
						}
						nodesBeforeHeroAction.Insert(0, node);
					}
				}
			}

			// Stays 1.0 when no opponent node was collected, or when a non-all-in check case does
			// not apply.
			double winRate = 1.0;
			if (null != allInNode)
			{
				// Hero's last bet was all-in, so we have to reflect it.

				switch (nodesBeforeHeroAction.Count)
				{
					case 0:
						break;

					// Heads-up against one range. The index is 0 when the hero wins and 1 when the
					// opponent wins.
					case 1:
						if (allInNode.Player.Index == m_winnerIndex)
						{
							if (string.Empty == hand)
							{
								winRate = GetWinRate(allInNode.HandRange, ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange, 0);
							}
							else
							{
								winRate = GetWinRate(hand, ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange, 0);
							}
						}
						else
						{
							if (string.Empty == hand)
							{
								winRate = GetWinRate(allInNode.HandRange, ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange, 1);
							}
							else
							{
								winRate = GetWinRate(hand, ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange, 1);
							}
						}
						break;

					// Three-way against two ranges: index 0 means hero wins, 1 the first opponent,
					// 2 the second. With a side pot winner the rate is multiplied by a two-way
					// rate, for example 0.4 × 0.6 = 0.24.
					case 2:
						if (allInNode.Player.Index == m_winnerIndex)
						{
							// Hero won first. Either one of the opponents called.
							winRate = GetWinRate(hand,
							                     ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange,
							                     ((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange,
							                     0);
							if (0 <= m_sidePotWinnerIndex)
							{
								if (((PlayerActionTreeNode)nodesBeforeHeroAction[0]).Player.Index == m_sidePotWinnerIndex)
								{
									winRate *= GetWinRate(((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange,
									                      ((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange, 0);
								}
								else
								{
									winRate *= GetWinRate(((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange,
									                      ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange, 0);
								}
							}
						}
						else if (((PlayerActionTreeNode)nodesBeforeHeroAction[0]).Player.Index == m_winnerIndex)
						{
							winRate = GetWinRate(hand,
							                     ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange,
							                     ((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange,
							                     1);
							if (0 <= m_sidePotWinnerIndex)
							{
								if (allInNode.Player.Index == m_sidePotWinnerIndex)
								{
									winRate *= GetWinRate(hand, 
									                      ((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange, 0);
								}
								else
								{
									winRate *= GetWinRate(hand,
									                      ((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange, 1);
								}
							}
						}
						else
						{
							winRate = GetWinRate(hand,
							                     ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange,
							                     ((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange,
							                     2);
							if (0 <= m_sidePotWinnerIndex)
							{
								if (allInNode.Player.Index == m_sidePotWinnerIndex)
								{
									winRate *= GetWinRate(hand,
									                      ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange, 0);
								}
								else
								{
									winRate *= GetWinRate(hand,
									                      ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange, 1);
								}
							}
						}
						break;

					// More than two opponents get a uniform share, so three collected nodes give
					// 1/3.
					default:
						winRate = 1.0 / (nodesBeforeHeroAction.Count);
						break;
				}
			}
			else
			{
				// Hero did not go all-in (at least did not bet all-in yet) so we have read players' action nodes in reverse direction.

				switch (nodesBeforeHeroAction.Count)
				{
					case 0:
					case 1:
						// When the first collected node is a check, the pot is split evenly
						// between it and every node reachable through PreviousNode. Two earlier
						// nodes give 1/(2+1).
						if (Action.ActionType.Check == ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).PlayerAction.Type)
						{
							int nOpponents = 0;
							for (TreeNode tn = ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).PreviousNode; tn != null; tn = tn.PreviousNode)
							{
								nOpponents++;
							}
							winRate = 1.0 / (nOpponents + 1);
						}
						break;

					// Range against range, with the winner's range always passed first and index
					// 0.
					case 2:
						if (((PlayerActionTreeNode)nodesBeforeHeroAction[0]).Player.Index == m_winnerIndex)
						{
							winRate = GetWinRate(((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange,
												 ((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange,
												 0);
						}
						else
						{
							winRate = GetWinRate(((PlayerActionTreeNode)nodesBeforeHeroAction[1]).HandRange,
												 ((PlayerActionTreeNode)nodesBeforeHeroAction[0]).HandRange,
												 0);
						}
						break;

					default:
						// Falls back to an even share over this node's outcomes; four outcomes
						// give 0.25.
						winRate = 1.0 / m_playerActionTreeNode.Outcomes.Count;
						break;
				}
			}
			return winRate;
		}

		/// <summary>
		/// Writes the winner and optional side pot winner by DisplayID, the mode letter "C" for
		/// chip equity or "$" otherwise, and probability and equity with three decimals in the
		/// current culture. The future game path is added only when a FutureGame exists, and
		/// reading Equity may already build it.
		/// </summary>
		public XmlElement ToElement(XmlDocument doc)
		{
			Game game = m_playerActionTreeNode.Player.Game;
			Player winner = (Player)game.Players[m_winnerIndex];

			XmlElement element = doc.CreateElement(Elem.Outcome.ToString());
			element.SetAttribute(Attr.winner.ToString(), winner.DisplayID);
			if (0 <= m_sidePotWinnerIndex)
			{
				winner = (Player) game.Players[m_sidePotWinnerIndex];
				element.SetAttribute(Attr.sidePotWinner.ToString(), winner.DisplayID);
			}

			string currencySignOrAdjunct = (Game.GameFlags.CHIP_EQUITY_COMPUTATION_MODE == ((winner.Game.Flags) & Game.GameFlags.CHIP_EQUITY_COMPUTATION_MODE)) ? "C" : "$";
			element.SetAttribute("equityMode", currencySignOrAdjunct);

			element.SetAttribute(Attr.probability.ToString(), string.Format("{0:0.000}", Probability));
			element.SetAttribute(Attr.equity.ToString(), string.Format("{0:0.000}", Equity));

			if (FutureGame != null)
			{
				element.SetAttribute(Attr.futureGamePath.ToString(), Path);
			}
			return element;
		}

		public string Path
		{
			get
			{
				// Node path plus this outcome's position in the node's Outcomes list, for example
				// "…|outcome=2"; IndexOf gives -1 if the outcome is not in the list.
				return m_playerActionTreeNode.Path +
					"|outcome=" + m_playerActionTreeNode.Outcomes.IndexOf(this);
			}
		}

		public string Label
		{
			get
			{
				// Produces text such as "P1 wins main pot, P3 wins side pot"; the joining words
				// are added only when both parts are present.
				StringBuilder sb = new StringBuilder();
				if (0 <= m_winnerIndex)
				{
					PlayerActionTreeNode winner = m_playerActionTreeNode.FindNodeByIndex(m_winnerIndex);
					sb.Append(winner.Player.ID + " wins");
				}
				if (0 <= m_sidePotWinnerIndex)
				{
					PlayerActionTreeNode winner = m_playerActionTreeNode.FindNodeByIndex(m_sidePotWinnerIndex);
					if (0 < sb.Length)
					{
						sb.Append(" main pot, ");
					}
					sb.Append(winner.Player.ID + " wins side pot");
				}
				return sb.ToString();
			}
		}

		public override string ToString()
		{
			// Produces the node path followed by ": w=<winner ID>" and ",spw=<side winner ID>",
			// each only when its index is non-negative.
			StringBuilder sb = new StringBuilder(m_playerActionTreeNode.Path);

			// WinnerIndex and SidePotWinner can be -1, only presenter and futured player should be known.
			if (0 <= m_winnerIndex)
			{
				PlayerActionTreeNode winner = m_playerActionTreeNode.FindNodeByIndex(m_winnerIndex);
				sb.Append(": w=" + winner.Player.ID);
			}
			if (0 <= m_sidePotWinnerIndex)
			{
				PlayerActionTreeNode sidePotWinner = m_playerActionTreeNode.FindNodeByIndex(m_sidePotWinnerIndex);
				sb.Append(",spw=" + sidePotWinner.Player.ID);
			}
			return sb.ToString();
		}


		/// <summary>
		/// Converts the range's include and exclude ranges to hand ranks with the current hand
		/// ranking, then asks it for the win rate of a known hand against that range. Callers pass
		/// 0 when the first participant wins and 1 when the second does.
		/// </summary>
		private double GetWinRate(string hand, HandRange handRange, int playerIndex)
		{
			return HandRankingManager.Instance.CurrentHandRanking.GetWinRate(playerIndex, hand,
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange.IncludeRange),
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange.ExcludeRange));
		}

		/// <summary>
		/// Three-way version: a known hand against two ranges; callers pass 0, 1 or 2 for the
		/// winning participant.
		/// </summary>
		private double GetWinRate(string hand, HandRange handRange1, HandRange handRange2, int playerIndex)
		{
			return HandRankingManager.Instance.CurrentHandRanking.GetWinRate(playerIndex, hand,
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange1.IncludeRange),
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange1.ExcludeRange),
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange2.IncludeRange),
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange2.ExcludeRange));
		}

		/// <summary>
		/// Range-against-range version; no concrete hole cards are involved.
		/// </summary>
		private double GetWinRate(HandRange handRange1, HandRange handRange2, int playerIndex)
		{
			return HandRankingManager.Instance.CurrentHandRanking.GetWinRate(playerIndex,
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange1.IncludeRange),
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange1.ExcludeRange),
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange2.IncludeRange),
			                                                                 HandRankingManager.Instance.
			                                                                 	CurrentHandRanking.ToHandRank(
			                                                                 		handRange2.ExcludeRange));
		}

		//
		// Private member variables
		//

		private static readonly ILog log = LogManager.GetLogger(typeof (Outcome));
	}
} // End of namespace SitNGoWizard
