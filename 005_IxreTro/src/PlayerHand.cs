/*
 * Holds one player's record within a single poker hand: money and stack figures, seat and
 * position, per-street action strings and amounts, preflop and continuation-bet flags, tournament
 * results, and statistics derived from all of these. Most members are plain get/set wrappers over
 * private fields that outside code fills in. The derived getters also read the owning Hand
 * assigned through ThePlayedHand, for blinds, antes, pot sizes, board cards and the other players,
 * so that reference must be set before the BB, M, stack-to-pot, flop-type or hand-value getters
 * are read. The stack-to-pot getters also walk the other PlayerHand entries of the same Hand to
 * find the deepest opposing stack. Several derived getters catch any exception and return 0 or -1
 * instead of throwing.
 */
using System.Data;
using System;
using System.Collections.Generic;
using System.Text;

namespace IxreTro
{
    /// <summary>
    /// A mutable record whose setters store values as given, with no checks. Derived getters are
    /// computed again on every read, so their results follow any later change to the fields or to
    /// the owning Hand.
    /// </summary>
    public class PlayerHand
    {
        /// <summary>
        /// Link to the owning hand. Starts as a new empty Hand rather than null, so getters that
        /// read through it have an object to query before the caller assigns the real one.
        /// </summary>
        private Hand thePlayedHand = new Hand();
        private string playerName = "";
        private int player_ID = 0;
        private decimal calculatedRake = 0M;
        private int seatNumber = 0;
        private bool lastToActOnFlop = false;
        private bool lastToActOnTurn = false;
        private bool lastToActOnRiver = false;
        /// <summary>
        /// Per-street relative positions start at -1 until set, while relativePosition below starts
        /// at 0.
        /// </summary>
        private int flopRelativePosition = -1;
        private int turnRelativePosition = -1;
        private int riverRelativePosition = -1;
        private int relativePosition = 0;
        /// <summary>
        /// Starts at -1 until a caller sets it.
        /// </summary>
        private int offTheButton = -1;
        private SeatPositionType seatPosition;
        private DateTime gameDate;
        /// <summary>
        /// stackSize is the figure StreetWentAllIn compares the wagered amount against, and the
        /// base the stack-to-pot getters subtract blinds, bets and calls from. StackSizeInBBs and
        /// StackSizeInM also divide it.
        /// </summary>
        private decimal stackSize = 0M;
        /// <summary>
        /// Within this class only EffectiveStackSizeInBBs reads this value; the stack-to-pot
        /// getters work out their own effective stack instead.
        /// </summary>
        private decimal effectiveStackSize = 0M;
        /// <summary>
        /// Starts as an empty Cards object; every hand-value getter returns -1 while its CardCount
        /// is 0.
        /// </summary>
        private Cards dealtCards = new Cards();
        private int totalPreflopBets = 0;
        private int totalPreflopCalls = 0;
        private int totalFlopBets = 0;
        private int totalFlopCalls = 0;
        private int totalTurnBets = 0;
        private int totalTurnCalls = 0;
        private int totalRiverBets = 0;
        private int totalRiverCalls = 0;
        private bool isHero = false;
        /// <summary>
        /// Maps a player name to a decimal amount. VsPlayerXML serializes it, one element per
        /// entry.
        /// </summary>
        private Dictionary<string, decimal> vsPlayer = new Dictionary<string, decimal>();
        private decimal amountWagered = 0M;
        private decimal amountWon = 0M;
        private decimal icmDollarsWon = 0M;
        private decimal sklanskyDollarsWon = 0M;
        /// <summary>
        /// Starts at -1.0 until a value is stored.
        /// </summary>
        private double allinEV = -1.0;
        private double flopEquityAgainstRandom = 0.0;
        private double turnEquityAgainstRandom = 0.0;
        private double riverEquityAgainstRandom = 0.0;
        private bool vPIP = false;
        private bool pFR = false;
        private bool playedHand = false;
        /// <summary>
        /// streetUnopened and the other four-slot arrays below hold one entry per street and start
        /// as all false or all zero.
        /// </summary>
        private bool[] streetUnopened = new bool[4];
        private bool sawFlop = false;
        private bool sawTurn = false;
        private bool sawRiver = false;
        private bool sawShowdown = false;
        private decimal liveBlindAmountPosted = 0M;
        private decimal deadBlindAmountPosted = 0M;
        private bool[] wasCheckRaised = new bool[4];
        private bool[] wasDonkBet = new bool[4];
        private bool[] wasFacingBetAndRaise = new bool[4];
        private bool[] wasFacingBetAndCall = new bool[4];
        private bool[] didDonkBet = new bool[4];
        /// <summary>
        /// facingBetSize, facingRaiseSize and raiseSize as percentages of the pot: one double per
        /// street, stored as given with no scaling in this class.
        /// </summary>
        private double[] facingBetSizeAsPercentageOfPot = new double[4];
        private double[] facingRaiseSizeAsPercentageOfPot = new double[4];
        private double[] raiseSizeAsPercentageOfPot = new double[4];
        /// <summary>
        /// Per-street lists of amounts measured in big blinds: pot sizes, the bet or raise the
        /// player faced, and the player's own action amounts. All start empty and are only stored
        /// and returned here.
        /// </summary>
        private List<double> preflopPotSizesPerActionInBBs = new List<double>();
        private List<double> preflopBetOrRaisedFacingPlayerPerActionInBBs = new List<double>();
        private List<double> preflopPlayerActionAmountInBBs = new List<double>();
        private List<double> flopPotSizesPerActionInBBs = new List<double>();
        private List<double> flopBetOrRaisedFacingPlayerPerActionInBBs = new List<double>();
        private List<double> flopPlayerActionAmountInBBs = new List<double>();
        private List<double> turnPotSizesPerActionInBBs = new List<double>();
        private List<double> turnBetOrRaisedFacingPlayerPerActionInBBs = new List<double>();
        private List<double> turnPlayerActionAmountInBBs = new List<double>();
        private List<double> riverPotSizesPerActionInBBs = new List<double>();
        private List<double> riverBetOrRaisedFacingPlayerPerActionInBBs = new List<double>();
        private List<double> riverPlayerActionAmountInBBs = new List<double>();
        /// <summary>
        /// Action string per street, index 0 preflop through 3 river. Slots stay null until set;
        /// the street action getters turn null into four spaces. Code in this class tests these
        /// strings for the letters C, R, X and F.
        /// </summary>
        private string[] streetActions = new string[4];
        private double[] betSizeAsPercentageOfPot = new double[4];
        /// <summary>
        /// Stored for callers; no getter in this class reads it.
        /// </summary>
        private bool checkedThisRound = false;
        private bool didFold = false;
        /// <summary>
        /// Amount the player bet and called on each street, index 0 preflop. The stack-to-pot
        /// getters subtract the earlier streets' entries from the starting stack.
        /// </summary>
        private decimal[] betAmount = new decimal[4];
        private decimal[] callAmount = new decimal[4];
        /// <summary>
        /// Stored and returned only; no calculation in this class uses it.
        /// </summary>
        private decimal returnedAmount = 0M;
        /// <summary>
        /// Continuation-bet opportunity flags per street, set by outside code. No getter here
        /// derives them.
        /// </summary>
        private bool flopContinuationBetPossible = false;
        private bool turnContinuationBetPossible = false;
        private bool riverContinuationBetPossible = false;
        /// <summary>
        /// The six flags for a possible continuation bet that the opponent checked instead, split
        /// by street and by whether that opponent was in or out of position.
        /// </summary>
        private bool couldHaveFacedFlopContinuationBetButOpponentCheckedInPosition = false;
        private bool couldHaveFacedTurnContinuationBetButOpponentCheckedInPosition = false;
        private bool couldHaveFacedRiverContinuationBetButOpponentCheckedInPosition = false;
        private bool couldHaveFacedFlopContinuationBetButOpponentCheckedOutOfPosition = false;
        private bool couldHaveFacedTurnContinuationBetButOpponentCheckedOutOfPosition = false;
        private bool couldHaveFacedRiverContinuationBetButOpponentCheckedOutOfPosition = false;
        /// <summary>
        /// Continuation-bet outcome flags for making, facing, folding to, calling and raising a
        /// continuation bet on each street. All are plain stored flags.
        /// </summary>
        private bool flopContinuationBetMade = false;
        private bool turnContinuationBetMade = false;
        private bool riverContinuationBetMade = false;
        private bool facingFlopContinuationBet = false;
        private bool facingTurnContinuationBet = false;
        private bool foldedToFlopContinuationBet = false;
        private bool foldedToTurnContinuationBet = false;
        private bool calledFlopContinuationBet = false;
        private bool calledTurnContinuationBet = false;
        private bool raisedFlopContinuationBet = false;
        private bool raisedTurnContinuationBet = false;
        private bool facingRiverContinuationBet = false;
        private bool foldedToRiverContinuationBet = false;
        private bool calledRiverContinuationBet = false;
        private bool raisedRiverContinuationBet = false;
        /// <summary>
        /// Blind-steal flags for each blind: attempted, defended and re-raised.
        /// </summary>
        private bool smallBlindStealAttempted = false;
        private bool smallBlindStealDefended = false;
        private bool smallBlindStealReRaised = false;
        private bool bigBlindStealAttempted = false;
        private bool bigBlindStealDefended = false;
        private bool bigBlindStealReRaised = false;
        /// <summary>
        /// Preflop situation code. PreFlopActionStatusName maps 0 to 5; -1 means not yet set.
        /// FlopType_ID and the Could and Did preflop getters branch on it.
        /// </summary>
        private int preFlopActionStatus = -1;
        /// <summary>
        /// Player's first preflop action code, 0 Fold to 3 Raise per PreFlopFirstActionName. -1
        /// marks it unset; the setter writes only while it is still -1.
        /// </summary>
        private int preFlopFirstAction = -1;
        private bool limpPreflop = false; //Attempted Limp
        private bool limpReraised = false;
        private bool twoPreflopRaises = false;
        /// <summary>
        /// Three-bet and four-bet flags. Of these, FlopType_ID reads only raisedThreeBetPreflop;
        /// the rest are stored and returned.
        /// </summary>
        private bool threeBetPreflop = false;
        private bool facedThreeBetPreflop = false;
        private bool foldedToThreeBetPreflop = false;
        private bool foldedToFourBetPreflop = false;
        private bool calledThreeBetPreflop = false;
        private bool raisedThreeBetPreflop = false;
        private bool facedFourBetPreflop = false;
        private bool calledFourBetPreflop = false;
        private bool raisedFourBetPreflop = false;


