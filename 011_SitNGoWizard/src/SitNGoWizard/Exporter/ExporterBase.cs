/*
 * Turns a preflop tournament spot into forum text with [b] and [COLOR] tags and puts it on the
 * clipboard. CopyToClipboard stores the options and builds a new Game. It then appends a header
 * line, the two help links, a brace-delimited tournament record, one line per player, the hero's
 * cards, the actions taken before the hero, and the ranges each opponent calls a hero push with.
 * The private properties read _options and _game, so they only work after CopyToClipboard has set
 * those fields. Subclasses can override the markup helpers to change tag syntax.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Text;

namespace SitNGoWizard.Exporter
{
	/// <summary>
	/// This is the default base class for text exporters.
	/// </summary>
	public class ExporterBase : IExporter
	{
		/// <summary>
		/// Set by each CopyToClipboard call and read by the private builders, so instances are not
		/// meant for concurrent exports.
		/// </summary>
		protected Options _options;
		protected Game _game;

		public ExporterBase()
		{
		}

		/// <summary>
		/// The order of appends sets the layout of the posted text; the player lines come before
		/// the hero line and the action summary.
		/// </summary>
		public virtual void CopyToClipboard(Options options, Game game)
		{
			_options = options;
			_game = new Game(game);
			// Renaming runs on the new Game held in _game, not on the object the caller passed in.
			_game.AutoRenamePlayers();

			StringBuilder sb = new StringBuilder();

			sb.Append(TournamentInfo);
			sb.Append(ExportLink);
			sb.Append(" ");
			sb.Append(ImportHelp);
			sb.Append(Environment.NewLine);
			sb.Append(EncodedTournamentInfo);
			sb.Append(Environment.NewLine);

			foreach (Player player in _game.Players) 
			{
				sb.Append(GetPlayer(player));
			}
			sb.Append(Environment.NewLine);

			sb.Append(HeroInfo);
			sb.Append(PreflopActions);
			sb.Append(Environment.NewLine);

			sb.Append("Opponent calling ranges when hero pushes:"); // don't need to localize this, unless the tag names need to be localized.
			sb.Append(Environment.NewLine);
			sb.Append(OpponentCallHeroPushHandRanges);
			sb.Append(Environment.NewLine);

			// Passing true asks Windows Forms to keep the text on the clipboard after the
			// application exits.
			Clipboard.SetDataObject(sb.ToString(), true);
		}

		/// <summary>
		/// Unknown suit letters give an empty string, so the card rank is still printed without a
		/// suit marker.
		/// </summary>
		public virtual string GetSuitString(string suit)
		{
			string suitString = "";
			switch (suit)
			{
				case "C": case "c": suitString = ":club:"; break;
				case "D": case "d": suitString = ":diamond:"; break;
				case "H": case "h": suitString = ":heart:"; break;
				case "S": case "s": suitString = ":spade:"; break;
			}
			return suitString;
		}

		/// <summary>
		/// Overridable so a subclass can emit another board's bold syntax; every bold piece of
		/// output goes through here.
		/// </summary>
		public virtual string Bold(string text)
		{
			return "[b]" + text + "[/b]";
		}

		public virtual string Color(string text, string color)
		{
			return "[COLOR=\"" + color + "\"]" + text + "[/COLOR]";
		}

		/// <summary>
		/// Example: blinds 50/100 with ante 10, 6 players and a buy-in of 10 plus 1 rake give "...,
		/// ($10+$1), t50/t100/t10 blinds, 6 handed". The rake is shown only when a buy-in is
		/// present.
		/// </summary>
		private string TournamentInfo
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(_game.SiteID);
				sb.Append(" NLHE Tournament");
				if (!string.IsNullOrEmpty(_game.BuyIn))
				{
					sb.Append(", ($" + _game.BuyIn);
					if (!string.IsNullOrEmpty(_game.Rake))
					{
						sb.Append("+$" + _game.Rake);
					}
					sb.Append(")");
				}
				sb.Append(", t" + _game.SmallBlind.ToString());
				sb.Append("/t" + _game.BigBlind.ToString());
				if (0 < _game.Ante)
				{
					sb.Append("/t" + _game.Ante.ToString());
				}
				sb.Append(" blinds");
				sb.Append(", " + _game.Players.Count.ToString());
				sb.Append(" handed");

				// In chip equity mode no payout structure applies, so the payout list is replaced
				// by a mode note.
				if (Options.EquityModelEnum.Chip == (Options.EquityModelEnum)_options["equityModel"])
				{
					sb.Append(", Chip equity mode");
				}
				else
				{
					TournamentStructure tournamentStructure = _game.PokerSiteManager.GetTournamentStructure(_game.SiteID, _game.TournamentStructureID);
					if (tournamentStructure != null && tournamentStructure.Payouts != null)
					{
						sb.Append(", ");
						for (int i = 0; i < tournamentStructure.Payouts.Length; i++)
						{
							if (0 < i)
							{
								sb.Append("/");
							}
							// Payouts are multiplied by 100, so 0.5/0.3/0.2 become "50%/30%/20%
							// payouts"; a missing structure or payout array leaves the segment
							// out.
							sb.Append(string.Format("{0}%", 100.0 * tournamentStructure.Payouts[i]));
						}
						sb.Append(" payouts");
					}
				}

				sb.Append(Environment.NewLine);
				return sb.ToString();
			}
		}

		private string ExportLink
		{
			get
			{
				return "[url=http://www.handtools.example]Hand exported from the SitNGo Wizard.[/url]";
			}
		}

		private string ImportHelp
		{
			get
			{
				return "[url=http://www.handtools.example/tiki/Import+Hand+from+Message+Board]How to import this hand into the SitNGo Wizard.[/url]";
			}
		}

		/// <summary>
		/// The hero's line is bolded and labelled "Hero"; other players are labelled by seat name.
		/// Each line ends with that player's encoded record.
		/// </summary>
		private string GetPlayer(Player player)
		{
			StringBuilder sb = new StringBuilder();
			if (_game.Hero == player)
			{
				sb.Append(Bold(string.Format("Hero: t{0} {1} BBs", player.Stack, PlayerStackInBigBlinds(player))));
			}
			else
			{
				sb.Append(string.Format("{0}: t{1} {2} BBs", GetPlayerDisplayName(player), player.Stack, PlayerStackInBigBlinds(player)));
			}
			sb.Append(EncodedPlayerInfo(player));
			sb.Append(Environment.NewLine);
			return sb.ToString();
		}

		/// <summary>
		/// Example: 7.46 BBs shows as 7.5 and 23.6 as 24. Math.Round uses banker's rounding by
		/// default, so 12.5 becomes 12.
		/// </summary>
		private string PlayerStackInBigBlinds(Player player)
		{
			double stackInBBs = player.StackInBigBlinds;
			if (10 > stackInBBs)
			{
				stackInBBs = Math.Round(stackInBBs, 1);
			}
			else
			{
				stackInBBs = Math.Round(stackInBBs, 0);
			}
			return stackInBBs.ToString();
		}

		private string HeroInfo
		{
			get
			{
				// Each hole-card string is read as a rank character followed by a suit character,
				// so "as" and "kd" print as A:spade:K:diamond:.
				string info = string.Format("{0} Hero is {1} with {2}{3}{4}{5}{6}",
					Bold("Preflop:"), GetPlayerDisplayName(_game.Hero), char.ToUpper(_game.HeroHoleCards[0][0]), GetSuitString(char.ToString(_game.HeroHoleCards[0][1])), char.ToUpper(_game.HeroHoleCards[1][0]), GetSuitString(char.ToString(_game.HeroHoleCards[1][1])), Environment.NewLine);
				return info;
			}
		}

		/// <summary>
		/// Walks seats in order up to the hero and merges runs of non-acting players into one
		/// count. Example: two folds, CO pushes 1500, then hero gives "2 folds, CO pushes t1500
		/// (range), [b]Hero?[/b]".
		/// </summary>
		private string PreflopActions
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				int consecutiveFolds = 0;
				foreach (Player player in _game.Players)
				{
					// A player with no recorded action is counted as a fold, but the hero never
					// is, so reaching the hero always flushes the count.
					if ((Action.ActionType.None == player.Action.Type || Action.ActionType.Fold == player.Action.Type) && _game.Hero != player)
					{
						++consecutiveFolds;
					}
					else
					{
						// The pending fold count is written before the current player's action so
						// the summary keeps seat order; the singular or plural form is chosen from
						// the count.
						if (1 < consecutiveFolds)
						{
							sb.Append(string.Format("{0}{1} folds", (0 < sb.Length) ? ", " : "", consecutiveFolds));
							consecutiveFolds = 0;
						}
						else if (0 < consecutiveFolds)
						{
							sb.Append(string.Format("{0}{1} fold", (0 < sb.Length) ? ", " : "", consecutiveFolds));
							consecutiveFolds = 0;
						}

						// Players after the hero are not summarized, and the loop stops here.
						if (_game.Hero == player)
						{
							break;
						}
						else if (Action.ActionType.Bet == player.Action.Type)
						{
							sb.Append(string.Format("{0}{1} bets t{2} ({3})", (0 < sb.Length) ? ", " : "", GetPlayerDisplayName(player), player.Action.Amount, player.OpenRange.ShortDescription));
						}
						else if (Action.ActionType.Call == player.Action.Type)
						{
							sb.Append(string.Format("{0}{1} calls t{2} ({3})", (0 < sb.Length) ? ", " : "", GetPlayerDisplayName(player), player.Action.Amount, player.OpenRange.ShortDescription));
						}
						else if (Action.ActionType.Check == player.Action.Type)
						{
							sb.Append(string.Format("{0}{1} checks", (0 < sb.Length) ? ", " : "", GetPlayerDisplayName(player)));
						}
						else if (Action.ActionType.Push == player.Action.Type)
						{
							sb.Append(string.Format("{0}{1} pushes t{2} ({3})", (0 < sb.Length) ? ", " : "", GetPlayerDisplayName(player), player.Action.Amount, player.OpenRange.ShortDescription));
						}
						else if (Action.ActionType.Raise == player.Action.Type || Action.ActionType.RaiseTo == player.Action.Type)
						{
							sb.Append(string.Format("{0}{1} raises to t{2} ({3})", (0 < sb.Length) ? ", " : "", GetPlayerDisplayName(player), player.Action.Amount, player.OpenRange.ShortDescription));
						}
					}
				}
				if (0 < sb.Length) 
				{
					sb.Append(", ");
				}
				sb.Append(Bold("Hero?"));
				sb.Append(Environment.NewLine);
				return sb.ToString();
			}
		}

		/// <summary>
		/// Lists every seat after the hero without filtering by action, then wraps around to the
		/// seats before the hero.
		/// </summary>
		private string OpponentCallHeroPushHandRanges
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				// next player in clockwise after hero
				for (int i = _game.Hero.Index + 1; i < _game.Players.Count; ++i)
				{
					if (0 < sb.Length)
					{
						sb.Append(", ");
					}
					Player player = (Player)_game.Players[i];
					sb.Append(GetPlayerDisplayName(player));
					sb.Append(" (");
					sb.Append(player.CallRange.ShortDescription);
					sb.Append(")");
				}

				// then start from first player to player before hero.
				for (int i = 0; i < _game.Hero.Index; ++i)
				{
					Player player = (Player)_game.Players[i];
					// Seats before the hero are listed only if they are still in the hand and did
					// not push themselves.
					if (Action.ActionType.None != player.Action.Type &&
						Action.ActionType.Fold != player.Action.Type &&
						Action.ActionType.Push != player.Action.Type)
					{
						if (0 < sb.Length)
						{
							sb.Append(", ");
						}
						sb.Append(GetPlayerDisplayName(player));
						sb.Append(" (");
						sb.Append(player.CallRange.ShortDescription);
						sb.Append(")");
					}
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Produces "{Tournament|site|buyin|rake|sb|bb|ante|X}", where X is "Chip" in chip equity
		/// mode and otherwise the tournament structure ID. Empty buy-in or rake leave empty fields
		/// between the pipes.
		/// </summary>
		private string EncodedTournamentInfo
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(@"{Tournament|");
				sb.Append(_game.SiteID);
				sb.Append(@"|");
				sb.Append(_game.BuyIn);
				sb.Append(@"|");
				sb.Append(_game.Rake);
				sb.Append(@"|");
				sb.Append(_game.SmallBlind.ToString());
				sb.Append(@"|");
				sb.Append(_game.BigBlind.ToString());
				sb.Append(@"|");
				sb.Append(_game.Ante.ToString());
				sb.Append(@"|");
				if (Options.EquityModelEnum.Chip == (Options.EquityModelEnum)_options["equityModel"])
				{
					sb.Append(@"Chip");
				}
				else
				{
					sb.Append(_game.TournamentStructureID);
				}
				sb.Append(@"}");
				return Color(sb.ToString(), @"White");
			}
		}

		/// <summary>
		/// The hero record holds stack and both hole cards. Other records hold seat name, stack,
		/// action type and amount, and also the opponent model and hand ranges unless the player
		/// folded.
		/// </summary>
		private string EncodedPlayerInfo(Player player)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(@"{Player|");

			if (_game.Hero == player)
			{
				sb.Append(@"Hero|");
				sb.Append(player.Stack.ToString());
				sb.Append("|");
				sb.Append(_game.HeroHoleCards[0]);
				sb.Append("|");
				sb.Append(_game.HeroHoleCards[1]);
			}
			else
			{
				sb.Append(GetPlayerDisplayName(player));
				sb.Append(@"|");
				sb.Append(player.Stack.ToString());
				sb.Append(@"|");
				sb.Append(player.Action.Type.ToString());
				sb.Append(@"|");
				sb.Append(player.Action.Amount.ToString());
				if (Action.ActionType.Fold != player.Action.Type)
				{
					sb.Append("|");
					sb.Append(player.OpponentModelName);

					// Searches the whole action tree from the root and appends every range
					// belonging to this player.
					AppendEncodedOpponentHandRanges(sb, player, _game.PlayerActionTree.Root);
				}
			}
			sb.Append(@"}");
			return Color(sb.ToString(), @"White");
		}

		/// <summary>
		/// Depth-first recursion: it checks the node, then its later siblings, then its first
		/// child. The nodes matching the player are therefore appended in the order that path meets
		/// them.
		/// </summary>
		private void AppendEncodedOpponentHandRanges(StringBuilder ranges, Player player, PlayerActionTreeNode playerActionTreeNode)
		{
			if (playerActionTreeNode.Player == player)
			{
				// The builder already holds the "{Player|..." prefix, so this test always holds
				// and every range is preceded by "|".
				if (0 < ranges.Length)
				{
					ranges.Append("|");
				}
				// A positive exclude rank is written as "exclude-include", for example "5-20";
				// otherwise only the include rank is written.
				if (0 < playerActionTreeNode.HandRange.ExcludeRangeHandRank)
				{
					ranges.Append(playerActionTreeNode.HandRange.ExcludeRangeHandRank);
					ranges.Append("-");
				}
				ranges.Append(playerActionTreeNode.HandRange.IncludeRangeHandRank);
			}

			// explore siblings nodes.
			if (null != playerActionTreeNode.NextNode)
			{
				AppendEncodedOpponentHandRanges(ranges, player, (PlayerActionTreeNode)playerActionTreeNode.NextNode);
			}

			// explore child nodes.
			if (null != playerActionTreeNode.FirstChild)
			{
				AppendEncodedOpponentHandRanges(ranges, player, (PlayerActionTreeNode)playerActionTreeNode.FirstChild);
			}
		}

		/// <summary>
		/// Seats are counted back from the last index. In a 6-player game, indices 5, 4, 3 and 2
		/// are BB, SB, BTN and CO, index 1 is UTG+1 and index 0 is UTG. With 2 players, index 0 is
		/// SB and index 1 is BB.
		/// </summary>
		protected string GetPlayerDisplayName(Player player)
		{
			string playerName;
			int positionFromButton = player.Game.Players.Count - player.Index;
			switch (positionFromButton)
			{
				case 1:
					playerName = "BB";
					break;
				case 2:
					playerName = "SB";
					break;
				case 3:
					playerName = "BTN";
					break;
				case 4:
					playerName = "CO"; // this is for 6-max.
					break;
				default:
					if (0 == player.Index)
					{
						playerName = "UTG";
					}
					else
					{
						playerName = "UTG+" + player.Index.ToString();
					}
					break;
			}
			return playerName;
		}
	}
}
