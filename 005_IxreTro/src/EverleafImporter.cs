/*
 * Converts one plain-text poker hand history into structured data: ProcessHand returns an XML
 * HandDetails document with a DetailLines block, and ProcessHandVersion2 fills a HandLine list and
 * a HandDetailSection instead. Both methods normalise line breaks and currency signs and split the
 * text into lines. A first pass decides whether the hand is a tournament and finds its number,
 * then a main pass dispatches each line by its text pattern while tracking every player's chips in
 * several dictionaries. After the loop they return any uncalled bet, infer tournament results and
 * size, and reject hands that look empty or broken. The outcome is signalled by the returned
 * string: "SKIP_HAND", "INVALID_GAME", an empty string for errors, or the result.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Xml;
using System.Globalization;

namespace IxreTro
{
	/// <summary>
	/// All members are static, and each processing call builds its own HandDetails, dictionaries
	/// and flags, so no parse state carries from one hand to the next; only the thread culture set
	/// inside the processing methods outlives a call.
	/// </summary>
	public class EverleafImporter
	{
		public static string SiteName
		{
			get { return "Everleaf"; }
		}

		public static int SiteID
		{
			get { return 21; }
		}

		public static string SiteShortName
		{
			get { return "EVL"; }
		}

		/// <summary>
		/// Three alternative header texts joined by "||"; nothing in this class splits the string,
		/// so the caller interprets the separator.
		/// </summary>
		public static string HandSplitText
		{
			get { return "Everleaf Gaming Game||Partouche Poker||Everleaf Gaming - "; }
		}

		/// <summary>
		/// Ignores the hand text and always gives "\n". That is enough because the processing
		/// methods delete every "\r" before splitting, so CRLF and LF files produce the same lines.
		/// </summary>
		private static string GetLineBreak(string TheHand)
		{
			return "\n";
		}

		public static string GetGameNumber(string Hand, string Filename)
		{
			// Takes the text between "for game #" and the next "*", as found in a header like
			// "***** Hand history for game #N *****"; Filename plays no part in the result.
			return CommonFunctions.GetBetween(Hand, "for game #", "*",false);
		}
		
		//The main import function
		public static string ProcessHand(string Hand, string Filename)
		{

			// Pins the current thread to en-US so decimal.Parse reads "." as the decimal point and
			// the amounts concatenated into the detail lines are written with "." too. The setting
			// is not restored, so it stays on the calling thread after this method returns.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			// Collects the <DetailLine .../> elements as raw text. They are written into the
			// output without further escaping, which is why every player name and card string is
			// passed through EscapeXmlAttribute before it is appended.
			StringBuilder DetailLines = new StringBuilder();

			// Holds everything that becomes the HandDetails attributes. Fields left unset keep
			// their defaults, and later steps test those defaults, for example TourneyNumber ==
			// null, MaxTableSeats == 0 and SubSite == Unknown.
			HandDetails hd = new HandDetails();
			hd.SiteName = "Everleaf";
			hd.ThePokerGame = PokerGame.TexasHoldem;							// Default, may be changed later

			// boolDealingDownCardsFound guards against a second hole-card header, boolNoSB records
			// an explicit no-small-blind line, and boolPosts records that at least one post line
			// was parsed, so blinds need not be inferred.
			bool boolDealingDownCardsFound = false;
			bool boolNoSB = false;
			bool boolPosts = false;
			// Starts true and is only ever assigned true, so in the blind branches the late-joiner
			// test depends on the name comparison alone.
			bool boolWePostedBB = true;

			// Each board street may be dealt only once; a second deal line for the same street
			// sets IsError and stops the main loop.
			bool flop = false;
			bool turn = false;
			bool river = false;
			// Set when a first-place finish is read; together with boolTourneyWinDetails it
			// decides after the loop whether the first pot winner is promoted to tournament
			// winner.
			bool winner = false;
			
			// Set when a second-place finish is read, meaning the tournament ended in this hand.
			bool boolTourneyWinDetails = false;
			// The first big-blind post is written as PostedBB; any later big-blind post in the
			// same hand is written as PostedBlind.
			bool boolBigBlindPosted = false;
			
			// Sum of every starting stack seen, from seat lines and from late joiners. After the
			// loop it is compared with fixed totals and divided by 2000 to set tournament size and
			// table count.
			decimal decTourneyTotalStack = 0;
			// Pot winners in the order their win lines appear, repeats included; only the first
			// entry is used later.
			List<string> arrPlayersInTourney = new List<string>();
			
			// Name from the most recent "has joined the table" line; the blind-post branches
			// compare each poster against it.
			string lateJoiner = "";
			// Maps seat number to PlayerSeat. It is used to infer blind posters from the button
			// and to look up starting stacks for all-in amounts.
			Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
			// playerStackSizes holds starting stacks. playerPutInThisStreet holds chips in the
			// current street and is reset on every board deal. playerPutInLastStreetWithAction is
			// a copy of the latest street where anyone put chips in. playerPutInPreFlop
			// accumulates chips across all streets, not only preflop. playerTotalWinnings holds
			// pot wins plus any returned bet.
			Dictionary<string, decimal> playerStackSizes = new Dictionary<string, decimal>();
			Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
			Dictionary<string, decimal> playerPutInLastStreetWithAction = new Dictionary<string, decimal>();
			Dictionary<string, decimal> playerPutInPreFlop = new Dictionary<string, decimal>();
			Dictionary<string, decimal> playerTotalWinnings = new Dictionary<string, decimal>();
			
			// Normalise the different encodings of the Euro sign
			Hand = Hand.Replace("\r", "");
			Hand = Hand.Replace("�", "€");
			Hand = Hand.Replace("â‚¬", "€");
			Hand = Hand.Replace("\xE282AC", "€");
			Hand = Hand.Replace("\x80", "€");
			Hand = Hand.Replace("ˆ", "€");
			Hand = Hand.Replace("Â€", "€");
			// A Euro sign anywhere except the very first character marks the hand as Euro.
			// Afterwards every "€" becomes "$", so all later amount parsing only has to strip "$".
			if (Hand.IndexOf("€") > 0)
				hd.Currency = CurrencyType.Currency_Euro;
			Hand = Hand.Replace("€", "$");
						

			string HandLinebreakText = GetLineBreak(Hand);

			// RemoveEmptyEntries drops blank lines, so offsets such as i + 1 and i + 2 in the main
			// loop refer to the next non-empty lines.
			string[] lines = Hand.Split(new string[] { HandLinebreakText }, StringSplitOptions.RemoveEmptyEntries);

			// Need more than 5 lines
			if (lines.Length <= 5)
				return "SKIP_HAND";

			// Detect the game
			if (Hand.Contains(" OMAHA HI/LO ") || Hand.Contains(" Omaha Hi/Lo "))
			{
				// Hi/Lo is checked before plain Omaha because " OMAHA HI/LO " also contains "
				// OMAHA ". Both tests scan the whole hand text, not only the header, and a hand
				// matching neither stays Texas Hold'em.
				hd.ThePokerGame = PokerGame.OmahaHiLo;
			}
			else if (Hand.Contains(" OMAHA ") || Hand.Contains(" Omaha "))
			{
				hd.ThePokerGame = PokerGame.Omaha;
			}
			// This removes players leaving the table, as it's kind of redundant to even have the line in there
			if (Hand.Contains(" has left the table"))
			{
				for (int i = 0; i < lines.Length; i++)
				{
					if (lines[i].Contains(" has left the table"))
					{
						// Removal shifts every later line up one slot and blanks the last slot, so
						// the array keeps its length. The blank is later skipped by the line == ""
						// test in the main loop.
						for (int j = i; j < lines.Length - 1; j++)
						{
							lines[j] = lines[j + 1];
						}
						lines[lines.Length - 1] = "";
					}
				}
			}

			//
			// Iterate to find the tourney and tourney table
			//
			// ***** Hand history for game #719978529 *****
			// TWISTER-3R Tournament Hold'em, Blinds 100/200
			// Table #003  (Real Money)
			// Tourney Number: 3240134
			if (Hand.Contains("Partouche Poker"))
            {
                // The presence of this marker anywhere in the hand fixes SubSite here. It also
                // enables the next-line fallback for board cards in the main loop.
                hd.SubSite = SubSiteType.DotFr;  
            }
			// Runs before the main pass because IsTourney changes how blinds are read there. A
			// seat line whose stack text contains "Chips", or that shows none of USD, $, EURO,
			// "new player" or "All-in", marks the hand as a tournament.
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				if (line.StartsWith("Seat ") && line.Contains(": ") && (line.Contains(" ( ") || line.Contains(" (")))
				{
					// stacksize is whatever GetBetween yields after " (" on the seat line; only
					// its markers are tested here, never its numeric value.
					string stacksize = CommonFunctions.GetBetween(line, " (", "", true);
					if (stacksize.Contains("Chips") ||
						(!stacksize.Contains("USD") &&
						!stacksize.Contains("$") &&
						!stacksize.Contains("EURO") &&
						!stacksize.Contains("new player") &&
						!stacksize.Contains("All-in")))
					{
						hd.IsTourney = true;
						// Find the Tourney Number
						if (lines[lines.Length - 1].StartsWith("Tourney Number: "))
						{
							string sT = CommonFunctions.GetBetween(lines[lines.Length - 1], ": ", "", false);
							if (sT.Length > 2)
								hd.TourneyNumber = sT;
						}
						if (hd.TourneyNumber == null)
						{
							// Fallback: a file name part starting "TID_" supplies the text up to
							// the next "-". With neither source, and no earlier "Tournament #"
							// line, the hand is rejected as INVALID_GAME.
							string fileNameTable = CommonFunctions.GetBetween(Filename, "\\", "", true);
							if (fileNameTable.StartsWith("TID_"))
							{
								string sT = CommonFunctions.GetBetween(fileNameTable, "TID_", "-", false);
								if (sT.Length > 2)
									hd.TourneyNumber = sT;
							}
							if (hd.TourneyNumber == null)
							{
								return "INVALID_GAME";
							}
						}
						// Buy-in and fee come only from configuration, never from the hand text:
						// the buy-in is the configured total minus the configured rake, and the
						// fee is that rake.
						hd.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin - Configuration.DefaultTourneyRake;
						hd.TourneyEntryFee = Configuration.DefaultTourneyRake;
						// The first tournament seat ends this pass, so a "Tournament #" line below
						// it is not read here.
						break;
					}
				}
				else if (line.StartsWith("Tournament #"))
				{
					// A line "Tournament #N - ..." gives N when it is longer than two characters.
					// Because it can precede the seat lines, it can satisfy the null checks above
					// before they run.
					string sT = CommonFunctions.GetBetween(line, "Tournament #", " - ", false);
					if (sT.Length > 2)
						hd.TourneyNumber = sT;
				}
				
			}

			//
			// Main Iteration to Add Hand Details
			//
			for (int i = 0; i < lines.Length; i++)
			{
				// IsError is set by a failed header parse or a repeated street. It stops all
				// further parsing, and the hand is returned as "" after the loop.
				if (hd.IsError)
				{
					break;
				}

				string line = lines[i];
				string nextline = "";
				if (i + 1 < lines.Length)
					nextline = lines[i + 1];

				// "Seat 3 is the button"
				if (line.EndsWith(" is the button"))
				{
					// Reads the two characters after "Seat ": "Seat 3 is the button" gives "3 ",
					// which int.Parse accepts because trailing white space is allowed, and "Seat
					// 10 is the button" gives "10".
					try
					{
						hd.ButtonSeat = int.Parse(line.Substring(5, 2));
						continue;
					}
					catch
					{
						// Used when text precedes "Seat "; if this parse also fails, the exception
						// is not caught here and leaves the method.
						hd.ButtonSeat = int.Parse(line.Substring(line.IndexOf("Seat ") + 5, 2));
						continue;
					}
				}
				// "***** Hand history for game #710365217 *****"
				if (line.StartsWith("***** Hand") || line.StartsWith("*** Hand"))
				{
					// Reads game number, game type, blinds, date, maximum seats and table from the
					// header and the one or two lines after it, then jumps past them.
					try
					{
						// Becomes 1 when the game description is not on the next line but on the
						// one after, which moves the table line one further down.
						int adj = 0;
						// The "*** Hand" form takes the number between "game " and " *"; the
						// "***** Hand" form takes it between "game #" and "*".
						if (line.StartsWith("*** Hand"))
							hd.GameNumber = CommonFunctions.GetBetween(line, "game ", " *", true);
						else
							hd.GameNumber = CommonFunctions.GetBetween(line, "game #", "*", true);
						// "Hold'em Limit - Blinds $0.05/$0.10 9 Max"
						if (nextline.Contains("NL OMAHA") || nextline.Contains("NL Omaha") ||
							nextline.Contains("NL HOLD") || nextline.Contains("NL Hold") || nextline.Contains(" (NL) "))
							hd.ThePokerGameType = PokerGameType.NLHoldem;
						else if (nextline.Contains("PL OMAHA") || nextline.Contains("PL Omaha") ||
							nextline.Contains("PL HOLD") || nextline.Contains("PL Hold"))
							hd.ThePokerGameType = PokerGameType.PLHoldem;
						else if (nextline.Contains(" OMAHA") || nextline.Contains(" Omaha") ||
							nextline.Contains(" HOLD") || nextline.Contains(" Hold") ||
							nextline.Contains("(LIMIT)") || nextline.Contains("(Limit)"))
							hd.ThePokerGameType = PokerGameType.LIMHoldem;
						else
						{
							// Reached when the next line names no known game, so the line after it
							// is tried instead. NL and PL are tested before the generic words
							// because "NL HOLD" also contains " HOLD", and a generic match counts
							// as limit. lines[i + 2] throws when the header is near the end, and
							// the outer catch turns that into IsError.
							string newline = lines[i + 2];
							if (newline.Contains(" HOLD") || newline.Contains(" Hold"))
							{
								nextline = lines[i + 2];
								if (nextline.Contains("NL HOLD") || nextline.Contains("NL Hold") || nextline.Contains(" (NL) "))
								{
									hd.ThePokerGameType = PokerGameType.NLHoldem;
									adj++;
								}
								else if (nextline.Contains("PL HOLD") || nextline.Contains("PL Hold"))
								{
									hd.ThePokerGameType = PokerGameType.PLHoldem;
									adj++;
								}
								else if (nextline.Contains(" HOLD") || nextline.Contains(" Hold") ||
							nextline.Contains("(LIMIT)") || nextline.Contains("(Limit)"))
								{
									hd.ThePokerGameType = PokerGameType.LIMHoldem;
									adj++;
								}
								else
									return "INVALID_GAME";
							}
							else
								return "INVALID_GAME";
						}
						// Currency words are removed so the blind figures parse as plain numbers,
						// and a leading "$ " is closed up to "$".
						nextline = nextline.Replace(" USD", "");
						nextline = nextline.Replace(" EURO", "");
						nextline = nextline.Replace(" EUR", "");
						nextline = nextline.Replace(" Chips", "");
						if (nextline.StartsWith("$ "))
							nextline = "$" + nextline.Substring(2);
						// With "Blinds $0.05/$0.10 NL Hold'em", b becomes "0.05/0.10". If the text
						// up to the next space ends in "/", as with "$0.05/$ 0.10", the first word
						// of the whole line is used instead, after "$ " is closed up.
						string b = CommonFunctions.GetBetween(nextline, "Blinds ", " ", false).Replace("$", "").Trim();
						if (b.EndsWith("/"))
						{
							b = nextline.Replace("$ ", "$");
							b = b.Substring(0, b.IndexOf(" ")).Replace("$", "").Trim();
						}
						// When the line has " NL " or " PL ", the two figures are taken as they
						// stand: "0.05/0.10" gives SB 0.05 and BB 0.10. Cash-game small blinds of
						// 2.5, 1.5 and 0.125 are then replaced by 2, 1 and 0.1.
						if (b.Contains("/") && (nextline.Contains(" NL ") || nextline.Contains(" PL ")))
						{
							hd.BigBlindAmount = decimal.Parse(b.Split('/')[1]);
							hd.SmallBlindAmount = decimal.Parse(b.Split('/')[0]);
							if (!hd.IsTourney)
							{
								if (hd.SmallBlindAmount == Convert.ToDecimal(2.5))
									hd.SmallBlindAmount = 2;
								else if (hd.SmallBlindAmount == Convert.ToDecimal(1.5))
									hd.SmallBlindAmount = 1;
								else if (hd.SmallBlindAmount == Convert.ToDecimal(.125))
									hd.SmallBlindAmount = Convert.ToDecimal(.1);
							}
						}
						else if (b.Contains("/"))
						{
							// Otherwise both figures are halved: "1/2" gives SB 0.5 and BB 1. The
							// same three cash-game small-blind replacements follow.
							hd.BigBlindAmount = decimal.Parse(b.Split('/')[1]) / 2;
							hd.SmallBlindAmount = decimal.Parse(b.Split('/')[0]) / 2;
							if (!hd.IsTourney)
							{
								if (hd.SmallBlindAmount == Convert.ToDecimal(2.5))
									hd.SmallBlindAmount = 2;
								else if (hd.SmallBlindAmount == Convert.ToDecimal(1.5))
									hd.SmallBlindAmount = 1;
								else if (hd.SmallBlindAmount == Convert.ToDecimal(.125))
									hd.SmallBlindAmount = Convert.ToDecimal(.1);
							}
						}
						else
						{
							try
							{
								// Without a slash, the line's first word divided by 100 is the big
								// blind and half of it is the small blind: a first word "$50"
								// gives BB 0.5 and SB 0.25. This branch adds two more cash-game
								// mappings, 0.025 to 0.02 and 7.5 to 10. A parse failure leaves
								// both blinds unchanged, and a big blind still at 0 fails the
								// check after the loop.
								hd.BigBlindAmount = decimal.Parse(nextline.Substring(0, nextline.IndexOf(" ")).Replace("$", "").Trim()) / Convert.ToDecimal(100.0);
								hd.SmallBlindAmount = hd.BigBlindAmount / 2;
								if (!hd.IsTourney)
								{
									if (hd.SmallBlindAmount == Convert.ToDecimal(2.5))
										hd.SmallBlindAmount = 2;
									else if (hd.SmallBlindAmount == Convert.ToDecimal(1.5))
										hd.SmallBlindAmount = 1;
									else if (hd.SmallBlindAmount == Convert.ToDecimal(.125))
										hd.SmallBlindAmount = Convert.ToDecimal(.1);
									else if (hd.SmallBlindAmount == Convert.ToDecimal(.025))
										hd.SmallBlindAmount = Convert.ToDecimal(.02);
									else if (hd.SmallBlindAmount == Convert.ToDecimal(7.5))
										hd.SmallBlindAmount = 10;
								}
							}
							catch
							{
							}
						}
						
						// A 0.05 big blind paired with a 0.02 small blind is rewritten so that the
						// big blind is 0.04.
						if (hd.BigBlindAmount == .05M && hd.SmallBlindAmount == .02M)
							hd.BigBlindAmount = .04M;

						// The date follows the first " - "
						string c = "";
						// c starts one character after the first " - " begins, so it begins with
						// the space before the next word; the date parser's Trim removes that
						// space.
						c = nextline.Substring(nextline.IndexOf(" - ") + 2);

						if (c.ToLower().Contains("max"))
						{
							try
							{
								// When the rest mentions max, it has the form "N max - date": Trim
								// leaves "6 max", whose first two characters "6 " parse as 6 for
								// MaxTableSeats, and the part after " - " becomes the date text.
								// TryParse leaves MaxTableSeats at 0 when those characters are not
								// digits.
								string[] arr = c.Split(new string[] { " - " }, 2, StringSplitOptions.RemoveEmptyEntries);
								c = arr[1];
								int.TryParse(arr[0].Trim().Substring(0, 2), out hd.MaxTableSeats);
							}
							catch
							{
							}
						}
						// A malformed date throws inside the parser, and the catch below turns
						// that into IsError.
						hd.HandDate = GetStartDateFromEverleafString(c);

						// if it's real money, get the table
						if (i + 2 + adj < lines.Length)
						{
							nextline = lines[i + 2 + adj];
							nextline = nextline.Replace(" (6 max)", "");

							int s = 6;
							// The table name runs from index 6, just after "Table ", to "(Real" or
							// to the end of the line: "Table #003  (Real Money)" gives "#003  "
							// before FixTableName. The whole block is skipped when the header is
							// among the last lines.
							int f = nextline.IndexOf("(Real", 6);
							if (f < 1)
								f = nextline.Length;
							hd.TableName = CommonFunctions.FixTableName(nextline.Substring(s, f - s));
							// IsTourney survives the first pass only when a number was found, so
							// TourneyNumber is set here. A tournament table name shorter than that
							// number is replaced by the number.
							if (hd.IsTourney && hd.TableName.Length < hd.TourneyNumber.Length)
								hd.TableName = CommonFunctions.FixTableName(hd.TourneyNumber);
							// A table name containing "FUN " rejects the hand; any other table
							// that reaches the next line is flagged as real money.
							if (hd.TableName.Contains("FUN "))
								return "INVALID_GAME";
							hd.IsRealMoney = true;
							// The table line may also carry the button; a failed parse here is
							// ignored, and a later standalone button line can still set it.
							if (nextline.EndsWith(" is the button"))
							{
								try
								{
									hd.ButtonSeat = int.Parse(nextline.Substring(nextline.IndexOf("Seat ") + 5, 2));
								}
								catch
								{
								}
							}
						}
						// Together with the loop's own increment, this resumes three lines after
						// the header, skipping the game and table lines.
						i = i + 2;
						continue;
					}
					catch
					{
						// Any exception in the header block marks the hand as broken, and the
						// check at the top of the loop then ends parsing.
						hd.IsError = true;
						continue;
					}
				}
				
				if (line.EndsWith("has joined the table"))
				{
					boolWePostedBB = true;
					// The name is everything before "has joined the table", trimmed. Only the
					// latest joiner is remembered.
					lateJoiner = line.Substring(0, line.IndexOf("has joined the table")).Trim();
					
					continue;
				}

				
				//*** HOLE CARDS ***
				if (line.IndexOf("** Dealing down cards **") >= 0 || line.IndexOf("**Dealing down cards **") >= 0)
				{
					// This is a double-check to make sure line doesn't show up twice
					if (boolDealingDownCardsFound == false)
					{
						// Only the first hole-card header does any work; a repeated one is ignored
						// rather than treated as an error.
						boolDealingDownCardsFound = true;
						
						// *Dealing down cards
						DetailLines.Append("<DetailLine Action=\"DealingDownCards\" />\n");

						// Dealt to Player [ 9d, 4c ]
						if (nextline.StartsWith("Dealt to "))
						{
							// The cards are the bracket text with spaces and commas removed, so "[
							// 9d, 4c ]" becomes "9d4c". Without brackets, everything after the
							// name on the Dealt line is used.
							string player = CommonFunctions.GetBetween(nextline, "Dealt to ", " ", false);
							string card = CommonFunctions.GetBetween(nextline, "[", "]", true).Replace(" ", "").Replace(",", "");
							if (card == "")
								card = nextline.Substring(nextline.IndexOf(player) + player.Length).Replace(" ", "").Replace(",", "");
							if (card != "")
								DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"HeroCards\" Cards=\"" + EscapeXmlAttribute(card) + "\" />\n");
							// Consumes the Dealt line so the main loop does not process it again.
							i++;
						}

						bool buttonModified = false;

						// Everleaf has a problem with the button, seems it will always put the button directly onto a player at a 
						// 2 player table, regardless if that player has been there or not. 
						if (!PlayersAtSeats.ContainsKey(hd.ButtonSeat) && PlayersAtSeats.Count == 2)
						{
							// Applies only when the button seat is empty and exactly two players
							// are seated: button seat 4 becomes seat 2 and any other seat becomes
							// seat 1. buttonModified records this for the blind inference below.
							if (hd.ButtonSeat == 4) hd.ButtonSeat = 2;
							else				   hd.ButtonSeat = 1;
							buttonModified = true;						// This is a HACK 
						}
						
						if (!boolPosts)											// No blinds were posted in the hand history
						{
							// With more than two players, SB is the next occupied seat after the
							// button and BB the next after SB. Heads-up, a moved button means the
							// button seat posts BB and the other player SB; otherwise the button
							// posts SB. With no small blind, BB is the next seat after the button.
							// This code has no catch, so a seat lookup failure leaves the method.
							int sbSeat = 0;
							int bbSeat = 0;
							
							if (!boolNoSB)
							{
								if (PlayersAtSeats.Count > 2)
								{
									sbSeat = GetNextAvailableSeat(hd.ButtonSeat, PlayersAtSeats);
									bbSeat = GetNextAvailableSeat(sbSeat, PlayersAtSeats);
								}
								else						// short-handed game ONLY
								{
									if (buttonModified)		// The actual "BUTTON?" is NOT a player, so that player is the BB
									{
										bbSeat = hd.ButtonSeat;
										sbSeat = GetNextAvailableSeat(bbSeat, PlayersAtSeats);
									}
									else					// Button HAS a player, that player is BUTTON
									{
										sbSeat = hd.ButtonSeat;
										bbSeat = GetNextAvailableSeat(sbSeat, PlayersAtSeats);
									}
								}
							}
							else
							{
								sbSeat = 0;
								bbSeat = GetNextAvailableSeat(hd.ButtonSeat, PlayersAtSeats);
							}
							
							// Each inferred blind is capped at the poster's starting stack: an SB
							// of 0.05 against a 0.03 stack posts 0.03. It counts toward both the
							// street and the running total.
							decimal sbAmount = 0;
							if (!boolNoSB)
							{
								sbAmount = hd.SmallBlindAmount;
								if (sbAmount > PlayersAtSeats[sbSeat].StackSize)
									sbAmount = PlayersAtSeats[sbSeat].StackSize;
								// Inserting just before the DealingDownCards marker places the
								// inferred blinds ahead of the hole-card entries. Because the BB
								// is inserted later at the same spot, the final order is SB, then
								// BB, then the marker.
								DetailLines.Insert(DetailLines.ToString().IndexOf("<DetailLine Action=\"DealingDownCards\""), "<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayersAtSeats[sbSeat].PlayerName)
									+ "\" Action=\"PostedSB\" Amount=\"" + sbAmount + "\"/>\n");
								playerPutInPreFlop[PlayersAtSeats[sbSeat].PlayerName] = playerPutInPreFlop[PlayersAtSeats[sbSeat].PlayerName] + sbAmount;
								playerPutInThisStreet[PlayersAtSeats[sbSeat].PlayerName] = playerPutInThisStreet[PlayersAtSeats[sbSeat].PlayerName] + sbAmount;
							}
							
							decimal bbAmount = hd.BigBlindAmount;
							if (bbAmount > PlayersAtSeats[bbSeat].StackSize)
								bbAmount = PlayersAtSeats[bbSeat].StackSize;
							DetailLines.Insert(DetailLines.ToString().IndexOf("<DetailLine Action=\"DealingDownCards\""), "<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayersAtSeats[bbSeat].PlayerName)
								+ "\" Action=\"PostedBB\" Amount=\"" + bbAmount + "\"/>\n");
							playerPutInPreFlop[PlayersAtSeats[bbSeat].PlayerName] = playerPutInPreFlop[PlayersAtSeats[bbSeat].PlayerName] + bbAmount;
							playerPutInThisStreet[PlayersAtSeats[bbSeat].PlayerName] = playerPutInThisStreet[PlayersAtSeats[bbSeat].PlayerName] + bbAmount;

							// Ante(s)
							if (hd.Ante > 0)
							{
								decimal amount = hd.Ante;
								List<string> allPlayers = new List<string>();
								foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
									allPlayers.Add(kvp.Key);
								for (int actor = 0; actor < allPlayers.Count; actor++)
								{
									decimal anteAmountPaid = amount;
									if((playerStackSizes[allPlayers[actor]] - playerPutInThisStreet[allPlayers[actor]] - amount) <0)
										anteAmountPaid = playerStackSizes[allPlayers[actor]] - playerPutInThisStreet[allPlayers[actor]];
									if (anteAmountPaid > 0)
									{
										playerPutInPreFlop[allPlayers[actor]] = playerPutInPreFlop[allPlayers[actor]] + anteAmountPaid;
										DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(allPlayers[actor])
										+ "\" Action=\"PostedAnte\" Amount=\"" + anteAmountPaid + "\"/>\n");
									}
								}
							}
						}
						
					}
				}
				//*** SEATS & STACKS ***
				else if (line.StartsWith("Seat ") && line.Contains(": ") && (line.Contains(" ( ") || line.Contains(" (")))
				{
					try
					{
						// Player ( $8.51 USD ), trims off the currency
						string d = line.Substring(line.IndexOf("(")).Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "");
						// Only the parenthesised part loses its currency words, so "Seat 2: Player
						// ( $8.51 USD )" becomes "Seat 2: Player ( $8.51 )".
						line = line.Substring(0, line.IndexOf("(")) + d;
						
						// The name is the text between ": " and " ( ". If that yields nothing, "
						// (" is used as the end marker instead.
						string player = CommonFunctions.GetBetween(line, ": ", " ( ", false);
						if (player == "")
							player = CommonFunctions.GetBetween(line, ": ", " (", false);
						// Players sitting out (according to any line in the hand), new players and
						// All-in seat entries get no Seat line and no chip entries. Later amount
						// lookups for them throw, and the catch blocks around those handlers drop
						// the lines.
						if (!Hand.Contains(player + " is sitting out") && !line.Contains("new player") && !line.Contains("All-in"))
						{
							// "Seat 3: " gives "3:" and then "3"; "Seat 10: " gives "10".
							int seatNumber = int.Parse(line.Substring(5, 2).Replace(":", ""));
							decimal stackSize = decimal.Parse(CommonFunctions.GetBetween(line, "(", ")", false).Replace("$", ""));
							// A zero stack for a player who joined during the hand is replaced by
							// 100 big blinds, for example 10 when the big blind is 0.10.
							if (stackSize == 0 && Hand.Contains(player + " has joined the table"))
								stackSize = hd.BigBlindAmount * 100;
							DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Seat\" SeatNumber=\"" + seatNumber + "\" StackSize=\"" + stackSize + "\"/>\n");
							PlayerSeat ps = new PlayerSeat();
							ps.PlayerName = player;
							ps.StackSize = stackSize;
							// Every accepted seat adds its stack to decTourneyTotalStack, whether
							// or not the hand is a tournament.
							decTourneyTotalStack = decTourneyTotalStack + ps.StackSize;
							ps.SeatNumber = seatNumber;
							// A repeated seat number or name makes Add throw. The empty catch then
							// skips the remaining steps, but any entries already added are kept.
							PlayersAtSeats.Add(seatNumber, ps);
							// Now add to hash arrays
							playerStackSizes.Add(player, ps.StackSize);
							playerPutInThisStreet.Add(player, 0);
							playerPutInPreFlop.Add(player, 0);
						}
					}
					catch
					{
					}
					continue;
				}
				
				
				// ** Dealing Flop ** [ 2h, Ks, 4d ]
				if (line.StartsWith("** Dealing Flop ** "))
				{
					if (flop)												// Cannot deal flop two times, this hand history is broken/unable to be read/has lost data
					{
						hd.IsError = true;
						break;
					}

					// Before the street counters are reset, the finished street is saved as the
					// last street with action if anyone put chips in. The uncalled-bet step after
					// the loop relies on this copy.
					UpdateLastStreetBets(playerPutInThisStreet, playerPutInLastStreetWithAction);
					ZeroOutPlayerPutIn(playerPutInThisStreet);

					// The flop's bracket text loses spaces and commas. If there is no bracket and
					// the sub-site marker is present, the next line holds the cards and is
					// consumed.
					string card = CommonFunctions.GetBetween(line, "[", "]", true).Replace(" ", "").Replace(",", "");
					if (card == "" && Hand.Contains("Partouche Poker"))
					{
						card = lines[i + 1].Replace(" ", "").Replace(",", "");
						i++;
					}
					DetailLines.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + EscapeXmlAttribute(card) + "\" />\n");
					// This block has no continue, so the deal line then falls through to the
					// checks below.
					flop = true;
				}
				// "** Dealing Turn ** [ 5s ]"
				if (line.StartsWith("** Dealing Turn ** "))
				{
					if (turn)												// Cannot deal Turn two times, this hand history is broken/unable to be read/has lost data
					{
						hd.IsError = true;
						break;
					}

					UpdateLastStreetBets(playerPutInThisStreet, playerPutInLastStreetWithAction);
					ZeroOutPlayerPutIn(playerPutInThisStreet);

					// Unlike the flop, bracket text for the turn is kept as found, spaces and
					// commas included; only the next-line fallback strips them.
					string card = CommonFunctions.GetBetween(line, "[", "]", true);
					if (card == "" && Hand.Contains("Partouche Poker"))
					{
						card = lines[i + 1].Replace(" ", "").Replace(",", "");
						i++;
					}
					DetailLines.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeXmlAttribute(card) + "\" />\n");
					turn = true;
				}
				// "** Dealing River ** [ Ts ]"
				if (line.StartsWith("** Dealing River ** "))
				{
					if (river)												// Cannot deal River two times, this hand history is broken/unable to be read/has lost data
					{
						hd.IsError = true;
						break;
					}
					UpdateLastStreetBets(playerPutInThisStreet, playerPutInLastStreetWithAction);
					ZeroOutPlayerPutIn(playerPutInThisStreet);

					string card = CommonFunctions.GetBetween(line, "[", "]", true);
					if (card == "" && Hand.Contains("Partouche Poker"))
					{
						card = lines[i + 1].Replace(" ", "").Replace(",", "");
						i++;
					}
					DetailLines.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeXmlAttribute(card) + "\" />\n");
					river = true;
				}
				// "Player folds"
				if (line.EndsWith(" folds.") || line.EndsWith(" folds"))
				{
					// The name is all text before " folds"; no chip dictionaries are touched, so a
					// fold by an unknown name still produces an entry.
					string player = line.Substring(0, line.IndexOf(" folds"));
					DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Folds\" />\n");
					continue;
				}
				// Parentheses are turned into brackets so "calls [ $0.50 ]" and "calls ( $0.50 )"
				// parse alike. This branch also takes "calls [ $6 ] and is all-In" before the
				// all-in branch sees it, so those chips are counted only once.
				if (line.IndexOf(" calls [") > 0 || line.IndexOf(" calls (") > 0)
				{
					try
					{
						line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "").Replace("(", "[").Replace(")", "]");
						// The amount is added rather than assigned, so it is taken as the chips
						// put in by this call.
						string player = line.Substring(0, line.IndexOf(" calls"));
						// "Player calls [ $0.50 ]", "Player calls [ $6 ] and is all-In"
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Calls\" Amount=\"" + amount + "\"/>\n");
					}
					catch
					{
					}
					continue;
				}
				// "Player checks"
				if (line.IndexOf(" checks.") > 0 || line.EndsWith(" checks"))
				{
					// Checks change no amounts; "checks." and a bare trailing "checks" are both
					// accepted.
					string player = line.Substring(0, line.IndexOf(" checks"));
					DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Checks\"/>\n");
					continue;
				}
				// The bracketed figure is added to the player's street and running totals as
				// given, just as for calls.
				if (line.IndexOf(" raises [") > 0 || line.IndexOf(" raises (") > 0)
				{

					try
					{
						line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(" raises"));
						// "Player raises [ $0.50 ]"
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Raises\" Amount=\"" + amount + "\"/>\n");
					}
					catch
					{
					}
					continue;

				}
				// For "raises X to Y" only X, the text between " raises " and " to ", is added:
				// "raises 5 to 10" adds 5 to the totals.
				if (line.Contains(" raises ") && line.Contains(" to "))
				{

					try
					{
						line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(" raises"));
						// Player raises 5 to 10
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, " raises ", " to ", true).Replace("$", ""));
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Raises\" Amount=\"" + amount + "\"/>\n");
					}
					catch
					{
					}
					continue;

				}

				if (line.IndexOf(" bets [") > 0 || line.IndexOf(" bets (") > 0)
				{
					try
					{
						line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "").Replace("(", "[").Replace(")", "]");
						string player;
						// When the line has ": ", the name is the text before it; otherwise it is
						// the text before " bets".
						if (line.Contains(": "))
						{
							player = line.Substring(0, line.IndexOf(": "));
						}
						else
						{
							player = line.Substring(0, line.IndexOf(" bets"));
						}
						
						// "Player bets [ $0.50 ]"
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Bets\" Amount=\"" + amount + "\"/>\n");
					}
					catch
					{
					}
					continue;

				}

				// Handles all-in lines that are not calls; a line matching " is all-in " always
				// enters here, so the later " is all-in " check never catches one.
				if (line.Contains(" is all-in ") || line.IndexOf(" is all-In ") > 0 || line.IndexOf(" is all-In  ") > 0 || line.EndsWith(" is all-In.") || line.EndsWith(" is all-in."))
				{
					line = line.Replace("(", "[").Replace(")", "]");
					string player = line.Substring(0, line.IndexOf(" is all-"));
					// BET/RAISE/CALL?
					if (line.EndsWith(" is all-In.") || line.EndsWith(" is all-in."))
					{
						// The all-in amount is what is left of the player's stack
						decimal allinprice = 0;
						// A line ending "is all-In." carries no amount, so the amount becomes the
						// starting stack minus everything the player has put in on all streets: a
						// 20 stack with 6 already in goes all-in for 14. A player not found among
						// the seats gets 0.
						foreach (KeyValuePair<int, PlayerSeat> kvp in PlayersAtSeats)
						{
							if (kvp.Value.PlayerName == player)
							{
								allinprice = kvp.Value.StackSize - playerPutInPreFlop[player];
								break;
							}
						}
						// The computed amount is written into the line in brackets so that the
						// common parse below reads it like an explicit amount.
						line = line.Replace(" is all-In.", " is all-In [" + allinprice + "]");
						line = line.Replace(" is all-in.", " is all-In [" + allinprice + "]");
					}

					line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "");
					// Unlike the branches above, this one has no try/catch, so an unparsable
					// amount or an unseated name lets the exception leave the method.
					decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
					// The entry type depends on the largest street total. With none, the entry is
					// a bet. With a largest total of 10 and 4 already in, an all-in of 5 makes 9,
					// which is a call, while 8 makes 12, which is a raise.
					decimal highestBet = 0;
					foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
					{
						if (kvp.Value > highestBet) highestBet = kvp.Value;
					}
					if (highestBet == 0)
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Bets\" Amount=\"" + amount + "\"/>\n");
					else if (highestBet >= (amount + playerPutInThisStreet[player]))
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Calls\" Amount=\"" + amount + "\"/>\n");
					else
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Raises\" Amount=\"" + amount + "\"/>\n");
					playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
					playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
					continue;

				} 
				
				if (line.Contains(" is all-in "))
				{
					continue;
				}

				// "$", commas and currency words are removed before parsing, so "wins $ 3.38 from
				// side pot#1" reads 3.38.
				if (line.IndexOf(" wins ") > 0 && line.IndexOf(" from ") > 0)
				{
					try
					{
						string player = "";
						decimal amount = 0;
						// When the line has a parenthesised part followed by " from", the amount
						// is the text inside those parentheses.
						if (line.IndexOf(" (") > 0 && line.IndexOf(") from ") > 0)
						{
							// Player wins $ 161.00 (66.56%) from main pot with 6s-8s-9d-Kh-Kd
							player = line.Substring(0, line.IndexOf(" wins"));
							amount = decimal.Parse(CommonFunctions.GetBetween(line.Replace("$", "").Replace(",", "").Replace(" USD", " ").Replace(" EURO", " ")
								.Replace(" EUR", " ").Replace(" chips", " "), " (", ") from", false));
						}
						else
						{
							// Player wins $ 3.38 from side pot#1 with 5c-8h-Jc-3d-6h
							player = line.Substring(0, line.IndexOf(" wins"));
							amount = decimal.Parse(CommonFunctions.GetBetween(line.Replace("$", "").Replace(",", "").Replace(" USD", " ").Replace(" EURO", " ")
								.Replace(" EUR", " ").Replace(" chips", " "), " wins ", " from", false));
						}
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Wins\" Amount=\"" + amount + "\"/>\n");
						
						// Only tournament hands record pot winners here; the first recorded name
						// may later be made tournament winner.
						if (hd.IsTourney)
							arrPlayersInTourney.Add(player);
						
						// Wins accumulate per player across side pots, and the uncalled-bet step
						// below may add to the same total.
						if (!playerTotalWinnings.ContainsKey(player))
							playerTotalWinnings.Add(player, 0);
						playerTotalWinnings[player] = playerTotalWinnings[player] + amount;
					}
					catch
					{
					}
					continue;
				}
				
				if (line.IndexOf(" shows [") > 0)
				{
					// The cards are the bracket text with spaces and commas removed, as for hole
					// cards.
					string player = line.Substring(0, line.IndexOf(" shows"));
					// Player shows [ Qc, 3c ]
					string card = CommonFunctions.GetBetween(line, "[", "]", true).Replace(" ", "").Replace(",", "");
					DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Shows\" Cards=\"" + EscapeXmlAttribute(card) + "\"/>\n");
					continue;
				}
				// "Player does not show cards"
				if (line.Contains(" does not show cards"))
				{
					string player = line.Substring(0, line.IndexOf(" does not show cards"));
					string card = CommonFunctions.GetBetween(line, "[", "]", true).Replace(" ", "").Replace(",", "");
					// A "does not show cards" line becomes a Mucks entry only when it carries
					// bracketed cards; otherwise it produces nothing.
					if (card != "")
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Mucks\" Cards=\"" + EscapeXmlAttribute(card) + "\"/>\n");
					continue;
				}
				// In cash games a posted small blind replaces the header value unless it equals
				// the poster's whole stack; a 0.02 post from a larger stack sets SB to 0.02.
				if (line.IndexOf(" posts small blind ") > 0)
				{
					// Player: posts small blind [$0.02]
					try
					{
						line = line.Replace(" USD]", "]").Replace(" EURO]", "]").Replace(" EUR]", "]").Replace(" Chips]", "]").Replace("(", "[").Replace(")", "]");
						// The name is the text before ": posts", trimmed.
						string player = line.Substring(0, line.IndexOf(": posts")).Trim();
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						if (!hd.IsTourney)
							if (amount != playerStackSizes[player])
								hd.SmallBlindAmount = amount;
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"PostedSB\" Amount=\"" + amount + "\"/>\n");
						boolPosts = true;
					}
					catch
					{
					}
					continue;
				}
				
				if (line.IndexOf(" posts big blind ") > 0)
				{
					// Player: posts big blind [$0.05]
					string player;
					decimal amount;
					try
					{
						line = line.Replace(" USD]", "]").Replace(" EURO]", "]").Replace(" EUR]", "]").Replace(" Chips]", "]").Replace("(", "[").Replace(")", "]");
						player = line.Substring(0, line.IndexOf(": posts"));
						amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", "").Replace(",", ".").Trim());
						// A cash-game big blind can only grow: a post larger than the current
						// value that is not the poster's whole stack replaces it.
						if (hd.BigBlindAmount < amount && !hd.IsTourney)
							if (amount != playerStackSizes[player])
								hd.BigBlindAmount = amount;
						// Posters without chip entries are given a seat here: the first free seat
						// from 1 to 10, with a stack of 100 big blinds that is also added to
						// decTourneyTotalStack. The late joiner enters this block too, but gets a
						// seat only when no entry exists.
						if ((boolWePostedBB && player == lateJoiner) || !playerPutInPreFlop.ContainsKey(player)
							)
						{
							if (!playerPutInPreFlop.ContainsKey(player))
								try
								{
									int seat = GetAvailableSeatForLateJoiner(PlayersAtSeats);
									decimal stackSize = hd.BigBlindAmount * 100;
									DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Seat\" SeatNumber=\"" + seat 
										+ "\" StackSize=\"" + stackSize + "\"/>\n");
									PlayerSeat ps = new PlayerSeat();
									ps.PlayerName = player;
									ps.StackSize = stackSize;
									decTourneyTotalStack = decTourneyTotalStack + ps.StackSize;
									ps.SeatNumber = seat;
									PlayersAtSeats.Add(ps.SeatNumber, ps);
									playerPutInThisStreet.Add(player, 0);
									playerPutInPreFlop.Add(player, 0);
								}
								catch
								{
								}
						}
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						// The first big-blind post is the real big blind; any further one is
						// treated as a blind posted to join play.
						if (boolBigBlindPosted)
						{
							DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"PostedBlind\" Amount=\"" + amount + "\"/>\n");
						}
						else
						{
							DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"PostedBB\" Amount=\"" + amount + "\"/>\n");
							boolBigBlindPosted = true;
						}
						boolPosts = true;
					}
					catch
					{
					}
					continue;
				}
				if (line.IndexOf(" posts both blinds ") > 0)
				{
					// Player: posts both blinds [45]

					try
					{
						line = line.Replace(" USD]", "]").Replace(" EURO]", "]").Replace(" EUR]", "]").Replace(" Chips]", "]").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(": posts"));
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", "").Replace(",", ".").Trim());
						// A post equal to both blinds is split into a live part and a dead part:
						// with SB 0.05 and BB 0.10, a post of 0.15 gives PostedBlind 0.10 and
						// PostedDead 0.05.
						if (amount == (hd.BigBlindAmount + hd.SmallBlindAmount))
							amount = hd.BigBlindAmount;
						if ((boolWePostedBB && player == lateJoiner) || !playerPutInPreFlop.ContainsKey(player)
							)
						{
							if (!playerPutInPreFlop.ContainsKey(player))
								try
								{
									int seat = GetAvailableSeatForLateJoiner(PlayersAtSeats);
									decimal stackSize = hd.BigBlindAmount * 100;
									DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"Seat\" SeatNumber=\"" + seat
										+ "\" StackSize=\"" + stackSize + "\"/>\n");
									PlayerSeat ps = new PlayerSeat();
									ps.PlayerName = player;
									ps.StackSize = stackSize;
									decTourneyTotalStack = decTourneyTotalStack + ps.StackSize;
									ps.SeatNumber = seat;
									PlayersAtSeats.Add(ps.SeatNumber, ps);
									playerPutInThisStreet.Add(player, 0);
									playerPutInPreFlop.Add(player, 0);
								}
								catch
								{
								}
						}
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						// The street total gets only the live part, so the dead small blind does
						// not count toward calls or uncalled bets, while the running total gets
						// both parts.
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + (amount + hd.SmallBlindAmount);
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"PostedBlind\" Amount=\"" + amount + "\"/>\n");
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"PostedDead\" Amount=\"" + hd.SmallBlindAmount + "\"/>\n");
						boolPosts = true;
					}
					catch
					{
					}
					continue;
				}
				// Player: posts ante [2]
				if (line.Replace(" the", "").ToLower().IndexOf(" posts ante ") > 0)
				{
					// Removing " the" and lower-casing lets "posts the ante" and case variants
					// match as well.
					try
					{
						line = line.Replace(" USD]", "]").Replace(" EURO]", "]").Replace(" EUR]", "]").Replace(" Chips]", "]").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(": posts")).Trim();
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						// The ante is added to the running total only, not the street, so it never
						// affects call classification or the uncalled-bet comparison.
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"PostedAnte\" Amount=\"" + amount + "\"/>\n");
						// hd.Ante keeps the largest ante seen in the hand.
						if (hd.Ante < amount)
							hd.Ante = amount;
						boolPosts = true;
					}
					catch
					{
					}
					continue;
				}
				if (line.Contains("There is no Small Blind in this hand"))
				{
					// Recorded so blind inference picks only a big blind, the next seat after the
					// button.
					boolNoSB = true;
					continue;
				}
				
				if (line.StartsWith("Total number of players :"))
				{
					continue;
				}

				// Known informational lines are consumed without output. A line that matches no
				// handler at all also reaches the end of the loop body and is ignored.
				if (line.Contains(" does not show cards"))
				{
					continue;
				}
				else if (line.Contains("You have options at "))
				{
					continue;
				}
				else if (line.Contains("has been reconnected and has"))
				{
					continue;
				}
				else if (line.Contains("has disconnected and has"))
				{
					continue;
				}
				else if (line.EndsWith("has left the table"))
				{
					continue;
				}
				else if (line.Contains("could not respond in time"))
				{
					continue;
				}
				else if (line.EndsWith("did not respond in time"))
				{
					continue;
				}
				else if (line == "")
				{
					continue;
				}
				else if (line.StartsWith("The time at which hand ended"))
				{
					continue;
				}
				else if (line.StartsWith("Game ") && line.EndsWith(" starts."))
				{
					continue;
				}
				else if (line == "Table Closed\n")
				{
					break;
				}

				if (line.StartsWith("#Game No :"))
				{
					continue;
				}
				else if (line.StartsWith("Congratulations,"))
				{
					// The name between "Congratulations," and "! You" is recorded as first place.
					try
					{
						string player = CommonFunctions.GetBetween(line, "Congratulations,", "! You", false);
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"TourneyFinished\" Amount=\"1\"/>\n");
						// Get Winnings Details?
						if (line.Contains("$"))
						{
							// The amount runs from after the last "$" to the next ".": "won $
							// 50.25." yields " 50", which parses as 50 and is written as "50.00".
							int start = line.LastIndexOf("$") + 1;
							int end = line.IndexOf(".", start);
							string s = line.Substring(start, end - start);
							decimal amount = decimal.Parse(s);
							DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"TourneyWinnings\" Amount=\"" + amount.ToString("0.00") + "\"/>\n");
							winner = true;
						}
					}
					catch
					{
					}
					continue;
				}
				else if (line.Contains(" finished in "))
				{
					// Player X finished in fifth position.  You have won $ 4.25.
					// Player X finished in eighth position.  No winnings this time. Better luck in the next tournament!
					try
					{
						// The name is the text before " finished in", with a leading "Player "
						// removed.
						string player = line.Substring(0, line.IndexOf(" finished in"));
						if (player.StartsWith("Player "))
							player = player.Substring(7);

						// Finish Position
						int spaceIndex = line.IndexOf(" finished in ") + 13;
						int position = 0;
						if (line.Substring(spaceIndex).Contains(" place"))
							position = line.IndexOf(" place", spaceIndex);
						else
							position = line.LastIndexOf(".");
						string s = line.Substring(spaceIndex, position - spaceIndex);
						s = s.Replace(".", "");
						int intPosition = 0;
						// TryParse accepts any integer first, then English ordinals and numbers 1
						// to 10 are matched: "fifth place" gives 5 and "12 place" gives 12.
						// Unmatched text leaves 0, and no finish entry is written.
						int.TryParse(s, out intPosition);
						if (s == "tenth" || s == "10")
							intPosition = 10;
						else if (s == "ninth" || s == "9")
							intPosition = 9;
						else if (s == "eighth" || s == "8")
							intPosition = 8;
						else if (s == "seventh" || s == "7")
							intPosition = 7;
						else if (s == "sixth" || s == "6")
							intPosition = 6;
						else if (s == "fifth" || s == "5")
							intPosition = 5;
						else if (s == "fourth" || s == "4")
							intPosition = 4;
						else if (s == "third" || s == "3")
							intPosition = 3;
						else if (s == "second" || s == "2")
							intPosition = 2;
						else if (s == "first" || s == "1")
							intPosition = 1;

						if (intPosition != 0)
							DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"TourneyFinished\" Amount=\"" + intPosition + "\"/>\n");

						// More than ten finishers means a multi-table tourney
						if (intPosition > 10)
						{
							// A finish above 10 means three tables and raises TourneySize to at
							// least that position, so 14 sets TourneySize to 14.
							hd.TourneyTables = 3;
							if (hd.TourneySize < intPosition)
								hd.TourneySize = intPosition;
						}

						// tourney winnings
						decimal winnings = 0;
						// If a "$" follows the position text, the amount runs from after it to the
						// line's last ".": "fifth place. You have won $ 4.25." reads " 4.25",
						// which parses as 4.25.
						if (line.Substring(position).Contains("$"))
						{
							spaceIndex =  line.IndexOf("$", position) + 1;
							position = line.LastIndexOf(".");
							// If there is no "." or it lies more than 25 characters on, the end
							// becomes a newline or, failing that, the last character.
							if (position == -1 || position - spaceIndex > 25)
							{
								position = line.IndexOf("\n", spaceIndex);
								if (position == -1)
									position = line.Length - 1;
									
							}
							s = line.Substring(spaceIndex, position - spaceIndex).Replace(" USD","").Replace(" EURO","").Replace(" EUR", "").Replace(" Chips", "");
							winnings = decimal.Parse(s);
						}
						// A TourneyWinnings entry is written even when nothing was won, as "0.00".
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player) + "\" Action=\"TourneyWinnings\" Amount=\"" + winnings.ToString("0.00") + "\"/>\n");

						if (intPosition == 1)
							winner = true;

						// A second-place finish means this hand ended the tournament, which
						// enables the winner inference after the loop.
						if (intPosition == 2)
							boolTourneyWinDetails = true;

					}
					catch
					{
					}
					continue;
				}
			}

			// Commits the final street too, so a bet on the last street with action is compared in
			// the step below.
			UpdateLastStreetBets(playerPutInThisStreet, playerPutInLastStreetWithAction);
			
			// Return the uncalled part of the largest bet
			KeyValuePair<string, decimal> player1 = new KeyValuePair<string, decimal>(null, 0);
			KeyValuePair<string, decimal> player2 = new KeyValuePair<string, decimal>(null, 0);
			// Finds the largest and second-largest totals of that street. With A 10, B 4 and C 0,
			// A gets 6 back; when the top two are equal, nothing is returned.
			foreach (KeyValuePair<string, decimal> kvp in playerPutInLastStreetWithAction)
			{
				if (kvp.Value > player1.Value)
				{
					player2 = player1;			// move player 1 to player 2
					player1 = kvp;
				}
				else if (kvp.Value == player1.Value)
					player2 = kvp;
				else if (kvp.Value > player2.Value)
					player2 = kvp;
			}

			// The return lowers the player's street and running totals and counts as winnings, so
			// it is netted out of what the player lost.
			if (player1.Value > player2.Value)
			{
				decimal amountReturned = player1.Value - player2.Value;
				DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(player1.Key) + "\" Action=\"Returned\" Amount=\"" + amountReturned + "\"/>\n");
				playerPutInThisStreet[player1.Key] = playerPutInThisStreet[player1.Key] - amountReturned;
				playerPutInPreFlop[player1.Key] = playerPutInPreFlop[player1.Key] - amountReturned;
				if (!playerTotalWinnings.ContainsKey(player1.Key))
					playerTotalWinnings.Add(player1.Key, 0);
				playerTotalWinnings[player1.Key] = playerTotalWinnings[player1.Key] + amountReturned;
			}

			// Second place is known but no winner yet: the first pot winner takes the tourney
			if (boolTourneyWinDetails && !winner)
			{
				// With a second place known but no first place read, the first recorded pot winner
				// gets first place. The prize depends on the total of starting stacks: 8000 or
				// 20000 gives 5 buy-ins, 4000 gives 2, 12000 gives 3.6 or 3.9, and any other total
				// gives no winnings entry.
				if (arrPlayersInTourney.Count > 0)
				{
					DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(arrPlayersInTourney[0]) + "\" Action=\"TourneyFinished\" Amount=\"1\"/>\n");
					if (decTourneyTotalStack == 8000 || decTourneyTotalStack == 20000)
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(arrPlayersInTourney[0]) + "\" Action=\"TourneyWinnings\" Amount=\"" + (hd.TourneyBuyin * 5) + "\"/>\n");
					else if (decTourneyTotalStack == 12000)
					{
						// The 3.6 multiple applies only when the hand text contains "and won $"
						// followed by 2.4 buy-ins rounded to a whole number: with a buy-in of 10
						// that is "and won $24", and the winner gets 36.
						if (Hand.Contains("and won $" + (hd.TourneyBuyin * 2.4M).ToString("0")))
							DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(arrPlayersInTourney[0]) + "\" Action=\"TourneyWinnings\" Amount=\"" + (hd.TourneyBuyin * 3.6M) + "\"/>\n");
						else
							DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(arrPlayersInTourney[0]) + "\" Action=\"TourneyWinnings\" Amount=\"" + (hd.TourneyBuyin * 3.9M) + "\"/>\n");
					}
					else if (decTourneyTotalStack == 4000)
						DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(arrPlayersInTourney[0]) + "\" Action=\"TourneyWinnings\" Amount=\"" + (hd.TourneyBuyin * 2) + "\"/>\n");
				}
			}

			// Tourney size and tables
			if (hd.IsTourney)
			{
				// A tournament hand that found no table count is treated as one table.
				if (hd.TourneyTables == 0)
					hd.TourneyTables = 1;

				// A lower-case "speed" in the table name sets speed 1; every other tournament
				// table gets 2.
				if (hd.TableName.Contains("speed"))
					hd.TourneySpeed = 1;
				else
					hd.TourneySpeed = 2;

				// Tourney Has One Table
				if (decTourneyTotalStack == 8000)
				{
					// A stack total of 8000 always means one table of 10, whatever was set
					// earlier.
					hd.TourneySize = 10;
					hd.TourneyTables = 1;
				}
				else if (System.Convert.ToInt16(decTourneyTotalStack / 2000) > hd.TourneySize && hd.TourneyType != "300K Guaranteed")
				{
					// Otherwise the size is the stack total divided by 2000, if that exceeds the
					// current size: 12000 gives 6 and 30000 gives 15, which means two tables.
					// Convert.ToInt16 rounds halves to even, so 5000 gives 2.5 and then 2.
					hd.TourneySize = System.Convert.ToInt16(decTourneyTotalStack / 2000);
					if (hd.TourneySize > 20)
						hd.TourneyTables = 3;
					else if (hd.TourneySize > 10)
						hd.TourneyTables = 2;
				}
			}

			if (hd.TourneyType == "Double or Nothing")
			{
				// The finishes come from starting stacks, amounts put in and winnings, computed by
				// GetCalculatedFinishes.
				Dictionary<string, int> Finishes = CommonFunctions.GetCalculatedFinishes(playerStackSizes, playerPutInPreFlop, playerTotalWinnings);
				if (Finishes.Count > 0)
				{
					// Runs only when some player's calculated finish equals half the field plus
					// one, which is 6 for a size of 10. Every player without a calculated finish
					// then gets first place and twice the buy-in.
					if (Finishes.ContainsValue((hd.TourneySize / 2) + 1))
					{
						// Every player without a calculated finish is among the winners
						foreach (KeyValuePair<string, decimal> kvp in playerStackSizes)
						{
							if (!Finishes.ContainsKey(kvp.Key))
							{
								DetailLines.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") 
									+ "\" Action=\"TourneyFinished\" Amount=\"1\"/>\n");
								DetailLines.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") 
									+ "\" Action=\"TourneyWinnings\" Amount=\"" + (hd.TourneyBuyin*2).ToString() + "\"/>\n");
							}
						}
					}
				}
			}

			// A hand where only one player put money in is skipped
			int playersWithMoneyIn = 0;
			// Counts players with chips in, stopping at two. Exactly one means nobody else acted
			// and the hand is skipped; zero does not skip.
			foreach (KeyValuePair<string, decimal> kvp in playerPutInPreFlop)
			{
				if (kvp.Value > 0)
				{
					playersWithMoneyIn = playersWithMoneyIn + 1;
					if (playersWithMoneyIn > 1)
						break;
				}
			}
			if (playersWithMoneyIn == 1)
				return "SKIP_HAND";
		
			// A hand without a big blind or with an empty game number is treated as broken and
			// returned as "".
			if (hd.BigBlindAmount == 0 || hd.GameNumber == "")
				hd.IsError = true;

			if (hd.IsError)
			{
				// Something went wrong, don't put this hand in the database
				return "";
			}
			else
			{
		

				try
				{
					// Without a max-seats value from the header, the table size is guessed from
					// the number of players with chip entries: 2 or fewer gives 2, 3 to 6 gives 6,
					// and more gives 10.
					if (hd.MaxTableSeats == 0)
					{
						if (playerPutInPreFlop.Count <= 2)
							hd.MaxTableSeats = 2;
						else if (playerPutInPreFlop.Count <= 6)
							hd.MaxTableSeats = 6;
						else
							hd.MaxTableSeats = 10;
					}

					if (hd.SubSite == SubSiteType.Unknown)
					{
						// With no sub-site detected, the configured default applies only when it
						// is not DotCom and the currency is not USD; in every other case DotCom is
						// used.
						if (Configuration.DefaultSubSiteEverleaf != SubSiteType.DotCom &&
							hd.Currency != CurrencyType.Currency_USD)
							hd.SubSite = Configuration.DefaultSubSiteEverleaf;
						else
							hd.SubSite = SubSiteType.DotCom;
					}


					StringBuilder sb = new StringBuilder();
					// WriteAttributeString escapes the HandDetails attribute values itself. Any
					// exception while writing returns "" like the other failure paths.
					XmlWriter xmlSettings = XmlWriter.Create(sb);
					xmlSettings.WriteStartDocument();
					xmlSettings.WriteStartElement("HandDetails");
					xmlSettings.WriteAttributeString("SiteName", hd.SiteName);
					xmlSettings.WriteAttributeString("GameNumber", hd.GameNumber);
					xmlSettings.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(hd.ThePokerGame));
					xmlSettings.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(hd.ThePokerGameType));
					xmlSettings.WriteAttributeString("BigBlindAmount", hd.BigBlindAmount.ToString());
					xmlSettings.WriteAttributeString("SmallBlindAmount", hd.SmallBlindAmount.ToString());
					xmlSettings.WriteAttributeString("Ante", hd.Ante.ToString());
					// The date format is applied under the en-US culture set at the start, so
					// month names come out in English.
					xmlSettings.WriteAttributeString("HandDate", hd.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
					xmlSettings.WriteAttributeString("TableName", hd.TableName);
					xmlSettings.WriteAttributeString("RealMoney", hd.IsRealMoney.ToString());
					xmlSettings.WriteAttributeString("IsTourney", hd.IsTourney.ToString());
					xmlSettings.WriteAttributeString("TourneyBuyin", hd.TourneyBuyin.ToString());
					xmlSettings.WriteAttributeString("TourneyEntryFee", hd.TourneyEntryFee.ToString());
					xmlSettings.WriteAttributeString("TourneyNumber", hd.TourneyNumber);
					xmlSettings.WriteAttributeString("TourneyType", hd.TourneyType);
					xmlSettings.WriteAttributeString("TourneyTables", hd.TourneyTables.ToString());
					xmlSettings.WriteAttributeString("TourneySpeed", hd.TourneySpeed.ToString());
					if (hd.TourneySize > 0)
						xmlSettings.WriteAttributeString("TourneySize", hd.TourneySize.ToString());
					xmlSettings.WriteAttributeString("ButtonSeat", hd.ButtonSeat.ToString());
					xmlSettings.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(hd.Currency));
					xmlSettings.WriteAttributeString("MaxSeats", hd.MaxTableSeats.ToString());
					xmlSettings.WriteAttributeString("SubSite", ((int)hd.SubSite).ToString());
					// The detail lines are injected raw between the HandDetails attributes and its
					// end tag, so their escaping depends entirely on how they were built.
					xmlSettings.WriteRaw("\n<DetailLines>\n");
					xmlSettings.WriteRaw(DetailLines.ToString());
					xmlSettings.WriteRaw("</DetailLines>");
					xmlSettings.WriteEndElement();
					xmlSettings.WriteEndDocument();
					xmlSettings.Flush();
					xmlSettings.Close();
					return sb.ToString();
				}
				catch
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Replaces "&amp;" first so the entities produced by the later replacements are not
		/// escaped again: "A&amp;&lt;B" becomes "A&amp;amp;&amp;lt;B". A null value yields an empty
		/// string.
		/// </summary>
		private static string EscapeXmlAttribute(string value)
		{
			if (value == null)
				return "";
			return value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
		}

		/// <summary>
		/// Returns the lowest seat from 1 to 10 that is missing from the dictionary, so occupied
		/// seats 1, 2 and 4 give 3. When all ten are occupied it falls back to 1.
		/// </summary>
		private static int GetAvailableSeatForLateJoiner(Dictionary<int, PlayerSeat> PlayersAtSeats)
		{
			// A player who joined late is put on the first free seat
			for (int i = 1; i < 11; i++)
			{
				if (!PlayersAtSeats.ContainsKey(i))
					return i;
			}
			return 1;
		}

		// Date as year/month/day, time as the third word
		private static DateTime GetStartDateFromEverleafString(string DateString)
		{
			// Splits on single spaces, so the second word, the separator after the date, is never
			// read. Extra spaces create empty words that shift the time out of place. A missing or
			// non-numeric part throws, which the header's catch turns into IsError.
			string tempString = DateString.Trim();
			string[] dateSplit = tempString.Split(' '),
				dateArray = dateSplit[0].Split('/'),
				timeArray = dateSplit[2].Split(':');
			DateTime dateTemp = new DateTime(int.Parse(dateArray[0]), int.Parse(dateArray[1]), int.Parse(dateArray[2]), 
				int.Parse(timeArray[0]), int.Parse(timeArray[1]), int.Parse(timeArray[2]));
			return dateTemp;
		}


		private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
		{
			// The keys are copied to a list first, so the values are changed outside any
			// enumeration of the dictionary itself.
			List<string> allPlayers = new List<string>();
			foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
				allPlayers.Add(kvp.Key);

			for (int actor = 0; actor < allPlayers.Count; actor++)
			{
				playerPutInThisStreet[allPlayers[actor]] = 0;
			}
		}

		/// <summary>
		/// A street where every entry is 0 leaves the previous copy in place: if the flop had 4 and
		/// 4 and the turn was checked through, the stored values stay 4 and 4. Keys are only added
		/// or overwritten, never removed.
		/// </summary>
		private static void UpdateLastStreetBets(Dictionary<string, decimal> playerPutInThisStreet, Dictionary<string, decimal> playerPutInLastStreetWithAction)
		{
			// If anyone put money in on this street, it becomes the last street with action
			decimal countBetOnFlop = 0;
			foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
			{
				countBetOnFlop += kvp.Value;
			}
			if (countBetOnFlop > 0)
			{
				foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
				{
					playerPutInLastStreetWithAction[kvp.Key] = kvp.Value;
				}
			}
		}

		/// <summary>
		/// Walks upward from Seat + 1 and returns the first occupied seat, wrapping once after 10.
		/// From seat 9 with seats 2, 5 and 9 occupied, it checks 10, wraps, checks 1 and returns 2.
		/// The starting seat itself can be returned when it is the only occupied seat.
		/// </summary>
		private static int GetNextAvailableSeat(int Seat, Dictionary<int, PlayerSeat> PlayersAtSeats)
		{
			int seat = Seat;
			bool wrapped = false;
			do
			{
				seat++;

				if (seat > 10 && !wrapped)
				{
					seat = 0;
					wrapped = true;
				}
				else if (seat > 10 && wrapped)
				{
					// A second pass beyond 10 means no seat is occupied.
					throw new Exception("Seat Not Found");
				}
				else if (PlayersAtSeats.ContainsKey(seat))
				{
					return seat;
				}
			} while (seat < 11);
			return 0;
		}



		/// <summary>
		/// Runs the same parsing as ProcessHand, but records each event as a HandLine and finishes
		/// by filling handDetailSection through Hand.ToHandDetailsSection, returning
		/// "Parser_Version_2" on success. Both out parameters are assigned first, so callers get an
		/// empty list and section on every early return such as "SKIP_HAND" or "INVALID_GAME".
		/// </summary>
		public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
		{

			handLines = new List<HandLine>();
			handDetailSection = new HandDetailSection();

			// Sets the same en-US culture as ProcessHand, for the same decimal parsing, and
			// likewise leaves it on the thread.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

			HandDetails hd = new HandDetails();
			hd.SiteName = "Everleaf";
			hd.ThePokerGame = PokerGame.TexasHoldem;							// Default, may be changed later

			bool boolDealingDownCardsFound = false;
			bool boolNoSB = false;
			bool boolPosts = false;
			bool boolWePostedBB = true;

			bool flop = false;
			bool turn = false;
			bool river = false;
			bool winner = false;

			bool boolTourneyWinDetails = false;
			bool boolBigBlindPosted = false;

			decimal decTourneyTotalStack = 0;
			List<string> arrPlayersInTourney = new List<string>();

			string lateJoiner = "";
			Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
			Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
			Dictionary<string, decimal> playerPutInLastStreetWithAction = new Dictionary<string, decimal>();
			Dictionary<string, decimal> playerPutInPreFlop = new Dictionary<string, decimal>();
			Dictionary<string, decimal> playerStackSizes = new Dictionary<string, decimal>();
			Dictionary<string, decimal> playerTotalWinnings = new Dictionary<string, decimal>();

			// Normalise the different encodings of the Euro sign
			Hand = Hand.Replace("\r", "");
			Hand = Hand.Replace("�", "€");
			Hand = Hand.Replace("â‚¬", "€");
			Hand = Hand.Replace("\xE282AC", "€");
			Hand = Hand.Replace("\x80", "€");
			Hand = Hand.Replace("ˆ", "€");
			Hand = Hand.Replace("Â€", "€");
			if (Hand.IndexOf("€") > 0)
				hd.Currency = CurrencyType.Currency_Euro;
			Hand = Hand.Replace("€", "$");


			string HandLinebreakText = GetLineBreak(Hand);

			// The split rules match ProcessHand, so the offset-based lookups in the main loop
			// behave identically.
			string[] lines = Hand.Split(new string[] { HandLinebreakText }, StringSplitOptions.RemoveEmptyEntries);

			// Need more than 5 lines
			if (lines.Length <= 5)
				return "SKIP_HAND";

			// Detect the game
			if (Hand.Contains(" OMAHA HI/LO ") || Hand.Contains(" Omaha Hi/Lo "))
			{
				hd.ThePokerGame = PokerGame.OmahaHiLo;
			}
			else if (Hand.Contains(" OMAHA ") || Hand.Contains(" Omaha "))
			{
				hd.ThePokerGame = PokerGame.Omaha;
			}
			// This removes players leaving the table, as it's kind of redundant to even have the line in there
			if (Hand.Contains(" has left the table"))
			{
				for (int i = 0; i < lines.Length; i++)
				{
					if (lines[i].Contains(" has left the table"))
					{
						for (int j = i; j < lines.Length - 1; j++)
						{
							lines[j] = lines[j + 1];
						}
						lines[lines.Length - 1] = "";
					}
				}
			}

			//
			// Iterate to find the tourney and tourney table
			//
			// ***** Hand history for game #719978529 *****
			// TWISTER-3R Tournament Hold'em, Blinds 100/200
			// Table #003  (Real Money)
			// Tourney Number: 3240134
			if (Hand.Contains("Partouche Poker"))
			{
				hd.SubSite = SubSiteType.DotFr;
			}
			// Tournament detection is identical to ProcessHand and must run before the main pass,
			// because IsTourney changes how the header blinds are read.
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				if (line.StartsWith("Seat ") && line.Contains(": ") && (line.Contains(" ( ") || line.Contains(" (")))
				{
					string stacksize = CommonFunctions.GetBetween(line, " (", "", true);
					if (stacksize.Contains("Chips") ||
						(!stacksize.Contains("USD") &&
						!stacksize.Contains("$") &&
						!stacksize.Contains("EURO") &&
						!stacksize.Contains("new player") &&
						!stacksize.Contains("All-in")))
					{
						hd.IsTourney = true;
						// Find the Tourney Number
						if (lines[lines.Length - 1].StartsWith("Tourney Number: "))
						{
							string sT = CommonFunctions.GetBetween(lines[lines.Length - 1], ": ", "", false);
							if (sT.Length > 2)
								hd.TourneyNumber = sT;
						}
						if (hd.TourneyNumber == null)
						{
							string fileNameTable = CommonFunctions.GetBetween(Filename, "\\", "", true);
							if (fileNameTable.StartsWith("TID_"))
							{
								string sT = CommonFunctions.GetBetween(fileNameTable, "TID_", "-", false);
								if (sT.Length > 2)
									hd.TourneyNumber = sT;
							}
							if (hd.TourneyNumber == null)
							{
								return "INVALID_GAME";
							}
						}
						hd.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin - Configuration.DefaultTourneyRake;
						hd.TourneyEntryFee = Configuration.DefaultTourneyRake;
						break;
					}
				}
				else if (line.StartsWith("Tournament #"))
				{
					string sT = CommonFunctions.GetBetween(line, "Tournament #", " - ", false);
					if (sT.Length > 2)
						hd.TourneyNumber = sT;
				}

			}

			//
			// Main Iteration to Add Hand Details
			//
			for (int i = 0; i < lines.Length; i++)
			{
				// A broken header or a repeated street stops parsing; the method then returns ""
				// and leaves handLines partly filled.
				if (hd.IsError)
				{
					break;
				}

				string line = lines[i];
				string nextline = "";
				if (i + 1 < lines.Length)
					nextline = lines[i + 1];

				// "Seat 3 is the button"
				if (line.EndsWith(" is the button"))
				{
					try
					{
						hd.ButtonSeat = int.Parse(line.Substring(5, 2));
						continue;
					}
					catch
					{
						hd.ButtonSeat = int.Parse(line.Substring(line.IndexOf("Seat ") + 5, 2));
						continue;
					}
				}
				// "***** Hand history for game #710365217 *****"
				if (line.StartsWith("***** Hand") || line.StartsWith("*** Hand"))
				{
					// The header block matches ProcessHand step for step: number, game type,
					// blinds, date, max seats and table, then a jump of three lines.
					try
					{
						int adj = 0;
						if (line.StartsWith("*** Hand"))
							hd.GameNumber = CommonFunctions.GetBetween(line, "game ", " *", true);
						else
							hd.GameNumber = CommonFunctions.GetBetween(line, "game #", "*", true);
						// "Hold'em Limit - Blinds $0.05/$0.10 9 Max"
						if (nextline.Contains("NL OMAHA") || nextline.Contains("NL Omaha") ||
							nextline.Contains("NL HOLD") || nextline.Contains("NL Hold") || nextline.Contains(" (NL) "))
							hd.ThePokerGameType = PokerGameType.NLHoldem;
						else if (nextline.Contains("PL OMAHA") || nextline.Contains("PL Omaha") ||
							nextline.Contains("PL HOLD") || nextline.Contains("PL Hold"))
							hd.ThePokerGameType = PokerGameType.PLHoldem;
						else if (nextline.Contains(" OMAHA") || nextline.Contains(" Omaha") ||
							nextline.Contains(" HOLD") || nextline.Contains(" Hold") ||
							nextline.Contains("(LIMIT)") || nextline.Contains("(Limit)"))
							hd.ThePokerGameType = PokerGameType.LIMHoldem;
						else
						{
							string newline = lines[i + 2];
							if (newline.Contains(" HOLD") || newline.Contains(" Hold"))
							{
								nextline = lines[i + 2];
								if (nextline.Contains("NL HOLD") || nextline.Contains("NL Hold") || nextline.Contains(" (NL) "))
								{
									hd.ThePokerGameType = PokerGameType.NLHoldem;
									adj++;
								}
								else if (nextline.Contains("PL HOLD") || nextline.Contains("PL Hold"))
								{
									hd.ThePokerGameType = PokerGameType.PLHoldem;
									adj++;
								}
								else if (nextline.Contains(" HOLD") || nextline.Contains(" Hold") ||
							nextline.Contains("(LIMIT)") || nextline.Contains("(Limit)"))
								{
									hd.ThePokerGameType = PokerGameType.LIMHoldem;
									adj++;
								}
								else
									return "INVALID_GAME";
							}
							else
								return "INVALID_GAME";
						}
						nextline = nextline.Replace(" USD", "");
						nextline = nextline.Replace(" EURO", "");
						nextline = nextline.Replace(" EUR", "");
						nextline = nextline.Replace(" Chips", "");
						if (nextline.StartsWith("$ "))
							nextline = "$" + nextline.Substring(2);
						string b = CommonFunctions.GetBetween(nextline, "Blinds ", " ", false).Replace("$", "").Trim();
						if (b.EndsWith("/"))
						{
							b = nextline.Replace("$ ", "$");
							b = b.Substring(0, b.IndexOf(" ")).Replace("$", "").Trim();
						}
						// Blind arithmetic is identical to ProcessHand, including the cash-game
						// small-blind replacements and the 0.05/0.02 case.
						if (b.Contains("/") && (nextline.Contains(" NL ") || nextline.Contains(" PL ")))
						{
							hd.BigBlindAmount = decimal.Parse(b.Split('/')[1]);
							hd.SmallBlindAmount = decimal.Parse(b.Split('/')[0]);
							if (!hd.IsTourney)
							{
								if (hd.SmallBlindAmount == Convert.ToDecimal(2.5))
									hd.SmallBlindAmount = 2;
								else if (hd.SmallBlindAmount == Convert.ToDecimal(1.5))
									hd.SmallBlindAmount = 1;
								else if (hd.SmallBlindAmount == Convert.ToDecimal(.125))
									hd.SmallBlindAmount = Convert.ToDecimal(.1);
							}
						}
						else if (b.Contains("/"))
						{
							hd.BigBlindAmount = decimal.Parse(b.Split('/')[1]) / 2;
							hd.SmallBlindAmount = decimal.Parse(b.Split('/')[0]) / 2;
							if (!hd.IsTourney)
							{
								if (hd.SmallBlindAmount == Convert.ToDecimal(2.5))
									hd.SmallBlindAmount = 2;
								else if (hd.SmallBlindAmount == Convert.ToDecimal(1.5))
									hd.SmallBlindAmount = 1;
								else if (hd.SmallBlindAmount == Convert.ToDecimal(.125))
									hd.SmallBlindAmount = Convert.ToDecimal(.1);
							}
						}
						else
						{
							try
							{
								hd.BigBlindAmount = decimal.Parse(nextline.Substring(0, nextline.IndexOf(" ")).Replace("$", "").Trim()) / Convert.ToDecimal(100.0);
								hd.SmallBlindAmount = hd.BigBlindAmount / 2;
								if (!hd.IsTourney)
								{
									if (hd.SmallBlindAmount == Convert.ToDecimal(2.5))
										hd.SmallBlindAmount = 2;
									else if (hd.SmallBlindAmount == Convert.ToDecimal(1.5))
										hd.SmallBlindAmount = 1;
									else if (hd.SmallBlindAmount == Convert.ToDecimal(.125))
										hd.SmallBlindAmount = Convert.ToDecimal(.1);
									else if (hd.SmallBlindAmount == Convert.ToDecimal(.025))
										hd.SmallBlindAmount = Convert.ToDecimal(.02);
									else if (hd.SmallBlindAmount == Convert.ToDecimal(7.5))
										hd.SmallBlindAmount = 10;
								}
							}
							catch
							{
							}
						}

						if (hd.BigBlindAmount == .05M && hd.SmallBlindAmount == .02M)
							hd.BigBlindAmount = .04M;

						// The date follows the first " - "
						string c = "";
						c = nextline.Substring(nextline.IndexOf(" - ") + 2);

						if (c.ToLower().Contains("max"))
						{
							try
							{
								string[] arr = c.Split(new string[] { " - " }, 2, StringSplitOptions.RemoveEmptyEntries);
								c = arr[1];
								int.TryParse(arr[0].Trim().Substring(0, 2), out hd.MaxTableSeats);
							}
							catch
							{
							}
						}
						hd.HandDate = GetStartDateFromEverleafString(c);

						// if it's real money, get the table
						if (i + 2 + adj < lines.Length)
						{
							nextline = lines[i + 2 + adj];
							nextline = nextline.Replace(" (6 max)", "");

							int s = 6;
							int f = nextline.IndexOf("(Real", 6);
							if (f < 1)
								f = nextline.Length;
							hd.TableName = CommonFunctions.FixTableName(nextline.Substring(s, f - s));
							if (hd.IsTourney && hd.TableName.Length < hd.TourneyNumber.Length)
								hd.TableName = CommonFunctions.FixTableName(hd.TourneyNumber);
							if (hd.TableName.Contains("FUN "))
								return "INVALID_GAME";
							hd.IsRealMoney = true;
							if (nextline.EndsWith(" is the button"))
							{
								try
								{
									hd.ButtonSeat = int.Parse(nextline.Substring(nextline.IndexOf("Seat ") + 5, 2));
								}
								catch
								{
								}
							}
						}
						// Resumes three lines after the header once the loop increments i.
						i = i + 2;
						continue;
					}
					catch
					{
						hd.IsError = true;
						continue;
					}
				}

				if (line.EndsWith("has joined the table"))
				{
					boolWePostedBB = true;
					lateJoiner = line.Substring(0, line.IndexOf("has joined the table")).Trim();

					continue;
				}


				//*** HOLE CARDS ***
				if (line.IndexOf("** Dealing down cards **") >= 0 || line.IndexOf("**Dealing down cards **") >= 0)
				{
					// This is a double-check to make sure line doesn't show up twice
					if (boolDealingDownCardsFound == false)
					{
						boolDealingDownCardsFound = true;

						// *Dealing down cards
						handLines.Add(new HandLine("", "DealingDownCards", 0M, ""));

						// Dealt to Player [ 9d, 4c ]
						if (nextline.StartsWith("Dealt to "))
						{
							string player = CommonFunctions.GetBetween(nextline, "Dealt to ", " ", false);
							string card = CommonFunctions.GetBetween(nextline, "[", "]", true).Replace(" ", "").Replace(",", "");
							if (card == "")
								card = nextline.Substring(nextline.IndexOf(player) + player.Length).Replace(" ", "").Replace(",", "");
							// Hero cards are stored in the cards argument of the HandLine, with
							// spaces and commas already removed.
							if (card != "")
								handLines.Add(new HandLine(player, "HeroCards", 0M, card));
							i++;
						}

						bool buttonModified = false;

						// Everleaf has a problem with the button, seems it will always put the button directly onto a player at a 
						// 2 player table, regardless if that player has been there or not. 
						if (!PlayersAtSeats.ContainsKey(hd.ButtonSeat) && PlayersAtSeats.Count == 2)
						{
							if (hd.ButtonSeat == 4) hd.ButtonSeat = 2;
							else hd.ButtonSeat = 1;
							buttonModified = true;						// This is a HACK 
						}

						// Blind inference follows the same seat rules and stack caps as
						// ProcessHand; only the way the entries are placed differs.
						if (!boolPosts)											// No blinds were posted in the hand history
						{
							int sbSeat = 0;
							int bbSeat = 0;

							if (!boolNoSB)
							{
								if (PlayersAtSeats.Count > 2)
								{
									sbSeat = GetNextAvailableSeat(hd.ButtonSeat, PlayersAtSeats);
									bbSeat = GetNextAvailableSeat(sbSeat, PlayersAtSeats);
								}
								else						// short-handed game ONLY
								{
									if (buttonModified)		// The actual "BUTTON?" is NOT a player, so that player is the BB
									{
										bbSeat = hd.ButtonSeat;
										sbSeat = GetNextAvailableSeat(bbSeat, PlayersAtSeats);
									}
									else					// Button HAS a player, that player is BUTTON
									{
										sbSeat = hd.ButtonSeat;
										bbSeat = GetNextAvailableSeat(sbSeat, PlayersAtSeats);
									}
								}
							}
							else
							{
								sbSeat = 0;
								bbSeat = GetNextAvailableSeat(hd.ButtonSeat, PlayersAtSeats);
							}

							decimal sbAmount = 0;
							// A fresh DealingDownCards HandLine is the anchor passed to
							// HLInsertBefore. The qualified name IxreTro.Hand is needed because
							// the string parameter Hand hides the class name inside this method.
							HandLine hlDealingDownCards = new HandLine("", "DealingDownCards", 0M, "");
							if (!boolNoSB)
							{
								sbAmount = hd.SmallBlindAmount;
								if (sbAmount > PlayersAtSeats[sbSeat].StackSize)
									sbAmount = PlayersAtSeats[sbSeat].StackSize;

								HandLine hlJustSmallBlind = new HandLine(PlayersAtSeats[sbSeat].PlayerName, "PostedSB", sbAmount, "");
								IxreTro.Hand.HLInsertBefore(hlJustSmallBlind, handLines, hlDealingDownCards);
								
								playerPutInPreFlop[PlayersAtSeats[sbSeat].PlayerName] = playerPutInPreFlop[PlayersAtSeats[sbSeat].PlayerName] + sbAmount;
								playerPutInThisStreet[PlayersAtSeats[sbSeat].PlayerName] = playerPutInThisStreet[PlayersAtSeats[sbSeat].PlayerName] + sbAmount;
							}

							decimal bbAmount = hd.BigBlindAmount;
							if (bbAmount > PlayersAtSeats[bbSeat].StackSize)
								bbAmount = PlayersAtSeats[bbSeat].StackSize;

							HandLine hlJustBigBlind = new HandLine(PlayersAtSeats[bbSeat].PlayerName, "PostedBB", bbAmount, "");
							IxreTro.Hand.HLInsertBefore(hlJustBigBlind, handLines, hlDealingDownCards);
							
							playerPutInPreFlop[PlayersAtSeats[bbSeat].PlayerName] = playerPutInPreFlop[PlayersAtSeats[bbSeat].PlayerName] + bbAmount;
							playerPutInThisStreet[PlayersAtSeats[bbSeat].PlayerName] = playerPutInThisStreet[PlayersAtSeats[bbSeat].PlayerName] + bbAmount;

							// Ante(s)
							if (hd.Ante > 0)
							{
								decimal amount = hd.Ante;
								List<string> allPlayers = new List<string>();
								foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
									allPlayers.Add(kvp.Key);
								for (int actor = 0; actor < allPlayers.Count; actor++)
								{
									decimal anteAmountPaid = amount;
									if ((playerStackSizes[allPlayers[actor]] - playerPutInThisStreet[allPlayers[actor]] - amount) < 0)
										anteAmountPaid = playerStackSizes[allPlayers[actor]] - playerPutInThisStreet[allPlayers[actor]];
									if (anteAmountPaid > 0)
									{
										playerPutInPreFlop[allPlayers[actor]] = playerPutInPreFlop[allPlayers[actor]] + anteAmountPaid;
										handLines.Add(new HandLine(allPlayers[actor], "PostedAnte", anteAmountPaid, ""));
									}
								}
							}
						}

					}
				}
				//*** SEATS & STACKS ***
				else if (line.StartsWith("Seat ") && line.Contains(": ") && (line.Contains(" ( ") || line.Contains(" (")))
				{
					try
					{
						// Player ( $8.51 USD ), trims off the currency
						string d = line.Substring(line.IndexOf("(")).Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "");
						line = line.Substring(0, line.IndexOf("(")) + d;

						string player = CommonFunctions.GetBetween(line, ": ", " ( ", false);
						if (player == "")
							player = CommonFunctions.GetBetween(line, ": ", " (", false);
						if (!Hand.Contains(player + " is sitting out") && !line.Contains("new player") && !line.Contains("All-in"))
						{
							int seatNumber = int.Parse(line.Substring(5, 2).Replace(":", ""));
							decimal stackSize = decimal.Parse(CommonFunctions.GetBetween(line, "(", ")", false).Replace("$", ""));
							if (stackSize == 0 && Hand.Contains(player + " has joined the table"))
								stackSize = hd.BigBlindAmount * 100;
							// For Seat entries the seat number goes in the third argument and the
							// stack, as a string, in the fourth, the slot other entries use for
							// cards.
							handLines.Add(new HandLine(player, "Seat", seatNumber, stackSize.ToString()));
							PlayerSeat ps = new PlayerSeat();
							ps.PlayerName = player;
							ps.StackSize = stackSize;
							decTourneyTotalStack = decTourneyTotalStack + ps.StackSize;
							ps.SeatNumber = seatNumber;
							PlayersAtSeats.Add(seatNumber, ps);
							// Now add to hash arrays
							playerStackSizes.Add(player, ps.StackSize);
							playerPutInThisStreet.Add(player, 0);
							playerPutInPreFlop.Add(player, 0);
						}
					}
					catch
					{
					}
					continue;
				}


				// ** Dealing Flop ** [ 2h, Ks, 4d ]
				if (line.StartsWith("** Dealing Flop ** "))
				{
					if (flop)												// Cannot deal flop two times, this hand history is broken/unable to be read/has lost data
					{
						hd.IsError = true;
						break;
					}

					// Street bookkeeping is identical: the finished street is copied if it had
					// chips and is then reset before the board cards are read.
					UpdateLastStreetBets(playerPutInThisStreet, playerPutInLastStreetWithAction);
					ZeroOutPlayerPutIn(playerPutInThisStreet);

					string card = CommonFunctions.GetBetween(line, "[", "]", true).Replace(" ", "").Replace(",", "");
					if (card == "" && Hand.Contains("Partouche Poker"))
					{
						card = lines[i + 1].Replace(" ", "").Replace(",", "");
						i++;
					}
					handLines.Add(new HandLine("", "DealingFlop", 0M, card));
					flop = true;
				}
				// "** Dealing Turn ** [ 5s ]"
				if (line.StartsWith("** Dealing Turn ** "))
				{
					if (turn)												// Cannot deal Turn two times, this hand history is broken/unable to be read/has lost data
					{
						hd.IsError = true;
						break;
					}

					UpdateLastStreetBets(playerPutInThisStreet, playerPutInLastStreetWithAction);
					ZeroOutPlayerPutIn(playerPutInThisStreet);

					// As in ProcessHand, bracketed turn cards keep their spaces and commas; only
					// the next-line fallback strips them.
					string card = CommonFunctions.GetBetween(line, "[", "]", true);
					if (card == "" && Hand.Contains("Partouche Poker"))
					{
						card = lines[i + 1].Replace(" ", "").Replace(",", "");
						i++;
					}
					handLines.Add(new HandLine("", "DealingTurn", 0M, card));
					turn = true;
				}
				// "** Dealing River ** [ Ts ]"
				if (line.StartsWith("** Dealing River ** "))
				{
					if (river)												// Cannot deal River two times, this hand history is broken/unable to be read/has lost data
					{
						hd.IsError = true;
						break;
					}
					UpdateLastStreetBets(playerPutInThisStreet, playerPutInLastStreetWithAction);
					ZeroOutPlayerPutIn(playerPutInThisStreet);

					string card = CommonFunctions.GetBetween(line, "[", "]", true);
					if (card == "" && Hand.Contains("Partouche Poker"))
					{
						card = lines[i + 1].Replace(" ", "").Replace(",", "");
						i++;
					}
					handLines.Add(new HandLine("", "DealingRiver", 0M, card));
					river = true;
				}
				// "Player folds"
				if (line.EndsWith(" folds.") || line.EndsWith(" folds"))
				{
					string player = line.Substring(0, line.IndexOf(" folds"));
					handLines.Add(new HandLine(player, "Folds", 0M, ""));
					continue;
				}
				if (line.IndexOf(" calls [") > 0 || line.IndexOf(" calls (") > 0)
				{
					try
					{
						// Brackets and parentheses are unified as before, and the call amount is
						// added to both the street and running totals.
						line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(" calls"));
						// "Player calls [ $0.50 ]", "Player calls [ $6 ] and is all-In"
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						handLines.Add(new HandLine(player, "Calls", amount, ""));
					}
					catch
					{
					}
					continue;
				}
				// "Player checks"
				if (line.IndexOf(" checks.") > 0 || line.EndsWith(" checks"))
				{
					string player = line.Substring(0, line.IndexOf(" checks"));
					handLines.Add(new HandLine(player, "Checks", 0M, ""));
					continue;
				}
				if (line.IndexOf(" raises [") > 0 || line.IndexOf(" raises (") > 0)
				{

					try
					{
						line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(" raises"));
						// "Player raises [ $0.50 ]"
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						handLines.Add(new HandLine(player, "Raises", amount, ""));
					}
					catch
					{
					}
					continue;

				}
				if (line.Contains(" raises ") && line.Contains(" to "))
				{

					try
					{
						line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(" raises"));
						// Player raises 5 to 10
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, " raises ", " to ", true).Replace("$", ""));
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						handLines.Add(new HandLine(player, "Raises", amount, ""));
					}
					catch
					{
					}
					continue;

				}

				if (line.IndexOf(" bets [") > 0 || line.IndexOf(" bets (") > 0)
				{
					try
					{
						line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "").Replace("(", "[").Replace(")", "]");
						string player;
						if (line.Contains(": "))
						{
							player = line.Substring(0, line.IndexOf(": "));
						}
						else
						{
							player = line.Substring(0, line.IndexOf(" bets"));
						}

						// "Player bets [ $0.50 ]"
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						handLines.Add(new HandLine(player, "Bets", amount, ""));
					}
					catch
					{
					}
					continue;

				}

				// Same classification as ProcessHand, also without a try/catch, so an unparsable
				// amount or unknown player leaves the method.
				if (line.Contains(" is all-in ") || line.IndexOf(" is all-In ") > 0 || line.IndexOf(" is all-In  ") > 0 || line.EndsWith(" is all-In.") || line.EndsWith(" is all-in."))
				{
					line = line.Replace("(", "[").Replace(")", "]");
					string player = line.Substring(0, line.IndexOf(" is all-"));
					// BET/RAISE/CALL?
					if (line.EndsWith(" is all-In.") || line.EndsWith(" is all-in."))
					{
						// The all-in amount is what is left of the player's stack
						decimal allinprice = 0;
						foreach (KeyValuePair<int, PlayerSeat> kvp in PlayersAtSeats)
						{
							if (kvp.Value.PlayerName == player)
							{
								allinprice = kvp.Value.StackSize - playerPutInPreFlop[player];
								break;
							}
						}
						line = line.Replace(" is all-In.", " is all-In [" + allinprice + "]");
						line = line.Replace(" is all-in.", " is all-In [" + allinprice + "]");
					}

					line = line.Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "");
					decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
					decimal highestBet = 0;
					foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
					{
						if (kvp.Value > highestBet) highestBet = kvp.Value;
					}
					if (highestBet == 0)
						handLines.Add(new HandLine(player, "Bets", amount, ""));
					else if (highestBet >= (amount + playerPutInThisStreet[player]))
						handLines.Add(new HandLine(player, "Calls", amount, ""));
					else
						handLines.Add(new HandLine(player, "Raises", amount, ""));

					playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
					playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
					continue;

				}

				if (line.Contains(" is all-in "))
				{
					continue;
				}

				// Pot wins feed arrPlayersInTourney and playerTotalWinnings exactly as in
				// ProcessHand.
				if (line.IndexOf(" wins ") > 0 && line.IndexOf(" from ") > 0)
				{
					try
					{
						string player = "";
						decimal amount = 0;
						if (line.IndexOf(" (") > 0 && line.IndexOf(") from ") > 0)
						{
							// Player wins $ 161.00 (66.56%) from main pot with 6s-8s-9d-Kh-Kd
							player = line.Substring(0, line.IndexOf(" wins"));
							amount = decimal.Parse(CommonFunctions.GetBetween(line.Replace("$", "").Replace(",", "").Replace(" USD", " ").Replace(" EURO", " ")
								.Replace(" EUR", " ").Replace(" chips", " "), " (", ") from", false));
						}
						else
						{
							// Player wins $ 3.38 from side pot#1 with 5c-8h-Jc-3d-6h
							player = line.Substring(0, line.IndexOf(" wins"));
							amount = decimal.Parse(CommonFunctions.GetBetween(line.Replace("$", "").Replace(",", "").Replace(" USD", " ").Replace(" EURO", " ")
								.Replace(" EUR", " ").Replace(" chips", " "), " wins ", " from", false));
						}
						handLines.Add(new HandLine(player, "Wins", amount, ""));

						if (hd.IsTourney)
							arrPlayersInTourney.Add(player);

						if (!playerTotalWinnings.ContainsKey(player))
							playerTotalWinnings.Add(player, 0);
						playerTotalWinnings[player] = playerTotalWinnings[player] + amount;
					}
					catch
					{
					}
					continue;
				}

				if (line.IndexOf(" shows [") > 0)
				{
					string player = line.Substring(0, line.IndexOf(" shows"));
					// Player shows [ Qc, 3c ]
					string card = CommonFunctions.GetBetween(line, "[", "]", true).Replace(" ", "").Replace(",", "");
					handLines.Add(new HandLine(player, "Shows", 0M, card));
					continue;
				}
				// "Player does not show cards"
				if (line.Contains(" does not show cards"))
				{
					string player = line.Substring(0, line.IndexOf(" does not show cards"));
					string card = CommonFunctions.GetBetween(line, "[", "]", true).Replace(" ", "").Replace(",", "");
					if (card != "")
						handLines.Add(new HandLine(player, "Mucks", 0M, card));
					continue;
				}
				if (line.IndexOf(" posts small blind ") > 0)
				{
					// Player: posts small blind [$0.02]
					try
					{
						line = line.Replace(" USD]", "]").Replace(" EURO]", "]").Replace(" EUR]", "]").Replace(" Chips]", "]").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(": posts")).Trim();
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						// A cash-game small-blind post replaces the header value unless it equals
						// the poster's whole stack.
						if (!hd.IsTourney)
							if (amount != playerStackSizes[player])
								hd.SmallBlindAmount = amount;
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						handLines.Add(new HandLine(player, "PostedSB", amount, ""));
						boolPosts = true;
					}
					catch
					{
					}
					continue;
				}

				if (line.IndexOf(" posts big blind ") > 0)
				{
					// Player: posts big blind [$0.05]
					string player;
					decimal amount;
					try
					{
						line = line.Replace(" USD]", "]").Replace(" EURO]", "]").Replace(" EUR]", "]").Replace(" Chips]", "]").Replace("(", "[").Replace(")", "]");
						player = line.Substring(0, line.IndexOf(": posts"));
						amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", "").Replace(",", ".").Trim());
						if (hd.BigBlindAmount < amount && !hd.IsTourney)
							if (amount != playerStackSizes[player])
								hd.BigBlindAmount = amount;
						// Unknown posters get a generated seat and a stack of 100 big blinds, as
						// in ProcessHand.
						if ((boolWePostedBB && player == lateJoiner) || !playerPutInPreFlop.ContainsKey(player)
							)
						{
							if (!playerPutInPreFlop.ContainsKey(player))
								try
								{
									int seat = GetAvailableSeatForLateJoiner(PlayersAtSeats);
									decimal stackSize = hd.BigBlindAmount * 100;
									// A generated seat uses the same argument layout as a normal
									// Seat entry: the seat number in the amount slot and the stack
									// string in the cards slot.
									handLines.Add(new HandLine(player, "Seat", seat, stackSize.ToString()));

									PlayerSeat ps = new PlayerSeat();
									ps.PlayerName = player;
									ps.StackSize = stackSize;
									decTourneyTotalStack = decTourneyTotalStack + ps.StackSize;
									ps.SeatNumber = seat;
									PlayersAtSeats.Add(ps.SeatNumber, ps);
									playerPutInThisStreet.Add(player, 0);
									playerPutInPreFlop.Add(player, 0);
								}
								catch
								{
								}
						}
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						if (boolBigBlindPosted)
						{
							handLines.Add(new HandLine(player, "PostedBlind", amount, ""));
						}
						else
						{
							handLines.Add(new HandLine(player, "PostedBB", amount, ""));
							boolBigBlindPosted = true;
						}
						boolPosts = true;
					}
					catch
					{
					}
					continue;
				}
				if (line.IndexOf(" posts both blinds ") > 0)
				{
					// Player: posts both blinds [45]

					try
					{
						line = line.Replace(" USD]", "]").Replace(" EURO]", "]").Replace(" EUR]", "]").Replace(" Chips]", "]").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(": posts"));
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", "").Replace(",", ".").Trim());
						// The post is split into a live big blind and a dead small blind only when
						// it equals their sum.
						if (amount == (hd.BigBlindAmount + hd.SmallBlindAmount))
							amount = hd.BigBlindAmount;
						if ((boolWePostedBB && player == lateJoiner) || !playerPutInPreFlop.ContainsKey(player)
							)
						{
							if (!playerPutInPreFlop.ContainsKey(player))
								try
								{
									int seat = GetAvailableSeatForLateJoiner(PlayersAtSeats);
									decimal stackSize = hd.BigBlindAmount * 100;
									handLines.Add(new HandLine(player, "Seat", seat, stackSize.ToString()));

									PlayerSeat ps = new PlayerSeat();
									ps.PlayerName = player;
									ps.StackSize = stackSize;
									decTourneyTotalStack = decTourneyTotalStack + ps.StackSize;
									ps.SeatNumber = seat;
									PlayersAtSeats.Add(ps.SeatNumber, ps);
									playerPutInThisStreet.Add(player, 0);
									playerPutInPreFlop.Add(player, 0);
								}
								catch
								{
								}
						}
						playerPutInThisStreet[player] = playerPutInThisStreet[player] + amount;
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + (amount + hd.SmallBlindAmount);
						handLines.Add(new HandLine(player, "PostedBlind", amount, ""));
						handLines.Add(new HandLine(player, "PostedDead", hd.SmallBlindAmount, ""));
						boolPosts = true;
					}
					catch
					{
					}
					continue;
				}
				// Player: posts ante [2]
				if (line.Replace(" the", "").ToLower().IndexOf(" posts ante ") > 0)
				{
					try
					{
						line = line.Replace(" USD]", "]").Replace(" EURO]", "]").Replace(" EUR]", "]").Replace(" Chips]", "]").Replace("(", "[").Replace(")", "]");
						string player = line.Substring(0, line.IndexOf(": posts")).Trim();
						decimal amount = decimal.Parse(CommonFunctions.GetBetween(line, "[", "]", true).Replace("$", ""));
						// As before, an ante counts toward the running total only and not toward
						// the street.
						playerPutInPreFlop[player] = playerPutInPreFlop[player] + amount;
						handLines.Add(new HandLine(player, "PostedAnte", amount, ""));
						if (hd.Ante < amount)
							hd.Ante = amount;
						boolPosts = true;
					}
					catch
					{
					}
					continue;
				}
				if (line.Contains("There is no Small Blind in this hand"))
				{
					boolNoSB = true;
					continue;
				}

				if (line.StartsWith("Total number of players :"))
				{
					continue;
				}

				if (line.Contains(" does not show cards"))
				{
					continue;
				}
				else if (line.Contains("You have options at "))
				{
					continue;
				}
				else if (line.Contains("has been reconnected and has"))
				{
					continue;
				}
				else if (line.Contains("has disconnected and has"))
				{
					continue;
				}
				else if (line.EndsWith("has left the table"))
				{
					continue;
				}
				else if (line.Contains("could not respond in time"))
				{
					continue;
				}
				else if (line.EndsWith("did not respond in time"))
				{
					continue;
				}
				else if (line == "")
				{
					continue;
				}
				else if (line.StartsWith("The time at which hand ended"))
				{
					continue;
				}
				else if (line.StartsWith("Game ") && line.EndsWith(" starts."))
				{
					continue;
				}
				else if (line == "Table Closed\n")
				{
					break;
				}

				if (line.StartsWith("#Game No :"))
				{
					continue;
				}
				else if (line.StartsWith("Congratulations,"))
				{
					try
					{
						string player = CommonFunctions.GetBetween(line, "Congratulations,", "! You", false);
						handLines.Add(new HandLine(player, "TourneyFinished", 1M, ""));
						// Get Winnings Details?
						if (line.Contains("$"))
						{
							int start = line.LastIndexOf("$") + 1;
							int end = line.IndexOf(".", start);
							string s = line.Substring(start, end - start);
							decimal amount = decimal.Parse(s);
							// Unlike ProcessHand, the amount is stored as a decimal without "0.00"
							// formatting; the same "$ 50.25." text still yields 50.
							handLines.Add(new HandLine(player, "TourneyWinnings", amount, ""));
							winner = true;
						}
					}
					catch
					{
					}
					continue;
				}
				else if (line.Contains(" finished in "))
				{
					// Player X finished in fifth position.  You have won $ 4.25.
					// Player X finished in eighth position.  No winnings this time. Better luck in the next tournament!
					try
					{
						string player = line.Substring(0, line.IndexOf(" finished in"));
						if (player.StartsWith("Player "))
							player = player.Substring(7);

						// Finish Position
						int spaceIndex = line.IndexOf(" finished in ") + 13;
						int position = 0;
						// The finish position parsing and the winnings extraction repeat
						// ProcessHand's rules, including the 25-character limit on the "$" amount.
						if (line.Substring(spaceIndex).Contains(" place"))
							position = line.IndexOf(" place", spaceIndex);
						else
							position = line.LastIndexOf(".");
						string s = line.Substring(spaceIndex, position - spaceIndex);
						s = s.Replace(".", "");
						int intPosition = 0;
						int.TryParse(s, out intPosition);
						if (s == "tenth" || s == "10")
							intPosition = 10;
						else if (s == "ninth" || s == "9")
							intPosition = 9;
						else if (s == "eighth" || s == "8")
							intPosition = 8;
						else if (s == "seventh" || s == "7")
							intPosition = 7;
						else if (s == "sixth" || s == "6")
							intPosition = 6;
						else if (s == "fifth" || s == "5")
							intPosition = 5;
						else if (s == "fourth" || s == "4")
							intPosition = 4;
						else if (s == "third" || s == "3")
							intPosition = 3;
						else if (s == "second" || s == "2")
							intPosition = 2;
						else if (s == "first" || s == "1")
							intPosition = 1;

						if (intPosition != 0)
							handLines.Add(new HandLine(player, "TourneyFinished", intPosition, ""));

						// More than ten finishers means a multi-table tourney
						if (intPosition > 10)
						{
							hd.TourneyTables = 3;
							if (hd.TourneySize < intPosition)
								hd.TourneySize = intPosition;
						}

						// tourney winnings
						decimal winnings = 0;
						if (line.Substring(position).Contains("$"))
						{
							spaceIndex = line.IndexOf("$", position) + 1;
							position = line.LastIndexOf(".");
							if (position == -1 || position - spaceIndex > 25)
							{
								position = line.IndexOf("\n", spaceIndex);
								if (position == -1)
									position = line.Length - 1;

							}
							s = line.Substring(spaceIndex, position - spaceIndex).Replace(" USD", "").Replace(" EURO", "").Replace(" EUR", "").Replace(" Chips", "");
							winnings = decimal.Parse(s);
						}
						// As in ProcessHand, this entry is added even when no "$" amount was
						// found, with 0.
						handLines.Add(new HandLine(player, "TourneyWinnings", winnings, ""));

						if (intPosition == 1)
							winner = true;

						if (intPosition == 2)
							boolTourneyWinDetails = true;
					}
					catch
					{
					}
					continue;
				}
			}

			// The final street is committed before the uncalled-bet comparison.
			UpdateLastStreetBets(playerPutInThisStreet, playerPutInLastStreetWithAction);

			// Return the uncalled part of the largest bet
			KeyValuePair<string, decimal> player1 = new KeyValuePair<string, decimal>(null, 0);
			KeyValuePair<string, decimal> player2 = new KeyValuePair<string, decimal>(null, 0);
			// Largest versus second-largest total on the last street with action; a difference
			// becomes a Returned entry and counts as winnings.
			foreach (KeyValuePair<string, decimal> kvp in playerPutInLastStreetWithAction)
			{
				if (kvp.Value > player1.Value)
				{
					player2 = player1;			// move player 1 to player 2
					player1 = kvp;
				}
				else if (kvp.Value == player1.Value)
					player2 = kvp;
				else if (kvp.Value > player2.Value)
					player2 = kvp;
			}

			if (player1.Value > player2.Value)
			{
				decimal amountReturned = player1.Value - player2.Value;
				handLines.Add(new HandLine(player1.Key, "Returned", amountReturned, ""));
				playerPutInThisStreet[player1.Key] = playerPutInThisStreet[player1.Key] - amountReturned;
				playerPutInPreFlop[player1.Key] = playerPutInPreFlop[player1.Key] - amountReturned;
				if (!playerTotalWinnings.ContainsKey(player1.Key))
					playerTotalWinnings.Add(player1.Key, 0);
				playerTotalWinnings[player1.Key] = playerTotalWinnings[player1.Key] + amountReturned;
			}

			// Second place is known but no winner yet: the first pot winner takes the tourney
			if (boolTourneyWinDetails && !winner)
			{
				if (arrPlayersInTourney.Count > 0)
				{
					// The first recorded pot winner is taken as tournament winner, with the same
					// stack-total prize rules as ProcessHand.
					string tourneyWinner = arrPlayersInTourney[0];
					handLines.Add(new HandLine(tourneyWinner, "TourneyFinished", 1M, ""));
					if (decTourneyTotalStack == 8000 || decTourneyTotalStack == 20000)
						handLines.Add(new HandLine(tourneyWinner, "TourneyWinnings", hd.TourneyBuyin * 5, ""));
					else if (decTourneyTotalStack == 12000)
					{
						if (Hand.Contains("and won $" + (hd.TourneyBuyin * 2.4M).ToString("0")))
							handLines.Add(new HandLine(tourneyWinner, "TourneyWinnings", hd.TourneyBuyin * 3.6M, ""));
						else
							handLines.Add(new HandLine(tourneyWinner, "TourneyWinnings", hd.TourneyBuyin * 3.9M, ""));
					}
					else if (decTourneyTotalStack == 4000)
						handLines.Add(new HandLine(tourneyWinner, "TourneyWinnings", hd.TourneyBuyin * 2, ""));
				}
			}

			// Tourney size and tables
			if (hd.IsTourney)
			{
				if (hd.TourneyTables == 0)
					hd.TourneyTables = 1;

				if (hd.TableName.Contains("speed"))
					hd.TourneySpeed = 1;
				else
					hd.TourneySpeed = 2;

				// Tourney Has One Table
				if (decTourneyTotalStack == 8000)
				{
					hd.TourneySize = 10;
					hd.TourneyTables = 1;
				}
				else if (System.Convert.ToInt16(decTourneyTotalStack / 2000) > hd.TourneySize && hd.TourneyType != "300K Guaranteed")
				{
					hd.TourneySize = System.Convert.ToInt16(decTourneyTotalStack / 2000);
					if (hd.TourneySize > 20)
						hd.TourneyTables = 3;
					else if (hd.TourneySize > 10)
						hd.TourneyTables = 2;
				}
			}

			if (hd.TourneyType == "Double or Nothing")
			{
				// Same double-or-nothing rule: players without a calculated finish get first place
				// and twice the buy-in.
				Dictionary<string, int> Finishes = CommonFunctions.GetCalculatedFinishes(playerStackSizes, playerPutInPreFlop, playerTotalWinnings);
				if (Finishes.Count > 0)
				{
					if (Finishes.ContainsValue((hd.TourneySize / 2) + 1))
					{
						// Every player without a calculated finish is among the winners
						foreach (KeyValuePair<string, decimal> kvp in playerStackSizes)
						{
							if (!Finishes.ContainsKey(kvp.Key))
							{
								handLines.Add(new HandLine(kvp.Key, "TourneyFinished", 1M, ""));
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", (hd.TourneyBuyin * 2), ""));
							}
						}
					}
				}
			}

			// A hand where only one player put money in is skipped
			int playersWithMoneyIn = 0;
			// A hand where exactly one player has chips in is skipped; handLines still holds the
			// entries already added.
			foreach (KeyValuePair<string, decimal> kvp in playerPutInPreFlop)
			{
				if (kvp.Value > 0)
				{
					playersWithMoneyIn = playersWithMoneyIn + 1;
					if (playersWithMoneyIn > 1)
						break;
				}
			}
			if (playersWithMoneyIn == 1)
				return "SKIP_HAND";

			if (hd.BigBlindAmount == 0 || hd.GameNumber == "")
				hd.IsError = true;

			if (hd.IsError)
			{
				// Something went wrong, don't put this hand in the database
				return "";
			}
			else
			{


				try
				{
					// Max seats and sub-site defaults match ProcessHand, since the section builder
					// receives hd with these values.
					if (hd.MaxTableSeats == 0)
					{
						if (playerPutInPreFlop.Count <= 2)
							hd.MaxTableSeats = 2;
						else if (playerPutInPreFlop.Count <= 6)
							hd.MaxTableSeats = 6;
						else
							hd.MaxTableSeats = 10;
					}

					if (hd.SubSite == SubSiteType.Unknown)
					{
						if (Configuration.DefaultSubSiteEverleaf != SubSiteType.DotCom &&
							hd.Currency != CurrencyType.Currency_USD)
							hd.SubSite = Configuration.DefaultSubSiteEverleaf;
						else
							hd.SubSite = SubSiteType.DotCom;
					}


					int totalAddedBySite = 0;
					// totalAddedBySite stays 0 here. handDetailSection is passed by ref, so the
					// builder may replace the object the caller receives.
					IxreTro.Hand.ToHandDetailsSection(hd, ref handDetailSection, totalAddedBySite);
					// The returned string signals that the results are in the out parameters
					// rather than in XML text.
					return "Parser_Version_2";
				}
				catch
				{
					return "";
				}
			}
		}
	}
}
