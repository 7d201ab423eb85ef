/*
 * Provides the shared pipeline for hand-history parsers. Import normalizes the hand text, splits
 * it into lines and passes each line to the subclass's ProcessLine. ProcessLine reports seats,
 * streets, actions and winnings through protected helpers, which append HandLine records and
 * update player totals. After the line loop, hooks run and tournament hands get a size estimate,
 * finish places, prizes and bounties; common cleanup then fills in missing blinds, button and seat
 * count, and a sanity check tests the header fields. Errors go through SetError, which records a
 * ParserError and calls its ThrowException. ToXML turns HD and the HandLine list into a
 * HandDetails document, or into a short marker when errors exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IxreTro.Parsers
{
    /// <summary>
    /// Subclasses override the virtual hooks in the SubClassOverride region, and the rest of the
    /// class is bookkeeping they call into. Import reassigns Players but not HandLines, States,
    /// TotalStackSize or FinishPositions, so these accumulate if one instance imports a second
    /// hand.
    /// </summary>
    public abstract class BaseParser
    {
        /// <summary>
        /// Header data of the hand; subclasses fill it during parsing and ToXML writes it as the
        /// root element's attributes.
        /// </summary>
        protected HandDetailSection HD = default(HandDetailSection);
        /// <summary>
        /// Ordered output records; every recording helper below appends here, and ToXML writes them
        /// in this order.
        /// </summary>
        protected List<HandLine> HandLines = new List<HandLine>();

        protected string Hand;
        protected string Filename;

        /// <summary>
        /// Site being parsed; SiteId and SiteName derive from its numeric value, and
        /// AwardTourneyWinnings treats PokerStars bounty hands differently.
        /// </summary>
        protected SitesType cr;

        /// <summary>
        /// Lines after currency replacement, indexed in step with OrigNamesRawLines, so both arrays
        /// must hold the same number of lines.
        /// </summary>
        protected string[] RawLines;
        protected string[] OrigNamesRawLines;

        /// <summary>
        /// Static, so shared by every parser instance; it is added to CurrentLineIndex when an
        /// error records its line number.
        /// </summary>
        protected static Int32 LineOffset = 0;

        protected Int32 CurrentLineIndex;
        protected String CurrentLine;
        protected String OriginalCurrentLine;
        protected String OrigNamesCurrentLine;

        /// <summary>
        /// Last street passed to SetStreet; it stays None until the first call, and
        /// StorePreflopOrder treats None like preflop.
        /// </summary>
        protected StreetType CurrentStreet = StreetType.None;

        /// <summary>
        /// Player name to finish place; places recorded here first take precedence over calculated
        /// ones in CalculateFinishPositions.
        /// </summary>
        protected Dictionary<string, int> FinishPositions = new Dictionary<string, int>();

        protected Players Players;

        private List<ParserError> Errors = new List<ParserError>();

        /// <summary>
        /// Bit set of ParsingState flags, changed only through AddState and RemoveState and read
        /// through HasState and MostSignificantState.
        /// </summary>
        protected int States;

        /// <summary>
        /// Sum of starting stacks from AddPlayer, used to estimate the tourney size and the average
        /// starting stack.
        /// </summary>
        protected internal decimal TotalStackSize;
        /// <summary>
        /// Pot as stated by the site; zero means unknown and turns off the pot test in
        /// FixUncalledBets.
        /// </summary>
        protected decimal RecordedPotSize;

        /// <summary>
        /// Set by LoopCurrentLine so that Import processes the same line again.
        /// </summary>
        private bool LoopLine = false;

        //Preflop action order, also used to find the button
        //when the hand does not state it
        protected List<string> PreflopActionOrder = new List<string>();

        /// <summary>
        /// Static cache of the most recent parsed hand per tourney number, shared across all
        /// instances; StoreTourneyHand writes it and PreviousHand reads it.
        /// </summary>
        private static Dictionary<string, BaseParser> PreviousHandByTourney = new Dictionary<string, BaseParser>();

        /// <summary>
        /// When false, AwardTourneyWinnings returns right after calculating FinishPositions, before
        /// any place is recorded on a player or any prize is paid.
        /// </summary>
        protected bool DetermineTourneyPrizes = true;

        /// <summary>
        /// Block array passed to Import, or a one-element array holding an empty string from the
        /// shorter overload.
        /// </summary>
        protected string[] AllHands;

        /// <summary>
        /// Cleared to empty at the start of each line loop.
        /// </summary>
        protected string PlayerNameLeftTable = "";

        protected bool AdjustSeatZero = false;

        #region SubClassOverride

        /// <summary>
        /// Read by Import for the skip check and by every SetError call for the error record; the
        /// base version returns an empty string.
        /// </summary>
        public virtual string GetGameNumber()
        {
            return String.Empty;
        }

        /// <summary>
        /// Returning false makes Import raise InvalidHand, which ToXML turns into SKIP_HAND when it
        /// is the only error.
        /// </summary>
        protected virtual bool IsValidHand()
        {
            return true;
        }

        /// <summary>
        /// Consulted only when IsValidHand passed; returning false raises UnsupportedPlaymoney.
        /// </summary>
        protected virtual bool IsRealMoney()
        {
            return true;
        }

        /// <summary>
        /// Runs after the skip and validity checks but before any splitting, so changes to Hand
        /// made here reach both OrigNamesRawLines and RawLines.
        /// </summary>
        protected virtual void PreProcessHand()
        {
        }

        /// <summary>
        /// Replaces the pound sign, the euro sign and one multi-character sequence with a dollar
        /// sign, so amount parsing only has to look for one symbol. It runs after OrigNamesRawLines
        /// is split, so those lines keep the original symbols; an override must not add or remove
        /// newlines, or the two line arrays fall out of step.
        /// </summary>
        protected virtual void ReplaceCurrency()
        {
            this.Hand = this.Hand.Replace("£", "$").Replace("â‚¬", "$").Replace("€", "$");
        }

        protected virtual void AfterLinesSplit()
        {
        }

        /// <summary>
        /// Null and empty lines come back unchanged; Import skips any line that comes back null or
        /// empty, so an override can return an empty string to drop a line.
        /// </summary>
        protected virtual string StripLine(string Line)
        {
            if (Line == null || Line == String.Empty) //Line needs to be null checked, since it can be null and still work
                return Line;                                   //Trim functions barf on null
            return Line.Trim();
        }

        /// <summary>
        /// Called once per non-empty line, with CurrentLine, OrigNamesCurrentLine and
        /// CurrentLineIndex already set; calling LoopCurrentLine makes Import hand in the same line
        /// again.
        /// </summary>
        protected virtual void ProcessLine()
        {

        }

        /// <summary>
        /// Runs after the line loop with CurrentLine already null, and before tourney processing
        /// and cleanup.
        /// </summary>
        protected virtual void PostProcessHand()
        {

        }

        protected virtual void CountMatchNumber()
        {
        }

        protected virtual void ProcessTourneyData()
        {
        }

        /// <summary>
        /// Called for each entry in the normal finish pass; setting Position to zero or less skips
        /// recording the place, but the prize lookup still runs with that value.
        /// </summary>
        protected virtual void AdjustFinishPosition(string PlayerName, ref int Position)
        {
        }

        /// <summary>
        /// Builds the lookup key for the prize table. With no known size it assumes a 3000 starting
        /// stack, which avoids dividing by zero; otherwise the starting stack is the average, e.g.
        /// 13500 total chips over 9 entrants gives 1500.
        /// </summary>
        protected virtual TourneyInfo GetTourneyInfo()
        {
            if (HD.TourneySize == 0)
            {
                return TourneyInfo.FindSuitableMatch(
                    new TourneyInfo
                    {
                        Site = cr,
                        TourneyType = HD.TourneyType,
                        TourneySize = HD.TourneySize,
                        BuyIn = HD.TourneyBuyin,
                        Rake = HD.TourneyEntryFee,
                        StartingStackSize = 3000M
                    });
            }
            else
            {
                return TourneyInfo.FindSuitableMatch(
                    new TourneyInfo
                    {
                        Site = cr,
                        TourneyType = HD.TourneyType,
                        TourneySize = HD.TourneySize,                        
                        BuyIn = HD.TourneyBuyin,
                        Rake = HD.TourneyEntryFee,
                        StartingStackSize = TotalStackSize / HD.TourneySize
                    });
            }
        }

        /// <summary>
        /// Last hook, run after CommonCleanup and before SanityCheck.
        /// </summary>
        protected virtual void HandCleanup()
        {
        }

        #endregion

        /// <summary>
        /// Shorter overload; passes a one-element array holding an empty string as HandBlocks.
        /// </summary>
        public void Import(SitesType Site, string Hand, string Filename, List<string> HandsToSkip, out List<ParserError> parserErrors)
        {
            Import(Site, Hand, Filename, HandsToSkip, out parserErrors, new[] { "" });
        }

        public void Import(SitesType Site, string Hand, string Filename, List<string> HandsToSkip, out List<ParserError> parserErrors, string[] HandBlocks)
        {
            try
            {
                // Fixes the thread culture to en-US, so decimal and date text on this thread uses
                // a period decimal point and English month names, including what ToXML writes
                // later on the same thread.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

                AllHands = HandBlocks;
                this.cr = Site;
                // Windows line breaks are normalized first, so the later split on a bare newline
                // leaves no trailing carriage returns.
                this.Hand = Hand.Replace("\r\n", "\n");
                this.Filename = Filename;
                // A fresh player table for this hand, built with a reference to this parser.
                Players = new Players(this);

                // Hand must be assigned before this call because GetGameNumber reads it; a game
                // number found in HandsToSkip is reported as AlreadyImported.
                string gameNo = GetGameNumber();
                if (HandsToSkip.Count > 0 && HandsToSkip.Contains(gameNo))
                    SetError(ErrorType.AlreadyImported, "Skipping hand as it was already imported (game id " + gameNo + ")");
                if (!IsValidHand())
                    SetError(ErrorType.InvalidHand, "The hand is invalid");
                else if (!IsRealMoney())
                    SetError(ErrorType.UnsupportedPlaymoney, "Only Real money games are supported");

                // RealMoney is set true here whatever the checks above found; SanityCheck raises
                // an error if a subclass later sets it false.
                HD.RealMoney = true;

                AddState(ParsingState.ImportStarted);

                //Site or subclass specific pre-processing
                PreProcessHand();

                // Split before ReplaceCurrency so the OrigNames_ helpers see the untouched text;
                // line i of both arrays must describe the same source line.
                this.OrigNamesRawLines = this.Hand.Split(new[] { "\n" }, StringSplitOptions.None);

                //do currency replacement before splitting lines
                ReplaceCurrency();

                this.RawLines = this.Hand.Split(new[] { "\n" }, StringSplitOptions.None);

                AfterLinesSplit();

                AddState(ParsingState.LineByLineStarted);

                PlayerNameLeftTable = "";

                // Indexing OrigNamesRawLines with i relies on both splits having produced the same
                // number of lines.
                for (int i = 0; i < this.RawLines.Length; i++)
                {
                    this.CurrentLine = StripLine(this.RawLines[i]);
                    this.CurrentLineIndex = i;
                    this.OrigNamesCurrentLine = StripLine(this.OrigNamesRawLines[i]);
                    // OriginalCurrentLine keeps the stripped text even if ProcessLine later
                    // rewrites CurrentLine.
                    this.OriginalCurrentLine = this.CurrentLine;

                    if (this.CurrentLine == null || this.CurrentLine == String.Empty)
                        continue;

                    ProcessLine();

                    // Stepping i back makes the loop increment land on the same line again;
                    // clearing the flag means each request repeats the line only once.
                    if (LoopLine)
                    {
                        i--;
                        LoopLine = false;
                    }
                }

                RemoveState(ParsingState.LineByLineStarted);
                AddState(ParsingState.LineByLineEnded);

                // Cleared so errors raised during post-processing are not tied to the last parsed
                // line; they report index 0 plus LineOffset and no line text.
                this.CurrentLine = null;
                this.OriginalCurrentLine = null;
                this.CurrentLineIndex = 0;

                //Site or subclass specific post-processing
                PostProcessHand();

                // Order matters: FigureOutTourneySize must settle the size before prizes are
                // looked up, because the pot multiplies by it and the starting-stack estimate
                // divides by it.
                if (HD.IsTourney)
                {
                    FigureOutTourneySize();
                    CountMatchNumber();
                    ProcessTourneyData();
                    AwardTourneyWinnings();
                }

                // Runs for every hand, cash or tourney, and fills in the blinds, button and seat
                // count that SanityCheck then tests.
                CommonCleanup();

                HandCleanup();

                SanityCheck();
            }
            catch (ParserException) { }
            catch (Exception ex)
            {
                // Exceptions other than ParserException are recorded as a ParsingError carrying
                // the exception message.
                SetError(ErrorType.ParsingError, "Exception thrown: " + ex.Message);
            }
            // The out parameter refers to the same list object this instance keeps, so ToXML sees
            // exactly these errors.
            parserErrors = Errors;
        }

        /// <summary>
        /// Records finish places and pays prizes and bounties for tourney hands. PokerStars
        /// tourneys with a bounty still get finish places, but their final prizes and leftover
        /// bounties are skipped.
        /// </summary>
        private void AwardTourneyWinnings()
        {
            bool SkipFinalTourneyWinnings = false;

            if ((cr == SitesType.PokerStars) && ((HD.TourneyBounty > 0) || (HD.TourneyType.Contains("Bounty"))))
                SkipFinalTourneyWinnings = true;

            CalculateFinishPositions();
            if (!(FinishPositions.Count > 0))
                return;

            if (!DetermineTourneyPrizes)
                return;

            // Pot is entrants times buy-in, e.g. 10 entrants at 5 give 50, and Fifty50 halves that
            // to 25.
            decimal Pot = HD.TourneySize * HD.TourneyBuyin;

            if (HD.TourneyType == "Fifty50")
                Pot = Pot / 2;

            TourneyInfo Tinfo = GetTourneyInfo();

            bool hasWonTournament = false;

            // When the prize table gives the place of the last elimination and some player already
            // finished there, every player without a finish place is treated as a winner in first
            // place, and the normal pass below is skipped.
            if (Tinfo != null && Tinfo.LastPlayerToEliminate > 0)
            {
                // If the last elimination has happened, everyone still in has won
                if (FinishPositions.ContainsValue(Tinfo.LastPlayerToEliminate))
                {
                    hasWonTournament = true;
                    foreach (var p in this.Players.ByName.Where(kvp => !FinishPositions.ContainsKey(kvp.Key)))
                    {
                        SetTourneyFinishPosition(p.Key, 1);

                        decimal Winnings = Tinfo.AwardPrize(1, Pot);

                        // Fifty50 adds a share based on the final stack: a stack of 3000 with a
                        // buy-in of 10 adds 3000 / 15000 * 10 * 5 = 10.
                        if (HD.TourneyType == "Fifty50")
                            Winnings = Winnings + decimal.Round((p.Value.FinalStack / 15000M) * HD.TourneyBuyin * 5M, 2);
                        // The TourneyWinnings check keeps a player who already holds winnings from
                        // being paid twice.
                        if (Winnings > 0 && this.Players[p.Key].TourneyWinnings == 0 && !SkipFinalTourneyWinnings)
                            AddTourneyWinnings(p.Key, Winnings);
                    }
                }
            }
            if (!hasWonTournament)
            {
                // Normal pass over every known finish place, with the subclass able to adjust each
                // place first.
                foreach (var pn in FinishPositions)
                {
                    string PlayerName = pn.Key;
                    int Position = pn.Value;

                    AdjustFinishPosition(PlayerName, ref Position);

                    if (Position > 0)
                        SetTourneyFinishPosition(PlayerName, Position);

                    // When the buy-in is 0.01 or less, no prize is computed for the entry; only
                    // its finish position is set here.
                    if (HD.TourneyBuyin <= 0.01M) // tournament is freeroll - no need to calculate
                        continue;

                    // Without prize table data, only finish places are recorded.
                    if (Tinfo != null)
                    {

                        decimal Winnings = Tinfo.AwardPrize(Position, Pot);
                        if (HD.TourneyType == "Fifty50")
                            Winnings = Winnings + decimal.Round((Players[PlayerName].FinalStack / 15000M) * HD.TourneyBuyin * 5M, 2);
                        if (Winnings > 0 && Players[PlayerName].TourneyWinnings == 0 && !SkipFinalTourneyWinnings)
                            AddTourneyWinnings(PlayerName, Winnings);
                    }
                }
            }

            //Award remaining bounties if this is not a PokerStars bounty hand and it has seen a winner
            if (!SkipFinalTourneyWinnings && HD.TourneyBounty > 0 && FinishPositions.ContainsValue(1))
            {
                // Counts the bounties already paid, truncated: a bounty of 2 with 10 paid in total
                // gives 5.
                int BountyAwardedCount = (int)(Players.TotalTourneyBounties / HD.TourneyBounty);

                if (BountyAwardedCount < Players.Count)
                {
                    var WinnersInfo = from f in FinishPositions
                                      where f.Value == 1
                                      select f;

                    // Unpaid bounties are split evenly among the first-place finishers: 9 players
                    // with 5 bounties paid at 2 each leaves 8, so two winners would get 4 each.
                    decimal RemainingBounties = (Players.Count - BountyAwardedCount) * HD.TourneyBounty;

                    decimal BountyPerWinner = RemainingBounties / (decimal)WinnersInfo.Count();

                    foreach (var pn in WinnersInfo)
                        AddTourneyBounties(pn.Key, BountyPerWinner);
                }
            }

        }

        /// <summary>
        /// Runs in this order for each hand; StoreTourneyHand comes last, so a cached hand already
        /// has its fixed-up blinds, button and seat count.
        /// </summary>
        private void CommonCleanup()
        {
            FixBlinds();
            FixButton();
            FixMaxSeats();
            StoreTourneyHand();
        }

        /// <summary>
        /// Limits checked: the game number is present and at most 18 characters, the table name is
        /// at most 50, the small blind is not above a positive big blind, the seat count is 1 to
        /// 10, and the hand is real money.
        /// </summary>
        private void SanityCheck()
        {
            if (String.IsNullOrEmpty(HD.GameNumber))
                SetError(ErrorType.ParsingError, "Game number is empty");
            else if (HD.GameNumber.Length > 18)
                SetError(ErrorType.ParsingError, "Game number is too long");

            if (HD.TableName != null && HD.TableName.Length > 50)
                SetError(ErrorType.ParsingError, "Table name is too long");

            if (HD.BigBlindAmount > 0)
            {
                if (HD.SmallBlindAmount > HD.BigBlindAmount)
                    SetError(ErrorType.ParsingError, "Inconsistent value for small blind");
            }

            if (HD.MaxTableSeats <= 0 || HD.MaxTableSeats > 10)
                SetError(ErrorType.ParsingError, "Incorrect value for max seats");

            if (!HD.RealMoney)
                SetError(ErrorType.ParsingError, "Play money hand");
        }

        /// <summary>
        /// A zero big blind is an error; a missing small blind becomes half the big blind, e.g.
        /// 0.50 gives 0.25.
        /// </summary>
        private void FixBlinds()
        {
            if (HD.BigBlindAmount == 0)
                SetError(ErrorType.ParsingError, "Big blind is 0");
            if (HD.SmallBlindAmount == 0)
                HD.SmallBlindAmount = HD.BigBlindAmount / 2;
        }

        /// <summary>
        /// With no button seat, the last name in PreflopActionOrder is taken as the button and
        /// mapped to its seat; if no player has that name, the seat stays 0.
        /// </summary>
        private void FixButton()
        {
            if (HD.ButtonSeat == 0 && PreflopActionOrder.Count > 0)
            {
                string ButtonName = PreflopActionOrder[PreflopActionOrder.Count - 1];

                foreach (KeyValuePair<int, PlayerInfo> p in Players.All)
                {
                    if (p.Value.Name == ButtonName)
                    {
                        HD.ButtonSeat = p.Value.Seat;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// When no seat count was parsed, it is guessed from the number of entries in
        /// Players.AllWagers: up to 2 gives 2, up to 6 gives 6, and more gives 10.
        /// </summary>
        private void FixMaxSeats()
        {
            if (!(HD.MaxTableSeats > 0))
            {
                if (!(Players.AllWagers.Count > 2))
                    HD.MaxTableSeats = 2;
                else if (!(Players.AllWagers.Count > 6))
                    HD.MaxTableSeats = 6;
                else
                    HD.MaxTableSeats = 10;
            }

        }

        /// <summary>
        /// Without a parsed size, the player count is used. If total chips divided by 1500 exceeds
        /// the parsed size, the size is re-estimated from chips, trying 1500, then 2000, then 3000
        /// per entrant. E.g. 20000 chips with a parsed size of 9: 13 at 1500 does not fit exactly,
        /// and 10 at 2000 does, so the size becomes 10; the table count was already set to 2 from
        /// the 13.
        /// </summary>
        private void FigureOutTourneySize()
        {
            if (!(HD.TourneySize > 0))
                HD.TourneySize = Players.Count;
            else if (Convert.ToInt32(TotalStackSize / 1500M) > HD.TourneySize) // in micros the size tag is not part of the gd file
            {
                HD.TourneySize = Convert.ToInt32(TotalStackSize / 1500M);
                if (HD.TourneySize > 20)
                    HD.TourneyTables = 3;
                else if (HD.TourneySize > 10)
                    HD.TourneyTables = 2;

                if (HD.TourneySize * 1500 != TotalStackSize)
                    HD.TourneySize = Convert.ToInt32(TotalStackSize / 2000M);
                if (HD.TourneySize * 1500 != TotalStackSize)
                    HD.TourneySize = Convert.ToInt32(TotalStackSize / 2000M);
                if (HD.TourneySize * 2000 != TotalStackSize && HD.TourneySize * 1500 != TotalStackSize)
                    HD.TourneySize = Convert.ToInt32(TotalStackSize / 3000M);
            }
        }

        /// <summary>
        /// Merges finishes calculated from stacks, wagers and winnings into FinishPositions,
        /// keeping any place already recorded for a player.
        /// </summary>
        private void CalculateFinishPositions()
        {
            if (FinishPositions.Count == 0)
                FinishPositions = CommonFunctions.GetCalculatedFinishes(Players.AllStacks, Players.AllWagers, Players.AllWinnings);
            else
            {
                Dictionary<string, int> TempFinishPositions = CommonFunctions.GetCalculatedFinishes(Players.AllStacks, Players.AllWagers, Players.AllWinnings);

                foreach (KeyValuePair<string, int> t in TempFinishPositions)
                {
                    if (!FinishPositions.ContainsKey(t.Key))
                        FinishPositions.Add(t.Key, t.Value);
                }


            }
        }

        /// <summary>
        /// Records a seat: the HandLine stores the seat number as its amount and the stack as text,
        /// which ToXML writes as SeatNumber and StackSize. FinalStack starts at the stack and is
        /// moved by later actions and winnings.
        /// </summary>
        protected void AddPlayer(string playerName, int seatNumber, decimal stackSize)
        {
            if (String.IsNullOrEmpty(playerName))
                SetError(ErrorType.ParsingError, "Tried to handle a player without name");
            if (seatNumber <= 0)
                SetError(ErrorType.ParsingError, "Tried to handle a player with invalid seat (" + playerName + ")");
            if (stackSize < 0)
                SetError(ErrorType.ParsingError, "Tried to handle a player with a negative stack (" + playerName + ")");

            HandLines.Add(new HandLine(playerName, "Seat", seatNumber, stackSize.ToString()));
            Players.Add(new PlayerInfo { Name = playerName, Stack = stackSize, FinalStack = stackSize, Seat = seatNumber });
            TotalStackSize += stackSize;
        }

        /// <summary>
        /// Emits a street marker only when the street changes, so repeated calls for the same
        /// street add nothing. Flop, turn and river first snapshot the last street's bets and then
        /// reset per-street wagers; the second-board streets leave wagers as they are.
        /// </summary>
        protected void SetStreet(StreetType Street, string Cards)
        {
            if (CurrentStreet != Street)
            {
                switch (Street)
                {
                    case StreetType.Preflop:
                        HandLines.Add(new HandLine(String.Empty, "DealingDownCards", 0, String.Empty));
                        break;
                    case StreetType.Flop:
                        UpdateLastStreetBets();
                        ZeroOutPlayerPutIn();
                        HandLines.Add(new HandLine(String.Empty, "DealingFlop", 0, Cards));
                        break;
                    case StreetType.Turn:
                        UpdateLastStreetBets();
                        ZeroOutPlayerPutIn();
                        HandLines.Add(new HandLine(String.Empty, "DealingTurn", 0, Cards));
                        break;
                    case StreetType.River:
                        UpdateLastStreetBets();
                        ZeroOutPlayerPutIn();
                        HandLines.Add(new HandLine(String.Empty, "DealingRiver", 0, Cards));
                        break;
                    case StreetType.secondFlop:
                        HandLines.Add(new HandLine(String.Empty, "SecondFlop", 0, Cards));
                        break;
                    case StreetType.secondTurn:
                        HandLines.Add(new HandLine(String.Empty, "SecondTurn", 0, Cards));
                        break;
                    case StreetType.secondRiver:
                        HandLines.Add(new HandLine(String.Empty, "SecondRiver", 0, Cards));
                        break;
                }
            }

            CurrentStreet = Street;
        }

        protected void SetDealtCards(string PlayerName, string Cards)
        {
            HandLines.Add(new HandLine(PlayerName, "HeroCards", 0, Cards));
        }

        /// <summary>
        /// The first place recorded wins: a later call with the same place does nothing, and a
        /// different place is an error. The place is also added to FinishPositions, so
        /// CalculateFinishPositions will not overwrite it.
        /// </summary>
        protected void SetTourneyFinishPosition(string PlayerName, int Position)
        {
            PlayerInfo PI = Players[PlayerName];

            if (PI.TourneyFinishPosition > 0)
            {
                if (PI.TourneyFinishPosition != Position)
                    SetError(ErrorType.ParsingError, "Different finish positions");
            }
            else
            {
                PI.TourneyFinishPosition = Position;
                HandLines.Add(new HandLine(PlayerName, "TourneyFinished", Position, String.Empty));
                if (!FinishPositions.ContainsKey(PlayerName))
                    FinishPositions.Add(PlayerName, Convert.ToInt32(Position));
            }
        }

        /// <summary>
        /// Zero or negative amounts are ignored.
        /// </summary>
        protected void AddTourneyWinnings(string PlayerName, decimal Amount)
        {
            if (Amount > 0)
            {
                Players[PlayerName].TourneyWinnings += Amount;
                HandLines.Add(new HandLine(PlayerName, "TourneyWinnings", Amount, String.Empty));
            }
        }

        /// <summary>
        /// Zero or negative amounts are ignored; the amount is summed into TourneyBounties.
        /// </summary>
        protected void AddTourneyBounties(string PlayerName, decimal Amount)
        {
            if (Amount > 0)
            {
                Players[PlayerName].TourneyBounties += Amount;
                HandLines.Add(new HandLine(PlayerName, "TourneyWinnings", Amount, String.Empty));
            }
        }

        /// <summary>
        /// Stored for FixUncalledBets, where total wagers above a positive recorded pot trigger the
        /// search for an uncalled bet.
        /// </summary>
        protected void SetRecordedPotSize(decimal RecordedPotSize)
        {
            this.RecordedPotSize = RecordedPotSize;
        }

        protected void AddAction(string PlayerName, ActionType Action, decimal Value)
        {
            //Subclasses cannot know whether a small/big blind is a dead/extra blind
            //So they will instead call this method with ActionType.SB/BB, 
            //and we will decide, depending on whether a SB/BB has been posted
            switch (Action)
            {
                case ActionType.SmallBlind:
                    if (HasState(ParsingState.SmallBlindPosted))
                        Action = ActionType.DeadBlind;
                    else
                        AddState(ParsingState.SmallBlindPosted);
                    break;

                case ActionType.BigBlind:
                    if (HasState(ParsingState.BigBlindPosted))
                        Action = ActionType.ExtraBlind;
                    else
                        AddState(ParsingState.BigBlindPosted);
                    break;
            }

            // The action name is looked up by the enum's numeric value, so ActionNames must list
            // its names in ActionType order; the possibly converted action is used here and in the
            // stack update.
            HandLines.Add(new HandLine(PlayerName, ActionNames[(int)Action], Value, String.Empty));
            UpdateStack(PlayerName, Action, Value);

            // Runs after the blind conversion, so a dead or extra blind never enters the preflop
            // order.
            StorePreflopOrder(PlayerName, Action);
        }

        protected void AddWinnings(string PlayerName, decimal Amount)
        {
            AddWinnings(PlayerName, Amount, false);
        }

        /// <summary>
        /// Returned amounts are money given back rather than won: they still raise Winnings and
        /// FinalStack, and they are also taken off both wager totals.
        /// </summary>
        protected void AddWinnings(string PlayerName, decimal Amount, bool Returned)
        {
            if (Amount > 0)
            {
                Players[PlayerName].Winnings += Amount;

                // used to compute the stack size in case winnings come before stack size log.
                Players[PlayerName].FinalStack += Amount;
                if (Returned)
                {
                    Players[PlayerName].Wagered -= Amount;
                    Players[PlayerName].WageredInStreet -= Amount;
                }

                HandLines.Add(new HandLine(PlayerName, Returned ? "Returned" : "Wins", Amount, String.Empty));
            }
        }

        protected void ShowCards(string PlayerName, string Cards)
        {
            HandLines.Add(new HandLine(PlayerName, "Shows", 0, Cards));
        }

        protected void MuckCards(string PlayerName, string Cards)
        {
            HandLines.Add(new HandLine(PlayerName, "Mucks", 0, Cards));
        }

        /// <summary>
        /// Every action moves Value from FinalStack into Wagered; antes and dead blinds are kept
        /// out of WageredInStreet, so they never count as a street bet in FixUncalledBets.
        /// </summary>
        private void UpdateStack(string PlayerName, ActionType Action, decimal Value)
        {
            Players[PlayerName].Wagered += Value;
            Players[PlayerName].FinalStack -= Value;

            switch (Action)
            {
                case ActionType.Ante:
                case ActionType.DeadBlind:
                    break;
                default:
                    Players[PlayerName].WageredInStreet += Value;
                    break;
            }
        }

        /// <summary>
        /// Keeps each player's first non-ante action before the flop, skipping dead and extra
        /// blinds; FixButton takes the last name in this list as the button.
        /// </summary>
        private void StorePreflopOrder(string PlayerName, ActionType Action)
        {
            if (CurrentStreet == StreetType.None || CurrentStreet == StreetType.Preflop)
            {
                if (!PreflopActionOrder.Contains(PlayerName))
                {
                    switch (Action)
                    {
                        case ActionType.Ante:
                        case ActionType.DeadBlind:
                        case ActionType.ExtraBlind:
                            break;
                        default:
                            PreflopActionOrder.Add(PlayerName);
                            break;
                    }
                }
            }
        }

        #region Expression methods

        /// <summary>
        /// These helpers start an ExpressionHelper on the currency-replaced CurrentLine; the
        /// OrigNames_ versions below use the same line as it was before currency replacement.
        /// </summary>
        protected ExpressionHelper From(string from)
        {
            ExpressionHelper ret = new ExpressionHelper(this.CurrentLine);
            return ret.From(from);
        }

        protected ExpressionHelper FromLast(string from)
        {
            ExpressionHelper ret = new ExpressionHelper(this.CurrentLine);
            return ret.FromLast(from);
        }

        protected ExpressionHelper FromPrevious(string from)
        {
            ExpressionHelper ret = new ExpressionHelper(this.CurrentLine);
            return ret.FromPrevious(from);
        }

        protected ExpressionHelper To(string to)
        {
            ExpressionHelper ret = new ExpressionHelper(this.CurrentLine);
            return ret.To(to);
        }

        protected ExpressionHelper ToLast(string to)
        {
            ExpressionHelper ret = new ExpressionHelper(this.CurrentLine);
            return ret.ToLast(to);
        }

        /// <summary>
        /// Static, and works on any given text instead of the current line.
        /// </summary>
        protected static ExpressionHelper With(string searchExpression)
        {
            return new ExpressionHelper(searchExpression);
        }

        protected ExpressionHelper OrigNames_From(string from)
        {
            ExpressionHelper ret = new ExpressionHelper(this.OrigNamesCurrentLine);
            return ret.From(from);
        }

        protected ExpressionHelper OrigNames_FromLast(string from)
        {
            ExpressionHelper ret = new ExpressionHelper(this.OrigNamesCurrentLine);
            return ret.FromLast(from);
        }

        protected ExpressionHelper OrigNames_FromPrevious(string from)
        {
            ExpressionHelper ret = new ExpressionHelper(this.OrigNamesCurrentLine);
            return ret.FromPrevious(from);
        }

        protected ExpressionHelper OrigNames_To(string to)
        {
            ExpressionHelper ret = new ExpressionHelper(this.OrigNamesCurrentLine);
            return ret.To(to);
        }

        protected ExpressionHelper OrigNames_ToLast(string to)
        {
            ExpressionHelper ret = new ExpressionHelper(this.OrigNamesCurrentLine);
            return ret.ToLast(to);
        }
        #endregion

        #region Error handling

        /// <summary>
        /// Records the error with the current line number plus LineOffset, the line text, the file,
        /// the whole hand and the game number, then calls ThrowException on it; Import catches
        /// ParserException without adding anything further.
        /// </summary>
        protected internal void SetError(ErrorType Type)
        {
            ParserError Error = new ParserError(CurrentLineIndex + LineOffset, CurrentLine, Type, null, Filename, this.Hand, GetGameNumber());
            Errors.Add(Error);
            Error.ThrowException();
        }

        protected internal void SetError(ErrorType Type, string Message)
        {
            ParserError Error = new ParserError(CurrentLineIndex + LineOffset, CurrentLine, Type, Message, Filename, this.Hand, GetGameNumber());
            Errors.Add(Error);
            Error.ThrowException();
        }

        #endregion

        #region Utility methods

        /// <summary>
        /// Counts matches by restarting the search one character after each hit, so overlapping
        /// matches count: "aa" in "aaa" gives 2. A null source, or any exception, gives 0.
        /// </summary>
        protected int CountWord(string source, string word)
        {
            try
            {
                int Count = 0;
                int i = 0;
                while ((i = source.IndexOf(word, i) + 1) != 0) Count++;

                return Count;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the name of the first player sitting in the given seat, or an empty string when
        /// nobody does.
        /// </summary>
        protected string NameFromSeat(int seat)
        {
            try
            {
                string result = String.Empty;

                foreach (KeyValuePair<int, PlayerInfo> plr in Players.All)
                {
                    if (plr.Value.Seat == seat)
                    {
                        result = plr.Value.Name;
                        break;
                    }
                }

                return result;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Resets each player's per-street wager; SetStreet calls it after UpdateLastStreetBets has
        /// taken its snapshot.
        /// </summary>
        protected void ZeroOutPlayerPutIn()
        {
            foreach (KeyValuePair<int, PlayerInfo> plr in Players.All)
            {
                plr.Value.WageredInStreet = 0;
            }
        }

        /// <summary>
        /// Snapshots street wagers only when something was wagered, so a street with only checks
        /// leaves the previous street's figures in place for FixUncalledBets.
        /// </summary>
        protected void UpdateLastStreetBets()
        {
            if (Players.TotalWageredInStreet <= 0) return;
            foreach (KeyValuePair<int, PlayerInfo> plr in Players.All)
            {
                plr.Value.WageredInLastStreetWithAction = plr.Value.WageredInStreet;
            }
        }

        /// <summary>
        /// Gives back the unmatched part of the biggest last-street bet when wagers exceed winnings
        /// by more than the rake estimate, or exceed a recorded pot.
        /// </summary>
        protected void FixUncalledBets()
        {
            UpdateLastStreetBets();
            decimal RakeEstimate = 0M;
            decimal TotalWager = Players.TotalWagered;
            decimal TotalWinnings = Players.TotalWinnings;

            // Cash hands past preflop allow 5% of wagers as rake, capped at 5: a total of 40
            // allows 2, and a total of 200 allows 5.
            if (!HD.IsTourney && CurrentStreet != StreetType.None && CurrentStreet != StreetType.Preflop)
            {
                RakeEstimate = 0.05M * TotalWager;

                if (RakeEstimate > 5M)
                    RakeEstimate = 5M;
            }

            // E.g. 40 wagered, 2 allowed for rake and 30 won: 38 > 30, so an uncalled bet is
            // looked for.
            if ((TotalWager - RakeEstimate > TotalWinnings) || (RecordedPotSize > 0 && TotalWager > RecordedPotSize))
            {
                KeyValuePair<string, decimal> highestPlayer = new KeyValuePair<string, decimal>(null, 0);
                KeyValuePair<string, decimal> secondPlayer = new KeyValuePair<string, decimal>(null, 0);

                // Find highest and second highest amounts wagered on last street.
                foreach (PlayerInfo plr in Players.All.Values)
                {
                    // A new maximum pushes the old highest into second place; a tie with the
                    // highest makes that player second too, so equal top bets produce no refund.
                    if (plr.WageredInLastStreetWithAction > highestPlayer.Value)
                    {
                        secondPlayer = highestPlayer;
                        highestPlayer = new KeyValuePair<string, decimal>(plr.Name, plr.WageredInLastStreetWithAction);

                    }
                    else if (plr.WageredInLastStreetWithAction == highestPlayer.Value)
                        secondPlayer = new KeyValuePair<string, decimal>(plr.Name, plr.WageredInLastStreetWithAction);
                    else if (plr.WageredInLastStreetWithAction > secondPlayer.Value)
                        secondPlayer = new KeyValuePair<string, decimal>(plr.Name, plr.WageredInLastStreetWithAction);
                }

                // E.g. 20 against 12 returns 8 to the bettor, as a Returned line and as winnings
                // and stack.
                if (highestPlayer.Value > secondPlayer.Value)
                {
                    decimal uncalled = highestPlayer.Value - secondPlayer.Value;

                    HandLines.Add(new HandLine(highestPlayer.Key, "Returned", uncalled, String.Empty));

                    Players[highestPlayer.Key].Winnings += uncalled;
                    Players[highestPlayer.Key].FinalStack += uncalled;

                }
            }
        }

        /// <summary>
        /// Returns the cached parser of the most recent hand stored for this tourney, or null when
        /// there is no tourney number or nothing is cached for it.
        /// </summary>
        protected BaseParser PreviousHand()
        {
            if (String.IsNullOrEmpty(HD.TourneyNumber))
                return null;
            if (!PreviousHandByTourney.ContainsKey(HD.TourneyNumber))
                return null;

            return PreviousHandByTourney[HD.TourneyNumber];
        }

        /// <summary>
        /// Overwrites any earlier entry, so the cache holds one hand per tourney number.
        /// </summary>
        protected void StoreTourneyHand()
        {
            if (HD.IsTourney && !String.IsNullOrEmpty(HD.TourneyNumber))
            {
                PreviousHandByTourney[HD.TourneyNumber] = this;
            }
        }

        /// <summary>
        /// True only when every bit of the given state is set.
        /// </summary>
        protected bool HasState(ParsingState state)
        {
            return ((States & (int)state) == (int)state);
        }

        protected void AddState(ParsingState state)
        {
            States |= (int)state;
        }

        /// <summary>
        /// Scans the bits from 0x800 down to 1 and returns the highest one set: States 0x0A gives
        /// 0x8, and no bits set gives 0. Bits above 0x800 are ignored.
        /// </summary>
        protected ParsingState MostSignificantState()
        {
            for (int bit = 0x800; bit > 0; bit = bit >> 1)
            {
                if ((States & bit) == bit)
                    return (ParsingState)bit;
            }
            return (ParsingState)0;
        }

        protected void RemoveState(ParsingState state)
        {
            States &= ~(int)state;
        }

        /// <summary>
        /// Called from ProcessLine; Import then processes the same line once more.
        /// </summary>
        protected void LoopCurrentLine()
        {
            LoopLine = true;
        }

        /// <summary>
        /// Lets a subclass check whether a repeat of the current line is already pending.
        /// </summary>
        protected bool WillLoop()
        {
            return LoopLine;
        }

        #endregion
        /// <summary>
        /// Indexed by the numeric SitesType value in SiteName, so positions must follow that enum;
        /// some positions hold empty strings.
        /// </summary>
        protected static string[] SiteNames =
	    {
		"Party",
        "Full Tilt",
        "Poker Stars",
		"Prima",
		"IPoker",
        "Absolute",
		"Crypto",
		"Bodog",
		"Ultimate Bet" ,
		"On Game",
        "Everest",
        "",
        "Pacific",
        "",
		"Betfair",
        "Dracula",
		"Entraction",
        "Cake Poker",
        "Boss",
        "Merge",
        "PKR",
        "Everleaf",
        "Winamax",
        "Barriere",
        "WPN"
	    };

        /// <summary>
        /// Indexed by the numeric ActionType value in AddAction.
        /// </summary>
        private static string[] ActionNames =
	    {
		"PostedAnte",
		"PostedDead",
		"PostedSB",
		"PostedBB",
        "PostedBlind",
		"Folds",
		"Checks",
		"Calls",
		"Bets",
		"Raises"
	    };

        public int SiteId
        {
            get { return (int)this.cr; }
        }

        public string SiteName
        {
            get { return SiteNames[(int)this.cr]; }
        }

        /// <summary>
        /// Returns SKIP_HAND when the only error is InvalidHand or IncompleteHand, the text Parsing
        /// Error for any other errors, and otherwise the XML document.
        /// </summary>
        public String ToXML()
        {
            if (this.Errors.Count > 0)
            {
                if (this.Errors.Count == 1 && this.Errors[0].Type == ErrorType.InvalidHand)
                    return "SKIP_HAND";
                else if (this.Errors.Count == 1 && this.Errors[0].Type == ErrorType.IncompleteHand)
                    return "SKIP_HAND";
                else
                    return "Parsing Error";
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
            settings.Indent = true;

            // The writer fills the StringBuilder, which is read only after Flush and Close.
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            writer.WriteStartDocument();
            writer.WriteStartElement("HandDetails");
            writer.WriteAttributeString("SiteName", this.SiteName);
            writer.WriteAttributeString("GameNumber", HD.GameNumber);
            writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(HD.ThePokerGame));
            writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(HD.ThePokerGameType));
            writer.WriteAttributeString("BigBlindAmount", HD.BigBlindAmount.ToString());
            writer.WriteAttributeString("SmallBlindAmount", HD.SmallBlindAmount.ToString());
            writer.WriteAttributeString("Ante", HD.Ante.ToString());
            writer.WriteAttributeString("HandDate", HD.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
            writer.WriteAttributeString("TableName", HD.TableName);
            writer.WriteAttributeString("RealMoney", HD.RealMoney.ToString());

            writer.WriteAttributeString("IsTourney", HD.IsTourney.ToString());
            // The written buy-in includes the bounty; the bounty is also written on its own.
            writer.WriteAttributeString("TourneyBuyin", (HD.TourneyBuyin + HD.TourneyBounty).ToString());
            writer.WriteAttributeString("TourneyBounty", HD.TourneyBounty.ToString());
            writer.WriteAttributeString("TourneyEntryFee", HD.TourneyEntryFee.ToString());
            writer.WriteAttributeString("TourneyNumber", HD.TourneyNumber);
            writer.WriteAttributeString("TourneyType", HD.TourneyType);
            writer.WriteAttributeString("TourneyTables", HD.TourneyTables.ToString());
            writer.WriteAttributeString("TourneySize", HD.TourneySize.ToString());
            writer.WriteAttributeString("TourneySpeed", HD.TourneySpeed.ToString());
            writer.WriteAttributeString("TourneyCurrency", CommonFunctions.GetCurrencyString(HD.TourneyCurrency));

            writer.WriteAttributeString("ButtonSeat", HD.ButtonSeat.ToString());
            writer.WriteAttributeString("MaxSeats", HD.MaxTableSeats.ToString());
            writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(HD.Currency));
            writer.WriteAttributeString("IsRunItTwice", HD.isRunItTwice.ToString());
            writer.WriteStartElement("DetailLines");
            foreach (HandLine HL in HandLines)
            {
                writer.WriteStartElement("DetailLine");

                // Seat lines carry the seat number in Amount and the stack text in Cards, so they
                // are written with their own attribute names.
                if (HL.Action == "Seat")
                {
                    writer.WriteAttributeString("PlayerName", HL.PlayerName);
                    writer.WriteAttributeString("Action", "Seat");
                    writer.WriteAttributeString("SeatNumber", HL.Amount.ToString());
                    writer.WriteAttributeString("StackSize", HL.Cards);
                }
                else
                {
                    // Other lines omit empty names, actions and cards, and omit an amount of zero.
                    if (!String.IsNullOrEmpty(HL.PlayerName))
                        writer.WriteAttributeString("PlayerName", HL.PlayerName);
                    if (!String.IsNullOrEmpty(HL.Action))
                        writer.WriteAttributeString("Action", HL.Action);
                    if (HL.Amount != 0)
                        writer.WriteAttributeString("Amount", HL.Amount.ToString());
                    if (!String.IsNullOrEmpty(HL.Cards))
                        writer.WriteAttributeString("Cards", HL.Cards);
                }

                writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteEndDocument();

            writer.Flush();
            writer.Close();


            return sb.ToString();
        }
    }
}
