using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace IxreTro
{
	public partial class PartyPokerImporter
	{
		// Master function to parse the hand into a valid format for HM.
		public static string ProcessHand(string Hand, string Filename)
		{
			// Set the culture to use English for the thousand and decimal symbols
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			
			// Variables used during processing
			Hand = Hand.Replace("Ã¢", "").Replace("\0", "").Replace("Bielsko - ", "Bielsko-");
			List<HandLine> LinesOfInterest = new List<HandLine>();
			StringBuilder SummaryBuilder = new StringBuilder();
			HandDetails TheHandDetail = default(HandDetails);
			TheHandDetail.SiteName = "Party";
			TheHandDetail.ThePokerGame = PokerGame.TexasHoldem;
			
			bool bDealPoint = false; // Passed the dealing of the hole cards point?
			bool bPFActionCompleted = false; // Blinds posted?
			bool bGotBlinds = true;
			
			bool bFlop = false;
			bool bTurn = false;
			bool bRiver = false;
			bool bOnFirstBB = false;
			bool bOnFirstSB = false;
			bool bOnFirstDead = false;
			bool bSummaryLines = false;
			bool bLookForWinner = false;
			bool bFoundWinner = false;
			int TourneyFinish = 0;
			bool bChangedGBP = false;
			decimal PlayersChips = new decimal(0.0);
			List<string> Winners = new List<string>();
			string Playerjoining = "";
			Dictionary<int, PlayerSeat> PlayerSeats = new Dictionary<int, PlayerSeat>();
			Dictionary<string, decimal> PlayersPutInHand = new Dictionary<string, decimal>();
			Dictionary<string, decimal> PlayersPutInBet = new Dictionary<string, decimal>();
			Dictionary<string, decimal> PlayersStack = new Dictionary<string, decimal>();
			Dictionary<string, decimal> PlayerWinning = new Dictionary<string, decimal>();
			
			// Remove the windows carriage returns and double full stops
			Hand = Hand.Replace("\r", "").Replace("..", ".");
			
			#region PREPROCESSING CURRENCY
			// Determine if the hand is in Euro/GPB or US value and set flag
			// IMPORTANT - Three curency symbols used for Euro, one E128 == € which is correct
			// Final part looks for the currencies after the "***** <User>/Game starts *****"
			if (Hand.Contains("€") || Hand.Contains("â‚¬") || Hand.Contains("EUR") || Hand.Contains("£") || Hand.Contains("GBP"))
			{
				// For some reason some hands have € before and after $, work out which is greater and ignore that character
				int StartHandDetails = Hand.IndexOf(" *****");
				// Each currency index falls back to the earliest of its alternative spellings
				// after the first " *****" marker. A missing symbol gives -1 or 0, which the
				// following checks treat as not found.
				int IndexOfEuros = Hand.IndexOf("€", StartHandDetails);
				if (IndexOfEuros <= 0 || (Hand.IndexOf("â‚¬", StartHandDetails) > 0 && Hand.IndexOf("â‚¬", StartHandDetails) < IndexOfEuros)) IndexOfEuros = Hand.IndexOf("â‚¬", StartHandDetails);
				if (IndexOfEuros <= 0 || (Hand.IndexOf(" EUR ", StartHandDetails) > 0 && Hand.IndexOf(" EUR ", StartHandDetails) < IndexOfEuros)) IndexOfEuros = Hand.IndexOf(" EUR ", StartHandDetails);
				// 99999 stands for "not present", so a currency that never appears always loses
				// the "earliest wins" comparison below.
				if (IndexOfEuros <= 0) IndexOfEuros = 99999;
				
				int IndexOfGBP = Hand.IndexOf("£", StartHandDetails);
				if (IndexOfGBP <= 0 || (Hand.IndexOf(" GBP ", StartHandDetails) > 0 && Hand.IndexOf(" GBP ", StartHandDetails) < IndexOfGBP)) IndexOfGBP = Hand.IndexOf(" GBP ", StartHandDetails);
				if (IndexOfGBP <= 0) IndexOfGBP = 99999;
				
				int IndexOfUS = Hand.IndexOf("$", StartHandDetails);
				if (IndexOfUS <= 0 || (Hand.IndexOf(" USD ", StartHandDetails) > 0 && Hand.IndexOf(" USD ", StartHandDetails) < IndexOfUS)) IndexOfUS = Hand.IndexOf(" USD ", StartHandDetails);
				if (IndexOfUS <= 0) IndexOfUS = 99999;
				
				// Strict less-than on both sides. If no currency is found, all three are 99999 and
				// none of the branches runs, so the currency stays at the struct default.
				if (IndexOfEuros < IndexOfUS && IndexOfEuros < IndexOfGBP)
				{
					// Indicate currency as Euro
					TheHandDetail.Currency = CurrencyType.Currency_Euro;
	
					// Do the replacing last as it may remove EUR being found
					Hand = Hand.Replace("â€šÂ¬", "$").Replace("€", "$").Replace("â‚¬", "$").Replace(" EUR ", " USD ").Replace("EUR)", "USD)").Replace("EUR]", "USD]");
					// This flag picks the alternative fee table in the tournament block further
					// down. It is set only in this branch.
					bChangedGBP = true;
				}
				else if (IndexOfGBP < IndexOfUS && IndexOfGBP < IndexOfEuros)
				{
					// Indicate currency as GBP
					TheHandDetail.Currency = CurrencyType.Currency_GBP;
	
					// Do the replacing last as it may remove EUR being found
					Hand = Hand.Replace("£", "$").Replace(" GBP ", " USD ").Replace("GBP)", "USD)").Replace("GBP]", "USD]");
				}
			}
			#endregion
			
			#region PREPROCESSING
			// Get the hand history linebreak - Linux is \n, Windows is \r\n
			string lineBreak = GetLineBreak(Hand);

			// Split the hand on the line break to get the hand actions
			string[] Lines = Hand.Split(new string[] { lineBreak }, StringSplitOptions.RemoveEmptyEntries);
			
			// Every game must have at least 5-6 actions to be valid - 
			if (Lines.Length <= 5) return "SKIP_HAND";
			
			// Is it a Holdem or Omaha or Omaha Hi-Lo - almost all Party hands are NLHE
			if (Hand.Replace(" Trny:", "- ").Contains(" Omaha - ") || Hand.Replace(" Trny:", "- ").Contains(" Omaha $") || Hand.Contains("Omaha Game Table") || Hand.Contains("Omaha Hi Game Table"))
				TheHandDetail.ThePokerGame = PokerGame.Omaha;
			else if (Hand.Replace(" Trny:", "- ").Contains(" Omaha Hi-Lo ") || Hand.Replace(" Trny:", "- ").Contains(" Omaha Hi/Lo ") || Hand.Contains("Omaha Hi-Lo Game Table"))
				TheHandDetail.ThePokerGame = PokerGame.OmahaHiLo;
			
			// Where a player has left the table we need to delete each line so we don't get incorrect seats being added
			if (Hand.Contains(" has left the table"))
			{
				for (int i = 0; i < Lines.Length; i++)
				{
					if (Lines[i].Contains(" has left the table"))
					{
						// Shifts every later line up by one over the "left the table" line and
						// blanks the last slot. The array length never changes. Example: ["a","x
						// left the table","b"] becomes ["a","b",""].
						for (int j = i+0; j < Lines.Length - 1; j++) Lines[j] = Lines[j+1];
						// The blank slot this leaves is trimmed to an empty line, which the ignore
						// branch near the end of the loop accepts.
						Lines[Lines.Length - 1] = "";
					}
				}
			}
			#endregion
			
			// Start processing the lines of the hand
			int iLinesToMove = 0; // Used to skip lines when processing
			// The loop handles one physical line per pass. Branches that also read NextLine either
			// bump i or set iLinesToMove, so that line is not handled twice.
			for(int i = 0; i < Lines.Length; i++)
			{
				if (TheHandDetail.IsError) break; // Exit if error detected
				
				#region Move counter to next appropriate line
				// Move main counter to next appropriate line and reset
				if (iLinesToMove > 2)
				{
					iLinesToMove--;
				}
				else if (iLinesToMove == 2)
				{
					// Reset before skipping, so the countdown fires only once per hand header.
					iLinesToMove = 0;
					i++;
					continue;
				}
				#endregion
				
				// Current line to process, and the next in case needed
				string CurrentLine = Lines[i].Trim();
				string NextLine = "";
				if (i+1 < Lines.Length)
					NextLine = Lines[i + 1].Trim();
				
				// If it's the end of the HandSummary section, look for the tourney finished position
				if (bSummaryLines)
				{
					// Get tournament finish position
					if (CurrentLine.StartsWith("Buy-In"))
					{
						try
						{
							// Fixed offset: the amount is taken to start at character 16 of the
							// "Buy-In" line. A failed parse leaves the buy-in as it was.
							TheHandDetail.TourneyBuyin = decimal.Parse(CurrentLine.Substring(16));
						}
						catch
						{}
					}
					else if (CurrentLine.StartsWith("Fee"))
					{
						try
						{
							TheHandDetail.TourneyEntryFee = decimal.Parse(CurrentLine.Substring(16));
						}
						catch
						{}
					}
					else if (CurrentLine.StartsWith("You finished in"))
					{
						try
						{
							TourneyFinish = int.Parse(CurrentLine.Split(':')[1]);
						}
						catch
						{}
					}
					else if (CurrentLine.Contains(" place - "))
					{
						try
						{
							string userFinished = CommonFunctions.GetBetween(CurrentLine, "place - ", " - ", false);
							// Strips ordinal suffixes before parsing. Example: "3rd place - ..."
							// gives "3" and then 3.
							int placeFinished = int.Parse(CurrentLine.Split(' ')[0].Replace("st", "").Replace("nd", "").Replace("rd", "").Replace("th", ""));
							// When this place equals the one read from "You finished in", that
							// finish is already written here. Clearing it keeps the hero's finish
							// from being emitted a second time at the deal point.
							if (placeFinished == TourneyFinish) TourneyFinish = 0;
							// SummaryBuilder is later written with WriteRaw, which does no
							// escaping. That is why player names go through SanitizeForXml here.
							SummaryBuilder.Append("<DetailLine PlayerName=\"" + SanitizeForXml(userFinished) + "\" Action=\"TourneyFinished\" Amount=\"" + placeFinished + "\"/>\n");
							// The winnings are the text after the last "$" (the final argument is
							// true). A line with no amount throws, and the catch drops only this
							// player's winnings line; the finish line above has already been
							// appended.
							decimal PlayerTourneyWin = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, "$", "", true));
							SummaryBuilder.Append("<DetailLine PlayerName=\"" + SanitizeForXml(userFinished) + "\" Action=\"TourneyWinnings\" Amount=\"" + PlayerTourneyWin.ToString("0.00") + "\"/>\n");
						}
						catch{}
					}
					
					// Reset the flag if at the next hand
					if (NextLine.StartsWith("***** Hand")) bSummaryLines = false;
				}
				// Get the button seat
				else if (CurrentLine.EndsWith(" is the button"))
				{
					try
					{
						// "Seat 3 is the button" gives "3 ", and int.Parse accepts trailing white
						// space. Two characters also cover seat 10.
						TheHandDetail.ButtonSeat = int.Parse(CurrentLine.Substring(5, 2));
					}
					catch
					{
						// The fallback locates "Seat " for lines that carry text before it.
						// Because this sits in a catch with no guard, a failure here propagates.
						TheHandDetail.ButtonSeat = int.Parse(CurrentLine.Substring(CurrentLine.IndexOf("Seat ") + 5, 2));
					}
				}
				else if (CurrentLine.StartsWith("Trny:") && CurrentLine.Contains("Level:"))
				{
					string Blinds = "";
					if (CurrentLine.Contains("Blinds(") || CurrentLine.Contains("Blinds-Ante"))
						Blinds = CommonFunctions.GetBetween(CurrentLine.Replace("-Antes", ""), "Blinds(", ")");
					else if (NextLine.Contains("Blinds(") || NextLine.Contains("Blinds-Ante"))
						Blinds = CommonFunctions.GetBetween(NextLine.Replace("-Antes", ""), "Blinds(", ")");
					else if (NextLine.Contains("Stakes("))
						Blinds = CommonFunctions.GetBetween(NextLine, "Stakes(", ")");
					else
					{
						if (CurrentLine.Contains("Stakes(")) CurrentLine = CurrentLine.Replace("Stakes(", "Stakes (");
						Blinds = CommonFunctions.GetBetween(CurrentLine, "Stakes (", ")");
					}
					// Strips dots, spaces and apostrophes, so thousands separators vanish:
					// "1.000/2.000" becomes "1000/2000". A decimal point is also removed, so this
					// path expects whole-number tournament chips.
					Blinds = Blinds.Replace(".", "").Replace(" ", "").Replace("'", "");
					// Look for an ante
					if (Blinds.Contains("-"))
					{
						// Text after "-" is the ante and text before it is "small/big". Example:
						// "100/200-25" gives ante 25 and blinds "100/200".
						TheHandDetail.Ante = decimal.Parse(Blinds.Substring(Blinds.IndexOf("-")+1).Replace(" ", ""));
						Blinds = Blinds.Substring(0, Blinds.IndexOf("-")).Replace(" ", "");
					}
					// The big blind comes second and the small blind first. A string without "/"
					// throws here.
					TheHandDetail.BigBlindAmount = decimal.Parse(Blinds.Split('/')[1]);
					TheHandDetail.SmallBlindAmount = decimal.Parse(Blinds.Split('/')[0]);
					
					// Limit games show the blinds double compared to the other games, correct it
					if (TheHandDetail.ThePokerGameType == PokerGameType.LIMHoldem)
					{
						// Limit stakes are listed at twice the blinds. Example: "10/20" is stored
						// as SB 5, BB 10.
						TheHandDetail.BigBlindAmount = TheHandDetail.BigBlindAmount / 2;
						TheHandDetail.SmallBlindAmount = TheHandDetail.SmallBlindAmount / 2;
					}
				}
				#region Identify Table Parameters
				// If the first line contains the hand number, assume it's the start and get start details
				else if (CurrentLine.StartsWith("***** Hand"))
				{
					try
					{
						// Move the pointer one line as we will parse the next line, and skip the hand start
						// Below we test each line to make sure it doesn't contain that and increment as needed
						iLinesToMove = 2;
						while (NextLine.Contains(" has left the table") || NextLine.Contains(" finished in "))
						{
							// Stops the scan at the end of the array, so a header with no stakes
							// line after it cannot index past the last line.
							if (i + iLinesToMove >= Lines.Length)
							{
								break;
							}
							iLinesToMove++;
							// The minus one keeps NextLine on the stakes line. The table line
							// stays one further on, at i + iLinesToMove.
							NextLine = Lines[i + iLinesToMove - 1].Trim();
						}
						
						// The game number is the text between "Game " and the next "*" on the
						// header line.
						TheHandDetail.GameNumber = CommonFunctions.GetBetween(CurrentLine, "Game ", "*");

						// Identify the game type
						if (NextLine.Contains("NL Omaha") || NextLine.Contains("NL Hold") || NextLine.Contains("NL Texas") || NextLine.Contains(" (NL) "))
							TheHandDetail.ThePokerGameType = PokerGameType.NLHoldem;
						else if (NextLine.Contains("PL Omaha") || NextLine.Contains("PL Hold") || NextLine.Contains("PL Texas") || NextLine.Contains(" (PL) "))
							TheHandDetail.ThePokerGameType = PokerGameType.PLHoldem;
						else if (NextLine.Contains(" Omaha") || NextLine.Contains(" Hold") || NextLine.Contains("(LIMIT)"))
							TheHandDetail.ThePokerGameType = PokerGameType.LIMHoldem;
						else
							return "INVALID_GAME";
						
						// Extract the site number if in the string
						if (CurrentLine.EndsWith(")"))
						{
							TheHandDetail.SiteName = CommonFunctions.GetBetween(CurrentLine, "***** (", ")", false);
						}

						// Drops the " USD" tag; earlier Euro/GBP rewriting has already turned
						// their tags into USD.
						NextLine = NextLine.Replace(" USD", "");
						// Normalises "$ 0.50" to "$0.50" so the first space-delimited token is the
						// amount.
						if (NextLine.StartsWith("$ ")) NextLine = "$" + NextLine.Substring(2);
						
						// Extract the stakes - format is Blinds($0.01/$0.02)
						string playerDate = "";
						// Everything after " - " is the date text. The +2 keeps the leading space
						// that GetStartDateFromPartyString receives.
						playerDate = NextLine.Substring(NextLine.IndexOf(" - ") + 2);
						TheHandDetail.HandDate = GetStartDateFromPartyString(playerDate);
						
						// Get the blinds - check if a tournament or not first
						if (NextLine.Contains("Trny") || NextLine.Contains("Tourney"))
						{
							//Blinds($20/$40-Antes($5)) Trny: 939243877 Level: 1 04 Nov 16:18:48
							//Blinds($3,000/$6,000-Antes($500)) Trny: 4-420-0211  Level: 38  Apr 22, 12:07:48
							//FastForward: Limit Hold'em (5/10 bb); 1 Big Blind Ante; (500 Up) Total Prize Pool [GBP 1000] Trny: 22-896-0025 05 Dec 13:09:52
							string Blinds = "";
							if (NextLine.Contains("Blinds(") || NextLine.Contains("Blinds-Ante"))
								Blinds = CommonFunctions.GetBetween(NextLine.Replace("-Antes", ""), "Blinds(", ")");
							else if (NextLine.Contains("Stakes("))
								Blinds = CommonFunctions.GetBetween(NextLine, "Stakes(", ")");
							else if (NextLine.Contains("Tourney"))
								Blinds = NextLine.Substring(0, NextLine.IndexOf("Tourney"));
							else
								Blinds = CommonFunctions.GetBetween(NextLine, "Stakes (", ")");
							// Same clean-up and ante split as the "Trny:" branch above. Chip
							// counts with separators become plain integers.
							Blinds = Blinds.Replace(".", "").Replace(" ", "").Replace("'", "");
							// Look for an ante
							if (Blinds.Contains("-"))
							{
								TheHandDetail.Ante = decimal.Parse(Blinds.Substring(Blinds.IndexOf("-")+1).Replace(" ", ""));
								Blinds = Blinds.Substring(0, Blinds.IndexOf("-")).Replace(" ", "");
							}
							TheHandDetail.BigBlindAmount = decimal.Parse(Blinds.Split('/')[1]);
							TheHandDetail.SmallBlindAmount = decimal.Parse(Blinds.Split('/')[0]);
							
							// Limit games show the blinds double compared to the other games, correct it
							if (TheHandDetail.ThePokerGameType == PokerGameType.LIMHoldem)
							{
								// Same halving rule for limit games as above.
								TheHandDetail.BigBlindAmount = TheHandDetail.BigBlindAmount / 2;
								TheHandDetail.SmallBlindAmount = TheHandDetail.SmallBlindAmount / 2;
							}
							
							// Process tournament info in a try/catch in case the format changes
							TheHandDetail.IsTourney = true;
							
							// Set tournament number, only for tournaments
							if (NextLine.Contains("Trny: ")) TheHandDetail.TourneyNumber = CommonFunctions.GetBetween(NextLine, "Trny: ", " ");
							else if (NextLine.Contains("Tourney")) TheHandDetail.TourneyNumber = CommonFunctions.GetBetween(NextLine, "#", ")");
							else TheHandDetail.TourneyNumber = CommonFunctions.GetBetween(NextLine, "Trny:", " ");
							
							// Get the buyin amount for the tournament
							string TourneyCost = "";
							try
							{
								if (NextLine.Contains("Hold'em $")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Hold'em $", " ");
								else if (NextLine.Contains("Hold'em €")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Hold'em €", " ");
								else if (NextLine.Contains("Hold'em")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Hold'em \u0080", " ");
								else if (NextLine.Contains("Omaha $")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Omaha $", " ");
								else if (NextLine.Contains("Omaha €")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Omaha €", " ");
								else if (NextLine.Contains("Omaha")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Omaha \u0080", " ");
								else if (NextLine.Contains("Omaha Hi-Lo $")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Omaha Hi-Lo $", " ");
								else if (NextLine.Contains("Omaha Hi-Lo €")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Omaha Hi-Lo €", " ");
								else if (NextLine.Contains("Omaha Hi-Lo")) TourneyCost = CommonFunctions.GetBetween(NextLine, "Omaha Hi-Lo \u0080", " ");
							}
							catch {}
							// An empty or unparsable cost leaves the buy-in at its current value,
							// normally zero.
							if (TourneyCost != "")
							{
								decimal.TryParse(TourneyCost, out TheHandDetail.TourneyBuyin);
							}
							
							// Get the tournament fee, if there is a break down listed
							if (NextLine.Contains(" Entry Fee"))
							{
								// An explicit " + x Entry Fee " on the line wins over every
								// inferred fee table below.
								TheHandDetail.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(NextLine, " + ", " Entry Fee ").Replace("$", ""));
							}
							// IF not listed, micro/low cost tournaments use 10% as a fee
							else if (TheHandDetail.TourneyEntryFee == 0)
							{
								// Party hands are in pounds (GBP currency) - but the buyins are lower due to the exchange rate
								if (bChangedGBP)
								{
									// If a double or nothing or heads up game the fee is different, the buyin is less fee than listed
									if (TheHandDetail.TourneySize == 2 || Lines[i + iLinesToMove].Contains("Double or Nothing"))
									{
										if (TheHandDetail.TourneyBuyin == 1M) TheHandDetail.TourneyEntryFee = 0.15M;
										else if (TheHandDetail.TourneyBuyin == 3M) TheHandDetail.TourneyEntryFee = 0.4M;
										else if (TheHandDetail.TourneyBuyin == 6M) TheHandDetail.TourneyEntryFee = 0.8M;
										else if (TheHandDetail.TourneyBuyin == 10M) TheHandDetail.TourneyEntryFee = 1.0M;
										else if (TheHandDetail.TourneyBuyin == 20M) TheHandDetail.TourneyEntryFee = 2.0M;
										else if (TheHandDetail.TourneyBuyin == 30M) TheHandDetail.TourneyEntryFee = 3.0M;
										else if (TheHandDetail.TourneyBuyin == 50M) TheHandDetail.TourneyEntryFee = 4.4M;
										else if (TheHandDetail.TourneyBuyin == 100M) TheHandDetail.TourneyEntryFee = 8.0M;
										else TheHandDetail.TourneyEntryFee = TheHandDetail.TourneyBuyin / 11;
										// The buy-in is reduced by the fee, so the buy-in plus the
										// fee always equals the listed price.
										TheHandDetail.TourneyBuyin = TheHandDetail.TourneyBuyin - TheHandDetail.TourneyEntryFee;
									}
									else
									{
										// Non-heads-up table for this currency path; entries 10 to
										// 20 take a 12% fee. Example: 10 becomes 8.80 + 1.20.
										if (TheHandDetail.TourneyBuyin == 0.5M) TheHandDetail.TourneyEntryFee = 0.1M;
										else if (TheHandDetail.TourneyBuyin == 1M) TheHandDetail.TourneyEntryFee = 0.15M;
										else if (TheHandDetail.TourneyBuyin == 3M) TheHandDetail.TourneyEntryFee = 0.5M;
										else if (TheHandDetail.TourneyBuyin == 6M) TheHandDetail.TourneyEntryFee = 0.85M;
										else if (TheHandDetail.TourneyBuyin >= 10M && TheHandDetail.TourneyBuyin <= 20M) TheHandDetail.TourneyEntryFee = TheHandDetail.TourneyBuyin * 0.12M;
										else if (TheHandDetail.TourneyBuyin == 30M) TheHandDetail.TourneyEntryFee = 3.4M;
										else if (TheHandDetail.TourneyBuyin == 50M) TheHandDetail.TourneyEntryFee = 5.5M;
										else if (TheHandDetail.TourneyBuyin == 99M) TheHandDetail.TourneyEntryFee = 9.0M;
										else TheHandDetail.TourneyEntryFee = TheHandDetail.TourneyBuyin / 11;
										TheHandDetail.TourneyBuyin = TheHandDetail.TourneyBuyin - TheHandDetail.TourneyEntryFee;
									}
								}
								// For double or nothing games, highlight win on double-up
								else if (Lines[i + iLinesToMove].Contains("Double or Nothing"))
								{
									// HM Bug $109 buy-in is actually $103+6. Or $55 buy-in is $52+3 or $33 is $31+2
									if (TheHandDetail.TourneyBuyin == 109M)
									{
										TheHandDetail.TourneyBuyin = 103M;
										TheHandDetail.TourneyEntryFee = 6M;
									}
									else if (TheHandDetail.TourneyBuyin == 55M)
									{
										TheHandDetail.TourneyBuyin = 52M;
										TheHandDetail.TourneyEntryFee = 3M;
									}
									else if (TheHandDetail.TourneyBuyin == 33M)
									{
										TheHandDetail.TourneyBuyin = 31M;
										TheHandDetail.TourneyEntryFee = 2M;
									}
									else if (TheHandDetail.TourneyBuyin == 11M)
									{
										TheHandDetail.TourneyBuyin = 10M;
										TheHandDetail.TourneyEntryFee = 1M;
									}
									else if (TheHandDetail.TourneyBuyin == 6M)
									{
										TheHandDetail.TourneyBuyin = 5.50M;
										TheHandDetail.TourneyEntryFee = 0.50M;
									}
									else if (TheHandDetail.TourneyBuyin == 1.0M)
									{
										TheHandDetail.TourneyBuyin = 0.85M;
										TheHandDetail.TourneyEntryFee = 0.15M;
									}
									else
									{
										TheHandDetail.TourneyEntryFee = TheHandDetail.TourneyBuyin / 11;
										TheHandDetail.TourneyBuyin = TheHandDetail.TourneyBuyin - TheHandDetail.TourneyEntryFee;
									}
								}
								else if (Filename.Contains("Step 6"))
								{
									TheHandDetail.TourneyBuyin = 470M;
									TheHandDetail.TourneyEntryFee = 30M;
								}
								else if (TheHandDetail.TourneyBuyin == 1M && TheHandDetail.HandDate >= Sep19Update)
								{
									TheHandDetail.TourneyBuyin = 0.85M;
									TheHandDetail.TourneyEntryFee = 0.15M;
								}
								else if (TheHandDetail.TourneyBuyin == 3M && TheHandDetail.HandDate >= Sep19Update)
								{
									TheHandDetail.TourneyBuyin = 2.70M;
									TheHandDetail.TourneyEntryFee = 0.30M;
								}
								else if (TheHandDetail.TourneyBuyin == 6M && TheHandDetail.HandDate >= Sep19Update)
								{
									// The line after the table line. A "Table Speed" line here
									// selects the speed-table split.
									if (Lines[i + iLinesToMove].StartsWith("Table Speed"))
									{
										// MaxTableSeats is still zero here unless it was already
										// set, so this normally takes the else split.
										if (TheHandDetail.MaxTableSeats == 2)
										{
											TheHandDetail.TourneyBuyin = 5.50M;
											TheHandDetail.TourneyEntryFee = 0.50M;
										}
										else
										{
											TheHandDetail.TourneyBuyin = 5.40M;
											TheHandDetail.TourneyEntryFee = 0.60M;
										}
									}
									else
									{
										if (TheHandDetail.HandDate >= Jan2013Update)
										{
											TheHandDetail.TourneyBuyin = 5.50M;
											TheHandDetail.TourneyEntryFee = 0.50M;
										}
										else
										{
											TheHandDetail.TourneyBuyin = 5.40M;
											TheHandDetail.TourneyEntryFee = 0.60M;
										}
									}
								}
								else if (TheHandDetail.TourneyBuyin == 6M)
								{
									if (Lines[i + iLinesToMove].StartsWith("Table Speed"))
									{
										if (TheHandDetail.MaxTableSeats == 2)
										{
											TheHandDetail.TourneyBuyin = 5.50M;
											TheHandDetail.TourneyEntryFee = 0.50M;
										}
										else
										{
											TheHandDetail.TourneyBuyin = 5.40M;
											TheHandDetail.TourneyEntryFee = 0.60M;
										}
									}
									else
									{
										TheHandDetail.TourneyBuyin = 5.25M;
										TheHandDetail.TourneyEntryFee = 0.75M;
									}
								}
								else if (TheHandDetail.TourneyBuyin == 3M)
								{
									TheHandDetail.TourneyBuyin = 2.40M;
									TheHandDetail.TourneyEntryFee = 0.60M;
								}
								else if (TheHandDetail.TourneyBuyin == 1M)
								{
									TheHandDetail.TourneyBuyin = 0.80M;
									TheHandDetail.TourneyEntryFee = 0.20M;
								}
								else if (TheHandDetail.TourneyBuyin == 10M)
								{
									TheHandDetail.TourneyBuyin = 9.0M;
									TheHandDetail.TourneyEntryFee = 1.0M;
								}
								else if (TheHandDetail.TourneyBuyin >= 11M && TheHandDetail.TourneyBuyin <= 77M)
								{
									// EUR 11 buy-in appears to be as it is a fast forward Shootout with number of players = 2/2 so no fee
									// EUR 22 buy-in is a shootout (total player 16/16) so it needs buy-in of EUR 20 + EUR 2 fee
									// Half the tournaments with 44+22 buyins are actually with 54+16, some with 44+20
									if (TheHandDetail.TourneyBuyin == 11M
									    && NextLine.StartsWith("FL ") && Hand.Contains("Total number of players : 2/2"))
									{
										TheHandDetail.TourneyBuyin = 10.25M;
										TheHandDetail.TourneyEntryFee = 0.75M;
									}
									else if (TheHandDetail.TourneyBuyin == 22M
											 && NextLine.StartsWith("FL ") && Hand.Contains("Total number of players : 2/2"))
									{
										TheHandDetail.TourneyEntryFee = 1.5M;
										TheHandDetail.TourneyBuyin = 20.5M;
									}
									else if (TheHandDetail.TourneyBuyin == 15M && Hand.Contains("30 Seat Frenzy Qualifier"))
									{
										TheHandDetail.TourneyBuyin = 14.0M;
										TheHandDetail.TourneyEntryFee = 1M;
									}
									else if (TheHandDetail.TourneyBuyin == 54M)
									{
										TheHandDetail.TourneyBuyin = 50.0M;
										TheHandDetail.TourneyEntryFee = 4.0M;
									}
									else
									{
										TheHandDetail.TourneyEntryFee = TheHandDetail.TourneyBuyin / 11;
										TheHandDetail.TourneyBuyin = TheHandDetail.TourneyBuyin - TheHandDetail.TourneyEntryFee;
									}
								}
								// EUR 108 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 108M)
								{
									TheHandDetail.TourneyBuyin = 100M;
									TheHandDetail.TourneyEntryFee = 8M;
								}
								// EUR 109 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 109M)
								{
									TheHandDetail.TourneyBuyin = 100M;
									TheHandDetail.TourneyEntryFee = 9M;
								}
								// EUR 120 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 120M)
								{
									TheHandDetail.TourneyBuyin = 110M;
									TheHandDetail.TourneyEntryFee = 10M;
								}
								// EUR 210 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 210M)
								{
									TheHandDetail.TourneyBuyin = 200M;
									TheHandDetail.TourneyEntryFee = 10M;
								}
								// EUR 215 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 215M)
								{
									TheHandDetail.TourneyBuyin = 200M;
									TheHandDetail.TourneyEntryFee = 15M;
								}
								// EUR 216 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 216M)
								{
									TheHandDetail.TourneyBuyin = 200M;
									TheHandDetail.TourneyEntryFee = 16M;
								}
								// EUR 310 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 310M)
								{
									TheHandDetail.TourneyBuyin = 300M;
									TheHandDetail.TourneyEntryFee = 10M;
								}
								// EUR 350 events are actually 325+25 fee
								else if (TheHandDetail.TourneyBuyin == 350M)
								{
									TheHandDetail.TourneyBuyin = 325M;
									TheHandDetail.TourneyEntryFee = 25M;
								}
								// EUR 510 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 510M)
								{
									TheHandDetail.TourneyBuyin = 500M;
									TheHandDetail.TourneyEntryFee = 10M;
								}
								// EUR 530 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 530M)
								{
									TheHandDetail.TourneyBuyin = 500M;
									TheHandDetail.TourneyEntryFee = 30M;
								}
								// EUR 640 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 640M)
								{
									TheHandDetail.TourneyBuyin = 600M;
									TheHandDetail.TourneyEntryFee = 40M;
								}
								// EUR 1010 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 1010M)
								{
									TheHandDetail.TourneyBuyin = 1000M;
									TheHandDetail.TourneyEntryFee = 10M;
								}
								// EUR 2010 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 2010M)
								{
									TheHandDetail.TourneyBuyin = 2000M;
									TheHandDetail.TourneyEntryFee = 10M;
								}
								// EUR 5010 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 5010M)
								{
									TheHandDetail.TourneyBuyin = 5000M;
									TheHandDetail.TourneyEntryFee = 10M;
								}
								// EUR 1065 buy-in seen but is not actually possible
								else if (TheHandDetail.TourneyBuyin == 1065M)
								{
									TheHandDetail.TourneyBuyin = 1000M;
									TheHandDetail.TourneyEntryFee = 65M;
								}
								else
								{
									// Default for any other price. Example: 55 becomes 50 + 5.
									TheHandDetail.TourneyEntryFee = TheHandDetail.TourneyBuyin / 11;
									TheHandDetail.TourneyBuyin = TheHandDetail.TourneyBuyin - TheHandDetail.TourneyEntryFee;
								}
							}
						}
						else
						{
							// Get the blinds - will take care of limit games using the /
							string SmallBlind = NextLine.Substring(0, NextLine.IndexOf(" ")).Replace("$", "").Trim();
							// Some blinds show £50 / which is invalid, get the next number for big blind
							if (SmallBlind.EndsWith("/"))
							{
								// Re-reads after joining "$ " so the token before the first space
								// is a full "small/big" pair.
								SmallBlind = NextLine.Replace("$ ", "$");
								SmallBlind = SmallBlind.Substring(0, SmallBlind.IndexOf(" ")).Replace("$", "").Trim();
							}
							
							// Check if its limit first - look for the dealer button position
							if (SmallBlind.Contains("/") && ((NextLine.Contains("(NL)") || NextLine.Contains("(PL)")) && !NextLine.Contains("$") || (NextLine.Contains("NL Texas Hold'em") || NextLine.Contains("PL Texas Hold'em"))))
							{
								TheHandDetail.BigBlindAmount = decimal.Parse(SmallBlind.Split('/')[1]);
								TheHandDetail.SmallBlindAmount = decimal.Parse(SmallBlind.Split('/')[0]);
								
								// Some games show the currency as N/50/N/100 instead of N/100/N/200, i.e. shows BB 50
								// Automatically convert small blinds < 1 to 1 except certain denominations
								if (!TheHandDetail.IsTourney)
								{
									// Non-tournament fractional small blinds are rounded to the
									// denominations used. Example: 2.5 becomes 2, and 0.125
									// becomes 0.1.
									if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(2.5))
										TheHandDetail.SmallBlindAmount = 2;
									else if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(1.5))
										TheHandDetail.SmallBlindAmount = 1;
									else if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(0.125))
										TheHandDetail.SmallBlindAmount = Convert.ToDecimal(0.1);
								}
							}
							else if (SmallBlind.Contains("/"))
							{
								// Any other "x/y" pair is a limit bet size, so both blinds are
								// halved. Example: "2/4" becomes SB 1, BB 2.
								TheHandDetail.BigBlindAmount = decimal.Parse(SmallBlind.Split('/')[1]) / 2;
								TheHandDetail.SmallBlindAmount = decimal.Parse(SmallBlind.Split('/')[0]) / 2;
								
								// Some games show the currency as N/50/N/100 instead of N/100/N/200, i.e. shows BB 50
								// Automatically convert small blinds < 1 to 1 except certain denominations
								if (!TheHandDetail.IsTourney)
								{
									if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(2.5))
										TheHandDetail.SmallBlindAmount = 2;
									else if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(1.5))
										TheHandDetail.SmallBlindAmount = 1;
									else if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(0.125))
										TheHandDetail.SmallBlindAmount = Convert.ToDecimal(0.1);
								}
							}
							// Limit games is the value, not the pot
							else
							{
								// Take out min of 20BB as well
								try
								{
									if (Hand.Contains("20BB Min"))
										TheHandDetail.BigBlindAmount = decimal.Parse(NextLine.Substring(0, NextLine.IndexOf(" ")).Replace("$", "").Trim()) / Convert.ToDecimal(40.0);
									else
										TheHandDetail.BigBlindAmount = decimal.Parse(NextLine.Substring(0, NextLine.IndexOf(" ")).Replace("$", "").Trim()) / Convert.ToDecimal(100.0);
									// The small blind is half the big blind before rounding.
									// Example: BB 0.05 gives 0.025, which the checks below turn
									// into 0.02.
									TheHandDetail.SmallBlindAmount = TheHandDetail.BigBlindAmount / 2;
									
									// Some games show the currency as N/50/N/100 instead of N/100/N/200, i.e. shows BB 50
									// Automatically convert small blinds < 1 to 1 except certain denominations
									if (!TheHandDetail.IsTourney)
									{
										if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(2.5))
											TheHandDetail.SmallBlindAmount = 2;
										else if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(1.5))
											TheHandDetail.SmallBlindAmount = 1;
										else if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(0.125))
											TheHandDetail.SmallBlindAmount = Convert.ToDecimal(0.1);
										else if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(0.025))
											TheHandDetail.SmallBlindAmount = Convert.ToDecimal(0.02);
										else if (TheHandDetail.SmallBlindAmount == Convert.ToDecimal(7.5))
											TheHandDetail.SmallBlindAmount = Convert.ToDecimal(10);
									}
								}
								catch {}
							}
							
							// Applies only to the site names "Party" and "Party Poker" set from
							// the header.
							if (TheHandDetail.BigBlindAmount == 0.050M && TheHandDetail.SmallBlindAmount == 0.020M && (TheHandDetail.SiteName == "Party" || TheHandDetail.SiteName == "Party Poker"))
								TheHandDetail.BigBlindAmount = 0.040M;
						}
						
						// Get the table name
						if (i + iLinesToMove < Lines.Length)
						{
							// The line following the stakes line is read as the table line. It is
							// the untrimmed raw line.
							NextLine = Lines[i + iLinesToMove];
							NextLine = NextLine.Replace(" (6 max)",  "");
							// 6 is where the name starts after the table prefix. The -1 drops the
							// space before "(Real". Example: "Table Foo (Real Money)" gives "Foo".
							int StartSeats = 6;
							int EndSeats = NextLine.IndexOf("(Real", 6);
							// With no "(Real" the name runs to the end of the line, less one
							// character.
							if (EndSeats < 1) EndSeats = NextLine.Length;
							TheHandDetail.TableName = CommonFunctions.FixTableName(NextLine.Substring(StartSeats, EndSeats - StartSeats - 1));
							
							// Look for Fast Forward hands and parse accordingly
							IdentifyFastForwardHand(ref TheHandDetail, ref Hand);
							
							// Look for doubleup in the table name and set the tournament type
							if (TheHandDetail.TableName.Contains("Double or Nothing")) TheHandDetail.TourneyType = "Double or Nothing";
							else if (TheHandDetail.TableName.Contains("300K Guaranteed"))
							{
								TheHandDetail.TourneyType = "300K Guaranteed";
								TheHandDetail.TourneyTables = 3;
								TheHandDetail.TourneySize = 1600;
								TheHandDetail.TourneyBuyin = 200;
								TheHandDetail.TourneyEntryFee = 15;
							}
							else TheHandDetail.TourneyType = "";
							
							// Any table line without "Real Money" rejects the hand as
							// INVALID_GAME, after the name and type have been set.
							if (NextLine.IndexOf("Real Money") > 0) TheHandDetail.IsRealMoney = true;
							else { return "INVALID_GAME"; }
							
							// Need to also get the button position here as well since very old hands show a button at end of line rather than "Seat X: "
							if (NextLine.EndsWith(" is the button"))
							{
								try
								{
									TheHandDetail.ButtonSeat = int.Parse(NextLine.Substring(NextLine.IndexOf("Seat ") + 5, 2));
								}
								catch
								{}
							}
							
							// Store the event number for Pokerfest in case it's an old hand format missing the buyin amounts
							string pokerfest = NextLine.Substring(StartSeats, EndSeats - StartSeats - 1).ToLower();
							if (pokerfest.Contains("pokerfest #") || pokerfest.Contains("poker fest #"))
							{
								try
								{
									int pokerfestevent = int.Parse(CommonFunctions.GetBetween(pokerfest + " ", "#", " ", false));
									if (pokerfestevent > 0)
									{
										// PokerFest2Events has three columns: event, buy-in and
										// fee. Length / 3 is the row count, and a row whose event
										// is zero ends the scan.
										for (int j = 0; j < PokerFest2Events.Length / 3 && PokerFest2Events[j, 0] != 0M; j++)
										{
											if (PokerFest2Events[j, 0] == pokerfestevent)
											{
												TheHandDetail.TourneyBuyin = PokerFest2Events[j, 1];
												TheHandDetail.TourneyEntryFee = PokerFest2Events[j, 2];
												TheHandDetail.TourneyTables = 3;
												break;
											}
										}
									}
								}
								catch{}
							}
						}
					}
					catch
					{
						// Any exception in the header block marks the hand as an error. The loop
						// then breaks on the next pass, and the method returns "".
						TheHandDetail.IsError = true;
					}
				}
				#endregion
				else if (CurrentLine.EndsWith("has joined the table."))
				{
					bGotBlinds = true;
					// Records the newest joiner, so the big-blind branch can give that player a
					// seat if no seat line was seen.
					Playerjoining = CurrentLine.Substring(0, CurrentLine.IndexOf("has joined the table.")).Trim();
				}
				// Get all the table players
				else if (CurrentLine.IndexOf("** Dealing down cards **") >= 0 || CurrentLine.IndexOf("**Dealing down cards **") >= 0)
				{
					// Only the first deal marker counts. Repeats are ignored, so blinds and antes
					// are added once.
					if (!bDealPoint) {
						// Add the lines of interest - them being posting SB, BB, Dealing Flop, Turn, River
						bDealPoint = true;
						LinesOfInterest.Add(new HandLine("", "DealingDownCards", 0, ""));
						
						// Look for hole cards on next hand and if so add them
						if (NextLine.StartsWith("Dealt to "))
						{
							string playerName = CommonFunctions.GetBetween(NextLine, "Dealt to ", " [", false);
							string playerCards = CommonFunctions.GetBetween(NextLine, "[", "]").Replace(" ", "").Replace(",", "");
							LinesOfInterest.Add(new HandLine(playerName, "HeroCards", 0, playerCards));
							// The "Dealt to" line is consumed here, so it is not parsed again as
							// an action.
							i++;
							
							// Add the tourney win for the hero - usually when a player is out of a tourney
							// but the hand continues due to other players being all-in
							if (TourneyFinish > 0)
							{
								// A pending finish from "You finished in" is credited to the hero
								// named on the deal line, then cleared.
								SummaryBuilder.Append("<DetailLine PlayerName=\"" + SanitizeForXml(playerName) + "\" Action=\"TourneyFinished\" Amount=\"" + TourneyFinish + "\"/>\n");
								TourneyFinish = 0;
							}
						}

						bool bNeedNewPlayerSeat = false;
						// Heads-up with a button seat that nobody occupies: the button is remapped
						// to 2 when it was 4 and to 1 otherwise.
						if (!PlayerSeats.ContainsKey(TheHandDetail.ButtonSeat) && PlayerSeats.Count == 2)
						{
							if (TheHandDetail.ButtonSeat == 4) TheHandDetail.ButtonSeat = 2;
							else TheHandDetail.ButtonSeat = 1;
							bNeedNewPlayerSeat = true;
						}
						
						// Blinds post as missing for most party games...doh!
						if (!bPFActionCompleted)
						{
							manuallyAddBlinds(ref LinesOfInterest, ref PlayersPutInHand, ref PlayersPutInBet, ref PlayerSeats, TheHandDetail, bOnFirstDead);
						}
						
						// Add the ante if needed - ante is added by the last player(s) table position
						// An example is 90 Tiger Woods Turbo Series event, ante was .20/.40 with some defined Antes showing player posted 0.40
						// Players in hand (missing a SB) would be 0.60, table position 1 and player win would be 1.76 which would show as incorrect
						if (TheHandDetail.Ante > 0)
						{
							decimal playerAnte = TheHandDetail.Ante;
							List<string> playerjoiner = new List<string>();
							// Players are taken in PlayersPutInBet order, which is their order of
							// first being added.
							foreach (KeyValuePair<string, decimal> playerInHand in PlayersPutInBet)
							{
								playerjoiner.Add(playerInHand.Key);
							}
							
							// Add antes in from earlier players and player putting in money
							for (int playerorder = 0; playerorder < playerjoiner.Count; playerorder++)
							{
								// Adjust the player amount to account for missing blinds
								decimal amounttoadd = playerAnte;
								// The ante is capped at what the player has left. Example: stack
								// 1.00, already in 0.90, ante 0.20 gives an ante of 0.10.
								if (PlayersStack.ContainsKey(playerjoiner[playerorder]) && (PlayersStack[playerjoiner[playerorder]] - PlayersPutInBet[playerjoiner[playerorder]] - playerAnte) < 0) amounttoadd = (PlayersStack[playerjoiner[playerorder]] - PlayersPutInBet[playerjoiner[playerorder]]);
								
								// Only add ante if player has money put in and has enough chips to cover ante
								if (amounttoadd > 0)
								{
									PlayersPutInHand[playerjoiner[playerorder]] += amounttoadd;
									LinesOfInterest.Add(new HandLine(playerjoiner[playerorder], "PostedAnte", amounttoadd, ""));
								}
							}
						}
					}
				}
				// Get the player and currency seat information
				// Some hands don't show seat numbers, they simply show a blank line instead - but no need to add seats
				else if (CurrentLine.StartsWith("Seat ") && CurrentLine.Contains(": ") && (CurrentLine.Contains(" ( ") || CurrentLine.Contains(" (")))
				{
					try
					{
						// Party allow in-hand rebuys (looks just like a join a game and not a rebuy event
						// Must remove any found already with the same seat
						string playerCurrency = CurrentLine.Substring(CurrentLine.IndexOf("(")).Replace(" USD", "");
						CurrentLine = CurrentLine.Substring(0, CurrentLine.IndexOf("(")) + playerCurrency;
						
						string playerName = CommonFunctions.GetBetween(CurrentLine, ": ", " ( ", false);
						if (playerName == "") playerName = CommonFunctions.GetBetween(CurrentLine, ": ", " (", false);
						// Players named in any "is sitting out" line of the hand are never seated.
						if (!Hand.Contains(playerName + " is sitting out"))
						{
							// Two characters after "Seat " with ":" removed: "Seat 3: " gives 3,
							// and "Seat 10:" gives 10.
							int playerSeat = int.Parse(CurrentLine.Substring(5, 2).Replace(":", ""));
							decimal playerWinning = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, "(", ")", false).Replace("$", ""));
							
							// Some hands show the seat but no player stack
							if (playerWinning == 0 && Hand.Contains(playerName + " has joined the table."))
							{
								// A joiner listed with no chips gets a default stack of 100 big
								// blinds, or 40 in "20BB Min" games. The blinds are already known
								// by now.
								if (Hand.Contains("20BB Min")) playerWinning = TheHandDetail.BigBlindAmount * 40;
								else playerWinning = TheHandDetail.BigBlindAmount * 100;
							}
							
							LinesOfInterest.Add(new HandLine(playerName, "Seat", playerSeat, playerWinning.ToString()));
							
							// Work out the chips in player already for three-way all-in of 20BB min games - for hands that don't finish, such as my ones to help x-check HUD data
							PlayerSeat newSeat = default(PlayerSeat);
							newSeat.PlayerName = playerName;
							newSeat.StackSize = playerWinning;
							// PlayersChips sums every starting stack. The post-loop tournament
							// code reads the field size from this total.
							PlayersChips += newSeat.StackSize;
							
							newSeat.SeatNumber = playerSeat;
							
							// Sometimes two players are in same seat (weird, but handle it)
							if (PlayerSeats.ContainsKey(playerSeat))
							{
								// A seat is replaced only when its earlier occupant had a zero
								// stack. Otherwise the later player is dropped, and the earlier
								// player's first entry in LinesOfInterest stays.
								if (PlayerSeats[playerSeat].StackSize == 0)
								{
									string playerwithnowinnings = PlayerSeats[playerSeat].PlayerName;
									for (int i2 = 0; i2 < LinesOfInterest.Count; i2++)
									{
										if (LinesOfInterest[i2].PlayerName == playerwithnowinnings) {
											// Removes only the first line found for the replaced
											// player, which is their "Seat" line.
											LinesOfInterest.RemoveAt(i2);
											break;
										}
									}
									PlayersPutInBet.Remove(playerwithnowinnings);
									PlayersPutInHand.Remove(playerwithnowinnings);
									PlayersStack.Remove(playerwithnowinnings);
									PlayerSeats.Remove(playerSeat);
									PlayerSeats.Add(playerSeat, newSeat);
									PlayersStack.Add(playerName, newSeat.StackSize);
									PlayersPutInBet.Add(playerName, 0);
									PlayersPutInHand.Add(playerName, 0);
								}
							}
							else
							{
								PlayerSeats.Add(playerSeat, newSeat);
								PlayersStack.Add(playerName, newSeat.StackSize);
								PlayersPutInBet.Add(playerName, 0);
								PlayersPutInHand.Add(playerName, 0);
							}
						}
					}
					catch
					{
						// Just ignore, is a cash joining game
					}
				}
				else if (CurrentLine.StartsWith("** Dealing Flop ** "))
				{
					// A second flop marker marks the hand as an error and stops parsing. The turn
					// and the river below follow the same rule.
					if (bFlop)
					{
						TheHandDetail.IsError = true;
						break;
					}
					// A new street starts, so the per-street bets go back to zero while
					// PlayersPutInHand keeps the totals.
					ZeroOutPlayerPutIn(PlayersPutInBet);

					// The flop cards lose their spaces and commas. The turn and river keep the
					// text between the brackets as it is.
					string communityCards = CommonFunctions.GetBetween(CurrentLine, "[", "]").Replace(" ", "").Replace(",", "");
					LinesOfInterest.Add(new HandLine("", "DealingFlop", 0, communityCards));

					bFlop = true;
				}
				else if (CurrentLine.StartsWith("** Dealing Turn ** "))
				{
					if (bTurn)
					{
						TheHandDetail.IsError = true;
						break;
					}
					ZeroOutPlayerPutIn(PlayersPutInBet);
					
					string communityCards = CommonFunctions.GetBetween(CurrentLine, "[", "]");
					LinesOfInterest.Add(new HandLine("", "DealingTurn", 0, communityCards));
					
					bTurn = true;
				}
				else if (CurrentLine.StartsWith("** Dealing River ** "))
				{
					if (bRiver)
					{
						TheHandDetail.IsError = true;
						break;
					}
					ZeroOutPlayerPutIn(PlayersPutInBet);
					
					string communityCards = CommonFunctions.GetBetween(CurrentLine, "[", "]");
					LinesOfInterest.Add(new HandLine("", "DealingRiver", 0, communityCards));
					
					bRiver = true;
				}
				else if (CurrentLine.EndsWith(" folds.") || CurrentLine.EndsWith(" folds"))
				{
					string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" folds"));
					LinesOfInterest.Add(new HandLine(playerName, "Folds", 0, ""));
				}
				else if (CurrentLine.IndexOf(" calls [") > 0 || CurrentLine.IndexOf(" calls (") > 0)
				{
					try
					{
						// "(x)" is rewritten to "[x]" so one bracket parse covers both forms.
						CurrentLine = CurrentLine.Replace(" USD", "").Replace("(", "[").Replace(")", "]");
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" calls"));
						decimal playerCall = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, "[", "]").Replace("$", ""));
						
						// Throws for a name that was never seated. The catch then drops the whole
						// action.
						PlayersPutInBet[playerName] += playerCall;
						PlayersPutInHand[playerName] +=  playerCall;
						
						LinesOfInterest.Add(new HandLine(playerName, "Calls", playerCall, ""));
					}
					catch{}
				}
				else if (CurrentLine.IndexOf(" checks.") > 0 || CurrentLine.EndsWith(" checks"))
				{
					string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" checks"));
					LinesOfInterest.Add(new HandLine(playerName, "Checks", 0, ""));
				}
				else if (CurrentLine.IndexOf(" raises [") > 0 || CurrentLine.IndexOf(" raises (") > 0)
				{
					try
					{
						CurrentLine = CurrentLine.Replace(" USD", "").Replace("(", "[").Replace(")", "]");
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" raises"));
						decimal playerRaise = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, "[", "]").Replace("$", ""));
						
						PlayersPutInBet[playerName] += playerRaise;
						PlayersPutInHand[playerName] += playerRaise;
						
						LinesOfInterest.Add(new HandLine(playerName, "Raises", playerRaise, ""));
					}
					catch{}
				}
				else if (CurrentLine.Contains(" raises ") && CurrentLine.Contains(" to "))
				{
					try
					{
						CurrentLine = CurrentLine.Replace(" USD", "").Replace("(", "[").Replace(")", "]");
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" raises"));
						// The "raises x to y" form records x, the amount added, not the total y.
						decimal playerRaise = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, " raises ", " to ").Replace("$", ""));
						
						PlayersPutInBet[playerName] += playerRaise;
						PlayersPutInHand[playerName] += playerRaise;
						
						LinesOfInterest.Add(new HandLine(playerName, "Raises", playerRaise, ""));
					}
					catch{}
				}
				else if (CurrentLine.IndexOf(" bets [") > 0 || CurrentLine.IndexOf(" bets (") > 0)
				{
					try
					{
						CurrentLine = CurrentLine.Replace(" USD", "").Replace("(", "[").Replace(")", "]");
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" bets"));
						decimal playerBet = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, "[", "]").Replace("$", ""));
						
						PlayersPutInBet[playerName] += playerBet;
						PlayersPutInHand[playerName] += playerBet;
						
						LinesOfInterest.Add(new HandLine(playerName, "Bets", playerBet, ""));
					}
					catch{}
				}
				else if (CurrentLine.Contains(" is all-in ") || CurrentLine.IndexOf(" is all-In ") > 0 || CurrentLine.IndexOf(" is all-In  ") > 0 || CurrentLine.EndsWith(" is all-In.") || CurrentLine.EndsWith(" is all-in."))
				{
					CurrentLine = CurrentLine.Replace("(", "[").Replace(")", "]");
					// The name is everything before the first " is ", so a name containing " is "
					// is cut short.
					string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" is "));

					if (CurrentLine.EndsWith(" is all-In.") ||CurrentLine.EndsWith(" is all-in."))
					{
						decimal playerBet = 0;
						foreach (KeyValuePair<int, PlayerSeat> kvp in PlayerSeats)
						{
							if (kvp.Value.PlayerName == playerName)
							{
								// With no amount shown, the all-in is the rest of the stack.
								// Example: stack 5.00 with 1.50 already in gives 3.50.
								playerBet = kvp.Value.StackSize - PlayersPutInHand[playerName];
								break;
							}
						}
						// The derived amount is written back in bracket form so the parse below is
						// the same for both forms.
						CurrentLine = CurrentLine.Replace(" is all-In.", " is all-In [" + playerBet + "]");
						CurrentLine = CurrentLine.Replace(" is all-in.", " is all-In [" + playerBet + "]");
					}
					
					CurrentLine = CurrentLine.Replace(" USD", "");
					decimal amt = decimal.Parse(CommonFunctions.GetBetween(CurrentLine,"[", "]").Replace("$", ""));
					// The highest per-street bet decides whether the all-in opens, calls or
					// raises.
					decimal highestCurrentBet = 0;
					foreach (KeyValuePair<string, decimal> playerInBet in PlayersPutInBet)
					{
						if (playerInBet.Value > highestCurrentBet) highestCurrentBet = playerInBet.Value;
					}
					
					// A zero amount records no action and changes no totals.
					if (amt > 0)
					{
						// First check if no bets, then if current bet minus player bet is >= to the player amount, then it must be a call
						if (highestCurrentBet == 0)
							LinesOfInterest.Add(new HandLine(playerName, "Bets", amt, ""));
						else if (highestCurrentBet >= amt + PlayersPutInBet[playerName])
							LinesOfInterest.Add(new HandLine(playerName, "Calls", amt, ""));
						else
							LinesOfInterest.Add(new HandLine(playerName, "Raises", amt, ""));
						PlayersPutInBet[playerName] += amt;	
						PlayersPutInHand[playerName] += amt;
					}
					// Skips the empty final else.
					continue;
				}
				else if (CurrentLine.IndexOf(" wins ") > 0 || CurrentLine.IndexOf(" collected ") > 0)
				{
					if (CurrentLine.Contains("\r")) CurrentLine = CurrentLine.Substring(0, CurrentLine.IndexOf("\r"));
					// Lines with a ":" after the first character are skipped unless they hold "]
					// [". This skips labelled lines while keeping card listings.
					if (!CurrentLine.Substring(1).Contains(":") || CurrentLine.Contains("] ["))
					{
						try
						{
							CurrentLine = CurrentLine.Replace(" collected ", " wins ");
							// Appending a space fixes a bug with a win of $0.90 showing as "and won $0." by adding a space after
							if (CurrentLine.Contains(" USD")) CurrentLine = CurrentLine.Replace(" $ ", " $");
							// The trailing space gives the amount a terminator for GetBetween, so
							// "$0.90" at line end is read in full.
							CurrentLine = CurrentLine.Replace(" USD", "") + " ";

							string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" wins"));
							// Take out "pot (2" etc. for multiple pots
							if (playerName.Contains(" balance ")) playerName = playerName.Substring(0,playerName.IndexOf(" balance "));
							
							decimal playerWin = 0;
							// Hi-Lo low-half wins are read from inside "Lo (…)". Other wins use
							// the first token after " wins ", with commas removed.
							if (CurrentLine.Contains(" wins Lo"))
								playerWin = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, " wins Lo (", " ", true).Replace("$", "").Replace(",", "").Replace(")", ""));
							else
								playerWin = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, " wins ", " ", true).Replace("$", "").Replace(",", ""));
							LinesOfInterest.Add(new HandLine(playerName, "Wins", playerWin, ""));
							
							// Add the player to the winning list for tourneys for now to get calculated finishes for double/or nothing
							if (TheHandDetail.IsTourney) Winners.Add(playerName);
							
							// Only need to add the cards if it's a showdown - no need for early folds
							if (CurrentLine.Contains(" wins ") && CurrentLine.Contains(" balance ") && CurrentLine.Contains(" net "))
							{
								try
								{
									string showingPlayerCards = CommonFunctions.GetBetween(CurrentLine, " [ ", " ] ", false).Replace(" ", "").Replace(",", "");
									if (showingPlayerCards != "") LinesOfInterest.Add(new HandLine(playerName, "Shows", 0, showingPlayerCards));
								}
								catch{}
							}

							// A player who wins several pots gets the total. The double-or-nothing
							// finish calculation uses that total.
							if (!PlayerWinning.ContainsKey(playerName)) PlayerWinning.Add(playerName, 0);
							PlayerWinning[playerName] += playerWin;
						}
						catch{}
					}
					// Prevents a later branch from treating the win line as a show or balance
					// line.
					continue;
				}
				// Grab showing players cards so we can analyse downstream in DB
				// Example is "PlayerName balance $18.88 [ Ts, 5h ] net +$17.19"
				else if (CurrentLine.Contains(" balance ") && CurrentLine.Contains(" [ "))
				{
					try
					{
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" balance"));
						string showingPlayerCards = CommonFunctions.GetBetween(CurrentLine, " [ ", " ] ", false).Replace(" ", "").Replace(",", "");
						LinesOfInterest.Add(new HandLine(playerName, "Shows", 0, showingPlayerCards));
					}
					catch{}
				}
				else if (CurrentLine.IndexOf(" shows [") > 0)
				{
					string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" shows"));
					string showingPlayerCards = CommonFunctions.GetBetween(CurrentLine, "[", "]", true).Replace(" ", "").Replace(",", "");
					LinesOfInterest.Add(new HandLine(playerName, "Shows", 0, showingPlayerCards));
				}
				else if (CurrentLine.EndsWith("mucks.") || CurrentLine.Contains(" doesn't show ["))
				{
					string playerName = "";
					if (CurrentLine.EndsWith("mucks.")) playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" mucks"));
					else playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" doesn"));
					string showingPlayerCards = CommonFunctions.GetBetween(CurrentLine, "[", "]", true).Replace(" ", "").Replace(",", "");
					LinesOfInterest.Add(new HandLine(playerName, "Mucks", 0, showingPlayerCards));
				}
				// Check for best before posting SB and BB
				// First 6-8 games of an up day don't list dead
				else if (CurrentLine.Replace(" the", "").ToLower().IndexOf(" posts small blind ") > 0)
				{
					try
					{
						CurrentLine = CurrentLine.Replace(" USD]", "]").Replace("(", "[").Replace(")", "]");
						string CommaTest = CommonFunctions.GetBetween(CurrentLine, "[", "]").Replace("$", "").Trim();
						if (TheHandDetail.IsTourney)
						{
							Regex CommaTestRegex = new Regex("[1-9]+[0-9]*(,[0-9]{3})*");
							// The regex matches digit groups with comma thousands. The replacement
							// is the whole amount without commas, so "1,500" becomes "1500".
							// CommaTestRegex is never used.
							CommaTest = System.Text.RegularExpressions.Regex.Replace(CommaTest, "[1-9]+[0-9]*(,[0-9]{3})*", CommaTest.Replace(",", String.Empty));
						}
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" posts")).Trim();
						decimal playerExtra = decimal.Parse(CommaTest);
						// Adjust the small blind amount if needed - can be more than 2 times variation for some currency formats in Fast Forward cash games
						if (!TheHandDetail.IsTourney && playerExtra != PlayersStack[playerName]) TheHandDetail.SmallBlindAmount = playerExtra;
						
						// To catch dead amounts don't worry about dead on small blinds
						PlayersPutInHand[playerName] += playerExtra;
						
						// Only the first small-blind post counts as the small blind. Any later one
						// is recorded as dead money and does not count toward the street bet.
						if (bOnFirstSB)
							LinesOfInterest.Add(new HandLine(playerName, "PostedDead", playerExtra, ""));
						else
						{
							LinesOfInterest.Add(new HandLine(playerName, "PostedSB", playerExtra, ""));
							PlayersPutInBet[playerName] += playerExtra;
							bOnFirstSB = true;
						}
						// Tells the deal branch that real blind lines exist, so manuallyAddBlinds
						// is not called.
						bPFActionCompleted = true;
					}
					catch{}
				}
				else if (CurrentLine.Replace(" the", "").ToLower().IndexOf(" posts big blind ") > 0)
				{
					try
					{
						CurrentLine = CurrentLine.Replace(" USD]", "]").Replace("(", "[").Replace(")", "]");
						string CommaTest = CommonFunctions.GetBetween(CurrentLine, "[", "]").Replace("$", "").Trim();
						if (TheHandDetail.IsTourney)
						{
							Regex CommaTestRegex = new Regex("[1-9]+[0-9]*(,[0-9]{3})*");
							CommaTest = System.Text.RegularExpressions.Regex.Replace(CommaTest, "[1-9]+[0-9]*(,[0-9]{3})*", CommaTest.Replace(",", String.Empty));
						}
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" posts"));
						
						// Example is AA show $0.30 + dead $0.10
						if (!TheHandDetail.IsTourney && CurrentLine.Contains("+ dead"))
						{
							// A lone comma in a cash "+ dead" amount is read as a decimal comma.
							// Example: "0,30" becomes "0.30".
							if (CommaTest.Contains(",") && !CommaTest.Contains(".")) 
								CommaTest = CommaTest.Replace(",", ".");
						}
						decimal playerExtra = decimal.Parse(CommaTest);
						// Anything above the big blind on a "+ dead" line is dead money. Example:
						// 0.40 posted with BB 0.30 gives 0.10 dead.
						decimal deadPostBlind = CurrentLine.Contains("+ dead") ? playerExtra - TheHandDetail.BigBlindAmount : 0;

						// Set to the value for 100BB games for games where not all players post it
						if (0M == TheHandDetail.BigBlindAmount && !TheHandDetail.IsTourney && playerExtra != PlayersStack[playerName]) TheHandDetail.BigBlindAmount = playerExtra;
						
						// Party don't add players joining a game until after the action starts to
						// try and wait for the big blind before joining, in new 6-max games players bet instantly
						// Handling those joining cash games manually.
						if (bGotBlinds && playerName == Playerjoining || !PlayersPutInHand.ContainsKey(playerName))
						{
							if (!PlayersPutInHand.ContainsKey(playerName))
							{
								try
								{
									// A poster with no seat line gets a free seat and a default
									// stack of 100 big blinds, or 40 in "20BB Min" games.
									// PlayersStack is not filled for them.
									int playerSeat = GetAvailableSeatForLateJoiner(PlayerSeats);
									decimal playerWinning = TheHandDetail.BigBlindAmount * 100;
									if (Hand.Contains("20BB Min")) playerWinning = TheHandDetail.BigBlindAmount * 40;
									LinesOfInterest.Add(new HandLine(playerName, "Seat", playerSeat, playerWinning.ToString()));
									
									PlayerSeat newSeat = default(PlayerSeat);
									newSeat.PlayerName = playerName;
									newSeat.StackSize = playerWinning;	
									PlayersChips += newSeat.StackSize;
									
									newSeat.SeatNumber = playerSeat;
									
									PlayerSeats.Add(newSeat.SeatNumber, newSeat);
									PlayersPutInBet.Add(playerName, 0);
									PlayersPutInHand.Add(playerName, 0);
								}
								catch{}
							}
						}

						// Dead money counts toward the pot total but not toward the street bet a
						// call has to match.
						PlayersPutInBet[playerName] += playerExtra - deadPostBlind;
						PlayersPutInHand[playerName] += playerExtra;

						// Only the first big-blind post is PostedBB. Later ones are PostedBlind.
						if (bOnFirstBB)
							LinesOfInterest.Add(new HandLine(playerName, "PostedBlind", playerExtra - deadPostBlind, ""));
						else
						{
							LinesOfInterest.Add(new HandLine(playerName, "PostedBB", playerExtra - deadPostBlind, ""));
							bOnFirstBB = true;
						}
						if (deadPostBlind > 0) LinesOfInterest.Add(new HandLine(playerName, "PostedDead", deadPostBlind, ""));

						bPFActionCompleted = true;
					}
					catch{}
				}
				// Support for 20BB min ante games
				// First 6-8 games of an up day don't list dead
				else if (CurrentLine.Replace(" the", "").ToLower().IndexOf(" posts ante ") > 0)
				{
					try
					{
						CurrentLine = CurrentLine.Replace(" USD]", "]").Replace("(", "[").Replace(")", "]");
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" posts")).Trim();
						decimal ante = decimal.Parse(CommonFunctions.GetBetween(CurrentLine, "[", "]").Replace("$", ""));
						// Keeps the largest ante seen. It is applied at the deal point, so antes
						// posted after the deal line are not applied.
						if (TheHandDetail.Ante < ante) TheHandDetail.Ante = ante;
					}
					catch{}
				}
				else if (CurrentLine.Contains("There is no Small Blind in this hand"))
					bOnFirstDead = true;
				else if (CurrentLine == "Summary" && NextLine == "----------")
					bSummaryLines = true;
				else if (CurrentLine.StartsWith("Total number of players :"))
				{
					// The size after "/" becomes the table's seat count. Example: "2/6" gives 6.
					string totalSeats = CommonFunctions.GetBetween(CurrentLine, "/", "");
					int.TryParse(totalSeats, out TheHandDetail.MaxTableSeats);
				}
				else if (CurrentLine.StartsWith("Rebuy: ") && CurrentLine.Contains(" chips and the chip stack increases from "))
				{
					try
					{
						string playerName = CommonFunctions.GetBetween(CurrentLine, "Rebuy: ", " rebuys ", false);
						// Separators are removed so a chip count like "6,000" parses as 6000. A
						// parse failure leaves it at 0, and that charges one buy-in.
						string chipStack = CommonFunctions.GetBetween(CurrentLine, " rebuys ", " chips and the chip stack increases from ", false).Replace(",", "").Replace(".", "").Replace("'", "");
						chipStack = chipStack.Replace(" ", "");
						int chipCount = 0;
						int.TryParse(chipStack, out chipCount);
						decimal rebuyCost = TheHandDetail.TourneyBuyin;
						// A rebuy of 6000 chips costs three buyins, 4000 chips two buyins
						if (chipCount == 6000) rebuyCost *= 3;
						else if (chipCount == 4000) rebuyCost *= 2;
						LinesOfInterest.Add(new HandLine(playerName, "TourneyRebuys", rebuyCost, ""));
					}
					catch{}
				}
				// Ignore text saying hero does not have to show cards, or player losing connection temporarily, or 
				// "Total number of players : 2/22" shown for party FF leaderboards (no real money)
				// "Table Manager has not yet arrived at his table to start a new game."
				// "Table Closed" at end of timed out events
				else if (CurrentLine.Contains(" does not show cards") || CurrentLine.Contains("You have options at ") || CurrentLine.Contains("has been reconnected and has") || CurrentLine.EndsWith("has left the table.") || CurrentLine.Contains("could not respond in time") || CurrentLine.EndsWith("did not respond in time.") || CurrentLine.Length == 0 || CurrentLine.StartsWith("The time at which hand ended") || (CurrentLine.StartsWith("Game ") && CurrentLine.EndsWith(" starts.")) || CurrentLine.StartsWith("#Game No :")) {
						// Don't do anything...
				}
				else if (CurrentLine == "Table Closed\n")
				{
					// Don't do anything...
					break;
				}
				else if (CurrentLine.StartsWith("Congratulations,"))
				{
					try
					{
						// Names come from between "Congratulations," and "! You" and keep any
						// leading space.
						string playerName = CommonFunctions.GetBetween(CurrentLine, "Congratulations,", "! You", false);
						LinesOfInterest.Add(new HandLine(playerName, "TourneyFinished", 1, ""));
						if (CurrentLine.Contains("$"))
						{
							if (CurrentLine.EndsWith(".")) CurrentLine = CurrentLine.Remove(CurrentLine.Length - 1);
							// The amount starts after the last "$". With a "." it keeps the dot
							// and two digits after it. Example: "$12.50 more" gives "12.50".
							int startWin = CurrentLine.LastIndexOf("$") + 1;
							int endWin = 0;
							int subtrPos = 0;
							decimal playerWin = 0;
							string win = "";
							if (CurrentLine.Contains("."))
							{
								// Correct bug with some users not showing "." at end
								endWin = CurrentLine.IndexOf(".", startWin);
								subtrPos = endWin + 3;
								win = CurrentLine.Substring(startWin, subtrPos - startWin);
							}
							else
							{
								// This parses a win such as "You won $2!!" and incorrectly displaying the "!!". So it trims for the space and removes the !
								// I tried [^\d] as well but the regex \ characters also remove the dots etc. Original code worked fine so I'll leave it
								win = CurrentLine.Substring(startWin, CurrentLine.Length - startWin);
								// With no dot the amount runs to the first space, so "$2 !!" gives
								// "2". "$2!!" keeps the "!!", and TryParse then leaves the win at
								// 0.
								win = win.Trim();
								if (win.Contains(" "))
								{
									int Spot = win.IndexOf(" ");
									win = win.Substring(0, Spot);
								}
							}
							
							decimal.TryParse(win, out playerWin);
							LinesOfInterest.Add(new HandLine(playerName, "TourneyWinnings", playerWin, ""));
							bFoundWinner = true;
						}
					}
					catch{}
				}
				// Added to remove join tournament event line as well as finish list below
				else if (CurrentLine.Contains("is now finished as the remaining prizes are of equal value"))
				{
					string qualifierBubblePlayer = string.Empty;
					// When the next line repeats this notice, only the last of the run is acted
					// on.
					if (NextLine.Contains("is now finished as the remaining prizes are of equal value")) { continue; /*Skip this entire if. */}
					
					if (NextLine.Contains(" finished in ")){
						qualifierBubblePlayer = NextLine.Substring(0, NextLine.IndexOf(" finished in"));
						if (qualifierBubblePlayer.StartsWith("Player ")) qualifierBubblePlayer = qualifierBubblePlayer.Substring(7);
					}

					decimal qualifierBubbleWin = 0;
					// Named event with a fixed split of 700 over 10 players.
					if (Hand.Contains("Summer Million 30 Seat Frenzy Qualifier Special"))
						qualifierBubbleWin = 700.0M / 10.0M;
					else
						qualifierBubbleWin = (TheHandDetail.TourneyBuyin * TheHandDetail.TourneySize) / (PlayersStack.Count - (qualifierBubblePlayer != string.Empty ? 1 : 0));
					
					// Need to grep the person not in last place
					foreach (KeyValuePair<string, decimal> kvp in PlayersStack.Where(playerInStack => qualifierBubblePlayer != playerInStack.Key))
					{
						LinesOfInterest.Add(new HandLine(kvp.Key, "TourneyWinnings", qualifierBubbleWin, ""));
						LinesOfInterest.Add(new HandLine(kvp.Key, "TourneyFinished", 1, ""));
					}
				}
				// Extract tournament finish positions
				else if (CurrentLine.Contains(" finished in "))
				{
					try
					{
						string playerName = CurrentLine.Substring(0, CurrentLine.IndexOf(" finished in"));
						if (playerName.StartsWith("Player ")) playerName = playerName.Substring(7);
						// 13 is the length of " finished in ".
						int startPos = CurrentLine.IndexOf(" finished in ") + 13;
						int endPos = 0;
						if (CurrentLine.Substring(startPos).Contains(" place"))
							endPos = CurrentLine.IndexOf(" place", startPos);
						else
							endPos = CurrentLine.LastIndexOf(".");
						
						// EN hands say tenth instead of tied 10th, so handle them
						string tourneyFinish = CurrentLine.Substring(startPos, endPos - startPos);
						tourneyFinish = tourneyFinish.Replace(".","");
						int tourneyFinishPos = 0;
						int.TryParse(tourneyFinish, out tourneyFinishPos);
						// Both words and digits up to ten map to a position. Positions above ten
						// come from the numeric parse.
						if (tourneyFinish == "tenth" || tourneyFinish == "10") tourneyFinishPos = 10;
						else if (tourneyFinish == "ninth" || tourneyFinish == "9") tourneyFinishPos = 9;
						else if (tourneyFinish == "eighth" || tourneyFinish == "8") tourneyFinishPos = 8;
						else if (tourneyFinish == "seventh" || tourneyFinish == "7") tourneyFinishPos = 7;
						else if (tourneyFinish == "sixth" || tourneyFinish == "6") tourneyFinishPos = 6;
						else if (tourneyFinish == "fifth" || tourneyFinish == "5") tourneyFinishPos = 5;
						else if (tourneyFinish == "fourth" || tourneyFinish == "4") tourneyFinishPos = 4;
						else if (tourneyFinish == "third" || tourneyFinish == "3") tourneyFinishPos = 3;
						else if (tourneyFinish == "second" || tourneyFinish == "2") tourneyFinishPos = 2;
						else if (tourneyFinish == "first" || tourneyFinish == "1") tourneyFinishPos = 1;
						// Ignore any "" - sometimes occurs when the hand processing continues after table close
						if (tourneyFinishPos != 0) LinesOfInterest.Add(new HandLine(playerName, "TourneyFinished", tourneyFinishPos, ""));

						// If finish is greater than 10, flag as a 3 table tournament, set size using this finish number
						if (tourneyFinishPos > 10)
						{
							// Any finish above 10 sets three tables and raises the field size to
							// at least that position.
							TheHandDetail.TourneyTables = 3;
							if (TheHandDetail.TourneySize < tourneyFinishPos) TheHandDetail.TourneySize = tourneyFinishPos;
						}
						
						decimal playerWin = 0;
						// € is mapped to $ only for the search, so both currencies are found in
						// the same places.
						if (CurrentLine.Replace("€", "$").Substring(endPos).Contains("$"))
						{
							startPos = CurrentLine.Replace("€", "$").IndexOf("$", endPos) + 1;
							
							// Some tourney winnings use two full stops or no cents shown at all in hand history, so use the last full stop
							// Or the currency that comes before the new line
							endPos = CurrentLine.LastIndexOf(".");
							if (CurrentLine.LastIndexOf(" USD") > endPos) endPos = CurrentLine.LastIndexOf(" USD");
							else if (CurrentLine.LastIndexOf(" EUR") > endPos) endPos = CurrentLine.LastIndexOf(" EUR");
							else if (CurrentLine.LastIndexOf(" GBP") > endPos) endPos = CurrentLine.LastIndexOf(" GBP");
							// Party entry fee is less than buyin, so if a -1 is found, the number found is not the timed out winnings and is an error
							// Example "===> FPP(Rush) - $2.5 - Day2 is now finished as the remaining prizes are of equal value..."
							// Example "===> FPP(Rush) - $2.5 - Day2 is now finished as the remaining prizes are of equal value. You finished in 2. You won $2,800,000"
							if (endPos == -1 || endPos - startPos > 25)
							{
								endPos = CurrentLine.IndexOf("\n", startPos);
								if (endPos == -1) endPos = CurrentLine.Replace("€", "$").Length - 1;
							}
							
							string win = CurrentLine.Replace("€", "$").Substring(startPos, endPos - startPos).Replace(" USD", "").Replace(" EUR", "");
							playerWin = decimal.Parse(win);
						}
						LinesOfInterest.Add(new HandLine(playerName, "TourneyWinnings", playerWin, ""));
						
						// Only generate winner if two generated by whole event display, not a double-up game
						if (tourneyFinishPos == 2 && playerWin == (TheHandDetail.TourneyBuyin * 3))
						{
							// Ignore for when it's a part double/or nothing event and the player wins winnings + entry
						}
						else if (tourneyFinishPos == 1)
							bFoundWinner = true;
						
						// If winner not found, need to be sure tournament completed to exit (some double or nothings).
						if (tourneyFinishPos == 2) bLookForWinner = true;
					}
					catch
					{}
				}
				else
				{
				}
			}
			#region Post Hand Analysis Processing
			// Fast Forward tournament, get actual buyin in let pounds
			if (TheHandDetail.IsTourney)
			{
				// Have seen 11 buyin appear for 10.25, but validate its a 2-seater being the only way
				if (TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee == 11M && TheHandDetail.TableName.Contains("Speed")
				    && (TheHandDetail.MaxTableSeats == 2 || (TheHandDetail.MaxTableSeats == 0 && PlayersChips == 4000)))
				{
					TheHandDetail.TourneyBuyin = 10.25M;
					TheHandDetail.TourneyEntryFee = 0.75M;
				}

				// A tournament always reports at least one table.
				if (TheHandDetail.TourneyTables == 0) TheHandDetail.TourneyTables = 1;
				
				// "Speed" is checked before "Turbo", so a table carrying both words is given speed
				// 1. "Hyper Turbo" is checked before "Turbo" and also sets the type.
				if (TheHandDetail.TableName.Contains("Speed")) TheHandDetail.TourneySpeed = 1;
				else if (TheHandDetail.TableName.Contains("Hyper Turbo")) { TheHandDetail.TourneySpeed = 3; TheHandDetail.TourneyType = "Hyper Turbo"; }
				else if (TheHandDetail.TableName.Contains("Turbo")) TheHandDetail.TourneySpeed = 1;
				else TheHandDetail.TourneySpeed = 2;
				
				// Always run in case 8000 but no plus sign
				if (PlayersChips == 8000) { TheHandDetail.TourneySize = 10; TheHandDetail.TourneyTables = 1; }
				else if (TheHandDetail.TourneyType == "Hyper Turbo" && Convert.ToInt16(PlayersChips / 500) > TheHandDetail.TourneySize)
				{
					// Hyper turbo sizes use 500 chips per player. Example: 6000 chips gives 12
					// players on 2 tables.
					TheHandDetail.TourneySize = Convert.ToInt16(PlayersChips / 500);
					if (TheHandDetail.TourneySize > 20) TheHandDetail.TourneyTables = 3; else if (TheHandDetail.TourneySize > 10) TheHandDetail.TourneyTables = 2;
				}
				else if (Convert.ToInt16(PlayersChips / 2000) > TheHandDetail.TourneySize && TheHandDetail.TourneyType != "300K Guaranteed")
				{
					// Other events use 2000 chips per player and only raise the size. Example:
					// 18000 chips gives 9 players.
					TheHandDetail.TourneySize = Convert.ToInt16(PlayersChips / 2000);
					if (TheHandDetail.TourneySize > 20) TheHandDetail.TourneyTables = 3; else if (TheHandDetail.TourneySize > 10) TheHandDetail.TourneyTables = 2;
				}
				// Multi-table events at this price use the 0.80 + 0.20 split.
				if (TheHandDetail.TourneyTables > 1 && TheHandDetail.TourneyBuyin == 0.85M && TheHandDetail.TourneyEntryFee == 0.15M)
				{
					TheHandDetail.TourneyBuyin = 0.80M;
					TheHandDetail.TourneyEntryFee = 0.20M;
				}
				// Different buyins for 2-seaters
				if ((TheHandDetail.TourneySpeed == 1 || TheHandDetail.TourneySpeed == 3) && (TheHandDetail.TourneySize == 2 || TheHandDetail.TourneyType == "Hyper Turbo"))
				{
					// The 2-seat and hyper-turbo splits are matched on the gross price, so they
					// apply whatever split was picked earlier.
					if (TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee == 1.0M)
					{
						TheHandDetail.TourneyBuyin = 0.90M;
						TheHandDetail.TourneyEntryFee = 0.10M;
					}
					if (TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee == 3.0M)
					{
						TheHandDetail.TourneyBuyin = 2.75M;
						TheHandDetail.TourneyEntryFee = 0.25M;
					}
					if (TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee == 6.0M)
					{
						TheHandDetail.TourneyBuyin = 5.6M;
						TheHandDetail.TourneyEntryFee = 0.40M;
					}
					if (TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee == 11.0M)
					{
						TheHandDetail.TourneyBuyin = 10.25M;
						TheHandDetail.TourneyEntryFee = 0.75M;
					}
					if (TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee == 22.0M)
					{
						TheHandDetail.TourneyBuyin = 20.5M;
						TheHandDetail.TourneyEntryFee = 1.50M;
					}
					if (TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee == 33.0M)
					{
						TheHandDetail.TourneyBuyin = 30.75M;
						TheHandDetail.TourneyEntryFee = 2.25M;
					}
				}
			}
			
			// If the tournament is completed, and we need the final winner, find them and add the info - look for exact tournament winnings amount
			if (bLookForWinner && !bFoundWinner)
			{
				if (Winners.Count > 0)
				{
					// The first collected pot winner is taken as the champion.
					LinesOfInterest.Add(new HandLine(Winners[0], "TourneyFinished", 1, ""));
					// The prize is a multiple of the net buy-in, chosen from the total starting
					// chips. Examples: 8000, 20000 or 5000 give 5 buy-ins, and 4000 or 1000 give
					// 2.
					if (PlayersChips == 8000 || PlayersChips == 20000 || PlayersChips == 5000)
						LinesOfInterest.Add(new HandLine(Winners[0], "TourneyWinnings", TheHandDetail.TourneyBuyin * 5, ""));
					else if (PlayersChips == 12000 || PlayersChips == 3000)
					{
						// A second place of 2.4 buy-ins in the text selects the 3.6 prize,
						// otherwise 3.9. Both formats are tried: two decimals, and whole with a
						// trailing space.
						string wincheck1 = "and won $" + (TheHandDetail.TourneyBuyin * 2.4M).ToString("n2");
						string wincheck2 = "and won $" + (TheHandDetail.TourneyBuyin * 2.4M).ToString("n0") + " ";
						if (Hand.Contains(wincheck1) || Hand.Contains(wincheck2))
							LinesOfInterest.Add(new HandLine(Winners[0], "TourneyWinnings", TheHandDetail.TourneyBuyin * 3.6M, ""));
						else
							LinesOfInterest.Add(new HandLine(Winners[0], "TourneyWinnings", TheHandDetail.TourneyBuyin * 3.9M, ""));
					}
					else if (PlayersChips == 4000 || PlayersChips == 1000)
						LinesOfInterest.Add(new HandLine(Winners[0], "TourneyWinnings", TheHandDetail.TourneyBuyin * 2, ""));
				}
			}
			
			// Work out the double-up game finishes if no winner found
			// If two 5 players registered all-in and 3 remain, the calculated function cannot work so leave it out
			if (TheHandDetail.TourneyType == "Double or Nothing")
			{
				// Finishes are worked out from stacks, amounts put in and wins.
				Dictionary<string, int> CalcFinishes = CommonFunctions.GetCalculatedFinishes(PlayersStack, PlayersPutInHand, PlayerWinning);
				// Applied only when someone finished just outside the paying half. Example: size
				// 10 needs a finish of 6.
				if (CalcFinishes.Count > 0 && CalcFinishes.ContainsValue(TheHandDetail.TourneySize / 2 + 1))
				{
					foreach (KeyValuePair<string, decimal> playerInTourney in PlayersStack)
					{
						if (!CalcFinishes.ContainsKey(playerInTourney.Key))
						{
							// Every player without a worked-out finish is given a double-up prize
							// and first place.
							LinesOfInterest.Add(new HandLine(playerInTourney.Key, "TourneyWinnings", TheHandDetail.TourneyBuyin * 2, ""));
							LinesOfInterest.Add(new HandLine(playerInTourney.Key, "TourneyFinished", 1, ""));
						}
					}
				}
			}
			else if (TheHandDetail.TourneyType == null)
				TheHandDetail.TourneyType = "";
			#endregion
			
			#region Checks to skip or no-go hands
			// A hand with no big blind or no game number is dropped with "", like any parse error.
			if (TheHandDetail.BigBlindAmount == 0 || TheHandDetail.GameNumber == "") TheHandDetail.IsError = true;
			if (TheHandDetail.IsError)
			{
				return "";
			}
			#endregion
			
			try
			{
				#region Fix incorrect max table seating
				// If waiting for more players, set number of seats appropriately
				// Where the number of seats is blank, we know the table is fast forward, so we've to identify the tablesize
				if (TheHandDetail.MaxTableSeats == 0)
				{
					// With no seat count, the table size is the smallest of 2, 6, 9 or 10 that
					// fits the players.
					if (PlayersPutInHand.Count <= 2) TheHandDetail.MaxTableSeats = 2;
					else if (PlayersPutInHand.Count <= 6) TheHandDetail.MaxTableSeats = 6;
					else if (PlayersPutInHand.Count <= 9) TheHandDetail.MaxTableSeats = 9;
					else TheHandDetail.MaxTableSeats = 10;
				}
				// Some 6-max spaces don't state the number of seats found in the table label, so we have to change the max seats here
				else
				{
					// A stated count is only ever raised to fit the players, never lowered.
					if (TheHandDetail.MaxTableSeats < PlayersPutInHand.Count && PlayersPutInHand.Count <= 6) TheHandDetail.MaxTableSeats = 6;
					else if (TheHandDetail.MaxTableSeats < PlayersPutInHand.Count && PlayersPutInHand.Count <= 9) TheHandDetail.MaxTableSeats = 9;
					else if (TheHandDetail.MaxTableSeats < PlayersPutInHand.Count && PlayersPutInHand.Count <= 10) TheHandDetail.MaxTableSeats = 10;
				}
				#endregion
				
				#region Remove Rake from Tourney during rake free periods
				// Inside RakeFreeStart to RakeFreeEnd the fee is folded into the buy-in. The
				// bounds are exclusive.
				if (TheHandDetail.IsTourney && TheHandDetail.HandDate > RakeFreeStart && TheHandDetail.HandDate < RakeFreeEnd)
				{
					TheHandDetail.TourneyBuyin = TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee;
					TheHandDetail.TourneyEntryFee = 0;
				}
				// For pokerfest 2015 and others (can reduce time in the future) where multi-table tourneys were rake free but single table events were not.
				else if (TheHandDetail.IsTourney && TheHandDetail.TourneyTables > 1 && TheHandDetail.HandDate > RakeFreeStart2 && TheHandDetail.HandDate < RakeFreeEnd2)
				{
					TheHandDetail.TourneyBuyin = TheHandDetail.TourneyBuyin + TheHandDetail.TourneyEntryFee;
					TheHandDetail.TourneyEntryFee = 0;
				}
				#endregion
				
				#region Add players that haven't put any money in on the deal or not been in a hand.
				// Runs after all buy-in fixes and before output, so players who are only seated
				// are still written.
				adjustPlayersWaiting(ref LinesOfInterest, ref PlayersPutInHand, ref PlayersPutInBet, ref PlayerSeats, ref PlayersStack, ref PlayerWinning, TheHandDetail, bOnFirstDead, bPFActionCompleted);
				#endregion

				// Only an unset sub-site is filled. The configured default applies only to non-USD
				// hands.
				if (TheHandDetail.SubSite == 0)
				{
					if (Configuration.DefaultSubSiteParty != SubSiteType.DotCom && TheHandDetail.Currency != CurrencyType.Currency_USD)
						TheHandDetail.SubSite = Configuration.DefaultSubSiteParty;
					else
						TheHandDetail.SubSite = SubSiteType.DotCom;
				}
				
				#region XML Output
				// Create the return XML and close the XMLWriter objects
				StringBuilder StringBuilder = new StringBuilder();
				// The writer fills StringBuilder. The settings are defaults, so the XML
				// declaration is written.
				XmlWriter XMLWriter = XmlWriter.Create(StringBuilder);
				
				// Build the Hand Details tags - must be first!
				XMLWriter.WriteStartDocument();
				XMLWriter.WriteStartElement("HandDetails");
				XMLWriter.WriteAttributeString("SiteName", TheHandDetail.SiteName);
				XMLWriter.WriteAttributeString("GameNumber", TheHandDetail.GameNumber);
				XMLWriter.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(TheHandDetail.ThePokerGame));
				XMLWriter.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(TheHandDetail.ThePokerGameType));
				XMLWriter.WriteAttributeString("BigBlindAmount", TheHandDetail.BigBlindAmount.ToString());
				XMLWriter.WriteAttributeString("SmallBlindAmount", TheHandDetail.SmallBlindAmount.ToString());
				XMLWriter.WriteAttributeString("Ante", TheHandDetail.Ante.ToString());
				XMLWriter.WriteAttributeString("HandDate", TheHandDetail.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
				XMLWriter.WriteAttributeString("TableName", TheHandDetail.TableName);
				XMLWriter.WriteAttributeString("RealMoney", TheHandDetail.IsRealMoney.ToString());
				XMLWriter.WriteAttributeString("IsTourney", TheHandDetail.IsTourney.ToString());
				XMLWriter.WriteAttributeString("TourneyBuyin", TheHandDetail.TourneyBuyin.ToString());
				XMLWriter.WriteAttributeString("TourneyEntryFee", TheHandDetail.TourneyEntryFee.ToString());
				XMLWriter.WriteAttributeString("TourneyNumber", TheHandDetail.TourneyNumber);
				XMLWriter.WriteAttributeString("TourneyType", TheHandDetail.TourneyType);
				XMLWriter.WriteAttributeString("TourneyTables", TheHandDetail.TourneyTables.ToString());
				XMLWriter.WriteAttributeString("TourneySpeed", TheHandDetail.TourneySpeed.ToString());
				if (TheHandDetail.TourneySize > 0) XMLWriter.WriteAttributeString("TourneySize", TheHandDetail.TourneySize.ToString());
				XMLWriter.WriteAttributeString("ButtonSeat", TheHandDetail.ButtonSeat.ToString());
				XMLWriter.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(TheHandDetail.Currency));
				XMLWriter.WriteAttributeString("MaxSeats", TheHandDetail.MaxTableSeats.ToString());
				XMLWriter.WriteAttributeString("SubSite", ((int)TheHandDetail.SubSite).ToString());
				// The DetailLines wrapper is raw text, so the writer only ever sees HandDetails
				// and DetailLine as elements.
				XMLWriter.WriteRaw("\n<DetailLines>\n");
				
				// Loop through lines of interest
				foreach (HandLine line in LinesOfInterest)
				{
					XMLWriter.WriteStartElement("DetailLine");
					// Seat lines carry the seat number in Amount and the stack text in Cards.
					if (line.Action == "Seat")
					{
						XMLWriter.WriteAttributeString("PlayerName", line.PlayerName);
						XMLWriter.WriteAttributeString("Action", "Seat");
						XMLWriter.WriteAttributeString("SeatNumber", line.Amount.ToString());
						XMLWriter.WriteAttributeString("StackSize", line.Cards);
					}
					else
					{
						if (!string.IsNullOrEmpty(line.PlayerName)) XMLWriter.WriteAttributeString("PlayerName", line.PlayerName);
						if (!string.IsNullOrEmpty(line.Action)) XMLWriter.WriteAttributeString("Action", line.Action);
						// Zero amounts and empty fields are omitted, so checks, folds and deal
						// markers have no Amount.
						if (line.Amount != decimal.Zero) XMLWriter.WriteAttributeString("Amount", line.Amount.ToString());
						if (!string.IsNullOrEmpty(line.Cards)) XMLWriter.WriteAttributeString("Cards", line.Cards);
					}
					XMLWriter.WriteEndElement();
				}
				
				// Add the summary info if it's there - after the detail section
				if (SummaryBuilder.Length > 0) XMLWriter.WriteRaw(SummaryBuilder.ToString());
				// Finish and close the XML document
				XMLWriter.WriteRaw("</DetailLines>");
				XMLWriter.WriteEndElement();
				XMLWriter.WriteEndDocument();
				XMLWriter.Flush();
				XMLWriter.Close();
				
				// Return the correct value
				return StringBuilder.ToString();
				#endregion
			}
			catch
			{
				// Any failure while building the output returns "", the same as a rejected hand.
				return "";
			}
		}
	}
}
