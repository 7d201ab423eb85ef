/*
 * Turns plain-text hand histories into tournament ID tables and `Game` objects, using the line
 * parsers that the base `TextParser` builds from the `HEMParser` resource. `ParseDescriptions`
 * scans text for tournament IDs and records the poker site in `m_siteID`. `ParseGames` later
 * stamps that site on every game it builds, so descriptions are parsed first. `ParseGames` reads
 * one hand at a time, sends each line to start, end, non-action and action parsers, and keeps a
 * game only if the validators accept it. The validators also fill in missing blinds, suits and
 * seat IDs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using log4net;
using SitNGoWizard.General;

namespace SitNGoWizard
{
	class HEMTextParser : TextParser
	{
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(HEMTextParser));

		/// <summary>
		/// Maps site names as they appear at the start of a tournament ID string to the site IDs
		/// stored in `m_siteID` and on games; `TryParseTournamentIDString` checks these names
		/// before the site manager's own IDs.
		/// </summary>
		private static Dictionary<string, string> _pokerSiteIDMap = new Dictionary<string, string>()
			{
				{ "Poker Stars", "PokerStars" },
				{ "Full Tilt Poker", "FullTilt" },
				{ "Party Poker", "Party" },
				{ "On Game", "OnGameNetwork" }
			};

		/// <summary>
		/// Set by `ParseNonAction` whenever a parser yields a `heroposition` value, and read by
		/// `ValidateKeyPlayerPositions`; `ParseGames` does not reset it, so it keeps its last value
		/// across games and calls.
		/// </summary>
		private string _heroPosition;
		private string _heroName;
		private Random _random;

		public HEMTextParser(IPokerSiteManager pokerSiteManager, Options options)
			: base(SitNGoWizard.Properties.Resources.HEMParser, pokerSiteManager, options)
		{
			this._heroPosition = string.Empty;
			this._heroName = string.Empty;
			this._random = new Random();
		}

		/// <summary>
		/// Returns a Hashtable keyed by the tournament ID. The value is the full ID string as the
		/// parser gave it, or the same ID when the parser also set a site ID. Each line is read
		/// with the following line as lookahead, because some description parsers need both lines.
		/// </summary>
		public override Hashtable ParseDescriptions(string text)
		{
			Hashtable tournaments = new Hashtable();
			using (StringReader reader = new StringReader(text))
			{
				DateTime start = DateTime.Now;

				int lineCounter = 0;

				Tournament.TournamentInfo tournament = new Tournament.TournamentInfo();

				string thisLine = reader.ReadLine();
				thisLine = TrimStart(thisLine);
				string nextLine = string.Empty;
				while (thisLine != null)
				{
					try
					{
						nextLine = TrimStart(reader.ReadLine());

						if (thisLine == string.Empty)
						{
							// The `finally` block still runs on this `continue`, so the lookahead
							// line becomes the current line and the loop advances.
							continue;
						}

						lineCounter++;
						thisLine = thisLine.Replace('?', '$');

						foreach (DescriptionLineParser dlp in m_descriptionParsers)
						{
							// Shortcut for patterns that start with `^` and a letter: such a
							// pattern can only match a line beginning with that letter, so the
							// regex call is skipped for any other line.
							if ('^' == dlp.Pattern[0] && char.IsLetter(dlp.Pattern[1]))
							{
								if( thisLine[0] != dlp.Pattern[1] )
									continue;
							}

							// When a parser has filled in an ID, the `TournamentInfo` is complete,
							// and a fresh one is started at the end of this block for the next
							// description.
							if (dlp.ParseDescription(ref tournament, thisLine, nextLine) && !string.IsNullOrEmpty(tournament.ID))
							{
								if (null != tournament.ID && 0 < tournament.ID.Length)
								{
									if (0 < tournament.SiteID.Length)
									{
										tournaments[tournament.ID] = tournament.ID;
									}
									else
									{
										string siteID;
										string id;
										// With no site ID from the parser, the site is split off
										// the front of the ID; only the first occurrence of each
										// bare ID is kept, and the last successful split decides
										// `m_siteID`.
										if (TryParseTournamentIDString(tournament.ID, out siteID, out id) &&
											false == tournaments.Contains(id))
										{
											this.m_siteID = siteID;
											tournaments[id] = tournament.ID;
										}

									}
								}
								tournament = new Tournament.TournamentInfo();
							}
						}

						// Ignore the rest of the text if we haven't found any tourneys in the first 100 lines.
						if( tournaments.Count == 0 && lineCounter > 100 )
						{
							break;
						}
						_parseDescriptionTicks += (DateTime.Now.Subtract(start).Ticks);
					}
					finally
					{
						thisLine = nextLine;
					}
				}
			}
			return tournaments;
		}

		/// <summary>
		/// Each outer pass builds one `Game` from a block of lines. Lines are skipped until a start
		/// parser sets `game.Name`. Lines are then parsed until the hero has a real action or an
		/// end-of-hand line appears. The game is added only if every validator accepts it.
		/// </summary>
		public override ArrayList ParseGames(string tournamentID, Options options, string text)
		{
			DateTime start = DateTime.Now;

			// For SNGs, there is going to be a single block of lines for each game
			ArrayList games = new ArrayList();
			using (StringReader reader = new StringReader(text))
			{
				string pendingLine = null;
				 // Keeps going while a line carried over from the previous hand is waiting, or the
				 // reader still has characters.
				 while (pendingLine != null || 0 <= reader.Peek())
				{
					Game game = null;
					int lineCounter = 0;

					game = new Game( PokerSiteManager, options );
					game.SiteID = this.m_siteID;

					// Get the first real header line.
					string thisLine = pendingLine ?? reader.ReadLine();
					pendingLine = null;
					string nextLine = string.Empty;

					// Reading for a hand stops as soon as the hero has an action other than
					// `None`; any later lines of that hand are read as the start of the next pass.
					while ((thisLine != null) && 
						(game.Hero == null || game.Hero.Action == null || game.Hero.Action.Type == Action.ActionType.None))
					{
						try
						{
							nextLine = reader.ReadLine();
							if (thisLine == string.Empty)
							{
								continue;
							}

							lineCounter++;
							thisLine = thisLine.Trim();
							if (string.Empty == thisLine)
							{
								continue;
							}

							//try to match with every StartGame parser
							if(string.Empty == game.Name)
							{
								bool matched = false;
								foreach (GameLineParser thisParser in m_startGameParsers)
								{
									if (thisParser.ParseLine(game, thisLine, nextLine) && (game.Name != string.Empty))
									{
										game.TournamentID = tournamentID;
										game.SiteID = this.m_siteID;
										matched = true;
										lineCounter = 0;
										break;
									}
								}

								// Try to match next line
								if( !matched )
								{
									// A line that no start parser accepts is dropped, so text
									// between hands is skipped until the next header line.
									continue;
								}
							}

							if (game.Hero != null && 
								game.Hero.Action != null &&
								game.Hero.Action.Type != Action.ActionType.None)
							{
								break;
							}

							// check if we have a line that indicates the end of the hand (let's stop)
							bool endlineFound = false;
							foreach (GameLineParser endParser in m_endGameParsers)
							{
								if(endParser.Matches(thisLine))
								{
									endlineFound = true;
									break;
								}
							}

							if(endlineFound)
							{
								// The line after the end marker is handed to the next outer pass,
								// because the `finally` block's copy of it is lost when the inner
								// loop exits.
								pendingLine = nextLine;
								break;
							}

							// Check a list to see if we match it
							if (!this.ParseNonAction(game, thisLine, nextLine))
							{
								// An action line may hold several comma-separated actions; each
								// piece is parsed on its own, with no lookahead line.
								string[] actions = thisLine.Split(new string[] { "," }, StringSplitOptions.None);
								foreach (string action in actions)
								{
									ParseAction(game, action.Trim(), null);
								}
							}
							if ((lineCounter++ > 100) && game.Name == string.Empty)
							{
								// Not a game.
								return null;
							}
						}
						finally
						{
							thisLine = nextLine;
						}
					}
					// Order matters: `ValidateHero` must succeed before
					// `ValidateKeyPlayerPositions` reads `game.Hero`. Because `&&` stops at the
					// first failure, later repairs are skipped once an earlier check fails.
					if (game != null && !string.IsNullOrEmpty(game.Name) && !string.IsNullOrEmpty(game.Description) &&
						this.ValidateHero(game) &&
						this.ValidateHeroHoleCards(game) &&
						this.ValidateBlinds(game) &&
						this.ValidateKeyPlayerPositions(game))
					{
						game.TournamentID = tournamentID;
						games.Add(game);
					}
				}
			}

			s_parseGameTicks += (DateTime.Now.Subtract(start).Ticks);
			return games;
		}

		/// <summary>
		/// Splits a string such as "Poker Stars 12345" into site ID "PokerStars" and tournament ID
		/// "12345". It first tries the display names in `_pokerSiteIDMap`, then each ID from
		/// `PokerSiteManager`, matched case-insensitively with spaces ignored. Returns false if no
		/// site matches.
		/// </summary>
		private bool TryParseTournamentIDString(string line, out string siteID, out string tournamentID)
		{
				
			bool found = false;
			siteID = string.Empty;
			tournamentID = string.Empty;

			foreach (string knownSiteID in _pokerSiteIDMap.Keys)
			{
				if (line.StartsWith(knownSiteID))
				{
					siteID = _pokerSiteIDMap[knownSiteID];
					if (line.Length > knownSiteID.Length)
					{
						// Skips the name plus one separator character. If the string is only the
						// site name, the site ID itself is used as the tournament ID.
						tournamentID = line.Substring(knownSiteID.Length + 1);
					}
					else
					{
						tournamentID = siteID;
					}
					found = true;
					break;
				}
			}

			if (!found)
			{
				string compactLine = line.Replace(" ", "").ToLower();
				foreach (string sid in this.PokerSiteManager.PokerSiteIDs)
				{
					string lowerSiteID = sid.ToLower();
					if (compactLine.StartsWith(lowerSiteID))
					{
						siteID = sid;
						int matchingPos = 0;
						string lowerLine = line.ToLower();
						int siteIDPos = 0;
						// Walks the original line, skipping whitespace, until every character of
						// the site ID has matched. For example, "Full Tilt 999" against "FullTilt"
						// ends at index 9, so the tournament ID is " 999", including its leading
						// space.
						while (siteIDPos < sid.Length)
						{
							while (Char.IsWhiteSpace(lowerLine[matchingPos]))
							{
								matchingPos++;
							}
							if (lowerLine[matchingPos] != lowerSiteID[siteIDPos])
							{
								break;
							}
							siteIDPos++;
							matchingPos++;
						}
						tournamentID = line.Substring(matchingPos);
						found = true;
						break;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Rebuilds a missing blind from the other one, e.g. big blind 50 with no small blind gives
		/// small blind 50 / 2 = 25. It fails only when both blinds are zero.
		/// </summary>
		private bool ValidateBlinds(Game game)
		{
			// Validate and repair small and big blind if possible
			bool validBlinds = true;

			if (game.SmallBlind == 0)
			{
				if (0 < game.BigBlind)
				{
					game.SmallBlind = game.BigBlind / 2;
				}
				else
				{
					validBlinds = false;
				}
			}
			else if (game.BigBlind == 0)
			{
				game.BigBlind = 2 * game.SmallBlind;
			}

			return validBlinds;
		}

		/// <summary>
		/// If no hero is set yet, a player literally named "hero" (any case) becomes the hero; the
		/// result depends on `game.Hero` afterwards.
		/// </summary>
		private bool ValidateHero(Game game)
		{
			// Validate the game
			if (game.Hero == null)
			{
				foreach (Player player in game.Players)
				{
					if ("HERO" == player.Name.ToUpper())
					{
						game.HeroPlayerID = player.Name;
						break;
					}
				}
			}
			return (game.Hero != null );
		}

		/// <summary>
		/// Needs two card entries. An empty entry becomes rank "A". A card with only a rank gets a
		/// random suit from every entry of `DeckUtil.SUITS` except the last. The two suits are
		/// forced to differ, so the hand never holds the same card twice.
		/// </summary>
		private bool ValidateHeroHoleCards(Game game)
		{
			if (game.HeroHoleCards.Length < 2)
			{
				return false;
			}

			if (game.HeroHoleCards[0].Length == 0)
			{
				game.HeroHoleCards[0] = "A";
			}
			if (game.HeroHoleCards[1].Length == 0)
			{
				game.HeroHoleCards[1] = "A";
			}

			if (game.HeroHoleCards[0].Length == 2 && game.HeroHoleCards[1].Length == 2)
			{
				return true;
			}

			char suit0 = game.HeroHoleCards[0].Length == 2 ? game.HeroHoleCards[0][1] : DeckUtil.SUITS[_random.Next(DeckUtil.SUITS.Length-1)];
			char suit1 = game.HeroHoleCards[1].Length == 2 ? game.HeroHoleCards[1][1] : DeckUtil.SUITS[_random.Next(DeckUtil.SUITS.Length-1)];
			// Keeps any suit the parser supplied and redraws only the invented one: `suit0` when
			// card 1 already has a suit, otherwise `suit1`.
			while (suit0 == suit1)
			{
				if (game.HeroHoleCards[1].Length == 2)
					suit0 = DeckUtil.SUITS[_random.Next(DeckUtil.SUITS.Length-1)];
				else
					suit1 = DeckUtil.SUITS[_random.Next(DeckUtil.SUITS.Length-1)];
			}

			if (game.HeroHoleCards[0].Length != 2)
				game.HeroHoleCards[0] += suit0;
			if (game.HeroHoleCards[1].Length != 2)
				game.HeroHoleCards[1] += suit1;

			return true;
		}


		/// <summary>
		/// Finds the first-to-act, small-blind and big-blind seats from players named by position.
		/// The first-to-act priority is UTG, then CO, then BTN/BUTTON, then SB. With players CO, SB
		/// and BB, first-to-act is CO and the method returns true.
		/// </summary>
		private bool ValidateKeyPlayerPositions(Game game)
		{
			foreach (Player player in game.Players)
			{
				switch (player.Name.ToUpper())
				{
					case "UTG":
						game.FirstToActPlayerID = player.Name;
						break;
					case "CO":
						if (!string.IsNullOrEmpty(game.FirstToActPlayerID) &&
						    //// Prefer UTG to CO
						    game.FirstToActPlayerID == "UTG")
						{
							// Inside the `foreach`, `continue` skips to the next player, leaving
							// the UTG choice unchanged.
							continue;
						}
						game.FirstToActPlayerID = player.Name;
						break;
					case "BTN":
					case "BUTTON":
						if (!string.IsNullOrEmpty(game.FirstToActPlayerID) &&
						    //// Prefer UTG and CO to BTN
						    (game.FirstToActPlayerID == "UTG" ||
						     game.FirstToActPlayerID == "CO"))
						{
							continue;
						}
						game.FirstToActPlayerID = player.Name;
						break;
					case "SB":
						if (string.IsNullOrEmpty(game.FirstToActPlayerID) ||
						    //// Prefer UTG, CO and BTN to SB
						    game.FirstToActPlayerID != "UTG" &&
						    game.FirstToActPlayerID != "CO" &&
						    game.FirstToActPlayerID != "BTN" &&
						    game.FirstToActPlayerID != "BUTTON")
						{
							game.FirstToActPlayerID = player.Name;
						}

						game.SmallBlindPlayerID = player.Name;

						break;
					case "BB":
						game.BigBlindPlayerID = player.Name;
						break;
				}
			}
			// The hero's parsed position is applied with the same priority. `game.Hero` is not
			// null here, because `ValidateHero` has already passed in `ParseGames`.
			if (!string.IsNullOrEmpty(this._heroPosition))
			{
				Player hero = game.Hero;
				switch (this._heroPosition)
				{
					case "UTG":
						game.FirstToActPlayerID = hero.Name;
						break;
					case "CO":
						if (!string.IsNullOrEmpty(game.FirstToActPlayerID) &&
						    //// Prefer UTG to CO
						    game.FirstToActPlayerID == "UTG")
						{
							break;
						}
						game.FirstToActPlayerID = hero.Name;
						break;
					case "BTN":
					case "BUTTON":
						if (!string.IsNullOrEmpty(game.FirstToActPlayerID) &&
						    //// Prefer UTG and CO to BTN
						    (game.FirstToActPlayerID == "UTG" ||
						     game.FirstToActPlayerID == "CO"))
						{
							break;
						}
						game.FirstToActPlayerID = hero.Name;
						break;
					case "SB":
						if (string.IsNullOrEmpty(game.FirstToActPlayerID) ||
						    //// Prefer UTG, CO and BTN to SB
						    game.FirstToActPlayerID != "UTG" &&
						    game.FirstToActPlayerID != "CO" &&
						    game.FirstToActPlayerID != "BUTTON" &&
						    game.FirstToActPlayerID != "BTN")
						{
							game.FirstToActPlayerID = hero.Name;
						}

						game.SmallBlindPlayerID = hero.Name;

						break;
					case "BB":
						game.BigBlindPlayerID = hero.Name;
						break;
				}
			}
			return game.FirstToActPlayerID.Length > 0 && game.SmallBlindPlayerID.Length > 0 && game.BigBlindPlayerID.Length > 0;
		}

		/// <summary>
		/// Offers the line to each non-action parser in order, and the first one that matches wins.
		/// After a match, the line is parsed again into a name/value table to capture the hero
		/// position and the hero's player id.
		/// </summary>
		private bool ParseNonAction(Game game, string thisLine, string nextLine)
		{
			bool parsed = false;

			//try to match with every NonAction parser
			foreach (LineParser thisParser in m_lineParsers)
			{
				// Ignore actions for now
				if (thisParser is ActionLineParser)
				{
					continue;
				}
				if (thisParser.ParseLine(game, thisLine, nextLine))
				{
					Hashtable values = thisParser.ParseLine(thisLine, thisParser.Pattern);
					if (null != values && 0 < values.Count)
					{
						if (values.ContainsKey("heroposition"))
						{
							this._heroPosition = values["heroposition"].ToString();
						}
						if ((thisParser is PlayerLineParser && values.ContainsKey("id") && "HERO" == values["id"].ToString().ToUpper()))
						{
							this._heroName = values["id"].ToString();
						}
					}
					parsed = true;
					break;
				}
			}
			return parsed;
		}

		/// <summary>
		/// Offers a single action to each action parser in order; the first match consumes it.
		/// </summary>
		private bool ParseAction(Game game, string thisLine, string nextLine)
		{
			bool parsed = false;

			//try to match with every Action parser
			foreach (LineParser thisParser in m_lineParsers)
			{
				if (thisParser is ActionLineParser && thisParser.ParseLine(game, thisLine, nextLine))
				{
					parsed = true;
					break;
				}
			}
			return parsed;
		}

		public override string FileExtension
		{
			get  { return "txt";  }
		}
	}
}
