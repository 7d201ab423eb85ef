/*
 * Parses plain-text poker hand histories and tournament result summaries into the program's hand
 * records. The output is either an XML string or, in the Version2 methods, a list of HandLine
 * objects plus a HandDetailSection. The hand parsers walk the text one line at a time and route
 * each line by the first fixed phrase it contains. They keep per-player dictionaries of chips put
 * in on the current street and over the whole hand. At each street marker and at the summary
 * marker they call ReturnUncalledBets and then ZeroOutPlayerPutIn, in that order, so the street
 * totals are read before they are cleared. The summary parsers read labelled fields or one fixed
 * comma-separated record instead, and every public method first sets the current thread's culture
 * to en-US.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;
using System.Threading;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Linq;



namespace IxreTro
{
    /// <summary>
    /// Only static methods and no fields, so each call builds its own dictionaries and buffers. The
    /// one effect that outlives a call is the culture change on the calling thread.
    /// </summary>
    public class GenericImporter 
    {
        /// <summary>
        /// Parses one hand's text into a HandDetails XML element whose DetailLines child holds one
        /// DetailLine for each seat, action, board card set, result and tournament finish.
        /// SiteLineBreak is the prefix that marks the hand's header line; Filename is not read.
        /// Returns "Parsing Error" when no big blind or game number was found, an empty string when
        /// fewer than two seats were read, and the XML text otherwise. Exceptions from the cash
        /// header, the date or any action line are not caught here and reach the caller.
        /// </summary>
        public static string ProcessPTExportHand(string Hand, string Filename, string SiteName, string SiteLineBreak)
        {
            // Puts en-US on the whole current thread so decimal.Parse reads "." as the decimal
            // point, amounts joined into DetailLine text are written with ".", and the "MMM" date
            // format gives English month abbreviations. Later code on the same thread keeps this
            // culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Holds the raw DetailLine elements in the order their lines are met. It is spliced
            // into the XML without further escaping, so names and card strings are escaped before
            // they are appended.
            StringBuilder sbDetailLines = new StringBuilder();
            StringBuilder sbPlayerNames = new StringBuilder();
            HandDetails handDetails = new HandDetails();
            handDetails.SiteName = SiteName;
            // Seats keyed by seat number; it is used to resolve a button named by player and, by
            // its count, to reject hands with fewer than two seats. A second Seat line for the
            // same number makes Add throw, and the seat branch's catch then drops that line.
            Dictionary<int, PlayerSeat> players = new Dictionary<int, PlayerSeat>();
            // Chips each player has put in on the current street. Street markers reset it to zero,
            // and the "raises to" branch, the all-in branch and ReturnUncalledBets read it.
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            // Chips each player has put in over the whole hand, antes included. It is passed to
            // GetCalculatedFinishes, and its entry count decides the table size.
            Dictionary<string, decimal> playerPutInEntireHand = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInEntireHandPreAllIn = new Dictionary<string, decimal>();
            // Each seat's stack as read from its Seat line. The blind branches compare posted
            // amounts with it, and GetCalculatedFinishes receives it.
            Dictionary<string, decimal> startingStackMinusBets = new Dictionary<string, decimal>();
            Dictionary<string, string> playerHoldingsAtShowdown = new Dictionary<string, string>();
            Dictionary<string, decimal> playerFinalStackPreAllIn = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerFinalStackPostAllIn = new Dictionary<string, decimal>();
            // Total received per player from collects, won and returned-bet lines. An entry is
            // created at zero the first time a name receives chips.
            Dictionary<string, decimal> playerWinnings = new Dictionary<string, decimal>();
            // Names that already produced a Shows line, so a player named on both a shows line and
            // a "won (...), showed" line is recorded once.
            List<string> playersThatShowed = new List<string>();
            // Turns Windows line ends into "\n" so one split works for both styles.
            // RemoveEmptyEntries then drops blank lines before they reach any branch.
            Hand = Hand.Replace("\r\n", "\n");
            string[] lines = Hand.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string currentLine;
            string nextLine;
            int i = 0;
            // Each pass tests the line against a chain of phrases, and the first match wins. The
            // order of the tests below is part of the parsing rules, because several phrases
            // contain others.
            while ((i < lines.Length))
            {
                currentLine = lines[i];
                // Strips the all-in suffixes so that, for example, "X bets 5 and is all-in"
                // reaches the plain bets branch with amount 5 instead of failing the number parse.
                currentLine = currentLine.Replace(", and is all-in", "").Replace(" and is all-in", "");
                nextLine = "";
                // The lookahead stays empty on the last line instead of indexing past the array.
                // It is used only to find a cash-game table name on the line after the header.
                if (((i + 1) < lines.Length))
                {
                    nextLine = lines[(i + 1)];
                }
                // The header line supplies the game number, limit type, game variant, tourney
                // flag, blinds, table name and date in one pass.
                if (currentLine.StartsWith(SiteLineBreak))
                {
                    // An empty GameNumber here makes the check after the loop mark the hand as an
                    // error.
                    handDetails.GameNumber = CommonFunctions.GetBetween(currentLine, "Game #", ":", false);
                    // "No Limit" and "Pot Limit" both contain "Limit", so they must be tested
                    // before the plain "Limit" test. A header with none of the three leaves the
                    // game type at its default.
                    if (currentLine.Contains("No Limit"))
                    {
                        handDetails.ThePokerGameType = PokerGameType.NLHoldem;
                    }
                    else
                    {
                        if (currentLine.Contains("Pot Limit"))
                        {
                            handDetails.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else
                        {
                            if (currentLine.Contains("Limit"))
                            {
                                handDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                            }
                        }
                    }
                    // The variant starts as Texas Holdem. "Omaha hi-lo" is tested before "Omaha "
                    // because a hi-lo header also contains "Omaha ".
                    handDetails.ThePokerGame = PokerGame.TexasHoldem;
                    if (currentLine.Contains("Omaha hi-lo"))
                    {
                        handDetails.ThePokerGame = PokerGame.OmahaHiLo;
                    }
                    else
                    {
                        if (currentLine.Contains("Omaha "))
                        {
                            handDetails.ThePokerGame = PokerGame.Omaha;
                        }
                    }
                    string SmallBlindBigBlind = "";
                    string blindAmount = "";
                    // Whether the hand is a tourney rests only on the header containing "Tourney
                    // ID".
                    handDetails.IsTourney = currentLine.Contains("Tourney ID");
                    if (handDetails.IsTourney)
                    {
                        // If the tourney stake text does not parse, the blinds stay unset and
                        // parsing continues. The posted-blind lines or the fill-in after the loop
                        // can still supply them.
                        try
                        {
                            // Euro signs become dollar signs so one "- $" marker finds the stakes
                            // in either currency. The slice is read as "small/big", so "10/20"
                            // gives SB 10 and BB 20.
                            SmallBlindBigBlind = CommonFunctions.GetBetween(currentLine.Replace("€", "$"), "- $", " - ", false).Replace("$", "");
                            handDetails.SmallBlindAmount = decimal.Parse(SmallBlindBigBlind.Split(new char[] { '/' })[0]);
                            handDetails.BigBlindAmount = decimal.Parse(SmallBlindBigBlind.Split(new char[] { '/' })[1]);
                            // For Limit games the header stakes are halved to give the blinds, so
                            // "2/4" becomes SB 1 and BB 2.
                            if ((handDetails.ThePokerGameType == PokerGameType.LIMHoldem))
                            {
                                handDetails.BigBlindAmount = (handDetails.BigBlindAmount / 2);
                                handDetails.SmallBlindAmount = (handDetails.SmallBlindAmount / 2);
                            }
                        }
                        catch
                        {
                        }
                        // The table name is the text between " Table " and " -", passed through
                        // FixTableName.
                        handDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(currentLine, " Table ", " -", false));
                        handDetails.TourneyNumber = CommonFunctions.GetBetween(currentLine, "Tourney ID:", ",", false);
                        // Every tourney is recorded here as one table with speed 2. TourneyTables
                        // of 1 is what the payout tests after the loop check for.
                        handDetails.TourneyTables = 1;
                        handDetails.TourneySpeed = 2;
                        // The date follows "em - ", the end of a game name such as "Holdem". That
                        // text is split on "-": the piece before the dash is hour:minute:second
                        // and the piece after is year/month/day.
                        string gameHandDate = CommonFunctions.GetBetween(currentLine, "em - ", "", true);
                        string[] gDate = gameHandDate.Split(new char[] { '-' })[1].Split(new char[] { '/' });
                        string[] gTime = gameHandDate.Split(new char[] { '-' })[0].Split(new char[] { ':' });
                        // int.Parse accepts the spaces left around the dash. A header without this
                        // layout throws here, outside any try, and the exception leaves the
                        // method.
                        handDetails.HandDate = new DateTime(int.Parse(gDate[0]), int.Parse(gDate[1]), int.Parse(gDate[2]), int.Parse(gTime[0]), int.Parse(gTime[1]), int.Parse(gTime[2]));
                    }
                    else
                    {
                        // In a cash header the stakes are the first "$"-prefixed token up to the
                        // next space, so "$0.25/$0.50" gives SB 0.25 and BB 0.50. Unlike the
                        // tourney branch, a failure here is not caught.
                        blindAmount = CommonFunctions.GetBetween(currentLine.Replace("€", "$"), "$", " ", false);
                        SmallBlindBigBlind = blindAmount.Replace("$", "");
                        handDetails.SmallBlindAmount = decimal.Parse(SmallBlindBigBlind.Split(new char[] { '/' })[0]);
                        handDetails.BigBlindAmount = decimal.Parse(SmallBlindBigBlind.Split(new char[] { '/' })[1]);
                        if ((handDetails.ThePokerGameType == PokerGameType.LIMHoldem))
                        {
                            handDetails.BigBlindAmount = (handDetails.BigBlindAmount / 2);
                            handDetails.SmallBlindAmount = (handDetails.SmallBlindAmount / 2);
                        }
                        // The table name is taken from the following line when it starts with
                        // "Table ", skipping that six-character prefix. Otherwise it comes from
                        // the header text that starts at "Table ".
                        if (nextLine.StartsWith("Table "))
                        {
                            handDetails.TableName = CommonFunctions.FixTableName(nextLine.Substring(6));
                        }
                        else
                        {
                            if (currentLine.Contains("Table "))
                            {
                                handDetails.TableName = currentLine.Substring(currentLine.IndexOf("Table "));
                                // The cut point is found in the euro-to-dollar copy but applied to
                                // the original string. This works because "€" and "$" are each one
                                // char, so the indexes match.
                                handDetails.TableName = CommonFunctions.FixTableName(handDetails.TableName.Substring(0, handDetails.TableName.Replace("€", "$").IndexOf(" - $")));
                            }
                        }
                        string[] gDate;
                        string[] gTime;
                        // Replacing "Omaha" with "Holdem" lets the same "em - " marker find the
                        // date on Omaha headers. Only this local copy is changed; the game variant
                        // was already set.
                        string gameHandDate = CommonFunctions.GetBetween(currentLine.Replace("Omaha", "Holdem"), "em - ", "", true);
                        gDate = gameHandDate.Split(new char[] { '-' })[1].Split(new char[] { '/' });
                        gTime = gameHandDate.Split(new char[] { '-' })[0].Split(new char[] { ':' });
                        handDetails.HandDate = new DateTime(int.Parse(gDate[0]), int.Parse(gDate[1]), int.Parse(gDate[2]), int.Parse(gTime[0]), int.Parse(gTime[1]), int.Parse(gTime[2]));
                    }
                }
                else
                {
                    // The rest of the line after "#" must be only the seat number, so "...seat #4"
                    // gives 4; any trailing text makes int.Parse throw.
                    if (currentLine.Contains("The button is in seat #"))
                    {
                        handDetails.ButtonSeat = int.Parse(currentLine.Substring((currentLine.IndexOf("#") + 1)));
                    }
                    else
                    {
                        // This form names the button player instead of a seat. The name is matched
                        // against seats already read, so it works only when the Seat lines come
                        // first; an unknown name leaves ButtonSeat unchanged.
                        if (currentLine.Contains(" is the button"))
                        {
                            string playerName = currentLine.Substring(0, currentLine.IndexOf(" is the button"));
                            foreach (KeyValuePair<int, PlayerSeat> seat in players)
                            {
                                if ((seat.Value.PlayerName == playerName))
                                {
                                    handDetails.ButtonSeat = seat.Value.SeatNumber;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Seat lines look like "Seat N: name (stack)". The name runs from ": "
                            // to " (", and the seat number from the first space to ":".
                            if ((currentLine.StartsWith("Seat ") && currentLine.Contains(": ")))
                            {
                                try
                                {
                                    string playerName = CommonFunctions.GetBetween(currentLine, ": ", " (", false);
                                    int seatNumber = int.Parse(CommonFunctions.GetBetween(currentLine, " ", ":", false));
                                    // The stack text loses "$", "€" and " in chips" so cash and
                                    // tourney stacks parse alike; "(1500 in chips)" gives 1500.
                                    decimal stackSize = decimal.Parse(CommonFunctions.GetBetween(currentLine, "(", ")", false).Replace("$", "").Replace("€", "").Replace(" in chips", ""));
                                    // A stack read as exactly 10000000 is replaced by a multiple
                                    // of the big blind: 200 for cash games and 100 for tourneys.
                                    // With BB 0.50 a cash seat gets 100. The header line must come
                                    // first so the blind is known.
                                    if ((stackSize == 10000000))
                                    {
                                        if ((handDetails.IsTourney == false))
                                        {
                                            stackSize = (handDetails.BigBlindAmount * 200);
                                        }
                                        else
                                        {
                                            stackSize = (handDetails.BigBlindAmount * 100);
                                        }
                                    }
                                    // The Seat DetailLine is appended before the dictionaries are
                                    // filled. If a later Add throws, this line stays in the output
                                    // even though the seat is not fully recorded.
                                    sbDetailLines.Append((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Seat\" SeatNumber=\"" + seatNumber + "\" StackSize=\"" + stackSize + "\"/>\n"));
                                    PlayerSeat newPlayerSeat = new PlayerSeat();
                                    newPlayerSeat.PlayerName = playerName;
                                    newPlayerSeat.StackSize = stackSize;
                                    newPlayerSeat.SeatNumber = seatNumber;
                                    // The seat map is filled before the three name maps. A name
                                    // repeated at a different seat is added to players, then
                                    // throws on the name maps, and the catch ends the branch
                                    // quietly.
                                    players.Add(seatNumber, newPlayerSeat);
                                    playerPutInThisStreet.Add(playerName, 0);
                                    playerPutInEntireHand.Add(playerName, 0);
                                    startingStackMinusBets.Add(playerName, stackSize);
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            else
                            {
                                // Fold lines carry no amount; the name is everything before the
                                // last " folds".
                                if (currentLine.EndsWith(" folds"))
                                {
                                    string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" folds"));
                                    sbDetailLines.Append((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Folds\" />\n"));
                                }
                                else
                                {
                                    // A call adds the called amount to both the street total and
                                    // the whole-hand total. The name is the text before the first
                                    // " calls ". A name that had no Seat line makes the dictionary
                                    // index throw out of the method.
                                    if (currentLine.Contains(" calls "))
                                    {
                                        string playerName = currentLine.Substring(0, currentLine.IndexOf(" calls "));
                                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " calls ", "", true).Replace("$", "").Replace("€", ""));
                                        playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                        playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Calls\" Amount=\"" + amt) + "\"/>\n")));
                                    }
                                    else
                                    {
                                        // A check records the action and changes no totals.
                                        if (currentLine.EndsWith(" checks"))
                                        {
                                            string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" checks"));
                                            sbDetailLines.Append((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Checks\"/>\n"));
                                        }
                                        else
                                        {
                                            // A bet adds the amount after " bets " to both totals.
                                            // Lines that also end in " folds" or " checks" or
                                            // contain " calls " never get here, because those
                                            // tests run first.
                                            if (currentLine.Contains(" bets "))
                                            {
                                                string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" bets"));
                                                decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " bets ", "", true).Replace("$", "").Replace("€", ""));
                                                playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Bets\" Amount=\"" + amt) + "\"/>\n")));
                                            }
                                            else
                                            {
                                                // "raises to" must be tested before plain " raises
                                                // ", since both match such a line. The stated figure
                                                // is the player's street total, so the chips added
                                                // are that figure minus what the player already has
                                                // in. A big blind of 2 raising to 6 adds 4.
                                                if (currentLine.Contains(" raises to "))
                                                {
                                                    string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" raises to "));
                                                    decimal amt = (decimal.Parse(CommonFunctions.GetBetween(currentLine, " raises to ", "", true).Replace("$", "").Replace("€", "")) - playerPutInThisStreet[playerName]);
                                                    playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                    playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Raises\" Amount=\"" + amt) + "\"/>\n")));
                                                }
                                                else
                                                {
                                                    // This raise form is taken as the chips added rather
                                                    // than a street total, so it goes into both totals
                                                    // as read.
                                                    if (currentLine.Contains(" raises "))
                                                    {
                                                        string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" raises "));
                                                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " raises ", "", true).Replace("$", "").Replace("€", ""));
                                                        playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                        playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Raises\" Amount=\"" + amt) + "\"/>\n")));
                                                    }
                                                    else
                                                    {
                                                        // At a street change, the excess of the street just
                                                        // ended is returned first, except when SiteName
                                                        // equals EverestImporter.SiteName, and then street
                                                        // totals are cleared. Swapping the two calls would
                                                        // leave nothing to return.
                                                        if (currentLine.StartsWith("*** FLOP *** ["))
                                                        {
                                                            if ((handDetails.SiteName != EverestImporter.SiteName))
                                                            {
                                                                ReturnUncalledBets(playerPutInThisStreet, sbDetailLines);
                                                            }
                                                            ZeroOutPlayerPutIn(playerPutInThisStreet);
                                                            // The flop cards get "10" shortened to "T" before
                                                            // spaces are removed, so "[10h 5c 2d]" becomes
                                                            // "Th5c2d".
                                                            string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace("10", "T").Replace(" ", "");
                                                            sbDetailLines.Append((@"<DetailLine Action=""DealingFlop"" Cards=""" + EscapeAttribute(cards) + @""" />" + '\n'));
                                                        }
                                                        else
                                                        {
                                                            // The turn is handled like the flop except that the
                                                            // card text keeps its spaces.
                                                            if (currentLine.StartsWith("*** TURN *** ["))
                                                            {
                                                                if ((handDetails.SiteName != EverestImporter.SiteName))
                                                                {
                                                                    ReturnUncalledBets(playerPutInThisStreet, sbDetailLines);
                                                                }
                                                                ZeroOutPlayerPutIn(playerPutInThisStreet);
                                                                string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace("10", "T");
                                                                sbDetailLines.Append((@"<DetailLine Action=""DealingTurn"" Cards=""" + EscapeAttribute(cards) + @""" />" + '\n'));
                                                            }
                                                            else
                                                            {
                                                                // The river is handled the same way as the turn, and
                                                                // its totals are cleared again at the summary
                                                                // marker.
                                                                if (currentLine.StartsWith("*** RIVER *** ["))
                                                                {
                                                                    if ((handDetails.SiteName != EverestImporter.SiteName))
                                                                    {
                                                                        ReturnUncalledBets(playerPutInThisStreet, sbDetailLines);
                                                                    }
                                                                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                                                                    string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace("10", "T");
                                                                    sbDetailLines.Append((@"<DetailLine Action=""DealingRiver"" Cards=""" + EscapeAttribute(cards) + @""" />" + '\n'));
                                                                }
                                                                else
                                                                {
                                                                    // The small blind counts in both totals so a later
                                                                    // "raises to" subtracts it. In tourneys the posted
                                                                    // figure replaces the header blind only when it is
                                                                    // below the poster's recorded stack; a stack of 300
                                                                    // posting 300 keeps the header value.
                                                                    if (currentLine.Contains(" posts the small blind of "))
                                                                    {
                                                                        string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts the small blind of ")).Trim();
                                                                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts the small blind of ", "", true).Replace("$", "").Replace("€", ""));
                                                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"PostedSB\" Amount=\"" + amt) + "\"/>\n")));
                                                                        playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                        playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                                        if (((handDetails.IsTourney == true) && (amt < startingStackMinusBets[playerName])))
                                                                        {
                                                                            handDetails.SmallBlindAmount = amt;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // The big blind follows the same rules as the small
                                                                        // blind. A short all-in post at least equal to the
                                                                        // stack leaves BigBlindAmount as the header gave it.
                                                                        if (currentLine.Contains(" posts the big blind of "))
                                                                        {
                                                                            string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts the big blind of ")).Trim();
                                                                            decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts the big blind of ", "", true).Replace("$", "").Replace("€", ""));
                                                                            sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"PostedBB\" Amount=\"" + amt) + "\"/>\n")));
                                                                            playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                            playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                                            if (((handDetails.IsTourney == true) && (amt < startingStackMinusBets[playerName])))
                                                                            {
                                                                                handDetails.BigBlindAmount = amt;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // A dead small blind is recorded as PostedDead but
                                                                            // added to neither total. It plays no part in raise
                                                                            // arithmetic, uncalled returns or the finish
                                                                            // calculation.
                                                                            if (currentLine.Contains(" posts a dead small blind of "))
                                                                            {
                                                                                string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts a dead small blind of ")).Trim();
                                                                                decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts a dead small blind of ", "", true).Replace("$", "").Replace("€", ""));
                                                                                sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"PostedDead\" Amount=\"" + amt) + "\"/>\n")));
                                                                            }
                                                                            else
                                                                            {
                                                                                // This dead-blind wording is treated exactly like
                                                                                // the dead small blind: a PostedDead line and no
                                                                                // change to any total.
                                                                                if (currentLine.Contains(" posts the dead blind of "))
                                                                                {
                                                                                    string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts the dead blind of ")).Trim();
                                                                                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts the dead blind of ", "", true).Replace("$", "").Replace("€", ""));
                                                                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"PostedDead\" Amount=\"" + amt) + "\"/>\n")));
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Antes count toward the whole hand but not the
                                                                                    // street, so they stay out of raise amounts and
                                                                                    // uncalled-bet returns. The name is the text before
                                                                                    // the last " posts the ".
                                                                                    if (currentLine.Contains(" posts the ante"))
                                                                                    {
                                                                                        string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts the ")).Trim();
                                                                                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts the ante of ", "", true).Replace("$", "").Replace("€", ""));
                                                                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"PostedAnte\" Amount=\"" + amt) + "\"/>\n")));
                                                                                        playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Any other post is recorded as PostedBlind and
                                                                                        // counts in both totals. This catch-all must stay
                                                                                        // below the specific post phrases or it would take
                                                                                        // their lines.
                                                                                        if (currentLine.Contains(" posts "))
                                                                                        {
                                                                                            string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts ")).Trim();
                                                                                            decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts ", "", true).Replace("$", "").Replace("€", ""));
                                                                                            sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"PostedBlind\" Amount=\"" + amt) + "\"/>\n")));
                                                                                            playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                                            playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // A collect is recorded as Wins and added to the
                                                                                            // player's received total.
                                                                                            if (currentLine.Contains(" collects "))
                                                                                            {
                                                                                                string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" collects "));
                                                                                                decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " collects ", "", true).Replace("$", "").Replace("€", ""));
                                                                                                sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Wins\" Amount=\"" + amt) + "\"/>\n")));
                                                                                                if ((playerWinnings.ContainsKey(playerName) == false))
                                                                                                {
                                                                                                    playerWinnings.Add(playerName, 0);
                                                                                                }
                                                                                                playerWinnings[playerName] = (playerWinnings[playerName] + amt);
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // For returned bets the name is everything after
                                                                                                // "returned to " (12 characters), and the amount
                                                                                                // lies between "Uncalled bet of " and " returned ".
                                                                                                // It is added to playerWinnings so returned chips
                                                                                                // count as received in the finish calculation.
                                                                                                if (currentLine.Contains("Uncalled bet of "))
                                                                                                {
                                                                                                    string playerName = currentLine.Substring((currentLine.LastIndexOf("returned to ") + 12));
                                                                                                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, "Uncalled bet of ", " returned ", true).Replace("$", "").Replace("€", ""));
                                                                                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Returned\" Amount=\"" + amt) + "\"/>\n")));
                                                                                                    if ((playerWinnings.ContainsKey(playerName) == false))
                                                                                                    {
                                                                                                        playerWinnings.Add(playerName, 0);
                                                                                                    }
                                                                                                    playerWinnings[playerName] = (playerWinnings[playerName] + amt);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // The hero's hole cards: the name lies between
                                                                                                    // "Dealt to " and "[", and the cards lose spaces and
                                                                                                    // get "10" as "T".
                                                                                                    if (currentLine.StartsWith("Dealt to "))
                                                                                                    {
                                                                                                        string playerName = CommonFunctions.GetBetween(currentLine, "Dealt to ", "[", false);
                                                                                                        string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace(" ", "").Replace("10", "T");
                                                                                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"HeroCards\" Cards=\"" + EscapeAttribute(cards)) + "\"/>\n")));
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // " shows [" must occur after position 0, so a name
                                                                                                        // is present. The name is taken as the text before
                                                                                                        // the first space, and commas and spaces are
                                                                                                        // stripped from the cards. A second shows line for
                                                                                                        // the same name is ignored.
                                                                                                        if ((currentLine.IndexOf(" shows [") > 0))
                                                                                                        {
                                                                                                            string playerName = currentLine.Substring(0, currentLine.IndexOf(" "));
                                                                                                            if ((playersThatShowed.Contains(playerName) == false))
                                                                                                            {
                                                                                                                playersThatShowed.Add(playerName);
                                                                                                                string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                                                                                                                sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Shows\" Cards=\"" + EscapeAttribute(cards)) + "\"/>\n")));
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // Only an exact "*** HOLE CARDS ***" line marks the
                                                                                                            // deal. It carries no cards; any hero cards come
                                                                                                            // from the "Dealt to " line.
                                                                                                            if ((currentLine == "*** HOLE CARDS ***"))
                                                                                                            {
                                                                                                                sbDetailLines.Append((@"<DetailLine Action=""DealingDownCards"" />" + '\n'));
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // In summary-style win lines the amount sits in the
                                                                                                                // parentheses after " won (". When the line also
                                                                                                                // contains ", showed", its bracketed cards become a
                                                                                                                // Shows line unless that player already showed.
                                                                                                                if (currentLine.Contains(" won ("))
                                                                                                                {
                                                                                                                    string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" won ("));
                                                                                                                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " won (", ")", true).Replace("$", "").Replace("€", ""));
                                                                                                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Wins\" Amount=\"" + amt) + "\"/>\n")));
                                                                                                                    if ((playerWinnings.ContainsKey(playerName) == false))
                                                                                                                    {
                                                                                                                        playerWinnings.Add(playerName, 0);
                                                                                                                    }
                                                                                                                    playerWinnings[playerName] = (playerWinnings[playerName] + amt);
                                                                                                                    if (currentLine.Contains(", showed"))
                                                                                                                    {
                                                                                                                        if ((playersThatShowed.Contains(playerName) == false))
                                                                                                                        {
                                                                                                                            playersThatShowed.Add(playerName);
                                                                                                                            string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                                                                                                                            sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Shows\" Cards=\"" + EscapeAttribute(cards)) + "\"/>\n")));
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // All-in lines give only the chips added, and the
                                                                                                                    // action is classed against the largest street total
                                                                                                                    // so far. If nobody has put anything in this street
                                                                                                                    // it is a bet; if the player's street total plus the
                                                                                                                    // all-in stays within that maximum it is a call;
                                                                                                                    // otherwise a raise. With a maximum of 10 and 2
                                                                                                                    // already in, all-in for 5 makes 7, a call; for 20
                                                                                                                    // it makes 22, a raise.
                                                                                                                    if (currentLine.Contains("goes all-in"))
                                                                                                                    {
                                                                                                                        string playerName = currentLine.Substring(0, currentLine.IndexOf(" goes all-in "));
                                                                                                                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " goes all-in with ", "", true).Replace("$", "").Replace("€", ""));
                                                                                                                        decimal highestAmountPutInThisStreet = 0;
                                                                                                                        foreach (KeyValuePair<string, decimal> pair in playerPutInThisStreet)
                                                                                                                        {
                                                                                                                            if ((pair.Value > highestAmountPutInThisStreet))
                                                                                                                            {
                                                                                                                                highestAmountPutInThisStreet = pair.Value;
                                                                                                                            }
                                                                                                                        }
                                                                                                                        // An all-in of zero adds no line and changes no
                                                                                                                        // total.
                                                                                                                        if ((amt > 0))
                                                                                                                        {
                                                                                                                            if ((highestAmountPutInThisStreet == 0))
                                                                                                                            {
                                                                                                                                sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Bets\" Amount=\"" + amt) + "\"/>\n")));
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                if ((highestAmountPutInThisStreet >= (amt + playerPutInThisStreet[playerName])))
                                                                                                                                {
                                                                                                                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Calls\" Amount=\"" + amt) + "\"/>\n")));
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"Raises\" Amount=\"" + amt) + "\"/>\n")));
                                                                                                                                }
                                                                                                                            }
                                                                                                                            // The chips are added after the comparison, so the
                                                                                                                            // player's own earlier total is counted once in the
                                                                                                                            // test above.
                                                                                                                            playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                                                                                            playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // The summary marker closes the last street the same
                                                                                                                        // way a street marker does, so that street's excess
                                                                                                                        // is returned before the result lines that follow it
                                                                                                                        // in the text.
                                                                                                                        if ((currentLine == "*** SUMMARY ***"))
                                                                                                                        {
                                                                                                                            if ((handDetails.SiteName != EverestImporter.SiteName))
                                                                                                                            {
                                                                                                                                ReturnUncalledBets(playerPutInThisStreet, sbDetailLines);
                                                                                                                            }
                                                                                                                            ZeroOutPlayerPutIn(playerPutInThisStreet);
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                i = (i + 1);
            }
            // Missing blinds are filled from each other: BB 0.50 with no SB gives SB 0.25, and SB
            // 1 with no BB gives BB 2. When both are zero they stay zero, and the next test flags
            // the hand.
            if ((handDetails.SmallBlindAmount == 0))
            {
                handDetails.SmallBlindAmount = (handDetails.BigBlindAmount / 2);
            }
            if ((handDetails.BigBlindAmount == 0))
            {
                handDetails.BigBlindAmount = (handDetails.SmallBlindAmount * 2);
            }
            // A hand with no big blind or no game number is marked as an error. The tourney block
            // below still runs, but its lines are discarded when the method returns "Parsing
            // Error".
            if (((handDetails.BigBlindAmount == 0) || (handDetails.GameNumber == "")))
            {
                handDetails.IsError = true;
            }
            if (handDetails.IsTourney == true)
            {
                // Finish positions are worked out from starting stacks, chips put in and chips
                // received. An empty map adds no finish lines.
                Dictionary<string, int> finishPositions = CommonFunctions.GetCalculatedFinishes(startingStackMinusBets, playerPutInEntireHand, playerWinnings);
                if ((finishPositions.Count > 0))
                {
                    // Each finisher gets a TourneyFinished line with the place, then a
                    // TourneyWinnings line chosen by the table, field-size and place tests below.
                    // Names are escaped inline here for &, " and <.
                    foreach (KeyValuePair<string, int> finisher in finishPositions)
                    {
                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"") + finisher.Value + "\"/>\n"))));
                        // In a one-table, nine-player field, places 1 to 3 get 45%, 27% and 18% of
                        // TourneyBuyin. A buy-in of 10 gives 4.5, 2.7 and 1.8. The double literals
                        // are converted to decimal before multiplying.
                        if (((handDetails.TourneyTables == 1) && ((finisher.Value < 4) && (handDetails.TourneySize == 9))))
                        {
                            if ((finisher.Value == 1))
                            {
                                sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + (handDetails.TourneyBuyin * ((decimal)(0.45))) + "\"/>\n"))));
                            }
                            else
                            {
                                if ((finisher.Value == 2))
                                {
                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + (handDetails.TourneyBuyin * ((decimal)(0.27))) + "\"/>\n"))));
                                }
                                else
                                {
                                    if ((finisher.Value == 3))
                                    {
                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + (handDetails.TourneyBuyin * ((decimal)(0.18))) + "\"/>\n"))));
                                    }
                                    else
                                    {
                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + 0 + "\"/>\n"))));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In a one-table, six-player field, places 1 and 2 get 42% and 18% of
                            // TourneyBuyin, so a buy-in of 10 gives 4.2 and 1.8.
                            if (((handDetails.TourneyTables == 1) && ((finisher.Value < 3) && (handDetails.TourneySize == 6))))
                            {
                                if ((finisher.Value == 1))
                                {
                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + (handDetails.TourneyBuyin * ((decimal)(0.42))) + "\"/>\n"))));
                                }
                                else
                                {
                                    if ((finisher.Value == 2))
                                    {
                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + (handDetails.TourneyBuyin * ((decimal)(0.18))) + "\"/>\n"))));
                                    }
                                    else
                                    {
                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + 0 + "\"/>\n"))));
                                    }
                                }
                            }
                            else
                            {
                                // A two-player field pays the winner twice TourneyBuyin and gives
                                // the other player no winnings line. Every case that reaches the
                                // final else, including places outside the paid ranges above, gets
                                // a zero winnings line.
                                if ((handDetails.TourneySize == 2))
                                {
                                    if ((finisher.Value == 1))
                                    {
                                        sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + (handDetails.TourneyBuyin * 2) + "\"/>\n"))));
                                    }
                                }
                                else
                                {
                                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + finisher.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"") + 0 + "\"/>\n"))));
                                }
                            }
                        }
                    }
                }
            }
            // The error and seat-count checks run only after every detail line is built. An error
            // result therefore takes priority over the seat-count result.
            if (handDetails.IsError)
            {
                return "Parsing Error";
            }
            // An empty string, distinct from "Parsing Error", means fewer than two seats were
            // read.
            if ((players.Count < 2))
            {
                return "";
            }
            // The table size comes from how many players were read from Seat lines: up to 2 gives
            // 2, 3 to 6 gives 6, and more gives 10. Five players give 6.
            if ((playerPutInEntireHand.Count <= 2))
            {
                handDetails.MaxTableSeats = 2;
            }
            else
            {
                if ((playerPutInEntireHand.Count <= 6))
                {
                    handDetails.MaxTableSeats = 6;
                }
                else
                {
                    handDetails.MaxTableSeats = 10;
                }
            }
            // The writer fills sb, but buffered text reaches it only on Flush or Close, which is
            // why both run before sb.ToString.
            StringBuilder sb = new StringBuilder();
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb);
            writer.WriteStartDocument();
            // Attribute values written through the writer are escaped by it. Only the detail lines
            // bypass it through WriteRaw.
            writer.WriteStartElement("HandDetails");
            writer.WriteAttributeString("SiteName", handDetails.SiteName);
            writer.WriteAttributeString("GameNumber", handDetails.GameNumber);
            writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(handDetails.ThePokerGame));
            writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(handDetails.ThePokerGameType));
            writer.WriteAttributeString("BigBlindAmount", handDetails.BigBlindAmount.ToString());
            writer.WriteAttributeString("SmallBlindAmount", handDetails.SmallBlindAmount.ToString());
            writer.WriteAttributeString("Ante", handDetails.Ante.ToString());
            // The date is written with English month abbreviations because of the thread culture
            // set at the start.
            writer.WriteAttributeString("HandDate", handDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
            writer.WriteAttributeString("TableName", handDetails.TableName);
            writer.WriteAttributeString("RealMoney", handDetails.IsRealMoney.ToString());
            writer.WriteAttributeString("IsTourney", handDetails.IsTourney.ToString());
            writer.WriteAttributeString("TourneyBuyin", handDetails.TourneyBuyin.ToString());
            writer.WriteAttributeString("TourneyEntryFee", handDetails.TourneyEntryFee.ToString());
            writer.WriteAttributeString("TourneyNumber", handDetails.TourneyNumber);
            writer.WriteAttributeString("TourneyType", handDetails.TourneyType);
            writer.WriteAttributeString("TourneyTables", handDetails.TourneyTables.ToString());
            writer.WriteAttributeString("TourneySize", handDetails.TourneySize.ToString());
            writer.WriteAttributeString("TourneySpeed", handDetails.TourneySpeed.ToString());
            writer.WriteAttributeString("ButtonSeat", handDetails.ButtonSeat.ToString());
            writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(handDetails.Currency));
            writer.WriteAttributeString("MaxSeats", handDetails.MaxTableSeats.ToString());
            // WriteRaw closes the open HandDetails start tag and inserts the prepared text
            // unchanged, so that text must already be well-formed and escaped.
            writer.WriteRaw("\n<DetailLines>\n");
            writer.WriteRaw(sbDetailLines.ToString());
            writer.WriteRaw("</DetailLines>");
            // The end element is written after the raw block, so DetailLines sits inside the
            // single HandDetails root.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Flush();
            writer.Close();
            return sb.ToString();
        }
        /// <summary>
        /// Parses hand text line by line exactly as ProcessPTExportHand does, but records each
        /// event as a HandLine in handLines instead of XML text. The header values go into
        /// handDetailSection through Hand.ToHandDetailsSection only when the hand passes both
        /// checks. It returns "Parser_Version_2" on success, "Parsing Error" or an empty string
        /// otherwise. On an early return handDetailSection stays as created while handLines keeps
        /// the lines already added.
        /// </summary>
        public static string ProcessPTExportHandVersion2(string Hand, string Filename, string SiteName, string SiteLineBreak, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // Both out values are created before any parsing, so they exist on every normal return
            // path.
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();

            // As in the XML parser, en-US here fixes the decimal point for every decimal.Parse
            // below and stays in force on this thread after the call.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            HandDetails handDetails = new HandDetails();
            handDetails.SiteName = SiteName;
            Dictionary<int, PlayerSeat> players = new Dictionary<int, PlayerSeat>();
            // Street totals read by the raise and all-in branches and by
            // ReturnUncalledBetsVersion2; street markers reset them.
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            // Whole-hand totals; their entry count sets MaxTableSeats and they feed
            // GetCalculatedFinishes.
            Dictionary<string, decimal> playerPutInEntireHand = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInEntireHandPreAllIn = new Dictionary<string, decimal>();
            // The stack from each Seat line, used by the blind checks and the finish calculation.
            Dictionary<string, decimal> startingStackMinusBets = new Dictionary<string, decimal>();
            Dictionary<string, string> playerHoldingsAtShowdown = new Dictionary<string, string>();
            Dictionary<string, decimal> playerFinalStackPreAllIn = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerFinalStackPostAllIn = new Dictionary<string, decimal>();
            // Chips received per name from collects, wins and returned bets.
            Dictionary<string, decimal> playerWinnings = new Dictionary<string, decimal>();
            // Guards against recording the same player's shown cards twice.
            List<string> playersThatShowed = new List<string>();
            Hand = Hand.Replace("\r\n", "\n");
            // After line ends are normalised, empty lines are removed so every line that reaches
            // the chain has text.
            string[] lines = Hand.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
            string currentLine;
            string nextLine;
            int i = 0;
            // The phrase tests and their order match ProcessPTExportHand; only the output form
            // differs.
            while ((i < lines.Length))
            {
                currentLine = lines[i];
                // Removing the all-in wording first lets all-in bets, calls and raises parse
                // through their normal branches.
                currentLine = currentLine.Replace(", and is all-in", "").Replace(" and is all-in", "");
                nextLine = "";
                if (((i + 1) < lines.Length))
                {
                    nextLine = lines[(i + 1)];
                }
                // Everything about the hand as a whole comes from this header line; lines before
                // it only fall through the phrase tests.
                if (currentLine.StartsWith(SiteLineBreak))
                {
                    handDetails.GameNumber = CommonFunctions.GetBetween(currentLine, "Game #", ":", false);
                    // Pot Limit and No Limit must be checked before plain Limit, since both also
                    // contain "Limit".
                    if (currentLine.Contains("No Limit"))
                    {
                        handDetails.ThePokerGameType = PokerGameType.NLHoldem;
                    }
                    else
                    {
                        if (currentLine.Contains("Pot Limit"))
                        {
                            handDetails.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else
                        {
                            if (currentLine.Contains("Limit"))
                            {
                                handDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                            }
                        }
                    }
                    handDetails.ThePokerGame = PokerGame.TexasHoldem;
                    // The hi-lo check runs first because "Omaha hi-lo" would also satisfy the
                    // plain "Omaha " test.
                    if (currentLine.Contains("Omaha hi-lo"))
                    {
                        handDetails.ThePokerGame = PokerGame.OmahaHiLo;
                    }
                    else
                    {
                        if (currentLine.Contains("Omaha "))
                        {
                            handDetails.ThePokerGame = PokerGame.Omaha;
                        }
                    }
                    string SmallBlindBigBlind = "";
                    string blindAmount = "";
                    // Only the "Tourney ID" text decides the tourney flag, and that flag changes
                    // stack replacement, blind updates and finish output later.
                    handDetails.IsTourney = currentLine.Contains("Tourney ID");
                    if (handDetails.IsTourney)
                    {
                        // A stake slice that fails to parse leaves the blinds for the posted-blind
                        // lines and the fill-in after the loop.
                        try
                        {
                            SmallBlindBigBlind = CommonFunctions.GetBetween(currentLine.Replace("€", "$"), "- $", " - ", false).Replace("$", "");
                            handDetails.SmallBlindAmount = decimal.Parse(SmallBlindBigBlind.Split(new char[] { '/' })[0]);
                            handDetails.BigBlindAmount = decimal.Parse(SmallBlindBigBlind.Split(new char[] { '/' })[1]);
                            // Limit stakes are halved, so a header of 10/20 yields blinds of 5 and
                            // 10.
                            if ((handDetails.ThePokerGameType == PokerGameType.LIMHoldem))
                            {
                                handDetails.BigBlindAmount = (handDetails.BigBlindAmount / 2);
                                handDetails.SmallBlindAmount = (handDetails.SmallBlindAmount / 2);
                            }
                        }
                        catch
                        {
                        }
                        handDetails.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(currentLine, " Table ", " -", false));
                        handDetails.TourneyNumber = CommonFunctions.GetBetween(currentLine, "Tourney ID:", ",", false);
                        // These fixed values make the one-table payout tests after the loop apply
                        // to every tourney hand.
                        handDetails.TourneyTables = 1;
                        handDetails.TourneySpeed = 2;
                        // The time comes before the dash and the date, as year/month/day, after
                        // it.
                        string gameHandDate = CommonFunctions.GetBetween(currentLine, "em - ", "", true);
                        string[] gDate = gameHandDate.Split(new char[] { '-' })[1].Split(new char[] { '/' });
                        string[] gTime = gameHandDate.Split(new char[] { '-' })[0].Split(new char[] { ':' });
                        // A header without a date in this form throws here, and the exception is
                        // not caught.
                        handDetails.HandDate = new DateTime(int.Parse(gDate[0]), int.Parse(gDate[1]), int.Parse(gDate[2]), int.Parse(gTime[0]), int.Parse(gTime[1]), int.Parse(gTime[2]));
                    }
                    else
                    {
                        // The cash stakes are the "$" token up to the next space, with euro signs
                        // first turned into dollars so either currency is found.
                        blindAmount = CommonFunctions.GetBetween(currentLine.Replace("€", "$"), "$", " ", false);
                        SmallBlindBigBlind = blindAmount.Replace("$", "");
                        handDetails.SmallBlindAmount = decimal.Parse(SmallBlindBigBlind.Split(new char[] { '/' })[0]);
                        handDetails.BigBlindAmount = decimal.Parse(SmallBlindBigBlind.Split(new char[] { '/' })[1]);
                        if ((handDetails.ThePokerGameType == PokerGameType.LIMHoldem))
                        {
                            handDetails.BigBlindAmount = (handDetails.BigBlindAmount / 2);
                            handDetails.SmallBlindAmount = (handDetails.SmallBlindAmount / 2);
                        }
                        // The next line, minus its "Table " prefix, is preferred as the table
                        // name; otherwise the name is cut from the header.
                        if (nextLine.StartsWith("Table "))
                        {
                            handDetails.TableName = CommonFunctions.FixTableName(nextLine.Substring(6));
                        }
                        else
                        {
                            if (currentLine.Contains("Table "))
                            {
                                handDetails.TableName = currentLine.Substring(currentLine.IndexOf("Table "));
                                // Index and cut refer to the same positions because the
                                // euro-to-dollar swap replaces one char with one char.
                                handDetails.TableName = CommonFunctions.FixTableName(handDetails.TableName.Substring(0, handDetails.TableName.Replace("€", "$").IndexOf(" - $")));
                            }
                        }
                        string[] gDate;
                        string[] gTime;
                        // Swapping "Omaha" for "Holdem" in this copy lets the "em - " marker also
                        // locate the date in Omaha headers.
                        string gameHandDate = CommonFunctions.GetBetween(currentLine.Replace("Omaha", "Holdem"), "em - ", "", true);
                        gDate = gameHandDate.Split(new char[] { '-' })[1].Split(new char[] { '/' });
                        gTime = gameHandDate.Split(new char[] { '-' })[0].Split(new char[] { ':' });
                        handDetails.HandDate = new DateTime(int.Parse(gDate[0]), int.Parse(gDate[1]), int.Parse(gDate[2]), int.Parse(gTime[0]), int.Parse(gTime[1]), int.Parse(gTime[2]));
                    }
                }
                else
                {
                    if (currentLine.Contains("The button is in seat #"))
                    {
                        // Only the number after "#" may follow on the line; extra text makes
                        // int.Parse throw.
                        handDetails.ButtonSeat = int.Parse(currentLine.Substring((currentLine.IndexOf("#") + 1)));
                    }
                    else
                    {
                        // A button named by player is resolved through seats already read, so the
                        // Seat lines must come before this line.
                        if (currentLine.Contains(" is the button"))
                        {
                            string playerName = currentLine.Substring(0, currentLine.IndexOf(" is the button"));
                            foreach (KeyValuePair<int, PlayerSeat> seat in players)
                            {
                                if ((seat.Value.PlayerName == playerName))
                                {
                                    handDetails.ButtonSeat = seat.Value.SeatNumber;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            if ((currentLine.StartsWith("Seat ") && currentLine.Contains(": ")))
                            {
                                try
                                {
                                    // The name is read between ": " and " (" and the seat number
                                    // between the first space and ":".
                                    string playerName = CommonFunctions.GetBetween(currentLine, ": ", " (", false);
                                    int seatNumber = int.Parse(CommonFunctions.GetBetween(currentLine, " ", ":", false));
                                    // Currency signs and " in chips" are removed so both stack
                                    // styles parse to a plain number.
                                    decimal stackSize = decimal.Parse(CommonFunctions.GetBetween(currentLine, "(", ")", false).Replace("$", "").Replace("€", "").Replace(" in chips", ""));
                                    // A stack of exactly 10000000 becomes 200 big blinds at cash
                                    // tables and 100 in tourneys, using the header blind; with BB
                                    // 2 a tourney seat gets 200.
                                    if ((stackSize == 10000000))
                                    {
                                        if ((handDetails.IsTourney == false))
                                        {
                                            stackSize = (handDetails.BigBlindAmount * 200);
                                        }
                                        else
                                        {
                                            stackSize = (handDetails.BigBlindAmount * 100);
                                        }
                                    }
                                    // The Seat HandLine puts the seat number in the numeric slot
                                    // and the stack, formatted as text in the current culture, in
                                    // the text slot.
                                    handLines.Add(new HandLine(playerName, "Seat", seatNumber, stackSize.ToString()));
                                    PlayerSeat newPlayerSeat = new PlayerSeat();
                                    newPlayerSeat.PlayerName = playerName;
                                    newPlayerSeat.StackSize = stackSize;
                                    newPlayerSeat.SeatNumber = seatNumber;
                                    // A repeated seat number throws on the first Add, and a
                                    // repeated name throws on the name maps after players has been
                                    // filled. Either way the catch skips the rest of the line
                                    // quietly.
                                    players.Add(seatNumber, newPlayerSeat);
                                    playerPutInThisStreet.Add(playerName, 0);
                                    playerPutInEntireHand.Add(playerName, 0);
                                    startingStackMinusBets.Add(playerName, stackSize);
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            else
                            {
                                // A fold gets amount 0 and empty text, like a check.
                                if (currentLine.EndsWith(" folds"))
                                {
                                    string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" folds"));
                                    handLines.Add(new HandLine(playerName, "Folds", 0, ""));
                                }
                                else
                                {
                                    // Calls add to both totals; an action by a name with no Seat
                                    // line throws on the dictionary index and leaves the method.
                                    if (currentLine.Contains(" calls "))
                                    {
                                        string playerName = currentLine.Substring(0, currentLine.IndexOf(" calls "));
                                        decimal investedChips = decimal.Parse(CommonFunctions.GetBetween(currentLine, " calls ", "", true).Replace("$", "").Replace("€", ""));
                                        playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + investedChips);
                                        playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + investedChips);
                                        // The amount slot holds the chips added by this call.
                                        handLines.Add(new HandLine(playerName, "Calls", investedChips, ""));
                                    }
                                    else
                                    {
                                        if (currentLine.EndsWith(" checks"))
                                        {
                                            string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" checks"));
                                            handLines.Add(new HandLine(playerName, "Checks", 0, ""));
                                        }
                                        else
                                        {
                                            // Bets add the stated amount to the street and hand
                                            // totals.
                                            if (currentLine.Contains(" bets "))
                                            {
                                                string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" bets"));
                                                decimal investedChips = decimal.Parse(CommonFunctions.GetBetween(currentLine, " bets ", "", true).Replace("$", "").Replace("€", ""));
                                                playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + investedChips);
                                                playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + investedChips);
                                                handLines.Add(new HandLine(playerName, "Bets", investedChips, ""));
                                            }
                                            else
                                            {
                                                // Stated as a street total, so the chips already in
                                                // this street are subtracted: 2 posted, raise to 8,
                                                // adds 6. It must stay before the plain " raises "
                                                // test.
                                                if (currentLine.Contains(" raises to "))
                                                {
                                                    string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" raises to "));
                                                    decimal investedChips = (decimal.Parse(CommonFunctions.GetBetween(currentLine, " raises to ", "", true).Replace("$", "").Replace("€", "")) - playerPutInThisStreet[playerName]);
                                                    playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + investedChips);
                                                    playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + investedChips);
                                                    handLines.Add(new HandLine(playerName, "Raises", investedChips, ""));
                                                }
                                                else
                                                {
                                                    // This wording already gives the chips added, so no
                                                    // subtraction is done.
                                                    if (currentLine.Contains(" raises "))
                                                    {
                                                        string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" raises "));
                                                        decimal investedChips = decimal.Parse(CommonFunctions.GetBetween(currentLine, " raises ", "", true).Replace("$", "").Replace("€", ""));
                                                        playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + investedChips);
                                                        playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + investedChips);
                                                        handLines.Add(new HandLine(playerName, "Raises", investedChips, ""));
                                                    }
                                                    else
                                                    {
                                                        // Except when SiteName equals
                                                        // EverestImporter.SiteName, the unmatched excess of
                                                        // the previous street is returned before the totals
                                                        // are zeroed; the zeroing must come second.
                                                        if (currentLine.StartsWith("*** FLOP *** ["))
                                                        {
                                                            if ((handDetails.SiteName != EverestImporter.SiteName))
                                                            {
                                                                ReturnUncalledBetsVersion2(playerPutInThisStreet, handLines);
                                                            }
                                                            ZeroOutPlayerPutIn(playerPutInThisStreet);
                                                            // "10" becomes "T" and spaces are dropped, so "[10h
                                                            // 5c 2d]" gives "Th5c2d".
                                                            string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace("10", "T").Replace(" ", "");
                                                            // Board lines have no player, so the name is empty
                                                            // and the cards go in the text slot.
                                                            handLines.Add(new HandLine("", "DealingFlop", 0, cards));
                                                        }
                                                        else
                                                        {
                                                            // The turn follows the flop's return-then-zero
                                                            // order.
                                                            if (currentLine.StartsWith("*** TURN *** ["))
                                                            {
                                                                if ((handDetails.SiteName != EverestImporter.SiteName))
                                                                {
                                                                    ReturnUncalledBetsVersion2(playerPutInThisStreet, handLines);
                                                                }
                                                                ZeroOutPlayerPutIn(playerPutInThisStreet);
                                                                // Turn cards keep their spaces; only "10" is
                                                                // shortened.
                                                                string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace("10", "T");
                                                                handLines.Add(new HandLine("", "DealingTurn", 0, cards));
                                                            }
                                                            else
                                                            {
                                                                // The river closes the turn's betting with the same
                                                                // return-then-zero order.
                                                                if (currentLine.StartsWith("*** RIVER *** ["))
                                                                {
                                                                    if ((handDetails.SiteName != EverestImporter.SiteName))
                                                                    {
                                                                        ReturnUncalledBetsVersion2(playerPutInThisStreet, handLines);
                                                                    }
                                                                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                                                                    string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace("10", "T");
                                                                    handLines.Add(new HandLine("", "DealingRiver", 0, cards));
                                                                }
                                                                else
                                                                {
                                                                    // The small blind enters both totals so a later
                                                                    // "raises to" line subtracts it.
                                                                    if (currentLine.Contains(" posts the small blind of "))
                                                                    {
                                                                        string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts the small blind of ")).Trim();
                                                                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts the small blind of ", "", true).Replace("$", "").Replace("€", ""));
                                                                        handLines.Add(new HandLine(playerName, "PostedSB", amt, ""));
                                                                        playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                        playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                                        // In tourneys a post below the poster's recorded
                                                                        // stack becomes the small blind; a post that takes
                                                                        // the whole stack leaves the header value in place.
                                                                        if (((handDetails.IsTourney == true) && (amt < startingStackMinusBets[playerName])))
                                                                        {
                                                                            handDetails.SmallBlindAmount = amt;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // The big blind enters both totals, like the small
                                                                        // blind.
                                                                        if (currentLine.Contains(" posts the big blind of "))
                                                                        {
                                                                            string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts the big blind of ")).Trim();
                                                                            decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts the big blind of ", "", true).Replace("$", "").Replace("€", ""));
                                                                            handLines.Add(new HandLine(playerName, "PostedBB", amt, ""));
                                                                            playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                            playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                                            // The tourney big blind is updated only when the
                                                                            // post is less than the stack, so a short all-in
                                                                            // post does not lower it.
                                                                            if (((handDetails.IsTourney == true) && (amt < startingStackMinusBets[playerName])))
                                                                            {
                                                                                handDetails.BigBlindAmount = amt;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Dead posts are recorded but kept out of both
                                                                            // totals and out of the blind amounts.
                                                                            if (currentLine.Contains(" posts a dead small blind of "))
                                                                            {
                                                                                string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts a dead small blind of ")).Trim();
                                                                                decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts a dead small blind of ", "", true).Replace("$", "").Replace("€", ""));
                                                                                handLines.Add(new HandLine(playerName, "PostedDead", amt, ""));
                                                                            }
                                                                            else
                                                                            {
                                                                                // This wording is recorded as PostedDead too, with
                                                                                // no effect on any total.
                                                                                if (currentLine.Contains(" posts the dead blind of "))
                                                                                {
                                                                                    string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts the dead blind of ")).Trim();
                                                                                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts the dead blind of ", "", true).Replace("$", "").Replace("€", ""));
                                                                                    handLines.Add(new HandLine(playerName, "PostedDead", amt, ""));
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Antes go into the hand total only, so they do not
                                                                                    // count as street chips for raises or uncalled
                                                                                    // returns.
                                                                                    if (currentLine.Contains(" posts the ante"))
                                                                                    {
                                                                                        string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts the ")).Trim();
                                                                                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts the ante of ", "", true).Replace("$", "").Replace("€", ""));
                                                                                        handLines.Add(new HandLine(playerName, "PostedAnte", amt, ""));
                                                                                        playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // A general post is recorded as PostedBlind and
                                                                                        // enters both totals. It sits below the specific
                                                                                        // post phrases, which would otherwise be caught
                                                                                        // here.
                                                                                        if (currentLine.Contains(" posts "))
                                                                                        {
                                                                                            string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" posts ")).Trim();
                                                                                            decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " posts ", "", true).Replace("$", "").Replace("€", ""));
                                                                                            handLines.Add(new HandLine(playerName, "PostedBlind", amt, ""));
                                                                                            playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                                            playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // A collect is recorded as Wins and added to
                                                                                            // playerWinnings, which starts at zero for a new
                                                                                            // name.
                                                                                            if (currentLine.Contains(" collects "))
                                                                                            {
                                                                                                string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" collects "));
                                                                                                decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " collects ", "", true).Replace("$", "").Replace("€", ""));
                                                                                                handLines.Add(new HandLine(playerName, "Wins", amt, ""));
                                                                                                if ((playerWinnings.ContainsKey(playerName) == false))
                                                                                                {
                                                                                                    playerWinnings.Add(playerName, 0);
                                                                                                }
                                                                                                playerWinnings[playerName] = (playerWinnings[playerName] + amt);
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // The name follows "returned to " (12 characters)
                                                                                                // and the amount sits between "Uncalled bet of " and
                                                                                                // " returned ". The amount counts as received so the
                                                                                                // finish calculation sees those chips come back.
                                                                                                if (currentLine.Contains("Uncalled bet of "))
                                                                                                {
                                                                                                    string playerName = currentLine.Substring((currentLine.LastIndexOf("returned to ") + 12));
                                                                                                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, "Uncalled bet of ", " returned ", true).Replace("$", "").Replace("€", ""));
                                                                                                    handLines.Add(new HandLine(playerName, "Returned", amt, ""));
                                                                                                    if ((playerWinnings.ContainsKey(playerName) == false))
                                                                                                    {
                                                                                                        playerWinnings.Add(playerName, 0);
                                                                                                    }
                                                                                                    playerWinnings[playerName] = (playerWinnings[playerName] + amt);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // The hero's cards have spaces removed and "10"
                                                                                                    // written as "T".
                                                                                                    if (currentLine.StartsWith("Dealt to "))
                                                                                                    {
                                                                                                        string playerName = CommonFunctions.GetBetween(currentLine, "Dealt to ", "[", false);
                                                                                                        string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace(" ", "").Replace("10", "T");
                                                                                                        handLines.Add(new HandLine(playerName, "HeroCards", 0, cards));
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // The name is the text before the first space on the
                                                                                                        // line; a second showing by the same name adds
                                                                                                        // nothing.
                                                                                                        if ((currentLine.IndexOf(" shows [") > 0))
                                                                                                        {
                                                                                                            string playerName = currentLine.Substring(0, currentLine.IndexOf(" "));
                                                                                                            if ((playersThatShowed.Contains(playerName) == false))
                                                                                                            {
                                                                                                                playersThatShowed.Add(playerName);
                                                                                                                string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                                                                                                                handLines.Add(new HandLine(playerName, "Shows", 0, cards));
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // The hole-card marker becomes a nameless line with
                                                                                                            // no cards.
                                                                                                            if ((currentLine == "*** HOLE CARDS ***"))
                                                                                                            {
                                                                                                                handLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // The win amount is taken from inside the
                                                                                                                // parentheses after " won (". A ", showed" part adds
                                                                                                                // the shown cards once per player.
                                                                                                                if (currentLine.Contains(" won ("))
                                                                                                                {
                                                                                                                    string playerName = currentLine.Substring(0, currentLine.LastIndexOf(" won ("));
                                                                                                                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " won (", ")", true).Replace("$", "").Replace("€", ""));
                                                                                                                    handLines.Add(new HandLine(playerName, "Wins", amt, ""));
                                                                                                                    if ((playerWinnings.ContainsKey(playerName) == false))
                                                                                                                    {
                                                                                                                        playerWinnings.Add(playerName, 0);
                                                                                                                    }
                                                                                                                    playerWinnings[playerName] = (playerWinnings[playerName] + amt);
                                                                                                                    if (currentLine.Contains(", showed"))
                                                                                                                    {
                                                                                                                        if ((playersThatShowed.Contains(playerName) == false))
                                                                                                                        {
                                                                                                                            playersThatShowed.Add(playerName);
                                                                                                                            string cards = CommonFunctions.GetBetween(currentLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                                                                                                                            handLines.Add(new HandLine(playerName, "Shows", 0, cards));
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // The all-in is classed by the largest street total:
                                                                                                                    // nobody in gives Bets, a total within that maximum
                                                                                                                    // gives Calls, anything above gives Raises. With a
                                                                                                                    // maximum of 6 and nothing in, all-in for 4 is a
                                                                                                                    // call.
                                                                                                                    if (currentLine.Contains("goes all-in"))
                                                                                                                    {
                                                                                                                        string playerName = currentLine.Substring(0, currentLine.IndexOf(" goes all-in "));
                                                                                                                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(currentLine, " goes all-in with ", "", true).Replace("$", "").Replace("€", ""));
                                                                                                                        decimal highestAmountPutInThisStreet = 0;
                                                                                                                        foreach (KeyValuePair<string, decimal> pair in playerPutInThisStreet)
                                                                                                                        {
                                                                                                                            if ((pair.Value > highestAmountPutInThisStreet))
                                                                                                                            {
                                                                                                                                highestAmountPutInThisStreet = pair.Value;
                                                                                                                            }
                                                                                                                        }
                                                                                                                        if ((amt > 0))
                                                                                                                        {
                                                                                                                            if ((highestAmountPutInThisStreet == 0))
                                                                                                                            {
                                                                                                                                handLines.Add(new HandLine(playerName, "Bets", amt, ""));
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                // The comparison uses the player's own street chips
                                                                                                                                // plus this all-in, and those are added to the
                                                                                                                                // totals only after the line is recorded.
                                                                                                                                if ((highestAmountPutInThisStreet >= (amt + playerPutInThisStreet[playerName])))
                                                                                                                                {
                                                                                                                                    handLines.Add(new HandLine(playerName, "Calls", amt, ""));
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    handLines.Add(new HandLine(playerName, "Raises", amt, ""));
                                                                                                                                }
                                                                                                                            }
                                                                                                                            playerPutInThisStreet[playerName] = (playerPutInThisStreet[playerName] + amt);
                                                                                                                            playerPutInEntireHand[playerName] = (playerPutInEntireHand[playerName] + amt);
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // The summary marker settles the final street before
                                                                                                                        // the result lines are read.
                                                                                                                        if ((currentLine == "*** SUMMARY ***"))
                                                                                                                        {
                                                                                                                            if ((handDetails.SiteName != EverestImporter.SiteName))
                                                                                                                            {
                                                                                                                                ReturnUncalledBetsVersion2(playerPutInThisStreet, handLines);
                                                                                                                            }
                                                                                                                            ZeroOutPlayerPutIn(playerPutInThisStreet);
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                i = (i + 1);
            }
            // When one blind is missing it is derived from the other: BB 1 gives SB 0.5 and SB
            // 0.25 gives BB 0.5.
            if ((handDetails.SmallBlindAmount == 0))
            {
                handDetails.SmallBlindAmount = (handDetails.BigBlindAmount / 2);
            }
            if ((handDetails.BigBlindAmount == 0))
            {
                handDetails.BigBlindAmount = (handDetails.SmallBlindAmount * 2);
            }
            // A missing big blind or game number marks the hand as an error, and the method will
            // return "Parsing Error".
            if (((handDetails.BigBlindAmount == 0) || (handDetails.GameNumber == "")))
            {
                handDetails.IsError = true;
            }
            // Finish lines are added even for a hand flagged as an error, but that result returns
            // before the section is filled.
            if (handDetails.IsTourney == true)
            {
                // Places are derived from stacks, chips put in and chips received; no places means
                // no finish lines.
                Dictionary<string, int> finishPositions = CommonFunctions.GetCalculatedFinishes(startingStackMinusBets, playerPutInEntireHand, playerWinnings);
                if ((finishPositions.Count > 0))
                {
                    foreach (KeyValuePair<string, int> finisher in finishPositions)
                    {
                        // The place is stored as a decimal in the amount slot, and names stay
                        // unescaped because no XML is built here.
                        handLines.Add(new HandLine(finisher.Key, "TourneyFinished", ((decimal)(finisher.Value)), ""));
                        // In a nine-player single table the top three places get 45%, 27% and 18%
                        // of TourneyBuyin; a buy-in of 20 gives 9, 5.4 and 3.6.
                        if (((handDetails.TourneyTables == 1) && ((finisher.Value < 4) && (handDetails.TourneySize == 9))))
                        {
                            if ((finisher.Value == 1))
                            {
                                handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", (handDetails.TourneyBuyin * ((decimal)(0.45))), ""));
                            }
                            else
                            {
                                if ((finisher.Value == 2))
                                {
                                    handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", (handDetails.TourneyBuyin * ((decimal)(0.27))), ""));
                                }
                                else
                                {
                                    if ((finisher.Value == 3))
                                    {
                                        handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", (handDetails.TourneyBuyin * ((decimal)(0.18))), ""));
                                    }
                                    else
                                    {
                                        handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", 0, ""));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In a six-player single table the top two places get 42% and 18%; a
                            // buy-in of 20 gives 8.4 and 3.6.
                            if (((handDetails.TourneyTables == 1) && ((finisher.Value < 3) && (handDetails.TourneySize == 6))))
                            {
                                if ((finisher.Value == 1))
                                {
                                    handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", (handDetails.TourneyBuyin * ((decimal)(0.42))), ""));
                                }
                                else
                                {
                                    if ((finisher.Value == 2))
                                    {
                                        handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", (handDetails.TourneyBuyin * ((decimal)(0.18))), ""));
                                    }
                                    else
                                    {
                                        handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", 0, ""));
                                    }
                                }
                            }
                            else
                            {
                                // In a two-player field the winner gets twice the buy-in and the
                                // loser gets no winnings line; everything else ends in a zero
                                // winnings line.
                                if ((handDetails.TourneySize == 2))
                                {
                                    if ((finisher.Value == 1))
                                    {
                                        handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", (handDetails.TourneyBuyin * 2), ""));
                                    }
                                }
                                else
                                {
                                    handLines.Add(new HandLine(finisher.Key, "TourneyWinnings", 0, ""));
                                }
                            }
                        }
                    }
                }
            }
            // Returning here leaves handDetailSection as created at the start.
            if (handDetails.IsError)
            {
                return "Parsing Error";
            }
            // Fewer than two seats read gives an empty string, distinct from the error text.
            if ((players.Count < 2))
            {
                return "";
            }
            // Two or fewer players give 2 seats, up to six give 6, and more give 10, so seven
            // players give 10.
            if ((playerPutInEntireHand.Count <= 2))
            {
                handDetails.MaxTableSeats = 2;
            }
            else
            {
                if ((playerPutInEntireHand.Count <= 6))
                {
                    handDetails.MaxTableSeats = 6;
                }
                else
                {
                    handDetails.MaxTableSeats = 10;
                }
            }
            int rows = 0;
            // The parameter named Hand is a string, so the type is reached through the IxreTro
            // namespace. rows is passed as 0.
            IxreTro.Hand.ToHandDetailsSection(handDetails, ref handDetailSection, rows);
            // This text tells the caller that the results are in the out parameters rather than in
            // the return value.
            return "Parser_Version_2";
        }
        /// <summary>
        /// Turns a labelled tournament summary into a HandDetails XML element marked IsSummary. The
        /// summary has lines such as "Site: ", "Tourney Type:", "Started: ", "Buyin: " and
        /// "Players: ", and one "Place: " line per finisher; each finisher gets TourneyFinished and
        /// TourneyWinnings lines. A game type without "Limit" returns an empty string. Any
        /// exception outside the per-line loop, such as a non-numeric player count, is swallowed
        /// and also gives an empty string. Filename is not read.
        /// </summary>
        public static string ProcessPT3Summary(string Hand, string Filename)
        {
            try
            {
                // en-US is set on the thread so the buy-in, fee and prize values parse and print
                // with "." as the decimal point.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Hand = Hand.Replace("\r\n", "\n");
                StringBuilder sb = new StringBuilder();
                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb);
                writer.WriteStartDocument();
                writer.WriteStartElement("HandDetails");
                // Each known site label maps to the short site name used elsewhere. A label not
                // listed still gets a default name, so an unknown site does not stop the import.
                string site = CommonFunctions.GetBetween(Hand, "Site: ", "\n", false).Trim();
                if ((site == "Cereus Network"))
                {
                    writer.WriteAttributeString("SiteName", "Absolute");
                }
                else
                {
                    if ((site == "Entraction (B2B)"))
                    {
                        writer.WriteAttributeString("SiteName", "Entraction");
                    }
                    else
                    {
                        if ((site == "Everest Poker"))
                        {
                            writer.WriteAttributeString("SiteName", "Everest");
                        }
                        else
                        {
                            if ((site == "Full Tilt Poker") || (site == "Full Tilt"))
                            {
                                writer.WriteAttributeString("SiteName", "Full Tilt");
                            }
                            else
                            {
                                if ((site == "OnGame Network / PokerRoom"))
                                {
                                    writer.WriteAttributeString("SiteName", "On Game");
                                }
                                else
                                {
                                    if ((site == "PacificPoker"))
                                    {
                                        writer.WriteAttributeString("SiteName", "Pacific");
                                    }
                                    else
                                    {
                                        if ((site == "Party Poker"))
                                        {
                                            writer.WriteAttributeString("SiteName", "Party");
                                        }
                                        else
                                        {
                                            if ((site == "PokerStars"))
                                            {
                                                writer.WriteAttributeString("SiteName", "Poker Stars");
                                            }
                                            else
                                            {
                                                if ((site == "MicroGaming (Prima)"))
                                                {
                                                    writer.WriteAttributeString("SiteName", "Prima");
                                                }
                                                else
                                                {
                                                    //site not handled
                                                    writer.WriteAttributeString("SiteName", "Poker Stars");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // IsSummary tells readers of the XML that this element carries tournament results
                // rather than a played hand.
                writer.WriteAttributeString("IsSummary", "true");
                // Only No Limit, Pot Limit and Limit are accepted, tested in that order because
                // the first two also contain "Limit". Returning here leaves the writer unclosed
                // and its text unused.
                string tourneyType = CommonFunctions.GetBetween(Hand, "Tourney Type:", "\n", false);
                if (tourneyType.Contains("No Limit"))
                {
                    writer.WriteAttributeString("PokerGameType", "NLHoldem");
                }
                else
                {
                    if (tourneyType.Contains("Pot Limit"))
                    {
                        writer.WriteAttributeString("PokerGameType", "PLHoldem");
                    }
                    else
                    {
                        if (tourneyType.Contains("Limit"))
                        {
                            writer.WriteAttributeString("PokerGameType", "LIMHoldem");
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
                // The game is always written as Texas Holdem; no variant is read from the summary.
                string pokerGame = "TexasHoldem";
                writer.WriteAttributeString("PokerGame", pokerGame);
                DateTime dtStartDate;
                DateTime dtEndDate;
                // Both times use the year/month/day hour:minute:second form that
                // GetStartDateFromPT3String reads. HandDate holds both, joined by "|".
                string tourneyStart = CommonFunctions.GetBetween(Hand, "Started: ", "\n", false);
                dtStartDate = GetStartDateFromPT3String(tourneyStart);
                string tourneyEnd = CommonFunctions.GetBetween(Hand, "Finished: ", "\n", false);
                dtEndDate = GetStartDateFromPT3String(tourneyEnd);
                writer.WriteAttributeString("HandDate", (dtStartDate.ToString("MMM dd,yyyy HH:mm:ss") + ("|" + dtEndDate.ToString("MMM dd,yyyy HH:mm:ss"))));
                writer.WriteAttributeString("RealMoney", "true");
                writer.WriteAttributeString("IsTourney", "true");
                // TryParse leaves 0 for a missing or bad value. A zero buy-in is then raised to
                // 0.01, so the buy-in is written as "0.01" rather than "0.00".
                decimal buyin = 0;
                decimal fee = 0;
                string buyinString = CommonFunctions.GetBetween(Hand, "Buyin: ", "\n", false).Replace("$", "");
                decimal.TryParse(buyinString, out buyin);
                string feeString = CommonFunctions.GetBetween(Hand, "Fee: ", "\n", false).Replace("$", "");
                decimal.TryParse(feeString, out fee);
                if ((buyin == 0))
                {
                    buyin = ((decimal)(0.01));
                }
                // Both amounts are written with two decimals, so a buy-in of 5 becomes "5.00".
                writer.WriteAttributeString("TourneyBuyin", buyin.ToString("0.00"));
                writer.WriteAttributeString("TourneyEntryFee", fee.ToString("0.00"));
                writer.WriteAttributeString("TourneyNumber", CommonFunctions.GetBetween(Hand, "Tournament #: ", "\n", false));
                string players = CommonFunctions.GetBetween(Hand, "Players: ", "\n", false);
                // int.Parse throws on a missing or non-numeric count, and the outer catch turns
                // that into an empty result.
                int playersInTourney = int.Parse(players);
                // The table count is derived from the field size: exactly 4 gives 2 tables, up to
                // 10 gives 1, 19 or more gives 3, and 11 to 18 gives 2. So 9 gives 1, 18 gives 2
                // and 27 gives 3.
                int tables = 1;
                if ((playersInTourney == 4))
                {
                    tables = 2;
                }
                else
                {
                    if ((playersInTourney <= 10))
                    {
                        tables = 1;
                    }
                    else
                    {
                        if ((playersInTourney >= 19))
                        {
                            tables = 3;
                        }
                        else
                        {
                            tables = 2;
                        }
                    }
                }
                writer.WriteAttributeString("TourneySize", playersInTourney.ToString());
                writer.WriteAttributeString("TourneyTables", tables.ToString());
                writer.WriteAttributeString("TourneySpeed", "2");
                // WriteRaw closes the HandDetails start tag; the place lines are gathered in their
                // own buffer and written raw after it.
                writer.WriteRaw("\n<DetailLines>\n");
                StringBuilder sbDetails = new StringBuilder();
                // Splitting on "\n" keeps empty lines, which just fail the "Place: " test.
                string[] ts = Hand.Split(new char[] { '\n' });
                int index = 0;
                while ((index < ts.Length))
                {
                    string line = ts[index];
                    // Each place line is parsed on its own, so one bad line is skipped while the
                    // rest still import.
                    try
                    {
                        if (line.StartsWith("Place: "))
                        {
                            // A place line carries place, name and prize in that order. A line
                            // such as "Place: 1, Player: abc, Won: $45.00," gives place 1, name
                            // abc and prize 45.00, with the prize read up to the next comma.
                            int place = int.Parse(CommonFunctions.GetBetween(line, "Place: ", ",", false));
                            string name = CommonFunctions.GetBetween(line, "Player: ", ", Won", false);
                            string winAmount = CommonFunctions.GetBetween(line, ", Won: ", ",", false).Replace("$", "");
                            decimal finish = decimal.Parse(winAmount);
                            sbDetails.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(name)) + "\" Action=\"TourneyFinished\" Amount=\"" + place) + "\"/>\n")));
                            // The prize is written with two decimals; the name is escaped because
                            // the text bypasses the writer.
                            sbDetails.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(name)) + "\" Action=\"TourneyWinnings\" Amount=\"" + finish.ToString("0.00")) + "\"/>\n")));
                        }
                    }
                    catch
                    {
                    }
                    index++;
                }
                writer.WriteRaw(sbDetails.ToString());
                writer.WriteRaw("</DetailLines>");
                writer.WriteEndElement();
                writer.WriteEndDocument();
                // The writer must be flushed and closed before sb holds the full document.
                writer.Flush();
                writer.Close();
                return sb.ToString();
            }
            catch
            {
            }
            // Reached only when an exception was swallowed.
            return "";
        }
        /// <summary>
        /// Reads the same summary fields as ProcessPT3Summary, but puts them in a HandDetails that
        /// Hand.ToHandDetailsSection copies into handDetailSection, and adds TourneyFinished and
        /// TourneyWinnings HandLines for each place. handDetailSection is marked IsSummary before
        /// parsing, so even an early empty return hands back a section flagged as a summary.
        /// Returns "Parser_Version_2" on success, and an empty string on an unknown game type or
        /// any swallowed exception.
        /// </summary>
        public static string ProcessPT3SummaryVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();
            handDetailSection.IsSummary = true;

            // Header values collect here and are copied into handDetailSection only at the end. An
            // early return leaves the section with nothing but the summary flag.
            HandDetails handDetails = new HandDetails();

            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Hand = Hand.Replace("\r\n", "\n");
                // Unlisted site labels fall back to a default short name, as in the XML version.
                string site = CommonFunctions.GetBetween(Hand, "Site: ", "\n", false).Trim();
                if ((site == "Cereus Network"))
                {
                    handDetails.SiteName = "Absolute";
                }
                else
                {
                    if ((site == "Entraction (B2B)"))
                    {
                        handDetails.SiteName = "Entraction";
                    }
                    else
                    {
                        if ((site == "Everest Poker"))
                        {
                            handDetails.SiteName = "Everest";
                        }
                        else
                        {
                            if ((site == "Full Tilt Poker") || (site == "Full Tilt"))
                            {
                                handDetails.SiteName = "Full Tilt";
                            }
                            else
                            {
                                if ((site == "OnGame Network / PokerRoom"))
                                {
                                    handDetails.SiteName = "On Game";
                                }
                                else
                                {
                                    if ((site == "PacificPoker"))
                                    {
                                        handDetails.SiteName = "Pacific";
                                    }
                                    else
                                    {
                                        if ((site == "Party Poker"))
                                        {
                                            handDetails.SiteName = "Party";
                                        }
                                        else
                                        {
                                            if ((site == "PokerStars"))
                                            {
                                                handDetails.SiteName = "Poker Stars";
                                            }
                                            else
                                            {
                                                if ((site == "MicroGaming (Prima)"))
                                                {
                                                    handDetails.SiteName = "Prima";
                                                }
                                                else
                                                {
                                                    //site not handled
                                                    handDetails.SiteName = "Poker Stars";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The three limit types are tested longest name first; anything else returns an
                // empty string.
                string tourneyType = CommonFunctions.GetBetween(Hand, "Tourney Type:", "\n", false);
                if (tourneyType.Contains("No Limit"))
                {
                    handDetails.ThePokerGameType = PokerGameType.NLHoldem;
                }
                else
                {
                    if (tourneyType.Contains("Pot Limit"))
                    {
                        handDetails.ThePokerGameType = PokerGameType.PLHoldem;
                    }
                    else
                    {
                        if (tourneyType.Contains("Limit"))
                        {
                            handDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
                // Texas Holdem is assumed for every summary.
                handDetails.ThePokerGame = PokerGame.TexasHoldem;
                DateTime dtStartDate;
                DateTime dtEndDate;
                string tourneyStart = CommonFunctions.GetBetween(Hand, "Started: ", "\n", false);
                dtStartDate = GetStartDateFromPT3String(tourneyStart);
                string tourneyEnd = CommonFunctions.GetBetween(Hand, "Finished: ", "\n", false);
                dtEndDate = GetStartDateFromPT3String(tourneyStart);
                // Only the start time is kept in HandDate.
                handDetails.HandDate = dtStartDate;
                handDetails.IsRealMoney = true;
                handDetails.IsTourney = true;
                decimal buyin = 0;
                decimal fee = 0;
                string buyinString = CommonFunctions.GetBetween(Hand, "Buyin: ", "\n", false).Replace("$", "");
                decimal.TryParse(buyinString, out buyin);
                string feeString = CommonFunctions.GetBetween(Hand, "Fee: ", "\n", false).Replace("$", "");
                decimal.TryParse(feeString, out fee);
                // A buy-in that is missing or zero becomes 0.01. Both amounts are stored as
                // decimals without rounding.
                if ((buyin == 0))
                {
                    buyin = ((decimal)(0.01));
                }
                handDetails.TourneyBuyin = buyin;
                handDetails.TourneyEntryFee = fee;
                handDetails.TourneyNumber = CommonFunctions.GetBetween(Hand, "Tournament #: ", "\n", false);
                string players = CommonFunctions.GetBetween(Hand, "Players: ", "\n", false);
                // A bad player count throws here and ends in the outer catch with an empty result.
                int playersInTourney = int.Parse(players);
                int tables = 1;
                // The same size-to-tables rule as the XML version: 4 gives 2, up to 10 gives 1, 11
                // to 18 gives 2, and 19 or more gives 3.
                if ((playersInTourney == 4))
                {
                    tables = 2;
                }
                else
                {
                    if ((playersInTourney <= 10))
                    {
                        tables = 1;
                    }
                    else
                    {
                        if ((playersInTourney >= 19))
                        {
                            tables = 3;
                        }
                        else
                        {
                            tables = 2;
                        }
                    }
                }
                handDetails.TourneySize = playersInTourney;
                handDetails.TourneyTables = tables;
                // The speed is fixed at 2 for every summary.
                handDetails.TourneySpeed = 2;
                string[] ts = Hand.Split(new char[] { '\n' });
                int index = 0;
                while ((index < ts.Length))
                {
                    string line = ts[index];
                    try
                    {
                        // A line that fails any parse is skipped by the inner catch, and the loop
                        // goes on.
                        if (line.StartsWith("Place: "))
                        {
                            int place = int.Parse(CommonFunctions.GetBetween(line, "Place: ", ",", false));
                            string name = CommonFunctions.GetBetween(line, "Player: ", ", Won", false);
                            string winAmount = CommonFunctions.GetBetween(line, ", Won: ", ",", false).Replace("$", "");
                            decimal finish = decimal.Parse(winAmount);
                            // The place goes in the amount slot as a decimal, followed by a second
                            // HandLine with the prize as parsed.
                            handLines.Add(new HandLine(name, "TourneyFinished", ((decimal)(place)), ""));
                            handLines.Add(new HandLine(name, "TourneyWinnings", finish, ""));
                        }
                    }
                    catch
                    {
                    }
                    index++;
                }
                int rows = 0;
                // The Hand parameter hides the type name, so the namespace-qualified form is used.
                IxreTro.Hand.ToHandDetailsSection(handDetails, ref handDetailSection, rows);
                return "Parser_Version_2";
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Reads one comma-separated result record, starting at the first ": ", and writes a
        /// summary HandDetails element for one player's tournament result. Fields are taken by
        /// fixed index: 2 number, 3 and 4 buy-in and fee, 5 and 6 start and end, 8 game type code,
        /// 9 site, 10 to 13 speed, tables, size and type, 14 player, 15 and 16 first and last hand,
        /// 17 rank, 19 cash, 20 rebuys and 21 ICM. Money fields are in hundredths. A record that is
        /// too short, lacks ": ", or has a bad buy-in, fee or time throws, and the method returns
        /// an empty string.
        /// </summary>
        public static string ProcessBelteLinExportedTourneyResults(string Hand, string Filename)
        {
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Hand = Hand.Replace("\r\n", "\n");
                // The substring starts at the ": " itself, so the first field begins with it.
                // Without ": ", IndexOf gives -1, Substring throws and the result is empty.
                string[] parts = Hand.Substring(Hand.IndexOf(": ")).Split(new char[] { ',' });
                StringBuilder sb = new StringBuilder();
                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb);
                writer.WriteStartDocument();
                writer.WriteStartElement("HandDetails");
                // The site field is written as the site name without any mapping.
                writer.WriteAttributeString("SiteName", parts[9]);
                writer.WriteAttributeString("IsSummary", "true");
                // Game type code 0, 1 or 2 selects No Limit, Pot Limit or Limit; any other code
                // returns an empty string.
                if ((parts[8] == "0"))
                {
                    writer.WriteAttributeString("PokerGameType", "NLHoldem");
                }
                else
                {
                    if ((parts[8] == "1"))
                    {
                        writer.WriteAttributeString("PokerGameType", "PLHoldem");
                    }
                    else
                    {
                        if ((parts[8] == "2"))
                        {
                            writer.WriteAttributeString("PokerGameType", "LIMHoldem");
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
                // Both times are in month/day/two-digit-year form, read by
                // GetStartDateFromSummaryString. They are joined with "|" in HandDate.
                DateTime dtStartDate = GetStartDateFromSummaryString(parts[5]);
                DateTime dtEndDate = GetStartDateFromSummaryString(parts[6]);
                writer.WriteAttributeString("HandDate", (dtStartDate.ToString("MMM dd,yyyy HH:mm:ss") + ("|" + dtEndDate.ToString("MMM dd,yyyy HH:mm:ss"))));
                writer.WriteAttributeString("RealMoney", "true");
                writer.WriteAttributeString("IsTourney", "true");
                int directPrize = 0;
                int.TryParse(parts[20], out directPrize);
                // Buy-in and fee are divided by 100 and written with two decimals, so "1000" gives
                // "10.00". decimal.Parse throws on non-numeric text.
                writer.WriteAttributeString("TourneyBuyin", ((decimal.Parse(parts[3]) / 100).ToString("0.00")));
                writer.WriteAttributeString("TourneyEntryFee", ((decimal.Parse(parts[4]) / 100).ToString("0.00")));
                writer.WriteAttributeString("TourneyNumber", parts[2]);
                // Size, tables, speed and type are written as raw field text without being checked
                // as numbers.
                writer.WriteAttributeString("TourneySize", parts[12]);
                writer.WriteAttributeString("TourneyTables", parts[11]);
                writer.WriteAttributeString("TourneySpeed", parts[10]);
                writer.WriteAttributeString("TourneyType", parts[13]);
                writer.WriteRaw("\n<DetailLines>\n");
                StringBuilder sbDetailLines = new StringBuilder();
                int rank = 0;
                int cash = 0;
                int rebuyPrice = 0;
                int icm = 0;
                // TryParse leaves 0 for blank or bad fields, so a missing cash, rebuy or ICM value
                // just omits that line and a bad rank is written as 0.
                int.TryParse(parts[17], out rank);
                int.TryParse(parts[19], out cash);
                int.TryParse(parts[20], out rebuyPrice);
                int.TryParse(parts[21], out icm);
                string playerName = parts[14];
                // The first and last hand times are reformatted to the same text form as HandDate.
                string firstHand = GetStartDateFromSummaryString(parts[15]).ToString("MMM dd,yyyy HH:mm:ss");
                string lastHand = GetStartDateFromSummaryString(parts[16]).ToString("MMM dd,yyyy HH:mm:ss");
                // The finish line carries the rank plus FirstHand and LastHand attributes.
                sbDetailLines.Append((((((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"TourneyFinished\" Amount=\"" + rank) + "\" FirstHand=\"" + firstHand) + "\" LastHand=\"" + lastHand) + "\" />\n")))));
                if ((cash > 0))
                {
                    // The cash amount is divided by 100 as a double, then converted to decimal, so
                    // 4550 gives "45.50".
                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"TourneyWinnings\" Amount=\"" + Convert.ToDecimal((cash / 100d)).ToString("0.00")) + "\"/>\n")));
                }
                if ((icm > 0))
                {
                    // The ICM amount follows the same hundredths rule, and its line appears only
                    // when it is above zero.
                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"TourneyICMWinnings\" Amount=\"" + Convert.ToDecimal((icm / 100d)).ToString("0.00")) + "\"/>\n")));
                }
                if ((rebuyPrice > 0))
                {
                    // Rebuys are read from field 20 and written only when positive; 300 gives
                    // "3.00".
                    sbDetailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(playerName)) + "\" Action=\"TourneyRebuys\" Amount=\"" + Convert.ToDecimal((rebuyPrice / 100d)).ToString("0.00")) + "\"/>\n")));
                }
                writer.WriteRaw(sbDetailLines.ToString());
                writer.WriteRaw("</DetailLines>");
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                writer.Close();
                return sb.ToString();
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Same field layout as ProcessBelteLinExportedTourneyResults. The results go into
        /// handLines and handDetailSection instead of XML.
        /// </summary>
        public static string ProcessBelteLinExportedTourneyResultsVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // Both out values are created before the try so they exist on every return path, and
            // the section is flagged as a summary from the start.
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();
            handDetailSection.IsSummary = true;

            HandDetails handDetails = new HandDetails();

            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Hand = Hand.Replace("\r\n", "\n");
                // Same slicing as the XML method; a missing ": " or a short record throws into the
                // catch below.
                string[] parts = Hand.Substring(Hand.IndexOf(": ")).Split(new char[] { ',' });
                handDetails.SiteName = parts[9];
                // Codes 0, 1 and 2 give the three game types; any other code returns an empty
                // string.
                if ((parts[8] == "0"))
                {
                    handDetails.ThePokerGameType = PokerGameType.NLHoldem;
                }
                else
                {
                    if ((parts[8] == "1"))
                    {
                        handDetails.ThePokerGameType = PokerGameType.PLHoldem;
                    }
                    else
                    {
                        if ((parts[8] == "2"))
                        {
                            handDetails.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
                DateTime dtStartDate = GetStartDateFromSummaryString(parts[5]);
                DateTime dtEndDate = GetStartDateFromSummaryString(parts[6]);
                // Only the start time is kept as HandDate.
                handDetails.HandDate = dtStartDate;
                handDetails.IsRealMoney = true;
                handDetails.IsTourney = true;
                int directPrize = 0;
                int.TryParse(parts[20], out directPrize);
                // Buy-in and fee are stored as hundredths divided by 100 without rounding, so 250
                // gives 2.5.
                handDetails.TourneyBuyin = (decimal.Parse(parts[3]) / 100);
                handDetails.TourneyEntryFee = (decimal.Parse(parts[4]) / 100);
                handDetails.TourneyNumber = parts[2];
                // Unlike the XML method, size, tables and speed go through int.Parse, so
                // non-numeric text there throws and the result is empty.
                handDetails.TourneySize = int.Parse(parts[12]);
                handDetails.TourneyTables = int.Parse(parts[11]);
                handDetails.TourneySpeed = int.Parse(parts[10]);
                handDetails.TourneyType = parts[13];
                int rank = 0;
                int cash = 0;
                int rebuyPrice = 0;
                int icm = 0;
                int.TryParse(parts[17], out rank);
                int.TryParse(parts[19], out cash);
                int.TryParse(parts[20], out rebuyPrice);
                int.TryParse(parts[21], out icm);
                string playerName = parts[14];
                string firstHand = GetStartDateFromSummaryString(parts[15]).ToString("MMM dd,yyyy HH:mm:ss");
                string lastHand = GetStartDateFromSummaryString(parts[16]).ToString("MMM dd,yyyy HH:mm:ss");
                // The first-hand time string goes in the text slot of the TourneyFinished
                // HandLine, with the rank in the amount slot.
                handLines.Add(new HandLine(playerName, "TourneyFinished", ((decimal)(rank)), firstHand));
                if ((cash > 0))
                {
                    // Cash, ICM and rebuy lines are added only for positive values, each divided
                    // by 100.
                    handLines.Add(new HandLine(playerName, "TourneyWinnings", Convert.ToDecimal((cash / 100d)), ""));
                }
                if ((icm > 0))
                {
                    handLines.Add(new HandLine(playerName, "TourneyICMWinnings", Convert.ToDecimal((icm / 100d)), ""));
                }
                if ((rebuyPrice > 0))
                {
                    handLines.Add(new HandLine(playerName, "TourneyRebuys", Convert.ToDecimal((rebuyPrice / 100d)), ""));
                }
                int rows = 0;
                // The header copy happens only after every field parsed, so any failure above
                // leaves the section with just its summary flag.
                IxreTro.Hand.ToHandDetailsSection(handDetails, ref handDetailSection, rows);
                return "Parser_Version_2";
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Gives back the part of the largest street total that nobody matched. It finds the first
        /// player with the highest street total and counts how many players share that figure. Only
        /// when one player is alone at the top is that player's total cut to the second-highest
        /// figure, with a Returned line for the difference. With A at 10, B at 4 and C at 0, A is
        /// cut to 4 and 6 is returned; with A and B both at 10 nothing changes.
        /// </summary>
        private static void ReturnUncalledBets(Dictionary<string, decimal> playerPutInThisStreet, StringBuilder detailLines)
        {
            // The search starts from zero with an empty name and uses strictly greater, so among
            // equal leaders the first one enumerated is kept.
            KeyValuePair<string, decimal> highestAmountPutInThisStreet = new KeyValuePair<string, decimal>("", 0);
            decimal secondHighestAmountPutInThisStreet = 0;
            foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
            {
                if ((entry.Value > highestAmountPutInThisStreet.Value))
                {
                    highestAmountPutInThisStreet = entry;
                }
            }
            // The tie count decides whether anything is returned: two or more players level at the
            // top means the bet was matched.
            int count = 0;
            foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
            {
                if ((entry.Value == highestAmountPutInThisStreet.Value))
                {
                    count = (count + 1);
                }
            }
            // The totals ordered from high to low; with a single leader the second element holds
            // the runner-up's amount.
            Dictionary<string, decimal> sortedDictionary = playerPutInThisStreet.OrderByDescending(entry => entry.Value).ToDictionary(pair => pair.Key, pair => pair.Value);
            if ((count == 1))
            {
                secondHighestAmountPutInThisStreet = sortedDictionary.ElementAt(1).Value;
                // The keys are copied to a list so the dictionary can be written inside the loop
                // without disturbing the enumeration.
                foreach (string key in playerPutInThisStreet.Keys.ToList())
                {
                    if ((key == highestAmountPutInThisStreet.Key))
                    {
                        decimal diff = (playerPutInThisStreet[key] - secondHighestAmountPutInThisStreet);
                        playerPutInThisStreet[key] = (playerPutInThisStreet[key] - diff);
                        // The returned amount is written with the current culture's number format,
                        // which the callers set to en-US.
                        detailLines.Append((((("<DetailLine PlayerName=\"" + EscapeAttribute(key.ToString())) + "\" Action=\"Returned\" Amount=\"" + diff.ToString()) + "\"/>\n")));
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same return rule as ReturnUncalledBets, but records the returned difference
        /// as a HandLine instead of XML text. With totals of 12 and 5, the leader gets 7 back and
        /// is left at 5.
        /// </summary>
        private static void ReturnUncalledBetsVersion2(Dictionary<string, decimal> playerPutInThisStreet, List<HandLine> handLines)
        {
            KeyValuePair<string, decimal> highestAmountPutInThisStreet = new KeyValuePair<string, decimal>("", 0);
            decimal secondHighestAmountPutInThisStreet = 0;
            foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
            {
                if ((entry.Value > highestAmountPutInThisStreet.Value))
                {
                    highestAmountPutInThisStreet = entry;
                }
            }
            int count = 0;
            foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
            {
                if ((entry.Value == highestAmountPutInThisStreet.Value))
                {
                    count = (count + 1);
                }
            }
            Dictionary<string, decimal> sortedDictionary = playerPutInThisStreet.OrderByDescending(entry => entry.Value).ToDictionary(pair => pair.Key, pair => pair.Value);
            // Only a lone leader triggers a return; a tie at the top leaves the totals as they
            // are.
            if ((count == 1))
            {
                secondHighestAmountPutInThisStreet = sortedDictionary.ElementAt(1).Value;
                foreach (string key in playerPutInThisStreet.Keys.ToList())
                {
                    if ((key == highestAmountPutInThisStreet.Key))
                    {
                        decimal diff = (playerPutInThisStreet[key] - secondHighestAmountPutInThisStreet);
                        playerPutInThisStreet[key] = (playerPutInThisStreet[key] - diff);
                        handLines.Add(new HandLine(key, "Returned", diff, ""));
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Sets every street total to zero and keeps each player's key, so the next street's lines
        /// can add to existing entries without KeyNotFoundException. The keys are copied first
        /// because assigning through the indexer while enumerating the dictionary can invalidate
        /// the enumerator.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            List<string> playerNames = new List<string>();
            foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
            {
                playerNames.Add(entry.Key);
            }
            int count = 0;
            while ((count < playerNames.Count))
            {
                playerPutInThisStreet[playerNames[count]] = 0;
                count = (count + 1);
            }
        }
        /// <summary>
        /// Makes text usable inside a double-quoted XML attribute built by hand, and turns null
        /// into an empty string. "&amp;" is replaced first so the entities added after it are not
        /// escaped again. For example a"b&lt;c&amp;d becomes a&amp;quot;b&amp;lt;c&amp;amp;d.
        /// </summary>
        private static string EscapeAttribute(string value)
        {
            if (value == null)
            {
                return "";
            }
            return value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
        }
        /// <summary>
        /// Parses "year/month/day hour:minute:second" by splitting first on spaces, then on "/" and
        /// ":". One leading zero is removed from month, day and each time field before int.Parse,
        /// so a month of "07" becomes 7 and a minute of "00" becomes 0. Text with no space or too
        /// few parts throws IndexOutOfRangeException, and out-of-range values make the DateTime
        /// constructor throw.
        /// </summary>
        private static DateTime GetStartDateFromPT3String(string DateString)
        {
            string[] their = DateString.Split(new char[] { ' ' });
            string[] date = their[0].Split(new char[] { '/' });
            if (date[1].StartsWith("0"))
            {
                date[1] = date[1].Substring(1);
            }
            if (date[2].StartsWith("0"))
            {
                date[2] = date[2].Substring(1);
            }
            string[] time = their[1].Split(new char[] { ':' });
            if (time[0].StartsWith("0"))
            {
                time[0] = time[0].Substring(1);
            }
            if (time[1].StartsWith("0"))
            {
                time[1] = time[1].Substring(1);
            }
            if (time[2].StartsWith("0"))
            {
                time[2] = time[2].Substring(1);
            }
            return new System.DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]));
        }
        /// <summary>
        /// Parses "month/day/two-digit-year hour:minute:second". The year field n becomes 2000 + n,
        /// so a year field of 7 and one of 07 give the same year. Too few parts throw
        /// IndexOutOfRangeException, and a non-numeric field makes int.Parse throw.
        /// </summary>
        private static DateTime GetStartDateFromSummaryString(string DateString)
        {
            string[] their = DateString.Split(new char[] { ' ' });
            string[] date = their[0].Split(new char[] { '/' });
            string[] time = their[1].Split(new char[] { ':' });
            return new System.DateTime((2000 + int.Parse(date[2])), int.Parse(date[0]), int.Parse(date[1]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]));
        }
    }
}