        /// <summary>
        /// Tournament results worked out by this program, kept apart from the stated values below
        /// so both can be compared.
        /// </summary>
        private int calculatedTourneyFinishPosition = 0;
        private bool calculatedTourneyOverForPlayer = false;
        private decimal calculatedTourneyWinnings = 0M;


        /// <summary>
        /// Tournament details given by the source data. Start and end default to DateTime.MinValue,
        /// finish position to -1, and whether the tournament is over to null, which means not
        /// stated.
        /// </summary>
        private DateTime statedTourneyStart = DateTime.MinValue;
        private DateTime statedTourneyEnd = DateTime.MinValue;
        private int statedTourneyFinishPosition = -1;
        private bool? statedTourneyOverForPlayer = null;
        private decimal statedTourneyRebuys = 0M;
        private decimal statedTourneyICMWinnings = 0M;
        private decimal statedTourneyWinnings = 0M;

        /// <summary>
        /// Builds a record from a data row. Only the PlayedHand column is read in every case; the
        /// VPIP, PFR, wagered and won columns are read only when PlayedHand converts to true. A row
        /// missing a required column makes the DataRow indexer throw ArgumentException.
        /// </summary>
        public PlayerHand(DataRow PlayerHandDataRow)
        {
            // When the hand was not played, every field keeps its default, so VPIP, PFR and the
            // money totals stay false and zero.
            if (Convert.ToBoolean(PlayerHandDataRow["PlayedHand"]))
            {
                this.playedHand = true;
                this.vPIP = Convert.ToBoolean(PlayerHandDataRow["DidVPIP"]);
                this.pFR = Convert.ToBoolean(PlayerHandDataRow["DidPFR"]);
                this.amountWagered = Convert.ToDecimal(PlayerHandDataRow["TotalAmountWagered"]);
                this.amountWon = Convert.ToDecimal(PlayerHandDataRow["TotalAmountWon"]);
            }
        }

        /// <summary>
        /// Leaves every field at its default; callers fill the record through the setters.
        /// </summary>
        public PlayerHand()
        {
        }

        /// <summary>
        /// Must be assigned before any getter that reads the owning hand, such as the BB
        /// conversions, stack-to-pot ratios, FlopType_ID or the hand-value getters, for its results
        /// to reflect the real hand.
        /// </summary>
        public Hand ThePlayedHand
        {
            set { thePlayedHand = (Hand)value; }
            get { return (Hand)thePlayedHand; }
        }

        public decimal CalculatedRake
        {
            set { calculatedRake = (decimal)value; }
            get { return (decimal)calculatedRake; }
        }

        /// <summary>
        /// Stored flags; this class never derives them from the action strings.
        /// </summary>
        public bool CouldHaveFacedFlopContinuationBetButOpponentCheckedInPosition
        {
            set { couldHaveFacedFlopContinuationBetButOpponentCheckedInPosition = (bool)value; }
            get { return (bool)couldHaveFacedFlopContinuationBetButOpponentCheckedInPosition; }
        }

        public bool CouldHaveFacedTurnContinuationBetButOpponentCheckedInPosition
        {
            set { couldHaveFacedTurnContinuationBetButOpponentCheckedInPosition = (bool)value; }
            get { return (bool)couldHaveFacedTurnContinuationBetButOpponentCheckedInPosition; }
        }

        public bool CouldHaveFacedRiverContinuationBetButOpponentCheckedInPosition
        {
            set { couldHaveFacedRiverContinuationBetButOpponentCheckedInPosition = (bool)value; }
            get { return (bool)couldHaveFacedRiverContinuationBetButOpponentCheckedInPosition; }
        }

        public bool CouldHaveFacedFlopContinuationBetButOpponentCheckedOutOfPosition
        {
            set { couldHaveFacedFlopContinuationBetButOpponentCheckedOutOfPosition = (bool)value; }
            get { return (bool)couldHaveFacedFlopContinuationBetButOpponentCheckedOutOfPosition; }
        }

        public bool CouldHaveFacedTurnContinuationBetButOpponentCheckedOutOfPosition
        {
            set { couldHaveFacedTurnContinuationBetButOpponentCheckedOutOfPosition = (bool)value; }
            get { return (bool)couldHaveFacedTurnContinuationBetButOpponentCheckedOutOfPosition; }
        }

        public bool CouldHaveFacedRiverContinuationBetButOpponentCheckedOutOfPosition
        {
            set { couldHaveFacedRiverContinuationBetButOpponentCheckedOutOfPosition = (bool)value; }
            get { return (bool)couldHaveFacedRiverContinuationBetButOpponentCheckedOutOfPosition; }
        }

        /// <summary>
        /// Values this program calculates. StatedTourney properties hold the source's own figures
        /// for the same outcomes.
        /// </summary>
        public int CalculatedTourneyFinishPosition
        {
            set { calculatedTourneyFinishPosition = (int)value; }
            get { return (int)calculatedTourneyFinishPosition; }
        }

        public bool CalculatedTourneyOverForPlayer
        {
            set { calculatedTourneyOverForPlayer = (bool)value; }
            get { return (bool)calculatedTourneyOverForPlayer; }
        }

        public decimal CalculatedTourneyWinnings
        {
            set { calculatedTourneyWinnings = (decimal)value; }
            get { return (decimal)calculatedTourneyWinnings; }
        }

        public DateTime StatedTourneyStart
        {
            set { statedTourneyStart = (DateTime)value; }
            get { return (DateTime)statedTourneyStart; }
        }

        public DateTime StatedTourneyEnd
        {
            set { statedTourneyEnd = (DateTime)value; }
            get { return (DateTime)statedTourneyEnd; }
        }

        public int StatedTourneyFinishPosition
        {
            set { statedTourneyFinishPosition = (int)value; }
            get { return (int)statedTourneyFinishPosition; }
        }

        /// <summary>
        /// Nullable so that null can mean the source did not say whether the tournament ended for
        /// this player.
        /// </summary>
        public bool? StatedTourneyOverForPlayer
        {
            set { statedTourneyOverForPlayer = (bool?)value; }
            get { return (bool?)statedTourneyOverForPlayer; }
        }

