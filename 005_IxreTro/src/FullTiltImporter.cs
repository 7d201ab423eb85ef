/*
 * Turns the text of one tournament summary into an XML string: a HandDetails element carrying
 * tournament attributes, and a DetailLines list of per-player entries. ProcessSummary first reads
 * header facts (game type, start and finish times, buy-in, tournament number, entry count, speed)
 * and writes them as attributes. It then walks the summary line by line, keeping the prize pool
 * and the add-on, rebuy and bounty prices it meets so that later lines can turn counts into
 * amounts. The MATRIXWON dictionary gathers each player's lowest finish number, and these are
 * written as TourneyFinished lines at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;
using System.Xml;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Controls = System.Windows.Forms.Control;

using System.Text.RegularExpressions;

namespace IxreTro
{
    public partial class FullTiltImporter
    {
        public static string SiteName { get { return "Full Tilt"; } }
        public static int SiteID { get { return 1; } }
        public static string SiteShortName { get { return "FT"; } }
        /// <summary>
        /// Holds several header texts, joined by double bars, that can begin a hand or summary.
        /// </summary>
        public static string HandSplitText { get { return "Full Tilt Poker Game||FullTiltPoker Game||Full Tilt Poker.fr Game||FullTiltPoker.fr Game||Full Tilt Poker Tournament Summary"; } }

        /// <summary>
        /// Ignores its argument and returns "\n", which matches the line endings ProcessSummary
        /// produces by replacing "\r\n".
        /// </summary>
        static string GetLineBreak(string TheHand)
        {
            return "\n";
        }

        /// <summary>
        /// The filename is not used; the result is the GetBetween result for the text following
        /// "Game #" up to ":".
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            return CommonFunctions.GetBetween(Hand, "Game #", ":", false);
        }



        /// <summary>
        /// Returns the XML as a string, or an empty string when the game type is not recognised or
        /// any header step throws. Exceptions while reading a single detail line only skip that
        /// line.
        /// </summary>
        public static string ProcessSummary(string Hand, string Filename)
        {
            try
            {
                // Turns the euro sign into "$" and folds the ".fr" site name into the plain one,
                // so the "$" markers and header texts searched for below match both variants.
                if (Hand.Contains("€"))
                    Hand = Hand.Replace("€", "$").Replace("Full Tilt Poker.fr", "Full Tilt Poker");

                // MATRIXTOUR only affects the tournament number; duplicate-name handling further
                // down runs for every summary.
                bool MATRIXTOUR = (Hand.Contains("Matrix 4x") || Hand.Contains(" Matrix ("));
                int iMATRIXBULLETFOR1 = 0;
                decimal PrizePool = 0;
                int EntryFinishers = 0;
                System.Collections.Generic.Dictionary<string, int> MATRIXWON = new System.Collections.Generic.Dictionary<string, int>();
                
                if (MATRIXTOUR)
                {
                    // Matrix Master #3 $27.50 + $3.00, Tournament #216812124  Hold'em No Limit
                    // Matrix 5x Speed #7 $15.00 + $1.50, Tournament #217395207  Hold'em No Limit
                    try
                    {
                        // If parsing fails, the value stays 0 and nothing is appended to the
                        // tournament number. For example, "Match 2" with number 12345 gives
                        // "123452".
                        iMATRIXBULLETFOR1 = int.Parse(CommonFunctions.GetBetween(Hand, "Match ", " ", false));
                    }
                    catch { }
                }

                // A nonzero value replaces the computed share for entry-type prizes in the result
                // lines below. Zero means the share is computed from PrizePool and EntryFinishers.
                decimal LUCKYDOUBLEDEUCEDIFF = 0;
                if (Hand.Contains(" to the $100K Double Deuce")) LUCKYDOUBLEDEUCEDIFF = 22;
                else if (Hand.Contains("Satellite to $750K Guarantee")) LUCKYDOUBLEDEUCEDIFF = 216;

                // Fixing the culture makes decimal.Parse read "." as the decimal point and makes
                // "0.00" and "MMM" output predictable. The setting stays on the calling thread
                // after this method returns.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                // Normalising to "\n" lets the IndexOf("\n") searches and the Split on '\n' below
                // find whole lines without a trailing '\r' that would break date and number
                // parsing.
                Hand = Hand.Replace("\r\n", "\n");

                StringBuilder HH = new StringBuilder();
                // The writer fills HH, which is returned once the writer has been flushed and
                // closed at the end.
                XmlWriter xmlW = XmlWriter.Create(HH);
                xmlW.WriteStartDocument();

                xmlW.WriteStartElement("HandDetails");
                xmlW.WriteAttributeString("SiteName", "Full Tilt");
                xmlW.WriteAttributeString("IsSummary", "true");
                string gametype = CommonFunctions.GetBetween(Hand, "Full Tilt Poker Tournament Summary ", "", false);

                // Order matters. "cap no limit" is tested before "no limit" and "cap pot limit"
                // before "pot limit", and plain "limit" comes last because the other phrases also
                // contain it. A bare Hold'em or Omaha type is written as NLHoldem. Anything else
                // returns "" and drops the writer.
                if (gametype.ToLower().Contains("cap no limit"))
                    xmlW.WriteAttributeString("PokerGameType", "CapNLHoldem");
                else if (gametype.ToLower().Contains("no limit"))
                    xmlW.WriteAttributeString("PokerGameType", "NLHoldem");
                else if (gametype.ToLower().Contains("cap pot limit"))
                    xmlW.WriteAttributeString("PokerGameType", "CapPLHoldem");
                else if (gametype.ToLower().Contains("pot limit"))
                    xmlW.WriteAttributeString("PokerGameType", "PLHoldem");
                else if (gametype.ToLower().Contains("limit"))
                    xmlW.WriteAttributeString("PokerGameType", "LIMHoldem");
                else if (gametype.ToLower().Contains(" hold'em "))
                    xmlW.WriteAttributeString("PokerGameType", "NLHoldem");
                else if (gametype.ToLower().Contains(" omaha "))
                    xmlW.WriteAttributeString("PokerGameType", "NLHoldem");
                else
                    return "";

                string pokergame = "TexasHoldem";

                // The Hi/Lo checks ignore case and come first, because "Omaha Hi/Lo" also contains
                // "Omaha Hi". The "Omaha Hi" check is case-sensitive; anything else stays
                // TexasHoldem.
                if (gametype.ToLower().Contains("omaha hi/lo") || gametype.ToLower().Contains("omaha h/l"))
                    pokergame = "OmahaHiLo";
                else if (gametype.Contains("Omaha Hi"))
                    pokergame = "Omaha";

                xmlW.WriteAttributeString("PokerGame", pokergame);

                int datestart = 0;
                int datefinish = 0;

                // Adding 20 skips the "Tournament started: " label, and the date text runs to the
                // end of that line.
                datestart = Hand.IndexOf("Tournament started: ") + 20;
                datefinish = Hand.IndexOf("\n", datestart);
                DateTime startdate = GetStartDateFromFullTiltSummaryString(Hand.Substring(datestart, datefinish - datestart));
                DateTime finishdate;
                // The 21 added below is the length of "Tournament finished: ". A summary without
                // that line uses the start time for both ends.
                if (Hand.Contains("Tournament finished: "))
                {
                    datestart = Hand.IndexOf("Tournament finished: ") + 21;
                    datefinish = Hand.IndexOf("\n", datestart);
                    finishdate = GetStartDateFromFullTiltSummaryString(Hand.Substring(datestart, datefinish - datestart));
                }
                else
                {
                    finishdate = startdate;
                }

                // Both times go into one attribute separated by "|", each as month abbreviation,
                // day, comma, year and time, e.g. "Mar 05,2010 20:15:00".
                xmlW.WriteAttributeString("HandDate", startdate.ToString("MMM dd,yyyy HH:mm:ss") + "|" + finishdate.ToString("MMM dd,yyyy HH:mm:ss"));
                xmlW.WriteAttributeString("RealMoney", "true");
                xmlW.WriteAttributeString("IsTourney", "true");

                decimal BuyIn = 0;
                decimal Entry = 0;

                try
                {
                    // Buy-In: $8.80+0.70
                    string ts = CommonFunctions.GetBetween(Hand, "Buy-In: $", "\n", false).Replace("$", "").Replace(" ", "");
                    // Following the sample line, "8.80+0.70" splits into BuyIn 8.80 and Entry
                    // 0.70. An empty or zero buy-in is written as 0.01. With no "+", the [1] index
                    // throws, so Entry stays 0 while BuyIn keeps its value.
                    if (ts == "")
                        BuyIn = 0.01M;
                    else
                        BuyIn = decimal.Parse(ts.Split("+".ToCharArray())[0]);

                    if (BuyIn == 0) BuyIn = 0.01M;

                    Entry = decimal.Parse(ts.Split("+".ToCharArray())[1]);
                }
                catch { }



                // Both amounts are written with two decimals, e.g. 8.80 and 0.70.
                xmlW.WriteAttributeString("TourneyBuyin", BuyIn.ToString("0.00"));
                xmlW.WriteAttributeString("TourneyEntryFee", Entry.ToString("0.00"));
                string TourneyNumber = "";
                // "(Cashout)" is removed so that this parenthesised word is not taken for the
                // tournament number.
                string TourneyName = CommonFunctions.GetBetween(Hand, "Full Tilt", "\n", false).Replace("(Cashout)","");
                if (TourneyName.Contains("Shootout"))
                    xmlW.WriteAttributeString("TourneyType", "Shootout");
                // A number inside "Tournament (" is preferred; otherwise a parenthesised group of
                // the name is used.
                if (TourneyName.Contains("Tournament ("))
                    TourneyNumber = CommonFunctions.GetBetween(TourneyName, "Tournament (", ")", false);
                else
                    TourneyNumber = CommonFunctions.GetBetween(TourneyName, "(", ")", true);
                int tournNo = 0;
                // TryParse leaves 0 both for non-numeric text and for values beyond int range.
                // Either way, when the name has a "(", it is cut before its last "(" and the
                // number is read again from what remains.
                int.TryParse(TourneyNumber, out tournNo);
                if (tournNo == 0 && TourneyName.Contains("("))
                {
                    TourneyName = TourneyName.Substring(0, TourneyName.LastIndexOf("("));
                    TourneyNumber = CommonFunctions.GetBetween(TourneyName, "(", ")", true);
                }
                // The number from the "Match " text is appended as extra digits, never added
                // arithmetically.
                if (MATRIXTOUR && iMATRIXBULLETFOR1 > 0) TourneyNumber += iMATRIXBULLETFOR1.ToString();
                xmlW.WriteAttributeString("TourneyNumber", TourneyNumber);

                // How many tables to indicate final table info?
                int TotalTables = 1;
                // Each later search starts from the previous match, so datestart ends on the last
                // of these header lines that is present. The entry count is expected on the
                // following line.
                if (Hand.Contains("Buy-In: "))
                    datestart = Hand.IndexOf("Buy-In:");
                if (Hand.Contains("Buy-In Chips: "))
                    datestart = Hand.IndexOf("Buy-In Chips:");
                if (Hand.Contains("Add-On Chips: "))
                    datestart = Hand.IndexOf("Add-On Chips:", datestart);
                if (Hand.Contains("Rebuy Chips: "))
                    datestart = Hand.IndexOf("Rebuy Chips:", datestart);
                if (Hand.Contains("Cashout value of "))
                    datestart = Hand.IndexOf("Cashout value of ", datestart);
                    
                // The count is the text from the start of that next line up to " Entries", e.g.
                // "180 Entries" gives 180. A parse failure reaches the outer catch and returns "".
                datestart = Hand.IndexOf("\n", datestart) + 1;
                datefinish = Hand.IndexOf(" Entries", datestart);
                int Entries = int.Parse(Hand.Substring(datestart, datefinish - datestart));

                // guesstimate table size as 10 seats
                if (Entries == 4)
                    TotalTables = 2;
                else if (Entries <= 10)
                    TotalTables = 1;
                else if (Entries <= 20)
                    TotalTables = 2;
                else
                    TotalTables = 3;

                xmlW.WriteAttributeString("TourneySize", Entries.ToString());
                xmlW.WriteAttributeString("TourneyTables", TotalTables.ToString());

                // The Super Turbo spellings are tested first because they also contain "Turbo".
                // The whole summary text is searched, not just the header.
                if (Hand.Contains("Super Turbo") || Hand.Contains("Sup Turbo") || Hand.Contains("SupTurbo"))
                    xmlW.WriteAttributeString("TourneySpeed", "3");
                else if (Hand.Contains("Turbo"))
                    xmlW.WriteAttributeString("TourneySpeed", "1");
                else
                    xmlW.WriteAttributeString("TourneySpeed", "2");

                xmlW.WriteAttributeString("MaxSeats", "0");

                // The DetailLines wrapper and its children are written raw, so each player name is
                // passed through SecurityElement.Escape to turn characters such as & < " into
                // entities. The amounts are numbers and are not escaped.
                xmlW.WriteRaw("\n<DetailLines>\n");
                StringBuilder DLs = new StringBuilder();
                // Numbered result lines are only read once the "Tournament started:" line has been
                // passed. Numbered lines before it fall through unused.
                bool GotAllFinishers = false;
                decimal AddPrice = 0;
                decimal RebuyPrice = 0;
                decimal KOPrice = 0;
                List<string> luckyDoubleDeucePlayers = new List<string>();

                // Only the last 300 characters are searched for the "finished in ... place" text.
                // A summary shorter than 300 characters makes Substring throw, and the method
                // returns "".
                string[] finishers = CommonFunctions.GetBetween(Hand.Substring(Hand.Length - 300), "finished in ", " place", true).Split((new string[] { " " }), StringSplitOptions.RemoveEmptyEntries);
                List<int> finisherList = new List<int>();
                foreach (string fs in finishers)
                {
                    string finisherstring = fs;
                    int Finisher = 0;
                    // Each check cuts at the first occurrence of an ordinal suffix letter: "1st"
                    // via s, "2nd" via n, "3rd" via r, "11th" via t. Words that still fail to
                    // parse, and non-positive numbers, are dropped, so the list never holds the -1
                    // used for players still in play.
                    if (finisherstring.Contains("s"))
                        finisherstring = finisherstring.Substring(0, finisherstring.IndexOf("s"));
                    if (finisherstring.Contains("n"))
                        finisherstring = finisherstring.Substring(0, finisherstring.IndexOf("n"));
                    if (finisherstring.Contains("r"))
                        finisherstring = finisherstring.Substring(0, finisherstring.IndexOf("r"));
                    if (finisherstring.Contains("t"))
                        finisherstring = finisherstring.Substring(0, finisherstring.IndexOf("t"));
                    if (Int32.TryParse(finisherstring, out Finisher))
                        if (Finisher > 0)
                        finisherList.Add(Finisher);
                }

                // Each line has its own try, so a malformed line is skipped without losing the
                // rest. The branches are tested in order, and the first match wins.
                foreach (string s in Hand.Split("\n".ToCharArray()))
                {
                    try
                    {
                        int Finish = 0;
                        string PlayerName = "";
                        decimal Winnings = 0;
                        // The 16 is the length of "Still Playing - ". "Still Playing - Bob -
                        // $12.50 (Cashout)" gives name Bob and winnings 12.50; without "(Cashout)"
                        // the rest of the line is the name, with winnings 0.
                        if (s.StartsWith("Still Playing - "))
                        {
                            Finish = -1;
                            if (s.Contains("(Cashout)"))
                            {
                                PlayerName = s.Substring(16, s.IndexOf(" - $") - 16);
                                Winnings = decimal.Parse(CommonFunctions.GetBetween(s, " - $", " (Cashout)", false));
                            }
                            else
                            {
                                PlayerName = s.Substring(16).Trim();
                                Winnings = 0;
                            }
                            // In fields over 45 entrants, still-playing players are kept only when
                            // they have a cashout, as with unpaid finishers below.
                            if (Entries > 45 && Winnings == 0 && !finisherList.Contains(Finish))
                            {
                                continue;
                            }
                            // A name seen before gets an AlternateTourneyFinished line with this
                            // finish and a TourneyRebuys line worth BuyIn plus Entry. The lower
                            // finish is kept, e.g. an earlier 5 followed by -1 stores -1.
                            if (MATRIXWON.ContainsKey(PlayerName))
                            {
                                // winning a second time
                                DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"AlternateTourneyFinished\" Amount=\"" + Finish.ToString() + "\"/>\n");
                                DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"TourneyRebuys\" Amount=\"" + (BuyIn + Entry).ToString() + "\"/>\n");
                                if (Finish < MATRIXWON[PlayerName]) MATRIXWON[PlayerName] = Finish;
                            }
                            else
                            {
                                // winning the first time
                                MATRIXWON.Add(PlayerName, Finish);
                            }
                            // One winnings line is written per occurrence, so a repeated name gets
                            // several.
                            DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"TourneyWinnings\" Amount=\"" + Winnings.ToString("0.00") + "\"/>\n");
                        }
                        else if (s.StartsWith("Total Prize Pool:"))
                        {
                            // The amount runs from the first "$" to the next space. "$1,250.00"
                            // parses as 1250.00 because the default number style of decimal.Parse
                            // accepts thousands separators.
                            string pool = s.Substring(s.IndexOf("$") + 1).Trim();
                            if (pool.Contains(" ")) pool = pool.Substring(0, pool.IndexOf(" "));
                            PrizePool = decimal.Parse(pool);
                        }
                        else if (s.Contains(" finishers receive Entry ") || s.Contains(" finishers receive entry "))
                        {
                            try
                            {
                                // Top 5 finishers receive Entry $1.38
                                EntryFinishers = int.Parse(CommonFunctions.GetBetween(s, "Top ", " finishers receive", false));
                            }
                            catch { }
                        }
                        else if (s.Contains(" finishers receive Step ") || s.Contains(" finishers receive step "))
                        {
                            try
                            {
                                // Top 5 finishers receive Step 2 $2 600 Chips
                                EntryFinishers = int.Parse(CommonFunctions.GetBetween(s, "Top ", " finishers receive", false));
                            }
                            catch { }
                        }
                        else if (s.StartsWith("Add-On: "))
                        {
                            // The price is the text after the last "$" on the line. These prices
                            // must appear before the matching "performed" or "received" lines, or
                            // those amounts are computed with 0.
                            AddPrice = decimal.Parse(s.Substring(s.LastIndexOf("$") + 1));
                        }
                        else if (s.StartsWith("Rebuy: "))
                        {
                            RebuyPrice = decimal.Parse(s.Substring(s.LastIndexOf("$") + 1));
                        }
                        else if (s.StartsWith("Knockout Bounty: "))
                        {
                            KOPrice = decimal.Parse(s.Substring(s.LastIndexOf("$") + 1));
                        }
                        else if (s.Contains(" performed ") && s.Contains(" Add-On"))
                        {
                            // The Add-On branch is tested before the Rebuy branch, so a line
                            // naming both counts as an add-on. The count times AddPrice is written
                            // as a rebuy cost, e.g. 2 × 3.00 = 6.00.
                            PlayerName = s.Substring(0, s.IndexOf(" performed"));
                            decimal AddbackToPP = (int.Parse(CommonFunctions.GetBetween(s, " performed ", " Add-On", true)) * AddPrice);
                            DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"TourneyRebuys\" Amount=\"" + AddbackToPP.ToString() + "\"/>\n");
                        }
                        else if (s.Contains(" performed ") && s.Contains(" Rebuy"))
                        {
                            PlayerName = s.Substring(0, s.IndexOf(" performed"));
                            // The rebuy count times RebuyPrice is written as a TourneyRebuys
                            // amount.
                            decimal RebuybacksToPP = (int.Parse(CommonFunctions.GetBetween(s, " performed ", " Rebuy", true)) * RebuyPrice);
                            DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"TourneyRebuys\" Amount=\"" + RebuybacksToPP.ToString() + "\"/>\n");
                        }
                        else if (s.Contains(" received ") && s.Contains(" Knockout Bounty Award"))
                        {
                            PlayerName = s.Substring(0, s.IndexOf(" received"));
                            // The bounty count times KOPrice is written as winnings, e.g. 3 × 5.00
                            // = 15.00.
                            Winnings = (int.Parse(CommonFunctions.GetBetween(s, " received ", " Knockout Bounty Award", true)) * KOPrice);
                            DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"TourneyWinnings\" Amount=\"" + Winnings.ToString() + "\"/>\n");
                        }
                        else if (GotAllFinishers && s.Contains(": ") && int.TryParse(s.Substring(0, s.IndexOf(":")), out Finish))
                        {
                            // 1: PlayerName, The Big Little Tournament Ticket, $200 Seat Qualifier Ticket, $1,000 Seat Qualifier Ticket, Ticket Package 100
                            if (s.Contains("Entry to Tournament"))
                            {
                                // With no fixed amount, each entry winner gets an equal share of
                                // the pool, e.g. pool 100 with Top 5 gives 20.00. The name is
                                // recorded so that cash prizes met later can shrink that share.
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ", Entry", false);
                                if (LUCKYDOUBLEDEUCEDIFF == 0)
                                {
                                    Winnings = PrizePool / (decimal)EntryFinishers;
                                    luckyDoubleDeucePlayers.Add(PlayerName);
                                }
                                else
                                    Winnings = LUCKYDOUBLEDEUCEDIFF;
                            }
                            else if (s.Contains("entry to tournament"))
                            {
                                // ex. 29: PlayerName, entry to tournament
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ", entry", false);
                                // This is the lowercase form of the branch above, with the same
                                // share rule.
                                if (LUCKYDOUBLEDEUCEDIFF == 0)
                                {
                                    Winnings = PrizePool / (decimal)EntryFinishers;
                                    luckyDoubleDeucePlayers.Add(PlayerName);
                                }
                                else
                                    Winnings = LUCKYDOUBLEDEUCEDIFF;
                            }
                            else if (s.Contains("The Big Little Tournament Ticket"))
                            {
                                // 3: PlayerName, The Big Little Tournament Ticket, $1,000 Seat Qualifier Ticket
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ", The Big Little Tournament Ticket", false);
                                if (LUCKYDOUBLEDEUCEDIFF == 0)
                                {
                                    // A fixed amount applies here unless LUCKYDOUBLEDEUCEDIFF is
                                    // set.
                                    Winnings = new decimal(2.2);
                                    luckyDoubleDeucePlayers.Add(PlayerName);
                                }
                                else
                                    Winnings = LUCKYDOUBLEDEUCEDIFF;
                            }
                            else if (s.Contains(", $750,000 Guarantee Ticket"))
                            {
                                // 1: PlayerName, $750,000 Guarantee Ticket
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ", $750,000 Guarantee Ticket", false);
                                if (LUCKYDOUBLEDEUCEDIFF == 0)
                                {
                                    // A fixed amount applies here unless LUCKYDOUBLEDEUCEDIFF is
                                    // set.
                                    Winnings = new decimal(216);
                                    luckyDoubleDeucePlayers.Add(PlayerName);
                                }
                                else
                                    Winnings = LUCKYDOUBLEDEUCEDIFF;
                            }
                            else if (s.Contains(", $"))
                            {
                                // 5: PlayerName, $200 Seat Qualifier Ticket
                                // 5: PlayerName, $1,000 Seat Qualifier Ticket
                                string smallWinnings = s.Substring(s.IndexOf(", $") + 3);
                                if (smallWinnings.Contains(" ")) smallWinnings = smallWinnings.Substring(0, smallWinnings.IndexOf(" "));
                                decimal.TryParse(smallWinnings, out Winnings);
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ", $", false);
                                // Once equal shares have been written, this prize comes out of the
                                // pool and every TourneyWinnings entry whose amount text equals
                                // the old share is rewritten. For example, pool 100 and 5
                                // finishers make 20.00; a $10 prize leaves 90, so 20.00 becomes
                                // 18.00.
                                if (LUCKYDOUBLEDEUCEDIFF == 0 && PrizePool > 0 && luckyDoubleDeucePlayers.Count > 0)
                                {
                                    decimal newPrizePool = PrizePool - Winnings;
                                    DLs = DLs.Replace("Action=\"TourneyWinnings\" Amount=\"" + (PrizePool / (decimal)EntryFinishers).ToString("0.00") + "\"/>\n", "Action=\"TourneyWinnings\" Amount=\"" + (newPrizePool / (decimal)EntryFinishers).ToString("0.00") + "\"/>\n");
                                    PrizePool = newPrizePool;
                                }
                            }
                            else if (s.Contains(", Step "))
                            {
                                // 4: PlayerName, Step 5 $10,000 Seat Qualifier Ticket
                                string step = CommonFunctions.GetBetween(s, ", Step ", " ", false);
                                // The amount comes from GetStepsBuyIn for the step text, and the
                                // pool is adjusted as in the cash-prize branch.
                                Winnings = GetStepsBuyIn(step);
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ", Step", false);
                                if (LUCKYDOUBLEDEUCEDIFF == 0 && PrizePool > 0 && luckyDoubleDeucePlayers.Count > 0)
                                {
                                    decimal newPrizePool = PrizePool - Winnings;
                                    DLs = DLs.Replace("Action=\"TourneyWinnings\" Amount=\"" + (PrizePool / (decimal)EntryFinishers).ToString("0.00") + "\"/>\n", "Action=\"TourneyWinnings\" Amount=\"" + (newPrizePool / (decimal)EntryFinishers).ToString("0.00") + "\"/>\n");
                                    PrizePool = newPrizePool;
                                }
                            }
                            else if (s.Contains(", Entry ") && Hand.Contains("Full Tilt Poker Tournament Summary Step 7"))
                            {
                                // 2: PlayerName, Entry to Tournament 33026007 Step 7
                                Winnings = 12000;
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ", Entry", false);
                                if (LUCKYDOUBLEDEUCEDIFF == 0 && PrizePool > 0 && luckyDoubleDeucePlayers.Count > 0)
                                {
                                    decimal newPrizePool = PrizePool - Winnings;
                                    DLs = DLs.Replace("Action=\"TourneyWinnings\" Amount=\"" + (PrizePool / (decimal)EntryFinishers).ToString("0.00") + "\"/>\n", "Action=\"TourneyWinnings\" Amount=\"" + (newPrizePool / (decimal)EntryFinishers).ToString("0.00") + "\"/>\n");
                                    PrizePool = newPrizePool;
                                }
                            }
                            else if (s.Contains(", Daily Dollar Ticket"))
                            {
                                // 4: PlayerName, Daily Dollar Ticket Entering Main Event
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ", Daily", false);
                            }
                            else if (s.Contains(",") && s.Substring(s.IndexOf(",")).Contains(" FTP"))
                            {
                                // 2: PlayerName, 100% match up to $100 FTP
                                PlayerName = CommonFunctions.GetBetween(s, ": ", ",", false);
                            }
                            else
                                PlayerName = CommonFunctions.GetBetween(s, ": ", "", false);

                            if (Entries > 45 && Winnings == 0 && !finisherList.Contains(Finish))
                            {
                                // Winnings lines in big tournaments only include some positions, but we
                                // need to know if there's two people finishing in the same position. The
                                // finish list has the correct order, so this should be safe.
                                continue;
                            }

                            // Repeated names are handled as for still-playing players: an
                            // alternate finish, a rebuy cost, and the lowest finish kept.
                            if (MATRIXWON.ContainsKey(PlayerName))
                            {
                                // winning a second time
                                DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"AlternateTourneyFinished\" Amount=\"" + Finish.ToString() + "\"/>\n");
                                DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"TourneyRebuys\" Amount=\"" + (BuyIn + Entry).ToString() + "\"/>\n");
                                if (Finish < MATRIXWON[PlayerName]) MATRIXWON[PlayerName] = Finish;
                            }
                            else
                            {
                                // winning the first time
                                MATRIXWON.Add(PlayerName, Finish);
                            }
                            DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(PlayerName) + "\" Action=\"TourneyWinnings\" Amount=\"" + Winnings.ToString("0.00") + "\"/>\n");
                        }
                        else if (s.Contains("Tournament started:"))
                        {
                            // From here on, numbered lines are treated as finishing positions.
                            GotAllFinishers = true;
                        }
                    }
                    catch { }
                }
                // Each distinct name gets one TourneyFinished line holding the lowest finish
                // recorded, which is -1 for anyone seen still playing.
                foreach (KeyValuePair<string, int> pair in MATRIXWON)
                {
                    // output each player's best finish
                    DLs.Append("<DetailLine PlayerName=\"" + SecurityElement.Escape(pair.Key) + "\" Action=\"TourneyFinished\" Amount=\"" + pair.Value.ToString() + "\"/>\n");
                }

                // The raw detail text is written, then the hand-written DetailLines wrapper is
                // closed before the HandDetails element.
                xmlW.WriteRaw(DLs.ToString());
                xmlW.WriteRaw("</DetailLines>");
                xmlW.WriteEndElement();
                xmlW.WriteEndDocument();
                // Flushing and closing moves all buffered output into HH before it is read.
                xmlW.Flush();
                xmlW.Close();
                return HH.ToString();
            }
            catch { return ""; }
        }


    }
}
