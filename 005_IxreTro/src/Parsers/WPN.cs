/*
 * Turns the text of one poker hand into hand data using a line-by-line state machine. The base
 * class feeds each line to ProcessLine, which sends it to the handler for the current section:
 * header, seats, blinds, hole cards, actions, then summary. When a handler meets the first line of
 * the next section, it adds the next state and re-queues that line with LoopCurrentLine, so the
 * next handler reads it too. Lines no section handler claims go to ProcessStateAlways. Tournament
 * helpers scan AllHands, and several helpers briefly point CurrentLine at other text so the
 * From/To helpers read it, then restore it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace IxreTro.Parsers
{
    /// <summary>
    /// Parser for one hand-history format, built on BaseParser hooks that the base class calls in
    /// its own order; the private ProcessState* methods hold the section logic.
    /// </summary>
    class WPN : BaseParser
    {
        /// <summary>
        /// Static descriptors that can be read without an instance: the site tag, the import kind,
        /// and the marker that begins each hand's text in a file.
        /// </summary>
        public static SitesType Site = SitesType.WPN;
        public static HandImportType ImporterType = HandImportType.StandardHand;
        /// <summary>
        /// The same prefix starts the header line that ProcessStateHeader reads the hand date from.
        /// </summary>
        public static string[] HandSplitText = { "Game started at" };
        /// <summary>
        /// Holds the "Game ID" header line, saved by ParseGameInfo.
        /// </summary>
        private string HeaderLine;


        /// <summary>
        /// Matching ignores case because both texts are lowered first, and it needs both the start
        /// marker and the end marker. For example, a text holding "Game Started At:" and "Game
        /// Ended At:" scores 100, and one without an end line scores -1. Only the local copy of
        /// Hand is lowered.
        /// </summary>
        public static int Match(string Hand, string Filename)
        {
            Hand = Hand.ToLower();
            if (Hand.Contains("game started at:") && Hand.Contains("game ended at:")) return 100;
            else return -1;
        }
        /// <summary>
        /// Takes the text after "Game ID: " up to the next space, so "Game ID: 12345 1/2 ..." gives
        /// "12345".
        /// </summary>
        public override string GetGameNumber()
        {
            string sTmp = With(Hand).From("Game ID: ").To(" ").ToString();
            return sTmp;
        }

        /// <summary>
        /// Unlike Match, these checks are case-sensitive, and they also require a "received a card"
        /// line. A hand that has start and end markers but no dealt-card line is rejected.
        /// </summary>
        protected override bool IsValidHand()
        {
            if (Hand.Contains("Game started")
                && Hand.Contains("Game ended")
                && Hand.Contains("received a card"))
                return true;
            else return false;
        }

        /// <summary>
        /// Any " FUN " with a space on each side marks the hand as not real money; "FUN" alone,
        /// without the spaces, does not count.
        /// </summary>
        protected override bool IsRealMoney()
        {
            return !(Hand.Contains(" FUN "));
        }

        /// <summary>
        /// The currency is USD for every hand. ParseTourneyInfo copies HD.Currency into
        /// TourneyCurrency, so tournaments report whatever value is here when the header is parsed.
        /// </summary>
        protected override void PreProcessHand()
        {
            HD.Currency = CurrencyType.Currency_USD;
        }

        /// <summary>
        /// A hand needs at least 8 raw lines; 7 or fewer is flagged as an invalid hand.
        /// </summary>
        protected override void AfterLinesSplit()
        {
            if (!(RawLines.Length > 7)) SetError(ErrorType.InvalidHand, "The hand is too short");
        }

        protected override void ProcessLine()
        {
            // Records whether the section handler claimed the line; if none did,
            // ProcessStateAlways gets a chance at it.
            bool IsProcessed = false;

            // The states advance in this order: LineByLineStarted, ProcessedHeader,
            // ProcessedPlayers, ProcessedBlinds, ProcessedHoleCards, ProcessedActions. Each
            // handler adds the next state when it sees the first line of the following section.
            ParsingState ms = MostSignificantState();
            switch (ms)
            {
                case ParsingState.LineByLineStarted:
                    IsProcessed = ProcessStateHeader();
                    break;
                case ParsingState.ProcessedHeader:
                    IsProcessed = ProcessStateSeat();
                    break;
                case ParsingState.ProcessedPlayers:
                    IsProcessed = ProcessStateBlinds();
                    break;
                case ParsingState.ProcessedBlinds:
                    IsProcessed = ProcessStateHoleCards();
                    break;
                case ParsingState.ProcessedHoleCards:
                    IsProcessed = ProcessStateMain();
                    break;
                case ParsingState.ProcessedActions:
                    IsProcessed = ProcessStateSummary();
                    break;
            }
            // If the handler re-queued the line with LoopCurrentLine, stop here so the line is
            // handled once, under the new state, rather than also going to ProcessStateAlways.
            if (WillLoop()) return;
            // Rebuy, add-on, finish and "Data missing" lines can appear in any section, so they
            // are checked only after the section handler declines the line.
            if (!IsProcessed) IsProcessed = ProcessStateAlways();
        }

        protected override void PostProcessHand()
        {
            // Raises the seat count to the number of seated players. For example, a tournament
            // header matching "4-max" gives 4, and five seat lines lift it to 5.
            if (Players.Count > HD.MaxTableSeats) HD.MaxTableSeats = Players.Count;
            FixUncalledBets();
        }

        protected override void ProcessTourneyData()
        {
            // Gather some tourney data only from the first hand before parsing multiple hands
            if (AllHands[0].Contains(" Table 1 ") && !AllHands[0].Contains(" GTD "))
            {
                // The first hand is split on "\n" only. Each seat line below is then made
                // CurrentLine so the From/To helpers read its stack.
                string[] Lines = AllHands[0].Split(new string[] { "\n" }, StringSplitOptions.None);
                decimal TotalChips = 0;
                decimal FirstStack = 0;
                int PlayerCount = 0;
                bool AllStacksEqual = true;
                // CurrentLine is saved because the loop overwrites it; it is restored once the
                // scan ends.
                string CurLineOld = CurrentLine;
                foreach (String TmpLine in Lines)
                {
                    // Needing ": " leaves out the "Seat N is the button" line, which also starts
                    // with "Seat ".
                    if (TmpLine.StartsWith("Seat ") && TmpLine.Contains(": "))  // seats
                    {
                        PlayerCount++;
                        CurrentLine = TmpLine;
                        decimal CurrentStack = From(" (").To(")").ToCurrency();
                        // The first non-zero stack becomes the reference. Every later seat must
                        // match it, or the scan stops and no tournament fields are set.
                        if (FirstStack == 0) FirstStack = CurrentStack;
                        else if (FirstStack != CurrentStack)
                        {
                            AllStacksEqual = false;
                            break;
                        }
                        TotalChips += CurrentStack;
                    }
                }
                // Six seats at 1500 each give TotalChips 9000 and FirstStack 1500, so TourneySize
                // is 9000 / 1500 = 6. This is exact only because every stack counted was equal.
                if (FirstStack > 0 && AllStacksEqual)
                {
                    HD.TourneyTables = 1;
                    HD.TourneyStartingStackSize = FirstStack;
                    HD.TourneySize = Convert.ToInt32(TotalChips / FirstStack);
                }
                CurrentLine = CurLineOld;
            }
        }

        protected override void CountMatchNumber()
        {
            // Runs only for a single-table, two-seat tournament. It counts how many earlier hands
            // in AllHands ended a match, and appends that count to the tournament number.
            if (HD.IsTourney && HD.TourneyTables == 1 && HD.MaxTableSeats == 2)
            // if heads up tourney - try match_number
            {
                int MatchNumber = 0;
                // CurrentLine is swapped to each seat or loss line so From/To read it, and it is
                // restored after the loop.
                string CurLineOld = CurrentLine;
                foreach (string t in AllHands)
                {
                    // AllHands is walked in order until the first hand whose text contains this
                    // hand's game number, so only hands before it are counted.
                    if (t.Contains(HD.GameNumber)) break; // itself - nothing below is important

                    string[] Lines = t.Split(new string[] { "\n" }, StringSplitOptions.None);
                    // This local list, which shadows the Players member, holds "name|stack" keys
                    // for the seats of the hand being scanned.
                    List<string> Players = new List<string> { };
                    foreach (string TmpLine in Lines)
                    {
                        if (TmpLine.StartsWith("Seat "))  // seats
                        {
                            CurrentLine = TmpLine;
                            // "Seat 1: Bob (1500)" gives the key "Bob|1500".
                            Players.Add(From(": ").To(" (").ToString() + "|" + From(" (").To(")").ToString());
                        }
                        else if (TmpLine.Contains(" Loses: "))  // ... To finish first this last hand of match
                        {
                            CurrentLine = TmpLine;
                            // "Player Bob Loses: 1500." gives "Bob|1500". A match counts only when
                            // the loss text equals that player's seat stack text in the same hand,
                            // that is, the player lost the whole stack.
                            if (Players.Contains(From("Player ").To(" ").ToString() + "|" + From(" Loses: ").To(".").ToString()))
                            {
                                MatchNumber++;
                            }
                        }
                    }
                }
                CurrentLine = CurLineOld;
                // Nothing is appended when no earlier match ended. With two finished matches,
                // TourneyNumber "123" becomes "123-2".
                if (MatchNumber > 0) HD.TourneyNumber = HD.TourneyNumber + "-" + MatchNumber.ToString();
            }
        }

        protected override void HandCleanup()
        {
            // Any hand specific cleanup goes here, it is called before the state objects are reset
        }


        /// <summary>
        /// Handles the header section. The start line gives the date, and the "Game ID" line gives
        /// the game, blinds, table and tournament data. The first "Seat " line closes the header
        /// and is re-queued for ProcessStateSeat. Any other line returns false and goes to
        /// ProcessStateAlways.
        /// </summary>
        private bool ProcessStateHeader()
        {
            if (CurrentLine.StartsWith("Game started at"))
                {
                    // The date is read from OriginalCurrentLine rather than CurrentLine; GetDate
                    // also uses that property when given an empty string.
                    HD.HandDate = GetDate(OriginalCurrentLine);
                }
                else if (CurrentLine.StartsWith("Game ID"))
                {
                    ParseHeader();
                }
                else if (CurrentLine.StartsWith("Seat "))
                {
                    // Adding the state before LoopCurrentLine makes the same seat line come back
                    // under ProcessedHeader, so ParseSeat reads the first seat too.
                    AddState(ParsingState.ProcessedHeader);
                    LoopCurrentLine();
                }
                else return false;
            return true;
        }

        private bool ProcessStateSeat()
        {
            // The button line also starts with "Seat ", so it is excluded here and handled by the
            // next branch; swapping these branches would send it to ParseSeat.
            if (CurrentLine.StartsWith("Seat ") && !CurrentLine.Contains("is the button"))
                {
                    ParseSeat();
                }
                else if (CurrentLine.Contains("is the button"))
                {
                    ParseButton();
                }
                else if (CurrentLine.StartsWith("Player "))
                {
                    // The first line starting "Player " closes the seat list; it is re-queued so
                    // ProcessStateBlinds parses it as a post.
                    AddState(ParsingState.ProcessedPlayers);
                    LoopCurrentLine();
                }
                else return false;
            return true;
        }

        /// <summary>
        /// Handles posts before the deal. The first branch that matches wins, so a line holding
        /// several markers is parsed by the earliest one. IndexOf &gt; 0 needs the marker after
        /// position 0, which a line beginning with a name always has.
        /// </summary>
        private bool ProcessStateBlinds()
        {
            if (CurrentLine.IndexOf(" has small blind ") > 0)
            {
                ParseAction("has small blind");
            }
            else if (CurrentLine.IndexOf(" has big blind ") > 0)
            {
                ParseAction("has big blind");
            }
            else if (CurrentLine.IndexOf(" straddle ") > 0)
            {
                ParseAction("straddle ");
            }
            else if (CurrentLine.IndexOf(" posts ") > 0)
            {
                ParseAction("posts");
            }
            else if (CurrentLine.IndexOf(" ante ") > 0)
            {
                ParseAction("ante");
            }
            else if (CurrentLine.IndexOf(" allin ") > 0)
            {
                ParseAction("allin");
            }
            else if (CurrentLine.IndexOf("received a card") > 0 || CurrentLine.IndexOf("received card") > 0)
            {
                SetStreet(StreetType.Preflop, null);
                AddState(ParsingState.ProcessedBlinds);
                LoopCurrentLine();
            }

            else return false;
            return true;
        }

        /// <summary>
        /// Always returns true, so no line in this section reaches ProcessStateAlways.
        /// </summary>
        private bool ProcessStateHoleCards()
        {
            if (CurrentLine.Contains("received card:"))
            {
                // GetCards already joins the following card lines of the same player. This guard
                // keeps those later lines from setting the cards again when the newest hand line
                // is already HeroCards. The name argument is read before GetCards moves
                // CurrentLine, because C# evaluates arguments left to right.
                if (HandLines[HandLines.Count - 1].Action != HandLineType.HeroCards)
                    SetDealtCards(
                        From("Player ").To(" received").ToString(),
                        GetCards());
            }
            else if (!(CurrentLine.Contains(" received") && CurrentLine.Contains(" card")))
            {
                AddState(ParsingState.ProcessedHoleCards);
                LoopCurrentLine();
            }
            return true;
        }

        /// <summary>
        /// Handles actions, board cards and pot collection until the summary. The order matters:
        /// "folds" and "checks" must end the line, while bets, calls, raises and caps need their
        /// marker surrounded by spaces. The "- Summary -" line moves the state on and is re-queued
        /// for ProcessStateSummary, which consumes it without effect.
        /// </summary>
        private bool ProcessStateMain()
        {
            if (CurrentLine.EndsWith("folds"))
            {
                ParseAction("folds");
            }
            else if (CurrentLine.IndexOf(" calls ") > 0)
            {
                ParseAction("calls ");
            }
            else if (CurrentLine.IndexOf(" caps ") > 0)
            {
                ParseAction("caps ");
            }
            else if (CurrentLine.EndsWith("checks"))
            {
                ParseAction("checks");
            }
            else if (CurrentLine.IndexOf(" raises ") > 0)
            {
                ParseAction("raises ");
            }
            else if (CurrentLine.IndexOf(" bets ") > 0)
            {
                ParseAction("bets ");
            }
            else if (CurrentLine.IndexOf(" allin ") > 0)
            {
                ParseAction("allin");
            }
            else if (CurrentLine.StartsWith("*** FLOP ***"))
            {
                SetStreet(StreetType.Flop, GetCards());
            }
            else if (CurrentLine.StartsWith("*** TURN ***"))
            {
                SetStreet(StreetType.Turn, GetCards());
            }
            else if (CurrentLine.StartsWith("*** RIVER ***"))
            {
                SetStreet(StreetType.River, GetCards());
            }
            else if (CurrentLine.IndexOf(" returned to ") > 0)
            {
                // The name is everything after the last " returned to ", and the amount sits in
                // parentheses. "... (50) returned to Bob" gives Bob and 50.
                string Player = FromLast(" returned to ").ToString();
                decimal Amount = From("(").To(")").ToCurrency();
                AddWinnings(Player, Amount, true);
            }
            else if (CurrentLine.IndexOf(" Collects: ") > 0)
            {
                // Collect lines are told apart by what follows the name: "shows:", "mucks:", "does
                // not show", "mucks (" or nothing. Each form cuts the name at its own marker, and
                // the amount is the text between " Collects: " and ". ".
                if (CurrentLine.IndexOf(" shows: ") > 0)
                {
                    AddWinnings(From("Player ").To(" shows").ToString(),
                    From(" Collects: ").To(". ").ToCurrency(), true);
                    string Cards = GetCards();
                    // The card text has spaces and commas removed, so "[Ah, Kd]" becomes "AhKd",
                    // length 4. Length 8 is four cards. A two-card show is recorded only for
                    // hold'em, and other lengths are not recorded.
                    if (Cards.Length == 8 ||
                        (Cards.Length == 4 && HD.ThePokerGame == PokerGame.TexasHoldem))
                        ShowCards(From("Player ").To(" shows").ToString(), Cards);
                }
                else if (CurrentLine.Contains(" mucks: "))
                {
                    AddWinnings(From("Player ").To(" mucks").ToString(),
                    From(" Collects: ").To(". ").ToCurrency(), true);
                    string Cards = GetCards();
                    if (Cards.Length == 8 ||
                        (Cards.Length == 4 && HD.ThePokerGame == PokerGame.TexasHoldem))
                        MuckCards(From("Player ").To(" mucks").ToString(), Cards);
                }
                else if (CurrentLine.Contains(" does not show"))
                {
                    AddWinnings(From("Player ").To(" does not show").ToString(),
                           From(" Collects: ").To(". ").ToCurrency(), true);
                }
                else if (CurrentLine.Contains(" mucks ("))
                {
                    AddWinnings(From("Player ").To(" mucks (").ToString(),
                           From(" Collects: ").To(". ").ToCurrency(), true);
                }
                else
                {
                    AddWinnings(From("Player ").To(" ").ToString(),
                    From(" Collects: ").To(". ").ToCurrency(), true);
                }
            }
            else if (CurrentLine.EndsWith(" doesn't show hand"))
            {
            }
            else if (CurrentLine == "*** SHOWDOWN ***")
            {
            }
            else if (CurrentLine.Contains("- Summary -"))
            {
                AddState(ParsingState.ProcessedActions);
                LoopCurrentLine();
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Reads pot sizes and collect lines after the summary marker. Unlike ProcessStateMain, the
        /// "shows:" and "mucks (" forms pass false as the last AddWinnings argument when the line
        /// also holds " Wins: ", and true when it does not.
        /// </summary>
        private bool ProcessStateSummary()
        {

            // The summary marker re-queued from ProcessStateMain lands here and is consumed
            // without effect.
            if (CurrentLine.Contains("- Summary -"))
            {
            }
            else if (CurrentLine.StartsWith("Pot:"))
            {
                // "Pot: 120. ..." gives 120. A "Total pots" line instead takes the text after its
                // last "Total pots ".
                SetRecordedPotSize(From("Pot: ").To(". ").ToCurrency());
            }
            else if (CurrentLine.Contains("Total pots "))
            {
                SetRecordedPotSize(FromLast("Total pots ").ToCurrency());

            }
            else if (CurrentLine.IndexOf(" Collects: ") > 0)
            {
                if (CurrentLine.IndexOf(" shows: ") > 0)
                {
                    decimal Amount = From(" Collects: ").To(". ").ToCurrency();
                    bool IsWinner = CurrentLine.IndexOf(" Wins: ") > 0;
                    AddWinnings(From("Player ").To(" shows").ToString(), Amount, !IsWinner);
                    string Cards = GetCards();
                    if (Cards.Length == 8 ||
                        (Cards.Length == 4 && HD.ThePokerGame == PokerGame.TexasHoldem))
                        ShowCards(From("Player ").To(" shows").ToString(), Cards);
                }
                else if (CurrentLine.Contains(" mucks: "))
                {
                    AddWinnings(From("Player ").To(" mucks").ToString(),
                    From(" Collects: ").To(". ").ToCurrency(), true);
                    string Cards = GetCards();
                    if (Cards.Length == 8 ||
                        (Cards.Length == 4 && HD.ThePokerGame == PokerGame.TexasHoldem))
                        MuckCards(From("Player ").To(" mucks").ToString(), Cards);
                }
                else if (CurrentLine.Contains(" does not show"))
                {
                    AddWinnings(From("Player ").To(" does not show").ToString(),
                           From(" Collects: ").To(". ").ToCurrency(), true);
                }
                else if (CurrentLine.Contains(" mucks ("))
                {
                    bool IsWinner = CurrentLine.IndexOf(" Wins: ") > 0;
                    AddWinnings(From("Player ").To(" mucks (").ToString(),
                           From(" Collects: ").To(". ").ToCurrency(), !IsWinner);
                    // This form shows no card list, so an empty string is passed as the cards.
                    MuckCards(From("Player ").To(" mucks (").ToString(), string.Empty);
                }
                else
                {
                    AddWinnings(From("Player ").To(" ").ToString(),
                    From(" Collects: ").To(". ").ToCurrency(), true);
                }
            }
            else return false;
            return true;
        }

        /// <summary>
        /// Handles lines that may appear in any section. A rebuy or add-on line needs both its
        /// phrase and " for ", and only the exact line "Data missing" marks the hand incomplete.
        /// </summary>
        private bool ProcessStateAlways()
        {
            if (CurrentLine.IndexOf(" rebuys ") > 0 && CurrentLine.IndexOf(" for ") > 0)
            {
                ParseRebuy();
            }
            else if (CurrentLine.IndexOf(" takes the add-on of ") > 0 && CurrentLine.IndexOf(" for ") > 0)
            {
                ParseAddon();
            }
            else if (CurrentLine.IndexOf("finished the tournament in") > 0)
            {
                ParseTourneyFinish();
            }
            else if (CurrentLine == "Data missing")
            {
                SetError(ErrorType.IncompleteHand, "Site says hand is incomplete");
            }
            else return false;
            return true;
        }

        private void ParseAction(string actionText)
        {
            // Everything from the last " (" onward is cut off, so FromLast("(") below finds the
            // earlier parenthesised amount. CurrentLine stays shortened for the rest of this
            // line's processing.
            if (CurrentLine.Contains("')")) // if all-in with (with '')
                CurrentLine = CurrentLine.Substring(0, CurrentLine.LastIndexOf(" ("));
            string Player = "";
            // For lines holding "Player folds" or "Player checks", the name is cut at the last
            // occurrence of the action word instead of the first, so the whole name is kept.
            if ((CurrentLine.Contains("Player folds") ||
                    CurrentLine.Contains("Player checks")) &&
                (actionText == "folds" || actionText == "checks"))
                Player = From("Player ").ToLast(actionText).ToString();
            else Player = From("Player ").To(actionText).ToString();
            decimal Amount = new decimal(0);
            // The amount is the text inside the last pair of parentheses left on the line.
            Amount = FromLast("(").To(")").ToCurrency();
            switch (actionText)
            {
                case "ante":
                    AddAction(Player, ActionType.Ante, Amount);
                    // The ante grows to the largest ante posted in the hand.
                    if (Amount > HD.Ante) HD.Ante = Amount;
                    break;
                case "has small blind":
                    AddAction(Player, ActionType.SmallBlind, Amount);
                    // For cash games, a blind sets the stake level unless it equals the poster's
                    // whole stack. A stack-sized post is therefore not taken as the blind size.
                    // Tournament posts never change these fields here.
                    if (!HD.IsTourney && Players[Player].Stack != Amount)
                        HD.SmallBlindAmount = Amount;
                    break;
                case "has big blind":
                    AddAction(Player, ActionType.BigBlind, Amount);
                    if (!HD.IsTourney && Players[Player].Stack != Amount)
                        HD.BigBlindAmount = Amount;
                    break;
                // A straddle is recorded as a raise.
                case "straddle ":
                    {
                        AddAction(Player, ActionType.Raise, Amount);
                    }
                    break;
                case "posts":
                    {
                        AddAction(Player, ActionType.ExtraBlind, Amount);
                    }
                    break;
                case "folds":
                    AddAction(Player, ActionType.Fold, Amount);
                    break;
                case "checks":
                    AddAction(Player, ActionType.Check, Amount);
                    break;
                case "calls ":
                    AddAction(Player, ActionType.Call, Amount);
                    break;
                case "caps ":
                    AddAction(Player, ActionType.Raise, Amount);
                    break;
                case "bets ":
                    AddAction(Player, ActionType.Bet, Amount);
                    break;
                case "raises ":
                    AddAction(Player, ActionType.Raise, Amount);
                    break;
                // During posting, an amount no larger than the current ante counts as an ante. For
                // example, with ante 10, a stack of 8 posts an ante. Otherwise the post becomes
                // the big blind if the previous hand line was a small blind post, or the small
                // blind if it was not.
                case "allin":
                    ParsingState ms = MostSignificantState();
                    if (ms == ParsingState.ProcessedPlayers)
                    {
                        string LastHandLine = HandLines[HandLines.Count - 1].Action;
                        if ((Players[Player].Stack <= HD.Ante)) AddAction(Player, ActionType.Ante, Amount);
                        else
                        {
                            if (LastHandLine == HandLineType.PostedSB) AddAction(Player, ActionType.BigBlind, Amount);
                            else AddAction(Player, ActionType.SmallBlind, Amount);
                        }
                    }
                    else
                    {
                        // On later streets, the amount plus this player's street wager is compared
                        // with the highest street wager. With no wager it is a bet. With a high
                        // wager of 100 and 20 already in, an all-in of 50 makes 70, a call, while
                        // 200 makes 220, a raise.
                        string Act = "raises";
                        decimal MaxWager = GetHighWager();
                        if (MaxWager == 0) Act = "bets";
                        else if ((Amount + Players[Player].WageredInStreet) > MaxWager) Act = "raises";
                        else Act = "calls";
                        switch (Act)
                        {
                            case "calls":
                                AddAction(Player, ActionType.Call, Amount);
                                break;
                            case "bets":
                                AddAction(Player, ActionType.Bet, Amount);
                                break;
                            case "raises":
                                AddAction(Player, ActionType.Raise, Amount);
                                break;
                        }
                    }
                    break;
            }
        }

        private void ParseBlinds()
        {
            // Play money sets an error, but the blinds are still parsed afterwards.
            if (OriginalCurrentLine.Contains("Play Money"))
                SetError(ErrorType.UnsupportedPlaymoney, "Only Real money games are supported");

            string[] TempSplit = OriginalCurrentLine.Split(' ');
            string BlindsStr = "";
            bool TableExists = false;
            // Takes the first space-separated token containing "/" as the blinds. On the next
            // token the whole line goes to GetTableName, so the table name is set only when some
            // token follows the blinds.
            foreach (var v in TempSplit)
            {
                if (TableExists)
                {
                    HD.TableName = GetTableName(OriginalCurrentLine);
                    break;
                }
                if (v.Contains("/"))
                {
                    BlindsStr = v;
                    TableExists = true;
                }
            }
            // If no blinds token was found, Split yields a single element, so Blinds[1] throws and
            // ParseHeader's catch reports it.
            if (BlindsStr == "") SetError(ErrorType.ParsingError, "Can't determine blinds");
            string[] Blinds = BlindsStr.Split('/');
            // Text before the "/" becomes the small blind and text after it the big blind, parsed
            // with decimal.Parse under the current culture.
            HD.SmallBlindAmount = decimal.Parse(Blinds[0]);
            HD.BigBlindAmount = decimal.Parse(Blinds[1]);

            // The ante is taken from the first " ante (" anywhere in the hand, not only from the
            // header.
            if (Hand.Contains(" ante ("))
            {
                string anteStr = CommonFunctions.GetBetween(Hand, " ante (", ")", false);
                HD.Ante = decimal.Parse(anteStr);
            }
        }
        // incorrect result if table name contains " Table "
        private string GetTableName(string tableLine)
        {
            string result = string.Empty;
            // The check is case-sensitive: a line with "Table " is treated as a tournament, and
            // everything from ", Table " onward is removed.
            bool tournament = tableLine.Contains("Table ");

            // regular cash table
            // (cut slash and blinds section)
            int slashIndex = tableLine.IndexOf('/');
            // The cut starts at the first space after the first "/", which is where the blinds
            // token ends.
            int spaceIndex = tableLine.Substring(slashIndex).IndexOf(' ');
            result = tableLine.Substring(slashIndex + spaceIndex);

            // leave the bare name without the game in parentheses
            result = result.Replace("(Hold'em)", string.Empty)
                .Replace("(Omaha)", string.Empty)
                .Replace("(Omaha HiLow)", string.Empty);

            // tournament
            if (tournament)
            {
                // cut off table and seat info
                var tableIndex = result.IndexOf(", Table ");
                result = result.Substring(0, tableIndex);
            }

            // no special chars
            result = result.Replace("-", string.Empty);
            // "$", ".", ",", "-" and parentheses are removed wherever they appear in the name, not
            // just around it.
            result = result.Replace(",", string.Empty);
            result = result.Replace("(", string.Empty);
            result = result.Replace(")", string.Empty);
            result = result.Replace("$", string.Empty);
            result = result.Replace(".", string.Empty);

            // no extra spaces
            result = Regex.Replace(result, @"\s+", " ");

            System.Console.WriteLine("Name from hand history input: " + tableLine);
            System.Console.WriteLine("Name from hand history title result: " + result.Trim());
            return result.Trim();
        }

        private void ParseButton()
        {
            // "Seat 3 is the button" gives button seat 3.
            HD.ButtonSeat = From("Seat ").To(" is the button").ToInt();
        }

        /// <summary>
        /// Saves the header line, reads the game number, then sets the game and betting type from a
        /// lowered copy of the line. "(Omaha HiLow)" lowers to "(omaha hilow)", which holds "omaha
        /// hi" and "low)", so it becomes OmahaHiLo.
        /// </summary>
        private void ParseGameInfo()
        {
            HeaderLine = CurrentLine;
            HD.GameNumber = From("Game ID: ").To(" ").ToString();
            // An empty game number sets a parsing error, but game detection still runs.
            if (HD.GameNumber == string.Empty) SetError(ErrorType.ParsingError, "Game number couldn't be parsed");

            string tCL = CurrentLine.ToLower();
            if (tCL.Contains("omaha hi") && (tCL.Contains("lo ") || tCL.Contains("low)")))
                HD.ThePokerGame = PokerGame.OmahaHiLo;
            else if (tCL.Contains("omaha")) HD.ThePokerGame = PokerGame.Omaha;
            else if (tCL.Contains("hold'em")) HD.ThePokerGame = PokerGame.TexasHoldem;
            else SetError(ErrorType.UnsupportedGame, "Unsupported/unrecognized game type");
            // The default betting type depends on the game: Omaha with no limit wording becomes
            // PLHoldem, and any other game becomes NLHoldem. The PokerGameType names are used for
            // Omaha as well.
            if (tCL.Contains("omaha"))
            {
                if (tCL.Contains("no limit")) HD.ThePokerGameType = PokerGameType.NLHoldem;
                else if (tCL.Contains("fixed limit")) HD.ThePokerGameType = PokerGameType.LIMHoldem;
                else HD.ThePokerGameType = PokerGameType.PLHoldem;
            }
            else
            {
                if (tCL.Contains("pot limit")) HD.ThePokerGameType = PokerGameType.PLHoldem;
                else if (tCL.Contains("fixed limit")) HD.ThePokerGameType = PokerGameType.LIMHoldem;
                else HD.ThePokerGameType = PokerGameType.NLHoldem;
            }
        }

        /// <summary>
        /// Estimates cash seat count from the highest seat number on seat lines, stopping at the
        /// first line starting "Player". A highest seat of 2 gives 2, up to 6 gives 6, and 7 or
        /// more gives 9. The button line fails TryParse, which sets seatNumber to 0, so it never
        /// raises the maximum.
        /// </summary>
        private int GetMaxTableSeats_cash()
        {
            // more than 6 seats counts as 9-max
            string[] str = Hand.Split("\n".ToCharArray());
            int maxSeatNumber = 0;
            int seatNumber = 0;
            foreach (string s in str)
            {
                if (s.StartsWith("Seat "))
                {
                    string seatValue = CommonFunctions.GetBetween(s, "Seat ", ":", false);
                    int.TryParse(seatValue, out seatNumber);
                    if (seatNumber > maxSeatNumber)
                        maxSeatNumber = seatNumber;
                }
                if (s.StartsWith("Player"))
                {
                    break;
                }
            }
            if (maxSeatNumber == 2) return 2;
            if (maxSeatNumber <= 6) return 6;
            return 9;
        }
        /// <summary>
        /// Reads the tournament seat count from the lowered header wording, checked in the order
        /// shown. Heads-up gives 2, then 4, 6 or 10 by "players" or "-max" wording, and 9 when
        /// nothing matches.
        /// </summary>
        private int GetMaxTableSeats_tourney()
        {
            string tCL = CurrentLine.ToLower();
            if (tCL.Contains("heads-up")) return 2;
            else if (tCL.Contains("4 players") || tCL.Contains("4-max")) return 4;
            else if (tCL.Contains("6 players") || tCL.Contains("6-max")) return 6;
            else if (tCL.Contains("10 players") || tCL.Contains("10-max")) return 10;
            return 9;
        }

        /// <summary>
        /// Any exception from these steps, such as a failed number parse or a missing marker, is
        /// turned into a single "Error parsing header" error rather than ending the parse.
        /// </summary>
        private void ParseHeader()
        {
            try
            {
                ParseGameInfo();
                ParseBlinds();
                // tournament only
                if (CurrentLine.ToLower().Contains(" table "))
                {
                    HD.MaxTableSeats = GetMaxTableSeats_tourney();
                    ParseTourneyInfo();
                }
                else
                {
                    HD.MaxTableSeats = GetMaxTableSeats_cash();
                }
            }
            catch (Exception ex)
            {
                SetError(ErrorType.ParsingError, "Error parsing header: " + ex.Message);
            }
        }

        /// <summary>
        /// Handles a rebuy line like the sample below, and only for a player seated in this hand.
        /// The amount after the last " for " becomes a TourneyRebuys hand line when positive. The
        /// chip count between " rebuys " and " for " is added to the player's FinalStack.
        /// </summary>
        private void ParseRebuy()
        {
            /*
             * Player rebuys 20000 for 10000 in hand #RC448736149 at 14:36:09.
             */
            string PlayerName = ToLast(" rebuys ").ToString();
            if (Players.Contains(PlayerName))
            {
                decimal Rebuy = FromLast(" for ").ToCurrency();
                if (Rebuy > 0) HandLines.Add(new HandLine(PlayerName, HandLineType.TourneyRebuys, Rebuy, string.Empty));
                decimal EverTotal = FromLast(" rebuys ").To(" for ").ToCurrency();
                Players[PlayerName].FinalStack += EverTotal;
            }
        }

        /// <summary>
        /// Works like ParseRebuy for add-ons. The paid amount after " for " is recorded as a
        /// TourneyRebuys line, and the chips between " takes the add-on of " and " for " are added
        /// to FinalStack.
        /// </summary>
        private void ParseAddon()
        {
            /*
             * Player takes the add-on of 20000 for 10000 in hand #RC448878272 at 16:43:20.
             */
            string PlayerName = ToLast(" takes the add-on of ").ToString();
            if (Players.Contains(PlayerName))
            {
                decimal Addon = FromLast(" for ").ToCurrency();
                if (Addon > 0) HandLines.Add(new HandLine(PlayerName, HandLineType.TourneyRebuys, Addon, string.Empty));
                decimal EverTotal = FromLast(" takes the add-on of ").To(" for ").ToCurrency();
                Players[PlayerName].FinalStack += EverTotal;
            }
        }

        /// <summary>
        /// Only lines with ": " and a parenthesised stack reach here; ProcessStateSeat sends the
        /// button line to ParseButton instead.
        /// </summary>
        private void ParseSeat()
        {
            // Seat 1: Player1 (2330)
            string PlayerName = From(": ").To(" (").ToString();
            int SeatNumber = From("Seat ").To(":").ToInt();
            decimal Stack = From(" (").To(")").ToCurrency();
            AddPlayer(PlayerName, SeatNumber, Stack);
        }

        /// <summary>
        /// The place number is read by ToPlace from the text before " place", and only positive
        /// places are stored. Winnings need "and won". With "and won a" plus " of ", the amount
        /// after the last " of " is used; otherwise the amount after the last " and won " is used.
        /// </summary>
        private void ParseTourneyFinish()
        {
            // Player finished the tournament in 2nd place and won a 10,000 seat in the tournament

            string PlayerName = ToLast(" finished the tournament in ").ToString();
            int FinishPlace = FromLast(" finished the tournament in ").To(" place").ToPlace();
            if (FinishPlace > 0)
            {
                SetTourneyFinishPosition(PlayerName, FinishPlace);
                if (CurrentLine.IndexOf("and won") > 0)
                {
                    if (CurrentLine.Contains("and won a") && CurrentLine.Contains(" of "))
                        AddTourneyWinnings(PlayerName, FromLast(" of ").ToCurrency());
                    else
                        AddTourneyWinnings(PlayerName, FromLast(" and won ").ToCurrency());
                }
            }
        }

        /// <summary>
        /// Marks the hand as a tournament, takes its number from the file name, sets type and speed
        /// from the header, then fills buy-in and fee. The order of checks matters because later
        /// checks would also match text handled by earlier ones.
        /// </summary>
        private void ParseTourneyInfo()
        {

            // RC CE 215 $115+8 Turbo - $100 GTD Limit Ante REQ 1B Flips Only - Match 1 (19000 chips) - Hold'em No Limit - Level 10 (60/120)

            // RC CE 71 $2+0 Double or Nothing (12000 chips) - Hold'em No Limit - Level 1 (10/20) - 2011/08/15 21:48:58 CT [2011/08/16 2:48:58 ET]

            HD.IsTourney = true;
            HD.TourneyCurrency = HD.Currency;

            // CurrentLine is pointed at Filename so FromLast reads the file name, then restored. A
            // name such as "Hands T123-a" gives the tourney number "123".
            string CurHeader = CurrentLine;
            CurrentLine = Filename;
            HD.TourneyNumber = FromLast(" T").To("-").ToString();
            CurrentLine = CurHeader;

            // "Double or Nothing" is checked first, and "Hyper Turbo" before "Turbo" because
            // "Hyper Turbo" contains "Turbo". Turbo headers with " GTD" skip both Turbo branches
            // and end up as MTT unless they say "Regular".
            if (CurrentLine.Contains("Double or Nothing"))
            {
                HD.TourneySpeed = 2;
                HD.TourneyType = "Double or Nothing";
            }
            else if (CurrentLine.Contains("Hyper Turbo") && !(CurrentLine.Contains(" GTD")))
            {
                HD.TourneySpeed = 3;
                HD.TourneyType = "Hyper Turbo";
            }
            else if (CurrentLine.Contains("Turbo") && !(CurrentLine.Contains(" GTD")))
            {
                HD.TourneySpeed = 1;
                HD.TourneyType = "Turbo";
            }
            else if (CurrentLine.Contains("Regular"))
            {
                HD.TourneySpeed = 2;
                HD.TourneyType = "Regular";
            }
            else
            {
                HD.TourneyType = "MTT";
                HD.TourneySpeed = 0;
            }
            // Speed 0, the MTT case, uses the fixed name table; every other speed reads the buy-in
            // from the header. Both set TourneyTables to 1.
            if (HD.TourneySpeed == 0)
            {
                HD.TourneyTables = 1;
                SetTourneyFee_MTT();
            }
            else
            {
                HD.TourneyTables = 1;
                SetTourneyFee_SNG();
            }
        }

        /// <summary>
        /// Looks the header up against known names with case-sensitive checks, and the first match
        /// wins. Longer names come before shorter names they contain, such as the R/A and satellite
        /// forms before their plain name. Swapping them would give the wrong buy-in. The matched
        /// name replaces the "MTT" type.
        /// </summary>
        private void SetTourneyFee_MTT()
        {
            if (CurrentLine.Contains("$1,500 GTD"))
            {
                HD.TourneyType = "$1,500 GTD";
                HD.TourneyBuyin = 30;   HD.TourneyEntryFee = 3;
            }
            else if (CurrentLine.Contains("$1.5K GTD R/A"))
            {
                HD.TourneyType = "$1.5K GTD R/A";
                HD.TourneyBuyin = 20;   HD.TourneyEntryFee = 2;
            }
            else if (CurrentLine.Contains("$10,000 GTD Deep Stack"))
            {
                HD.TourneyType = "$10,000 GTD Deep Stack";
                HD.TourneyBuyin = 100;  HD.TourneyEntryFee = 9;
            }
            else if (CurrentLine.Contains("$100 GTD PLO 6-Max"))
            {
                HD.TourneyType = "$100 GTD PLO 6-Max";
                HD.TourneyBuyin = 7;    HD.TourneyEntryFee = 0.7M;
            }
            else if (CurrentLine.Contains("$100 GTD TURBO Deep Stack"))
            {
                HD.TourneyType = "$100 GTD TURBO Deep Stack";
                HD.TourneyBuyin = 5;    HD.TourneyEntryFee = 0.5M;
            }
            else if (CurrentLine.Contains("$10K GTD Deep Stack"))
            {
                HD.TourneyType = "$10K GTD Deep Stack";
                HD.TourneyBuyin = 25;   HD.TourneyEntryFee = 2.5M;
            }
            else if (CurrentLine.Contains("$10K GTD Nightly Satellite"))
            {
                HD.TourneyType = "$10K GTD Nightly Satellite";
                HD.TourneyBuyin = 10;   HD.TourneyEntryFee = 1;
            }
            else if (CurrentLine.Contains("$10K GTD Satellite - 2 seats GTD"))
            {
                HD.TourneyType = "$10K GTD Satellite - 2 seats GTD";
                HD.TourneyBuyin = 3;    HD.TourneyEntryFee = 0.3M;
            }
            else if (CurrentLine.Contains("$10K GTD Satellite - Hyper Turbo"))
            {
                HD.TourneyType = "$10K GTD Satellite - Hyper Turbo";
                HD.TourneyBuyin = 3;    HD.TourneyEntryFee = 0.3M;
            }
            else if (CurrentLine.Contains("$150 GTD PLO 6-Max"))
            {
                HD.TourneyType = "$150 GTD PLO 6-Max";
                HD.TourneyBuyin = 10;   HD.TourneyEntryFee = 1;
            }
            else if (CurrentLine.Contains("$1K GTD R/A"))
            {
                HD.TourneyType = "$1K GTD R/A";
                HD.TourneyBuyin = 6;    HD.TourneyEntryFee = 0.6M;
            }
            else if (CurrentLine.Contains("$1K GTD"))
            {
                HD.TourneyType = "$1K GTD";
                HD.TourneyBuyin = 12;   HD.TourneyEntryFee = 1;
            }
            else if (CurrentLine.Contains("$2,000 GTD R/A"))
            {
                HD.TourneyType = "$2,000 GTD R/A";
                HD.TourneyBuyin = 6;    HD.TourneyEntryFee = 0.6M;
            }
            else if (CurrentLine.Contains("$2,000 GTD Sat. R/A - 6 Seats GTD"))
            {
                HD.TourneyType = "$2,000 GTD Sat. R/A - 6 Seats GTD";
                HD.TourneyBuyin = 6;    HD.TourneyEntryFee = 0.6M;
            }
            else if (CurrentLine.Contains("$2,000 GTD Satellite - 3 Seats GTD"))
            {
                HD.TourneyType = "$2,000 GTD Satellite - 3 Seats GTD";
                HD.TourneyBuyin = 6;    HD.TourneyEntryFee = 0.6M;
            }
            else if (CurrentLine.Contains("$2,000 GTD Satellite - Hyper Turbo"))
            {
                HD.TourneyType = "$2,000 GTD Satellite - Hyper Turbo";
                HD.TourneyBuyin = 6;    HD.TourneyEntryFee = 0.6M;
            }
            else if (CurrentLine.Contains("$2,000 GTD"))
            {
                HD.TourneyType = "$2,000 GTD";
                HD.TourneyBuyin = 50;   HD.TourneyEntryFee = 5;
            }
            else if (CurrentLine.Contains("$2,500 GTD"))
            {
                HD.TourneyType = "$2,500 GTD";
                HD.TourneyBuyin = 5;    HD.TourneyEntryFee = 0.5M;
            }
            else if (CurrentLine.Contains("$200 GTD 1R + 1A"))
            {
                HD.TourneyType = "$200 GTD 1R + 1A";
                HD.TourneyBuyin = 3;    HD.TourneyEntryFee = 0.3M;
            }
            else if (CurrentLine.Contains("$200 GTD PLO 6-Max"))
            {
                HD.TourneyType = "$200 GTD PLO 6-Max";
                HD.TourneyBuyin = 10;   HD.TourneyEntryFee = 1;
            }
            else if (CurrentLine.Contains("$200 GTD TURBO Deep Stack"))
            {
                HD.TourneyType = "$200 GTD TURBO Deep Stack";
                HD.TourneyBuyin = 5;    HD.TourneyEntryFee = 0.5M;
            }
            else if (CurrentLine.Contains("$200 GTD"))
            {
                HD.TourneyType = "$200 GTD";
                HD.TourneyBuyin = 20;   HD.TourneyEntryFee = 2;
            }
            else if (CurrentLine.Contains("$3,000 GTD"))
            {
                HD.TourneyType = "$3,000 GTD";
                HD.TourneyBuyin = 40;   HD.TourneyEntryFee = 4;
            }
            else if (CurrentLine.Contains("$3,500 GTD"))
            {
                HD.TourneyType = "$3,500 GTD";
                HD.TourneyBuyin = 5;    HD.TourneyEntryFee = 0.5M;
            }
            else if (CurrentLine.Contains("$300 GTD 1R+1A"))
            {
                HD.TourneyType = "$300 GTD 1R+1A";
                HD.TourneyBuyin = 3;    HD.TourneyEntryFee = 0.3M;
            }
            else if (CurrentLine.Contains("$300 GTD PLO 6-Max"))
            {
                HD.TourneyType = "$300 GTD PLO 6-Max";
                HD.TourneyBuyin = 7;    HD.TourneyEntryFee = 0.7M;
            }
            else if (CurrentLine.Contains("$300 GTD TURBO Deep Stack"))
            {
                HD.TourneyType = "$300 GTD TURBO Deep Stack";
                HD.TourneyBuyin = 5;    HD.TourneyEntryFee = 0.5M;
            }
            else if (CurrentLine.Contains("$300 GTD"))
            {
                HD.TourneyType = "$300 GTD";
                HD.TourneyBuyin = 5;    HD.TourneyEntryFee = 0.5M;
            }
            else if (CurrentLine.Contains("$4,000 GTD Deep Stack"))
            {
                HD.TourneyType = "$4,000 GTD Deep Stack";
                HD.TourneyBuyin = 50;   HD.TourneyEntryFee = 5;
            }
            else if (CurrentLine.Contains("$5,000 GTD Satellite R/A - 6 Seats GTD"))
            {
                HD.TourneyType = "$5,000 GTD Satellite R/A - 6 Seats GTD";
                HD.TourneyBuyin = 12;   HD.TourneyEntryFee = 1;
            }
            else if (CurrentLine.Contains("$50,000 GTD Satellite - 1 Seat GTD"))
            {
                HD.TourneyType = "$50,000 GTD Satellite - 1 Seat GTD";
                HD.TourneyBuyin = 22;   HD.TourneyEntryFee = 2;
            }
            else if (CurrentLine.Contains("$50,000 GTD"))
            {
                HD.TourneyType = "$50,000 GTD";
                HD.TourneyBuyin = 200;  HD.TourneyEntryFee = 15;
            }
            else if (CurrentLine.Contains("$500 GTD R/A"))
            {
                HD.TourneyType = "$500 GTD R/A";
                HD.TourneyBuyin = 4;    HD.TourneyEntryFee = 0.4M;
            }
            else if (CurrentLine.Contains("$500 GTD"))
            {
                HD.TourneyType = "$500 GTD";
                HD.TourneyBuyin = 12;   HD.TourneyEntryFee = 1;
            }
            else if (CurrentLine.Contains("$7,500 GTD Deep Stack"))
            {
                HD.TourneyType = "$7,500 GTD Deep Stack";
                HD.TourneyBuyin = 100;  HD.TourneyEntryFee = 9;
            }
            else if (CurrentLine.Contains("$750 GTD Sat. R/A - 6 Seats GTD"))
            {
                HD.TourneyType = "$750 GTD Sat. R/A - 6 Seats GTD";
                HD.TourneyBuyin = 4;    HD.TourneyEntryFee = 0.4M;
            }
            else if (CurrentLine.Contains("$750 GTD Satellite - 3 Seats GTD"))
            {
                HD.TourneyType = "$750 GTD Satellite - 3 Seats GTD";
                HD.TourneyBuyin = 4;    HD.TourneyEntryFee = 0.4M;
            }
            else if (CurrentLine.Contains("$750 GTD"))
            {
                HD.TourneyType = "$750 GTD";
                HD.TourneyBuyin = 30;   HD.TourneyEntryFee = 3;
            }
            else if (CurrentLine.Contains("Final Table Experience"))
            {
                HD.TourneyType = "Final Table Experience";
                HD.TourneyBuyin = 3;    HD.TourneyEntryFee = 0.3M;
            }
            else if (CurrentLine.Contains("Knockout - $2 Bounty"))
            {
                HD.TourneyType = "Knockout - $2 Bounty";
                HD.TourneyBuyin = 10;   HD.TourneyEntryFee = 0.8M;
            }
            else if (CurrentLine.Contains("LSOP Lima - One $3.5K Package GTD"))
            {
                HD.TourneyType = "LSOP Lima - One $3.5K Package GTD";
                HD.TourneyBuyin = 140;  HD.TourneyEntryFee = 12;
            }
            else if (CurrentLine.Contains("LSOP Lima Satellite - 2 seats GTD"))
            {
                HD.TourneyType = "LSOP Lima Satellite - 2 seats GTD";
                HD.TourneyBuyin = 20;   HD.TourneyEntryFee = 2;
            }
            else if (CurrentLine.Contains("LSOP Lima Super Sat. 1 Seat GTD"))
            {
                HD.TourneyType = "LSOP Lima Super Sat. 1 Seat GTD";
                HD.TourneyBuyin = 33;   HD.TourneyEntryFee = 3.3M;
            }
            else
            {
                // A header matching no known name stays "MTT", with buy-in and fee both zero.
                HD.TourneyType = "MTT";
                HD.TourneyBuyin = 0;    HD.TourneyEntryFee = 0;
            }
        }

        private void SetTourneyFee_SNG()
        {
            // The buy-in is the text between the first "$" in the header and the next space.
            HD.TourneyBuyin = From("$").To(" ").ToCurrency();

            if (HD.TourneyType == "Double or Nothing")
            {
                // "Double or Nothing" uses a flat 7% fee, so a buy-in of 10 gives 0.70.
                HD.TourneyEntryFee = 0.07M * HD.TourneyBuyin;
            }
            else
                switch (HD.TourneyBuyin.ToString())
                {
                    case "1200":
                        {
                            HD.TourneyEntryFee = 15;
                        }
                        break;
                    case "1100":
                        {
                            HD.TourneyEntryFee = 30;
                        }
                        break;
                    case "1000":
                        {
                            HD.TourneyEntryFee = 30;
                        }
                        break;
                    case "600":
                        {
                            HD.TourneyEntryFee = 10;
                        }
                        break;
                    case "550":
                        {
                            HD.TourneyEntryFee = 20;
                        }
                        break;
                    case "500":
                        {
                            HD.TourneyEntryFee = 20;
                        }
                        break;
                    case "360":
                        {
                            HD.TourneyEntryFee = 6;
                        }
                        break;
                    case "330":
                        {
                            HD.TourneyEntryFee = 12;
                        }
                        break;
                    case "300":
                        {
                            HD.TourneyEntryFee = 12;
                        }
                        break;
                    case "240":
                        {
                            HD.TourneyEntryFee = 4.50M;
                        }
                        break;
                    case "220":
                        {
                            HD.TourneyEntryFee = 9;
                        }
                        break;
                    case "200":
                        {
                            HD.TourneyEntryFee = 9;
                        }
                        break;
                    case "120":
                        {
                            HD.TourneyEntryFee = 2.25M;
                        }
                        break;
                    case "110":
                        {
                            HD.TourneyEntryFee = 4.50M;
                        }
                        break;
                    case "100":
                        // For this buy-in the fee depends on the speed type, and a header holding
                        // "Heads-up" (case-sensitive) halves it. For example, a Turbo heads-up
                        // event gives 8 / 2 = 4.
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 7;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 8;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 9;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    case "60":
                        {
                            HD.TourneyEntryFee = 1.25M;
                        }
                        break;
                    case "55":
                        {
                            HD.TourneyEntryFee = 2.50M;
                        }
                        break;
                    case "50":
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 4.25M;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 4.75M;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 5;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    case "36":
                        {
                            HD.TourneyEntryFee = 0.75M;
                        }
                        break;
                    case "33":
                        {
                            HD.TourneyEntryFee = 1.50M;
                        }
                        break;
                    case "30":
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 2.50M;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 2.75M;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 3;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    case "24":
                        {
                            HD.TourneyEntryFee = 0.50M;
                        }
                        break;
                    case "22":
                        {
                            HD.TourneyEntryFee = 1;
                        }
                        break;
                    case "20":
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 1.50M;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 1.75M;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 2;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    case "15":
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 1.20M;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 1.40M;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 1.50M;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    case "12":
                        {
                            HD.TourneyEntryFee = 0.25M;
                        }
                        break;
                    case "11":
                        {
                            HD.TourneyEntryFee = 0.50M;
                        }
                        break;
                    case "10":
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 0.80M;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 0.90M;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 1;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    case "6":
                        {
                            HD.TourneyEntryFee = 0.18M;
                        }
                        break;
                    case "5.5":
                        {
                            HD.TourneyEntryFee = 0.25M;
                        }
                        break;
                    case "5":
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 0.40M;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 0.45M;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 0.50M;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    case "3":
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 0.20M;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 0.25M;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 0.30M;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    case "2.4":
                        {
                            HD.TourneyEntryFee = 0.14M;
                        }
                        break;
                    case "2.2":
                        {
                            HD.TourneyEntryFee = 0.16M;
                        }
                        break;
                    case "2":
                        {
                            HD.TourneyEntryFee = 0.17M;
                        }
                        break;
                    case "1.5":
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            HD.TourneyEntryFee = 0.09M;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            HD.TourneyEntryFee = 0.12M;
                        }
                        else
                        {
                            HD.TourneyEntryFee = 0.15M;
                        }
                        if (CurrentLine.Contains("Heads-up")) HD.TourneyEntryFee /= 2;
                        break;
                    // Buy-ins not listed get a percentage fee: 8% for Hyper Turbo, 9% for Turbo
                    // and 10% otherwise, halved for "Heads-up". A Turbo buy-in of 40 gives 3.6, or
                    // 1.8 heads-up.
                    default:
                        if (HD.TourneyType == "Hyper Turbo")
                        {
                            if (CurrentLine.Contains("Heads-up"))
                                HD.TourneyEntryFee = 0.04M * HD.TourneyBuyin;
                            else HD.TourneyEntryFee = 0.08M * HD.TourneyBuyin;
                        }
                        else if (HD.TourneyType == "Turbo")
                        {
                            if (CurrentLine.Contains("Heads-up"))
                                HD.TourneyEntryFee = 0.045M * HD.TourneyBuyin;
                            else HD.TourneyEntryFee = 0.09M * HD.TourneyBuyin;
                        }
                        else
                        {
                            if (CurrentLine.Contains("Heads-up"))
                                HD.TourneyEntryFee = 0.05M * HD.TourneyBuyin;
                            else HD.TourneyEntryFee = 0.10M * HD.TourneyBuyin;
                        }
                        break;
                }
        }

        /// <summary>
        /// Returns card text from the last "[...]" on the line, with spaces and commas removed and
        /// "10" turned into "T". "[10h, Kd]" becomes "ThKd".
        /// </summary>
        private string GetCards()
        {
            string Cards = "";
            if (CurrentLine.Contains(" received card:"))
            {
                string Hero = From("Player ").To(" received").ToString();
                Cards = FromLast("[").To("]").ToString().Replace(@" ", string.Empty).Replace(@",", string.Empty);
                // For a hero card line, the following raw lines from the same player that have "
                // received card:" are appended, stopping at the first line that breaks the run.
                // CurrentLine is left on the last appended line and not restored.
                for (int i = CurrentLineIndex + 1; i < RawLines.Length; i++)
                {
                    if (RawLines[i].Contains(Hero) &&
                        RawLines[i].Contains(" received card:"))
                    {
                        CurrentLine = StripLine(RawLines[i]);
                        Cards += FromLast("[").To("]").ToString().Replace(@" ", string.Empty).Replace(@",", string.Empty);
                    }
                    else break;
                }
            }
            else
            {
                Cards = FromLast("[").To("]").ToString().Replace(@" ", string.Empty).Replace(@",", string.Empty);
            }
            if (Cards.Contains("10")) Cards = Cards.Replace("10", "T");
            return Cards;
        }

        /// <summary>
        /// Splits on spaces and brackets and scans the tokens from the end. For a line with two
        /// date and time pairs, the later, bracketed pair is used. A token with two "/" counts as
        /// the date and one with two ":" as the time. If either is missing, its index stays -1 and
        /// indexing throws.
        /// </summary>
        private DateTime GetDate(string DateString)
        {
            // "Game started at: 2009/09/12 12:11:43 CT [2009/09/12 13:11:43 ET]"
            if (DateString == "")
                DateString = OriginalCurrentLine;
            int iDate = -1;
            int iTime = -1;
            string[] str = DateString.Split(new char[] { ' ', '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = str.Length - 1; i >= 0; i--)
            {
                if (iDate == -1 && CountWord(str[i], "/") == 2)
                    iDate = i;
                else if (iTime == -1 && CountWord(str[i], ":") == 2)
                    iTime = i;

                if (iDate > -1 && iTime > -1)
                {
                    break;
                }
            }
            string[] date = str[iDate].Split('/');
            string[] time = str[iTime].Split(':');
            // The date token is read as year/month/day and the time token as hour:minute:second,
            // each field parsed as an integer.
            return new DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]), int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]));
        }

        /// <summary>
        /// Returns the largest WageredInStreet among all players, or 0 when nobody has wagered;
        /// ParseAction uses it to classify all-ins as bets, calls or raises.
        /// </summary>
        private decimal GetHighWager()
        {
            decimal HighWager = 0;
            foreach (KeyValuePair<int, PlayerInfo> pair in Players.All)
            {
                if (pair.Value.WageredInStreet > HighWager) HighWager = pair.Value.WageredInStreet;
            }
            return HighWager;
        }

        public WPN() { }
    }
}
