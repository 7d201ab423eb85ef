/*
 * Reads XML hand-history text. LoadFile caches the parsed XmlDocument together with the text it
 * came from, so CanParse followed by ParseGames on the same text reuses one parse.
 * ParseDescriptions clears the cache to force a fresh parse. CanParse accepts a document whose
 * root element is named SitNGoWizard; ParseDescriptions maps tournament id attributes to
 * descriptions, and ParseGames builds a Tournament from the root and returns its games. The
 * methods in the random-game region fill a Game from another layout: game general data and
 * players, then the blind round, then the preflop round with actions and hero cards.
 */
#region Using directives

using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using log4net;
using SitNGoWizard.General;
using File = System.IO.File;
using Trace = System.Diagnostics.Trace;

#endregion

namespace SitNGoWizard
{
	//
	// class SitNGoWizardParser
	//
	internal class SitNGoWizardParser : IParser
	{
		//
		// Member variables
		//

		private IPokerSiteManager m_pokerSiteManager;
		private Options m_options;
		/// <summary>
		/// The cached parse; null when nothing is loaded or the last load failed.
		/// </summary>
		private XmlDocument m_doc;
		private int _textLength;
		/// <summary>
		/// Together with _textLength, identifies the text m_doc was parsed from, so a cache hit
		/// requires identical text.
		/// </summary>
		private string m_text;

		//
		// Constructors
		//

		public SitNGoWizardParser(IPokerSiteManager pokerSiteManager, Options options)
		{
			m_pokerSiteManager = pokerSiteManager;
			m_options = options;
			m_doc = null;
			_textLength = 0;
		}

		//
		// Public properties
		//
		public override Options Options
		{
			get { return m_options; }
		}

		public override string FileExtension
		{
			get { return "xml"; }
		}

		//
		// Public methods
		//

		// If loading is successfull, m_doc contains a valid document and bool is true
		// If loading is not successfull, m_doc contains null, and bool is false
		private bool LoadFile(string text)
		{
			// The cached document is reused only when the text matches; different text is
			// reparsed.
			if (null == m_doc || _textLength != text.Length || m_text != text)
			{
				try
				{
					using (StringReader tr = new StringReader(text))
					{
						m_doc = new XmlDocument();
						// With no resolver, the load does not fetch external DTDs or entities.
						m_doc.XmlResolver = null;
						m_doc.Load(tr);
					}
					_textLength = text.Length;
					m_text = text;
				}
				catch (Exception ex)
				{
					// Stop parsing
					log.Warn(ex.Message);
					// A failed parse clears the whole cache, so the next call retries instead of
					// reusing stale data.
					m_doc = null;
					_textLength = 0;
					m_text = null;
				}
			}
			return (null != m_doc);
		}

		public override bool CanParse(Options options, string text)
		{
			// Ignore options
			try
			{
				// Any exception, including one from the root name check, yields false instead of
				// propagating.
				if (!LoadFile(text))
				{
					return false;
				}

				// Get the root node
				XmlElement rootElement = m_doc.DocumentElement;

				if (Elem.SitNGoWizard.ToString() != rootElement.Name)
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
				return false;
			}
			return true;
		}

		public override Hashtable ParseDescriptions(string text)
		{
			Hashtable tids = new Hashtable();

			// Ignore options
			m_doc = null;
			if (!LoadFile(text))
			{
				return tids;
			}

			// Get the root node
			XmlElement rootElement = m_doc.DocumentElement;

			IEnumerator iter = rootElement.GetEnumerator();
			while (iter.MoveNext())
			{
				XmlElement child = (XmlElement) iter.Current;
				if (Elem.Tournament.ToString() == child.Name)
				{
					string description = Tournament.DescriptionFromElement(child);
					// Only tournaments with a non-empty description and an id attribute are kept;
					// a repeated id overwrites the earlier entry.
					if (string.Empty != description && child.HasAttribute("id"))
					{
						tids[child.GetAttribute("id")] = description;
					}
				}
			}
			return tids;
		}

		public override ArrayList ParseGames(string tournamentID, Options options, string text)
		{
			ArrayList games = new ArrayList();

			if (!LoadFile(text))
			{
				return games;
			}

			try
			{
				// Exceptions while building the tournament are logged, and an empty list is
				// returned.
				XmlElement elemTournament = Util.GetRootElement(m_doc);
				Tournament tournament = new Tournament(m_pokerSiteManager, options, elemTournament);
				return tournament.Games;
			}
			catch (Exception ex)
			{
				log.Error(ex.Message);
			}
			return games;
		}

