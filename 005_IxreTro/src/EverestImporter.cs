/*
 * Converts one Everest hand history, written as tag-like lines such as SESSION, HAND, SEAT, BLIND,
 * BET, COMMUNITY and WIN, into the program's hand form; a text hand containing "EverestPoker Game
 * #" is passed to GenericImporter instead. ProcessHand and ProcessHandVersion2 run the same
 * line-by-line state machine. SEAT lines fill name, seat and stack tables that the action lines
 * after them look up by zero-based position plus one. Per-street put-in totals decide whether a
 * bet is a check, bet, call or raise, and each COMMUNITY line advances the street and resets those
 * totals. After the loop both fill in missing blinds, tournament size, table count and finishing
 * payouts, then validate; ProcessHand returns XML with a raw DetailLines block, while
 * ProcessHandVersion2 fills a HandLine list and a HandDetailSection through out parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Globalization;
using System.Threading;

namespace IxreTro
{
    /// <summary>
    /// Holds only static members; the parsing methods keep all hand state in locals, so separate
    /// calls share nothing except the thread culture they set.
    /// </summary>
    public class EverestImporter
    {
        /// <summary>
        /// SiteName, SiteID and SiteShortName return fixed values; the parsers write the literal
        /// "Everest" into HandDetails.SiteName rather than reading SiteName, so changing one does
        /// not change the other.
        /// </summary>
        public static string SiteName
        {
            get { return "Everest"; }
        }

        public static int SiteID
        {
            get { return 10; }
        }

        public static string SiteShortName
        {
            get { return "EVT"; }
        }

        public static string HandSplitText
        {
            get
            {
                return "<HAND time=||EverestPoker Game #";
            }
        }

        /// <summary>
        /// Handles both formats: a text hand yields what lies between "Game #" and ": ", otherwise
        /// the search starts at the first "&lt;HAND" and takes the quoted value after the first
        /// quote-space-id pattern from there. With neither the marker nor "&lt;HAND" present,
        /// IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            if(Hand.Contains("EverestPoker Game #"))
                return CommonFunctions.GetBetween(Hand, "Game #", ": ", false);
            else
                return CommonFunctions.GetBetween(Hand.Substring(Hand.IndexOf("<HAND")), "\" id=\"", "\"", false);
        }

        /// <summary>
        /// Returns "INVALID_GAME" for unsupported games or play money, "Parsing Error" when blinds,
        /// game number or button are missing, an empty string when fewer than two seats were read,
        /// and otherwise the XML text. Exceptions from int.Parse, decimal.Parse or a seat lookup on
        /// a position with no SEAT line are not caught and leave the method. Lines are matched by
        /// substring in a fixed else-if order, so each line is handled by the first tag test it
        /// passes.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            // Sets en-US on the calling thread so decimal.Parse reads '.' as the decimal point and
            // decimal.ToString and the "MMM" date format produce en-US text; the setting stays on
            // that thread after the method returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            if(Hand.Contains("EverestPoker Game #"))
            {
                return GenericImporter.ProcessPTExportHand(Hand, Filename, "Everest", "EverestPoker Game #");
            }

            StringBuilder handDetailLines = new StringBuilder();
            StringBuilder cards = new StringBuilder();
            bool foundPlace = false;
            bool foundPrize = false;
            // Maps player name to finishing place from PLACE or PRIZE lines; used for payouts when
            // places are known but no prize amounts are.
            Dictionary<string, int> placesFound = new Dictionary<string, int>();
            HandDetails handDetails = new HandDetails();
            handDetails.SiteName = "Everest";
            bool preflop = true;
            bool flop = false;
            bool turn = false;
            bool river = false;
            // The highest amount any player has put in on each street, which a BET is compared
            // against; the preflop value starts from the largest blind. Each street has its own
            // variable, so none needs resetting.
            decimal amountToCallPreFlop = 0;
            decimal amountToCallFlop = 0;
            decimal amountToCallTurn = 0;
            decimal amountToCallRiver = 0;
            // Sums the starting stack of every seated player; the tournament size derivation after
            // the loop divides this sum.
            decimal totalInPot = 0;
            // Names of players whose cards have already been written, so a later SHOW or MUCK line
            // for them adds nothing.
            List<string> voluntarilyShownCards = new List<string>();
            Dictionary<int, PlayerSeat> playersAtSeats = new Dictionary<int, PlayerSeat>();
            Dictionary<string, decimal> playerStartingAmounts = new Dictionary<string,decimal>();
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> totalPlayerPutIn = new Dictionary<string, decimal>();
            Dictionary<string, decimal> totalPlayerWinnings = new Dictionary<string, decimal>();
            Dictionary<string, string> playerWinningsCards = new Dictionary<string, string>();
            Dictionary<string, decimal> playerRakeSharesHolder = new Dictionary<string, decimal>();
            Dictionary<string, decimal> finishTournamentPotWon = new Dictionary<string, decimal>();
            List<string> winningHoleCards = new List<string>();
            // Concatenation of every visible hole card string seen so far; a HeroCards line is
            // written when its length reaches 4 for hold'em or 8 for any game.
            string playerCardsToSee = "";

            string splitter = "\n";
            // FindCurrency returns the symbol around the first blinds or stakes value; anything
            // other than "" or "$" is treated as pounds when it equals "£" and as euros otherwise.
            string currency = FindCurrency(Hand);
            if (currency != "$" && currency != "")
            {
                if (currency == "£")
                    handDetails.Currency = CurrencyType.Currency_GBP;
                else
                    handDetails.Currency = CurrencyType.Currency_Euro;

                // Rewrites every occurrence of the symbol in the whole hand, so the blinds and
                // PRIZE parsing below only strip "$". For example "€0,50/€1" becomes "$0,50/$1".
                Hand = Hand.Replace(currency, "$");
            }

            // RemoveEmptyEntries drops blank lines; a trailing '\r' stays on each line but does
            // not affect the Contains tests.
            string[] handLines = Hand.Split(new string[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
            // BBPosted starts true and is cleared by the first BLIND line, which is recorded as
            // PostedSB; the second BLIND is recorded as PostedBB and sets SBPosted, and every
            // further one is PostedBlind. Blinds of 0.5, 1 and 1 give PostedSB 0.5, PostedBB 1,
            // PostedBlind 1.
            bool BBPosted = true;
            bool SBPosted = false;
            // Set by each HOLE line so the next FOLD or BET writes one DealingDownCards marker
            // ahead of the first action.
            bool holeCardsDealt = false;
            for (int lineNum = 0; lineNum < handLines.Length; lineNum++)
            {
                string lineText = handLines[lineNum];
                string nextLineText = "";
                if (lineNum + 1 < handLines.Length)
                    nextLineText = handLines[lineNum + 1];

                // The SESSION line decides game, limit, real money and tournament settings; it has
                // to come before the HAND line because the blind parsing there depends on
                // IsTourney.
                if (lineText.Contains("<SESSION time=\""))
                {
                    // An empty money attribute marks the session as not real money; tournament
                    // sessions override this to true below, and any other session with it is
                    // rejected with "INVALID_GAME".
                    handDetails.IsRealMoney = !lineText.Contains("money=\"\"");

                    // Only hold-em and games whose name starts with omaha are accepted; any other
                    // game ends the parse at once, before later lines are read.
                    if (lineText.Contains("game=\"hold-em\""))
                        handDetails.ThePokerGame = PokerGame.TexasHoldem;
                    else if (lineText.Contains("game=\"omaha"))
                        handDetails.ThePokerGame = PokerGame.Omaha;
                    else
                        return "INVALID_GAME";

                    // The limit is searched for anywhere in the line: no-limit is tested before
                    // pot-limit, and anything else falls back to the limit type, for Omaha as well
                    // as hold'em.
                    if (lineText.Contains("no-limit"))
                        handDetails.ThePokerGameType = PokerGameType.NLHoldem;
                    else if (lineText.Contains("pot-limit"))
                        handDetails.ThePokerGameType = PokerGameType.PLHoldem;
                    else
                        handDetails.ThePokerGameType = PokerGameType.LIMHoldem;

                    handDetails.TableName = CommonFunctions.GetBetween(lineText, "tableName=\"", "\"", false);
                    // A placeholder; the HAND line replaces it with the parsed time.
                    handDetails.HandDate = DateTime.Now;

                    // For tournament or dynamic sessions the table name is cut at its first '-',
                    // the id attribute becomes the tourney number, and the buy-in is zeroed so the
                    // configured defaults after the loop fill it in.
                    if (lineText.Contains("type=\"tournament") || lineText.Contains("type=\"dynamic"))
                    {
                        int index = handDetails.TableName.IndexOf('-');

                        if (index >= 0)
                            handDetails.TableName = handDetails.TableName.Substring(0, index);

                        handDetails.IsRealMoney = true;
                        handDetails.IsTourney = true;
                        handDetails.TourneyBuyin = 0;
                        handDetails.TourneyEntryFee = 0;
                        handDetails.TourneyNumber = CommonFunctions.GetBetween(lineText, "id=\"", "\"", false);
                        handDetails.TourneyTables = 1;
                        handDetails.TourneySpeed = 2;
                    }

                    handDetails.TableName = CommonFunctions.FixTableName(handDetails.TableName);

                    if (!handDetails.IsRealMoney)
                    {
                        return "INVALID_GAME";
                    }
                }
                else if (lineText.Contains("<HAND time=\""))
                {
                    // Normalises the blinds text: commas become dots, a "$." prefix gains a
                    // leading zero and the dollar sign is dropped. For example "$.25/$.50" becomes
                    // "0.25/0.50" and "$1,50/$3" becomes "1.50/3".
                    string smallBlindBigBlind = CommonFunctions.GetBetween(lineText, "blinds=\"", "\"", false).Replace(",", ".").Replace("$.", "0.").Replace("$", "");

                    // Tournament blinds lose all dots after the comma step, so "1,000/2,000" turns
                    // into "1.000/2.000" and then "1000/2000".
                    if (handDetails.IsTourney)
                        smallBlindBigBlind = smallBlindBigBlind.Replace(".", "");

                    // Splits on '/' and drops spaces; a value with no '/' throws
                    // IndexOutOfRangeException on the second index, and non-numeric text throws
                    // FormatException.
                    handDetails.SmallBlindAmount = decimal.Parse(smallBlindBigBlind.Split('/')[0].Replace(" ", ""));
                    handDetails.BigBlindAmount = decimal.Parse(smallBlindBigBlind.Split('/')[1].Replace(" ", ""));
                    handDetails.GameNumber = CommonFunctions.GetBetween(lineText, "id=\"", "\"", false);
                    // Drops one leading '-' from the id, so "-12345" is stored as "12345"; a lone
                    // "-" is kept.
                    if (handDetails.GameNumber.Length > 1 && handDetails.GameNumber[0] == '-')
                        handDetails.GameNumber = handDetails.GameNumber.Substring(1);
                    // The time attribute is read as whole seconds after the Unix epoch.
                    handDetails.HandDate = GetStartDateFromEverestString(CommonFunctions.GetBetween(lineText, "time=\"", "\"", false));
                }
                else if (lineText.Contains("<DEALER position=\""))
                {
                    // Positions in the file are zero-based and seats here are one-based, so
                    // position 0 becomes seat 1; every position lookup below applies the same +1,
                    // which keeps it aligned with playersAtSeats.
                    handDetails.ButtonSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                }
                else if (lineText.Contains("<SEAT position"))
                {
                    // Any exception in this block, such as a bad number or a seat or name already
                    // added, silently skips the rest of the block, so a failing line can leave
                    // some of the tables below filled and others not.
                    try
                    {
                        string playerName = CommonFunctions.GetBetween(lineText, "name=\"", "\"", false);
                        int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                        // The balance is an integer count divided by 100, so balance="1500" gives
                        // a stack of 15; amounts on the other action lines are scaled the same
                        // way.
                        decimal playerStack = decimal.Parse(CommonFunctions.GetBetween(lineText, "balance=\"", "\"", false)) / 100;

                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Seat\" SeatNumber=\"" + playerSeat.ToString() + "\" StackSize=\"" + playerStack.ToString() + "\"/>\n");

                        PlayerSeat seat = new PlayerSeat();
                        seat.PlayerName = playerName;
                        seat.StackSize = playerStack;
                        seat.SeatNumber = playerSeat;

                        // playersAtSeats is keyed by seat and the other tables by name;
                        // Dictionary.Add throws on a repeated key, which lands in the catch above.
                        playersAtSeats.Add(playerSeat, seat);
                        playerPutInThisStreet.Add(playerName, 0);
                        totalPlayerPutIn.Add(playerName, 0);
                        playerStartingAmounts.Add(playerName, playerStack);
                        totalInPot += playerStack;
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (lineText.Contains("<ANTE position="))
                {
                    // Looks up the seat filled by a SEAT line; a position with no SEAT line throws
                    // KeyNotFoundException out of the method.
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;

                    decimal amountPosted = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;

                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedAnte\" Amount=\"" + amountPosted.ToString() + "\"/>\n");

                    // The ante counts toward the player's total investment but not toward this
                    // street's put-in, so it does not change what a later BET is compared against.
                    totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountPosted;

                    // Ante keeps the largest ante seen, so antes of 0.25 and 0.5 record 0.5.
                    if (amountPosted > handDetails.Ante)
                        handDetails.Ante = amountPosted;
                }
                else if (lineText.Contains("<BLIND position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    decimal amountPosted = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;

                    // The call level starts at the largest blind, so after blinds of 0.5 and 1 a
                    // preflop BET is compared with 1.
                    if (amountPosted > amountToCallPreFlop)
                        amountToCallPreFlop = amountPosted;

                    if (BBPosted)
                    {
                        BBPosted = false;
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedSB\" Amount=\"" + amountPosted.ToString() + "\"/>\n");
                        playerPutInThisStreet[playerName] = playerPutInThisStreet[playerName] + amountPosted;
                        totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountPosted;
                    }
                    else
                    {
                        if (SBPosted)
                        {
                            handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedBlind\" Amount=\"" + amountPosted.ToString() + "\"/>\n");
                        }
                        else
                        {
                            handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedBB\" Amount=\"" + amountPosted.ToString() + "\"/>\n");
                            SBPosted = true;
                        }
                        playerPutInThisStreet[playerName] = playerPutInThisStreet[playerName] + amountPosted;
                        totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountPosted;
                    }

                    // The penalty part of a blind is recorded as a separate PostedDead and added
                    // only to the total put in, so, like an ante, it does not count toward
                    // calling.
                    decimal amountPostedDead = decimal.Parse(CommonFunctions.GetBetween(lineText, "penalty=\"", "\"", false)) / 100;

                    if (amountPostedDead > 0)
                    {
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"PostedDead\" Amount=\"" + amountPostedDead.ToString() + "\"/>\n");
                        totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountPostedDead;
                    }
                }
                else if (lineText.Contains("<FOLD position="))
                {
                    // Only the first FOLD or BET after hole cards writes the marker, because the
                    // flag is cleared here and set again only by another HOLE line.
                    if (holeCardsDealt)
                    {
                        holeCardsDealt = false;
                        handDetailLines.Append("<DetailLine Action=\"DealingDownCards\" />\n");
                    }

                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;

                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Folds\" />\n");

                    // A FOLD element with a closing tag carries cards shown on folding; the card
                    // text is compacted by removing spaces and commas and writing "10" as "T", so
                    // "10h, Kd" becomes "ThKd".
                    if (lineText.Contains("</FOLD>"))
                    {
                        string voluntarilyShownCard = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Shows\" Cards=\"" + EscapeAttribute(voluntarilyShownCard) + "\"/>\n");

                        // Recording the name stops a later SHOW or MUCK from writing the same
                        // cards again.
                        voluntarilyShownCards.Add(playerName);
                    }
                }
                else if (lineText.Contains("<BET position="))
                {
                    if (holeCardsDealt)
                    {
                        holeCardsDealt = false;
                        handDetailLines.Append("<DetailLine Action=\"DealingDownCards\" />\n");
                    }

                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    // The amount is the chips added by this action, not the player's total for the
                    // street.
                    decimal amountBet = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;
                    decimal amountToCall = 0;

                    // Once the river card is dealt the else branch applies, so any BET from then
                    // on uses the river call level.
                    if (preflop)
                        amountToCall = amountToCallPreFlop;
                    else if (flop)
                        amountToCall = amountToCallFlop;
                    else if (turn)
                        amountToCall = amountToCallTurn;
                    else
                        amountToCall = amountToCallRiver;

                    // The increment is added before classifying, so the comparison below uses the
                    // player's street total including this action.
                    playerPutInThisStreet[playerName] += amountBet;

                    // A zero amount is a check and a nonzero amount with nothing to call is a bet;
                    // otherwise the street total decides. Preflop with blinds 0.5 and 1, the small
                    // blind adding 0.5 reaches 1, not above 1, so Calls; a player adding 3 reaches
                    // 3, above 1, so Raises. The Amount written is the increment.
                    if (amountBet == 0)
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Checks\" />\n");
                    else if (amountToCall == 0)
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Bets\" Amount=\"" + amountBet.ToString() + "\"/>\n");
                    else if (playerPutInThisStreet[playerName] > amountToCall)
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Raises\" Amount=\"" + amountBet.ToString() + "\"/>\n");
                    else
                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Calls\" Amount=\"" + amountBet.ToString() + "\"/>\n");

                    // Raises the street's call level when this player's total now exceeds it; a
                    // call leaves it unchanged, so after the raise to 3 the next caller is
                    // compared with 3.
                    if (preflop && playerPutInThisStreet[playerName] > amountToCallPreFlop)
                        amountToCallPreFlop = playerPutInThisStreet[playerName];
                    else if (flop && playerPutInThisStreet[playerName] > amountToCallFlop)
                        amountToCallFlop = playerPutInThisStreet[playerName];
                    else if (turn && playerPutInThisStreet[playerName] > amountToCallTurn)
                        amountToCallTurn = playerPutInThisStreet[playerName];
                    else if (river && playerPutInThisStreet[playerName] > amountToCallRiver)
                        amountToCallRiver = playerPutInThisStreet[playerName];

                    totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountBet;
                }
                else if (lineText.Contains("<COMMUNITY>"))
                {
                    // Each COMMUNITY line moves the street forward one step and clears every
                    // player's street total; a fourth one, after the river, matches none of the
                    // branches and is ignored.
                    if (preflop)
                    {
                        preflop = false;
                        flop = true;

                        ZeroOutPlayerPutIn(playerPutInThisStreet);

                        string flopCards = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                        // Ten characters means all five board cards arrived together, so they are
                        // split into a six-character flop and two-character turn and river; any
                        // other length is written whole as the flop. Each card is two characters
                        // once "10" has become "T".
                        if (flopCards.Length == 10)
                        {
                            handDetailLines.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + EscapeAttribute(flopCards.Substring(0, 6)) + "\" />\n");
                            handDetailLines.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeAttribute(flopCards.Substring(6, 2)) + "\" />\n");
                            handDetailLines.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeAttribute(flopCards.Substring(8, 2)) + "\" />\n");
                        }
                        else
                            handDetailLines.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + EscapeAttribute(flopCards) + "\" />\n");
                    }
                    else if (flop)
                    {
                        flop = false;
                        turn = true;

                        ZeroOutPlayerPutIn(playerPutInThisStreet);

                        string turnCards = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                        // Four characters means turn and river came in one line and are split into
                        // two cards; otherwise the text is the turn alone.
                        if (turnCards.Length == 4)
                        {
                            handDetailLines.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeAttribute(turnCards.Substring(0, 2)) + "\" />\n");
                            handDetailLines.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeAttribute(turnCards.Substring(2, 2)) + "\" />\n");
                        }
                        else
                            handDetailLines.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeAttribute(turnCards) + "\" />\n");
                    }
                    else if (turn)
                    {
                        turn = false;
                        river = true;

                        ZeroOutPlayerPutIn(playerPutInThisStreet);

                        string riverCards = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        handDetailLines.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeAttribute(riverCards) + "\" />\n");
                    }
                }
                else if (lineText.Contains("<HOLE position="))
                {
                    // Any HOLE line, hidden or not, arms the DealingDownCards marker.
                    holeCardsDealt = true;
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    string holeCards = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                    // Hidden cards read as "--" and are skipped; visible ones are appended to
                    // playerCardsToSee.
                    if (holeCards != "--")
                    {
                        playerCardsToSee += holeCards;

                        // For hold'em the collected text reaching 4 characters writes HeroCards,
                        // and for any game reaching 8 characters does, named for the player on the
                        // HOLE line that completed it. "AhKd" on one line, or "Ah" then "Kd" on
                        // two, both produce HeroCards AhKd.
                        if (playerCardsToSee.Length == 4 && handDetails.ThePokerGame == PokerGame.TexasHoldem)
                        {
                            handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"HeroCards\" Cards=\"" + EscapeAttribute(playerCardsToSee) + "\" />\n");
                        }
                        else if (playerCardsToSee.Length == 8)
                        {
                            handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"HeroCards\" Cards=\"" + EscapeAttribute(playerCardsToSee) + "\" />\n");
                        }
                    }
                }
                else if (lineText.Contains("<PUSH position="))
                {
                    // PUSH amounts are written as Returned and are not added to
                    // totalPlayerWinnings, so they do not feed the calculated finishes.
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    decimal amountWon = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;

                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Returned\" Amount=\"" + amountWon.ToString() + "\"/>\n");
                }
                else if (lineText.Contains("<SWEEP rake="))
                {
                    // SWEEP lines are skipped, so rake is not recorded.
                    continue;
                }
                else if (lineText.Contains("<SHOW position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;

                    // SHOW writes the cards only if the player has not already shown them, for
                    // example on a FOLD with cards.
                    if(!voluntarilyShownCards.Contains(playerName))
                    {
                        string voluntarilyShownCard = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Shows\" Cards=\"" + EscapeAttribute(voluntarilyShownCard) + "\"/>\n");

                        voluntarilyShownCards.Add(playerName);
                    }
                }
                else if (lineText.Contains("<MUCK position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;

                    // MUCK is written as Mucks with its card text under the same once-per-player
                    // rule as SHOW.
                    if (!voluntarilyShownCards.Contains(playerName))
                    {
                        string voluntarilyShownCard = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                        handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Mucks\" Cards=\"" + EscapeAttribute(voluntarilyShownCard) + "\"/>\n");

                        voluntarilyShownCards.Add(playerName);
                    }
                }
                else if (lineText.Contains("<XSHOW position="))
                {
                    continue;
                }
                else if (lineText.Contains("<XBLIND position="))
                {
                    continue;
                }
                else if (lineText.Contains("<WIN position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    decimal amountWon = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;

                    handDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(playerName) + "\" Action=\"Wins\" Amount=\"" + amountWon.ToString() + "\"/>\n");
                    
                    // Each WIN element writes its own Wins line and is also summed per player, so
                    // WIN lines of 5 and 3 for one player give 8 in totalPlayerWinnings.
                    if (!totalPlayerWinnings.ContainsKey(playerName)) totalPlayerWinnings.Add(playerName, 0);
                    totalPlayerWinnings[playerName] = totalPlayerWinnings[playerName] + amountWon;
                }
                else if (lineText.Contains("</HAND>"))
                {
                    continue;
                }
                else if (lineText.Contains("<PRIZE "))
                {
                    // PRIZE lines give name, place and prize; TryParse leaves 0 for a missing or
                    // bad number, which then simply fails the checks below.
                    string playerName = "";
                    int place = 0;
                    decimal prize = 0;

                    try
                    {
                        playerName = CommonFunctions.GetBetween(lineText, "name=\"", "\"", false);
                        int.TryParse(CommonFunctions.GetBetween(lineText, "place=\"", "\"", false), out place);
                        // Only "$" is stripped, which also covers pounds and euros because their
                        // symbol was rewritten to "$" before splitting.
                        decimal.TryParse(CommonFunctions.GetBetween(lineText, "prize=\"", "\"", false).Replace("$", ""), out prize);
                    }
                    catch (Exception ex)
                    {

                    }

                    // A valid place writes TourneyFinished with the place as its amount and sets
                    // foundPlace, which turns off the calculated finishes after the loop.
                    if (playerName != "" && place > 0)
                    {
                        foundPlace = true;

                        handDetailLines.Append("<DetailLine PlayerName=\"" + playerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + place.ToString() + "\"/>\n");
                        // This Add sits outside the try, so a second place for the same name
                        // throws and ends the method with an exception.
                        placesFound.Add(playerName, place);
                    }

                    // A positive prize writes TourneyWinnings directly and sets foundPrize, which
                    // turns off the payout tables after the loop.
                    if (playerName != "" && prize > 0)
                    {
                        foundPrize = true;

                        handDetailLines.Append("<DetailLine PlayerName=\"" + playerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + prize.ToString() + "\"/>\n");
                    }
                }
                else if (lineText.Contains("<PLACE "))
                {
                    // PLACE lines give only name and place and are handled like the place part of
                    // PRIZE.
                    string playerName = "";
                    int place = 0;

                    try
                    {
                        playerName = CommonFunctions.GetBetween(lineText, "name=\"", "\"", false);
                        int.TryParse(CommonFunctions.GetBetween(lineText, "place=\"", "\"", false), out place);
                    }
                    catch (Exception ex)
                    {

                    }

                    if (playerName != "" && place > 0)
                    {
                        foundPlace = true;

                        handDetailLines.Append("<DetailLine PlayerName=\"" + playerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + place.ToString() + "\"/>\n");
                        placesFound.Add(playerName, place);
                    }
                }
            }

            // Fills one missing blind from the other: a big blind of 2 with no small blind gives
            // 1, and a small blind of 1 with no big blind gives 2. If both are 0 the hand is
            // flagged as an error below.
            if (handDetails.SmallBlindAmount == 0)
                handDetails.SmallBlindAmount = handDetails.BigBlindAmount / 2;
            if (handDetails.BigBlindAmount == 0)
                handDetails.BigBlindAmount = handDetails.SmallBlindAmount * 2;

            if (handDetails.BigBlindAmount == 0 || handDetails.GameNumber == "")
                handDetails.IsError = true;

            // ButtonSeat is 0 when no DEALER line set it, or when its position was -1, and that
            // also marks an error.
            if (handDetails.ButtonSeat == 0)
                handDetails.IsError = true;

            if (handDetails.IsTourney)
            {
                // Derives TourneySize from the summed starting stacks: the sum / 1500 rounded by
                // Convert.ToInt16 to the nearest integer, ties to even, and if that times 1500
                // does not give back the sum, sum / 1000 is used instead. A sum of 13500 gives 9;
                // 10000 gives 6.67, rounded 7, 7 × 1500 = 10500, so 10000 / 1000 = 10. The first
                // quotient must exceed the current TourneySize for any of this to run.
                if (Convert.ToInt16(totalInPot / 1500) > handDetails.TourneySize)
                {
                    handDetails.TourneySize = Convert.ToInt16(totalInPot / 1500);
                    if((handDetails.TourneySize * 1500) != totalInPot)
                        handDetails.TourneySize = Convert.ToInt16(totalInPot / 1000);

                    // A result of 4 becomes 6; a sum of 6000 divides evenly by 1500 to 4 and is
                    // stored as 6.
                    if(handDetails.TourneySize == 4)
                        handDetails.TourneySize = 6;
                }

                // More than 18 gives 3 tables, 11 to 18 gives 2, and anything else keeps the 1 set
                // on the SESSION line.
                if (handDetails.TourneySize > 18)
                    handDetails.TourneyTables = 3;
                else if (handDetails.TourneySize > 10)
                    handDetails.TourneyTables = 2;

                // With no buy-in from the file, TourneyBuyin becomes the configured total minus
                // the configured rake and the rake becomes the entry fee, so a total of 11 with
                // rake 1 gives buy-in 10 and fee 1.
                if (handDetails.TourneyBuyin == 0)
                {
                    handDetails.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin - Configuration.DefaultTourneyRake;
                    handDetails.TourneyEntryFee = Configuration.DefaultTourneyRake;
                }
            }

            if (!foundPlace)
            {
                // Without any PLACE or PRIZE line, finishes are computed from starting stacks,
                // total put in and total winnings by GetCalculatedFinishes, and each one becomes a
                // TourneyFinished line followed by a payout line.
                Dictionary<string, int> calculatedFinishes = CommonFunctions.GetCalculatedFinishes(playerStartingAmounts, totalPlayerPutIn, totalPlayerWinnings);

                if (calculatedFinishes.Count > 0)
                {
                    foreach (KeyValuePair<string, int> cf in calculatedFinishes)
                    {
                        handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + cf.Value.ToString() + "\"/>\n");

                        // Payouts are multiples of TourneyBuyin picked by TourneySize on a single
                        // table: size 9 pays 4.5, 2.7 and 1.8 for places 1 to 3, size 10 pays 5, 3
                        // and 2, size 6 pays 4.2 and 1.8, and size 2 pays 2 to the winner. Each
                        // set of multipliers adds up to its size. With a buy-in of 10 at size 9,
                        // first gets 45, second 27, third 18.
                        if (handDetails.TourneyTables == 1 && cf.Value < 4 && handDetails.TourneySize == 9)
                        {
                            if (cf.Value == 1)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)4.5).ToString() + "\"/>\n");
                            else if (cf.Value == 2)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)2.7).ToString() + "\"/>\n");
                            else if (cf.Value == 3)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)1.8).ToString() + "\"/>\n");
                            else
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + "0\"/>\n");
                        }
                        else if (handDetails.TourneyTables == 1 && cf.Value < 4 && handDetails.TourneySize == 10)
                        {
                            if (cf.Value == 1)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 5).ToString() + "\"/>\n");
                            else if (cf.Value == 2)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 3).ToString() + "\"/>\n");
                            else if (cf.Value == 3)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                            else
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + "0\"/>\n");
                        }
                        else if (handDetails.TourneyTables == 1 && cf.Value < 3 && handDetails.TourneySize == 6)
                        {
                            if (cf.Value == 1)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)4.2).ToString() + "\"/>\n");
                            else if (cf.Value == 2)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)1.8).ToString() + "\"/>\n");
                            else
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + "0\"/>\n");
                        }
                        else if (handDetails.TourneySize == 2)
                        {
                            // At size 2 only the winner gets a TourneyWinnings line; every other
                            // place that matches no table falls to the final else and gets a line
                            // with 0.
                            if (cf.Value == 1)
                                handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                        }
                        else
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + "0\"/>\n");
                    }
                }
            }
            else if (!foundPrize)
            {
                // When places came from the file but prizes did not, the same multiplier tables
                // are applied to the recorded places; here a place that matches no table gets no
                // TourneyWinnings line.
                foreach (KeyValuePair<string, int> cf in placesFound)
                {
                    if (handDetails.TourneyTables == 1 && cf.Value < 4 && handDetails.TourneySize == 9)
                    {
                        if (cf.Value == 1)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)4.5).ToString() + "\"/>\n");
                        else if (cf.Value == 2)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)2.7).ToString() + "\"/>\n");
                        else if (cf.Value == 3)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)1.8).ToString() + "\"/>\n");
                        else
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + "0\"/>\n");
                    }
                    if (handDetails.TourneyTables == 1 && cf.Value < 4 && handDetails.TourneySize == 10)
                    {
                        if (cf.Value == 1)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 5).ToString() + "\"/>\n");
                        else if (cf.Value == 2)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 3).ToString() + "\"/>\n");
                        else if (cf.Value == 3)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                        else
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + "0\"/>\n");
                    }
                    else if (handDetails.TourneyTables == 1 && cf.Value < 3 && handDetails.TourneySize == 6)
                    {
                        if (cf.Value == 1)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)4.2).ToString() + "\"/>\n");
                        else if (cf.Value == 2)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)1.8).ToString() + "\"/>\n");
                        else
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + "0\"/>\n");
                    }
                    else if (handDetails.TourneySize == 2)
                    {
                        if (cf.Value == 1)
                            handDetailLines.Append("<DetailLine PlayerName=\"" + cf.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                    }
                }
            }

            // Validation runs after the tournament and payout steps; fewer than two seated players
            // returns an empty string rather than an error.
            if (handDetails.IsError)
            {
                return "Parsing Error";
            }
            else if (playersAtSeats.Count < 2)
            {
                return "";
            }
            else
            {
                // Table size comes from how many players were seated: 2 or fewer gives 2, 3 to 6
                // gives 6, and 7 or more gives 10.
                if (totalPlayerPutIn.Count <= 2)
                    handDetails.MaxTableSeats = 2;
                else if (totalPlayerPutIn.Count <= 6)
                    handDetails.MaxTableSeats = 6;
                else
                    handDetails.MaxTableSeats = 10;

                // An unspecified SubSite takes the configured Everest default only when that
                // default is not DotCom and the hand's currency is not USD; otherwise DotCom is
                // used.
                if (handDetails.SubSite == SubSiteType.Unspecified)
                {
                    if (Configuration.DefaultSubSiteEverest != SubSiteType.DotCom && handDetails.Currency != CurrencyType.Currency_USD)
                        handDetails.SubSite = Configuration.DefaultSubSiteEverest;
                    else
                        handDetails.SubSite = SubSiteType.DotCom;
                }

                StringBuilder output = new StringBuilder();
                // An XmlWriter writing to a StringBuilder declares UTF-16 in its XML declaration;
                // values passed to WriteAttributeString are escaped by the writer.
                XmlWriter xml = XmlWriter.Create(output);

                xml.WriteStartDocument();
                xml.WriteStartElement("HandDetails");
                xml.WriteAttributeString("SiteName", handDetails.SiteName);
                xml.WriteAttributeString("GameNumber", handDetails.GameNumber);
                xml.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(handDetails.ThePokerGame));
                xml.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(handDetails.ThePokerGameType));
                xml.WriteAttributeString("BigBlindAmount", handDetails.BigBlindAmount.ToString());
                xml.WriteAttributeString("SmallBlindAmount", handDetails.SmallBlindAmount.ToString());
                xml.WriteAttributeString("Ante", handDetails.Ante.ToString());
                xml.WriteAttributeString("HandDate", handDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
                xml.WriteAttributeString("TableName", handDetails.TableName);
                xml.WriteAttributeString("RealMoney", handDetails.IsRealMoney.ToString());
                xml.WriteAttributeString("IsTourney", handDetails.IsTourney.ToString());
                xml.WriteAttributeString("TourneyBuyin", handDetails.TourneyBuyin.ToString());
                xml.WriteAttributeString("TourneyEntryFee", handDetails.TourneyEntryFee.ToString());
                xml.WriteAttributeString("TourneyNumber", handDetails.TourneyNumber);
                xml.WriteAttributeString("TourneyType", handDetails.TourneyType);
                xml.WriteAttributeString("TourneyTables", handDetails.TourneyTables.ToString());
                xml.WriteAttributeString("TourneySize", handDetails.TourneySize.ToString());
                xml.WriteAttributeString("TourneySpeed", handDetails.TourneySpeed.ToString());
                xml.WriteAttributeString("ButtonSeat", handDetails.ButtonSeat.ToString());
                xml.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(handDetails.Currency));
                xml.WriteAttributeString("MaxSeats", handDetails.MaxTableSeats.ToString());
                xml.WriteAttributeString("SubSite", ((int)handDetails.SubSite).ToString());
                // The detail lines go in through WriteRaw, which does no escaping, so each name
                // and card string in them has to be escaped when appended, which EscapeAttribute
                // and the inline Replace chains do.
                xml.WriteRaw("\n<DetailLines>\n");
                xml.WriteRaw(handDetailLines.ToString());
                xml.WriteRaw("</DetailLines>");
                xml.WriteEndElement();
                xml.WriteEndDocument();
                // Flush and Close push everything still buffered into the StringBuilder before it
                // is read.
                xml.Flush();
                xml.Close();

                return output.ToString();
            }
        }

        /// <summary>
        /// Lowercases the second character of each two-character card for strings of 2, 4 or 6
        /// characters, so "AHKD" becomes "AhKd"; any other length is returned unchanged.
        /// </summary>
        private static string GetLowerCaseSuit(string Cards)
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
        /// Reads text made of day, three-letter month, year, h:mm and AM or PM, separated by single
        /// spaces, with seconds set to 0. An unknown month name maps to 0, which makes the DateTime
        /// constructor throw ArgumentOutOfRangeException.
        /// </summary>
        private static DateTime ParsePTExportDate(string DateString)
        {
            string s = DateString;
            string[] sa = s.Split(' ');
            int day = int.Parse(sa[0]);
            int month = GetMonthInteger(sa[1].ToUpper());
            int year = int.Parse(sa[2]);
            int hour = int.Parse(sa[3].Split(':')[0]);
            int min = int.Parse(sa[3].Split(':')[1]);

            // PM adds 12 except at hour 12, so 3:07 PM gives 15:07, while 12:30 AM keeps hour 12.
            if (sa[4] == "PM" && hour != 12)
                hour += 12;

            return new DateTime(year, month, day, hour, min, 0);
        }

        /// <summary>
        /// Treats the string as whole seconds after the Unix epoch, so "86400" gives one day after
        /// it; the result has unspecified DateTimeKind and no time zone conversion, and int.Parse
        /// limits the value to the Int32 range.
        /// </summary>
        private static DateTime GetStartDateFromEverestString(string DateString)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(int.Parse(DateString));
        }

        /// <summary>
        /// Matches upper-case three-letter English month abbreviations exactly and returns 1 to 12,
        /// or 0 for anything else; the caller upper-cases the input first.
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
        /// Walks upward from the seat after Seat, wrapping from 10 back to 1 once, and returns the
        /// first seat present in PlayersAtSeats. From seat 9 with players at 2 and 5, seat 10 is
        /// empty, the walk wraps to 1, and 2 is returned. The starting seat is reached after the
        /// wrap, so a lone player at 5 searched from 5 returns 5; passing 10 a second time throws
        /// "Seat Not Found".
        /// </summary>
        private static int GetNextAvailableSeat(int Seat, Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            int returnValue = Seat;
            bool haveTurned = false;

            do
            {
                returnValue++;

                if (returnValue > 10 && !haveTurned)
                {
                    returnValue = 1;
                    haveTurned = true;
                }
                else if (returnValue > 10 && haveTurned)
                {
                    throw new Exception("Seat Not Found");
                }
                if (PlayersAtSeats.ContainsKey(returnValue))
                {
                    return returnValue;
                }
            } while (returnValue < 11);

            return 0;
        }

        /// <summary>
        /// Sets every player's street total back to 0 for a new street; the keys stay, so later BET
        /// lookups by name still find them.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            // Keys are copied to a list first so the dictionary is not modified while it is being
            // enumerated.
            List<string> keys = new List<string>();

            foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
            {
                keys.Add(entry.Key);
            }

            for (int i = 0; i < keys.Count; i++)
            {
                playerPutInThisStreet[keys[i]] = 0;
            }
        }

        /// <summary>
        /// Escapes the four characters that would break a double-quoted XML attribute or raw
        /// element text. '&amp;' goes first; done later, it would turn the '&amp;' of "&amp;quot;"
        /// into "&amp;amp;quot;".
        /// </summary>
        private static string EscapeAttribute(string value)
        {
            return value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Finds the currency symbol in the first blinds attribute, or the first stakes attribute
        /// if there is none. It first collects the non-numeric characters after the last digit, '.'
        /// or ','; if there are none it collects those before the first one. For "€0,50/€1" the end
        /// gives nothing and the start gives "€"; for "0.50/1 EUR" the end gives " EUR" with its
        /// space; no attribute gives "".
        /// </summary>
        public static string FindCurrency(string Hand)
        {
            string theString = "";
            int blindsStart = 0;

            // Both search strings are nine characters long, so adding 9 points at the first
            // character of the value.
            if(Hand.Contains(" blinds=\""))
                blindsStart = Hand.IndexOf(" blinds=\"") + 9;
            else if(Hand.Contains(" stakes=\""))
                blindsStart = Hand.IndexOf(" stakes=\"") + 9;

            if (blindsStart > 0)
            {
                int blindsEnd = Hand.IndexOf("\"", blindsStart);

                for (int i = blindsEnd - 1; i >= blindsStart; i--)
                {
                    char c = Hand[i];

                    if (Char.IsDigit(c) || c == '.' || c == ',')
                    {
                        break;
                    }

                    theString = c.ToString() + theString;
                }

                if (theString != "")
                    return theString;

                // The forward scan runs only when the character just before the closing quote was
                // numeric, so for a non-empty value it stops at that character at the latest.
                string bla = Hand.Substring(blindsStart);

                for (int i = 0; i < bla.Length; i++)
                {
                    char c = bla[i];

                    if (Char.IsDigit(c) || c == '.' || c == ',')
                    {
                        break;
                    }

                    theString += c.ToString();
                }
            }

            return theString;
        }

        /// <summary>
        /// Parses the same input as ProcessHand with the same line handling and rules, but records
        /// each action as a HandLine and fills handDetailSection from HandDetails instead of
        /// building XML. On success it returns "Parser_Version_2"; the other return values match
        /// ProcessHand's, and a text hand with the marker goes to
        /// GenericImporter.ProcessPTExportHandVersion2, which assigns the out parameters itself.
        /// </summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // C# requires both out parameters to be assigned before any return, so early exits
            // such as "INVALID_GAME" leave an empty list and a new section.
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();
            
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            if (Hand.Contains("EverestPoker Game #"))
            {
                return GenericImporter.ProcessPTExportHandVersion2(Hand, Filename, "Everest", "EverestPoker Game #", out handLines, out handDetailSection);
            }

            bool foundPlace = false;
            bool foundPrize = false;
            Dictionary<string, int> placesFound = new Dictionary<string, int>();
            HandDetails handDetails = new HandDetails();
            handDetails.SiteName = "Everest";
            bool preflop = true;
            bool flop = false;
            bool turn = false;
            bool river = false;
            decimal amountToCallPreFlop = 0;
            decimal amountToCallFlop = 0;
            decimal amountToCallTurn = 0;
            decimal amountToCallRiver = 0;
            decimal totalInPot = 0;
            List<string> voluntarilyShownCards = new List<string>();
            Dictionary<int, PlayerSeat> playersAtSeats = new Dictionary<int, PlayerSeat>();
            Dictionary<string, decimal> playerStartingAmounts = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> totalPlayerPutIn = new Dictionary<string, decimal>();
            Dictionary<string, decimal> totalPlayerWinnings = new Dictionary<string, decimal>();
            Dictionary<string, string> playerWinningsCards = new Dictionary<string, string>();
            Dictionary<string, decimal> playerRakeSharesHolder = new Dictionary<string, decimal>();
            Dictionary<string, decimal> finishTournamentPotWon = new Dictionary<string, decimal>();
            List<string> winningHoleCards = new List<string>();
            string playerCardsToSee = "";

            string splitter = "\n";
            string currency = FindCurrency(Hand);
            if (currency != "$" && currency != "")
            {
                if (currency == "£")
                    handDetails.Currency = CurrencyType.Currency_GBP;
                else
                    handDetails.Currency = CurrencyType.Currency_Euro;

                Hand = Hand.Replace(currency, "$");
            }

            // Named handLinesSplit because handLines is the out list of HandLine results.
            string[] handLinesSplit = Hand.Split(new string[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
            bool BBPosted = true;
            bool SBPosted = false;
            bool holeCardsDealt = false;
            for (int lineNum = 0; lineNum < handLinesSplit.Length; lineNum++)
            {
                string lineText = handLinesSplit[lineNum];
                string nextLineText = "";
                if (lineNum + 1 < handLinesSplit.Length)
                    nextLineText = handLinesSplit[lineNum + 1];

                // Same SESSION rules as ProcessHand: game, limit, real money and tournament
                // defaults, with "INVALID_GAME" for other games or play money.
                if (lineText.Contains("<SESSION time=\""))
                {
                    handDetails.IsRealMoney = !lineText.Contains("money=\"\"");

                    if (lineText.Contains("game=\"hold-em\""))
                        handDetails.ThePokerGame = PokerGame.TexasHoldem;
                    else if (lineText.Contains("game=\"omaha"))
                        handDetails.ThePokerGame = PokerGame.Omaha;
                    else
                        return "INVALID_GAME";

                    if (lineText.Contains("no-limit"))
                        handDetails.ThePokerGameType = PokerGameType.NLHoldem;
                    else if (lineText.Contains("pot-limit"))
                        handDetails.ThePokerGameType = PokerGameType.PLHoldem;
                    else
                        handDetails.ThePokerGameType = PokerGameType.LIMHoldem;

                    handDetails.TableName = CommonFunctions.GetBetween(lineText, "tableName=\"", "\"", false);
                    handDetails.HandDate = DateTime.Now;

                    if (lineText.Contains("type=\"tournament") || lineText.Contains("type=\"dynamic"))
                    {
                        int index = handDetails.TableName.IndexOf('-');

                        if (index >= 0)
                            handDetails.TableName = handDetails.TableName.Substring(0, index);

                        handDetails.IsRealMoney = true;
                        handDetails.IsTourney = true;
                        handDetails.TourneyBuyin = 0;
                        handDetails.TourneyEntryFee = 0;
                        handDetails.TourneyNumber = CommonFunctions.GetBetween(lineText, "id=\"", "\"", false);
                        handDetails.TourneyTables = 1;
                        handDetails.TourneySpeed = 2;
                    }

                    handDetails.TableName = CommonFunctions.FixTableName(handDetails.TableName);

                    if (!handDetails.IsRealMoney)
                    {
                        return "INVALID_GAME";
                    }
                }
                else if (lineText.Contains("<HAND time=\""))
                {
                    // Same blind normalisation as ProcessHand, including dot removal for
                    // tournaments.
                    string smallBlindBigBlind = CommonFunctions.GetBetween(lineText, "blinds=\"", "\"", false).Replace(",", ".").Replace("$.", "0.").Replace("$", "");

                    if (handDetails.IsTourney)
                        smallBlindBigBlind = smallBlindBigBlind.Replace(".", "");

                    handDetails.SmallBlindAmount = decimal.Parse(smallBlindBigBlind.Split('/')[0].Replace(" ", ""));
                    handDetails.BigBlindAmount = decimal.Parse(smallBlindBigBlind.Split('/')[1].Replace(" ", ""));
                    handDetails.GameNumber = CommonFunctions.GetBetween(lineText, "id=\"", "\"", false);
                    if (handDetails.GameNumber.Length > 1 && handDetails.GameNumber[0] == '-')
                        handDetails.GameNumber = handDetails.GameNumber.Substring(1);
                    handDetails.HandDate = GetStartDateFromEverestString(CommonFunctions.GetBetween(lineText, "time=\"", "\"", false));
                }
                else if (lineText.Contains("<DEALER position=\""))
                {
                    handDetails.ButtonSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                }
                else if (lineText.Contains("<SEAT position"))
                {
                    try
                    {
                        string playerName = CommonFunctions.GetBetween(lineText, "name=\"", "\"", false);
                        int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                        decimal playerStack = decimal.Parse(CommonFunctions.GetBetween(lineText, "balance=\"", "\"", false)) / 100;

                        // The Seat entry carries the seat number in the numeric slot and the stack
                        // as text in the string slot.
                        handLines.Add(new HandLine(playerName, "Seat", (decimal)playerSeat, playerStack.ToString()));

                        PlayerSeat seat = new PlayerSeat();
                        seat.PlayerName = playerName;
                        seat.StackSize = playerStack;
                        seat.SeatNumber = playerSeat;

                        playersAtSeats.Add(playerSeat, seat);
                        playerPutInThisStreet.Add(playerName, 0);
                        totalPlayerPutIn.Add(playerName, 0);
                        playerStartingAmounts.Add(playerName, playerStack);
                        totalInPot += playerStack;
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (lineText.Contains("<ANTE position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;

                    decimal amountPosted = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;

                    handLines.Add(new HandLine(playerName, "PostedAnte", amountPosted, ""));

                    totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountPosted;

                    if (amountPosted > handDetails.Ante)
                        handDetails.Ante = amountPosted;
                }
                else if (lineText.Contains("<BLIND position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    decimal amountPosted = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;

                    if (amountPosted > amountToCallPreFlop)
                        amountToCallPreFlop = amountPosted;

                    // Same labelling as ProcessHand: first BLIND PostedSB, second PostedBB, any
                    // later PostedBlind, each added to both the street and total put-in.
                    if (BBPosted)
                    {
                        BBPosted = false;
                        handLines.Add(new HandLine(playerName, "PostedSB", amountPosted, ""));
                        playerPutInThisStreet[playerName] = playerPutInThisStreet[playerName] + amountPosted;
                        totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountPosted;
                    }
                    else
                    {
                        if (SBPosted)
                            handLines.Add(new HandLine(playerName, "PostedBlind", amountPosted, ""));
                        else
                        {
                            handLines.Add(new HandLine(playerName, "PostedBB", amountPosted, ""));
                            SBPosted = true;
                        }
                        playerPutInThisStreet[playerName] = playerPutInThisStreet[playerName] + amountPosted;
                        totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountPosted;
                    }

                    // As in ProcessHand, the penalty is added only to the total put in, not to the
                    // street total used for calling.
                    decimal amountPostedDead = decimal.Parse(CommonFunctions.GetBetween(lineText, "penalty=\"", "\"", false)) / 100;

                    if (amountPostedDead > 0)
                    {
                        handLines.Add(new HandLine(playerName,"PostedDead",amountPostedDead,""));
                        totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountPostedDead;
                    }
                }
                else if (lineText.Contains("<FOLD position="))
                {
                    if (holeCardsDealt)
                    {
                        holeCardsDealt = false;
                        // Entries with no player, such as dealing markers and board cards, use an
                        // empty name and a zero amount.
                        handLines.Add(new HandLine("","DealingDownCards",0,""));
                    }

                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;

                    handLines.Add(new HandLine(playerName, "Folds", 0, ""));

                    if (lineText.Contains("</FOLD>"))
                    {
                        string voluntarilyShownCard = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        // Shown cards travel in the string slot with amount 0.
                        handLines.Add(new HandLine(playerName, "Shows", 0, voluntarilyShownCard));

                        voluntarilyShownCards.Add(playerName);
                    }
                }
                else if (lineText.Contains("<BET position="))
                {
                    if (holeCardsDealt)
                    {
                        holeCardsDealt = false;
                        handLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                    }

                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    decimal amountBet = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;
                    decimal amountToCall = 0;

                    if (preflop)
                        amountToCall = amountToCallPreFlop;
                    else if (flop)
                        amountToCall = amountToCallFlop;
                    else if (turn)
                        amountToCall = amountToCallTurn;
                    else
                        amountToCall = amountToCallRiver;

                    // The classification uses the street total including this increment, while the
                    // entry's amount is the increment itself.
                    playerPutInThisStreet[playerName] += amountBet;

                    if (amountBet == 0)
                        handLines.Add(new HandLine(playerName, "Checks", 0, ""));
                    else if (amountToCall == 0)
                        handLines.Add(new HandLine(playerName, "Bets", amountBet, ""));
                    else if (playerPutInThisStreet[playerName] > amountToCall)
                        handLines.Add(new HandLine(playerName, "Raises", amountBet, ""));
                    else
                        handLines.Add(new HandLine(playerName, "Calls", amountBet, ""));

                    if (preflop && playerPutInThisStreet[playerName] > amountToCallPreFlop)
                        amountToCallPreFlop = playerPutInThisStreet[playerName];
                    else if (flop && playerPutInThisStreet[playerName] > amountToCallFlop)
                        amountToCallFlop = playerPutInThisStreet[playerName];
                    else if (turn && playerPutInThisStreet[playerName] > amountToCallTurn)
                        amountToCallTurn = playerPutInThisStreet[playerName];
                    else if (river && playerPutInThisStreet[playerName] > amountToCallRiver)
                        amountToCallRiver = playerPutInThisStreet[playerName];

                    totalPlayerPutIn[playerName] = totalPlayerPutIn[playerName] + amountBet;
                }
                else if (lineText.Contains("<COMMUNITY>"))
                {
                    if (preflop)
                    {
                        preflop = false;
                        flop = true;

                        ZeroOutPlayerPutIn(playerPutInThisStreet);

                        string flopCards = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                        if (flopCards.Length == 10)
                        {
                            // Ten board characters become flop, turn and river entries of 6, 2 and
                            // 2 characters, as in ProcessHand.
                            handLines.Add(new HandLine("", "DealingFlop", 0, flopCards.Substring(0, 6)));
                            handLines.Add(new HandLine("", "DealingTurn", 0, flopCards.Substring(6, 2)));
                            handLines.Add(new HandLine("", "DealingRiver", 0, flopCards.Substring(8, 2)));
                        }
                        else
                            handLines.Add(new HandLine("", "DealingFlop", 0, flopCards));
                    }
                    else if (flop)
                    {
                        flop = false;
                        turn = true;

                        ZeroOutPlayerPutIn(playerPutInThisStreet);

                        string turnCards = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                        // Four characters split into turn and river entries; any other length is
                        // one turn entry.
                        if (turnCards.Length == 4)
                        {
                            handLines.Add(new HandLine("", "DealingTurn", 0, turnCards.Substring(0, 2)));
                            handLines.Add(new HandLine("", "DealingRiver", 0, turnCards.Substring(2, 2)));
                        }
                        else
                            handLines.Add(new HandLine("", "DealingTurn", 0, turnCards));
                    }
                    else if (turn)
                    {
                        turn = false;
                        river = true;

                        ZeroOutPlayerPutIn(playerPutInThisStreet);

                        string riverCards = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        handLines.Add(new HandLine("", "DealingRiver", 0, riverCards));
                    }
                }
                else if (lineText.Contains("<HOLE position="))
                {
                    holeCardsDealt = true;
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    string holeCards = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                    if (holeCards != "--")
                    {
                        playerCardsToSee += holeCards;

                        // HeroCards is added when the collected visible cards reach 4 characters
                        // for hold'em or 8 for any game.
                        if (playerCardsToSee.Length == 4 && handDetails.ThePokerGame == PokerGame.TexasHoldem)
                        {
                            handLines.Add(new HandLine(playerName, "HeroCards", 0, playerCardsToSee));
                        }
                        else if (playerCardsToSee.Length == 8)
                        {
                            handLines.Add(new HandLine(playerName, "HeroCards", 0, playerCardsToSee));
                        }
                    }
                }
                else if (lineText.Contains("<PUSH position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    decimal amountWon = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;

                    // Returned amounts are not added to totalPlayerWinnings.
                    handLines.Add(new HandLine(playerName, "Returned", amountWon, ""));
                }
                else if (lineText.Contains("<SWEEP rake="))
                {
                    continue;
                }
                else if (lineText.Contains("<SHOW position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;

                    if (!voluntarilyShownCards.Contains(playerName))
                    {
                        string voluntarilyShownCard = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                        handLines.Add(new HandLine(playerName, "Shows", 0, voluntarilyShownCard));

                        voluntarilyShownCards.Add(playerName);
                    }
                }
                else if (lineText.Contains("<MUCK position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;

                    if (!voluntarilyShownCards.Contains(playerName))
                    {
                        string voluntarilyShownCard = CommonFunctions.GetBetween(lineText, ">", "<", false).Replace(" ", "").Replace(",", "").Replace("10", "T");

                        handLines.Add(new HandLine(playerName, "Mucks", 0, voluntarilyShownCard));

                        voluntarilyShownCards.Add(playerName);
                    }
                }
                else if (lineText.Contains("<XSHOW position="))
                {
                    continue;
                }
                else if (lineText.Contains("<XBLIND position="))
                {
                    continue;
                }
                else if (lineText.Contains("<WIN position="))
                {
                    int playerSeat = int.Parse(CommonFunctions.GetBetween(lineText, "position=\"", "\"", false)) + 1;
                    string playerName = playersAtSeats[playerSeat].PlayerName;
                    decimal amountWon = decimal.Parse(CommonFunctions.GetBetween(lineText, "amount=\"", "\"", false)) / 100;

                    handLines.Add(new HandLine(playerName,"Wins",amountWon,""));

                    if (!totalPlayerWinnings.ContainsKey(playerName)) totalPlayerWinnings.Add(playerName, 0);
                    // Wins amounts are summed per player here for GetCalculatedFinishes.
                    totalPlayerWinnings[playerName] = totalPlayerWinnings[playerName] + amountWon;
                }
                else if (lineText.Contains("</HAND>"))
                {
                    continue;
                }
                else if (lineText.Contains("<PRIZE "))
                {
                    string playerName = "";
                    int place = 0;
                    decimal prize = 0;

                    try
                    {
                        playerName = CommonFunctions.GetBetween(lineText, "name=\"", "\"", false);
                        int.TryParse(CommonFunctions.GetBetween(lineText, "place=\"", "\"", false), out place);
                        decimal.TryParse(CommonFunctions.GetBetween(lineText, "prize=\"", "\"", false).Replace("$", ""), out prize);
                    }
                    catch (Exception ex)
                    {

                    }

                    if (playerName != "" && place > 0)
                    {
                        foundPlace = true;

                        // The place goes into the amount slot of a TourneyFinished entry as a
                        // decimal; a repeated name throws from placesFound.Add, which is outside
                        // the try.
                        handLines.Add(new HandLine(playerName, "TourneyFinished", (decimal)place, ""));
                        placesFound.Add(playerName, place);
                    }

                    if (playerName != "" && prize > 0)
                    {
                        foundPrize = true;

                        // The prize from the file is used as is, and foundPrize keeps the payout
                        // tables from adding more entries.
                        handLines.Add(new HandLine(playerName, "TourneyWinnings", prize, ""));
                    }
                }
                else if (lineText.Contains("<PLACE "))
                {
                    string playerName = "";
                    int place = 0;

                    try
                    {
                        playerName = CommonFunctions.GetBetween(lineText, "name=\"", "\"", false);
                        int.TryParse(CommonFunctions.GetBetween(lineText, "place=\"", "\"", false), out place);
                    }
                    catch (Exception ex)
                    {

                    }

                    if (playerName != "" && place > 0)
                    {
                        foundPlace = true;

                        handLines.Add(new HandLine(playerName, "TourneyFinished", (decimal)place, ""));
                        placesFound.Add(playerName, place);
                    }
                }
            }

            // The steps after the loop repeat ProcessHand's: blind fallback, error flags,
            // tournament size, tables, default buy-in, then finishes.
            if (handDetails.SmallBlindAmount == 0)
                handDetails.SmallBlindAmount = handDetails.BigBlindAmount / 2;
            if (handDetails.BigBlindAmount == 0)
                handDetails.BigBlindAmount = handDetails.SmallBlindAmount * 2;

            if (handDetails.BigBlindAmount == 0 || handDetails.GameNumber == "")
                handDetails.IsError = true;

            if (handDetails.ButtonSeat == 0)
                handDetails.IsError = true;

            if (handDetails.IsTourney)
            {
                if (Convert.ToInt16(totalInPot / 1500) > handDetails.TourneySize)
                {
                    // A sum of 27000 divides evenly by 1500 to 18, so TourneySize is 18, which is
                    // not above 18 and so gives 2 tables below.
                    handDetails.TourneySize = Convert.ToInt16(totalInPot / 1500);
                    if ((handDetails.TourneySize * 1500) != totalInPot)
                        handDetails.TourneySize = Convert.ToInt16(totalInPot / 1000);

                    if (handDetails.TourneySize == 4)
                        handDetails.TourneySize = 6;
                }

                if (handDetails.TourneySize > 18)
                    handDetails.TourneyTables = 3;
                else if (handDetails.TourneySize > 10)
                    handDetails.TourneyTables = 2;

                // The configured total minus rake becomes the buy-in that the payout multipliers
                // below are applied to.
                if (handDetails.TourneyBuyin == 0)
                {
                    handDetails.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin - Configuration.DefaultTourneyRake;
                    handDetails.TourneyEntryFee = Configuration.DefaultTourneyRake;
                }
            }

            if (!foundPlace)
            {
                // Calculated finishes produce TourneyFinished entries, then payouts from the same
                // multiplier tables as ProcessHand.
                Dictionary<string, int> calculatedFinishes = CommonFunctions.GetCalculatedFinishes(playerStartingAmounts, totalPlayerPutIn, totalPlayerWinnings);

                if (calculatedFinishes.Count > 0)
                {
                    foreach (KeyValuePair<string, int> cf in calculatedFinishes)
                    {
                        handLines.Add(new HandLine(cf.Key,"TourneyFinished",(decimal)cf.Value,""));

                        if (handDetails.TourneyTables == 1 && cf.Value < 4 && handDetails.TourneySize == 9)
                        {
                            if (cf.Value == 1)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)4.5, ""));
                            else if (cf.Value == 2)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)2.7, ""));
                            else if (cf.Value == 3)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)1.8, ""));
                            else
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (handDetails.TourneyTables == 1 && cf.Value < 4 && handDetails.TourneySize == 10)
                        {
                            // At size 10 with a buy-in of 10, places 1 to 3 get 50, 30 and 20.
                            if (cf.Value == 1)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * 5, ""));
                            else if (cf.Value == 2)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * 3, ""));
                            else if (cf.Value == 3)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * 2, ""));
                            else
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (handDetails.TourneyTables == 1 && cf.Value < 3 && handDetails.TourneySize == 6)
                        {
                            // At size 6 with a buy-in of 10, first gets 42 and second 18; third
                            // and lower get 0.
                            if (cf.Value == 1)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)4.2, ""));
                            else if (cf.Value == 2)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)1.8, ""));
                            else
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (handDetails.TourneySize == 2)
                        {
                            if (cf.Value == 1)
                                handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * 2, ""));
                        }
                        else
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", 0, ""));
                    }
                }
            }
            else if (!foundPrize)
            {
                // Places read from the file get payouts only when no PRIZE amount was found; a
                // place that matches no table gets no entry.
                foreach (KeyValuePair<string, int> cf in placesFound)
                {
                    if (handDetails.TourneyTables == 1 && cf.Value < 4 && handDetails.TourneySize == 9)
                    {
                        if (cf.Value == 1)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)4.5, ""));
                        else if (cf.Value == 2)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)2.7, ""));
                        else if (cf.Value == 3)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)1.8, ""));
                        else
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", 0, ""));
                    }
                    if (handDetails.TourneyTables == 1 && cf.Value < 4 && handDetails.TourneySize == 10)
                    {
                        if (cf.Value == 1)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * 5, ""));
                        else if (cf.Value == 2)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * 3, ""));
                        else if (cf.Value == 3)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * 2, ""));
                        else
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", 0, ""));
                    }
                    else if (handDetails.TourneyTables == 1 && cf.Value < 3 && handDetails.TourneySize == 6)
                    {
                        if (cf.Value == 1)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)4.2, ""));
                        else if (cf.Value == 2)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * (decimal)1.8, ""));
                        else
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", 0, ""));
                    }
                    else if (handDetails.TourneySize == 2)
                    {
                        if (cf.Value == 1)
                            handLines.Add(new HandLine(cf.Key, "TourneyWinnings", handDetails.TourneyBuyin * 2, ""));
                    }
                }
            }

            if (handDetails.IsError)
            {
                // Returned before the section is filled, so handDetailSection stays the empty
                // instance made at the start.
                return "Parsing Error";
            }
            else if (playersAtSeats.Count < 2)
            {
                return "";
            }
            else
            {
                // Seat count as in ProcessHand; totalPlayerPutIn has one entry per name a SEAT
                // line added.
                if (totalPlayerPutIn.Count <= 2)
                    handDetails.MaxTableSeats = 2;
                else if (totalPlayerPutIn.Count <= 6)
                    handDetails.MaxTableSeats = 6;
                else
                    handDetails.MaxTableSeats = 10;

                // Same SubSite choice as ProcessHand: the configured default only for non-USD
                // hands when it is not DotCom.
                if (handDetails.SubSite == SubSiteType.Unspecified)
                {
                    if (Configuration.DefaultSubSiteEverest != SubSiteType.DotCom && handDetails.Currency != CurrencyType.Currency_USD)
                        handDetails.SubSite = Configuration.DefaultSubSiteEverest;
                    else
                        handDetails.SubSite = SubSiteType.DotCom;
                }

                int sequenceNumber = 0;
                // Called through the full IxreTro.Hand name because inside this method the string
                // parameter Hand hides the type; the finished HandDetails is passed into
                // handDetailSection by ref with sequence number 0.
                IxreTro.Hand.ToHandDetailsSection(handDetails, ref handDetailSection, sequenceNumber);

                // The returned text is a fixed marker; the parsed hand is in handLines and
                // handDetailSection.
                return "Parser_Version_2";
            }
        }
    }
}