        public decimal StatedTourneyRebuys
        {
            set { statedTourneyRebuys = (decimal)value; }
            get { return (decimal)statedTourneyRebuys; }
        }

        public decimal StatedTourneyICMWinnings
        {
            set { statedTourneyICMWinnings = (decimal)value; }
            get { return (decimal)statedTourneyICMWinnings; }
        }

        public decimal StatedTourneyWinnings
        {
            set { statedTourneyWinnings = (decimal)value; }
            get { return (decimal)statedTourneyWinnings; }
        }

        /// <summary>
        /// The stack-to-pot getters compare this name to find the player's own entry among the
        /// hand's players. Every entry with the same name is skipped as if it were this player.
        /// </summary>
        public string PlayerName
        {
            set { playerName = (string)value; }
            get { return (string)playerName; }
        }

        public int Player_ID
        {
            set { player_ID = (int)value; }
            get { return (int)player_ID; }
        }

        public int SeatNumber
        {
            set { seatNumber = (int)value; }
            get { return (int)seatNumber; }
        }

        /// <summary>
        /// Relative positions stay -1 unless set.
        /// </summary>
        public int FlopRelativePosition
        {
            set { flopRelativePosition = (int)value; }
            get { return (int)flopRelativePosition; }
        }

        public int TurnRelativePosition
        {
            set { turnRelativePosition = (int)value; }
            get { return (int)turnRelativePosition; }
        }

        public int RiverRelativePosition
        {
            set { riverRelativePosition = (int)value; }
            get { return (int)riverRelativePosition; }
        }

        public int RelativePosition
        {
            set { relativePosition = (int)value; }
            get { return (int)relativePosition; }
        }

        /// <summary>
        /// Stored flags per street; nothing in this class computes them.
        /// </summary>
        public bool LastToActOnFlop
        {
            set { lastToActOnFlop = (bool)value; }
            get { return (bool)lastToActOnFlop; }
        }

        public bool LastToActOnTurn
        {
            set { lastToActOnTurn = (bool)value; }
            get { return (bool)lastToActOnTurn; }
        }

        public bool LastToActOnRiver
        {
            set { lastToActOnRiver = (bool)value; }
            get { return (bool)lastToActOnRiver; }
        }

        /// <summary>
        /// Starts at -1 and is only stored and returned here.
        /// </summary>
        public int OffTheButton
        {
            set { offTheButton = (int)value; }
            get { return (int)offTheButton; }
        }

        public SeatPositionType SeatPosition
        {
            set { seatPosition = (SeatPositionType)value; }
            get { return (SeatPositionType)seatPosition; }
        }

        public DateTime GameDate
        {
            set { gameDate = (DateTime)value; }
            get { return (DateTime)gameDate; }
        }

        /// <summary>
        /// Raw chips or money at the start of the hand. The BB and M getters divide it, and the
        /// stack-to-pot getters reduce it by what the player has already put in.
        /// </summary>
        public decimal StackSize
        {
            set { stackSize = (decimal)value; }
            get { return (decimal)stackSize; }
        }

        public decimal EffectiveStackSize
        {
            set { effectiveStackSize = (decimal)value; }
            get { return (decimal)effectiveStackSize; }
        }


        /// <summary>
        /// Effective stack divided by the big blind, or 0 when the big blind is zero or negative.
        /// Example: 150 effective with a 2 big blind gives 75.
        /// </summary>
        public decimal EffectiveStackSizeInBBs
        {
            get
            {
                if (thePlayedHand.BigBlindAmount > 0M)
                    return effectiveStackSize / thePlayedHand.BigBlindAmount;
                else
                    return 0M;
            }
        }

        /// <summary>
        /// Stack divided by the cost of one orbit: ante times number of players, plus big blind,
        /// plus small blind. Example: ante 10 with 9 players gives 90, plus 100 and 50 makes 240,
        /// so a 4800 stack is M 20.
        /// </summary>
        public decimal StackSizeInM
        {
            get
            {
                // Guards the division; a zero orbit cost returns 0 rather than dividing by zero.
                if (this.thePlayedHand.AnteAmount * (decimal)this.thePlayedHand.NumberOfPlayers + this.thePlayedHand.BigBlindAmount + this.thePlayedHand.SmallBlindAmount > 0M)
                    return this.stackSize / (this.thePlayedHand.AnteAmount * (decimal)this.thePlayedHand.NumberOfPlayers + this.thePlayedHand.BigBlindAmount + this.thePlayedHand.SmallBlindAmount);
                else
                    return 0M;
            }
        }

        /// <summary>
        /// Stack divided by the big blind, with the same zero guard as EffectiveStackSizeInBBs.
        /// Example: 300 with a 2 big blind gives 150.
        /// </summary>
        public decimal StackSizeInBBs
        {
            get
            {
                if (thePlayedHand.BigBlindAmount > 0M)
                    return stackSize / thePlayedHand.BigBlindAmount;
                else
                    return 0M;
            }
        }

        public Cards DealtCards
        {
            set { dealtCards = (Cards)value; }
            get { return (Cards)dealtCards; }
        }

        /// <summary>
        /// Street on which the player went all in, read only for players who reached showdown. It
        /// finds the first street whose trimmed action string is empty: 1 for flop, 2 for turn, 3
        /// for river.
        /// </summary>
        public int StreetWentAllIn
        {
            get
            {
                // A player who did not reach showdown gets 0 without the action strings being
                // looked at.
                if (!sawShowdown)
                    return 0;
                else if (this.FlopAction.Trim() == "")
                    return 1;
                else if (this.TurnAction.Trim() == "")
                    return 2;
                else if (this.RiverAction.Trim() == "")
                    return 3;
                else if (this.RiverAction.Trim() != "" && Math.Round(AmountWagered, 2) >= Math.Round(this.StackSize, 2))
                    return 4;
                // Reached by a showdown player who acted on every street without wagering the full
                // stack.
                return 0;
            }
        }

        /// <summary>
        /// Bet and call counts per street, stored as given and not derived here.
        /// </summary>
        public int TotalPreflopBets
        {
            set { totalPreflopBets = (int)value; }
            get { return (int)totalPreflopBets; }
        }

        public int TotalPreflopCalls
        {
            set { totalPreflopCalls = (int)value; }
            get { return (int)totalPreflopCalls; }
        }

        public int TotalFlopBets
        {
            set { totalFlopBets = (int)value; }
            get { return (int)totalFlopBets; }
        }

        public int TotalFlopCalls
        {
            set { totalFlopCalls = (int)value; }
            get { return (int)totalFlopCalls; }
        }

        public int TotalTurnBets
        {
            set { totalTurnBets = (int)value; }
            get { return (int)totalTurnBets; }
        }

        public int TotalTurnCalls
        {
            set { totalTurnCalls = (int)value; }
            get { return (int)totalTurnCalls; }
        }

        public int TotalRiverBets
        {
            set { totalRiverBets = (int)value; }
            get { return (int)totalRiverBets; }
        }

        public int TotalRiverCalls
        {
            set { totalRiverCalls = (int)value; }
            get { return (int)totalRiverCalls; }
        }

        /// <summary>
        /// Stored flag; no logic in this class branches on it.
        /// </summary>
        public bool IsHero
        {
            set { isHero = (bool)value; }
            get { return (bool)isHero; }
        }

        /// <summary>
        /// The setter replaces the dictionary reference itself. The getter returns the live
        /// dictionary, so callers can add entries that VsPlayerXML will include.
        /// </summary>
        public Dictionary<string, decimal> VsPlayer
        {
            set { vsPlayer = (Dictionary<string, decimal>)value; }
            get { return (Dictionary<string, decimal>)vsPlayer; }
        }

