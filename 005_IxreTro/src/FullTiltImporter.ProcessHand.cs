/*
 * Converts one poker hand-history text block into an XML string. The root HandDetails element
 * describes the game, stakes, table and tournament, and a DetailLines list holds seat, post,
 * action, board, showdown and winnings records. ProcessHand reads the lines once, in order. Local
 * flags and name-keyed dictionaries track what each player has put in on the current street and
 * across the whole hand. After the loop, the method derives rake, any unreported uncalled excess,
 * tournament size and payouts. Instead of XML it can return a marker string: SKIP_HAND,
 * INVALID_GAME, HAND CANCELED or Parsing Error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Security;
using System.Threading;
using System.Globalization;
using BelteLin.Infrastructure;
using System.Text.RegularExpressions;

namespace IxreTro
{
    public partial class FullTiltImporter
    {
        public static string ProcessHand(string Hand, string Filename)
        {
            // Sets the calling thread's culture so that decimal.Parse, decimal.ToString and the
            // output date format use '.' as the decimal separator and English month abbreviations.
            // The setting stays on the thread after this method returns, so other code running
            // later on the same thread sees en-US as well.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // Collects the DetailLine fragments as raw text. The block is later inserted with
            // WriteRaw, which does not escape anything, so player names are passed through
            // SecurityElement.Escape before being appended. Card strings and amounts are appended
            // as they are.
            StringBuilder DetailLine = new StringBuilder();
            HandDetails CurrentHand = new HandDetails();
            CurrentHand.SiteName = "Full Tilt";

            bool FirstDealtCard = false;
            // Set by any small blind, big blind or generic post line. If it is still false when
            // the hole-cards marker arrives, the blinds are synthesized from the button position
            // and the header's blind amounts, so hands with no post lines still show their blinds.
            bool HasPostedBlind = false;
            // Set at the summary marker, not at an actual showdown. After it, seat lines are no
            // longer treated as new seats and the pre-summary pot branches are skipped. Only the
            // "collected" and "showed ... and won" lines can add winnings, and any other unmatched
            // line falls through to the final skip branch.
            bool HasShowdown = false;
            // Starts true and is cleared by the first flop, turn or river line. A flop line
            // arriving while it is already false aborts with "Parsing Error". After the loop,
            // false means the hand reached at least one board street, which is the condition for
            // computing rake in cash games.
            bool DealtCardsStarted = true;
            // Set by any pot-award line before the summary. The summary's collected and won lines
            // then add nothing, so a pot that is reported in both places is not counted twice in
            // WinningsTotal.
            bool AwardedPots = false;
            // Set when an explicit ante line is seen. When the header carries an ante but no such
            // line appears, antes are synthesized for eligible players at the hole-cards marker.
            bool HasAnte = false;

            // Maps seat number to seat record. It is used to find the blind posters by seat when
            // blinds are synthesized, and its count separates heads-up play and tournament
            // chip-total cases. A duplicate seat number makes Add throw; the surrounding catch
            // swallows that, so the later seat is dropped.
            Dictionary<int, PlayerSeat> Players = new Dictionary<int, PlayerSeat>();
            // Holds each player's contribution on the current street only. It includes blinds,
            // live posts, calls, bets and raises, but not antes or dead small blinds. Raise
            // amounts are computed against it, returned bets are subtracted from it, and it is
            // zeroed at each board street.
            Dictionary<string, decimal> PlayerPutIn = new Dictionary<string, decimal>();
            // Filled by UpdateLastStreetBets from PlayerPutIn before each reset and once more
            // after the loop. The post-processing reads it to find the largest and second-largest
            // final-street contributions.
            Dictionary<string, decimal> LastStreetBets = new Dictionary<string, decimal>();

            // Starting stack by player name. It supports the all-in check on small blinds and the
            // prefix matching of renamed or split names. It is also passed to the finish
            // calculation and to AddStepsFinishes.
            Dictionary<string, decimal> PlayerStack = new Dictionary<string, decimal>();
            // Whole-hand contribution by player name. It includes antes and dead blinds and is
            // reduced by returned bets. The sum of its values is the total amount put into the
            // pot, which is compared against the total received after the loop.
            Dictionary<string, decimal> LastPlayerPutIn = new Dictionary<string, decimal>();
            // Total received by player name from pot awards, summary collections and returned
            // bets. Entries are created on first use, so a player who never receives anything has
            // no entry.
            Dictionary<string, decimal> WinningsTotal = new Dictionary<string, decimal>();

            // Names from seat lines marked as sitting out. It is used only when synthesizing
            // antes: a listed player gets one only if the hand text also contains an explicit ante
            // line for them.
            List<string> SittingOut = new List<string>();

            // Set when the header names the matrix format. The parsed buy-in is then divided by 5
            // and the parsed fee is forced to 0.
            bool MatrixTourney = false;
            // Sum of starting stacks, for tournaments only. After the loop it drives the
            // table-size, seat-count and speed inference through its multiple of 1500 and a set of
            // exact totals.
            decimal TotalTourneyChips = 0;

            // Detects euro hands by either of the two markers checked here. Both markers are
            // rewritten to '$', so later amount parsing, which searches for or strips '$', treats
            // euro and dollar hands alike.
            if (Hand.Contains("€") || Hand.Contains("â‚¬"))
            {
                CurrentHand.Currency = CurrencyType.Currency_Euro;
                Hand = Hand.Replace("€", "$").Replace("â‚¬", "$");
            }
            else
                CurrentHand.Currency = CurrencyType.Currency_USD;

            // Highest seat number seen, unless a "Seats: N" line overwrites it. It decides
            // MaxTableSeats (2, 6 or 9) when no chip-total rule applies, and for every cash game.
            int MaxSeatNumber = 0;
            // Removes carriage returns and the byte-order mark. Without this, exact comparisons
            // such as strLine == "*** HOLE CARDS ***" would fail on CRLF text, and StartsWith
            // checks on the first line would be offset by the BOM.
            Hand = Hand.Replace("\r", "").Replace("\ufeff", "");

            #region Preflop Parsing

            // Empty entries are dropped, so blank lines between sections never reach the parsing
            // chain and aryLines[0] is the first non-empty line.
            string[] aryLines = Hand.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            // Seat lines rebuilt from the summary when the top of the hand lists none. They are
            // consumed inside the header branch, after the blinds are known.
            List<string> Summary_Seats = new List<string>();

            // A hand with no lines, no hole-cards marker, or a partial marker is not parsed at
            // all; the caller gets SKIP_HAND.
            if (aryLines.Length == 0 || !Hand.Contains("*** HOLE CARDS ***") || Hand.Contains(" (partial)"))
                return "SKIP_HAND";

            // Checks the text from the header marker up to the first " posts the ". If it has no
            // seat lines, a seat line is rebuilt for each summary "Seat " line. Any exception here
            // is ignored, and the hand then proceeds with whatever was added.
            try
            {
                // Look for the summary section which sometimes has Seat info for Observers
                string Top;
                // The header marker appears either with or without a space, so the matching
                // spelling is chosen before extracting the top section.
                if (Hand.Contains("FullTiltPoker"))
                    Top = CommonFunctions.GetBetween(Hand, "FullTilt", " posts the ", false);
                else
                    Top = CommonFunctions.GetBetween(Hand, "Full Tilt", " posts the ", false);

                if (!Top.Contains("\nSeat "))
                {
                    // Takes everything after the summary marker. Only its lines beginning with
                    // "Seat " are used.
                    String Summary = CommonFunctions.GetBetween(Hand, "*** SUMMARY ***", "", true);
                    string[] aryLinesSummary = Summary.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strLine in aryLinesSummary)
                    {
                        if (strLine.StartsWith("Seat "))
                        {
                            // Takes the token between ": " and the next space, which is the first
                            // word after the seat number. For example, "Seat 4: Bob folded"
                            // becomes "Seat 4: Bob ($THESTACK)". Multi-word names are cut to their
                            // first word here, which is why the blind handlers later match names
                            // by prefix.
                            string Stack = CommonFunctions.GetBetween(strLine, ": ", " ", false);
                            Summary_Seats.Add("Seat " + CommonFunctions.GetBetween(strLine, "Seat ", ":", false) + ": " + Stack + " ($THESTACK)\n");
                        }
                    }
                }
            }
            catch { }

            // The loop makes a single pass over all lines. The first matching branch handles each
            // line, so the order of the else-if chain matters wherever two phrases could both
            // match.
            for (int p = 0; p < aryLines.Length; ++p)
            {
                string strLine = aryLines[p];
                // Lines containing the observer marker are skipped before any other check, so they
                // are never read as seats or actions.
                if (strLine.Contains("(Observer): "))
                    continue;
                else if (strLine.StartsWith("The button is in seat #"))
                {
                    // The prefix "The button is in seat #" is 23 characters long, so "The button
                    // is in seat #4" yields 4. A non-numeric remainder makes int.Parse throw, and
                    // nothing in this loop catches it.
                    CurrentHand.ButtonSeat = (int.Parse(strLine.Substring(23)));
                }
                else if (strLine.StartsWith("Full Tilt Poker Game #") || strLine.StartsWith("FullTiltPoker Game #") || strLine.StartsWith("Full Tilt Poker.fr Game #") || strLine.StartsWith("FullTiltPoker.fr Game #"))
                {
                    #region Get Hand Details

                    try
                    {
                        // The game number is the text between "Game #" and the first ":" after it.
                        // If it stays empty, the hand is marked as an error after the loop.
                        CurrentHand.GameNumber = CommonFunctions.GetBetween(strLine, "Game #", ":", false);
                        string sNextLine = "";
                        // Keeps the following line available for headers that continue onto a
                        // second line. It is empty when the header is the last line.
                        if (p + 1 < aryLines.Length)
                            sNextLine = aryLines[p + 1];

                        // The "No Limit" and "Pot Limit" checks must come before the bare "Limit"
                        // check, because "Limit Hold'em" is a substring of both. The same ordering
                        // is repeated for the Omaha variants below.
                        if (strLine.Contains("No Limit Hold'em") || strLine.Contains("NL Hold'em"))
                        {
                            CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                            // IsRushTable receives both the header line and the file name. A match
                            // picks the Rush game type instead of the plain or capped one.
                            if (IsRushTable(strLine, Filename))
                                CurrentHand.ThePokerGameType = PokerGameType.RushNLHoldem;
                            else
                            {
                                if (strLine.Contains("Cap No Limit Hold'em") || strLine.Contains("CAP NL Hold'em"))
                                    CurrentHand.ThePokerGameType = PokerGameType.CapNLHoldem;
                                else
                                    CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                            }
                        }
                        else if (strLine.Contains("Pot Limit Hold'em") || strLine.Contains("PL Hold'em"))
                        {
                            CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                            if (IsRushTable(strLine, Filename))
                                CurrentHand.ThePokerGameType = PokerGameType.RushPLHoldem;
                            else
                                CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (strLine.Contains("Limit Hold'em") || strLine.Contains("FL Hold'em"))
                        {
                            CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                            if (IsRushTable(strLine, Filename))
                                CurrentHand.ThePokerGameType = PokerGameType.RushLIMHoldem;
                            else
                                CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else if (strLine.Contains("No Limit Omaha") || strLine.Contains("NL Omaha"))
                        {
                            CurrentHand.ThePokerGame = PokerGame.Omaha;
                            if (IsRushTable(strLine, Filename))
                                CurrentHand.ThePokerGameType = PokerGameType.RushNLHoldem;
                            else
                            {
                                if (strLine.Contains("Cap No Limit Omaha") || strLine.Contains("CAP NL Omaha"))
                                    CurrentHand.ThePokerGameType = PokerGameType.CapNLHoldem;
                                else
                                    CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                            }
                        }
                        else if (strLine.Contains("Pot Limit Omaha") || strLine.Contains("PL Omaha"))
                        {
                            CurrentHand.ThePokerGame = PokerGame.Omaha;
                            if (IsRushTable(strLine, Filename))
                                CurrentHand.ThePokerGameType = PokerGameType.RushPLHoldem;
                            else
                            {
                                if (strLine.Contains("Cap Pot Limit Omaha") || strLine.Contains("CAP PL Omaha"))
                                    CurrentHand.ThePokerGameType = PokerGameType.CapPLHoldem;
                                else
                                    CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                            }
                        }
                        else if (strLine.Contains("Limit Omaha") || strLine.Contains("FL Omaha"))
                        {
                            CurrentHand.ThePokerGame = PokerGame.Omaha;
                            if (IsRushTable(strLine, Filename))
                                CurrentHand.ThePokerGameType = PokerGameType.RushLIMHoldem;
                            else
                                CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else
                        {
                            // If none of the single-line checks match, the next line is joined to
                            // the header only when it mentions Hold'em. INVALID_GAME is returned
                            // only when that joined text still matches no variant. Otherwise the
                            // game fields are left as they were, and parsing continues.
                            if (sNextLine.Contains("Hold'em"))
                            {
                                // Some headers span 2 lines, so the next line is checked as well
                                strLine = strLine + " " + sNextLine;
                                if (strLine.Contains("No Limit Hold'em") || strLine.Contains("NL Hold'em"))
                                {
                                    CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                                    CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                                }
                                else if (strLine.Contains("Pot Limit Hold'em") || strLine.Contains("PL Hold'em"))
                                {
                                    CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                                    CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                                }
                                else if (strLine.Contains("Limit Hold'em") || strLine.Contains("FL Hold'em"))
                                {
                                    CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                                    CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                                }
                                else if (strLine.Contains("No Limit Omaha") || strLine.Contains("NL Omaha"))
                                {
                                    CurrentHand.ThePokerGame = PokerGame.Omaha;
                                    CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                                }
                                else if (strLine.Contains("Pot Limit Omaha") || strLine.Contains("PL Omaha"))
                                {
                                    CurrentHand.ThePokerGame = PokerGame.Omaha;
                                    CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                                }
                                else if (strLine.Contains("Limit Omaha") || strLine.Contains("FL Omaha"))
                                {
                                    CurrentHand.ThePokerGame = PokerGame.Omaha;
                                    CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                                }
                                else
                                    return "INVALID_GAME";
                            }
                        }

                        // Strips the table-size, depth and partial tags, so that the only
                        // parentheses left in a tournament header are the ones around the
                        // tournament number.
                        string sTS = strLine.Replace("(6 max)", "").Replace("(6)", "").Replace("(partial)", "").Replace("(6 max, shallow)", "").Replace("(6 max, deep)", "").Replace("(shallow)", "").Replace("(deep)", "");
                        // A parenthetical that sits directly before ") - " is also removed. When
                        // one is found, sTS is rebuilt from the original header line, which
                        // discards the tag stripping done just above.
                        string sGetBetween = CommonFunctions.GetBetween(strLine, " (", ") - ", false);
                        if (sGetBetween != string.Empty)
                            sTS = strLine.Replace("(" + sGetBetween + ")", "");

                        // Parentheses left after stripping mean a tournament. A header with none
                        // takes the cash-game branch, which clears every tournament field.
                        if (sTS.Contains("(") && sTS.Contains(")"))
                        {
                            string sTourneyNumber = CommonFunctions.GetBetween(sTS, "(", ")", true);
                            try
                            {
                                // A parenthetical reading "heads up" is not a tournament number,
                                // so none of the tournament fields are set for it.
                                if (sTourneyNumber != "heads up")
                                {
                                    // Parsing and re-stringifying normalizes the number, so
                                    // "00123" becomes "123". Non-numeric text throws, and the
                                    // catch below resets the hand to a cash game.
                                    CurrentHand.TourneyNumber = int.Parse(sTourneyNumber).ToString();

                                    // Matrix hands get a sub-number appended to the tournament
                                    // number so the parts stay distinct. The match number after
                                    // "Match " is used when present; otherwise a table number from
                                    // 1 to 4 is used. For example, tournament 5000 at "Table 3 -"
                                    // becomes "50003".
                                    if (strLine.Contains("Matrix 4x") || strLine.Contains(" Matrix ("))
                                    {
                                        MatrixTourney = true;

                                        if (CommonFunctions.GetBetween(strLine, "Match ", " -", false) != "")
                                        {
                                            CurrentHand.TourneyNumber += CommonFunctions.GetBetween(strLine, "Match ", " -", false);
                                        }
                                        else
                                        {
                                            int i = 0;

                                            int.TryParse(CommonFunctions.GetBetween(strLine, "Table ", " -", false), out i);
                                            if (i > 0 && i <= 4)
                                                CurrentHand.TourneyNumber += i;
                                        }

                                        CurrentHand.TourneyType = "Matrix";
                                    }

                                    // From this point the hand counts as a tournament, unless a
                                    // later parse inside this try throws.
                                    CurrentHand.IsTourney = true;
                                    // The buy-in is the text between the first '$' and '+'. For
                                    // "$10 + $1" that is "10 ", which decimal.Parse accepts
                                    // because its default number style allows surrounding spaces.
                                    string sBuyin = CommonFunctions.GetBetween(strLine, "$", "+", false);
                                    // For guarantee titles, the two fallbacks are skipped: the
                                    // first dollar amount after ": $" would be the guarantee
                                    // figure rather than a buy-in.
                                    if (!strLine.Contains(" Guarantee ") && !strLine.Contains(" Guar "))
                                    {
                                        if (sBuyin == string.Empty)
                                        {
                                            // Sit-and-go titles without '+' take the first word
                                            // after '$'. For example, "$5 Sit & Go" gives "5".
                                            sBuyin = CommonFunctions.GetBetween(strLine, "$", " Sit & Go", false);
                                            if (sBuyin != string.Empty)
                                                sBuyin = sBuyin.Split(' ')[0];
                                        }

                                        // As a last fallback, the buy-in is the dollar value
                                        // directly after ": $", up to the next space.
                                        if (sBuyin == string.Empty)
                                            sBuyin = CommonFunctions.GetBetween(strLine, ": $", " ", false);
                                    }

                                    //Buy-in
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(sBuyin))
                                        {
                                            // A parse failure is logged and leaves the buy-in
                                            // unchanged. Matrix buy-ins are split across five
                                            // parts; for example, 50 becomes 10.
                                            CurrentHand.TourneyBuyin = decimal.Parse(sBuyin);
                                            // Matrix games are 5 parts
                                            if (MatrixTourney)
                                                CurrentHand.TourneyBuyin = CurrentHand.TourneyBuyin / 5;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        HMLogger.Instance.Log( ex.ToString());
                                    }

                                    //Fee
                                    string sFee = "";
                                    // The fee is looked for only when the header contains '+'.
                                    // With " + $" it is read starting from a '$'; otherwise it is
                                    // the text after " + " or after '+'.
                                    if (strLine.Contains("+"))
                                    {
                                        if (strLine.Contains(" + $"))
                                            sFee = CommonFunctions.GetBetween(strLine, "$", " ", true);
                                        else
                                        {
                                            sFee = CommonFunctions.GetBetween(strLine, " + ", " ", true);
                                            if (sFee == "")
                                                sFee = CommonFunctions.GetBetween(strLine, "+", " ", true);
                                        }
                                    }
                                    else
                                        sFee = "";

                                    try
                                    {
                                        if (!string.IsNullOrEmpty(sFee))
                                        {
                                            // A matrix hand's fee is forced to 0 after parsing, so
                                            // only the divided buy-in is carried for it.
                                            CurrentHand.TourneyEntryFee = decimal.Parse(sFee);
                                            if (MatrixTourney)
                                                CurrentHand.TourneyEntryFee = 0;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        HMLogger.Instance.Log( ex.ToString());
                                    }



                                    // Specific tournament titles override the parsed buy-in, fee
                                    // and TourneyType with fixed values. Only the first matching
                                    // title in this chain applies.
                                    if (strLine.Contains("The $100K Double Deuce"))
                                    {
                                        CurrentHand.TourneyBuyin = 20;
                                        CurrentHand.TourneyEntryFee = 2;
                                        CurrentHand.TourneyType = "$100K Double Deuce";
                                    }
                                    else if (strLine.Contains("Sat to the $100K Double Deuce") || strLine.Contains("Satellite to $750K Guarantee"))
                                    {
                                        CurrentHand.TourneyBuyin = 3;
                                        CurrentHand.TourneyEntryFee = (decimal)0.30;
                                        if (strLine.Contains("Sat to the $100K Double Deuce"))
                                            CurrentHand.TourneyType = "Sat to $100K Double Deuce";
                                        else if (strLine.Contains("Satellite to $750K Guarantee"))
                                            CurrentHand.TourneyType = "Sat to $750K Guarantee";
                                    }
                                    else if (strLine.Contains("Early Double -"))
                                    {
                                        CurrentHand.TourneyBuyin = 5;
                                        CurrentHand.TourneyEntryFee = 1;
                                        CurrentHand.TourneyType = "Daily Double";
                                    }
                                    else if (strLine.Contains(" Freeroll ") || strLine.Contains("Satellite - DAS POKERDUELL"))
                                    {
                                        CurrentHand.TourneyBuyin = (decimal)0.01;
                                        CurrentHand.TourneyEntryFee = 0;
                                        if (strLine.Contains(" Freeroll "))
                                            CurrentHand.TourneyType = "Freeroll";
                                        else if (strLine.Contains("Satellite - DAS POKERDUELL"))
                                            CurrentHand.TourneyType = "Sat to Das Pokerduell";
                                    }
                                    else if (strLine.Contains("Satellite to The Fifty-Fifty"))
                                    {
                                        CurrentHand.TourneyBuyin = 7;
                                        CurrentHand.TourneyEntryFee = (decimal)0.60;
                                        CurrentHand.TourneyType = "Sat to Fifty-Fifty";
                                    }
                                    else if (strLine.Contains(": Step "))
                                    {
                                        // Takes the text between ": Step " and "(". For example,
                                        // ": Step 2 (" gives "2 ", so TourneyType becomes "Step 2
                                        // ", which the later StartsWith("Step 2") checks still
                                        // match.
                                        string Steps = CommonFunctions.GetBetween(strLine, ": Step ", "(", true);
                                        CurrentHand.TourneyType = "Step " + Steps;
                                    }
                                    else if (strLine.Contains("MiniFTOPS Rush On Demand"))
                                    {
                                        // This override and the next one act only when the parsed
                                        // buy-in equals the given value. For any other buy-in the
                                        // parsed values are kept and TourneyType stays unset.
                                        if (CurrentHand.TourneyBuyin == (decimal)22)
                                        {
                                            CurrentHand.TourneyBuyin = (decimal)0.50;
                                            CurrentHand.TourneyEntryFee = (decimal)0.10;
                                            CurrentHand.TourneyType = "MiniFTOPS Satellite";
                                        }
                                    }
                                    else if (strLine.Contains("Super Turbo Knockout"))
                                    {
                                        if (CurrentHand.TourneyBuyin == 250)
                                        {
                                            CurrentHand.TourneyBuyin = (decimal)6.0;
                                            CurrentHand.TourneyEntryFee = (decimal)0.40;
                                            CurrentHand.TourneyType = "Superturbo Knockout";
                                        }
                                    }
                                    else if (strLine.Contains("Daily Dollar Rebuy"))
                                    {
                                        CurrentHand.TourneyBuyin = (decimal)1.0;
                                        CurrentHand.TourneyEntryFee = (decimal)0.0;
                                        CurrentHand.TourneyType = "Daily Dollar Rebuy";
                                    }
                                    else if (strLine.Contains("Two For Two Twenty"))
                                    {
                                        CurrentHand.TourneyBuyin = (decimal)2.0;
                                        CurrentHand.TourneyEntryFee = (decimal)0.20;
                                        CurrentHand.TourneyType = "Two For Two Twenty";
                                    }
                                    else if (strLine.Contains(": $750 Guarantee ("))
                                    {
                                        CurrentHand.TourneyBuyin = (decimal)3.0;
                                        CurrentHand.TourneyEntryFee = (decimal)0.30;
                                        CurrentHand.TourneyType = "$750 Guarantee";
                                    }
                                    else if (strLine.Contains(": $300 Guarantee ("))
                                    {
                                        CurrentHand.TourneyBuyin = (decimal)2.0;
                                        CurrentHand.TourneyEntryFee = (decimal)0.20;
                                        CurrentHand.TourneyType = "$300 Guarantee";
                                    }
                                    else if (strLine.Contains(": $250 Guarantee ("))
                                    {
                                        CurrentHand.TourneyBuyin = (decimal)1.0;
                                        CurrentHand.TourneyEntryFee = (decimal)0.10;
                                        CurrentHand.TourneyType = "$250 Guarantee";
                                    }



                                    // Speed codes are 3 for the super-turbo spellings, 1 for turbo
                                    // and 2 otherwise. Super turbo is tested first because "Super
                                    // Turbo" also contains "Turbo".
                                    if (strLine.Contains("Super Turbo") || strLine.Contains("Sup Turbo") || strLine.Contains("SupTurbo"))
                                        CurrentHand.TourneySpeed = 3;
                                    else if (strLine.Contains("Turbo"))
                                        CurrentHand.TourneySpeed = 1;
                                    else
                                        CurrentHand.TourneySpeed = 2;

                                    // Sit-and-go titles start with one table and others with
                                    // three. The chip-total rules after the loop can change this
                                    // value.
                                    if (strLine.Contains("Sit & Go"))
                                        CurrentHand.TourneyTables = 1;
                                    else
                                        CurrentHand.TourneyTables = 3;
                                }
                            }
                            catch
                            {
                                // Any exception in the tournament block, for example a non-numeric
                                // number in parentheses, resets the hand to cash-game values.
                                // Header parsing then continues, including the blinds.
                                CurrentHand.IsTourney = false;
                                CurrentHand.TourneyBuyin = 0;
                                CurrentHand.TourneyEntryFee = 0;
                                CurrentHand.TourneyNumber = "";
                            }
                        }
                        else
                        {
                            // No tournament parentheses were found, so the hand is a cash game
                            // with an empty tournament number and zero buy-in and fee.
                            CurrentHand.IsTourney = false;
                            CurrentHand.TourneyBuyin = 0;
                            CurrentHand.TourneyEntryFee = 0;
                            CurrentHand.TourneyNumber = "";
                        }

                        //Here we will get the Blinds
                        string sBlinds;
                        // Tournament blinds are the first " - ... -" segment after the last ')'.
                        // For example, "(123), Table 1 - 50/100 - ..." gives "50/100". Cash blinds
                        // come from " - $...-" with '$' removed, so " - $0.50/$1 - " gives
                        // "0.50/1".
                        if (CurrentHand.IsTourney)
                        {
                            int iEnd = strLine.Replace("(partial)", "").LastIndexOf(")");
                            sBlinds = CommonFunctions.GetBetween(strLine.Substring(iEnd), " - ", " -", false);

                            // If the segment has no '/', or its only '/' belongs to "H/L", it is
                            // the game name rather than the blinds. The search is then repeated
                            // from that segment's position to reach the next segment.
                            int iCount = sBlinds.Count(f => f == '/');
                            if (!sBlinds.Contains("/") || (sBlinds.Contains("H/L") && iCount == 1))
                            {
                                int ind = strLine.Substring(iEnd).IndexOf(sBlinds);
                                sBlinds = CommonFunctions.GetBetween(strLine.Substring(iEnd + ind), " - ", " -", false);
                            }
                        }
                        else
                            sBlinds = CommonFunctions.GetBetween(strLine, " - $", " -", false).Replace("$", "");

                        // If nothing was found, the fallback is the first segment between two " -
                        // " separators, with '$' removed.
                        if (string.IsNullOrEmpty(sBlinds))
                            sBlinds = CommonFunctions.GetBetween(strLine, " - ", " - ", false).Replace("$", "");

                        // A "K" suffix is expanded, so "1K/2K" becomes "1000/2000" before parsing.
                        sBlinds = sBlinds.Replace("K", "000");
                        // An ante suffix is split off. For example, "50/100 Ante 10" sets Ante to
                        // 10 and leaves "50/100". The "antes" spelling is handled the same way.
                        if (sBlinds.Contains("Ante"))
                        {
                            CurrentHand.Ante = decimal.Parse(CommonFunctions.GetBetween(sBlinds, "Ante ", "", true));
                            sBlinds = sBlinds.Substring(0, sBlinds.IndexOf(" Ante"));
                        }
                        else if (sBlinds.Contains("antes"))
                        {
                            CurrentHand.Ante = decimal.Parse(CommonFunctions.GetBetween(sBlinds, "antes ", "", true));
                            sBlinds = sBlinds.Substring(0, sBlinds.IndexOf(" antes"));
                        }

                        // The small blind is the part before '/' and the big blind the part after
                        // it. Text with no '/' throws an index error, which marks the hand as an
                        // error.
                        CurrentHand.SmallBlindAmount = decimal.Parse(sBlinds.Split('/')[0]);
                        CurrentHand.BigBlindAmount = decimal.Parse(sBlinds.Split('/')[1]);

                        //if we are at a limit table, full tilt *doubles* the blinds shown for us
                        if (CurrentHand.ThePokerGameType == PokerGameType.LIMHoldem || CurrentHand.ThePokerGameType == PokerGameType.RushLIMHoldem)
                        {
                            //so we need to divide them by two
                            CurrentHand.BigBlindAmount = CurrentHand.BigBlindAmount / 2;
                            // For example, header blinds of 2/4 become a small blind of 1 and a
                            // big blind of 2.
                            CurrentHand.SmallBlindAmount = CurrentHand.SmallBlindAmount / 2;
                        }

                        // The date is the text after the game-name marker. Omaha H/L headers also
                        // switch the game to OmahaHiLo here, overriding what the game-type chain
                        // set.
                        string sGameDate = "";
                        if (strLine.Contains("Hold'em -"))
                            sGameDate = CommonFunctions.GetBetween(strLine, "Hold'em -", "", false).Trim();
                        else if (strLine.Contains("Omaha Hi -"))
                            sGameDate = CommonFunctions.GetBetween(strLine, "Omaha Hi -", "", false).Trim();
                        else if (strLine.Contains("Omaha H/L - "))
                        {
                            CurrentHand.ThePokerGame = PokerGame.OmahaHiLo;
                            sGameDate = CommonFunctions.GetBetween(strLine, "Omaha H/L -", "", false).Trim();
                        }
                        else
                            sGameDate = CommonFunctions.GetBetween(strLine, "Holdem -", "", true).Trim();

                        // A comma in the date text selects the newer date parser; otherwise the
                        // older one is used.
                        if (sGameDate.Contains(","))
                            CurrentHand.HandDate = GetStartDateFromFullTiltStringNewFormat(sGameDate);
                        else
                            CurrentHand.HandDate = GetStartDateFromFullTiltString(sGameDate);
                        // The hand is flagged as real money first. Play-money headers then return
                        // INVALID_GAME, after the blinds and date have already been parsed.
                        CurrentHand.IsRealMoney = true;
                        if (strLine.Contains("Play Money") || strLine.Contains(" Play "))
                            return "INVALID_GAME";

                        if (CurrentHand.IsTourney)
                        {
                            try
                            {
                                // Joins the "Double - A" and "Double - B" suffixes so their hyphen
                                // is not taken as the " - " that ends the table name.
                                strLine = strLine.Replace("Double - A", "Double A");
                                strLine = strLine.Replace("Double - B", "Double B");
                                CurrentHand.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(strLine, ": ", " - ", true));
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // The cash table name is the text between ": Table " and " - ",
                            // cleaned by FixTableName.
                            CurrentHand.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(strLine, ": Table ", " - ", false));
                            // When the name comes out as "CR", it is extracted again up to " - $"
                            // instead, so the real table name is kept.
                            if (CurrentHand.TableName == "CR")
                            {
                                //its a *BOMB POT*, reget the table name!
                                CurrentHand.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(strLine, ": Table ", " - $", false));
                            }
                            // If the name is still empty, the text between ": " and " - " is used
                            // instead, and any failure is ignored.
                            if (CurrentHand.TableName == "")
                            {
                                try
                                {
                                    CurrentHand.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(strLine, ": ", " - ", true));
                                }
                                catch { }
                            }

                            // A file name containing " entry 1" to " entry 4" (in any letter case)
                            // has that 8-character piece appended to the table name. The piece is
                            // taken from the original file name, so " Entry 2" keeps its capital
                            // letter.
                            int indOfEntry = Filename.ToLower().IndexOf(" entry ");
                            if (indOfEntry > 0 && Filename[indOfEntry + " entry ".Length] >= '1' && Filename[indOfEntry + " entry ".Length] <= '4')
                            {
                                CurrentHand.TableName += Filename.Substring(indOfEntry, 8);
                            }
                        }

                        // Rush tables are registered under their name without the " (" suffix, and
                        // only when no entry with that key exists yet.
                        if (IsRushTable(strLine, Filename))
                        {
                            //add a new rushtable to our collection
                            string tablename = CurrentHand.TableName;
                            if (CurrentHand.TableName.IndexOf(" (") > 0)
                                tablename = CurrentHand.TableName.Substring(0, CurrentHand.TableName.IndexOf(" ("));
                            if (!FTPRushTables.GetTableList().ContainsKey(tablename))
                            {
                                // Seat count for a new Rush table entry: 6 if the header mentions
                                // "6 max", 2 if it mentions "heads up", otherwise 9.
                                int MaxSeats = 9;
                                if (strLine.IndexOf("6 max") > 0) MaxSeats = 6;
                                else if (strLine.IndexOf("heads up") > 0) MaxSeats = 2;
                                FTPRushTables.GetTableList().Add(tablename,new RushTable(tablename, MaxSeats, CurrentHand.ThePokerGameType, CurrentHand.ThePokerGame));
                            }
                        }

                        #endregion

                        #region Get Seating Details
                        // Seat lines rebuilt from the summary are parsed here because their
                        // default stack depends on the big blind, which was parsed just above.
                        if (Summary_Seats.Count > 0)
                        {
                            foreach (string strSeat in Summary_Seats)
                            {
                                try
                                {
                                    string PlayerName = CommonFunctions.GetBetween(strSeat, ": ", " (", false);
                                    int SeatNumber = int.Parse(CommonFunctions.GetBetween(strSeat, " ", ":", false));
                                    // Rebuilt seats have no real stack, so 100 big blinds is used.
                                    // For example, a big blind of 2 gives a stack of 200.
                                    decimal StackSize = CurrentHand.BigBlindAmount * 100;

                                    DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Seat\" SeatNumber=\"" + SeatNumber.ToString() + "\" StackSize=\"" + StackSize.ToString() + "\"/>\n");

                                    PlayerSeat ThisSeat = new PlayerSeat();
                                    ThisSeat.PlayerName = PlayerName;
                                    ThisSeat.StackSize = StackSize;
                                    ThisSeat.SeatNumber = SeatNumber;

                                    if (SeatNumber > MaxSeatNumber)
                                        MaxSeatNumber = SeatNumber;

                                    // A duplicate seat or name throws on Add. The per-seat catch
                                    // skips that seat and moves on to the next one.
                                    Players.Add(SeatNumber, ThisSeat);
                                    PlayerStack.Add(PlayerName, ThisSeat.StackSize);
                                    PlayerPutIn.Add(PlayerName, 0);
                                    LastPlayerPutIn.Add(PlayerName, 0);

                                    if (CurrentHand.IsTourney)
                                    {
                                        TotalTourneyChips += ThisSeat.StackSize;
                                    }
                                }
                                catch (Exception ex)
                                {
                                   
                                }
                            }
                        }

                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Any exception in header parsing marks the hand as an error. Parsing of
                        // the remaining lines continues, but the method returns "Parsing Error"
                        // after post-processing.
                        CurrentHand.IsError = true;
                    }

                    #endregion
                }
                else if (strLine == "*** HOLE CARDS ***")
                {
                    #region If We Didn't Have Preflop, Post Blinds

                    // No post line was seen before the hole cards, so the blinds are synthesized
                    // from the button position.
                    if (!HasPostedBlind)
                    {
                        int SBSeat = 0;
                        int BBSeat = 0;
                        if (!FirstDealtCard)
                        {
                            // With more than two players, the small blind sits in the seat
                            // GetNextAvailableSeat gives after the button, and the big blind in
                            // the one after that. Heads-up, the button posts the small blind.
                            if (Players.Count > 2)
                            {
                                SBSeat = GetNextAvailableSeat(CurrentHand.ButtonSeat, Players);
                                BBSeat = GetNextAvailableSeat(SBSeat, Players);
                            }
                            else
                            {
                                SBSeat = CurrentHand.ButtonSeat;
                                BBSeat = GetNextAvailableSeat(SBSeat, Players);
                            }
                        }
                        else
                        {
                            SBSeat = 0;
                            BBSeat = GetNextAvailableSeat(CurrentHand.ButtonSeat, Players);
                        }

                        decimal PostAmount = 0;
                        // Only post SB once
                        if (!FirstDealtCard)
                        {
                            PostAmount = CurrentHand.SmallBlindAmount;
                            // A post is capped at the poster's starting stack. For example, a
                            // small blind of 1 against a stack of 0.60 posts 0.60.
                            if (PostAmount > Players[SBSeat].StackSize)
                                PostAmount = Players[SBSeat].StackSize;

                            DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Players[SBSeat].PlayerName) + "\" Action=\"PostedSB\" Amount=\"" + PostAmount.ToString() + "\"/>\n");
                            PlayerPutIn[Players[SBSeat].PlayerName] += PostAmount;
                            LastPlayerPutIn[Players[SBSeat].PlayerName] += PostAmount;
                        }

                        PostAmount = CurrentHand.BigBlindAmount;
                        if (PostAmount > Players[BBSeat].StackSize)
                            PostAmount = Players[BBSeat].StackSize;

                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Players[BBSeat].PlayerName) + "\" Action=\"PostedBB\" Amount=\"" + PostAmount.ToString() + "\"/>\n");
                        PlayerPutIn[Players[BBSeat].PlayerName] += PostAmount;
                        LastPlayerPutIn[Players[BBSeat].PlayerName] += PostAmount;
                    }

                    #endregion

                    //Deal out ante for those that missed it
                    if (CurrentHand.Ante > 0 && !HasAnte)
                    {
                        // The header carries an ante, but no player posted one explicitly. Each
                        // known player who appears in the hole-cards-to-summary text is given one.
                        decimal AmountPosted = CurrentHand.Ante;
                        List<string> aryPlayers = new List<string>();
                        foreach (KeyValuePair<string, decimal> pairPlayer in PlayerPutIn)
                        {
                            aryPlayers.Add(pairPlayer.Key);
                        }

                        // Limits the name search to the text between the hole cards and the
                        // summary, so a player named only in the seat list or the summary does not
                        // get an ante. The whole hand is used if that section is empty.
                        string HoleCardsText = CommonFunctions.GetBetween(Hand, "*** HOLE CARDS ***", "*** SUMMARY ***", false);
                        if (HoleCardsText == "")
                            HoleCardsText = Hand;

                        for (int i = 0; i < aryPlayers.Count; ++i)
                        {
                            // A sitting-out player gets an ante only if the hand text also
                            // contains an explicit ante line for that name.
                            if (!SittingOut.Contains(aryPlayers[i]) || Hand.Contains(aryPlayers[i] + " antes "))
                            {
                                if( HoleCardsText.Contains(aryPlayers[i]))
                                {
                                    // The ante is added only to the whole-hand total, not to the
                                    // street's PlayerPutIn, so later raise amounts are not reduced
                                    // by it.
                                    LastPlayerPutIn[aryPlayers[i]] += AmountPosted;
                                    DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(aryPlayers[i]) + "\" Action=\"PostedAnte\" Amount=\"" + AmountPosted.ToString() + "\"/>\n");
                                }
                            }
                        }
                    }

                    // Marks where the hole cards are dealt, after all posts and antes have been
                    // written.
                    DetailLine.Append("<DetailLine Action=\"DealingDownCards\" />\n");
                }
                else if (strLine.StartsWith("Dealt to "))
                {
                    // Takes the name before '[' and the cards with spaces and commas removed.
                    string sPlayer = CommonFunctions.GetBetween(strLine, "Dealt to ", "[", true);
                    string sCard = CommonFunctions.GetBetween(strLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(sPlayer) + "\" Action=\"HeroCards\" Cards=\"" + sCard + "\" />\n");
                }
                else if (strLine.StartsWith("Seat ") && strLine.Contains(": ") && strLine.Contains("(") && !HasShowdown)
                {
                    try
                    {
                        // A line like "Seat 3: Bob ($150.25)" gives the name Bob, seat 3 and stack
                        // 150.25. Lines in the summary are excluded by !HasShowdown, so summary
                        // seat lines do not add seats again.
                        string PlayerName = CommonFunctions.GetBetween(strLine, ": ", " (", false);
                        int SeatNumber = int.Parse(CommonFunctions.GetBetween(strLine, " ", ":", false));
                        decimal StackSize = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", false).Replace("$", ""));

                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Seat\" SeatNumber=\"" + SeatNumber.ToString() + "\" StackSize=\"" + StackSize.ToString() + "\"/>\n");

                        PlayerSeat ThisSeat = new PlayerSeat();
                        ThisSeat.PlayerName = PlayerName;
                        ThisSeat.StackSize = StackSize;
                        ThisSeat.SeatNumber = SeatNumber;

                        if (SeatNumber > MaxSeatNumber)
                            MaxSeatNumber = SeatNumber;

                        Players.Add(SeatNumber, ThisSeat);

                        PlayerStack.Add(PlayerName, ThisSeat.StackSize);
                        PlayerPutIn.Add(PlayerName, 0);
                        LastPlayerPutIn.Add(PlayerName, 0);

                        // Sitting-out players are recorded so they are skipped when antes are
                        // synthesized.
                        if (strLine.Contains(", is sitting out"))
                            SittingOut.Add(PlayerName);


                        // Each tournament seat adds its stack to the chip total used for size
                        // inference.
                        if (CurrentHand.IsTourney)
                        {
                            TotalTourneyChips += ThisSeat.StackSize;
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (strLine.StartsWith("Seats: "))
                    MaxSeatNumber = int.Parse(CommonFunctions.GetBetween(strLine, ": ", string.Empty, false));
                else if (strLine == "*** SUMMARY ***")
                {
                    // From this point the summary section is being read. The branches below switch
                    // to the summary's "collected" and "showed ... and won" lines.
                    HasShowdown = true;
                }
                else if (strLine.StartsWith("*** FLOP ***") || strLine.StartsWith("*** FLOP 1 ***"))
                {
                    // A flop line arriving after a board street was already seen aborts the whole
                    // hand with "Parsing Error".
                    if (!DealtCardsStarted)
                        return "Parsing Error";
                    DealtCardsStarted = false;

                    // The street's amounts are handed to UpdateLastStreetBets before PlayerPutIn
                    // is zeroed, so a new street's raise amounts are measured from 0.
                    UpdateLastStreetBets(PlayerPutIn, LastStreetBets);
                    ZeroOutPlayerPutIn(PlayerPutIn);

                    // Flop cards have spaces and commas removed. For example, "[Ah, Kd, 2c]" gives
                    // "AhKd2c".
                    string sCards = CommonFunctions.GetBetween(strLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    DetailLine.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + sCards + "\" />\n");
                }
                else if (strLine.StartsWith("*** TURN ***") || strLine.StartsWith("*** TURN 1 ***"))
                {
                    DealtCardsStarted = false;

                    UpdateLastStreetBets(PlayerPutIn, LastStreetBets);
                    ZeroOutPlayerPutIn(PlayerPutIn);

                    // The turn and river cards are written as the bracket text, without removing
                    // spaces or commas.
                    string sCards = CommonFunctions.GetBetween(strLine, "[", "]", true);
                    DetailLine.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + sCards + "\" />\n");
                }
                else if (strLine.StartsWith("*** RIVER ***") || strLine.StartsWith("*** RIVER 1 ***"))
                {
                    DealtCardsStarted = false;

                    UpdateLastStreetBets(PlayerPutIn, LastStreetBets);
                    ZeroOutPlayerPutIn(PlayerPutIn);

                    string sCards = CommonFunctions.GetBetween(strLine, "[", "]", true);
                    DetailLine.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + sCards + "\" />\n");
                }
                else
                {
                    // A canceled hand stops parsing immediately and returns the HAND CANCELED
                    // marker.
                    if (strLine.StartsWith("Hand #") && strLine.EndsWith(" has been canceled"))
                        return "HAND CANCELED";

                    if (strLine.IndexOf(" small blind of") > 0)
                    {
                        try
                        {
                            // Removing the all-in and capped suffixes leaves the amount at the end
                            // of the line, where the amount parse expects it.
                            strLine = strLine.Replace(", and is all in", "");
                            strLine = strLine.Replace(", and is capped", "");
                            // The name is everything before the last "posts", so a name containing
                            // that word still parses.
                            string PlayerName = strLine.Substring(0, strLine.LastIndexOf("posts")).Trim();
                            decimal PosedAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "blind of", "", true).Replace("$", ""));

                            //there is a problem with full tilt renaming non ascii names on a summary sometimes. So, if that happens, the player name will be all screwed up in the summary. Its different name how it was at the start when it logged in
                            if (Summary_Seats.Count > 0 && !PlayerStack.ContainsKey(PlayerName))
                            {
                                // If the summary seats were used, the poster may be listed under a
                                // shortened name. The first known name that prefixes the poster's
                                // name is moved to the full name in the stack and put-in maps, and
                                // its Seat detail line is rewritten to match.
                                foreach (KeyValuePair<string, decimal> player in PlayerStack)
                                {
                                    if (PlayerName.StartsWith(player.Key))
                                    {
                                        PlayerStack.Add(PlayerName, player.Value);
                                        PlayerPutIn.Add(PlayerName, PlayerPutIn[player.Key]);
                                        LastPlayerPutIn.Add(PlayerName, LastPlayerPutIn[player.Key]);
                                        PlayerStack.Remove(player.Key);
                                        PlayerPutIn.Remove(player.Key);
                                        DetailLine.Replace("PlayerName=\"" + SecurityElement.Escape(player.Key) + "\" Action=\"Seat\"", "PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Seat\"");
                                        break;
                                    }
                                }
                            }


                            // In cash games, the header's small blind is replaced by the posted
                            // amount, unless the post equals the whole stack. For example, a 0.40
                            // post from a 0.40 stack is an all-in and keeps the header value.
                            if (!CurrentHand.IsTourney && PlayerStack[PlayerName] != PosedAmount)
                                CurrentHand.SmallBlindAmount = PosedAmount;

                            // A dead small blind is written as PostedDead and is not added to the
                            // street put-in, so it does not count toward matching bets. It still
                            // counts in the whole-hand total below.
                            if (!strLine.Contains("dead small blind"))
                            {
                                PlayerPutIn[PlayerName] += PosedAmount;
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"PostedSB\" Amount=\"" + PosedAmount.ToString() + "\"/>\n");
                            }
                            else
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"PostedDead\" Amount=\"" + PosedAmount.ToString() + "\"/>\n");

                            // Both live and dead small blinds are added to the whole-hand
                            // contribution.
                            LastPlayerPutIn[PlayerName] += PosedAmount;
                            HasPostedBlind = true;
                        }
                        catch { }
                    }
                    else if (strLine.IndexOf(" big blind of") > 0)
                    {
                        try
                        {
                            strLine = strLine.Replace(", and is all in", "");
                            strLine = strLine.Replace(", and is capped", "");
                            string PlayerName = strLine.Substring(0, strLine.LastIndexOf("posts")).Trim();
                            decimal PosedAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "blind of", "", true).Replace("$", ""));

                            //there is a problem with full tilt renaming non ascii names on a summary sometimes. So, if that happens, the player name will be all screwed up in the summary. Its different name how it was at the start when it logged in
                            if (Summary_Seats.Count > 0 && !PlayerStack.ContainsKey(PlayerName))
                            {
                                foreach (KeyValuePair<string, decimal> player in PlayerStack)
                                {
                                    if (PlayerName.StartsWith(player.Key))
                                    {
                                        PlayerStack.Add(PlayerName, player.Value);
                                        PlayerPutIn.Add(PlayerName, PlayerPutIn[player.Key]);
                                        LastPlayerPutIn.Add(PlayerName, LastPlayerPutIn[player.Key]);
                                        PlayerStack.Remove(player.Key);
                                        PlayerPutIn.Remove(player.Key);
                                        DetailLine.Replace("PlayerName=\"" + SecurityElement.Escape(player.Key) + "\" Action=\"Seat\"", "PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Seat\"");
                                        break;
                                    }
                                }
                            }
                            // Big blind posts follow the same rename and suffix handling as small
                            // blinds. They always count toward the street put-in.
                            DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"PostedBB\" Amount=\"" + PosedAmount.ToString() + "\"/>\n");

                            PlayerPutIn[PlayerName] += PosedAmount;
                            LastPlayerPutIn[PlayerName] += PosedAmount;
                            HasPostedBlind = true;
                        }
                        catch { }
                    }
                    else if (strLine.IndexOf(" posts ") > 0)
                    {
                        // Other posts, such as a post to enter, are written as PostedBlind and
                        // count toward both the street and the hand totals.
                        strLine = strLine.Replace(", and is all in", "");
                        strLine = strLine.Replace(", and is capped", "");
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" posts ")).Trim();
                        decimal PosedAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "posts ", "", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"PostedBlind\" Amount=\"" + PosedAmount.ToString() + "\"/>\n");

                        PlayerPutIn[PlayerName] += PosedAmount;
                        LastPlayerPutIn[PlayerName] += PosedAmount;
                        HasPostedBlind = true;
                    }
                    else if (strLine.IndexOf(" antes ") > 0)
                    {
                        strLine = strLine.Replace(", and is all in", "");
                        strLine = strLine.Replace(", and is capped", "");
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" antes ")).Trim();
                        decimal PosedAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, " antes ", "", true).Replace("$", ""));

                        // The hand's ante becomes the largest explicit ante seen. An explicit ante
                        // also suppresses the synthesized antes at the hole-cards marker.
                        HasAnte = true;
                        if (PosedAmount > CurrentHand.Ante)
                            CurrentHand.Ante = PosedAmount;

                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"PostedAnte\" Amount=\"" + PosedAmount.ToString() + "\"/>\n");
                        LastPlayerPutIn[PlayerName] += PosedAmount;
                    }
                    else if (strLine.EndsWith(" folds"))
                    {
                        // The name is everything before the last " folds".
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" folds"));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Folds\" />\n");
                    }
                    else if (strLine.IndexOf(" calls $") > 0)
                    {
                        strLine = strLine.Replace(", and is all in", "");
                        strLine = strLine.Replace(", and is capped", "");
                        string PlayerName = strLine.Substring(0, strLine.IndexOf(" calls $"));
                        // The amount is the text after the first '$'. For example, "Bob calls
                        // $4.50" gives 4.50, which is added to both totals.
                        decimal CallAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "$", "", true).Replace("$", ""));
                        PlayerPutIn[PlayerName] += CallAmount;
                        LastPlayerPutIn[PlayerName] += CallAmount;
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Calls\" Amount=\"" + CallAmount.ToString() + "\"/>\n");
                    }
                    else if (strLine.IndexOf(" calls ") > 0)
                    {
                        // Calls without '$' are chip amounts. A parse failure or an unknown name
                        // drops the line silently.
                        try
                        {
                            strLine = strLine.Replace(", and is all in", "");
                            strLine = strLine.Replace(", and is capped", "");
                            string PlayerName = strLine.Substring(0, strLine.IndexOf(" calls "));
                            decimal CallAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "calls ", "", true));
                            PlayerPutIn[PlayerName] += CallAmount;
                            LastPlayerPutIn[PlayerName] += CallAmount;
                            DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Calls\" Amount=\"" + CallAmount.ToString() + "\"/>\n");
                        }
                        catch { }
                    }
                    else if (strLine.EndsWith(" checks"))
                    {
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" checks"));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Checks\"/>\n");
                    }
                    else if (strLine.IndexOf(" raises to $") > 0)
                    {
                        strLine = strLine.Replace(", and is all in", "");
                        strLine = strLine.Replace(", and is capped", "");
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" raises to $"));
                        decimal RaiseTotal = decimal.Parse(CommonFunctions.GetBetween(strLine, "$", "", true).Replace("$", ""));
                        // "raises to" gives the new street total, so the increment is that total
                        // minus what the player already put in this street. For example, a player
                        // with 2 in who raises to 6 adds 4.
                        decimal RaiseAmount = RaiseTotal - PlayerPutIn[PlayerName];
                        PlayerPutIn[PlayerName] += RaiseAmount;
                        LastPlayerPutIn[PlayerName] += RaiseAmount;
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Raises\" Amount=\"" + RaiseAmount.ToString() + "\"/>\n");
                    }
                    else if (strLine.IndexOf(" raises to ") > 0)
                    {
                        strLine = strLine.Replace(", and is all in", "");
                        strLine = strLine.Replace(", and is capped", "");
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" raises to "));
                        // The chip-amount raise is applied only for a known name; otherwise the
                        // line is dropped.
                        if (PlayerPutIn.ContainsKey(PlayerName))
                        {
                            decimal RaiseTotal = decimal.Parse(CommonFunctions.GetBetween(strLine, "raises to ", "", true));
                            decimal RaiseAmount = RaiseTotal - PlayerPutIn[PlayerName];
                            PlayerPutIn[PlayerName] += RaiseAmount;
                            LastPlayerPutIn[PlayerName] += RaiseAmount;
                            DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Raises\" Amount=\"" + RaiseAmount.ToString() + "\"/>\n");
                        }
                    }
                    else if (strLine.IndexOf(" bets $") > 0)
                    {
                        strLine = strLine.Replace(", and is all in", "");
                        strLine = strLine.Replace(", and is capped", "");
                        // The name is everything before the last " bets $", and the whole bet
                        // amount is added to both totals.
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" bets $"));
                        decimal BetAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "$", "", true).Replace("$", ""));
                        PlayerPutIn[PlayerName] += BetAmount;
                        LastPlayerPutIn[PlayerName] += BetAmount;
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Bets\" Amount=\"" + BetAmount.ToString() + "\"/>\n");
                    }
                    else if (strLine.IndexOf(" bets ") > 0)
                    {
                        try
                        {
                            strLine = strLine.Replace(", and is all in", "");
                            strLine = strLine.Replace(", and is capped", "");
                            string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" bets "));
                            decimal BetAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "bets ", "", true));
                            PlayerPutIn[PlayerName] += BetAmount;
                            LastPlayerPutIn[PlayerName] += BetAmount;
                            DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Bets\" Amount=\"" + BetAmount.ToString() + "\"/>\n");
                        }
                        catch { }
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins pot 1 ") > 0)
                    {
                        // Each pre-summary award phrase sets AwardedPots, takes the name before
                        // the phrase and the amount inside parentheses, and adds it to the
                        // player's winnings.
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins pot 1 "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins pot 2 ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins pot 2 "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for pot 1 ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for pot 1 "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for pot 2 ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for pot 2 "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the high pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the high pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the low pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the low pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the high side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the high side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the high main pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the high main pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the low main pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the low main pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the low side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the low side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins high side pot #") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins high side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins low side pot #") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins low side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins side pot #") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" wins the main pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" wins the main pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the main pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the main pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the high pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the high pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the low pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the low pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the low main pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the low main pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the low side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the low side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the high side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the high side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for low side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for low side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for high side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for high side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the high main pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the high main pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.IndexOf(" ties for the side pot ") > 0)
                    {
                        AwardedPots = true;
                        string PlayerName = strLine.Substring(0, strLine.LastIndexOf(" ties for the side pot "));
                        decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += WinAmount;
                    }
                    else if (!HasShowdown && strLine.StartsWith("Uncalled bet of "))
                    {
                        // "Uncalled bet of $5 returned to Bob" gives 5. It is credited to Bob's
                        // winnings and removed from both his street and hand totals, so the amount
                        // is neither counted as contributed nor counted twice.
                        string PlayerName = CommonFunctions.GetBetween(strLine, "returned to ", "", true);
                        decimal TotalAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "bet of ", " ", true).Replace("$", ""));
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Returned\" Amount=\"" + TotalAmount.ToString() + "\"/>\n");
                        if (!WinningsTotal.ContainsKey(PlayerName))
                            WinningsTotal.Add(PlayerName, 0);
                        WinningsTotal[PlayerName] += TotalAmount;
                        PlayerPutIn[PlayerName] -= TotalAmount;
                        LastPlayerPutIn[PlayerName] -= TotalAmount;
                    }
                    else if (strLine.IndexOf(" shows [") > 0)
                    {
                        // Shown cards are written with spaces and commas removed, whether the line
                        // appears before or after the summary.
                        string PlayerName = strLine.Substring(0, strLine.IndexOf(" shows ["));
                        string sCards = CommonFunctions.GetBetween(strLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Shows\" Cards=\"" + sCards + "\"/>\n");
                    }
                    else if (HasShowdown && strLine.IndexOf(" collected ") > 0)
                    {
                        // Takes into account when player has left.
                        string PlayerName = strLine.IndexOf("(") < strLine.IndexOf("collected") ? CommonFunctions.GetBetween(strLine, ": ", " (", false) : CommonFunctions.GetBetween(strLine, ": ", " collected ", false);
                        // Summary collections are counted only if no pot-award line was seen
                        // earlier. The name ends at " (" when a parenthetical comes before
                        // "collected", for example a position tag.
                        if( !AwardedPots)
                        { 
                            decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "(", ")", true).Replace("$", ""));
                            DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                            if (!WinningsTotal.ContainsKey(PlayerName))
                                WinningsTotal.Add(PlayerName, 0);
                            WinningsTotal[PlayerName] += WinAmount;
                        }
                    }
                    else if (HasShowdown && strLine.IndexOf(" showed ") > 0 && strLine.IndexOf(" and won ") > 0)
                    {
                        // Takes into account when player has left.
                        string PlayerName = strLine.IndexOf("(") < strLine.IndexOf("showed") ? CommonFunctions.GetBetween(strLine, ": ", " (", false) : CommonFunctions.GetBetween(strLine, ": ", " showed ", false);

                        if( !AwardedPots)
                        { 
                            // The amount is read from the parentheses after "and won". As with
                            // "collected", it is counted only when no earlier award line was seen.
                            decimal WinAmount = decimal.Parse(CommonFunctions.GetBetween(strLine, "and won (", ")", true).Replace("$", ""));
                            DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Wins\" Amount=\"" + WinAmount.ToString() + "\"/>\n");
                            if (!WinningsTotal.ContainsKey(PlayerName))
                                WinningsTotal.Add(PlayerName, 0);
                            WinningsTotal[PlayerName] += WinAmount;
                        }
                    }
                    else if (strLine.Contains(" mucked ["))
                    {
                        try
                        {
                            // The name is the first word after ": ". If that word is not a known
                            // player, a known name that starts with it plus a space is used
                            // instead; when several match, the last one in iteration order wins.
                            string PlayerName = CommonFunctions.GetBetween(strLine, ": ", " ", false);
                            string sCards = CommonFunctions.GetBetween(strLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                            if (!PlayerStack.ContainsKey(PlayerName))
                            {
                                foreach (KeyValuePair<string, decimal> pairPlayerStack in PlayerStack)
                                {
                                    // Hack to overcome improper player name breaks
                                    if (pairPlayerStack.Key.StartsWith(PlayerName + " "))
                                        PlayerName = pairPlayerStack.Key;
                                }
                            }
                            DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"Mucks\" Cards=\"" + sCards + "\"/>\n");
                        }
                        catch { }
                    }

                    else if (strLine.EndsWith("has returned")
                        || strLine.Contains("*** SHOW DOWN ***") || strLine.EndsWith(" stands up") || strLine.EndsWith(" sits down")
                        || strLine.EndsWith(" seconds left to act") || strLine.EndsWith(" has timed out") || strLine.EndsWith(" is sitting out")
                        || strLine.Contains(" adds $") || HasShowdown || strLine.Contains("You have options at "))
                    {
                        // Status, timing and seating lines, and any unmatched line after the
                        // summary, are deliberately skipped.
                        continue;
                    }
                }
            }
            #region Post Processes Checks

            // A hand with no big blind or no game number is flagged as an error and returns
            // "Parsing Error" below.
            if( CurrentHand.BigBlindAmount == 0 || CurrentHand.GameNumber == "")
                CurrentHand.IsError = true;

            // Records the final street's contributions so the uncalled-excess check below sees
            // them.
            UpdateLastStreetBets(PlayerPutIn, LastStreetBets);

            decimal TotalContribution = 0;
            decimal TotalRake = 0;
            decimal TotalReceived = 0;

            decimal CurrentRake;

            // Total contribution is the sum of whole-hand put-ins, including antes and dead
            // blinds, minus returned bets.
            foreach (var v in LastPlayerPutIn.Values)
            {
                decimal temp = v;
                TotalContribution += temp;
            }

            // Total received is the sum of all recorded winnings, including returned bets.
            foreach (var v in WinningsTotal.Values)
            {
                decimal temp = v;
                TotalReceived += temp;
            }

            // Rake is estimated only for cash hands that reached a board street. It is 5% of total
            // contribution capped at 5; for example, 40 gives 2, and 200 gives 10, which is capped
            // to 5.
            if (!CurrentHand.IsTourney && !DealtCardsStarted)
            {
                TotalRake = (decimal).050 * TotalContribution;
                if (TotalRake > 5)
                    TotalRake = 5;
            }

            // If more went in, after rake, than came back out, the gap is treated as an unreported
            // uncalled excess. For example, 100 in, rake 5 and 80 received gives 95 > 80.
            if ((TotalContribution - TotalRake) > TotalReceived)
            {
                KeyValuePair<string, decimal> maxPlayer = new KeyValuePair<string, decimal>(null, 0);
                KeyValuePair<string, decimal> maxPlayer2 = new KeyValuePair<string, decimal>(null, 0);

                // Finds the largest and second-largest final-street contributions. A tie at the
                // top makes both equal, and then nothing is returned. With an empty map, both stay
                // at 0.
                foreach (var Player in LastStreetBets)
                {
                    if (Player.Value > maxPlayer.Value)
                    {
                        maxPlayer2 = maxPlayer;
                        maxPlayer = Player;
                    }
                    else if (Player.Value == maxPlayer.Value)
                        maxPlayer2 = Player;
                    else if (Player.Value > maxPlayer2.Value)
                        maxPlayer2 = Player;
                }

                // The leader's excess over the runner-up is returned to the leader. For example,
                // final-street amounts of 30 and 10 return 20.
                if (maxPlayer.Value > maxPlayer2.Value)
                {
                    CurrentRake = maxPlayer.Value - maxPlayer2.Value;
                    DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(maxPlayer.Key) + "\" Action=\"Returned\" Amount=\"" + CurrentRake.ToString() + "\"/>\n");
                    if (!WinningsTotal.ContainsKey(maxPlayer.Key))
                        WinningsTotal.Add(maxPlayer.Key, 0);
                    WinningsTotal[maxPlayer.Key] += CurrentRake;
                }
            }

            if (CurrentHand.IsTourney)
            {
                // The chip total is divided by 1500 and rounded with Convert.ToInt32, which rounds
                // to even. For example, 9000 gives 6 with no remainder, so TourneySize becomes 6.
                // 2250 rounds 1.5 to 2, but its remainder of 750 blocks any change.
                if (Convert.ToInt32(TotalTourneyChips/1500) > CurrentHand.TourneySize)
                {
                    if((TotalTourneyChips % 1500) == 0)
                    {
                        int tempTourneySize = Convert.ToInt32(TotalTourneyChips / 1500);
                        // Only quotients of 2, 6 or 9 are accepted as a size; any other quotient
                        // leaves TourneySize unchanged.
                        switch (tempTourneySize)
                        {
                            case 2:
                            case 6:
                            case 9:
                                CurrentHand.TourneySize = tempTourneySize;
                                break;
                        }

                        // The table count is raised to 3 for sizes above 20 and to 2 for sizes
                        // above 10.
                        if (CurrentHand.TourneySize > 20)
                            CurrentHand.TourneyTables = 3;
                        else if (CurrentHand.TourneySize > 10)
                            CurrentHand.TourneyTables = 2;
                    }
                }

                // A chip total above 9000 implies a 9-seat table. The exact-total rules below can
                // still override this.
                if (TotalTourneyChips > 9000)
                    CurrentHand.MaxTableSeats = 9;



                // These exact chip totals are treated as heads-up single-table events. The totals
                // 600 and 1000 also force the speed code to 3.
                if (TotalTourneyChips == 3000 || TotalTourneyChips == 600 || TotalTourneyChips == 1000)
                {
                    CurrentHand.MaxTableSeats = 2;
                    CurrentHand.TourneySize = 2;
                    CurrentHand.TourneyTables = 1;

                    if (TotalTourneyChips == 600)
                        CurrentHand.TourneySpeed = 3;
                    else if (TotalTourneyChips == 1000)
                        CurrentHand.TourneySpeed = 3;
                }
                else if (TotalTourneyChips == 9000 || TotalTourneyChips == 1800)
                {
                    CurrentHand.MaxTableSeats = 6;
                    CurrentHand.TourneySize = 6;
                    CurrentHand.TourneyTables = 1;

                    // A total of 1800 is a 6-seat event with speed code 3. Buy-ins of 0.50 and 1
                    // are re-split into fixed buy-in and fee pairs with the same sum.
                    if (TotalTourneyChips == 1800)
                    {
                        CurrentHand.TourneySpeed = 3;
                        if (CurrentHand.TourneyBuyin == (decimal)0.50)
                        {
                            CurrentHand.TourneyBuyin = (decimal)0.45;
                            CurrentHand.TourneyEntryFee = (decimal)0.05;
                        }
                        else if (CurrentHand.TourneyBuyin == (decimal)1)
                        {
                            CurrentHand.TourneyBuyin = (decimal)0.92;
                            CurrentHand.TourneyEntryFee = (decimal)0.08;
                        }
                    }
                }
                else if (TotalTourneyChips == 2700 )
                {
                    // A total of 2700 is a 9-seat, single-table event with speed code 3.
                    CurrentHand.MaxTableSeats = 9;
                    CurrentHand.TourneySize = 9;
                    CurrentHand.TourneyTables = 1;
                    CurrentHand.TourneySpeed = 3;
                }
                else if (TotalTourneyChips == 6000 && Players.Count == 2)
                {
                    // A total of 6000 with two seated players is heads-up.
                    CurrentHand.TourneySize = 2;
                    CurrentHand.TourneyTables = 1;
                    CurrentHand.MaxTableSeats = 2;
                }
                else if (TotalTourneyChips == 6000 && CurrentHand.TourneyTables != 3)
                {
                    // A total of 6000 with more players, and a table count other than 3, is
                    // treated as four players across two heads-up tables.
                    CurrentHand.TourneySize = 4;
                    CurrentHand.TourneyTables = 2;
                    CurrentHand.MaxTableSeats = 2;
                }
                else if (TotalTourneyChips == 13500)
                {
                    // A total of 13500 is a 9-seat, single-table event.
                    CurrentHand.MaxTableSeats = 9;
                    CurrentHand.TourneySize = 9;
                    CurrentHand.TourneyTables = 1;
                }
                else if (TotalTourneyChips == 3000 && CurrentHand.TableName.Contains("HeadsUp"))
                {
                    CurrentHand.TourneySize = 2;
                    CurrentHand.TourneyTables = 1;
                    CurrentHand.MaxTableSeats = 2;
                }
                else if (TotalTourneyChips == 1000 && Players.Count == 2)
                {
                    CurrentHand.TourneySize = 2;
                    CurrentHand.TourneyTables = 1;
                    CurrentHand.MaxTableSeats = 2;
                    CurrentHand.TourneySpeed = 3;
                }
                else
                {
                    // Otherwise the seat count comes from the highest seat number: up to 2 gives
                    // 2, up to 6 gives 6, and anything higher gives 9.
                    if (MaxSeatNumber <= 2)
                        CurrentHand.MaxTableSeats = 2;
                    else if (MaxSeatNumber <= 6)
                        CurrentHand.MaxTableSeats = 6;
                    else
                        CurrentHand.MaxTableSeats = 9;
                }


                // Step tournaments get a fixed buy-in and fee by step level. Levels 1 to 6 choose
                // between two pairs by whether the speed code is 3.
                if (CurrentHand.TourneyType != null && CurrentHand.TourneyType.StartsWith("Step "))
                {
                    if (CurrentHand.TourneyType.StartsWith("Step 0"))
                    {
                        CurrentHand.TourneyBuyin = (decimal)1.0;
                        CurrentHand.TourneyEntryFee = (decimal)0.1;
                    }
                    else if (CurrentHand.TourneyType.StartsWith("Step 1"))
                    {
                        if (CurrentHand.TourneySpeed == 3)
                        {
                            CurrentHand.TourneyBuyin = (decimal)3.1;
                            CurrentHand.TourneyEntryFee = (decimal)0.2;
                        }
                        else
                        {
                            CurrentHand.TourneyBuyin = (decimal)3.0;
                            CurrentHand.TourneyEntryFee = (decimal)0.3;
                        }
                    }
                    else if (CurrentHand.TourneyType.StartsWith("Step 2"))
                    {
                        if (CurrentHand.TourneySpeed == 3)
                        {
                            CurrentHand.TourneyBuyin = (decimal)8.3;
                            CurrentHand.TourneyEntryFee = (decimal)0.4;
                        }
                        else
                        {
                            CurrentHand.TourneyBuyin = (decimal)8.0;
                            CurrentHand.TourneyEntryFee = (decimal)0.7;
                        }
                    }
                    else if (CurrentHand.TourneyType.StartsWith("Step 3"))
                    {
                        if (CurrentHand.TourneySpeed == 3)
                        {
                            CurrentHand.TourneyBuyin = (decimal)25;
                            CurrentHand.TourneyEntryFee = (decimal)1.0;
                        }
                        else
                        {
                            CurrentHand.TourneyBuyin = (decimal)24;
                            CurrentHand.TourneyEntryFee = (decimal)2.0;
                        }
                    }
                    else if (CurrentHand.TourneyType.StartsWith("Step 4"))
                    {
                        if (CurrentHand.TourneySpeed == 3)
                        {
                            CurrentHand.TourneyBuyin = (decimal)72;
                            CurrentHand.TourneyEntryFee = (decimal)3.0;
                        }
                        else
                        {
                            CurrentHand.TourneyBuyin = (decimal)69;
                            CurrentHand.TourneyEntryFee = (decimal)6.0;
                        }
                    }
                    else if (CurrentHand.TourneyType.StartsWith("Step 5"))
                    {
                        if (CurrentHand.TourneySpeed == 3)
                        {
                            CurrentHand.TourneyBuyin = (decimal)209;
                            CurrentHand.TourneyEntryFee = (decimal)7.0;
                        }
                        else
                        {
                            CurrentHand.TourneyBuyin = (decimal)200;
                            CurrentHand.TourneyEntryFee = (decimal)16;
                        }
                    }
                    else if (CurrentHand.TourneyType.StartsWith("Step 6"))
                    {
                        if (CurrentHand.TourneySpeed == 3)
                        {
                            CurrentHand.TourneyBuyin = (decimal)625;
                            CurrentHand.TourneyEntryFee = (decimal)15;
                        }
                        else
                        {
                            CurrentHand.TourneyBuyin = (decimal)600;
                            CurrentHand.TourneyEntryFee = (decimal)40;
                        }
                    }
                    else if (CurrentHand.TourneyType.StartsWith("Step 7"))
                    {
                        CurrentHand.TourneyBuyin = (decimal)2000;
                        CurrentHand.TourneyEntryFee = (decimal)100;
                    }
                }

                if (CurrentHand.TourneyBuyin > 0 && CurrentHand.TourneyEntryFee == 0) //new events show the breakdown amount, so we must not get the tourneylist because values are entered:)
                {
                    // FindTourney is passed the buy-in, the hand text, the size and the chip
                    // total. When it returns a match, its BuyIn minus Rake becomes the buy-in and
                    // its Rake becomes the fee; for example, BuyIn 11 and Rake 1 give 10 and 1.
                    FTPTourney t = FindTourney(CurrentHand.TourneyBuyin, Hand, CurrentHand.TourneySize, TotalTourneyChips);
                    if (t != null)
                    {
                        CurrentHand.TourneyBuyin = t.BuyIn - t.Rake;
                        CurrentHand.TourneyEntryFee = t.Rake;
                    }
                }

                if (Filename.Contains("), Entry "))
                {
                    // An "), Entry N - " fragment in the file name supplies the entry number. A
                    // non-numeric value leaves TourneyEntry at 0, which keeps that attribute out
                    // of the output.
                    int.TryParse(CommonFunctions.GetBetween(Filename, "), Entry ", " - ", false), out CurrentHand.TourneyEntry);
                }

                // Finishing positions are keyed by player name and calculated from starting
                // stacks, whole-hand contributions and winnings. An empty result means no finish
                // is recorded for this hand.
                Dictionary<string, int> Winners = CommonFunctions.GetCalculatedFinishes(PlayerStack, LastPlayerPutIn, WinningsTotal);
                if (Winners.Count > 0)
                {
                    // For Step events, AddStepsFinishes receives the level, speed, size, finishers
                    // and stacks before the finish lines are written.
                    if (CurrentHand.TourneyType != null && CurrentHand.TourneyType.StartsWith("Step "))
                    {
                        string Step = CommonFunctions.GetBetween(CurrentHand.TourneyType + " ", "Step ", " ", false);
                        AddStepsFinishes(Step, CurrentHand.TourneySpeed, CurrentHand.TourneySize, Winners, PlayerStack);
                    }

                    // Each finisher gets a TourneyFinished line with their position, followed by
                    // at most one TourneyWinnings line chosen by event type and size.
                    foreach (KeyValuePair<string, int> Winner in Winners)
                    {
                        DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyFinished\" Amount=\"" + Winner.Value.ToString() + "\"/>\n");

                        if (CurrentHand.TourneyType != null  && CurrentHand.TourneyType.StartsWith("Step "))
                        {
                            string Step = CommonFunctions.GetBetween(CurrentHand.TourneyType + " ", "Step ", " ", false);
                            // Step payouts come from GetStepsWinnings by level, position, speed
                            // and size. A zero result writes no winnings line.
                            decimal tempWinnings = GetStepsWinnings(Step, Winner.Value, CurrentHand.TourneySpeed, CurrentHand.TourneySize);

                            if (tempWinnings != 0)
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + tempWinnings.ToString() + "\"/>\n");
                        }
                        else if (CurrentHand.TourneyTables == 1 && Winner.Value < 4 && CurrentHand.TourneySize == 9)
                        {
                            // Nine-player single-table payouts are 4.5, 2.7 and 1.8 times the
                            // buy-in. For example, a buy-in of 10 pays 45, 27 and 18, which
                            // together equal the nine buy-ins of 90.
                            decimal BuyIn = CurrentHand.TourneyBuyin;

                            if (Winner.Value == 1)
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + (BuyIn * ((decimal)4.5)).ToString() + "\"/>\n");
                            else if (Winner.Value == 2)
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + (BuyIn * ((decimal)2.7)).ToString() + "\"/>\n");
                            else if (Winner.Value == 3)
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + (BuyIn * ((decimal)1.8)).ToString() + "\"/>\n");
                            else
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (CurrentHand.TourneyTables == 1 && Winner.Value < 3 && CurrentHand.TourneySize == 6)
                        {
                            // Six-player single-table payouts are 3.9 and 2.1 times the buy-in.
                            // For example, a buy-in of 10 pays 39 and 21, which together equal the
                            // six buy-ins of 60.
                            if (Winner.Value == 1)
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + (CurrentHand.TourneyBuyin * ((decimal)3.9)).ToString() + "\"/>\n");
                            else if (Winner.Value == 2)
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + (CurrentHand.TourneyBuyin * ((decimal)2.1)).ToString() + "\"/>\n");
                            else
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (CurrentHand.TourneySize == 2 )
                        {
                            // Heads-up events pay the winner twice the buy-in, and four-player
                            // events pay the winner four times the buy-in. No line is written for
                            // the other positions.
                            if (Winner.Value == 1)
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + (CurrentHand.TourneyBuyin * 2).ToString() + "\"/>\n");
                        }
                        else if (CurrentHand.TourneySize == 4)
                        {
                            if (Winner.Value == 1)
                                DetailLine.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(Winner.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + (CurrentHand.TourneyBuyin * 4).ToString() + "\"/>\n");


                        }
                    }
                }
            }
            else
            {
                // Cash tables take their seat count from the highest seat number first.
                if (MaxSeatNumber <= 2)
                    CurrentHand.MaxTableSeats = 2;
                else if (MaxSeatNumber <= 6)
                    CurrentHand.MaxTableSeats = 6;
                else
                    CurrentHand.MaxTableSeats = 9;

                // The first parenthetical of the first line can then raise the seat count: "6 max"
                // raises it to at least 6, and a tag with neither "6 max" nor "heads up" raises it
                // to 9.
                string AllRows = aryLines[0];
                string Stack = CommonFunctions.GetBetween(AllRows, "(", ")", false);
                if (Stack.Contains("6 max") && CurrentHand.MaxTableSeats < 6)
                    CurrentHand.MaxTableSeats = 6;
                if (!Stack.Contains("heads up") && !Stack.Contains("6 max") && CurrentHand.MaxTableSeats < 9)
                    CurrentHand.MaxTableSeats = 9;
            }

            // An error flag from the header, or from the missing blind or game-number check,
            // returns "Parsing Error" instead of XML.
            if (CurrentHand.IsError)
            {
                return "Parsing Error";
            }

            #endregion

            StringBuilder FinalRetVal = new StringBuilder();
            // The XML is written into FinalRetVal. Attribute values are escaped by the writer,
            // while the detail block is inserted raw further down.
            XmlWriter writer = XmlWriter.Create(FinalRetVal);
            writer.WriteStartDocument();
            writer.WriteStartElement("HandDetails");
            writer.WriteAttributeString("SiteName", CurrentHand.SiteName);
            writer.WriteAttributeString("GameNumber", CurrentHand.GameNumber);
            writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(CurrentHand.ThePokerGame));
            writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(CurrentHand.ThePokerGameType));
            writer.WriteAttributeString("BigBlindAmount", CurrentHand.BigBlindAmount.ToString());
            writer.WriteAttributeString("SmallBlindAmount", CurrentHand.SmallBlindAmount.ToString());
            writer.WriteAttributeString("Ante", CurrentHand.Ante.ToString());
            // The date is written in the form "MMM dd,yyyy HH:mm:ss", using the culture set at the
            // start of the method.
            writer.WriteAttributeString("HandDate", CurrentHand.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
            writer.WriteAttributeString("TableName", CurrentHand.TableName);
            writer.WriteAttributeString("RealMoney", CurrentHand.IsRealMoney.ToString());
            writer.WriteAttributeString("IsTourney", CurrentHand.IsTourney.ToString());
            writer.WriteAttributeString("TourneyBuyin", CurrentHand.TourneyBuyin.ToString());
            writer.WriteAttributeString("TourneyEntryFee", CurrentHand.TourneyEntryFee.ToString());
            writer.WriteAttributeString("TourneyNumber", CurrentHand.TourneyNumber);
            writer.WriteAttributeString("TourneyType", CurrentHand.TourneyType);
            writer.WriteAttributeString("TourneyTables", CurrentHand.TourneyTables.ToString());
            writer.WriteAttributeString("TourneySize", CurrentHand.TourneySize.ToString());
            writer.WriteAttributeString("TourneySpeed", CurrentHand.TourneySpeed.ToString());
            // TourneyEntry is written only when an entry number above 0 was parsed from the file
            // name.
            if (CurrentHand.TourneyEntry > 0)
                writer.WriteAttributeString("TourneyEntry", CurrentHand.TourneyEntry.ToString());
            writer.WriteAttributeString("ButtonSeat", CurrentHand.ButtonSeat.ToString());
            writer.WriteAttributeString("MaxSeats", CurrentHand.MaxTableSeats.ToString());
            writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(CurrentHand.Currency));

            // The DetailLines wrapper and its contents are written with WriteRaw. That is why
            // names were escaped when each line was appended.
            writer.WriteRaw("\n<DetailLines>\n");
            writer.WriteRaw(DetailLine.ToString());
            writer.WriteRaw("</DetailLines>");

            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flushing and closing complete the document in FinalRetVal before it is turned into
            // the returned string.
            writer.Flush();
            writer.Close();

            return FinalRetVal.ToString();

        }
    }
}
