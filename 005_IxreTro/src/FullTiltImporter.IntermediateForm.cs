/*
 * Turns one Full Tilt tournament summary text into per-player HandLine records (finish position,
 * winnings, rebuy costs) and a HandDetailSection built from the header. ProcessSummaryVersion2
 * first reads the header: game type, start date, buy-in and fee, tournament number, entry count
 * and speed. It then walks the text line by line. Values from earlier lines (prize pool, ticket
 * count, add-on, rebuy and bounty unit prices) feed the amounts computed on later lines, so the
 * order of lines in the summary matters. Per-line parse errors are swallowed and that line is
 * skipped. It returns "Parser_Version_2" on success and "" when the game is unrecognised or a
 * header step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Threading;

namespace IxreTro
{
    public partial class FullTiltImporter
    {
        public static string ProcessSummaryVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // Both outputs are assigned before the try, so the caller gets non-null objects even
            // when the method returns "".
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();
            handDetailSection.IsSummary = true;
            try
            {
                //  Fix error in Full Tilt hands where € is written instead of $
                if (Hand.Contains("€")) Hand = Hand.Replace("€", "$").Replace("Full Tilt Poker.fr", "Full Tilt Poker");

                // Matrix summaries get their match number appended to the tournament number
                // further down; if the "Match " text is missing or not numeric, MatrixNbr stays 0
                // and nothing is appended.
                bool isMatrix = Hand.Contains("Matrix 4x") || Hand.Contains(" Matrix (");
                int MatrixNbr = 0;
                decimal Main100KPrize = 0;
                int Main100KPrizeeNbr = 0;
                // Maps each player name to the best (lowest) finish value seen, so a name listed
                // more than once yields a single TourneyFinished line at the end.
                Dictionary<string, int> MainFinisherList = new Dictionary<string, int>();
                if (isMatrix)
                {
                    try
                    {
                        MatrixNbr = Int32.Parse(CommonFunctions.GetBetween(Hand, "Match ", " ", false));
                    }
                    catch { }
                }
                // When nonzero, this fixed amount becomes the winnings of every ticket finisher
                // below, instead of a share of the prize pool.
                decimal otherPrizeAmount4 = 0;
                if (Hand.Contains(" to the $100K Double Deuce")) otherPrizeAmount4 = 22;
                else if (Hand.Contains("Satellite to $750K Guarantee")) otherPrizeAmount4 = 216;

                //Set stuff
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // The thread culture is forced to en-US just above so decimal.Parse reads "." as
                // the decimal point. CRLF is collapsed to LF here, so the "\n" searches and the
                // Split on char 10 below do not leave a trailing carriage return that would break
                // number parsing.
                Hand = Hand.Replace((char)13 + "" + (char)10, "\n");
                HandDetails temp;
                temp = new HandDetails();
                temp.SiteName = "Full Tilt";
                string gameType = CommonFunctions.GetBetween(Hand, "Full Tilt Poker Tournament Summary ", "", false);
                // Order matters: "cap no limit" is tested before "no limit", and "no limit" before
                // "limit", because each shorter phrase is contained in the longer one. Hold'em or
                // Omaha headers with no limit wording fall back to NLHoldem. Any other game leaves
                // the method with "".
                if (gameType.ToLower().Contains("cap no limit")) temp.ThePokerGameType = PokerGameType.CapNLHoldem;
                else if (gameType.ToLower().Contains("no limit")) temp.ThePokerGameType = PokerGameType.NLHoldem;
                else if (gameType.ToLower().Contains("cap pot limit")) temp.ThePokerGameType = PokerGameType.CapPLHoldem;
                else if (gameType.ToLower().Contains("pot limit")) temp.ThePokerGameType = PokerGameType.PLHoldem;
                else if (gameType.ToLower().Contains("limit")) temp.ThePokerGameType = PokerGameType.LIMHoldem;
                else if (gameType.ToLower().Contains(" hold'em ")) temp.ThePokerGameType = PokerGameType.NLHoldem;
                else if (gameType.ToLower().Contains(" omaha ")) temp.ThePokerGameType = PokerGameType.NLHoldem;
                else
                {
                    return "";
                }

                PokerGame game = PokerGame.TexasHoldem;
                // Hi/Lo must be tested before "Omaha Hi", which is a prefix of "Omaha Hi/Lo". Note
                // that the second test is case-sensitive while the first is not.
                if (gameType.ToLower().Contains("omaha hi/lo") || gameType.ToLower().Contains("omaha h/l")) game = PokerGame.OmahaHiLo;
                else if (gameType.Contains("Omaha Hi")) game = PokerGame.Omaha;
                temp.ThePokerGame = game;

                int start = 0;
                int end = 0;
                // 20 is the length of "Tournament started: ", so start points at the date text,
                // which runs to the end of that line.
                start = Hand.IndexOf("Tournament started: ") + 20;
                end = Hand.IndexOf("\n", start);
                DateTime stTime = GetStartDateFromFullTiltSummaryString(Hand.Substring(start, end - start));
                DateTime FinTime;
                if (Hand.Contains("Tournament finished: "))
                {
                    // 21 is the length of "Tournament finished: "; without that line the finish
                    // time falls back to the start time.
                    start = Hand.IndexOf("Tournament finished: ") + 21;
                    end = Hand.IndexOf("\n", start);
                    FinTime = GetStartDateFromFullTiltSummaryString(Hand.Substring(start, end - start));
                }
                else FinTime = stTime;

                temp.HandDate = stTime;
                temp.IsRealMoney = true;
                temp.IsTourney = true;

                //PARSE RAKE/ENTRY FEE/BUY-IN
                decimal rakeAmount = 0;
                decimal entryFeeAmount = 0;
                try
                {
                    // Example: "Buy-In: $10 + $1" becomes "10+1" after removing "$" and spaces,
                    // giving buy-in 10 and fee 1. A missing or zero buy-in is stored as 0.01. With
                    // no "+", the [1] index throws, the catch keeps the buy-in already parsed, and
                    // the fee stays 0.
                    string money = CommonFunctions.GetBetween(Hand, "Buy-In: $", "\n", false).Replace("$", "").Replace(" ", "");
                    if (money == "") rakeAmount = 0.01M;
                    else rakeAmount = decimal.Parse(money.Split('+')[0]);
                    if (rakeAmount == 0) rakeAmount = 0.01M;
                    entryFeeAmount = decimal.Parse(money.Split('+')[1]);
                }
                catch { }

                temp.TourneyBuyin = rakeAmount;
                temp.TourneyEntryFee = entryFeeAmount;

                //PARSE TOURNY TICKET NUM AND PLAYERS/TABLE INFO
                string tag = "";
                // "(Cashout)" is removed from the header line first, so it cannot be picked up as
                // the parenthesised tournament number.
                string bounty = CommonFunctions.GetBetween(Hand, "Full Tilt", "\n", false).Replace("(Cashout)", "");
                if (bounty.Contains("Shootout")) temp.TourneyType = "Shootout";
                if (bounty.Contains("Tournament ("))
                    tag = CommonFunctions.GetBetween(bounty, "Tournament (", ")", false);
                else
                    tag = CommonFunctions.GetBetween(bounty, "(", ")", true);
                int tourneyI = 0;
                Int32.TryParse(tag, out tourneyI);
                // When the parenthesised text is not a number, the header is cut at its last "("
                // and the search is repeated on what remains.
                if (tourneyI == 0 && bounty.Contains("("))
                {
                    bounty = bounty.Substring(0, bounty.LastIndexOf("("));
                    tag = CommonFunctions.GetBetween(bounty, "(", ")", true);
                }
                // Example: tag "12345" with match 3 becomes "123453".
                if (isMatrix && MatrixNbr > 0) tag += MatrixNbr.ToString();
                temp.TourneyNumber = tag;

                int TABINT = 1;
                // Each later search starts from the previous position, so start ends at the last
                // of these optional chip or cashout lines present. The entry count is read from
                // the next line, up to " Entries".
                if (Hand.Contains("Buy-In: ")) start = Hand.IndexOf("Buy-In:");
                if (Hand.Contains("Buy-In Chips: ")) start = Hand.IndexOf("Buy-In Chips:");
                if (Hand.Contains("Add-On Chips: ")) start = Hand.IndexOf("Add-On Chips:", start);
                if (Hand.Contains("Rebuy Chips: ")) start = Hand.IndexOf("Rebuy Chips:", start);
                if (Hand.Contains("Cashout value of ")) start = Hand.IndexOf("Cashout value of ", start);
                start = Hand.IndexOf("\n", start) + 1;
                end = Hand.IndexOf(" Entries", start);
                int playerCount = int.Parse(Hand.Substring(start, end - start));
                // Table count by field size: exactly 4 gives 2, up to 10 gives 1, up to 20 gives
                // 2, and anything larger reaches the last branch and gives 3. Examples: 9 → 1, 18
                // → 2, 45 → 3.
                if (playerCount == 4) TABINT = 2;
                else if (playerCount <= 10) TABINT = 1;
                else if (playerCount <= 20) TABINT = 2;
                else if (playerCount >= 19) TABINT = 3;
                temp.TourneySize = playerCount;
                temp.TourneyTables = TABINT;

                // Super Turbo is tested first because those names also contain "Turbo". Speed
                // codes: 3 super turbo, 1 turbo, 2 otherwise.
                if (Hand.Contains("Super Turbo") || Hand.Contains("Sup Turbo") || Hand.Contains("SupTurbo")) temp.TourneySpeed = 3;
                else if (Hand.Contains("Turbo")) temp.TourneySpeed = 1;
                else temp.TourneySpeed = 2;
                temp.MaxTableSeats = 0; // Can't get this info from Hand History

                bool isfinishersReceived = false;
                decimal rebuyAmount = 0;
                decimal addonAmount = 0;
                decimal knockoutAmount = 0;
                List<string> knockedOutList = new List<string>();
                // Only the last 300 characters are searched for the "finished in ... place" text;
                // a summary shorter than that makes Substring throw, and the outer catch returns
                // "".
                string finishedStr = CommonFunctions.GetBetween(Hand.Substring(Hand.Length - 300), "finished in ", " place", true);
                List<int> finishPosition = new List<int>();
                foreach (string number in finishedStr.Split(' '))
                {
                    string strTemp = number;
                    int thisint = 0;
                    // Ordinal suffixes are cut at their first letter: "1st"→"1", "2nd"→"2",
                    // "3rd"→"3", "4th"→"4". Only positive integers are kept, and the list is used
                    // below to keep unpaid finishers in large fields.
                    if (strTemp.Contains("s")) strTemp = strTemp.Substring(0, strTemp.IndexOf("s"));
                    if (strTemp.Contains("n")) strTemp = strTemp.Substring(0, strTemp.IndexOf("n"));
                    if (strTemp.Contains("r")) strTemp = strTemp.Substring(0, strTemp.IndexOf("r"));
                    if (strTemp.Contains("t")) strTemp = strTemp.Substring(0, strTemp.IndexOf("t"));
                    if (Int32.TryParse(strTemp, out thisint) && thisint > 0) finishPosition.Add(thisint);
                }
                foreach (string s in Hand.Split((char)10))
                {
                    // A failure on one line (bad number, missing marker) is caught here and only
                    // that line is skipped.
                    try
                    {
                        int finishResult = 0;
                        string player = "";
                        decimal winnings = 0;

                        if (s.StartsWith("Still Playing - "))
                        {
                            // -1 marks a player still in the tournament. Being lower than any real
                            // place, it wins the lowest-value comparison against any other entry
                            // under the same name.
                            finishResult = -1;

                            if (s.Contains("(Cashout)"))
                            {
                                // 16 is the length of "Still Playing - ". Example: "Still Playing
                                // - PlayerA - $12.50 (Cashout)" gives player "PlayerA" and
                                // winnings 12.50.
                                player = s.Substring(16, s.IndexOf(" - $") - 16);
                                winnings = decimal.Parse(CommonFunctions.GetBetween(s, " - $", " (Cashout)", false));
                            }
                            else
                            {
                                player = s.Substring(16).Trim();
                                winnings = 0;
                            }

                            // In fields over 45 entries, still-playing players are kept only when
                            // they have a cashout, as with unpaid finishers below.
                            if (playerCount > 45 && winnings == 0 && !finishPosition.Contains(finishResult))
                            {
                                continue;
                            }

                            //Store the highest one in the list of persons finished at the same stage
                            if (MainFinisherList.ContainsKey(player))
                            {
                                // A repeated name is treated as a re-entry: the extra finish is
                                // recorded as an alternate, and one more buy-in plus fee is
                                // charged as a rebuy.
                                handLines.Add(new HandLine(player, "AlternateTourneyFinished", finishResult, ""));
                                handLines.Add(new HandLine(player, "TourneyRebuys", rakeAmount + entryFeeAmount, ""));
                                if (finishResult < MainFinisherList[player]) MainFinisherList[player] = finishResult;
                            }
                            else MainFinisherList.Add(player, finishResult);

                            handLines.Add(new HandLine(player, "TourneyWinnings", winnings, ""));
                        }
                        else if (s.StartsWith("Total Prize Pool:"))
                        {
                            // Takes the text after the first "$" up to the next space; en-US
                            // parsing accepts thousands separators, so "$10,000" reads as 10000.
                            string val = s.Substring(s.IndexOf("$") + 1).Trim();
                            if (val.Contains(" ")) val = val.Substring(0, val.IndexOf(" "));
                            Main100KPrize = decimal.Parse(val);
                        }
                        else if (s.Contains(" finishers receive Entry ") || s.Contains(" finishers receive entry "))
                        {
                            try
                            {
                                // N in "Top N finishers receive" is the number of ticket prizes
                                // that split the pool below; if the parse fails, the earlier value
                                // is kept.
                                Main100KPrizeeNbr = int.Parse(CommonFunctions.GetBetween(s, "Top ", " finishers receive", false));
                            }
                            catch { }
                        }
                        else if (s.Contains(" finishers receive Step ") || s.Contains(" finishers receive step "))
                        {
                            try
                            {
                                Main100KPrizeeNbr = int.Parse(CommonFunctions.GetBetween(s, "Top ", " finishers receive", false));
                            }
                            catch { }
                        }
                        else if (s.StartsWith("Add-On: ")) //Value per buy
                        {
                            // These per-unit prices must appear before the "performed" and
                            // "received" lines, which multiply by them; if they come later, those
                            // lines cost or pay 0.
                            addonAmount = decimal.Parse(s.Substring(s.LastIndexOf("$") + 1));
                        }
                        else if (s.StartsWith("Rebuy: "))
                        {
                            rebuyAmount = decimal.Parse(s.Substring(s.LastIndexOf("$") + 1));
                        }
                        else if (s.StartsWith("Knockout Bounty: "))
                        {
                            knockoutAmount = decimal.Parse(s.Substring(s.LastIndexOf("$") + 1));
                        }
                        else if (s.Contains(" performed ") && s.Contains(" Add-On"))
                        {
                            player = s.Substring(0, s.IndexOf(" performed"));
                            // Example: "PlayerA performed 2 Add-Ons" with a $5 add-on records a 10
                            // rebuy cost.
                            decimal rebuyAmount2 = (decimal)Int32.Parse(CommonFunctions.GetBetween(s, " performed ", " Add-On", true)) * addonAmount;
                            handLines.Add(new HandLine(player, "TourneyRebuys", rebuyAmount2, ""));
                        }
                        else if (s.Contains(" performed ") && s.Contains(" Rebuy"))
                        {
                            player = s.Substring(0, s.IndexOf(" performed"));
                            decimal rebuyAmount2 = (decimal)Int32.Parse(CommonFunctions.GetBetween(s, " performed ", " Rebuy", true)) * rebuyAmount;
                            handLines.Add(new HandLine(player, "TourneyRebuys", rebuyAmount2, ""));
                        }
                        else if (s.Contains(" received ") && s.Contains(" Knockout Bounty Award"))
                        {
                            player = s.Substring(0, s.IndexOf(" received"));
                            // The bounty count times the unit bounty is recorded as extra winnings
                            // for that player.
                            winnings = (decimal)Int32.Parse(CommonFunctions.GetBetween(s, " received ", " Knockout Bounty Award", true)) * knockoutAmount;
                            handLines.Add(new HandLine(player, "TourneyWinnings", winnings, ""));
                        }
                        else if (isfinishersReceived && s.Contains(": ") && Int32.TryParse(s.Substring(0, s.IndexOf(":")), out finishResult))
                        {
                            if (s.Contains("Entry to Tournament"))
                            {
                                player = CommonFunctions.GetBetween(s, ": ", ", Entry", false);
                                if (otherPrizeAmount4 == 0)
                                {
                                    // Each ticket is worth an equal share of the pool; for
                                    // example, a 1000 pool with Top 10 gives 100 each. If no "Top
                                    // N" line set the count, the division throws and this finisher
                                    // is dropped by the per-line catch.
                                    winnings = Main100KPrize / (decimal)Main100KPrizeeNbr;
                                    knockedOutList.Add(player);
                                }
                                else winnings = otherPrizeAmount4;

                            }
                            else if (s.Contains("entry to tournament"))
                            {
                                player = CommonFunctions.GetBetween(s, ": ", ", entry", false);
                                if (otherPrizeAmount4 == 0)
                                {
                                    winnings = Main100KPrize / (decimal)Main100KPrizeeNbr;
                                    knockedOutList.Add(player);
                                }
                                else winnings = otherPrizeAmount4;
                            }
                            else if (s.Contains("The Big Little Tournament Ticket"))
                            {
                                // A fixed value of 2.2 is used for this ticket unless a fixed
                                // satellite amount was set above.
                                player = CommonFunctions.GetBetween(s, ": ", ", The Big Little Tournament Ticket", false);
                                if (otherPrizeAmount4 == 0)
                                {
                                    winnings = 2.2M;
                                    knockedOutList.Add(player);
                                }
                                else winnings = otherPrizeAmount4;
                            }
                            else if (s.Contains(", $750,000 Guarantee Ticket"))
                            {
                                player = CommonFunctions.GetBetween(s, ": ", ", $750,000 Guarantee Ticket", false);
                                if (otherPrizeAmount4 == 0)
                                {
                                    // A fixed value of 216 is used for this ticket unless a fixed
                                    // satellite amount was set above.
                                    winnings = 216;
                                    knockedOutList.Add(player);
                                }
                                else winnings = otherPrizeAmount4;
                            }
                            else if (s.Contains(", $"))
                            {
                                //Prize 1000K Ticket or other identified prize
                                string val = s.Substring(s.IndexOf(", $") + 3);
                                // The cash amount runs from after ", $" to the next space; if it
                                // cannot be parsed, winnings stays 0.
                                if (val.Contains(" ")) val = val.Substring(0, val.IndexOf(" "));
                                decimal.TryParse(val, out winnings);
                                player = CommonFunctions.GetBetween(s, ": ", ", $", false);
                                //Now subtract the prize from main prize and store it
                                if (otherPrizeAmount4 == 0 && Main100KPrize > 0 && knockedOutList.Count > 0)
                                {
                                    // The cash prize is taken out of the pool, and every
                                    // TourneyWinnings line equal to the old share is rewritten to
                                    // the new share. Example: pool 1000 with 10 tickets (100 each)
                                    // and a 50 cash prize gives pool 950 and shares of 95. Later
                                    // ticket lines also use the reduced pool.
                                    decimal otherPrizeAmount2 = Main100KPrize - winnings;
                                    for (int i = 0; i < handLines.Count; i++) if (handLines[i].Action == "TourneyWinnings" && handLines[i].Amount == Main100KPrize / (decimal)Main100KPrizeeNbr) handLines[i] = new HandLine(handLines[i].PlayerName, handLines[i].Action, otherPrizeAmount2 / (decimal)Main100KPrizeeNbr, "");
                                    Main100KPrize = otherPrizeAmount2;
                                }
                            }
                            else if (s.Contains(", Step "))
                            {
                                string stepNbr = CommonFunctions.GetBetween(s, ", Step ", " ", false);
                                // The step number text is turned into an amount by GetStepsBuyIn,
                                // and the pool is then reduced exactly as for cash prizes.
                                winnings = GetStepsBuyIn(stepNbr);
                                player = CommonFunctions.GetBetween(s, ": ", ", Step", false);
                                if (otherPrizeAmount4 == 0 && Main100KPrize > 0 && knockedOutList.Count > 0)
                                {
                                    decimal otherPrizeAmount2 = Main100KPrize - winnings;
                                    for (int i = 0; i < handLines.Count; i++) if (handLines[i].Action == "TourneyWinnings" && handLines[i].Amount == Main100KPrize / (decimal)Main100KPrizeeNbr) handLines[i] = new HandLine(handLines[i].PlayerName, handLines[i].Action, otherPrizeAmount2 / (decimal)Main100KPrizeeNbr, "");
                                    Main100KPrize = otherPrizeAmount2;
                                }
                            }
                            else if (s.Contains(", Entry ") && Hand.Contains("Full Tilt Poker Tournament Summary Step 7"))
                            {
                                // A fixed value of 12000 is used for an entry prize in a Step 7
                                // summary, and the pool is reduced the same way.
                                winnings = 12000;
                                player = CommonFunctions.GetBetween(s, ": ", ", Entry", false);
                                if (otherPrizeAmount4 == 0 && Main100KPrize > 0 && knockedOutList.Count > 0)
                                {
                                    decimal otherPrizeAmount2 = Main100KPrize - winnings;
                                    for (int i = 0; i < handLines.Count; i++) if (handLines[i].Action == "TourneyWinnings" && handLines[i].Amount == Main100KPrize / (decimal)Main100KPrizeeNbr) handLines[i] = new HandLine(handLines[i].PlayerName, handLines[i].Action, otherPrizeAmount2 / (decimal)Main100KPrizeeNbr, "");
                                    Main100KPrize = otherPrizeAmount2;
                                }
                            }
                            else if (s.Contains(", Daily Dollar Ticket"))
                            {
                                // Only the name is taken here; winnings stays 0 for this prize.
                                player = CommonFunctions.GetBetween(s, ": ", ", Daily", false);
                            }
                            else if (s.Contains(",") && s.Substring(s.IndexOf(",")).Contains(" FTP"))
                            {   
                                //FTP Booster etc. 25000 FTP, or 100000 FTP
                                player = CommonFunctions.GetBetween(s, ": ", ",", false);
                            }
                            else player = CommonFunctions.GetBetween(s, ": ", "", false);
                            
                            // In fields over 45 entries, an unpaid finisher is kept only if their
                            // position matches one read from the closing "finished in" text.
                            if (playerCount > 45 && winnings == 0 && !finishPosition.Contains(finishResult))
                            {
                                continue;
                            }


                            //Store the highest one in the list of persons finished at the same stage
                            if (MainFinisherList.ContainsKey(player))
                            {
                                // This is the same re-entry handling as for still-playing lines:
                                // an alternate finish, one more buy-in plus fee, and the lowest
                                // position kept.
                                handLines.Add(new HandLine(player, "AlternateTourneyFinished", finishResult, ""));
                                handLines.Add(new HandLine(player, "TourneyRebuys", rakeAmount + entryFeeAmount, ""));
                                if (finishResult < MainFinisherList[player]) MainFinisherList[player] = finishResult;
                            }
                            else MainFinisherList.Add(player, finishResult);

                            // The winnings line is added even when the amount is 0, so every kept
                            // finisher has one.
                            handLines.Add(new HandLine(player, "TourneyWinnings", winnings, ""));
                        }
                        else if (s.Contains("Tournament started:"))
                        {
                            // Lines after this point are read as finisher lines, provided they
                            // start with a number.
                            isfinishersReceived = true;
                        }

                    }
                    catch
                    {
                    }
                }

                // One TourneyFinished line is added per distinct player, holding the lowest value
                // kept. It comes after all per-line records.
                foreach (KeyValuePair<string, int> k in MainFinisherList)
                {
                    handLines.Add(new HandLine(k.Key, "TourneyFinished", k.Value, ""));
                }

                int gameNumber = 0;
                // Header data from temp is written into the section passed by reference, with game
                // number 0.
                IxreTro.Hand.ToHandDetailsSection(temp, ref handDetailSection, gameNumber);

                return "Parser_Version_2";

            }
            catch
            {
                // Any exception that escapes the per-line handling, such as a missing " Entries"
                // line, ends here with "". Any HandLines added before the failure are left in the
                // list.
                return "";
            }
        }

    }
}
