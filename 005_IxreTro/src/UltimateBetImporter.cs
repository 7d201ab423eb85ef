/*
 * Converts one raw hand-history text into a normalized record of the hand. ProcessHand returns
 * that record as an XML string of HandDetails with DetailLine elements; ProcessHandVersion2
 * returns it as HandLine objects plus a HandDetailSection. Both first call PreProcessUBHand, which
 * cuts the raw text at the street markers ("Pre-flop:", "Flop (board", "Turn (board", "River
 * (board", "Showdown", " Summary:") and rebuilds a flat array with one event per entry. Each
 * parser then walks that array once. Per-player dictionaries of chips put in this street and this
 * hand, plus the highest street commitment, turn "raises to" totals and bare "calls" into amounts
 * actually added. Seat lines must be read before action lines, because the betting branches index
 * those dictionaries by player name. After the loop, placeholder seat 11 and stack -99 are
 * patched, missing blinds are derived, and the text sentinels "SKIP_HAND", "INVALID_GAME" and ""
 * report hands that were not converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Security;
using System.Globalization;
using System.Xml;

namespace IxreTro
{
    /// <summary>
    /// Holds only static members and no fields, so each parse keeps its state in locals and
    /// separate calls share no data; the one effect that outlives a call is the thread culture each
    /// parser sets at its start.
    /// </summary>
    public class UltimateBetImporter
    {
        /// <summary>
        /// Returns the same literal that both parsers store in HandDetails.SiteName; the parsers
        /// write the literal themselves rather than reading this property.
        /// </summary>
        public static string SiteName
        {
            get
            {
                return "Ultimate Bet";
            }
        }

        /// <summary>
        /// Fixed integer identifier returned as is; no member of this class reads it.
        /// </summary>
        public static int SiteID
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Fixed short code returned as is; no member of this class reads it.
        /// </summary>
        public static string SiteShortName
        {
            get
            {
                return "ULT";
            }
        }

        /// <summary>
        /// The same "Hand #" marker that GetGameNumber, the header branch of both parsers and the
        /// street fallbacks in PreProcessUBHand search for.
        /// </summary>
        public static string HandSplitText
        {
            get
            {
                return "Hand #";
            }
        }

        /// <summary>
        /// Returns "\n" whatever the input. This matches the text only because both parsers replace
        /// "\r\n" with "\n" before calling it, so the line splits in PreProcessUBHand see a single
        /// separator.
        /// </summary>
        private static string GetLineBreak(string TheHand)
        {
            return "\n";
        }

        /// <summary>
        /// Extracts the hand number with the same call the header branch of both parsers uses, then
        /// removes every hyphen, so a dashed number becomes one digit run and matches
        /// TheHand.GameNumber. It searches the whole hand text, so the first "Hand #" in it decides
        /// the result.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            return CommonFunctions.GetBetween(Hand, "Hand #", " ", false).Replace("-", "");
        }

        /// <summary>
        /// Turns one raw hand into a flat array with one event per entry, in the order the parsers
        /// rely on: header lines, a literal "Pre-flop:", the pre-flop actions, then for each later
        /// street its rebuilt board header followed by its actions, then the showdown or summary
        /// lines. Header lines stay split by line break, while action text is split into sentences
        /// on ". ". Each of FlopString, TurnString, RiverString and SummaryString holds the action
        /// text that ends at the marker its name mentions, so FlopString carries the pre-flop
        /// actions.
        /// </summary>
        private static string[] PreProcessUBHand(string Hand, string LineBreak)
        {
            // Set on the current thread so string searches and later parsing behave the same
            // whatever culture the caller used; the setting stays on the thread after the method
            // returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            string Part1, FlopString, TurnString, RiverString, SummaryString;

            // Everything before "Pre-flop:", that is the hand header, start time, button and seat
            // lines. IndexOf returns -1 when the marker is absent, and Substring then throws
            // ArgumentOutOfRangeException, so every hand passed in must contain "Pre-flop:".
            Part1 = Hand.Substring(0, Hand.IndexOf("Pre-flop:"));

            // An empty string means the street was not reached. After the " " padding further
            // down, it becomes the one-entry array [" "], which is exactly what the Length > 1
            // tests detect.
            FlopString = "";
            TurnString = "";
            RiverString = "";
            SummaryString = "";

            int StartIndex = 0, EndIndex = 0;

            // Each level of the nesting below cuts the text between one street marker and the
            // next. A level runs only when the previous marker was found, so a hand that ends
            // early leaves all later strings empty.
            StartIndex = Hand.IndexOf("Pre-flop:");
            EndIndex = Hand.IndexOf("Flop (board");
            if (StartIndex > 0 && EndIndex > 0)
            {
                // "Pre-flop:" is 9 characters, so +10 starts one character past the colon,
                // skipping the separator after it. The length subtracts the same 10, so the cut
                // ends just before "Flop (board".
                FlopString = Hand.Substring(StartIndex + 10, EndIndex - StartIndex - 10);
                StartIndex = Hand.IndexOf("Flop (board");
                if (StartIndex > 0)
                {
                    // Searching from 15 characters past "Flop (board" steps over the colon inside
                    // "(board:" and finds the colon that closes the header, so the flop actions
                    // start right after it. The header text itself is rebuilt later from these
                    // same positions.
                    StartIndex = Hand.IndexOf(":", StartIndex + 15);
                    EndIndex = Hand.IndexOf("Turn (board");
                    if (StartIndex > 0 && EndIndex > 0)
                    {
                        // +1 skips the closing colon; the flop actions run up to just before the
                        // turn header.
                        TurnString = Hand.Substring(StartIndex + 1, EndIndex - StartIndex - 1);
                        StartIndex = Hand.IndexOf("Turn (board");
                        if (StartIndex > 0)
                        {
                            // Same offset rule as for the flop header: start past the colon inside
                            // "(board:" and take the colon that follows the card list.
                            StartIndex = Hand.IndexOf(":", StartIndex + 15);
                            EndIndex = Hand.IndexOf("River (board");
                            if (StartIndex > 0 && EndIndex > 0)
                            {
                                RiverString = Hand.Substring(StartIndex + 1, EndIndex - StartIndex - 1);
                                StartIndex = Hand.IndexOf("River (board");
                                if (StartIndex > 0)
                                {
                                    StartIndex = Hand.IndexOf(":", StartIndex + 15);
                                    // Only this search starts at StartIndex, so an earlier
                                    // "Showdown" in the text cannot end the river actions before
                                    // they begin.
                                    EndIndex = Hand.IndexOf("Showdown", StartIndex);
                                    if (StartIndex > 0 && EndIndex > 0)
                                    {
                                        // With a showdown, the river actions run up to the
                                        // "Showdown" marker, which is also where the showdown
                                        // split further down begins.
                                        SummaryString = Hand.Substring(StartIndex + 1, EndIndex - StartIndex - 1);

                                    }
                                    else if (StartIndex > 0 && EndIndex < 0)
                                    {
                                        // No showdown: the river actions run to the next "Hand #"
                                        // after the river header. That occurrence must exist, or
                                        // the negative length makes Substring throw.
                                        EndIndex = Hand.IndexOf("Hand #", StartIndex);
                                        SummaryString = Hand.Substring(StartIndex + 1, EndIndex - StartIndex - 1);
                                    }

                                }
                            }
                            else if (StartIndex > 0 && EndIndex < 0)
                            {
                                // Same fallback one street earlier: with a turn header but no
                                // river header, the turn actions run to the next "Hand #".
                                EndIndex = Hand.IndexOf("Hand #", StartIndex);
                                RiverString = Hand.Substring(StartIndex + 1, EndIndex - StartIndex - 1);
                            }
                        }
                    }
                    else if (StartIndex > 0 && EndIndex < 0)
                    {
                        // Flop reached but no turn header: the flop actions end at the next "Hand
                        // #".
                        EndIndex = Hand.IndexOf("Hand #", StartIndex);
                        TurnString = Hand.Substring(StartIndex + 1, EndIndex - StartIndex - 1);
                    }
                }
            }
            else if (StartIndex > 0 && EndIndex < 0)
            {
                // Hand over before the flop: the pre-flop actions end at the next "Hand #", again
                // skipping the 10 characters of "Pre-flop:" plus its separator.
                EndIndex = Hand.IndexOf("Hand #", StartIndex);
                FlopString = Hand.Substring(StartIndex + 10, EndIndex - StartIndex - 10);
            }


            // Header lines keep their line structure, and RemoveEmptyEntries drops blank lines so
            // each entry holds text.
            string[] Part1SplitUp = Part1.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);
            // Action text is flattened: newlines become spaces and the text is cut at ". ", one
            // sentence per action. The appended space lets the last sentence end in ". " too; "A
            // calls.\nB folds." becomes "A calls. B folds. " and splits into "A calls" and "B
            // folds". Whitespace left between sentences survives as an entry that StripSpace later
            // turns into "", which no parser branch matches.
            string[] FlopSplitUp = (FlopString + " ").Replace("\n", " ").Split(new string[] { ". " }, StringSplitOptions.RemoveEmptyEntries);
            string[] TurnSplitUp = (TurnString + " ").Replace("\n", " ").Split(new string[] { ". " }, StringSplitOptions.RemoveEmptyEntries);
            string[] RiverSplitUp = (RiverString + " ").Replace("\n", " ").Split(new string[] { ". " }, StringSplitOptions.RemoveEmptyEntries);
            string[] SummarySplitUp = (SummaryString + " ").Replace("\n", " ").Split(new string[] { ". " }, StringSplitOptions.RemoveEmptyEntries);
            string[] ShowdownSplitUp;

            // first split out by line break
            // then get the stuff delimited by period

            if (Hand.Contains("Showdown:"))
            {
                // Showdown and summary lines are split by line break only, so each keeps its
                // trailing period and the parsers strip it themselves. Without "Showdown:", the
                // lines start at " Summary:" instead.
                ShowdownSplitUp = Hand.Substring(Hand.IndexOf("Showdown:")).Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                ShowdownSplitUp = Hand.Substring(Hand.IndexOf(" Summary:")).Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);
            }


            // Array size is every split entry, plus one for the literal "Pre-flop:" line. Example:
            // 5 header lines, 4 pre-flop actions, 3 flop actions, [" "] for the unplayed turn and
            // river, and 6 summary lines give 5+4+3+1+1+6+1 = 21; the flop header added below
            // makes 22.
            int TotalHandLength = Part1SplitUp.Length + FlopSplitUp.Length + TurnSplitUp.Length + RiverSplitUp.Length + SummarySplitUp.Length + ShowdownSplitUp.Length + 1;
            
            // One extra slot for each board header that will be written. A street with actions has
            // a first entry longer than 1 character, while an unplayed street is just [" "] of
            // length 1. These three tests must match the three insert conditions below exactly, or
            // the array is too short or ends in unwritten null slots.
            if (TurnSplitUp.Length>0 && TurnSplitUp[0].Length>1) TotalHandLength++;
            if (RiverSplitUp.Length>0 && RiverSplitUp[0].Length > 1) TotalHandLength++;
            if (SummarySplitUp.Length > 0 && SummarySplitUp[0].Length > 1) TotalHandLength++;

            string[] HandLines = new string[TotalHandLength];

            int HandLinesIndex = 0;

            foreach (string TempLine in Part1SplitUp)
            {
                // Header lines get a single Replace pass, so a run of two or three spaces becomes
                // one or two. Action lines use StripSpace instead, which collapses a run of any
                // length.
                HandLines[HandLinesIndex] = TempLine.Trim().Replace("  ", " ");
                HandLinesIndex++;
            }
            // Literal marker standing in for the text cut off at "Pre-flop:". No parser branch
            // matches it: it has no ": " and none of the action phrases.
            HandLines[HandLinesIndex] = "Pre-flop:";
            HandLinesIndex++;

            // Pre-flop actions come straight after the marker, so blinds and first-round bets are
            // read before any board header resets the street totals.
            foreach (string TempLine in FlopSplitUp)
            {
                HandLines[HandLinesIndex] = StripSpace(TempLine);
                HandLinesIndex++;
            }
            // Writes the flop header ahead of the flop actions, rebuilt from the raw hand from
            // "Flop (board" up to, not including, the colon that closes it, for example "Flop
            // (board: Ah Kd 2c)". The parsers read the board cards from this line, and it is
            // written only when flop actions exist.
            if (TurnSplitUp.Length > 0 && TurnSplitUp[0].Length > 1)
            {
                StartIndex = Hand.IndexOf("Flop (board");
                EndIndex = Hand.IndexOf(":", StartIndex + 15);
                HandLines[HandLinesIndex] = Hand.Substring(StartIndex, EndIndex - StartIndex);
                HandLinesIndex++;
            }

            // The flop actions follow their header, so the parser resets street totals before
            // reading them.
            foreach (string TempLine in TurnSplitUp)
            {
                HandLines[HandLinesIndex] = StripSpace(TempLine);
                HandLinesIndex++;
            }
            // Turn header in the same form, written only when turn actions exist. Its fixed layout
            // is what lets the parsers take the fourth card at offset 22.
            if (RiverSplitUp.Length > 0 && RiverSplitUp[0].Length > 1)
            {
                StartIndex = Hand.IndexOf("Turn (board");
                EndIndex = Hand.IndexOf(":", StartIndex + 15);
                HandLines[HandLinesIndex] = Hand.Substring(StartIndex, EndIndex - StartIndex);
                HandLinesIndex++;
            }

            // The turn actions follow the turn header.
            foreach (string TempLine in RiverSplitUp)
            {
                HandLines[HandLinesIndex] = StripSpace(TempLine);
                HandLinesIndex++;
            }
            // River header, written only when river actions exist, with the fifth card at offset
            // 26.
            if (SummarySplitUp.Length > 0 && SummarySplitUp[0].Length > 1)
            {
                StartIndex = Hand.IndexOf("River (board");
                EndIndex = Hand.IndexOf(":", StartIndex + 15);
                HandLines[HandLinesIndex] = Hand.Substring(StartIndex, EndIndex - StartIndex);
                HandLinesIndex++;
            }

            // River actions, the last betting round, come before the showdown and summary lines.
            foreach (string TempLine in SummarySplitUp)
            {
                HandLines[HandLinesIndex] = StripSpace(TempLine);
                HandLinesIndex++;
            }

            // Showdown or summary lines go last, so the parsers pass "Showdown:" and "Summary:"
            // only after all betting.
            foreach (string TempLine in ShowdownSplitUp)
            {
                HandLines[HandLinesIndex] = StripSpace(TempLine);
                HandLinesIndex++;
            }
            

            // Every slot has been written as long as the size tests above agree with the insert
            // tests.
            return HandLines;

        }

        /// <summary>
        /// Collapses every run of spaces to one and trims both ends; "  Bob   calls  " becomes "Bob
        /// calls". Only the space character is collapsed inside the text, while the final Trim also
        /// removes tabs and newlines at the ends.
        /// </summary>
        private static string StripSpace(string Original)
        {
            StringBuilder sb = new StringBuilder();

            bool LastCharWasSpace = false;

            foreach (char c in Original.ToCharArray())
            {
                if (c == ' ')
                {
                    if (!LastCharWasSpace)
                    {
                        sb.Append(" ");
                        LastCharWasSpace = true;
                    }
                }
                else
                {
                    sb.Append(c.ToString());
                    LastCharWasSpace = false;
                }
            }

            return sb.ToString().Trim();
        }

        /// <summary>
        /// SecurityElement.Escape replaces &lt;, &gt;, &amp;, " and ' with XML entities.
        /// ProcessHand builds DetailLine markup as plain text and writes it with WriteRaw, which
        /// does no escaping, so every name and card string goes through here first.
        /// </summary>
        private static string EscapeAttribute(string Value)
        {
            return SecurityElement.Escape(Value);
        }

        /// <summary>
        /// Parses one raw hand into an XML string: a HandDetails element whose attributes carry
        /// game, blinds, date, table and button, with the DetailLine element for each event between
        /// DetailLines tags. Returns "SKIP_HAND" when the text has no "Summary:", "INVALID_GAME"
        /// when the header names no known game, and "" when the hand is flagged as an error or the
        /// XML write fails. The call, raise, bet, all-in, returned, showdown and date branches
        /// parse outside any try, so a malformed line there throws out of the method.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            // Fixes decimal.Parse and decimal.ToString to "." as the decimal separator, so amounts
            // such as "1.50" parse and are written back the same way whatever the caller's
            // culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // DetailLine elements accumulate here as text in event order; seat and stack
            // placeholders are patched by text replacement after the loop.
            StringBuilder sbDetailLines = new StringBuilder();

            HandDetails TheHand = new HandDetails();
            TheHand.SiteName = "Ultimate Bet";

            // Only " wins " lines after the "Summary:" line count as winnings, so earlier lines
            // that mention winning are not read as payouts.
            bool IsSummarySection = false;
            // Set on the exact "Showdown:" line; it gates the " shows " and "(... has" branches.
            bool IsShowdownSection = false;
            // Ensures a single DealingDownCards element, however many hidden-card lines appear.
            bool IsDealingSection = false;

            // Keyed by the 1-based seat number. Key 11 holds a player known only from a blind
            // post, whose real seat is assigned after the loop.
            Dictionary<int, PlayerSeat> PlayerSeats = new Dictionary<int, PlayerSeat>();


            // key is player name; amount is total that player has put in this hand so far
            Dictionary<string, decimal> PlayerPutInTotalThisHand = new Dictionary<string, decimal>();
            // key is player name; amount is how much that player put in this street
            Dictionary<string, decimal> PlayerPutInThisStreet = new Dictionary<string, decimal>();
            // key is player name; amount is starting player stack size
            Dictionary<string, decimal> PlayerStartingStackSize = new Dictionary<string, decimal>();

            // Line endings are normalised before splitting, so the single "\n" separator from
            // GetLineBreak also covers Windows text.
            Hand = Hand.Replace("\r\n", "\n");

            string LineBreak = GetLineBreak(Hand);
            // The largest amount any player has committed on the current street; a call adds the
            // difference between this and the caller's own street total. It is reset at each board
            // header.
            decimal HighestPutInThisStreet = 0;

            // Hands without a summary are passed over before any parsing, since the line split in
            // PreProcessUBHand falls back to the summary text.
            if (!Hand.Contains("Summary:"))
            {
                return "SKIP_HAND";
            }

            string[] HandLines = PreProcessUBHand(Hand, LineBreak);

            // Always true here, tournament hands included; IsTourney is decided separately from
            // the header.
            TheHand.IsRealMoney = true;

            // The first test is a separate if, so a hole-card line can also enter the else-if
            // chain. Within the chain the first matching test wins, so the order matters; the
            // dead-blind form of "posts out of turn" must stay above the plain one.
            for (int LineIndex = 0; LineIndex < HandLines.Length; LineIndex++)
            {
                string Line = HandLines[LineIndex];

                if (Line.IndexOf(": ") > 0)
                {
                    try
                    {
                        // A line "Name: cards" counts only when Name is already registered from a
                        // seat line, so seat lines must come earlier in the array. Five characters
                        // are two cards ("Ah Kd") and eleven are four ("Ah Kd Qs Jc"); these
                        // become HeroCards with spaces removed. Masked cards such as "-- --", and
                        // any other length, only trigger the one DealingDownCards element, and any
                        // exception is swallowed.
                        if (PlayerStartingStackSize.ContainsKey(Line.Substring(0, Line.IndexOf(": "))))
                        {
                            // this is probably a shown hole card line

                            string PlayerName = Line.Substring(0, Line.IndexOf(": "));
                            string HoleCards = Line.Substring(Line.IndexOf(": ") + 2);

                            if (HoleCards != "-- --" && HoleCards != "-- -- -- --" && (HoleCards.Length == 5 || HoleCards.Length == 11))
                            {
                                HoleCards = HoleCards.Replace(" ", "");

                                sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"HeroCards\" Cards=\"" + EscapeAttribute(HoleCards) + "\" />\n");
                            }
                            else
                            {
                                if (!IsDealingSection) sbDetailLines.Append("<DetailLine Action=\"DealingDownCards\" />\n");
                                IsDealingSection = true;
                            }                            
                        }
                    }
                    catch { }
                }

                // The seat number gets +1, as the seat lines do, so ButtonSeat and the seat
                // numbers share one numbering.
                if (Line.Contains("The button is at seat"))
                {
                    TheHand.ButtonSeat = int.Parse(CommonFunctions.GetBetween(Line, "The button is at seat", ".", true)) + 1;
                    // If anyone posts out of turn after this point, each such poster not yet
                    // registered is added now with placeholder seat 11 and stack -99. That lets
                    // the posting branches below index the dictionaries by name. The -99 is
                    // replaced by 100 big blinds once the big blind is known.
                    if (Hand.Substring(Hand.IndexOf("button is at seat")).Contains("posts out of turn"))
                    {
                        foreach (string Line2 in HandLines)
                        {
                            if (Line2.Contains("posts out of turn"))
                            {
                                // they spot to the left of the big blind
                                string s = Line2.Substring(0, Line2.IndexOf(" posts out of turn"));

                                if (!PlayerStartingStackSize.ContainsKey(s))
                                {
                                    int SeatNumber = 11;
                                    decimal StackSize = -99;

                                    // Written with both placeholders; the seat number and the
                                    // stack are patched in the text after the loop.
                                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(s) + "\" Action=\"Seat\" SeatNumber=\"" + SeatNumber.ToString() + "\" StackSize=\"" + StackSize.ToString() + "\"/>\n");

                                    PlayerSeat ps = new PlayerSeat();
                                    ps.PlayerName = s;
                                    ps.StackSize = StackSize;
                                    ps.SeatNumber = SeatNumber;
                                    PlayerSeats.Add(SeatNumber, ps);
                                    PlayerStartingStackSize.Add(s, ps.StackSize);

                                    PlayerPutInTotalThisHand.Add(s, 0);
                                    PlayerPutInThisStreet.Add(s, 0);
                                }

                            }
                        }
                    }
                }
                else if (Line.Contains("Hand #") && !Line.Contains("Summary"))
                {
                    try
                    {
                        // Hyphens are dropped as in GetGameNumber; the table name is taken from
                        // between " at " and " (" and passed through FixTableName.
                        TheHand.GameNumber = CommonFunctions.GetBetween(Line, "Hand #", " ", false).Replace("-", "");
                        TheHand.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(Line, " at ", " (", false));



                        // Treated as a tournament when no "$" appears anywhere in the hand, or
                        // when the text names a no-limit tournament hold'em game.
                        if (!Hand.Contains("$") || Hand.Contains("No Limit tournament Hold'em"))
                            TheHand.IsTourney = true;

                        // Order matters: specific names are tested before the bare "Hold'em" and
                        // "Omaha", which then mean fixed limit. "Omaha 8" maps to OmahaHiLo with
                        // the PLHoldem type. Any other header returns "INVALID_GAME" at once,
                        // discarding everything parsed so far.
                        if (Line.Contains("No Limit Hold'em")) { TheHand.ThePokerGame = PokerGame.TexasHoldem; TheHand.ThePokerGameType = PokerGameType.NLHoldem; }
                        else if (Line.Contains("Pot Limit Hold'em")) { TheHand.ThePokerGame = PokerGame.TexasHoldem; TheHand.ThePokerGameType = PokerGameType.PLHoldem; }
                        else if (Line.Contains("Hold'em")) { TheHand.ThePokerGame = PokerGame.TexasHoldem; TheHand.ThePokerGameType = PokerGameType.LIMHoldem; }
                        else if (Line.Contains("Omaha 8")) { TheHand.ThePokerGame = PokerGame.OmahaHiLo; TheHand.ThePokerGameType = PokerGameType.PLHoldem; }
                        else if (Line.Contains("No Limit Omaha")) { TheHand.ThePokerGame = PokerGame.Omaha; TheHand.ThePokerGameType = PokerGameType.NLHoldem; }
                        else if (Line.Contains("Pot Limit Omaha")) { TheHand.ThePokerGame = PokerGame.Omaha; TheHand.ThePokerGameType = PokerGameType.PLHoldem; }
                        else if (Line.Contains("Omaha")) { TheHand.ThePokerGame = PokerGame.Omaha; TheHand.ThePokerGameType = PokerGameType.LIMHoldem; }
                        else return "INVALID_GAME";
                    }
                    catch
                    {
                        // A failed header parse only flags the hand, so the loop goes on and the
                        // method returns "" at the end.
                        TheHand.IsError = true;
                    }
                }
                else if (Line.StartsWith("Started at "))
                {
                    // "Started at " is 11 characters, and the rest is the date and time. This call
                    // is outside any try, so an unreadable date throws out of the method.
                    string DateString = Line.Substring(11);
                    TheHand.HandDate = GetStartDateFromUBString(DateString);
                }
                else if (Line == "Showdown:")
                {
                    // An exact match works because showdown lines were passed through StripSpace.
                    IsShowdownSection = true;
                }
                else if (Line.Contains("Summary:"))
                {
                    IsSummarySection = true;
                }
                else if (IsSummarySection && Line.Contains(" wins "))
                {
                    // Any parse failure in this branch drops the Wins element silently.
                    try
                    {
                        // Removing the pot wording leaves the amount right after " wins ".
                        Line = Line.Replace(" the main pot", "").Replace(" the side pot", "");

                        string PlayerName = Line.Substring(0, Line.IndexOf(" wins "));
                        string AmountString = "";

                        if (Line.Contains("wins side pot #"))
                        {
                            // " side pot #" is 11 characters, and +13 also skips two more, for
                            // example a one-digit pot number and its space. So "Bob wins side pot
                            // #1 $4.50 with a pair" leaves "$4.50 with a pair", and the amount up
                            // to the next space is 4.50.
                            string SidePotDump = Line.Substring(Line.IndexOf(" side pot #") + 13);
                            AmountString = SidePotDump.Substring(0, SidePotDump.IndexOf(" ")).Replace("$", "").Replace(",", "");
                        }
                        else if (Line.IndexOf(" ", Line.LastIndexOf("wins ") + 5) > 0)
                            AmountString = CommonFunctions.GetBetween(Line, " wins ", " ", true).Replace("$", "").Replace(",", "");
                        else
                        {
                            AmountString = CommonFunctions.GetBetween(Line, " wins ", "", true).Replace("$", "").Replace(",", "");
                            if (AmountString.EndsWith(".")) AmountString = AmountString.Remove(AmountString.Length - 1, 1);
                        }

                        decimal AmountOfPot = decimal.Parse(AmountString);

                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Wins\" Amount=\"" + AmountOfPot.ToString() + "\"/>\n");
                    }
                    catch { }
                }

                ////////////// Showdown /////////////////
                
                else if (Line.Contains(" opts to show "))
                {
                    // Accepted in any section. Spaces, commas and periods are removed, so "Ah,
                    // Kd." becomes "AhKd".
                    string PlayerName = Line.Substring(0, Line.IndexOf(" opts to show "));
                    string Cards = CommonFunctions.GetBetween(Line, " opts to show ", "", true).Replace(" ", "").Replace(",", "").Replace(".","");

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Shows\" Cards=\"" + EscapeAttribute(Cards) + "\"/>\n");
                }
                else if (IsShowdownSection && Line.Contains(" shows "))
                {
                    // The cards are the text between " shows " and the first period after it, with
                    // spaces and commas removed.
                    string PlayerName = Line.Substring(0, Line.IndexOf(" shows "));
                    string Cards = CommonFunctions.GetBetween(Line, " shows ", ".", true).Replace(" ", "").Replace(",", "");

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Shows\" Cards=\"" + EscapeAttribute(Cards) + "\"/>\n");
                }
                else if (IsShowdownSection && Line.Contains(" has ") && Line.StartsWith("("))
                {
                    // Lines of the form "(Name has cards." are recorded as Mucks; the name comes
                    // from between the opening parenthesis and " has".
                    string PlayerName = CommonFunctions.GetBetween(Line, "(", " has", false);
                    string Cards = CommonFunctions.GetBetween(Line, " has ", ".", true).Replace(" ", "").Replace(",", "");

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Mucks\" Cards=\"" + EscapeAttribute(Cards) + "\"/>\n");
                }

                ////////////// Showdown /////////////////

                else if (Line.Contains("is at seat"))
                {
                    try
                    {
                        // Example: "Bob is at seat 0 with $150.25." gives seat 1 and stack 150.25.
                        // From the text after "with ", "$" and " (sitting out)" are removed and
                        // the last character, the closing period, is cut off.
                        string PlayerName = Line.Substring(0, Line.IndexOf(" is at"));
                        int SeatNumber = int.Parse(CommonFunctions.GetBetween(Line, "is at seat ", " ", false)) + 1;

                        string StackSizeString = CommonFunctions.GetBetween(Line, "with ", "", true).Replace("$", "").Replace(" (sitting out)", "");
                        StackSizeString = StackSizeString.Remove(StackSizeString.Length - 1, 1);

                        decimal StackSize = decimal.Parse(StackSizeString);

                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Seat\" SeatNumber=\"" + SeatNumber.ToString() + "\" StackSize=\"" + StackSize.ToString() + "\"/>\n");

                        PlayerSeat ps = new PlayerSeat();
                        ps.PlayerName = PlayerName;
                        ps.StackSize = StackSize;
                        ps.SeatNumber = SeatNumber;
                        // Dictionary Add throws on a repeated seat or name; the catch then ends
                        // this line's handling, but the Seat element above is already written.
                        PlayerSeats.Add(SeatNumber, ps);
                        PlayerStartingStackSize.Add(PlayerName, ps.StackSize);

                        // Every registered player starts at zero in both running totals, so the
                        // betting branches can read them without checking.
                        PlayerPutInTotalThisHand.Add(PlayerName, 0);
                        PlayerPutInThisStreet.Add(PlayerName, 0);
                    }
                    catch { }
                }
                else if (Line.StartsWith("Flop (board"))
                {
                    // A new street starts: the highest bet and every player's street total go back
                    // to zero, while hand totals keep growing.
                    HighestPutInThisStreet = 0;
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);

                    // Board cards between ": " and ")" with spaces removed; "Flop (board: Ah Kd
                    // 2c)" gives "AhKd2c".
                    string s = CommonFunctions.GetBetween(Line, ": ", ")", true).Replace(" ", "");
                    sbDetailLines.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + EscapeAttribute(s) + "\" />\n");
                    
                }
                else if (Line.StartsWith("Turn (board"))
                {
                    HighestPutInThisStreet = 0;
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);

                    // Fixed offset into the rebuilt header. In "Turn (board: Ah Kd 2c Qs)" the
                    // cards start at index 13 and repeat every 3 characters, so index 22 is the
                    // fourth card, "Qs".
                    string s = Line.Substring(22, 2);
                    sbDetailLines.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeAttribute(s) + "\" />\n");
                    
                }
                else if (Line.StartsWith("River (board"))
                {
                    HighestPutInThisStreet = 0;
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                  
                    // The "River (board: " prefix is one character longer, so the cards start at
                    // 14 and the fifth card sits at 14 + 4 × 3 = 26.
                    string s = Line.Substring(26, 2);
                    sbDetailLines.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeAttribute(s) + "\" />\n");

                }
                else if (Line.Trim().EndsWith(" folds") || Line.EndsWith(" folds."))
                {
                    // The name is everything before the first " folds"; a fold changes no amounts.
                    string PlayerName = Line.Substring(0, Line.IndexOf(" folds"));
                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Folds\" />\n");
                }
                else if (Line.EndsWith(" calls") || Line.EndsWith(" calls."))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" calls"));
                    // The call size comes from the running totals, not from the line. With a big
                    // blind of 2 the highest total is 2, so a small blind of 1 calling adds 1;
                    // after a raise to 6 the big blind's call adds 4. The name must be registered,
                    // since this lookup is outside any try.
                    decimal AmountCalled = HighestPutInThisStreet - PlayerPutInThisStreet[PlayerName];

                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + AmountCalled;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + AmountCalled;

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Calls\" Amount=\"" + AmountCalled.ToString() + "\"/>\n");
                }
                else if (Line.EndsWith(" checks") || Line.EndsWith(" checks."))
                {
                    // A check records no amount and leaves the totals as they are.
                    string PlayerName = Line.Substring(0, Line.IndexOf(" checks"));

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Checks\"/>\n");
                }
                else if (Line.Contains(" raises to $") || Line.Contains(" raises to "))
                {
                    // Lines without "$", as with chip amounts, get one inserted so a single marker
                    // serves both forms; the "$" is stripped again before parsing.
                    if (!Line.Contains(" raises to $")) Line = Line.Replace(" raises to ", " raises to $");

                    string PlayerName = Line.Substring(0, Line.IndexOf(" raises to $"));
                    string AmountRaised = CommonFunctions.GetBetween(Line, " raises to $", "", false).Replace("$", "");

                    // The line states the street total reached, so the chips added are that total
                    // minus what the player already had in this street. A big blind of 2 raising
                    // to 8 adds 6, and the highest street total becomes 8.
                    decimal AmountAddedToPotRaisingPart = decimal.Parse(AmountRaised) - PlayerPutInThisStreet[PlayerName];
                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + AmountAddedToPotRaisingPart;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + AmountAddedToPotRaisingPart;

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Raises\" Amount=\"" + AmountAddedToPotRaisingPart.ToString() + "\"/>\n");

                    if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                        HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                }
                else if (Line.Contains(" re-raises to $") || Line.Contains(" re-raises to "))
                {
                    // Same handling as a raise: the figure is a "to" total and only the difference
                    // is recorded.
                    if (!Line.Contains(" re-raises to $")) Line = Line.Replace(" re-raises to ", " re-raises to $");

                    string PlayerName = Line.Substring(0, Line.IndexOf(" re-raises to $"));
                    string AmountRaised = CommonFunctions.GetBetween(Line, " re-raises to $", "", false).Replace("$", "");

                    decimal AmountAddedToPotRaisingPart = decimal.Parse(AmountRaised) - PlayerPutInThisStreet[PlayerName];
                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + AmountAddedToPotRaisingPart;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + AmountAddedToPotRaisingPart;

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Raises\" Amount=\"" + AmountAddedToPotRaisingPart.ToString() + "\"/>\n");

                    if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                        HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                }
                else if (Line.Contains(" bets $") || Line.Contains(" bets "))
                {
                    // A bet states the chips added directly, so it goes into both totals
                    // unchanged.
                    string PlayerName = Line.Substring(0, Line.IndexOf(" bets "));
                    decimal BetAmount = decimal.Parse(CommonFunctions.GetBetween(Line, " bets ", "", false).Replace("$", ""));

                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + BetAmount;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + BetAmount;

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Bets\" Amount=\"" + BetAmount.ToString() + "\"/>\n");

                    if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                        HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                }
                else if (Line.Contains(" goes all-in for "))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" goes all-in for "));
                    // The all-in figure is read as the player's street total, so the chips added
                    // are that figure minus the player's street total so far.
                    decimal AmountAddedToPot = decimal.Parse(CommonFunctions.GetBetween(Line, " goes all-in for ", "", true).Replace("$", "")) - PlayerPutInThisStreet[PlayerName];
                    decimal HighestPutIn = 0;
                    // The highest street total is found by scanning every player before this
                    // player's own entry is updated.
                    foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisStreet)
                    {
                        if (kvp.Value > HighestPutIn) HighestPutIn = kvp.Value;
                    }
                    // The label depends on that scan: nobody in yet gives Bets, a highest total at
                    // or above the player's new total gives Calls, and anything else gives Raises.
                    // Example: highest 10, player has 2 in and goes all-in for 8, so 6 is added, 8
                    // ≤ 10, and it is recorded as a call of 6.
                    if (HighestPutIn == 0) sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Bets\" Amount=\"" + AmountAddedToPot.ToString() + "\"/>\n");
                    else if (HighestPutIn >= AmountAddedToPot + PlayerPutInThisStreet[PlayerName]) sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Calls\" Amount=\"" + AmountAddedToPot.ToString() + "\"/>\n");
                    else sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Raises\" Amount=\"" + AmountAddedToPot.ToString() + "\"/>\n");

                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + AmountAddedToPot;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + AmountAddedToPot;

                    if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                        HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                }
                else if (Line.Contains(" is returned "))
                {
                    // The returned amount is only reported; the put-in totals are not reduced.
                    string PlayerName = Line.Substring(0, Line.IndexOf(" is returned"));
                    decimal AmountReturned = decimal.Parse(CommonFunctions.GetBetween(Line, " is returned ", "", true).Replace("$", "").Replace(",", "").Replace(" (uncalled)", ""));

                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Returned\" Amount=\"" + AmountReturned.ToString() + "\"/>\n");
                }
                else if (Line.Contains("posts out of turn") && Line.Contains("dead blind)"))
                {
                    // AutoMuck — smalL blind only (If the SB doesn't have enough money to pay the BB) 
                    try
                    {
                        // Two forms reach here: "for $X ($Y dead blind)", a live amount X with a
                        // dead amount Y, and "for $Y (dead blind)" with only a dead part. The
                        // amount before "(" is read first, with a trailing period removed.
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts out of turn"));
                        string BBDollarAmountString = CommonFunctions.GetBetween(Line, "of turn for ", "(", true).Replace("$", "");
                        if (BBDollarAmountString.EndsWith(".")) BBDollarAmountString = BBDollarAmountString.Remove(BBDollarAmountString.Length - 1, 1);
                        decimal BBDollarAmount = decimal.Parse(BBDollarAmountString);
                        decimal SBDollarAmount;

                        if (Line.Contains(" dead blind)"))
                        {
                            string SBDollarAmountString = CommonFunctions.GetBetween(Line, "(", " dead", true).Replace("$", "");
                            SBDollarAmount = decimal.Parse(SBDollarAmountString);
                            // These amounts set the hand's blinds only when their sum differs from
                            // the player's whole starting stack. In that case, -99 placeholder
                            // stacks become 100 big blinds.
                            if (BBDollarAmount + SBDollarAmount != PlayerStartingStackSize[PlayerName])
                            {
                                TheHand.SmallBlindAmount = SBDollarAmount;
                                TheHand.BigBlindAmount = BBDollarAmount;
                                UpdateNegativeStack(TheHand.BigBlindAmount, PlayerSeats);
                            }
                        }
                        else if (Line.Contains("(dead blind)"))
                        {
                            // Only a dead amount is present: it becomes the small blind, and the
                            // live part, forced to 0, becomes twice that amount when it differs
                            // from the stack. Example: a $1 dead blind gives a live part of 2, so
                            // the events are PostedBlind 2 and PostedDead 1, the street total
                            // grows by 2 and the hand total by 3.
                            string SBDollarAmountString = CommonFunctions.GetBetween(Line, "turn for ", " (", true).Replace("$", "");
                            SBDollarAmount = decimal.Parse(SBDollarAmountString);
                            BBDollarAmount = 0;
                            if (BBDollarAmount + SBDollarAmount != PlayerStartingStackSize[PlayerName])
                            {
                                TheHand.SmallBlindAmount = SBDollarAmount;
                                if (BBDollarAmount == 0)
                                {
                                    BBDollarAmount = SBDollarAmount * 2;
                                }
                                else
                                {
                                    TheHand.BigBlindAmount = BBDollarAmount;
                                    UpdateNegativeStack(TheHand.BigBlindAmount, PlayerSeats);
                                }
                            }
                        }
                        else
                        {
                            SBDollarAmount = 0;
                        }




                        // Only the live blind counts toward the street, so later calls are
                        // measured against it; the dead part goes into the hand total alone.
                        PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + BBDollarAmount;
                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + (BBDollarAmount + SBDollarAmount);

                        if (BBDollarAmount > 0)
                            sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"PostedBlind\" Amount=\"" + BBDollarAmount.ToString() + "\"/>\n");

                        if (SBDollarAmount > 0)
                            sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"PostedDead\" Amount=\"" + SBDollarAmount.ToString() + "\"/>\n");

                        if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                            HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                    }
                    catch { }
                }
                else if (Line.Contains("posts out of turn"))
                {
                    // the dealer button moved one spot to the right and  this is the player left of a full blind (no auto muck)
                    try
                    {
                        // A single amount, read to the end of the line with a trailing period
                        // removed. Unless it equals the player's whole starting stack, it is taken
                        // as the big blind and placeholder stacks are filled from it.
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts out of turn"));
                        string DollarAmountString = CommonFunctions.GetBetween(Line, "posts out of turn for ", "", true).Replace("$", "");
                        if (DollarAmountString.EndsWith(".")) DollarAmountString = DollarAmountString.Remove(DollarAmountString.Length - 1, 1);
                        decimal DollarAmount = decimal.Parse(DollarAmountString);

                        if (DollarAmount != PlayerStartingStackSize[PlayerName])
                        {
                            TheHand.BigBlindAmount = DollarAmount;
                            UpdateNegativeStack(TheHand.BigBlindAmount, PlayerSeats);
                        }


                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + DollarAmount;
                        PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + DollarAmount;


                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"PostedBlind\" Amount=\"" + DollarAmount.ToString() + "\"/>\n");

                        if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                            HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                    }
                    catch { }
                }
                else if (Line.Contains("posts ante "))
                {
                    try
                    {
                        // The ante is read from between the parentheses, and TheHand.Ante keeps
                        // the largest one seen. Antes go into the hand total but not the street
                        // total, so they do not reduce a later call.
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts ante "));
                        string DollarAmountString = CommonFunctions.GetBetween(Line, "(", ")", true).Replace("$", "");
                        if (DollarAmountString.EndsWith(".")) DollarAmountString = DollarAmountString.Remove(DollarAmountString.Length - 1, 1);
                        decimal DollarAmount = decimal.Parse(DollarAmountString);
                        if (DollarAmount > TheHand.Ante) TheHand.Ante = DollarAmount;
                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + DollarAmount;
                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"PostedAnte\" Amount=\"" + DollarAmount.ToString() + "\"/>\n");
                    }
                    catch { }
                }
                else if (Line.Contains("posts the small blind "))
                {
                    try
                    {
                        // The amount follows " blind of", with a trailing period removed. A small
                        // blind equal to the player's whole stack is not taken as the table's
                        // small blind, which is then derived from the big blind after the loop.
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts the small blind "));
                        string SmallBlindAmountString = CommonFunctions.GetBetween(Line, " blind of", "", true).Replace("$", "");
                        if (SmallBlindAmountString.EndsWith(".")) SmallBlindAmountString = SmallBlindAmountString.Remove(SmallBlindAmountString.Length - 1, 1);
                        decimal SmallBlindAmount = decimal.Parse(SmallBlindAmountString);

                        if (SmallBlindAmount != PlayerStartingStackSize[PlayerName])
                            TheHand.SmallBlindAmount = SmallBlindAmount;


                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + SmallBlindAmount;
                        PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + SmallBlindAmount;


                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"PostedSB\" Amount=\"" + SmallBlindAmount.ToString() + "\"/>\n");

                        if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                            HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                    }
                    catch { }
                }
                else if (Line.Contains("posts the big blind "))
                {
                    try
                    {
                        // ", goes all-in" is removed after the trailing period, so "of $2, goes
                        // all-in." parses as 2.
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts the big blind "));
                        string BigBlindAmountString = CommonFunctions.GetBetween(Line, " blind of", "", true).Replace("$", "");
                        if (BigBlindAmountString.EndsWith(".")) BigBlindAmountString = BigBlindAmountString.Remove(BigBlindAmountString.Length - 1, 1);
                        if (BigBlindAmountString.Contains(", goes all-in"))
                            BigBlindAmountString = BigBlindAmountString.Replace(", goes all-in", "");
                        decimal BigBlindAmount = decimal.Parse(BigBlindAmountString);

                        

                        // A big-blind poster never seen on a seat line is registered at
                        // placeholder seat 11 with a stack of 100 big blinds. If seat 11 is
                        // already taken, Add throws and the inner catch skips the registration;
                        // the stack lookup below then fails and the outer catch drops the line.
                        if (!PlayerStartingStackSize.ContainsKey(PlayerName))
                        {
                            try
                            {
                                int SeatNumber = 11;
                                decimal StackSize = BigBlindAmount * 100;

                                sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"Seat\" SeatNumber=\"" + SeatNumber.ToString() + "\" StackSize=\"" + StackSize.ToString() + "\"/>\n");

                                PlayerSeat ps = new PlayerSeat();
                                ps.PlayerName = PlayerName;
                                ps.StackSize = StackSize;
                                ps.SeatNumber = 11;
                                PlayerSeats.Add(ps.SeatNumber, ps);
                                PlayerStartingStackSize.Add(PlayerName, StackSize);

                                PlayerPutInTotalThisHand.Add(PlayerName, 0);
                                PlayerPutInThisStreet.Add(PlayerName, 0);
                            }
                            catch { }
                        }



                        // A big blind equal to the player's whole stack is treated as short, and
                        // the table's big blind becomes twice the small blind. The small blind
                        // must therefore already be set by an earlier line; a small blind of 0.50
                        // gives 1. If it is not set, the big blind stays 0 and the hand is flagged
                        // as an error after the loop.
                        if (BigBlindAmount != PlayerStartingStackSize[PlayerName])
                        {
                            TheHand.BigBlindAmount = BigBlindAmount;
                            UpdateNegativeStack(TheHand.BigBlindAmount, PlayerSeats);
                        }
                        else
                        {
                            TheHand.BigBlindAmount = TheHand.SmallBlindAmount * 2;
                        }

                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + BigBlindAmount;
                        PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + BigBlindAmount;


                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(PlayerName) + "\" Action=\"PostedBB\" Amount=\"" + BigBlindAmount.ToString() + "\"/>\n");

                        if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                            HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];


                    }
                    catch { }
                }
            }

            // Placeholder seat 11 moves to the lowest free seat from 1 to 9, or to 10 if all are
            // taken; with seats 1, 2 and 4 taken, it becomes 3. The text replacement renumbers
            // every "SeatNumber=\"11\"" at once.
            if (PlayerSeats.ContainsKey(11))
            {
                int SeatNumber = 10;

                for (int i = 1; i < 10; i++)
                {
                    if (!PlayerSeats.ContainsKey(i))
                    {
                        SeatNumber = i;
                        break;
                    }
                }

                sbDetailLines = sbDetailLines.Replace("SeatNumber=\"11\"", "SeatNumber=\"" + SeatNumber.ToString() + "\"");
            }



            // A hand with no big blind or no game number is not written out.
            if (TheHand.BigBlindAmount == 0 || TheHand.GameNumber == "") TheHand.IsError = true;

            if (TheHand.SmallBlindAmount == 0)
            {
                // The small blind defaults to half the big blind; a big blind of 0.25 would give
                // 0.125, which is set to 0.1 instead.
                TheHand.SmallBlindAmount = TheHand.BigBlindAmount / 2;

                if (TheHand.SmallBlindAmount == .125M) TheHand.SmallBlindAmount = .1M;
            }

            // Placeholder stacks become 100 big blinds in the text. Decimal multiplication keeps
            // the scale, so a big blind of 0.50 writes StackSize="50.00".
            sbDetailLines = sbDetailLines.Replace("StackSize=\"-99", "StackSize=\"" + (TheHand.BigBlindAmount * 100));

            if (TheHand.IsError)
            {
                return "";
            }
            else
            {
                // Any exception while sizing the table or writing the XML returns "".
                try
                {

                    // Table size comes from the number of registered players: up to 2 gives 2, up
                    // to 6 gives 6, and more gives 10.
                    if (PlayerStartingStackSize.Count <= 2) TheHand.MaxTableSeats = 2;
                    else if (PlayerStartingStackSize.Count <= 6) TheHand.MaxTableSeats = 6;
                    else TheHand.MaxTableSeats = 10;



                    StringBuilder returnString = new StringBuilder();

                    // Writing into a StringBuilder makes XmlWriter declare UTF-16 in the XML
                    // declaration; the writer escapes attribute values itself.
                    XmlWriter writer = XmlWriter.Create(returnString);

                    writer.WriteStartDocument();
                    writer.WriteStartElement("HandDetails");

                    writer.WriteAttributeString("SiteName", TheHand.SiteName);
                    writer.WriteAttributeString("GameNumber", TheHand.GameNumber);
                    writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(TheHand.ThePokerGame));
                    writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(TheHand.ThePokerGameType));
                    writer.WriteAttributeString("BigBlindAmount", TheHand.BigBlindAmount.ToString());
                    writer.WriteAttributeString("SmallBlindAmount", TheHand.SmallBlindAmount.ToString());
                    writer.WriteAttributeString("Ante", TheHand.Ante.ToString());
                    // Formatted under the en-US culture set at the top, so the month appears as an
                    // English abbreviation.
                    writer.WriteAttributeString("HandDate", TheHand.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
                    writer.WriteAttributeString("TableName", TheHand.TableName);
                    writer.WriteAttributeString("RealMoney", TheHand.IsRealMoney.ToString());
                    writer.WriteAttributeString("IsTourney", TheHand.IsTourney.ToString());
                    writer.WriteAttributeString("TourneyBuyin", TheHand.TourneyBuyin.ToString());
                    writer.WriteAttributeString("TourneyEntryFee", TheHand.TourneyEntryFee.ToString());
                    writer.WriteAttributeString("TourneyNumber", TheHand.TourneyNumber);
                    writer.WriteAttributeString("TourneyType", TheHand.TourneyType);
                    writer.WriteAttributeString("TourneyTables", TheHand.TourneyTables.ToString());
                    writer.WriteAttributeString("TourneySize", TheHand.TourneySize.ToString());
                    writer.WriteAttributeString("TourneySpeed", TheHand.TourneySpeed.ToString());
                    writer.WriteAttributeString("ButtonSeat", TheHand.ButtonSeat.ToString());
                    writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(TheHand.Currency));
                    writer.WriteAttributeString("MaxSeats", TheHand.MaxTableSeats.ToString());

                    // WriteRaw inserts the collected DetailLine text unchanged, which is why its
                    // values were escaped when the text was built.
                    writer.WriteRaw("\n<DetailLines>\n");
                    writer.WriteRaw(sbDetailLines.ToString());
                    writer.WriteRaw("</DetailLines>");

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();
                    // Closing flushes everything into returnString before it is read.
                    writer.Close();

                    return returnString.ToString();
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Gives each seat whose stack is still the -99 placeholder a stack of 100 big blinds; a
        /// big blind of 0.50 gives 50.00. Keys are collected first and written afterwards, so the
        /// dictionary is not changed while it is enumerated. Only PlayerSeats is touched, while
        /// PlayerStartingStackSize keeps -99.
        /// </summary>
        private static void UpdateNegativeStack(decimal BBAmount, Dictionary<int, PlayerSeat> Seats)
        {
            List<int> SeatsToUpdate = new List<int>();
            foreach (KeyValuePair<int, PlayerSeat> kvp in Seats)
            {
                if (kvp.Value.StackSize == -99) SeatsToUpdate.Add(kvp.Key);
            }

            for (int i = 0; i < SeatsToUpdate.Count; i++)
            {
                PlayerSeat ps = Seats[SeatsToUpdate[i]];
                ps.StackSize = BBAmount * 100;
                Seats[SeatsToUpdate[i]] = ps;
            }
        }

        /// <summary>
        /// Expects a first token "day/month/yy", with the month as a name or three-letter
        /// abbreviation, then "hh:mm:ss" after one space. The two-digit year is prefixed with "20".
        /// An unknown month gives 0 from GetMonthInteger, and the DateTime constructor then throws
        /// ArgumentOutOfRangeException, as it does for any out-of-range part; a missing token
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static DateTime GetStartDateFromUBString(string DateString)
        {
            string tempString = DateString;

            string[] FirstSplit = tempString.Split(' ');
            string[] DateSplit = FirstSplit[0].Split('/');
            string[] TimeSplit = FirstSplit[1].Split(':');

            DateSplit[2] = "20" + DateSplit[2];

            return new DateTime(int.Parse(DateSplit[2]), GetMonthInteger(DateSplit[1]), int.Parse(DateSplit[0]), int.Parse(TimeSplit[0]), int.Parse(TimeSplit[1]), int.Parse(TimeSplit[2]));

        }

        /// <summary>
        /// Sets each player's street total to 0 but keeps every key, so later lookups by name still
        /// succeed. Keys are copied first because the dictionary is written in the second loop.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            List<string> PlayersToUpdate = new List<string>();
            foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
            {
                PlayersToUpdate.Add(kvp.Key);
            }

            for (int i = 0; i < PlayersToUpdate.Count; i++)
            {
                playerPutInThisStreet[PlayersToUpdate[i]] = 0;
            }
        }

        /// <summary>
        /// Accepts the full English month name in exact case, or a three-letter abbreviation in any
        /// case; "May" matches both ways. Anything else returns 0.
        /// </summary>
        private static int GetMonthInteger(string MonthName)
        {
            if (MonthName == "January" || MonthName.ToUpper() == "JAN") return 1;
            else if (MonthName == "February" || MonthName.ToUpper() == "FEB") return 2;
            else if (MonthName == "March" || MonthName.ToUpper() == "MAR") return 3;
            else if (MonthName == "April" || MonthName.ToUpper() == "APR") return 4;
            else if (MonthName == "May" || MonthName.ToUpper() == "MAY") return 5;
            else if (MonthName == "June" || MonthName.ToUpper() == "JUN") return 6;
            else if (MonthName == "July" || MonthName.ToUpper() == "JUL") return 7;
            else if (MonthName == "August" || MonthName.ToUpper() == "AUG") return 8;
            else if (MonthName == "September" || MonthName.ToUpper() == "SEP") return 9;
            else if (MonthName == "October" || MonthName.ToUpper() == "OCT") return 10;
            else if (MonthName == "November" || MonthName.ToUpper() == "NOV") return 11;
            else if (MonthName == "December" || MonthName.ToUpper() == "DEC") return 12;
            else
                return 0;
        }

        /// <summary>
        /// Runs the same parse as ProcessHand, but adds each event to handLines as a HandLine
        /// instead of DetailLine text, and hands the header data to Hand.ToHandDetailsSection. For
        /// Seat events, the seat number goes in the amount slot and the stack, as text, in the
        /// cards slot. Returns "Parser_Version_2" on success, and otherwise the same "SKIP_HAND",
        /// "INVALID_GAME" and "" results. Both out parameters are assigned first, so callers
        /// receive empty objects on every early return.
        /// </summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // Same culture setting as in ProcessHand, so decimals parse with "." as separator.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();

            HandDetails TheHand = new HandDetails();
            TheHand.SiteName = "Ultimate Bet";

            bool IsSummarySection = false;
            bool IsShowdownSection = false;
            bool IsDealingSection = false;

            Dictionary<int, PlayerSeat> PlayerSeats = new Dictionary<int, PlayerSeat>();


            // key is player name; amount is total that player has put in this hand so far
            Dictionary<string, decimal> PlayerPutInTotalThisHand = new Dictionary<string, decimal>();
            // key is player name; amount is how much that player put in this street
            Dictionary<string, decimal> PlayerPutInThisStreet = new Dictionary<string, decimal>();
            // key is player name; amount is starting player stack size
            Dictionary<string, decimal> PlayerStartingStackSize = new Dictionary<string, decimal>();

            // Normalised for the same reason as in ProcessHand: the splitter uses "\n" alone.
            Hand = Hand.Replace("\r\n", "\n");

            string LineBreak = GetLineBreak(Hand);
            decimal HighestPutInThisStreet = 0;

            if (!Hand.Contains("Summary:"))
            {
                return "SKIP_HAND";
            }

            // The same flat, one-event-per-entry array that ProcessHand walks, with the same
            // "Pre-flop:" precondition.
            string[] HandLines = PreProcessUBHand(Hand, LineBreak);

            TheHand.IsRealMoney = true;

            for (int LineIndex = 0; LineIndex < HandLines.Length; LineIndex++)
            {
                string Line = HandLines[LineIndex];

                if (Line.IndexOf(": ") > 0)
                {
                    try
                    {
                        // Same hole-card rule as in ProcessHand: 5 or 11 characters are real
                        // cards, and anything else yields one DealingDownCards event with an empty
                        // name.
                        if (PlayerStartingStackSize.ContainsKey(Line.Substring(0, Line.IndexOf(": "))))
                        {
                            // this is probably a shown hole card line

                            string PlayerName = Line.Substring(0, Line.IndexOf(": "));
                            string HoleCards = Line.Substring(Line.IndexOf(": ") + 2);

                            if (HoleCards != "-- --" && HoleCards != "-- -- -- --" && (HoleCards.Length == 5 || HoleCards.Length == 11))
                            {
                                HoleCards = HoleCards.Replace(" ", "");

                                handLines.Add(new HandLine(PlayerName, "HeroCards", 0, HoleCards));
                            }
                            else
                            {
                                if (!IsDealingSection) handLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                                IsDealingSection = true;
                            }                            
                        }
                    }
                    catch { }
                }

                if (Line.Contains("The button is at seat"))
                {
                    TheHand.ButtonSeat = int.Parse(CommonFunctions.GetBetween(Line, "The button is at seat", ".", true)) + 1;
                    // Out-of-turn posters not yet registered get placeholder seat 11 and stack -99
                    // before any posting branch reads them.
                    if (Hand.Substring(Hand.IndexOf("button is at seat")).Contains("posts out of turn"))
                    {
                        foreach (string Line2 in HandLines)
                        {
                            if (Line2.Contains("posts out of turn"))
                            {
                                // they spot to the left of the big blind
                                string s = Line2.Substring(0, Line2.IndexOf(" posts out of turn"));

                                if (!PlayerStartingStackSize.ContainsKey(s))
                                {
                                    int SeatNumber = 11;
                                    decimal StackSize = -99;

                                    // The placeholder stack travels as the string "-99" in the
                                    // cards slot, and the loop after parsing looks for exactly
                                    // that text.
                                    handLines.Add(new HandLine(s, "Seat", SeatNumber, StackSize.ToString()));

                                    PlayerSeat ps = new PlayerSeat();
                                    ps.PlayerName = s;
                                    ps.StackSize = StackSize;
                                    ps.SeatNumber = SeatNumber;
                                    PlayerSeats.Add(SeatNumber, ps);
                                    PlayerStartingStackSize.Add(s, ps.StackSize);

                                    PlayerPutInTotalThisHand.Add(s, 0);
                                    PlayerPutInThisStreet.Add(s, 0);
                                }

                            }
                        }
                    }
                }
                else if (Line.Contains("Hand #") && !Line.Contains("Summary"))
                {
                    try
                    {
                        // Game number and table name are extracted exactly as in ProcessHand.
                        TheHand.GameNumber = CommonFunctions.GetBetween(Line, "Hand #", " ", false).Replace("-", "");
                        TheHand.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(Line, " at ", " (", false));



                        if (!Hand.Contains("$") || Hand.Contains("No Limit tournament Hold'em"))
                            TheHand.IsTourney = true;

                        // Same game mapping and early "INVALID_GAME" return as in ProcessHand;
                        // specific names are tested before the bare ones.
                        if (Line.Contains("No Limit Hold'em")) { TheHand.ThePokerGame = PokerGame.TexasHoldem; TheHand.ThePokerGameType = PokerGameType.NLHoldem; }
                        else if (Line.Contains("Pot Limit Hold'em")) { TheHand.ThePokerGame = PokerGame.TexasHoldem; TheHand.ThePokerGameType = PokerGameType.PLHoldem; }
                        else if (Line.Contains("Hold'em")) { TheHand.ThePokerGame = PokerGame.TexasHoldem; TheHand.ThePokerGameType = PokerGameType.LIMHoldem; }
                        else if (Line.Contains("Omaha 8")) { TheHand.ThePokerGame = PokerGame.OmahaHiLo; TheHand.ThePokerGameType = PokerGameType.PLHoldem; }
                        else if (Line.Contains("No Limit Omaha")) { TheHand.ThePokerGame = PokerGame.Omaha; TheHand.ThePokerGameType = PokerGameType.NLHoldem; }
                        else if (Line.Contains("Pot Limit Omaha")) { TheHand.ThePokerGame = PokerGame.Omaha; TheHand.ThePokerGameType = PokerGameType.PLHoldem; }
                        else if (Line.Contains("Omaha")) { TheHand.ThePokerGame = PokerGame.Omaha; TheHand.ThePokerGameType = PokerGameType.LIMHoldem; }
                        else return "INVALID_GAME";
                    }
                    catch
                    {
                        TheHand.IsError = true;
                    }
                }
                else if (Line.StartsWith("Started at "))
                {
                    // Outside any try, so an unreadable date throws out of the method.
                    string DateString = Line.Substring(11);
                    TheHand.HandDate = GetStartDateFromUBString(DateString);
                }
                else if (Line == "Showdown:")
                {
                    IsShowdownSection = true;
                }
                else if (Line.Contains("Summary:"))
                {
                    IsSummarySection = true;
                }
                else if (IsSummarySection && Line.Contains(" wins "))
                {
                    try
                    {
                        // Pot wording is removed so the amount follows " wins " directly.
                        Line = Line.Replace(" the main pot", "").Replace(" the side pot", "");

                        string PlayerName = Line.Substring(0, Line.IndexOf(" wins "));
                        string AmountString = "";

                        if (Line.Contains("wins side pot #"))
                        {
                            // Skips the 11 characters of " side pot #" plus two more, such as a
                            // one-digit pot number and its space.
                            string SidePotDump = Line.Substring(Line.IndexOf(" side pot #") + 13);
                            AmountString = SidePotDump.Substring(0, SidePotDump.IndexOf(" ")).Replace("$", "").Replace(",", "");
                        }
                        else if (Line.IndexOf(" ", Line.LastIndexOf("wins ") + 5) > 0)
                            AmountString = CommonFunctions.GetBetween(Line, " wins ", " ", true).Replace("$", "").Replace(",", "");
                        else
                        {
                            AmountString = CommonFunctions.GetBetween(Line, " wins ", "", true).Replace("$", "").Replace(",", "");
                            if (AmountString.EndsWith(".")) AmountString = AmountString.Remove(AmountString.Length - 1, 1);
                        }

                        decimal AmountOfPot = decimal.Parse(AmountString);

                        handLines.Add(new HandLine(PlayerName, "Wins", AmountOfPot, ""));
                    }
                    catch { }
                }

                ////////////// Showdown /////////////////

                else if (Line.Contains(" opts to show "))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" opts to show "));
                    // Spaces, commas and periods are removed, so "Ah, Kd." becomes "AhKd".
                    string Cards = CommonFunctions.GetBetween(Line, " opts to show ", "", true).Replace(" ", "").Replace(",", "").Replace(".", "");

                    handLines.Add(new HandLine(PlayerName, "Shows", 0, Cards));

                }
                else if (IsShowdownSection && Line.Contains(" shows "))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" shows "));
                    // The cards are the text between " shows " and the next period, with spaces
                    // and commas removed.
                    string Cards = CommonFunctions.GetBetween(Line, " shows ", ".", true).Replace(" ", "").Replace(",", "");

                    handLines.Add(new HandLine(PlayerName, "Shows", 0, Cards));
                }
                else if (IsShowdownSection && Line.Contains(" has ") && Line.StartsWith("("))
                {
                    // The name comes from between "(" and " has"; the event is recorded as Mucks.
                    string PlayerName = CommonFunctions.GetBetween(Line, "(", " has", false);
                    string Cards = CommonFunctions.GetBetween(Line, " has ", ".", true).Replace(" ", "").Replace(",", "");

                    handLines.Add(new HandLine(PlayerName, "Mucks", 0, Cards));
                }

                ////////////// Showdown /////////////////

                else if (Line.Contains("is at seat"))
                {
                    try
                    {
                        string PlayerName = Line.Substring(0, Line.IndexOf(" is at"));
                        // Seat numbers get +1, as the button does, so both share one numbering.
                        int SeatNumber = int.Parse(CommonFunctions.GetBetween(Line, "is at seat ", " ", false)) + 1;

                        string StackSizeString = CommonFunctions.GetBetween(Line, "with ", "", true).Replace("$", "").Replace(" (sitting out)", "");
                        // Removes the final character, the closing period, after "$" and "
                        // (sitting out)" are gone.
                        StackSizeString = StackSizeString.Remove(StackSizeString.Length - 1, 1);

                        decimal StackSize = decimal.Parse(StackSizeString);
                                                
                        // The seat number travels in the amount slot of HandLine, which the
                        // renumbering loop after parsing checks for 11.
                        handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, StackSize.ToString()));

                        PlayerSeat ps = new PlayerSeat();
                        ps.PlayerName = PlayerName;
                        ps.StackSize = StackSize;
                        ps.SeatNumber = SeatNumber;
                        PlayerSeats.Add(SeatNumber, ps);
                        PlayerStartingStackSize.Add(PlayerName, ps.StackSize);

                        PlayerPutInTotalThisHand.Add(PlayerName, 0);
                        PlayerPutInThisStreet.Add(PlayerName, 0);
                    }
                    catch { }
                }
                else if (Line.StartsWith("Flop (board"))
                {
                    // A new street: the highest bet and every street total return to zero.
                    HighestPutInThisStreet = 0;
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);

                    string s = CommonFunctions.GetBetween(Line, ": ", ")", true).Replace(" ", "");
                    handLines.Add(new HandLine("", "DealingFlop", 0, s));
                    
                }
                else if (Line.StartsWith("Turn (board"))
                {
                    HighestPutInThisStreet = 0;
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);

                    // Index 22 is the fourth card of a rebuilt "Turn (board: c1 c2 c3 c4)" header,
                    // whose cards start at 13 and repeat every 3 characters.
                    string s = Line.Substring(22, 2);
                    handLines.Add(new HandLine("", "DealingTurn", 0, s));
                    
                }
                else if (Line.StartsWith("River (board"))
                {
                    HighestPutInThisStreet = 0;
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                  
                    // Index 26 is the fifth card of "River (board: ...)", whose cards start at 14.
                    string s = Line.Substring(26, 2);
                    handLines.Add(new HandLine("", "DealingRiver", 0, s));

                }
                else if (Line.Trim().EndsWith(" folds") || Line.EndsWith(" folds."))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" folds"));
                    handLines.Add(new HandLine(PlayerName, "Folds", 0, ""));
                }
                else if (Line.EndsWith(" calls") || Line.EndsWith(" calls."))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" calls"));
                    // Calls are derived from the running street totals, as in ProcessHand; the
                    // name must already be registered.
                    decimal AmountCalled = HighestPutInThisStreet - PlayerPutInThisStreet[PlayerName];

                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + AmountCalled;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + AmountCalled;

                    handLines.Add(new HandLine(PlayerName, "Calls", AmountCalled, ""));
                }
                else if (Line.EndsWith(" checks") || Line.EndsWith(" checks."))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" checks"));
                    handLines.Add(new HandLine(PlayerName, "Checks", 0, ""));
                }
                else if (Line.Contains(" raises to $") || Line.Contains(" raises to "))
                {
                    if (!Line.Contains(" raises to $")) Line = Line.Replace(" raises to ", " raises to $");

                    string PlayerName = Line.Substring(0, Line.IndexOf(" raises to $"));
                    string AmountRaised = CommonFunctions.GetBetween(Line, " raises to $", "", false).Replace("$", "");

                    // The "to" total minus the player's current street total gives the chips
                    // added.
                    decimal AmountAddedToPotRaisingPart = decimal.Parse(AmountRaised) - PlayerPutInThisStreet[PlayerName];
                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + AmountAddedToPotRaisingPart;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + AmountAddedToPotRaisingPart;

                    handLines.Add(new HandLine(PlayerName, "Raises", AmountAddedToPotRaisingPart, ""));

                    if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                        HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                }
                else if (Line.Contains(" re-raises to $") || Line.Contains(" re-raises to "))
                {
                    if (!Line.Contains(" re-raises to $")) Line = Line.Replace(" re-raises to ", " re-raises to $");

                    string PlayerName = Line.Substring(0, Line.IndexOf(" re-raises to $"));
                    string AmountRaised = CommonFunctions.GetBetween(Line, " re-raises to $", "", false).Replace("$", "");

                    // Re-raises are recorded as Raises, with only the difference added.
                    decimal AmountAddedToPotRaisingPart = decimal.Parse(AmountRaised) - PlayerPutInThisStreet[PlayerName];
                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + AmountAddedToPotRaisingPart;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + AmountAddedToPotRaisingPart;

                    handLines.Add(new HandLine(PlayerName, "Raises", AmountAddedToPotRaisingPart, ""));

                    if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                        HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                }
                else if (Line.Contains(" bets $") || Line.Contains(" bets "))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" bets "));
                    // A bet amount is added as stated.
                    decimal BetAmount = decimal.Parse(CommonFunctions.GetBetween(Line, " bets ", "", false).Replace("$", ""));

                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + BetAmount;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + BetAmount;

                    handLines.Add(new HandLine(PlayerName, "Bets", BetAmount, ""));

                    if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                        HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                }
                else if (Line.Contains(" goes all-in for "))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" goes all-in for "));
                    // All-in classification matches ProcessHand: Bets when nobody is in, Calls
                    // when the highest street total covers the player's new total, and Raises
                    // otherwise.
                    decimal AmountAddedToPot = decimal.Parse(CommonFunctions.GetBetween(Line, " goes all-in for ", "", true).Replace("$", "")) - PlayerPutInThisStreet[PlayerName];
                    decimal HighestPutIn = 0;
                    foreach (KeyValuePair<string, decimal> kvp in PlayerPutInThisStreet)
                    {
                        if (kvp.Value > HighestPutIn) HighestPutIn = kvp.Value;
                    }
                    if (HighestPutIn == 0) handLines.Add(new HandLine(PlayerName, "Bets", AmountAddedToPot, ""));
                    else if (HighestPutIn >= AmountAddedToPot + PlayerPutInThisStreet[PlayerName]) handLines.Add(new HandLine(PlayerName, "Calls", AmountAddedToPot, ""));
                    else handLines.Add(new HandLine(PlayerName, "Raises", AmountAddedToPot, ""));

                    PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + AmountAddedToPot;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + AmountAddedToPot;

                    if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                        HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                }
                else if (Line.Contains(" is returned "))
                {
                    string PlayerName = Line.Substring(0, Line.IndexOf(" is returned"));
                    // Reported only; the totals are not reduced.
                    decimal AmountReturned = decimal.Parse(CommonFunctions.GetBetween(Line, " is returned ", "", true).Replace("$", "").Replace(",", "").Replace(" (uncalled)", ""));
                    
                    handLines.Add(new HandLine(PlayerName, "Returned", AmountReturned, ""));
                }
                else if (Line.Contains("posts out of turn") && Line.Contains("dead blind)"))
                {
                    // AutoMuck — smalL blind only (If the SB doesn't have enough money to pay the BB) 
                    try
                    {
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts out of turn"));
                        string BBDollarAmountString = CommonFunctions.GetBetween(Line, "of turn for ", "(", true).Replace("$", "");
                        if (BBDollarAmountString.EndsWith(".")) BBDollarAmountString = BBDollarAmountString.Remove(BBDollarAmountString.Length - 1, 1);
                        decimal BBDollarAmount = decimal.Parse(BBDollarAmountString);
                        decimal SBDollarAmount;

                        if (Line.Contains(" dead blind)"))
                        {
                            string SBDollarAmountString = CommonFunctions.GetBetween(Line, "(", " dead", true).Replace("$", "");
                            SBDollarAmount = decimal.Parse(SBDollarAmountString);
                            // Blinds are taken from this line only when their sum is not the
                            // player's entire starting stack.
                            if (BBDollarAmount + SBDollarAmount != PlayerStartingStackSize[PlayerName])
                            {
                                TheHand.SmallBlindAmount = SBDollarAmount;
                                TheHand.BigBlindAmount = BBDollarAmount;
                                UpdateNegativeStack(TheHand.BigBlindAmount, PlayerSeats);
                            }
                        }
                        else if (Line.Contains("(dead blind)"))
                        {
                            // A lone dead amount S produces PostedBlind 2S and PostedDead S, with
                            // 2S added to the street and 3S to the hand.
                            string SBDollarAmountString = CommonFunctions.GetBetween(Line, "turn for ", " (", true).Replace("$", "");
                            SBDollarAmount = decimal.Parse(SBDollarAmountString);
                            BBDollarAmount = 0;
                            if (BBDollarAmount + SBDollarAmount != PlayerStartingStackSize[PlayerName])
                            {
                                TheHand.SmallBlindAmount = SBDollarAmount;
                                if (BBDollarAmount == 0)
                                {
                                    BBDollarAmount = SBDollarAmount * 2;
                                }
                                else
                                {
                                    TheHand.BigBlindAmount = BBDollarAmount;
                                    UpdateNegativeStack(TheHand.BigBlindAmount, PlayerSeats);
                                }
                            }
                        }
                        else
                        {
                            SBDollarAmount = 0;
                        }




                        PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + BBDollarAmount;
                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + (BBDollarAmount + SBDollarAmount);

                        if (BBDollarAmount > 0)
                            handLines.Add(new HandLine(PlayerName, "PostedBlind", BBDollarAmount, ""));

                        if (SBDollarAmount > 0)
                            handLines.Add(new HandLine(PlayerName, "PostedDead", SBDollarAmount, ""));

                        if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                            HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                    }
                    catch { }
                }
                else if (Line.Contains("posts out of turn"))
                {
                    // the dealer button moved one spot to the right and  this is the player left of a full blind (no auto muck)
                    try
                    {
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts out of turn"));
                        string DollarAmountString = CommonFunctions.GetBetween(Line, "posts out of turn for ", "", true).Replace("$", "");
                        if (DollarAmountString.EndsWith(".")) DollarAmountString = DollarAmountString.Remove(DollarAmountString.Length - 1, 1);
                        decimal DollarAmount = decimal.Parse(DollarAmountString);

                        // An amount equal to the whole starting stack is not taken as the big
                        // blind.
                        if (DollarAmount != PlayerStartingStackSize[PlayerName])
                        {
                            TheHand.BigBlindAmount = DollarAmount;
                            UpdateNegativeStack(TheHand.BigBlindAmount, PlayerSeats);
                        }


                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + DollarAmount;
                        PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + DollarAmount;


                        handLines.Add(new HandLine(PlayerName, "PostedBlind", DollarAmount, ""));

                        if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                            HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                    }
                    catch { }
                }
                else if (Line.Contains("posts ante "))
                {
                    try
                    {
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts ante "));
                        string DollarAmountString = CommonFunctions.GetBetween(Line, "(", ")", true).Replace("$", "");
                        if (DollarAmountString.EndsWith(".")) DollarAmountString = DollarAmountString.Remove(DollarAmountString.Length - 1, 1);
                        decimal DollarAmount = decimal.Parse(DollarAmountString);
                        // The largest ante wins; antes count toward the hand total only.
                        if (DollarAmount > TheHand.Ante) TheHand.Ante = DollarAmount;
                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + DollarAmount;
                        handLines.Add(new HandLine(PlayerName, "PostedAnte", DollarAmount, ""));
                    }
                    catch { }
                }
                else if (Line.Contains("posts the small blind "))
                {
                    try
                    {
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts the small blind "));
                        string SmallBlindAmountString = CommonFunctions.GetBetween(Line, " blind of", "", true).Replace("$", "");
                        if (SmallBlindAmountString.EndsWith(".")) SmallBlindAmountString = SmallBlindAmountString.Remove(SmallBlindAmountString.Length - 1, 1);
                        decimal SmallBlindAmount = decimal.Parse(SmallBlindAmountString);

                        // A small blind that is the whole stack does not set the table's small
                        // blind.
                        if (SmallBlindAmount != PlayerStartingStackSize[PlayerName])
                            TheHand.SmallBlindAmount = SmallBlindAmount;


                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + SmallBlindAmount;
                        PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + SmallBlindAmount;


                        handLines.Add(new HandLine(PlayerName, "PostedSB", SmallBlindAmount, ""));

                        if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                            HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];
                    }
                    catch { }
                }
                else if (Line.Contains("posts the big blind "))
                {
                    try
                    {
                        string PlayerName = Line.Substring(0, Line.IndexOf(" posts the big blind "));
                        string BigBlindAmountString = CommonFunctions.GetBetween(Line, " blind of", "", true).Replace("$", "");
                        if (BigBlindAmountString.EndsWith(".")) BigBlindAmountString = BigBlindAmountString.Remove(BigBlindAmountString.Length - 1, 1);
                        if (BigBlindAmountString.Contains(", goes all-in"))
                            BigBlindAmountString = BigBlindAmountString.Replace(", goes all-in", "");
                        decimal BigBlindAmount = decimal.Parse(BigBlindAmountString);



                        // An unseen big-blind poster is registered at seat 11 with 100 big blinds;
                        // a second such player fails Add and the line is then dropped by the outer
                        // catch.
                        if (!PlayerStartingStackSize.ContainsKey(PlayerName))
                        {
                            try
                            {
                                int SeatNumber = 11;
                                decimal StackSize = BigBlindAmount * 100;

                                handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, StackSize.ToString()));

                                PlayerSeat ps = new PlayerSeat();
                                ps.PlayerName = PlayerName;
                                ps.StackSize = StackSize;
                                ps.SeatNumber = 11;
                                PlayerSeats.Add(ps.SeatNumber, ps);
                                PlayerStartingStackSize.Add(PlayerName, StackSize);

                                PlayerPutInTotalThisHand.Add(PlayerName, 0);
                                PlayerPutInThisStreet.Add(PlayerName, 0);
                            }
                            catch { }
                        }



                        // A short all-in big blind falls back to twice the small blind, which must
                        // already be known.
                        if (BigBlindAmount != PlayerStartingStackSize[PlayerName])
                        {
                            TheHand.BigBlindAmount = BigBlindAmount;
                            UpdateNegativeStack(TheHand.BigBlindAmount, PlayerSeats);
                        }
                        else
                        {
                            TheHand.BigBlindAmount = TheHand.SmallBlindAmount * 2;
                        }

                        PlayerPutInTotalThisHand[PlayerName] = PlayerPutInTotalThisHand[PlayerName] + BigBlindAmount;
                        PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + BigBlindAmount;


                        handLines.Add(new HandLine(PlayerName, "PostedBB", BigBlindAmount, ""));

                        if (PlayerPutInThisStreet[PlayerName] > HighestPutInThisStreet)
                            HighestPutInThisStreet = PlayerPutInThisStreet[PlayerName];


                    }
                    catch { }
                }
            }

            // Placeholder seats are handled as in ProcessHand: the lowest free seat 1 to 9, or
            // else 10.
            if (PlayerSeats.ContainsKey(11))
            {
                int SeatNumber = 10;

                for (int i = 1; i < 10; i++)
                {
                    if (!PlayerSeats.ContainsKey(i))
                    {
                        SeatNumber = i;
                        break;
                    }
                }

                // HandLine entries are rebuilt rather than edited, so every Seat entry with amount
                // 11 is replaced by a new HandLine carrying the free seat number.
                for (int i = 0; i < handLines.Count; i++)
                    if (handLines[i].Action == "Seat" && handLines[i].Amount == 11) handLines[i] = new HandLine(handLines[i].PlayerName, "Seat", SeatNumber, handLines[i].Cards);
            }



            // A hand with no big blind or no game number is flagged and returns "".
            if (TheHand.BigBlindAmount == 0 || TheHand.GameNumber == "") TheHand.IsError = true;

            if (TheHand.SmallBlindAmount == 0)
            {
                // Half the big blind by default; 0.125 becomes 0.1.
                TheHand.SmallBlindAmount = TheHand.BigBlindAmount / 2;

                if (TheHand.SmallBlindAmount == .125M) TheHand.SmallBlindAmount = .1M;
            }

            // Stacks still "-99" become 100 big blinds as text, and decimal keeps the scale, so a
            // big blind of 0.50 gives "50.00".
            for (int i = 0; i < handLines.Count; i++){ if (handLines[i].Action == "Seat" && handLines[i].Cards == "-99"){ handLines[i] = new HandLine(handLines[i].PlayerName, "Seat", handLines[i].Amount, (TheHand.BigBlindAmount * 100).ToString()); } }


            if (TheHand.IsError)
            {
                return "";
            }
            else
            {
                // Any exception in table sizing or ToHandDetailsSection returns "", while
                // handLines keeps what was collected.
                try
                {

                    // Table size follows the same 2, 6 or 10 rule as in ProcessHand.
                    if (PlayerStartingStackSize.Count <= 2) TheHand.MaxTableSeats = 2;
                    else if (PlayerStartingStackSize.Count <= 6) TheHand.MaxTableSeats = 6;
                    else TheHand.MaxTableSeats = 10;

                    int HandID = 0;
                    // handDetailSection is passed by ref, so whatever ToHandDetailsSection assigns
                    // reaches the caller; HandID is passed as 0.
                    IxreTro.Hand.ToHandDetailsSection(TheHand, ref handDetailSection, HandID);

                    // This marker string, not XML, signals success; the parsed data lives in the
                    // out parameters.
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
