/*
 * Parses one plain-text poker hand history, or one tournament summary, into a record that callers
 * store. ProcessHand and ProcessHandVersion2 read the hand's lines once, in order. A chain of
 * prefix tests sends each line to a handler, and these handlers update a shared set of local
 * dictionaries that track stacks, chips committed per street and for the whole hand, and winnings.
 * When the loop ends, tournament size is estimated from the summed stacks, finishing places are
 * added, and the result is emitted. ProcessHand emits an XML string; the Version2 methods fill
 * HandLine and HandDetailSection out parameters. ProcessSummary and ProcessSummaryVersion2 do the
 * same for tournament summaries, using simple "Label: value" lines. The private helpers handle
 * dates, street resets and stripping a currency suffix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace IxreTro
{
    /// <summary>
    /// Every member is static and each call keeps its working state in locals. The one exception is
    /// that each Process method sets the calling thread's culture to en-US, and that setting stays
    /// after the method returns.
    /// </summary>
    public class WinamaxImporter
    {
        /// <summary>
        /// A fixed label for callers. The hand parsers write the same text into
        /// HandDetails.SiteName as a literal and do not read this property.
        /// </summary>
        public static string SiteName
        {
            get { return "Winamax"; }
        }

        /// <summary>
        /// A fixed numeric site identifier exposed for callers.
        /// </summary>
        public static int SiteID
        {
            get { return 22; }
        }

        public static string SiteShortName
        {
            get { return "WNM"; }
        }

        /// <summary>
        /// Holds the two header prefixes that the hand parsers test with StartsWith. Each is
        /// followed by " - ", and the two are joined by "||".
        /// </summary>
        public static string HandSplitText
        {
            get
            {
                return "Winamax Poker - ||T14 Poker - ";
            }
        }

        /// <summary>
        /// Returns a bare newline whatever the hand holds. This works for CRLF text only because
        /// every caller removes '\r' from the hand before splitting.
        /// </summary>
        private static string GetLineBreak(string TheHand)
        {
            return "\n";
        }

        /// <summary>
        /// Gets the hand id with the same steps as the header handler in ProcessHand, without
        /// parsing the rest of the hand. Filename is not read.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            // Asks GetBetween for the span from '#' to " - ". If the span still contains " - ", it
            // is cut at the first one.
            string LineText = CommonFunctions.GetBetween(Hand, "#", " - ");
            if (LineText.Contains(" - "))
                LineText = LineText.Substring(0, LineText.IndexOf(" - "));

            // An empty span means no " - " followed the '#', so the span from '#' to ':' is tried
            // instead.
            if (LineText == "")
                LineText = CommonFunctions.GetBetween(Hand, "#", ":");

            // Drops the last hyphen-separated part and then removes the remaining hyphens. For
            // example, "4567-12-3" becomes "4567-12" and then "456712". A span with no hyphen
            // gives LastIndexOf -1, and Substring then throws to the caller.
            LineText = LineText.Substring(0, LineText.LastIndexOf("-")).Replace("-", "");

            // Ids longer than 18 characters keep only their rightmost 18, so a 20-digit id loses
            // its first two digits.
            if (LineText.Length > 18)
                return LineText.Substring(LineText.Length - 18, 18);
            else
                return LineText;
        }

        /// <summary>
        /// Parses one hand into an XML HandDetails document whose DetailLines child holds one
        /// element per event. It can also return "INVALID_GAME", "SKIP_HAND", "Parsing Error", or
        /// an empty string when the hand has no big blind or id, or when XML writing fails.
        /// Filename is not read.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            // decimal.Parse, decimal.TryParse and the decimal-to-string conversions in the output
            // all follow the thread culture. en-US makes '.' the decimal separator both ways. The
            // change is not undone on return.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            StringBuilder sb = new StringBuilder();
            // Collects the header facts: id, game, limit type, blinds, date, table, button and
            // tournament data. These are written as attributes at the end.
            HandDetails TheHandDetails = new HandDetails();
            TheHandDetails.SiteName = "Winamax";
            // BeforeFlop exists only to reject a second flop header. BeforeTurn and BeforeRiver
            // become true once the turn and the river are dealt, and either one tells limit bets
            // and raises to use twice the big blind.
            bool BeforeFlop = true;
            bool BeforeTurn = false;
            bool BeforeRiver = false;
            // Sum of the seat stacks, added to only in tournaments. The size and table estimates
            // after the loop are based on it.
            decimal TotalStackSizes = 0;
            // Set by the summary header. After it, seat, collect, uncalled-bet and action lines
            // are ignored, so results restated in the summary are not counted again.
            bool SummarySection = false;
            // PostedSB and PostedBB record that the first small and big blind have been seen.
            // Later posts of the same kind are logged as PostedDead or PostedBlind.
            bool PostedSB = false;
            bool PostedBB = false;
            // The total a player must reach on the current street. Calls and raises are measured
            // against it, and it returns to 0 when each new street is dealt.
            decimal LastBetAmount = 0;

            // Seat details keyed by seat number. A repeated seat number makes Add throw inside the
            // seat handler's try.
            Dictionary<int, PlayerSeat> Players = new Dictionary<int, PlayerSeat>();
            // Chips each player has put in on the current street, not counting antes or dead small
            // blinds. It is zeroed at each street and turns call and raise totals into increments.
            Dictionary<string, decimal> PlayerPutInThisStreet = new Dictionary<string, decimal>();
            // Snapshot of the most recent street on which anyone put chips in, filled by
            // UpdateLastStreetBets.
            Dictionary<string, decimal> PlayerPutInLastStreetWithAction = new Dictionary<string, decimal>();
            // Chips each player committed over the whole hand, including antes and dead blinds,
            // minus uncalled bets returned. It is never reset between streets and is passed to
            // GetCalculatedFinishes.
            Dictionary<string, decimal> PlayerPutInThisStreetSimple = new Dictionary<string, decimal>();
            // Starting stack per player name. It is used to detect all-in calls and all-in small
            // blinds, and it is passed to GetCalculatedFinishes.
            Dictionary<string, decimal> PlayerStackSizeSimple = new Dictionary<string, decimal>();
            // Per-player sum of pots collected plus uncalled bets returned.
            Dictionary<string, decimal> PlayerWinningsSimple = new Dictionary<string, decimal>();

            // Currency is set to euro and real money is assumed. Play-money hands are rejected a
            // few lines below instead of being flagged here.
            TheHandDetails.Currency = CurrencyType.Currency_Euro;
            TheHandDetails.IsRealMoney = true;

            // Removes carriage returns and a fixed list of symbol sequences, including the euro
            // sign, so that an amount like "10€" becomes a plain number that decimal parsing
            // accepts.
            Hand = Hand.Replace("\r", "").Replace("�", "").Replace("â‚¬", "").Replace("\uE282AC", "").Replace("€", "").Replace("â\u0082¬", "");
            // FindCurrency picks up any other unit text that follows the last blind figure in the
            // header. When it finds some, every occurrence of that text anywhere in the hand is
            // removed.
            string CurrencyString = FindCurrency(Hand);
            if (CurrencyString != "")
                Hand = Hand.Replace(CurrencyString, "");

            // A hand containing "(play money)" returns INVALID_GAME before any line is parsed.
            if (Hand.Contains("(play money)"))
                return "INVALID_GAME";

            string LineBreak = GetLineBreak(Hand);
            // RemoveEmptyEntries drops blank lines, so blank section separators never reach the
            // handlers.
            string[] TheLines = Hand.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);

            // A hand with five or fewer non-empty lines returns SKIP_HAND without being parsed.
            if (TheLines.Length <= 5)
                return "SKIP_HAND";

            // Each line goes to the first branch whose test it passes. Specific prefixes come
            // first, and the final else treats whatever is left as "name action [amount]". A line
            // that no branch recognises, for example a board line, falls through the final switch
            // and has no effect.
            for (int LineNum = 0; LineNum < TheLines.Length; LineNum++)
            {
                if (TheHandDetails.IsError)
                    break;

                string TheLine = TheLines[LineNum];

                // The header sets the id, tournament fields, game, limit type, blinds and date. A
                // game that is not holdem or omaha returns INVALID_GAME at once.
                if (TheLine.StartsWith("Winamax Poker") || TheLine.StartsWith("T14 Poker"))
                {
                    //Winamax Poker - Tournament "TourneyName" PlayerName - Tournament #12640520-114 - Holdem no limit (10/30) - 2015/07/17 11:35:42 UTC
                    string LineText = "";
                    // Headers containing "buyIn: " take their id from '#' to " - " and also parse
                    // buy-in and fee. All other headers take the id span from '#' to ':'.
                    if (TheLine.Contains("buyIn: "))
                    {
                        LineText = CommonFunctions.GetBetween(TheLine, "#", " - ");
                        // If the first span has no hyphen or is shorter than 8 characters,
                        // GetBetween is called again with its extra flag set to true.
                        if (!LineText.Contains("-") || LineText.Length < 8)
                            LineText = CommonFunctions.GetBetween(TheLine, "#", " - ", true);

                        // Freerolls get a buy-in of 0.01 and no fee is parsed.
                        if (TheLine.Contains("Freeroll"))
                            TheHandDetails.TourneyBuyin = 0.01M;
                        else
                        {
                            // The usual form is "buyIn: X + Y ". The buy-in is taken between
                            // "buyIn: " and " + ", and the fee between " + " and the next space.
                            string BuyinAmount = CommonFunctions.GetBetween(TheLine, "buyIn: ", " + ");
                            string EntryFeeAmount = CommonFunctions.GetBetween(TheLine, " + ", " ");
                            // With no " + ", the single token after "buyIn: " is split on '-'. It
                            // is used only if it yields exactly two parts, each under 10
                            // characters. For example, "5-0.50" gives buy-in 5 and fee 0.50.
                            if (String.IsNullOrEmpty(BuyinAmount))
                            {
                                string BuyinAndFee = CommonFunctions.GetBetween(TheLine, "buyIn: ", " ");
                                string[] BuyinAndFeeSplit = BuyinAndFee.Split('-');
                                if (BuyinAndFeeSplit.Length == 2
                                    && BuyinAndFeeSplit[0].Length < 10
                                    && BuyinAndFeeSplit[1].Length < 10)
                                {
                                    BuyinAmount = BuyinAndFeeSplit[0];
                                    EntryFeeAmount = BuyinAndFeeSplit[1];
                                }
                            }
                            // Commas are turned into dots so that comma-decimal amounts parse
                            // under en-US. If TryParse fails, it stores 0 in the field.
                            BuyinAmount = BuyinAmount.Replace(",", ".");
                            EntryFeeAmount = EntryFeeAmount.Replace(",", ".");
                            Decimal.TryParse(BuyinAmount, out TheHandDetails.TourneyBuyin);
                            Decimal.TryParse(EntryFeeAmount, out TheHandDetails.TourneyEntryFee);
                        }
                    }
                    else
                    {
                        LineText = CommonFunctions.GetBetween(TheLine, "#", ":");
                    }

                    // Both header forms are cut at the first " - ", which leaves a bare id such as
                    // "4567-12".
                    if (LineText.Contains(" - "))
                        LineText = LineText.Substring(0, LineText.IndexOf(" - "));

                    // An id with no hyphen returns INVALID_GAME, so the LastIndexOf call below
                    // always finds a hyphen.
                    if (!LineText.Contains("-"))
                        return "INVALID_GAME";

                    // Drops the part after the last hyphen and then removes the remaining hyphens.
                    // For example, "4567-12-3" becomes "456712".
                    TheHandDetails.GameNumber = LineText.Substring(0, LineText.LastIndexOf("-")).Replace("-", "");

                    // Only the rightmost 18 characters are kept, as in GetGameNumber.
                    if (TheHandDetails.GameNumber.Length > 18)
                        TheHandDetails.GameNumber = TheHandDetails.GameNumber.Substring(TheHandDetails.GameNumber.Length - 18, 18);

                    // Any header containing "Tournament" marks a tournament. The tourney number is
                    // the id text before its first hyphen, so "4567-12" gives "4567". The table
                    // line may replace it later.
                    if (TheLine.Contains("Tournament"))
                    {
                        TheHandDetails.IsTourney = true;
                        TheHandDetails.TourneyNumber = LineText.Substring(0, LineText.IndexOf("-"));

                        // Either of two spellings of the format sets TourneyType to "Double or
                        // Nothing". This value later controls the extra finish lines for the
                        // winner.
                        if (TheLine.Contains("Quitte ou Double") || TheLine.Contains("Double or Nothing"))
                            TheHandDetails.TourneyType = "Double or Nothing";
                    }

                    // The game description is searched for after '#', between " - " and " (". If
                    // that is empty, ": " is tried as the start. Lower-casing lets the Contains
                    // checks below ignore case.
                    string GameTypeString = CommonFunctions.GetBetween(TheLine.Substring(TheLine.IndexOf("#")), " - ", " (").ToLower();
                    if (GameTypeString == "")
                        GameTypeString = CommonFunctions.GetBetween(TheLine.Substring(TheLine.IndexOf("#")), ": ", " (").ToLower();

                    // The order matters: "omaha h/l" has to be tested before "omaha", or hi-lo
                    // games would be recorded as plain Omaha.
                    if (GameTypeString.Contains("holdem"))
                        TheHandDetails.ThePokerGame = PokerGame.TexasHoldem;
                    else if (GameTypeString.Contains("omaha h/l"))
                        TheHandDetails.ThePokerGame = PokerGame.OmahaHiLo;
                    else if (GameTypeString.Contains("omaha"))
                        TheHandDetails.ThePokerGame = PokerGame.Omaha;
                    else
                        return "INVALID_GAME";

                    // "no limit" and "pot limit" both contain "limit", so they are checked first.
                    // A description with no limit word at all defaults to no-limit.
                    if (GameTypeString.Contains("no limit"))
                        TheHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
                    else if (GameTypeString.Contains("pot limit"))
                        TheHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
                    else if (GameTypeString.Contains("limit"))
                        TheHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                    else
                        TheHandDetails.ThePokerGameType = PokerGameType.NLHoldem;

                    // The blinds come from a parenthesised group split on '/'. Two parts are small
                    // and big blind, and three are ante, small and big, so "5/10/20" gives ante 5,
                    // small 10, big 20. Any other count leaves the blinds unset, and the hand then
                    // fails the BigBlindAmount check at the end.
                    string BlindString = CommonFunctions.GetBetween(TheLine, "(", ")", true);
                    string[] BlindSplit = BlindString.Split('/');

                    if (BlindSplit.Length == 2)
                    {
                        Decimal.TryParse(BlindSplit[0], out TheHandDetails.SmallBlindAmount);
                        Decimal.TryParse(BlindSplit[1], out TheHandDetails.BigBlindAmount);
                    }
                    else if (BlindSplit.Length == 3)
                    {
                        Decimal.TryParse(BlindSplit[0], out TheHandDetails.Ante);
                        Decimal.TryParse(BlindSplit[1], out TheHandDetails.SmallBlindAmount);
                        Decimal.TryParse(BlindSplit[2], out TheHandDetails.BigBlindAmount);
                    }

                    // In limit games the first figure in the header is stored as the big blind,
                    // and the small blind becomes half of it, with 0.25 mapped to 0.12. For
                    // example, "(2/4)" gives big 2 and small 1. That big blind is also the bet
                    // size used for limit bets and raises.
                    if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                    {
                        TheHandDetails.BigBlindAmount = TheHandDetails.SmallBlindAmount;
                        if (TheHandDetails.SmallBlindAmount == 0.25M)
                            TheHandDetails.SmallBlindAmount = 0.12M;
                        else
                            TheHandDetails.SmallBlindAmount = TheHandDetails.SmallBlindAmount / 2;
                    }

                    // The date is the text after " - " with GetBetween's extra flag set. A date
                    // that does not parse throws out of ProcessHand, because no try surrounds this
                    // call.
                    string DateString = CommonFunctions.GetBetween(TheLine, " - ", "", true);
                    TheHandDetails.HandDate = GetDateFromWinamaxString(DateString);
                }
                else if (TheLine.StartsWith("Table: "))
                {
                    //Table: 2(Argent fictif)(max. 2)
                    //Table: 'TableName' 1-max
                    //Table: 'TableName' 1 (real money) - max. 6
                    try
                    {
                        // The name runs from just after ": '" to the last "' ". If either marker
                        // is missing, the start or length is out of range and Substring throws.
                        // The empty catch then leaves TableName unchanged.
                        int TableNameStart = TheLine.IndexOf(": '") + 3;
                        int TableNameEnd = TheLine.LastIndexOf("' ");
                        TheHandDetails.TableName = TheLine.Substring(TableNameStart, TableNameEnd - TableNameStart);
                    }
                    catch
                    { }

                    // The seat count is the number between the closing quote and "-max", so
                    // "'Name' 6-max" gives 6. Other layouts give 0, and the seat count is then
                    // filled in from the number of players after the loop.
                    Int32.TryParse(CommonFunctions.GetBetween(TheLine, "' ", "-max"), out TheHandDetails.MaxTableSeats);

                    // In tournaments, a parenthesised value inside the table name becomes the
                    // TourneyNumber, unless it is one of the two money labels. The name is then
                    // cut so it starts at that '('.
                    if (TheHandDetails.IsTourney)
                    {
                        string TourneyNumber = CommonFunctions.GetBetween(TheHandDetails.TableName, "(", ")", true);
                        if (TourneyNumber != "" && TourneyNumber != "real money" && TourneyNumber != "Argent fictif")
                        {
                            TheHandDetails.TourneyNumber = TourneyNumber;
                            TheHandDetails.TableName = TheHandDetails.TableName.Substring(TheHandDetails.TableName.IndexOf("("));
                        }
                    }

                    TheHandDetails.TableName = CommonFunctions.FixTableName(TheHandDetails.TableName);

                    // The button seat is the number between "Seat #" and "is the button". TryParse
                    // stores 0 when the text is not there.
                    Int32.TryParse(CommonFunctions.GetBetween(TheLine, "Seat #", "is the button"), out TheHandDetails.ButtonSeat);
                }
                else if (TheLine.StartsWith("*** PRE-FLOP ***"))
                {
                    // Marks the deal in the detail stream. In limit games, LastBetAmount starts at
                    // the big blind so that a preflop call is measured against it.
                    sb.Append("<DetailLine Action=\"DealingDownCards\" />\n");

                    if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                        LastBetAmount = TheHandDetails.BigBlindAmount;
                }
                else if (TheLine.StartsWith("Dealt to "))
                {
                    // Hole cards come in two layouts: bracketed after the name, or as the last
                    // space-separated token. Spaces, commas and dots are removed, so "[Jd Qh]"
                    // becomes "JdQh". Empty cards or the text "null" emit nothing.
                    if (TheLine.Contains(" [") && TheLine.Contains("]"))
                    {
                        //Dealt to PlayerName [Jd Qh]
                        string PlayerName = CommonFunctions.GetBetween(TheLine, "Dealt to ", " [", true);
                        string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true).Replace(" ", "").Replace(",", "").Replace(".", "");
                        if (PlayerName != "" && Cards != "" && Cards != "null")
                            sb.Append("<DetailLine PlayerName=\"" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"HeroCards\" Cards=\"" + Cards + "\" />\n");
                    }
                    else
                    {
                        // Without brackets, the last token is the cards, and the name is the line
                        // with "Dealt to " and " <cards>" removed. For example, "Dealt to P1 JdQh"
                        // gives name P1 and cards JdQh.
                        var CardString = TheLine.Trim().Replace("Dealt to ", "");
                        string[] CardStringParts = CardString.Split(' ');
                        string Cards = CardStringParts[CardStringParts.Length - 1].Replace(".", "").Replace(",", "").Replace("[", "").Replace("]", "").Replace(" ", "");
                        string PlayerName = TheLine.Replace("Dealt to ", "").Replace(" " + CardStringParts[CardStringParts.Length - 1], "");
                        if (PlayerName != "" && Cards != "" && Cards != "null")
                            sb.Append("<DetailLine PlayerName=\"" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"HeroCards\" Cards=\"" + Cards + "\" />\n");
                    }
                }
                else if (TheLine.StartsWith("Seat ") && TheLine.Contains(": ") && TheLine.Contains("(") && !SummarySection)
                {
                    try
                    {
                        //Seat 7: PlayerName (100.00)
                        string PlayerName = CommonFunctions.GetBetween(TheLine, ": ", " (");
                        // The seat number is the text between the first space and ':'. The stack
                        // is the parenthesised value with '$' removed. If either Parse throws, the
                        // empty catch skips that player entirely.
                        int SeatNumber = Int32.Parse(CommonFunctions.GetBetween(TheLine, " ", ":"));
                        decimal StackSize = Decimal.Parse(CommonFunctions.GetBetween(TheLine, "(", ")").Replace("$", ""));
                        // A zero stack is replaced by 100 big blinds, for example 200 when the big
                        // blind is 2. This works only because the header, and so the big blind,
                        // has already been parsed.
                        if (StackSize == 0)
                            StackSize = 100 * TheHandDetails.BigBlindAmount;

                        // The Seat line is appended before the dictionaries are filled. A repeated
                        // seat number or name therefore still emits the line, then throws on Add,
                        // and leaves that player out of the maps that follow.
                        sb.Append("<DetailLine PlayerName=\"" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Seat\" SeatNumber=\"" + SeatNumber + "\" StackSize=\"" + StackSize + "\"/>\n");

                        PlayerSeat ps = new PlayerSeat();
                        ps.PlayerName = PlayerName;
                        ps.StackSize = StackSize;
                        ps.SeatNumber = SeatNumber;

                        Players.Add(SeatNumber, ps);
                        PlayerStackSizeSimple.Add(PlayerName, ps.StackSize);

                        // Each seated player starts at 0 in both put-in maps. Later action lines
                        // index these maps directly, so an action by a name that never had a seat
                        // line throws KeyNotFoundException out of ProcessHand.
                        PlayerPutInThisStreet.Add(PlayerName, 0);
                        PlayerPutInThisStreetSimple.Add(PlayerName, 0);

                        // Stacks are summed only in tournaments, where the total drives the
                        // estimate of the field size.
                        if (TheHandDetails.IsTourney)
                            TotalStackSizes += ps.StackSize;
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TheLine.StartsWith("*** SUMMARY ***"))
                {
                    // From here on, seat, collect, uncalled-bet and action lines are ignored. Show
                    // and muck lines are still read.
                    SummarySection = true;
                }
                else if (TheLine.StartsWith("*** FLOP ***"))
                {
                    // A second flop header returns "Parsing Error". The turn and river headers
                    // have no such check.
                    if (!BeforeFlop)
                    {
                        return "Parsing Error";
                    }

                    BeforeFlop = false;
                    // The street just finished is snapshotted. Then the street totals and
                    // LastBetAmount are reset to 0, so flop calls and raises are measured from
                    // scratch. The whole-hand map keeps its totals.
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    LastBetAmount = 0;

                    // Flop cards lose spaces and commas, so "[As Kd 2c]" becomes "AsKd2c".
                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    sb.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + Cards + "\" />\n");
                }
                else if (TheLine.StartsWith("*** TURN ***"))
                {
                    // On the turn, BeforeTurn is set so that limit bets and raises double, and the
                    // street totals are reset as at the flop.
                    BeforeFlop = false;
                    BeforeTurn = true;
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    LastBetAmount = 0;

                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true);
                    sb.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + Cards + "\" />\n");
                }
                else if (TheLine.StartsWith("*** RIVER ***"))
                {
                    // On the river, BeforeTurn is cleared but BeforeRiver keeps the doubled limit
                    // sizing.
                    BeforeFlop = false;
                    BeforeTurn = false;
                    BeforeRiver = true;
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    LastBetAmount = 0;

                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true);
                    sb.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + Cards + "\" />\n");
                }
                else if (TheLine.IndexOf(" shows [") > 0)
                {
                    //PlayerName shows [8s 8d]. Combination: Full house - Eights full of Eights - (Hand ranking: 11/82)
                    string PlayerName = TheLine.Substring(0, TheLine.IndexOf(" shows [")).Trim();
                    // The player's name is everything before " shows [". Cards lose spaces and
                    // commas, so "[As Kd]" becomes "AsKd".
                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    sb.Append("<DetailLine PlayerName=\"" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Shows\" Cards=\"" + Cards + "\"/>\n");
                }
                else if (TheLine.Contains(" mucked [") && TheLine.StartsWith("Seat "))
                {
                    // Summary muck lines start with "Seat N: ". The name is the text between ": "
                    // and "mucked", with the button and blind labels removed and then trimmed.
                    string PlayerName = CommonFunctions.GetBetween(TheLine, ": ", "mucked").Replace("(button)", "").Replace("(small blind)", "").Replace("(big blind)", "").Trim();
                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true).Replace(" ", "");
                    sb.Append("<DetailLine PlayerName=\"" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Mucks\" Cards=\"" + Cards + "\"/>\n");
                }
                else if (TheLine.IndexOf(" collected ") > 0 && TheLine.Contains(" from ") && !SummarySection)
                {
                    //PlayerName collected 0.05 from pot
                    string PlayerName = TheLine.Substring(0, TheLine.LastIndexOf(" collected ")).Trim();
                    // The name is everything before the last " collected ", so a name that itself
                    // contains that word still splits correctly. decimal.Parse throws out of the
                    // method if the amount text is not a number.
                    decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(TheLine, "collected ", " from", true));
                    sb.Append("<DetailLine PlayerName=\"" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Wins\" Amount=\"" + Amount + "\"/>\n");

                    // Winnings add up per XML-escaped name, so a player who collects 3 and then 5
                    // from two pots ends with 8.
                    if (!PlayerWinningsSimple.ContainsKey(PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;")))
                        PlayerWinningsSimple.Add(PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;"), 0);
                    PlayerWinningsSimple[PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;")] = PlayerWinningsSimple[PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;")] + Amount;
                }
                else if (TheLine.StartsWith("Uncalled bet of ") && TheLine.Contains(" returned to ") && !SummarySection)
                {
                    //Uncalled bet of 0.49 returned to PlayerName
                    string PlayerName = CommonFunctions.GetBetween(TheLine, " returned to ", "", true);
                    // The amount lies between "Uncalled bet of " and " returned to ", with spaces
                    // removed. The name is everything after " returned to ".
                    decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(TheLine, "Uncalled bet of ", " returned to ", true).Replace(" ", ""));
                    sb.Append("<DetailLine PlayerName=\"" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Returned\" Amount=\"" + Amount + "\"/>\n");

                    // The returned bet counts as money back to the player, added to the same
                    // per-name total as pots collected.
                    if (!PlayerWinningsSimple.ContainsKey(PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;")))
                        PlayerWinningsSimple.Add(PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;"), 0);

                    PlayerWinningsSimple[PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;")] = PlayerWinningsSimple[PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;")] + Amount;

                    // The returned chips are taken back out of both put-in maps, so a bet of 10
                    // with 6 returned leaves 4 committed. The raw name is used here and must match
                    // a seated player.
                    PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] - Amount;
                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] - Amount;
                }
                else
                {
                    // These section markers, totals and muck notices contain nothing the action
                    // parser needs, so they are skipped before it runs.
                    if (TheLine.StartsWith("*** ANTE/BLINDS ***")
                        || TheLine.StartsWith("*** SHOW DOWN ***")
                        || TheLine.StartsWith("Total pot")
                        || TheLine.EndsWith("mucks hand"))
                    {
                        continue;
                    }

                    // Every remaining line before the summary is read as "name action [amount]",
                    // and the action is matched by the switch below.
                    if (!SummarySection)
                    {
                        decimal ActionAmount = 0;
                        string Action = "";
                        string PlayerName = "";
                        // The all-in and out-of-position phrases are removed so that the amount,
                        // when there is one, is the last token.
                        string ParsedLine = TheLine.Replace(" and is all-in", "").Replace(" out of position", "");
                        string[] TheLineParts = ParsedLine.Split(' ');
                        int NameLength = TheLineParts.Length - 1;
                        // When the last token is a number, it is the amount and the action word
                        // comes just before it. Otherwise the last word is the action and the
                        // amount stays 0.
                        if (decimal.TryParse(TheLineParts[TheLineParts.Length - 1], out ActionAmount))
                        {
                            Action = TheLineParts[TheLineParts.Length - 2].ToLower();

                            // Blind and ante short forms take one more word. For example, "P1
                            // posts ante 5" gives the action "posts ante", amount 5, and a
                            // one-word name.
                            if (Action == "sb" || Action == "bb" || Action == "ante")
                            {
                                Action = TheLineParts[TheLineParts.Length - 3].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 3;
                            }
                            else if (Action == "to")
                            {
                                // For "P1 raises to 60", the word before "to" gives "raises to".
                                // For "P1 raises 20 to 60", the first result is "20 to"; the word
                                // before that is "raises", so the action becomes "raises to" with
                                // amount 60, and the name ends one word earlier.
                                Action = TheLineParts[TheLineParts.Length - 3].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 3;
                                if (Action != "raises to" && TheLineParts[TheLineParts.Length - 4].ToLower() == "raises")
                                {
                                    Action = "raises to";
                                    NameLength = TheLineParts.Length - 4;
                                }
                            }
                            else if (Action == "blind")
                            {
                                // "P1 posts small blind 5" gives the action "posts small blind"
                                // and amount 5, and the name is every token before "posts".
                                Action = TheLineParts[TheLineParts.Length - 4].ToLower() + " " + TheLineParts[TheLineParts.Length - 3].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 4;
                            }
                            else
                                NameLength = TheLineParts.Length - 2;
                        }
                        else
                        {
                            // Without an amount, as in "P1 folds", the last word is the action and
                            // all earlier words form the name. Blind words are joined the same
                            // way, so an amountless post still reaches its case and falls back to
                            // the header blind.
                            Action = TheLineParts[TheLineParts.Length - 1].ToLower();
                            if (Action == "sb" || Action == "bb" || Action == "ante" || Action == "to")
                            {
                                Action = TheLineParts[TheLineParts.Length - 2].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 2;
                            }
                            else if (Action == "blind")
                            {
                                Action = TheLineParts[TheLineParts.Length - 3].ToLower() + " " + TheLineParts[TheLineParts.Length - 2].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 3;
                            }
                        }
                        // The name is rebuilt from every token before the action words, so names
                        // that contain spaces survive.
                        for (int s = 0; s < NameLength; s++)
                            PlayerName += " " + TheLineParts[s];
                        PlayerName = PlayerName.Trim();

                        string EscapedPlayerName = PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
                        // Actions that match no case fall through the switch and have no effect.
                        switch (Action)
                        {
                            // Antes count toward the whole-hand total but not the street total, so
                            // they do not affect how calls are matched. The largest ante seen
                            // replaces the one from the header.
                            case "posts ante":
                            case "post ante":
                            case "posted ante":
                                sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"PostedAnte\" Amount=\"" + ActionAmount + "\"/>\n");
                                PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionAmount;
                                if (ActionAmount > TheHandDetails.Ante)
                                    TheHandDetails.Ante = ActionAmount;
                                break;
                            case "posts sb":
                            case "post sb":
                            case "posted sb":
                            case "posts small blind":
                            case "post small blind":
                            case "posted small blind":
                                // A small blind with no amount uses the header's small blind. If
                                // that is also 0, the hand returns INVALID_GAME.
                                if (ActionAmount == 0)
                                {
                                    if (TheHandDetails.SmallBlindAmount == 0)
                                        return "INVALID_GAME";
                                    ActionAmount = TheHandDetails.SmallBlindAmount;
                                }
                                // In cash games, the posted amount replaces the header's small
                                // blind unless it equals the poster's whole stack. For example, a
                                // player with 0.50 left who posts 0.50 does not change a blind of
                                // 1.
                                if (!TheHandDetails.IsTourney && PlayerStackSizeSimple[PlayerName] != ActionAmount)
                                    TheHandDetails.SmallBlindAmount = ActionAmount;
                                PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionAmount;
                                // Only the first small-blind post counts in the street total and
                                // is logged as PostedSB. Later posts are logged as PostedDead and
                                // go only into the whole-hand total.
                                if (!PostedSB)
                                {
                                    PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + ActionAmount;
                                    sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"PostedSB\" Amount=\"" + ActionAmount + "\"/>\n");
                                }
                                else
                                    sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"PostedDead\" Amount=\"" + ActionAmount + "\"/>\n");
                                PostedSB = true;
                                // LastBetAmount takes the small blind only if it is still 0. A big
                                // blind posted earlier keeps its larger value.
                                if (LastBetAmount == 0)
                                    LastBetAmount = ActionAmount;
                                break;
                            case "posts bb":
                            case "post bb":
                            case "posted bb":
                            case "posts big blind":
                            case "post big blind":
                            case "posted big blind":
                                // A big blind with no amount uses the header's big blind. If that
                                // is also 0, the hand returns INVALID_GAME.
                                if (ActionAmount == 0)
                                {
                                    if (TheHandDetails.BigBlindAmount == 0)
                                        return "INVALID_GAME";
                                    ActionAmount = TheHandDetails.BigBlindAmount;
                                }
                                // The first big blind is logged as PostedBB and later ones as
                                // PostedBlind. All of them count in both totals and set
                                // LastBetAmount to their amount.
                                if (PostedBB)
                                    sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"PostedBlind\" Amount=\"" + ActionAmount + "\"/>\n");
                                else
                                {
                                    sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"PostedBB\" Amount=\"" + ActionAmount + "\"/>\n");
                                    PostedBB = true;
                                }
                                PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + ActionAmount;
                                PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionAmount;
                                LastBetAmount = ActionAmount;
                                break;
                            case "folds":
                            case "fold":
                            case "folded":
                                sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"Folds\" />\n");
                                break;
                            case "checks":
                            case "check":
                            case "checked":
                                sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"Checks\"/>\n");
                                break;
                            case "calls":
                            case "call":
                            case "called":
                                // In limit games the reported call amount is ignored and
                                // recomputed as the gap to LastBetAmount. For example, a bet of 4
                                // with 2 already in gives a call of 2.
                                if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                                {
                                    ActionAmount = LastBetAmount - PlayerPutInThisStreet[PlayerName];
                                }

                                // The reported figure may be a total or an increment, so the
                                // checks below resolve it. If it equals LastBetAmount, it is
                                // treated as a total. If adding this street's chips reaches
                                // LastBetAmount, it is kept as an increment. If it exactly empties
                                // the stack, it is kept as an all-in increment.
                                decimal CalculatedAmount1 = ActionAmount;

                                // If the figure equals LastBetAmount, the player's street chips
                                // are subtracted. For example, with 1 in and a bet of 2, "calls 2"
                                // records 1. With nothing in, the figure is unchanged.
                                if (CalculatedAmount1 == LastBetAmount)
                                {
                                    CalculatedAmount1 = CalculatedAmount1 - PlayerPutInThisStreet[PlayerName];
                                }
                                else if (CalculatedAmount1 + PlayerPutInThisStreet[PlayerName] == LastBetAmount)
                                {
                                    //good
                                }
                                else if (CalculatedAmount1 + PlayerPutInThisStreetSimple[PlayerName] == PlayerStackSizeSimple[PlayerName])
                                {
                                    //good
                                }
                                else if (CalculatedAmount1 - PlayerPutInThisStreet[PlayerName] + PlayerPutInThisStreetSimple[PlayerName] == PlayerStackSizeSimple[PlayerName])
                                {
                                    // This all-in case reads the figure as a street total: the
                                    // figure minus this street's chips, plus the whole-hand total,
                                    // equals the starting stack, so the street chips are
                                    // subtracted. A figure that matches none of the cases is
                                    // recorded as given.
                                    CalculatedAmount1 = CalculatedAmount1 - PlayerPutInThisStreet[PlayerName];
                                }

                                // The resolved increment is added to both totals and logged on the
                                // Calls line.
                                PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + CalculatedAmount1;
                                PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + CalculatedAmount1;
                                sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"Calls\" Amount=\"" + CalculatedAmount1 + "\"/>\n");

                                break;
                            case "bets":
                            case "bet":
                                // Limit bets ignore the reported amount and use one big blind
                                // before the turn and two from the turn on. With a big blind of 2,
                                // that is 2 on the flop and 4 on the turn.
                                if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                                {
                                    if (BeforeTurn || BeforeRiver)
                                        ActionAmount = TheHandDetails.BigBlindAmount * 2;
                                    else
                                        ActionAmount = TheHandDetails.BigBlindAmount;
                                }

                                // A bet is taken as the full amount put in on top of nothing, and
                                // it becomes the new level to call.
                                PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + ActionAmount;
                                PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionAmount;
                                sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"Bets\" Amount=\"" + ActionAmount + "\"/>\n");
                                LastBetAmount = ActionAmount;
                                break;
                            case "raises":
                            case "raise":
                            case "raised":
                            case "raises to":
                            case "raise to":
                            case "raised to":
                                // Limit raises add one bet size to LastBetAmount. For example, 2
                                // preflop with a big blind of 2 raises to 4.
                                if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                                {
                                    if (BeforeTurn || BeforeRiver)
                                        ActionAmount = LastBetAmount + (TheHandDetails.BigBlindAmount * 2);
                                    else
                                        ActionAmount = LastBetAmount + TheHandDetails.BigBlindAmount;
                                }

                                // Every raise form is treated as a total to reach. Only the
                                // difference from this street's chips is added and logged, so with
                                // 10 in, a raise to 60 records 50. LastBetAmount becomes the
                                // total.
                                decimal ActionDifference = ActionAmount - PlayerPutInThisStreet[PlayerName];
                                PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + ActionDifference;
                                PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionDifference;
                                sb.Append("<DetailLine PlayerName=\"" + EscapedPlayerName + "\" Action=\"Raises\" Amount=\"" + ActionDifference + "\"/>\n");
                                LastBetAmount = ActionAmount;
                                break;
                        }
                    }
                }
            }

            //Tourneys vary as to whether these exist or not, and if they do the formula Winamax use to calculate TourneySize and TourneyTables are different. 
            //Best to calculate (average) TourneySize and TourneyTables based off the available seats (. 
            if (TheHandDetails.IsTourney)
            {
                // For tournaments, size is estimated as the total stacks divided by 1500, rounded
                // by Convert.ToInt32 to the nearest integer, with ties going to even. It is used
                // only if it exceeds TourneySize. If it does not divide exactly, total/3000 is
                // used instead. For example, 9000 gives 6, while 9100 gives 6 and then 3.
                if (Convert.ToInt32(TotalStackSizes / 1500) > TheHandDetails.TourneySize)
                {
                    TheHandDetails.TourneySize = Convert.ToInt32(TotalStackSizes / 1500);
                    if ((TheHandDetails.TourneySize * 1500) != TotalStackSizes)
                        TheHandDetails.TourneySize = Convert.ToInt32(TotalStackSizes / 3000);

                    // Tables come from integer division of size by seats: 18 players at 6 seats
                    // gives 3 tables, 12 gives 2, and a missing seat count gives 1.
                    if (TheHandDetails.MaxTableSeats > 0 && (TheHandDetails.TourneySize / TheHandDetails.MaxTableSeats) >= 3)
                        TheHandDetails.TourneyTables = 3;
                    else if (TheHandDetails.MaxTableSeats > 0 && (TheHandDetails.TourneySize / TheHandDetails.MaxTableSeats) >= 2)
                        TheHandDetails.TourneyTables = 2;
                    else
                        TheHandDetails.TourneyTables = 1;
                }

                //Turbo
                if (TotalStackSizes == 1500 * TheHandDetails.MaxTableSeats)
                {
                    // The fixed totals below override the estimate. A total of exactly 1500 per
                    // seat means one table whose size is the seat count, for example 9000 at a
                    // 6-seat table gives size 6.
                    TheHandDetails.TourneyTables = 1;
                    TheHandDetails.TourneySize = TheHandDetails.MaxTableSeats;
                }
                //Hyper Turbo
                else if (TotalStackSizes == 3000 || TotalStackSizes == 4500)
                {
                    //heads up hyper will be 3k as well :)
                    if (TheHandDetails.MaxTableSeats != 2 || TotalStackSizes == 4500)
                    {
                        // For a total of 3000 or 4500, except 3000 at a two-seat table: one table,
                        // size 6 at six seats, otherwise 9 for 4500 or 6 for 3000, with speed 3
                        // and type "Hyper Turbo".
                        TheHandDetails.TourneyTables = 1;

                        if (TheHandDetails.MaxTableSeats == 6)
                            TheHandDetails.TourneySize = 6;
                        else if (TotalStackSizes == 4500)
                            TheHandDetails.TourneySize = 9;
                        else
                            TheHandDetails.TourneySize = 6;

                        TheHandDetails.TourneySpeed = 3;
                        TheHandDetails.TourneyType = "Hyper Turbo";
                    }
                    else if (TheHandDetails.MaxTableSeats == 2)
                    {
                        // A total of 3000 at a two-seat table gives size 2 and clears TourneyType.
                        // That also removes any double-or-nothing label before the finish step.
                        TheHandDetails.TourneyTables = 1;
                        TheHandDetails.TourneySize = TheHandDetails.MaxTableSeats;
                        TheHandDetails.TourneyType = "";
                    }
                }
                //Supersonic Hyper Turbo - 9 Handed
                else if (TotalStackSizes == 5000)
                {
                    // A total of 5000 sets one table of size 10 with speed 3.
                    TheHandDetails.TourneyTables = 1;
                    TheHandDetails.TourneySize = 10;
                    TheHandDetails.TourneySpeed = 3;
                    TheHandDetails.TourneyType = "Hyper Turbo";
                }
                //Supersonic Hyper Turbo - 2 Handed
                else if (TotalStackSizes == 1000)
                {
                    // A total of 1000 sets one table of size 2 with speed 3.
                    TheHandDetails.TourneyTables = 1;
                    TheHandDetails.TourneySize = 2;
                    TheHandDetails.TourneySpeed = 3;
                    TheHandDetails.TourneyType = "Hyper Turbo";
                }
            }

            if (TheHandDetails.IsTourney)
            {
                // GetCalculatedFinishes receives starting stacks, whole-hand chips committed and
                // winnings, all keyed by name. Each entry it returns is emitted as a
                // TourneyFinished line with its int value as the Amount.
                Dictionary<string, int> CalculatedPlayerResults = CommonFunctions.GetCalculatedFinishes(PlayerStackSizeSimple, PlayerPutInThisStreetSimple, PlayerWinningsSimple);

                if (CalculatedPlayerResults.Count > 0)
                {
                    //double or nothing will sometimes have x players and then an x+1, which I'm assuming is the bounty win
                    if (TheHandDetails.TourneyType == "Double or Nothing" && CalculatedPlayerResults.ContainsValue(6))
                    {
                        // In double-or-nothing hands where some result equals 6, every seated name
                        // missing from the results gets finish 1 and winnings of twice the buy-in,
                        // for example 10 for a buy-in of 5.
                        foreach (var TheOne in PlayerStackSizeSimple)
                        {
                            if (!CalculatedPlayerResults.ContainsKey(TheOne.Key))
                            {
                                sb.Append("<DetailLine PlayerName=\"" + TheOne.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"1\"/>\n");
                                sb.Append("<DetailLine PlayerName=\"" + TheOne.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + TheHandDetails.TourneyBuyin * 2 + "\"/>\n");
                            }
                        }
                    }

                    // Each calculated result becomes one TourneyFinished line, after any lines
                    // added for double-or-nothing winners.
                    foreach (KeyValuePair<string, int> TheResult in CalculatedPlayerResults)
                    {
                        sb.Append("<DetailLine PlayerName=\"" + TheResult.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + TheResult.Value + "\"/>\n");
                    }
                }
            }

            // A hand with no big blind or no id is marked as an error and returns an empty string.
            if (TheHandDetails.BigBlindAmount == 0 || TheHandDetails.GameNumber == "")
                TheHandDetails.IsError = true;

            if (TheHandDetails.IsError)
            {
                return "";
            }
            else
            {
                try
                {
                    // When the table line gave no seat count, the number of seated players is
                    // rounded up to 2, 5, 9 or 10. For example, 7 players give 9.
                    if (TheHandDetails.MaxTableSeats == 0)
                        if (PlayerPutInThisStreetSimple.Count <= 2)
                            TheHandDetails.MaxTableSeats = 2;
                        else if (PlayerPutInThisStreetSimple.Count <= 5)
                            TheHandDetails.MaxTableSeats = 5;
                        else if (PlayerPutInThisStreetSimple.Count <= 9)
                            TheHandDetails.MaxTableSeats = 9;
                        else
                            TheHandDetails.MaxTableSeats = 10;

                    // The header attributes are written with XmlWriter into a StringBuilder. The
                    // detail fragments are written raw between hand-written DetailLines tags, so
                    // the escaping done when each fragment was built is all they get.
                    StringBuilder TheXML = new StringBuilder();
                    XmlWriter xmlWriter = XmlWriter.Create(TheXML);
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement("HandDetails");
                    xmlWriter.WriteAttributeString("SiteName", TheHandDetails.SiteName);
                    xmlWriter.WriteAttributeString("GameNumber", TheHandDetails.GameNumber);
                    xmlWriter.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(TheHandDetails.ThePokerGame));
                    xmlWriter.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(TheHandDetails.ThePokerGameType));
                    xmlWriter.WriteAttributeString("BigBlindAmount", TheHandDetails.BigBlindAmount.ToString());
                    xmlWriter.WriteAttributeString("SmallBlindAmount", TheHandDetails.SmallBlindAmount.ToString());
                    xmlWriter.WriteAttributeString("Ante", TheHandDetails.Ante.ToString());
                    // Dates are written as "MMM dd,yyyy HH:mm:ss" under the en-US culture set at
                    // entry.
                    xmlWriter.WriteAttributeString("HandDate", TheHandDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
                    xmlWriter.WriteAttributeString("TableName", TheHandDetails.TableName);
                    xmlWriter.WriteAttributeString("RealMoney", TheHandDetails.IsRealMoney.ToString());
                    xmlWriter.WriteAttributeString("IsTourney", TheHandDetails.IsTourney.ToString());
                    xmlWriter.WriteAttributeString("TourneyBuyin", TheHandDetails.TourneyBuyin.ToString());
                    xmlWriter.WriteAttributeString("TourneyEntryFee", TheHandDetails.TourneyEntryFee.ToString());
                    xmlWriter.WriteAttributeString("TourneyNumber", TheHandDetails.TourneyNumber);
                    xmlWriter.WriteAttributeString("TourneyType", TheHandDetails.TourneyType);
                    xmlWriter.WriteAttributeString("TourneyTables", TheHandDetails.TourneyTables.ToString());
                    xmlWriter.WriteAttributeString("TourneySpeed", TheHandDetails.TourneySpeed.ToString());
                    // TourneySize is written only when it is positive, so cash hands leave it out.
                    if (TheHandDetails.TourneySize > 0)
                        xmlWriter.WriteAttributeString("TourneySize", TheHandDetails.TourneySize.ToString());
                    xmlWriter.WriteAttributeString("ButtonSeat", TheHandDetails.ButtonSeat.ToString());
                    xmlWriter.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(TheHandDetails.Currency));
                    xmlWriter.WriteAttributeString("MaxSeats", TheHandDetails.MaxTableSeats.ToString());
                    xmlWriter.WriteRaw("\n<DetailLines>\n");
                    xmlWriter.WriteRaw(sb.ToString());
                    xmlWriter.WriteRaw("</DetailLines>");
                    xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndDocument();
                    xmlWriter.Flush();
                    xmlWriter.Close();
                    return TheXML.ToString();
                }
                catch
                {
                    // Any exception while the XML is written returns an empty string instead of a
                    // partial document.
                    return "";
                }
            }
        }

        /// <summary>
        /// Reads a tournament summary for the account holder and returns one XML document. It holds
        /// a finish line, plus winnings, rebuy and addon lines when these are present. It returns
        /// "SKIP_HAND" for very short input and an empty string when no player line is found.
        /// </summary>
        public static string ProcessSummary(string Hand, string Filename)
        {
            // The culture is set to en-US as in ProcessHand, so that the amounts and dates written
            // parse and print with '.' decimals.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            HandDetails TheHandDetails = new HandDetails();
            // PartialHandDate becomes the start time plus the time played. It stays MinValue
            // unless a duration line follows a valid start date.
            DateTime PartialHandDate = DateTime.MinValue;
            string UserName = "";
            Int32 FinishPosition = 0;
            decimal TotalWinAmount = 0;
            decimal RebuyCost = 0;
            decimal RebuyCount = 0;
            decimal AddonCost = 0;
            decimal AddonCount = 0;
            TheHandDetails.TourneyCurrency = CurrencyType.Currency_Euro;

            // The same carriage-return and symbol removal as the hand parsers, but there is no
            // FindCurrency pass.
            Hand = Hand.Replace("\r", "").Replace("�", "").Replace("â‚¬", "").Replace("\uE282AC", "").Replace("€", "").Replace("â\u0082¬", "");

            string LineBreak = GetLineBreak(Hand);
            string[] TheLines = Hand.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);

            // Input with three or fewer non-empty lines returns SKIP_HAND.
            if (TheLines.Length <= 3)
                return "SKIP_HAND";

            // Speed defaults to 2. Only "semiturbo", which sets 1, and "turbo", which sets 3,
            // change it.
            TheHandDetails.TourneySpeed = 2;
            for (int LineNum = 0; LineNum < TheLines.Length; LineNum++)
            {
                string TheLine = TheLines[LineNum];

                if (TheLine.StartsWith("Winamax Poker - Tournament") || TheLine.StartsWith("T14 Poker - Tournament"))
                {
                    // The tournament number is the parenthesised text in the header line.
                    TheHandDetails.TourneyNumber = CommonFunctions.GetBetween(TheLine, "(", ")", true);
                }
                else if (TheLine.StartsWith("Player"))
                {
                    // The user is the trimmed text after ": " on a line starting with "Player".
                    // Without such a line the method returns an empty string.
                    UserName = CommonFunctions.GetBetween(TheLine, ": ", "").Trim();
                }
                else if (TheLine.StartsWith("Buy-In"))
                {
                    // Buy-in and fee are split at '+', so ": 10+1" gives 10 and 1. A value that
                    // fails to parse is stored as 0.
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, ": ", "+"), out TheHandDetails.TourneyBuyin);
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, "+", ""), out TheHandDetails.TourneyEntryFee);
                }
                else if (TheLine.StartsWith("Rebuy cost"))
                {
                    //Rebuy cost: 9 12 15 18 21
                    string[] TheRebuyCosts = CommonFunctions.GetBetween(TheLine, ":", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // The costs of all levels are summed, so "9 12 15 18 21" gives 75. Tokens that
                    // are not positive or do not parse are skipped. A later line repeating the
                    // label starts the sum again.
                    RebuyCost = 0;
                    foreach (string Amount in TheRebuyCosts)
                    {
                        Decimal RebuyInstance = 0;
                        Decimal.TryParse(Amount.Trim(), out RebuyInstance);
                        if (RebuyInstance > 0)
                            RebuyCost += RebuyInstance;
                    }
                }
                else if (TheLine.StartsWith("Addon cost"))
                {
                    //Addon cost: 9 12 15 18 21
                    string[] TheAddonCosts = CommonFunctions.GetBetween(TheLine, ":", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Addon costs are summed the same way as rebuy costs and later multiplied by
                    // the addon count.
                    AddonCost = 0;
                    foreach (string Amount in TheAddonCosts)
                    {
                        Decimal AmountInstance = 0;
                        Decimal.TryParse(Amount.Trim(), out AmountInstance);
                        if (AmountInstance > 0)
                            AddonCost += AmountInstance;
                    }
                }
                else if (TheLine.StartsWith("Registered players"))
                {
                    // Tables follow the number of registered players: up to 10 is 1 table, 11 to
                    // 18 is 2, and 19 or more is 3. For example, 15 players give 2.
                    Int32.TryParse(CommonFunctions.GetBetween(TheLine, ": ", ""), out TheHandDetails.TourneySize);
                    if (TheHandDetails.TourneySize <= 10)
                        TheHandDetails.TourneyTables = 1;
                    else if (TheHandDetails.TourneySize >= 19)
                        TheHandDetails.TourneyTables = 3;
                    else
                        TheHandDetails.TourneyTables = 2;
                }
                else if (TheLine.StartsWith("Speed"))
                {
                    // The speed text is compared exactly after ": ". Any other value keeps the
                    // default of 2.
                    string TourneySpeedString = CommonFunctions.GetBetween(TheLine, ": ", "");
                    if (TourneySpeedString == "semiturbo")
                        TheHandDetails.TourneySpeed = 1;
                    else if (TourneySpeedString == "turbo")
                        TheHandDetails.TourneySpeed = 3;
                }
                else if (TheLine.StartsWith("Tournament started"))
                {
                    //Tournament started 2014/06/08 15:50:01 UTC
                    try
                    {
                        // The start time is parsed with GetDateFromWinamaxString. If it throws,
                        // the catch leaves HandDate at its previous value.
                        TheHandDetails.HandDate = GetDateFromWinamaxString(CommonFunctions.GetBetween(TheLine, "started ", ""));
                    }
                    catch
                    { }
                }
                else if (TheLine.StartsWith("You played"))
                {
                    //You played: 32h 57min 59s Bustout: 06/08/2014 17:02:54 UTC
                    if (TheHandDetails.HandDate == DateTime.MinValue)
                        continue;

                    try
                    {
                        // Each token adds time according to its suffix: 's' for seconds, "min" for
                        // minutes, 'h' for hours, 'd' for days. So "2h 5min 9s" adds 2:05:09.
                        // Tokens with none of these suffixes are ignored. A bad number throws into
                        // the catch, which keeps whatever was already added.
                        string[] PlayTimeElements = CommonFunctions.GetBetween(TheLine, "played ", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        PartialHandDate = TheHandDetails.HandDate;
                        foreach (string PlayTimeElement in PlayTimeElements)
                        {
                            if (PlayTimeElement.EndsWith("s"))
                                PartialHandDate = PartialHandDate.AddSeconds(Int32.Parse(PlayTimeElement.Substring(0, PlayTimeElement.Length - 1)));
                            else if (PlayTimeElement.EndsWith("min"))
                                PartialHandDate = PartialHandDate.AddMinutes(Int32.Parse(PlayTimeElement.Substring(0, PlayTimeElement.Length - 3)));
                            else if (PlayTimeElement.EndsWith("h"))
                                PartialHandDate = PartialHandDate.AddHours(Int32.Parse(PlayTimeElement.Substring(0, PlayTimeElement.Length - 1)));
                            else if (PlayTimeElement.EndsWith("d"))
                                PartialHandDate = PartialHandDate.AddDays(Int32.Parse(PlayTimeElement.Substring(0, PlayTimeElement.Length - 1)));
                        }
                    }
                    catch { }
                }
                else if (TheLine.StartsWith("You finished in"))
                {
                    //You finished in 6th place
                    string FinishPositionString = CommonFunctions.GetBetween(TheLine, "finished in ", " place", false).Replace("st", "").Replace("nd", "").Replace("rd", "").Replace("th", "");
                    // Ordinal suffixes are removed before parsing, so "22nd" gives 22. If parsing
                    // fails, FinishPosition is 0.
                    Int32.TryParse(FinishPositionString, out FinishPosition);
                }
                else if (TheLine.StartsWith("You won"))
                {
                    // The amount is the text after "You won ". If it does not parse, the total is
                    // 0 and no winnings line is written.
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, "You won ", ""), out TotalWinAmount);
                }
                else if (TheLine.StartsWith("Your rebuys"))
                {
                    // The number of rebuys, read after ':'. It is multiplied by the summed rebuy
                    // cost when the output is written.
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, ":", "").Trim(), out RebuyCount);
                }
                else if (TheLine.StartsWith("Your addons"))
                {
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, ":", "").Trim(), out AddonCount);
                }
            }

            // Without a player name there is no one to attach results to, so the method returns an
            // empty string.
            if (UserName == "")
                return "";

            // When no played time was added, the end time equals the start time.
            if (PartialHandDate == DateTime.MinValue)
                PartialHandDate = TheHandDetails.HandDate;

            StringBuilder sb = new StringBuilder();
            XmlWriter xmlWriter = XmlWriter.Create(sb);
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("HandDetails");
            xmlWriter.WriteAttributeString("SiteName", "Winamax");
            xmlWriter.WriteAttributeString("IsSummary", "true");
            // HandDate holds the start and end times joined by '|', both formatted as "MMM dd,yyyy
            // HH:mm:ss".
            xmlWriter.WriteAttributeString("HandDate", TheHandDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss") + "|" + PartialHandDate.ToString("MMM dd,yyyy HH:mm:ss"));
            xmlWriter.WriteAttributeString("RealMoney", "true");
            xmlWriter.WriteAttributeString("IsTourney", "true");
            xmlWriter.WriteAttributeString("TourneyBuyin", TheHandDetails.TourneyBuyin.ToString());
            xmlWriter.WriteAttributeString("TourneyEntryFee", TheHandDetails.TourneyEntryFee.ToString());
            xmlWriter.WriteAttributeString("TourneyNumber", TheHandDetails.TourneyNumber);
            xmlWriter.WriteAttributeString("TourneyCurrency", CommonFunctions.GetCurrencyString(TheHandDetails.TourneyCurrency));
            xmlWriter.WriteAttributeString("TourneySize", TheHandDetails.TourneySize.ToString());
            xmlWriter.WriteAttributeString("TourneyTables", TheHandDetails.TourneyTables.ToString());
            xmlWriter.WriteAttributeString("TourneySpeed", TheHandDetails.TourneySpeed.ToString());
            xmlWriter.WriteAttributeString("Currency", "EUR");
            xmlWriter.WriteRaw("\n<DetailLines>\n");

            // The finish line is always written, with 0 when no place was parsed.
            xmlWriter.WriteRaw("<DetailLine PlayerName=\"" + UserName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + FinishPosition + "\"/>\n");
            
            if (TotalWinAmount > 0)
                xmlWriter.WriteRaw("<DetailLine PlayerName=\"" + UserName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + TotalWinAmount + "\"/>\n");
            
            // The rebuy amount is the count times the summed costs, so 2 rebuys with costs
            // totalling 75 give 150. It is written only when both values are positive.
            if (RebuyCount > 0 && RebuyCost > 0)
                xmlWriter.WriteRaw("<DetailLine PlayerName=\"" + UserName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyRebuys\" Amount=\"" + RebuyCount * RebuyCost + "\"/>\n");
            
            // Addons use the same TourneyRebuys action name, so a player with both rebuys and
            // addons gets two TourneyRebuys lines.
            if (AddonCount > 0 && AddonCost > 0)
                xmlWriter.WriteRaw("<DetailLine PlayerName=\"" + UserName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyRebuys\" Amount=\"" + AddonCount * AddonCost + "\"/>\n");
            

            xmlWriter.WriteRaw("</DetailLines>");
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Flush();
            xmlWriter.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Parses a summary the same way as ProcessSummary, but puts the results into handLines and
        /// handDetailSection and returns "Parser_Version_2" on success. Both outputs are created
        /// before any early return, so callers always receive non-null objects.
        /// </summary>
        public static string ProcessSummaryVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();
            // IsSummary is set before parsing, so it is already true even when the method returns
            // early.
            handDetailSection.IsSummary = true;

            HandDetails TheHandDetails = new HandDetails();
            DateTime PartialHandDate = DateTime.MinValue;
            string UserName = "";
            Int32 FinishPosition = 0;
            decimal TotalWinAmount = 0;
            decimal RebuyCost = 0;
            decimal RebuyCount = 0;
            decimal AddonCost = 0;
            decimal AddonCount = 0;
            TheHandDetails.TourneyCurrency = CurrencyType.Currency_Euro;

            Hand = Hand.Replace("\r", "").Replace("�", "").Replace("â‚¬", "").Replace("\uE282AC", "").Replace("€", "").Replace("â\u0082¬", "");

            string LineBreak = GetLineBreak(Hand);
            string[] TheLines = Hand.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);

            // Input with three or fewer non-empty lines returns SKIP_HAND, with both outputs left
            // empty.
            if (TheLines.Length <= 3)
                return "SKIP_HAND";

            TheHandDetails.TourneySpeed = 2;
            for (int LineNum = 0; LineNum < TheLines.Length; LineNum++)
            {
                string TheLine = TheLines[LineNum];

                if (TheLine.StartsWith("Winamax Poker - Tournament") || TheLine.StartsWith("T14 Poker - Tournament"))
                {
                    // The tournament number is the parenthesised text in the header, as in
                    // ProcessSummary.
                    TheHandDetails.TourneyNumber = CommonFunctions.GetBetween(TheLine, "(", ")", true);
                }
                else if (TheLine.StartsWith("Player"))
                {
                    UserName = CommonFunctions.GetBetween(TheLine, ": ", "").Trim();
                }
                else if (TheLine.StartsWith("Buy-In"))
                {
                    // Buy-in and fee are split at '+'. A value that fails to parse is stored as 0.
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, ": ", "+"), out TheHandDetails.TourneyBuyin);
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, "+", ""), out TheHandDetails.TourneyEntryFee);
                }
                else if (TheLine.StartsWith("Rebuy cost"))
                {
                    //Rebuy cost: 9 12 15 18 21
                    string[] TheRebuyCosts = CommonFunctions.GetBetween(TheLine, ":", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Rebuy level costs are summed, so "9 12 15 18 21" gives 75, and tokens that
                    // are not positive are skipped.
                    RebuyCost = 0;
                    foreach (string Amount in TheRebuyCosts)
                    {
                        Decimal RebuyInstance = 0;
                        Decimal.TryParse(Amount.Trim(), out RebuyInstance);
                        if (RebuyInstance > 0)
                            RebuyCost += RebuyInstance;
                    }
                }
                else if (TheLine.StartsWith("Addon cost"))
                {
                    //Addon cost: 9 12 15 18 21
                    string[] TheAddonCosts = CommonFunctions.GetBetween(TheLine, ":", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    AddonCost = 0;
                    foreach (string Amount in TheAddonCosts)
                    {
                        Decimal AmountInstance = 0;
                        Decimal.TryParse(Amount.Trim(), out AmountInstance);
                        if (AmountInstance > 0)
                            AddonCost += AmountInstance;
                    }
                }
                else if (TheLine.StartsWith("Registered players"))
                {
                    // Tables follow the registered count: up to 10 is 1, 19 or more is 3,
                    // otherwise 2.
                    Int32.TryParse(CommonFunctions.GetBetween(TheLine, ": ", ""), out TheHandDetails.TourneySize);
                    if (TheHandDetails.TourneySize <= 10)
                        TheHandDetails.TourneyTables = 1;
                    else if (TheHandDetails.TourneySize >= 19)
                        TheHandDetails.TourneyTables = 3;
                    else
                        TheHandDetails.TourneyTables = 2;
                }
                else if (TheLine.StartsWith("Speed"))
                {
                    string TourneySpeedString = CommonFunctions.GetBetween(TheLine, ": ", "");
                    if (TourneySpeedString == "semiturbo")
                        TheHandDetails.TourneySpeed = 1;
                    else if (TourneySpeedString == "turbo")
                        TheHandDetails.TourneySpeed = 3;
                }
                else if (TheLine.StartsWith("Tournament started"))
                {
                    //Tournament started 2014/06/08 15:50:01 UTC
                    try
                    {
                        // A start time that fails to parse leaves HandDate unchanged, and every
                        // later duration line is then skipped.
                        TheHandDetails.HandDate = GetDateFromWinamaxString(CommonFunctions.GetBetween(TheLine, "started ", ""));
                    }
                    catch { }
                }
                else if (TheLine.StartsWith("You played"))
                {
                    //You played: 32h 57min 59s Bustout: 06/08/2014 17:02:54 UTC
                    if (TheHandDetails.HandDate == DateTime.MinValue)
                        continue;

                    try
                    {
                        // Time played is added token by token, by its 's', "min", 'h' or 'd'
                        // suffix, onto the start time.
                        string[] PlayTimeElements = CommonFunctions.GetBetween(TheLine, "played ", "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        PartialHandDate = TheHandDetails.HandDate;
                        foreach (string PlayTimeElement in PlayTimeElements)
                        {
                            if (PlayTimeElement.EndsWith("s"))
                                PartialHandDate = PartialHandDate.AddSeconds(Int32.Parse(PlayTimeElement.Substring(0, PlayTimeElement.Length - 1)));
                            else if (PlayTimeElement.EndsWith("min"))
                                PartialHandDate = PartialHandDate.AddMinutes(Int32.Parse(PlayTimeElement.Substring(0, PlayTimeElement.Length - 3)));
                            else if (PlayTimeElement.EndsWith("h"))
                                PartialHandDate = PartialHandDate.AddHours(Int32.Parse(PlayTimeElement.Substring(0, PlayTimeElement.Length - 1)));
                            else if (PlayTimeElement.EndsWith("d"))
                                PartialHandDate = PartialHandDate.AddDays(Int32.Parse(PlayTimeElement.Substring(0, PlayTimeElement.Length - 1)));
                        }
                    }
                    catch { }
                }
                else if (TheLine.StartsWith("You finished in"))
                {
                    //You finished in 6th place
                    string FinishPositionString = CommonFunctions.GetBetween(TheLine, "finished in ", " place", false).Replace("st", "").Replace("nd", "").Replace("rd", "").Replace("th", "");
                    // Ordinal suffixes are removed before parsing, so "3rd" gives 3.
                    Int32.TryParse(FinishPositionString, out FinishPosition);
                }
                else if (TheLine.StartsWith("You won"))
                {
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, "You won ", ""), out TotalWinAmount);
                }
                else if (TheLine.StartsWith("Your rebuys"))
                {
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, ":", "").Trim(), out RebuyCount);
                }
                else if (TheLine.StartsWith("Your addons"))
                {
                    Decimal.TryParse(CommonFunctions.GetBetween(TheLine, ":", "").Trim(), out AddonCount);
                }
            }

            // With no player name, an empty string is returned and handLines stays empty.
            if (UserName == "")
                return "";

            if (PartialHandDate == DateTime.MinValue)
                PartialHandDate = TheHandDetails.HandDate;

            // The finish record always comes first. Winnings, rebuy and addon records are added
            // only when their amounts are positive, and addons reuse the TourneyRebuys action
            // name.
            handLines.Add(new HandLine(UserName, "TourneyFinished", FinishPosition, ""));
            if (TotalWinAmount > 0)
                handLines.Add(new HandLine(UserName, "TourneyWinnings", TotalWinAmount, ""));
            if (RebuyCount > 0 && RebuyCost > 0)
                handLines.Add(new HandLine(UserName, "TourneyRebuys", RebuyCount * RebuyCost, ""));
            if (AddonCount > 0 && AddonCost > 0)
                handLines.Add(new HandLine(UserName, "TourneyRebuys", AddonCount * AddonCost, ""));

            // The collected details are handed to Hand.ToHandDetailsSection, with
            // handDetailSection passed by ref and 0 as the last argument.
            IxreTro.Hand.ToHandDetailsSection(TheHandDetails, ref handDetailSection, 0);

            return "Parser_Version_2";
        }

        /// <summary>
        /// Builds a DateTime from a "Y/M/D H:M:S" string and ignores any later tokens, such as a
        /// zone label. The resulting DateTime has unspecified kind. Missing parts or text that is
        /// not a number throw to the caller.
        /// </summary>
        private static DateTime GetDateFromWinamaxString(string DateString)
        {
            string HandDateString = DateString;
            string[] HandDateSplit = HandDateString.Split(' ');
            // The first token is split on '/' into year, month and day, and the second on ':' into
            // hour, minute and second. For example, "10:05:09" gives 10, 5 and 9.
            string[] HandTimeSplit = HandDateSplit[0].Split('/');
            string[] HandSplit = HandDateSplit[1].Split(':');
            return new DateTime(Int32.Parse(HandTimeSplit[0]), Int32.Parse(HandTimeSplit[1]), Int32.Parse(HandTimeSplit[2]), Int32.Parse(HandSplit[0]), Int32.Parse(HandSplit[1]), Int32.Parse(HandSplit[2]));
        }

        /// <summary>
        /// Sets every player's entry to 0 but keeps the keys, so later indexing by name still
        /// works.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            // The keys are copied into a list first, so no write happens to the dictionary while
            // it is being enumerated.
            List<string> Keys = new List<string>();
            foreach (KeyValuePair<string, decimal> pair in playerPutInThisStreet)
            {
                Keys.Add(pair.Key);
            }
            for (int i = 0; i < Keys.Count; i++)
            {
                playerPutInThisStreet[Keys[i]] = 0;
            }
        }

        /// <summary>
        /// Copies this street's amounts into the snapshot map. New names are added and existing
        /// names are overwritten.
        /// </summary>
        private static void UpdateLastStreetBets(Dictionary<string, decimal> playerPutInThisStreet, Dictionary<string, decimal> playerPutInLastStreetWithAction)
        {
            decimal TotalPlayerActionsThisHand = 0;
            foreach (KeyValuePair<string, decimal> pair in playerPutInThisStreet)
            {
                TotalPlayerActionsThisHand += pair.Value;
            }
            // Only a street on which someone put chips in replaces the snapshot. A street where
            // everyone checked keeps the previous snapshot.
            if (TotalPlayerActionsThisHand > 0)
            {
                foreach (KeyValuePair<string, decimal> pair2 in playerPutInThisStreet)
                {
                    playerPutInLastStreetWithAction[pair2.Key] = pair2.Value;
                }
            }
        }

        /// <summary>
        /// Returns the non-numeric text just before the first ") - 20" in the hand's opening
        /// characters. For example, "(1/2XYZ) - 20" gives "XYZ". If a digit or '.' comes right
        /// before ')', it returns an empty string.
        /// </summary>
        private static string FindCurrency(string Hand)
        {
            string returnVal = "";
            int iStart = Hand.IndexOf(") - 20");
            // The marker has to be found at index 1 to 150. Otherwise nothing is removed.
            if (iStart < 1 || iStart > 150) 
                return "";

            // The loop walks back from just before ')' and prepends each character until it
            // reaches a digit or '.'. It stops before index 0.
            for (int i = iStart - 1; i > 0; i--)
            {
                char theChar = Hand[i];
                if (Char.IsDigit(theChar) || theChar == '.')
                {
                    break;
                }
                returnVal = theChar + returnVal;
            }
            return returnVal;
        }

        /// <summary>
        /// Parses a hand the same way as ProcessHand, but each event becomes a HandLine with a
        /// name, action, amount and text instead of an XML fragment, and the header goes into
        /// handDetailSection. Success returns "Parser_Version_2". The other return strings match
        /// ProcessHand's.
        /// </summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();
            // The culture is set after the outputs are created. As in ProcessHand, it stays en-US
            // on the thread after the method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            HandDetails TheHandDetails = new HandDetails();
            TheHandDetails.SiteName = "Winamax";
            bool BeforeFlop = true;
            bool BeforeTurn = false;
            bool BeforeRiver = false;
            decimal TotalStackSizes = 0;
            bool SummarySection = false;
            bool PostedSB = false;
            bool PostedBB = false;
            decimal LastBetAmount = 0;

            Dictionary<int, PlayerSeat> Players = new Dictionary<int, PlayerSeat>();
            Dictionary<string, decimal> PlayerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> PlayerPutInLastStreetWithAction = new Dictionary<string, decimal>();
            Dictionary<string, decimal> PlayerPutInThisStreetSimple = new Dictionary<string, decimal>();
            Dictionary<string, decimal> PlayerStackSizeSimple = new Dictionary<string, decimal>();
            Dictionary<string, decimal> PlayerWinningsSimple = new Dictionary<string, decimal>();

            TheHandDetails.Currency = CurrencyType.Currency_Euro;
            TheHandDetails.IsRealMoney = true;

            // The same symbol removal and FindCurrency pass as ProcessHand, so that amounts parse
            // as plain numbers.
            Hand = Hand.Replace("\r", "").Replace("�", "").Replace("â‚¬", "").Replace("\uE282AC", "").Replace("€", "").Replace("â\u0082¬", "");
            string CurrencyString = FindCurrency(Hand);
            if (CurrencyString != "")
                Hand = Hand.Replace(CurrencyString, "");

            if (Hand.Contains("(play money)"))
                return "INVALID_GAME";

            string LineBreak = GetLineBreak(Hand);
            string[] TheLines = Hand.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);

            // Five or fewer non-empty lines return SKIP_HAND, and handLines stays empty.
            if (TheLines.Length <= 5)
                return "SKIP_HAND";

            for (int LineNum = 0; LineNum < TheLines.Length; LineNum++)
            {
                if (TheHandDetails.IsError)
                    break;

                string TheLine = TheLines[LineNum];

                // The header handling matches ProcessHand's, including the INVALID_GAME returns
                // for an id without a hyphen or an unknown game.
                if (TheLine.StartsWith("Winamax Poker") || TheLine.StartsWith("T14 Poker"))
                {
                    //Winamax Poker - Tournament "TourneyName" PlayerName - Tournament #12640520-114 - Holdem no limit (10/30) - 2015/07/17 11:35:42 UTC
                    string LineText = "";
                    if (TheLine.Contains("buyIn: "))
                    {
                        LineText = CommonFunctions.GetBetween(TheLine, "#", " - ");
                        if (!LineText.Contains("-") || LineText.Length < 8)
                            LineText = CommonFunctions.GetBetween(TheLine, "#", " - ", true);

                        if (TheLine.Contains("Freeroll"))
                            TheHandDetails.TourneyBuyin = 0.01M;
                        else
                        {
                            string BuyinAmount = CommonFunctions.GetBetween(TheLine, "buyIn: ", " + ");
                            string EntryFeeAmount = CommonFunctions.GetBetween(TheLine, " + ", " ");
                            if (String.IsNullOrEmpty(BuyinAmount))
                            {
                                string BuyinAndFee = CommonFunctions.GetBetween(TheLine, "buyIn: ", " ");
                                string[] BuyinAndFeeSplit = BuyinAndFee.Split('-');
                                if (BuyinAndFeeSplit.Length == 2 
                                    && BuyinAndFeeSplit[0].Length < 10
                                    && BuyinAndFeeSplit[1].Length < 10)
                                {
                                    BuyinAmount = BuyinAndFeeSplit[0];
                                    EntryFeeAmount = BuyinAndFeeSplit[1];
                                }
                            }
                            BuyinAmount = BuyinAmount.Replace(",", ".");
                            EntryFeeAmount = EntryFeeAmount.Replace(",", ".");
                            Decimal.TryParse(BuyinAmount, out TheHandDetails.TourneyBuyin);
                            Decimal.TryParse(EntryFeeAmount, out TheHandDetails.TourneyEntryFee);
                        }
                    }
                    else
                    {
                        LineText = CommonFunctions.GetBetween(TheLine, "#", ":");
                    }

                    if (LineText.Contains(" - "))
                        LineText = LineText.Substring(0, LineText.IndexOf(" - "));

                    if (!LineText.Contains("-"))
                        return "INVALID_GAME";

                    // The id drops its last hyphen-separated part and its remaining hyphens, so
                    // "4567-12-3" becomes "456712", and it is then cut to 18 characters.
                    TheHandDetails.GameNumber = LineText.Substring(0, LineText.LastIndexOf("-")).Replace("-", "");

                    if (TheHandDetails.GameNumber.Length > 18)
                        TheHandDetails.GameNumber = TheHandDetails.GameNumber.Substring(TheHandDetails.GameNumber.Length - 18, 18);

                    if (TheLine.Contains("Tournament"))
                    {
                        TheHandDetails.IsTourney = true;
                        TheHandDetails.TourneyNumber = LineText.Substring(0, LineText.IndexOf("-"));

                        if (TheLine.Contains("Quitte ou Double") || TheLine.Contains("Double or Nothing"))
                            TheHandDetails.TourneyType = "Double or Nothing";
                    }

                    string GameTypeString = CommonFunctions.GetBetween(TheLine.Substring(TheLine.IndexOf("#")), " - ", " (").ToLower();
                    if (GameTypeString == "")
                        GameTypeString = CommonFunctions.GetBetween(TheLine.Substring(TheLine.IndexOf("#")), ": ", " (").ToLower();

                    if (GameTypeString.Contains("holdem"))
                        TheHandDetails.ThePokerGame = PokerGame.TexasHoldem;
                    else if (GameTypeString.Contains("omaha h/l"))
                        TheHandDetails.ThePokerGame = PokerGame.OmahaHiLo;
                    else if (GameTypeString.Contains("omaha"))
                        TheHandDetails.ThePokerGame = PokerGame.Omaha;
                    else
                        return "INVALID_GAME";

                    if (GameTypeString.Contains("no limit"))
                        TheHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
                    else if (GameTypeString.Contains("pot limit"))
                        TheHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
                    else if (GameTypeString.Contains("limit"))
                        TheHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                    else
                        TheHandDetails.ThePokerGameType = PokerGameType.NLHoldem;

                    // Two blind parts mean small and big blind, and three mean ante, small and
                    // big. Any other count leaves the big blind at 0, and the hand later ends with
                    // an empty string.
                    string BlindString = CommonFunctions.GetBetween(TheLine, "(", ")", true);
                    string[] BlindSplit = BlindString.Split('/');

                    if (BlindSplit.Length == 2)
                    {
                        Decimal.TryParse(BlindSplit[0], out TheHandDetails.SmallBlindAmount);
                        Decimal.TryParse(BlindSplit[1], out TheHandDetails.BigBlindAmount);
                    }
                    else if (BlindSplit.Length == 3)
                    {
                        Decimal.TryParse(BlindSplit[0], out TheHandDetails.Ante);
                        Decimal.TryParse(BlindSplit[1], out TheHandDetails.SmallBlindAmount);
                        Decimal.TryParse(BlindSplit[2], out TheHandDetails.BigBlindAmount);
                    }

                    // Limit headers are remapped so that the first figure becomes the big blind
                    // and half of it the small blind, so "(2/4)" gives 2 and 1.
                    if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                    {
                        TheHandDetails.BigBlindAmount = TheHandDetails.SmallBlindAmount;
                        if (TheHandDetails.SmallBlindAmount == 0.25M)
                            TheHandDetails.SmallBlindAmount = 0.12M;
                        else
                            TheHandDetails.SmallBlindAmount = TheHandDetails.SmallBlindAmount / 2;
                    }

                    string DateString = CommonFunctions.GetBetween(TheLine, " - ", "", true);
                    TheHandDetails.HandDate = GetDateFromWinamaxString(DateString);
                }
                else if (TheLine.StartsWith("Table: "))
                {
                    //Table: 2(Argent fictif)(max. 2)
                    //Table: 'TableName' 1-max
                    //Table: 'TableName' 1 (real money) - max. 6
                    try
                    {
                        // Table name, seat count, tourney-number override and button seat are
                        // handled as in ProcessHand. A name that cannot be extracted is skipped by
                        // the empty catch.
                        int TableNameStart = TheLine.IndexOf(": '") + 3;
                        int TableNameEnd = TheLine.LastIndexOf("' ");
                        TheHandDetails.TableName = TheLine.Substring(TableNameStart, TableNameEnd - TableNameStart);
                    }
                    catch
                    { }

                    Int32.TryParse(CommonFunctions.GetBetween(TheLine, "' ", "-max"), out TheHandDetails.MaxTableSeats);

                    if (TheHandDetails.IsTourney)
                    {
                        string TourneyNumber = CommonFunctions.GetBetween(TheHandDetails.TableName, "(", ")", true);
                        if (TourneyNumber != "" && TourneyNumber != "real money" && TourneyNumber != "Argent fictif")
                        {
                            TheHandDetails.TourneyNumber = TourneyNumber;
                            TheHandDetails.TableName = TheHandDetails.TableName.Substring(TheHandDetails.TableName.IndexOf("("));
                        }
                    }

                    TheHandDetails.TableName = CommonFunctions.FixTableName(TheHandDetails.TableName);

                    Int32.TryParse(CommonFunctions.GetBetween(TheLine, "Seat #", "is the button"), out TheHandDetails.ButtonSeat);
                }
                else if (TheLine.StartsWith("*** PRE-FLOP ***"))
                {
                    // A deal marker with no player or amount. In limit games LastBetAmount starts
                    // at the big blind.
                    handLines.Add(new HandLine("", "DealingDownCards", 0, ""));

                    if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                        LastBetAmount = TheHandDetails.BigBlindAmount;
                }
                else if (TheLine.StartsWith("Dealt to "))
                {
                    if (TheLine.Contains(" [") && TheLine.Contains("]"))
                    {
                        //Dealt to PlayerName [Jd Qh]
                        string PlayerName = CommonFunctions.GetBetween(TheLine, "Dealt to ", " [", true);
                        // Cards lose spaces, commas and dots, so "[Jd Qh]" becomes "JdQh". The
                        // name is stored unescaped because no XML text is built here.
                        string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true).Replace(" ", "").Replace(",", "").Replace(".", "");
                        if (PlayerName != "" && Cards != "" && Cards != "null")
                            handLines.Add(new HandLine(PlayerName, "HeroCards", 0, Cards));
                    }
                    else
                    {
                        var CardString = TheLine.Trim().Replace("Dealt to ", "");
                        string[] CardStringParts = CardString.Split(' ');
                        string Cards = CardStringParts[CardStringParts.Length - 1].Replace(".", "").Replace(",", "").Replace("[", "").Replace("]", "").Replace(" ", "");
                        string PlayerName = TheLine.Replace("Dealt to ", "").Replace(" " + CardStringParts[CardStringParts.Length - 1], "");
                        if (PlayerName != "" && Cards != "" && Cards != "null")
                            handLines.Add(new HandLine(PlayerName, "HeroCards", 0, Cards));
                    }
                }
                else if (TheLine.StartsWith("Seat ") && TheLine.Contains(": ") && TheLine.Contains("(") && !SummarySection)
                {
                    try
                    {
                        //Seat 7: PlayerName (100.00)
                        string PlayerName = CommonFunctions.GetBetween(TheLine, ": ", " (");
                        // If the seat number or stack fails to parse, the catch drops the player,
                        // and later actions by that name throw KeyNotFoundException.
                        int SeatNumber = Int32.Parse(CommonFunctions.GetBetween(TheLine, " ", ":"));
                        decimal StackSize = Decimal.Parse(CommonFunctions.GetBetween(TheLine, "(", ")").Replace("$", ""));
                        if (StackSize == 0)
                            StackSize = 100 * TheHandDetails.BigBlindAmount;

                        // Seat records carry the seat number in the amount slot and the stack size
                        // as text.
                        handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, StackSize.ToString()));

                        PlayerSeat ps = new PlayerSeat();
                        ps.PlayerName = PlayerName;
                        ps.StackSize = StackSize;
                        ps.SeatNumber = SeatNumber;

                        Players.Add(SeatNumber, ps);
                        PlayerStackSizeSimple.Add(PlayerName, ps.StackSize);

                        // Both put-in maps start at 0 for each seated player. A repeated name
                        // throws inside the try and leaves the maps partly filled.
                        PlayerPutInThisStreet.Add(PlayerName, 0);
                        PlayerPutInThisStreetSimple.Add(PlayerName, 0);

                        if (TheHandDetails.IsTourney)
                            TotalStackSizes += ps.StackSize;
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (TheLine.StartsWith("*** SUMMARY ***"))
                {
                    SummarySection = true;
                }
                else if (TheLine.StartsWith("*** FLOP ***"))
                {
                    if (!BeforeFlop)
                    {
                        // A second flop header returns "Parsing Error", and handLines keeps
                        // whatever was already added.
                        return "Parsing Error";
                    }

                    BeforeFlop = false;
                    // Snapshot, zero and reset happen before the flop record so that flop actions
                    // are measured from 0.
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    LastBetAmount = 0;

                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    handLines.Add(new HandLine("", "DealingFlop", 0, Cards));
                }
                else if (TheLine.StartsWith("*** TURN ***"))
                {
                    BeforeFlop = false;
                    // BeforeTurn switches limit bets and raises to twice the big blind from the
                    // turn onward.
                    BeforeTurn = true;
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    LastBetAmount = 0;

                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true);
                    handLines.Add(new HandLine("", "DealingTurn", 0, Cards));
                }
                else if (TheLine.StartsWith("*** RIVER ***"))
                {
                    BeforeFlop = false;
                    BeforeTurn = false;
                    // BeforeRiver keeps the doubled limit sizing after BeforeTurn is cleared.
                    BeforeRiver = true;
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    LastBetAmount = 0;

                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true);
                    handLines.Add(new HandLine("", "DealingRiver", 0, Cards));
                }
                else if (TheLine.IndexOf(" shows [") > 0)
                {
                    //PlayerName shows [8s 8d]. Combination: Full house - Eights full of Eights - (Hand ranking: 11/82)
                    string PlayerName = TheLine.Substring(0, TheLine.IndexOf(" shows [")).Trim();
                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    handLines.Add(new HandLine(PlayerName, "Shows", 0, Cards));
                }
                else if (TheLine.Contains(" mucked [") && TheLine.StartsWith("Seat "))
                {
                    // Position labels are removed from the muck line's name so that it matches the
                    // seated name.
                    string PlayerName = CommonFunctions.GetBetween(TheLine, ": ", "mucked").Replace("(button)", "").Replace("(small blind)", "").Replace("(big blind)", "").Trim();
                    string Cards = CommonFunctions.GetBetween(TheLine, "[", "]", true).Replace(" ", "");
                    handLines.Add(new HandLine(PlayerName, "Mucks", 0, Cards));
                }
                else if (TheLine.IndexOf(" collected ") > 0 && TheLine.Contains(" from ") && !SummarySection)
                {
                    //PlayerName collected 0.05 from pot
                    string PlayerName = TheLine.Substring(0, TheLine.LastIndexOf(" collected ")).Trim();
					// The name is everything before the last " collected ". A bad amount throws
					// out of the method.
					decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(TheLine, "collected ", " from", true));
					handLines.Add(new HandLine(PlayerName, "Wins", Amount, ""));

					// Here winnings are keyed by the raw name, the same key used for the stack and
					// put-in maps.
					if (!PlayerWinningsSimple.ContainsKey(PlayerName))
						PlayerWinningsSimple.Add(PlayerName, 0);
					PlayerWinningsSimple[PlayerName] = PlayerWinningsSimple[PlayerName] + Amount;
                }
				else if (TheLine.StartsWith("Uncalled bet of ") && TheLine.Contains(" returned to ") && !SummarySection)
                {
                    //Uncalled bet of 0.49 returned to PlayerName
                    string PlayerName = CommonFunctions.GetBetween(TheLine, " returned to ", "", true);
                    decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(TheLine, "Uncalled bet of ", " returned to ", true).Replace(" ", ""));
					handLines.Add(new HandLine(PlayerName, "Returned", Amount, ""));

					if (!PlayerWinningsSimple.ContainsKey(PlayerName))
						PlayerWinningsSimple.Add(PlayerName, 0);

					PlayerWinningsSimple[PlayerName] = PlayerWinningsSimple[PlayerName] + Amount;
					// Returned chips come out of both put-in maps, so a bet of 10 with 6 returned
					// leaves 4 committed.
					PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] - Amount;
					PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] - Amount;
                }
                else
                {
                    // Section markers, totals and muck notices are skipped before the action
                    // parser runs.
                    if (TheLine.StartsWith("*** ANTE/BLINDS ***")
                        || TheLine.StartsWith("*** SHOW DOWN ***")
                        || TheLine.StartsWith("Total pot")
                        || TheLine.EndsWith("mucks hand"))
                    {
                        continue;
                    }

                    if (!SummarySection)
                    {
                        decimal ActionAmount = 0;
                        string Action = "";
                        string PlayerName = "";
                        // Tokenising matches ProcessHand: the amount comes last if present, then
                        // one to three action words, and the rest is the name.
                        string ParsedLine = TheLine.Replace(" and is all-in", "").Replace(" out of position", "");
                        string[] TheLineParts = ParsedLine.Split(' ');
                        int NameLength = TheLineParts.Length - 1;
                        if (decimal.TryParse(TheLineParts[TheLineParts.Length - 1], out ActionAmount))
                        {
                            Action = TheLineParts[TheLineParts.Length - 2].ToLower();

                            if (Action == "sb" || Action == "bb" || Action == "ante")
                            {
                                Action = TheLineParts[TheLineParts.Length - 3].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 3;
                            }
                            else if (Action == "to")
                            {
                                // "raises 20 to 60" turns into "raises to" with amount 60, through
                                // the check on the word before "20".
                                Action = TheLineParts[TheLineParts.Length - 3].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 3;
                                if (Action != "raises to" && TheLineParts[TheLineParts.Length - 4].ToLower() == "raises")
                                {
                                    Action = "raises to";
                                    NameLength = TheLineParts.Length - 4;
                                }
                            }
                            else if (Action == "blind")
                            {
                                Action = TheLineParts[TheLineParts.Length - 4].ToLower() + " " + TheLineParts[TheLineParts.Length - 3].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 4;
                            }
                            else
                                NameLength = TheLineParts.Length - 2;
                        }
                        else
                        {
                            Action = TheLineParts[TheLineParts.Length - 1].ToLower();
                            if (Action == "sb" || Action == "bb" || Action == "ante" || Action == "to")
                            {
                                Action = TheLineParts[TheLineParts.Length - 2].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 2;
                            }
                            else if (Action == "blind")
                            {
                                Action = TheLineParts[TheLineParts.Length - 3].ToLower() + " " + TheLineParts[TheLineParts.Length - 2].ToLower() + " " + Action;
                                NameLength = TheLineParts.Length - 3;
                            }
                        }
                        for (int s = 0; s < NameLength; s++)
                            PlayerName += " " + TheLineParts[s];
                        PlayerName = PlayerName.Trim();

						// The if-chain below accepts the same action strings as ProcessHand's
						// switch. A string that matches none adds no record.
						string Action_Parse = Action;

						if (Action_Parse == "posts ante" || Action_Parse == "post ante" || Action_Parse == "posted ante")
						{
							// Antes go into the whole-hand total only, and the largest ante
							// replaces the header value.
							handLines.Add(new HandLine(PlayerName, "PostedAnte", ActionAmount, ""));
							PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionAmount;
							if (ActionAmount > TheHandDetails.Ante)
								TheHandDetails.Ante = ActionAmount;
						}
						else if (Action_Parse == "posts sb" || Action_Parse == "post sb" || Action_Parse == "posted sb" || Action_Parse == "posts small blind" || Action_Parse == "post small blind" || Action_Parse == "posted small blind")
						{
							if (ActionAmount == 0)
							{
								if (TheHandDetails.SmallBlindAmount == 0)
									return "INVALID_GAME";
								ActionAmount = TheHandDetails.SmallBlindAmount;
							}
							// In cash games the small blind amount is updated unless the post used
							// the player's whole stack.
							if (!TheHandDetails.IsTourney && PlayerStackSizeSimple[PlayerName] != ActionAmount)
								TheHandDetails.SmallBlindAmount = ActionAmount;
							PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionAmount;
							// Only the first small blind counts on the street and is logged as
							// PostedSB. Repeats are logged as PostedDead.
							if (!PostedSB)
							{
								PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + ActionAmount;
								handLines.Add(new HandLine(PlayerName, "PostedSB", ActionAmount, ""));
							}
							else
							{
								handLines.Add(new HandLine(PlayerName, "PostedDead", ActionAmount, ""));
							}
							PostedSB = true;
							if (LastBetAmount == 0)
								LastBetAmount = ActionAmount;
						}
						else if (Action_Parse == "posts bb" || Action_Parse == "post bb" || Action_Parse == "posted bb" || Action_Parse == "posts big blind" || Action_Parse == "post big blind" || Action_Parse == "posted big blind")
						{
							// An amountless big blind falls back to the header's. If that is 0,
							// the hand is INVALID_GAME.
							if (ActionAmount == 0)
							{
								if (TheHandDetails.BigBlindAmount == 0)
									return "INVALID_GAME";
								ActionAmount = TheHandDetails.BigBlindAmount;
							}
							if (PostedBB)
								handLines.Add(new HandLine(PlayerName, "PostedBlind", ActionAmount, ""));
							else
							{
								handLines.Add(new HandLine(PlayerName, "PostedBB", ActionAmount, ""));
								PostedBB = true;
							}
							// Every big-blind post counts on the street and becomes the level to
							// call.
							PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + ActionAmount;
							PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionAmount;
							LastBetAmount = ActionAmount;
						}
						else if (Action_Parse == "folds" || Action_Parse == "fold" || Action_Parse == "folded")
						{
							handLines.Add(new HandLine(PlayerName, "Folds", 0, ""));
						}
						else if (Action_Parse == "checks" || Action_Parse == "check" || Action_Parse == "checked")
						{
							handLines.Add(new HandLine(PlayerName, "Checks", 0, ""));
						}
						else if (Action_Parse == "calls" || Action_Parse == "call" || Action_Parse == "called")
						{
							// In limit games the call is the gap to LastBetAmount, so 4 to call
							// with 2 in gives 2.
							if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
							{
								ActionAmount = LastBetAmount - PlayerPutInThisStreet[PlayerName];
							}

							decimal CalculatedAmount1 = ActionAmount;

							// A figure equal to LastBetAmount is reduced by the street chips. An
							// increment that reaches the level, or an exact all-in increment, is
							// kept. An all-in street total is reduced.
							if (CalculatedAmount1 == LastBetAmount)
							{
								CalculatedAmount1 = CalculatedAmount1 - PlayerPutInThisStreet[PlayerName];
							}
							else if (CalculatedAmount1 + PlayerPutInThisStreet[PlayerName] == LastBetAmount)
							{
								//good
							}
							else if (CalculatedAmount1 + PlayerPutInThisStreetSimple[PlayerName] == PlayerStackSizeSimple[PlayerName])
							{
								//good
							}
							else if (CalculatedAmount1 - PlayerPutInThisStreet[PlayerName] + PlayerPutInThisStreetSimple[PlayerName] == PlayerStackSizeSimple[PlayerName])
							{
								// This is the all-in-as-total case: the street chips are
								// subtracted so that only the new money is recorded.
								CalculatedAmount1 = CalculatedAmount1 - PlayerPutInThisStreet[PlayerName];
							}

							PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + CalculatedAmount1;
							PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + CalculatedAmount1;
							handLines.Add(new HandLine(PlayerName, "Calls", CalculatedAmount1, ""));
						}
						else if (Action_Parse == "bets" || Action_Parse == "bet")
						{
							// Limit bets are one big blind before the turn and two after, so 2 and
							// 4 with a big blind of 2.
							if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
							{
								if (BeforeTurn || BeforeRiver)
									ActionAmount = TheHandDetails.BigBlindAmount * 2;
								else
									ActionAmount = TheHandDetails.BigBlindAmount;
							}
							PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + ActionAmount;
							PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionAmount;
							handLines.Add(new HandLine(PlayerName, "Bets", ActionAmount, ""));
							LastBetAmount = ActionAmount;
						}
						else if (Action_Parse == "raises" || Action_Parse == "raise" || Action_Parse == "raised" || Action_Parse == "raises to" || Action_Parse == "raise to" || Action_Parse == "raised to")
						{
							if (TheHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
							{
								if (BeforeTurn || BeforeRiver)
									ActionAmount = LastBetAmount + (TheHandDetails.BigBlindAmount * 2);
								else
									ActionAmount = LastBetAmount + TheHandDetails.BigBlindAmount;
							}

							// Raises are treated as totals, and the increment above this street's
							// chips is recorded. With 10 in, a raise to 60 records 50.
							decimal ActionDifference = ActionAmount - PlayerPutInThisStreet[PlayerName];
							PlayerPutInThisStreet[PlayerName] = PlayerPutInThisStreet[PlayerName] + ActionDifference;
							PlayerPutInThisStreetSimple[PlayerName] = PlayerPutInThisStreetSimple[PlayerName] + ActionDifference;
							handLines.Add(new HandLine(PlayerName, "Raises", ActionDifference, ""));
							LastBetAmount = ActionAmount;
						}
                    }
                }
            }

            //Tourneys vary as to whether these exist or not, and if they do the formula Winamax use to calculate TourneySize and TourneyTables are different. 
            //Best to calculate (average) TourneySize and TourneyTables based off the available seats (. 
            if (TheHandDetails.IsTourney)
            {
                // The tournament size is estimated from the summed stacks, as in ProcessHand. For
                // example, 9000 gives 6 and 9100 gives 3.
                if (Convert.ToInt32(TotalStackSizes / 1500) > TheHandDetails.TourneySize)
                {
                    TheHandDetails.TourneySize = Convert.ToInt32(TotalStackSizes / 1500);
                    if ((TheHandDetails.TourneySize * 1500) != TotalStackSizes)
                        TheHandDetails.TourneySize = Convert.ToInt32(TotalStackSizes / 3000);

                    if (TheHandDetails.MaxTableSeats > 0 && (TheHandDetails.TourneySize / TheHandDetails.MaxTableSeats) >= 3)
                        TheHandDetails.TourneyTables = 3;
                    else if (TheHandDetails.MaxTableSeats > 0 && (TheHandDetails.TourneySize / TheHandDetails.MaxTableSeats) >= 2)
                        TheHandDetails.TourneyTables = 2;
                    else
                        TheHandDetails.TourneyTables = 1;
                }

                //Turbo
                if (TotalStackSizes == 1500 * TheHandDetails.MaxTableSeats)
                {
                    // An exact total of 1500 per seat sets one table with size equal to the seat
                    // count.
                    TheHandDetails.TourneyTables = 1;
                    TheHandDetails.TourneySize = TheHandDetails.MaxTableSeats;
                }
                //Hyper Turbo
                else if (TotalStackSizes == 3000 || TotalStackSizes == 4500)
                {
                    //heads up hyper will be 3k as well :)
                    if (TheHandDetails.MaxTableSeats != 2 || TotalStackSizes == 4500)
                    {
                        // A total of 3000 or 4500, except heads-up 3000, sets one table with size
                        // 6 or 9 and speed 3.
                        TheHandDetails.TourneyTables = 1;

                        if (TheHandDetails.MaxTableSeats == 6)
                            TheHandDetails.TourneySize = 6;
                        else if (TotalStackSizes == 4500)
                            TheHandDetails.TourneySize = 9;
                        else
                            TheHandDetails.TourneySize = 6;

                        TheHandDetails.TourneySpeed = 3;
                        TheHandDetails.TourneyType = "Hyper Turbo";
                    }
                    else if (TheHandDetails.MaxTableSeats == 2)
                    {
                        // Heads-up 3000 sets size 2 and clears the type, which disables the
                        // double-or-nothing handling.
                        TheHandDetails.TourneyTables = 1;
                        TheHandDetails.TourneySize = TheHandDetails.MaxTableSeats;
                        TheHandDetails.TourneyType = "";
                    }
                }
                //Supersonic Hyper Turbo - 9 Handed
                else if (TotalStackSizes == 5000)
                {
                    // A total of 5000 gives size 10 and a total of 1000 gives size 2, both with
                    // speed 3.
                    TheHandDetails.TourneyTables = 1;
                    TheHandDetails.TourneySize = 10;
                    TheHandDetails.TourneySpeed = 3;
                    TheHandDetails.TourneyType = "Hyper Turbo";
                }
                //Supersonic Hyper Turbo - 2 Handed
                else if (TotalStackSizes == 1000)
                {
                    TheHandDetails.TourneyTables = 1;
                    TheHandDetails.TourneySize = 2;
                    TheHandDetails.TourneySpeed = 3;
                    TheHandDetails.TourneyType = "Hyper Turbo";
                }
            }

            if (TheHandDetails.IsTourney)
            {
                // The calculated finishes come from the same three per-name maps as in
                // ProcessHand, all keyed here by raw names.
                Dictionary<string, int> CalculatedPlayerResults = CommonFunctions.GetCalculatedFinishes(PlayerStackSizeSimple, PlayerPutInThisStreetSimple, PlayerWinningsSimple);

                if (CalculatedPlayerResults.Count > 0)
                {
                    //double or nothing will sometimes have x players and then an x+1, which I'm assuming is the bounty win
                    if (TheHandDetails.TourneyType == "Double or Nothing" && CalculatedPlayerResults.ContainsValue(6))
                    {
                        foreach (var TheOne in PlayerStackSizeSimple)
                        {
                            if (!CalculatedPlayerResults.ContainsKey(TheOne.Key))
                            {
                                // A seated name missing from the results in double-or-nothing gets
                                // finish 1 and twice the buy-in.
                                handLines.Add(new HandLine(TheOne.Key, "TourneyFinished", 1, ""));
                                handLines.Add(new HandLine(TheOne.Key, "TourneyWinnings", TheHandDetails.TourneyBuyin * 2, ""));
                            }
                        }
                    }

                    foreach (KeyValuePair<string, int> TheResult in CalculatedPlayerResults)
                    {
                        // One TourneyFinished record is added for each calculated result.
                        handLines.Add(new HandLine(TheResult.Key, "TourneyFinished", TheResult.Value, ""));
                    }
                }
            }

            // A missing big blind or id returns an empty string, with handLines possibly already
            // filled.
            if (TheHandDetails.BigBlindAmount == 0 || TheHandDetails.GameNumber == "")
                TheHandDetails.IsError = true;

            if (TheHandDetails.IsError)
            {
                return "";
            }
            else
            {
                try
                {
                    // A missing seat count is rounded up from the number of players to 2, 5, 9 or
                    // 10, so 4 players give 5.
                    if (TheHandDetails.MaxTableSeats == 0)
                        if (PlayerPutInThisStreetSimple.Count <= 2)
                            TheHandDetails.MaxTableSeats = 2;
                        else if (PlayerPutInThisStreetSimple.Count <= 5)
                            TheHandDetails.MaxTableSeats = 5;
                        else if (PlayerPutInThisStreetSimple.Count <= 9)
                            TheHandDetails.MaxTableSeats = 9;
                        else
                            TheHandDetails.MaxTableSeats = 10;

					// The collected header details are copied into handDetailSection. If this
					// throws, the method returns an empty string.
					IxreTro.Hand.ToHandDetailsSection(TheHandDetails, ref handDetailSection, 0);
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
