/*
 * Parses one hand-history text from a semicolon-and-keyword line format into the shared hand state
 * inherited from BaseParser, and supplies the text-slicing helper, parser selection and error
 * types used around it. BOSS.Match scores raw text so that Matcher, which finds parser classes by
 * reflection, can pick this parser. The parser then walks the lines through a state machine:
 * header, seats, blinds, hole cards, then main actions. Each handler either consumes the line or
 * adds the next state and loops the line so the next handler sees it again. Cash amounts are read
 * as whole numbers and divided by 100, while tournament amounts are used as read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Linq;
using System.Text.RegularExpressions;
using BelteLin.Infrastructure;

namespace IxreTro.Parsers
{
    /// <summary>
    /// Line-by-line parser for one hand. GetGameNumber decides whether the hand is a tournament,
    /// and most amount parsing below depends on that flag, so header parsing must run before any
    /// seat or action line.
    /// </summary>
    class BOSS : BaseParser
    {
        private string HeaderLine;

        static public SitesType Site = SitesType.Boss;
        static public HandImportType ImporterType = HandImportType.StandardHand;
        /// <summary>
        /// Single-element array, also exposed through string_HandSplitText, which returns its first
        /// element.
        /// </summary>
        static public string[] HandSplitText = { "started on Table " };
        static public string string_HandSplitText
        {
            get
            {
                return HandSplitText[0];
            }
        }

        // Indicate whether the object is a valid one for processing.
        static public int Match(string Hand, string Filename)
        {
            // Either marker alone gives a score of 100, which Matcher accepts at once without
            // trying further parsers; any other text scores -1, which Matcher treats as no match.
            if (Hand.Contains(";Player: ") || Hand.Contains(";Hand: "))
                return 100;
            else
                return -1;
        }

        public override string GetGameNumber()
        {
            // For a tournament the id is the tournament id joined to the text between ".hand." and
            // the next space; otherwise it is the text after ";Hand: " up to the first "." joined
            // to that same suffix.
            string strTmpId = With(Hand).From("Tournament Id: ").To("\n").ToString().Trim();
            string strGameId = "";

            if (strTmpId == "")
            {
                strGameId = With(Hand).From(";Hand: ").To(".").ToString() + With(Hand).From(".hand.").To(" ").ToString().Trim();
            }
            else
            {
                // Setting the tournament flag here is a side effect that ParseBlinds, ParseSeat
                // and ParseAction rely on to decide whether to divide amounts by 100, so this
                // method must run first in ParseHeader.
                strGameId = strTmpId + With(Hand).From(".hand.").To(" ").ToString().Trim();
                HD.TourneyNumber = strTmpId;
                HD.IsTourney = true;
            }
            return strGameId;
        }

        /// <summary>
        /// All four markers must be present; a hand missing any one of them is rejected.
        /// </summary>
        protected override bool IsValidHand()
        {
            // Simple validation test to check for tell tail signs of a real hand importable hand history.
            if (Hand.Contains("- Name: ") &&
                Hand.Contains("paid a Blind") &&
                Hand.Contains("Card Dealt to Player:") &&
                Hand.Contains(" ended"))
                return true;
            else
                return false;
        }

        protected override bool IsRealMoney()
        {
            return true;
        }

        protected override void PreProcessHand()
        {
            // Initial steps before any hand history splitting etc.
            DetermineTourneyPrizes = false;

            // A seat numbered 0 sets this flag, and every seat number read later (ParseSeat,
            // ParseAction, the "left seat" handler) is then incremented by one, so seats are
            // counted from 1.
            if (Hand.Contains("Seat: 0 "))
            {
                AdjustSeatZero = true;
            }

            //Extract currency
            if (Hand.Contains("Currency: EUR"))
                HD.Currency = CurrencyType.Currency_Euro;
            else if (Hand.Contains("Currency: GBP"))
                HD.Currency = CurrencyType.Currency_GBP;
            else if (Hand.Contains("Currency: SEK"))
                HD.Currency = CurrencyType.Currency_SEK;
            else
                HD.Currency = CurrencyType.Currency_USD;
        }

        protected override void AfterLinesSplit()
        {
            // A hand of seven or fewer raw lines is rejected as invalid.
            if (RawLines.Length <= 7)
                SetError(ErrorType.InvalidHand, "The hand is too short");
        }

        protected override void ProcessLine()
        {
            // This code assumes that the state of the current line was determined at some point by an appropriate preceding
            // state handler, and just processes appropriately.
            bool Processed = false;
            // Only the most significant state is dispatched, so once a later state has been added,
            // the earlier handlers no longer see any lines.
            ParsingState State = MostSignificantState();
            switch (State)
            {
                case ParsingState.LineByLineStarted:
                    Processed = ProcessStateHeader();
                    break;
                case ParsingState.ProcessedHeader:
                    Processed = ProcessStateSeat();
                    break;
                case ParsingState.ProcessedPlayers:
                    Processed = ProcessStateBlinds();
                    break;
                case ParsingState.ProcessedBlinds:
                    Processed = ProcessStateHoleCards();
                    break;
                case ParsingState.ProcessedHoleCards:
                    Processed = ProcessStateMain();
                    break;
            }

            // When the current line is being looped, stop here so it is processed again under the new state.
            if (WillLoop())
                return;

            // This final state is processed for the entire hand.
            if (!Processed)
                Processed = ProcessStateAlways();
        }

        protected override void PostProcessHand()
        {// Make sure the maximum seats at the table covers every player seen in the hand.
            if (Players.Count > HD.MaxTableSeats)
                HD.MaxTableSeats = Players.Count;

            FixUncalledBets();
        }

        protected override void ProcessTourneyData()
        {
        }

        protected override void HandCleanup()
        {
        }

        /* Start of the series of ProcessState---() routines, called at the start of ProcessLine()  */

        private bool ProcessStateHeader()
        {
            // Every header line containing "- Name:" goes through full header parsing; the first
            // "Seat: " line ends the header and is looped so ProcessStateSeat parses it as a seat.
            if (CurrentLine.Contains("- Name:"))
            {
                ParseHeader();
            }
            else if (CurrentLine.Contains("Seat: "))
            {
                AddState(ParsingState.ProcessedHeader);
                LoopCurrentLine();
            }
            else
                return false;
            return true;
        }

        private bool ProcessStateSeat()
        {
            if (CurrentLine.Contains("Seat: "))
            {
                // Seat lines carry the hand timestamp before the first ";", so the date is taken
                // from the first seat line that arrives.
                ParseDateTime();
                ParseSeat();
            }
            else if (CurrentLine.Contains(" Blind "))
            {
                AddState(ParsingState.ProcessedPlayers);
                LoopCurrentLine();
            }
            else
                return false;
            return true;
        }

        private bool ProcessStateBlinds()
        {
            // IndexOf > 0 requires the marker to appear after the first character of the line; a
            // line that starts with the marker is not treated as that action.
            if (CurrentLine.IndexOf(" paid a Blind ") > 0)
            {
                // The blind type number chooses the action: 1 is small blind, 2 is big blind, 0 is
                // extra blind. Any other type returns false, so the line falls through to
                // ProcessStateAlways.
                if (CurrentLine.Contains(" type 1"))
                    ParseAction("smallblind");
                else if (CurrentLine.Contains(" type 2"))
                    ParseAction("bigblind");
                else if (CurrentLine.Contains(" type 0"))
                    ParseAction("extra blind");
                else
                    return false;
            }
            else if (CurrentLine.IndexOf(" makes a Straddle ") > 0)
            {
                ParseAction("straddle");
            }
            else if (CurrentLine.IndexOf(" makes an Ante ") > 0)
            {
                ParseAction("ante");
            }
            else if (CurrentLine.IndexOf(" allin ") > 0)
            {
                ParseAction("allin");
            }
            else if (CurrentLine.IndexOf("Dealt to Player") > 0)
            {
                // The first dealt-card line starts the preflop street with no board cards and is
                // looped into ProcessStateHoleCards.
                SetStreet(StreetType.Preflop, "");
                AddState(ParsingState.ProcessedBlinds);
                LoopCurrentLine();
            }
            else
                return false;
            return true;
        }

        private bool ProcessStateHoleCards()
        {
            // Lines containing "Card{XX}" are consumed without recording any cards; only other
            // "Dealt to Player:" lines set a player's hole cards.
            if (CurrentLine.Contains("Dealt to Player:") && !CurrentLine.Contains("Card{XX}"))
            {
                SetDealtCards(OrigNames_From("Dealt to Player: ").To(" ").ToString(), GetCards());
            }
            else if (!CurrentLine.Contains("Dealt to Player:"))
            {
                // The first line without "Dealt to Player:" moves parsing into the main action
                // state and is reprocessed there.
                AddState(ParsingState.ProcessedHoleCards);
                LoopCurrentLine();
            }
            return true;
        }

        private bool ProcessStateMain()
        {
            // Branch order matters because each test is a plain substring check; the first marker
            // that matches decides how the line is parsed.
            if (CurrentLine.Contains(" Folds"))
            {
                ParseAction("folds");
            }
            else if (CurrentLine.IndexOf("makes a Call") > 0)
            {
                ParseAction("calls");
            }
            else if (CurrentLine.IndexOf(" caps ") > 0)
            {
                ParseAction("caps "); // intentionally leaving a space here
            }
            else if (CurrentLine.IndexOf("makes a Check") > 0)
            {
                ParseAction("checks");
            }
            else if (CurrentLine.IndexOf("makes a Raise") > 0)
            {
                ParseAction("raises");
            }
            else if (CurrentLine.IndexOf("places a Bet") > 0)
            {
                ParseAction("bets");
            }
            else if (CurrentLine.IndexOf("makes an All In") > 0)
            {
                ParseAction("allin");
            }
            else if (CurrentLine.IndexOf("Dealt to Table:") > 0)
            {
                // Each table deal advances the street by one and records the board cards. A table
                // deal that arrives on the river matches no case and is ignored.
                switch (CurrentStreet)
                {
                    case StreetType.Preflop:
                        SetStreet(StreetType.Flop, GetCards());
                        break;
                    case StreetType.Flop:
                        SetStreet(StreetType.Turn, GetCards());
                        break;
                    case StreetType.Turn:
                        SetStreet(StreetType.River, GetCards());
                        break;
                }
            }
            else if (CurrentLine.IndexOf("moves a Bet of") > 0)
            {
                string name = OrigNames_From(";Player ").To(" ").ToString();
                // ToCurrency yields 0 when the rest of the line does not parse as a number, so a
                // zero result is retried with only the text up to the next space.
                decimal moved = From(" of ").ToCurrency();
                if (moved == 0)
                    moved = From(" of ").To(" ").ToCurrency();
                if (!HD.IsTourney)
                    moved /= 100;
                AddWinnings(name, moved, true);
            }
            else if (CurrentLine.Contains(" Mucks "))
            {
                string mucked = GetMuckCards();
                // Eight characters are four two-character cards and four characters are two cards,
                // which is accepted only for Hold'em; any other length is dropped. For example "
                // Mucks Card{AH} Card{KD} Card High" becomes "AhKd", length 4.
                if (mucked.Length == 8 || (mucked.Length == 4 && HD.ThePokerGame == PokerGame.TexasHoldem))// skips "Mucks Card{None}" and other junk
                    MuckCards(OrigNames_From("Player ").To(" Mucks").ToString(), mucked);
            }
            else if (CurrentLine.Contains(" Shows "))
            {
                string shown = GetShowCards();
                if (shown.Length == 8 || (shown.Length == 4 && HD.ThePokerGame == PokerGame.TexasHoldem))// skips "Shows Card{None}" and other junk
                    ShowCards(OrigNames_From("Player ").To(" Shows").ToString(), shown);
            }
            else if (CurrentLine.IndexOf("makes a Win") > 0)
            {
                // Win amounts are taken up to the next space and are converted from cents for cash
                // hands, matching ParseAction.
                decimal ammount = From(" of ").To(" ").ToCurrency();
                if (!HD.IsTourney) ammount /= 100;
                AddWinnings(OrigNames_From(";Player ").To(" ").ToString(), ammount, false);
            }
            else if (CurrentLine.Contains("- Summary -"))
            {
                // The summary line adds a state that ProcessLine does not dispatch, so from here
                // on lines only reach ProcessStateAlways.
                AddState(ParsingState.ProcessedActions);
                LoopCurrentLine();
            }
            else
                return false;
            return true;
        }

        private bool ProcessStateAlways()
        {
            if (CurrentLine.IndexOf("pays a Dead ") > 0)
            {
                ParseAction("dead blind");
            }
            else if (CurrentLine.IndexOf("left seat") > 0)
            {
                // The seat is shifted like every other seat number, and the player's name is kept
                // so that a later action line with no player name can be attributed by
                // ParseAction.
                int seat = From("left seat").ToInt();
                if (AdjustSeatZero) seat++;
                PlayerNameLeftTable = NameFromSeat(seat);
            }
            else
                return false;
            return true;
        }

        // The individual action handlers each call this common action parser with the action being taken.
        private void ParseAction(string actionText)
        {
            // The name comes from ";Player "; without it the seat number on the line is used, and
            // failing that the player last recorded as leaving the table. If none of these apply,
            // the name stays empty.
            string name = OrigNames_From(";Player ").To(" ").ToString();
            if (name == "") // Some actions do not contain a player name, so we have to build it from the seat number
            {
                if (CurrentLine.Contains("Seat: "))
                {
                    int seatNumber = From("Seat: ").ToInt();
                    if (AdjustSeatZero) seatNumber++;
                    name = NameFromSeat(seatNumber);
                }
                else if (PlayerNameLeftTable != "")
                    name = PlayerNameLeftTable;
            }

            decimal amount = 0;
            // An "Amount: " field takes priority and is read up to the next space. Otherwise the
            // text after " of " is used, retried up to the next space when the first read gives 0.
            // A line with neither field has amount 0.
            if (CurrentLine.Contains("Amount: "))
            {
                amount = From("Amount: ").To(" ").ToCurrency();
            }
            else if (CurrentLine.Contains(" of "))
            {
                amount = From(" of ").ToCurrency();
                if (amount == 0)
                {
                    amount = From(" of ").To(" ").ToCurrency();
                }
            }
            // Cash amounts are in cents, so for example "Amount: 250" becomes 2.50; tournament
            // amounts are left as read.
            if (!HD.IsTourney)
                amount /= 100;

            switch (actionText)
            {
                case "ante":
                    AddAction(name, ActionType.Ante, amount);
                    // The hand's ante becomes the largest ante posted, so it can be raised here
                    // but is never lowered.
                    if (amount > HD.Ante)
                        HD.Ante = amount;
                    break;
                case "smallblind":
                    AddAction(name, ActionType.SmallBlind, amount);
                    // The blind is added back onto the player's stack so the recorded starting
                    // stack includes the chips already put in as the blind.
                    adjustPlayerStartStack(name, amount);
                    break;
                case "bigblind":
                    AddAction(name, ActionType.BigBlind, amount);
                    adjustPlayerStartStack(name, amount);
                    break;
                case "extra blind":
                    AddAction(name, ActionType.ExtraBlind, amount);
                    break;
                case "dead blind":
                    AddAction(name, ActionType.DeadBlind, amount);
                    break;
                case "straddle":
                    AddAction(name, ActionType.Raise, amount);
                    break;
                case "posts":
                    AddAction(name, ActionType.ExtraBlind, amount);
                    break;
                case "folds":
                    AddAction(name, ActionType.Fold, amount);
                    break;
                case "checks":
                    AddAction(name, ActionType.Check, amount);
                    break;
                case "calls":
                    AddAction(name, ActionType.Call, amount);
                    break;
                case "caps ":
                    AddAction(name, ActionType.Raise, amount);
                    break;
                case "bets":
                    AddAction(name, ActionType.Bet, amount);
                    break;
                case "raises":
                    AddAction(name, ActionType.Raise, amount);
                    break;
                // All-in lines are recognised so they count as consumed, but no action is recorded
                // for them.
                case "allin":
                    break;
            }
        }

        private void ParseBlinds()
        {
            string stakesStr = "";
            string anteStr = "";
            // The stakes field is expected as "small/big". A missing second part or a non-numeric
            // value makes the indexing or decimal.Parse throw, which ParseHeader turns into a
            // parsing error.
            stakesStr = From("Stakes: ").To(" ").ToString();
            string[] blindsSplit = stakesStr.Split('/');
            if (HD.IsTourney)
            {
                HD.SmallBlindAmount = decimal.Parse(blindsSplit[0]);
                HD.BigBlindAmount = decimal.Parse(blindsSplit[1]);
                anteStr = From("Ante: ").To(" ").ToString();
                HD.Ante = decimal.Parse(anteStr);
            }
            else
            {
                // For a cash header with "Stakes: 50/100", the blinds become 0.5 and 1.
                HD.SmallBlindAmount = decimal.Parse(blindsSplit[0]) / 100;
                HD.BigBlindAmount = decimal.Parse(blindsSplit[1]) / 100;
                anteStr = From("Ante: ").To(" ").ToString();
                HD.Ante = decimal.Parse(anteStr) / 100;
            }
        }

        private String GetTableName()
        {
            // Only a header line with both the name and type markers yields a new name; any other
            // line keeps the current table name.
            if (CurrentLine.Contains("- Name: ") &&
                CurrentLine.Contains(" - Type:"))
            {
                if (CurrentLine.Contains("- Tournament Id: "))
                {
                    // When a non-empty tournament id follows the name, the id is used as the table
                    // name in place of the text between "- Name: " and " - Type:".
                    string tourneyId = CurrentLine.Substring(CurrentLine.IndexOf("- Tournament Id: ") + "- Tournament Id: ".Length).Trim();
                    if (!string.IsNullOrEmpty(tourneyId))
                        return tourneyId;
                }
                return From("- Name: ").To(" - Type:").ToString().Trim();
            }
            else
                return HD.TableName;
        }

        private void ParseGameInfo()
        {
            // The line is lower-cased once, so every game and structure test below matches
            // regardless of case.
            HeaderLine = CurrentLine;

            // Find out game type, PL/NL and currency.
            string GameInfo = CurrentLine.ToLower();

            // The "omaha hi" tests come before the plain "omaha" test, since any text containing
            // "omaha hi" also contains "omaha". A line naming no supported game raises an
            // unsupported-game error.
            if (GameInfo.Contains("omaha hi") || GameInfo.Contains("omahahi)"))
                HD.ThePokerGame = PokerGame.OmahaHiLo;
            else if (GameInfo.Contains("omaha"))
                HD.ThePokerGame = PokerGame.Omaha;
            else if (GameInfo.Contains("holdem"))
                HD.ThePokerGame = PokerGame.TexasHoldem;
            else
                SetError(ErrorType.UnsupportedGame, "Unsupported/unrecognized game type");

            // Betting structure, defaulting to no limit
            if (GameInfo.Contains("potlimit"))
                HD.ThePokerGameType = PokerGameType.PLHoldem;
            else if (GameInfo.Contains("fixedlimit"))
                HD.ThePokerGameType = PokerGameType.LIMHoldem;
            else
                HD.ThePokerGameType = PokerGameType.NLHoldem;

            //Extract currency
            if (CurrentLine.Contains("Currency: EUR"))
                HD.Currency = CurrencyType.Currency_Euro;
            else if (CurrentLine.Contains("Currency: GBP"))
                HD.Currency = CurrencyType.Currency_GBP;
            else if (CurrentLine.Contains("Currency: SEK"))
                HD.Currency = CurrencyType.Currency_SEK;
            else
                HD.Currency = CurrencyType.Currency_USD;
        }

        private int GetMaxTableSeats_cash()
        {
            // Counts seat lines in the whole hand, stopping at the first line containing " paid ",
            // so only seat lines before the first blind are counted.
            string[] AllLines = this.Hand.Split("\n".ToCharArray());
            int playerCount = 0;
            foreach (string l in AllLines)
            {
                if (l.Contains("- Seat: "))
                {
                    playerCount++;
                }
                if (l.Contains(" paid "))
                {
                    break;
                }
            }
            // The count maps to a table size: 2 stays 2; 0, 1 and 3 to 6 give 6; 10 gives 10; 7,
            // 8, 9 and anything above 10 give 9.
            if (playerCount == 2)
                return 2;
            if (playerCount <= 6)
                return 6;

            if (playerCount == 10)
                return 10;

            return 9;
        }

        private int GetMaxTableSeats_tourney()
        {
            int iTable = 0;
            // With more than one hand in AllHands, the first one containing a seat line is used;
            // with one hand, index 0 is used.
            if (AllHands.Length > 1)
            {
                foreach (string sHand in AllHands)
                {
                    if (sHand.Contains("- Seat: "))
                    {
                        break;
                    }
                    iTable++;
                }
            }
            // An empty chosen hand gives the default of 9 seats.
            if (AllHands[iTable] == "")
                return 9;
            string[] AllLines = AllHands[iTable].Split("\n".ToCharArray());
            int iCount = 0;
            foreach (string l in AllLines)
            {
                if (l.Contains("- Seat: "))
                {
                    iCount++;
                }
                if (l.Contains(" paid "))
                {
                    break;
                }
            }
            // Same counting as the cash version, but with a 5-seat size: 0, 1 and 3 to 5 give 5; 6
            // gives 6; 2 and 10 stay as they are; anything else gives 9.
            if (iCount == 2)
                return 2;
            if (iCount <= 5)
                return 5;
            if (iCount <= 6)
                return 6;
            if (iCount == 10)
                return 10;
            else
                return 9;
        }

        private void ParseHeader()
        {
            try
            {
                // Order matters: the game number sets the tournament flag, which ParseBlinds and
                // the choice of seat-count routine read. The table name comes last and can use the
                // tournament id.
                HD.GameNumber = GetGameNumber();
                if (HD.GameNumber == String.Empty)
                    SetError(ErrorType.ParsingError, "Game number couldn't be parsed");

                ParseGameInfo();
                ParseBlinds();

                if (HD.IsTourney)
                {
                    ParseTourneyInfo();
                    HD.MaxTableSeats = GetMaxTableSeats_tourney();
                }
                else
                {
                    HD.MaxTableSeats = GetMaxTableSeats_cash();
                }

                HD.TableName = GetTableName();
            }
            catch (Exception ex)
            {
                // Any exception from the header steps, such as a malformed stakes or ante value,
                // becomes a parsing error instead of escaping the parser.
                SetError(ErrorType.ParsingError, "Error parsing header: " + ex.Message);
            }
        }

        private void ParseRebuy()
        {
            string name = From(";Player ").To(" ").ToString();

            if (Players.Contains(name))
            {
                decimal take = FromLast(" for ").ToCurrency();
                if (take > 0)
                    HandLines.Add(new HandLine(name, "TourneyRebuys", take, string.Empty));
                decimal howMuch = FromLast(" rebuys ").To(" for ").ToCurrency();
                Players[name].FinalStack += howMuch;
            }
        }

        private void ParseDateTime()
        {
            // A year before 2000 marks the date as not yet set, so only the first seat line sets
            // it.
            if (HD.HandDate.Year < 2000)
            {
                // The text before the first ";" is read as fourteen digits: year, month, day,
                // hour, minute and second, as GetDate splits them.
                string dateString = To(";").ToString();
                HD.HandDate = GetDate(dateString);
            }
        }

        private void ParseSeat()
        {
            // The player name is the text between ";Player: " and " - Seat:".
            string playerName = OrigNames_From(";Player: ").To(" - Seat:").ToString();

            // A name already seated is ignored, so a repeated seat line cannot add the player
            // twice.
            if (!Players.Contains(playerName))
            {
                int seat = From("Seat: ").To(" ").ToInt();
                if (AdjustSeatZero) seat++;
                // The stack is read up to the next space, converted from cents for cash hands,
                // then increased by the ante already parsed from the header.
                decimal playerslot = From("Amount: ").To(" ").ToCurrency();

                if (!HD.IsTourney)
                    playerslot /= 100;
                playerslot += HD.Ante;
                AddPlayer(playerName, seat, playerslot);
                // The seat line flagged "Dealer: Y" sets the button seat.
                if (CurrentLine.Contains("Dealer: Y"))
                    HD.ButtonSeat = seat;
            }
        }

        /// <summary>
        /// Tournament details are not read from the text; these fixed values are assigned, and the
        /// tournament currency copies the hand currency.
        /// </summary>
        private void ParseTourneyInfo()
        {
            HD.TourneyCurrency = HD.Currency;
            HD.TourneySpeed = 2;
            HD.TourneyType = "Regular";
            HD.TourneyTables = 1;
        }

        private void adjustPlayerStartStack(string playerName, decimal amount)
        {
            // Raises the player's stack by the blind, makes the final stack equal to the new
            // stack, and adds the same amount to the total stack size.
            Players[playerName].Stack = Players[playerName].Stack + amount;
            Players[playerName].FinalStack = Players[playerName].Stack;
            TotalStackSize += amount;

            // and then update the player's seat line with the adjusted stack.
            List<HandLine> newLines = new List<HandLine>();
            // The hand lines are rebuilt into a new list, copying each line unchanged except that
            // player's "Seat" lines, whose card text is replaced by the new stack value.
            foreach (HandLine hl in HandLines)
            {
                if (hl.PlayerName == playerName && hl.Action == "Seat")
                {
                    newLines.Add(new HandLine(hl.PlayerName, hl.Action, hl.Amount, Players[playerName].Stack.ToString()));
                }
                else
                {
                    newLines.Add(new HandLine(hl.PlayerName, hl.Action, hl.Amount, hl.Cards));
                }
            }
            HandLines = newLines;
        }

        private string GetCards()
        {
            // The slice runs from the first "Card{" to the last "}". For example, "Card{AH}
            // Card{KD}" gives "AH} Card{KD", and stripping "Card", braces and spaces and
            // lower-casing the suits leaves "AhKd".
            string val = From("Card{").ToLast("}").ToString();
            val = val.Replace("Card", "");
            val = val.Replace("{", "");
            val = val.Replace("}", "");
            val = val.Replace("H", "h");
            val = val.Replace("D", "d");
            val = val.Replace("C", "c");
            val = val.Replace("S", "s");
            val = val.Replace(" ", "");
            return val;
        }

        private string GetMuckCards()
        {
            // Same clean-up as GetCards, but limited to the text between " Mucks Card" and " Card
            // High".
            string val = From(" Mucks Card").To(" Card High").ToString();
            val = val.Replace("Card", "");
            val = val.Replace("{", "");
            val = val.Replace("}", "");
            val = val.Replace("H", "h");
            val = val.Replace("D", "d");
            val = val.Replace("C", "c");
            val = val.Replace("S", "s");
            val = val.Replace(" ", "");
            return val;
        }

        private string GetShowCards()
        {
            // Same clean-up as GetCards, limited to the text between " Shows Card" and " Card
            // High".
            string val = From(" Shows Card").To(" Card High").ToString();
            val = val.Replace("Card", "");
            val = val.Replace("{", "");
            val = val.Replace("}", "");
            val = val.Replace("H", "h");
            val = val.Replace("D", "d");
            val = val.Replace("C", "c");
            val = val.Replace("S", "s");
            val = val.Replace(" ", "");
            return val;
        }

        private DateTime GetDate(string DateString)
        {
            int year = 0;
            int month = 0;
            int day = 0;
            int hour = 0;
            int minute = 0;
            int second = 0;
            char[] dateArray = DateString.ToArray();
            // Characters 0-3 are the year, 4-5 the month, 6-7 the day, 8-9 the hour, 10-11 the
            // minute and 12-13 the second. A shorter or non-numeric string throws here.
            year = int.Parse(dateArray[0].ToString() + dateArray[1].ToString() + dateArray[2].ToString() + dateArray[3].ToString());
            month = int.Parse(dateArray[4].ToString() + dateArray[5].ToString());
            day = int.Parse(dateArray[6].ToString() + dateArray[7].ToString());
            hour = int.Parse(dateArray[8].ToString() + dateArray[9].ToString());
            minute = int.Parse(dateArray[10].ToString() + dateArray[11].ToString());
            second = int.Parse(dateArray[12].ToString() + dateArray[13].ToString());

            return new DateTime(year, month, day, hour, minute, second);
        }

        // Highest amount wagered by any player in the current street.
        private decimal GetHighWager()
        {
            decimal highWager = 0;
            foreach (KeyValuePair<int, PlayerInfo> p in Players.All)
            {
                if (p.Value.WageredInStreet > highWager)
                    highWager = p.Value.WageredInStreet;
            }
            return highWager;
        }
    }

    /// <summary>
    /// Fluent substring extractor over one string: From, FromLast or FromPrevious sets the start
    /// marker and mode, To or ToLast sets the end marker, and Run or a converter reads the text
    /// between them. The settings persist, so each call overwrites the earlier ones.
    /// </summary>
    public class ExpressionHelper
    {
        /// <summary>
        /// Numbers are parsed with en-US rules, so "." is the decimal separator whatever the
        /// machine's culture.
        /// </summary>
        static CultureInfo usCulture = new CultureInfo("en-US");
        string searchString;
        string from = string.Empty;
        string to = string.Empty;
        bool fromLast = false;
        bool fromPrevious = false;
        bool toLast = false;

        public ExpressionHelper(string searchString)
        {
            this.searchString = searchString;
        }

        /// <summary>
        /// Each start setter clears the other start modes, so only the last one called applies.
        /// </summary>
        public ExpressionHelper From(string from)
        {
            this.from = from;
            fromLast = false;
            fromPrevious = false;
            return this;
        }

        public ExpressionHelper FromLast(string from)
        {
            this.from = from;
            fromLast = true;
            fromPrevious = false;
            return this;
        }

        /// <summary>
        /// In this mode the end marker is found first, and the start marker is searched backwards
        /// from just before it.
        /// </summary>
        public ExpressionHelper FromPrevious(string from)
        {
            this.from = from;
            fromLast = false;
            fromPrevious = true;
            return this;
        }

        public ExpressionHelper To(string to)
        {
            this.to = to;
            toLast = false;
            return this;
        }

        public ExpressionHelper ToLast(string to)
        {
            this.to = to;
            toLast = true;
            return this;
        }

        /// <summary>
        /// Narrows the search string to the current result and clears all markers and modes, so the
        /// next From/To chain works inside that slice.
        /// </summary>
        public ExpressionHelper Then()
        {
            searchString = Run();
            from = string.Empty;
            to = string.Empty;
            fromLast = false;
            fromPrevious = false;
            toLast = false;
            return this;
        }

        public string Run()
        {
            // A null position pair, meaning a marker was not found, gives an empty string;
            // otherwise the slice is trimmed.
            int[] ret = GetPositions();
            if (ret == null)
                return string.Empty;
            else if (ret[0] == -1 && ret[1] == searchString.Length - 1)
                return searchString;
            else
                return searchString.Substring(ret[0], ret[1] - ret[0]).Trim();
        }

        /// <summary>
        /// Returns {start, end} where start is just after the start marker and end is where the end
        /// marker begins, or null. For example, with "Amount: 500 x" and From("Amount: ").To(" "),
        /// start is 0+8=8, end is IndexOf(" ", 8)=11, and Run returns "500".
        /// </summary>
        public int[] GetPositions()
        {
            try
            {
                // Since there is no standard for hand histories we cannot assume the searched text
                // is present, so return null rather than failing.
                if (searchString == string.Empty || !searchString.Contains(from))
                    return null;

                int from_ret, to_ret;

                // With no markers at all, the whole string is the result.
                if (from == string.Empty && to == string.Empty)
                    return new int[] { 0, searchString.Length };

                from_ret = -1;
                to_ret = -1;

                // The end marker is located first and the start marker is searched backwards
                // before it. If no end marker is set, start is never found and the result is null.
                if (fromPrevious)
                {
                    if (to == string.Empty)
                        to_ret = searchString.Length;
                    else
                    {
                        if (toLast)
                            to_ret = searchString.LastIndexOf(to);
                        else
                            to_ret = searchString.IndexOf(to);
                        if (to_ret == -1)
                            return null;

                        if (from == string.Empty)
                            from_ret = 0;
                        else
                            from_ret = searchString.LastIndexOf(from, to_ret - 1);
                        if (from_ret == -1)
                            return null;

                        // The start position moves past the marker so the marker itself is
                        // excluded from the result.
                        from_ret += from.Length;
                    }
                }
                else
                {
                    // Without a start marker the slice begins at 0; otherwise at the first or last
                    // occurrence of the marker, plus its length.
                    if (from == string.Empty)
                        from_ret = 0;
                    else
                        from_ret = (fromLast ? searchString.LastIndexOf(from) : searchString.IndexOf(from)) + from.Length;

                    if (to == string.Empty)
                        to_ret = searchString.Length;
                    else
                    {
                        if (toLast)
                        {
                            // Start is 0 only when there is no start marker, since otherwise the
                            // marker's length is added; in that case the last end marker in the
                            // whole string is used.
                            if (from_ret == 0)
                                to_ret = searchString.LastIndexOf(to);
                            else
                            {
                                // The last end marker is searched only in the text after the
                                // start, then shifted back to whole-string positions.
                                to_ret = searchString.Substring(from_ret).LastIndexOf(to);
                                if (to_ret == -1)
                                    return null;
                                to_ret += from_ret;
                            }
                        }
                        else
                            to_ret = searchString.IndexOf(to, from_ret);
                        if (to_ret == -1)
                            return null;
                    }
                }

                if (from_ret == -1 || to_ret == -1)
                    return null;

                return new int[] { from_ret, to_ret };
            }
            catch
            {
                // Any exception from the index arithmetic is reported as not found.
                return null;
            }
        }

        public override string ToString()
        {
            return Run();
        }

        /// <summary>
        /// Currency symbols are stripped before parsing. Both empty and unparsable text give 0, so
        /// callers cannot tell a zero amount from a failed read.
        /// </summary>
        public decimal ToCurrency()
        {
            string val = StripCurrency();
            if (val == string.Empty)
                return 0;
            else
            {
                try
                {
                    return decimal.Parse(val, usCulture);
                }
                catch
                {
                    return 0;
                }
            }
        }


        public int ToPlace()
        {
            string val = Run();

            if (val == string.Empty)
                return 0;
            else
            {
                // Ordinal suffixes are removed, so "3rd" becomes "3"; text that still does not
                // parse gives 0.
                val = val.Replace("st", string.Empty).Replace("nd", string.Empty).Replace("rd", string.Empty).Replace("th", string.Empty).Trim();
                int ret = 0;
                int.TryParse(val, out ret);
                return ret;
            }
        }




        /// <summary>
        /// Same as ToCurrency but without stripping symbols, so "$5" gives 0.
        /// </summary>
        public decimal ToDecimal()
        {
            string val = Run();
            if (val == string.Empty)
                return 0;
            else
            {
                try
                {
                    return decimal.Parse(val, usCulture);
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Empty or non-integer text gives 0.
        /// </summary>
        public int ToInt()
        {
            string val = Run();
            if (val == string.Empty)
                return 0;
            else
            {
                int ret = 0;
                int.TryParse(val, out ret);
                return ret;
            }
        }

        public string StripCurrency()
        {
            // Removes the dollar, pound and euro signs and one further listed sequence from the
            // extracted text.
            return Run().Replace("$", string.Empty).Replace("£", string.Empty).Replace("â‚¬", string.Empty).Replace("€", string.Empty);
        }
    }

    /// <summary>
    /// Chooses the parser class for a hand by calling each parser type's static Match through
    /// reflection, caching the last winner.
    /// </summary>
    class Matcher
    {
        private static List<SiteInfo> Sites;
        private static SiteInfo LastSite;

        private static void InitializeSites()
        {
            Sites = new List<SiteInfo>();

            // The list is built once, lazily, from every type in this assembly that derives from
            // BaseParser.
            var types = Assembly.GetExecutingAssembly().GetTypes().Where(t => t.IsSubclassOf(typeof(BaseParser)));
            foreach (Type t in types)
            {
                Sites.Add(new SiteInfo(t));
            }
        }

        /// <summary>
        /// Empty text gives null. The last winning parser is tried first, then the other parsers of
        /// the same site, then every other site; the first score of 100 or more is cached and
        /// returned.
        /// </summary>
        public static SiteInfo GetSite(string Hand, string Filename)
        {
            if (Hand == string.Empty)
                return null;

            if (Sites == null)
                InitializeSites();

            int iBestMatch = -1;
            Dictionary<SiteInfo, int> matchedSites = new Dictionary<SiteInfo, int>();

            if (LastSite != null)
            {
                int iRetVal = Match(LastSite.Type, Hand, Filename);
                if (iRetVal >= 100)
                    return LastSite;
                else if (iRetVal > 0)
                {
                    matchedSites.Add(LastSite, iRetVal);
                    if (iRetVal > iBestMatch)
                        iBestMatch = iRetVal;
                }


                // Parsers of the same site as the last winner are tried before other sites.
                foreach (SiteInfo si in Sites.Where(s => s.Site == LastSite.Site && s.Type != LastSite.Type))
                {
                    SiteInfo asiteinfo = si;

                    iRetVal = Match(asiteinfo.Type, Hand, Filename);
                    if (iRetVal >= 100)
                    {
                        LastSite = asiteinfo;
                        return LastSite;
                    }
                    else if (iRetVal > 0)
                    {
                        matchedSites.Add(asiteinfo, iRetVal);
                        if (iRetVal > iBestMatch)
                            iBestMatch = iRetVal;
                    }
                }

                foreach (SiteInfo si in Sites.Where(s => s.Site != LastSite.Site))
                {
                    SiteInfo asiteinfo = si;
                    iRetVal = Match(asiteinfo.Type, Hand, Filename);
                    if (iRetVal >= 100)
                    {
                        LastSite = asiteinfo;
                        return LastSite;
                    }
                    else if (iRetVal > 0)
                    {
                        matchedSites.Add(asiteinfo, iRetVal);
                        if (iRetVal > iBestMatch)
                            iBestMatch = iRetVal;
                    }
                }

                // When nothing reached 100, the cache is cleared so the next hand scans every
                // parser.
                LastSite = null;
            }
            else
            {
                foreach (SiteInfo t in Sites)
                {
                    SiteInfo asiteinfo = t;
                    int iRetVal = Match(asiteinfo.Type, Hand, Filename);
                    if (iRetVal >= 100)
                    {
                        LastSite = asiteinfo;
                        return LastSite;
                    }
                    else if (iRetVal > 0)
                    {
                        matchedSites.Add(asiteinfo, iRetVal);
                        if (iRetVal > iBestMatch)
                            iBestMatch = iRetVal;
                    }
                }
            }

            // Scores between 1 and 99 are collected, but only a best score of at least 100 can
            // produce a result, so a hand with only partial matches gives null.
            if (iBestMatch < 100)
                return null;
            else
            {
                foreach (KeyValuePair<SiteInfo, int> match in matchedSites)
                {
                    if (match.Value == iBestMatch)
                    {
                        LastSite = match.Key;
                        return LastSite;
                    }
                }
                return null;
            }
        }

        private static int Match(Type Type, string Hand, string Filename)
        {
            try
            {
                // The type's public static Match(string, string) is invoked. A missing method,
                // wrong signature or any thrown exception gives -1, which counts as no match.
                return (int)Type.GetMethod("Match").Invoke(null, new object[] { Hand, Filename });
            }
            catch { }

            return -1;
        }
    }

    public class ParserError
    {
        public int LineNumber { get; private set; }
        public string Line { get; private set; }
        public ErrorType Type { get; private set; }
        public string Message { get; private set; }
        public string Filename { get; private set; }
        public string Hand { get; private set; }
        public string gameID { get; private set; }

        /// <summary>
        /// Every field is set before logging, because Log reads them all; creating an error
        /// therefore logs it at once.
        /// </summary>
        public ParserError(int LineNumber, string Line, ErrorType Type, string Message, string Filename, string Hand, string gameID)
        {
            this.LineNumber = LineNumber;
            this.Line = Line;
            this.Type = Type;
            this.Message = Message;
            this.Filename = Filename;
            this.Hand = Hand;
            this.gameID = gameID;
            Log();
        }

        private void Log()
        {
            // Already imported hands are a common case and are not logged.
            if (Type == ErrorType.AlreadyImported)
                return;

            // Invalid hands are not logged either.
            if (Type == ErrorType.InvalidHand)
                return;

            // Errors of any other type are written with their type, message and file name.
            HMLogger.Instance.Log(Type + ":  " + Message + "  File: " + Filename);
            // An empty or null game id is replaced with "unknown", and the replacement stays on
            // the object.
            if (gameID == null || gameID == "")
                gameID = "unknown";
            if (Line != null)
            {
                // The offending line is logged only when one was given, with its number when that
                // number is positive.
                if (LineNumber > 0)
                    HMLogger.Instance.Log("GameID(" + gameID + ") Line(#" + LineNumber + "):  " + Line);
                else
                    HMLogger.Instance.Log("GameID(" + gameID + ") Line:  " + Line);
            }
        }

        private bool IsThrowable()
        {
            // Always true, so ThrowException always throws.
            return true;
        }

        public void ThrowException()
        {
            if (IsThrowable())
                throw new ParserException(Type, Message);
        }
    }

    /// <summary>
    /// Carries the parser error type with its message; the second constructor sets only the type.
    /// </summary>
    public class ParserException : Exception, ISerializable
    {
        public string Message { get; private set; }
        public ErrorType Type { get; private set; }

        public ParserException(ErrorType Type, string Message)
        {
            this.Type = Type;
            this.Message = Message;
        }

        public ParserException(ErrorType Type)
        {
            this.Type = Type;
        }
    }

    /// <summary>
    /// Per-player record built during parsing; Stack and FinalStack are stack amounts, and the
    /// Wagered fields hold amounts put in.
    /// </summary>
    public class PlayerInfo
    {
        public string Name;
        public decimal Stack;
        /// <summary>
        /// adjustPlayerStartStack sets this equal to Stack after a blind is added back.
        /// </summary>
        public decimal FinalStack;
        public int Seat;
        public decimal Wagered;
        /// <summary>
        /// Amount wagered in the current street; GetHighWager takes the largest of these across
        /// players.
        /// </summary>
        public decimal WageredInStreet;
        public decimal WageredInLastStreetWithAction;
        public decimal Winnings;

        // Fields for Tournament Data
        public int TourneyFinishPosition;
        public decimal TourneyWinnings;
        public decimal TourneyBounties;
    }
}