        /// <summary>
        /// Serializes vsPlayer as a Players element holding one self-closing Player element per
        /// entry, with Name and Amount attributes. An empty dictionary gives
        /// "&lt;Players&gt;&lt;/Players&gt;". Entries appear in the dictionary's enumeration order.
        /// </summary>
        public string VsPlayerXML
        {
            get
            {
                StringBuilder myBuilder = new StringBuilder();
                myBuilder.Append("<Players>");
                foreach (KeyValuePair<string, decimal> myPair in this.vsPlayer)
                {
                    // SecurityElement.Escape replaces the XML special characters in the name so
                    // the attribute stays well formed. The amount is formatted with exactly two
                    // decimals, using the current culture's decimal separator.
                    myBuilder.Append("<Player Name=\"" + System.Security.SecurityElement.Escape(myPair.Key) + "\" Amount=\"" + myPair.Value.ToString("0.00") + "\"/>");
                }
                myBuilder.Append("</Players>");
                return myBuilder.ToString();
            }
        }

        /// <summary>
        /// Winnings minus the amount wagered. Example: won 30 after wagering 10 gives 20; losing a
        /// 10 wager gives -10.
        /// </summary>
        public decimal NetAmountWon
        {
            get
            {
                return amountWon - amountWagered;
            }
        }

        /// <summary>
        /// Net result measured in big blinds. Example: -6 with a 2 big blind gives -3.
        /// </summary>
        public decimal NetBBAmountWon
        {
            get
            {
                // A zero big blind makes decimal division throw DivideByZeroException, and a
                // missing Hand throws too; the catch turns any such failure into 0.
                try
                {
                    return (amountWon - amountWagered) / thePlayedHand.BigBlindAmount;
                }
                catch { return 0M; }
            }
        }


        public decimal AmountWagered
        {
            set { amountWagered = (decimal)value; }
            get { return (decimal)amountWagered; }
        }

        public decimal AmountWon
        {
            set { amountWon = (decimal)value; }
            get { return (decimal)amountWon; }
        }

        public decimal IcmDollarsWon
        {
            set { icmDollarsWon = (decimal)value; }
            get { return (decimal)icmDollarsWon; }
        }

        public decimal SklanskyDollarsWon
        {
            set { sklanskyDollarsWon = (decimal)value; }
            get { return (decimal)sklanskyDollarsWon; }
        }

        /// <summary>
        /// Returns -1.0 until a value is stored, because of the field's default.
        /// </summary>
        public double AllInEv
        {
            set { allinEV = (double)value; }
            get { return (double)allinEV; }
        }

        /// <summary>
        /// Equity values per street, stored as given; nothing in this class computes them.
        /// </summary>
        public double FlopEquityAgainstRandom
        {
            set { flopEquityAgainstRandom = (double)value; }
            get { return (double)flopEquityAgainstRandom; }
        }

        public double TurnEquityAgainstRandom
        {
            set { turnEquityAgainstRandom = (double)value; }
            get { return (double)turnEquityAgainstRandom; }
        }

        public double RiverEquityAgainstRandom
        {
            set { riverEquityAgainstRandom = (double)value; }
            get { return (double)riverEquityAgainstRandom; }
        }

        /// <summary>
        /// Filled either by the DataRow constructor or by these setters.
        /// </summary>
        public bool VPIP
        {
            set { vPIP = (bool)value; }
            get { return (bool)vPIP; }
        }

        public bool PFR
        {
            set { pFR = (bool)value; }
            get { return (bool)pFR; }
        }

        public bool PlayedHand
        {
            set { playedHand = (bool)value; }
            get { return (bool)playedHand; }
        }

        /// <summary>
        /// Array properties like this one store and return the array reference itself, so callers
        /// may set single street entries in place through the getter.
        /// </summary>
        public bool[] StreetUnopened
        {
            set { streetUnopened = (bool[])value; }
            get { return (bool[])streetUnopened; }
        }

        /// <summary>
        /// The four Saw flags are independent stored values. MaxStreetSeen and the hand-value
        /// getters read them, and the constructors never set them.
        /// </summary>
        public bool SawFlop
        {
            set { sawFlop = (bool)value; }
            get { return (bool)sawFlop; }
        }

        public bool SawTurn
        {
            set { sawTurn = (bool)value; }
            get { return (bool)sawTurn; }
        }

        public bool SawRiver
        {
            set { sawRiver = (bool)value; }
            get { return (bool)sawRiver; }
        }

        public bool SawShowdown
        {
            set { sawShowdown = (bool)value; }
            get { return (bool)sawShowdown; }
        }

        /// <summary>
        /// Highest street reached, 0 preflop to 4 showdown. The checks run from showdown downward,
        /// so the highest true flag wins even when a lower flag is false. Example: SawShowdown true
        /// with SawRiver false still returns 4.
        /// </summary>
        public int MaxStreetSeen
        {
            get
            {
                if (this.SawShowdown)
                    return 4;
                if (this.SawRiver)
                    return 3;
                if (this.SawTurn)
                    return 2;
                if (this.SawFlop)
                    return 1;
                return 0;
            }
        }

        public decimal LiveBlindAmountPosted
        {
            set { liveBlindAmountPosted = (decimal)value; }
            get { return (decimal)liveBlindAmountPosted; }
        }

        public decimal DeadBlindAmountPosted
        {
            set { deadBlindAmountPosted = (decimal)value; }
            get { return (decimal)deadBlindAmountPosted; }
        }

        /// <summary>
        /// Sum of live and dead blinds. The stack-to-pot getters subtract it along with preflop
        /// bets and calls to find the stack left at the flop.
        /// </summary>
        public decimal BlindAmountPosted
        {
            get { return liveBlindAmountPosted + deadBlindAmountPosted; }
        }

        /// <summary>
        /// Per-street flags for checks and donk bets. The getter hands back the stored array, so
        /// writes through it change this record.
        /// </summary>
        public bool[] WasCheckRaised
        {
            set { wasCheckRaised = (bool[])value; }
            get { return (bool[])wasCheckRaised; }
        }

        public bool[] WasDonkBet
        {
            set { wasDonkBet = (bool[])value; }
            get { return (bool[])wasDonkBet; }
        }

        public bool[] WasFacingBetAndRaise
        {
            set { wasFacingBetAndRaise = (bool[])value; }
            get { return (bool[])wasFacingBetAndRaise; }
        }

        public bool[] WasFacingBetAndCall
        {
            set { wasFacingBetAndCall = (bool[])value; }
            get { return (bool[])wasFacingBetAndCall; }
        }

        public bool[] DidDonkBet
        {
            set { didDonkBet = (bool[])value; }
            get { return (bool[])didDonkBet; }
        }

        /// <summary>
        /// Pot-percentage arrays per street, read and written through the same array reference.
        /// </summary>
        public double[] FacingBetSizeAsPercentageOfPot
        {
            set { facingBetSizeAsPercentageOfPot = (double[])value; }
            get { return (double[])facingBetSizeAsPercentageOfPot; }
        }

        public double[] FacingRaiseSizeAsPercentageOfPot
        {
            set { facingRaiseSizeAsPercentageOfPot = (double[])value; }
            get { return (double[])facingRaiseSizeAsPercentageOfPot; }
        }

        public double[] RaiseSizeAsPercentageOfPot
        {
            set { raiseSizeAsPercentageOfPot = (double[])value; }
            get { return (double[])raiseSizeAsPercentageOfPot; }
        }

        /// <summary>
        /// List properties: the setter replaces the list and the getter returns the live list for
        /// callers to append to.
        /// </summary>
        public List<double> PreflopPotSizesPerActionInBBs
        {
            set { preflopPotSizesPerActionInBBs = (List<double>)value; }
            get { return (List<double>)preflopPotSizesPerActionInBBs; }
        }

        public List<double> PreflopBetOrRaisedFacingPlayerPerActionInBBs
        {
            set { preflopBetOrRaisedFacingPlayerPerActionInBBs = (List<double>)value; }
            get { return (List<double>)preflopBetOrRaisedFacingPlayerPerActionInBBs; }
        }

        public List<double> PreflopPlayerActionAmountInBBs
        {
            set { preflopPlayerActionAmountInBBs = (List<double>)value; }
            get { return (List<double>)preflopPlayerActionAmountInBBs; }
        }

        public List<double> FlopPotSizesPerActionInBBs
        {
            set { flopPotSizesPerActionInBBs = (List<double>)value; }
            get { return (List<double>)flopPotSizesPerActionInBBs; }
        }

        public List<double> FlopBetOrRaisedFacingPlayerPerActionInBBs
        {
            set { flopBetOrRaisedFacingPlayerPerActionInBBs = (List<double>)value; }
            get { return (List<double>)flopBetOrRaisedFacingPlayerPerActionInBBs; }
        }

