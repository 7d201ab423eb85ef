/*
 * Turns one Betfair poker hand history into a structured record, either as an XML string
 * (ProcessHand) or as a list of HandLine objects plus a HandDetailSection filled through
 * Hand.ToHandDetailsSection (ProcessHandVersion2). Both parsers normalize line endings, split the
 * hand into non-empty lines and walk them once through an ordered if/else chain, so each line is
 * handled by the first pattern it matches. During the walk they fill a HandDetails object and
 * per-player dictionaries of street commitment, whole-hand contribution, starting stack and
 * payouts. After the walk they fill in missing blinds, flag errors, estimate tournament size from
 * the chip total and derive finishing positions and winnings. Private helpers parse the header
 * date, map month abbreviations and clear per-street amounts, alongside standalone seat and card
 * utilities.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Threading;
using System.Dynamic;
using IxreTro;
using System.Data.SqlClient;


namespace IxreTro
{
    /// <summary>
    /// Every member is static and each parse builds its own locals, so calls share no data except
    /// the thread culture that the parsers set.
    /// </summary>
    public class BetfairImporter
    {
        /// <summary>
        /// Display name of the site; ProcessHand writes the same literal into HandDetails.SiteName
        /// rather than reading this property.
        /// </summary>
        public static string SiteName
        {
            get { return "Betfair"; }
        }
        /// <summary>
        /// Fixed numeric identifier for this site.
        /// </summary>
        public static int SiteID
        {
            get
            {
                return 14;
            }
        }

        public static string SiteShortName
        {
            get { return "BTF"; }
        }
        /// <summary>
        /// Banner that opens each hand. ProcessHand recognizes a hand's header by the shorter
        /// substring "Betfair Poker Hand History", which this banner contains.
        /// </summary>
        public static string HandSplitText
        {
            get { return "***** Betfair Poker Hand History"; }
        }

        /// <summary>
        /// Returns "\n" whatever the input. Both parsers replace "\r\n" with "\n" first, so
        /// splitting on "\n" covers Windows and Unix line endings alike.
        /// </summary>
        private static string GetLineBreak(string TheHand)
        {
            return "\n";
        }

        /// <summary>
        /// Makes a value fit inside a double-quoted XML attribute for the hand-built DetailLine
        /// strings, which reach the output through WriteRaw and so get no escaping from XmlWriter.
        /// "&amp;" is replaced first, because doing it later would turn the "&amp;" of "&amp;quot;"
        /// into "&amp;amp;quot;". A null value yields an empty string.
        /// </summary>
        private static string EscapeAttribute(string value)
        {
            if (value == null)
                return "";
            return value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Reads the game number with the same markers ProcessHand uses on the header line, so both
        /// agree on the identifier.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            return CommonFunctions.GetBetween(Hand, "Hand History for Game ", " ***", false);
        }

        /// <summary>
        /// Parses one hand and returns the XML document as a string, or one of three other results.
        /// It returns INVALID_GAME when the game line names neither Hold'em nor Omaha or the table
        /// line lacks "(Real Money)". It returns "Parsing Error" when blinds, game number or button
        /// were not found, and an empty string when fewer than two seats were read. Exceptions from
        /// the uncaught numeric parses, such as blinds, button seat or a betting amount, reach the
        /// caller.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            // The en-US culture makes decimal.Parse expect "." as the decimal separator and makes
            // ToString and the date format write en-US text. The setting stays on the thread after
            // the method returns.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            // Collects the DetailLine elements in hand order; at the end they are inserted
            // verbatim into the document.
            StringBuilder handDetailLines = new StringBuilder();
            HandDetails theHandDetails = new HandDetails();
            theHandDetails.SiteName = "Betfair";
            // foundSB and foundBB tell the first small and big blind posts apart from later ones,
            // which are recorded as dead or extra blinds.
            bool foundSB = false;
            bool foundBB = false;
            // Sum of every seated starting stack; after the loop it drives the tournament size
            // estimate.
            decimal totalAtTable = 0;
            List<string> players = new List<string>();
            Dictionary<int, PlayerSeat> playersAtSeats = new Dictionary<int, PlayerSeat>();
            // Whole-hand total each player put in, including antes and dead money. It is never
            // reset between streets and feeds the finishing-position calculation.
            Dictionary<string, decimal> playerAmountPutIntoPot = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerAmountPutIntoPotThisStreet = new Dictionary<string, decimal>();
            // Amount each player has committed on the current street, used to turn "raises to"
            // totals into increments. It is zeroed when the flop, turn and river are dealt.
            Dictionary<string, decimal> playerPutIn = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, string> playerLoaded = new Dictionary<string, string>();
            Dictionary<string, decimal> playerStacksAfterHandEnded = new Dictionary<string, decimal>();
            // Starting stack per player, read from the seat lines; blind posts are compared
            // against it.
            Dictionary<string, decimal> playerStarts = new Dictionary<string, decimal>();
            // Winnings plus returned uncalled bets per player, with each entry created on first
            // use.
            Dictionary<string, decimal> playerPayouts = new Dictionary<string, decimal>();
            List<string> playerFinishOrderList = new List<string>();

            // Normalizing before the split means a CRLF file leaves no stray "\r" at line ends,
            // which the EndsWith tests and exact string comparisons below depend on.
            Hand = Hand.Replace("\r\n", "\n");

            string lineBreak = GetLineBreak(Hand);

            // RemoveEmptyEntries drops blank lines, so lineIndex + 1 and lineIndex + 2 point to
            // the next lines that carry text.
            string[] lines = Hand.Split(new string[] { lineBreak }, StringSplitOptions.RemoveEmptyEntries);

            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string theLine = lines[lineIndex];
                // Header parsing looks ahead one line; on the last line the look-ahead stays
                // empty.
                string nextLine = "";
                if (lineIndex + 1 < lines.Length)
                    nextLine = lines[lineIndex + 1];

                // Order in this chain matters because each line goes to the first branch it
                // matches. The button test precedes the "Seat " test, so a button line is never
                // read as a seat, and blind and ante posts are tested before folds, calls and
                // bets.
                if (theLine.Contains("Betfair Poker Hand History"))
                {
                    theHandDetails.GameNumber = CommonFunctions.GetBetween(theLine, "Hand History for Game ", " ***", false);

                    // Game kind, stakes and date all come from the line after the header. If the
                    // header is the last line these fields stay unset and the checks after the
                    // loop decide.
                    if (nextLine != "")
                    {
                        // Limit is the fallback: a game line with neither "NL " nor "PL " is
                        // treated as limit. Omaha reuses the Hold'em betting-type values.
                        if (nextLine.Contains("Texas Hold'em"))
                        {
                            theHandDetails.ThePokerGame = PokerGame.TexasHoldem;
                            if (nextLine.Contains("NL "))
                                theHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
                            else if (nextLine.Contains("PL "))
                                theHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
                            else
                                theHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else if (nextLine.Contains(" Omaha "))
                        {
                            theHandDetails.ThePokerGame = PokerGame.Omaha;
                            if (nextLine.Contains("NL "))
                                theHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
                            else if (nextLine.Contains("PL "))
                                theHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
                            else
                                theHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else
                            return "INVALID_GAME";

                        // "Buy-in" on the game line marks a tournament; without it the hand is
                        // parsed as a cash game.
                        if (nextLine.Contains("Buy-in"))
                        {
                            // Blinds and ante share one bracket, and the part before the first
                            // hyphen is the blind pair, so "10/20-2" gives blinds "10/20". With no
                            // hyphen, IndexOf returns -1 and Substring throws out of this method.
                            string blindsAndAnte = CommonFunctions.GetBetween(nextLine, "Blinds(", ") -", false).Replace("$", "");
                            string blinds = blindsAndAnte.Substring(0, blindsAndAnte.IndexOf("-"));
                            // The ante is the game-line text between a hyphen and the next space.
                            // When it does not parse, TryParse leaves Ante at 0.
                            string ante = CommonFunctions.GetBetween(nextLine, "-", " ", false);

                            // Splitting on "/" puts the small blind at index 0 and the big blind
                            // at index 1, so "10/20" gives 10 and 20. Without a "/", indexing [1]
                            // throws.
                            theHandDetails.BigBlindAmount = decimal.Parse(blinds.Split(new char[] { '/' })[1]);
                            theHandDetails.SmallBlindAmount = decimal.Parse(blinds.Split(new char[] { '/' })[0]);

                            try
                            {
                                decimal.TryParse(ante, out theHandDetails.Ante);
                            }
                            catch
                            {
                            }

                            try
                            {
                                // The line two after the header supplies the tournament number
                                // (text after "#") and the table name. If the hand is too short
                                // the exception is swallowed, and the "Table " branch can still
                                // fill the name.
                                string tableLine = lines[lineIndex + 2];
                                theHandDetails.TourneyNumber = CommonFunctions.GetBetween(tableLine, "#", "", true);
                                theHandDetails.TableName = CommonFunctions.FixTableName(tableLine);
                            }
                            catch
                            {
                            }

                            // Set before the buy-in parses, so a failed buy-in still leaves the
                            // hand marked as a tournament.
                            theHandDetails.IsTourney = true;

                            try
                            {
                                // The buy-in follows "$" right after the game name, whose last
                                // letters ("em" or "aha") anchor the search. A failed parse leaves
                                // TourneyBuyin unchanged, and that value scales every winnings
                                // amount computed after the loop.
                                if (theHandDetails.ThePokerGame == PokerGame.TexasHoldem)
                                    theHandDetails.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(nextLine, "em $", " ", false));
                                else
                                    theHandDetails.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(nextLine, "aha $", " ", false));
                            }
                            catch
                            {
                            }

                            try
                            {
                                // Entry fee follows "+ $" and ends before " Entry"; parse failures
                                // are ignored.
                                theHandDetails.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(nextLine, "+ $", " Entry", false));
                            }
                            catch
                            {
                            }

                            // Defaults for a tournament hand; the size estimate after the loop may
                            // raise TourneyTables to 2 or 3.
                            theHandDetails.TourneyTables = 1;
                            theHandDetails.TourneySpeed = 2;
                        }
                        else
                        {
                            // In a cash game, limit lines start with the stakes, while other lines
                            // carry them as the second space-separated token.
                            string blinds = "";
                            if (theHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                                blinds = nextLine.Substring(0, nextLine.IndexOf(" ")).Replace("$", "");
                            else
                                blinds = CommonFunctions.GetBetween(nextLine, " ", " ", false).Replace("$", "");

                            theHandDetails.BigBlindAmount = decimal.Parse(blinds.Split(new char[] { '/' })[1]);
                            theHandDetails.SmallBlindAmount = decimal.Parse(blinds.Split(new char[] { '/' })[0]);

                            // For limit games the listed pair is halved to get the blinds, so
                            // "2/4" becomes small 1 and big 2.
                            if (theHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                            {
                                theHandDetails.BigBlindAmount = theHandDetails.BigBlindAmount / 2;
                                theHandDetails.SmallBlindAmount = theHandDetails.SmallBlindAmount / 2;
                            }
                        }

                        // The date text is whatever follows " - " on the game line, and it is
                        // handed to GetStartDateFromBetfairString.
                        string handDateText = CommonFunctions.GetBetween(nextLine, " - ", "", true);
                        theHandDetails.HandDate = GetStartDateFromBetfairString(handDateText);
                    }
                }
                else if (theLine.StartsWith("Table "))
                {
                    // Only real-money tables are accepted. Any other table line ends the parse
                    // with INVALID_GAME before seats are read.
                    theHandDetails.IsRealMoney = theLine.Contains("(Real Money)");

                    if (!theHandDetails.IsRealMoney)
                        return "INVALID_GAME";
                    
                    // Seat count comes from the "n-max" marker, and is 10 when none of the three
                    // markers appears.
                    if (theLine.Contains("6-max"))
                        theHandDetails.MaxTableSeats = 6;
                    else if (theLine.Contains("9-max"))
                        theHandDetails.MaxTableSeats = 9;
                    else if (theLine.Contains("2-max"))
                        theHandDetails.MaxTableSeats = 2;
                    else
                        theHandDetails.MaxTableSeats = 10;

                    // Fallback table name for cash games, or for tournaments whose third line
                    // could not be read. It is the text between "Table " and "(Real Mone" with the
                    // max markers removed.
                    if (theHandDetails.TableName == "" || theHandDetails.TableName == null)
                        theHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(theLine, "Table ", "(Real Mone", true).Replace(" 2-max", "").Replace(" 6-max", "").Replace(" 9-max", ""));
                }
                else if (theLine.Contains(" is the button"))
                {
                    // A non-numeric button seat throws here. A missing button line leaves 0, which
                    // marks the hand as an error after the loop.
                    theHandDetails.ButtonSeat = int.Parse(CommonFunctions.GetBetween(theLine, "Seat ", " is the", false));
                }
                else if (theLine.StartsWith("Seat "))
                {
                    // Any failure on a seat line is swallowed, including Add throwing on a
                    // repeated seat number or player name; entries already added for that line
                    // remain.
                    try
                    {
                        // The name runs from the first ": " to the last " (", so a name containing
                        // " (" survives as long as the stack bracket comes last.
                        string playerName = theLine.Substring(theLine.IndexOf(": ") + 2);

                        playerName = playerName.Substring(0, playerName.LastIndexOf(" ("));

                        int seatNumber = int.Parse(CommonFunctions.GetBetween(theLine, "Seat ", ":", false));

                        // The stack is the bracketed amount with "$" stripped, so "($12.50)" gives
                        // 12.50.
                        decimal stackSize = decimal.Parse(CommonFunctions.GetBetween(theLine, "(", ")", true).Replace("$", ""));

                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Seat\" SeatNumber=\"" + seatNumber.ToString() + "\" StackSize=\"" + stackSize.ToString() + "\"/>\n");

                        PlayerSeat thePlayerSeat = new PlayerSeat();

                        thePlayerSeat.PlayerName = playerName;
                        thePlayerSeat.StackSize = stackSize;
                        thePlayerSeat.SeatNumber = seatNumber;

                        // Each seated player gets zeroed street and pot totals here. Later
                        // branches index these dictionaries directly, so an action by a name never
                        // seen on a seat line throws KeyNotFoundException.
                        playersAtSeats.Add(seatNumber, thePlayerSeat);
                        playerPutIn.Add(playerName, 0);
                        playerAmountPutIntoPot.Add(playerName, 0);
                        playerStarts.Add(playerName, stackSize);
                        totalAtTable += stackSize;
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (theLine.Contains(" posts small blind "))
                {
                    // Everything before the last " posts small blind " is taken as the name.
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" posts small blind "));

                    // Amounts are read from the square brackets with "$" removed.
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));

                    // A second small-blind post in the same hand is dead money. It is written as
                    // PostedDead and not counted toward the street commitment, though it still
                    // adds to the pot total below.
                    if (foundSB)
                    {
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedDead\" Amount=\"" + amount.ToString() + "\"/>\n");
                    }
                    else
                    {
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedSB\" Amount=\"" + amount.ToString() + "\"/>\n");

                        playerPutIn[playerName] = playerPutIn[playerName] + amount;

                        foundSB = true;
                    }
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                    // In tournaments and limit games, the posted amount replaces the header small
                    // blind, except when the post reaches the player's whole starting stack.
                    if ((theHandDetails.IsTourney || theHandDetails.ThePokerGameType == PokerGameType.LIMHoldem) && amount < playerStarts[playerName])
                        theHandDetails.SmallBlindAmount = amount;
                }
                else if (theLine.Contains(" posts big blind "))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" posts big blind "));
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));

                    // "+ dead" means the post bundles the big blind with a dead small blind, using
                    // the small blind known at this point from the header or an earlier post. With
                    // small blind 1 and a post of 3, 2 is recorded as PostedBlind and counted on
                    // the street, and 1 as PostedDead; the pot total gets all 3.
                    if (theLine.Contains("+ dead"))
                    {
                        playerPutIn[playerName] = playerPutIn[playerName] + (amount - theHandDetails.SmallBlindAmount);
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedBlind\" Amount=\"" + (amount - theHandDetails.SmallBlindAmount).ToString() + "\"/>\n");
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedDead\" Amount=\"" + theHandDetails.SmallBlindAmount.ToString() + "\"/>\n");
                    }
                    else
                    {
                        playerPutIn[playerName] = playerPutIn[playerName] + amount;

                        // The first plain big-blind post is the PostedBB; later plain posts are
                        // recorded as extra blinds.
                        if (foundBB)
                        {
                            handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedBlind\" Amount=\"" + amount.ToString() + "\"/>\n");
                        }
                        else
                        {
                            handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedBB\" Amount=\"" + amount.ToString() + "\"/>\n");
                            foundBB = true;
                        }
                    }
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;

                    // Tournament big blinds are likewise taken from the post unless it covers the
                    // starting stack.
                    if (theHandDetails.IsTourney && amount < playerStarts[playerName])
                        theHandDetails.BigBlindAmount = amount;
                }
                else if (theLine.Contains(" posts ante "))
                {
                    // Ante names are trimmed. Antes go to the pot total only, not to the street
                    // commitment, so they do not shrink a later "raises to" increment.
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" posts ante ")).Trim();

                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));

                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedAnte\" Amount=\"" + amount.ToString() + "\"/>\n");
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                }
                else if (theLine == "** Dealing down cards **")
                {
                    handDetailLines.Append("<DetailLine Action=\"DealingDownCards\" />\n");
                }
                else if (theLine.EndsWith(" folds"))
                {
                    // Tested with EndsWith before " calls " and " bets ", so a fold line is
                    // recorded as a fold whatever the name contains.
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" folds"));
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Folds\" />\n");
                }
                else if (theLine.Contains(" calls "))
                {
                    // The name ends at the first " calls ". The bracketed amount is the increment
                    // and is added to both totals.
                    string playerName = theLine.Substring(0, theLine.IndexOf(" calls "));
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));
                    playerPutIn[playerName] = playerPutIn[playerName] + amount;
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Calls\" Amount=\"" + amount.ToString() + "\"/>\n");
                }
                else if (theLine.EndsWith(" checks"))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" checks"));
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Checks\"/>\n");
                }
                else if (theLine.Contains(" bets "))
                {
                    // Bets are recorded like calls; the bracket holds the amount added.
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" bets"));
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));
                    playerPutIn[playerName] = playerPutIn[playerName] + amount;
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Bets\" Amount=\"" + amount.ToString() + "\"/>\n");
                }
                else if (theLine.Contains(" raises to "))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" raises to "));
                    // "raises to" gives the street total, so the increment is that total minus
                    // what the player already put in this street. A big blind of 2 raising to 6
                    // records 4 and brings the street commitment to 6.
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", "")) - playerPutIn[playerName];
                    playerPutIn[playerName] = playerPutIn[playerName] + amount;
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Raises\" Amount=\"" + amount.ToString() + "\"/>\n");
                }
                else if (theLine.StartsWith("** Dealing Flop **"))
                {
                    // Street commitments are reset before each new street, so the next "raises to"
                    // is measured from zero.
                    ZeroOutPlayerPutIn(playerPutIn);
                    // Board cards have spaces and commas removed; "10" is left as is, unlike hole
                    // cards.
                    string flop = CommonFunctions.GetBetween(theLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    handDetailLines.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + EscapeAttribute(flop) + "\" />\n");
                }
                else if (theLine.StartsWith("** Dealing Turn **"))
                {
                    ZeroOutPlayerPutIn(playerPutIn);
                    // Turn and river cards are written exactly as bracketed.
                    string turn = CommonFunctions.GetBetween(theLine, "[", "]", true);
                    handDetailLines.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeAttribute(turn) + "\" />\n");
                }
                else if (theLine.StartsWith("** Dealing River **"))
                {
                    ZeroOutPlayerPutIn(playerPutIn);
                    string river = CommonFunctions.GetBetween(theLine, "[", "]", true);
                    handDetailLines.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeAttribute(river) + "\" />\n");
                }
                else if (theLine.Contains(" wins "))
                {
                    // A player can win several pots, so payouts accumulate. The amount lies
                    // between " wins " and " from".
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" wins "));
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, " wins ", " from", true).Replace("$", ""));
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Wins\" Amount=\"" + amount.ToString() + "\"/>\n");
                    if (!playerPayouts.ContainsKey(playerName))
                        playerPayouts.Add(playerName, 0);
                    playerPayouts[playerName] = playerPayouts[playerName] + amount;
                }
                else if (theLine.Contains("uncalled bet "))
                {
                    // Here the name follows "] to " near the end of the line rather than starting
                    // it. A returned uncalled bet counts as a payout for the finish calculation.
                    string playerName = theLine.Substring(theLine.LastIndexOf("] to ") + 5);
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Returned\" Amount=\"" + amount.ToString() + "\"/>\n");
                    if (!playerPayouts.ContainsKey(playerName))
                        playerPayouts.Add(playerName, 0);
                    playerPayouts[playerName] = playerPayouts[playerName] + amount;
                }
                else if (theLine.StartsWith("Dealt to "))
                {
                    // For hole cards the name lies between "Dealt to " and "[". The cards lose
                    // spaces and commas and "10" becomes "T", so "10h, Ks" becomes "ThKs".
                    string playerName = CommonFunctions.GetBetween(theLine, "Dealt to ", "[", false);
                    string theCards = CommonFunctions.GetBetween(theLine, "[", "]", true).Replace(" ", "").Replace("10", "T").Replace(",", "");
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"HeroCards\" Cards=\"" + EscapeAttribute(theCards) + "\"/>\n");
                }
                else if (theLine.IndexOf(" shows [") > 0)
                {
                    // IndexOf > 0 requires some text before " shows [", and that text becomes the
                    // name; cards are normalized like hole cards.
                    string playerName = theLine.Substring(0, theLine.IndexOf(" shows"));
                    string theCards = CommonFunctions.GetBetween(theLine, "[", "]", true).Replace(" ", "").Replace("10", "T").Replace(",", "");
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Shows\" Cards=\"" + EscapeAttribute(theCards) + "\"/>\n");
                }
                else if (theLine.IndexOf(" mucks [") > 0)
                {
                    // Mucked hands use the same name and card handling as shown hands.
                    string playerName = theLine.Substring(0, theLine.IndexOf(" mucks"));
                    string theCards = CommonFunctions.GetBetween(theLine, "[", "]", true).Replace(" ", "").Replace("10", "T").Replace(",", "");
                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Mucks\" Cards=\"" + EscapeAttribute(theCards) + "\"/>\n");
                }
                else if (theLine.EndsWith(" goes all-in"))
                {
                    // All-in announcements are skipped without a DetailLine.
                    continue;
                }
                else if (theLine.StartsWith("D2N "))
                {
                    // Sets the tournament type that selects the payout rule after the loop; the
                    // "Chip and a Chair" assignment there can overwrite it.
                    theHandDetails.TourneyType = "Double or Nothing";
                }
            }

            // Missing blinds are derived from each other: a big blind of 10 alone gives small 5,
            // and a small blind of 5 alone gives big 10. If both are 0, or the game number is
            // empty, the hand is an error.
            if (theHandDetails.SmallBlindAmount == 0)
                theHandDetails.SmallBlindAmount = theHandDetails.BigBlindAmount / 2;

            if (theHandDetails.BigBlindAmount == 0)
                theHandDetails.BigBlindAmount = theHandDetails.SmallBlindAmount * 2;

            if (theHandDetails.BigBlindAmount == 0 || theHandDetails.GameNumber == "")
                theHandDetails.IsError = true;

            // A hand without a button seat is rejected.
            if (theHandDetails.ButtonSeat == 0)
                theHandDetails.IsError = true;

            //Num players & Tourney Size
            if (theHandDetails.IsTourney)
            {
                // Tournament size and table count are inferred from the total of starting stacks.
                // A total of exactly 9 is treated as a nine-player "Chip and a Chair" event on one
                // table, replacing any type set from a D2N line.
                if (totalAtTable == 9)
                {
                    theHandDetails.TourneySize = 9;
                    theHandDetails.TourneyTables = 1;
                    theHandDetails.TourneyType = "Chip and a Chair";
                }
                else if (totalAtTable == 2000)
                {
                    // A total of exactly 2000 is treated as heads-up.
                    theHandDetails.TourneySize = 2;
                }
                else if (Convert.ToInt16(totalAtTable / 2000) > theHandDetails.TourneySize)
                {
                    // Convert.ToInt16 rounds to the nearest whole number (ties to even) and throws
                    // OverflowException beyond Int16. A total of 12000 gives 6. A total of 13500
                    // gives 6.75, which rounds to 7; since 7 * 2000 = 14000 differs, 13500 / 1500
                    // = 9 is used instead. A total of 24000 gives 12 and two tables.
                    theHandDetails.TourneySize = Convert.ToInt16(totalAtTable / 2000); //should be the number of players

                    //before assuming the tourney is 6max, see if it is 9 seated
                    if (theHandDetails.TourneySize * 2000 != totalAtTable)
                        theHandDetails.TourneySize = Convert.ToInt16(totalAtTable / 1500);

                    //if there are 3 remaining and the stacks are 2-1-1, etc., then the tourney is still a 6max
                    if (theHandDetails.TourneySize == 3)
                        theHandDetails.TourneySize = 6;

                    //if the tourney size is large, there may be multiple tables
                    if (theHandDetails.TourneySize > 20)
                        theHandDetails.TourneyTables = 3;
                    else if (theHandDetails.TourneySize > 10)
                        theHandDetails.TourneyTables = 2;
                }

                // Finishing positions are computed from starting stacks, whole-hand contributions
                // and payouts. Only players the helper returns get TourneyFinished and winnings
                // lines.
                Dictionary<string, int> finishingPositions = CommonFunctions.GetCalculatedFinishes(playerStarts, playerAmountPutIntoPot, playerPayouts);

                if (finishingPositions.Count > 0)
                {
                    foreach (KeyValuePair<string, int> finish in finishingPositions)
                    {
                        // Each returned player gets a TourneyFinished line whose Amount is the
                        // finishing place; the name is escaped inline for &, " and <.
                        handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + finish.Value.ToString() + "\"/>\n");

                        // In Double or Nothing, places within the top half get twice the buy-in
                        // and the rest get no winnings line. With 6 players, places 1 to 3 each
                        // get 20 for a buy-in of 10.
                        if (theHandDetails.TourneyType == "Double or Nothing")
                        {
                            if (finish.Value <= theHandDetails.TourneySize / 2)
                            {
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (theHandDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                            }
                        }
                        else if (theHandDetails.TourneyTables == 1 && finish.Value < 4 && theHandDetails.TourneySize == 9)
                        {
                            // On a nine-player single table, places 1 to 3 get 4.5, 2.7 and 1.8
                            // times the buy-in, so 45, 27 and 18 for a buy-in of 10, nine buy-ins
                            // in all. Places 4 and below fall through to the final branch and get
                            // 0.
                            if (finish.Value == 1)
                            {
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (theHandDetails.TourneyBuyin * 4.5m).ToString() + "\"/>\n");
                            }
                            else if (finish.Value == 2)
                            {
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (theHandDetails.TourneyBuyin * 2.7m).ToString() + "\"/>\n");
                            }
                            else if (finish.Value == 3)
                            {
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (theHandDetails.TourneyBuyin * 1.8m).ToString() + "\"/>\n");
                            }
                            else
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (theHandDetails.TourneyTables == 1 && finish.Value < 3 && theHandDetails.TourneySize == 6)
                        {
                            // On a six-player single table, first and second get 3.6 and 2.4 times
                            // the buy-in, six buy-ins in all. Third and below reach the final
                            // branch and get 0.
                            if (finish.Value == 1)
                            {
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (theHandDetails.TourneyBuyin * 3.6m).ToString() + "\"/>\n");
                            }
                            else if (finish.Value == 2)
                            {
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (theHandDetails.TourneyBuyin * 2.4m).ToString() + "\"/>\n");
                            }
                            else
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (theHandDetails.TourneySize == 2)
                        {
                            // Heads-up: the winner gets twice the buy-in and the other player gets
                            // no winnings line.
                            if (finish.Value == 1)
                            {
                                handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (theHandDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                            }
                        }
                        else
                            handDetailLines.Append("<DetailLine PlayerName=\"" + finish.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                    }
                }
            }

            // Error takes precedence over the seat count, and both are checked only after the
            // tournament section has run.
            if (theHandDetails.IsError)
            {
                return ("Parsing Error");
            }
            else if (playersAtSeats.Count < 2)
            {
                // Fewer than two parsed seats yields an empty string, distinct from the error
                // text.
                return ("");
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                // The writer targets the StringBuilder, so the declaration written by
                // WriteStartDocument names UTF-16.
                XmlWriter xw = XmlWriter.Create(sb);

                xw.WriteStartDocument();
                // HandDetails is the root element. All summary values are attributes, converted
                // with the en-US culture set at the start.
                xw.WriteStartElement("HandDetails");
                xw.WriteAttributeString("SiteName", theHandDetails.SiteName);
                xw.WriteAttributeString("GameNumber", theHandDetails.GameNumber);
                xw.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(theHandDetails.ThePokerGame));
                xw.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(theHandDetails.ThePokerGameType));
                xw.WriteAttributeString("BigBlindAmount", theHandDetails.BigBlindAmount.ToString());
                xw.WriteAttributeString("SmallBlindAmount", theHandDetails.SmallBlindAmount.ToString());
                xw.WriteAttributeString("Ante", theHandDetails.Ante.ToString());
                // The date is written as abbreviated month, two-digit day, a comma, the year and
                // 24-hour time.
                xw.WriteAttributeString("HandDate", theHandDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
                xw.WriteAttributeString("TableName", theHandDetails.TableName);
                xw.WriteAttributeString("RealMoney", theHandDetails.IsRealMoney.ToString());
                xw.WriteAttributeString("IsTourney", theHandDetails.IsTourney.ToString());
                xw.WriteAttributeString("TourneyBuyin", theHandDetails.TourneyBuyin.ToString());
                xw.WriteAttributeString("TourneyEntryFee", theHandDetails.TourneyEntryFee.ToString());
                xw.WriteAttributeString("TourneyNumber", theHandDetails.TourneyNumber);
                xw.WriteAttributeString("TourneyType", theHandDetails.TourneyType);
                xw.WriteAttributeString("TourneyTables", theHandDetails.TourneyTables.ToString());
                xw.WriteAttributeString("TourneySize", theHandDetails.TourneySize.ToString());
                xw.WriteAttributeString("TourneySpeed", theHandDetails.TourneySpeed.ToString());
                xw.WriteAttributeString("ButtonSeat", theHandDetails.ButtonSeat.ToString());
                xw.WriteAttributeString("MaxSeats", theHandDetails.MaxTableSeats.ToString());
                xw.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(theHandDetails.Currency));

                // WriteRaw inserts the prebuilt DetailLines block without escaping, which is why
                // every value in it was escaped when the lines were built.
                xw.WriteRaw("\n<DetailLines>\n");
                xw.WriteRaw(handDetailLines.ToString());
                xw.WriteRaw("</DetailLines>");
                xw.WriteEndElement();
                xw.WriteEndDocument();
                // Flush and Close push buffered output into the StringBuilder before it is read.
                xw.Flush();
                xw.Close();
                return sb.ToString();
            }
        }

        /// <summary>
        /// Lowercases every second character of a 2-, 4- or 6-character card string, so "AHKD"
        /// becomes "AhKd". Strings of any other length are returned unchanged.
        /// </summary>
        static private string GetLowerCaseSuit(string Cards)
        {
            if (Cards.Length == 6)
                Cards = Cards.Substring(0, 1) + Cards.Substring(1, 1).ToLower() + Cards.Substring(2, 1) + Cards.Substring(3, 1).ToLower() + Cards.Substring(4, 1) + Cards.Substring(5, 1).ToLower();
            else if (Cards.Length == 4)
                Cards = Cards.Substring(0, 1) + Cards.Substring(1, 1).ToLower() + Cards.Substring(2, 1) + Cards.Substring(3, 1).ToLower();
            else if (Cards.Length == 2)
                Cards = Cards.Substring(0, 1) + Cards.Substring(1, 1).ToLower();

            return Cards;
        }

        /// <summary>
        /// Splits on single spaces and needs at least six tokens: the month name at index 1 (first
        /// three letters used), the day at 2 with any comma removed, H:m:s time at 3 and the year
        /// at 5; tokens 0 and 4 are not read. Missing tokens throw IndexOutOfRangeException, and an
        /// unknown month gives 0, which makes the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime GetStartDateFromBetfairString(string DateString)
        {
            string[] splitDateFirst = DateString.Split(new Char[] { ' ' });
            string[] splitTimeFirst = splitDateFirst[3].Split(new Char[] { ':' });

            return new DateTime(int.Parse(splitDateFirst[5]), GetMonthInteger(splitDateFirst[1].Substring(0, 3).ToUpper()), int.Parse(splitDateFirst[2].Replace(",", "")), int.Parse(splitTimeFirst[0]), int.Parse(splitTimeFirst[1]), int.Parse(splitTimeFirst[2]));
        }

        /// <summary>
        /// Matches upper-case three-letter English month abbreviations, and the caller upper-cases
        /// its input first. Anything else returns 0.
        /// </summary>
        private static int GetMonthInteger(string MonthName)
        {
            if (MonthName == "JAN")
                return 1;
            else if (MonthName == "FEB")
                return 2;
            else if (MonthName == "MAR")
                return 3;
            else if (MonthName == "APR")
                return 4;
            else if (MonthName == "MAY")
                return 5;
            else if (MonthName == "JUN")
                return 6;
            else if (MonthName == "JUL")
                return 7;
            else if (MonthName == "AUG")
                return 8;
            else if (MonthName == "SEP")
                return 9;
            else if (MonthName == "OCT")
                return 10;
            else if (MonthName == "NOV")
                return 11;
            else if (MonthName == "DEC")
                return 12;
            else
                return 0;
        }

        /// <summary>
        /// Returns the first seat number after Seat that is a key in PlayersAtSeats, scanning up to
        /// 10 and wrapping once to 1. With seats 2 and 5 filled and Seat 5, it checks 6 to 10,
        /// wraps and returns 2. The starting seat itself is checked last. Passing 10 a second time
        /// throws "Seat Not Found".
        /// </summary>
        private static int GetNextAvailableSeat(int Seat, Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            //look for the next available seat
            int i = Seat;

            // Permits exactly one wrap from 10 back to 1.
            bool wrapped = false;

            do
            {
                i = i + 1;
                if (i > 10 && wrapped == false)
                {
                    i = 1;
                    wrapped = true;
                }
                else if (i > 10 && wrapped == true)
                {
                    throw new Exception("Seat Not Found");
                }
                if (PlayersAtSeats.ContainsKey(i))
                {
                    return i;
                }
            } while (i < 11);

            return 0;
        }

        /// <summary>
        /// Sets every value to 0 while keeping all keys, so later indexer reads for seated players
        /// keep working. Keys are copied first because assigning through the indexer inside a
        /// foreach over the same dictionary can throw InvalidOperationException.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            List<string> keylist = new List<string>();

            foreach (KeyValuePair<string, decimal> pair in playerPutInThisStreet)
            {
                keylist.Add(pair.Key);
            }
            for (int i = 0; i < keylist.Count; i++)
            {
                playerPutInThisStreet[keylist[i]] = 0;
            }
        }

        /// <summary>
        /// Runs the same line-by-line parse as ProcessHand, but each action becomes a HandLine
        /// (name, action, amount, text) in handLines and the summary goes into handDetailSection
        /// instead of XML. Returns "Parser_Version_2" on success and otherwise the same
        /// INVALID_GAME, "Parsing Error" or empty-string results. On those other results handLines
        /// may hold the lines gathered so far, and handDetailSection stays newly created.
        /// </summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // Both out parameters are assigned before any early return, as C# requires.
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();
            // Fixes number and date parsing to en-US for this thread, as in ProcessHand.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            HandDetails theHandDetails = new HandDetails();
            theHandDetails.SiteName = "Betfair";
            bool foundSB = false;
            bool foundBB = false;
            decimal totalAtTable = 0;
            List<string> players = new List<string>();
            Dictionary<int, PlayerSeat> playersAtSeats = new Dictionary<int, PlayerSeat>();
            Dictionary<string, decimal> playerAmountPutIntoPot = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerAmountPutIntoPotThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutIn = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, string> playerLoaded = new Dictionary<string, string>();
            Dictionary<string, decimal> playerStacksAfterHandEnded = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerStarts = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPayouts = new Dictionary<string, decimal>();
            List<string> playerFinishOrderList = new List<string>();

            Hand = Hand.Replace("\r\n", "\n");

            string lineBreak = GetLineBreak(Hand);

            // Blank lines are removed, so the look-ahead below sees the next line with text.
            string[] lines = Hand.Split(new string[] { lineBreak }, StringSplitOptions.RemoveEmptyEntries);

            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                string theLine = lines[lineIndex];
                string nextLine = "";
                if (lineIndex + 1 < lines.Length)
                    nextLine = lines[lineIndex + 1];

                // Header and game-line handling match ProcessHand step for step; a change to the
                // game-line format has to be made in both places.
                if (theLine.Contains("Betfair Poker Hand History"))
                {
                    theHandDetails.GameNumber = CommonFunctions.GetBetween(theLine, "Hand History for Game ", " ***", false);

                    if (nextLine != "")
                    {
                        if (nextLine.Contains("Texas Hold'em"))
                        {
                            theHandDetails.ThePokerGame = PokerGame.TexasHoldem;
                            if (nextLine.Contains("NL "))
                                theHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
                            else if (nextLine.Contains("PL "))
                                theHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
                            else
                                theHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else if (nextLine.Contains(" Omaha "))
                        {
                            theHandDetails.ThePokerGame = PokerGame.Omaha;
                            if (nextLine.Contains("NL "))
                                theHandDetails.ThePokerGameType = PokerGameType.NLHoldem;
                            else if (nextLine.Contains("PL "))
                                theHandDetails.ThePokerGameType = PokerGameType.PLHoldem;
                            else
                                theHandDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else
                            return "INVALID_GAME";

                        if (nextLine.Contains("Buy-in"))
                        {
                            // A tournament game line must hold the bracketed blinds with a hyphen;
                            // otherwise the exception leaves this method uncaught.
                            string blindsAndAnte = CommonFunctions.GetBetween(nextLine, "Blinds(", ") -", false).Replace("$", "");
                            string blinds = blindsAndAnte.Substring(0, blindsAndAnte.IndexOf("-"));
                            string ante = CommonFunctions.GetBetween(nextLine, "-", " ", false);

                            theHandDetails.BigBlindAmount = decimal.Parse(blinds.Split(new char[] { '/' })[1]);
                            theHandDetails.SmallBlindAmount = decimal.Parse(blinds.Split(new char[] { '/' })[0]);

                            try
                            {
                                decimal.TryParse(ante, out theHandDetails.Ante);
                            }
                            catch
                            {
                            }

                            try
                            {
                                string tableLine = lines[lineIndex + 2];
                                theHandDetails.TourneyNumber = CommonFunctions.GetBetween(tableLine, "#", "", true);
                                theHandDetails.TableName = CommonFunctions.FixTableName(tableLine);
                            }
                            catch
                            {
                            }

                            theHandDetails.IsTourney = true;

                            try
                            {
                                if (theHandDetails.ThePokerGame == PokerGame.TexasHoldem)
                                    theHandDetails.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(nextLine, "em $", " ", false));
                                else
                                    theHandDetails.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(nextLine, "aha $", " ", false));
                            }
                            catch
                            {
                            }

                            try
                            {
                                theHandDetails.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(nextLine, "+ $", " Entry", false));
                            }
                            catch
                            {
                            }

                            theHandDetails.TourneyTables = 1;
                            theHandDetails.TourneySpeed = 2;
                        }
                        else
                        {
                            string blinds = "";
                            // Limit stakes are the first token of the line and are halved below.
                            if (theHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                                blinds = nextLine.Substring(0, nextLine.IndexOf(" ")).Replace("$", "");
                            else
                                blinds = CommonFunctions.GetBetween(nextLine, " ", " ", false).Replace("$", "");

                            theHandDetails.BigBlindAmount = decimal.Parse(blinds.Split(new char[] { '/' })[1]);
                            theHandDetails.SmallBlindAmount = decimal.Parse(blinds.Split(new char[] { '/' })[0]);

                            if (theHandDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                            {
                                theHandDetails.BigBlindAmount = theHandDetails.BigBlindAmount / 2;
                                theHandDetails.SmallBlindAmount = theHandDetails.SmallBlindAmount / 2;
                            }
                        }

                        string handDateText = CommonFunctions.GetBetween(nextLine, " - ", "", true);
                        theHandDetails.HandDate = GetStartDateFromBetfairString(handDateText);
                    }
                }
                else if (theLine.StartsWith("Table "))
                {
                    // A non-real-money table stops the parse here, and handLines keeps only what
                    // was added before.
                    theHandDetails.IsRealMoney = theLine.Contains("(Real Money)");

                    if (!theHandDetails.IsRealMoney)
                        return "INVALID_GAME";

                    if (theLine.Contains("6-max"))
                        theHandDetails.MaxTableSeats = 6;
                    else if (theLine.Contains("9-max"))
                        theHandDetails.MaxTableSeats = 9;
                    else if (theLine.Contains("2-max"))
                        theHandDetails.MaxTableSeats = 2;
                    else
                        theHandDetails.MaxTableSeats = 10;

                    if (theHandDetails.TableName == "" || theHandDetails.TableName == null)
                        theHandDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(theLine, "Table ", "(Real Mone", true).Replace(" 2-max", "").Replace(" 6-max", "").Replace(" 9-max", ""));
                }
                else if (theLine.Contains(" is the button"))
                {
                    theHandDetails.ButtonSeat = int.Parse(CommonFunctions.GetBetween(theLine, "Seat ", " is the", false));
                }
                else if (theLine.StartsWith("Seat "))
                {
                    // Failures on a seat line are swallowed, so that seat simply produces no
                    // HandLine.
                    try
                    {
                        string playerName = theLine.Substring(theLine.IndexOf(": ") + 2);

                        playerName = playerName.Substring(0, playerName.LastIndexOf(" ("));

                        int seatNumber = int.Parse(CommonFunctions.GetBetween(theLine, "Seat ", ":", false));

                        decimal stackSize = decimal.Parse(CommonFunctions.GetBetween(theLine, "(", ")", true).Replace("$", ""));

                        // For seat entries, the numeric slot carries the seat number and the text
                        // slot carries the stack as a string.
                        handLines.Add(new HandLine(playerName, "Seat", (decimal)seatNumber, stackSize.ToString()));
                        PlayerSeat thePlayerSeat = new PlayerSeat();

                        thePlayerSeat.PlayerName = playerName;
                        thePlayerSeat.StackSize = stackSize;
                        thePlayerSeat.SeatNumber = seatNumber;

                        playersAtSeats.Add(seatNumber, thePlayerSeat);
                        playerPutIn.Add(playerName, 0);
                        playerAmountPutIntoPot.Add(playerName, 0);
                        playerStarts.Add(playerName, stackSize);
                        totalAtTable += stackSize;
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (theLine.Contains(" posts small blind "))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" posts small blind "));

                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));

                    // Extra small blinds become PostedDead and add nothing to the street
                    // commitment.
                    if (foundSB)
                        handLines.Add(new HandLine(playerName, "PostedDead", amount, ""));
                    else
                    {
                        handLines.Add(new HandLine(playerName, "PostedSB", amount, ""));

                        playerPutIn[playerName] = playerPutIn[playerName] + amount;

                        foundSB = true;
                    }
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                    if ((theHandDetails.IsTourney || theHandDetails.ThePokerGameType == PokerGameType.LIMHoldem) && amount < playerStarts[playerName])
                        theHandDetails.SmallBlindAmount = amount;
                }
                else if (theLine.Contains(" posts big blind "))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" posts big blind "));
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));

                    // A dead big blind is split into two HandLines, the live part first, each
                    // using the current small blind.
                    if (theLine.Contains("+ dead"))
                    {
                        playerPutIn[playerName] = playerPutIn[playerName] + (amount - theHandDetails.SmallBlindAmount);
                        handLines.Add(new HandLine(playerName, "PostedBlind", amount - theHandDetails.SmallBlindAmount, ""));
                        handLines.Add(new HandLine(playerName, "PostedDead", theHandDetails.SmallBlindAmount, ""));
                    }
                    else
                    {
                        playerPutIn[playerName] = playerPutIn[playerName] + amount;

                        if (foundBB)
                        {
                            handLines.Add(new HandLine(playerName, "PostedBlind", amount, ""));
                        }
                        else
                        {
                            handLines.Add(new HandLine(playerName, "PostedBB", amount, ""));
                            foundBB = true;
                        }
                    }
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;

                    if (theHandDetails.IsTourney && amount < playerStarts[playerName])
                        theHandDetails.BigBlindAmount = amount;
                }
                else if (theLine.Contains(" posts ante "))
                {
                    // Antes reach the pot total only.
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" posts ante ")).Trim();

                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));

                    handLines.Add(new HandLine(playerName, "PostedAnte", amount, ""));
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                }
                else if (theLine == "** Dealing down cards **")
                {
                    // Board and marker entries use an empty player name and amount 0.
                    handLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                }
                else if (theLine.EndsWith(" folds"))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" folds"));
                    handLines.Add(new HandLine(playerName, "Folds", 0, ""));
                }
                else if (theLine.Contains(" calls "))
                {
                    string playerName = theLine.Substring(0, theLine.IndexOf(" calls "));
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));
                    playerPutIn[playerName] = playerPutIn[playerName] + amount;
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                    handLines.Add(new HandLine(playerName, "Calls", amount, ""));
                }
                else if (theLine.EndsWith(" checks"))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" checks"));
                    handLines.Add(new HandLine(playerName, "Checks", 0, ""));
                }
                else if (theLine.Contains(" bets "))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" bets"));
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));
                    playerPutIn[playerName] = playerPutIn[playerName] + amount;
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                    handLines.Add(new HandLine(playerName, "Bets", amount, ""));
                }
                else if (theLine.Contains(" raises to "))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" raises to "));
                    // A street commitment of 2 with "raises to 8" records 6.
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", "")) - playerPutIn[playerName];
                    playerPutIn[playerName] = playerPutIn[playerName] + amount;
                    playerAmountPutIntoPot[playerName] = playerAmountPutIntoPot[playerName] + amount;
                    handLines.Add(new HandLine(playerName, "Raises", amount, ""));
                }
                else if (theLine.StartsWith("** Dealing Flop **"))
                {
                    // Per-street commitments restart at each board card.
                    ZeroOutPlayerPutIn(playerPutIn);
                    string flop = CommonFunctions.GetBetween(theLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    // Card text goes in the string slot with amount 0.
                    handLines.Add(new HandLine("", "DealingFlop", 0, flop));
                }
                else if (theLine.StartsWith("** Dealing Turn **"))
                {
                    ZeroOutPlayerPutIn(playerPutIn);
                    string turn = CommonFunctions.GetBetween(theLine, "[", "]", true);
                    handLines.Add(new HandLine("", "DealingTurn", 0, turn));
                }
                else if (theLine.StartsWith("** Dealing River **"))
                {
                    ZeroOutPlayerPutIn(playerPutIn);
                    string river = CommonFunctions.GetBetween(theLine, "[", "]", true);
                    handLines.Add(new HandLine("", "DealingRiver", 0, river));
                }
                else if (theLine.Contains(" wins "))
                {
                    string playerName = theLine.Substring(0, theLine.LastIndexOf(" wins "));
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, " wins ", " from", true).Replace("$", ""));
                    handLines.Add(new HandLine(playerName, "Wins", amount, ""));
                    if (!playerPayouts.ContainsKey(playerName))
                        playerPayouts.Add(playerName, 0);
                    playerPayouts[playerName] = playerPayouts[playerName] + amount;
                }
                else if (theLine.Contains("uncalled bet "))
                {
                    // The name comes after "] to ", and the returned amount is counted as a
                    // payout.
                    string playerName = theLine.Substring(theLine.LastIndexOf("] to ") + 5);
                    decimal amount = decimal.Parse(CommonFunctions.GetBetween(theLine, "[", "]", true).Replace("$", ""));
                    handLines.Add(new HandLine(playerName, "Returned", amount, ""));
                    if (!playerPayouts.ContainsKey(playerName))
                        playerPayouts.Add(playerName, 0);
                    playerPayouts[playerName] = playerPayouts[playerName] + amount;
                }
                else if (theLine.StartsWith("Dealt to "))
                {
                    string playerName = CommonFunctions.GetBetween(theLine, "Dealt to ", "[", false);
                    // Hole cards, so "As, 10d" becomes "AsTd".
                    string theCards = CommonFunctions.GetBetween(theLine, "[", "]", true).Replace(" ", "").Replace("10", "T").Replace(",", "");
                    handLines.Add(new HandLine(playerName, "HeroCards", 0, theCards));
                }
                else if (theLine.IndexOf(" shows [") > 0)
                {
                    string playerName = theLine.Substring(0, theLine.IndexOf(" shows"));
                    string theCards = CommonFunctions.GetBetween(theLine, "[", "]", true).Replace(" ", "").Replace("10", "T").Replace(",", "");
                    handLines.Add(new HandLine(playerName, "Shows", 0, theCards));
                }
                else if (theLine.IndexOf(" mucks [") > 0)
                {
                    string playerName = theLine.Substring(0, theLine.IndexOf(" mucks"));
                    string theCards = CommonFunctions.GetBetween(theLine, "[", "]", true).Replace(" ", "").Replace("10", "T").Replace(",", "");
                    handLines.Add(new HandLine(playerName, "Mucks", 0, theCards));
                }
                else if (theLine.EndsWith(" goes all-in"))
                {
                    // All-in announcements produce no HandLine.
                    continue;
                }
                else if (theLine.StartsWith("D2N "))
                {
                    theHandDetails.TourneyType = "Double or Nothing";
                }
            }

            // Blind fallbacks and error checks are the same as in ProcessHand.
            if (theHandDetails.SmallBlindAmount == 0)
                theHandDetails.SmallBlindAmount = theHandDetails.BigBlindAmount / 2;

            if (theHandDetails.BigBlindAmount == 0)
                theHandDetails.BigBlindAmount = theHandDetails.SmallBlindAmount * 2;

            if (theHandDetails.BigBlindAmount == 0 || theHandDetails.GameNumber == "")
                theHandDetails.IsError = true;

            if (theHandDetails.ButtonSeat == 0)
                theHandDetails.IsError = true;

            //Num players & Tourney Size
            if (theHandDetails.IsTourney)
            {
                // Tournament sizing repeats ProcessHand: a total of 8000 gives 4 players on one
                // table with no further adjustment.
                if (totalAtTable == 9)
                {
                    theHandDetails.TourneySize = 9;
                    theHandDetails.TourneyTables = 1;
                    theHandDetails.TourneyType = "Chip and a Chair";
                }
                else if (totalAtTable == 2000)
                {
                    theHandDetails.TourneySize = 2;
                }
                else if (Convert.ToInt16(totalAtTable / 2000) > theHandDetails.TourneySize)
                {
                    theHandDetails.TourneySize = Convert.ToInt16(totalAtTable / 2000); //should be the number of players

                    //before assuming the tourney is 6max, see if it is 9 seated
                    if (theHandDetails.TourneySize * 2000 != totalAtTable)
                        theHandDetails.TourneySize = Convert.ToInt16(totalAtTable / 1500);

                    //if there are 3 remaining and the stacks are 2-1-1, etc., then the tourney is still a 6max
                    if (theHandDetails.TourneySize == 3)
                        theHandDetails.TourneySize = 6;

                    //if the tourney size is large, there may be multiple tables
                    if (theHandDetails.TourneySize > 20)
                        theHandDetails.TourneyTables = 3;
                    else if (theHandDetails.TourneySize > 10)
                        theHandDetails.TourneyTables = 2;
                }

                // Same finishing-position helper and inputs as ProcessHand.
                Dictionary<string, int> finishingPositions = CommonFunctions.GetCalculatedFinishes(playerStarts, playerAmountPutIntoPot, playerPayouts);

                if (finishingPositions.Count > 0)
                {
                    foreach (KeyValuePair<string, int> finish in finishingPositions)
                    {
                        // The finishing place travels as the decimal amount.
                        handLines.Add(new HandLine(finish.Key, "TourneyFinished", (decimal)finish.Value, ""));

                        // With 6 players and a buy-in of 10, places 1 to 3 each get a 20 winnings
                        // line.
                        if (theHandDetails.TourneyType == "Double or Nothing")
                        {
                            if (finish.Value <= theHandDetails.TourneySize / 2)
                            {
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", theHandDetails.TourneyBuyin * 2, ""));
                            }
                        }
                        else if (theHandDetails.TourneyTables == 1 && finish.Value < 4 && theHandDetails.TourneySize == 9)
                        {
                            if (finish.Value == 1)
                            {
                                // Nine-player multipliers: 45, 27 and 18 for a buy-in of 10.
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", theHandDetails.TourneyBuyin * 4.5m, ""));
                            }
                            else if (finish.Value == 2)
                            {
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", theHandDetails.TourneyBuyin * 2.7m, ""));
                            }
                            else if (finish.Value == 3)
                            {
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", theHandDetails.TourneyBuyin * 1.8m, ""));
                            }
                            else
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (theHandDetails.TourneyTables == 1 && finish.Value < 3 && theHandDetails.TourneySize == 6)
                        {
                            if (finish.Value == 1)
                            {
                                // Six-player multipliers: 36 and 24 for a buy-in of 10.
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", theHandDetails.TourneyBuyin * 3.6m, ""));
                            }
                            else if (finish.Value == 2)
                            {
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", theHandDetails.TourneyBuyin * 2.4m, ""));
                            }
                            else
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (theHandDetails.TourneySize == 2)
                        {
                            // Only the heads-up winner gets a winnings line.
                            if (finish.Value == 1)
                            {
                                handLines.Add(new HandLine(finish.Key, "TourneyWinnings", theHandDetails.TourneyBuyin * 2, ""));
                            }
                        }
                        else
                            handLines.Add(new HandLine(finish.Key, "TourneyWinnings", 0, ""));
                    }
                }
            }

            if (theHandDetails.IsError)
            {
                return ("Parsing Error");
            }
            else if (playersAtSeats.Count < 2)
            {
                return ("");
            }
            else
            {
                // gameID is passed as 0.
                int gameID = 0;
                // The global:: qualifier is needed because the string parameter Hand hides the
                // Hand type inside this method. ToHandDetailsSection fills handDetailSection by
                // reference from the parsed summary.
                global::IxreTro.Hand.ToHandDetailsSection(theHandDetails, ref handDetailSection, gameID);
                // This success result tells the caller to read the out parameters rather than
                // expect XML.
                return "Parser_Version_2";
            }
        }

    }
}
