/*
 * Converts hand histories from one poker site into a common form, from three source formats: an
 * XML-based DAT export, a '** Game ID' text log and a fast-table 'Game #' log. ProcessHand and
 * ProcessHandVersion2 pick a parser by looking for the DAT marker. Each parser walks the lines in
 * order, keeping per-player dictionaries of chips put in on the street and in the hand, and
 * ZeroOutPlayerPutIn clears the street amounts at each new board card. Payouts are checked against
 * the total wagered before they are written. The first versions emit a HandDetails XML document
 * with raw DetailLine children; the Version2 methods fill a HandLine list and a HandDetailSection
 * and return 'Parser_Version_2'. Status strings such as '', 'INVALID_GAME', 'SKIP_HAND' and
 * 'Parsing Error' take the place of a result when a hand is rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

namespace IxreTro
{
	/// <summary>
	/// Every member except the empty constructor is static and keeps no state between calls,
	/// because each parse builds its own dictionaries and its own StringBuilder or HandLine list.
	/// Every parse method does set the calling thread's culture and leaves it changed.
	/// </summary>
	public class PrimaImporter
	{
		/// <summary>
		/// Fixed site label. The parse methods assign the same literal to HandDetails.SiteName
		/// directly instead of reading this property.
		/// </summary>
		public static string SiteName
		{
			get
			{
				return "Prima";
			}
		}

		public static int SiteID
		{
			get { return 3; }
		}

		public static string SiteShortName
		{
			get { return "PRM"; }
		}

		/// <summary>
		/// Two header markers joined by a double pipe: the start of a '** Game ID' text log and the
		/// start of a fast-table 'Game #' log. GetGameNumber tests for the same literals, so
		/// changing one place alone would make them disagree.
		/// </summary>
		public static string HandSplitText
		{
			get
			{
				return "** Game ID||Fast Poker Game #";
			}
		}

        /// <summary>
        /// Always returns a line feed, whatever the hand holds. The callers replace every CRLF with
        /// LF before splitting, so a single LF is the only separator left.
        /// </summary>
        private static string GetLineBreak(string TheHand)
        {
            return "\n";
        }

        /// <summary>
        /// Escapes text for a double-quoted attribute in the hand-built DetailLine XML. The
        /// ampersand must be replaced first, or the '&amp;quot;' and '&amp;lt;' just added would
        /// become '&amp;amp;quot;' and '&amp;amp;lt;'. Example: A&amp;"B becomes
        /// A&amp;amp;&amp;quot;B. Only these three characters change.
        /// </summary>
        private static string EscapeAttribute(string Text)
        {
            return Text.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
        }

        /// <summary>
        /// Turns one text-log card token into a two-character code. The token has already had its
        /// spaces and the word 'of' removed. Short tokens pass straight through with 10 rewritten
        /// to T, so '10h' gives 'Th' and 'Kd' stays 'Kd'. Long tokens split into a rank and a suit
        /// word, so 'QueenDiamonds' gives 'Qd' and '7Clubs' gives '7c'. A token with none of the
        /// four suit words leaves rank and suit empty and yields an empty string.
        /// </summary>
        private static string GetThisCard(string C)
        {
            // The length test runs after the 10-to-T rewrite, so the three-character '10s'
            // qualifies as short. A word token such as 'AceSpades' stays long and falls to the
            // else branch.
            if (C.Replace("10", "T").Length == 2) 
				return C.Replace("10","T");
			else
			{
				string CardResult = "";
				string Suit = "";
				string Value = "";
				// Each suit word is tested as a suffix and then removed with Replace, which leaves
				// the rank part. The lowercase suit letter is the first letter of that word.
				if (C.EndsWith("Hearts"))
				{
					Value = C.Replace("Hearts", "");
					Suit = "h";
				}
				else if (C.EndsWith("Diamonds"))
				{
					Value = C.Replace("Diamonds", "");
                    Suit = "d";
				}
				else if (C.EndsWith("Clubs"))
				{
					Value = C.Replace("Clubs", "");
					Suit = "c";
				}
				else if (C.EndsWith("Spades"))
				{
					Value = C.Replace("Spades", "");
					Suit = "s";
				}
				// Face ranks and '10' map to single letters. Ranks 2 to 9 are already one digit
				// and stay as they are. Any other rank word passes through unchanged and gives a
				// code longer than two characters.
				if (Value == "Ace") Value = "A";
				else if (Value == "King") Value = "K";
				else if (Value == "Queen") Value = "Q";
				else if (Value == "Jack") Value = "J";
				else if (Value == "10") Value = "T";
				CardResult = Value+Suit;
				return CardResult;
			}
        }

		/// <summary>
		/// Extracts the game number without a full parse, choosing the rule by format. DAT hands
		/// first try the id attribute that follows another attribute, then the one straight after
		/// '&lt;Game'; both patterns end at the next space, not at the closing quote. Fast-table
		/// hands take the text between 'Game #' and the first colon with hyphens removed, so
		/// '12-345:' gives '12345'. Anything else is read as a text log and takes the word after
		/// '** Game ID '.
		/// </summary>
		public static string GetGameNumber(string Hand, string Filename)
		{
			if (Hand.Contains("PRIMA.DAT"))
			{
                // The second pattern is tried only when the first gives an empty result.
                string Result = CommonFunctions.GetBetween(Hand, "\" id=\"", " ", false);
                if (Result == "") Result = CommonFunctions.GetBetween(Hand, "<Game id=\"", " ", false);
				return Result;
			}
            else if (Hand.Contains("Fast Poker Game #"))
                return CommonFunctions.GetBetween(Hand, "Fast Poker Game #", ":", false).Replace("-", "");
			else return CommonFunctions.GetBetween(Hand, "** Game ID ", " ", false);
		}

		/// <summary>
		/// Entry point for a first attempt, where wager values are read as chips added. The full
		/// overload may call itself once more with the flag set.
		/// </summary>
		private static string ProcessPrimaDatHand(string Hand, string Filename)
		{
			return ProcessPrimaDatHand(Hand, Filename, false);
		}

		/// <summary>
		/// Parses one DAT hand in two passes over its lines. The first pass reads seat lines up to
		/// the first dealt card or action, to learn starting stacks, balance changes and the
		/// tourney chip total. The second pass builds DetailLine text for seats, posts, actions,
		/// board cards and shown cards, tracking chips per street and per hand. Payouts are then
		/// checked against the wagers. A failed balance check reruns the parse with
		/// ForceOldWagerMethod. Tourney finishes are added last, and the text is wrapped in a
		/// HandDetails document.
		/// </summary>
		private static string ProcessPrimaDatHand(string Hand, string Filename, bool ForceOldWagerMethod)
		{
            // Changes the culture of the whole calling thread, not just this method, so
            // Decimal.Parse and ToString use a period as the decimal mark. The culture is not
            // restored on return.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            System.Text.StringBuilder SB = new System.Text.StringBuilder();
			HandDetails TheHandDetails = new HandDetails();
			TheHandDetails.SiteName = "Prima";
			// Set by any AllIn line. It gates the returned-chip deduction after the second pass.
			bool FirstLine = false;
			// Cleared by the flop, turn or river. While it is true, a Bet line is written as a
			// raise and a payout may use the preflop fallback.
			bool PreFlop = true;
			// Running sum of the payouts accepted into the output. It is compared with WagersTotal
			// so payouts never exceed what was put in, and a zero total triggers the retry.
			decimal PotTotal = 0;
			// Sum of every blind, ante, post and wager read in the second pass.
			decimal WagersTotal = 0;
			// The first small blind line is the real blind; any later one in the same hand is
			// written as a dead post.
			bool SmallBlind = false;
			// Sum of the starting balances from the first pass. Divided by 1500 it gives an
			// estimate of how many players began the tourney.
			decimal TourneyPot = 0; // Used for finding tourney finishes

			// Finding the calculated finishing places of each player in a tourney
			Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
			// Chips each alias has put in across the whole hand. Together with the starting stacks
			// and TotalWinnings, it feeds both the balance check and GetCalculatedFinishes.
			Dictionary<string, decimal> PlayerPutInThisHand = new Dictionary<string, decimal>();
			// Chips each alias has put in on the current street. ZeroOutPlayerPutIn clears it at
			// each new board card, and the all-in classifier and the old wager method read it.
			Dictionary<string, decimal> PlayerPutInThisStreet = new Dictionary<string, decimal>();
			// Starting stack per alias from the first pass, including the substitute stack for
			// seats whose balance was zero.
			Dictionary<string, decimal> PlayerFiguredStackAmounts = new Dictionary<string, decimal>();
			// Accepted payouts per alias, summed across pots.
			Dictionary<string, decimal> TotalWinnings = new Dictionary<string, decimal>();
			// Filled only for aliases whose seat line has both a balance and an endbalance above
			// zero, with endbalance minus balance. After the payouts are known, each entry gains
			// the alias's put-in and loses its winnings. A correctly read hand brings every entry
			// to zero.
			Dictionary<string, decimal> PlayerSpecialBalances = new Dictionary<string, decimal>();
			// Payouts in the order the pot lines and returned-money lines appear. It is a list
			// because one alias can win several pots.
			List<KeyValuePair<string, decimal>> PlayerWinnings = new List<KeyValuePair<string, decimal>>();
			// Chips given back to a player. A MoneyReturned line sets it; when there is none, the
			// amount is worked out from the put-in totals.
			decimal TotalReturned = 0;
			// Set only when a posted-to-play amount is neither the small blind nor small plus big
			// blind. It enables the payout fallbacks that subtract the small blind.
			bool DidAllIn = false;
			// Stays true unless the header starts with '<Game hhversion'. Only while it is true
			// does the zero-pot and balance check run and the retry happen.
			bool VersionTwoParser = true;
			// End tourney finishing places

			Hand = Hand.Replace("\r\n", "\n");

			TheHandDetails.Currency = CurrencyType.Currency_USD;

			// When the hand carries an extended table name, the tablename attribute is rewritten
			// to it before splitting, so the header parse below sees the longer name. The new
			// value is everything after 'ExtendedTableName: ' to the end of the text. Any
			// exception leaves the hand as it was.
			if (Hand.Contains("ExtendedTableName"))
			{
				try
				{
					string Find = "tablename=\"" + CommonFunctions.GetBetween(Hand, " tablename=\"", "\"", false) + "\"";
					string Replace = ("tablename=\"" + CommonFunctions.GetBetween(Hand, "ExtendedTableName: ", "", false) + "\"").Trim();
					Hand = Hand.Replace(Find, Replace);

				}
				catch { }
			}

			string TheLineBreak = GetLineBreak(Hand);
			// Blank lines are dropped, so the lookahead that reads card lines at i+1 to i+4 counts
			// only lines with text.
			string[] Lines = Hand.Split(new String[]{"\n"},StringSplitOptions.RemoveEmptyEntries);
			if (Lines.Length <= 0)
			{
				return "";
			}

			// First pass, reading seat data only. It stops at the first dealt card or action, so
			// everything after that point is left to the second pass.
			for (int i = 0; i < Lines.Length; i++)
			{
				string Line = Lines[i];
				if (Line.Contains("<Seat num="))
				{
					try
					{
						string Name = CommonFunctions.GetBetween(Line, "alias=\"", "\"", false);
						// A seat line needs a numeric num and a parsable balance. If either fails,
						// the outer catch skips the seat and that alias is left out of every
						// dictionary.
						int Seat = Int32.Parse(CommonFunctions.GetBetween(Line, "num=\"", "\"", false));
						if (Line.Contains("dealer=\"true\"")) TheHandDetails.ButtonSeat = Seat;
						// MaxTableSeats holds the highest seat number seen for now. It is rounded
						// up to a table size after the pass.
						if (Seat > TheHandDetails.MaxTableSeats) TheHandDetails.MaxTableSeats = Seat;
						decimal Amount = System.Decimal.Parse(CommonFunctions.GetBetween(Line, "balance=\"", "\"", false));
						try
						{
							decimal Amount2 = 0.0M;
							// TryParse leaves Amount2 at zero when there is no endbalance, so only
							// seats with both values reach either branch below.
							Decimal.TryParse(CommonFunctions.GetBetween(Line, "endbalance=\"", "\"", false), out Amount2);
							// Handling for a username change or rebuys during a bust-out quick play tourney.
							if (Amount == 0 && Amount2 > 0)
							{
								string Blinds = CommonFunctions.GetBetween(Hand, "stakes=\"", "\"", false);
								// The stakes attribute holds 'small|big', and the substitute stack
								// is 1000 big blinds, so '10|20' gives 20000. Subtracting it here
								// cancels the addition made after the seat is stored, so this seat
								// adds nothing to TourneyPot.
								Amount = 1000 * Decimal.Parse(Blinds.Split('|')[1]);
								TourneyPot -= Amount;
							}
							else if (Amount2 > 0 && Amount > 0)
							{
								// A second seat with the same alias makes Add throw. The inner
								// catch swallows that, and the seat is still stored below.
								PlayerSpecialBalances.Add(Name, Amount2 - Amount);
							}
						}
						catch { }

						// Adding some extra amounts for Tourney Finishing calculations
						PlayerSeat player = new PlayerSeat();
						player.PlayerName = Name;
						player.StackSize = Amount;
						player.SeatNumber = Seat;

						// PlayersAtSeats is keyed by seat number and the other dictionaries by
						// alias. A repeat of either makes Add throw into the outer catch.
						PlayersAtSeats.Add(Seat, player);
						PlayerFiguredStackAmounts.Add(Name, player.StackSize);
						PlayerPutInThisStreet.Add(Name, new decimal(0.0));
						PlayerPutInThisHand.Add(Name, new decimal(0.0));
						TourneyPot += Amount;
					}
					catch (Exception ex) { }
				}
				else if (
					Line.Contains("type=\"SmallBlind\"")
					|| Line.Contains("type=\"BigBlind\"")
					|| Line.Contains("type=\"PostedToPlay\"")
					|| Line.Contains("type=\"Ante\"")
					)
				{
					try
					{
						string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
						decimal Amount = System.Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
					} catch {}
				}
				else if (
					Line.Contains("type=\"DealCards\"")
					|| Line.Contains("type=\"Fold\"")
					|| Line.Contains("type=\"Call\"")
					|| Line.Contains("type=\"Raise\"")
					|| Line.Contains("type=\"Bet\"")
					)
				{
					// The first dealt card or action ends the seat-reading pass.
					break;
				}
			}

			// Determining the game type
			if (TheHandDetails.MaxTableSeats <= 2) TheHandDetails.MaxTableSeats = 2;
			else if (TheHandDetails.MaxTableSeats <= 6) TheHandDetails.MaxTableSeats = 6;
			else if (TheHandDetails.MaxTableSeats <= 9) TheHandDetails.MaxTableSeats = 9;
			else TheHandDetails.MaxTableSeats = 10;

			// By now the highest seat has been rounded up to a table size of 2, 6, 9 or 10: seat 5
			// gives 6, and no seats gives 2. PlayersAtSeats is then emptied so the second pass
			// rebuilds it from its own seat lines. An action line for a seat not yet rebuilt fails
			// its lookup.
			PlayersAtSeats = new Dictionary<int,PlayerSeat>();
			// Set by the Win marker. After it, every line with a pot attribute is read as a payout
			// to the seat named in its num attribute.
			bool DidWin = false;

			for (int i = 0; i < Lines.Length; i++)
			{
				string Line = Lines[i];
				string NextLine = "";
				if (i + 1 < Lines.Length) NextLine = Lines[i + 1];
				// Strips the 17-character marker that can come before the header, so the
				// StartsWith tests below still match.
				if (Line.StartsWith("----PRIMA.DAT----")) Line = Line.Substring(17);
				if (Line.StartsWith("<Game id") || Line.StartsWith("<Game hhversion"))
				{
					try
					{
						// The hhversion header puts the id after another attribute. It also turns
						// off the balance check and retry for this hand.
						if (Line.StartsWith("<Game hhversion"))
						{
							TheHandDetails.GameNumber = CommonFunctions.GetBetween(Line, "\" id=\"", "\"", false);
							VersionTwoParser = false;
						}
						else TheHandDetails.GameNumber = CommonFunctions.GetBetween(Line, "<Game id=\"", "\"", false);
						// An unknown limit or game name ends the parse at once with INVALID_GAME.
						// The card-count checks further down depend on the game being set.
						if (Line.Contains("betlimit=\"No Limit\"") || Line.Contains("betlimit=\"NL\"")) TheHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
						else if (Line.Contains("betlimit=\"Pot Limit\"") || Line.Contains("betlimit=\"PL\"")) TheHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
						else if (Line.Contains("betlimit=\"Fixed Limit\"") || Line.Contains("betlimit=\"KL\"") || Line.Contains("betlimit=\"FL\"") || Line.Contains("betlimit=\"Fixed\"")) TheHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;
						else return "INVALID_GAME";

                        // 'Omaha H/L' must be tested before plain 'Omaha', because 'Omaha' also
                        // matches hi-lo headers.
                        if (Line.Contains("Hold &apos;em") || Line.Contains("Hold&apos;em") || Line.Contains("Hold 'em") || Line.Contains("Hold'em")) TheHandDetails.ThePokerGame = PokerGame.TexasHoldem;
						else if (Line.Contains("Omaha H/L")) TheHandDetails.ThePokerGame = PokerGame.OmahaHiLo;
						else if (Line.Contains("Omaha")) TheHandDetails.ThePokerGame = PokerGame.Omaha;
						else return "INVALID_GAME";

						// A tourney hand takes the first bracketed text in the header as its
						// tourney number. Buy-in and fee come from Configuration, with the buy-in
						// being total minus rake. Speed 2 and one table are starting values that
						// later steps may change.
						if (Line.Contains("tabletype=\"MTT\"") || Line.Contains("tabletype=\"STT\"")) // Tourney hand
						{
							TheHandDetails.TourneyNumber = CommonFunctions.GetBetween(Line, "[", "]", false);
							TheHandDetails.IsTourney = true;
							TheHandDetails.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin - Configuration.DefaultTourneyRake;
							TheHandDetails.TourneyEntryFee = Configuration.DefaultTourneyRake;
							TheHandDetails.TourneyTables = 1;
							TheHandDetails.TourneySpeed = 2;
						}
						else
						{
							TheHandDetails.IsTourney = false;
							TheHandDetails.TourneyBuyin = 0;
							TheHandDetails.TourneyEntryFee = 0;
							TheHandDetails.TourneyNumber = "";
						}
						// Stakes come as 'small|big'. Fixed-limit stakes are halved, so '2|4'
						// records blinds of 1 and 2; other limits are kept as written. A missing
						// bar makes blinds[1] throw, which marks the hand as an error.
						string[] blinds = CommonFunctions.GetBetween(Line, "stakes=\"", "\"", false).Split('|');
						if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
						{
							TheHandDetails.SmallBlindAmount = (Decimal.Parse(blinds[0])) / 2;
							TheHandDetails.BigBlindAmount = (Decimal.Parse(blinds[1])) / 2;
						}
						else
						{
							TheHandDetails.SmallBlindAmount = (Decimal.Parse(blinds[0]));
							TheHandDetails.BigBlindAmount = (Decimal.Parse(blinds[1]));
						}

                        string HandDate = "";
                        HandDate = CommonFunctions.GetBetween(Line, "date=\"", "\"", false).Trim(); // "2018-12-01 09:00:02";
 						// GetStartDateFromPrimaString expects 'yyyy-MM-dd HH:mm:ss' and throws on
 						// anything else, which the catch turns into IsError.
 						TheHandDetails.HandDate = GetStartDateFromPrimaString(HandDate);

                        // Fixed substrings in the header pick pounds or euros. Without either, the
                        // currency stays dollars from the default set earlier.
                        if (Line.Contains("owA=")) TheHandDetails.Currency = CurrencyType.Currency_GBP;
                        else if (Line.Contains("rCA=") || Line.Contains("IACsIA==")) TheHandDetails.Currency = CurrencyType.Currency_Euro;

                        TheHandDetails.IsRealMoney = (Line.Contains("realmoney=\"true\""));
						// Hands that are not real money are rejected outright.
						if (!TheHandDetails.IsRealMoney) return "INVALID_GAME";

						if (TheHandDetails.IsTourney)
						{
							// Tourney table names lose every bracketed part before FixTableName,
							// so 'Table [12] [B]' becomes 'Table  '. An opening bracket with no
							// closing one makes Remove throw, and the catch falls back to the
							// whole attribute. Multi-table tourneys instead keep only the text
							// inside the first brackets.
							try
							{
								TheHandDetails.TableName = CommonFunctions.GetBetween(Line, " tablename=\"", "\"", false);
								while (TheHandDetails.TableName.Contains("["))
								{
									int posOne = TheHandDetails.TableName.IndexOf("[");
									int posTwo = TheHandDetails.TableName.IndexOf("]", posOne);
									TheHandDetails.TableName = TheHandDetails.TableName.Remove(posOne, posTwo - posOne + 1);
								}
								TheHandDetails.TableName = CommonFunctions.FixTableName(TheHandDetails.TableName);
								if (Line.Contains("Multi Table"))
								{
									TheHandDetails.TableName = CommonFunctions.GetBetween(Line, " tablename=\"", "\"", false);
									TheHandDetails.TableName = CommonFunctions.GetBetween(TheHandDetails.TableName, "[", "]", false);
								}

							}
							catch
							{
								TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(Line, " tablename=\"", "\"", false));
							}
						}
						else
						{
							// Cash tables cut the name at ' [' when that text appears anywhere in
							// the header line; otherwise they take the whole attribute.
							if (Line.Contains(" ["))
								TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(Line, " tablename=\"", " [", false));
							else
								TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(Line, " tablename=\"", "\"", false));
							// Tables whose name starts with this fixed prefix are recorded with
							// the Zoom game type that matches the limit, with no-limit as the
							// catch-all.
							if (TheHandDetails.TableName.StartsWith("Blaze"))
							{
								if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem) TheHandDetails.ThePokerGameType = PokerGameType.ZoomLIMHoldem;
								else if (TheHandDetails.ThePokerGameType == PokerGameType.PLHoldem) TheHandDetails.ThePokerGameType = PokerGameType.ZoomPLHoldem;
								else TheHandDetails.ThePokerGameType = PokerGameType.ZoomNLHoldem;
							}
						}

						// Double-up tables are flagged so finishing places get the
						// double-or-nothing payout below. The test runs for cash tables too, but
						// only tourney hands use the flag.
						if (TheHandDetails.TableName.StartsWith("Double Up") || TheHandDetails.TableName.Contains(" DU "))
							TheHandDetails.TourneyType = "Double or Nothing";

						// 'Super Turbo' is tested first because it also contains 'Turbo'. Speeds 3
						// and 1 replace the default of 2.
						if (TheHandDetails.TableName.Contains("Super Turbo"))
							TheHandDetails.TourneySpeed = 3;
						else if (TheHandDetails.TableName.Contains("Turbo"))
							TheHandDetails.TourneySpeed = 1;
					}
					catch (Exception ex){
						// Any exception while reading the header marks the hand as an error.
						// Parsing continues, but the method then returns 'Parsing Error' instead
						// of XML.
						TheHandDetails.IsError = true;
					}
				}
				else if (Line.Contains("type=\"DealCards\""))
				{
					try
					{
						// Hole cards follow as separate card lines. The line at i+1 is read only
						// if it is a card line; the one at i+2 is always read; Omaha variants also
						// read i+3 and i+4 when they exist. Hold'em must give 4 characters and
						// Omaha 8. Any other non-empty result rejects the whole hand with an empty
						// string, as does a card value GetCardString cannot read.
						string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
						string CardString = "";
						if (NextLine.Contains("<Card value"))
							CardString += GetCardString(NextLine);

						string xLine = "";
						if ((i + 2) < Lines.Length)
						{
							xLine = Lines[i + 2];
							CardString += GetCardString(xLine);
						}

						if ((i + 4) < Lines.Length && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
						{
							xLine = Lines[i + 3];
							CardString += GetCardString(xLine);
							xLine = Lines[i + 4];
							CardString += GetCardString(xLine);
						}

						if (CardString.Length == 4 && TheHandDetails.ThePokerGame == PokerGame.TexasHoldem)
						{
							SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"HeroCards\" Cards=\""+CardString+"\" />\n");
						}
						else if (CardString.Length == 8 && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
						{
							SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"HeroCards\" Cards=\""+CardString+"\" />\n");
						}
						else if (CardString.Length > 0)
							return "";
					} catch (FormatException ex){ return ""; }
				}
				else if (Line.Contains("type=\"Win\""))
				{
					DidWin = true;
				}
				else if (Line.Contains("pot=\"") && DidWin)
				{
					// Each pot line names the winning seat in num and the chips in amount. The
					// payouts are kept in order for the check after the pass.
					string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "num=\"", "\"", false))].PlayerName;
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "amount=\"", "\"", false));
					PlayerWinnings.Add(new KeyValuePair<string, decimal>(Name, Amount));
				}
				else if (Line.Contains("<Seat num="))
				{
					try
					{
						// Second reading of a seat. A zero balance is replaced by the first-pass
						// stack, which may be the 1000-big-blind substitute. The Seat line is
						// written in the order seats appear, and the seat is registered for action
						// lookups.
						string Name = CommonFunctions.GetBetween(Line, "alias=\"", "\"", false);
						int Seat = Int32.Parse(CommonFunctions.GetBetween(Line, "num=\"", "\"", false));
						if (Line.Contains("dealer=\"true\"")) TheHandDetails.ButtonSeat = Seat;
						decimal Amount = System.Decimal.Parse(CommonFunctions.GetBetween(Line, "balance=\"", "\"", false));
						// Just in case they have a blank value for the player stack AND they don't get a final stack amount
						if (Amount == 0 && PlayerFiguredStackAmounts[Name] > 0)
							Amount = PlayerFiguredStackAmounts[Name];

						SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Seat\" SeatNumber=\""+Seat+"\" StackSize=\""+Amount.ToString()+"\"/>\n");
						PlayerSeat player = new PlayerSeat();
						player.PlayerName = Name;
						player.StackSize = Amount;
						player.SeatNumber = Seat;

						PlayersAtSeats.Add(Seat, player);
					}
					catch (Exception ex) { }
				}
				else if (Line.Contains("type=\"DealFlop\""))
				{
					try
					{
						// A new street: preflop rules end and street amounts return to zero before
						// the three flop card lines at i+1 to i+3 are read. Six characters are
						// required.
						PreFlop = false;
                        ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string CardString = "";
						if (NextLine.Contains("<Card value"))
							CardString += GetCardString(NextLine);

						string xLine = "";
						if ((i + 2) < Lines.Length)
						{
							xLine = Lines[i + 2];
							CardString += GetCardString(xLine);
						}

						string xLine2 = "";
						if ((i + 3) < Lines.Length)
						{
							xLine2 = Lines[i + 3];
							CardString += GetCardString(xLine2);
						}

						if (CardString.Length == 6)
							SB.Append("<DetailLine Action=\"DealingFlop\" Cards=\""+CardString+"\" />\n");
						else if (CardString.Length > 0)
							return "";
					}
					catch (FormatException ex) { return ""; }
				}
				else if (Line.Contains("type=\"DealTurn\""))
				{
					try
					{
						// The turn reads one card line; a result other than two characters rejects
						// the hand.
						PreFlop = false;
                        ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string CardString = "";
						if (NextLine.Contains("<Card value")) CardString = GetCardString(NextLine);

						if (CardString.Length == 2)
							SB.Append( "<DetailLine Action=\"DealingTurn\" Cards=\""+CardString+"\" />\n");
						else if (CardString.Length > 0)
							return "";
					}
					catch (FormatException ex) { return ""; }
				}
				else if (Line.Contains("type=\"DealRiver\""))
				{
					try
					{
						// The river is handled like the turn, and PreFlop is cleared again even
						// though the flop normally cleared it already.
						PreFlop = false;
                        ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string CardString = "";
						if (NextLine.Contains("<Card value")) CardString = GetCardString(NextLine);

						if (CardString.Length == 2)
							SB.Append("<DetailLine Action=\"DealingRiver\" Cards=\""+CardString+"\" />\n");
						else if (CardString.Length > 0)
							return "";
					}
					catch (FormatException ex) { return ""; }
				}
				else if (Line.Contains("type=\"Fold\""))
				{
                    try
                    {
                        // A fold writes only the alias; no chip totals change.
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Folds\"/>\n");
                    } catch {}
				}
				else if (Line.Contains("type=\"Call\""))
				{
                    try
                    {
                        // By default the value is the chips this call adds. With
                        // ForceOldWagerMethod the value is read as the street total and the street
                        // amount so far is subtracted. Example: a big blind of 2 calling with
                        // value 6 adds 6 on the first attempt and 4 on the retry.
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
						if (ForceOldWagerMethod) Amount = Amount - PlayerPutInThisStreet[Name];
                        WagersTotal += Amount;
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Calls\" Amount=\""+Amount.ToString()+"\"/>\n");
                    } catch {}
				}
				else if (Line.Contains("type=\"Check\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Checks\"/>\n");
                    } catch {}
				}
				else if (Line.Contains("type=\"Raise\"") || (PreFlop && Line.Contains("type=\"Bet\"")))
				{
                    try
                    {
                        // Preflop, a Bet line is written as a raise because the blinds already
                        // stand as bets. Raises use the same wager method as calls.
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
						if (ForceOldWagerMethod) Amount = Amount - PlayerPutInThisStreet[Name];
                        WagersTotal += Amount;
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Raises\" Amount=\""+Amount.ToString()+"\"/>\n");
                    } catch {}
				}
				else if (Line.Contains("type=\"Bet\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        // Postflop bets are always taken as chips added, even on the retry.
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        WagersTotal += Amount;
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Bets\" Amount=\""+Amount.ToString()+"\"/>\n");
                    } catch {}
				}
				else if (Line.Contains("type=\"AllIn\""))
				{
                    try
                    {
                        FirstLine = true;
                        // An all-in is classified against the largest street amount of any player,
                        // this one included. Nothing in yet gives a bet. A largest amount at least
                        // equal to the all-in plus this player's own street amount gives a call;
                        // anything else gives a raise. Example: opponent has 10 in and the player
                        // has 0, so all-in 6 is a call and all-in 25 a raise. The value is always
                        // added as written.
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        decimal OtherBets = 0;
                        foreach (KeyValuePair<string, decimal> PPITS in PlayerPutInThisStreet)
                        {
                            if (PPITS.Value > OtherBets) OtherBets = PPITS.Value;
                        }
                        if (OtherBets == 0)
                        {
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Bets\" Amount=\""+Amount.ToString()+"\"/>\n");
                        }
                        else if (OtherBets >= Amount + PlayerPutInThisStreet[Name])
                        {
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Calls\" Amount=\""+Amount.ToString()+"\"/>\n");
                        }
                        else
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Raises\" Amount=\""+Amount.ToString()+"\"/>\n");
                        WagersTotal += Amount;
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                    } catch {}
				}
				else if (Line.Contains("type=\"MoneyReturned\""))
				{
					// Returned money is stored as a payout so it is written with the wins.
					// TotalReturned keeps the last such amount, which suppresses the deduction
					// after the pass.
					string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
					PlayerWinnings.Add(new KeyValuePair<string, decimal>(Name, Amount));
					TotalReturned = Amount;
				}
				else if (Line.Contains("type=\"ShowCards\""))
				{
                    try
                    {
                        // Shown cards are read like hole cards, but a result of the wrong length
                        // is dropped silently instead of rejecting the hand.
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        string CardString = "";
                        if (NextLine.Contains("<Card value"))
                            CardString += GetCardString(NextLine);

                        string xLine = "";
                        if ((i + 2) < Lines.Length)
                        {
                            xLine = Lines[i + 2];
                            CardString += GetCardString(xLine);
                        }

                        if ((i + 4) < Lines.Length && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                        {
                            xLine = Lines[i + 3];
                            CardString += GetCardString(xLine);
                            xLine = Lines[i + 4];
                            CardString += GetCardString(xLine);
                        }

                        if (CardString.Length == 4 && TheHandDetails.ThePokerGame == PokerGame.TexasHoldem)
                        {
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Shows\" Cards=\""+CardString+"\" />\n");
                        }
                        else if (CardString.Length == 8 && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                        {
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Shows\" Cards=\""+CardString+"\" />\n");
                        }
                    }
                    catch (FormatException ex) {  }
				}
				else if (Line.Contains("type=\"MuckCards\""))
				{
                    try
                    {
                        // Mucked cards are read from the following lines when the muck line itself
                        // mentions a card value, and also when the next line is a card line. With
                        // neither, nothing is written.
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        if (Line.Contains("Card val"))
                        {
                            string CardString = "";
                            if (NextLine.Contains("<Card value"))
                                CardString += GetCardString(NextLine);

                            string xLine = "";
                            if ((i + 2) < Lines.Length)
                            {
                                xLine = Lines[i + 2];
                                CardString += GetCardString(xLine);
                            }

                            if ((i + 4) < Lines.Length && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                            {
                                xLine = Lines[i + 3];
                                CardString += GetCardString(xLine);
                                xLine = Lines[i + 4];
                                CardString += GetCardString(xLine);
                            }

                            if (CardString.Length == 4 && TheHandDetails.ThePokerGame == PokerGame.TexasHoldem)
                            {
                                SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Mucks\" Cards=\""+CardString+"\" />\n");
                            }
                            else if (CardString.Length == 8 && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                            {
                                SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Mucks\" Cards=\""+CardString+"\" />\n");
                            }
                        }
                        else if (NextLine.Contains("<Card value"))
                        {
                            string CardString = "";
                            if (NextLine.Contains("<Card value"))
                                CardString += GetCardString(NextLine);

                            string xLine = "";
                            if ((i + 2) < Lines.Length)
                            {
                                xLine = Lines[i + 2];
                                CardString += GetCardString(xLine);
                            }

                            if ((i + 4) < Lines.Length && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                            {
                                xLine = Lines[i + 3];
                                CardString += GetCardString(xLine);
                                xLine = Lines[i + 4];
                                CardString += GetCardString(xLine);
                            }

                            if (CardString.Length == 4 && TheHandDetails.ThePokerGame == PokerGame.TexasHoldem)
                            {
                                SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Mucks\" Cards=\""+CardString+"\" />\n");
                            }
                            else if (CardString.Length == 8 && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                            {
                                SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Mucks\" Cards=\""+CardString+"\" />\n");
                            }
                        }
                    }
                    catch (FormatException ex) {  }
				}
				else if (Line.Contains("type=\"SmallBlind\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        // The posted amount is capped at the stack from the seat line when that
                        // stack is positive, so value 1 with stack 0.4 records 0.4.
                        if (Amount > PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize && PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize > 0) Amount = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize;
                        // In cash games, a post that differs from the player's starting stack
                        // replaces SmallBlindAmount. An all-in post of the whole stack therefore
                        // leaves the header figure alone.
                        if (!TheHandDetails.IsTourney && PlayerFiguredStackAmounts[Name] != Amount) TheHandDetails.SmallBlindAmount = Amount;

                        // Only the first small blind counts toward the street, as a live bet.
                        // Later ones are dead money that still counts in the hand total and the
                        // wagers.
                        if (SmallBlind)
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"PostedDead\" Amount=\""+Amount.ToString()+"\"/>\n");
                        else
                        {
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"PostedSB\" Amount=\""+Amount.ToString()+"\"/>\n");
                            PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                            SmallBlind = true;
                        }
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                         WagersTotal += Amount;
                    }
                    catch {}
				}
				else if (Line.Contains("type=\"BigBlind\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        // The big blind is capped like the small blind and is live, so it counts
                        // toward the street.
                        if (Amount > PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize && PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize > 0) Amount = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize;
                        SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"PostedBB\" Amount=\""+Amount.ToString()+"\"/>\n");
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        WagersTotal += Amount;
                    }
                    catch {}
				}
				else if (Line.Contains("type=\"Ante\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        // Antes are capped the same way but never count toward the street. The
                        // largest ante seen becomes the hand's Ante.
                        if (Amount > PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize && PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize > 0) Amount = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize;
                        SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"PostedAnte\" Amount=\""+Amount.ToString()+"\"/>\n");
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        WagersTotal += Amount;
                        if (Amount > TheHandDetails.Ante) TheHandDetails.Ante = Amount;
                    }
                    catch {}
				}
				else if (Line.Contains("type=\"PostedToPlay\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        // A post equal to the small blind is dead and adds nothing to the street.
                        // A post of small plus big blind is split into a live big blind and a dead
                        // small one: with blinds 1 and 2, a post of 3 gives PostedBlind 2 and
                        // PostedDead 1, and only 2 reaches the street. Any other amount is a live
                        // post of its full value and sets DidAllIn. The hand total and the wagers
                        // always receive the full amount.
                        if (Amount == TheHandDetails.SmallBlindAmount)
                        {
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"PostedDead\" Amount=\""+Amount.ToString()+"\"/>\n");
                        }
                        else if (Amount == TheHandDetails.SmallBlindAmount + TheHandDetails.BigBlindAmount)
                        {
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"PostedBlind\" Amount=\""+TheHandDetails.BigBlindAmount.ToString()+"\"/>\n");
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"PostedDead\" Amount=\""+TheHandDetails.SmallBlindAmount.ToString()+"\"/>\n");
                            PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + TheHandDetails.BigBlindAmount;
                        }
                        else
                        {
                            SB.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"PostedBlind\" Amount=\""+Amount.ToString()+"\"/>\n");
                            PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                            DidAllIn = true;
                        }
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        WagersTotal += Amount;
                    }
                    catch {}
                }
                else if (Line.Contains("PRIMA.DAT"))
                    continue;
			}

			// With no MoneyReturned line, chips a player could not have lost are worked out, but
			// only if an all-in was seen. The two largest hand totals are found, and the player
			// above the second largest gets the difference back. Example: totals of 50, 30 and 10
			// return 20 to the first player. With 30, 30 and 10, nobody is above the second
			// largest and nothing is returned.
			if (TotalReturned == 0)
			{
				// Using manual deduction past this point to find out if the player returns chips they aren't supposed to.
				TotalReturned = 0;
				string FourthHighestNameBet = "";
				if (FirstLine)
				{
					decimal HighestBet = new decimal(0);
					decimal SecondHighestBet = new decimal(0);
					// A value above the current highest pushes the old highest to second place. A
					// value tying the highest fills second place through the else branch.
					foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisHand)
					{
						if (kvp.Value > HighestBet)
						{
							SecondHighestBet = HighestBet;
							HighestBet = kvp.Value;
						}
						else if (kvp.Value > SecondHighestBet)
						{
							SecondHighestBet = kvp.Value;
						}
					}
					// Only a player strictly above the second largest qualifies, so at most one
					// does and enumeration order has no effect.
					foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisHand)
					{
						if (kvp.Value > SecondHighestBet)
						{
							FourthHighestNameBet = kvp.Key;
							decimal DifferenceAmount = kvp.Value - SecondHighestBet;
							TotalReturned = DifferenceAmount;
							break;
						}
					}
				}
				if (TotalReturned > 0)
				{
					// The returned amount is placed where the reverse loop below reaches it. With
					// one payout it goes at the front and is processed last. Otherwise it goes
					// just before the final entry and is processed second.
					if (PlayerWinnings.Count == 1) // Not a split pot, so put it at the top
					{
						PlayerWinnings.Insert(0, new KeyValuePair<string, decimal>(FourthHighestNameBet, TotalReturned));
					}
					else
					{
						PlayerWinnings.Insert(PlayerWinnings.Count - 1, new KeyValuePair<string, decimal>(FourthHighestNameBet, TotalReturned));
					}
				}
			}

			StringBuilder SB2 = new StringBuilder();
			// Payouts are taken from the end of the list backwards and appended after the action
			// lines. A payout is accepted while the running pot stays within WagersTotal. If it
			// does not fit and DidAllIn is set, the payout minus the small blind is accepted when
			// that matches the pot exactly preflop. When it is the only payout, it is accepted if
			// the reduced amount matches exactly or, in a cash game, stays within the wagers.
			// Example: wagers 30, single payout 31, small blind 1 gives Wins 30. Payouts failing
			// every test are dropped.
			for (int i = PlayerWinnings.Count - 1; i >= 0; i--)
			{
				string Name = PlayerWinnings[i].Key;
				decimal Amount = PlayerWinnings[i].Value;

				if (PotTotal + Amount <= WagersTotal)
				{
					PotTotal += Amount;
					SB2.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Wins\" Amount=\""+Amount.ToString()+"\"/>\n");

                    if (!TotalWinnings.ContainsKey(Name)) TotalWinnings.Add(Name, 0);
                    TotalWinnings[Name] += Amount;
				}

				else if (DidAllIn && PreFlop && (PotTotal + Amount - TheHandDetails.SmallBlindAmount == WagersTotal))
				{
					Amount = Amount - TheHandDetails.SmallBlindAmount;
					PotTotal += Amount;
					SB2.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Wins\" Amount=\""+Amount.ToString()+"\"/>\n");

                    if (!TotalWinnings.ContainsKey(Name)) TotalWinnings.Add(Name, 0);
                    TotalWinnings[Name] += Amount;
				}
				else if (DidAllIn && PlayerWinnings.Count == 1 && (PotTotal + Amount - TheHandDetails.SmallBlindAmount == WagersTotal || (PotTotal + Amount - TheHandDetails.SmallBlindAmount <= WagersTotal && !TheHandDetails.IsTourney)))
				{
					Amount = Amount - TheHandDetails.SmallBlindAmount;
					PotTotal += Amount;
					SB2.Append("<DetailLine PlayerName=\""+Name+"\" Action=\"Wins\" Amount=\""+Amount.ToString()+"\"/>\n");

                    if (!TotalWinnings.ContainsKey(Name)) TotalWinnings.Add(Name, 0);
                    TotalWinnings[Name] += Amount;
				}
			}

			SB.Append(SB2.ToString());

			// Only a first attempt on a header without hhversion is checked. A pot of zero reruns
			// the parse with ForceOldWagerMethod, which reads call and raise values as street
			// totals. The rerun passes true, so it skips this block and the retry happens at most
			// once.
			if (!ForceOldWagerMethod && VersionTwoParser)
			{
				if (PotTotal == 0)
				{
					return ProcessPrimaDatHand(Hand, Filename, true);
				}

				// Each special balance becomes endbalance minus balance, plus put-in, minus
				// winnings. Example: balance 100, endbalance 120, put in 10 and won 30 gives 20 +
				// 10 - 30 = 0.
				foreach (string PlayerName in PlayerPutInThisHand.Keys)
				{
					if (!PlayerSpecialBalances.ContainsKey(PlayerName)) continue;
					if (PlayerPutInThisHand.ContainsKey(PlayerName))
					{
						PlayerSpecialBalances[PlayerName] += PlayerPutInThisHand[PlayerName];
					}
					if (TotalWinnings.ContainsKey(PlayerName))
					{
						PlayerSpecialBalances[PlayerName] -= TotalWinnings[PlayerName];
					}
				}

				// Absolute values are summed, so any entry away from zero in either direction
				// reruns the parse with the old wager method.
				decimal Total = new decimal(0);
				// The total of negative and positive wagers should equal zero (within reason)
				foreach (decimal d in PlayerSpecialBalances.Values)
				{
					if (d > 0) Total += d;
					else Total -= d;
				}

				if (Total > 0)
				{
					return ProcessPrimaDatHand(Hand, Filename, true);
				}
			}

            // A hand with no big blind or no game number is an error, even if everything else
            // parsed.
            if (TheHandDetails.BigBlindAmount == 0 || TheHandDetails.GameNumber == "") TheHandDetails.IsError = true;

			if (TheHandDetails.IsTourney)
			{
				// An empty tourney number becomes '0'. The size estimate is the starting chip
				// total divided by 1500 and rounded by Convert.ToInt16, so 13500 gives 9. It
				// replaces TourneySize only when larger, and more than 10 or 20 players means 2 or
				// 3 tables.
				if (TheHandDetails.TourneyNumber == "") TheHandDetails.TourneyNumber = "0";
				if (Convert.ToInt16(TourneyPot / 1500) > TheHandDetails.TourneySize)
				{
					TheHandDetails.TourneySize = Convert.ToInt16(TourneyPot / 1500);
					if (TheHandDetails.TourneySize > 20)
						TheHandDetails.TourneyTables = 3;
					else if (TheHandDetails.TourneySize > 10)
						TheHandDetails.TourneyTables = 2;
				}

				// Finishing places come from the starting stacks, each player's total put-in and
				// the winnings.
				// The names are the aliases as they stand in the XML text, already escaped, like
				// those on the seat lines.
				Dictionary<string, int> ResultTable = CommonFunctions.GetCalculatedFinishes(PlayerFiguredStackAmounts, PlayerPutInThisHand, TotalWinnings);

				// Finishes are written only if GetCalculatedFinishes returned any. In a
				// double-or-nothing hand, the results may include the place just below the paid
				// half, (size / 2) + 1 with integer division: 6 of 10, or 5 of 9. In that case
				// every seated alias missing from the results is written as finishing first and
				// winning twice the buy-in.
				if (ResultTable.Count > 0)
				{
					if (TheHandDetails.TourneyType == "Double or Nothing" && ResultTable.ContainsValue((TheHandDetails.TourneySize / 2) + 1))
					{
						foreach (KeyValuePair<string, decimal> kvp in PlayerFiguredStackAmounts)
						{
							if (!ResultTable.ContainsKey(kvp.Key))
							{
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyFinished\" Amount=\"1\"/>\n");
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"" + (TheHandDetails.TourneyBuyin * 2).ToString()+"\"/>\n");
							}
						}
					}

					// Each finish is written, then its winnings. A single-table 9-player tourney
					// pays 4.5, 2.7 and 1.8 times the buy-in to the top three, and a 6-player one
					// pays 4.2 and 1.8 to the top two. Heads-up pays twice the buy-in to the
					// winner and writes no winnings line for the loser. Every other case writes
					// zero. Example: a buy-in of 10 at nine players pays 45, 27 and 18.
					foreach (KeyValuePair<string, int> kvp in ResultTable)
					{
						SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyFinished\" Amount=\"" + kvp.Value.ToString()+"\"/>\n");

						if (TheHandDetails.TourneyTables == 1 && kvp.Value < 4 && TheHandDetails.TourneySize == 9) // 9-seat dedicated table gives the tourney bucks in a certain proportion.
						{
							if (kvp.Value == 1)
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"" + (TheHandDetails.TourneyBuyin * (Decimal)(4.5)).ToString()+"\"/>\n");
							else if (kvp.Value == 2)
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"" + (TheHandDetails.TourneyBuyin * (Decimal)(2.7)).ToString()+"\"/>\n");
							else if (kvp.Value == 3)
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"" + (TheHandDetails.TourneyBuyin * (Decimal)(1.8)).ToString()+"\"/>\n");
							else
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
						}
						else if (TheHandDetails.TourneyTables == 1 && kvp.Value < 3 && TheHandDetails.TourneySize == 6) // 6-seat dedicated table gives the tourney bucks in a certain proportion.
						{
							if (kvp.Value == 1)
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"" + (TheHandDetails.TourneyBuyin * (Decimal)(4.2)).ToString()+"\"/>\n");
							else if (kvp.Value == 2)
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"" + (TheHandDetails.TourneyBuyin * (Decimal)(1.8)).ToString()+"\"/>\n");
							else
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
						}
						else if (TheHandDetails.TourneySize == 2) // Heads Up
						{
							if (kvp.Value == 1)
								SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"" + (TheHandDetails.TourneyBuyin * 2).ToString()+"\"/>\n");
						}
						else // default results
						{
							SB.Append("<DetailLine PlayerName=\"" + kvp.Key + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
						}

					}
				}
			}

			// The error is reported only here, after all detail lines are built, and none of them
			// are returned.
			if (TheHandDetails.IsError)
			{
				return "Parsing Error";
			}

			// When MaxTableSeats is zero, a size is set from the player count: up to 2 players
			// gives 2, up to 6 gives 6, and more gives 10.
			if (TheHandDetails.MaxTableSeats == 0)
			{
				if (PlayerPutInThisHand.Count <= 2) TheHandDetails.MaxTableSeats = 2;
				else if (PlayerPutInThisHand.Count <= 6) TheHandDetails.MaxTableSeats = 6;
				else TheHandDetails.MaxTableSeats = 10;
			}

			// On anonymous tables, the digits and spaces of the table name form a tag. 'Anon 12 3'
			// gives ' 12 3', then '12 3' after one pass of collapsing double spaces and trimming.
			// The generic names 'Player 1' to 'Player 10' in the built text get the tag appended,
			// so 'Player 4' becomes 'Player 4 12 3'. The match includes the closing quote, so
			// 'Player 1' never touches 'Player 10'.
			if (TheHandDetails.TableName.ToLower().StartsWith("anon "))
			{
				string TheAnonNumber = "";
				foreach (char c in TheHandDetails.TableName)
				{
					if (char.IsDigit(c) || c == ' ') TheAnonNumber += c;
				}
				TheAnonNumber = TheAnonNumber.Replace("  ", " ").Trim();
				for (int i = 1; i <= 10; i++)
				{
					SB.Replace(" PlayerName=\"Player " + i + "\"", " PlayerName=\"Player " + i + " " + TheAnonNumber + "\"");
				}
			}

			// XmlWriter escapes the header attributes, but the detail lines are written raw and
			// must already be valid XML. Writing into a StringBuilder gives a UTF-16 declaration.
			// The date is formatted under the en-US culture set at the start.
			StringBuilder HHResult = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(HHResult );
			writer.WriteStartDocument();
			writer.WriteStartElement("HandDetails");
			writer.WriteAttributeString("SiteName", TheHandDetails.SiteName);
			writer.WriteAttributeString("GameNumber", TheHandDetails.GameNumber);
			writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(TheHandDetails.ThePokerGame));
			writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(TheHandDetails.ThePokerGameType));
			writer.WriteAttributeString("BigBlindAmount", TheHandDetails.BigBlindAmount.ToString());
			writer.WriteAttributeString("SmallBlindAmount", TheHandDetails.SmallBlindAmount.ToString());
			writer.WriteAttributeString("Ante", TheHandDetails.Ante.ToString());
			writer.WriteAttributeString("HandDate", TheHandDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
			writer.WriteAttributeString("TableName", TheHandDetails.TableName);
			writer.WriteAttributeString("RealMoney", TheHandDetails.IsRealMoney.ToString());
			writer.WriteAttributeString("IsTourney", TheHandDetails.IsTourney.ToString());
			writer.WriteAttributeString("TourneyBuyin", TheHandDetails.TourneyBuyin.ToString());
			writer.WriteAttributeString("TourneyEntryFee", TheHandDetails.TourneyEntryFee.ToString());
			writer.WriteAttributeString("TourneyNumber", TheHandDetails.TourneyNumber);
			writer.WriteAttributeString("TourneyType", TheHandDetails.TourneyType);
			writer.WriteAttributeString("TourneyTables", TheHandDetails.TourneyTables.ToString());
			writer.WriteAttributeString("TourneySize", TheHandDetails.TourneySize.ToString());
			writer.WriteAttributeString("TourneySpeed", TheHandDetails.TourneySpeed.ToString());
			writer.WriteAttributeString("ButtonSeat", TheHandDetails.ButtonSeat.ToString());
			writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(TheHandDetails.Currency));
			writer.WriteAttributeString("MaxSeats", TheHandDetails.MaxTableSeats.ToString());
			writer.WriteRaw("\n<DetailLines>\n");
			writer.WriteRaw(SB.ToString());
			writer.WriteRaw("</DetailLines>");
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
			writer.Close();
			return HHResult.ToString();
		}

		/// <summary>
		/// Reads one XML card line: the value attribute in upper case and the first letter of the
		/// suit attribute in lower case. Ranks 2 to 9 and T, J, Q, K and A pass through. The words
		/// ACE, KING, QUEEN, JACK and TEN and the number 10 become single letters. Example: value
		/// 'Queen' with suit 'Hearts' gives 'Qh'. Any other value throws FormatException, which the
		/// card-reading branches use to reject or skip cards. The suit must have at least one
		/// character for Substring to succeed.
		/// </summary>
		private static string GetCardString(string Line)
		{
			string Card = CommonFunctions.GetBetween(Line, " value=\"", "\"", false).ToUpper();
			string Suit = CommonFunctions.GetBetween(Line, " suit=\"", "\"", false).ToLower().Substring(0, 1);
			switch (Card)
			{
				case "2":
				case "3":
				case "4":
				case "5":
				case "6":
				case "7":
				case "8":
				case "9":
				case "T":
				case "J":
				case "Q":
				case "K":
				case "A":
					break;
				case "ACE":
					Card = "A";
					break;
				case "KING":
					Card = "K";
					break;
				case "QUEEN":
					Card = "Q";
					break;
				case "JACK":
					Card = "J";
					break;
				case "10":
				case "TEN":
					Card = "T";
					break;
				default:
					throw new FormatException("Bad card format for Prima hand: " + Card);
			}
			return Card + Suit;
		}

        /// <summary>
        /// Public entry for one hand. DAT exports go to ProcessPrimaDatHand, and everything else is
        /// parsed here as a '** Game ID' text log. The text parse first runs a pre-pass for chips
        /// posted before the deal. A main pass then writes DetailLine text, leaving a WINCOLLECTION
        /// placeholder where the first win appears. Returned chips are deduced after an all-in, and
        /// the placeholder is finally replaced by the checked Wins lines.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
			if (Hand.Contains("PRIMA.DAT"))
			{
				return ProcessPrimaDatHand(Hand, Filename);
			}
			else
			{

				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

				System.Text.StringBuilder SB = new System.Text.StringBuilder();
				HandDetails TheHandDetails = new HandDetails();
				TheHandDetails.SiteName = "Prima";
				// Set by a dealt card, the flop or a voluntary action. Together with
				// HoleCardsDealt it separates an all-in forced post from an all-in during play.
				bool FirstLine = false;
				// Set by any all-in line; returned chips are deduced after the pass only when it
				// is set.
				bool DidAllIn = false;
				bool PreFlop = true;
				bool HoleCardsDealt = false;
				bool SmallBlind = false;
				decimal PotTotal = 0;
				decimal WagersTotal = 0;
				// Raw win lines in log order, parsed only after all wagers are known.
				System.Collections.Generic.List<string> Collections = new List<string>();
				System.Collections.Generic.Dictionary<int, PlayerSeat> PlayersAtSeats = new System.Collections.Generic.Dictionary<int, PlayerSeat>();
				System.Collections.Generic.Dictionary<string, decimal> PlayerPutInThisHand = new System.Collections.Generic.Dictionary<string, decimal>();
				System.Collections.Generic.Dictionary<string, decimal> PlayerPutInThisStreet = new System.Collections.Generic.Dictionary<string, decimal>();
				System.Collections.Generic.Dictionary<string, decimal> PlayerFiguredStackAmounts = new System.Collections.Generic.Dictionary<string, decimal>();
				TheHandDetails.Currency = CurrencyType.Currency_USD;

				Hand = Hand.Replace("\r\n", "\n");
				string TheLineBreak = GetLineBreak(Hand);

				string[] Lines = Hand.Split(new String[] { TheLineBreak }, StringSplitOptions.RemoveEmptyEntries);
				if (Lines.Length == 0)
				{
					return "";
				}

                // Find Currency Type
                System.Collections.Generic.Dictionary<string, decimal> PlayerAmounts = new System.Collections.Generic.Dictionary<string, decimal>();
                // Pre-pass up to the first dealt card, fold, raise or call. Blinds, posts and
                // all-ins made before that point are stored per name so the seat lines can add
                // them back to the stacks. A second entry for the same name makes Add throw, and
                // only the first is kept. Example: a seat listed with 9.50 whose name posted 0.50
                // gets a stack of 10.00.
                for (int i = 0; i < Lines.Length; i++)
                {
                    string Line = Lines[i];
                    if (Line.Contains("€"))
                    {
                        // Any euro sign in these lines marks the whole hand as euros. The rewrite
                        // to dollar signs changes only this local copy, so the amount parse below
                        // can strip '$' alone.
                        TheHandDetails.Currency = CurrencyType.Currency_Euro;
                        Line = Line.Replace("bet - €", "bet - $").Replace("called - €", "called - $").Replace("raised - €", "raised - $").Replace("wins - €", "wins - $").Replace("blind - €", "blind - $");
                    }
                    if (Line.Contains(" posted the small blind -") || Line.Contains(" posted the big blind -"))
                    {
                        try
                        {
                            string Name = Line.Substring(0, Line.LastIndexOf("posted the")).Trim();
                            decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " blind - ", "", true).Replace("$", ""));
                            PlayerAmounts.Add(Name, Amount);
                        }
                        catch { }
                    }
                    else if (Line.Contains(" posted to play -"))
                    {
                        try
                        {
                            string Name = Line.Substring(0, Line.LastIndexOf("posted to play")).Trim();
                            decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " play - ", "", true).Replace("$", ""));
                            PlayerAmounts.Add(Name, Amount);
                        }
                        catch { }
                    }
                    else if (Line.Contains(" went all-in - "))
                    {
                        try
                        {
                            string Name = Line.Substring(0, Line.LastIndexOf(" went all")).Trim();
                            decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "all-in - ", "", true).Replace("$", ""));
                            PlayerAmounts.Add(Name, Amount);
                        }
                        catch { }
                    }
                    else if (Line.StartsWith("** Dealing card to ") || Line.EndsWith(" folded") || Line.Contains(" raised - ") || Line.Contains(" called - "))
                    {
                        break;
                    }
                }

				for (int i = 0; i < Lines.Length; i++)
				{
					string Line = Lines[i];
                    string NextLine = "";
                    if (i + 1 < Lines.Length) NextLine = Lines[i + 1];

                    // The main pass rewrites euro amounts to dollar form in both the line and its
                    // lookahead, so every later '$' strip works for either currency.
                    if (Line.Contains("€"))
                    {
                        Line = Line.Replace("- €", "- $").Replace("wins €", "wins $");
                    }
                    if (NextLine.Contains("€"))
                    {
                        NextLine = NextLine.Replace("- €", "- $").Replace("wins €", "wins $");
                    }

					// The header spans two lines: the game number is here, and the limit, game,
					// tourney flag, stakes, money type and table name are on the next line.
					if (Line.StartsWith("** Game ID "))
					{
						try
						{
							TheHandDetails.GameNumber = CommonFunctions.GetBetween(Line, "** Game ID ", " ", false);

							// 'No Limit ' and 'Pot Limit ' must be tested before 'Limit ', which
							// matches all three. If none matches, the game type keeps its default,
							// whereas an unknown game returns INVALID_GAME.
							if (NextLine.Contains("No Limit ")) TheHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
							else if (NextLine.Contains("Pot Limit ")) TheHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
							else if (NextLine.Contains("Limit ") || NextLine.Contains("Fixed ")) TheHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;

							if (NextLine.Contains("Hold &apos;em") || NextLine.Contains("Hold 'em") || NextLine.Contains("Hold'em")) TheHandDetails.ThePokerGame = PokerGame.TexasHoldem;
							else if (NextLine.Contains("Omaha H/L")) TheHandDetails.ThePokerGame = PokerGame.OmahaHiLo;
							else if (NextLine.Contains("Omaha")) TheHandDetails.ThePokerGame = PokerGame.Omaha;
							else return "INVALID_GAME";

							// Tourney text logs get tourney number '0' and a buy-in read between '
							// $' and ' B'. The entry fee is a tenth of the buy-in, so 10 gives
							// 1.0. An unreadable buy-in is left unset, and the fee is computed
							// from its current value.
							if (NextLine.Contains(" - STT)") || NextLine.Contains(" - MTT)")) // Tourney hand
							{
								string TheTourneyNumber = CommonFunctions.GetBetween(NextLine, "** ", "[", false);
								TheHandDetails.TourneyNumber = "0";
								TheHandDetails.IsTourney = true;
								string BuyString = CommonFunctions.GetBetween(NextLine, " $", " B", false);
								try
								{
									TheHandDetails.TourneyBuyin = Decimal.Parse(BuyString);
								}
								catch
								{
								}
								try
								{
									TheHandDetails.TourneyEntryFee = (TheHandDetails.TourneyBuyin) * Convert.ToDecimal(0.1);
								}
								catch
								{
								}
							}
							else
							{
								TheHandDetails.IsTourney = false;
								TheHandDetails.TourneyBuyin = 0;
								TheHandDetails.TourneyEntryFee = 0;
								TheHandDetails.TourneyNumber = "";
							}
							// Stakes sit between '] (' and the next space as 'small|big'. Tourney
							// and fixed-limit stakes are halved, so '50|100' gives 25 and 50;
							// other cash stakes stay as written.
							string BlindAmounts = CommonFunctions.GetBetween(NextLine, "] (", " ", false);
							if (TheHandDetails.IsTourney)
							{
								TheHandDetails.SmallBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[0])) / 2;
								TheHandDetails.BigBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[1])) / 2;
							}
							else
							{
								if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
								{
									TheHandDetails.SmallBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[0])) / 2;
									TheHandDetails.BigBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[1])) / 2;
								}
								else
								{
									TheHandDetails.SmallBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[0]));
									TheHandDetails.BigBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[1]));
								}
							}

							string HandDate = "";
                            // The start time is everything after 'starting - ' and must match
                            // GetStartDateFromPrimaString's format; otherwise the catch marks an
                            // error.
                            HandDate = CommonFunctions.GetBetween(Line, "starting - ", "", false).Trim(); 
							TheHandDetails.HandDate = GetStartDateFromPrimaString(HandDate);

							// Any header containing 'Real' counts as real money. Unlike the DAT
							// parser, this one does not reject play-money hands.
							TheHandDetails.IsRealMoney = (NextLine.Contains("Real"));
							TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(NextLine, "** ", " [", false));

						}
						catch (Exception ex)
						{
							TheHandDetails.IsError = true;
						}
					}
					else if (Line.StartsWith("** Dealing card to "))
					{
						// Hole cards sit on one line after the name, such as 'Ace of Spades, 10 of
						// Hearts'. Removing spaces and 'of' leaves 'AceSpades' and '10Hearts',
						// which GetThisCard turns into 'AsTh'. A count other than 2 or 4 still
						// writes a HeroCards line, with no cards.
						FirstLine = true;
						HoleCardsDealt = true;
						string PlayerName = CommonFunctions.GetBetween(Line, "** Dealing card to ", ": ", true);
						string[] Cards = CommonFunctions.GetBetween(Line, ": ", "", true).Replace(" ", "").Replace("of", "").Split(new char[] { ',' });
						string CardString = "";
						if (Cards.Length == 2)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]);
						else if (Cards.Length == 4)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]) + GetThisCard(Cards[2]) + GetThisCard(Cards[3]);
						SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"HeroCards\" Cards=\"" + CardString + "\" />\n");
					}
					else if (Line.Contains("sitting in seat") && Line.Contains(" with "))
					{
						try
						{
                            // The sitting-out tag is removed before parsing, and a trailing dealer
                            // tag marks the button, so neither ends up in the stack text.
                            Line = Line.Replace("[Sitting out]", "");

							string PlayerName = CommonFunctions.GetBetween(Line, "- ", " sitting in seat", false);
							int Seat = Int32.Parse(CommonFunctions.GetBetween(Line, "sitting in seat", " with", false));
							if (Line.TrimEnd().EndsWith("[Dealer]"))
							{
								TheHandDetails.ButtonSeat = Seat;
								Line = Line.Replace(" [Dealer]", "");
							}
							// The stack is the rest of the line without currency signs, plus any
							// pre-pass amount for the same name.
							decimal StackSize = Decimal.Parse(CommonFunctions.GetBetween(Line, "with ", "", true).Replace("$", "").Replace("€", ""));

                            // Add stack for top-ups, and other stack additions that occur before the hand starts.
                            if (PlayerAmounts.ContainsKey(PlayerName))
                            {
                                StackSize += PlayerAmounts[PlayerName];
                            }

							SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Seat\" SeatNumber=\"" + Seat + "\" StackSize=\"" + StackSize.ToString() + "\"/>\n");
							PlayerSeat player = new PlayerSeat();
							player.PlayerName = PlayerName;
							player.StackSize = StackSize;
							player.SeatNumber = Seat;

							PlayersAtSeats.Add(Seat, player);
							// Each seated name starts with zero chips in on both the street and
							// the hand. Later wager lines index these dictionaries by name and
							// throw if the name was never seated.
							PlayerFiguredStackAmounts.Add(PlayerName, player.StackSize);
							PlayerPutInThisStreet.Add(PlayerName, 0);
							PlayerPutInThisHand.Add(PlayerName, 0);
						}
						catch (Exception ex) { }
					}
					else if (Line.StartsWith("** Dealing the flop:"))
					{
						FirstLine = true;
						// Only the flop clears PreFlop. Turn and river lines reset the street
						// amounts but leave the flag as the flop set it.
						PreFlop = false;
						ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string[] Cards = CommonFunctions.GetBetween(Line, "** Dealing the flop:", "", true).Replace(" ", "").Replace("of", "").Split(new char[] { ',' });
						string CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]) + GetThisCard(Cards[2]);
						SB.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + CardString + "\" />\n");
					}
					else if (Line.StartsWith("** Dealing the turn:"))
					{
						ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string TheCard = CommonFunctions.GetBetween(Line, "** Dealing the turn:", "", true).Replace(" ", "").Replace("of", "");
						string CardString = GetThisCard(TheCard);
						SB.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + CardString + "\" />\n");
					}
					else if (Line.StartsWith("** Dealing the river:"))
					{
						ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string TheCard = CommonFunctions.GetBetween(Line, "** Dealing the river:", "", true).Replace(" ", "").Replace("of", "");
						string CardString = GetThisCard(TheCard);
						SB.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + CardString + "\" />\n");
					}
					else if (Line.EndsWith(" folded"))
					{
						FirstLine = true;
						// The name is everything before the final ' folded'.
						string Name = Line.Substring(0, Line.LastIndexOf(" folded"));
						SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Folds\" />\n");
					}
					else if (Line.IndexOf(" called - ") > 0)
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.IndexOf(" called - "));
						// Call lines give the player's street total, so subtracting what is
						// already in leaves the chips added: a big blind of 2 calling 6 adds 4.
						// When that difference is zero or less, the stated amount is used whole,
						// so a stated 2 with 2 already in adds 2.
						decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " - ", "", true).Replace("$", "")) - PlayerPutInThisStreet[Name];
						if (Amount <= 0) Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " - ", "", true).Replace("$", ""));
						WagersTotal += Amount;
						PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
						PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Calls\" Amount=\"" + Amount.ToString() + "\"/>\n");
					}
					else if (Line.IndexOf(" checked") > 0)
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.LastIndexOf(" checked"));
						SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Checks\"/>\n");
					}
					else if (Line.IndexOf(" raised - ") > 0)
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.LastIndexOf(" raised - "));
						// Raises also state the street total, so the street amount is subtracted,
						// but without the fallback that calls have.
						decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " - ", "", true).Replace("$", "")) - PlayerPutInThisStreet[Name];
						WagersTotal += Amount;
						PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
						PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Raises\" Amount=\"" + Amount.ToString() + "\"/>\n");
					}
					else if (Line.IndexOf(" bet - ") > 0)
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.LastIndexOf(" bet - "));
						decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " - ", "", true).Replace("$", "")) - PlayerPutInThisStreet[Name];
						WagersTotal += Amount;
						PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
						PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						// Preflop, the first bet is written as a raise over the blinds; postflop
						// it is written as a bet.
						if (PreFlop)
							SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Raises\" Amount=\"" + Amount.ToString() + "\"/>\n");
						else
							SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Bets\" Amount=\"" + Amount.ToString() + "\"/>\n");
					}
					else if (Line.IndexOf(" went all-in - ") > 0)
					{
						// An all-in before any card or action is a forced post made all-in and is
						// written as a small blind. Later all-ins are classified like the DAT
						// AllIn lines, against the largest street amount.
						if (!HoleCardsDealt && !FirstLine)
						{
							DidAllIn = true;
							string Name = Line.Substring(0, Line.LastIndexOf(" went ")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "all-in - ", "", true).Replace("$", ""));
							SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"PostedSB\" Amount=\"" + Amount.ToString() + "\"/>\n");
							WagersTotal += Amount;
							PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						}
						else
						{
							DidAllIn = true;
							string Name = Line.Substring(0, Line.IndexOf(" went "));
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "all-in - ", "", true).Replace("$", ""));
							decimal OtherBets = 0;
							foreach (KeyValuePair<string, decimal> PPITS in PlayerPutInThisStreet)
							{
								if (PPITS.Value > OtherBets) OtherBets = PPITS.Value;
							}
							if (OtherBets == 0)
							{
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Bets\" Amount=\"" + Amount.ToString() + "\"/>\n");
							}
							else if (OtherBets >= Amount + PlayerPutInThisStreet[Name])
							{
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Calls\" Amount=\"" + Amount.ToString() + "\"/>\n");
							}
							else
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Raises\" Amount=\"" + Amount.ToString() + "\"/>\n");
							PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
							WagersTotal += Amount;
						}
					}
					else if (Line.Contains(" wins ") && Line.Trim().EndsWith(" the main pot"))
					{
						// The first win line leaves a WINCOLLECTION placeholder in the text, and
						// every win line is kept raw. After the pass, the checked Wins lines
						// replace the placeholder, so the wins appear where the first one was
						// logged.
						if (Collections.Count == 0) SB.Append("WINCOLLECTION");
						Collections.Add(Line);
					}
					else if (Line.Contains(" wins ") && Line.Contains(" from side pot "))
					{
						if (Collections.Count == 0) SB.Append("WINCOLLECTION");
						Collections.Add(Line);
					}
					else if (Line.IndexOf(" shows: ") > 0)
					{
						// Shown cards use the same token format as hole cards.
						string Name = Line.Substring(0, Line.IndexOf(" shows: "));
						string[] Cards = CommonFunctions.GetBetween(Line, ": ", "", true).Replace(" ", "").Replace("of", "").Split(new char[] { ',' });
						string CardString = "";
						if (Cards.Length == 2)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]);
						else if (Cards.Length == 4)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]) + GetThisCard(Cards[2]) + GetThisCard(Cards[3]);
						SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Shows\" Cards=\"" + CardString + "\"/>\n");
					}
					else if (Line.Trim().EndsWith(" mucks:"))
					{
						// A muck with nothing after the colon writes an empty card string.
						string Name = Line.Substring(0, Line.LastIndexOf(" mucks"));
						string CardString = "";
						SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Mucks\" Cards=\"" + CardString + "\"/>\n");
					}
					else if (Line.Contains(" mucks: "))
					{
						string Name = Line.Substring(0, Line.IndexOf(" mucks: "));
						string[] Cards = CommonFunctions.GetBetween(Line, ": ", "", true).Replace(" ", "").Replace("of", "").Split(new char[] { ',' });
						string CardString = "";
						if (Cards.Length == 2)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]);
						else if (Cards.Length == 4)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]) + GetThisCard(Cards[2]) + GetThisCard(Cards[3]);
						SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Mucks\" Cards=\"" + CardString + "\"/>\n");
					}
					else if (Line.IndexOf(" posted the small blind -") > 0)
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf("posted the")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " blind - ", "", true).Replace("$", ""));
							// As in the DAT parser, a cash-game post that differs from the
							// player's stack resets SmallBlindAmount. Here the stack already
							// includes the pre-pass amount.
							if (!TheHandDetails.IsTourney && PlayerFiguredStackAmounts[Name] != Amount) TheHandDetails.SmallBlindAmount = Amount;

							if (SmallBlind)
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"PostedDead\" Amount=\"" + Amount.ToString() + "\"/>\n");
							else
							{
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"PostedSB\" Amount=\"" + Amount.ToString() + "\"/>\n");
								PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
								SmallBlind = true;
							}
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
							WagersTotal += Amount;
						}
						catch { }
					}
					else if (Line.IndexOf(" posted the big blind -") > 0)
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf("posted the")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " blind - ", "", true).Replace("$", ""));
							SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"PostedBB\" Amount=\"" + Amount.ToString() + "\"/>\n");
							// The deal marker follows the big blind unless the hand has a
							// posted-to-play line anywhere; in that case each such line writes the
							// marker instead.
							if (!Hand.Contains(" posted to play -")) SB.Append("<DetailLine Action=\"DealingDownCards\" />\n");
							PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
							WagersTotal += Amount;
						}
						catch { }
					}
					else if (Line.IndexOf(" posted to play -") > 0)
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf("posted to play")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " play - ", "", true).Replace("$", ""));
							// Same three-way split as the DAT parser: a small-blind post is dead,
							// small plus big is a live big blind plus a dead small one, and
							// anything else is live in full. No all-in flag is set here.
							if (Amount == TheHandDetails.SmallBlindAmount)
							{
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"PostedDead\" Amount=\"" + Amount.ToString() + "\"/>\n");
							}
							else if (Amount == TheHandDetails.SmallBlindAmount + TheHandDetails.BigBlindAmount)
							{
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"PostedBlind\" Amount=\"" + TheHandDetails.BigBlindAmount.ToString() + "\"/>\n");
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"PostedDead\" Amount=\"" + TheHandDetails.SmallBlindAmount.ToString() + "\"/>\n");
								PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + TheHandDetails.BigBlindAmount;
							}
							else
							{
								SB.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"PostedBlind\" Amount=\"" + Amount.ToString() + "\"/>\n");
								PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
							}
							SB.Append("<DetailLine Action=\"DealingDownCards\" />\n");
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
							WagersTotal += Amount;
						}
						catch { }
					}
					else if (Line.EndsWith("End of game") || Line.StartsWith("[-------------------") || Line.StartsWith("End of game") || Line.Contains(") Real Money") || Line.EndsWith(" reconnected") || Line.EndsWith(" was disconnected")) // Ignore
						continue;
				}

				decimal TotalReturned = 0;
				string FourthHighestNameBet = "";
				// Here the returned-chip deduction runs whenever an all-in was seen, using the
				// same top-two comparison as the DAT parser. The result becomes a synthetic
				// main-pot win line so it is parsed like the real ones: 12.5 becomes 'NAME wins
				// $12.50 from the main pot'.
				if (DidAllIn)
				{
					decimal HighestBet = new decimal(0);
					decimal SecondHighestBet = new decimal(0);
					foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisHand)
					{
						if (kvp.Value > HighestBet)
						{
							SecondHighestBet = HighestBet;
							HighestBet = kvp.Value;
						}
						else if (kvp.Value > SecondHighestBet)
						{
							SecondHighestBet = kvp.Value;
						}
					}
					foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisHand)
					{
						if (kvp.Value > SecondHighestBet)
						{
							FourthHighestNameBet = kvp.Key;
							decimal DifferenceAmount = kvp.Value - SecondHighestBet;
							TotalReturned = DifferenceAmount;
							break;
						}
					}
				}
				if (TotalReturned > 0)
				{
					string TheReturn = FourthHighestNameBet + " wins $" + TotalReturned.ToString("0.00") + " from the main pot";
					// With one win line, the returned amount goes first, so the reverse loop
					// handles it last; otherwise it goes second.
					if (Collections.Count == 1) // Not a split pot, so put it at the top
					{
						Collections.Insert(0, TheReturn);
					}
					else
					{
						Collections.Insert(1, TheReturn);
					}
				}
				StringBuilder SB2 = new StringBuilder();
				// Win lines are read from the last one back. The name is everything before the
				// final ' wins ', and the amount is the word after 'wins ' with '$' removed. A win
				// is accepted while the pot stays within the wagers. When it is the only win, it
				// may instead be accepted minus the small blind, if that matches exactly or, in a
				// cash game, stays within the wagers. Rejected lines write nothing.
				for (int i = Collections.Count - 1; i >= 0; i--)
				{
					string Name = Collections[i].Substring(0, Collections[i].LastIndexOf(" wins "));
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Collections[i], "wins ", " ", true).Replace("$", ""));

					if (PotTotal + Amount <= WagersTotal)
					{
						PotTotal += Amount;
						SB2.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Wins\" Amount=\"" + Amount.ToString() + "\"/>\n");
					}
					else if (Collections.Count == 1 && (PotTotal + Amount - TheHandDetails.SmallBlindAmount == WagersTotal || (PotTotal + Amount - TheHandDetails.SmallBlindAmount <= WagersTotal && !TheHandDetails.IsTourney)))
					{
						Amount = Amount - TheHandDetails.SmallBlindAmount;
						PotTotal += Amount;
						SB2.Append("<DetailLine PlayerName=\"" + EscapeAttribute(Name) + "\" Action=\"Wins\" Amount=\"" + Amount.ToString() + "\"/>\n");
					}
				}

				// The placeholder is replaced by the accepted wins. A hand with no win lines never
				// had a placeholder.
				SB.Replace("WINCOLLECTION", SB2.ToString());
                
                if (TheHandDetails.BigBlindAmount == 0 || TheHandDetails.GameNumber == "") TheHandDetails.IsError = true;

				if (TheHandDetails.IsError)
				{
					return "Parsing Error";
				}

				// This header carries fewer attributes than the DAT output: no tourney type,
				// tables, size or speed, and no MaxSeats.
				StringBuilder HHResult = new StringBuilder();
				XmlWriter writer = XmlWriter.Create(HHResult);
				writer.WriteStartDocument();
				writer.WriteStartElement("HandDetails");
				writer.WriteAttributeString("SiteName", TheHandDetails.SiteName);
				writer.WriteAttributeString("GameNumber", TheHandDetails.GameNumber);
				writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(TheHandDetails.ThePokerGame));
				writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(TheHandDetails.ThePokerGameType));
				writer.WriteAttributeString("BigBlindAmount", TheHandDetails.BigBlindAmount.ToString());
				writer.WriteAttributeString("SmallBlindAmount", TheHandDetails.SmallBlindAmount.ToString());
				writer.WriteAttributeString("Ante", TheHandDetails.Ante.ToString());
				writer.WriteAttributeString("HandDate", TheHandDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
				writer.WriteAttributeString("TableName", TheHandDetails.TableName);
				writer.WriteAttributeString("RealMoney", TheHandDetails.IsRealMoney.ToString());
				writer.WriteAttributeString("IsTourney", TheHandDetails.IsTourney.ToString());
				writer.WriteAttributeString("TourneyBuyin", TheHandDetails.TourneyBuyin.ToString());
				writer.WriteAttributeString("TourneyEntryFee", TheHandDetails.TourneyEntryFee.ToString());
				writer.WriteAttributeString("TourneyNumber", TheHandDetails.TourneyNumber);
				writer.WriteAttributeString("ButtonSeat", TheHandDetails.ButtonSeat.ToString());
				writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(TheHandDetails.Currency));
				writer.WriteRaw("\n<DetailLines>\n");
				writer.WriteRaw(SB.ToString());
				writer.WriteRaw("</DetailLines>");
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Flush();
				writer.Close();
				return HHResult.ToString();
			}
        }

		/// <summary>
		/// Parses a fast-table hand whose header holds 'Game #'. This parser takes the log's
		/// amounts as stated: raises and 'bets to' are street totals, calls and plain bets are
		/// chips added, and uncalled bets appear as their own lines, so no pot check is made. Texts
		/// that look incomplete, by length or by a missing summary line, return SKIP_HAND, as do
		/// hands without a currency sign.
		/// </summary>
		public static string ProcessFastTableHand(string Hand, string Filename)
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

			System.Text.StringBuilder SB = new System.Text.StringBuilder();
			HandDetails TheHandDetails = new HandDetails();
			TheHandDetails.SiteName = "Prima";
			bool EndOfHand = false;
			System.Collections.Generic.Dictionary<int, PlayerSeat> PlayersAtSeats = new System.Collections.Generic.Dictionary<int, PlayerSeat>();
			System.Collections.Generic.Dictionary<string, decimal> PlayerPutInThisHand = new System.Collections.Generic.Dictionary<string, decimal>();
			System.Collections.Generic.Dictionary<string, decimal> PlayerPutInThisStreet = new System.Collections.Generic.Dictionary<string, decimal>();
			System.Collections.Generic.Dictionary<string, decimal> PlayerFiguredStackAmounts = new System.Collections.Generic.Dictionary<string, decimal>();
			System.Collections.Generic.Dictionary<string, int> PlayerPositions = new System.Collections.Generic.Dictionary<string, int>();
			System.Collections.Generic.List<string> WinnerNames = new List<string>();

			if (Hand.Length < 120)
				return "SKIP_HAND"; // Hand not complete yet, so skip it.

			Hand = Hand.Replace("\r\n", "\n");

			// The currency sign is looked for in the seat list only, then removed from the whole
			// hand, so every amount below parses as a plain decimal.
			string Currency = FindCurrency(Hand);
			if (Currency == null)
				return "SKIP_HAND"; // Playing money

			Hand = Hand.Replace(Currency, "");
			if (Currency == "€" || Currency == "â‚¬") TheHandDetails.Currency = CurrencyType.Currency_Euro;
			else if (Currency == "£") TheHandDetails.Currency = CurrencyType.Currency_GBP;
			else TheHandDetails.Currency = CurrencyType.Currency_USD;

			string[] Lines = Hand.Split(new String[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
			if (Lines.Length <= 0)
			{
				return "";
			}

			for (int i = 0; i < Lines.Length; i++)
			{
				string Line = Lines[i];
				// A line may start with a short prefix ending in a pipe within its first three
				// characters. The prefix is cut off so the StartsWith tests match.
				if (Line.IndexOf('|') >= 0 && Line.IndexOf('|') < 3) Line = Line.Substring(Line.IndexOf('|') + 1);
				if (Line.StartsWith("Fast Poker Game #"))
				{
					try
					{
						string TimeSplit = Line;
						// The header has four ' - ' parts: game number and table, blinds as
						// 'small/big', game description, and time then date. Fewer parts make the
						// indexing throw, which marks an error.
						string[] SplitOne = TimeSplit.Split(new string[] { " - " }, StringSplitOptions.RemoveEmptyEntries);
						string hstring = SplitOne[0];
						string bstring = SplitOne[1];
						string sstring = SplitOne[2];
						string dtstring = SplitOne[3];

						// Hyphens are removed from the game number, so '12-345' gives '12345'. The
						// table name sits between 'Table ' and ' (', and '(N max)' gives the seat
						// count, or 10 when absent.
						TheHandDetails.GameNumber = CommonFunctions.GetBetween(hstring, " #", ":", false).Replace("-", "");

						TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(hstring, "Table ", " (", false));
						if (hstring.Contains(" max)")) Int32.TryParse(CommonFunctions.GetBetween(hstring, " (", " max)", true), out TheHandDetails.MaxTableSeats);
						if (TheHandDetails.MaxTableSeats == 0)
						TheHandDetails.MaxTableSeats = 10;

						// Lower-case 'omaha h' is tested before 'omaha ' so hi-lo is not taken for
						// plain Omaha; anything else is hold'em.
						if (sstring.ToLower().Contains("omaha h")) TheHandDetails.ThePokerGame = PokerGame.OmahaHiLo;
						else if (sstring.ToLower().Contains("omaha ")) TheHandDetails.ThePokerGame = PokerGame.Omaha;
						else TheHandDetails.ThePokerGame = PokerGame.TexasHoldem;


						// The limit word picks one of the Zoom game types. A description without
						// 'nl ', 'pl ' or 'fl ' returns INVALID_GAME.
						if (sstring.ToLower().Contains("nl "))
							TheHandDetails.ThePokerGameType = PokerGameType.ZoomNLHoldem;
						else if (sstring.ToLower().Contains("pl "))
							TheHandDetails.ThePokerGameType = PokerGameType.ZoomPLHoldem;
                        else if (sstring.ToLower().Contains("fl "))
                            TheHandDetails.ThePokerGameType = PokerGameType.ZoomLIMHoldem;
                        else
						{
							return "INVALID_GAME";
						}

						if (TheHandDetails.ThePokerGameType == PokerGameType.ZoomLIMHoldem)
						{
							// Fixed-limit blinds are halved. When the halved big blind is 0.25,
							// the small blind is set to 0.1 instead of 0.125, as with stakes of
							// 0.25/0.50.
							TheHandDetails.SmallBlindAmount = (Decimal.Parse(bstring.Split('/')[0])) / 2;
							TheHandDetails.BigBlindAmount = (Decimal.Parse(bstring.Split('/')[1])) / 2;
                            if (TheHandDetails.BigBlindAmount == 0.25M) TheHandDetails.SmallBlindAmount = 0.1M;
						}
						else
						{
							TheHandDetails.SmallBlindAmount = (Decimal.Parse(bstring.Split('/')[0]));
							TheHandDetails.BigBlindAmount = (Decimal.Parse(bstring.Split('/')[1]));
						}

						// The fast-table time string puts the time before the date.
						TheHandDetails.HandDate = GetStartDateFromPrimaFastString(dtstring);

						// Every fast-table hand that reaches this point had a currency sign and is
						// marked as real money.
						TheHandDetails.IsRealMoney = true;
					}
					catch (Exception ex)
					{
						TheHandDetails.IsError = true;
					}
				}
				else if (Line.StartsWith("Seat ") && Line.Contains(": ") && Line.Contains(" ("))
				{
					try
					{
						string Name = "";
						// The name runs from after the first ': ' to the last ' (', so a name
						// containing ' (' is kept whole; if that gives nothing, GetBetween is
						// tried instead. The stack is the text after '(' up to the next space.
						int spos = Line.IndexOf(": ");
						if (spos >= 0) spos = spos + 2;
						int epos = Line.LastIndexOf(" (");
						if ((spos >= 0) && (epos >= 0) && (spos < epos)) Name = Line.Substring(spos, epos - spos);
						if (String.IsNullOrEmpty(Name))
							Name = CommonFunctions.GetBetween(Line, ": ", " (", false).Trim();
						int Seat = Int32.Parse(CommonFunctions.GetBetween(Line, "Seat ", ":", false));
						decimal StackSize = Decimal.Parse(CommonFunctions.GetBetween(Line, "(", " ", true));

						SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Seat\" SeatNumber=\"" + Seat + "\" StackSize=\"" + StackSize.ToString() + "\"/>\n");
						PlayerSeat player = new PlayerSeat();
						player.PlayerName = Name;
						player.StackSize = StackSize;
						player.SeatNumber = Seat;

						// Seat number and name must both be new. A repeat throws, and the catch
						// drops the seat.
						PlayersAtSeats.Add(Seat, player);
						PlayerFiguredStackAmounts.Add(Name, player.StackSize);
						PlayerPutInThisStreet.Add(Name, 0);
						PlayerPutInThisHand.Add(Name, 0);
						PlayerPositions.Add(Name, Seat);
					}
					catch (Exception ex) { }
				}
				else if (Line.Contains(" has the button"))
				{
					// The button is found by name through PlayerPositions, so the seat line must
					// come earlier.
					string Name = Line.Substring(0, Line.LastIndexOf(" has the button"));
					TheHandDetails.ButtonSeat = PlayerPositions[Name];
				}
				else if (Line == "*** Hole cards ***")
				{
					SB.Append("<DetailLine Action=\"DealingDownCards\" />\n");
				}
				else if (Line.StartsWith("*** Flop ***"))
				{
					ZeroOutPlayerPutIn(PlayerPutInThisStreet);
					// Flop cards are already in short form inside brackets; spaces and commas are
					// removed, so '[Ah, Kd, 2c]' gives 'AhKd2c'. Turn and river keep the bracket
					// text as it stands.
					string CardString = CommonFunctions.GetBetween(Line, "[", "]", true).Replace(" ", "").Replace(",", "");
					SB.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + CardString + "\" />\n");
				}
				else if (Line.StartsWith("*** Turn ***"))
				{
					ZeroOutPlayerPutIn(PlayerPutInThisStreet);
					string CardString = CommonFunctions.GetBetween(Line, "[", "]", true);
					SB.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + CardString + "\" />\n");
				}
				else if (Line.StartsWith("*** River ***"))
				{
					ZeroOutPlayerPutIn(PlayerPutInThisStreet);
					string CardString = CommonFunctions.GetBetween(Line, "[", "]", true);
					SB.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + CardString + "\" />\n");
				}
				else if (Line.StartsWith("Dealt to "))
				{
					try
					{
						// The name lies between 'Dealt to ' and the last ' ['. Before the summary
						// these are hole cards. After it, the cards of players who did not show
						// are written as mucks.
						string Name = Line.Substring(Line.IndexOf("Dealt to ") + 9, Line.LastIndexOf(" [") - Line.IndexOf("Dealt to ") - 9);
						string CardString = CommonFunctions.GetBetween(Line, "[", "]", true).Replace(" ", "").Replace(",", "");
						if (!EndOfHand)
						{
							SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"HeroCards\" Cards=\"" + CardString + "\" />\n");
						}
						else if (!WinnerNames.Contains(Name))
							SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Mucks\" Cards=\"" + CardString + "\" />\n");
					}
					catch { }
				}
				else if (Line.IndexOf(" posts the small blind") > 0)
				{
					// The all-in suffix is dropped so the amount is the last text after 'blind, '.
					Line = Line.Replace(", and is all-in", "");
					string Name = Line.Substring(0, Line.LastIndexOf(" posts")).Trim();
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "blind, ", "", true));
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"PostedSB\" Amount=\"" + Amount.ToString() + "\"/>\n");
					PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
					PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
				}
				else if (Line.IndexOf(" posts the big blind") > 0)
				{
					Line = Line.Replace(", and is all-in", "");
					string Name = Line.Substring(0, Line.LastIndexOf(" posts")).Trim();
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "blind, ", "", true));
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"PostedBB\" Amount=\"" + Amount.ToString() + "\"/>\n");
					PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
					PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
				}
				else if (Line.Contains(" folds"))
				{
					// Folds are matched anywhere in the line, and this test runs before the calls,
					// checks and bets tests.
					string Name = Line.Substring(0, Line.LastIndexOf(" folds")).Trim();
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Folds\" />\n");
				}
				else if (Line.IndexOf(" calls") > 0)
				{
					Line = Line.Replace(", and is all-in", "");
					string Name = Line.Substring(0, Line.IndexOf(" calls ")).Trim();
					// Calls state the chips added, so they are added without subtraction.
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " calls ", "", true));
					PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
					PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Calls\" Amount=\"" + Amount.ToString() + "\"/>\n");
				}
				else if (Line.IndexOf(" checks") > 0)
				{
					string Name = Line.Substring(0, Line.LastIndexOf(" checks")).Trim();
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Checks\"/>\n");
				}
				else if (Line.IndexOf(" raises to ") > 0)
				{
					Line = Line.Replace(", and is all-in", "");
					string Name = Line.Substring(0, Line.IndexOf(" raises to ")).Trim();
					// 'raises to' gives the street total, so the street amount is subtracted: a
					// big blind of 2 raising to 8 adds 6.
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " raises to ", "", true)) - PlayerPutInThisStreet[Name];
					PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
					PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Raises\" Amount=\"" + Amount.ToString() + "\"/>\n");
				}
				else if (Line.IndexOf(" bets to ") > 0)
				{
					Line = Line.Replace(", and is all-in", "");
					string Name = Line.Substring(0, Line.IndexOf(" bets to ")).Trim();
					// 'bets to' is handled like a raise. It must be tested before plain ' bets ',
					// which also matches it.
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " bets to ", "", true)) - PlayerPutInThisStreet[Name];
					PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
					PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Bets\" Amount=\"" + Amount.ToString() + "\"/>\n");
				}
				else if (Line.IndexOf(" bets ") > 0)
				{
					Line = Line.Replace(", and is all-in", "");
					string Name = Line.Substring(0, Line.IndexOf(" bets ")).Trim();
					// A plain bet states the chips added.
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " bets ", "", true));
					PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
					PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Bets\" Amount=\"" + Amount.ToString() + "\"/>\n");
				}
				else if (Line.IndexOf(" wins the pot ") > 0)
				{
					string Name = Line.Substring(0, Line.LastIndexOf(" wins the pot "));
					// A space is appended so the amount always has a terminator, even at the end
					// of the line.
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line + " ", " wins the pot ", " ", true));
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Wins\" Amount=\"" + Amount.ToString() + "\"/>\n");
				}
				else if (Line.StartsWith("Uncalled bet returned to "))
				{
					// Uncalled chips come off both the street and hand totals and are written as a
					// Returned line.
					string Name = CommonFunctions.GetBetween(Line, "Uncalled bet returned to ", ": ", true);
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, ": ", "", true));
					PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] - Amount;
					PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] - Amount;
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Returned\" Amount=\"" + Amount.ToString() + "\"/>\n");
				}
				else if (Line.IndexOf(" shows [") > 0)
				{
					string Name = Line.Substring(0, Line.IndexOf(" shows ["));
					string CardString = CommonFunctions.GetBetween(Line, "[", "]", true).Replace(" ", "");
					SB.Append("<DetailLine PlayerName=\"" + Name.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Shows\" Cards=\"" + CardString + "\"/>\n");
					// Players who show are recorded so their dealt-to lines after the summary are
					// not written again as mucks.
					WinnerNames.Add(Name);
				}
				else if (Line.Contains("*** Summary ***"))
				{
					// Only the summary marker makes the hand complete; without it the method
					// returns SKIP_HAND.
					EndOfHand = true;
				}
			}

			if (!EndOfHand) return "SKIP_HAND"; // Hand not complete yet, so skip it.

			if (TheHandDetails.BigBlindAmount == 0 || TheHandDetails.GameNumber == "") TheHandDetails.IsError = true;

			if (TheHandDetails.IsError)
			{
				return "Parsing Error";
			}

			StringBuilder HHResult = new StringBuilder();
			XmlWriter writer = XmlWriter.Create(HHResult);
			writer.WriteStartDocument();
			writer.WriteStartElement("HandDetails");
			writer.WriteAttributeString("SiteName", TheHandDetails.SiteName);
			writer.WriteAttributeString("GameNumber", TheHandDetails.GameNumber);
			writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(TheHandDetails.ThePokerGame));
			writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(TheHandDetails.ThePokerGameType));
			writer.WriteAttributeString("BigBlindAmount", TheHandDetails.BigBlindAmount.ToString());
			writer.WriteAttributeString("SmallBlindAmount", TheHandDetails.SmallBlindAmount.ToString());
			writer.WriteAttributeString("Ante", TheHandDetails.Ante.ToString());
			writer.WriteAttributeString("HandDate", TheHandDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
			writer.WriteAttributeString("TableName", TheHandDetails.TableName);
			writer.WriteAttributeString("RealMoney", TheHandDetails.IsRealMoney.ToString());
			writer.WriteAttributeString("IsTourney", TheHandDetails.IsTourney.ToString());
			writer.WriteAttributeString("TourneyBuyin", TheHandDetails.TourneyBuyin.ToString());
			writer.WriteAttributeString("TourneyEntryFee", TheHandDetails.TourneyEntryFee.ToString());
			writer.WriteAttributeString("TourneyNumber", TheHandDetails.TourneyNumber);
			writer.WriteAttributeString("TourneyType", TheHandDetails.TourneyType);
			writer.WriteAttributeString("TourneyTables", TheHandDetails.TourneyTables.ToString());
			writer.WriteAttributeString("TourneySize", TheHandDetails.TourneySize.ToString());
			writer.WriteAttributeString("TourneySpeed", TheHandDetails.TourneySpeed.ToString());
			writer.WriteAttributeString("ButtonSeat", TheHandDetails.ButtonSeat.ToString());
			writer.WriteAttributeString("MaxSeats", TheHandDetails.MaxTableSeats.ToString());
			writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(TheHandDetails.Currency));
			writer.WriteRaw("\n<DetailLines>\n");
			// Backspace and 0x1F control characters are replaced by spaces before the raw write,
			// because XML 1.0 does not allow them in content.
			writer.WriteRaw(SB.Replace("\b", " ").Replace("\x1F", " ").ToString());
			writer.WriteRaw("</DetailLines>");
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
			writer.Close();
			return HHResult.ToString();
		}

		/// <summary>
		/// The seat list runs from the first '|Seat ' (or a line starting 'Seat ') to the
		/// hole-cards marker; if either is missing, the whole hand is searched. Signs are tried in
		/// the order euro, the alternate euro form, pound, dollar, and the first one found is
		/// returned. With none found the result is null.
		/// </summary>
		private static string FindCurrency(string Hand)
		{
			// This function only searches for currency in appropriate places, ignoring
			// other areas of the hand to avoid incorrectly identifying $50/$100 blinds as being played in euros.

			int tbLoc = Hand.IndexOf("|Seat ");
			if (tbLoc < 0) tbLoc = Hand.IndexOf("\nSeat ");
			int hcLoc = Hand.IndexOf("*** Hole cards ***");

			string SeatList;
			if (tbLoc >= 0 && hcLoc >= 0) SeatList = Hand.Substring(tbLoc, hcLoc - tbLoc);
			else SeatList = Hand;

			if (SeatList.Contains("€")) return "€";
			else if (SeatList.Contains("â‚¬")) return "â‚¬";
			else if (SeatList.Contains("£")) return "£";
			else if (SeatList.Contains("$")) return "$";
			else return null;
		}

		/// <summary>
		/// Parses 'yyyy-MM-dd HH:mm:ss': the first space splits the date from the time, dashes
		/// split the date and colons split the time. Missing parts or non-numbers throw, and the
		/// callers' catches turn that into an error. Anything after a second space is ignored.
		/// </summary>
		private static DateTime GetStartDateFromPrimaString(string DateString)
		{
			var DateString2 = DateString;
			var ds1 = DateString2.Split(' ')[0];
			var ds2 = ds1.Split('-');
			var ds3 = DateString2.Split(' ')[1];
			var ds4 = ds3.Split(':');
			var TheYear = Int32.Parse(ds2[0]);
			var TheMonth = Int32.Parse(ds2[1]);
			var TheDay = Int32.Parse(ds2[2]);
			var TheHour = Int32.Parse(ds4[0]);
			var TheMinute = Int32.Parse(ds4[1]);
			var TheSecond = Int32.Parse(ds4[2]);

			return new DateTime(TheYear, TheMonth, TheDay, TheHour, TheMinute, TheSecond);
		}

		/// <summary>
		/// Parses a trimmed 'HH:mm:ss yyyy/MM/dd' string, time first, and throws on bad input in
		/// the same way.
		/// </summary>
		private static DateTime GetStartDateFromPrimaFastString(string DateString)
		{
			var DateString2 = DateString.Trim();
			var ds1 = DateString2.Split(' ')[0];
			var ds2 = ds1.Split(':');
			var ds3 = DateString2.Split(' ')[1];
			var ds4 = ds3.Split('/');
			var TheYear = Int32.Parse(ds4[0]);
			var TheMonth = Int32.Parse(ds4[1]);
			var TheDay = Int32.Parse(ds4[2]);
			var TheHour = Int32.Parse(ds2[0]);
			var TheMinute = Int32.Parse(ds2[1]);
			var TheSecond = Int32.Parse(ds2[2]);

			return new DateTime(TheYear, TheMonth, TheDay, TheHour, TheMinute, TheSecond);
		}

        /// <summary>
        /// Finds the next occupied seat after Seat, counting up to 10 and wrapping once to 1.
        /// Example: with seats 2 and 5, starting at 5, seats 6 to 10 are empty, so the count wraps
        /// and returns 2. Passing 10 again after the wrap throws 'Seat Not Found'.
        /// </summary>
        private static int GetNextAvailableSeat(int Seat, Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            int rSeat = Seat;
            bool rRotated = false;
            do
            {
                rSeat++;
                if (rSeat > 10 && !rRotated)
                {
                    rSeat = 1;
                    rRotated = true;
                }
                else if (rSeat > 10 && rRotated)
                {
                    throw new Exception("Seat Not Found");
                }
                if (PlayersAtSeats.ContainsKey(rSeat))
                {
                    return rSeat;
                }
            } while (rSeat < 11);
            return 0;
        }

        /// <summary>
        /// Sets every street amount to zero at a new street. The keys are copied to a list first so
        /// the dictionary is not changed while it is being enumerated.
        /// </summary>
        private static void ZeroOutPlayerPutIn(System.Collections.Generic.Dictionary<string, decimal> playerPutInThisStreet)
        {
            List<string> Names = new List<string>();
            foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
            {
                Names.Add(kvp.Key);
            }
            for (int I = 0; I < Names.Count; I++)
            {
                playerPutInThisStreet[Names[I]] = new decimal(0);
            }
        }


		/// <summary>
		/// Version-2 entry for a first attempt, returning HandLine objects and a filled
		/// HandDetailSection instead of XML.
		/// </summary>
		private static string ProcessPrimaDatHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
		{
			return ProcessPrimaDatHandVersion2(Hand, Filename, false, out handLines, out handDetailSection);
		}

		/// <summary>
		/// Runs the same two-pass DAT parse as ProcessPrimaDatHand, but each DetailLine becomes a
		/// HandLine of alias, action, amount and card text, and no XML is built. Both out
		/// parameters are created first, so every early return leaves them set. On success,
		/// Hand.ToHandDetailsSection fills the section and the method returns 'Parser_Version_2'.
		/// </summary>
		private static string ProcessPrimaDatHandVersion2(string Hand, string Filename, bool ForceOldWagerMethod, out List<HandLine> handLines, out HandDetailSection handDetailSection)
		{
			handLines = new List<HandLine>();
			handDetailSection = new HandDetailSection();
			
			// As in the other parsers, this changes the culture for the rest of the calling
			// thread.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

			HandDetails TheHandDetails = new HandDetails();
			TheHandDetails.SiteName = "Prima";
			bool FirstLine = false;
			bool PreFlop = true;
			decimal PotTotal = 0;
			decimal WagersTotal = 0;
			bool SmallBlind = false;
			decimal TourneyPot = 0; // Used for finding tourney finishes

			// Finding the calculated finishing places of each player in a tourney
			Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
			Dictionary<string, decimal> PlayerPutInThisHand = new Dictionary<string, decimal>();
			Dictionary<string, decimal> PlayerPutInThisStreet = new Dictionary<string, decimal>();
			Dictionary<string, decimal> PlayerFiguredStackAmounts = new Dictionary<string, decimal>();
			Dictionary<string, decimal> TotalWinnings = new Dictionary<string, decimal>();
			Dictionary<string, decimal> PlayerSpecialBalances = new Dictionary<string, decimal>();
			List<KeyValuePair<string, decimal>> PlayerWinnings = new List<KeyValuePair<string, decimal>>();
			decimal TotalReturned = 0;
			bool DidAllIn = false;
			bool VersionTwoParser = true;
			// End tourney finishing places

			Hand = Hand.Replace("\r\n", "\n");

			TheHandDetails.Currency = CurrencyType.Currency_USD;

			if (Hand.Contains("ExtendedTableName"))
			{
				try
				{
					string Find = "tablename=\"" + CommonFunctions.GetBetween(Hand, " tablename=\"", "\"", false) + "\"";
					string Replace = ("tablename=\"" + CommonFunctions.GetBetween(Hand, "ExtendedTableName: ", "", false) + "\"").Trim();
					Hand = Hand.Replace(Find, Replace);

				}
				catch { }
			}

			string TheLineBreak = GetLineBreak(Hand);
			string[] Lines = Hand.Split(new String[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
			if (Lines.Length <= 0)
			{
				return "";
			}

			// First pass, as in ProcessPrimaDatHand: only seat lines up to the first dealt card or
			// action are read, for stacks, special balances and the tourney chip total.
			for (int i = 0; i < Lines.Length; i++)
			{
				string Line = Lines[i];
				if (Line.Contains("<Seat num="))
				{
					try
					{
						string Name = CommonFunctions.GetBetween(Line, "alias=\"", "\"", false);
						int Seat = Int32.Parse(CommonFunctions.GetBetween(Line, "num=\"", "\"", false));
						if (Line.Contains("dealer=\"true\"")) TheHandDetails.ButtonSeat = Seat;
						if (Seat > TheHandDetails.MaxTableSeats) TheHandDetails.MaxTableSeats = Seat;
						decimal Amount = System.Decimal.Parse(CommonFunctions.GetBetween(Line, "balance=\"", "\"", false));
						try
						{
							decimal Amount2 = 0.0M;
							Decimal.TryParse(CommonFunctions.GetBetween(Line, "endbalance=\"", "\"", false), out Amount2);
							// Handling for a username change or rebuys during a bust-out quick play tourney.
							if (Amount == 0 && Amount2 > 0)
							{
								string Blinds = CommonFunctions.GetBetween(Hand, "stakes=\"", "\"", false);
								// The substitute stack of 1000 big blinds is subtracted here and
								// added back after the seat is stored, leaving TourneyPot
								// unchanged for this seat.
								Amount = 1000 * Decimal.Parse(Blinds.Split('|')[1]);
								TourneyPot -= Amount;
							}
							else if (Amount2 > 0 && Amount > 0)
							{
								PlayerSpecialBalances.Add(Name, Amount2 - Amount);
							}
						}
						catch { }

						// Adding some extra amounts for Tourney Finishing calculations
						PlayerSeat player = new PlayerSeat();
						player.PlayerName = Name;
						player.StackSize = Amount;
						player.SeatNumber = Seat;

						PlayersAtSeats.Add(Seat, player);
						PlayerFiguredStackAmounts.Add(Name, player.StackSize);
						PlayerPutInThisStreet.Add(Name, new decimal(0.0));
						PlayerPutInThisHand.Add(Name, new decimal(0.0));
						TourneyPot += Amount;
					}
					catch (Exception ex) { }
				}
				else if (
					Line.Contains("type=\"SmallBlind\"")
					|| Line.Contains("type=\"BigBlind\"")
					|| Line.Contains("type=\"PostedToPlay\"")
					|| Line.Contains("type=\"Ante\"")
					)
				{
					try
					{
						string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
						decimal Amount = System.Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
					} catch {}
				}
				else if (
					Line.Contains("type=\"DealCards\"")
					|| Line.Contains("type=\"Fold\"")
					|| Line.Contains("type=\"Call\"")
					|| Line.Contains("type=\"Raise\"")
					|| Line.Contains("type=\"Bet\"")
					)
				{
					break;
				}
			}

			// Determining the game type
			if (TheHandDetails.MaxTableSeats <= 2) TheHandDetails.MaxTableSeats = 2;
			else if (TheHandDetails.MaxTableSeats <= 6) TheHandDetails.MaxTableSeats = 6;
			else if (TheHandDetails.MaxTableSeats <= 9) TheHandDetails.MaxTableSeats = 9;
			else TheHandDetails.MaxTableSeats = 10;

			// The table size has been rounded; the seat map is now rebuilt by the second pass.
			PlayersAtSeats = new Dictionary<int,PlayerSeat>();
			bool DidWin = false;

			for (int i = 0; i < Lines.Length; i++)
			{
				string Line = Lines[i];
				string NextLine = "";
				if (i + 1 < Lines.Length) NextLine = Lines[i + 1];
				if (Line.StartsWith("----PRIMA.DAT----")) Line = Line.Substring(17);
				if (Line.StartsWith("<Game id") || Line.StartsWith("<Game hhversion"))
				{
					try
					{
						if (Line.StartsWith("<Game hhversion"))
						{
							TheHandDetails.GameNumber = CommonFunctions.GetBetween(Line, "\" id=\"", "\"", false);
							// hhversion headers skip the balance check and the retry.
							VersionTwoParser = false;
						}
						else TheHandDetails.GameNumber = CommonFunctions.GetBetween(Line, "<Game id=\"", "\"", false);
						if (Line.Contains("betlimit=\"No Limit\"") || Line.Contains("betlimit=\"NL\"")) TheHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
						else if (Line.Contains("betlimit=\"Pot Limit\"") || Line.Contains("betlimit=\"PL\"")) TheHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
						else if (Line.Contains("betlimit=\"Fixed Limit\"") || Line.Contains("betlimit=\"KL\"") || Line.Contains("betlimit=\"FL\"") || Line.Contains("betlimit=\"Fixed\"")) TheHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;
						else return "INVALID_GAME";

						if (Line.Contains("Hold &apos;em") || Line.Contains("Hold&apos;em") || Line.Contains("Hold 'em") || Line.Contains("Hold'em")) TheHandDetails.ThePokerGame = PokerGame.TexasHoldem;
						else if (Line.Contains("Omaha H/L")) TheHandDetails.ThePokerGame = PokerGame.OmahaHiLo;
						else if (Line.Contains("Omaha")) TheHandDetails.ThePokerGame = PokerGame.Omaha;
						else return "INVALID_GAME";

						if (Line.Contains("tabletype=\"MTT\"") || Line.Contains("tabletype=\"STT\"")) // Tourney hand
						{
							TheHandDetails.TourneyNumber = CommonFunctions.GetBetween(Line, "[", "]", false);
							TheHandDetails.IsTourney = true;
							TheHandDetails.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin - Configuration.DefaultTourneyRake;
							TheHandDetails.TourneyEntryFee = Configuration.DefaultTourneyRake;
							TheHandDetails.TourneyTables = 1;
							TheHandDetails.TourneySpeed = 2;
						}
						else
						{
							TheHandDetails.IsTourney = false;
							TheHandDetails.TourneyBuyin = 0;
							TheHandDetails.TourneyEntryFee = 0;
							TheHandDetails.TourneyNumber = "";
						}
						string[] blinds = CommonFunctions.GetBetween(Line, "stakes=\"", "\"", false).Split('|');
						if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
						{
							TheHandDetails.SmallBlindAmount = (Decimal.Parse(blinds[0])) / 2;
							TheHandDetails.BigBlindAmount = (Decimal.Parse(blinds[1])) / 2;
						}
						else
						{
							TheHandDetails.SmallBlindAmount = (Decimal.Parse(blinds[0]));
							TheHandDetails.BigBlindAmount = (Decimal.Parse(blinds[1]));
						}

                        string HandDate = "";
                        HandDate = CommonFunctions.GetBetween(Line, "date=\"", "\"", false).Trim(); // "2018-12-01 09:00:02";
 						TheHandDetails.HandDate = GetStartDateFromPrimaString(HandDate);

                        if (Line.Contains("owA=")) TheHandDetails.Currency = CurrencyType.Currency_GBP;
                        else if (Line.Contains("rCA=") || Line.Contains("IACsIA==")) TheHandDetails.Currency = CurrencyType.Currency_Euro;

                        TheHandDetails.IsRealMoney = (Line.Contains("realmoney=\"true\""));
						if (!TheHandDetails.IsRealMoney) return "INVALID_GAME";

						if (TheHandDetails.IsTourney)
						{
							try
							{
								TheHandDetails.TableName = CommonFunctions.GetBetween(Line, " tablename=\"", "\"", false);
								while (TheHandDetails.TableName.Contains("["))
								{
									int posOne = TheHandDetails.TableName.IndexOf("[");
									int posTwo = TheHandDetails.TableName.IndexOf("]", posOne);
									TheHandDetails.TableName = TheHandDetails.TableName.Remove(posOne, posTwo - posOne + 1);
								}
								TheHandDetails.TableName = CommonFunctions.FixTableName(TheHandDetails.TableName);
								if (Line.Contains("Multi Table"))
								{
									TheHandDetails.TableName = CommonFunctions.GetBetween(Line, " tablename=\"", "\"", false);
									TheHandDetails.TableName = CommonFunctions.GetBetween(TheHandDetails.TableName, "[", "]", false);
								}

							}
							catch
							{
								TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(Line, " tablename=\"", "\"", false));
							}
						}
						else
						{
							if (Line.Contains(" ["))
								TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(Line, " tablename=\"", " [", false));
							else
								TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(Line, " tablename=\"", "\"", false));
							if (TheHandDetails.TableName.StartsWith("Blaze"))
							{
								if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem) TheHandDetails.ThePokerGameType = PokerGameType.ZoomLIMHoldem;
								else if (TheHandDetails.ThePokerGameType == PokerGameType.PLHoldem) TheHandDetails.ThePokerGameType = PokerGameType.ZoomPLHoldem;
								else TheHandDetails.ThePokerGameType = PokerGameType.ZoomNLHoldem;
							}
						}

						if (TheHandDetails.TableName.StartsWith("Double Up") || TheHandDetails.TableName.Contains(" DU "))
							TheHandDetails.TourneyType = "Double or Nothing";

						if (TheHandDetails.TableName.Contains("Super Turbo"))
							TheHandDetails.TourneySpeed = 3;
						else if (TheHandDetails.TableName.Contains("Turbo"))
							TheHandDetails.TourneySpeed = 1;
					}
					catch (Exception ex){
						TheHandDetails.IsError = true;
					}
				}
				else if (Line.Contains("type=\"DealCards\""))
				{
					try
					{
						string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
						string CardString = "";
						if (NextLine.Contains("<Card value"))
							CardString += GetCardString(NextLine);

						string xLine = "";
						if ((i + 2) < Lines.Length)
						{
							xLine = Lines[i + 2];
							CardString += GetCardString(xLine);
						}

						if ((i + 4) < Lines.Length && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
						{
							xLine = Lines[i + 3];
							CardString += GetCardString(xLine);
							xLine = Lines[i + 4];
							CardString += GetCardString(xLine);
						}

						// Hole cards become a HeroCards HandLine with zero amount and the cards in
						// the card field. Wrong lengths still reject the hand.
						if (CardString.Length == 4 && TheHandDetails.ThePokerGame == PokerGame.TexasHoldem)
						{
							handLines.Add(new HandLine(Name, "HeroCards", 0, CardString));
						}
						else if (CardString.Length == 8 && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
						{
							handLines.Add(new HandLine(Name, "HeroCards", 0, CardString));
						}
						else if (CardString.Length > 0)
							return "";
					} catch (FormatException ex){ return ""; }
				}
				else if (Line.Contains("type=\"Win\""))
				{
					DidWin = true;
				}
				else if (Line.Contains("pot=\"") && DidWin)
				{
					string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "num=\"", "\"", false))].PlayerName;
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "amount=\"", "\"", false));
					PlayerWinnings.Add(new KeyValuePair<string, decimal>(Name, Amount));
				}
				else if (Line.Contains("<Seat num="))
				{
					try
					{
						string Name = CommonFunctions.GetBetween(Line, "alias=\"", "\"", false);
						int Seat = Int32.Parse(CommonFunctions.GetBetween(Line, "num=\"", "\"", false));
						if (Line.Contains("dealer=\"true\"")) TheHandDetails.ButtonSeat = Seat;
						decimal Amount = System.Decimal.Parse(CommonFunctions.GetBetween(Line, "balance=\"", "\"", false));
						// Just in case they have a blank value for the player stack AND they don't get a final stack amount
						if (Amount == 0 && PlayerFiguredStackAmounts[Name] > 0)
							Amount = PlayerFiguredStackAmounts[Name];

						// Seat HandLines carry the seat number in the amount field and the stack
						// as text in the card field.
						handLines.Add(new HandLine(Name, "Seat", (decimal)Seat, Amount.ToString()));
						PlayerSeat player = new PlayerSeat();
						player.PlayerName = Name;
						player.StackSize = Amount;
						player.SeatNumber = Seat;

						PlayersAtSeats.Add(Seat, player);
					}
					catch (Exception ex) { }
				}
				else if (Line.Contains("type=\"DealFlop\""))
				{
					try
					{
						PreFlop = false;
                        ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string CardString = "";
						if (NextLine.Contains("<Card value"))
							CardString += GetCardString(NextLine);

						string xLine = "";
						if ((i + 2) < Lines.Length)
						{
							xLine = Lines[i + 2];
							CardString += GetCardString(xLine);
						}

						string xLine2 = "";
						if ((i + 3) < Lines.Length)
						{
							xLine2 = Lines[i + 3];
							CardString += GetCardString(xLine2);
						}

						// Board cards are HandLines with an empty name.
						if (CardString.Length == 6)
							handLines.Add(new HandLine("", "DealingFlop", 0, CardString));
						else if (CardString.Length > 0)
							return "";
					}
					catch (FormatException ex) { return ""; }
				}
				else if (Line.Contains("type=\"DealTurn\""))
				{
					try
					{
						PreFlop = false;
                        ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string CardString = "";
						if (NextLine.Contains("<Card value")) CardString = GetCardString(NextLine);

						if (CardString.Length == 2)
							handLines.Add(new HandLine("", "DealingTurn", 0, CardString));
						else if (CardString.Length > 0)
							return "";
					}
					catch (FormatException ex) { return ""; }
				}
				else if (Line.Contains("type=\"DealRiver\""))
				{
					try
					{
						PreFlop = false;
                        ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string CardString = "";
						if (NextLine.Contains("<Card value")) CardString = GetCardString(NextLine);

						if (CardString.Length == 2)
							handLines.Add(new HandLine("", "DealingRiver", 0, CardString));
						else if (CardString.Length > 0)
							return "";
					}
					catch (FormatException ex) { return ""; }
				}
				else if (Line.Contains("type=\"Fold\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
						handLines.Add(new HandLine(Name, "Folds", 0, ""));
                    } catch {}
				}
				else if (Line.Contains("type=\"Call\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
						// Calls use the same two wager methods as ProcessPrimaDatHand, chosen by
						// ForceOldWagerMethod.
						if (ForceOldWagerMethod) Amount = Amount - PlayerPutInThisStreet[Name];
                        WagersTotal += Amount;
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						handLines.Add(new HandLine(Name, "Calls", Amount, ""));
                    } catch {}
				}
				else if (Line.Contains("type=\"Check\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
						handLines.Add(new HandLine(Name, "Checks", 0, ""));
                    } catch {}
				}
				else if (Line.Contains("type=\"Raise\"") || (PreFlop && Line.Contains("type=\"Bet\"")))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
						if (ForceOldWagerMethod) Amount = Amount - PlayerPutInThisStreet[Name];
                        WagersTotal += Amount;
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						handLines.Add(new HandLine(Name, "Raises", Amount, ""));
                    } catch {}
				}
				else if (Line.Contains("type=\"Bet\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        WagersTotal += Amount;
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						handLines.Add(new HandLine(Name, "Bets", Amount, ""));
                    } catch {}
				}
				else if (Line.Contains("type=\"AllIn\""))
				{
                    try
                    {
                        FirstLine = true;
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        decimal OtherBets = 0;
                        // All-ins are classified against the largest street amount, as in the XML
                        // parser.
                        foreach (KeyValuePair<string, decimal> PPITS in PlayerPutInThisStreet)
                        {
                            if (PPITS.Value > OtherBets) OtherBets = PPITS.Value;
                        }
                        if (OtherBets == 0)
                        {
							handLines.Add(new HandLine(Name, "Bets", Amount, ""));
                        }
                        else if (OtherBets >= Amount + PlayerPutInThisStreet[Name])
                        {
							handLines.Add(new HandLine(Name, "Calls", Amount, ""));
                        }
                        else
							handLines.Add(new HandLine(Name, "Raises", Amount, ""));
                        WagersTotal += Amount;
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                    } catch {}
				}
				else if (Line.Contains("type=\"MoneyReturned\""))
				{
					string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
					// Returned money joins the payouts and turns off the deduction below.
					PlayerWinnings.Add(new KeyValuePair<string, decimal>(Name, Amount));
					TotalReturned = Amount;
				}
				else if (Line.Contains("type=\"ShowCards\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        string CardString = "";
                        if (NextLine.Contains("<Card value"))
                            CardString += GetCardString(NextLine);

                        string xLine = "";
                        if ((i + 2) < Lines.Length)
                        {
                            xLine = Lines[i + 2];
                            CardString += GetCardString(xLine);
                        }

                        if ((i + 4) < Lines.Length && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                        {
                            xLine = Lines[i + 3];
                            CardString += GetCardString(xLine);
                            xLine = Lines[i + 4];
                            CardString += GetCardString(xLine);
                        }

                        if (CardString.Length == 4 && TheHandDetails.ThePokerGame == PokerGame.TexasHoldem)
                        {
							handLines.Add(new HandLine(Name, "Shows", 0, CardString));
                        }
                        else if (CardString.Length == 8 && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                        {
							handLines.Add(new HandLine(Name, "Shows", 0, CardString));
                        }
                    }
                    catch (FormatException ex) {  }
				}
				else if (Line.Contains("type=\"MuckCards\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        if (Line.Contains("Card val"))
                        {
                            string CardString = "";
                            if (NextLine.Contains("<Card value"))
                                CardString += GetCardString(NextLine);

                            string xLine = "";
                            if ((i + 2) < Lines.Length)
                            {
                                xLine = Lines[i + 2];
                                CardString += GetCardString(xLine);
                            }

                            if ((i + 4) < Lines.Length && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                            {
                                xLine = Lines[i + 3];
                                CardString += GetCardString(xLine);
                                xLine = Lines[i + 4];
                                CardString += GetCardString(xLine);
                            }

                            if (CardString.Length == 4 && TheHandDetails.ThePokerGame == PokerGame.TexasHoldem)
                            {
								handLines.Add(new HandLine(Name, "Mucks", 0, CardString));
                            }
                            else if (CardString.Length == 8 && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                            {
							    handLines.Add(new HandLine(Name, "Mucks", 0, CardString));
                            }
                        }
                        else if (NextLine.Contains("<Card value"))
                        {
                            string CardString = "";
                            if (NextLine.Contains("<Card value"))
                                CardString += GetCardString(NextLine);

                            string xLine = "";
                            if ((i + 2) < Lines.Length)
                            {
                                xLine = Lines[i + 2];
                                CardString += GetCardString(xLine);
                            }

                            if ((i + 4) < Lines.Length && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                            {
                                xLine = Lines[i + 3];
                                CardString += GetCardString(xLine);
                                xLine = Lines[i + 4];
                                CardString += GetCardString(xLine);
                            }

                            if (CardString.Length == 4 && TheHandDetails.ThePokerGame == PokerGame.TexasHoldem)
                            {
								handLines.Add(new HandLine(Name, "Mucks", 0, CardString));
                            }
                            else if (CardString.Length == 8 && TheHandDetails.ThePokerGame != PokerGame.TexasHoldem)
                            {
							    handLines.Add(new HandLine(Name, "Mucks", 0, CardString));
                            }
                        }
                    }
                    catch (FormatException ex) {  }
				}
				else if (Line.Contains("type=\"SmallBlind\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        // Blind cap and cash-game small-blind update work as in
                        // ProcessPrimaDatHand.
                        if (Amount > PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize && PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize > 0) Amount = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize;
                        if (!TheHandDetails.IsTourney && PlayerFiguredStackAmounts[Name] != Amount) TheHandDetails.SmallBlindAmount = Amount;

                        if (SmallBlind)
							handLines.Add(new HandLine(Name, "PostedDead", Amount, ""));
                        else
                        {
							handLines.Add(new HandLine(Name, "PostedSB", Amount, ""));
                            PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                            SmallBlind = true;
                        }
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                         WagersTotal += Amount;
                    }
                    catch {}
				}
				else if (Line.Contains("type=\"BigBlind\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        if (Amount > PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize && PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize > 0) Amount = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize;
						handLines.Add(new HandLine(Name, "PostedBB", Amount, ""));
                        PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        WagersTotal += Amount;
                    }
                    catch {}
				}
				else if (Line.Contains("type=\"Ante\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        if (Amount > PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize && PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize > 0) Amount = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].StackSize;
						handLines.Add(new HandLine(Name, "PostedAnte", Amount, ""));
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        WagersTotal += Amount;
                        if (Amount > TheHandDetails.Ante) TheHandDetails.Ante = Amount;
                    }
                    catch {}
				}
				else if (Line.Contains("type=\"PostedToPlay\""))
				{
                    try
                    {
                        string Name = PlayersAtSeats[Int32.Parse(CommonFunctions.GetBetween(Line, "seat=\"", "\"", false))].PlayerName;
                        decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "value=\"", "\"", false));
                        // Posted-to-play amounts are split three ways as in ProcessPrimaDatHand;
                        // only the last case sets DidAllIn.
                        if (Amount == TheHandDetails.SmallBlindAmount)
                        {
							handLines.Add(new HandLine(Name, "PostedDead", Amount, ""));
                        }
                        else if (Amount == TheHandDetails.SmallBlindAmount + TheHandDetails.BigBlindAmount)
                        {
							handLines.Add(new HandLine(Name, "PostedBlind", TheHandDetails.BigBlindAmount, ""));
							handLines.Add(new HandLine(Name, "PostedDead", TheHandDetails.SmallBlindAmount, ""));
                            PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + TheHandDetails.BigBlindAmount;
                        }
                        else
                        {
							handLines.Add(new HandLine(Name, "PostedBlind", Amount, ""));
                            PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
                            DidAllIn = true;
                        }
                        PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
                        WagersTotal += Amount;
                    }
                    catch {}
                }
                else if (Line.Contains("PRIMA.DAT"))
                    continue;
			}

			// The returned-chip deduction uses the same top-two comparison as the XML parser.
			if (TotalReturned == 0)
			{
				// Using manual deduction past this point to find out if the player returns chips they aren't supposed to.
				TotalReturned = 0;
				string FourthHighestNameBet = "";
				if (FirstLine)
				{
					decimal HighestBet = new decimal(0);
					decimal SecondHighestBet = new decimal(0);
					foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisHand)
					{
						if (kvp.Value > HighestBet)
						{
							SecondHighestBet = HighestBet;
							HighestBet = kvp.Value;
						}
						else if (kvp.Value > SecondHighestBet)
						{
							SecondHighestBet = kvp.Value;
						}
					}
					foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisHand)
					{
						if (kvp.Value > SecondHighestBet)
						{
							FourthHighestNameBet = kvp.Key;
							decimal DifferenceAmount = kvp.Value - SecondHighestBet;
							TotalReturned = DifferenceAmount;
							break;
						}
					}
				}
				if (TotalReturned > 0)
				{
					if (PlayerWinnings.Count == 1) // Not a split pot, so put it at the top
					{
						PlayerWinnings.Insert(0, new KeyValuePair<string, decimal>(FourthHighestNameBet, TotalReturned));
					}
					else
					{
						PlayerWinnings.Insert(PlayerWinnings.Count - 1, new KeyValuePair<string, decimal>(FourthHighestNameBet, TotalReturned));
					}
				}
			}

			// Payout checks match ProcessPrimaDatHand. Accepted wins are appended as Wins
			// HandLines after the action lines and summed in TotalWinnings.
			for (int i = PlayerWinnings.Count - 1; i >= 0; i--)
			{
				string Name = PlayerWinnings[i].Key;
				decimal Amount = PlayerWinnings[i].Value;

				if (PotTotal + Amount <= WagersTotal)
				{
					PotTotal += Amount;
					handLines.Add(new HandLine(Name, "Wins", Amount, ""));

                    if (!TotalWinnings.ContainsKey(Name)) TotalWinnings.Add(Name, 0);
                    TotalWinnings[Name] += Amount;
				}

				else if (DidAllIn && PreFlop && (PotTotal + Amount - TheHandDetails.SmallBlindAmount == WagersTotal))
				{
					Amount = Amount - TheHandDetails.SmallBlindAmount;
					PotTotal += Amount;
					handLines.Add(new HandLine(Name, "Wins", Amount, ""));

                    if (!TotalWinnings.ContainsKey(Name)) TotalWinnings.Add(Name, 0);
                    TotalWinnings[Name] += Amount;
				}
				else if (DidAllIn && PlayerWinnings.Count == 1 && (PotTotal + Amount - TheHandDetails.SmallBlindAmount == WagersTotal || (PotTotal + Amount - TheHandDetails.SmallBlindAmount <= WagersTotal && !TheHandDetails.IsTourney)))
				{
					Amount = Amount - TheHandDetails.SmallBlindAmount;
					PotTotal += Amount;
					handLines.Add(new HandLine(Name, "Wins", Amount, ""));

                    if (!TotalWinnings.ContainsKey(Name)) TotalWinnings.Add(Name, 0);
                    TotalWinnings[Name] += Amount;
				}
			}

			if (!ForceOldWagerMethod && VersionTwoParser)
			{
				if (PotTotal == 0)
				{
					// The retry assigns new lists to the out parameters, replacing everything
					// built on this attempt.
					return ProcessPrimaDatHandVersion2(Hand, Filename, true, out handLines, out handDetailSection);
				}

				foreach (string PlayerName in PlayerPutInThisHand.Keys)
				{
					if (!PlayerSpecialBalances.ContainsKey(PlayerName)) continue;
					if (PlayerPutInThisHand.ContainsKey(PlayerName))
					{
						PlayerSpecialBalances[PlayerName] += PlayerPutInThisHand[PlayerName];
					}
					if (TotalWinnings.ContainsKey(PlayerName))
					{
						PlayerSpecialBalances[PlayerName] -= TotalWinnings[PlayerName];
					}
				}

				// Any nonzero special balance reruns the parse with the old wager method, at most
				// once.
				decimal Total = new decimal(0);
				// The total of negative and positive wagers should equal zero (within reason)
				foreach (decimal d in PlayerSpecialBalances.Values)
				{
					if (d > 0) Total += d;
					else Total -= d;
				}

				if (Total > 0)
				{
					return ProcessPrimaDatHandVersion2(Hand, Filename, true, out handLines, out handDetailSection);
				}
			}

            if (TheHandDetails.BigBlindAmount == 0 || TheHandDetails.GameNumber == "") TheHandDetails.IsError = true;

			if (TheHandDetails.IsTourney)
			{
				if (TheHandDetails.TourneyNumber == "") TheHandDetails.TourneyNumber = "0";
				if (Convert.ToInt16(TourneyPot / 1500) > TheHandDetails.TourneySize)
				{
					TheHandDetails.TourneySize = Convert.ToInt16(TourneyPot / 1500);
					if (TheHandDetails.TourneySize > 20)
						TheHandDetails.TourneyTables = 3;
					else if (TheHandDetails.TourneySize > 10)
						TheHandDetails.TourneyTables = 2;
				}

				// Finishes come from the same three totals as in the XML parser and are written as
				// TourneyFinished and TourneyWinnings HandLines, with the place or payout in the
				// amount field.
				Dictionary<string, int> ResultTable = CommonFunctions.GetCalculatedFinishes(PlayerFiguredStackAmounts, PlayerPutInThisHand, TotalWinnings);

				if (ResultTable.Count > 0)
				{
					if (TheHandDetails.TourneyType == "Double or Nothing" && ResultTable.ContainsValue((TheHandDetails.TourneySize / 2) + 1))
					{
						foreach (KeyValuePair<string, decimal> kvp in PlayerFiguredStackAmounts)
						{
							if (!ResultTable.ContainsKey(kvp.Key))
							{
								handLines.Add(new HandLine(kvp.Key, "TourneyFinished", 1, ""));
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TheHandDetails.TourneyBuyin * 2, ""));
							}
						}
					}

					foreach (KeyValuePair<string, int> kvp in ResultTable)
					{
						handLines.Add(new HandLine(kvp.Key, "TourneyFinished", kvp.Value, ""));

						// Payout multiples by table size match the XML parser: 4.5, 2.7 and 1.8
						// for nine players, 4.2 and 1.8 for six, and 2 for heads-up.
						if (TheHandDetails.TourneyTables == 1 && kvp.Value < 4 && TheHandDetails.TourneySize == 9) // 9-seat dedicated table gives the tourney bucks in a certain proportion.
						{
							if (kvp.Value == 1)
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TheHandDetails.TourneyBuyin * (Decimal)(4.5), ""));
							else if (kvp.Value == 2)
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TheHandDetails.TourneyBuyin * (Decimal)(2.7), ""));
							else if (kvp.Value == 3)
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TheHandDetails.TourneyBuyin * (Decimal)(1.8), ""));
							else
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
						}
						else if (TheHandDetails.TourneyTables == 1 && kvp.Value < 3 && TheHandDetails.TourneySize == 6) // 6-seat dedicated table gives the tourney bucks in a certain proportion.
						{
							if (kvp.Value == 1)
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TheHandDetails.TourneyBuyin * (Decimal)(4.2), ""));
							else if (kvp.Value == 2)
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TheHandDetails.TourneyBuyin * (Decimal)(1.8), ""));
							else
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
						}
						else if (TheHandDetails.TourneySize == 2) // Heads Up
						{
							if (kvp.Value == 1)
								handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TheHandDetails.TourneyBuyin * 2, ""));
						}
						else // default results
						{
							handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
						}

					}
				}
			}

			if (TheHandDetails.IsError)
			{
				return "Parsing Error";
			}

			if (TheHandDetails.MaxTableSeats == 0)
			{
				if (PlayerPutInThisHand.Count <= 2) TheHandDetails.MaxTableSeats = 2;
				else if (PlayerPutInThisHand.Count <= 6) TheHandDetails.MaxTableSeats = 6;
				else TheHandDetails.MaxTableSeats = 10;
			}

			if (TheHandDetails.TableName.ToLower().StartsWith("anon "))
			{
				string TheAnonNumber = "";
				foreach (char c in TheHandDetails.TableName)
				{
					if (char.IsDigit(c) || c == ' ') TheAnonNumber += c;
				}
				TheAnonNumber = TheAnonNumber.Replace("  ", " ").Trim();
				// Each HandLine named exactly 'Player N' is replaced with one whose name has the
				// tag appended directly, so 'Player 3' with tag '12' becomes 'Player 312'. Names
				// are compared whole, so 'Player 1' does not match 'Player 10'.
				for (int i = 1; i <= 10; i++)
				{
					for (int j = 0; j < handLines.Count; j++)
						if (handLines[j].PlayerName == "Player " + i)
							handLines[j] = new HandLine("Player " + i + TheAnonNumber, handLines[j].Action, handLines[j].Amount, handLines[j].Cards);
				}
			}
			
			// Header data goes into the out section through Hand.ToHandDetailsSection, and success
			// is reported by the 'Parser_Version_2' string rather than by XML.
			int Multiplier = 0;
			IxreTro.Hand.ToHandDetailsSection(TheHandDetails, ref handDetailSection, Multiplier);
			return "Parser_Version_2";
		}

		/// <summary>
		/// Version-2 counterpart of ProcessHand. DAT exports go to ProcessPrimaDatHandVersion2, and
		/// text logs are parsed as in ProcessHand but into HandLine objects. Names are stored as
		/// logged, without attribute escaping, since no XML is built here. A placeholder HandLine
		/// marks where the first win line appeared; the checked wins are inserted with
		/// Hand.HLInsertBefore against it, and the placeholder is then removed.
		/// </summary>
		public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
			if (Hand.Contains("PRIMA.DAT"))
			{
				return ProcessPrimaDatHandVersion2(Hand, Filename, out handLines, out handDetailSection);
			}
			else
			{
				handLines = new List<HandLine>();
				handDetailSection = new HandDetailSection();
				// One shared instance, so the insert anchor and the final removal refer to the
				// same object.
				HandLine WINCOLLECTION_HandLine = new HandLine("", "WINCOLLECTION", 0, "");

				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

				HandDetails TheHandDetails = new HandDetails();
				TheHandDetails.SiteName = "Prima";
				bool FirstLine = false;
				bool DidAllIn = false;
				bool PreFlop = true;
				bool HoleCardsDealt = false;
				bool SmallBlind = false;
				decimal PotTotal = 0;
				decimal WagersTotal = 0;
				List<string> Collections = new System.Collections.Generic.List<string>();
				Dictionary<int, PlayerSeat> PlayersAtSeats = new System.Collections.Generic.Dictionary<int, PlayerSeat>();
				Dictionary<string, decimal> PlayerPutInThisHand = new System.Collections.Generic.Dictionary<string, decimal>();
				Dictionary<string, decimal> PlayerPutInThisStreet = new System.Collections.Generic.Dictionary<string, decimal>();
				Dictionary<string, decimal> PlayerFiguredStackAmounts = new System.Collections.Generic.Dictionary<string, decimal>();
				TheHandDetails.Currency = CurrencyType.Currency_USD;

				Hand = Hand.Replace("\r\n", "\n");
				string TheLineBreak = GetLineBreak(Hand);

				string[] Lines = Hand.Split(new String[] { TheLineBreak }, StringSplitOptions.RemoveEmptyEntries);
				if (Lines.Length == 0)
				{
					return "";
				}

				// Find Currency Type
				System.Collections.Generic.Dictionary<string, decimal> PlayerAmounts = new System.Collections.Generic.Dictionary<string, decimal>();
				// Pre-pass as in ProcessHand: chips posted or pushed all-in before the first dealt
				// card or action are stored per name and added to that name's seat stack.
				for (int i = 0; i < Lines.Length; i++)
				{
					string Line = Lines[i];
					if (Line.Contains("€"))
					{
						TheHandDetails.Currency = CurrencyType.Currency_Euro;
						Line = Line.Replace("bet - €", "bet - $").Replace("called - €", "called - $").Replace("raised - €", "raised - $").Replace("wins - €", "wins - $").Replace("blind - €", "blind - $");
					}
					if (Line.Contains(" posted the small blind -") || Line.Contains(" posted the big blind -"))
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf("posted the")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " blind - ", "", true).Replace("$", ""));
							PlayerAmounts.Add(Name, Amount);
						}
						catch { }
					}
					else if (Line.Contains(" posted to play -"))
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf("posted to play")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " play - ", "", true).Replace("$", ""));
							PlayerAmounts.Add(Name, Amount);
						}
						catch { }
					}
					else if (Line.Contains(" went all-in - "))
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf(" went all")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "all-in - ", "", true).Replace("$", ""));
							PlayerAmounts.Add(Name, Amount);
						}
						catch { }
					}
					else if (Line.StartsWith("** Dealing card to ") || Line.EndsWith(" folded") || Line.Contains(" raised - ") || Line.Contains(" called - "))
					{
						break;
					}
				}

				for (int i = 0; i < Lines.Length; i++)
				{
					string Line = Lines[i];
					string NextLine = "";
					if (i + 1 < Lines.Length) NextLine = Lines[i + 1];

					if (Line.Contains("€"))
					{
						Line = Line.Replace("- €", "- $").Replace("wins €", "wins $");
					}
					if (NextLine.Contains("€"))
					{
						NextLine = NextLine.Replace("- €", "- $").Replace("wins €", "wins $");
					}

					if (Line.StartsWith("** Game ID "))
					{
						try
						{
							TheHandDetails.GameNumber = CommonFunctions.GetBetween(Line, "** Game ID ", " ", false);

							if (NextLine.Contains("No Limit ")) TheHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
							else if (NextLine.Contains("Pot Limit ")) TheHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
							else if (NextLine.Contains("Limit ") || NextLine.Contains("Fixed ")) TheHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;

							if (NextLine.Contains("Hold &apos;em") || NextLine.Contains("Hold 'em") || NextLine.Contains("Hold'em")) TheHandDetails.ThePokerGame = PokerGame.TexasHoldem;
							else if (NextLine.Contains("Omaha H/L")) TheHandDetails.ThePokerGame = PokerGame.OmahaHiLo;
							else if (NextLine.Contains("Omaha")) TheHandDetails.ThePokerGame = PokerGame.Omaha;
							else return "INVALID_GAME";

							if (NextLine.Contains(" - STT)") || NextLine.Contains(" - MTT)")) // Tourney hand
							{
								string TheTourneyNumber = CommonFunctions.GetBetween(NextLine, "** ", "[", false);
								TheHandDetails.TourneyNumber = "0";
								TheHandDetails.IsTourney = true;
								string BuyString = CommonFunctions.GetBetween(NextLine, " $", " B", false);
								try
								{
									TheHandDetails.TourneyBuyin = Decimal.Parse(BuyString);
								}
								catch
								{
								}
								try
								{
									TheHandDetails.TourneyEntryFee = (TheHandDetails.TourneyBuyin) * Convert.ToDecimal(0.1);
								}
								catch
								{
								}
							}
							else
							{
								TheHandDetails.IsTourney = false;
								TheHandDetails.TourneyBuyin = 0;
								TheHandDetails.TourneyEntryFee = 0;
								TheHandDetails.TourneyNumber = "";
							}
							string BlindAmounts = CommonFunctions.GetBetween(NextLine, "] (", " ", false);
							if (TheHandDetails.IsTourney)
							{
								TheHandDetails.SmallBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[0])) / 2;
								TheHandDetails.BigBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[1])) / 2;
							}
							else
							{
								if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
								{
									TheHandDetails.SmallBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[0])) / 2;
									TheHandDetails.BigBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[1])) / 2;
								}
								else
								{
									TheHandDetails.SmallBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[0]));
									TheHandDetails.BigBlindAmount = (Decimal.Parse(BlindAmounts.Split('|')[1]));
								}
							}

							string HandDate = "";
							HandDate = CommonFunctions.GetBetween(Line, "starting - ", "", false).Trim();
							TheHandDetails.HandDate = GetStartDateFromPrimaString(HandDate);

							TheHandDetails.IsRealMoney = (NextLine.Contains("Real"));
							TheHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(NextLine, "** ", " [", false));

						}
						catch (Exception ex)
						{
							TheHandDetails.IsError = true;
						}
					}
					else if (Line.StartsWith("** Dealing card to "))
					{
						FirstLine = true;
						HoleCardsDealt = true;
						string PlayerName = CommonFunctions.GetBetween(Line, "** Dealing card to ", ": ", true);
						string[] Cards = CommonFunctions.GetBetween(Line, ": ", "", true).Replace(" ", "").Replace("of", "").Split(new char[] { ',' });
						string CardString = "";
						if (Cards.Length == 2)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]);
						else if (Cards.Length == 4)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]) + GetThisCard(Cards[2]) + GetThisCard(Cards[3]);
						// HeroCards lines carry the name as logged.
						handLines.Add(new HandLine(PlayerName, "HeroCards", 0, CardString));
					}
					else if (Line.Contains("sitting in seat") && Line.Contains(" with "))
					{
						try
						{
							Line = Line.Replace("[Sitting out]", "");

							string PlayerName = CommonFunctions.GetBetween(Line, "- ", " sitting in seat", false);
							int Seat = Int32.Parse(CommonFunctions.GetBetween(Line, "sitting in seat", " with", false));
							if (Line.TrimEnd().EndsWith("[Dealer]"))
							{
								TheHandDetails.ButtonSeat = Seat;
								Line = Line.Replace(" [Dealer]", "");
							}
							decimal StackSize = Decimal.Parse(CommonFunctions.GetBetween(Line, "with ", "", true).Replace("$", "").Replace("€", ""));

							// Add stack for top-ups, and other stack additions that occur before the hand starts.
							if (PlayerAmounts.ContainsKey(PlayerName))
							{
								StackSize += PlayerAmounts[PlayerName];
							}

							// Seat number goes in the amount field and the stack text in the card
							// field, as in the DAT version-2 parser.
							handLines.Add(new HandLine(PlayerName, "Seat", Seat, StackSize.ToString()));
							PlayerSeat player = new PlayerSeat();
							player.PlayerName = PlayerName;
							player.StackSize = StackSize;
							player.SeatNumber = Seat;

							PlayersAtSeats.Add(Seat, player);
							PlayerFiguredStackAmounts.Add(PlayerName, player.StackSize);
							PlayerPutInThisStreet.Add(PlayerName, 0);
							PlayerPutInThisHand.Add(PlayerName, 0);
						}
						catch (Exception ex) { }
					}
					else if (Line.StartsWith("** Dealing the flop:"))
					{
						FirstLine = true;
						PreFlop = false;
						ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string[] Cards = CommonFunctions.GetBetween(Line, "** Dealing the flop:", "", true).Replace(" ", "").Replace("of", "").Split(new char[] { ',' });
						string CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]) + GetThisCard(Cards[2]);
						handLines.Add(new HandLine("", "DealingFlop", 0, CardString));
					}
					else if (Line.StartsWith("** Dealing the turn:"))
					{
						ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string TheCard = CommonFunctions.GetBetween(Line, "** Dealing the turn:", "", true).Replace(" ", "").Replace("of", "");
						string CardString = GetThisCard(TheCard);
						handLines.Add(new HandLine("", "DealingTurn", 0, CardString));
					}
					else if (Line.StartsWith("** Dealing the river:"))
					{
						ZeroOutPlayerPutIn(PlayerPutInThisStreet);
						string TheCard = CommonFunctions.GetBetween(Line, "** Dealing the river:", "", true).Replace(" ", "").Replace("of", "");
						string CardString = GetThisCard(TheCard);
						handLines.Add(new HandLine("", "DealingRiver", 0, CardString));
					}
					else if (Line.EndsWith(" folded"))
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.LastIndexOf(" folded"));
						handLines.Add(new HandLine(Name, "Folds", 0, ""));
					}
					else if (Line.IndexOf(" called - ") > 0)
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.IndexOf(" called - "));
						// The call amount is the street total minus what is already in, falling
						// back to the stated amount when that difference is not positive.
						decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " - ", "", true).Replace("$", "")) - PlayerPutInThisStreet[Name];
						if (Amount <= 0) Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " - ", "", true).Replace("$", ""));
						WagersTotal += Amount;
						PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
						PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						handLines.Add(new HandLine(Name, "Calls", Amount, ""));
					}
					else if (Line.IndexOf(" checked") > 0)
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.LastIndexOf(" checked"));
						handLines.Add(new HandLine(Name, "Checks", 0, ""));
					}
					else if (Line.IndexOf(" raised - ") > 0)
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.LastIndexOf(" raised - "));
						decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " - ", "", true).Replace("$", "")) - PlayerPutInThisStreet[Name];
						WagersTotal += Amount;
						PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
						PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						handLines.Add(new HandLine(Name, "Raises", Amount, ""));
					}
					else if (Line.IndexOf(" bet - ") > 0)
					{
						FirstLine = true;
						string Name = Line.Substring(0, Line.LastIndexOf(" bet - "));
						decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " - ", "", true).Replace("$", "")) - PlayerPutInThisStreet[Name];
						WagersTotal += Amount;
						PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
						PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						if (PreFlop)
							handLines.Add(new HandLine(Name, "Raises", Amount, ""));
						else
							handLines.Add(new HandLine(Name, "Bets", Amount, ""));
					}
					else if (Line.IndexOf(" went all-in - ") > 0)
					{
						// An all-in before any card or action is recorded as a small-blind post;
						// later ones are classified by the largest street amount.
						if (!HoleCardsDealt && !FirstLine)
						{
							DidAllIn = true;
							string Name = Line.Substring(0, Line.LastIndexOf(" went ")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "all-in - ", "", true).Replace("$", ""));
							handLines.Add(new HandLine(Name, "PostedSB", Amount, ""));
							WagersTotal += Amount;
							PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
						}
						else
						{
							DidAllIn = true;
							string Name = Line.Substring(0, Line.IndexOf(" went "));
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "all-in - ", "", true).Replace("$", ""));
							decimal OtherBets = 0;
							foreach (KeyValuePair<string, decimal> PPITS in PlayerPutInThisStreet)
							{
								if (PPITS.Value > OtherBets) OtherBets = PPITS.Value;
							}
							if (OtherBets == 0)
							{
								handLines.Add(new HandLine(Name, "Bets", Amount, ""));
							}
							else if (OtherBets >= Amount + PlayerPutInThisStreet[Name])
							{
								handLines.Add(new HandLine(Name, "Calls", Amount, ""));
							}
							else
								handLines.Add(new HandLine(Name, "Raises", Amount, ""));
							PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
							WagersTotal += Amount;
						}
					}
					else if (Line.Contains(" wins ") && Line.Trim().EndsWith(" the main pot"))
					{
						// The placeholder HandLine is added only once, at the first win line.
						if (Collections.Count == 0)
							handLines.Add(WINCOLLECTION_HandLine);
						Collections.Add(Line);
					}
					else if (Line.Contains(" wins ") && Line.Contains(" from side pot "))
					{
						if (Collections.Count == 0)
							handLines.Add(WINCOLLECTION_HandLine);
						Collections.Add(Line);
					}
					else if (Line.IndexOf(" shows: ") > 0)
					{
						string Name = Line.Substring(0, Line.IndexOf(" shows: "));
						string[] Cards = CommonFunctions.GetBetween(Line, ": ", "", true).Replace(" ", "").Replace("of", "").Split(new char[] { ',' });
						string CardString = "";
						if (Cards.Length == 2)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]);
						else if (Cards.Length == 4)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]) + GetThisCard(Cards[2]) + GetThisCard(Cards[3]);
						handLines.Add(new HandLine(Name, "Shows", 0, CardString));
					}
					else if (Line.Trim().EndsWith(" mucks:"))
					{
						string Name = Line.Substring(0, Line.LastIndexOf(" mucks"));
						string CardString = "";
						handLines.Add(new HandLine(Name, "Mucks", 0, CardString));
					}
					else if (Line.Contains(" mucks: "))
					{
						string Name = Line.Substring(0, Line.IndexOf(" mucks: "));
						string[] Cards = CommonFunctions.GetBetween(Line, ": ", "", true).Replace(" ", "").Replace("of", "").Split(new char[] { ',' });
						string CardString = "";
						if (Cards.Length == 2)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]);
						else if (Cards.Length == 4)
							CardString = GetThisCard(Cards[0]) + GetThisCard(Cards[1]) + GetThisCard(Cards[2]) + GetThisCard(Cards[3]);
						handLines.Add(new HandLine(Name, "Mucks", 0, CardString));
					}
					else if (Line.IndexOf(" posted the small blind -") > 0)
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf("posted the")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " blind - ", "", true).Replace("$", ""));
							if (!TheHandDetails.IsTourney && PlayerFiguredStackAmounts[Name] != Amount) TheHandDetails.SmallBlindAmount = Amount;

							if (SmallBlind)
								handLines.Add(new HandLine(Name, "PostedDead", Amount, ""));
							else
							{
								handLines.Add(new HandLine(Name, "PostedSB", Amount, ""));
								PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
								SmallBlind = true;
							}
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
							WagersTotal += Amount;
						}
						catch { }
					}
					else if (Line.IndexOf(" posted the big blind -") > 0)
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf("posted the")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " blind - ", "", true).Replace("$", ""));
							handLines.Add(new HandLine(Name, "PostedBB", Amount, ""));
							// The deal marker follows the big blind unless the hand has a
							// posted-to-play line anywhere, in which case each such line adds the
							// marker.
							if (!Hand.Contains(" posted to play -")) handLines.Add(new HandLine("", "DealingDownCards", 0, ""));
							PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
							WagersTotal += Amount;
						}
						catch { }
					}
					else if (Line.IndexOf(" posted to play -") > 0)
					{
						try
						{
							string Name = Line.Substring(0, Line.LastIndexOf("posted to play")).Trim();
							decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, " play - ", "", true).Replace("$", ""));
							if (Amount == TheHandDetails.SmallBlindAmount)
							{
								handLines.Add(new HandLine(Name, "PostedDead", Amount, ""));
							}
							else if (Amount == TheHandDetails.SmallBlindAmount + TheHandDetails.BigBlindAmount)
							{
								handLines.Add(new HandLine(Name, "PostedBlind", TheHandDetails.BigBlindAmount, ""));
								handLines.Add(new HandLine(Name, "PostedDead", TheHandDetails.SmallBlindAmount, ""));
								PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + TheHandDetails.BigBlindAmount;
							}
							else
							{
								handLines.Add(new HandLine(Name, "PostedBlind", Amount, ""));
								PlayerPutInThisStreet[Name] = PlayerPutInThisStreet[Name] + Amount;
							}
							handLines.Add(new HandLine("", "DealingDownCards", 0, ""));
							PlayerPutInThisHand[Name] = PlayerPutInThisHand[Name] + Amount;
							WagersTotal += Amount;
						}
						catch { }
					}
					else if (Line.EndsWith("End of game") || Line.StartsWith("[-------------------") || Line.StartsWith("End of game") || Line.Contains(") Real Money") || Line.EndsWith(" reconnected") || Line.EndsWith(" was disconnected")) // Ignore
						continue;
				}

				decimal TotalReturned = 0;
				string FourthHighestNameBet = "";
				// Returned chips are deduced whenever an all-in was seen, by comparing the two
				// largest hand totals.
				if (DidAllIn)
				{
					decimal HighestBet = new decimal(0);
					decimal SecondHighestBet = new decimal(0);
					foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisHand)
					{
						if (kvp.Value > HighestBet)
						{
							SecondHighestBet = HighestBet;
							HighestBet = kvp.Value;
						}
						else if (kvp.Value > SecondHighestBet)
						{
							SecondHighestBet = kvp.Value;
						}
					}
					foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisHand)
					{
						if (kvp.Value > SecondHighestBet)
						{
							FourthHighestNameBet = kvp.Key;
							decimal DifferenceAmount = kvp.Value - SecondHighestBet;
							TotalReturned = DifferenceAmount;
							break;
						}
					}
				}
				if (TotalReturned > 0)
				{
					// The returned amount becomes a synthetic main-pot win line with two decimals,
					// so it is parsed like the logged ones.
					string TheReturn = FourthHighestNameBet + " wins $" + TotalReturned.ToString("0.00") + " from the main pot";
					if (Collections.Count == 1) // Not a split pot, so put it at the top
					{
						Collections.Insert(0, TheReturn);
					}
					else
					{
						Collections.Insert(1, TheReturn);
					}
				}
				// Win lines are read from the last one back and accepted while the pot stays
				// within the wagers, with the single-win small-blind fallback.
				for (int i = Collections.Count - 1; i >= 0; i--)
				{
					string Name = Collections[i].Substring(0, Collections[i].LastIndexOf(" wins "));
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Collections[i], "wins ", " ", true).Replace("$", ""));

					if (PotTotal + Amount <= WagersTotal)
					{
						PotTotal += Amount;
						HandLine winningLine = new HandLine(Name, "Wins", Amount, "");
						// Each accepted win is inserted using the placeholder as the anchor.
						IxreTro.Hand.HLInsertBefore(winningLine, handLines, WINCOLLECTION_HandLine);
					}
					else if (Collections.Count == 1 && (PotTotal + Amount - TheHandDetails.SmallBlindAmount == WagersTotal || (PotTotal + Amount - TheHandDetails.SmallBlindAmount <= WagersTotal && !TheHandDetails.IsTourney)))
					{
						Amount = Amount - TheHandDetails.SmallBlindAmount;
						PotTotal += Amount;
						HandLine winningLine = new HandLine(Name, "Wins", Amount, "");
						IxreTro.Hand.HLInsertBefore(winningLine, handLines, WINCOLLECTION_HandLine);
					}
				}

				// The placeholder is removed once all wins are in. With no win lines it was never
				// added, and Remove changes nothing.
				handLines.Remove(WINCOLLECTION_HandLine);

				if (TheHandDetails.BigBlindAmount == 0 || TheHandDetails.GameNumber == "") TheHandDetails.IsError = true;

				if (TheHandDetails.IsError)
				{
					return "Parsing Error";
				}

				//This is where we populate our handDetails object.
				IxreTro.Hand.ToHandDetailsSection(TheHandDetails, ref handDetailSection, 0);
				return "Parser_Version_2";
			}
        }

        /// <summary>
        /// Public parameterless constructor; every other member is static, so an instance holds
        /// nothing.
        /// </summary>
        public PrimaImporter()
        {
        }
    }
}