		#region Parsing random game
		private void ParseGeneralElement(ref string buyIn, ref string heroPlayerID, XmlElement elemGeneral)
		{
			IEnumerator gen_iter = elemGeneral.GetEnumerator();
			// Both outputs start empty; a missing child leaves its value empty, and a repeated
			// child keeps the last text.
			buyIn = string.Empty;
			heroPlayerID = String.Empty;
			while (gen_iter.MoveNext())
			{
				XmlElement genItem = (XmlElement) gen_iter.Current;
				switch (genItem.Name)
				{
					case "buyin":
						buyIn = genItem.InnerText;
						break;

					case "nickname":
						heroPlayerID = genItem.InnerText;
						break;
				}
			}
		}

		private void ParseGameElement(ref Game game, XmlElement elemGame)
		{
			game.Name = elemGame.GetAttribute("gamecode");

			IEnumerator game_iter = elemGame.GetEnumerator();
			while (game_iter.MoveNext())
			{
				XmlElement gameItem = (XmlElement) game_iter.Current;
				switch (gameItem.Name)
				{
					case "general":
						ParseGameGeneralElement(ref game, gameItem);
						break;

					case "round":
						// Round number 0 is read as the blind round and 1 as preflop; other
						// numbers are ignored. A missing or non-numeric "no" attribute throws out
						// of this method.
						int roundIndex = int.Parse(gameItem.GetAttribute("no"), NumberStyles.Any);
						switch (roundIndex)
						{
							// pre-flop; starts at 0
							case 0:
							{
								// The ->action in this round corresponds to ante for each player (which our "lib" doesn't distinguish).
								// Each ->action is translated into a player's action (very ineffective),
								// and its advisable to overwrite it anyway with the following blind details...
								ParseBlindRoundElement(ref game, gameItem);
								break;
							}
							case 1:
							{
								ParsePreflopRoundElement(ref game, gameItem);
								break;
							}
						}
						break;
				}
			}
		}

		private void ParseGameGeneralElement(ref Game game, XmlElement elemGeneral)
		{
			IEnumerator gen_iter = elemGeneral.GetEnumerator();
			while (gen_iter.MoveNext())
			{
				XmlElement genItem = (XmlElement) gen_iter.Current;
				switch (genItem.Name)
				{
					case "startdate":
						// Parsed with the current culture, unlike the invariant-culture chip
						// amounts.
						game.StartTime = DateTime.Parse(genItem.InnerText);
						break;

					case "players":
						ParsePlayersElement(ref game, genItem);
						break;
				}
			}
		}

		private void ParsePlayersElement(ref Game game, XmlElement elemPlayers)
		{
			IEnumerator gen_iter = elemPlayers.GetEnumerator();
			while (gen_iter.MoveNext())
			{
				XmlElement playerItem = (XmlElement) gen_iter.Current;
				switch (playerItem.Name)
				{
					case "player":
					{
						int seatIndex = int.Parse(playerItem.GetAttribute("seat"));
						string PlayerID = playerItem.GetAttribute("name");
						// Chips are parsed with the invariant culture and truncated toward zero,
						// so "1500.75" becomes 1500.
						int stack = (int) double.Parse(playerItem.GetAttribute("chips"), NumberStyles.Any, CultureInfo.InvariantCulture);
						Player p = new Player(game, PlayerID, seatIndex, stack);
						game.Players.Add(p);

						// A missing dealer attribute reads as an empty string, which also differs
						// from "0" and so marks the player as the button.
						if ("0" != playerItem.GetAttribute("dealer"))
						{
							game.ButtonPlayerID = p.ID;
						}
						break;
					}
				}
			}
		}

		// Blinds are already specified in ->general, but we have to store who are SB and BB here..
		private void ParseBlindRoundElement(ref Game game, XmlElement elemRound)
		{
			IEnumerator rnd_iter = elemRound.GetEnumerator();
			while (rnd_iter.MoveNext())
			{
				XmlElement act = (XmlElement) rnd_iter.Current;
				switch (act.Name)
				{
					case "action":
					{
						string playerId = act.GetAttribute("player");
						int actionType = int.Parse(act.GetAttribute("type"), NumberStyles.Any);
						int amount = (int) double.Parse(act.GetAttribute("sum"), NumberStyles.Any, CultureInfo.InvariantCulture);
						// Only type values 1 and 2 are stored; any other action in this round is
						// ignored.
						switch (actionType)
						{
							case 1: // ANTE/SB
							{
								game.SmallBlind = amount;
								game.SmallBlindPlayerID = playerId;
								break;
							}
							case 2: // BB
							{
								game.BigBlind = amount;
								game.BigBlindPlayerID = playerId;
								break;
							}
						}
						break;
					}
				}
			}
		}

