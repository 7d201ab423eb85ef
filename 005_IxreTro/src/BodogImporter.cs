/*
 * Turns the text of one poker hand history into a structured record, either as an XML document
 * string (ProcessHand) or as a list of HandLine objects plus a HandDetailSection
 * (ProcessHandVersion2). Both parsers normalise line breaks, split the hand into non-empty lines
 * and walk them once through an if/else chain in which the first matching text pattern decides the
 * action. Dictionaries keyed by player name track money put in on the current street and over the
 * whole hand, starting stacks, and money taken back from the pot. These drive raise sizing and
 * all-in classification and, for tournaments, the inferred ante, size estimate, finishing places
 * and estimated winnings. Short hands, flagged hands and caught failures yield "", and an
 * unrecognised game yields "INVALID_GAME".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Threading;
using System.Globalization;

namespace IxreTro
{
    /// <summary>
    /// Holds only static members: a few site constants and two parsers. The parsers share the four
    /// private helpers but keep all parse state in locals, so each call is independent apart from
    /// the thread culture it sets.
    /// </summary>
    public class BodogImporter
    {
        /// <summary>
        /// Fixed site name. Both parsers assign the same literal to HandDetails.SiteName directly
        /// rather than reading this property, so a change here does not reach their output.
        /// </summary>
        public static string SiteName
        {
            get
            {
                return "Bodog";
            }
        }
        public static int SiteID
        {
            get
            {
                return 7;
            }
        }
        public static string SiteShortName
        {
            get
            {
                return "BDG";
            }
        }
        /// <summary>
        /// Prefix of the header line that starts a hand. Both parsers test each trimmed line
        /// against the same literal with StartsWith to find the game number and the type line that
        /// follows it, so the two must stay in step.
        /// </summary>
        public static string HandSplitText
        {
            get
            {                
                return "Bodog History for Hand #";
            }
        }

        /// <summary>
        /// Returns "\n" whatever text is passed in. This matches the input because both parsers
        /// first replace every "\r\n" with "\n" before calling it.
        /// </summary>
        private static string GetLineBreak(string TheHand)
        {
            string lineBreak = "\n";
            return lineBreak;
        }

        /// <summary>
        /// Reads the game number from the raw hand text by taking what follows "Hand #" through
        /// CommonFunctions.GetBetweenStoppingAtLineBreak, without splitting the hand into lines
        /// first.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            return CommonFunctions.GetBetweenStoppingAtLineBreak(Hand, "Hand #", "", false);
        }

        /// <summary>
        /// Builds the XML string for one hand. Lines are processed strictly in order, so a player's
        /// seat line must come before any of that player's calls, raises, bets, all-ins or antes:
        /// those branches index the per-player dictionaries without a guard, and an unknown name
        /// makes the indexer throw out of the method. Returns "" when the hand has five or fewer
        /// non-empty lines, is flagged as an error, or the XML write fails, and "INVALID_GAME" when
        /// the line after the header names no supported game.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            // The culture also governs decimal.ToString when amounts are written into detail lines
            // and attributes, so output uses "." as the decimal separator. The setting stays on
            // the calling thread after the method returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US"); //For European cultures to parse amounts in this format

            StringBuilder outString = new StringBuilder();

            // Collects the header-level facts. IsError can be set anywhere in the loop, but it is
            // only acted on after the loop and the tournament post-processing have run.
            HandDetails thisHandDets = new HandDetails();
            thisHandDets.SiteName = "Bodog";
            // Stays false until the pocket-dealing line and is never reset. It therefore only
            // separates all-ins made while blinds are being posted from all-ins in any later
            // betting round.
            bool preFlop = false;
            // Together with bbPosted, marks that the first small or big blind has been seen, so
            // later blinds of the same kind are written as dead or plain posted money.
            bool blindPosted = false;
            bool bbPosted = false;
            // Keyed by seat number. A repeated seat number makes Add throw; the seat branch's
            // catch swallows it, and that player never enters the name-keyed dictionaries.
            Dictionary<int, PlayerSeat> playerStacks = new Dictionary<int,PlayerSeat>();
            // Money each player has put in on the current betting round. It is cleared when the
            // flop, turn and river are dealt, and it is used to turn "raises to" totals into
            // increments and to classify all-ins.
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            // Money each player has put in over the whole hand, including antes and dead blinds.
            // Its key count is the player count for MaxTableSeats and the ante split, and it feeds
            // GetCalculatedFinishes.
            Dictionary<string, decimal> playerPutInThisHand = new Dictionary<string, decimal>();
            // Stack from each seat line. It is used to spot an all-in small blind in cash games
            // and to compute tournament finishes.
            Dictionary<string, decimal> startingStacks = new Dictionary<string, decimal>();
            // Sums both uncalled returns and pot wins per player, i.e. everything a player takes
            // back from the pot. Tournament ante inference compares its total with the money put
            // in.
            Dictionary<string, decimal> returnedAmount = new Dictionary<string, decimal>();
            // Sum of all seat stacks, used only for the tournament size estimate.
            decimal totalStacks = 0;
            Hand = Hand.Replace("\r\n", "\n");// The '\r\n' causes some minor issues e.g. above the potential difference caused by having a last element with a 0 length array.
            string lineBreak = GetLineBreak(Hand);
            string handToProcess = Hand;

            // RemoveEmptyEntries drops blank lines, so "the next line" in the look-aheads below
            // means the next non-empty line. Look-ahead lines are used untrimmed, while the
            // current line is trimmed.
            string[] handLines = handToProcess.Split(new string[] { lineBreak }, StringSplitOptions.RemoveEmptyEntries);
            // A hand with five or fewer non-empty lines returns "" without setting IsError.
            if (handLines.Length <= 5)
                return "";


            //Check for a valid format
            //Loop through the lines
            for (int loop = 0; loop < handLines.Length; loop++)
            {
                // Each line is tested against the branches in order and only the first match acts,
                // so a line that fits two patterns is handled by the earlier branch. Lines
                // matching no branch produce nothing.
                string thisLine = handLines[loop].Trim();
                // On the button line, the number after "Seat #" sets ButtonSeat, and the quoted
                // text after "Table '" goes through CommonFunctions.FixTableName. The int.Parse
                // has no surrounding try, so a non-numeric seat makes the exception leave the
                // method.
                if (thisLine.EndsWith(" is the button"))
                {
                    //This line could differ depending on the quality of the import format
                    //Do this before the 'Bodog History' heading because in some cases it's not there
                    thisHandDets.ButtonSeat = int.Parse(CommonFunctions.GetBetween(thisLine, "Seat #", " is the button", true));
                    thisHandDets.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(thisLine, "Table '", "' ", false));
                }
                else if (thisLine.StartsWith("Bodog History for Hand #"))
                {
                    thisHandDets.GameNumber = CommonFunctions.GetBetween(thisLine, "Hand #", "", false);
                    try
                    {
                        string typeLine = "";
                        // When the header is the last line, the type line stays empty, no game
                        // pattern matches, and the method returns "INVALID_GAME".
                        if (loop + 1 < handLines.Length)
                            typeLine = handLines[loop + 1];

                        // Order matters. The loose test for "Hold'em" together with "No Limit"
                        // catches any no-limit wording first, and pot-limit strings are tried
                        // before plain "Limit" ones. "Hold'em Pot Limit" does not contain "Hold'em
                        // Limit", so it never falls into the limit branch. PokerGameType carries
                        // only the betting structure and is reused for Omaha below.
                        if (typeLine.Contains("Hold'em NL") || typeLine.Contains("Hold'em No Limit") || typeLine.Contains("Hold'em Tournament No Limit") || typeLine.Contains("Hold'em  No Limit") || (typeLine.Contains("Hold'em") && typeLine.Contains("No Limit")))
                        {
                            thisHandDets.ThePokerGame = PokerGame.TexasHoldem;
                            thisHandDets.ThePokerGameType = PokerGameType.NLHoldem;
                        }
                        else if (typeLine.Contains("Hold'em PL") || typeLine.Contains("Hold'em Pot Limit") || typeLine.Contains("Hold'em Tournament Pot Limit") || typeLine.Contains("Hold'em  Pot Limit"))
                        {
                            thisHandDets.ThePokerGame = PokerGame.TexasHoldem;
                            thisHandDets.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (typeLine.Contains("Hold'em Limit") || typeLine.Contains("Hold'em Tournament Limit") || typeLine.Contains("Hold'em  Limit"))
                        {
                            thisHandDets.ThePokerGame = PokerGame.TexasHoldem;
                            thisHandDets.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else if (typeLine.Replace("H/L", "").Contains("Omaha NL") || typeLine.Replace("H/L", "").Contains("Omaha No Limit") || typeLine.Replace("H/L", "").Contains("Omaha Tournament No Limit") || typeLine.Replace("H/L", "").Contains("Omaha  No Limit") || (typeLine.Replace("H/L", "").Contains("Omaha") && typeLine.Contains("No Limit")))
                        {
                            thisHandDets.ThePokerGame = PokerGame.Omaha;
                            thisHandDets.ThePokerGameType = PokerGameType.NLHoldem;
                        }
                        else if (typeLine.Replace("H/L", "").Contains("Omaha PL") || typeLine.Replace("H/L", "").Contains("Omaha Pot Limit") || typeLine.Replace("H/L", "").Contains("Omaha Tournament Pot Limit") || typeLine.Replace("H/L", "").Contains("Omaha  Pot Limit"))
                        {
                            thisHandDets.ThePokerGame = PokerGame.Omaha;
                            thisHandDets.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (typeLine.Replace("H/L", "").Contains("Omaha Limit") || typeLine.Replace("H/L", "").Contains("Omaha Tournament Limit") || typeLine.Replace("H/L", "").Contains("Omaha  Limit"))
                        {
                            thisHandDets.ThePokerGame = PokerGame.Omaha;
                            thisHandDets.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else
                            return "INVALID_GAME";

                        // Any type line containing "H/L" switches the game to OmahaHiLo after the
                        // structure is chosen, keeping that structure.
                        if (typeLine.Contains("H/L"))
                            thisHandDets.ThePokerGame = PokerGame.OmahaHiLo;

                        string dtStr = "";
                        // The date text follows " - ". A format GetStartDateFromBodogString cannot
                        // read throws, and the catch below turns that into IsError.
                        dtStr = CommonFunctions.GetBetween(typeLine, " - ", "", true);
                        thisHandDets.HandDate = GetStartDateFromBodogString(dtStr);
                        // Every hand parsed here is marked as real money.
                        thisHandDets.IsRealMoney = true;

                        // The spaces around the word keep it from matching inside a longer word.
                        if (typeLine.Contains(" Tournament "))
                        {
                            thisHandDets.IsTourney = true;
                            try
                            {
                                // The buy-in sits between " ($" and "+", and the fee between "+$"
                                // and ")". A type line holding "($10+$1)" gives 10 and 1. Each
                                // parse has its own empty catch, so an unreadable value just
                                // leaves the default.
                                thisHandDets.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(typeLine, " ($", "+", true));
                            }
                            catch { }
                            try
                            {
                                thisHandDets.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(typeLine, "+$", ")", true));
                            }
                            catch { }
                            // Tournament defaults. TourneyTables may be raised after the loop from
                            // the size estimate.
                            thisHandDets.TourneyTables = 1;
                            thisHandDets.TourneySpeed = 2;
                            
                            // Two lines after the header, i.e. the line after the type line, may
                            // carry an "ID " tournament number. Because that line is not trimmed,
                            // a leading space stops the match.
                            string nextLine = "";
                            if (loop + 2 < handLines.Length)
                                nextLine = handLines[loop + 2];

                            if (nextLine.StartsWith("ID "))
                            {
                                thisHandDets.TourneyNumber = CommonFunctions.GetBetween(nextLine, "ID ", "", true);
                            }
                            else
                            {
                                //The tourney number is in the original filename
                                //e.g. PartyPoker_Non-Turbo_71034015109233056_141_182414680-hand_2.txt
                                string tNo = "";
                                // The filename fragment between "_" and "." is accepted only when
                                // it is non-empty and every character is a digit. Otherwise the
                                // number is the hand date as yyyyMMdd followed by the word after
                                // "Tournament " in the type line.
                                bool numberOkay = false;
                                //Find the underscore before the original id
                                if (Filename.Contains("_") && Filename.Contains("."))
                                    tNo = CommonFunctions.GetBetween(Filename, "_", ".", true);
                                if (tNo != "")
                                {
                                    numberOkay = true;
                                    foreach (char c in tNo)
                                    {
                                        if (!Char.IsDigit(c))
                                        {
                                            numberOkay = false;
                                            break;
                                        }
                                    }
                                }
                                if (numberOkay)
                                    thisHandDets.TourneyNumber = tNo;
                                else
                                    thisHandDets.TourneyNumber = thisHandDets.HandDate.ToString("yyyyMMdd") + CommonFunctions.GetBetween(typeLine, "Tournament ", " ", true);
                            }
                            
                        }
                        else
                        {
                            // Cash games take stakes from the first "(small/big)" pair with "$"
                            // removed. Limit games halve both, so "($2/$4)" gives 1 and 2, while
                            // other structures keep 2 and 4. A pair without "/" makes the second
                            // index out of range, which the catch turns into IsError. Tournaments
                            // skip this and get their blinds from the post lines.
                            if (thisHandDets.ThePokerGameType == PokerGameType.LIMHoldem)
                            {
                                string blinds = CommonFunctions.GetBetween(typeLine, "(", ")", false).Replace("$", "");
                                thisHandDets.SmallBlindAmount = decimal.Parse(blinds.Split('/')[0]) / 2;
                                thisHandDets.BigBlindAmount = decimal.Parse(blinds.Split('/')[1]) / 2;
                            }
                            else
                            {
                                string blinds = CommonFunctions.GetBetween(typeLine, "(", ")", false).Replace("$", "");
                                thisHandDets.SmallBlindAmount = decimal.Parse(blinds.Split('/')[0]);
                                thisHandDets.BigBlindAmount = decimal.Parse(blinds.Split('/')[1]);
                            }
                        }

                        // Skipping the type line keeps its text away from the branches below. The
                        // skip happens only on success, so after an exception the type line is
                        // examined as an ordinary line.
                        loop++;//After processing the typeline, move the loop forward an extra one
                    }
                    catch
                    {
                        // Parsing continues after the flag so the loop finishes, but the method
                        // returns "" once the loop and the tournament steps are done.
                        thisHandDets.IsError = true;
                    }
                }
                else if (thisLine == "--- DEALING POCKETS")
                {
                    preFlop = true;
                    outString.Append("<DetailLine Action=\"DealingDownCards\" />" + "\n");

                    string nextLine = "";
                    if (loop + 1 < handLines.Length)
                        nextLine = handLines[loop + 1];

                    //Player One is dealt [ 8d 8h ]
                    if (nextLine.Contains("is dealt "))
                    {
                        string playerName = nextLine.Substring(0, nextLine.IndexOf(" is dealt "));
                        string cards = CommonFunctions.GetBetween(nextLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                        outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" " + "Action=\"HeroCards\" Cards=\"" + EscapeAttributeValue(cards) + "\" />" + "\n");
                        loop++;
                    }
                    //Player2 dealt [ 7♠, J♠ ]
                    else if (nextLine.Contains(" dealt [") && nextLine.Contains("]"))
                    {
                        string playerName = nextLine.Substring(0, nextLine.IndexOf(" dealt "));
                        string cards = CommonFunctions.GetBetween(nextLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                        outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" " + "Action=\"HeroCards\" Cards=\"" + EscapeAttributeValue(cards) + "\" />" + "\n");
                        loop++;
                    }
                    else
                        continue;
                }
                else if (thisLine.StartsWith("Seat ") && thisLine.Contains(": ") && thisLine.Contains(" ("))
                {
                    try
                    {
                        string playerName = CommonFunctions.GetBetween(thisLine, ": ", " (", false);
                        int seatNo = int.Parse(CommonFunctions.GetBetween(thisLine, "Seat ", ":", false));
                        // The stack inside the parentheses loses its "$". decimal.Parse with its
                        // default number style also accepts a thousands separator, so "$1,500"
                        // gives 1500.
                        decimal stackSize = decimal.Parse(CommonFunctions.GetBetween(thisLine, "(", ")", true).Replace("$", ""));

                        // A zero or negative stack for a player who posts, calls, raises or folds
                        // anywhere in the hand text is replaced by 100 big blinds, e.g. 200 when
                        // the big blind is 2.
                        if (stackSize <= 0 && (Hand.Contains(playerName + ": posts") || Hand.Contains(playerName + ": calls") || Hand.Contains(playerName + ": raises") || Hand.Contains(playerName + ": folds")))
                        {
                            //This would happen when Hero is a spectator but still has all the action so shows seat #2 as having 0 stack for no reason
                            stackSize = thisHandDets.BigBlindAmount * 100;
                        }

                        // The Seat line is appended before the dictionaries are filled. If a
                        // repeated seat or name makes an Add throw, the line stays in the output
                        // while the player is missing from the dictionaries after the failing Add.
                        outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Seat\" SeatNumber=\"" + seatNo + "\" StackSize=\"" + stackSize + "\"/>" + "\n");

                        PlayerSeat playerSeatDets = new PlayerSeat();
                        playerSeatDets.PlayerName = playerName;
                        playerSeatDets.StackSize = stackSize;
                        playerSeatDets.SeatNumber = seatNo;
                        playerStacks.Add(seatNo, playerSeatDets);
                        startingStacks.Add(playerName, playerSeatDets.StackSize);
                        playerPutInThisHand.Add(playerName, 0);
                        playerPutInThisStreet.Add(playerName, 0);
                        totalStacks += stackSize;
                    }
                    catch { }
                }
                else if (thisLine.StartsWith("--- DEALING FLOP "))
                {
                    // Each new board round restarts street contributions at zero, so "raises to"
                    // amounts and all-in checks compare only money from the current round.
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    // Flop cards lose spaces and commas, while the turn and river below pass the
                    // bracket text from GetBetween on unchanged.
                    string cards = CommonFunctions.GetBetween(thisLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    outString.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + EscapeAttributeValue(cards) + "\" />" + "\n");
                }
                else if (thisLine.StartsWith("--- DEALING TURN "))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string cards = CommonFunctions.GetBetween(thisLine, "[", "]", true);//"[ 4h ]"
                    outString.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeAttributeValue(cards) + "\" />" + "\n");
                }
                else if (thisLine.StartsWith("--- DEALING RIVER "))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string cards = CommonFunctions.GetBetween(thisLine, "[", "]", true);//"[ 9h ]"
                    outString.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeAttributeValue(cards) + "\" />" + "\n");
                }
                else if (thisLine.EndsWith(": folds"))
                {
                    // The name is everything before ": folds"; folds carry no amount.
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": folds"));
                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Folds\" />" + "\n");
                }
                else if (thisLine.Contains(": calls "))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": calls "));
                    // The amount follows ": calls ", with "$" and comma-space removed. The player
                    // must already be seated or the dictionary indexer throws out of the method,
                    // since this branch has no try.
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": calls ", "", true).Replace("$", "").Replace(", ", ""));
                    playerPutInThisStreet[playerName] += amt;
                    playerPutInThisHand[playerName] += amt;
                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Calls\" Amount=\"" + amt + "\"/>" + "\n");
                }
                else if (thisLine.EndsWith(": checks"))
                {
                    // Checks carry no amount and change no totals.
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": checks"));
                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Checks\"/>" + "\n");
                }
                else if (thisLine.Contains(": raises "))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": raises "));

                    // Raise lines give the new street total after " to ", so the increment is that
                    // total minus what the player already has in this street. With a posted big
                    // blind of 2, "raises to 6" records 4 and leaves the street total at 6. The
                    // emitted Amount is the increment, not the total.
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, " to ", "", true).Replace("$", "").Replace(", ", "")) - playerPutInThisStreet[playerName];
                    playerPutInThisStreet[playerName] += amt;
                    playerPutInThisHand[playerName] += amt;

                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Raises\" Amount=\"" + amt + "\"/>" + "\n");
                }
                else if (thisLine.Contains(": bets "))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": bets "));
                    // Bet amounts are recorded as given, since the player has nothing in yet on
                    // that street.
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": bets ", "", false).Replace("$", "").Replace(", ", ""));
                    playerPutInThisStreet[playerName] += amt;
                    playerPutInThisHand[playerName] += amt;
                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Bets\" Amount=\"" + amt + "\"/>" + "\n");
                }
                else if (thisLine.Contains(": goes all in "))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": goes all in "));
                    // The amount after ": goes all in " is treated as new money and is added to
                    // the player's totals unchanged.
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": goes all in ", "", true).Replace("$", "").Replace(", ", ""));

                    // After the pocket header, the all-in is compared with the highest street
                    // contribution of any player, the player included. None means a bet; a highest
                    // contribution at least the player's own plus the all-in means a call;
                    // anything else is a raise. With a highest of 6 and the player at 2, all in
                    // for 3 is a call (6 ≥ 5), and all in for 10 is a raise.
                    if (preFlop)
                    {
                        decimal prevBet = 0;
                        foreach(KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                        {
                            if (kvp.Value > prevBet) prevBet = kvp.Value;
                        }

                        if (prevBet == 0)
                            //It's a bet
                            outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Bets\" Amount=\"" + amt + "\"/>" + "\n");
                        else if (prevBet >= amt + playerPutInThisStreet[playerName])
                            //It's a call. Note: this would also work with the preflop SB posting all-in, but I doubt that happens much!
                            outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Calls\" Amount=\"" + amt + "\"/>" + "\n");
                        else
                            //otherwise it's a raise
                            outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Raises\" Amount=\"" + amt + "\"/>" + "\n");
                        
                        playerPutInThisStreet[playerName] += amt;
                        playerPutInThisHand[playerName] += amt;
                    }
                    else
                    {
                        // Before the pocket header only blind posts happen, so an all-in here is
                        // written as PostedSB.
                        playerPutInThisStreet[playerName] += amt;
                        playerPutInThisHand[playerName] += amt;
                        outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"PostedSB\" Amount=\"" + amt + "\"/>" + "\n");
                    }
                }
                else if (thisLine.Contains("is not called, return back to") || thisLine.Contains("is not called, returned back to"))
                {
                    // The player follows " back to ", with a trailing ":" trimmed, and the amount
                    // is the first word of the line. "$4 is not called, returned back to P1" gives
                    // 4 for P1.
                    string playerName = CommonFunctions.GetBetween(thisLine, " back to ", "", true).TrimEnd(':');
                    decimal amt = decimal.Parse(thisLine.Substring(0, thisLine.IndexOf(" ")).Replace("$", ""));
                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Returned\" Amount=\"" + amt + "\"/>" + "\n");

                    // Returns go into returnedAmount alongside wins, with the entry created on
                    // first use.
                    if (!returnedAmount.ContainsKey(playerName)) returnedAmount.Add(playerName, 0);
                    returnedAmount[playerName] += amt;
                }
                else if (thisLine.Contains("uncalled return"))
                {
                    // The name is everything before the last ":", and the amount starts 15
                    // characters after the last "uncalled return", that being the phrase's length.
                    // "P1: uncalled return $10" gives P1 and 10.
                    string playerName = thisLine.Substring(0, thisLine.LastIndexOf(":"));
                    decimal amt = decimal.Parse(thisLine.Substring(thisLine.LastIndexOf("uncalled return") + 15).Replace("$", "").Trim());

                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Returned\" Amount=\"" + amt + "\"/>" + "\n");

                    if (!returnedAmount.ContainsKey(playerName)) returnedAmount.Add(playerName, 0);
                    returnedAmount[playerName] += amt;
                    //Hero: uncalled return :  10:58
                }
                else if (thisLine.Contains(": wins side low pot") || thisLine.Contains(": wins side high pot") || thisLine.Contains(": wins main low pot") || thisLine.Contains(": wins main high pot") || thisLine.Contains(": wins high pot") || thisLine.Contains(": wins low pot") || thisLine.Contains(": wins main pot(") || thisLine.Contains(": wins(") || thisLine.Contains(": wins side pot("))
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(": wins"));
                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, "(", ")", true).Replace("$", "").Replace(", ", "").Replace(",", ""));
                        outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Wins\" Amount=\"" + amt + "\"/>" + "\n");

                        // Each win accumulates with any returns, so a player winning several pots
                        // gets the sum.
                        if (!returnedAmount.ContainsKey(playerName)) returnedAmount.Add(playerName, 0);
                        returnedAmount[playerName] += amt;
                    }
                    catch { }
                }
                else if ((thisLine.Contains(" wins (") || thisLine.Contains(" wins main pot (")) && thisLine.Trim().EndsWith(")"))
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(" wins"));
                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, " (", ")", true).Replace("$", "").Replace(", ", "").Replace(",", ""));
                        outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Wins\" Amount=\"" + amt + "\"/>" + "\n");

                        if (!returnedAmount.ContainsKey(playerName)) returnedAmount.Add(playerName, 0);
                        returnedAmount[playerName] += amt;
                    }
                    catch { }
                }
                else if (thisLine.IndexOf(": shows [") > 0)
                {
                    // IndexOf > 0 above requires a non-empty name before ": shows [". Shown cards
                    // lose spaces and commas like the hole cards.
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": shows ["));
                    string cards = CommonFunctions.GetBetween(thisLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"Shows\" Cards=\"" + EscapeAttributeValue(cards) + "\"/>" + "\n");
                }
                else if (thisLine.IndexOf(": posts ante ") > 0)
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": posts ante "));
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": posts ante ", "", true).Replace("$", "").Replace(", ", ""));
                    // Antes count toward the whole hand but not the street, so they never count
                    // toward matching a bet. This branch has no try, so an unseated name throws
                    // out of the method.
                    playerPutInThisHand[playerName] += amt;
                    outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"PostedAnte\" Amount=\"" + amt + "\"/>" + "\n");
                    // Ante keeps the largest ante posted in the hand.
                    if (amt > thisHandDets.Ante) thisHandDets.Ante = amt;
                }
                else if (thisLine.IndexOf(" + dead small blind ") > 0)
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(": posts the big blind"));
                        // The big blind lies between "big blind" and " + ", and the dead part
                        // follows "small blind ". Only the big blind counts toward the street,
                        // while both count toward the hand: 2 + 1 adds 2 and 3. bbPosted is not
                        // set by this branch.
                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, "big blind", " + ", true).Replace("$", "").Replace(", ", ""));
                        decimal sbAmt = decimal.Parse(CommonFunctions.GetBetween(thisLine, "small blind ", "", true).Replace("$", "").Replace(", ", ""));
                        playerPutInThisStreet[playerName] += amt;
                        playerPutInThisHand[playerName] += amt + sbAmt;
                        outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"PostedBlind\" Amount=\"" + amt + "\"/>" + "\n");
                        outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"PostedDead\" Amount=\"" + sbAmt + "\"/>" + "\n");
                    }
                    catch { }
                }
                else if (thisLine.IndexOf(": posts the small blind ") > 0)
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(": posts the small blind "));
                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, "blind ", "", true).Replace("$", "").Replace(", ", ""));
                        // Cash games take the small blind from this post unless it equals the
                        // poster's starting stack, which is treated as an all-in short post;
                        // tournaments always take it. startingStacks throws for an unseated name,
                        // and the catch then skips the line.
                        if (!thisHandDets.IsTourney && amt != startingStacks[playerName])
                            //If non-tourney and the 'blind' is not all-in then set it
                            thisHandDets.SmallBlindAmount = amt;
                        else if (thisHandDets.IsTourney)
                            //If a tourney, set based on the only time there will be a blind. This means blinds are still set via tourney blinds and 'all in' blinds aren't taken into account.
                            thisHandDets.SmallBlindAmount = amt;

                        // Only the first small blind counts toward the street. Any later one is
                        // written as dead money and adds to the hand total only.
                        if (blindPosted)
                        {
                            //If a blind has already been posted then this is dead money
                            outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"PostedDead\" Amount=\"" + amt + "\"/>" + "\n");
                        }
                        else if (!blindPosted)
                        {
                            outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"PostedSB\" Amount=\"" + amt + "\"/>" + "\n");
                            playerPutInThisStreet[playerName] += amt;
                            blindPosted = true;
                        }
                        playerPutInThisHand[playerName] += amt;

                    }
                    catch { }
                }
                else if (thisLine.IndexOf(": posts the big blind ") > 0)
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(": posts the big blind "));
                        // The all-in suffix is removed so that only the number remains for the
                        // amount parse.
                        thisLine = thisLine.Replace(" and goes all in", "");

                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": posts the big blind ", "", true).Replace("$", "").Replace(", ", ""));

                        // In tournaments the big blind is taken from this post, raised to at least
                        // twice the small blind, and the small blind is then set to half of it.
                        // With a small blind of 50, a post of 60 gives 100 and 50, and a post of
                        // 120 gives 120 and 60. Cash games keep the stakes from the type line.
                        if (thisHandDets.IsTourney)
                        {
                            //Sometimes a big blind makes it all in but for an amount which isn't an official blind level. Which previously made thisHandDets.BigBlindAmount wrong.
                            thisHandDets.BigBlindAmount = amt;
                            if (thisHandDets.SmallBlindAmount * 2 > thisHandDets.BigBlindAmount) thisHandDets.BigBlindAmount = thisHandDets.SmallBlindAmount * 2;
                            if (thisHandDets.BigBlindAmount / 2 != thisHandDets.SmallBlindAmount) thisHandDets.SmallBlindAmount = thisHandDets.BigBlindAmount / 2;
                        }

                        // Every big-blind post counts toward both street and hand; the first is
                        // written as PostedBB and later ones as PostedBlind.
                        playerPutInThisStreet[playerName] += amt;
                        playerPutInThisHand[playerName] += amt;

                        if (bbPosted)
                        {
                            //dead money most likely but don't change bb amt
                            outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"PostedBlind\" Amount=\"" + amt + "\"/>" + "\n");
                        }
                        else if (!bbPosted)
                        {
                            outString.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(playerName) + "\" Action=\"PostedBB\" Amount=\"" + amt + "\"/>" + "\n");
                            bbPosted = true;
                        }

                    }
                    catch { }
                }
                else if (thisLine.StartsWith("NEW HAND") || thisLine.EndsWith("is sitting out") || thisLine.EndsWith(": mucks"))
                {
                    continue;
                }
            }

            // Money collected through wins and returns is compared with money recorded as put in,
            // and any surplus is treated as unrecorded antes.
            if (thisHandDets.IsTourney)
            {
                //How it works is that because the tournament antes don't appear when all-in firstly the pot size won't add up and secondly the amounts won't refund properly if there's an all-in/fold last to act
                //So this bit of code firstly gets some details pertinent to how much each winner won, then in a following block we'll work out if an ante needs assigning and if so, how much
                decimal totalPotSize = 0;
                decimal potFromPosting = 0;
                foreach (KeyValuePair<string, decimal> kvp in playerPutInThisHand)
                {
                    totalPotSize += kvp.Value;
                }
                foreach (KeyValuePair<string, decimal> kvp in returnedAmount)
                {
                    potFromPosting += kvp.Value;
                }
                // The surplus is split equally over every seated player: 300 put in and 390
                // collected with 9 players gives an ante of 10. This overwrites any Ante taken
                // from post lines, and the amount is not added to playerPutInThisHand, so later
                // finish calculations see the totals as parsed.
                if (potFromPosting > totalPotSize)
                {
                    //Sometimes the hero wins the whole pot but assigned lines as 'wins side pot' etc and then the pot size is too small
                    thisHandDets.Ante = (potFromPosting - totalPotSize) / playerPutInThisHand.Count;

                    StringBuilder anteLine = new StringBuilder();
                    // Writes one PostedAnte line per seated player, in the dictionary's
                    // enumeration order.
                    foreach (KeyValuePair<string, decimal> kvp in playerPutInThisHand)//loop through each player
                    {
                        anteLine.Append("<DetailLine PlayerName=\"" + EscapeAttributeValue(kvp.Key) + "\" Action=\"PostedAnte\" Amount=\"" + thisHandDets.Ante + "\"/>" + "\n");
                    }
                    // StringBuilder.Replace puts the ante lines before every occurrence of the
                    // exact DealingDownCards text. If the hand had no pocket header, nothing is
                    // inserted, although Ante is still set.
                    outString.Replace("<DetailLine Action=\"DealingDownCards\" />", anteLine.ToString() + "<DetailLine Action=\"DealingDownCards\" />");
                }
            }


            // A hand whose big blind is still 0 after the header and post lines, or whose game
            // number is empty, is flagged and returns "" below.
            if (thisHandDets.BigBlindAmount == 0 || thisHandDets.GameNumber == "")
                thisHandDets.IsError = true;

            if (thisHandDets.IsTourney)
            {
                // The estimate is the stack total divided by 1500, rounded by Convert.ToInt16 to
                // the nearest integer with ties to even, and it can only raise TourneySize. Totals
                // of 13,000 and 13,500 both give 9.
                if (Convert.ToInt16(totalStacks / 1500) > thisHandDets.TourneySize)
                {
                    thisHandDets.TourneySize = Convert.ToInt16(totalStacks / 1500);
                }

                //Estimate number of tables based on tourneysize (the top end is based on limited data)
                if (thisHandDets.TourneySize > 18) thisHandDets.TourneyTables = 3;
                else if (thisHandDets.TourneySize > 9) thisHandDets.TourneyTables = 2;

                //Calculate the finish of each player;
                Dictionary<string, int> finishes = CommonFunctions.GetCalculatedFinishes(startingStacks, playerPutInThisHand, returnedAmount);
                if (finishes.Count > 0)
                {
                    foreach (KeyValuePair<string, int> kvp in finishes)
                    {
                        // The name is entity-escaped inline for &, the quote and < before it goes
                        // into the attribute.
                        outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + kvp.Value + "\"/>" + "\n");

                        //2&3 have the same code but they're kind of separate because 3 might not be needed in future. It seemed to bust the first 2-3 players and the rest
                        //were the winners. This was on a turbo B&M 9-man though so perhaps it's quite specific. It will still be an approximation anyway because the
                        //payouts don't always fall perfectly depending on which takes precedence, money or places.

                        //9-man normal
                        if (thisHandDets.TourneyTables == 1 && kvp.Value < 4 && thisHandDets.TourneySize == 9)
                        {
                            if (kvp.Value == 1)
                                outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thisHandDets.TourneyBuyin * (decimal)4.5).ToString() + "\"/>" + "\n");
                            else if (kvp.Value == 2)
                                outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thisHandDets.TourneyBuyin * (decimal)2.7).ToString() + "\"/>" + "\n");
                            else if (kvp.Value == 3)
                                outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thisHandDets.TourneyBuyin * (decimal)1.8).ToString() + "\"/>" + "\n");
                            else
                                outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>" + "\n");
                        }
                        //6-man normal
                        else if (thisHandDets.TourneyTables == 1 && kvp.Value < 3 && thisHandDets.TourneySize == 6)
                        {
                            if (kvp.Value == 1)
                                outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thisHandDets.TourneyBuyin * (decimal)4.2).ToString() + "\"/>" + "\n");
                            else if (kvp.Value == 2)
                                outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thisHandDets.TourneyBuyin * (decimal)1.8).ToString() + "\"/>" + "\n");
                            else
                                outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>" + "\n");
                        }
                        //Spins probably don't need any code because they will be heads up finishes
                        else if (thisHandDets.TourneySize == 2)
                        {
                            if (kvp.Value == 1)
                                outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thisHandDets.TourneyBuyin * (decimal)2).ToString() + "\"/>" + "\n");
                        }
                        //All other payouts we don't know so we'll just need to allocate 0s to start them off and possibly the user can manually adjust them
                        else
                            outString.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>" + "\n");
                    }
                }
            }

            //If it's an error, break out now. The error lines weren't caught above but they'll still be written to outString which is why we've stopped here.
            if (thisHandDets.IsError)
                return "";

            try
            {
                //Now that we know the no. of players, etc, generate and append the appropriate prefixes & suffixes in XML format
                if (playerPutInThisHand.Count <= 2) thisHandDets.MaxTableSeats = 2;
                else if (playerPutInThisHand.Count <= 6) thisHandDets.MaxTableSeats = 6;
                else thisHandDets.MaxTableSeats = 10;

                // XmlWriter writes into outString2 with default settings. Header attributes go
                // through the writer, which escapes their values, while the detail lines were
                // escaped as they were built.
                StringBuilder outString2 = new StringBuilder();
                XmlWriter outXML = XmlWriter.Create(outString2);

                outXML.WriteStartDocument();
                outXML.WriteStartElement("HandDetails");
                outXML.WriteAttributeString("SiteName", thisHandDets.SiteName);
                outXML.WriteAttributeString("GameNumber", thisHandDets.GameNumber);
                outXML.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(thisHandDets.ThePokerGame));
                outXML.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(thisHandDets.ThePokerGameType));
                // Decimal attributes use ToString under the en-US culture set at the top, so an
                // amount such as 0.25 keeps its "." separator.
                outXML.WriteAttributeString("BigBlindAmount", thisHandDets.BigBlindAmount.ToString());
                outXML.WriteAttributeString("SmallBlindAmount", thisHandDets.SmallBlindAmount.ToString());
                outXML.WriteAttributeString("Ante", thisHandDets.Ante.ToString());
                // The date is written as month abbreviation, day, comma, year and 24-hour time.
                outXML.WriteAttributeString("HandDate", thisHandDets.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
                outXML.WriteAttributeString("TableName", thisHandDets.TableName);
                outXML.WriteAttributeString("RealMoney", thisHandDets.IsRealMoney.ToString());
                outXML.WriteAttributeString("IsTourney", thisHandDets.IsTourney.ToString());
                outXML.WriteAttributeString("TourneyBuyin", thisHandDets.TourneyBuyin.ToString());
                outXML.WriteAttributeString("TourneyEntryFee", thisHandDets.TourneyEntryFee.ToString());
                outXML.WriteAttributeString("TourneyNumber", thisHandDets.TourneyNumber);
                outXML.WriteAttributeString("TourneyType", thisHandDets.TourneyType);
                outXML.WriteAttributeString("TourneyTables", thisHandDets.TourneyTables.ToString());
                outXML.WriteAttributeString("TourneySize", thisHandDets.TourneySize.ToString());
                outXML.WriteAttributeString("TourneySpeed", thisHandDets.TourneySpeed.ToString());
                outXML.WriteAttributeString("ButtonSeat", thisHandDets.ButtonSeat.ToString());
                outXML.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(thisHandDets.Currency));
                outXML.WriteAttributeString("MaxSeats", thisHandDets.MaxTableSeats.ToString());

                // The DetailLines wrapper is written as raw text, so the writer does not track it
                // as an open element, and the WriteEndElement below closes HandDetails.
                outXML.WriteRaw("\n<DetailLines>\n");
                // Detail lines were escaped as they were built, so writing them raw keeps entities
                // like &amp; from being escaped a second time.
                outXML.WriteRaw(outString.ToString()); //Used WriteRaw so as not to escape hand-specific but XML-escaped entities, like &amp; for an & in a name.
                outXML.WriteRaw("</DetailLines>");
                outXML.WriteEndElement();
                outXML.WriteEndDocument();

                // Flush and Close push all buffered output into outString2 before it is read. Any
                // exception while writing returns "".
                outXML.Flush();
                outXML.Close();

                return outString2.ToString();
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Expects the date and time separated by a space, with "-" between year, month and day and
        /// ":" between hour, minute and second; anything after a second space is ignored. A missing
        /// part throws IndexOutOfRangeException, a non-number FormatException and an impossible
        /// date ArgumentOutOfRangeException, all left to the caller's catch.
        /// </summary>
        private static DateTime GetStartDateFromBodogString(string DateString)
        {
            //"2014-08-17 18:45:14"
            string[] dateParts1 = DateString.Split(' ');//Split some more
            string[] dateParts2 = dateParts1[0].Split('-');
            string[] timeParts = dateParts1[1].Split(':');
            return new DateTime(int.Parse(dateParts2[0]), int.Parse(dateParts2[1]), int.Parse(dateParts2[2]), int.Parse(timeParts[0]), int.Parse(timeParts[1]), int.Parse(timeParts[2]));
        }

        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            // Keys are copied into a list first so the dictionary is not modified while it is
            // being enumerated. Afterwards every existing player is at 0, and no keys have been
            // added or removed.
            List<string> players = new List<string>();
            foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
            {
                players.Add(kvp.Key);
            }

            for (int i = 0; i < players.Count; i++)
            {
                playerPutInThisStreet[players[i]] = 0;
            }
        }

        /// <summary>
        /// Null becomes "". &amp; is replaced first so the ampersands introduced by the other
        /// entities are not escaped again: a"b&amp;c becomes a&amp;quot;b&amp;amp;c.
        /// </summary>
        private static string EscapeAttributeValue(string value)
        {
            if (value == null)
                return "";
            return value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Runs the same parse as ProcessHand, but actions go into handLines as HandLine objects
        /// and header values into handDetailSection through Hand.ToHandDetailsSection. Both out
        /// values are created first, so callers get an empty list and a new section on the early
        /// returns. On a "" return after the loop, handLines keeps whatever was added. Success
        /// returns "Parser_Version_2"; other results match ProcessHand.
        /// </summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();

            // Same culture switch as ProcessHand, needed for the decimal parses below; it also
            // persists on the calling thread.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US"); //For European cultures to parse amounts in this format

            HandDetails thisHandDets = new HandDetails();
            thisHandDets.SiteName = "Bodog";
            bool preFlop = false;
            bool blindPosted = false;
            bool bbPosted = false;
            Dictionary<int, PlayerSeat> playerStacks = new Dictionary<int, PlayerSeat>();
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInThisHand = new Dictionary<string, decimal>();
            Dictionary<string, decimal> startingStacks = new Dictionary<string, decimal>();
            Dictionary<string, decimal> returnedAmount = new Dictionary<string, decimal>();
            decimal totalStacks = 0;
            Hand = Hand.Replace("\r\n", "\n");// The '\r\n' causes some minor issues e.g. above the potential difference caused by having a last element with a 0 length array.
            string lineBreak = GetLineBreak(Hand);
            string handToProcess = Hand;

            // The raw text lines are named handLines2 because handLines is the out list of
            // HandLine objects. Splitting and the five-line minimum behave as in ProcessHand.
            string[] handLines2 = handToProcess.Split(new string[] { lineBreak }, StringSplitOptions.RemoveEmptyEntries);
            if (handLines2.Length <= 5)
                return "";


            //Check for a valid format
            //Loop through the lines
            for (int loop = 0; loop < handLines2.Length; loop++)
            {
                string thisLine = handLines2[loop].Trim();
                // Button line handling matches ProcessHand, with int.Parse again outside any try.
                if (thisLine.EndsWith(" is the button"))
                {
                    //This line could differ depending on the quality of the import format
                    //Do this before the 'Bodog History' heading because in some cases it's not there
                    thisHandDets.ButtonSeat = int.Parse(CommonFunctions.GetBetween(thisLine, "Seat #", " is the button", true));
                    thisHandDets.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(thisLine, "Table '", "' ", false));
                }
                else if (thisLine.StartsWith("Bodog History for Hand #"))
                {
                    // Header and type-line parsing from here on mirrors ProcessHand line for line,
                    // so a change to either must be copied to keep both parsers agreeing.
                    thisHandDets.GameNumber = CommonFunctions.GetBetween(thisLine, "Hand #", "", false);
                    try
                    {
                        string typeLine = "";
                        if (loop + 1 < handLines2.Length)
                            typeLine = handLines2[loop + 1];

                        if (typeLine.Contains("Hold'em NL") || typeLine.Contains("Hold'em No Limit") || typeLine.Contains("Hold'em Tournament No Limit") || typeLine.Contains("Hold'em  No Limit") || (typeLine.Contains("Hold'em") && typeLine.Contains("No Limit")))
                        {
                            thisHandDets.ThePokerGame = PokerGame.TexasHoldem;
                            thisHandDets.ThePokerGameType = PokerGameType.NLHoldem;
                        }
                        else if (typeLine.Contains("Hold'em PL") || typeLine.Contains("Hold'em Pot Limit") || typeLine.Contains("Hold'em Tournament Pot Limit") || typeLine.Contains("Hold'em  Pot Limit"))
                        {
                            thisHandDets.ThePokerGame = PokerGame.TexasHoldem;
                            thisHandDets.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (typeLine.Contains("Hold'em Limit") || typeLine.Contains("Hold'em Tournament Limit") || typeLine.Contains("Hold'em  Limit"))
                        {
                            thisHandDets.ThePokerGame = PokerGame.TexasHoldem;
                            thisHandDets.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else if (typeLine.Replace("H/L", "").Contains("Omaha NL") || typeLine.Replace("H/L", "").Contains("Omaha No Limit") || typeLine.Replace("H/L", "").Contains("Omaha Tournament No Limit") || typeLine.Replace("H/L", "").Contains("Omaha  No Limit") || (typeLine.Replace("H/L", "").Contains("Omaha") && typeLine.Contains("No Limit")))
                        {
                            thisHandDets.ThePokerGame = PokerGame.Omaha;
                            thisHandDets.ThePokerGameType = PokerGameType.NLHoldem;
                        }
                        else if (typeLine.Replace("H/L", "").Contains("Omaha PL") || typeLine.Replace("H/L", "").Contains("Omaha Pot Limit") || typeLine.Replace("H/L", "").Contains("Omaha Tournament Pot Limit") || typeLine.Replace("H/L", "").Contains("Omaha  Pot Limit"))
                        {
                            thisHandDets.ThePokerGame = PokerGame.Omaha;
                            thisHandDets.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (typeLine.Replace("H/L", "").Contains("Omaha Limit") || typeLine.Replace("H/L", "").Contains("Omaha Tournament Limit") || typeLine.Replace("H/L", "").Contains("Omaha  Limit"))
                        {
                            thisHandDets.ThePokerGame = PokerGame.Omaha;
                            thisHandDets.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else
                            return "INVALID_GAME";

                        if (typeLine.Contains("H/L"))
                            thisHandDets.ThePokerGame = PokerGame.OmahaHiLo;

                        string dtStr = "";
                        dtStr = CommonFunctions.GetBetween(typeLine, " - ", "", true);
                        thisHandDets.HandDate = GetStartDateFromBodogString(dtStr);
                        thisHandDets.IsRealMoney = true;

                        // Buy-in, fee, tournament number fallback and cash stakes are read exactly
                        // as in ProcessHand.
                        if (typeLine.Contains(" Tournament "))
                        {
                            thisHandDets.IsTourney = true;
                            try
                            {
                                thisHandDets.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(typeLine, " ($", "+", true));
                            }
                            catch { }
                            try
                            {
                                thisHandDets.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(typeLine, "+$", ")", true));
                            }
                            catch { }
                            thisHandDets.TourneyTables = 1;
                            thisHandDets.TourneySpeed = 2;

                            string nextLine = "";
                            if (loop + 2 < handLines2.Length)
                                nextLine = handLines2[loop + 2];

                            if (nextLine.StartsWith("ID "))
                            {
                                thisHandDets.TourneyNumber = CommonFunctions.GetBetween(nextLine, "ID ", "", true);
                            }
                            else
                            {
                                //The tourney number is in the original filename
                                //e.g. PartyPoker_Non-Turbo_71034015109233056_141_182414680-hand_2.txt
                                string tNo = "";
                                bool numberOkay = false;
                                //Find the underscore before the original id
                                if (Filename.Contains("_") && Filename.Contains("."))
                                    tNo = CommonFunctions.GetBetween(Filename, "_", ".", true);
                                if (tNo != "")
                                {
                                    numberOkay = true;
                                    foreach (char c in tNo)
                                    {
                                        if (!Char.IsDigit(c))
                                        {
                                            numberOkay = false;
                                            break;
                                        }
                                    }
                                }
                                if (numberOkay)
                                    thisHandDets.TourneyNumber = tNo;
                                else
                                    thisHandDets.TourneyNumber = thisHandDets.HandDate.ToString("yyyyMMdd") + CommonFunctions.GetBetween(typeLine, "Tournament ", " ", true);
                            }

                        }
                        else
                        {
                            if (thisHandDets.ThePokerGameType == PokerGameType.LIMHoldem)
                            {
                                string blinds = CommonFunctions.GetBetween(typeLine, "(", ")", false).Replace("$", "");
                                thisHandDets.SmallBlindAmount = decimal.Parse(blinds.Split('/')[0]) / 2;
                                thisHandDets.BigBlindAmount = decimal.Parse(blinds.Split('/')[1]) / 2;
                            }
                            else
                            {
                                string blinds = CommonFunctions.GetBetween(typeLine, "(", ")", false).Replace("$", "");
                                thisHandDets.SmallBlindAmount = decimal.Parse(blinds.Split('/')[0]);
                                thisHandDets.BigBlindAmount = decimal.Parse(blinds.Split('/')[1]);
                            }
                        }

                        // The type line is skipped only when it parsed, as in ProcessHand.
                        loop++;//After processing the typeline, move the loop forward an extra one
                    }
                    catch
                    {
                        thisHandDets.IsError = true;
                    }
                }
                else if (thisLine == "--- DEALING POCKETS")
                {
                    preFlop = true;
                    // HandLine arguments are player name, action, a numeric amount and a text
                    // value. The marker has no player, and the same action is used as the anchor
                    // when tournament antes are inserted.
                    handLines.Add(new HandLine("", "DealingDownCards", 0, ""));

                    string nextLine = "";
                    if (loop + 1 < handLines2.Length)
                        nextLine = handLines2[loop + 1];

                    //Player One is dealt [ 8d 8h ]
                    if (nextLine.Contains("is dealt "))
                    {
                        string playerName = nextLine.Substring(0, nextLine.IndexOf(" is dealt "));
                        string cards = CommonFunctions.GetBetween(nextLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                        // Hole cards go into the text slot with 0 in the numeric slot.
                        handLines.Add(new HandLine(playerName, "HeroCards", 0, cards));
                        loop++;
                    }
                    //Player2 dealt [ 7♠, J♠ ]
                    else if (nextLine.Contains(" dealt [") && nextLine.Contains("]"))
                    {
                        string playerName = nextLine.Substring(0, nextLine.IndexOf(" dealt "));
                        string cards = CommonFunctions.GetBetween(nextLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                        handLines.Add(new HandLine(playerName, "HeroCards", 0, cards));
                        loop++;
                    }
                    else
                        continue;
                }
                else if (thisLine.StartsWith("Seat ") && thisLine.Contains(": ") && thisLine.Contains(" ("))
                {
                    try
                    {
                        string playerName = CommonFunctions.GetBetween(thisLine, ": ", " (", false);
                        int seatNo = int.Parse(CommonFunctions.GetBetween(thisLine, "Seat ", ":", false));
                        decimal stackSize = decimal.Parse(CommonFunctions.GetBetween(thisLine, "(", ")", true).Replace("$", ""));

                        if (stackSize <= 0 && (Hand.Contains(playerName + ": posts") || Hand.Contains(playerName + ": calls") || Hand.Contains(playerName + ": raises") || Hand.Contains(playerName + ": folds")))
                        {
                            //This would happen when Hero is a spectator but still has all the action so shows seat #2 as having 0 stack for no reason
                            stackSize = thisHandDets.BigBlindAmount * 100;
                        }

                        // For a Seat line the numeric slot carries the seat number, and the stack
                        // goes in as a string formatted under the en-US culture.
                        handLines.Add(new HandLine(playerName, "Seat", seatNo, stackSize.ToString()));

                        PlayerSeat playerSeatDets = new PlayerSeat();
                        playerSeatDets.PlayerName = playerName;
                        playerSeatDets.StackSize = stackSize;
                        playerSeatDets.SeatNumber = seatNo;
                        // The dictionaries are filled after the HandLine is added, so a repeated
                        // seat or name leaves the Seat entry in the list while the player is
                        // missing from the dictionaries.
                        playerStacks.Add(seatNo, playerSeatDets);
                        startingStacks.Add(playerName, playerSeatDets.StackSize);
                        playerPutInThisHand.Add(playerName, 0);
                        playerPutInThisStreet.Add(playerName, 0);
                        totalStacks += stackSize;
                    }
                    catch { }
                }
                else if (thisLine.StartsWith("--- DEALING FLOP "))
                {
                    // Street totals restart at each board round, and only the flop cards are
                    // stripped of spaces and commas, as in ProcessHand.
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string cards = CommonFunctions.GetBetween(thisLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    handLines.Add(new HandLine("", "DealingFlop", 0, cards));
                }
                else if (thisLine.StartsWith("--- DEALING TURN "))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string cards = CommonFunctions.GetBetween(thisLine, "[", "]", true);//"[ 4h ]"
                    handLines.Add(new HandLine("", "DealingTurn", 0, cards));
                }
                else if (thisLine.StartsWith("--- DEALING RIVER "))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string cards = CommonFunctions.GetBetween(thisLine, "[", "]", true);//"[ 9h ]"
                    handLines.Add(new HandLine("", "DealingRiver", 0, cards));
                }
                else if (thisLine.EndsWith(": folds"))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": folds"));
                    handLines.Add(new HandLine(playerName, "Folds", 0, ""));
                }
                else if (thisLine.Contains(": calls "))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": calls "));
                    // Calls need a seated player; the unguarded indexer throws out of the method
                    // otherwise.
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": calls ", "", true).Replace("$", "").Replace(", ", ""));
                    playerPutInThisStreet[playerName] += amt;
                    playerPutInThisHand[playerName] += amt;
                    handLines.Add(new HandLine(playerName, "Calls", amt, ""));
                }
                else if (thisLine.EndsWith(": checks"))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": checks"));
                    handLines.Add(new HandLine(playerName, "Checks", 0, ""));
                }
                else if (thisLine.Contains(": raises "))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": raises "));

                    // Computes the raise increment as in ProcessHand: the total after " to " minus
                    // this street's contribution, so "raises to 6" over a posted 2 records 4.
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, " to ", "", true).Replace("$", "").Replace(", ", "")) - playerPutInThisStreet[playerName];
                    playerPutInThisStreet[playerName] += amt;
                    playerPutInThisHand[playerName] += amt;

                    handLines.Add(new HandLine(playerName, "Raises", amt, ""));
                }
                else if (thisLine.Contains(": bets "))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": bets "));
                    // Bets are recorded at face value.
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": bets ", "", false).Replace("$", "").Replace(", ", ""));
                    playerPutInThisStreet[playerName] += amt;
                    playerPutInThisHand[playerName] += amt;
                    handLines.Add(new HandLine(playerName, "Bets", amt, ""));
                }
                else if (thisLine.Contains(": goes all in "))
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": goes all in "));
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": goes all in ", "", true).Replace("$", "").Replace(", ", ""));

                    // Same all-in classification against the highest street contribution as in
                    // ProcessHand; only the output form differs.
                    if (preFlop)
                    {
                        decimal prevBet = 0;
                        foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                        {
                            if (kvp.Value > prevBet) prevBet = kvp.Value;
                        }

                        if (prevBet == 0)
                            //It's a bet
                            handLines.Add(new HandLine(playerName, "Bets", amt, ""));
                        else if (prevBet >= amt + playerPutInThisStreet[playerName])
                            //It's a call. Note: this would also work with the preflop SB posting all-in, but I doubt that happens much!
                            handLines.Add(new HandLine(playerName, "Calls", amt, ""));
                        else
                            //otherwise it's a raise
                            handLines.Add(new HandLine(playerName, "Raises", amt, ""));

                        playerPutInThisStreet[playerName] += amt;
                        playerPutInThisHand[playerName] += amt;
                    }
                    else
                    {
                        // Before the pocket header the all-in is recorded as PostedSB.
                        playerPutInThisStreet[playerName] += amt;
                        playerPutInThisHand[playerName] += amt;
                        handLines.Add(new HandLine(playerName, "PostedSB", amt, ""));
                    }
                }
                else if (thisLine.Contains("is not called, return back to") || thisLine.Contains("is not called, returned back to"))
                {
                    // Returns and wins accumulate in returnedAmount exactly as in ProcessHand, and
                    // the tournament steps below depend on those sums.
                    string playerName = CommonFunctions.GetBetween(thisLine, " back to ", "", true).TrimEnd(':');
                    decimal amt = decimal.Parse(thisLine.Substring(0, thisLine.IndexOf(" ")).Replace("$", ""));
                    handLines.Add(new HandLine(playerName, "Returned", amt, ""));

                    if (!returnedAmount.ContainsKey(playerName)) returnedAmount.Add(playerName, 0);
                    returnedAmount[playerName] += amt;
                }
                else if (thisLine.Contains("uncalled return"))
                {
                    // Name before the last ":", and amount after the 15-character phrase, as in
                    // ProcessHand.
                    string playerName = thisLine.Substring(0, thisLine.LastIndexOf(":"));
                    decimal amt = decimal.Parse(thisLine.Substring(thisLine.LastIndexOf("uncalled return") + 15).Replace("$", "").Trim());

                    handLines.Add(new HandLine(playerName, "Returned", amt, ""));

                    if (!returnedAmount.ContainsKey(playerName)) returnedAmount.Add(playerName, 0);
                    returnedAmount[playerName] += amt;
                    //Hero: uncalled return :  10:58
                }
                else if (thisLine.Contains(": wins side low pot") || thisLine.Contains(": wins side high pot") || thisLine.Contains(": wins main low pot") || thisLine.Contains(": wins main high pot") || thisLine.Contains(": wins high pot") || thisLine.Contains(": wins low pot") || thisLine.Contains(": wins main pot(") || thisLine.Contains(": wins(") || thisLine.Contains(": wins side pot("))
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(": wins"));
                        // The first parenthesised value, with "$" and commas removed, is the win;
                        // unreadable win lines are dropped by the catch.
                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, "(", ")", true).Replace("$", "").Replace(", ", "").Replace(",", ""));
                        handLines.Add(new HandLine(playerName, "Wins", amt, ""));

                        if (!returnedAmount.ContainsKey(playerName)) returnedAmount.Add(playerName, 0);
                        returnedAmount[playerName] += amt;
                    }
                    catch { }
                }
                else if ((thisLine.Contains(" wins (") || thisLine.Contains(" wins main pot (")) && thisLine.Trim().EndsWith(")"))
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(" wins"));
                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, " (", ")", true).Replace("$", "").Replace(", ", "").Replace(",", ""));
                        handLines.Add(new HandLine(playerName, "Wins", amt, ""));

                        if (!returnedAmount.ContainsKey(playerName)) returnedAmount.Add(playerName, 0);
                        returnedAmount[playerName] += amt;
                    }
                    catch { }
                }
                else if (thisLine.IndexOf(": shows [") > 0)
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": shows ["));
                    string cards = CommonFunctions.GetBetween(thisLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    // Shown cards are stored in the text slot with spaces and commas removed.
                    handLines.Add(new HandLine(playerName, "Shows", 0, cards));
                }
                else if (thisLine.IndexOf(": posts ante ") > 0)
                {
                    string playerName = thisLine.Substring(0, thisLine.IndexOf(": posts ante "));
                    decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": posts ante ", "", true).Replace("$", "").Replace(", ", ""));
                    // Antes count toward the hand only, and Ante keeps the largest one.
                    playerPutInThisHand[playerName] += amt;
                    handLines.Add(new HandLine(playerName, "PostedAnte", amt, ""));
                    if (amt > thisHandDets.Ante) thisHandDets.Ante = amt;
                }
                else if (thisLine.IndexOf(" + dead small blind ") > 0)
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(": posts the big blind"));
                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, "big blind", " + ", true).Replace("$", "").Replace(", ", ""));
                        decimal sbAmt = decimal.Parse(CommonFunctions.GetBetween(thisLine, "small blind ", "", true).Replace("$", "").Replace(", ", ""));
                        // For a combined post, only the big blind counts toward the street, while
                        // big and dead parts both count toward the hand.
                        playerPutInThisStreet[playerName] += amt;
                        playerPutInThisHand[playerName] += amt + sbAmt;
                        handLines.Add(new HandLine(playerName, "PostedBlind", amt, ""));
                        handLines.Add(new HandLine(playerName, "PostedDead", sbAmt, ""));
                    }
                    catch { }
                }
                else if (thisLine.IndexOf(": posts the small blind ") > 0)
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(": posts the small blind "));
                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, "blind ", "", true).Replace("$", "").Replace(", ", ""));
                        // The cash small blind updates unless it equals the starting stack, and
                        // the tournament small blind always updates.
                        if (!thisHandDets.IsTourney && amt != startingStacks[playerName])
                            //If non-tourney and the 'blind' is not all-in then set it
                            thisHandDets.SmallBlindAmount = amt;
                        else if (thisHandDets.IsTourney)
                            //If a tourney, set based on the only time there will be a blind. This means blinds are still set via tourney blinds and 'all in' blinds aren't taken into account.
                            thisHandDets.SmallBlindAmount = amt;

                        // The first small blind counts toward the street; later ones become
                        // PostedDead entries.
                        if (blindPosted)
                        {
                            //If a blind has already been posted then this is dead money
                            handLines.Add(new HandLine(playerName, "PostedDead", amt, ""));
                        }
                        else if (!blindPosted)
                        {
                            handLines.Add(new HandLine(playerName, "PostedSB", amt, ""));
                            playerPutInThisStreet[playerName] += amt;
                            blindPosted = true;
                        }
                        playerPutInThisHand[playerName] += amt;

                    }
                    catch { }
                }
                else if (thisLine.IndexOf(": posts the big blind ") > 0)
                {
                    try
                    {
                        string playerName = thisLine.Substring(0, thisLine.IndexOf(": posts the big blind "));
                        thisLine = thisLine.Replace(" and goes all in", "");

                        decimal amt = decimal.Parse(CommonFunctions.GetBetween(thisLine, ": posts the big blind ", "", true).Replace("$", "").Replace(", ", ""));

                        // Tournament blinds are reconciled as in ProcessHand: the big blind is at
                        // least twice the small blind, and the small blind is then set to half of
                        // it.
                        if (thisHandDets.IsTourney)
                        {
                            //Sometimes a big blind makes it all in but for an amount which isn't an official blind level. Which previously made thisHandDets.BigBlindAmount wrong.
                            thisHandDets.BigBlindAmount = amt;
                            if (thisHandDets.SmallBlindAmount * 2 > thisHandDets.BigBlindAmount) thisHandDets.BigBlindAmount = thisHandDets.SmallBlindAmount * 2;
                            if (thisHandDets.BigBlindAmount / 2 != thisHandDets.SmallBlindAmount) thisHandDets.SmallBlindAmount = thisHandDets.BigBlindAmount / 2;
                        }

                        playerPutInThisStreet[playerName] += amt;
                        playerPutInThisHand[playerName] += amt;

                        // The first big blind becomes PostedBB and later ones PostedBlind; all
                        // count toward street and hand.
                        if (bbPosted)
                        {
                            //dead money most likely but don't change bb amt
                            handLines.Add(new HandLine(playerName, "PostedBlind", amt, ""));
                        }
                        else if (!bbPosted)
                        {
                            handLines.Add(new HandLine(playerName, "PostedBB", amt, ""));
                            bbPosted = true;
                        }

                    }
                    catch { }
                }
                else if (thisLine.StartsWith("NEW HAND") || thisLine.EndsWith("is sitting out") || thisLine.EndsWith(": mucks"))
                {
                    continue;
                }
            }

            // Ante inference mirrors ProcessHand: a surplus of money collected over money put in
            // is spread evenly across seated players.
            if (thisHandDets.IsTourney)
            {
                //How it works is that because the tournament antes don't appear when all-in firstly the pot size won't add up and secondly the amounts won't refund properly if there's an all-in/fold last to act
                //So this bit of code firstly gets some details pertinent to how much each winner won, then in a following block we'll work out if an ante needs assigning and if so, how much
                decimal totalPotSize = 0;
                decimal potFromPosting = 0;
                foreach (KeyValuePair<string, decimal> kvp in playerPutInThisHand)
                {
                    totalPotSize += kvp.Value;
                }
                foreach (KeyValuePair<string, decimal> kvp in returnedAmount)
                {
                    potFromPosting += kvp.Value;
                }
                if (potFromPosting > totalPotSize)
                {
                    //Sometimes the hero wins the whole pot but assigned lines as 'wins side pot' etc and then the pot size is too small
                    thisHandDets.Ante = (potFromPosting - totalPotSize) / playerPutInThisHand.Count;

                    // This line only serves as the position marker for HLInsertBefore. The
                    // PostedAnte lines go in front of the DealingDownCards entry. Names are
                    // kept as they appear in the seat lines, like every other HandLine here.
                    HandLine anteLine = new HandLine("", "DealingDownCards", 0, "");
                    foreach (KeyValuePair<string, decimal> kvp in playerPutInThisHand)//loop through each player
                    {
                        // adds the PostedAnte before the DealingDownCards
                        HandLine theActionLine = new HandLine(kvp.Key, "PostedAnte", thisHandDets.Ante, "");
                        // The class is written as IxreTro.Hand because the string parameter Hand
                        // would otherwise be found first by name lookup.
                        IxreTro.Hand.HLInsertBefore(theActionLine, handLines, anteLine);
                    }
                }
            }


            // Same error test as ProcessHand: a zero big blind or an empty game number.
            if (thisHandDets.BigBlindAmount == 0 || thisHandDets.GameNumber == "")
                thisHandDets.IsError = true;

            if (thisHandDets.IsTourney)
            {
                // Same size estimate: the stack total over 1500, rounded to the nearest integer by
                // Convert.ToInt16, and only ever raising TourneySize.
                if (Convert.ToInt16(totalStacks / 1500) > thisHandDets.TourneySize)
                {
                    thisHandDets.TourneySize = Convert.ToInt16(totalStacks / 1500);
                }

                //Estimate number of tables based on tourneysize (the top end is based on limited data)
                if (thisHandDets.TourneySize > 18) thisHandDets.TourneyTables = 3;
                else if (thisHandDets.TourneySize > 9) thisHandDets.TourneyTables = 2;

                //Calculate the finish of each player;
                Dictionary<string, int> finishes = CommonFunctions.GetCalculatedFinishes(startingStacks, playerPutInThisHand, returnedAmount);
                if (finishes.Count > 0)
                {
                    foreach (KeyValuePair<string, int> kvp in finishes)
                    {
                        // The place goes into the numeric slot of a TourneyFinished entry. Names
                        // need no escaping here because no XML text is built.
                        handLines.Add(new HandLine(kvp.Key, "TourneyFinished", kvp.Value, ""));

                        //2&3 have the same code but they're kind of separate because 3 might not be needed in future. It seemed to bust the first 2-3 players and the rest
                        //were the winners. This was on a turbo B&M 9-man though so perhaps it's quite specific. It will still be an approximation anyway because the
                        //payouts don't always fall perfectly depending on which takes precedence, money or places.

                        //9-man normal
                        if (thisHandDets.TourneyTables == 1 && kvp.Value < 4 && thisHandDets.TourneySize == 9)
                        {
                            if (kvp.Value == 1)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", thisHandDets.TourneyBuyin * (decimal)4.5, ""));
                            else if (kvp.Value == 2)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", thisHandDets.TourneyBuyin * (decimal)2.7, ""));
                            else if (kvp.Value == 3)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", thisHandDets.TourneyBuyin * (decimal)1.8, ""));
                            else
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
                        }
                        //6-man normal
                        else if (thisHandDets.TourneyTables == 1 && kvp.Value < 3 && thisHandDets.TourneySize == 6)
                        {
                            if (kvp.Value == 1)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", thisHandDets.TourneyBuyin * (decimal)4.2, ""));
                            else if (kvp.Value == 2)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", thisHandDets.TourneyBuyin * (decimal)1.8, ""));
                            else
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
                        }
                        //Spins probably don't need any code because they will be heads up finishes
                        else if (thisHandDets.TourneySize == 2)
                        {
                            if (kvp.Value == 1)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", thisHandDets.TourneyBuyin * (decimal)2, ""));
                        }
                        //All other payouts we don't know so we'll just need to allocate 0s to start them off and possibly the user can manually adjust them
                        else
                            handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
                    }
                }
            }

            //If it's an error, break out now.
            if (thisHandDets.IsError)
                return "";

            try
            {
                //Now that we know the no. of players, etc, fill in the details section
                if (playerPutInThisHand.Count <= 2) thisHandDets.MaxTableSeats = 2;
                else if (playerPutInThisHand.Count <= 6) thisHandDets.MaxTableSeats = 6;
                else thisHandDets.MaxTableSeats = 10;

                // heroSeat is passed as 0, and the section is filled in place through the ref
                // parameter.
                int heroSeat = 0;
                IxreTro.Hand.ToHandDetailsSection(thisHandDets, ref handDetailSection, heroSeat);
                // The returned text is a fixed marker; the parsed hand is carried by the out
                // parameters.
                return "Parser_Version_2";
            }
            catch
            {
                // An exception while filling the section returns "", with handLines left as built.
                return "";
            }
        }

    }
}
