/*
 * Parses one site's text hand histories into the shared hand record (HD, Players, HandLines)
 * through BaseParser hooks, and converts its text and HTML tournament summaries into HandDetails
 * XML strings. Match scores a text by its header lines. ProcessLine handles one current line at a
 * time and sends it to a handler picked by the most advanced ParsingState reached; the handlers
 * step through header, seats, blinds, hole cards, actions and summary, and a handler that changes
 * state loops the line so the next state's handler sees it. The private flags are per-parse state
 * written while preprocessing or reading lines and read by later header, showdown and tournament
 * steps, and ProcessTourneyData also reads the previous hand's parser to infer rebuys. The static
 * summary converters need no instance, set the thread culture to en-US, and return an empty
 * string, "SKIP_HAND" or "INVALID_GAME" when they cannot build a record.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

namespace IxreTro.Parsers
{
    /// <summary>
    /// Instance fields below hold flags for the hand being parsed; the static members (Match, the
    /// summary converters and the stake tables) are used without an instance.
    /// </summary>
    public class PokerStars : BaseParser
    {
        /// <summary>
        /// Static identifiers tying this parser to its site and import kind; nothing in this file
        /// changes them.
        /// </summary>
        public static SitesType Site = SitesType.PokerStars;
        public static HandImportType ImporterType = HandImportType.StandardHand;
        /// <summary>
        /// The same six header prefixes as HandSplitText, joined by "||". A header prefix added to
        /// one list also needs adding to the other, to Match and to ProcessStateHeader, or hands
        /// starting with it are either not split or not parsed.
        /// </summary>
        public static string string_HandSplitText { get { return @"PokerStars Game #||PokerStars Hand #||POKERSTARS GAME #||PokerStars Home Game #||PokerStars Home Game Hand #||PokerStars Zoom Hand #"; } }
        /// <summary>
        /// Prefixes that start a hand. ProcessStateHeader tests the same six strings with
        /// case-sensitive StartsWith, which is why the upper-case spelling has its own entry.
        /// </summary>
        public static string[] HandSplitText = new string[] { @"PokerStars Game #", @"PokerStars Hand #", @"POKERSTARS GAME #", @"PokerStars Home Game #", @"PokerStars Home Game Hand #", @"PokerStars Zoom Hand #" };

        /// <summary>
        /// Set together in PreProcessHand when the hand mentions a match round; ProcessTourneyData
        /// sizes a heads-up shootout from the round, so both must be set before tournament data is
        /// processed.
        /// </summary>
        private bool IsShootout = false;
        private int ShootoutRound = 0;
        private bool HandContainsSummary = false;
        /// <summary>
        /// Set when any line says a player wins an entry; while true, finish and winner lines
        /// record positions but add no cash winnings.
        /// </summary>
        private bool IsSatellite = false;
        /// <summary>
        /// True for hands at a 'bltable.' table or with the Zoom header. ParseGameInfo reads it to
        /// choose the Zoom game types, so it must already be true when the game line is parsed.
        /// </summary>
        private bool IsZoom = false;
        /// <summary>
        /// Raised at the second showdown of a run-it-twice hand so later show and muck lines are
        /// skipped; reset when the summary state starts.
        /// </summary>
        private bool IgnoreShowdown = false;

        /// <summary>
        /// Scores how likely the text is a hand from this site: 100 for a known header, 50 when the
        /// site word appears near the start, -1 otherwise. The file name argument is not used.
        /// </summary>
        public static int Match(string Hand, string Filename)
        {
            // Lower-casing lets each header be tested once in any case; 'POKERSTARS GAME #' and
            // 'PokerStars Game #' both match 'pokerstars game #'.
            Hand = Hand.ToLower();
            if (!Hand.Contains("pokerstars"))
                return -1;

            if (Hand.Contains("pokerstars game #") || Hand.Contains("pokerstars hand #") || Hand.Contains("pokerstars home game #") || Hand.Contains("pokerstars home game hand #") || Hand.Contains("pokerstars zoom hand #"))
                return 100;

            // Weaker match: 'pokerstars ' starting within the first 50 characters, e.g. at index
            // 12, scores 50; text where it first appears further in is rejected.
            int PSLoc = Hand.IndexOf("pokerstars ");
            if (PSLoc >= 0 && PSLoc < 50)
                return 50;

            return -1;
        }

        /// <summary>
        /// Reads the id between the first 'Hand #' and the next ':', falling back to 'Game #' for
        /// headers that use that word; an empty string comes back when neither is found.
        /// </summary>
        public override string GetGameNumber()
        {
            string Result = BaseParser.With(Hand).From("Hand #").To(":").ToString();
            if (Result == string.Empty)
                Result = BaseParser.With(Hand).From("Game #").To(":").ToString();

            return Result;
        }
        /// <summary>
        /// Static twin of GetGameNumber for text not held by a parser instance; both try 'Hand #'
        /// first, so keep the two in the same order.
        /// </summary>
        public static string GetGameNumberFromPassedText(string Hand)
        {
            string Result = CommonFunctions.GetBetween(Hand, "Hand #", ":", false);
            if (Result == string.Empty)
                Result = CommonFunctions.GetBetween(Hand, "Game #", ":", false);

            return Result;
        }

        /// <summary>
        /// Hand texts shorter than 100 characters are treated as invalid.
        /// </summary>
        protected override bool IsValidHand()
        {
            return this.Hand.Length >= 100;
        }

        /// <summary>
        /// Real-money status is judged only from the file name: any name containing 'play money',
        /// in any letter case, counts as play money.
        /// </summary>
        protected override bool IsRealMoney()
        {
            return !Filename.ToLower().Contains("play money");
        }

        /// <summary>
        /// Reports play money when no currency text was found and the game is neither FPP nor a
        /// freeroll, then checks the game name; both checks always run on the same hand.
        /// </summary>
        private void CheckValidHand(string Currency, bool isFPP)
        {
            if (Currency == string.Empty && !isFPP)
                SetError(ErrorType.UnsupportedPlaymoney, "Only Real money games are supported");

            // Finding any one of these game names anywhere in the hand text marks the game as
            // unsupported.
            if (Hand.Contains(" Badugi Limit") ||
                Hand.Contains(" Badugi No Limit") ||
                Hand.Contains(" Triple Draw ") ||
                Hand.Contains(" 7 Card Stud ") ||
                Hand.Contains(" HORSE (") ||
                Hand.Contains(" 5 Card Draw") ||
                Hand.Contains(" (Razz Limit") ||
                Hand.Contains("(7 Card Stud ") ||
                Hand.Contains("Triple Draw 2-7 ") ||
                Hand.Contains("Single Draw 2-7 ")
                )
                SetError(ErrorType.UnsupportedGame, "This game type isn't supported");
        }

        /// <summary>
        /// Works on the whole hand text rather than a single line: sets the currency, validates the
        /// game and sets the shootout, Zoom and satellite flags that header parsing and tournament
        /// processing read later.
        /// </summary>
        protected override void PreProcessHand()
        {
            // FPP or Freeroll counts only when its first occurrence is within the first 100
            // characters, e.g. 'Freeroll' at index 60 qualifies while a first occurrence at index
            // 400 does not.
            bool isFPP = ((Hand.Contains("FPP") && Hand.IndexOf("FPP") < 100) || (Hand.Contains("Freeroll") && Hand.IndexOf("Freeroll") < 100));
            // GetCurrencyChar returns the symbol text, or an empty string when none is found; the
            // same text feeds both the currency type and the play-money check.
            string CurrencyChar = GetCurrencyChar(Hand);
            HD.Currency = GetCurrencyFromString(CurrencyChar);
            CheckValidHand(CurrencyChar, isFPP);

            // The round text between '- Match Round ' and the next comma is a Roman numeral; 'III'
            // gives ShootoutRound 3.
            if (Hand.Contains("- Match Round "))
            {
                IsShootout = true;
                string RoundString = BaseParser.With(Hand).From("- Match Round ").To(",").ToString();
                ShootoutRound = GetRound(RoundString);
            }

            // A 'bltable.' table name marks Zoom before any line is parsed.
            if (Hand.Contains("Table 'bltable."))
                IsZoom = true;

            // A line saying someone wins an entry makes the hand a satellite, which stops
            // ParseTourneyFinish and ParseTourneyWinner from adding cash winnings.
            if (Hand.Contains(" wins an entry "))
            {
                IsSatellite = true;
                HandContainsSummary = true;
            }
        }

        /// <summary>
        /// A hand of five or fewer lines is rejected as too short; AdjustHeaderLine reads the line
        /// after the header, which this minimum keeps within RawLines for an early header.
        /// </summary>
        protected override void AfterLinesSplit()
        {
            if (RawLines.Length <= 5)
                SetError(ErrorType.InvalidHand, "The hand is too short");
        }

        /// <summary>
        /// Passes the current line to the handler of the most advanced state reached. A handler
        /// that advances the state loops the line so it is handled again under the new state; a
        /// line no state handler claims falls back to ProcessStateAlways.
        /// </summary>
        protected override void ProcessLine()
        {
            bool Handled = false;
            switch (MostSignificantState())
            {
                case ParsingState.LineByLineStarted:
                    Handled = ProcessStateHeader();
                    break;
                case ParsingState.ProcessedHeader:
                    Handled = ProcessStateSeat();
                    break;
                case ParsingState.ProcessedPlayers:
                    Handled = ProcessStateBlinds();
                    break;
                case ParsingState.ProcessedBlinds:
                    Handled = ProcessStateHoleCards();
                    break;
                case ParsingState.ProcessedHoleCards:
                    Handled = ProcessStateMain();
                    break;
                case ParsingState.ProcessedActions:
                    Handled = ProcessStateSummary();
                    break;
            }
            // A looped line will be seen again under the new state, so the fallback is not run on
            // it during this pass.
            if (WillLoop())
                return;

            // Rebuy, cancellation, bounty, finish and step lines are checked here only after the
            // state handler declines the line.
            if (!Handled)
                ProcessStateAlways();
        }

        /// <summary>
        /// Raises the seat count when more players are seated than the header's table size, e.g. 7
        /// players at a 6-max table give 7 seats.
        /// </summary>
        protected override void PostProcessHand()
        {
            if (this.Players.Count > HD.MaxTableSeats)
                HD.MaxTableSeats = this.Players.Count;

            FixUncalledBets();
        }

        /// <summary>
        /// Fills tournament format, starting stack and rebuys. Order matters: stack-based
        /// classification runs first, then the shootout and bounty rules override its type, and
        /// IsFirstHand both answers and may set the starting stack before the default below is
        /// applied.
        /// </summary>
        protected override void ProcessTourneyData()
        {
            SetTourneyInfoByStackSize();

            if (IsShootout)
            {
                // Each shootout round doubles the field: round 3 gives 2^3 = 8 players and 3
                // tables; round 2 gives 4 players and 2 tables.
                HD.TourneyTables = ShootoutRound >= 3 ? 3 : ShootoutRound;
                HD.TourneySize = (int)Math.Pow(2d, ShootoutRound);
                HD.TourneyType = "HU Shootout SNG";
            }


            // A bounty overrides any type set above, including the shootout type.
            if (HD.TourneyBounty > 0)
                HD.TourneyType = "Bounty";

            // IsFirstHand stores the shortest stack as TourneyStartingStackSize when it returns
            // true, so it runs before the 1500 default is considered.
            var OnFirstHand = IsFirstHand();
            // Stack and player comparisons below read the previous hand through this reference; it
            // is null when there is no previous hand.
            var previousHand = (PokerStars)PreviousHand();

            // The 1500 default applies only when no starting stack was derived and there is no
            // earlier hand to compare with.
            if (HD.TourneyStartingStackSize == 0 && previousHand == null)
                HD.TourneyStartingStackSize = 1500m;

            if (OnFirstHand)
            {
                // On a first hand any stack above the starting stack is read as rebuys: multiplier
                // = stack / start - 1, e.g. 4500 with a 1500 start gives 2 and a rebuy line of
                // twice the buy-in. Shootouts never get these lines.
                var Rebuys = this.Players.AllStacks.Where(kvp => kvp.Value > HD.TourneyStartingStackSize).Select(c => new { kvp = c, multiplier = c.Value / HD.TourneyStartingStackSize - 1 }).Where(c => c.multiplier > 0 && HD.TourneyType != "HU Shootout SNG").Select(c => new HandLine(c.kvp.Key, "TourneyRebuys", HD.TourneyBuyin * c.multiplier, string.Empty));

                HandLines.AddRange(Rebuys);
            }
            // On later hands, a change in total chips since the previous hand triggers a
            // per-player comparison; players absent from the previous hand are skipped.
            if (previousHand != null && OnFirstHand == false && TotalStackSize != previousHand.TotalStackSize)
            {
                foreach (var player in this.Players.All)
                {
                    if (previousHand.Players.Contains(player.Value.Name))
                    {
                        CheckRebuysFromStackSize(player.Value, previousHand.Players[player.Value.Name], previousHand);
                    }
                }
            }

            // The tournament currency copies the hand currency, including any override made while
            // parsing the header.
            HD.TourneyCurrency = HD.Currency;
        }

        protected override void HandCleanup()
        {
            // Zoom hands whose name is still the 'bltable' placeholder are labelled 'Zoom'.
            if (HD.TableName.StartsWith("bltable"))
                HD.TableName = "Zoom";

            // Only when nothing set a sub-site (AdjustHeaderLine sets DotIt for AAMS headers): a
            // non-USD hand takes the configured default unless that default is DotCom, and every
            // other case becomes DotCom.
            if (HD.SubSite == SubSiteType.NotSet)
            {
                if (Configuration.DefaultSubSiteStars != SubSiteType.DotCom && HD.Currency != CurrencyType.Currency_USD)
                    HD.SubSite = Configuration.DefaultSubSiteStars;
                else
                    HD.SubSite = SubSiteType.DotCom;
            }
        }
        #region State-Based Processing Functions
        /// <summary>
        /// Header state: reads the game line, the button line and a table-size line. The first seat
        /// line switches to the seat state and is looped so ProcessStateSeat parses it.
        /// </summary>
        private bool ProcessStateHeader()
        {
            // Same six prefixes as HandSplitText, compared case-sensitively.
            if (CurrentLine.StartsWith("PokerStars Game #") || CurrentLine.StartsWith("PokerStars Hand #") || CurrentLine.StartsWith("POKERSTARS GAME #")
                    || CurrentLine.StartsWith("PokerStars Home Game #") || CurrentLine.StartsWith("PokerStars Home Game Hand #") || CurrentLine.StartsWith("PokerStars Zoom Hand #"))
            {
                ParseHeader();
                return true;
            }

            // ParseButton also calls ParseTableSize, so a table line ending in ' is the button' is
            // fully handled here.
            if (CurrentLine.EndsWith(" is the button"))
            {
                ParseButton();
                return true;
            }

            // Table lines without a button marker still carry the seat count, e.g. a line starting
            // "Table '" and ending '6-max'.
            if (CurrentLine.EndsWith("-max") && CurrentLine.StartsWith("Table '"))
            {
                ParseTableSize();
                return true;
            }

            // A seat line needs 'Seat ', ': ' and an opening bracket for the stack;
            // ProcessStateSeat uses the same test to accept seats.
            if (CurrentLine.StartsWith("Seat ") && CurrentLine.Contains(": ") && CurrentLine.Contains("("))
            {
                AddState(ParsingState.ProcessedHeader);
                LoopCurrentLine();
                return true;
            }

            return false;
        }

        private bool ProcessStateSeat()
        {
            if (CurrentLine.StartsWith("Seat ") && CurrentLine.Contains(": ") && CurrentLine.Contains("("))
            {
                ParseSeat();
                return true;
            }
            // The first post or the hole-cards marker ends the seat list; the line is looped so
            // the blinds state parses it.
            if (CurrentLine.Contains(": posts ") || CurrentLine == "*** HOLE CARDS ***")
            {
                AddState(ParsingState.ProcessedPlayers);
                LoopCurrentLine();
                return true;
            }

            return false;
        }

        private bool ProcessStateBlinds()
        {
            // Each post goes to ParseAction with its exact action text; IndexOf > 0 requires a
            // player name before the colon.
            if (CurrentLine.IndexOf(": posts small blind") > 0)
            {
                ParseAction("posts small blind");
                return true;
            }

            if (CurrentLine.IndexOf(": posts big blind") > 0)
            {
                ParseAction("posts big blind");
                return true;
            }
            // A combined post is split into live and dead parts inside ParseAction.
            if (CurrentLine.IndexOf(": posts small & big blinds") > 0)
            {
                ParseAction("posts small & big blinds");
                return true;
            }

            // The trailing space in ': posts the ante ' requires text after it, where the amount
            // is read.
            if (CurrentLine.IndexOf(": posts the ante ") > 0)
            {
                ParseAction("posts the ante");
                return true;
            }
            // The hole-cards marker ends the blinds; looping lets ProcessStateHoleCards start the
            // preflop street on the same line.
            if (CurrentLine == "*** HOLE CARDS ***")
            {
                AddState(ParsingState.ProcessedBlinds);
                LoopCurrentLine();
                return true;
            }

            return false;
        }

        private bool ProcessStateHoleCards()
        {
            // Hole-cards state: starts preflop, then records dealt cards; any other line switches
            // to the action state and is looped, so this handler always claims its line.
            if (CurrentLine == "*** HOLE CARDS ***")
            {
                SetStreet(StreetType.Preflop, null);
                return true;
            }

            if (CurrentLine.StartsWith("Dealt to "))
            {
                // The name runs from 'Dealt to ' to the last ' [', and the cards come from the
                // last bracket: 'Dealt to Bob [Ah Kd]' gives Bob and 'AhKd'.
                SetDealtCards(OrigNames_From("Dealt to ").ToLast(" [").ToString(), GetCards());
                return true;
            }

            AddState(ParsingState.ProcessedHoleCards);
            LoopCurrentLine();
            return true;
        }

        private bool ProcessStateMain()
        {
            // Tested first, so any line containing ': folds' is parsed as a fold even if it also
            // holds a bracketed card list.
            if (CurrentLine.Contains(": folds"))
            {
                ParseAction("folds");
                return true;
            }

            if (CurrentLine.IndexOf(": calls ") > 0)
            {
                ParseAction("calls");
                return true;
            }

            if (CurrentLine.IndexOf(": checks") > 0)
            {
                ParseAction("checks");
                return true;
            }

            // A raise amount is the raise-to total, turned into added chips inside ParseAction.
            if (CurrentLine.IndexOf(": raises ") > 0)
            {
                ParseAction("raises");
                return true;
            }

            if (CurrentLine.IndexOf(": bets ") > 0)
            {
                ParseAction("bets");
                return true;
            }

            // First-board markers of a run-it-twice hand map to the ordinary flop, turn and river;
            // the second board has its own street types below.
            if (CurrentLine.StartsWith("*** FLOP ***") || CurrentLine.StartsWith("*** FIRST FLOP ***"))
            {
                SetStreet(StreetType.Flop, GetCards());
                return true;
            }

            if (CurrentLine.StartsWith("*** TURN ***") || CurrentLine.StartsWith("*** FIRST TURN ***"))
            {
                SetStreet(StreetType.Turn, GetCards());
                return true;
            }

            if (CurrentLine.StartsWith("*** RIVER ***") || CurrentLine.StartsWith("*** FIRST RIVER ***"))
            {
                SetStreet(StreetType.River, GetCards());
                return true;
            }

            if (CurrentLine.StartsWith("*** SECOND FLOP ***"))
            {
                SetStreet(StreetType.secondFlop, GetCards());
                return true;
            }

            if (CurrentLine.StartsWith("*** SECOND TURN ***"))
            {
                SetStreet(StreetType.secondTurn, GetCards());
                return true;
            }

            if (CurrentLine.StartsWith("*** SECOND RIVER ***"))
            {
                SetStreet(StreetType.secondRiver, GetCards());
                return true;
            }

            // Marks the hand as run twice; show and muck lines after this are ignored until the
            // summary state resets the flag.
            if (CurrentLine == "*** SECOND SHOW DOWN ***")
            {
                HD.isRunItTwice = true;
                IgnoreShowdown = true;
                return true;
            }

            // For 'Uncalled bet (X) returned to Name' the bracketed amount goes back to the name
            // after the last ' returned to ', passed with the extra flag set to true.
            if (CurrentLine.IndexOf(" returned to ") > 0)
            {
                AddWinnings(OrigNames_FromLast(" returned to ").ToString(), FromLast("Uncalled bet (").To(")").ToCurrency(), true);
                return true;
            }
            // The amount lies between the last ' collected ' and ' from', the name is everything
            // before it: 'Bob collected 120 from pot' credits 120 to Bob.
            if (CurrentLine.IndexOf(" collected ") > 0 & CurrentLine.Contains(" from "))
            {
                decimal Amount = FromLast(" collected ").To(" from").ToCurrency();
                string PlayerName = OrigNames_ToLast(" collected ").ToString();

                AddWinnings(PlayerName, Amount);

                return true;
            }

            // Shown cards are recorded only before a second showdown.
            if (CurrentLine.IndexOf(": shows [") > 0)
            {
                if (!IgnoreShowdown)
                    ShowCards(OrigNames_To(": shows [").ToString(), GetCards());
                return true;
            }

            // The name sits between ': ' and 'mucked' with position tags such as '(button)'
            // removed: 'Seat 3: Bob (button) mucked [..]' gives Bob.
            if (CurrentLine.Contains(" mucked ["))
            {
                if (!IgnoreShowdown)
                    MuckCards(OrigNames_From(": ").To("mucked").ToString().Replace("(button)", string.Empty).Replace("(small blind)", string.Empty).Replace("(big blind)", string.Empty).Trim(), GetCards());
                return true;
            }

            // Bounty rationalisation runs here, after every collection in the action section is
            // recorded, because it reads winnings and final stacks.
            if (CurrentLine == "*** SUMMARY ***")
            {
                RationalizeBounties();

                AddState(ParsingState.ProcessedActions);
                LoopCurrentLine();
                return true;
            }

            return false;
        }

        private void RationalizeBounties()
        {
            if (HD.TourneyBounty > 0 && Hand.Contains(" all-in") && !Hand.Contains("bounty for eliminating")) //this adjusts for missing bounty information when a player goes all-in and busts in the same hand
            {
                // Players ending on zero chips are the busted ones; players with chips and
                // positive winnings are the candidates to receive their bounty.
                List<string> allPlayersWithStack = new List<string>();
                List<string> allPlayersWithoutStack = new List<string>();

                foreach (var player in Players.All)
                {
                    if (player.Value.FinalStack == 0)
                    {
                        if (player.Value.Name != null)
                            allPlayersWithoutStack.Add(player.Value.Name);
                    }
                    else if (player.Value.Winnings > 0)
                    {
                        if (player.Value.Name != null)
                            allPlayersWithStack.Add(player.Value.Name);
                    }
                }

                if (allPlayersWithoutStack.Count > 0)
                {
                    foreach (string player1 in allPlayersWithStack)
                    {
                        foreach (string player2 in allPlayersWithoutStack)
                        {
                            // A winner is credited for a busted player only when the winner's
                            // starting stack covers the busted stack.
                            if (Players[player1].Stack >= Players[player2].Stack)
                            {
                                int lessOrEqualPlayers = 0;

                                // All candidates covering that busted stack, player1 included,
                                // share one bounty; a 5.00 bounty with two covering winners gives
                                // each 2.50, once per busted player.
                                foreach (string player5 in allPlayersWithStack)
                                {
                                    if (Players[player5].Stack >= Players[player2].Stack)
                                        lessOrEqualPlayers++;
                                }

                                decimal Bounty2 = HD.TourneyBounty;
                                if (lessOrEqualPlayers > 1)
                                    Bounty2 /= lessOrEqualPlayers;

                                AddTourneyBounties(player1, Bounty2);
                            }
                        }
                    }
                }
            }
        }

        private bool ProcessStateSummary()
        {
            // Summary state: the marker clears the second-showdown flag so summary muck lines are
            // recorded again.
            if (CurrentLine == "*** SUMMARY ***")
            {
                IgnoreShowdown = false;
                return true;
            }

            if (CurrentLine.Contains("Total pot") && CurrentLine.Contains("| Rake"))
            {
                // The pot runs from the last 'Total pot ' to ' Main pot ' when side pots exist,
                // else to '| Rake '; 'Total pot 250 | Rake 5' gives 250.
                SetRecordedPotSize(FromLast("Total pot ").To(CurrentLine.Contains("Side pot") ? " Main pot " : "| Rake ").ToCurrency());
                return true;
            }

            if (CurrentLine.Contains(" mucked ["))
            {
                if (!IgnoreShowdown)
                    MuckCards(OrigNames_From(": ").To("mucked").ToString().Replace("(button)", string.Empty).Replace("(small blind)", string.Empty).Replace("(big blind)", string.Empty).Trim(), GetCards());
                return true;
            }


            return false;
        }

        private bool ProcessStateAlways()
        {
            // Rebuys update the player's final stack and may add a paid rebuy line.
            if (CurrentLine.IndexOf(" re-buys and receives") > 0)
            {
                ParseRebuy();
                return true;
            }

            // A cancelled hand is reported as incomplete.
            if (CurrentLine.Trim().Contains("Hand cancelled"))
            {
                SetError(ErrorType.IncompleteHand, "Site stated that the hand is incomplete");
                return true;
            }

            // Bounty lines may name one winner or a split; ParseBounty handles both.
            if (CurrentLine.IndexOf("bounty for eliminating") > 0)
            {
                ParseBounty();
                return true;
            }

            // Finish lines record a position and, in some events, cash winnings.
            if (CurrentLine.IndexOf("finished the tournament in") > 0)
            {
                ParseTourneyFinish();
                return true;
            }

            if (CurrentLine.IndexOf("wins the tournament") > 0)
            {
                ParseTourneyWinner();
                return true;
            }

            // Step lines add a fixed value per step as winnings.
            if (CurrentLine.IndexOf("wins a 'Step ") > 0)
            {
                ParseStepsPrize();
                return true;
            }


            return false;
        }
        #endregion

        #region Parsing
        private void ParseAction(string actionText)
        {
            // All-in and cap suffixes are cut first so the amount parse sees only the number at
            // the end of the line.
            CurrentLine = CurrentLine.Replace(" and is all-in", string.Empty);
            if (CurrentLine.Contains(" and has reached the ") && CurrentLine.Contains(" cap"))
                CurrentLine = To(" and has reached the ").ToString();

            // Taking the text before the last ':' keeps names that contain colons whole.
            string playerName = OrigNames_ToLast(":").ToString();
            decimal amount = 0;
            // A raise line gives the total it raises to, so 'raises 200 to 300' reads 300.
            if (actionText == "raises")
                amount = FromLast(" to ").ToCurrency();
            else
                amount = FromLast(": " + actionText).ToCurrency();

            switch (actionText)
            {
                case "posts the ante":
                    AddAction(playerName, ActionType.Ante, amount);
                    // The hand's ante is the largest ante posted.
                    if (amount > HD.Ante) HD.Ante = amount;
                    break;
                case "posts small blind":
                    AddAction(playerName, ActionType.SmallBlind, amount);
                    // Cash blinds take the posted amount unless it equals the player's whole
                    // stack; tournament blinds keep the values read from the header.
                    if (!HD.IsTourney && Players[playerName].Stack != amount)
                        HD.SmallBlindAmount = amount;
                    break;
                case "posts big blind":
                    AddAction(playerName, ActionType.BigBlind, amount);
                    if (!HD.IsTourney && Players[playerName].Stack != amount)
                        HD.BigBlindAmount = amount;
                    break;
                case "posts small & big blinds":
                    // The combined post holds a live part and a dead small blind. With a known
                    // small blind of 10 and a post of 30, 20 is extra and 10 dead; with none known
                    // one third is dead, so 30 also gives 20 and 10.
                    decimal sb = HD.SmallBlindAmount > 0 ? HD.SmallBlindAmount : amount / 3;
                    AddAction(playerName, ActionType.ExtraBlind, (amount - sb));
                    AddAction(playerName, ActionType.DeadBlind, sb);
                    break;
                case "folds":
                    AddAction(playerName, ActionType.Fold, amount);
                    break;
                case "checks":
                    AddAction(playerName, ActionType.Check, amount);
                    break;
                case "calls":
                    AddAction(playerName, ActionType.Call, amount);
                    break;
                case "bets":
                    AddAction(playerName, ActionType.Bet, amount);
                    break;
                case "raises":
                    // Raises are stored as added chips: the raise-to total minus what the player
                    // already put in this street, so raising to 300 after a 100 blind adds 200.
                    AddAction(playerName, ActionType.Raise, amount - Players[playerName].WageredInStreet);
                    break;
            }
        }

        private void ParseBlindsFromCash()
        {
            // This is where we work out what kind of game it is, and the blind values
            // ie - $0.10/$0.25

            string blindText;
            // Seems Pokerstars sometimes uses a , and sometimes doesn't
            blindText = blindText = FromPrevious(", $").ToLast(") -").StripCurrency();
            // Headers without the ', $' form fall back to the text after the opening bracket.
            if (blindText == string.Empty)
                blindText = FromPrevious("(").ToLast(") -").StripCurrency();

            // A trailing currency code overrides the currency found from symbols; the codes are
            // then removed so only the amounts remain.
            if (blindText.Contains(" EUR"))
                HD.Currency = CurrencyType.Currency_Euro;
            else if (blindText.Contains(" GBP"))
                HD.Currency = CurrencyType.Currency_GBP;

            blindText = blindText.Replace(" EUR", string.Empty)
                                 .Replace(" USD", string.Empty)
                                 .Replace(" GBP", string.Empty);

            // A ' - ' inside the stakes marks a capped game; only the part before it is kept, and
            // non-Zoom games become Cap PL or Cap NL.
            if (blindText.IndexOf(" - ") > 0)
            {
                // This is a Cap game
                blindText = BaseParser.With(blindText).To(" - ").ToString();

                if (HD.ThePokerGameType != PokerGameType.ZoomNLHoldem)
                    HD.ThePokerGameType = HD.ThePokerGameType == PokerGameType.PLHoldem ? PokerGameType.CapPLHoldem : PokerGameType.CapNLHoldem;
            }

            // Limit stakes are halved to get the blinds, e.g. 1/2 gives 0.50/1.
            if (HD.ThePokerGameType == PokerGameType.LIMHoldem || HD.ThePokerGameType == PokerGameType.ZoomLIMHoldem)
            {
                HD.SmallBlindAmount = BaseParser.With(blindText).To("/").ToCurrency() / 2;
                HD.BigBlindAmount = BaseParser.With(blindText).From("/").ToCurrency() / 2;

                // At 0.25/0.50 halving gives 0.125/0.25; the small blind is set to 0.10 instead.
                if (HD.BigBlindAmount == .25m)
                    HD.SmallBlindAmount = .10m;
            }
            else
            {
                // Other games take the stakes as small/big blind directly, e.g. 0.10/0.25.
                HD.SmallBlindAmount = BaseParser.With(blindText).To("/").ToCurrency();
                HD.BigBlindAmount = BaseParser.With(blindText).From("/").ToCurrency();
            }
        }

        private void ParseBlindsFromTourney()
        {
            // Any exception here is swallowed, leaving the blinds as they were.
            try
            {
                // Mixed-game headers put the stakes between the last ' (' and the following ') '.
                if (CurrentLine.Contains("Hold'em Mixed ") || CurrentLine.Contains("Mixed Hold'em") || CurrentLine.Contains("Mixed PL") || CurrentLine.Contains("Mixed NL") || CurrentLine.Contains("Mixed FL"))
                {
                    string blindText = FromLast(" (").To(") ").ToString();

                    if (blindText.Contains(" EUR"))
                        HD.Currency = CurrencyType.Currency_Euro;
                    else if (blindText.Contains(" GBP"))
                        HD.Currency = CurrencyType.Currency_GBP;

                    blindText = blindText.Replace(" EUR", string.Empty)
                                         .Replace(" USD", string.Empty)
                                         .Replace(" GBP", string.Empty);
                    // Unlike the cash parse, a cap here turns any non-PL game, Zoom included, into
                    // Cap NL.
                    if (blindText.IndexOf(" - ") > 0)
                    {
                        // This is a Cap game
                        blindText = BaseParser.With(blindText).To(" - ").ToString();

                        if (HD.ThePokerGameType == PokerGameType.PLHoldem)
                            HD.ThePokerGameType = PokerGameType.CapPLHoldem;
                        else
                            HD.ThePokerGameType = PokerGameType.CapNLHoldem;
                    }

                    HD.SmallBlindAmount = BaseParser.With(blindText).To("/").ToCurrency();
                    HD.BigBlindAmount = BaseParser.With(blindText).From("/").ToCurrency();

                    // Limit games are halved as in ParseBlindsFromCash, with the same 0.10 small
                    // blind rule.
                    if (HD.ThePokerGameType == PokerGameType.LIMHoldem || HD.ThePokerGameType == PokerGameType.ZoomLIMHoldem)
                    {
                        HD.SmallBlindAmount /= 2;
                        HD.BigBlindAmount /= 2;

                        if (HD.BigBlindAmount == .25m)
                            HD.SmallBlindAmount = .10m;
                    }
                }
                else
                {
                    // The last 10 characters are cut and any '8-Game (' opening removed, so the
                    // search for the last ' (' only sees brackets in what remains.
                    string cl = CurrentLine;
                    if (CurrentLine.Length > 10)
                        cl = CurrentLine.Substring(0, CurrentLine.Length - 10);
                    string blindText = BaseParser.With(cl.Replace("8-Game (", string.Empty)).FromLast(" (").To(") ").ToString();

                    if (blindText.Contains(" EUR"))
                        HD.Currency = CurrencyType.Currency_Euro;
                    else if (blindText.Contains(" GBP"))
                        HD.Currency = CurrencyType.Currency_GBP;

                    blindText = blindText.Replace(" EUR", string.Empty)
                                         .Replace(" USD", string.Empty)
                                         .Replace(" GBP", string.Empty);
                    if (blindText.IndexOf(" - ") > 0)
                    {
                        // This is a Cap game
                        blindText = BaseParser.With(blindText).To(" - ").ToString();

                        if (HD.ThePokerGameType == PokerGameType.PLHoldem)
                            HD.ThePokerGameType = PokerGameType.CapPLHoldem;
                        else
                            HD.ThePokerGameType = PokerGameType.CapNLHoldem;
                    }

                    HD.SmallBlindAmount = BaseParser.With(blindText).To("/").ToCurrency();
                    HD.BigBlindAmount = BaseParser.With(blindText).From("/").ToCurrency();

                    if (HD.ThePokerGameType == PokerGameType.LIMHoldem || HD.ThePokerGameType == PokerGameType.ZoomLIMHoldem)
                    {
                        HD.SmallBlindAmount /= 2;
                        HD.BigBlindAmount /= 2;

                        if (HD.BigBlindAmount == .25m)
                            HD.SmallBlindAmount = .10m;
                    }
                }
            }
            catch
            {
            }
        }

        private void ParseBounty()
        {
            // Split line: names before ' split the ' are comma-separated and share the amount in
            // whole cents.
            if (CurrentLine.IndexOf("split the") > 0)
            {
                // Split bounty
                string[] PlayerNames = OrigNames_ToLast(" split the ").ToString().Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                decimal SplitAmount = FromLast(" split the ").To(" bounty for eliminating").ToCurrency();

                // The first bounty seen while no bounty is known sets HD.TourneyBounty and takes
                // the same amount off the buy-in.
                if (HD.TourneyBounty == 0)
                {
                    HD.TourneyBuyin -= SplitAmount;
                    HD.TourneyBounty = SplitAmount;
                }

                // Each share is rounded down to the cent: 5.00 among 3 gives floor(500 / 3) / 100
                // = 1.66.
                decimal baseBountyAmount = Math.Floor(SplitAmount * 100 / PlayerNames.Length) / 100;

                var BountyAmount = PlayerNames.ToDictionary(playerName => playerName, playerName => baseBountyAmount);

                // Leftover cents: 500 - 166 * 3 = 2 in that example.
                int remainder = Decimal.ToInt32(SplitAmount * 100 - baseBountyAmount * 100 * PlayerNames.Length);
                if (remainder > 0)
                {
                    // Need to give the chips away in 1c chips, pokerstars appears to give it to everyone 
                    // round the table from the first player to win
                    int seat = HD.ButtonSeat;
                    // One cent per step goes to the next seated split winner clockwise from the
                    // seat after the button, wrapping from 10 to 1; with 2 cents left the first
                    // two winners reached get 1.67.
                    while (remainder > 0)
                    {
                        seat++;
                        if (seat > 10)
                            seat = 1;
                        if (Players.Contains(seat))
                        {
                            foreach (string playerName in PlayerNames)
                            {
                                if (playerName == this.Players[seat].Name)
                                {
                                    remainder--;
                                    BountyAmount[playerName] += 0.01m;
                                    break;
                                }
                            }
                        }
                    }
                }

                foreach (var kvp in BountyAmount)
                    AddTourneyBounties(kvp.Key, kvp.Value);
            }
            else
            {
                // Single winner: the name is before the last ' wins the ', the amount between it
                // and ' bounty for eliminating'.
                string playerName = OrigNames_ToLast(" wins the ").ToString();
                decimal BountyAmount = FromLast(" wins the ").To(" bounty for eliminating").ToCurrency();

                if (HD.TourneyBounty == 0)
                {
                    HD.TourneyBuyin -= BountyAmount;
                    HD.TourneyBounty = BountyAmount;
                }

                AddTourneyBounties(playerName, BountyAmount);
            }
        }

        private void ParseButton()
        {
            // The button seat is the number between the last 'Seat #' and 'is'.
            HD.ButtonSeat = FromLast("Seat #").To("is").ToInt();

            // The button line also carries the table size, so it is read here.
            ParseTableSize();

            if (HD.IsTourney)
            {
                // The table number is the last space-separated word of the table name: a name
                // ending ' 2' gives 2 tables, above 2 gives 3, and table 1 with a known seat count
                // is one table of that many players.
                int tn = BaseParser.With(HD.TableName).FromLast(" ").ToInt();
                if (tn > 2)
                    HD.TourneyTables = 3;
                else if (tn == 2)
                    HD.TourneyTables = 2;
                else if (tn == 1 && HD.MaxTableSeats > 0)
                {
                    HD.TourneyTables = 1;
                    HD.TourneySize = HD.MaxTableSeats;
                }
            }
        }

        /// <summary>
        /// Need to check if its Holdem or Omaha, NL or PL, FPP or cash game
        /// </summary>
        private void ParseGameInfo()
        {
            // The game number lies between the first ' #' and ':'; an empty result is a parsing
            // error.
            HD.GameNumber = From(" #").To(":").ToString();
            if (HD.GameNumber == string.Empty)
                SetError(ErrorType.ParsingError, "Game number couldn't be parsed");

            // Lower-cased for case-free matching; the hi/lo test runs before plain Omaha because
            // 'omaha hi/lo' also contains 'omaha '.
            string ciLower = CurrentLine.ToLower();
            if (ciLower.Contains(" omaha hi/lo") || ciLower.Contains("(omaha hi/lo"))
                HD.ThePokerGame = PokerGame.OmahaHiLo;
            else if (ciLower.Contains(" omaha ") || ciLower.Contains("(omaha "))
                HD.ThePokerGame = PokerGame.Omaha;
            else
                HD.ThePokerGame = PokerGame.TexasHoldem;

            // Zoom tests come first, and in each group 'no limit' and 'pot limit' precede '
            // limit', since both also contain ' limit'.
            if (IsZoom && ciLower.Contains("no limit"))
                HD.ThePokerGameType = PokerGameType.ZoomNLHoldem;
            else if (IsZoom && ciLower.Contains("pot limit"))
                HD.ThePokerGameType = PokerGameType.ZoomPLHoldem;
            else if (IsZoom && ciLower.Contains(" limit"))
                HD.ThePokerGameType = PokerGameType.ZoomLIMHoldem;
            else if (ciLower.Contains("no limit"))
                HD.ThePokerGameType = PokerGameType.NLHoldem;
            else if (ciLower.Contains("pot limit"))
                HD.ThePokerGameType = PokerGameType.PLHoldem;
            else if (ciLower.Contains(" limit"))
                HD.ThePokerGameType = PokerGameType.LIMHoldem;
            else
                SetError(ErrorType.UnsupportedGame);
        }

        private void ParseHeader()
        {
            try
            {
                // Parses the game line in a fixed order: Zoom name, wrapped date, game type,
                // tourney or cash stakes, then the date after the last ') - '.
                AdjustZoomTableName();

                // Must run before the date is read, because it may append the next line that holds
                // the date.
                AdjustHeaderLine();

                // Get the game #
                ParseGameInfo();

                // Now need to check if its a tournament or a real money game
                if (CurrentLine.ToLower().Contains("tournament #"))
                {
                    // ParseTourneyInfo sets IsTourney and the currency before the stakes are read.
                    ParseTourneyInfo();
                    ParseBlindsFromTourney();
                }
                else
                {
                    ParseBlindsFromCash();
                }
                // Now Pickup the DateTime String
                HD.HandDate = GetDate(FromLast(") - ").ToString());
            }
            catch (Exception ex)
            {
                // Any exception becomes a parsing error instead of escaping the parse.
                SetError(ErrorType.ParsingError, "Error parsing header: " + ex.Message);
            }
        }

        private void ParseRebuy()
        {
            string PlayerName = OrigNames_ToLast(" re-buys and receives").ToString();

            // Only players already seated count; for 'Name re-buys and receives 1500 chips for
            // 10', a 10 rebuy line is added and 1500 joins the final stack.
            if (Players.Contains(PlayerName))
            {
                string rebuyText = FromLast(" chips for ").StripCurrency();
                decimal RebuyAmount;

                // FPP rebuys add no money line, and a zero amount adds none either.
                if (!rebuyText.Contains("FPP"))
                {
                    RebuyAmount = BaseParser.With(rebuyText).ToDecimal();

                    // It only has a buy in if you pay for the rebuy, if its a token one, then it has no amount
                    if (RebuyAmount > 0)
                        HandLines.Add(new HandLine(PlayerName, "TourneyRebuys", RebuyAmount, string.Empty));
                }

                // Chips are added to FinalStack whether or not money was paid.
                decimal Added = FromLast(" re-buys and receives").To(" chips for ").ToDecimal();
                Players[PlayerName].FinalStack += Added;
            }
        }

        private void ParseSeat()
        {
            // Text from '(moved from ' on is dropped so the last ' (' below is the stack bracket.
            if (CurrentLine.Contains("(moved from "))
                CurrentLine = ToLast("(moved from ").ToString();

            // The name runs from ': ' to the last ' (', so names with spaces or brackets stay
            // whole.
            string PlayerName = OrigNames_From(": ").ToLast(" (").ToString();
            // The seat is between the first space and ':', so 'Seat 4: ...' gives 4.
            int SeatNumber = From(" ").To(":").ToInt();
            // The stack is after the last '(' up to a space: '(1500 in chips)' gives 1500.
            decimal Stack = FromLast("(").To(" ").ToCurrency();

            AddPlayer(PlayerName, SeatNumber, Stack);
        }
        private void ParseTableSize()
        {
            AdjustTableName();

            // The seat count is the word before '-max', e.g. '6-max' gives 6.
            HD.MaxTableSeats = FromPrevious(" ").To("-max").ToInt();
            // A count that reads as 0 defaults to 9 seats.
            if (HD.MaxTableSeats == 0)
                HD.MaxTableSeats = 9;
        }

        private void ParseTourneyFinish()
        {
            // Finish lines record a position and, outside satellites and bounty events, cash
            // winnings.
            HandContainsSummary = true;
            string PlayerName = OrigNames_ToLast(" finished the tournament in ").ToString();
            // The ordinal text, such as '3rd', goes through ToPlace to give the position.
            int Position = FromLast(" finished the tournament in ").To(" place").ToPlace();
            SetTourneyFinishPosition(PlayerName, Position);

            if (!IsSatellite && HD.TourneyBounty == 0 && CurrentLine.IndexOf("and received") > 0)
            {
                // Winnings run from the last ' and received ' to the last '.', with currency
                // stripped; FPP prizes are skipped.
                string WinningText = FromLast(" and received ").ToLast(".").StripCurrency();

                if (!WinningText.Contains("FPP"))
                {
                    decimal Winnings = BaseParser.With(WinningText).ToDecimal();
                    AddTourneyWinnings(PlayerName, Winnings);
                }
            }
        }

        private void ParseTourneyInfo()
        {
            HD.IsTourney = true;
            // Lower-cased because the header may spell 'Tournament' in either case.
            HD.TourneyNumber = BaseParser.With(CurrentLine.ToLower()).From("tournament #").To(",").ToString();

            // For '$10+$5+$1': buy-in 10 (', $' to '+'), bounty 5 (first '+$' to the next '+$'),
            // fee 1 (last '+$' to a space).
            string BuyInText = From(", $").To("+").ToString();
            // FPP and freeroll events get a nominal 0.01 buy-in instead of the parsed text.
            if (CurrentLine.Contains("FPP ") || CurrentLine.Contains("Freeroll "))
                HD.TourneyBuyin = 0.01m;
            else
                HD.TourneyBuyin = BaseParser.With(BuyInText).ToDecimal();

            HD.TourneyBounty = From("+$").To("+$").ToCurrency();

            HD.TourneyEntryFee = FromLast("+$").To(" ").ToDecimal();

            // Defaults of one table, speed 2 and no type; ParseButton and
            // SetTourneyInfoByStackSize may change them.
            HD.TourneyTables = 1;
            HD.TourneySpeed = 2;
            HD.TourneyType = string.Empty;

            // A currency code before the game name overrides the currency found in preprocessing.
            if (CurrentLine.Contains(" EUR Hold'em") || CurrentLine.Contains(" EUR Omaha"))
                HD.Currency = CurrencyType.Currency_Euro;
            else if (CurrentLine.Contains(" GBP Hold'em") || CurrentLine.Contains(" GBP Omaha"))
                HD.Currency = CurrencyType.Currency_GBP;
        }

        private void ParseTourneyWinner()
        {
            // The winner always gets first place; cash follows the same satellite and bounty rules
            // as ParseTourneyFinish.
            HandContainsSummary = true;
            string PlayerName = OrigNames_ToLast(" wins the tournament").ToString();
            SetTourneyFinishPosition(PlayerName, 1);

            if (!IsSatellite && HD.TourneyBounty == 0 && CurrentLine.IndexOf("and receives") > 0)
            {
                // The prize lies between the last ' and receives ' and ' - '.
                string WinningText = FromLast(" and receives ").To(" - ").StripCurrency();
                if (!WinningText.Contains("FPP"))
                {
                    decimal Winnings = BaseParser.With(WinningText).ToDecimal();

                    AddTourneyWinnings(PlayerName, Winnings);
                }
            }
            else if (HD.TourneyBounty > 0)
            {
                // In a bounty event the winner is credited one bounty.
                AddTourneyBounties(PlayerName, HD.TourneyBounty);
            }
        }

        private void ParseStepsPrize()
        {
            // Step prize lines set the type to 'Steps'.
            HandContainsSummary = true;
            HD.TourneyType = "Steps";

            string playerName = OrigNames_ToLast(" wins a 'Step ").ToString();
            // The step id lies between the last "wins a 'Step " and the closing quote: "Step 3'"
            // gives '3', valued at 82.
            string step = FromLast("wins a 'Step ").To("'").ToString();

            decimal ticketValue = 0.0m;
            switch (step)
            {
                case "A":
                    ticketValue = 2.20m;
                    break;
                case "B":
                case "1":
                    ticketValue = 7.50m;
                    break;
                case "C":
                case "2":
                    ticketValue = 27.0m;
                    break;
                case "D":
                case "3":
                    ticketValue = 82.0m;
                    break;
                case "E":
                case "4":
                    ticketValue = 215.0m;
                    break;
                case "F":
                case "5":
                    ticketValue = 700.0m;
                    break;
                case "G":
                case "6":
                    ticketValue = 2100.0m;
                    break;
            }

            // An unknown step leaves the value at 0 and adds no winnings.
            if (ticketValue > 0.0m)
            {
                AddTourneyWinnings(playerName, ticketValue);
            }
        }
        #endregion

        #region Summary Processing
        protected override void AdjustFinishPosition(string PlayerName, ref int Position)
        {
        }

        protected override TourneyInfo GetTourneyInfo()
        {
            // Payout fractions for two formats; every other case, including 45-player events from
            // the cutoff onward, is left to the base class.
            if (HD.TourneyType == "45 Man MTT")
            {
                if (HD.HandDate < new DateTime(2011, 5, 6))
                {
                    // Buy-ins above 12 use rounded fractions, smaller ones the longer set; each
                    // set lists seven fractions of the pool that add up to 1.
                    if (HD.TourneyBuyin > 12m)
                    {
                        return new TourneyInfo()
                        {
                            Site = SitesType.PokerStars,
                            TourneyType = "45 Man MTT",
                            PrizePool = new decimal[] { 0.31m, 0.22m, 0.16m, 0.11m, 0.09m, 0.07m, 0.04m }
                        };
                    }
                    else
                    {
                        return new TourneyInfo()
                        {
                            Site = SitesType.PokerStars,
                            TourneyType = "45 Man MTT",
                            PrizePool = new decimal[] { 0.3111111111111111111111111111m,
                                                         0.2222222222222222222222222222m,
                                                         0.1555555555555555555555555556m,
                                                         0.1111111111111111111111111111m,
                                                         0.0888888888888888888888888889m,
                                                         0.0666666666666666666666666667m,
                                                         0.0444444444444444444444444444m }
                        };
                    }
                }
            }

            else if (HD.TourneyStartingStackSize == 1500m && HD.TourneySize == 9 && HD.MaxTableSeats == 9 && HD.TourneyBuyin == 25m && HD.TourneyEntryFee == 2m)
            {
                // Two places share the top fraction and two the next; the five fractions add up to
                // 1 within rounding.
                return new TourneyInfo()
                {
                    Site = SitesType.PokerStars,
                    TourneyType = "Step 2",
                    PrizePool = new decimal[] { 0.3644444m, 0.3644444m, 0.12m, 0.12m, 0.0311111m }
                };
            }


            return base.GetTourneyInfo();
        }

        private void SetTourneyInfoByStackSize()
        {
            // Infers the format from total chips; 27000 is 18 stacks of 1500.
            if (TotalStackSize == 27000m)
            {
                HD.TourneyTables = 2;
                HD.TourneyType = "18 Man SNG";
                HD.TourneySize = 18;
            }
            else if (TotalStackSize == 6000m)
            {
                HD.TourneyTables = 2;
                HD.TourneySize = 4;
                HD.TourneyType = "4 Man HU";
            }
            else if (TotalStackSize == 3000m || TotalStackSize == 4500m)
            {
                // 3000 or 4500 chips: a non-heads-up table or a 4500 total is a hyper turbo of 6
                // players at a 6-max table, otherwise 9 for 4500 and 6 for 3000; a heads-up table
                // with 3000 is a two-player SNG.
                if (HD.MaxTableSeats != 2 || TotalStackSize == 4500m)
                {
                    HD.TourneyTables = 1;
                    HD.TourneySize = HD.MaxTableSeats == 6 ? 6 : TotalStackSize == 4500m ? 9 : 6;
                    HD.TourneySpeed = 3;
                    HD.TourneyType = "Hyper Turbo";
                }
                else
                {
                    HD.TourneyTables = 1;
                    HD.TourneySize = 2;
                    HD.TourneyType = "HU SNG";
                }
            }
            else if (TotalStackSize == 5000m)
            {
                HD.TourneyTables = 1;
                HD.TourneySize = 10;
                HD.TourneySpeed = 3;
                HD.TourneyType = "Hyper Turbo";
            }
            else if (TotalStackSize == 1000m)
            {
                HD.TourneyTables = 1;
                HD.TourneySize = 2;
                HD.TourneySpeed = 3;
                HD.TourneyType = "HU SNG";
            }
            else if (TotalStackSize == 13500m)
            {
                // 13500 is 9 stacks of 1500; only stack, size and tables are set, the type stays
                // as found.
                HD.TourneyStartingStackSize = 1500m;
                HD.TourneySize = 9;
                HD.TourneyTables = 1;
            }
            else if (TotalStackSize == 15000m)
            {
                // 15000 chips is a 10-player table; the stake tables then decide whether it is a
                // Fifty50 and its speed.
                HD.TourneySize = 10;
                HD.TourneyTables = 1;

                // Length / 3 is the row count of the three-column table; a zero buy-in row would
                // end the scan.
                for (int i = 0; i < Fifty50Stakes.Length / 3 && Fifty50Stakes[i, 0] != 0m; i++)
                {
                    if (Fifty50Stakes[i, 0] == HD.TourneyBuyin && Fifty50Stakes[i, 1] == HD.TourneyEntryFee)
                    {
                        HD.TourneyType = "Fifty50";
                        HD.TourneySpeed = (int)Fifty50Stakes[i, 2];
                        break;
                    }
                }

                // No table match: fee ratios decide. A fee of 4.8% of the buy-in (10 and 0.48) is
                // a speed-1 Fifty50, 6% a Fifty50 at the current speed, and 4% or 8% up to
                // DoNEndDate a Double or Nothing; a few rounded stakes are listed explicitly.
                if (string.IsNullOrEmpty(HD.TourneyType))
                {
                    if (HD.TourneyBuyin * 0.048m == HD.TourneyEntryFee || (HD.TourneyBuyin == 1m && HD.TourneyEntryFee == 0.08m) || (HD.TourneyBuyin == 100m && HD.TourneyEntryFee == 4.32m))
                    {
                        HD.TourneyType = "Fifty50";
                        HD.TourneySpeed = 1;
                    }

                    else if (HD.TourneyBuyin * 0.06m == HD.TourneyEntryFee || (HD.TourneyBuyin == 1m && HD.TourneyEntryFee == 0.11m) || (HD.TourneyBuyin == 100m && HD.TourneyEntryFee == 5.4m))
                    {
                        HD.TourneyType = "Fifty50";
                    }

                    else if (HD.HandDate <= DoNEndDate && (HD.TourneyBuyin * 0.04m == HD.TourneyEntryFee || HD.TourneyBuyin * 0.08m == HD.TourneyEntryFee || (HD.TourneyBuyin == 1m && HD.TourneyEntryFee == 0.15m) || (HD.TourneyBuyin == 1m && HD.TourneyEntryFee == 0.10m)))
                    {
                        HD.TourneyType = "Double or Nothing";
                    }
                }
            }
            else if (TotalStackSize == 40500m)
            {
                HD.TourneySize = 27;
                HD.TourneyTables = 3;
                HD.TourneyType = "27 Man MTT";
            }

            else if (TotalStackSize == 67500m)
            {
                HD.TourneySize = 45;
                HD.TourneyTables = 3;
                HD.TourneyType = "45 Man MTT";
            }

            else if (TotalStackSize == 270000m)
            {
                HD.TourneySize = 180;
                HD.TourneyTables = 3;
                HD.TourneyType = "180 Man MTT";
            }

            // Any format whose buy-in and fee pair appears in TurboStakes gets speed 1, overriding
            // speeds set above.
            for (int i = 0; i < TurboStakes.Length / 2 && TurboStakes[i, 0] != 0m; i++)
            {
                if (TurboStakes[i, 0] == HD.TourneyBuyin && TurboStakes[i, 1] == HD.TourneyEntryFee)
                {
                    HD.TourneySpeed = 1;
                    return;
                }
            }
        }

        private void CheckRebuysFromStackSize(PlayerInfo player, PlayerInfo oldPlayer, PokerStars previousHand)
        {
            // Only chip growth since the previous hand can be a rebuy.
            if (oldPlayer.FinalStack >= player.Stack)
                return;

            // The window is 5 minutes at the same big blind and 30 when the level changed.
            int rebuyMinutes = previousHand.HD.BigBlindAmount == HD.BigBlindAmount ? 5 : 30;
            // The current hand must be strictly later and inside the window: same blinds and 3
            // minutes later qualifies, 6 minutes does not.
            if (HD.HandDate > previousHand.HD.HandDate && HD.HandDate < previousHand.HD.HandDate.AddMinutes(rebuyMinutes))
            {
                decimal addedChips = player.Stack - oldPlayer.FinalStack;
                decimal startingStack = previousHand.HD.TourneyStartingStackSize;
                // With no known starting stack, 2000 added chips imply a 1500 start and 3000 imply
                // a 2000 start.
                if (startingStack == 0)
                {
                    if (addedChips == 2000m)
                        startingStack = 1500m;
                    else if (addedChips == 3000m)
                        startingStack = 2000m;
                }

                // One starting stack counts one buy-in; 2000 on 1500 or 3000 on 2000 also count
                // one buy-in but only more than 4 minutes after the previous hand; exactly two
                // stacks count two buy-ins.
                if (addedChips == startingStack)
                    HandLines.Add(new HandLine(player.Name, "TourneyRebuys", HD.TourneyBuyin, string.Empty));
                else if (addedChips == 2000m && startingStack == 1500m && HD.HandDate > previousHand.HD.HandDate.AddMinutes(4d))
                    HandLines.Add(new HandLine(player.Name, "TourneyRebuys", HD.TourneyBuyin, string.Empty));
                else if (addedChips == 3000m && startingStack == 2000m && HD.HandDate > previousHand.HD.HandDate.AddMinutes(4d))
                    HandLines.Add(new HandLine(player.Name, "TourneyRebuys", HD.TourneyBuyin, string.Empty));
                else if (addedChips == startingStack * 2)
                    HandLines.Add(new HandLine(player.Name, "TourneyRebuys", HD.TourneyBuyin * 2, string.Empty));
            }
        }

        private void AdjustHeaderLine()
        {
            // The header is extended with the next raw line when it ends in '- ' or that line ends
            // in ' ET]', so the date parse sees the full text.
            if (CurrentLine.EndsWith("- ") || RawLines[CurrentLineIndex + 1].EndsWith(" ET]"))
                CurrentLine += RawLines[CurrentLineIndex + 1];

            if (CurrentLine.Contains(" [AAMS"))
            {
                int aamsStart = CurrentLine.IndexOf(" [AAMS");
                // Removes from ' [AAMS' through its closing bracket and marks the DotIt sub-site,
                // which HandCleanup then leaves in place.
                CurrentLine = CurrentLine.Remove(aamsStart, CurrentLine.IndexOf("]", aamsStart) - aamsStart + 1);
                HD.SubSite = SubSiteType.DotIt;
            }
        }

        private void AdjustZoomTableName()
        {
            // Zoom is recognized here too by the header prefix, setting the flag for later checks.
            if (IsZoom || CurrentLine.StartsWith("PokerStars Zoom Hand #"))
            {
                IsZoom = true;
                string tableName = string.Empty;
                // A first line starting 'File: ' supplies the name between its first space and ' -
                // '.
                if (Hand.StartsWith("File: "))
                {
                    string fileLine = BaseParser.With(Hand).From("File: ").To("\n").ToString();
                    tableName = BaseParser.With(fileLine).From(" ").To(" - ").ToString();
                }

                // Failing that, the file name's last path segment is used with the same
                // first-space to ' - ' rule.
                if (tableName == string.Empty)
                {
                    string[] pathParts = Filename.Split(new char[] { '\\' });
                    if (pathParts.Length > 0)
                        tableName = BaseParser.With(pathParts[pathParts.Length - 1]).From(" ").To(" - ").ToString();
                }

                // The name is replaced only when none is set, the set name is the placeholder, or
                // the derived name holds '#'.
                if (HD.TableName == null || HD.TableName.Contains("bltable.") || tableName.Contains("#"))
                    HD.TableName = CommonFunctions.FixTableName(tableName);
            }
        }

        private static DateTime GetStartDateFromStarsString(string DateString)
        {
            // Static copy of GetDate used by the summary converters: dual-time strings keep only
            // the part after 'UTC [' or the bracketed ET part.
            if (DateString.Contains("UTC ["))
            {
                DateString = DateString.Substring(DateString.IndexOf("UTC [") + 5);
            }
            else if (DateString.Contains(" [") && DateString.Contains("ET]"))
            {
                DateString = DateString.Substring(DateString.IndexOf(" [") + 2);
            }
            string[] DateParts = DateString.Split(' ');
            // Four fields, e.g. '2008/09/07 - 01:34:23 ET': year/month/day split on '/' or '.',
            // time in the third field.
            if (DateParts.Length == 4) //Time ends in either ET] or UTC]
            {
                string[] dateParts = DateParts[0].Split('/');
                if (dateParts.Length == 1)
                    dateParts = DateParts[0].Split('.');

                string[] timeParts = DateParts[2].Split(':');

                return new DateTime(
                    int.Parse(dateParts[0]),
                    int.Parse(dateParts[1]),
                    int.Parse(dateParts[2]),
                    int.Parse(timeParts[0]),
                    int.Parse(timeParts[1]),
                    int.Parse(timeParts[2])
                );
            }
            else
            {
                // Otherwise the time is the second field, e.g. '2012/01/19 7:30:21 ET]' reads
                // year/month/day.
                string[] dateParts = DateParts[0].Split('/');
                string[] timeParts = DateParts[1].Split(':');

                // Determine if DateStyle is confusing, i.e. 04/12/2009 which could be the 4th Dec or April 12th
                if (int.Parse(dateParts[2]) > 100)
                {
                    // Reached when the last date part exceeds 100, i.e. is a year, so the order is
                    // month/day/year; a PM marker adds 12 hours with 12 PM kept at 12, so
                    // '04/12/2009 3:05:00 PM' becomes 12 April, 15:05:00.
                    try
                    {
                        if (DateParts[2] == "PM")
                        {
                            int hrs = int.Parse(timeParts[0]) + 12;
                            if (hrs == 12)
                                hrs = 0;
                            else if (hrs == 24)
                                hrs = 12;
                            timeParts[0] = hrs.ToString();
                        }
                    }
                    catch
                    {
                    }
                    return new DateTime(
                        int.Parse(dateParts[2]),
                        int.Parse(dateParts[0]),
                        int.Parse(dateParts[1]),
                        int.Parse(timeParts[0]),
                        int.Parse(timeParts[1]),
                        int.Parse(timeParts[2])
                    );
                }
                else
                    return new DateTime(
                                        int.Parse(dateParts[0]),
                                        int.Parse(dateParts[1]),
                                        int.Parse(dateParts[2]),
                                        int.Parse(timeParts[0]),
                                        int.Parse(timeParts[1]),
                                        int.Parse(timeParts[2]));
            }
        }

        private static string SanitizeForXml(string original)
        {
            // '&' is replaced first so the entities added after it are not escaped again; the
            // output goes into hand-built attribute strings.
            return original.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
        }

        public static string ProcessSummary(string Hand, string Filename)
        {
            try
            {
                CurrencyType Currency = CurrencyType.Currency_USD;

                // The currency is judged from the first 100 characters; shorter text throws and
                // the method returns an empty string.
                string s = Hand.Substring(0, 100);
                int i = s.IndexOf("€");
                if (i >= 0)
                    Currency = CurrencyType.Currency_Euro;
                else
                {
                    i = s.IndexOf("â‚¬");
                    if (i >= 0)
                        Currency = CurrencyType.Currency_Euro;
                    else
                    {
                        i = s.IndexOf("£");
                        if (i >= 0)
                            Currency = CurrencyType.Currency_GBP;
                    }
                }

                // decimal.Parse below needs '.' as the decimal point; the culture stays set on the
                // thread afterwards.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                Hand = Hand.Replace("\r\n", "\n");
                // RawHandFD keeps the original symbols; player names are later read from it.
                string RawHandFD = Hand;

                // After the currency is known, all symbol strings tested above become '$' so the
                // parsing below looks only for '$'.
                Hand = Hand.Replace("€", "$").Replace("â‚¬", "$").Replace("£", "$");

                StringBuilder builder = new StringBuilder();
                // The writer builds into the StringBuilder returned at the end.
                XmlWriter xmlOut = XmlWriter.Create(builder);

                xmlOut.WriteStartDocument();
                xmlOut.WriteStartElement("HandDetails");
                xmlOut.WriteAttributeString("SiteName", "Poker Stars");
                xmlOut.WriteAttributeString("IsSummary", "true");

                // Determine PokerGameType
                string PokerGame = CommonFunctions.GetBetween(Hand, "PokerStars Tournament", string.Empty, false);

                // 'mixed' counts as no limit and 'em limit' matches Hold'em Limit; any other game
                // returns an empty string.
                if (PokerGame.ToLower().Contains("no limit") || PokerGame.ToLower().Contains("mixed"))
                    xmlOut.WriteAttributeString("PokerGameType", "NLHoldem");
                else if (PokerGame.ToLower().Contains("pot limit"))
                    xmlOut.WriteAttributeString("PokerGameType", "PLHoldem");
                else if (PokerGame.ToLower().Contains("em limit"))
                    xmlOut.WriteAttributeString("PokerGameType", "LIMHoldem");
                else
                {
                    return "";
                }

                // Plain Omaha is recognized only when 'Omaha' ends a line; Hi/Lo is matched
                // case-free.
                string strPokerGame = "TexasHoldem";
                if (PokerGame.ToLower().Contains("omaha hi/lo"))
                    strPokerGame = "OmahaHiLo";
                else if (PokerGame.Contains("Omaha\n"))
                    strPokerGame = "Omaha";

                xmlOut.WriteAttributeString("PokerGame", strPokerGame);

                // Determine date
                int start = 0;
                int end = 0;
                // Offsets skip the marker and its trailing space, e.g. 'Tournament started - ' is
                // 21 characters; the date runs to the end of the line.
                if (Hand.Contains("Tournament started -"))
                    start = Hand.IndexOf("Tournament started -") + 21;
                else
                    start = Hand.IndexOf("Tournament started ") + 19;
                end = Hand.IndexOf("\n", start);
                DateTime dtStart = GetStartDateFromStarsString(Hand.Substring(start, end - start));

                // A summary without a finish line uses the start time for both halves of HandDate.
                DateTime dtFinish;
                if (Hand.Contains("Tournament finished "))
                {
                    if (Hand.Contains("Tournament finished -"))
                        start = Hand.IndexOf("Tournament finished -") + 22;
                    else
                        start = Hand.IndexOf("Tournament finished ") + 20;
                    end = Hand.IndexOf("\n", start);
                    dtFinish = GetStartDateFromStarsString(Hand.Substring(start, end - start));
                }
                else
                {
                    dtFinish = dtStart;
                }

                xmlOut.WriteAttributeString("HandDate", dtStart.ToString("MMM dd,yyyy HH:mm:ss") + "|" + dtFinish.ToString("MMM dd,yyyy HH:mm:ss"));
                xmlOut.WriteAttributeString("RealMoney", "true");
                xmlOut.WriteAttributeString("IsTourney", "true");

                decimal buyIn = 0, rake = 0;
                // FPP or Freeroll counts only before the start line; such events get a 0.01 buy-in
                // and no fee.
                if (Hand.Contains(" FPP") && Hand.IndexOf(" FPP") < Hand.IndexOf("Tournament started"))
                {
                    buyIn = .01m;
                    rake = 0;
                }
                else if (Hand.Contains("Freeroll") && Hand.IndexOf("Freeroll") < Hand.IndexOf("Tournament started"))
                {
                    buyIn = .01m;
                    rake = 0;
                }
                else
                {
                    // A paid event without a Buy-In line gives up with the INVALID_GAME marker.
                    if (!Hand.Contains("Buy-In: $") && !Hand.Contains("Buy-In: €") && !Hand.Contains("Buy-In: £"))
                    {
                        return "INVALID_GAME";
                    }

                    // The +9 skips 'Buy-In: ' and the currency symbol.
                    start = Hand.IndexOf("Buy-In: ") + 9;
                    // A '/' splits buy-in and fee only when the first '/' in the text lies within
                    // 20 characters of the amount; otherwise the line is a bare buy-in with no
                    // fee.
                    if (Hand.Contains("/") && Hand.IndexOf("/") <= (start + 20))
                    {
                        end = Hand.IndexOf("/", start);
                        // 'Buy-In: $10.00/$1.00' gives buy-in 10.00; start then skips '/$' to read
                        // the fee up to the line end or first space.
                        buyIn = decimal.Parse(Hand.Substring(start, end - start));
                        start = end + 2;
                        end = Hand.IndexOf("\n", start);
                        string rakestr = Hand.Substring(start, end - start).Trim();
                        if (rakestr.Contains(" "))
                            rakestr = rakestr.Substring(0, rakestr.IndexOf(" "));

                        // Three parts such as '$10/$5/$1.50' fold the middle part into the buy-in,
                        // giving 15 and a 1.50 fee.
                        if (rakestr.Contains("/"))
                        {
                            buyIn += decimal.Parse(rakestr.Split('/')[0].Replace("$", "").Replace("€", "").Replace("£", ""));
                            rakestr = rakestr.Split('/')[1];
                        }

                        rake = decimal.Parse(rakestr.Replace("$", "").Replace("€", "").Replace("£", ""));
                    }
                    else
                    {
                        end = Hand.IndexOf("\n", start);
                        string buyInstring = Hand.Substring(start, end - start).Trim();
                        if (buyInstring.Contains(" "))
                            buyInstring = buyInstring.Substring(0, buyInstring.IndexOf(" "));

                        buyIn = decimal.Parse(buyInstring);
                        rake = 0;
                    }
                }

                xmlOut.WriteAttributeString("TourneyBuyin", buyIn.ToString("0.00"));
                xmlOut.WriteAttributeString("TourneyEntryFee", rake.ToString("0.00"));
                xmlOut.WriteAttributeString("TourneyCurrency", CommonFunctions.GetCurrencyString(Currency));

                // Determine Tournament ID
                xmlOut.WriteAttributeString("TourneyNumber", CommonFunctions.GetBetween(Hand, "PokerStars Tournament #", ",", false));

                int tourneyTables = 1;

                // Determine number of entrants

                start = Hand.IndexOf("Buy-In:");

                // The entrant count is on the line after the Buy-In line, or after the Freeroll or
                // FPP line for free events, read up to ' players'.
                if (start == -1)
                    start = Hand.IndexOf("Freeroll");

                if (start == -1)
                    start = Hand.IndexOf("FPP");

                start = Hand.IndexOf("\n", start) + 1;
                end = Hand.IndexOf(" players", start);
                int currentEntrants = int.Parse(Hand.Substring(start, end - start));

                int tourneySize = currentEntrants;

                // Sizes in this list get a 9-seat MaxSeats attribute; other sizes get none.
                if (tourneySize == 9 || tourneySize == 18 || tourneySize == 27 || tourneySize == 36 || tourneySize == 45 || tourneySize == 90 || tourneySize == 180)
                {
                    xmlOut.WriteAttributeString("MaxSeats", "9");
                }

                decimal prize = 0;
                int finishPosition = 0;
                // The owner's place ('You finished ...'), trimmed at the first ordinal letter:
                // '21st' gives 21, '2nd' 2, '3rd' 3, '4th' 4; text that still fails leaves 0.
                string placeText = CommonFunctions.GetBetween(Hand, "You finished the tournament in ", " place", true);
                if (placeText == "")
                    placeText = CommonFunctions.GetBetween(Hand, "You finished in ", " place", true);

                if (placeText != "")
                {
                    //Remove Non-Digits
                    if (placeText.Contains("s"))
                        placeText = placeText.Substring(0, placeText.IndexOf("s"));
                    if (placeText.Contains("n"))
                        placeText = placeText.Substring(0, placeText.IndexOf("n"));
                    if (placeText.Contains("r"))
                        placeText = placeText.Substring(0, placeText.IndexOf("r"));
                    if (placeText.Contains("t"))
                        placeText = placeText.Substring(0, placeText.IndexOf("t"));

                    int.TryParse(placeText, out finishPosition);
                }

                // First pass over 'N: ...' rows: the largest row number raises the size, and row
                // 1's amount after '), $' becomes the winner's prize used later.
                foreach (string s1 in Hand.Split('\n'))
                {
                    if (s1.Contains(": "))
                    {
                        string pos = s1.Substring(0, s1.IndexOf(": ")).Trim();
                        int entPos = 0;
                        if (int.TryParse(pos, out entPos))
                        {
                            // Comparing the re-printed number rejects rows such as '07' or '+7'.
                            if (entPos > tourneySize && entPos.ToString() == pos)
                                tourneySize = entPos;

                            if (entPos == 1)
                            {
                                string sprize = CommonFunctions.GetBetween(s1.Replace("€", "$").Replace("£", "$"), "), $", " ", false);
                                if (sprize == "")
                                    sprize = CommonFunctions.GetBetween(s1.Replace("€", "$".Replace("£", "$")), "), $", "", false);

                                decimal.TryParse(sprize, out prize);
                            }
                        }
                    }
                }

                // Exactly 4 players gives 2 tables, up to 10 gives 1, 19 or more gives 3, and 11
                // to 18 gives 2.
                if (tourneySize == 4)
                    tourneyTables = 2;
                else if (tourneySize <= 10)
                    tourneyTables = 1;
                else if (tourneySize >= 19)
                    tourneyTables = 3;
                else
                    tourneyTables = 2;

                xmlOut.WriteAttributeString("TourneySize", tourneySize.ToString());
                xmlOut.WriteAttributeString("TourneyTables", tourneyTables.ToString());

                // Determine Speed
                if (Hand.Contains("Super Satellite"))
                    xmlOut.WriteAttributeString("TourneySpeed", "3");
                else
                {
                    // Determine Prize Walk
                    TourneyPrize TP = TourneyPrize.TourneyPrizes.Where(ht => ht.TourneySize == tourneySize && ht.BuyIn == buyIn && ht.Rake == rake).FirstOrDefault();
                    // A match in the known prize table gives speed 3; otherwise turbo or speed-1
                    // Fifty50 stakes, or 'Turbo rebuy' in the file name, give speed 1, and
                    // anything else 2.
                    if (TP != null && (TP.TourneySize != 0 || TP.BuyIn != 0))
                    {
                        xmlOut.WriteAttributeString("TourneySpeed", "3");
                    }
                    else
                    {
                        bool IsTurbo = false;
                        for (int t = 0; t < TurboStakes.Length / 2 && TurboStakes[t, 0] != 0m; t++)
                        {
                            if (TurboStakes[t, 0] == buyIn &&
                                TurboStakes[t, 1] == rake)
                            {
                                IsTurbo = true;
                                break;
                            }
                        }

                        // Only Fifty50 rows whose speed column is 1 count as turbo.
                        for (int t = 0; t < Fifty50Stakes.Length / 3 && Fifty50Stakes[t, 0] != 0m; t++)
                        {
                            if (Fifty50Stakes[t, 0] == buyIn &&
                                Fifty50Stakes[t, 1] == rake &&
                                Fifty50Stakes[t, 2] == 1.0M)
                            {
                                IsTurbo = true;
                                break;
                            }
                        }

                        if (IsTurbo || Filename.Contains("Turbo rebuy"))
                            xmlOut.WriteAttributeString("TourneySpeed", "1");
                        else
                            xmlOut.WriteAttributeString("TourneySpeed", "2");
                    }
                }

                // Non-USD summaries take the configured default sub-site unless it is DotCom;
                // otherwise 1 is written.
                if (Configuration.DefaultSubSiteStars != SubSiteType.DotCom && Currency != CurrencyType.Currency_USD)
                    xmlOut.WriteAttributeString("SubSite", ((int)Configuration.DefaultSubSiteStars).ToString());
                else
                    xmlOut.WriteAttributeString("SubSite", 1.ToString());


                // Detail lines are written raw, so the writer does not escape them; each name must
                // pass through SanitizeForXml first.
                xmlOut.WriteRaw("\n<DetailLines>\n");

                StringBuilder DetailLines = new StringBuilder();

                if (Hand.Contains(" award has been credited to your Real")) // For Freerolls each winner is in his own summary, so no need to go through each line
                {
                    int placeStr = 0;
                    decimal winStr = 0;
                    // The name comes from the greeting in the raw text, keeping original
                    // characters.
                    string playerName = CommonFunctions.GetBetween(RawHandFD, "Dear ", ",", true);

                    string placeText1 = CommonFunctions.GetBetween(Hand, "You finished the tournament in ", " place", false);

                    // A parse failure leaves the place or amount at 0 and the line is still
                    // written.
                    try
                    {
                        if (placeText1.Contains("s")) placeText1 = placeText1.Substring(0, placeText1.IndexOf("s"));
                        if (placeText1.Contains("n")) placeText1 = placeText1.Substring(0, placeText1.IndexOf("n"));
                        if (placeText1.Contains("r")) placeText1 = placeText1.Substring(0, placeText1.IndexOf("r"));
                        if (placeText1.Contains("t")) placeText1 = placeText1.Substring(0, placeText1.IndexOf("t"));

                        placeStr = int.Parse(placeText1);

                        int pos = Hand.IndexOf(" award has been credited");
                        string ranstr = "";

                        // Scans left from ' award has been credited' until a space or currency
                        // symbol: '$25.50 award' collects '25.50'.
                        for (int i1 = pos - 1; i1 > 0; i1--)
                        {
                            if (Hand[i1] == ' ' || Hand[i1] == '$' || Hand[i1] == 0x20AC || Hand[i1] == 0xA3)
                                break;
                            ranstr = Hand[i1] + ranstr;
                        }

                        winStr = decimal.Parse(ranstr);

                        // An award equal to row 1's prize marks the player as the winner.
                        if (winStr == prize && winStr > 0)
                            placeStr = 1;
                    }
                    catch { }

                    DetailLines.Append("<DetailLine PlayerName=\"" + SanitizeForXml(playerName) + "\" Action=\"TourneyWinningsAndFinished\" Amount=\"" + winStr.ToString("0.00") + "\" Position=\"" + placeStr.ToString() + "\"/>\n");
                }
                else
                {
                    // Satellite-aware path: pool total, seat count, cash prizes paid, target
                    // buy-in, and how many places the pool covers at that buy-in.
                    decimal rawPrizePool = 0;
                    int noOfTickets = 0;
                    decimal prizeTotal = 0;
                    decimal targetBuyin = 0;
                    int maxSharePositions = 0;
                    bool hasWon = false;
                    string[] lines = null;
                    string[] linesFD = null;

                    // When qualifiers also receive cash, every row's cash is summed so the rest of
                    // the pool can be shared among seat winners.
                    if (Hand.Contains("qualified for the target tournament") && (Hand.Contains(", $") || Hand.Contains(", €") || Hand.Contains(", £")))
                    {
                        foreach (string s1 in Hand.Split('\n'))
                        {
                            if ((s1.Contains(", $") || s1.Contains(", €") || s1.Contains(", £")) && s1.Contains(": "))
                            {
                                try
                                {
                                    {
                                        string pos = s1.Substring(0, s1.IndexOf(": ")).Trim();
                                        int entPos = 0;
                                        if (int.TryParse(pos, out entPos))
                                        {
                                            string sprize = CommonFunctions.GetBetween(s1.Replace("€", "$".Replace("£", "$")), "), $", " ", false);
                                            if (sprize == "")
                                                sprize = CommonFunctions.GetBetween(s1.Replace("€", "$").Replace("£", "$"), "), $", "", false);

                                            decimal linePrize = 0;
                                            decimal.TryParse(sprize, out linePrize);

                                            prizeTotal += linePrize;
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }

                    // Rows of the two copies pair by index; if the line counts differ, names come
                    // from the normalised text instead.
                    lines = Hand.Split('\n');
                    linesFD = RawHandFD.Split('\n');

                    if (lines.Length != linesFD.Length)
                        linesFD = lines;

                    for (int i1 = 0; i1 < lines.Length; i1++)
                    {
                        string s1 = lines[i1];
                        string s1FD = linesFD[i1];

                        try
                        {
                            // The pool amount runs from the first '$' to a space.
                            if (s1.StartsWith("Total Prize Pool:"))
                            {
                                string slp = s1.Substring(s1.IndexOf("$") + 1).Trim();
                                if (slp.Contains(" "))
                                    slp = slp.Substring(0, slp.IndexOf(" "));

                                rawPrizePool = decimal.Parse(slp);
                            }
                            else if (s1.Contains("to the target tournament"))
                            {
                                // The seat count is the number before ' tickets'; a failure leaves
                                // 0.
                                try
                                {
                                    noOfTickets = int.Parse(s1.Substring(0, s1.IndexOf(" tickets")));
                                }
                                catch { }
                            }
                            else if (s1.Contains("Target Tournament") && s1.Contains("Buy-In: "))
                            {
                                string stb = s1.Substring(s1.IndexOf("$") + 1).Trim();
                                if (stb.Contains(" "))
                                    stb = stb.Substring(0, stb.IndexOf(" "));

                                targetBuyin = decimal.Parse(stb);
                                // A 500 pool with a 100 target buy-in covers 5 places; the pool
                                // line must come earlier for a non-zero result.
                                maxSharePositions = (int)Math.Floor(rawPrizePool / targetBuyin);
                            }
                            else if (s1.Contains(": "))
                            {
                                string pos = s1.Substring(0, s1.IndexOf(": ")).Trim();
                                int entPos = 0;
                                if (int.TryParse(pos, out entPos))
                                {
                                    // In fields above 45, rows still playing are skipped except
                                    // the owner's place.
                                    if (tourneySize > 45 && s1.Contains(", still playing") && entPos != finishPosition)
                                        continue;

                                    // Players still in are written with position -1.
                                    if (s1.Contains("still playing"))
                                        entPos = -1;

                                    // The name lies between ': ' and ' (' in the raw row.
                                    string playerName = CommonFunctions.GetBetween(s1FD, ": ", " (", false);
                                    string sprize = CommonFunctions.GetBetween(s1.Replace("€", "$").Replace("£", "$"), "), $", " ", false);
                                    if (sprize == "")
                                        sprize = CommonFunctions.GetBetween(s1.Replace("€", "$").Replace("£", "$"), "), $", "", false);

                                    decimal linePrize = 0;
                                    decimal.TryParse(sprize, out linePrize);
                                    if (linePrize > 0)
                                        hasWon = true;

                                    // A qualifier's value is its cash plus an equal share of the
                                    // pool left after cash prizes: pool 1000, cash 100 and 4 seats
                                    // add 225.
                                    if (s1.Contains("qualified for the target tournament"))
                                    {
                                        linePrize += (rawPrizePool - prizeTotal) / noOfTickets;
                                    }
                                    else if (s1.Contains("WSOP Step 6") || s1.Contains("Tournament Ticket (Step 6)"))
                                        linePrize = 2100;
                                    else if (s1.Contains("WSOP Step 5") || s1.Contains("Tournament Ticket (Step 5)"))
                                        linePrize = 700;
                                    else if (s1.Contains("WSOP Step 4") || s1.Contains("Tournament Ticket (Step 4)"))
                                        linePrize = 215;
                                    else if (s1.Contains("WSOP Step 3") || s1.Contains("Tournament Ticket (Step 3)"))
                                        linePrize = 82;
                                    else if (s1.Contains("WSOP Step 2") || s1.Contains("Tournament Ticket (Step 2)"))
                                        linePrize = 27;
                                    else if (s1.Contains("WSOP Step 1") || s1.Contains("Tournament Ticket (Step 1)"))
                                        linePrize = 7.50m;

                                    // A row valued at row 1's prize is forced to position 1; the
                                    // first mismatch clears prize, so no later row can be
                                    // promoted.
                                    if (linePrize == prize && linePrize > 0)
                                        entPos = 1;
                                    else
                                        prize = 0;
                                    // Before any row has shown a prize, prize-less rows within the
                                    // covered places are valued at the target buy-in.
                                    if (linePrize == 0 && !hasWon && entPos <= maxSharePositions)
                                        linePrize = targetBuyin;
                                    // Large fields keep prize-less rows only for the owner's
                                    // place.
                                    if (tourneySize > 45 && linePrize == 0 && entPos != finishPosition)
                                        continue;

                                    // The \x1f control character is removed from names before
                                    // output.
                                    DetailLines.Append("<DetailLine PlayerName=\"" + SanitizeForXml(playerName).Replace("\x1f", "") + "\" Action=\"TourneyWinningsAndFinished\" Amount=\"" + linePrize.ToString("0.00") + "\" Position=\"" + entPos.ToString() + "\"/>\n");
                                }
                            }
                        }
                        catch { }
                    }
                }

                xmlOut.WriteRaw(DetailLines.ToString());
                xmlOut.WriteRaw("</DetailLines>");

                xmlOut.WriteEndElement();
                xmlOut.WriteEndDocument();
                xmlOut.Flush();
                xmlOut.Close();

                return builder.ToString();
            }
            catch
            {
                // Any exception in the conversion yields an empty string.
                return "";
            }
        }

        public static string ProcessHTMLSummary(string Hand, string Filename)
        {
            try
            {
                // The user can potentially set the language via the control panel. In all other aspects, HM should
                // operate strictly via English-US, hence the next line...
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

                // Limited to 4 pieces so everything after the third newline stays in one row
                // string.
                string[] lines = Hand.Split(new char[] { '\n' }, 4);

                string playerName = "";
                try
                {
                    // Brackets are encoded first so the name can be cut between "&lt;" and "&gt;".
                    playerName = CommonFunctions.GetBetween(lines[1].Replace("<", "&lt;").Replace(">", "&gt;"), "&lt;", "&gt;", false);
                }
                catch { }
                // Without a bracketed name on the second line the summary is skipped.
                if (playerName == "")
                    return "SKIP_HAND";

                // Field i, counted after the text before the first '<td', pairs with column name i
                // - 1.
                string[] FieldNames = lines[2].Split('|');
                string[] Fields = lines[3].Split(new string[] { "<td", "<TD" }, StringSplitOptions.RemoveEmptyEntries);

                StringBuilder builder = new StringBuilder();
                XmlWriter xmlOut = XmlWriter.Create(builder);

                xmlOut.WriteStartDocument();
                xmlOut.WriteStartElement("HandDetails");
                xmlOut.WriteAttributeString("SiteName", "Poker Stars");
                xmlOut.WriteAttributeString("IsSummary", "true");

                string strGame = "";
                DateTime dtStart = DateTime.MinValue;
                string tourneyNumber = "";
                decimal buyIn = 0;
                decimal rake = 0;
                int tourneySize = 10;
                int tourneyTables = 1;

                int prize = 0;
                decimal winning = 0;
                CurrencyType Currency = CurrencyType.Currency_USD;
                decimal rebuyCost = 0;

                for (int i = 1; i < Fields.Length; ++i)
                {
                    // Cell text lies between the first '>' and '<', with &nbsp; removed.
                    String value = CommonFunctions.GetBetween(Fields[i], ">", "<", false).Replace("&nbsp;", "");

                    switch (FieldNames[i - 1].ToLower())
                    {
                        case "date/time":
                            dtStart = GetStartDateFromStarsString(value);
                            break;
                        case "tourney":
                            tourneyNumber = value;
                            break;
                        case "game":
                            strGame = value.ToLower();
                            break;

                        case "currency":
                            if (value != "")
                                Currency = CommonFunctions.GetCurrencyFromString(value);
                            break;
                        // The buy-in's symbol also sets the currency, overriding a currency column
                        // read earlier; FPP and freerolls become 0.01.
                        case "buy-in":
                            decimal.TryParse(value.Replace("$", "").Replace("£", "").Replace("€", ""), out buyIn);
                            if (value.Contains("â‚¬") || value.Contains("€"))
                                Currency = CurrencyType.Currency_Euro;
                            else if (value.Contains("£"))
                                Currency = CurrencyType.Currency_GBP;

                            if (value.Contains("FPP") || value.Contains("Freeroll"))
                                buyIn = .01m;

                            break;

                        case "rebuys":
                        case "rebuy":
                        case "addons":
                        case "addon":
                            // Rebuy and add-on columns all feed one cost; the last such column
                            // read wins.
                            decimal.TryParse(value.Replace("$", "").Replace("£", "").Replace("€", ""), out rebuyCost);
                            break;

                        case "rake":
                            decimal.TryParse(value.Replace("$", "").Replace("£", "").Replace("€", ""), out rake);
                            break;

                        case "place":

                            // The finishing place is stored in prize and written as the Amount of
                            // the TourneyFinished line.
                            int.TryParse(value, out prize);
                            break;
                        case "entries":

                            // Same size-to-table rule as ProcessSummary: 4 gives 2, up to 10 gives
                            // 1, 19 or more gives 3, otherwise 2.
                            int.TryParse(value, out tourneySize);
                            if (tourneySize == 4)
                                tourneyTables = 2;
                            else if (tourneySize <= 10)
                                tourneyTables = 1;
                            else if (tourneySize >= 19)
                                tourneyTables = 3;
                            else
                                tourneyTables = 2;
                            break;

                        case "prize":

                            decimal.TryParse(value.Replace("$", "").Replace("£", "").Replace("€", ""), out winning);
                            break;

                        case "bounty":
                        case "bounty awarded":
                        default:
                            break;
                    }
                }

                // A row without a tournament number is skipped.
                if (tourneyNumber == "")
                    return "SKIP_HAND";

                // 'nl' and 'pl' variants are tested before the bare name, which means limit, and
                // any Hold'em match comes before Omaha; unknown games are skipped.
                if (strGame.Contains("nl hold'em"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "NLHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "TexasHoldem");
                }
                else if (strGame.Contains("pl hold'em"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "PLHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "TexasHoldem");
                }
                else if (strGame.Contains("hold'em"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "LIMHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "TexasHoldem");
                }

                else if (strGame.Contains("nl omaha h/l"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "NLHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "OmahaHiLo");
                }
                else if (strGame.Contains("pl omaha h/l"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "PLHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "OmahaHiLo");
                }
                else if (strGame.Contains("omaha h/l"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "LIMHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "OmahaHiLo");
                }
                else if (strGame.Contains("nl omaha"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "NLHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "Omaha");
                }
                else if (strGame.Contains("pl omaha"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "PLHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "Omaha");
                }
                else if (strGame.Contains("omaha"))
                {
                    xmlOut.WriteAttributeString("PokerGameType", "LIMHoldem");
                    xmlOut.WriteAttributeString("PokerGame", "Omaha");
                }
                else
                {
                    return "SKIP_HAND";
                }

                xmlOut.WriteAttributeString("HandDate", dtStart.ToString("MMM dd,yyyy HH:mm:ss") + "|" + dtStart.ToString("MMM dd,yyyy HH:mm:ss")); // PS doesn't tell the time of finish in HH summaries
                xmlOut.WriteAttributeString("RealMoney", "true");
                xmlOut.WriteAttributeString("IsTourney", "true");
                xmlOut.WriteAttributeString("TourneyBuyin", buyIn.ToString("0.00"));
                xmlOut.WriteAttributeString("TourneyEntryFee", rake.ToString("0.00"));
                xmlOut.WriteAttributeString("TourneyNumber", tourneyNumber);
                xmlOut.WriteAttributeString("TourneySize", tourneySize.ToString());
                xmlOut.WriteAttributeString("TourneyTables", tourneyTables.ToString());
                xmlOut.WriteAttributeString("TourneyCurrency", CommonFunctions.GetCurrencyString(Currency));

                xmlOut.WriteAttributeString("TourneySpeed", "2");

                xmlOut.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(Currency));
                xmlOut.WriteRaw("\n<DetailLines>\n");

                StringBuilder DetailLines = new StringBuilder();
                // The rebuy amount uses the decimal's default string form, without fixed decimals.
                if (rebuyCost > 0)
                    DetailLines.Append("<DetailLine PlayerName=\"" + SanitizeForXml(playerName) + "\" Action=\"TourneyRebuys\" Amount=\"" + rebuyCost + "\"/>\n");
                DetailLines.Append("<DetailLine PlayerName=\"" + SanitizeForXml(playerName) + "\" Action=\"TourneyFinished\" Amount=\"" + prize + "\"/>\n");
                if (winning > 0)
                    DetailLines.Append("<DetailLine PlayerName=\"" + SanitizeForXml(playerName) + "\" Action=\"TourneyWinnings\" Amount=\"" + winning.ToString("0.00") + "\"/>\n");

                xmlOut.WriteRaw(DetailLines.ToString());
                xmlOut.WriteRaw("</DetailLines>"); xmlOut.WriteEndElement();
                xmlOut.WriteEndDocument();
                xmlOut.Flush();
                xmlOut.Close();
                return builder.ToString();
            }
            catch
            {
                return "";
            }
        }
        #endregion

        #region Supporting Functions
        private bool IsFirstHand()
        {
            // Finds the smallest non-zero stack, which the checks below compare with the others.
            decimal Shortest = decimal.MaxValue;
            foreach (decimal S in this.Players.AllStacks.Values)
            {
                decimal s = S;
                if (s != 0 && s < Shortest)
                    Shortest = s;
            }

            // A shortest stack of 1500 gives 1500 / 500 = 3 on both sides, allowed; 1750 gives 3.5
            // against 3, so this is not a first hand.
            if ((Shortest / 500.0M) != ( (int) Shortest / 500)) // MTT Qualifier, PS gives everyone 2500 at start, but they could play as 5/5000 first hand
                return false;

            // A level or match round other than the first means play has moved on.
            if (Hand.Contains(" - Level ") && !Hand.Contains(" - Level I ("))
                return false;

            if (Hand.Contains(" Match Round ") && !Hand.Contains(" Match Round I,"))
                return false;

            if (Shortest * HD.TourneySize == TotalStackSize && Players.Count < HD.TourneySize) // Hand in middle of level, not beginning due to break, but no one got eliminated
                return false;

            // Every non-zero stack must be 1, 2 or 3 times the shortest, e.g. 1500, 3000 and 4500;
            // any other size means chips have moved.
            foreach (decimal S in this.Players.AllStacks.Values)
            {
                decimal s = S;
                if (s != 0 && s != Shortest &&  s != 2 * Shortest && s != 3 * Shortest)
                {
                    return false;
                }
            }

            // On success the shortest stack becomes the starting stack, a side effect
            // ProcessTourneyData relies on.
            if (Shortest > 0)
            {
                HD.TourneyStartingStackSize = Shortest;
                return true;
            }

            return false;
        }

        private string GetCards()
        {
            // Cards are between the last '[' and ']' with spaces and commas removed: '[Ah Kd]'
            // gives 'AhKd'.
            return FromLast("[").To("]").ToString().Replace(" ", string.Empty).Replace(",", string.Empty);
        }

        private CurrencyType GetCurrencyFromString(string currencyChar)
        {
            // Any unrecognised text, including an empty string, maps to USD.
            switch (currencyChar)
            {
                case "â‚¬":
                case "€":
                    return CurrencyType.Currency_Euro;
                case "£":
                    return CurrencyType.Currency_GBP;
                case "$":
                    return CurrencyType.Currency_USD;
                default:
                    return CurrencyType.Currency_USD;
            }
        }

        private string GetCurrencyChar(string hand)
        {
            string Currency = "$";
            try
            {
                // A '$' before the button or '-max' text settles the currency; otherwise
                // GetCurrency reads it. An exception, such as when neither marker exists, keeps
                // '$'.
                int SeatOneLoc = hand.IndexOf(" is the button");
                if (SeatOneLoc < 0) SeatOneLoc = hand.IndexOf("-max");

                // Check if the Player name contains the currency char, can be fixed, but no point supporting it
                if (hand.Substring(0, SeatOneLoc).Contains("$"))
                    Currency = "$";
                else
                    Currency = GetCurrency();
            }
            catch
            {
            }
            return Currency;
        }

        private int GetRound(string round)
        {
            switch (round)
            {
                case "I":
                    return 1;
                case "II":
                    return 2;
                case "III":
                    return 3;
                case "IV":
                    return 4;
                case "V":
                    return 5;
            }

            return -1;
        }

        /// <summary>
        /// This splits the Date rather nicely :) Supports 2 Date styles
        /// 01:34:23 ET- 2008/09/07
        /// 16:27:58 UTC 2008/08/31
        /// or for multi-date support where the user has a PT4 regional setting
        /// 2011-07-02 06:49:27 UTC [2011/07/02 2:49:27 ET]
        /// 2012/01/19 7:30:21 ET [2012/01/19 12:30:21 UTC]
        /// </summary>
        private DateTime GetDate(string DateString)
        {
            // Instance twin of GetStartDateFromStarsString used for hand headers; both follow the
            // same field rules and should change together.
            if (DateString.Contains("UTC ["))
            {
                DateString = BaseParser.With(DateString).From("UTC [").ToString();
            }
            else if (DateString.Contains(" [") && DateString.Contains("ET]"))
            {
                DateString = BaseParser.With(DateString).From(" [").ToString();
            }

            string[] DateParts = DateString.Split(' ');
            if (DateParts.Length == 4) //Time ends in either ET] or UTC]
            {
                string[] dateParts = DateParts[0].Split('/');
                if (dateParts.Length == 1)
                    dateParts = DateParts[0].Split('.');

                string[] timeParts = DateParts[2].Split(':');

                return new DateTime(
                    int.Parse(dateParts[0]),
                    int.Parse(dateParts[1]),
                    int.Parse(dateParts[2]),
                    int.Parse(timeParts[0]),
                    int.Parse(timeParts[1]),
                    int.Parse(timeParts[2])
                );
            }
            else
            {
                string[] dateParts = DateParts[0].Split('/');
                string[] timeParts = DateParts[1].Split(':');

                // Determine if DateStyle is confusing, i.e. 04/12/2009 which could be the 4th Dec or April 12th
                if (int.Parse(dateParts[2]) > 100)
                {
                    try
                    {
                        if (DateParts[2] == "PM")
                        {
                            int hrs = int.Parse(timeParts[0]) + 12;
                            if (hrs == 12)
                                hrs = 0;
                            else if (hrs == 24)
                                hrs = 12;
                            timeParts[0] = hrs.ToString();
                        }
                    }
                    catch
                    {
                    }
                    return new DateTime(
                        int.Parse(dateParts[2]),
                        int.Parse(dateParts[0]),
                        int.Parse(dateParts[1]),
                        int.Parse(timeParts[0]),
                        int.Parse(timeParts[1]),
                        int.Parse(timeParts[2])
                    );
                }
                else
                    return new DateTime(
                                        int.Parse(dateParts[0]),
                                        int.Parse(dateParts[1]),
                                        int.Parse(dateParts[2]),
                                        int.Parse(timeParts[0]),
                                        int.Parse(timeParts[1]),
                                        int.Parse(timeParts[2]));
            }
        }

        private string GetCurrency()
        {
            string Result = "";
            int SeatOneLoc = 0;
            string CurrencyTemp = "";
            // Returns the characters before the first digit of a money amount: for tournaments the
            // text after the ', ' following 'Tournament #', for cash the first seat's stack
            // bracket.
            if (this.Hand.Contains("Tournament #"))
            {
                if (this.Hand.Contains(", Freeroll ")) // Freeroll tournament, currency is $ by default
                    return "";

                SeatOneLoc = this.Hand.IndexOf("Tournament #");
                // The comma must come within 30 characters of 'Tournament #'; otherwise no
                // currency is read.
                int ppos = this.Hand.IndexOf(", ", SeatOneLoc);
                if (ppos < (SeatOneLoc + 30))
                {
                    SeatOneLoc = ppos;
                    if (SeatOneLoc > 0)
                        SeatOneLoc += 2;
                }
                else
                    return "";

                CurrencyTemp = this.Hand.Substring(SeatOneLoc);
            }
            else
            {
                // No Tournament, basic code.
                SeatOneLoc = this.Hand.IndexOf(" is the button");
                if (SeatOneLoc < 0)
                    SeatOneLoc = this.Hand.IndexOf("-max");

                // The first 'Seat ' after the button or '-max' text, then ' (' at least 8
                // characters on, past 'Seat N: '.
                SeatOneLoc = this.Hand.IndexOf("Seat ", SeatOneLoc);

                SeatOneLoc = this.Hand.IndexOf(" (", SeatOneLoc + 8);
                if (SeatOneLoc > 0)
                {
                    CurrencyTemp = this.Hand.Substring(SeatOneLoc).Split('\n')[0];
                    // Only the first line from there is used, and the text between its last '('
                    // and ')' holds the stack.
                    CurrencyTemp = BaseParser.With(CurrencyTemp).FromLast("(").To(")").ToString();
                }
            }

            // '€1500' yields '€', while '1500' yields an empty string.
            if (CurrencyTemp != "")
            {
                foreach (char Letter in CurrencyTemp)
                {
                    if (Char.IsDigit(Letter))
                        break;

                    Result += Letter;
                }
            }
            return Result;
        }

        private void AdjustTableName()
        {
            // Placeholder Zoom lines are skipped once a name is known; the name lies between
            // "Table '" and "' ".
            if (!CurrentLine.Contains("Table 'bltable.") || string.IsNullOrEmpty(HD.TableName))
            {
                string str = CommonFunctions.FixTableName(From("Table '").To("' ").ToString());
                // An existing name that already contains the new one is kept.
                if (HD.TableName == null || !HD.TableName.Contains(str))
                    HD.TableName = str;
            }
        }

        public static string GetFieldsFromHTMLSummary(string FieldsBit)
        {
            // Joins the header cell texts with '|', the form ProcessHTMLSummary splits; the text
            // before the first '<th' is skipped.
            string[] Fields = FieldsBit.Split(new string[] { "<th", "<TH" }, StringSplitOptions.RemoveEmptyEntries);

            string output = "";
            for (int i = 1; i < Fields.Length; ++i)
            {
                if (i == 1)
                    output += CommonFunctions.GetBetween(Fields[i], ">", "<", false);
                else
                    output = output + "|" + CommonFunctions.GetBetween(Fields[i], ">", "<", false);
            }
            return output;
        }

        /// <summary>
        /// Rows of buy-in, fee and speed; a row matched by buy-in and fee marks a Fifty50 event and
        /// supplies its speed.
        /// </summary>
        public static decimal[,] Fifty50Stakes =
        {
            { 1.35m, 0.15m, 2m },
            { 3.26m, 0.24m, 2m },
            { 6.60m, 0.40m, 2m },
            { 14.15m, 0.85m, 2m },
            { 28.30m, 1.70m, 2m },
            { 56.60m, 3.40m, 2m },
            { 94.90m, 5.10m, 2m },
            { 191.35m, 8.65m, 2m },
            { 1.39m, 0.11m, 1m },
            { 3.30m, 0.20m, 1m },
            { 6.68m, 0.32m, 1m },
            { 14.31m, 0.69m, 1m },
            { 28.63m, 1.37m, 1m },
            { 57.25m, 2.75m, 1m },
            { 95.86m, 4.14m, 1m },
            { 193.05m, 6.95m, 1m },
            { 0.42m, 0.08m, 2m },
            { 0.84m, 0.16m, 2m },
            { 1.74m, 0.26m, 2m },
            { 4.55m, 0.45m, 2m },
            { 9.14m, 0.86m, 2m },
            { 18.30m, 1.70m, 2m }
        };

        /// <summary>
        /// Buy-in and fee pairs of turbo events; a match sets speed 1 on both the hand path and the
        /// text-summary path.
        /// </summary>
        public static decimal[,] TurboStakes =
        {
            { 1.32m,  0.18m },
            { 1.40m,  0.10m },
            { 2.28m,  0.22m },
            { 3.16m,  0.34m },
            { 3.19m,  0.31m },
            { 3.32m,  0.18m },
            { 6.45m,  0.55m },
            { 6.48m,  0.52m },
            { 6.71m,  0.29m },
            { 9.40m,  0.60m },
            { 13.77m, 1.23m },
            { 13.89m, 1.11m },
            { 13.92m, 1.08m },
            { 14.39m, 0.61m },
            { 14.10m, 0.90m },
            { 27.78m, 2.22m },
            { 27.84m, 2.16m },
            { 28.78m, 1.22m },
            { 55.56m, 4.44m },
            { 55.68m, 4.32m },
            { 57.67m, 2.33m },
            { 92.80m, 7.20m },
            { 93.25m, 6.75m },
            { 96.32m, 3.68m },
            { 187.80m, 12.20m },
            { 188.20m, 11.80m },
            { 193.85m, 6.15m },
            { 283.00m, 17.00m },
            { 283.70m, 16.30m },
            { 291.25m, 8.75m },
            { 474.00m, 26.00m },
            { 475.00m, 25.00m },
            { 487.60m, 12.40m },
            { 957.00m, 43.00m },
            { 959.25m, 40.75m },
            { 979.20m, 20.80m },
            { 1923.00m, 77.00m },
            { 1928.00m, 72.00m },
            { 1962.50m, 37.50m },
            { 4937.00m, 63.00m }
        };

        // Poker Stars Doubles or No nings
        private static DateTime DoNEndDate = DateTime.ParseExact("20110215000001", "yyyyMMddHHmmss", new DateTimeFormatInfo());

        #endregion
    }
}
