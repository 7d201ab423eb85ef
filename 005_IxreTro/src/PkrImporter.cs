/*
 * Turns the text of one poker hand into a list of HandLine records and a HandDetailSection (HD).
 * The static entry points build a PkrImporter and return its string form; ProcessHandVersion2 also
 * hands back the records and HD. Import strips carriage returns, rejects hands whose start and end
 * numbers differ, then feeds each line to a three-state parser: header and seat lines first,
 * player actions after "Dealing Cards", and only "Table #" lines after the end-of-hand line. Chips
 * are tracked per street and per hand, with LastBetValue and LastCalledBet, so the uncalled part
 * of a bet is returned before each new street and after the last line. Tournament numbers, table
 * size, field size and finishing places are filled in once parsing ends.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace IxreTro
{
    public class PkrImporter : BaseImporter
    {
        /// <summary>
        /// Static, so one value is shared by every importer: GetGameNumber writes it and the "Table
        /// Type: TOURNAMENT" branch of ParseFirstState reads it, unlike the instance Filename.
        /// </summary>
        public static String filename = "";
        public static string SiteName { get { return "PKR"; } }

        public static int SiteID { get { return 20; } }
        public static string SiteShortName { get { return "PKR"; } }
        /// <summary>
        /// The same marker GetGameNumber and HandIsIncomplete search for to read the hand number.
        /// </summary>
        public static string HandSplitText { get { return "Starting Hand #"; } }

        /// <summary>
        /// Returns the text from "Starting Hand #" up to the next newline, e.g. "128900854 (No
        /// Limit Hold'em)". It also stores Filename in the static field as a side effect.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            filename = Filename;
            return CommonFunctions.GetBetween(Hand, "Starting Hand #", "\n", false);
        }
       
        public static string ProcessHand(String Hand, String Filename)
        {

            // Version 1; the string form of the importer is all that is returned.
            PkrImporter ti = new PkrImporter(Hand, Filename, 1);
            return ti.ToString();
        }
       
        public static string ProcessHandVersion2(String Hand, String Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {

            // Version 2; the parsed records and HD are passed back through the out parameters as
            // well as the string form.
            PkrImporter ti = new PkrImporter(Hand, Filename, 2);
            handLines = ti.HandLines;
            handDetailSection = ti.HD;
            return ti.ToString();
        }

        List<HandLine> curHandLines = new List<HandLine>();
        /// <summary>
        /// Sum of seat stacks in tournament hands, used after parsing to estimate TourneySize when
        /// it is unset.
        /// </summary>
        Decimal TotalStackSize = 0;
        /// <summary>
        /// Highest seat number seen on a Seat line; CheckTourneyFinishes maps it to 2, 6 or 10
        /// seats.
        /// </summary>
        int MaxSeatNumber = 0;
        /// <summary>
        /// Largest street total anyone has bet or raised to on the current street, capped at
        /// all-in; zeroed when a new street is dealt.
        /// </summary>
        Decimal LastBetValue = 0;
        /// <summary>
        /// Largest street total that has been matched, never above LastBetValue; the gap between
        /// the two is the uncalled amount.
        /// </summary>
        Decimal LastCalledBet = 0;

     
        public PkrImporter(String Hand, String Filename, int Version)
            : base(Hand, Filename, Version)
        {
        }

        protected override string Import()
        {
            // Removes carriage returns so a split on "\n" and every search ending at "\n" see no
            // stray "\r".
            Hand = Hand.Replace("\r", "");

            // A hand whose start and end numbers don't match is reported as "SKIP_HAND" without
            // being parsed.
            if (HandIsIncomplete()) return "SKIP_HAND";

            // Set the Table Name now in case ***NO TABLE*** appears in the hand
            Hand = Hand.Replace("***NO TABLE***", String.IsNullOrEmpty(Filename) ? "" : System.IO.Path.GetFileNameWithoutExtension(Filename));

            String LineEnd = "\n";

            // Both euro spellings become "$", so the later Trim('$') and Replace("$", "") calls
            // strip them before Decimal.Parse.
            Hand = Hand.Replace("€", "$").Replace("â‚¬", "$");

            // Blank lines are dropped, so the index passed to ParseLine counts only non-empty
            // lines.
            string[] Lines = Hand.Split(new string[] { LineEnd }, StringSplitOptions.RemoveEmptyEntries);

            List<String> HandLines = new List<String>();

            for (int i = 0; i < Lines.Length; i++)
            {
                String Line = Lines[i];
                // The first non-null string a line returns, such as "INVALID_GAME", aborts the
                // import and becomes its result.
                String Err = ParseLine(Line, i);
                if (Err != null) return Err;
            }

            // Settles any uncalled bet on the final street; earlier streets were settled when the
            // next card line was read.
            FixUncalledBets();

            // Set the Table State
            HD.SiteName = SiteName;
            // This is set before CheckTourneyFinishes, which narrows it for tournaments from
            // MaxSeatNumber. For ring games it keeps a 6 worked out from the seat lines.
            if (HD.MaxTableSeats != 6) HD.MaxTableSeats = 10;

            // For a ring game with only seats 1 and 2 used, MaxTableSeats was never raised to 6,
            // so the line above sets it to 10.
            if (HD.IsTourney)
            {
                // Set the Tourney #
                if (String.IsNullOrEmpty(HD.TourneyNumber))
                {
                    // Only used when neither the Table # line nor the Table Type line yielded a
                    // number. "STT #" is read up to the next "."; for "Tournament" the text before
                    // "Table" is tried first, then a "." is appended so a number running to the
                    // end of the name can still be cut out.
                    if (Filename.Contains("STT"))
                    {
                        if (String.IsNullOrEmpty(HD.TourneyNumber)) HD.TourneyNumber = CommonFunctions.GetBetween(Filename, "STT #", ".", true).Trim(); 
                    }
                    else if (Filename.Contains("Tournament")) 
                    {
                        if (String.IsNullOrEmpty(HD.TourneyNumber)) HD.TourneyNumber = CommonFunctions.GetBetween(Filename, "Tournament #", "Table", true).Trim(); 
                        if (String.IsNullOrEmpty(HD.TourneyNumber)) HD.TourneyNumber = CommonFunctions.GetBetween(Filename + ".","Tournament #",".", true).Trim(); 
                    }
                }

                // Must run after all lines are parsed, since it uses the final per-hand put-in and
                // winnings totals; it also replaces MaxTableSeats with a value from MaxSeatNumber.
                CheckTourneyFinishes();
                                

                // Set Defaults
                if (HD.TourneyTables == 0) HD.TourneyTables = 1;
                // Defaults for fields no line has set.
                if (HD.TourneySpeed == 0) HD.TourneySpeed = 2;

                if (HD.TourneyBuyin == 0)
                {
                    // The configured total is split so that buy-in plus entry fee adds back up to
                    // Configuration.DefaultTourneyTotalBuyin.
                    HD.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin - Configuration.DefaultTourneyRake;
                    HD.TourneyEntryFee = Configuration.DefaultTourneyRake;
                }

                if (HD.TourneySize == 0)
                {
                    // Convert.ToInt32 rounds halves to even: stacks summing to 90000 give 22.5,
                    // rounded to 22, so three tables; 50000 gives 12.5, rounded to 12, so two
                    // tables. Stacks are only summed for Seat lines read after IsTourney was set,
                    // so a Table Type line after the seats leaves this at 0 and the size unset.
                    if (System.Convert.ToInt32(TotalStackSize / 4000) > HD.TourneySize)
                    {
                        HD.TourneySize = System.Convert.ToInt32(TotalStackSize / 4000);
                        if (HD.TourneySize > 20)
                        {
                            HD.TourneyTables = 3;
                        }
                        else if (HD.TourneySize > 10)
                        {
                            HD.TourneyTables = 2;
                        }
                    }

                }

            }

            // Normalised here, after both the Table # line and any ***NO TABLE*** replacement have
            // had their chance to supply the name.
            HD.TableName = CommonFunctions.FixTableName(HD.TableName);

            // A hand with no blinds line or no hand number is reported as "Parsing Error" even if
            // every line parsed.
            if (HD.BigBlindAmount == 0 || HD.GameNumber == "") IsError = true;

            if (IsError)
                return "Parsing Error";
            else
                return null;
        }


        /// <summary>
        /// A hand counts as complete only when the number after "Starting Hand #" equals the first
        /// line after "End Of Hand #" or "End of Hand #", and is not empty.
        /// </summary>
        bool HandIsIncomplete()
        {
            // Starting Hand #128900854 (No Limit Hold'em)
            String GameNumber = CommonFunctions.GetBetween(Hand, "Starting Hand #", "\n", false);

            // Both capitalisations of the end marker are tried; the second only if the first finds
            // nothing.
            String EndOfHand = CommonFunctions.GetBetween(Hand, "End Of Hand #", "", false);
            // End of Hand #128900854 (No Limit Hold'em)
            if(EndOfHand=="") EndOfHand = CommonFunctions.GetBetween(Hand, "End of Hand #", "", false);
            // Cuts anything after the end line so trailing text can't spoil the comparison; this
            // value is trimmed, the start value is not.
            if (EndOfHand.Contains("\n")) EndOfHand = EndOfHand.Substring(0, EndOfHand.IndexOf("\n")).Trim();

            if (GameNumber == EndOfHand && GameNumber !="")
                return false;
            else
                return true;
        }

        /// <summary>
        /// 2 is set by "Dealing Cards" and 3 by the end-of-hand line; states only move forward.
        /// </summary>
        int currentState = 1; // 1 = Intro
        string ParseLine(string Line, int LineNumber)
        {
            // In state 3 every line except "Table #" is ignored, so seat, blind and action lines
            // after the end marker are never read.
            if (currentState == 1) return ParseFirstState(Line, LineNumber);
            if (currentState == 3 && Line.StartsWith("Table #")) return ParseFirstState(Line, LineNumber);
            if( currentState == 2) return ParseSecondState(Line, LineNumber);

            return null;
        }

        // Called while currentState == 1, 3
        string ParseFirstState(string Line, int LineNumber)
        {
            #region Seat xx:
            if (Line.StartsWith("Seat "))
            {
                // Examples:
                //  "Seat 1: Player1 - $1500"
                //  "Seat 1: Player2 - $10 - (away from table) - (Deposit Free: $10.00)"
                PlayerSeat Seat = new PlayerSeat();
                // For "Seat 1: Player1 - $1500" the seat is 1 and the stack is the text between "
                // - " and the "(" appended below, "$1500", trimmed to 1500.
                Seat.SeatNumber = Int32.Parse(CommonFunctions.GetBetween(Line, "Seat ", ":", false));
                Seat.PlayerName = CommonFunctions.GetBetween(Line, ":", " - ", false);

                // Cuts a bounty suffix so the name matches the one used on later action lines.
                if (Seat.PlayerName.Contains(" (bounty value")) Seat.PlayerName = Seat.PlayerName.Substring(0, Seat.PlayerName.IndexOf(" (bounty value"));

                // Added the a "(" at the end of the line, just in case there are no brackets
                Seat.StackSize = Decimal.Parse(CommonFunctions.GetBetween(Line + "(", " - ", "(", false).Trim('$', ' '));
                // Kept for both game types; only CheckTourneyFinishes uses it.
                if (Seat.SeatNumber > MaxSeatNumber) MaxSeatNumber = Seat.SeatNumber;
                playersAtSeats.Add(Seat.SeatNumber, Seat);

                // Logged for every Seat line, including a second seat for a player already seen.
                HandLines.Add(new HandLine(Seat.PlayerName, "Seat", Seat.SeatNumber, Seat.StackSize.ToString()));

                // Might be a double seat
                if (!playerStackSizes.ContainsKey(Seat.PlayerName))
                {
                    // Only the first seat of a name is kept in these maps; its stack is the cap
                    // used by CallBet and IncreaseBet, and every later action line needs the name
                    // to be here.
                    playerStackSizes.Add(Seat.PlayerName, Seat.StackSize);
                    playerPutInThisStreet.Add(Seat.PlayerName, 0);
                    playerPutInThisHand.Add(Seat.PlayerName, 0);
                    seatMap[Seat.PlayerName] = Seat.SeatNumber;

                    // Lines ending with "(away from table)" mark the player as sitting out.
                    if (Line.EndsWith("(away from table)")) sittingOutList.Add(Seat.PlayerName);
                }

                // Tournament stacks are summed for the field-size estimate. Ring games instead
                // widen MaxTableSeats from seat numbers; a 6 is kept after parsing.
                if (HD.IsTourney)
                {
                    TotalStackSize += Seat.StackSize;
                }
                else
                {
                    // Seat 7 or higher means a ten-seat table; seats 3 to 6 raise a smaller value
                    // to 6 but never lower a 10.
                    if (Seat.SeatNumber > 6)
                        HD.MaxTableSeats = 10;
                    else if (Seat.SeatNumber > 2 && HD.MaxTableSeats < 6)
                        HD.MaxTableSeats = 6;
                }

            }
            #endregion
            #region Table #
            else if (Line.StartsWith("Table #"))
            {
                // A Table # line may also be read in state 3; each branch only writes
                // TourneyNumber while it is still empty.
                if (Line.Contains("STT"))
                {
                    if (String.IsNullOrEmpty(HD.TourneyNumber)) HD.TourneyNumber = CommonFunctions.GetBetween(Line, "STT #", "", true).Trim(); 
                }
                else if (Line.Contains("Tournament"))
                {
                    // The text between "Tournament #" and "Table" is tried first; if that is
                    // empty, the number runs to the next space, with a space appended so it is
                    // found at the end of the line.
                    if (String.IsNullOrEmpty(HD.TourneyNumber)) HD.TourneyNumber = CommonFunctions.GetBetween(Line, "Tournament #", "Table", true).Trim();
                    if (String.IsNullOrEmpty(HD.TourneyNumber)) HD.TourneyNumber = CommonFunctions.GetBetween(Line + " ", "Tournament #", " ", true).Trim(); 
                }
                else if (String.IsNullOrEmpty(HD.TableName))  // The table name is only set if we haven't already found the table name in the file name.
                {
                    // Together with the outer test, this runs only when TableName is null, not
                    // when it is an empty string.
                    if (HD.TableName != "")
                    {
                        // Try to get a name that goes right to the end
                        string tableName = CommonFunctions.GetBetween(Line, " - ", "", false);

                        // worst case, get everything past "Table #"
                        if (tableName == "") tableName = Line.Substring(7);

                        HD.TableName = tableName;
                    }
                }
            }
            #endregion
            #region Starting Hand #
            else if (Line.StartsWith("Starting Hand #"))
            {
                // Fifteen characters is the length of "Starting Hand #", so the number keeps
                // anything after it on the line, matching what HandIsIncomplete compared.
                HD.GameNumber = Line.Substring(15);
            }
            #endregion
            #region Start time of hand:
            else if (Line.StartsWith("Start time of hand: "))
            {
                String HandDate = Line.Substring(20);

                // DateTime.Parse uses the current culture, so the date must be in a form that
                // culture accepts.
                HD.HandDate = DateTime.Parse(HandDate);
                    
            }
            #endregion
            #region Game Type:
            else if (Line.StartsWith("Game Type: "))
            {
                String GameType = Line.Substring(11);

                // Only these three game names are accepted; any other aborts the import with
                // "INVALID_GAME".
                if (GameType == "HOLD'EM")
                    HD.ThePokerGame = PokerGame.TexasHoldem;

                else if (GameType == "OMAHA")
                    HD.ThePokerGame = PokerGame.Omaha;

                else if (GameType == "OMAHA HI/LO")
                    HD.ThePokerGame = PokerGame.OmahaHiLo;
                else
                    return "INVALID_GAME";
            }
            #endregion
            #region Limit Type:
            else if (Line.StartsWith("Limit Type: "))
            {
                String GameType = Line.Substring(12);

                // Only these three limit types are accepted, mapped to the PokerGameType values
                // named here whatever the game is; anything else aborts with "INVALID_GAME".
                if (GameType == "NO LIMIT")
                    HD.ThePokerGameType = PokerGameType.NLHoldem;

                else if (GameType == "POT LIMIT")
                    HD.ThePokerGameType = PokerGameType.PLHoldem;

                else if (GameType == "LIMIT")
                    HD.ThePokerGameType = PokerGameType.LIMHoldem;

                else
                    return "INVALID_GAME";
            }
            #endregion
            #region Table Type:
            else if (Line.StartsWith("Table Type: "))
            {
                String TableType = Line.Substring(12);
                if (TableType == "RING")
                    HD.IsTourney = false;
                else if (TableType == "TOURNAMENT")
                {
                    HD.IsTourney = true;
                    if (HD.TourneyNumber == "")
                    {
                        // Reads the static filename set by GetGameNumber, then falls back to the
                        // hand text, taking "Tournament #" up to a space and "STT #" up to a
                        // newline.
                        if (filename.Contains("Tournament #")) HD.TourneyNumber = CommonFunctions.GetBetween(filename, "Tournament #", " ", false).Trim(); 
                        else if (filename.Contains("STT #")) HD.TourneyNumber = CommonFunctions.GetBetween(filename + ".", "STT #", ".", false).Trim(); 

                        if (HD.TourneyNumber == "" && Hand.Contains("Tournament #")) HD.TourneyNumber = CommonFunctions.GetBetween(Hand, "Tournament #", " ", false).Trim(); 
                        if (HD.TourneyNumber == "" && Hand.Contains("STT #")) HD.TourneyNumber = CommonFunctions.GetBetween(Hand, "STT #", "\n", false).Trim(); 
                    }

                }
            }
            #endregion
            #region Money Type:
            else if (Line.StartsWith("Money Type: "))
            {
                String MoneyType = Line.Substring(12);

                // Both names set RealMoney to true; "$" leaves it as it was; any other value
                // aborts with "INVALID_GAME".
                if (MoneyType == "REAL MONEY")
                    HD.RealMoney = true;
                else if (MoneyType == "TOURNAMENT CHIPS")
                    HD.RealMoney = true;
                else if (MoneyType == "$")
                {
                }
                else
                    return "INVALID_GAME";
            }
            #endregion
            #region Blinds are now:
            else if (Line.StartsWith("Blinds are now "))
            {
                // For "Blinds are now $1/$2" the text after the prefix is "$1/$2", giving 1 and 2.
                String[] BigSmallBlinds = Line.Substring(15).Split('/');
                HD.SmallBlindAmount = Decimal.Parse(BigSmallBlinds[0].Trim('$', ' '));
                HD.BigBlindAmount = Decimal.Parse(BigSmallBlinds[1].Trim('$', ' '));

                // Once more for luck
                if (HD.SmallBlindAmount == 0) HD.SmallBlindAmount = 1;
                // Forcing zero blinds to 1 means a hand with this line never fails the
                // BigBlindAmount check in Import.
                if (HD.BigBlindAmount == 0) HD.BigBlindAmount = 1;
            }
            #endregion
            #region Level x: Blinds - 
            else if (Line.StartsWith("Level ") && Line.Contains(":Blinds - "))
            {
                // "Level 18:Blinds - $50, $100:End Of Level"
                // "Level 18:Blinds - $50, $100"

                String[] BigSmallBlinds = Line.Substring(Line.IndexOf("Blinds - ") + 9).Split(',');
                HD.SmallBlindAmount = Decimal.Parse(BigSmallBlinds[0].Trim('$', ' '));
                // For "Level 18:Blinds - $50, $100:End Of Level" the second part is " $100:End Of
                // Level"; cutting at ":" leaves 100.
                HD.BigBlindAmount = Decimal.Parse(BigSmallBlinds[1].Split(':')[0].Trim('$', ' '));

                // Once more for luck
                if (HD.SmallBlindAmount == 0) HD.SmallBlindAmount = 1;
                if (HD.BigBlindAmount == 0) HD.BigBlindAmount = 1;

            }
            #endregion
            #region Button is at seat
            else if (Line.StartsWith("Button is at seat "))
            {
                // Both prefixes are measured exactly: 18 characters here, 22 for the "Moving
                // Button" form.
                HD.ButtonSeat = Int32.Parse(Line.Substring(18));
            }
            #endregion
            #region Moving Button to seat:
            else if(Line.StartsWith("Moving Button to seat "))
            {
                HD.ButtonSeat = Int32.Parse(Line.Substring(22));
            }
            #endregion
            #region Dealing Cards
            else if (Line == "Dealing Cards")
            {
                // From here header lines are no longer parsed, so seats, table and game type must
                // all come before "Dealing Cards"; the tourney data is then read from the table
                // name already found.
                currentState = 2;
                GetTourneyData();
            }
            #endregion
            #region Returning
            else if (Line.StartsWith("Returning "))
            {
                HandLine curLine = new HandLine();
                // The amount is the first word after "Returning " and the player is the word after
                // " to ", so a name with a space is cut at its first word.
                curLine.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "Returning ", " ", false).Replace("$",""));
                curLine.Action = "Returned";
                curLine.PlayerName = CommonFunctions.GetBetween(Line, " to ", " ", false);

                HandLines.Add(curLine);

                // The name must already be a key from a Seat line; the amount leaves both put-in
                // totals and is counted as winnings.
                playerPutInThisStreet[curLine.PlayerName] = playerPutInThisStreet[curLine.PlayerName] - curLine.Amount;
                playerPutInThisHand[curLine.PlayerName] = playerPutInThisHand[curLine.PlayerName] - curLine.Amount;

                if (!playerWinnings.ContainsKey(curLine.PlayerName)) playerWinnings.Add(curLine.PlayerName, 0);
                playerWinnings[curLine.PlayerName] = playerWinnings[curLine.PlayerName] + curLine.Amount;

            }
            #endregion
            else if (Line == "Level up!")
            {
            }
            else
            {
                // Get the first word as the player
                int splitLoc = Line.IndexOf(' ');
                // Everything before the first space is treated as the player name and the rest as
                // the action.
                string player = Line.Substring(0, splitLoc);
                string action = Line.Substring(splitLoc + 1);

                // Get out if there's a colon at the end of the player name (like One:)
                if (player.EndsWith(":")) return null;
                if (action.EndsWith(".")) return null;

                // Returns null for every line; an action it doesn't recognise is dropped.
                return ParseBlindsAction(player, action, LineNumber);
            }

            return null;
        }

        /// <summary>
        /// Handles blinds, antes and other posts seen before "Dealing Cards". Each bet helper runs
        /// before the totals are raised, so it sees the player's chips before this post.
        /// </summary>
        private string ParseBlindsAction(string Player, string Line, int LineNumber)
        {
            if (Line.StartsWith("posts small blind"))
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;

                // " (all-in)" is removed first so the first parenthesised text is the amount:
                // "posts small blind ($1)" gives 1.
                Action.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line.Replace(" (all-in)",""),"(",")",false).Trim('$', ' '));
                Action.Action = "PostedSB";

                // A blind opens the betting, so it sets LastBetValue and later counts as the
                // amount others must call.
                IncreaseBet(Action.Amount, Action.PlayerName);
                playerPutInThisStreet[Action.PlayerName] = playerPutInThisStreet[Action.PlayerName] + Action.Amount;
                playerPutInThisHand[Action.PlayerName] = playerPutInThisHand[Action.PlayerName] + Action.Amount;

                HandLines.Add(Action);

            }
            else if (Line.StartsWith("posts big blind"))
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;
                Action.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line.Replace(" (all-in)", ""), "(", ")", false).Trim('$', ' '));
                Action.Action = "PostedBB";

                IncreaseBet(Action.Amount, Action.PlayerName);
                playerPutInThisStreet[Action.PlayerName] = playerPutInThisStreet[Action.PlayerName] + Action.Amount;
                playerPutInThisHand[Action.PlayerName] = playerPutInThisHand[Action.PlayerName] + Action.Amount;


                HandLines.Add(Action);

            }
            else if (Line.StartsWith("posts ante of"))
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;

                // "posts ante of [$16.00]"
                Action.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line.Replace(" (all-in)", ""), "posts ante of ", "", false).Replace("$",""));
                Action.Action = "PostedAnte";

                // An ante goes only into the hand total, not the street total, so it neither
                // counts toward a call nor changes LastBetValue.
                playerPutInThisHand[Action.PlayerName] = playerPutInThisHand[Action.PlayerName] + Action.Amount;


                HandLines.Add(Action);
                // HD.Ante keeps the largest ante posted in the hand.
                if (Action.Amount > HD.Ante) HD.Ante = Action.Amount;

            }
            else if (Line.StartsWith("posts "))
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;
                // " dead" is appended so the search finds an end in both forms: "posts $2 dead"
                // gives "$2 dead dead", read as 2; "posts $2" gives "$2 dead", also 2.
                Action.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line.Replace(" (all-in)", "") + " dead", "posts ", " dead", false).Replace("$", ""));
                if (Action.Amount > 0)
                {
                    // A dead post only adds to the hand total; a live post also counts as a call
                    // on this street and adds to the street total. Zero amounts are not logged at
                    // all.
                    if (Line.EndsWith("dead"))
                        Action.Action = "PostedDead";
                    else
                    {
                        Action.Action = "PostedBlind";
                        CallBet(Action.Amount, Action.PlayerName);
                        playerPutInThisStreet[Action.PlayerName] = playerPutInThisStreet[Action.PlayerName] + Action.Amount;
                    }
                    playerPutInThisHand[Action.PlayerName] = playerPutInThisHand[Action.PlayerName] + Action.Amount;

                    HandLines.Add(Action);

                }

            }

           return null;
        }

        /// <summary>
        /// Parses lines after "Dealing Cards". The separate if for the end-of-hand line still works
        /// as part of the chain because every branch above it returns.
        /// </summary>
        private string ParseSecondState(string Line, int LineNumber)
        {
            #region Seat xx
            if (Line.StartsWith("Seat "))
            {
                return null;
            }
            #endregion
            #region Dealing Cards
            else if (Line == "Dealing Cards")
            {
                // Dealing Cards keeps appearing between betting rounds
                return null;
            }
            #endregion
            #region No Rake Taken
            else if (Line == "No Rake Taken")
            {
                return null;
            }
            #endregion
            #region End Of Hand
            if (Line.StartsWith("End Of Hand #") || Line.StartsWith("End of Hand #"))
            {
                // After this only "Table #" lines are read, so summary lines after the end marker
                // add nothing.
                currentState = 3;
                return null;
            }
            #endregion
            #region Dealing
            else if (Line.StartsWith("Dealing ["))
            {
                HandLine Action = new HandLine();
                Action.Action = "HeroCards";
                // Removing "][" joins "[Ah][Kd]" into "[AhKd]" so the text between the first
                // brackets holds all the cards.
                Action.Cards = CommonFunctions.GetBetween(Line.Replace("][", ""), "[", "]", false).Replace(" ", "");
                Action.Cards = FixCards(Action.Cards);
                // The player is whatever follows the first "to" in the line.
                Action.PlayerName = CommonFunctions.GetBetween(Line, "to", "", false);
                HandLines.Add(Action);
            }
            #endregion
            #region Dealing Flop
            else if (Line.StartsWith("Dealing Flop"))
            {
                // The uncalled bet must be settled from this street's totals before
                // ZeroOutPlayerPutIn clears them; in the other order it would be lost.
                FixUncalledBets();
                ZeroOutPlayerPutIn();

                HandLine Action = new HandLine();
                Action.Action = "DealingFlop";
                Action.Cards = CommonFunctions.GetBetween(Line.Replace("][", ""), "[", "]", false).Replace(" ", "");
                Action.Cards = FixCards(Action.Cards);

                HandLines.Add(Action);
            }
            #endregion
            #region Dealing Turn
            else if (Line.StartsWith("Dealing Turn"))
            {
                FixUncalledBets();
                ZeroOutPlayerPutIn();

                HandLine Action = new HandLine();
                Action.Action = "DealingTurn";
                Action.Cards = CommonFunctions.GetBetween(Line.Replace("][", ""), "[", "]", false).Replace(" ", "");
                Action.Cards = FixCards(Action.Cards);
                HandLines.Add(Action);
            }
            #endregion
            #region Dealing River
            else if (Line.StartsWith("Dealing River"))
            {
                FixUncalledBets();
                ZeroOutPlayerPutIn();
                
                HandLine Action = new HandLine();
                Action.Action = "DealingRiver";
                Action.Cards = CommonFunctions.GetBetween(Line.Replace("][", ""), "[", "]", false).Replace(" ", "");
                Action.Cards = FixCards(Action.Cards);
                HandLines.Add(Action);
            }
            #endregion
            #region Taking Rake of
            else if (Line.StartsWith("Taking Rake of"))
            {
                // Taking Rake of $3.95, $3.95 to be pooled for net tax computation
                return null;
            }
            #endregion
            #region Returning
            else if (Line.StartsWith("Returning "))
            {
                HandLine curLine = new HandLine();
                // Same handling as the pre-deal Returning branch: the amount leaves both totals
                // and is added to winnings.
                curLine.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "Returning ", " ", false).Replace("$", ""));
                curLine.Action = "Returned";
                curLine.PlayerName = CommonFunctions.GetBetween(Line, " to ", " ", false);

                HandLines.Add(curLine);

                playerPutInThisStreet[curLine.PlayerName] = playerPutInThisStreet[curLine.PlayerName] - curLine.Amount;
                playerPutInThisHand[curLine.PlayerName] = playerPutInThisHand[curLine.PlayerName] - curLine.Amount;

                if (!playerWinnings.ContainsKey(curLine.PlayerName)) playerWinnings.Add(curLine.PlayerName, 0);
                playerWinnings[curLine.PlayerName] = playerWinnings[curLine.PlayerName] + curLine.Amount;
            }
            #endregion
            else
            {
                // Get the first word as the player
                int splitLoc = Line.IndexOf(' ');
                string player = Line.Substring(0, splitLoc);
                string action = Line.Substring(splitLoc + 1);

                // Get out if there's a colon at the end of the player name (like One:)
                if (player.EndsWith(":")) return null;
                if (action.EndsWith(".")) return null;

                // Returns null for every line; unrecognised actions are dropped.
                return ParseAction(player, action, LineNumber);
            }


            return null;
        }

 
        /// <summary>
        /// Amounts in calls, bets and raises are read as the player's total for the street, so what
        /// the player has already put in this street is taken off to get the chips added by this
        /// action.
        /// </summary>
        private string ParseAction(string Player, string Line, int LineNumber)
        {
            #region folds
            if (Line == "folds")
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;
                Action.Action = "Folds";

                HandLines.Add(Action);

            }
            #endregion
            #region checks
            else if (Line == "checks")
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;
                Action.Action = "Checks";

                HandLines.Add(Action);
            }
            #endregion
            #region doesn't show
            else if (Line == "doesn't show")
            {
                return null;
            }
            #endregion
            #region calls $10
            else if (Line.StartsWith("calls "))
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;
                // Example: a small blind of 1 that "calls $2" adds 1, bringing its street total to
                // 2.
                Action.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line + " ", "calls ", " ", false).Replace("$", "")) - playerPutInThisStreet[Player];
                Action.Action = "Calls";
                CallBet(Action.Amount, Action.PlayerName);
                playerPutInThisStreet[Action.PlayerName] = playerPutInThisStreet[Action.PlayerName] + Action.Amount;
                playerPutInThisHand[Action.PlayerName] = playerPutInThisHand[Action.PlayerName] + Action.Amount;

                HandLines.Add(Action);
            }
            #endregion
            #region bets $10
            else if (Line.StartsWith("bets "))
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;
                Action.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line + " ", "bets ", " ", false).Replace("$", "")) - playerPutInThisStreet[Player];
                Action.Action = "Bets";
                IncreaseBet(Action.Amount, Action.PlayerName);
                playerPutInThisStreet[Action.PlayerName] = playerPutInThisStreet[Action.PlayerName] + Action.Amount;
                playerPutInThisHand[Action.PlayerName] = playerPutInThisHand[Action.PlayerName] + Action.Amount;


                HandLines.Add(Action);

            }
            #endregion
            #region raises to $6
            else if (Line.StartsWith("raises to "))
            {
                HandLine Action = new HandLine();
                Action.PlayerName = Player;
                // Example: a big blind of 2 that "raises to $6" adds 4. IncreaseBet first treats
                // it as calling the old bet of 2, then raises LastBetValue to 6.
                Action.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line + " ", "raises to ", " ", false).Replace("$", "")) - playerPutInThisStreet[Player];
                Action.Action = "Raises";
                IncreaseBet(Action.Amount, Action.PlayerName);

                playerPutInThisStreet[Action.PlayerName] = playerPutInThisStreet[Action.PlayerName] + Action.Amount;
                playerPutInThisHand[Action.PlayerName] = playerPutInThisHand[Action.PlayerName] + Action.Amount;

                HandLines.Add(Action);

            }
            #endregion
            #region folds and shows 
            else if (Line.StartsWith("folds and shows "))
            {
                // A fold that shows cards gives two records: the fold and, unless the cards
                // contain "XX", the show.
                HandLine Action = new HandLine();
                Action.PlayerName = Player;
                Action.Action = "Folds";
                HandLines.Add(Action);

                HandLine ShowAction = new HandLine();
                ShowAction.Action = "Shows";
                ShowAction.Cards = CommonFunctions.GetBetween(Line.Replace("][", ""), "[", "]", false).Replace(" ", "");
                ShowAction.Cards = FixCards(ShowAction.Cards);

                ShowAction.PlayerName = Player;
                
                if(!ShowAction.Cards.Contains("XX")) // Don't add in cases where it shows XX as a bug
                 HandLines.Add(ShowAction);
            }
            #endregion
            else if (Line.StartsWith("shows "))
            {
                // shows [8s][Qd]
                HandLine ShowAction = new HandLine();
                ShowAction.Action = "Shows";
                ShowAction.Cards = CommonFunctions.GetBetween(Line.Replace("][", ""), "[", "]", false).Replace(" ", "");
                ShowAction.Cards = FixCards(ShowAction.Cards);

                ShowAction.PlayerName = Player;

                if (!ShowAction.Cards.Contains("XX")) // Don't add in cases where it shows XX as a bug
                    HandLines.Add(ShowAction);


            }
            else if (Line.Contains(" bounty prize"))
            {
                // Logged as TourneyWinnings and, unlike pot wins, not added to playerWinnings, so
                // it doesn't affect the calculated finishes.
                HandLine WinAction = new HandLine();
                WinAction.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, "wins ", " bounty prize", false).Replace("$", ""));
                WinAction.Action = "TourneyWinnings";
                WinAction.PlayerName = Player;

                HandLines.Add(WinAction);
            }
            #region wins $10
            else if (Line.StartsWith("wins "))
            {
                HandLine WinAction = new HandLine();
                WinAction.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line + " ", "wins ", " ", false).Replace("$", ""));
                WinAction.Action = "Wins";
                WinAction.PlayerName = Player;

                HandLines.Add(WinAction);

                if (!playerWinnings.ContainsKey(WinAction.PlayerName)) playerWinnings.Add(WinAction.PlayerName, 0);
                playerWinnings[WinAction.PlayerName] = playerWinnings[WinAction.PlayerName] + WinAction.Amount;
            }
            #endregion
            #region ties
            else if (Line.StartsWith("ties, and wins "))
            {
                HandLine WinAction = new HandLine();
                WinAction.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line + " ", "ties, and wins ", " ", false).Replace("$",""));
                WinAction.Action = "Wins";
                WinAction.PlayerName = Player;

                HandLines.Add(WinAction);

                if (!playerWinnings.ContainsKey(WinAction.PlayerName)) playerWinnings.Add(WinAction.PlayerName, 0);
                playerWinnings[WinAction.PlayerName] = playerWinnings[WinAction.PlayerName] + WinAction.Amount;
            }
            else if (Line.StartsWith("ties side pot #"))
            {
                HandLine WinAction = new HandLine();
                // The amount is read after "wins " anywhere in the line, past the side pot number.
                WinAction.Amount = Decimal.Parse(CommonFunctions.GetBetween(Line + " ", "wins ", " ", false).Replace("$", ""));
                WinAction.Action = "Wins";
                WinAction.PlayerName = Player;

                HandLines.Add(WinAction);

                if (!playerWinnings.ContainsKey(WinAction.PlayerName)) playerWinnings.Add(WinAction.PlayerName, 0);
                playerWinnings[WinAction.PlayerName] = playerWinnings[WinAction.PlayerName] + WinAction.Amount;

            }
            #endregion
            return null;
        }

        /// <summary>
        /// Runs once, on "Dealing Cards". Table names starting with "STT" fix the table count at 1
        /// and take the number after their first five characters; other names take the text from
        /// "#" to a space.
        /// </summary>
        private void GetTourneyData()
        {
            if (HD.IsTourney && HD.TableName != null) // TableName is null in diagnostics
            {
                if (HD.TableName.StartsWith("STT"))
                {
                    HD.TourneyTables = 1; // Always have one table

                    // Should've already had tourney number from Table #
                    if (HD.TourneyNumber == "") HD.TourneyNumber = HD.TableName.Substring(5);
                }
                else
                {
                    if (HD.TourneyNumber == "") HD.TourneyNumber = CommonFunctions.GetBetween(HD.TableName, "#", " ", false);
                }

                // One last check for the tourneyid
                if (HD.TourneyNumber == "") HD.TourneyNumber = HD.HandDate.ToString("MMddyyyyHH");
            
            }

        }

        private void ZeroOutPlayerPutIn()
        {
            // Keys are copied first so the dictionary isn't written while it is being enumerated.
            List<String> keysToSet = new List<string>();
            foreach (KeyValuePair<String, Decimal> playerPutInKVP in playerPutInThisStreet)
            {
                keysToSet.Add(playerPutInKVP.Key);
            }

            for (int i = 0; i < keysToSet.Count; i++)
            {
                playerPutInThisStreet[keysToSet[i]] = 0;
            }
            LastBetValue = 0;
            LastCalledBet = 0;
        }

        /// <summary>
        /// CallBet runs first, while LastBetValue still holds the old bet, so a raise also counts
        /// as matching the previous bet. The new street total is capped at the player's remaining
        /// stack. Example: big blind 2, raise to 6 gives LastCalledBet 2 and LastBetValue 6; if
        /// everyone folds, FixUncalledBets returns 4.
        /// </summary>
        private void IncreaseBet(Decimal betValue, string playerName)
        {
            CallBet(betValue, playerName);

            if (betValue + playerPutInThisHand[playerName] > playerStackSizes[playerName])
                betValue = playerStackSizes[playerName] - playerPutInThisHand[playerName];
            else
                betValue += playerPutInThisStreet[playerName];

            if (betValue > LastBetValue) LastBetValue = betValue;
        }

        private void CallBet(Decimal calledValue, string playerName)
        {
            // If the call would take more than the stack, the value becomes the chips the player
            // has left; otherwise it is the new street total.
            if (calledValue + playerPutInThisHand[playerName] > playerStackSizes[playerName])
                calledValue = playerStackSizes[playerName] - playerPutInThisHand[playerName];
            else
                calledValue += playerPutInThisStreet[playerName];

            if (calledValue > LastCalledBet)
            {
                // LastCalledBet never goes above LastBetValue: a short all-in call to a total of 4
                // against a bet of 6 leaves it at 4.
                if (calledValue < LastBetValue)
                    LastCalledBet = calledValue;
                else
                    LastCalledBet = LastBetValue;
            }
        }

        /// <summary>
        /// Only one player, the first found whose street total reaches LastBetValue, gets
        /// LastBetValue minus LastCalledBet back, logged as Returned, taken off both totals and
        /// added to winnings.
        /// </summary>
        private void FixUncalledBets()
        {
            if (LastBetValue > LastCalledBet)
            {
                foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                {
                    if (kvp.Value >= LastBetValue)
                    {
                        HandLine uncalledReturn = new HandLine ();
                        uncalledReturn.Action = "Returned";
                        uncalledReturn.PlayerName = kvp.Key;
                        uncalledReturn.Amount = LastBetValue - LastCalledBet;
                        HandLines.Add(uncalledReturn);
                        playerPutInThisStreet[kvp.Key] = playerPutInThisStreet[kvp.Key] - uncalledReturn.Amount;
                        playerPutInThisHand[kvp.Key] = playerPutInThisHand[kvp.Key] - uncalledReturn.Amount;
                        if (!playerWinnings.ContainsKey(uncalledReturn.PlayerName)) playerWinnings.Add(uncalledReturn.PlayerName, 0);
                        playerWinnings[uncalledReturn.PlayerName] = playerWinnings[uncalledReturn.PlayerName] + uncalledReturn.Amount;
                        
                        break;
                    }
                }
            }
        }

        private void CheckTourneyFinishes()
        {
            // For tournaments the table size comes only from the highest seat used: seat 5 gives
            // 6, seat 8 gives 10.
            if (MaxSeatNumber <= 2) HD.MaxTableSeats = 2;
            else if (MaxSeatNumber <= 6) HD.MaxTableSeats = 6;
            else HD.MaxTableSeats = 10;

            // Each entry returned is logged as a TourneyFinished record, with its number stored in
            // Amount.
            Dictionary<String, int> calculatedFinishes = CommonFunctions.GetCalculatedFinishes(playerStackSizes, playerPutInThisHand, playerWinnings);

            if (calculatedFinishes.Count > 0)
            {
                foreach (KeyValuePair<String, int> calcFin in calculatedFinishes)
                {
                    HandLine Action = new HandLine();
                    Action.PlayerName = calcFin.Key;
                    Action.Action = "TourneyFinished";
                    Action.Amount = calcFin.Value;
                    HandLines.Add(Action);
                }
            }
        }

        /// <summary>
        /// Upper-cases everything, then lower-cases only the suit letters C, D, H and S: "ahkd"
        /// becomes "AhKd", and ranks such as "T" stay upper case.
        /// </summary>
        private string FixCards(string OldCards)
        {
            if (OldCards.Length == 0) return OldCards; // For empty cards, no work to do

            string NewCards = "";
            OldCards = OldCards.ToUpper();
            for (int i = 0; i < OldCards.Length; i++)
            {
              char currentChar = OldCards[i];
              switch (currentChar)
              {
                case 'C':
                    NewCards += 'c';
                    break;
                case 'D':
                    NewCards += 'd';
                    break;
                case 'H':
                    NewCards += 'h';
                    break;
                case 'S':
                    NewCards += 's';
                    break;
                default:
                    NewCards += currentChar;
                    break;
              }
            }

            return NewCards;
        }

    } // end class PkrImporter
} // End namespace