        public List<double> FlopPlayerActionAmountInBBs
        {
            set { flopPlayerActionAmountInBBs = (List<double>)value; }
            get { return (List<double>)flopPlayerActionAmountInBBs; }
        }

        public List<double> TurnPotSizesPerActionInBBs
        {
            set { turnPotSizesPerActionInBBs = (List<double>)value; }
            get { return (List<double>)turnPotSizesPerActionInBBs; }
        }

        public List<double> TurnBetOrRaisedFacingPlayerPerActionInBBs
        {
            set { turnBetOrRaisedFacingPlayerPerActionInBBs = (List<double>)value; }
            get { return (List<double>)turnBetOrRaisedFacingPlayerPerActionInBBs; }
        }

        public List<double> TurnPlayerActionAmountInBBs
        {
            set { turnPlayerActionAmountInBBs = (List<double>)value; }
            get { return (List<double>)turnPlayerActionAmountInBBs; }
        }

        public List<double> RiverPotSizesPerActionInBBs
        {
            set { riverPotSizesPerActionInBBs = (List<double>)value; }
            get { return (List<double>)riverPotSizesPerActionInBBs; }
        }

        public List<double> RiverBetOrRaisedFacingPlayerPerActionInBBs
        {
            set { riverBetOrRaisedFacingPlayerPerActionInBBs = (List<double>)value; }
            get { return (List<double>)riverBetOrRaisedFacingPlayerPerActionInBBs; }
        }

        public List<double> RiverPlayerActionAmountInBBs
        {
            set { riverPlayerActionAmountInBBs = (List<double>)value; }
            get { return (List<double>)riverPlayerActionAmountInBBs; }
        }

        /// <summary>
        /// The setter replaces the whole array. It should hold four slots, because the street
        /// action getters index 0 to 3 directly.
        /// </summary>
        public string[] StreetActions
        {
            set { streetActions = (string[])value; }
            get { return (string[])streetActions; }
        }

        /// <summary>
        /// Null becomes four spaces, so callers can call Trim, Contains or StartsWith, or index
        /// position 0, without checking for null. A blank result means the street was not recorded.
        /// </summary>
        public string PreflopAction
        {
            get
            {
                if (streetActions[0] == null) return "    ";
                else return streetActions[0];
            }
        }

        /// <summary>
        /// Flop, turn and river action getters follow the same null-to-four-spaces rule on slots 1,
        /// 2 and 3.
        /// </summary>
        public string FlopAction
        {
            get
            {
                if (streetActions[1] == null) return "    ";
                else return streetActions[1];
            }
        }

        public string TurnAction
        {
            get
            {
                if (streetActions[2] == null) return "    ";
                else return streetActions[2];
            }
        }

        public string RiverAction
        {
            get
            {
                if (streetActions[3] == null) return "    ";
                else return streetActions[3];
            }
        }

        /// <summary>
        /// Sorts the pot into a flop type code from the preflop status, the first-action code and
        /// the preflop action string. The rules run in a fixed order and the first match wins, so
        /// reordering them changes results. -1 means the player did not see the flop.
        /// </summary>
        public int FlopType_ID
        {
            get
            {
                if (!this.SawFlop)
                    return -1;
                else
                {
                    #region "FlopType calculation"
                    // A hand with no recorded first preflop raiser is type 0 before any of the
                    // player's own actions are looked at.
                    if (thePlayedHand.PositionOfFirstRaiserPreflop == -1)
                        return 0; //0 SRP unraised pot
                    // With status 5, only the first letter of the player's preflop string is
                    // checked. An unset action is four spaces, so its first character matches
                    // neither C nor R.
                    if (preFlopActionStatus == 5 && this.PreflopAction[0] == 'C')
                        return 7; //7 SRP vs 2 Raisers, hero called
                    if (preFlopActionStatus == 5 && this.PreflopAction[0] == 'R')
                        return 8; //8 SRP vs 2 Raisers, hero raised
                    // Types 3 and 12 both need the string to start with RC and DidThreeBet to be
                    // false. They split on whether the Hand recorded a first three-bettor.
                    if (this.PreflopAction.StartsWith("RC") && !this.DidThreeBet && thePlayedHand.PositionOfFirstThreeBetPreflop > -1)
                        return 3; //3 Raised pot - last raiser had SB defend cold called in middle, currently not capped
                    if (this.PreflopAction.StartsWith("RC") && !this.DidThreeBet && thePlayedHand.PositionOfFirstThreeBetPreflop == -1)
                        return 12; //12 Raised pot - called raise between blinds, redefended BB in middle, currently not capped
                    // Reached only after the RC cases. Example: status 4, first action 3 and
                    // action "RC" would already have been taken at 817 only when DidThreeBet were
                    // false; here DidThreeBet is true, so it lands on 5.
                    if (this.PreflopAction.EndsWith("C") && this.DidThreeBet)
                        return 5; //5 3-Bet pot - last 3-maker cold called in middle, currently not capped
                    // An exact "R" splits on DidThreeBet: false gives 2 here, true falls through
                    // to 4 at 827.
                    if (this.PreflopAction == "R" && !this.DidThreeBet)
                        return 2; //2 SRP - Raised, no redefends, currently not capped
                    // Because && binds tighter than ||, this reads as (first letter C and status
                    // above 2), or the string contains CC, or it contains XC. Example: "XC" with
                    // any status gives 1.
                    if (this.PreflopAction[0] == 'C' && preFlopActionStatus > 2 || this.PreflopAction.Contains("CC") || this.PreflopAction.Contains("XC"))
                        return 1; //1 SRP - Called, no redefends, currently not capped
                    // Example: status 4, first action 3 and action "R" make DidThreeBet true, skip
                    // 823 and 825, and return 4.
                    if (this.PreflopAction == "R" && this.DidThreeBet)
                        return 4; //4 3Bet pot - Raised, no redefends, currently not capped
                    // Depends on the stored raisedThreeBetPreflop flag, not on the action string
                    // alone.
                    if (this.PreflopAction.EndsWith("R") && raisedThreeBetPreflop)
                        return 6; //6 4Bet pot - Redefended (3-made), currently not capped
                    // Only status 2 or lower qualifies here, meaning unopened or limped pots by
                    // the status names. Statuses above 2 with a leading C were already taken at
                    // 825.
                    if (this.PreflopAction.StartsWith("CR") && preFlopActionStatus <= 2)
                        return 9; //9 2Way SRP - Raised after SB limp, currently not capped
                    // A blank preflop string with a stack no bigger than one big blind gives type
                    // 10; a blank string with a larger stack falls through to 0.
                    if (this.PreflopAction.Trim() == "" && stackSize <= thePlayedHand.BigBlindAmount)
                        return 10; //10 2Way SRP - Limp ALLIN in BB w/ less than 1bb, currently not capped
                    if (this.PreflopAction.StartsWith("RR") && this.PreflopAction.EndsWith("C"))
                        return 11; //11 3-Way SRP - Called BB raising in middle, currently not capped
                    // Both branches return 0, so any string that matches no earlier rule is also
                    // type 0.
                    if (this.PreflopAction == "C" || this.PreflopAction == "X")
                        return 0;//0 SRP unraised pot
                    else
                        return 0;

                    #endregion
                }
            }
        }