		private void ParsePreflopRoundElement(ref Game game, XmlElement elemRound)
		{
			// The first player to act is taken from the lowest action number, not from element
			// order; actions numbered 5, 3, 7 pick the player of action 3.
			int minActionNumber = int.MaxValue;
			string firstPlayerId = string.Empty;

			// The hole cards now comprise another ->round node, so at this point the action nodes consist only of the actual actions.
			IEnumerator rnd_iter = elemRound.GetEnumerator();
			while (rnd_iter.MoveNext())
			{
				XmlElement act = (XmlElement) rnd_iter.Current;
				switch (act.Name)
				{
					case "action":
					{
						int actionNumber = int.Parse(act.GetAttribute("no"), NumberStyles.Any);
						string playerId = act.GetAttribute("player");
						int actionType = int.Parse(act.GetAttribute("type"), NumberStyles.Any);
						int amount = (int) double.Parse(act.GetAttribute("sum"), NumberStyles.Any, CultureInfo.InvariantCulture);
						// SB/BB has already been parsed in a round above, BTW

						if (actionNumber < minActionNumber)
						{
							minActionNumber = actionNumber;
							firstPlayerId = playerId;
						}

						Player p = game.FindPlayerByID(playerId);
						// Each action overwrites the player's previous one, so only the last
						// listed action per player remains. Type values 5 and 6 both become a
						// raise with the given amount, and unlisted types leave the action
						// unchanged.
						switch (actionType)
						{
							case 0: // FOLD Preflop
							{
								p.Action.Type = Action.ActionType.Fold;
								p.Action.Amount = 0;
								break;
							}
							case 3: // CALL
							{
								p.Action.Type = Action.ActionType.Call;
								p.Action.Amount = amount;
								break;
							}
							case 5: // RAISE
							{
								p.Action.Type = Action.ActionType.Raise;
								p.Action.Amount = amount;
								break;
							}
							case 6: // ALL-IN
							{
								p.Action.Type = Action.ActionType.Raise;
								p.Action.Amount = amount;
								break;
							}
						}
						break;
					}
					case "cards":
					{
						// Card's come once (hero takes only single player), we store them as HeroHoleCards with the game.
						string cardsType = act.GetAttribute("type");

						// Only "Pocket" cards belonging to the hero are kept; other players' cards
						// are skipped.
						if (cardsType== "Pocket")
						{
							string playerId = act.GetAttribute("player");
							if (playerId == game.Hero.ID)
							{
								game.HeroHoleCards = ParseCards(act.InnerText);
							}
						}
						break;
					}
				}
			}

			game.FirstToActPlayerID = firstPlayerId;
		}

		/// <summary>
		/// Scans characters left to right. A suit letter sets the lower-case suit for the ranks
		/// that follow, '1' becomes "T", and rank characters are emitted with the current suit.
		/// Anything else is skipped, so "SAH10" yields "As" and "Th".
		/// </summary>
		private string[] ParseCards(string str)
		{
			ArrayList cardList = new ArrayList();
			char[] chs = str.ToCharArray();

			char suit = '\0';
			foreach (char ch in chs)
			{
				switch (ch)
				{
					case 'C':
					case 'D':
					case 'H':
					case 'S':
					{
						suit = Char.ToLower((char) ch);
						break;
					}
					case '1':
					{
						cardList.Add("T" + suit);
						break;
					}
					case ':':
					case ';':
					case '<':
					case '=':
					case '>':
					case '?':
					case '@':
					{
						// UNHANDLED: ':', ';', '<', '=', '>', '?', '@'
						break;
					}
					case 'B':
					case 'E':
					case 'F':
					case 'G':
					case 'I':
					case 'R':
					{
						// UNHANDLED: 'B', 'E', 'F', 'G', 'I', 'R'
						break;
					}
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
					case 'A':
					case 'J':
					case 'K':
					case 'Q':
					{
						cardList.Add(ch + suit.ToString());
						break;
					}
					default:
					{
						// UNHANDLED
						break;
					}
				}
			}
			return (string[]) cardList.ToArray(typeof (string));
		}
		#endregion

		//
		// Private member variables
		//

		private static readonly ILog log = LogManager.GetLogger(typeof (SitNGoWizardParser));
	}
} // End of namespace SitNGoWizard