        /// <summary>
        /// Stack-to-pot ratio at the start of the flop. It takes the smaller of this player's
        /// remaining stack and the largest remaining stack of any other player who saw the flop,
        /// then divides by the Hand's pot figure at index 0.
        /// </summary>
        public double FlopStackPotRatio
        {
            get
            {
                // Players who did not see the flop get 0 without touching the Hand.
                if (!this.sawFlop)
                    return 0;
                else
                {
                    try
                    {
                        // Stack left at the flop: starting stack minus blinds and preflop bet and
                        // call. Example: 100 minus 1 blind minus 9 called leaves 90.
                        decimal actorEffStack = this.stackSize - this.BlindAmountPosted - this.betAmount[0] - this.callAmount[0];
                        decimal opponentEffStack = 0M;
                        decimal potSizeOnFlop = this.thePlayedHand.PotSizePerStreet[0];
                        // Walks every player in the owning hand and keeps the deepest opposing
                        // stack left at the flop. Example: opponents with 60 and 150 left give
                        // 150.
                        for (int i = 0; i < this.thePlayedHand.Players.PlayerCount; i++)
                        {
                            PlayerHand OpponentPH = this.thePlayedHand.Players[i];
                            // Other players are told apart by name, and only those flagged as
                            // having seen the flop count.
                            if (OpponentPH.PlayerName != this.playerName && OpponentPH.SawFlop)
                            {

                                // Starts from 0 and raises only on a larger value, so opponents
                                // with nothing left never raise it, and with no qualifying
                                // opponent it stays 0.
                                if (OpponentPH.stackSize - OpponentPH.BlindAmountPosted - OpponentPH.betAmount[0] - OpponentPH.callAmount[0] > opponentEffStack)
                                    opponentEffStack = OpponentPH.stackSize - OpponentPH.BlindAmountPosted - OpponentPH.betAmount[0] - OpponentPH.callAmount[0];
                            }
                        }
                        // Effective stack is the smaller of the two. Example: own 90 and deepest
                        // opponent 150 gives 90; over a flop pot of 20 that makes 4.5. With no
                        // qualifying opponent the 0 wins, giving a ratio of 0.
                        if (opponentEffStack < actorEffStack)
                            actorEffStack = opponentEffStack;
                        return Convert.ToDouble(actorEffStack / potSizeOnFlop);
                    }
                    catch
                    {
                        // A zero pot throws DivideByZeroException, and bad array sizes or a
                        // missing Hand also fail; all of these end up as 0.0.
                        return 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Same method as the flop ratio one street later: the turn check uses SawTurn, and the pot
        /// comes from index 1 of the Hand's per-street pot sizes.
        /// </summary>
        public double TurnStackPotRatio
        {
            get
            {
                if (!this.sawTurn)
                    return 0;
                else
                {
                    try
                    {
                        // Subtracts preflop and flop bets and calls, indexes 0 and 1, to reach the
                        // stack at the start of the turn. Example: 100 minus 1 blind, 9 preflop
                        // call and 20 flop bet leaves 70.
                        decimal actorEffStack = this.stackSize - this.BlindAmountPosted - this.betAmount[0] - this.callAmount[0] - this.betAmount[1] - this.callAmount[1];
                        decimal opponentEffStack = 0M;
                        decimal potSizeOnTurn = this.thePlayedHand.PotSizePerStreet[1];
                        for (int i = 0; i < this.thePlayedHand.Players.PlayerCount; i++)
                        {
                            PlayerHand OpponentPH = this.thePlayedHand.Players[i];
                            if (OpponentPH.PlayerName != this.playerName && OpponentPH.SawTurn)
                            {

                                if (OpponentPH.stackSize - OpponentPH.BlindAmountPosted - OpponentPH.betAmount[0] - OpponentPH.callAmount[0] - OpponentPH.betAmount[1] - OpponentPH.callAmount[1] > opponentEffStack)
                                    opponentEffStack = OpponentPH.stackSize - OpponentPH.BlindAmountPosted - OpponentPH.betAmount[0] - OpponentPH.callAmount[0] - OpponentPH.betAmount[1] - OpponentPH.callAmount[1];
                            }
                        }
                        if (opponentEffStack < actorEffStack)
                            actorEffStack = opponentEffStack;
                        return Convert.ToDouble(actorEffStack / potSizeOnTurn);
                    }
                    catch
                    {
                        return 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// River version: SawRiver gates it, stacks drop the bets and calls of indexes 0 to 2, and
        /// the pot comes from index 2.
        /// </summary>
        public double RiverStackPotRatio
        {
            get
            {
                if (!this.sawRiver)
                    return 0;
                else
                {
                    try
                    {
                        decimal actorEffStack = this.stackSize - this.BlindAmountPosted - this.betAmount[0] - this.callAmount[0] - this.betAmount[1] - this.callAmount[1] - this.betAmount[2] - this.callAmount[2];
                        decimal opponentEffStack = 0M;
                        // The Hand's pot array index is one lower than the street being measured:
                        // 0 for flop, 1 for turn, 2 for river.
                        decimal potSizeOnRiver = this.thePlayedHand.PotSizePerStreet[2];
                        for (int i = 0; i < this.thePlayedHand.Players.PlayerCount; i++)
                        {
                            PlayerHand OpponentPH = this.thePlayedHand.Players[i];
                            if (OpponentPH.PlayerName != this.playerName && OpponentPH.SawRiver)
                            {

                                if (OpponentPH.stackSize - OpponentPH.BlindAmountPosted - OpponentPH.betAmount[0] - OpponentPH.callAmount[0] - OpponentPH.betAmount[1] - OpponentPH.callAmount[1] - OpponentPH.betAmount[2] - OpponentPH.callAmount[2] > opponentEffStack)
                                    opponentEffStack = OpponentPH.stackSize - OpponentPH.BlindAmountPosted - OpponentPH.betAmount[0] - OpponentPH.callAmount[0] - OpponentPH.betAmount[1] - OpponentPH.callAmount[1] - OpponentPH.betAmount[2] - OpponentPH.callAmount[2];
                            }
                        }
                        if (opponentEffStack < actorEffStack)
                            actorEffStack = opponentEffStack;
                        return Convert.ToDouble(actorEffStack / potSizeOnRiver);
                    }
                    catch
                    {
                        return 0.0;
                    }
                }
            }
        }

        /// <summary>
        /// Per-street bet size as a pot percentage, stored as given.
        /// </summary>
        public double[] BetSizeAsPercentageOfPot
        {
            set { betSizeAsPercentageOfPot = (double[])value; }
            get { return (double[])betSizeAsPercentageOfPot; }
        }

        /// <summary>
        /// Street number where a fold first shows in the action strings: 1 preflop, 2 flop, 3 turn,
        /// 4 river, 0 if none. These are one higher than the array indexes. Example: preflop "RF"
        /// gives 1 even if later strings also contain F.
        /// </summary>
        public int StreetFolded
        {
            get
            {
                if (this.PreflopAction.Contains("F"))
                    return 1;
                if (this.FlopAction.Contains("F"))
                    return 2;
                if (this.TurnAction.Contains("F"))
                    return 3;
                if (this.RiverAction.Contains("F"))
                    return 4;
                return 0;
            }
        }

        public bool CheckedThisRound
        {
            set { checkedThisRound = (bool)value; }
            get { return (bool)checkedThisRound; }
        }

        /// <summary>
        /// Stored on its own; StreetFolded reads the action strings, not this flag.
        /// </summary>
        public bool DidFold
        {
            set { didFold = (bool)value; }
            get { return (bool)didFold; }
        }

        /// <summary>
        /// Setting replaces the whole per-street array. The stack-to-pot getters index 0 to 2 of
        /// both this array and CallAmount and expect at least that many slots.
        /// </summary>
        public decimal[] BetAmount
        {
            set { betAmount = (decimal[])value; }
            get { return (decimal[])betAmount; }
        }

        public decimal[] CallAmount
        {
            set { callAmount = (decimal[])value; }
            get { return (decimal[])callAmount; }
        }

        /// <summary>
        /// Stored and returned only; the net result getters do not include it.
        /// </summary>
        public decimal ReturnedAmount
        {
            set { returnedAmount = (decimal)value; }
            get { return (decimal)returnedAmount; }
        }

        public bool FlopContinuationBetPossible
        {
            set { flopContinuationBetPossible = (bool)value; }
            get { return (bool)flopContinuationBetPossible; }
        }

        public bool TurnContinuationBetPossible
        {
            set { turnContinuationBetPossible = (bool)value; }
            get { return (bool)turnContinuationBetPossible; }
        }

        public bool RiverContinuationBetPossible
        {
            set { riverContinuationBetPossible = (bool)value; }
            get { return (bool)riverContinuationBetPossible; }
        }

        public bool FlopContinuationBetMade
        {
            set { flopContinuationBetMade = (bool)value; }
            get { return (bool)flopContinuationBetMade; }
        }

        public bool TurnContinuationBetMade
        {
            set { turnContinuationBetMade = (bool)value; }
            get { return (bool)turnContinuationBetMade; }
        }

        public bool RiverContinuationBetMade
        {
            set { riverContinuationBetMade = (bool)value; }
            get { return (bool)riverContinuationBetMade; }
        }

        public bool FacingFlopContinuationBet
        {
            set { facingFlopContinuationBet = (bool)value; }
            get { return (bool)facingFlopContinuationBet; }
        }

        public bool FacingTurnContinuationBet
        {
            set { facingTurnContinuationBet = (bool)value; }
            get { return (bool)facingTurnContinuationBet; }
        }

        public bool FoldedToFlopContinuationBet
        {
            set { foldedToFlopContinuationBet = (bool)value; }
            get { return (bool)foldedToFlopContinuationBet; }
        }

        public bool FoldedToTurnContinuationBet
        {
            set { foldedToTurnContinuationBet = (bool)value; }
            get { return (bool)foldedToTurnContinuationBet; }
        }

        public bool CalledFlopContinuationBet
        {
            set { calledFlopContinuationBet = (bool)value; }
            get { return (bool)calledFlopContinuationBet; }
        }

        public bool CalledTurnContinuationBet
        {
            set { calledTurnContinuationBet = (bool)value; }
            get { return (bool)calledTurnContinuationBet; }
        }

        public bool RaisedFlopContinuationBet
        {
            set { raisedFlopContinuationBet = (bool)value; }
            get { return (bool)raisedFlopContinuationBet; }
        }

        public bool RaisedTurnContinuationBet
        {
            set { raisedTurnContinuationBet = (bool)value; }
            get { return (bool)raisedTurnContinuationBet; }
        }

        public bool FacingRiverContinuationBet
        {
            set { facingRiverContinuationBet = (bool)value; }
            get { return (bool)facingRiverContinuationBet; }
        }

        public bool FoldedToRiverContinuationBet
        {
            set { foldedToRiverContinuationBet = (bool)value; }
            get { return (bool)foldedToRiverContinuationBet; }
        }

        public bool CalledRiverContinuationBet
        {
            set { calledRiverContinuationBet = (bool)value; }
            get { return (bool)calledRiverContinuationBet; }
        }

        public bool RaisedRiverContinuationBet
        {
            set { raisedRiverContinuationBet = (bool)value; }
            get { return (bool)raisedRiverContinuationBet; }
        }

        public bool SmallBlindStealAttempted
        {
            set { smallBlindStealAttempted = (bool)value; }
            get { return (bool)smallBlindStealAttempted; }
        }

        public bool SmallBlindStealDefended
        {
            set { smallBlindStealDefended = (bool)value; }
            get { return (bool)smallBlindStealDefended; }
        }

        public bool SmallBlindStealReRaised
        {
            set { smallBlindStealReRaised = (bool)value; }
            get { return (bool)smallBlindStealReRaised; }
        }

        public bool BigBlindStealAttempted
        {
            set { bigBlindStealAttempted = (bool)value; }
            get { return (bool)bigBlindStealAttempted; }
        }

        public bool BigBlindStealDefended
        {
            set { bigBlindStealDefended = (bool)value; }
            get { return (bool)bigBlindStealDefended; }
        }

        public bool BigBlindStealReRaised
        {
            set { bigBlindStealReRaised = (bool)value; }
            get { return (bool)bigBlindStealReRaised; }
        }

        /// <summary>
        /// Written by outside code; the Could and Did preflop getters and FlopType_ID all read this
        /// code.
        /// </summary>
        public int PreFlopActionStatus
        {
            set { preFlopActionStatus = (int)value; }
            get { return (int)preFlopActionStatus; }
        }

        /// <summary>
        /// Label for the status code. -1 and any value outside 0 to 5 give "?".
        /// </summary>
        public string PreFlopActionStatusName
        {
            get
            {
                if (preFlopActionStatus == 0)
                    return "Unopened";
                if (preFlopActionStatus == 1)
                    return "1 Limper";
                if (preFlopActionStatus == 2)
                    return "2+ Limpers";
                if (preFlopActionStatus == 3)
                    return "1 Raiser no Callers";
                if (preFlopActionStatus == 4)
                    return "1 Raiser + Caller(s)";
                if (preFlopActionStatus == 5)
                    return "2+ Raisers";
                return "?";
            }
        }

        /// <summary>
        /// The first value written sticks, because the setter ignores later writes once the field
        /// is no longer -1. No other member resets it, so it cannot be changed on the same
        /// instance.
        /// </summary>
        public int PreFlopFirstAction
        {
            set { if (preFlopFirstAction == -1) preFlopFirstAction = (int)value; }
            get { return (int)preFlopFirstAction; }
        }

        /// <summary>
        /// Label for the first-action code; -1 or any value outside 0 to 3 gives "?".
        /// </summary>
        public string PreFlopFirstActionName
        {
            get
            {
                if (preFlopFirstAction == 0)
                    return "Fold";
                if (preFlopFirstAction == 1)
                    return "Check";
                if (preFlopFirstAction == 2)
                    return "Call";
                if (preFlopFirstAction == 3)
                    return "Raise";
                return "?";
            }
        }

        public bool ThreeBetPreflop
        {
            set { threeBetPreflop = (bool)value; }
            get { return (bool)threeBetPreflop; }
        }

        public bool FacedThreeBetPreflop
        {
            set { facedThreeBetPreflop = (bool)value; }
            get { return (bool)facedThreeBetPreflop; }
        }

        public bool FoldedToThreeBetPreflop
        {
            set { foldedToThreeBetPreflop = (bool)value; }
            get { return (bool)foldedToThreeBetPreflop; }
        }

        public bool FoldedToFourBetPreflop
        {
            set { foldedToFourBetPreflop = (bool)value; }
            get { return (bool)foldedToFourBetPreflop; }
        }

        public bool CalledThreeBetPreflop
        {
            set { calledThreeBetPreflop = (bool)value; }
            get { return (bool)calledThreeBetPreflop; }
        }

        public bool RaisedThreeBetPreflop
        {
            set { raisedThreeBetPreflop = (bool)value; }
            get { return (bool)raisedThreeBetPreflop; }
        }

        public bool FacedFourBetPreflop
        {
            set { facedFourBetPreflop = (bool)value; }
            get { return (bool)facedFourBetPreflop; }
        }

        public bool CalledFourBetPreflop
        {
            set { calledFourBetPreflop = (bool)value; }
            get { return (bool)calledFourBetPreflop; }
        }

        public bool RaisedFourBetPreflop
        {
            set { raisedFourBetPreflop = (bool)value; }
            get { return (bool)raisedFourBetPreflop; }
        }


        /// <summary>
        /// Plain flag property; the field comment describes its meaning.
        /// </summary>
        public bool LimpPreflop
        {
            set { limpPreflop = (bool)value; } //Attempted Limp
            get { return (bool)limpPreflop; }
        }

        public bool LimpReraised
        {
            set { limpReraised = (bool)value; }
            get { return (bool)limpReraised; }
        }

        public bool TwoPreflopRaises
        {
            set { twoPreflopRaises = (bool)value; }
            get { return (bool)twoPreflopRaises; }
        }

        /// <summary>
        /// True for statuses 3, 4 and 5, the single-raiser and multi-raiser states by the status
        /// names.
        /// </summary>
        public bool CouldColdCall
        {
            get { return this.preFlopActionStatus >= 3; }
        }

        /// <summary>
        /// Checks the first letter of the preflop string, not PreFlopFirstAction. Example: status 3
        /// with action "CF" counts as a cold call.
        /// </summary>
        public bool DidColdCall
        {
            get { return this.CouldColdCall && this.PreflopAction.StartsWith("C"); }
        }

        /// <summary>
        /// Only statuses 3 and 4 allow a three-bet here; status 5 is counted by
        /// RaisedTwoPreflopRaisers instead.
        /// </summary>
        public bool CouldThreeBet
        {
            get { return this.preFlopActionStatus == 3 || this.preFlopActionStatus == 4; }
        }

        /// <summary>
        /// Needs the first-action code 3 (Raise) in an eligible status. Example: status 3 with
        /// first action 3 is true; status 5 with first action 3 is false.
        /// </summary>
        public bool DidThreeBet
        {
            get { return this.CouldThreeBet && this.preFlopFirstAction == 3; }
        }

        /// <summary>
        /// Status 4 is also a three-bet opportunity, so every squeeze also counts under
        /// DidThreeBet.
        /// </summary>
        public bool CouldSqueeze
        {
            get { return this.preFlopActionStatus == 4; }
        }

        public bool DidSqueeze
        {
            get { return this.CouldSqueeze && this.preFlopFirstAction == 3; }
        }

        /// <summary>
        /// Status 5 splits by first action: 2 means called and 3 means raised; fold or check leaves
        /// both false.
        /// </summary>
        public bool FacingTwoPreflopRaisers
        {
            get { return this.preFlopActionStatus == 5; }
        }

        public bool CalledTwoPreflopRaisers
        {
            get { return this.FacingTwoPreflopRaisers && this.preFlopFirstAction == 2; }
        }

        public bool RaisedTwoPreflopRaisers
        {
            get { return this.FacingTwoPreflopRaisers && this.preFlopFirstAction == 3; }
        }

        /// <summary>
        /// Auto-properties that default to false. Outside code sets whether stack depth ruled out
        /// each raise level.
        /// </summary>
        public bool NoPFRPossibleDueToStack { set; get; }

        public bool No3BetPossibleDueToStack { set; get; }

        public bool No4BetPossibleDueToStack { set; get; }

        public bool No5BetPossibleDueToStack { set; get; }

        public bool No6BetPossibleDueToStack { set; get; }

        public bool NoFlopRaisePossibleDueToStack { set; get; }

        public bool NoFlopSecondRaisePossibleDueToStack { set; get; }

        public bool NoTurnRaisePossibleDueToStack { set; get; }

        public bool NoTurnSecondRaisePossibleDueToStack { set; get; }

        public bool NoRiverRaisePossibleDueToStack { set; get; }

        public bool NoRiverSecondRaisePossibleDueToStack { set; get; }

        /// <summary>
        /// Flags for facing preflop shoves and squeezes. They are stored only and default to false.
        /// </summary>
        public bool FacingPreflopOpenShoveWithNoCallers { set; get; }

        public bool FacingPreflopOpenShoveWithCallers { set; get; }

        public bool FacingPreflopShoveAfterLimpingWithNoCallers { set; get; }

        public bool FacingPreflopShoveAfterLimpingWithCallers { set; get; }

        public bool FacingSqueezeAsRaiser { set; get; }
        public bool FacingSqueezeAsCaller { set; get; }

        /// <summary>
        /// Straight-draw value after the flop from the shared hand evaluator. -1 means the flop did
        /// not happen, no cards were dealt, the player did not see the flop, or there are more than
        /// 5 flop cards. Any exception also gives -1.
        /// </summary>
        public int FlopStraightDrawValue
        {
            get
            {
                try
                {
                    if (!this.ThePlayedHand.FlopHappened || this.DealtCards.CardCount == 0 || !this.sawFlop || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    // The straight and flush draw getters always use GetHandValue, whatever the
                    // PokerGame; only the made-hand getters switch to the Omaha evaluator.
                    return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString()).StraightDrawValue;
                }
                catch { return -1; }
            }
        }

        /// <summary>
        /// Turn version: adds the turn card to the board string, joined by a single space, and is
        /// gated on TurnHappened and SawTurn.
        /// </summary>
        public int TurnStraightDrawValue
        {
            get
            {
                try
                {
                    // The card count limit is still checked on FlopCards, not on the full turn
                    // board.
                    if (!this.ThePlayedHand.TurnHappened || this.DealtCards.CardCount == 0 || !this.sawTurn || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString() + " " + this.ThePlayedHand.TurnCard.ToString()).StraightDrawValue;
                }
                catch { return -1; }
            }
        }

        /// <summary>
        /// River version: the board string is the flop, turn card and river card joined with
        /// spaces.
        /// </summary>
        public int RiverStraightDrawValue
        {
            get
            {
                try
                {
                    if (!this.ThePlayedHand.RiverHappened || this.DealtCards.CardCount == 0 || !this.sawRiver || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString() + " " + this.ThePlayedHand.TurnCard.ToString() + " " + this.ThePlayedHand.RiverCard.ToString()).StraightDrawValue;
                }
                catch { return -1; }
            }
        }

        /// <summary>
        /// Flush-draw getters follow the same guards and board building as the straight-draw ones
        /// but read FlushDrawValue.
        /// </summary>
        public int FlopFlushDrawValue
        {
            get
            {
                try
                {
                    if (!this.ThePlayedHand.FlopHappened || this.DealtCards.CardCount == 0 || !this.sawFlop || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString()).FlushDrawValue;
                }
                catch { return -1; }
            }
        }

        public int TurnFlushDrawValue
        {
            get
            {
                try
                {
                    if (!this.ThePlayedHand.TurnHappened || this.DealtCards.CardCount == 0 || !this.sawTurn || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString() + " " + this.ThePlayedHand.TurnCard.ToString()).FlushDrawValue;
                }
                catch { return -1; }
            }
        }

        public int RiverFlushDrawValue
        {
            get
            {
                try
                {
                    if (!this.ThePlayedHand.RiverHappened || this.DealtCards.CardCount == 0 || !this.sawRiver || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString() + " " + this.ThePlayedHand.TurnCard.ToString() + " " + this.ThePlayedHand.RiverCard.ToString()).FlushDrawValue;
                }
                catch { return -1; }
            }
        }

        /// <summary>
        /// Made-hand value after the flop. Texas Hold'em hands use GetHandValue; any other game
        /// uses GetOmahaHandValue. The same -1 guards apply.
        /// </summary>
        public int FlopMadeHandValue
        {
            get
            {
                try
                {
                    if (!this.ThePlayedHand.FlopHappened || this.DealtCards.CardCount == 0 || !this.sawFlop || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    if (this.ThePlayedHand.PokerGame == PokerGame.TexasHoldem)
                        return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString()).MadeHandValue;
                    else
                        return HandEnumerator.GetOmahaHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString()).MadeHandValue;
                }
                catch { return -1; }
            }
        }

        /// <summary>
        /// Turn made-hand value; the guards and the game switch match the flop version, with the
        /// turn card added to the board.
        /// </summary>
        public int TurnMadeHandValue
        {
            get
            {
                try
                {
                    if (!this.ThePlayedHand.TurnHappened || this.DealtCards.CardCount == 0 || !this.sawTurn || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    if (this.ThePlayedHand.PokerGame == PokerGame.TexasHoldem)
                        return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString() + " " + this.ThePlayedHand.TurnCard.ToString()).MadeHandValue;
                    else
                        return HandEnumerator.GetOmahaHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString() + " " + this.ThePlayedHand.TurnCard.ToString()).MadeHandValue;
                }
                catch { return -1; }
            }
        }

        /// <summary>
        /// River made-hand value across the full five-card board, with the same guards and game
        /// switch.
        /// </summary>
        public int RiverMadeHandValue
        {
            get
            {
                try
                {
                    if (!this.ThePlayedHand.RiverHappened || this.DealtCards.CardCount == 0 || !this.sawRiver || this.ThePlayedHand.FlopCards.CardCount > 5)
                        return -1;
                    if (this.ThePlayedHand.PokerGame == PokerGame.TexasHoldem)
                        return HandEnumerator.GetHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString() + " " + this.ThePlayedHand.TurnCard.ToString() + " " + this.ThePlayedHand.RiverCard.ToString()).MadeHandValue;
                    else
                        return HandEnumerator.GetOmahaHandValue(this.dealtCards.ToString(), this.ThePlayedHand.FlopCards.ToString() + " " + this.ThePlayedHand.TurnCard.ToString() + " " + this.ThePlayedHand.RiverCard.ToString()).MadeHandValue;
                }
                catch { return -1; }
            }
        }

        /// <summary>
        /// Best made-hand value reached on any street. A street the player did not see gives -1, so
        /// it never lowers the result. Example: flop 2, turn 5, river -1 gives 5; a player who saw
        /// no flop gets -1.
        /// </summary>
        public int FinalHandType_ID
        {
            get
            {
                try
                {
                    int returnVal = this.FlopMadeHandValue;
                    // The turn and river getters can be read twice, once to compare and once to
                    // store, and each read runs the hand evaluator again.
                    if (this.TurnMadeHandValue > returnVal)
                        returnVal = this.TurnMadeHandValue;
                    if (this.RiverMadeHandValue > returnVal)
                        returnVal = this.RiverMadeHandValue;
                    return returnVal;
                }
                catch { return -1; }
            }
        }
    }
}
