/*
 * Accumulates poker statistics for one player. UpdateStats takes one PlayerHand and adds to dozens
 * of int and decimal counters, appends a hole-card label to seven lists, and merges per-street
 * PostFlopActions tallies into the 50-slot postFlopAction array. Counters are grouped by seat
 * position and preflop situation, continuation bets, check-raises, steals, three-, four- and
 * five-bets, and showdown outcomes, and each is exposed through a property. The + operator builds
 * a fresh instance whose counters are the field-by-field sums of two others, so stats gathered
 * separately can be merged. AddTrackedCards makes the strings stored in the hole-card lists, and
 * nothing here resets a counter once it has grown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IxreTro;

namespace IxreTro
{
    /// <summary>
    /// A newly constructed instance has every counter at zero, empty hole-card lists and fifty
    /// separate PostFlopActions objects. Used as one operand of +, it adds nothing to any counter.
    /// Every counter is private and changes only through UpdateStats, the + operator, or the public
    /// setters that some of the later groups expose.
    /// </summary>
    public class CompiledStats
    {
        /// <summary>
        /// Starts false. UpdateStats sets it to true when a hand's ThePlayedHand.ImporterVersion
        /// equals 2. Nothing in this class sets it back to false, and the + operator is its only
        /// reader. UpdateStats does not consult the flag when it skips the slot updates; it tests
        /// ImporterVersion directly each time.
        /// </summary>
        private bool SkipStreetActions = false;
        /// <summary>
        /// Each of flop, turn and river the player saw adds 1, tested independently, so one hand
        /// adds between 0 and 3. For example, a hand with SawFlop and SawTurn true and SawRiver
        /// false adds 2.
        /// </summary>
        private int totalPostFlopStreetsSeen = 0;
        public int TotalPostFlopStreetsSeen { get { return totalPostFlopStreetsSeen; } }
        /// <summary>
        /// Counts streets, not actions. Flop, turn and river each add 1 when that street's bet
        /// total for the player is above zero, while the next counter adds the bet totals
        /// themselves.
        /// </summary>
        private int totalAggressivePostFlopStreets = 0;
        public int TotalAggressivePostFlopStreets { get { return totalAggressivePostFlopStreets; } }
        /// <summary>
        /// Each street's bet total is added only inside its own "greater than zero" test. For
        /// example, 2 flop bets, 0 turn bets and 1 river bet add 3 here and 2 to
        /// totalAggressivePostFlopStreets.
        /// </summary>
        private int totalPostFlopBetsOrRaises = 0;
        public int TotalPostFlopBetsOrRaises { get { return totalPostFlopBetsOrRaises; } }
        /// <summary>
        /// Adds the flop, turn and river call totals in one step for every played hand, with no
        /// test in front, unlike the bet counter above.
        /// </summary>
        private int totalPostFlopCalls = 0;
        public int TotalPostFlopCalls { get { return totalPostFlopCalls; } }
        /// <summary>
        /// Counts played hands with SawFlop set. wonHandWhenSawFlop uses the same flag, restricted
        /// to hands with NetAmountWon above zero.
        /// </summary>
        private int sawFlop = 0;
        public int SawFlop { get { return sawFlop; } }
        /// <summary>
        /// Counts only hands whose PlayedHand flag is true. A hand that fails that test changes no
        /// counter, list or slot anywhere in this class.
        /// </summary>
        private int totalHands = 0;
        public int TotalHands { get { return totalHands; } }
        /// <summary>
        /// Starts at DateTime.MinValue, so the first played hand with any later GameDate replaces
        /// it. Both UpdateStats and the + operator keep the later of two dates, so this value never
        /// moves backwards.
        /// </summary>
        private DateTime lastHandTimeStamp = DateTime.MinValue;
        public DateTime LastHandTimeStamp { get { return lastHandTimeStamp; } }
        /// <summary>
        /// Running sum of NetAmountWon. That value can be negative, so this total can fall as well
        /// as rise.
        /// </summary>
        private decimal totalAmountWon = 0;
        /// <summary>
        /// The + operator reads this property rather than the field, so a merged total is built
        /// from the values this getter reports, not from the raw sums.
        /// </summary>
        public decimal TotalAmountWon
        {
            get
            {
                // A stored total above Decimal.MaxValue/100 is reported as exactly
                // Decimal.MaxValue/100. For example, a total of Decimal.MaxValue comes back one
                // hundred times smaller, while any total up to that bound passes through
                // unchanged.
                if (totalAmountWon > Decimal.MaxValue/100) { return Decimal.MaxValue/100; }
                if (totalAmountWon < Decimal.MinValue/100) { return Decimal.MinValue; }
                else { return totalAmountWon; }
            }
        }
        /// <summary>
        /// Each hand adds an equal per-player share of its rake: RakeAmount divided by
        /// NumberOfPlayers. For example, a rake of 3.00 at a 6-player hand adds 0.50.
        /// </summary>
        private decimal totalRake = 0;
        public decimal TotalRake { get { return totalRake; } }
        /// <summary>
        /// Adds PH.NetBBAmountWon exactly as PlayerHand supplies it. No division by the big blind
        /// happens in this class.
        /// </summary>
        private decimal totalBBsWon = 0;
        public decimal TotalBBsWon { get { return totalBBsWon; } }
        /// <summary>
        /// Counted across all positions and situations. vpipHands equals the sum of the
        /// per-position VPIP counters below only when every hand's SeatPosition is one of the six
        /// handled seat types and its PreFlopActionStatus lies in 0–5. Otherwise a hand is counted
        /// here but falls in no bucket.
        /// </summary>
        private int vpipHands = 0;
        public int VPIPHands { get { return vpipHands; } }
        private int pfrHands = 0;
        public int PFRHands { get { return pfrHands; } }

        /// <summary>
        /// Pairs of opportunity and action counts, copied from independent PlayerHand flags. A rate
        /// such as didThreeBet over couldThreeBet can be formed from each pair. Because each flag
        /// is counted on its own, this class does not itself ensure that a "did" count stays at or
        /// below its "could" count.
        /// </summary>
        private int couldColdCall = 0;
        public int CouldColdCall { get { return couldColdCall; } }
        private int didColdCall = 0;
        public int DidColdCall { get { return didColdCall; } }
        private int couldThreeBet = 0;
        public int CouldThreeBet { get { return couldThreeBet; } }
        private int didThreeBet = 0;
        public int DidThreeBet { get { return didThreeBet; } }
        private int couldSqueeze = 0;
        public int CouldSqueeze { get { return couldSqueeze; } }
        private int didSqueeze = 0;
        public int DidSqueeze { get { return didSqueeze; } }
        /// <summary>
        /// raisedTwoRaisers and calledTwoRaisers are counted from their own flags, not nested under
        /// FacingTwoPreflopRaisers. The same two flags also append the hand's label to
        /// raiseTwoRaisersHoleCards and callTwoRaisersHoleCards.
        /// </summary>
        private int facingTwoRaisers = 0;
        public int FacingTwoRaisers { get { return facingTwoRaisers; } }
        private int raisedTwoRaisers = 0;
        public int RaisedTwoRaisers { get { return raisedTwoRaisers; } }
        private int calledTwoRaisers = 0;
        public int CalledTwoRaisers { get { return calledTwoRaisers; } }
        /// <summary>
        /// The three small-blind counters come from independent flags. The big-blind Defended and
        /// ReRaised counters are incremented only inside the BigBlindStealAttempted branch of
        /// UpdateStats.
        /// </summary>
        private int sBStealAttempted = 0;
        public int SBStealAttempted { get { return sBStealAttempted; } }
        private int sBStealDefended = 0;
        public int SBStealDefended { get { return sBStealDefended; } }
        private int sBStealReraised = 0;
        public int SBStealReraised { get { return sBStealReraised; } }
        private int bBStealAttempted = 0;
        public int BBStealAttempted { get { return bBStealAttempted; } }
        private int bBStealDefended = 0;
        public int BBStealDefended { get { return bBStealDefended; } }
        private int bBStealReraised = 0;
        public int BBStealReraised { get { return bBStealReraised; } }

        /// <summary>
        /// Fifty distinct PostFlopActions objects, one per slot, so no two slots share an instance.
        /// Slot 0 merges all three streets and slots 1–3 hold one street each. Slots 4–13 split the
        /// flop by FlopType_ID. The higher slots hold continuation-bet, check-raise and
        /// preflop-limp subsets, each described where UpdateStats writes it.
        /// </summary>
        private PostFlopActions[] postFlopAction = new PostFlopActions[50] {
            new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(),
            new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(),
            new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(),
            new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(),
            new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions(), new PostFlopActions()
        };
        /// <summary>
        /// The setter swaps in a caller's array wholesale. The + operator loops over CS1's array
        /// length and indexes CS2's array and the 50-slot result by the same index. Both of those
        /// must therefore be at least as long as CS1's array.
        /// </summary>
        public PostFlopActions[] PostFlopAction { get { return postFlopAction; } set { postFlopAction = value; } }

        /// <summary>
        /// sawShowdown and wonShowdown count every showdown. The NonSmall and Large variants also
        /// require AmountWagered divided by BigBlindAmount to be at least 5 and at least 20
        /// respectively. A large showdown is therefore always counted as non-small as well, and
        /// "won" means NetAmountWon above zero.
        /// </summary>
        private int sawShowdown = 0;
        public int SawShowdown { get { return sawShowdown; } }
        private int wonShowdown = 0;
        public int WonShowdown { get { return wonShowdown; } }
        private int sawNonSmallShowdown = 0;
        public int SawNonSmallShowdown { get { return sawNonSmallShowdown; } }
        private int wonNonSmallShowdown = 0;
        public int WonNonSmallShowdown { get { return wonNonSmallShowdown; } }
        private int sawLargeShowdown = 0;
        public int SawLargeShowdown { get { return sawLargeShowdown; } }
        private int wonLargeShowdown = 0;
        public int WonLargeShowdown { get { return wonLargeShowdown; } }

        /// <summary>
        /// Uses the same 5 and 20 thresholds, but counts only when ThePlayedHand.IsLimpedFlop is
        /// true, so each of these is a subset of its counterpart above.
        /// </summary>
        private int sawNonSmallShowdownLimpedFlop = 0;
        public int SawNonSmallShowdownLimpedFlop { get { return sawNonSmallShowdownLimpedFlop; } }
        private int wonNonSmallShowdownLimpedFlop = 0;
        public int WonNonSmallShowdownLimpedFlop { get { return wonNonSmallShowdownLimpedFlop; } }
        private int sawLargeShowdownLimpedFlop = 0;
        public int SawLargeShowdownLimpedFlop { get { return sawLargeShowdownLimpedFlop; } }
        private int wonLargeShowdownLimpedFlop = 0;
        public int WonLargeShowdownLimpedFlop { get { return wonLargeShowdownLimpedFlop; } }


        /// <summary>
        /// A win is judged by NetAmountWon above zero for the whole hand, not by reaching showdown.
        /// The street variants count won hands that also saw the flop, turn or river. For example,
        /// a hand won on the turn adds to wonHand, wonHandWhenSawFlop and wonHandWhenSawTurn, but
        /// not to the river counter.
        /// </summary>
        private int wonHand = 0;
        public int WonHand { get { return wonHand; } }
        private int wonHandWhenSawFlop = 0;
        public int WonHandWhenSawFlop { get { return wonHandWhenSawFlop; } }
        private int wonHandWhenSawTurn = 0;
        public int WonHandWhenSawTurn { get { return wonHandWhenSawTurn; } }
        private int wonHandWhenSawRiver = 0;
        public int WonHandWhenSawRiver { get { return wonHandWhenSawRiver; } }


        /// <summary>
        /// The fold, call and raise counters are incremented only inside the matching Faced test.
        /// The three outcome flags are separate if statements, so a hand adds to more than one
        /// outcome if PlayerHand sets more than one flag.
        /// </summary>
        private int facedThreeBet = 0;
        public int FacedThreeBet { get { return facedThreeBet; } }
        private int foldedtoThreeBet = 0;
        public int FoldedtoThreeBet { get { return foldedtoThreeBet; } }
        private int calledThreeBet = 0;
        public int CalledThreeBet { get { return calledThreeBet; } }
        private int raisedThreeBet = 0;
        public int RaisedThreeBet { get { return raisedThreeBet; } }
        private int facedFourBet = 0;
        public int FacedFourBet { get { return facedFourBet; } }
        private int foldedtoFourBet = 0;
        public int FoldedtoFourBet { get { return foldedtoFourBet; } }
        private int calledFourBet = 0;
        public int CalledFourBet { get { return calledFourBet; } }
        private int raisedFourBet = 0;
        public int RaisedFourBet { get { return raisedFourBet; } }
        /// <summary>
        /// Possible and made are counted from separate flags, without nesting, for each of the
        /// three streets.
        /// </summary>
        private int flopContinuationBetPossible = 0;
        public int FlopContinuationBetPossible { get { return flopContinuationBetPossible; } }
        private int flopContinuationBetMade = 0;
        public int FlopContinuationBetMade { get { return flopContinuationBetMade; } }
        private int turnContinuationBetPossible = 0;
        public int TurnContinuationBetPossible { get { return turnContinuationBetPossible; } }
        private int turnContinuationBetMade = 0;
        public int TurnContinuationBetMade { get { return turnContinuationBetMade; } }
        private int riverContinuationBetPossible = 0;
        public int RiverContinuationBetPossible { get { return riverContinuationBetPossible; } }
        private int riverContinuationBetMade = 0;
        public int RiverContinuationBetMade { get { return riverContinuationBetMade; } }
        /// <summary>
        /// The outcome counters are nested under the matching Facing flag. Each outcome is tested
        /// by its own flag here, unlike the IP/OOP split further down, where anything that is
        /// neither a fold nor a call falls through to raise.
        /// </summary>
        private int facingFlopContinuationBet = 0;
        public int FacingFlopContinuationBet { get { return facingFlopContinuationBet; } }
        private int foldedToFlopContinuationBet = 0;
        public int FoldedToFlopContinuationBet { get { return foldedToFlopContinuationBet; } }
        private int calledFlopContinuationBet = 0;
        public int CalledFlopContinuationBet { get { return calledFlopContinuationBet; } }
        private int raisedFlopContinuationBet = 0;
        public int RaisedFlopContinuationBet { get { return raisedFlopContinuationBet; } }
        private int facingTurnContinuationBet = 0;
        public int FacingTurnContinuationBet { get { return facingTurnContinuationBet; } }
        private int foldedToTurnContinuationBet = 0;
        public int FoldedToTurnContinuationBet { get { return foldedToTurnContinuationBet; } }
        private int calledTurnContinuationBet = 0;
        public int CalledTurnContinuationBet { get { return calledTurnContinuationBet; } }
        private int raisedTurnContinuationBet = 0;
        public int RaisedTurnContinuationBet { get { return raisedTurnContinuationBet; } }
        private int facingRiverContinuationBet = 0;
        public int FacingRiverContinuationBet { get { return facingRiverContinuationBet; } }
        private int foldedToRiverContinuationBet = 0;
        public int FoldedToRiverContinuationBet { get { return foldedToRiverContinuationBet; } }
        private int calledRiverContinuationBet = 0;
        public int CalledRiverContinuationBet { get { return calledRiverContinuationBet; } }
        private int raisedRiverContinuationBet = 0;
        public int RaisedRiverContinuationBet { get { return raisedRiverContinuationBet; } }


        /// <summary>
        /// Filled only for hands that reached showdown. Each street's BetAmount or CallAmount entry
        /// is compared to a fixed threshold: index 0 against 25 for preflop, 1 against 15 for flop,
        /// 2 against 20 for turn and 3 against 25 for river. The Won variants also require
        /// NetAmountWon above zero. For example, a BetAmount[1] of 15 counts and 14 does not.
        /// </summary>
        private int bigBetPreflopSawShowdown = 0;
        public int BigBetPreflopSawShowdown { get { return bigBetPreflopSawShowdown; } }
        private int bigBetFlopSawShowdown = 0;
        public int BigBetFlopSawShowdown { get { return bigBetFlopSawShowdown; } }
        private int bigBetTurnSawShowdown = 0;
        public int BigBetTurnSawShowdown { get { return bigBetTurnSawShowdown; } }
        private int bigBetRiverSawShowdown = 0;
        public int BigBetRiverSawShowdown { get { return bigBetRiverSawShowdown; } }
        private int bigCallPreflopSawShowdown = 0;
        public int BigCallPreflopSawShowdown { get { return bigCallPreflopSawShowdown; } }
        private int bigCallFlopSawShowdown = 0;
        public int BigCallFlopSawShowdown { get { return bigCallFlopSawShowdown; } }
        private int bigCallTurnSawShowdown = 0;
        public int BigCallTurnSawShowdown { get { return bigCallTurnSawShowdown; } }
        private int bigCallRiverSawShowdown = 0;
        public int BigCallRiverSawShowdown { get { return bigCallRiverSawShowdown; } }
        private int bigBetPreflopWonShowdown = 0;
        public int BigBetPreflopWonShowdown { get { return bigBetPreflopWonShowdown; } }
        private int bigBetFlopWonShowdown = 0;
        public int BigBetFlopWonShowdown { get { return bigBetFlopWonShowdown; } }
        private int bigBetTurnWonShowdown = 0;
        public int BigBetTurnWonShowdown { get { return bigBetTurnWonShowdown; } }
        private int bigBetRiverWonShowdown = 0;
        public int BigBetRiverWonShowdown { get { return bigBetRiverWonShowdown; } }
        private int bigCallPreflopWonShowdown = 0;
        public int BigCallPreflopWonShowdown { get { return bigCallPreflopWonShowdown; } }
        private int bigCallFlopWonShowdown = 0;
        public int BigCallFlopWonShowdown { get { return bigCallFlopWonShowdown; } }
        private int bigCallTurnWonShowdown = 0;
        public int BigCallTurnWonShowdown { get { return bigCallTurnWonShowdown; } }
        private int bigCallRiverWonShowdown = 0;
        public int BigCallRiverWonShowdown { get { return bigCallRiverWonShowdown; } }



        /// <summary>
        /// Matched by substring on the street's action string, and only when SawShowdown is set. A
        /// check-raise needs "XR", a raise needs any "R", and a re-raise needs "BR" or "RR". A flop
        /// string "XRC" therefore counts in both the check-raise and the raise counters, but not in
        /// the re-raise counters.
        /// </summary>
        private int flopCheckRaiseSawShowdown = 0;
        public int FlopCheckRaiseSawShowdown { get { return flopCheckRaiseSawShowdown; } }
        private int flopCheckRaiseWonShowdown = 0;
        public int FlopCheckRaiseWonShowdown { get { return flopCheckRaiseWonShowdown; } }
        private int turnCheckRaiseSawShowdown = 0;
        public int TurnCheckRaiseSawShowdown { get { return turnCheckRaiseSawShowdown; } }
        private int turnCheckRaiseWonShowdown = 0;
        public int TurnCheckRaiseWonShowdown { get { return turnCheckRaiseWonShowdown; } }
        private int riverCheckRaiseSawShowdown = 0;
        public int RiverCheckRaiseSawShowdown { get { return riverCheckRaiseSawShowdown; } }
        private int riverCheckRaiseWonShowdown = 0;
        public int RiverCheckRaiseWonShowdown { get { return riverCheckRaiseWonShowdown; } }
        private int flopRaiseSawShowdown = 0;
        public int FlopRaiseSawShowdown { get { return flopRaiseSawShowdown; } }
        private int flopRaiseWonShowdown = 0;
        public int FlopRaiseWonShowdown { get { return flopRaiseWonShowdown; } }
        private int turnRaiseSawShowdown = 0;
        public int TurnRaiseSawShowdown { get { return turnRaiseSawShowdown; } }
        private int turnRaiseWonShowdown = 0;
        public int TurnRaiseWonShowdown { get { return turnRaiseWonShowdown; } }
        private int riverRaiseSawShowdown = 0;
        public int RiverRaiseSawShowdown { get { return riverRaiseSawShowdown; } }
        private int riverRaiseWonShowdown = 0;
        public int RiverRaiseWonShowdown { get { return riverRaiseWonShowdown; } }
        private int flopReRaiseSawShowdown = 0;
        public int FlopReRaiseSawShowdown { get { return flopReRaiseSawShowdown; } }
        private int flopReRaiseWonShowdown = 0;
        public int FlopReRaiseWonShowdown { get { return flopReRaiseWonShowdown; } }
        private int turnReRaiseSawShowdown = 0;
        public int TurnReRaiseSawShowdown { get { return turnReRaiseSawShowdown; } }
        private int turnReRaiseWonShowdown = 0;
        public int TurnReRaiseWonShowdown { get { return turnReRaiseWonShowdown; } }
        private int riverReRaiseSawShowdown = 0;
        public int RiverReRaiseSawShowdown { get { return riverReRaiseSawShowdown; } }
        private int riverReRaiseWonShowdown = 0;
        public int RiverReRaiseWonShowdown { get { return riverReRaiseWonShowdown; } }
        /// <summary>
        /// Reached only when the player saw the flop and the preflop string has an "R" but no "C",
        /// and the in-position flop test fails. The flop string is then matched against "XC", then
        /// "XF", then "XR", and the first match wins.
        /// </summary>
        private int flopCheckFoldOOPPassOnCB = 0;
        public int FlopCheckFoldOOPPassOnCB { get { return flopCheckFoldOOPPassOnCB; } }
        private int flopCheckCallOOPPassOnCB = 0;
        public int FlopCheckCallOOPPassOnCB { get { return flopCheckCallOOPPassOnCB; } }
        private int flopCheckRaiseOOPPassOnCB = 0;
        public int FlopCheckRaiseOOPPassOnCB { get { return flopCheckRaiseOOPPassOnCB; } }
        /// <summary>
        /// The turn versions are reached only when FlopContinuationBetMade is true and the
        /// in-position turn test fails. They use the same order: "XC", then "XF", then "XR".
        /// </summary>
        private int turnCheckFoldOOPPassOnCB = 0;
        public int TurnCheckFoldOOPPassOnCB { get { return turnCheckFoldOOPPassOnCB; } }
        private int turnCheckCallOOPPassOnCB = 0;
        public int TurnCheckCallOOPPassOnCB { get { return turnCheckCallOOPPassOnCB; } }
        private int turnCheckRaiseOOPPassOnCB = 0;
        public int TurnCheckRaiseOOPPassOnCB { get { return turnCheckRaiseOOPPassOnCB; } }
        /// <summary>
        /// Counted when that preflop raiser was last to act on the flop and the flop string
        /// contains an "X". The turn string is then classed by the first of F, C and R it contains,
        /// in that order. For example, "BR" counts as a raise, and "RC" counts as a call because C
        /// is tested before R.
        /// </summary>
        private int turnFoldIPPassOnFlopCB = 0;
        public int TurnFoldIPPassOnFlopCB { get { return turnFoldIPPassOnFlopCB; } }
        private int turnCallIPPassOnFlopCB = 0;
        public int TurnCallIPPassOnFlopCB { get { return turnCallIPPassOnFlopCB; } }
        private int turnRaiseIPPassOnFlopCB = 0;
        public int TurnRaiseIPPassOnFlopCB { get { return turnRaiseIPPassOnFlopCB; } }
        /// <summary>
        /// The same test one street later. It runs only after a flop continuation bet was made,
        /// when the player was last to act on the turn and the turn string contains an "X"; the
        /// river string is then classed F, then C, then R.
        /// </summary>
        private int riverFoldIPPassOnTurnCB = 0;
        public int RiverFoldIPPassOnTurnCB { get { return riverFoldIPPassOnTurnCB; } }
        private int riverCallIPPassOnTurnCB = 0;
        public int RiverCallIPPassOnTurnCB { get { return riverCallIPPassOnTurnCB; } }
        private int riverRaiseIPPassOnTurnCB = 0;
        public int RiverRaiseIPPassOnTurnCB { get { return riverRaiseIPPassOnTurnCB; } }


        /// <summary>
        /// Per-seat buckets keyed by PreFlopActionStatus. Status 0 feeds these UO counters, 1 the
        /// 1Limper set, 2 the 2orMoreLimpers set, 3 the 1Raiser set, 4 the 1RaiserPlusCaller set
        /// and 5 the 2Raisers set. Hands counts every hand in the bucket, and VPIP and PFR count
        /// the subset with those flags. For example, a Button hand with status 3 adds to
        /// button1RaiserHands, and also to button1RaiserVPIP if VPIP is set.
        /// </summary>
        private int earlyUOHands = 0;
        public int EarlyUOHands { get { return earlyUOHands; } }
        private int earlyUOVPIP = 0;
        public int EarlyUOVPIP { get { return earlyUOVPIP; } }
        private int earlyUOPFR = 0;
        public int EarlyUOPFR { get { return earlyUOPFR; } }
        private int middleUOHands = 0;
        public int MiddleUOHands { get { return middleUOHands; } }
        private int middleUOVPIP = 0;
        public int MiddleUOVPIP { get { return middleUOVPIP; } }
        private int middleUOPFR = 0;
        public int MiddleUOPFR { get { return middleUOPFR; } }
        private int cutoffUOHands = 0;
        public int CutoffUOHands { get { return cutoffUOHands; } }
        private int cutoffUOVPIP = 0;
        public int CutoffUOVPIP { get { return cutoffUOVPIP; } }
        private int cutoffUOPFR = 0;
        public int CutoffUOPFR { get { return cutoffUOPFR; } }
        private int buttonUOHands = 0;
        public int ButtonUOHands { get { return buttonUOHands; } }
        private int buttonUOVPIP = 0;
        public int ButtonUOVPIP { get { return buttonUOVPIP; } }
        private int buttonUOPFR = 0;
        public int ButtonUOPFR { get { return buttonUOPFR; } }
        private int smallBlindUOHands = 0;
        public int SmallBlindUOHands { get { return smallBlindUOHands; } }
        private int smallBlindUOVPIP = 0;
        public int SmallBlindUOVPIP { get { return smallBlindUOVPIP; } }
        private int smallBlindUOPFR = 0;
        public int SmallBlindUOPFR { get { return smallBlindUOPFR; } }
        private int bigBlindUOHands = 0;
        public int BigBlindUOHands { get { return bigBlindUOHands; } }
        private int bigBlindUOVPIP = 0;
        public int BigBlindUOVPIP { get { return bigBlindUOVPIP; } }
        private int bigBlindUOPFR = 0;
        public int BigBlindUOPFR { get { return bigBlindUOPFR; } }

        /// <summary>
        /// The status 1 bucket. For the big blind, this status also drives the bbfacingsbcompletion
        /// pair when PositionOfFirstLimperPreflop is 0.
        /// </summary>
        private int early1LimperHands = 0;
        public int Early1LimperHands { get { return early1LimperHands; } }
        private int early1LimperVPIP = 0;
        public int Early1LimperVPIP { get { return early1LimperVPIP; } }
        private int early1LimperPFR = 0;
        public int Early1LimperPFR { get { return early1LimperPFR; } }
        private int middle1LimperHands = 0;
        public int Middle1LimperHands { get { return middle1LimperHands; } }
        private int middle1LimperVPIP = 0;
        public int Middle1LimperVPIP { get { return middle1LimperVPIP; } }
        private int middle1LimperPFR = 0;
        public int Middle1LimperPFR { get { return middle1LimperPFR; } }
        private int cutoff1LimperHands = 0;
        public int Cutoff1LimperHands { get { return cutoff1LimperHands; } }
        private int cutoff1LimperVPIP = 0;
        public int Cutoff1LimperVPIP { get { return cutoff1LimperVPIP; } }
        private int cutoff1LimperPFR = 0;
        public int Cutoff1LimperPFR { get { return cutoff1LimperPFR; } }
        private int button1LimperHands = 0;
        public int Button1LimperHands { get { return button1LimperHands; } }
        private int button1LimperVPIP = 0;
        public int Button1LimperVPIP { get { return button1LimperVPIP; } }
        private int button1LimperPFR = 0;
        public int Button1LimperPFR { get { return button1LimperPFR; } }

        private int smallBlind1LimperHands = 0;
        public int SmallBlind1LimperHands { get { return smallBlind1LimperHands; } }
        private int smallBlind1LimperVPIP = 0;
        public int SmallBlind1LimperVPIP { get { return smallBlind1LimperVPIP; } }
        private int smallBlind1LimperPFR = 0;
        public int SmallBlind1LimperPFR { get { return smallBlind1LimperPFR; } }
        private int bigBlind1LimperHands = 0;
        public int BigBlind1LimperHands { get { return bigBlind1LimperHands; } }
        private int bigBlind1LimperVPIP = 0;
        public int BigBlind1LimperVPIP { get { return bigBlind1LimperVPIP; } }
        private int bigBlind1LimperPFR = 0;
        public int BigBlind1LimperPFR { get { return bigBlind1LimperPFR; } }

        /// <summary>
        /// The status 2 bucket, filled by the same Hands, VPIP and PFR pattern. A hand whose status
        /// is outside 0–5, or whose seat type is not one of the six handled, leaves every bucket
        /// untouched.
        /// </summary>
        private int early2orMoreLimpersHands = 0;
        public int Early2orMoreLimpersHands { get { return early2orMoreLimpersHands; } }
        private int early2orMoreLimpersVPIP = 0;
        public int Early2orMoreLimpersVPIP { get { return early2orMoreLimpersVPIP; } }
        private int early2orMoreLimpersPFR = 0;
        public int Early2orMoreLimpersPFR { get { return early2orMoreLimpersPFR; } }
        private int middle2orMoreLimpersHands = 0;
        public int Middle2orMoreLimpersHands { get { return middle2orMoreLimpersHands; } }
        private int middle2orMoreLimpersVPIP = 0;
        public int Middle2orMoreLimpersVPIP { get { return middle2orMoreLimpersVPIP; } }
        private int middle2orMoreLimpersPFR = 0;
        public int Middle2orMoreLimpersPFR { get { return middle2orMoreLimpersPFR; } }
        private int cutoff2orMoreLimpersHands = 0;
        public int Cutoff2orMoreLimpersHands { get { return cutoff2orMoreLimpersHands; } }
        private int cutoff2orMoreLimpersVPIP = 0;
        public int Cutoff2orMoreLimpersVPIP { get { return cutoff2orMoreLimpersVPIP; } }
        private int cutoff2orMoreLimpersPFR = 0;
        public int Cutoff2orMoreLimpersPFR { get { return cutoff2orMoreLimpersPFR; } }
        private int button2orMoreLimpersHands = 0;
        public int Button2orMoreLimpersHands { get { return button2orMoreLimpersHands; } }
        private int button2orMoreLimpersVPIP = 0;
        public int Button2orMoreLimpersVPIP { get { return button2orMoreLimpersVPIP; } }
        private int button2orMoreLimpersPFR = 0;
        public int Button2orMoreLimpersPFR { get { return button2orMoreLimpersPFR; } }
        private int smallBlind2orMoreLimpersHands = 0;
        public int SmallBlind2orMoreLimpersHands { get { return smallBlind2orMoreLimpersHands; } }
        private int smallBlind2orMoreLimpersVPIP = 0;
        public int SmallBlind2orMoreLimpersVPIP { get { return smallBlind2orMoreLimpersVPIP; } }
        private int smallBlind2orMoreLimpersPFR = 0;
        public int SmallBlind2orMoreLimpersPFR { get { return smallBlind2orMoreLimpersPFR; } }
        private int bigBlind2orMoreLimpersHands = 0;
        public int BigBlind2orMoreLimpersHands { get { return bigBlind2orMoreLimpersHands; } }
        private int bigBlind2orMoreLimpersVPIP = 0;
        public int BigBlind2orMoreLimpersVPIP { get { return bigBlind2orMoreLimpersVPIP; } }
        private int bigBlind2orMoreLimpersPFR = 0;
        public int BigBlind2orMoreLimpersPFR { get { return bigBlind2orMoreLimpersPFR; } }
        /// <summary>
        /// The status 3 bucket. Status 3 and 4 hands are the only ones that reach the vs_*_raise
        /// chain and the squeeze-as-caller test in UpdateStats.
        /// </summary>
        private int early1RaiserHands = 0;
        public int Early1RaiserHands { get { return early1RaiserHands; } }
        private int early1RaiserVPIP = 0;
        public int Early1RaiserVPIP { get { return early1RaiserVPIP; } }
        private int early1RaiserPFR = 0;
        public int Early1RaiserPFR { get { return early1RaiserPFR; } }
        private int middle1RaiserHands = 0;
        public int Middle1RaiserHands { get { return middle1RaiserHands; } }
        private int middle1RaiserVPIP = 0;
        public int Middle1RaiserVPIP { get { return middle1RaiserVPIP; } }
        private int middle1RaiserPFR = 0;
        public int Middle1RaiserPFR { get { return middle1RaiserPFR; } }
        private int cutoff1RaiserHands = 0;
        public int Cutoff1RaiserHands { get { return cutoff1RaiserHands; } }
        private int cutoff1RaiserVPIP = 0;
        public int Cutoff1RaiserVPIP { get { return cutoff1RaiserVPIP; } }
        private int cutoff1RaiserPFR = 0;
        public int Cutoff1RaiserPFR { get { return cutoff1RaiserPFR; } }

        private int button1RaiserHands = 0;
        public int Button1RaiserHands { get { return button1RaiserHands; } }
        private int button1RaiserVPIP = 0;
        public int Button1RaiserVPIP { get { return button1RaiserVPIP; } }
        private int button1RaiserPFR = 0;
        public int Button1RaiserPFR { get { return button1RaiserPFR; } }
        private int smallBlind1RaiserHands = 0;
        public int SmallBlind1RaiserHands { get { return smallBlind1RaiserHands; } }
        private int smallBlind1RaiserVPIP = 0;
        public int SmallBlind1RaiserVPIP { get { return smallBlind1RaiserVPIP; } }
        private int smallBlind1RaiserPFR = 0;
        public int SmallBlind1RaiserPFR { get { return smallBlind1RaiserPFR; } }


        private int bigBlind1RaiserHands = 0;
        public int BigBlind1RaiserHands { get { return bigBlind1RaiserHands; } }
        private int bigBlind1RaiserVPIP = 0;
        public int BigBlind1RaiserVPIP { get { return bigBlind1RaiserVPIP; } }
        private int bigBlind1RaiserPFR = 0;
        public int BigBlind1RaiserPFR { get { return bigBlind1RaiserPFR; } }
        /// <summary>
        /// The status 4 bucket, incremented by the same pattern as the others.
        /// </summary>
        private int early1RaiserPlusCallerHands = 0;
        public int Early1RaiserPlusCallerHands { get { return early1RaiserPlusCallerHands; } }
        private int early1RaiserPlusCallerVPIP = 0;
        public int Early1RaiserPlusCallerVPIP { get { return early1RaiserPlusCallerVPIP; } }
        private int early1RaiserPlusCallerPFR = 0;
        public int Early1RaiserPlusCallerPFR { get { return early1RaiserPlusCallerPFR; } }
        private int middle1RaiserPlusCallerHands = 0;
        public int Middle1RaiserPlusCallerHands { get { return middle1RaiserPlusCallerHands; } }
        private int middle1RaiserPlusCallerVPIP = 0;
        public int Middle1RaiserPlusCallerVPIP { get { return middle1RaiserPlusCallerVPIP; } }
        private int middle1RaiserPlusCallerPFR = 0;
        public int Middle1RaiserPlusCallerPFR { get { return middle1RaiserPlusCallerPFR; } }
        private int cutoff1RaiserPlusCallerHands = 0;
        public int Cutoff1RaiserPlusCallerHands { get { return cutoff1RaiserPlusCallerHands; } }
        private int cutoff1RaiserPlusCallerVPIP = 0;
        public int Cutoff1RaiserPlusCallerVPIP { get { return cutoff1RaiserPlusCallerVPIP; } }
        private int cutoff1RaiserPlusCallerPFR = 0;
        public int Cutoff1RaiserPlusCallerPFR { get { return cutoff1RaiserPlusCallerPFR; } }
        private int button1RaiserPlusCallerHands = 0;
        public int Button1RaiserPlusCallerHands { get { return button1RaiserPlusCallerHands; } }
        private int button1RaiserPlusCallerVPIP = 0;
        public int Button1RaiserPlusCallerVPIP { get { return button1RaiserPlusCallerVPIP; } }
        private int button1RaiserPlusCallerPFR = 0;
        public int Button1RaiserPlusCallerPFR { get { return button1RaiserPlusCallerPFR; } }
        private int smallBlind1RaiserPlusCallerHands = 0;
        public int SmallBlind1RaiserPlusCallerHands { get { return smallBlind1RaiserPlusCallerHands; } }
        private int smallBlind1RaiserPlusCallerVPIP = 0;
        public int SmallBlind1RaiserPlusCallerVPIP { get { return smallBlind1RaiserPlusCallerVPIP; } }
        private int smallBlind1RaiserPlusCallerPFR = 0;
        public int SmallBlind1RaiserPlusCallerPFR { get { return smallBlind1RaiserPlusCallerPFR; } }


        private int bigBlind1RaiserPlusCallerHands = 0;
        public int BigBlind1RaiserPlusCallerHands { get { return bigBlind1RaiserPlusCallerHands; } }
        private int bigBlind1RaiserPlusCallerVPIP = 0;
        public int BigBlind1RaiserPlusCallerVPIP { get { return bigBlind1RaiserPlusCallerVPIP; } }
        private int bigBlind1RaiserPlusCallerPFR = 0;
        public int BigBlind1RaiserPlusCallerPFR { get { return bigBlind1RaiserPlusCallerPFR; } }


        /// <summary>
        /// The status 5 bucket, the last value the status chains in UpdateStats handle.
        /// </summary>
        private int early2RaisersHands = 0;
        public int Early2RaisersHands { get { return early2RaisersHands; } }
        private int early2RaisersVPIP = 0;
        public int Early2RaisersVPIP { get { return early2RaisersVPIP; } }
        private int early2RaisersPFR = 0;
        public int Early2RaisersPFR { get { return early2RaisersPFR; } }
        private int middle2RaisersHands = 0;
        public int Middle2RaisersHands { get { return middle2RaisersHands; } }
        private int middle2RaisersVPIP = 0;
        public int Middle2RaisersVPIP { get { return middle2RaisersVPIP; } }
        private int middle2RaisersPFR = 0;
        public int Middle2RaisersPFR { get { return middle2RaisersPFR; } }
        private int cutoff2RaisersHands = 0;
        public int Cutoff2RaisersHands { get { return cutoff2RaisersHands; } }
        private int cutoff2RaisersVPIP = 0;
        public int Cutoff2RaisersVPIP { get { return cutoff2RaisersVPIP; } }
        private int cutoff2RaisersPFR = 0;
        public int Cutoff2RaisersPFR { get { return cutoff2RaisersPFR; } }
        private int button2RaisersHands = 0;
        public int Button2RaisersHands { get { return button2RaisersHands; } }
        private int button2RaisersVPIP = 0;
        public int Button2RaisersVPIP { get { return button2RaisersVPIP; } }
        private int button2RaisersPFR = 0;
        public int Button2RaisersPFR { get { return button2RaisersPFR; } }
        private int smallBlind2RaisersHands = 0;
        public int SmallBlind2RaisersHands { get { return smallBlind2RaisersHands; } }
        private int smallBlind2RaisersVPIP = 0;
        public int SmallBlind2RaisersVPIP { get { return smallBlind2RaisersVPIP; } }
        private int smallBlind2RaisersPFR = 0;
        public int SmallBlind2RaisersPFR { get { return smallBlind2RaisersPFR; } }
        private int bigBlind2RaisersHands = 0;
        public int BigBlind2RaisersHands { get { return bigBlind2RaisersHands; } }
        private int bigBlind2RaisersVPIP = 0;
        public int BigBlind2RaisersVPIP { get { return bigBlind2RaisersVPIP; } }
        private int bigBlind2RaisersPFR = 0;
        public int BigBlind2RaisersPFR { get { return bigBlind2RaisersPFR; } }

        /// <summary>
        /// Filled by one else-if chain in UpdateStats, only for status 3 or 4 hands, keyed on
        /// PositionOfFirstRaiserPreflop: 2 feeds vs_ep, 3 vs_mp, 4 vs_co, 5 vs_bt and 0 vs_sb. The
        /// ip counter is chosen when the player's seat is in the list that branch names.
        /// PreFlopFirstAction then picks raise, call or fold. These counters have public setters,
        /// so code outside UpdateStats can overwrite them.
        /// </summary>
        private int vs_ep_raise_ip_fold = 0;
        public int Vs_ep_raise_ip_fold { get { return vs_ep_raise_ip_fold; } set { vs_ep_raise_ip_fold = value; } }
        private int vs_ep_raise_ip_call = 0;
        public int Vs_ep_raise_ip_call { get { return vs_ep_raise_ip_call; } set { vs_ep_raise_ip_call = value; } }
        private int vs_ep_raise_ip_raise = 0;
        public int Vs_ep_raise_ip_raise { get { return vs_ep_raise_ip_raise; } set { vs_ep_raise_ip_raise = value; } }

        private int vs_mp_raise_ip_fold = 0;
        public int Vs_mp_raise_ip_fold { get { return vs_mp_raise_ip_fold; } set { vs_mp_raise_ip_fold = value; } }
        private int vs_mp_raise_ip_call = 0;
        public int Vs_mp_raise_ip_call { get { return vs_mp_raise_ip_call; } set { vs_mp_raise_ip_call = value; } }
        private int vs_mp_raise_ip_raise = 0;
        public int Vs_mp_raise_ip_raise { get { return vs_mp_raise_ip_raise; } set { vs_mp_raise_ip_raise = value; } }

        private int vs_co_raise_ip_fold = 0;
        public int Vs_co_raise_ip_fold { get { return vs_co_raise_ip_fold; } set { vs_co_raise_ip_fold = value; } }
        private int vs_co_raise_ip_call = 0;
        public int Vs_co_raise_ip_call { get { return vs_co_raise_ip_call; } set { vs_co_raise_ip_call = value; } }
        private int vs_co_raise_ip_raise = 0;
        public int Vs_co_raise_ip_raise { get { return vs_co_raise_ip_raise; } set { vs_co_raise_ip_raise = value; } }

        private int vs_sb_raise_ip_fold = 0;
        public int Vs_sb_raise_ip_fold { get { return vs_sb_raise_ip_fold; } set { vs_sb_raise_ip_fold = value; } }
        private int vs_sb_raise_ip_call = 0;
        public int Vs_sb_raise_ip_call { get { return vs_sb_raise_ip_call; } set { vs_sb_raise_ip_call = value; } }
        private int vs_sb_raise_ip_raise = 0;
        public int Vs_sb_raise_ip_raise { get { return vs_sb_raise_ip_raise; } set { vs_sb_raise_ip_raise = value; } }

        /// <summary>
        /// For a raiser at value 2, the oop branch catches seats other than Early, Middle, CO and
        /// Button. For value 3 it also catches Early. For value 4 it catches every seat except
        /// Button. Value 5 only ever reaches the oop counters, and value 0 only the ip ones.
        /// </summary>
        private int vs_ep_raise_oop_fold = 0;
        public int Vs_ep_raise_oop_fold { get { return vs_ep_raise_oop_fold; } set { vs_ep_raise_oop_fold = value; } }
        private int vs_ep_raise_oop_call = 0;
        public int Vs_ep_raise_oop_call { get { return vs_ep_raise_oop_call; } set { vs_ep_raise_oop_call = value; } }
        private int vs_ep_raise_oop_raise = 0;
        public int Vs_ep_raise_oop_raise { get { return vs_ep_raise_oop_raise; } set { vs_ep_raise_oop_raise = value; } }

        private int vs_mp_raise_oop_fold = 0;
        public int Vs_mp_raise_oop_fold { get { return vs_mp_raise_oop_fold; } set { vs_mp_raise_oop_fold = value; } }
        private int vs_mp_raise_oop_call = 0;
        public int Vs_mp_raise_oop_call { get { return vs_mp_raise_oop_call; } set { vs_mp_raise_oop_call = value; } }
        private int vs_mp_raise_oop_raise = 0;
        public int Vs_mp_raise_oop_raise { get { return vs_mp_raise_oop_raise; } set { vs_mp_raise_oop_raise = value; } }

        private int vs_co_raise_oop_fold = 0;
        public int Vs_co_raise_oop_fold { get { return vs_co_raise_oop_fold; } set { vs_co_raise_oop_fold = value; } }
        private int vs_co_raise_oop_call = 0;
        public int Vs_co_raise_oop_call { get { return vs_co_raise_oop_call; } set { vs_co_raise_oop_call = value; } }
        private int vs_co_raise_oop_raise = 0;
        public int Vs_co_raise_oop_raise { get { return vs_co_raise_oop_raise; } set { vs_co_raise_oop_raise = value; } }

        private int vs_bt_raise_oop_fold = 0;
        public int Vs_bt_raise_oop_fold { get { return vs_bt_raise_oop_fold; } set { vs_bt_raise_oop_fold = value; } }
        private int vs_bt_raise_oop_call = 0;
        public int Vs_bt_raise_oop_call { get { return vs_bt_raise_oop_call; } set { vs_bt_raise_oop_call = value; } }
        private int vs_bt_raise_oop_raise = 0;
        public int Vs_bt_raise_oop_raise { get { return vs_bt_raise_oop_raise; } set { vs_bt_raise_oop_raise = value; } }

        /// <summary>
        /// Filled when the player faced a three-bet, according to the player's seat and
        /// PositionOfFirstThreeBetPreflop. Early counts as ip above 1, Middle above 2, and CO only
        /// at 5. Button always goes to bt_vs_raise_oop, SmallBlind to sb_vs_raise_ip, and BigBlind
        /// to none. For example, an Early seat folding to a three-bet from value 4 adds to
        /// ep_vs_raise_ip_fold.
        /// </summary>
        private int ep_vs_raise_ip_fold = 0;
        public int Ep_vs_raise_ip_fold { get { return ep_vs_raise_ip_fold; } set { ep_vs_raise_ip_fold = value; } }
        private int ep_vs_raise_ip_call = 0;
        public int Ep_vs_raise_ip_call { get { return ep_vs_raise_ip_call; } set { ep_vs_raise_ip_call = value; } }
        private int ep_vs_raise_ip_raise = 0;
        public int Ep_vs_raise_ip_raise { get { return ep_vs_raise_ip_raise; } set { ep_vs_raise_ip_raise = value; } }

        private int ep_vs_raise_oop_fold = 0;
        public int Ep_vs_raise_oop_fold { get { return ep_vs_raise_oop_fold; } set { ep_vs_raise_oop_fold = value; } }
        private int ep_vs_raise_oop_call = 0;
        public int Ep_vs_raise_oop_call { get { return ep_vs_raise_oop_call; } set { ep_vs_raise_oop_call = value; } }
        private int ep_vs_raise_oop_raise = 0;
        public int Ep_vs_raise_oop_raise { get { return ep_vs_raise_oop_raise; } set { ep_vs_raise_oop_raise = value; } }

        private int mp_vs_raise_ip_fold = 0;
        public int Mp_vs_raise_ip_fold { get { return mp_vs_raise_ip_fold; } set { mp_vs_raise_ip_fold = value; } }
        private int mp_vs_raise_ip_call = 0;
        public int Mp_vs_raise_ip_call { get { return mp_vs_raise_ip_call; } set { mp_vs_raise_ip_call = value; } }
        private int mp_vs_raise_ip_raise = 0;
        public int Mp_vs_raise_ip_raise { get { return mp_vs_raise_ip_raise; } set { mp_vs_raise_ip_raise = value; } }

        private int mp_vs_raise_oop_fold = 0;
        public int Mp_vs_raise_oop_fold { get { return mp_vs_raise_oop_fold; } set { mp_vs_raise_oop_fold = value; } }
        private int mp_vs_raise_oop_call = 0;
        public int Mp_vs_raise_oop_call { get { return mp_vs_raise_oop_call; } set { mp_vs_raise_oop_call = value; } }
        private int mp_vs_raise_oop_raise = 0;
        public int Mp_vs_raise_oop_raise { get { return mp_vs_raise_oop_raise; } set { mp_vs_raise_oop_raise = value; } }

        private int co_vs_raise_ip_fold = 0;
        public int Co_vs_raise_ip_fold { get { return co_vs_raise_ip_fold; } set { co_vs_raise_ip_fold = value; } }
        private int co_vs_raise_ip_call = 0;
        public int Co_vs_raise_ip_call { get { return co_vs_raise_ip_call; } set { co_vs_raise_ip_call = value; } }
        private int co_vs_raise_ip_raise = 0;
        public int Co_vs_raise_ip_raise { get { return co_vs_raise_ip_raise; } set { co_vs_raise_ip_raise = value; } }

        private int co_vs_raise_oop_fold = 0;
        public int Co_vs_raise_oop_fold { get { return co_vs_raise_oop_fold; } set { co_vs_raise_oop_fold = value; } }
        private int co_vs_raise_oop_call = 0;
        public int Co_vs_raise_oop_call { get { return co_vs_raise_oop_call; } set { co_vs_raise_oop_call = value; } }
        private int co_vs_raise_oop_raise = 0;
        public int Co_vs_raise_oop_raise { get { return co_vs_raise_oop_raise; } set { co_vs_raise_oop_raise = value; } }

        private int bt_vs_raise_oop_fold = 0;
        public int Bt_vs_raise_oop_fold { get { return bt_vs_raise_oop_fold; } set { bt_vs_raise_oop_fold = value; } }
        private int bt_vs_raise_oop_call = 0;
        public int Bt_vs_raise_oop_call { get { return bt_vs_raise_oop_call; } set { bt_vs_raise_oop_call = value; } }
        private int bt_vs_raise_oop_raise = 0;
        public int Bt_vs_raise_oop_raise { get { return bt_vs_raise_oop_raise; } set { bt_vs_raise_oop_raise = value; } }

        private int sb_vs_raise_ip_fold = 0;
        public int Sb_vs_raise_ip_fold { get { return sb_vs_raise_ip_fold; } set { sb_vs_raise_ip_fold = value; } }
        private int sb_vs_raise_ip_call = 0;
        public int Sb_vs_raise_ip_call { get { return sb_vs_raise_ip_call; } set { sb_vs_raise_ip_call = value; } }
        private int sb_vs_raise_ip_raise = 0;
        public int Sb_vs_raise_ip_raise { get { return sb_vs_raise_ip_raise; } set { sb_vs_raise_ip_raise = value; } }

        /// <summary>
        /// The caller pair counts status 3 or 4 hands whose first action was a call and whose
        /// preflop string has a second letter; a fold means that letter is "F". The first-raiser
        /// pair counts status 0 hands that opened with a raise and acted again, and only when some
        /// player in the hand has DidSqueeze set.
        /// </summary>
        private int facingsqueezeascaller = 0;
        public int FacingSqueezeasCaller { get { return facingsqueezeascaller; } set { facingsqueezeascaller = value; } }
        private int foldtosqueezeascaller = 0;
        public int FoldtoSqueezeasCaller { get { return foldtosqueezeascaller; } set { foldtosqueezeascaller = value; } }
        private int facingsqueezeasfirstraiser = 0;
        public int FacingSqueezeasfirstRaiser { get { return facingsqueezeasfirstraiser; } set { facingsqueezeasfirstraiser = value; } }
        private int foldtosqueezeasfirstraiser = 0;
        public int FoldtoSqueezeasfirstRaiser { get { return foldtosqueezeasfirstraiser; } set { foldtosqueezeasfirstraiser = value; } }
        /// <summary>
        /// Counted for big-blind hands with status 1 when
        /// ThePlayedHand.PositionOfFirstLimperPreflop is 0. The raise counter uses the PFR flag as
        /// its test.
        /// </summary>
        private int bbfacingsbcompletion = 0;
        public int BBFacingSBCompletion { get { return bbfacingsbcompletion; } set { bbfacingsbcompletion = value; } }
        private int bbraisesbcompletion = 0;
        public int BBRaiseSBCompletion { get { return bbraisesbcompletion; } set { bbraisesbcompletion = value; } }
        /// <summary>
        /// Set per street from PH.WasCheckRaised at index 1, 2 or 3 for flop, turn and river, and
        /// only when that street's string has a second letter. A fold means that second letter is
        /// "F". For example, WasCheckRaised[1] true with the flop string "BF" adds to both flop
        /// counters.
        /// </summary>
        private int facingflopcheckraise = 0;
        public int FacingFlopCheckRaise { get { return facingflopcheckraise; } set { facingflopcheckraise = value; } }
        private int foldtoflopcheckraise = 0;
        public int FoldtoFlopCheckRaise { get { return foldtoflopcheckraise; } set { foldtoflopcheckraise = value; } }
        private int facingturncheckraise = 0;
        public int FacingTurnCheckRaise { get { return facingturncheckraise; } set { facingturncheckraise = value; } }
        private int foldtoturncheckraise = 0;
        public int FoldtoTurnCheckRaise { get { return foldtoturncheckraise; } set { foldtoturncheckraise = value; } }
        private int facingrivercheckraise = 0;
        public int FacingRiverCheckRaise { get { return facingrivercheckraise; } set { facingrivercheckraise = value; } }
        private int foldtorivercheckraise = 0;
        public int FoldtoRiverCheckRaise { get { return foldtorivercheckraise; } set { foldtorivercheckraise = value; } }
        /// <summary>
        /// Split by LastToActOnFlop, LastToActOnTurn or LastToActOnRiver, where last to act counts
        /// as ip. Fold is tested first, then call, and anything else counts as a raise, so every
        /// facing increment gets exactly one outcome. These counters are skipped for
        /// ImporterVersion 2 hands.
        /// </summary>
        private int facingflopcbetip = 0;
        public int FacingFlopCBetIP { get { return facingflopcbetip; } set { facingflopcbetip = value; } }
        private int foldtoflopcbetip = 0;
        public int FoldtoFlopCBetIP { get { return foldtoflopcbetip; } set { foldtoflopcbetip = value; } }
        private int raiseflopcbetip = 0;
        public int RaiseFlopCBetIP { get { return raiseflopcbetip; } set { raiseflopcbetip = value; } }
        private int callflopcbetip = 0;
        public int CallFlopCBetIP { get { return callflopcbetip; } set { callflopcbetip = value; } }
        private int facingturncbetip = 0;
        public int FacingTurnCBetIP { get { return facingturncbetip; } set { facingturncbetip = value; } }
        private int foldtoturncbetip = 0;
        public int FoldtoTurnCBetIP { get { return foldtoturncbetip; } set { foldtoturncbetip = value; } }
        private int raiseturncbetip = 0;
        public int RaiseTurnCBetIP { get { return raiseturncbetip; } set { raiseturncbetip = value; } }
        private int callturncbetip = 0;
        public int CallTurnCBetIP { get { return callturncbetip; } set { callturncbetip = value; } }
        private int facingrivercbetip = 0;
        public int FacingRiverCBetIP { get { return facingrivercbetip; } set { facingrivercbetip = value; } }
        private int foldtorivercbetip = 0;
        public int FoldtoRiverCBetIP { get { return foldtorivercbetip; } set { foldtorivercbetip = value; } }
        private int raiserivercbetip = 0;
        public int RaiseRiverCBetIP { get { return raiserivercbetip; } set { raiserivercbetip = value; } }
        private int callrivercbetip = 0;
        public int CallRiverCBetIP { get { return callrivercbetip; } set { callrivercbetip = value; } }
        private int facingflopcbetoop = 0;
        public int FacingFlopCBetOOP { get { return facingflopcbetoop; } set { facingflopcbetoop = value; } }
        private int foldtoflopcbetoop = 0;
        public int FoldtoFlopCBetOOP { get { return foldtoflopcbetoop; } set { foldtoflopcbetoop = value; } }
        private int raiseflopcbetoop = 0;
        public int RaiseFlopCBetOOP { get { return raiseflopcbetoop; } set { raiseflopcbetoop = value; } }
        private int callflopcbetoop = 0;
        public int CallFlopCBetOOP { get { return callflopcbetoop; } set { callflopcbetoop = value; } }
        private int facingturncbetoop = 0;
        public int FacingTurnCBetOOP { get { return facingturncbetoop; } set { facingturncbetoop = value; } }
        private int foldtoturncbetoop = 0;
        public int FoldtoTurnCBetOOP { get { return foldtoturncbetoop; } set { foldtoturncbetoop = value; } }
        private int raiseturncbetoop = 0;
        public int RaiseTurnCBetOOP { get { return raiseturncbetoop; } set { raiseturncbetoop = value; } }
        private int callturncbetoop = 0;
        public int CallTurnCBetOOP { get { return callturncbetoop; } set { callturncbetoop = value; } }
        private int facingrivercbetoop = 0;
        public int FacingRiverCBetOOP { get { return facingrivercbetoop; } set { facingrivercbetoop = value; } }
        private int foldtorivercbetoop = 0;
        public int FoldtoRiverCBetOOP { get { return foldtorivercbetoop; } set { foldtorivercbetoop = value; } }
        private int raiserivercbetoop = 0;
        public int RaiseRiverCBetOOP { get { return raiserivercbetoop; } set { raiserivercbetoop = value; } }
        private int callrivercbetoop = 0;
        public int CallRiverCBetOOP { get { return callrivercbetoop; } set { callrivercbetoop = value; } }
        /// <summary>
        /// Could counts the streets where a continuation bet was possible, split by last to act,
        /// and made is nested under it. As UpdateStats fills them, cbet never exceeds couldcbet for
        /// the same street and side. Like the facing counters, they are skipped for ImporterVersion
        /// 2 hands.
        /// </summary>
        private int cbetflopip = 0;
        public int CBetFlopIP { get { return cbetflopip; } set { cbetflopip = value; } }
        private int couldcbetflopip = 0;
        public int CouldCBetFlopIP { get { return couldcbetflopip; } set { couldcbetflopip = value; } }
        private int cbetturnip = 0;
        public int CBetTurnIP { get { return cbetturnip; } set { cbetturnip = value; } }
        private int couldcbetturnip = 0;
        public int CouldCBetTurnIP { get { return couldcbetturnip; } set { couldcbetturnip = value; } }
        private int cbetriverip = 0;
        public int CBetRiverIP { get { return cbetriverip; } set { cbetriverip = value; } }
        private int couldcbetriverip = 0;
        public int CouldCBetRiverIP { get { return couldcbetriverip; } set { couldcbetriverip = value; } }
        private int cbetflopoop = 0;
        public int CBetFlopOOP { get { return cbetflopoop; } set { cbetflopoop = value; } }
        private int couldcbetflopoop = 0;
        public int CouldCBetFlopOOP { get { return couldcbetflopoop; } set { couldcbetflopoop = value; } }
        private int cbetturnoop = 0;
        public int CBetTurnOOP { get { return cbetturnoop; } set { cbetturnoop = value; } }
        private int couldcbetturnoop = 0;
        public int CouldCBetTurnOOP { get { return couldcbetturnoop; } set { couldcbetturnoop = value; } }
        private int cbetriveroop = 0;
        public int CBetRiverOOP { get { return cbetriveroop; } set { cbetriveroop = value; } }
        private int couldcbetriveroop = 0;
        public int CouldCBetRiverOOP { get { return couldcbetriveroop; } set { couldcbetriveroop = value; } }
        /// <summary>
        /// Nested under BigBlindStealAttempted and keyed on PositionOfFirstRaiserPreflop: 0 feeds
        /// the sb set, 4 the co set and 5 the btn set. Any other value adds to none of them.
        /// </summary>
        private int bbfacingsbsteal = 0;
        public int BBFacingSBSteal { get { return bbfacingsbsteal; } set { bbfacingsbsteal = value; } }
        private int bbfoldtosbsteal = 0;
        public int BBFoldtoSBSteal { get { return bbfoldtosbsteal; } set { bbfoldtosbsteal = value; } }
        private int bbraisesbsteal = 0;
        public int BBRaiseSBSteal { get { return bbraisesbsteal; } set { bbraisesbsteal = value; } }
        private int bbcallsbsteal = 0;
        public int BBCallSBSteal { get { return bbcallsbsteal; } set { bbcallsbsteal = value; } }
        private int bbfacingbtnsteal = 0;
        public int BBFacingBTNSteal { get { return bbfacingbtnsteal; } set { bbfacingbtnsteal = value; } }
        private int bbfoldtobtnsteal = 0;
        public int BBFoldtoBTNSteal { get { return bbfoldtobtnsteal; } set { bbfoldtobtnsteal = value; } }
        private int bbraisebtnsteal = 0;
        public int BBRaiseBTNSteal { get { return bbraisebtnsteal; } set { bbraisebtnsteal = value; } }
        private int bbcallbtnsteal = 0;
        public int BBCallBTNSteal { get { return bbcallbtnsteal; } set { bbcallbtnsteal = value; } }
        private int bbfacingcosteal = 0;
        public int BBFacingCOSteal { get { return bbfacingcosteal; } set { bbfacingcosteal = value; } }
        private int bbfoldtocosteal = 0;
        public int BBFoldtoCOSteal { get { return bbfoldtocosteal; } set { bbfoldtocosteal = value; } }
        private int bbraisecosteal = 0;
        public int BBRaiseCOSteal { get { return bbraisecosteal; } set { bbraisecosteal = value; } }
        private int bbcallcosteal = 0;
        public int BBCallCOSteal { get { return bbcallcosteal; } set { bbcallcosteal = value; } }
        /// <summary>
        /// Counted for hands with RaisedThreeBetPreflop and a preflop string of at least three
        /// letters. The third letter picks fold for "F" or call for "C", and any other letter
        /// counts as raised. For example, "RRC" adds to faced and called.
        /// </summary>
        private int facedfivebetpreflop = 0;
        public int FacedFiveBetPreflop { get { return facedfivebetpreflop; } set { facedfivebetpreflop = value; } }
        private int foldedtofivebetpreflop = 0;
        public int FoldedtoFiveBetPreflop { get { return foldedtofivebetpreflop; } set { foldedtofivebetpreflop = value; } }
        private int calledfivebetpreflop = 0;
        public int CalledFiveBetPreflop { get { return calledfivebetpreflop; } set { calledfivebetpreflop = value; } }
        private int raisedfivebetpreflop = 0;
        public int RaisedFiveBetPreflop { get { return raisedfivebetpreflop; } set { raisedfivebetpreflop = value; } }

        /// <summary>
        /// Each list holds one label per qualifying hand, made by AddTrackedCards: the dealt cards
        /// when known, otherwise an outcome tag. One hand can land in several lists. The getters
        /// return the live lists, so changes a caller makes through them show up here.
        /// </summary>
        private List<string> threeBetHoleCards = new List<string>();
        public List<string> ThreeBetHoleCards { get { return threeBetHoleCards; } }
        private List<string> callThreeBetHoleCards = new List<string>();
        public List<string> CallThreeBetHoleCards { get { return callThreeBetHoleCards; } }
        private List<string> fourBetHoleCards = new List<string>();
        public List<string> FourBetHoleCards { get { return fourBetHoleCards; } }
        private List<string> callFourBetHoleCards = new List<string>();
        public List<string> CallFourBetHoleCards { get { return callFourBetHoleCards; } }
        private List<string> limpReraiseHoleCards = new List<string>();
        public List<string> LimpReraiseHoleCards { get { return limpReraiseHoleCards; } }
        private List<string> raiseTwoRaisersHoleCards = new List<string>();
        public List<string> RaiseTwoRaisersHoleCards { get { return raiseTwoRaisersHoleCards; } }
        private List<string> callTwoRaisersHoleCards = new List<string>();
        public List<string> CallTwoRaisersHoleCards { get { return callTwoRaisersHoleCards; } }


        /// <summary>
        /// Builds a new instance whose counters are the field-by-field sums of both operands and
        /// whose timestamp is the later of the two. Both operands must be non-null. The seven
        /// hole-card lists and SkipStreetActions are not assigned here, so the result keeps its own
        /// newly created empty lists and a false flag.
        /// </summary>
        public static CompiledStats operator +(CompiledStats CS1, CompiledStats CS2)
        {
            CompiledStats CSNew = new CompiledStats();
            CSNew.totalPostFlopStreetsSeen = CS1.TotalPostFlopStreetsSeen + CS2.TotalPostFlopStreetsSeen;
            CSNew.totalAggressivePostFlopStreets = CS1.TotalAggressivePostFlopStreets + CS2.TotalAggressivePostFlopStreets;
            CSNew.sawFlop = CS1.SawFlop + CS2.SawFlop;
            CSNew.totalPostFlopBetsOrRaises = CS1.TotalPostFlopBetsOrRaises + CS2.TotalPostFlopBetsOrRaises;
            CSNew.totalPostFlopCalls = CS1.TotalPostFlopCalls + CS2.TotalPostFlopCalls;
            CSNew.totalHands = CS1.TotalHands + CS2.TotalHands;
            // On equal timestamps CS2's value is taken, which is the same date either way.
            if (CS1.lastHandTimeStamp > CS2.lastHandTimeStamp) CSNew.lastHandTimeStamp = CS1.LastHandTimeStamp; else CSNew.lastHandTimeStamp = CS2.LastHandTimeStamp;
            // Reads the capped TotalAmountWon getter, so an operand whose stored total is above
            // Decimal.MaxValue/100 contributes exactly that bound.
            CSNew.totalAmountWon = CS1.TotalAmountWon + CS2.TotalAmountWon;
            CSNew.totalRake = CS1.TotalRake + CS2.TotalRake;
            CSNew.totalBBsWon = CS1.TotalBBsWon + CS2.TotalBBsWon;
            CSNew.vpipHands = CS1.VPIPHands + CS2.VPIPHands;
            CSNew.pfrHands = CS1.PFRHands + CS2.PFRHands;

            CSNew.couldColdCall = CS1.CouldColdCall + CS2.CouldColdCall;
            CSNew.didColdCall = CS1.DidColdCall + CS2.DidColdCall;
            CSNew.couldThreeBet = CS1.CouldThreeBet + CS2.CouldThreeBet;
            CSNew.didThreeBet = CS1.DidThreeBet + CS2.DidThreeBet;
            CSNew.couldSqueeze = CS1.CouldSqueeze + CS2.CouldSqueeze;
            CSNew.didSqueeze = CS1.DidSqueeze + CS2.DidSqueeze;
            CSNew.facingTwoRaisers = CS1.FacingTwoRaisers + CS2.FacingTwoRaisers;
            CSNew.raisedTwoRaisers = CS1.RaisedTwoRaisers + CS2.RaisedTwoRaisers;
            CSNew.calledTwoRaisers = CS1.CalledTwoRaisers + CS2.CalledTwoRaisers;
            CSNew.sBStealAttempted = CS1.SBStealAttempted + CS2.SBStealAttempted;
            CSNew.sBStealDefended = CS1.SBStealDefended + CS2.SBStealDefended;
            CSNew.sBStealReraised = CS1.SBStealReraised + CS2.SBStealReraised;
            CSNew.bBStealAttempted = CS1.BBStealAttempted + CS2.BBStealAttempted;
            CSNew.bBStealDefended = CS1.BBStealDefended + CS2.BBStealDefended;
            CSNew.bBStealReraised = CS1.BBStealReraised + CS2.BBStealReraised;

            if (!CSNew.SkipStreetActions)
            {
                // Walks CS1's array length and writes each merged slot into CSNew, replacing the
                // PostFlopActions object that CSNew's field initializer created for that index.
                for (int i = 0; i < CS1.PostFlopAction.Length; i++)
                {
                    // The per-slot merge relies on PostFlopActions' own + operator.
                    CSNew.PostFlopAction[i] = CS1.PostFlopAction[i] + CS2.PostFlopAction[i];
                }
            }
            
            // Some lines below read getters and others read private fields of CS1 and CS2
            // directly, which the operator may do because it is inside the class. Except for
            // TotalAmountWon, the getters are plain returns, so both forms give the same value.
            CSNew.sawShowdown = CS1.SawShowdown + CS2.SawShowdown;
            CSNew.wonShowdown = CS1.WonShowdown + CS2.WonShowdown;
            CSNew.sawNonSmallShowdown = CS1.SawNonSmallShowdown + CS2.SawNonSmallShowdown;
            CSNew.wonNonSmallShowdown = CS1.WonNonSmallShowdown + CS2.WonNonSmallShowdown;
            CSNew.sawLargeShowdown = CS1.SawLargeShowdown + CS2.SawLargeShowdown;
            CSNew.wonLargeShowdown = CS1.WonLargeShowdown + CS2.WonLargeShowdown;
            CSNew.sawNonSmallShowdownLimpedFlop = CS1.SawNonSmallShowdownLimpedFlop + CS2.SawNonSmallShowdownLimpedFlop;
            CSNew.wonNonSmallShowdownLimpedFlop = CS1.WonNonSmallShowdownLimpedFlop + CS2.WonNonSmallShowdownLimpedFlop;
            CSNew.sawLargeShowdownLimpedFlop = CS1.SawLargeShowdownLimpedFlop + CS2.SawLargeShowdownLimpedFlop;
            CSNew.wonLargeShowdownLimpedFlop = CS1.WonLargeShowdownLimpedFlop + CS2.WonLargeShowdownLimpedFlop;
            
            CSNew.wonHand = CS1.WonHand + CS2.WonHand;
            CSNew.wonHandWhenSawFlop = CS1.WonHandWhenSawFlop + CS2.WonHandWhenSawFlop;
            CSNew.wonHandWhenSawTurn = CS1.WonHandWhenSawTurn + CS2.WonHandWhenSawTurn;
            CSNew.wonHandWhenSawRiver = CS1.WonHandWhenSawRiver + CS2.WonHandWhenSawRiver;
            CSNew.facedThreeBet = CS1.FacedThreeBet + CS2.FacedThreeBet;
            CSNew.foldedtoThreeBet = CS1.FoldedtoThreeBet + CS2.FoldedtoThreeBet;
            CSNew.calledThreeBet = CS1.CalledThreeBet + CS2.CalledThreeBet;
            CSNew.raisedThreeBet = CS1.RaisedThreeBet + CS2.RaisedThreeBet;
            CSNew.facedFourBet = CS1.FacedFourBet + CS2.FacedFourBet;
            CSNew.foldedtoFourBet = CS1.FoldedtoFourBet + CS2.FoldedtoFourBet;
            CSNew.calledFourBet = CS1.CalledFourBet + CS2.CalledFourBet;
            CSNew.raisedFourBet = CS1.RaisedFourBet + CS2.RaisedFourBet;
            CSNew.flopContinuationBetPossible = CS1.FlopContinuationBetPossible + CS2.FlopContinuationBetPossible;
            CSNew.flopContinuationBetMade = CS1.FlopContinuationBetMade + CS2.FlopContinuationBetMade;
            CSNew.turnContinuationBetPossible = CS1.TurnContinuationBetPossible + CS2.TurnContinuationBetPossible;
            CSNew.turnContinuationBetMade = CS1.TurnContinuationBetMade + CS2.TurnContinuationBetMade;
            CSNew.riverContinuationBetPossible = CS1.RiverContinuationBetPossible + CS2.RiverContinuationBetPossible;
            CSNew.riverContinuationBetMade = CS1.RiverContinuationBetMade + CS2.RiverContinuationBetMade;
            CSNew.facingFlopContinuationBet = CS1.FacingFlopContinuationBet + CS2.FacingFlopContinuationBet;
            CSNew.foldedToFlopContinuationBet = CS1.FoldedToFlopContinuationBet + CS2.FoldedToFlopContinuationBet;
            CSNew.calledFlopContinuationBet = CS1.calledFlopContinuationBet + CS2.calledFlopContinuationBet;
            CSNew.raisedFlopContinuationBet = CS1.raisedFlopContinuationBet + CS2.raisedFlopContinuationBet;
            CSNew.facingTurnContinuationBet = CS1.FacingTurnContinuationBet + CS2.FacingTurnContinuationBet;
            CSNew.foldedToTurnContinuationBet = CS1.FoldedToTurnContinuationBet + CS2.FoldedToTurnContinuationBet;
            CSNew.calledTurnContinuationBet = CS1.calledTurnContinuationBet + CS2.calledTurnContinuationBet;
            CSNew.raisedTurnContinuationBet = CS1.raisedTurnContinuationBet + CS2.raisedTurnContinuationBet;
            CSNew.facingRiverContinuationBet = CS1.FacingRiverContinuationBet + CS2.FacingRiverContinuationBet;
            CSNew.foldedToRiverContinuationBet = CS1.FoldedToRiverContinuationBet + CS2.FoldedToRiverContinuationBet;
            CSNew.calledRiverContinuationBet = CS1.calledRiverContinuationBet + CS2.calledRiverContinuationBet;
            CSNew.raisedRiverContinuationBet = CS1.raisedRiverContinuationBet + CS2.raisedRiverContinuationBet;


            CSNew.bigBetPreflopSawShowdown = CS1.BigBetPreflopSawShowdown + CS2.BigBetPreflopSawShowdown;
            CSNew.bigBetFlopSawShowdown = CS1.BigBetFlopSawShowdown + CS2.BigBetFlopSawShowdown;
            CSNew.bigBetTurnSawShowdown = CS1.BigBetTurnSawShowdown + CS2.BigBetTurnSawShowdown;
            CSNew.bigBetRiverSawShowdown = CS1.BigBetRiverSawShowdown + CS2.BigBetRiverSawShowdown;
            CSNew.bigCallPreflopSawShowdown = CS1.BigCallPreflopSawShowdown + CS2.BigCallPreflopSawShowdown;
            CSNew.bigCallFlopSawShowdown = CS1.BigCallFlopSawShowdown + CS2.BigCallFlopSawShowdown;
            CSNew.bigCallTurnSawShowdown = CS1.BigCallTurnSawShowdown + CS2.BigCallTurnSawShowdown;
            CSNew.bigCallRiverSawShowdown = CS1.BigCallRiverSawShowdown + CS2.BigCallRiverSawShowdown;

            CSNew.bigBetPreflopWonShowdown = CS1.BigBetPreflopWonShowdown + CS2.BigBetPreflopWonShowdown;
            CSNew.bigBetFlopWonShowdown = CS1.BigBetFlopWonShowdown + CS2.BigBetFlopWonShowdown;
            CSNew.bigBetTurnWonShowdown = CS1.BigBetTurnWonShowdown + CS2.BigBetTurnWonShowdown;
            CSNew.bigBetRiverWonShowdown = CS1.BigBetRiverWonShowdown + CS2.BigBetRiverWonShowdown;
            CSNew.bigCallPreflopWonShowdown = CS1.BigCallPreflopWonShowdown + CS2.BigCallPreflopWonShowdown;
            CSNew.bigCallFlopWonShowdown = CS1.BigCallFlopWonShowdown + CS2.BigCallFlopWonShowdown;
            CSNew.bigCallTurnWonShowdown = CS1.BigCallTurnWonShowdown + CS2.BigCallTurnWonShowdown;
            CSNew.bigCallRiverWonShowdown = CS1.BigCallRiverWonShowdown + CS2.BigCallRiverWonShowdown;


            CSNew.flopCheckRaiseSawShowdown = CS1.FlopCheckRaiseSawShowdown + CS2.FlopCheckRaiseSawShowdown;
            CSNew.flopCheckRaiseWonShowdown = CS1.FlopCheckRaiseWonShowdown + CS2.FlopCheckRaiseWonShowdown;
            CSNew.turnCheckRaiseSawShowdown = CS1.TurnCheckRaiseSawShowdown + CS2.TurnCheckRaiseSawShowdown;
            CSNew.turnCheckRaiseWonShowdown = CS1.TurnCheckRaiseWonShowdown + CS2.TurnCheckRaiseWonShowdown;
            CSNew.riverCheckRaiseSawShowdown = CS1.RiverCheckRaiseSawShowdown + CS2.RiverCheckRaiseSawShowdown;
            CSNew.riverCheckRaiseWonShowdown = CS1.RiverCheckRaiseWonShowdown + CS2.RiverCheckRaiseWonShowdown;
            CSNew.flopRaiseSawShowdown = CS1.FlopRaiseSawShowdown + CS2.FlopRaiseSawShowdown;
            CSNew.flopRaiseWonShowdown = CS1.FlopRaiseWonShowdown + CS2.FlopRaiseWonShowdown;
            CSNew.turnRaiseSawShowdown = CS1.TurnRaiseSawShowdown + CS2.TurnRaiseSawShowdown;
            CSNew.turnRaiseWonShowdown = CS1.TurnRaiseWonShowdown + CS2.TurnRaiseWonShowdown;
            CSNew.riverRaiseSawShowdown = CS1.RiverRaiseSawShowdown + CS2.RiverRaiseSawShowdown;
            CSNew.riverRaiseWonShowdown = CS1.RiverRaiseWonShowdown + CS2.RiverRaiseWonShowdown;
            CSNew.flopReRaiseSawShowdown = CS1.FlopReRaiseSawShowdown + CS2.FlopReRaiseSawShowdown;
            CSNew.flopReRaiseWonShowdown = CS1.FlopReRaiseWonShowdown + CS2.FlopReRaiseWonShowdown;
            CSNew.turnReRaiseSawShowdown = CS1.TurnReRaiseSawShowdown + CS2.TurnReRaiseSawShowdown;
            CSNew.turnReRaiseWonShowdown = CS1.TurnReRaiseWonShowdown + CS2.TurnReRaiseWonShowdown;
            CSNew.riverReRaiseSawShowdown = CS1.RiverReRaiseSawShowdown + CS2.RiverReRaiseSawShowdown;
            CSNew.riverReRaiseWonShowdown = CS1.RiverReRaiseWonShowdown + CS2.RiverReRaiseWonShowdown;
            CSNew.flopCheckFoldOOPPassOnCB = CS1.FlopCheckFoldOOPPassOnCB + CS2.FlopCheckFoldOOPPassOnCB;
            CSNew.flopCheckCallOOPPassOnCB = CS1.FlopCheckCallOOPPassOnCB + CS2.FlopCheckCallOOPPassOnCB;
            CSNew.flopCheckRaiseOOPPassOnCB = CS1.FlopCheckRaiseOOPPassOnCB + CS2.FlopCheckRaiseOOPPassOnCB;
            CSNew.turnCheckFoldOOPPassOnCB = CS1.TurnCheckFoldOOPPassOnCB + CS2.TurnCheckFoldOOPPassOnCB;
            CSNew.turnCheckCallOOPPassOnCB = CS1.TurnCheckCallOOPPassOnCB + CS2.TurnCheckCallOOPPassOnCB;
            CSNew.turnCheckRaiseOOPPassOnCB = CS1.TurnCheckRaiseOOPPassOnCB + CS2.TurnCheckRaiseOOPPassOnCB;
            CSNew.turnFoldIPPassOnFlopCB = CS1.TurnFoldIPPassOnFlopCB + CS2.TurnFoldIPPassOnFlopCB;
            CSNew.turnCallIPPassOnFlopCB = CS1.TurnCallIPPassOnFlopCB + CS2.TurnCallIPPassOnFlopCB;
            CSNew.turnRaiseIPPassOnFlopCB = CS1.TurnRaiseIPPassOnFlopCB + CS2.TurnRaiseIPPassOnFlopCB;
            CSNew.riverFoldIPPassOnTurnCB = CS1.RiverFoldIPPassOnTurnCB + CS2.RiverFoldIPPassOnTurnCB;
            CSNew.riverCallIPPassOnTurnCB = CS1.RiverCallIPPassOnTurnCB + CS2.RiverCallIPPassOnTurnCB;
            CSNew.riverRaiseIPPassOnTurnCB = CS1.RiverRaiseIPPassOnTurnCB + CS2.RiverRaiseIPPassOnTurnCB;

            // Every counter needs its own line in this operator. A counter added to the class
            // without one reads zero in every merged result, whatever the operands hold.
            CSNew.earlyUOHands = CS1.EarlyUOHands + CS2.EarlyUOHands;
            CSNew.earlyUOVPIP = CS1.EarlyUOVPIP + CS2.EarlyUOVPIP;
            CSNew.earlyUOPFR = CS1.EarlyUOPFR + CS2.EarlyUOPFR;
            CSNew.middleUOHands = CS1.MiddleUOHands + CS2.MiddleUOHands;
            CSNew.middleUOVPIP = CS1.MiddleUOVPIP + CS2.MiddleUOVPIP;
            CSNew.middleUOPFR = CS1.MiddleUOPFR + CS2.MiddleUOPFR;
            CSNew.cutoffUOHands = CS1.CutoffUOHands + CS2.CutoffUOHands;
            CSNew.cutoffUOVPIP = CS1.CutoffUOVPIP + CS2.CutoffUOVPIP;
            CSNew.cutoffUOPFR = CS1.CutoffUOPFR + CS2.CutoffUOPFR;
            CSNew.buttonUOHands = CS1.ButtonUOHands + CS2.ButtonUOHands;
            CSNew.buttonUOVPIP = CS1.ButtonUOVPIP + CS2.ButtonUOVPIP;
            CSNew.buttonUOPFR = CS1.ButtonUOPFR + CS2.ButtonUOPFR;
            CSNew.smallBlindUOHands = CS1.SmallBlindUOHands + CS2.SmallBlindUOHands;
            CSNew.smallBlindUOVPIP = CS1.SmallBlindUOVPIP + CS2.SmallBlindUOVPIP;
            CSNew.smallBlindUOPFR = CS1.SmallBlindUOPFR + CS2.SmallBlindUOPFR;
            CSNew.bigBlindUOHands = CS1.BigBlindUOHands + CS2.BigBlindUOHands;
            CSNew.bigBlindUOVPIP = CS1.BigBlindUOVPIP + CS2.BigBlindUOVPIP;
            CSNew.bigBlindUOPFR = CS1.BigBlindUOPFR + CS2.BigBlindUOPFR;
            CSNew.early1LimperHands = CS1.Early1LimperHands + CS2.Early1LimperHands;
            CSNew.early1LimperVPIP = CS1.Early1LimperVPIP + CS2.Early1LimperVPIP;
            CSNew.early1LimperPFR = CS1.Early1LimperPFR + CS2.Early1LimperPFR;
            CSNew.middle1LimperHands = CS1.Middle1LimperHands + CS2.Middle1LimperHands;
            CSNew.middle1LimperVPIP = CS1.Middle1LimperVPIP + CS2.Middle1LimperVPIP;
            CSNew.middle1LimperPFR = CS1.Middle1LimperPFR + CS2.Middle1LimperPFR;
            CSNew.cutoff1LimperHands = CS1.Cutoff1LimperHands + CS2.Cutoff1LimperHands;
            CSNew.cutoff1LimperVPIP = CS1.Cutoff1LimperVPIP + CS2.Cutoff1LimperVPIP;
            CSNew.cutoff1LimperPFR = CS1.Cutoff1LimperPFR + CS2.Cutoff1LimperPFR;
            CSNew.button1LimperHands = CS1.Button1LimperHands + CS2.Button1LimperHands;
            CSNew.button1LimperVPIP = CS1.Button1LimperVPIP + CS2.Button1LimperVPIP;
            CSNew.button1LimperPFR = CS1.Button1LimperPFR + CS2.Button1LimperPFR;
            CSNew.smallBlind1LimperHands = CS1.SmallBlind1LimperHands + CS2.SmallBlind1LimperHands;
            CSNew.smallBlind1LimperVPIP = CS1.SmallBlind1LimperVPIP + CS2.SmallBlind1LimperVPIP;
            CSNew.smallBlind1LimperPFR = CS1.SmallBlind1LimperPFR + CS2.SmallBlind1LimperPFR;
            CSNew.bigBlind1LimperHands = CS1.BigBlind1LimperHands + CS2.BigBlind1LimperHands;
            CSNew.bigBlind1LimperVPIP = CS1.BigBlind1LimperVPIP + CS2.BigBlind1LimperVPIP;
            CSNew.bigBlind1LimperPFR = CS1.BigBlind1LimperPFR + CS2.BigBlind1LimperPFR;
            CSNew.early2orMoreLimpersHands = CS1.Early2orMoreLimpersHands + CS2.Early2orMoreLimpersHands;
            CSNew.early2orMoreLimpersVPIP = CS1.Early2orMoreLimpersVPIP + CS2.Early2orMoreLimpersVPIP;
            CSNew.early2orMoreLimpersPFR = CS1.Early2orMoreLimpersPFR + CS2.Early2orMoreLimpersPFR;
            CSNew.middle2orMoreLimpersHands = CS1.Middle2orMoreLimpersHands + CS2.Middle2orMoreLimpersHands;
            CSNew.middle2orMoreLimpersVPIP = CS1.Middle2orMoreLimpersVPIP + CS2.Middle2orMoreLimpersVPIP;
            CSNew.middle2orMoreLimpersPFR = CS1.Middle2orMoreLimpersPFR + CS2.Middle2orMoreLimpersPFR;
            CSNew.cutoff2orMoreLimpersHands = CS1.Cutoff2orMoreLimpersHands + CS2.Cutoff2orMoreLimpersHands;
            CSNew.cutoff2orMoreLimpersVPIP = CS1.Cutoff2orMoreLimpersVPIP + CS2.Cutoff2orMoreLimpersVPIP;
            CSNew.cutoff2orMoreLimpersPFR = CS1.Cutoff2orMoreLimpersPFR + CS2.Cutoff2orMoreLimpersPFR;
            CSNew.button2orMoreLimpersHands = CS1.Button2orMoreLimpersHands + CS2.Button2orMoreLimpersHands;
            CSNew.button2orMoreLimpersVPIP = CS1.Button2orMoreLimpersVPIP + CS2.Button2orMoreLimpersVPIP;
            CSNew.button2orMoreLimpersPFR = CS1.Button2orMoreLimpersPFR + CS2.Button2orMoreLimpersPFR;
            CSNew.smallBlind2orMoreLimpersHands = CS1.SmallBlind2orMoreLimpersHands + CS2.SmallBlind2orMoreLimpersHands;
            CSNew.smallBlind2orMoreLimpersVPIP = CS1.SmallBlind2orMoreLimpersVPIP + CS2.SmallBlind2orMoreLimpersVPIP;
            CSNew.smallBlind2orMoreLimpersPFR = CS1.SmallBlind2orMoreLimpersPFR + CS2.SmallBlind2orMoreLimpersPFR;
            CSNew.bigBlind2orMoreLimpersHands = CS1.BigBlind2orMoreLimpersHands + CS2.BigBlind2orMoreLimpersHands;
            CSNew.bigBlind2orMoreLimpersVPIP = CS1.BigBlind2orMoreLimpersVPIP + CS2.BigBlind2orMoreLimpersVPIP;
            CSNew.bigBlind2orMoreLimpersPFR = CS1.BigBlind2orMoreLimpersPFR + CS2.BigBlind2orMoreLimpersPFR;
            CSNew.early1RaiserHands = CS1.Early1RaiserHands + CS2.Early1RaiserHands;
            CSNew.early1RaiserVPIP = CS1.Early1RaiserVPIP + CS2.Early1RaiserVPIP;
            CSNew.early1RaiserPFR = CS1.Early1RaiserPFR + CS2.Early1RaiserPFR;
            CSNew.middle1RaiserHands = CS1.Middle1RaiserHands + CS2.Middle1RaiserHands;
            CSNew.middle1RaiserVPIP = CS1.Middle1RaiserVPIP + CS2.Middle1RaiserVPIP;
            CSNew.middle1RaiserPFR = CS1.Middle1RaiserPFR + CS2.Middle1RaiserPFR;
            CSNew.cutoff1RaiserHands = CS1.Cutoff1RaiserHands + CS2.Cutoff1RaiserHands;
            CSNew.cutoff1RaiserVPIP = CS1.Cutoff1RaiserVPIP + CS2.Cutoff1RaiserVPIP;
            CSNew.cutoff1RaiserPFR = CS1.Cutoff1RaiserPFR + CS2.Cutoff1RaiserPFR;
            CSNew.button1RaiserHands = CS1.Button1RaiserHands + CS2.Button1RaiserHands;
            CSNew.button1RaiserVPIP = CS1.Button1RaiserVPIP + CS2.Button1RaiserVPIP;
            CSNew.button1RaiserPFR = CS1.Button1RaiserPFR + CS2.Button1RaiserPFR;
            CSNew.smallBlind1RaiserHands = CS1.SmallBlind1RaiserHands + CS2.SmallBlind1RaiserHands;
            CSNew.smallBlind1RaiserVPIP = CS1.SmallBlind1RaiserVPIP + CS2.SmallBlind1RaiserVPIP;
            CSNew.smallBlind1RaiserPFR = CS1.SmallBlind1RaiserPFR + CS2.SmallBlind1RaiserPFR;
            CSNew.bigBlind1RaiserHands = CS1.BigBlind1RaiserHands + CS2.BigBlind1RaiserHands;
            CSNew.bigBlind1RaiserVPIP = CS1.BigBlind1RaiserVPIP + CS2.BigBlind1RaiserVPIP;
            CSNew.bigBlind1RaiserPFR = CS1.BigBlind1RaiserPFR + CS2.BigBlind1RaiserPFR;
            CSNew.early1RaiserPlusCallerHands = CS1.Early1RaiserPlusCallerHands + CS2.Early1RaiserPlusCallerHands;
            CSNew.early1RaiserPlusCallerVPIP = CS1.Early1RaiserPlusCallerVPIP + CS2.Early1RaiserPlusCallerVPIP;
            CSNew.early1RaiserPlusCallerPFR = CS1.Early1RaiserPlusCallerPFR + CS2.Early1RaiserPlusCallerPFR;
            CSNew.middle1RaiserPlusCallerHands = CS1.Middle1RaiserPlusCallerHands + CS2.Middle1RaiserPlusCallerHands;
            CSNew.middle1RaiserPlusCallerVPIP = CS1.Middle1RaiserPlusCallerVPIP + CS2.Middle1RaiserPlusCallerVPIP;
            CSNew.middle1RaiserPlusCallerPFR = CS1.Middle1RaiserPlusCallerPFR + CS2.Middle1RaiserPlusCallerPFR;
            CSNew.cutoff1RaiserPlusCallerHands = CS1.Cutoff1RaiserPlusCallerHands + CS2.Cutoff1RaiserPlusCallerHands;
            CSNew.cutoff1RaiserPlusCallerVPIP = CS1.Cutoff1RaiserPlusCallerVPIP + CS2.Cutoff1RaiserPlusCallerVPIP;
            CSNew.cutoff1RaiserPlusCallerPFR = CS1.Cutoff1RaiserPlusCallerPFR + CS2.Cutoff1RaiserPlusCallerPFR;
            CSNew.button1RaiserPlusCallerHands = CS1.Button1RaiserPlusCallerHands + CS2.Button1RaiserPlusCallerHands;
            CSNew.button1RaiserPlusCallerVPIP = CS1.Button1RaiserPlusCallerVPIP + CS2.Button1RaiserPlusCallerVPIP;
            CSNew.button1RaiserPlusCallerPFR = CS1.Button1RaiserPlusCallerPFR + CS2.Button1RaiserPlusCallerPFR;
            CSNew.smallBlind1RaiserPlusCallerHands = CS1.SmallBlind1RaiserPlusCallerHands + CS2.SmallBlind1RaiserPlusCallerHands;
            CSNew.smallBlind1RaiserPlusCallerVPIP = CS1.SmallBlind1RaiserPlusCallerVPIP + CS2.SmallBlind1RaiserPlusCallerVPIP;
            CSNew.smallBlind1RaiserPlusCallerPFR = CS1.SmallBlind1RaiserPlusCallerPFR + CS2.SmallBlind1RaiserPlusCallerPFR;
            CSNew.bigBlind1RaiserPlusCallerHands = CS1.BigBlind1RaiserPlusCallerHands + CS2.BigBlind1RaiserPlusCallerHands;
            CSNew.bigBlind1RaiserPlusCallerVPIP = CS1.BigBlind1RaiserPlusCallerVPIP + CS2.BigBlind1RaiserPlusCallerVPIP;
            CSNew.bigBlind1RaiserPlusCallerPFR = CS1.BigBlind1RaiserPlusCallerPFR + CS2.BigBlind1RaiserPlusCallerPFR;
            CSNew.early2RaisersHands = CS1.Early2RaisersHands + CS2.Early2RaisersHands;
            CSNew.early2RaisersVPIP = CS1.Early2RaisersVPIP + CS2.Early2RaisersVPIP;
            CSNew.early2RaisersPFR = CS1.Early2RaisersPFR + CS2.Early2RaisersPFR;
            CSNew.middle2RaisersHands = CS1.Middle2RaisersHands + CS2.Middle2RaisersHands;
            CSNew.middle2RaisersVPIP = CS1.Middle2RaisersVPIP + CS2.Middle2RaisersVPIP;
            CSNew.middle2RaisersPFR = CS1.Middle2RaisersPFR + CS2.Middle2RaisersPFR;
            CSNew.cutoff2RaisersHands = CS1.Cutoff2RaisersHands + CS2.Cutoff2RaisersHands;
            CSNew.cutoff2RaisersVPIP = CS1.Cutoff2RaisersVPIP + CS2.Cutoff2RaisersVPIP;
            CSNew.cutoff2RaisersPFR = CS1.Cutoff2RaisersPFR + CS2.Cutoff2RaisersPFR;
            CSNew.button2RaisersHands = CS1.Button2RaisersHands + CS2.Button2RaisersHands;
            CSNew.button2RaisersVPIP = CS1.Button2RaisersVPIP + CS2.Button2RaisersVPIP;
            CSNew.button2RaisersPFR = CS1.Button2RaisersPFR + CS2.Button2RaisersPFR;
            CSNew.smallBlind2RaisersHands = CS1.SmallBlind2RaisersHands + CS2.SmallBlind2RaisersHands;
            CSNew.smallBlind2RaisersVPIP = CS1.SmallBlind2RaisersVPIP + CS2.SmallBlind2RaisersVPIP;
            CSNew.smallBlind2RaisersPFR = CS1.SmallBlind2RaisersPFR + CS2.SmallBlind2RaisersPFR;
            CSNew.bigBlind2RaisersHands = CS1.BigBlind2RaisersHands + CS2.BigBlind2RaisersHands;
            CSNew.bigBlind2RaisersVPIP = CS1.BigBlind2RaisersVPIP + CS2.BigBlind2RaisersVPIP;
            CSNew.bigBlind2RaisersPFR = CS1.BigBlind2RaisersPFR + CS2.BigBlind2RaisersPFR;
            // The ep_vs through sb_vs lines list call, then fold, then raise. The order has no
            // effect because each line writes a different field.
            CSNew.ep_vs_raise_ip_call = CS1.Ep_vs_raise_ip_call + CS2.Ep_vs_raise_ip_call;
            CSNew.ep_vs_raise_ip_fold = CS1.Ep_vs_raise_ip_fold + CS2.Ep_vs_raise_ip_fold;
            CSNew.ep_vs_raise_ip_raise = CS1.Ep_vs_raise_ip_raise + CS2.Ep_vs_raise_ip_raise;
            CSNew.ep_vs_raise_oop_call = CS1.Ep_vs_raise_oop_call + CS2.Ep_vs_raise_oop_call;
            CSNew.ep_vs_raise_oop_fold = CS1.Ep_vs_raise_oop_fold + CS2.Ep_vs_raise_oop_fold;
            CSNew.ep_vs_raise_oop_raise = CS1.Ep_vs_raise_oop_raise + CS2.Ep_vs_raise_oop_raise;
            CSNew.mp_vs_raise_ip_call = CS1.Mp_vs_raise_ip_call + CS2.Mp_vs_raise_ip_call;
            CSNew.mp_vs_raise_ip_fold = CS1.Mp_vs_raise_ip_fold + CS2.Mp_vs_raise_ip_fold;
            CSNew.mp_vs_raise_ip_raise = CS1.Mp_vs_raise_ip_raise + CS2.Mp_vs_raise_ip_raise;
            CSNew.mp_vs_raise_oop_call = CS1.Mp_vs_raise_oop_call + CS2.Mp_vs_raise_oop_call;
            CSNew.mp_vs_raise_oop_fold = CS1.Mp_vs_raise_oop_fold + CS2.Mp_vs_raise_oop_fold;
            CSNew.mp_vs_raise_oop_raise = CS1.Mp_vs_raise_oop_raise + CS2.Mp_vs_raise_oop_raise;
            CSNew.co_vs_raise_ip_call = CS1.Co_vs_raise_ip_call + CS2.Co_vs_raise_ip_call;
            CSNew.co_vs_raise_ip_fold = CS1.Co_vs_raise_ip_fold + CS2.Co_vs_raise_ip_fold;
            CSNew.co_vs_raise_ip_raise = CS1.Co_vs_raise_ip_raise + CS2.Co_vs_raise_ip_raise;
            CSNew.co_vs_raise_oop_call = CS1.Co_vs_raise_oop_call + CS2.Co_vs_raise_oop_call;
            CSNew.co_vs_raise_oop_fold = CS1.Co_vs_raise_oop_fold + CS2.Co_vs_raise_oop_fold;
            CSNew.co_vs_raise_oop_raise = CS1.Co_vs_raise_oop_raise + CS2.Co_vs_raise_oop_raise;
            CSNew.bt_vs_raise_oop_call = CS1.Bt_vs_raise_oop_call + CS2.Bt_vs_raise_oop_call;
            CSNew.bt_vs_raise_oop_fold = CS1.Bt_vs_raise_oop_fold + CS2.Bt_vs_raise_oop_fold;
            CSNew.bt_vs_raise_oop_raise = CS1.Bt_vs_raise_oop_raise + CS2.Bt_vs_raise_oop_raise;
            CSNew.sb_vs_raise_ip_call = CS1.Sb_vs_raise_ip_call + CS2.Sb_vs_raise_ip_call;
            CSNew.sb_vs_raise_ip_fold = CS1.Sb_vs_raise_ip_fold + CS2.Sb_vs_raise_ip_fold;
            CSNew.sb_vs_raise_ip_raise = CS1.Sb_vs_raise_ip_raise + CS2.Sb_vs_raise_ip_raise;
            CSNew.vs_ep_raise_ip_call = CS1.Vs_ep_raise_ip_call + CS2.Vs_ep_raise_ip_call;
            CSNew.vs_ep_raise_ip_fold = CS1.Vs_ep_raise_ip_fold + CS2.Vs_ep_raise_ip_fold;
            CSNew.vs_ep_raise_ip_raise = CS1.Vs_ep_raise_ip_raise + CS2.Vs_ep_raise_ip_raise;
            CSNew.vs_ep_raise_oop_call = CS1.Vs_ep_raise_oop_call + CS2.Vs_ep_raise_oop_call;
            CSNew.vs_ep_raise_oop_fold = CS1.Vs_ep_raise_oop_fold + CS2.Vs_ep_raise_oop_fold;
            CSNew.vs_ep_raise_oop_raise = CS1.Vs_ep_raise_oop_raise + CS2.Vs_ep_raise_oop_raise;
            CSNew.vs_mp_raise_ip_call = CS1.Vs_mp_raise_ip_call + CS2.Vs_mp_raise_ip_call;
            CSNew.vs_mp_raise_ip_fold = CS1.Vs_mp_raise_ip_fold + CS2.Vs_mp_raise_ip_fold;
            CSNew.vs_mp_raise_ip_raise = CS1.Vs_mp_raise_ip_raise + CS2.Vs_mp_raise_ip_raise;
            CSNew.vs_mp_raise_oop_call = CS1.Vs_mp_raise_oop_call + CS2.Vs_mp_raise_oop_call;
            CSNew.vs_mp_raise_oop_fold = CS1.Vs_mp_raise_oop_fold + CS2.Vs_mp_raise_oop_fold;
            CSNew.vs_mp_raise_oop_raise = CS1.Vs_mp_raise_oop_raise + CS2.Vs_mp_raise_oop_raise;
            CSNew.vs_co_raise_ip_call = CS1.Vs_co_raise_ip_call + CS2.Vs_co_raise_ip_call;
            CSNew.vs_co_raise_ip_fold = CS1.Vs_co_raise_ip_fold + CS2.Vs_co_raise_ip_fold;
            CSNew.vs_co_raise_ip_raise = CS1.Vs_co_raise_ip_raise + CS2.Vs_co_raise_ip_raise;
            CSNew.vs_co_raise_oop_call = CS1.Vs_co_raise_oop_call + CS2.Vs_co_raise_oop_call;
            CSNew.vs_co_raise_oop_fold = CS1.Vs_co_raise_oop_fold + CS2.Vs_co_raise_oop_fold;
            CSNew.vs_co_raise_oop_raise = CS1.Vs_co_raise_oop_raise + CS2.Vs_co_raise_oop_raise;
            CSNew.vs_bt_raise_oop_call = CS1.Vs_bt_raise_oop_call + CS2.Vs_bt_raise_oop_call;
            CSNew.vs_bt_raise_oop_fold = CS1.Vs_bt_raise_oop_fold + CS2.Vs_bt_raise_oop_fold;
            CSNew.vs_bt_raise_oop_raise = CS1.Vs_bt_raise_oop_raise + CS2.Vs_bt_raise_oop_raise;
            CSNew.vs_sb_raise_ip_call = CS1.Vs_sb_raise_ip_call + CS2.Vs_sb_raise_ip_call;
            CSNew.vs_sb_raise_ip_fold = CS1.Vs_sb_raise_ip_fold + CS2.Vs_sb_raise_ip_fold;
            CSNew.vs_sb_raise_ip_raise = CS1.Vs_sb_raise_ip_raise + CS2.Vs_sb_raise_ip_raise;
            // Counters from the squeeze group onward are summed from their private fields; their
            // properties would return the same values.
            CSNew.facingsqueezeascaller = CS1.facingsqueezeascaller + CS2.facingsqueezeascaller;
            CSNew.foldtosqueezeascaller = CS1.foldtosqueezeascaller + CS2.foldtosqueezeascaller;
            CSNew.facingsqueezeasfirstraiser = CS1.facingsqueezeasfirstraiser + CS2.facingsqueezeasfirstraiser;
            CSNew.foldtosqueezeasfirstraiser = CS1.foldtosqueezeasfirstraiser + CS2.foldtosqueezeasfirstraiser;
            CSNew.bbfacingsbcompletion = CS1.bbfacingsbcompletion + CS2.bbfacingsbcompletion;
            CSNew.bbraisesbcompletion = CS1.bbraisesbcompletion + CS2.bbraisesbcompletion;
            CSNew.facingflopcheckraise = CS1.facingflopcheckraise + CS2.facingflopcheckraise;
            CSNew.foldtoflopcheckraise = CS1.foldtoflopcheckraise + CS2.foldtoflopcheckraise;
            CSNew.facingturncheckraise = CS1.facingturncheckraise + CS2.facingturncheckraise;
            CSNew.foldtoturncheckraise = CS1.foldtoturncheckraise + CS2.foldtoturncheckraise;
            CSNew.facingrivercheckraise = CS1.facingrivercheckraise + CS2.facingrivercheckraise;
            CSNew.foldtorivercheckraise = CS1.foldtorivercheckraise + CS2.foldtorivercheckraise;
            CSNew.facingflopcbetip = CS1.facingflopcbetip + CS2.facingflopcbetip;
            CSNew.foldtoflopcbetip = CS1.foldtoflopcbetip + CS2.foldtoflopcbetip;
            CSNew.raiseflopcbetip = CS1.raiseflopcbetip + CS2.raiseflopcbetip;
            CSNew.callflopcbetip = CS1.callflopcbetip + CS2.callflopcbetip;
            CSNew.facingturncbetip = CS1.facingturncbetip + CS2.facingturncbetip;
            CSNew.foldtoturncbetip = CS1.foldtoturncbetip + CS2.foldtoturncbetip;
            CSNew.raiseturncbetip = CS1.raiseturncbetip + CS2.raiseturncbetip;
            CSNew.callturncbetip = CS1.callturncbetip + CS2.callturncbetip;
            CSNew.facingrivercbetip = CS1.facingrivercbetip + CS2.facingrivercbetip;
            CSNew.foldtorivercbetip = CS1.foldtorivercbetip + CS2.foldtorivercbetip;
            CSNew.raiserivercbetip = CS1.raiserivercbetip + CS2.raiserivercbetip;
            CSNew.callrivercbetip = CS1.callrivercbetip + CS2.callrivercbetip;
            CSNew.facingflopcbetoop = CS1.facingflopcbetoop + CS2.facingflopcbetoop;
            CSNew.foldtoflopcbetoop = CS1.foldtoflopcbetoop + CS2.foldtoflopcbetoop;
            CSNew.raiseflopcbetoop = CS1.raiseflopcbetoop + CS2.raiseflopcbetoop;
            CSNew.callflopcbetoop = CS1.callflopcbetoop + CS2.callflopcbetoop;
            CSNew.facingturncbetoop = CS1.facingturncbetoop + CS2.facingturncbetoop;
            CSNew.foldtoturncbetoop = CS1.foldtoturncbetoop + CS2.foldtoturncbetoop;
            CSNew.raiseturncbetoop = CS1.raiseturncbetoop + CS2.raiseturncbetoop;
            CSNew.callturncbetoop = CS1.callturncbetoop + CS2.callturncbetoop;
            CSNew.facingrivercbetoop = CS1.facingrivercbetoop + CS2.facingrivercbetoop;
            CSNew.foldtorivercbetoop = CS1.foldtorivercbetoop + CS2.foldtorivercbetoop;
            CSNew.raiserivercbetoop = CS1.raiserivercbetoop + CS2.raiserivercbetoop;
            CSNew.callrivercbetoop = CS1.callrivercbetoop + CS2.callrivercbetoop;
            CSNew.cbetflopip = CS1.cbetflopip + CS2.cbetflopip;
            CSNew.couldcbetflopip = CS1.couldcbetflopip + CS2.couldcbetflopip;
            CSNew.cbetturnip = CS1.cbetturnip + CS2.cbetturnip;
            CSNew.couldcbetturnip = CS1.couldcbetturnip + CS2.couldcbetturnip;
            CSNew.cbetriverip = CS1.cbetriverip + CS2.cbetriverip;
            CSNew.couldcbetriverip = CS1.couldcbetriverip + CS2.couldcbetriverip;
            CSNew.cbetflopoop = CS1.cbetflopoop + CS2.cbetflopoop;
            CSNew.couldcbetflopoop = CS1.couldcbetflopoop + CS2.couldcbetflopoop;
            CSNew.cbetturnoop = CS1.cbetturnoop + CS2.cbetturnoop;
            CSNew.couldcbetturnoop = CS1.couldcbetturnoop + CS2.couldcbetturnoop;
            CSNew.cbetriveroop = CS1.cbetriveroop + CS2.cbetriveroop;
            CSNew.couldcbetriveroop = CS1.couldcbetriveroop + CS2.couldcbetriveroop;
            CSNew.bbfacingsbsteal = CS1.bbfacingsbsteal + CS2.bbfacingsbsteal;
            CSNew.bbfoldtosbsteal = CS1.bbfoldtosbsteal + CS2.bbfoldtosbsteal;
            CSNew.bbraisesbsteal = CS1.bbraisesbsteal + CS2.bbraisesbsteal;
            CSNew.bbcallsbsteal = CS1.bbcallsbsteal + CS2.bbcallsbsteal;
            CSNew.bbfacingbtnsteal = CS1.bbfacingbtnsteal + CS2.bbfacingbtnsteal;
            CSNew.bbfoldtobtnsteal = CS1.bbfoldtobtnsteal + CS2.bbfoldtobtnsteal;
            CSNew.bbraisebtnsteal = CS1.bbraisebtnsteal + CS2.bbraisebtnsteal;
            CSNew.bbcallbtnsteal = CS1.bbcallbtnsteal + CS2.bbcallbtnsteal;
            CSNew.bbfacingcosteal = CS1.bbfacingcosteal + CS2.bbfacingcosteal;
            CSNew.bbfoldtocosteal = CS1.bbfoldtocosteal + CS2.bbfoldtocosteal;
            CSNew.bbraisecosteal = CS1.bbraisecosteal + CS2.bbraisecosteal;
            CSNew.bbcallcosteal = CS1.bbcallcosteal + CS2.bbcallcosteal;
            CSNew.facedfivebetpreflop = CS1.facedfivebetpreflop + CS2.facedfivebetpreflop;
            CSNew.foldedtofivebetpreflop = CS1.foldedtofivebetpreflop + CS2.foldedtofivebetpreflop;
            CSNew.calledfivebetpreflop = CS1.calledfivebetpreflop + CS2.calledfivebetpreflop;
            CSNew.raisedfivebetpreflop = CS1.raisedfivebetpreflop + CS2.raisedfivebetpreflop;
            return CSNew;
        }


        /// <summary>
        /// Sorts the caller's list in place with the default string comparer, then joins the
        /// entries with commas. For example, a list holding "Kh" and "Ad" becomes "Ad,Kh", and the
        /// list itself is left reordered. An empty list returns an empty string, and a null list
        /// throws NullReferenceException.
        /// </summary>
        private string ReturnCardsFromList(List<string> CardList)
        {
            if (CardList.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                CardList.Sort();
                foreach (string s in CardList)
                {
                    sb.Append(s + ",");
                }
                // With one argument, Remove drops everything from that index to the end, which
                // here is only the final comma left by the loop.
                return sb.ToString().Remove((sb.Length - 1));
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Merges one player's hand into the running totals. First it updates position buckets,
        /// hole-card lists and preflop counters, then the street tallies, showdown and
        /// action-string counters. Last it folds the local street tallies into the postFlopAction
        /// slots, unless ImporterVersion is 2. Repeated calls only add, so the same hand passed
        /// twice is counted twice.
        /// </summary>
        public void UpdateStats(PlayerHand PH, Hand h)
        {
            // Per-hand accumulators for flop, turn and river. Below, the bare names FlopAction,
            // TurnAction and RiverAction mean these locals, while PH.FlopAction, PH.TurnAction and
            // PH.RiverAction are the player's action strings.
            PostFlopActions FlopAction = new PostFlopActions();
            PostFlopActions TurnAction = new PostFlopActions();
            PostFlopActions RiverAction = new PostFlopActions();
            // Holds the index of the first "R" in a street string while UpdateStats classes the
            // letter that followed it.
            int tempCounter;

            // Every update in this method sits inside this test. For a hand the player did not
            // play, the three locals are created and then discarded, and nothing else changes.
            if (PH.PlayedHand)   //all preflop stuff
            {
                totalHands++;
                if (PH.GameDate > lastHandTimeStamp) lastHandTimeStamp = PH.GameDate;
                totalAmountWon += PH.NetAmountWon;
                // NumberOfPlayers must be non-zero, because decimal division by zero throws
                // DivideByZeroException.
                totalRake += PH.ThePlayedHand.RakeAmount / (decimal)PH.ThePlayedHand.NumberOfPlayers;

                totalBBsWon += PH.NetBBAmountWon;
                // One branch per seat type, each with a status chain from 0 to 5, so a hand adds
                // to at most one bucket. Within a bucket, Hands is incremented before the VPIP and
                // PFR tests, so both of those are subsets of Hands.
                if (PH.SeatPosition == SeatPositionType.Early)
                {
                    if (PH.PreFlopActionStatus == 0)
                    {
                        earlyUOHands++;
                        if (PH.VPIP) earlyUOVPIP++;
                        if (PH.PFR) earlyUOPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 1)
                    {
                        early1LimperHands++;
                        if (PH.VPIP) early1LimperVPIP++;
                        if (PH.PFR) early1LimperPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 2)
                    {
                        early2orMoreLimpersHands++;
                        if (PH.VPIP) early2orMoreLimpersVPIP++;
                        if (PH.PFR) early2orMoreLimpersPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 3)
                    {
                        early1RaiserHands++;
                        if (PH.VPIP) early1RaiserVPIP++;
                        if (PH.PFR) early1RaiserPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 4)
                    {
                        early1RaiserPlusCallerHands++;
                        if (PH.VPIP) early1RaiserPlusCallerVPIP++;
                        if (PH.PFR) early1RaiserPlusCallerPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 5)
                    {
                        early2RaisersHands++;
                        if (PH.VPIP) early2RaisersVPIP++;
                        if (PH.PFR) early2RaisersPFR++;
                    }
                }
                else if (PH.SeatPosition == SeatPositionType.Middle)
                {
                    if (PH.PreFlopActionStatus == 0)
                    {
                        middleUOHands++;
                        if (PH.VPIP) middleUOVPIP++;
                        if (PH.PFR) middleUOPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 1)
                    {
                        middle1LimperHands++;
                        if (PH.VPIP) middle1LimperVPIP++;
                        if (PH.PFR) middle1LimperPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 2)
                    {
                        middle2orMoreLimpersHands++;
                        if (PH.VPIP) middle2orMoreLimpersVPIP++;
                        if (PH.PFR) middle2orMoreLimpersPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 3)
                    {
                        middle1RaiserHands++;
                        if (PH.VPIP) middle1RaiserVPIP++;
                        if (PH.PFR) middle1RaiserPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 4)
                    {
                        middle1RaiserPlusCallerHands++;
                        if (PH.VPIP) middle1RaiserPlusCallerVPIP++;
                        if (PH.PFR) middle1RaiserPlusCallerPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 5)
                    {
                        middle2RaisersHands++;
                        if (PH.VPIP) middle2RaisersVPIP++;
                        if (PH.PFR) middle2RaisersPFR++;
                    }

                }
                else if (PH.SeatPosition == SeatPositionType.CO)
                {
                    if (PH.PreFlopActionStatus == 0)
                    {
                        cutoffUOHands++;
                        if (PH.VPIP) cutoffUOVPIP++;
                        if (PH.PFR) cutoffUOPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 1)
                    {
                        cutoff1LimperHands++;
                        if (PH.VPIP) cutoff1LimperVPIP++;
                        if (PH.PFR) cutoff1LimperPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 2)
                    {
                        cutoff2orMoreLimpersHands++;
                        if (PH.VPIP) cutoff2orMoreLimpersVPIP++;
                        if (PH.PFR) cutoff2orMoreLimpersPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 3)
                    {
                        cutoff1RaiserHands++;
                        if (PH.VPIP) cutoff1RaiserVPIP++;
                        if (PH.PFR) cutoff1RaiserPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 4)
                    {
                        cutoff1RaiserPlusCallerHands++;
                        if (PH.VPIP) cutoff1RaiserPlusCallerVPIP++;
                        if (PH.PFR) cutoff1RaiserPlusCallerPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 5)
                    {
                        cutoff2RaisersHands++;
                        if (PH.VPIP) cutoff2RaisersVPIP++;
                        if (PH.PFR) cutoff2RaisersPFR++;
                    }
                }
                else if (PH.SeatPosition == SeatPositionType.Button)
                {
                    if (PH.PreFlopActionStatus == 0)
                    {
                        buttonUOHands++;
                        if (PH.VPIP) buttonUOVPIP++;
                        if (PH.PFR) buttonUOPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 1)
                    {
                        button1LimperHands++;
                        if (PH.VPIP) button1LimperVPIP++;
                        if (PH.PFR) button1LimperPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 2)
                    {
                        button2orMoreLimpersHands++;
                        if (PH.VPIP) button2orMoreLimpersVPIP++;
                        if (PH.PFR) button2orMoreLimpersPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 3)
                    {
                        button1RaiserHands++;
                        if (PH.VPIP) button1RaiserVPIP++;
                        if (PH.PFR) button1RaiserPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 4)
                    {
                        button1RaiserPlusCallerHands++;
                        if (PH.VPIP) button1RaiserPlusCallerVPIP++;
                        if (PH.PFR) button1RaiserPlusCallerPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 5)
                    {
                        button2RaisersHands++;
                        if (PH.VPIP) button2RaisersVPIP++;
                        if (PH.PFR) button2RaisersPFR++;
                    }
                }
                else if (PH.SeatPosition == SeatPositionType.SmallBlind)
                {
                    if (PH.PreFlopActionStatus == 0)
                    {
                        smallBlindUOHands++;
                        if (PH.VPIP) smallBlindUOVPIP++;
                        if (PH.PFR) smallBlindUOPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 1)
                    {
                        smallBlind1LimperHands++;
                        if (PH.VPIP) smallBlind1LimperVPIP++;
                        if (PH.PFR) smallBlind1LimperPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 2)
                    {
                        smallBlind2orMoreLimpersHands++;
                        if (PH.VPIP) smallBlind2orMoreLimpersVPIP++;
                        if (PH.PFR) smallBlind2orMoreLimpersPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 3)
                    {
                        smallBlind1RaiserHands++;
                        if (PH.VPIP) smallBlind1RaiserVPIP++;
                        if (PH.PFR) smallBlind1RaiserPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 4)
                    {
                        smallBlind1RaiserPlusCallerHands++;
                        if (PH.VPIP) smallBlind1RaiserPlusCallerVPIP++;
                        if (PH.PFR) smallBlind1RaiserPlusCallerPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 5)
                    {
                        smallBlind2RaisersHands++;
                        if (PH.VPIP) smallBlind2RaisersVPIP++;
                        if (PH.PFR) smallBlind2RaisersPFR++;
                    }
                }
                else if (PH.SeatPosition == SeatPositionType.BigBlind)
                {
                    if (PH.PreFlopActionStatus == 0)
                    {
                        bigBlindUOHands++;
                        if (PH.VPIP) bigBlindUOVPIP++;
                        if (PH.PFR) bigBlindUOPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 1)
                    {
                        bigBlind1LimperHands++;
                        if (PH.VPIP) bigBlind1LimperVPIP++;
                        if (PH.PFR) bigBlind1LimperPFR++;
                        // This extra test runs only inside the big blind's one-limper bucket. PFR
                        // is the test used for raising the completion.
                        if (PH.ThePlayedHand.PositionOfFirstLimperPreflop == 0)
                        {
                            bbfacingsbcompletion++;
                            if (PH.PFR) bbraisesbcompletion++;

                        }
                    }
                    else if (PH.PreFlopActionStatus == 2)
                    {
                        bigBlind2orMoreLimpersHands++;
                        if (PH.VPIP) bigBlind2orMoreLimpersVPIP++;
                        if (PH.PFR) bigBlind2orMoreLimpersPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 3)
                    {
                        bigBlind1RaiserHands++;
                        if (PH.VPIP) bigBlind1RaiserVPIP++;
                        if (PH.PFR) bigBlind1RaiserPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 4)
                    {
                        bigBlind1RaiserPlusCallerHands++;
                        if (PH.VPIP) bigBlind1RaiserPlusCallerVPIP++;
                        if (PH.PFR) bigBlind1RaiserPlusCallerPFR++;
                    }
                    else if (PH.PreFlopActionStatus == 5)
                    {
                        bigBlind2RaisersHands++;
                        if (PH.VPIP) bigBlind2RaisersVPIP++;
                        if (PH.PFR) bigBlind2RaisersPFR++;
                    }
                }


                // Each flag is tested on its own, so one hand can append to several lists, with
                // AddTrackedCards called once per list. For example, a hand with both DidThreeBet
                // and RaisedThreeBetPreflop goes into threeBetHoleCards and fourBetHoleCards.
                if (PH.DidThreeBet) threeBetHoleCards.Add(AddTrackedCards(PH));
                if (PH.CalledThreeBetPreflop) callThreeBetHoleCards.Add(AddTrackedCards(PH));
                if (PH.RaisedThreeBetPreflop) fourBetHoleCards.Add(AddTrackedCards(PH));
                // Both calling and raising a four-bet append to callFourBetHoleCards, while
                // fourBetHoleCards is driven by RaisedThreeBetPreflop.
                if (PH.CalledFourBetPreflop || PH.RaisedFourBetPreflop) callFourBetHoleCards.Add(AddTrackedCards(PH));
                if (PH.LimpReraised) limpReraiseHoleCards.Add(AddTrackedCards(PH));
                if (PH.CalledTwoPreflopRaisers) callTwoRaisersHoleCards.Add(AddTrackedCards(PH));
                if (PH.RaisedTwoPreflopRaisers) raiseTwoRaisersHoleCards.Add(AddTrackedCards(PH));


                // These totals are counted whichever bucket above took the hand, including hands
                // that matched no bucket.
                if (PH.VPIP) { vpipHands++; }
                if (PH.PFR) { pfrHands++; }
                if (PH.CouldColdCall) { couldColdCall++; }
                if (PH.DidColdCall) { didColdCall++; }
                if (PH.CouldThreeBet) { couldThreeBet++; }
                if (PH.DidThreeBet) { didThreeBet++; }
                if (PH.CouldSqueeze) { couldSqueeze++; }
                if (PH.DidSqueeze) { didSqueeze++; }
                if (PH.FacingTwoPreflopRaisers) { facingTwoRaisers++; }
                if (PH.CalledTwoPreflopRaisers) { calledTwoRaisers++; }
                if (PH.RaisedTwoPreflopRaisers) { raisedTwoRaisers++; }



                // The small-blind flags are tested independently. In the block that follows, the
                // big-blind outcome counters are reached only when BigBlindStealAttempted is set.
                if (PH.SmallBlindStealAttempted) { sBStealAttempted++; }
                if (PH.SmallBlindStealDefended) { sBStealDefended++; }
                if (PH.SmallBlindStealReRaised) { sBStealReraised++; }
                if (PH.BigBlindStealAttempted) {
                    bBStealAttempted++;
                    if (PH.BigBlindStealDefended) { bBStealDefended++; }
                    if (PH.BigBlindStealReRaised) { bBStealReraised++; }
                    // The first raiser's position value selects which steal set to update: 0, 4 or
                    // 5. Other values leave all three sets unchanged. PreflopAction must be
                    // non-empty here, because its first letter is read.
                    if (PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 0)
                    {
                        bbfacingsbsteal++;
                        // Any first letter other than "C" or "R" counts as a fold, so each facing
                        // increment is matched by exactly one outcome increment.
                        if (PH.PreflopAction[0] == 'C') bbcallsbsteal++; else if (PH.PreflopAction[0] == 'R') bbraisesbsteal++; else bbfoldtosbsteal++;
                    }
                    else if (PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 4)
                    {
                        bbfacingcosteal++;
                        if (PH.PreflopAction[0] == 'C') bbcallcosteal++; else if (PH.PreflopAction[0] == 'R') bbraisecosteal++; else bbfoldtocosteal++;
                    }
                    else if (PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 5)
                    {
                        bbfacingbtnsteal++;
                        if (PH.PreflopAction[0] == 'C') bbcallbtnsteal++; else if (PH.PreflopAction[0] == 'R') bbraisebtnsteal++; else bbfoldtobtnsteal++;
                    }
                }



                // Each seen street adds to totalPostFlopStreetsSeen and to its local tally's
                // Count. The tally's SawShowdown uses the whole hand's SawShowdown, so a hand that
                // reached showdown after seeing all three streets adds a showdown to all three
                // tallies.
                if (PH.SawFlop)
                {
                    sawFlop++;
                    totalPostFlopStreetsSeen++;
                    FlopAction.Count++;
                    if (PH.SawShowdown)
                    {
                        FlopAction.SawShowdown++;
                        if (PH.NetAmountWon > 0) FlopAction.WonShowdown++;
                    }

                    // WasCheckRaised index 1 is the flop here, and the turn and river blocks use 2
                    // and 3. The length test guards the read of the second letter, which is taken
                    // as the reply to the check-raise.
                    if (PH.WasCheckRaised[1] == true)
                    {
                        if (PH.FlopAction.Length > 1)
                        {
                            facingflopcheckraise++;
                            if (PH.FlopAction[1] == 'F') { foldtoflopcheckraise++; }
                        }
                    }
                }
                // Mirrors the flop block with the turn string and WasCheckRaised[2]. Turn and
                // river are tested independently of SawFlop.
                if (PH.SawTurn)
                {
                    totalPostFlopStreetsSeen++;
                    TurnAction.Count++;
                    if (PH.SawShowdown)
                    {
                        TurnAction.SawShowdown++;
                        if (PH.NetAmountWon > 0) TurnAction.WonShowdown++;
                    }

                    if (PH.WasCheckRaised[2] == true)
                    {
                        if (PH.TurnAction.Length > 1)
                        {
                            facingturncheckraise++;
                            if (PH.TurnAction[1] == 'F') { foldtoturncheckraise++; }
                        }
                    }

                }
                if (PH.SawRiver)
                {
                    totalPostFlopStreetsSeen++;
                    RiverAction.Count++;
                    if (PH.SawShowdown)
                    {
                        RiverAction.SawShowdown++;
                        if (PH.NetAmountWon > 0) RiverAction.WonShowdown++;
                    }

                    if (PH.WasCheckRaised[3] == true)
                    {
                        if (PH.RiverAction.Length > 1)
                        {
                            facingrivercheckraise++;
                            if (PH.RiverAction[1] == 'F') { foldtorivercheckraise++; }
                        }
                    }

                }


                // Showdown wins use the same NetAmountWon above zero test as wonHand, so a
                // showdown that left the player's net at zero counts as seen but not won.
                if (PH.SawShowdown)
                {
                    sawShowdown++;
                    if (PH.NetAmountWon > 0) wonShowdown++;
                    // For example, AmountWagered 12 with BigBlindAmount 2 gives 6, which counts as
                    // a non-small showdown but not a large one. At 40 wagered, the ratio is 20 and
                    // both counters move.
                    if (PH.AmountWagered / PH.ThePlayedHand.BigBlindAmount >= 5) sawNonSmallShowdown++;
                    if (PH.AmountWagered / PH.ThePlayedHand.BigBlindAmount >= 20) sawLargeShowdown++;
                    if (PH.NetAmountWon > 0 && PH.AmountWagered / PH.ThePlayedHand.BigBlindAmount >= 5) wonNonSmallShowdown++;
                    if (PH.NetAmountWon > 0 && PH.AmountWagered / PH.ThePlayedHand.BigBlindAmount >= 20) wonLargeShowdown++;

                    if (PH.ThePlayedHand.IsLimpedFlop && PH.AmountWagered / PH.ThePlayedHand.BigBlindAmount >= 5) sawNonSmallShowdownLimpedFlop++;
                    if (PH.ThePlayedHand.IsLimpedFlop && PH.AmountWagered / PH.ThePlayedHand.BigBlindAmount >= 20) sawLargeShowdownLimpedFlop++;
                    if (PH.ThePlayedHand.IsLimpedFlop && PH.NetAmountWon > 0 && PH.AmountWagered / PH.ThePlayedHand.BigBlindAmount >= 5) wonNonSmallShowdownLimpedFlop++;
                    if (PH.ThePlayedHand.IsLimpedFlop && PH.NetAmountWon > 0 && PH.AmountWagered / PH.ThePlayedHand.BigBlindAmount >= 20) wonLargeShowdownLimpedFlop++;


                }
                // Judged on net result, not showdown, so a pot won without showdown counts here
                // and in the street variants the hand reached.
                if (PH.NetAmountWon > 0)
                {
                    wonHand++;
                    if (PH.SawFlop) wonHandWhenSawFlop++;
                    if (PH.SawTurn) wonHandWhenSawTurn++;
                    if (PH.SawRiver) wonHandWhenSawRiver++;
                }


                // Only an unopened (status 0) hand whose first action was a raise, and which has a
                // later preflop action, qualifies. The loop marks didLimp as soon as any player in
                // ThePlayedHand has DidSqueeze set.
                if (PH.PreFlopActionStatus == 0 && PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise && PH.PreflopAction.Length > 1)
                {
                    bool didLimp = false;
                    // Scans players by index from 0 up to PlayerCount and stops at the first
                    // match.
                    for (int i = 0; i < PH.ThePlayedHand.Players.PlayerCount; i++)
                    {
                        if (PH.ThePlayedHand.Players[i].DidSqueeze)
                        {
                            didLimp = true;
                            break;
                        }
                    }

                    if (didLimp == true)
                    {
                        if (PH.PreflopAction.Length > 1)
                        {
                            facingsqueezeasfirstraiser++;
                            if (PH.PreflopAction[1] == 'F') { foldtosqueezeasfirstraiser++; }
                        }
                    }
                }
                // Status 3 or 4 with a first action of Call and at least two preflop letters. The
                // second letter decides whether the fold counter also moves.
                if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call && PH.PreflopAction.Length > 1)
                {
                    facingsqueezeascaller++;
                    if (PH.PreflopAction[1] == 'F') { foldtosqueezeascaller++; }
                }



                // Within each raiser position, the ip test comes before the catch-all oop test.
                // The first matching branch wins, so a hand adds to at most one counter in the
                // chain, and a PreFlopFirstAction other than Raise, Call or Fold adds to none.
                if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 2 &&
                    (PH.SeatPosition == SeatPositionType.Early || PH.SeatPosition == SeatPositionType.Middle || PH.SeatPosition == SeatPositionType.CO || PH.SeatPosition == SeatPositionType.Button)) { if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise) { vs_ep_raise_ip_raise++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call) { vs_ep_raise_ip_call++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Fold) { vs_ep_raise_ip_fold++; } }
                else if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 2) { if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise) { vs_ep_raise_oop_raise++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call) { vs_ep_raise_oop_call++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Fold) { vs_ep_raise_oop_fold++; } }
                else if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 3 &&
                    (PH.SeatPosition == SeatPositionType.Middle || PH.SeatPosition == SeatPositionType.CO || PH.SeatPosition == SeatPositionType.Button)) { if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise) { vs_mp_raise_ip_raise++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call) { vs_mp_raise_ip_call++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Fold) { vs_mp_raise_ip_fold++; } }
                else if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 3) { if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise) { vs_mp_raise_oop_raise++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call) { vs_mp_raise_oop_call++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Fold) { vs_mp_raise_oop_fold++; } }
                else if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 4 &&
                    PH.SeatPosition == SeatPositionType.Button) { if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise) { vs_co_raise_ip_raise++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call) { vs_co_raise_ip_call++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Fold) { vs_co_raise_ip_fold++; } }
                else if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 4) { if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise) { vs_co_raise_oop_raise++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call) { vs_co_raise_oop_call++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Fold) { vs_co_raise_oop_fold++; } }
                else if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 5) { if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise) { vs_bt_raise_oop_raise++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call) { vs_bt_raise_oop_call++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Fold) { vs_bt_raise_oop_fold++; } }
                else if ((PH.PreFlopActionStatus == 3 || PH.PreFlopActionStatus == 4) && PH.ThePlayedHand.PositionOfFirstRaiserPreflop == 0) { if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Raise) { vs_sb_raise_ip_raise++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Call) { vs_sb_raise_ip_call++; } else if (PH.PreFlopFirstAction == (int)PlayerPreFlopAction.Fold) { vs_sb_raise_ip_fold++; } }



                // The three outcome tests are separate ifs, and inside each a seat chain picks ip
                // or oop from where the first three-bettor sat. For example, a Middle seat calling
                // a three-bet from value 3 adds to calledThreeBet and mp_vs_raise_ip_call.
                if (PH.FacedThreeBetPreflop)
                {
                    facedThreeBet++;
                    if (PH.FoldedToThreeBetPreflop)
                    {
                        foldedtoThreeBet++;
                        // A BigBlind seat matches no branch here, so its fold still counts in
                        // foldedtoThreeBet but in no positional counter. The call and raise chains
                        // below behave the same way.
                        if (PH.SeatPosition == SeatPositionType.Early && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop > 1) { ep_vs_raise_ip_fold++; }
                        else if (PH.SeatPosition == SeatPositionType.Early) { ep_vs_raise_oop_fold++; }
                        else if (PH.SeatPosition == SeatPositionType.Middle && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop > 2) { mp_vs_raise_ip_fold++; }
                        else if (PH.SeatPosition == SeatPositionType.Middle) { mp_vs_raise_oop_fold++; }
                        else if (PH.SeatPosition == SeatPositionType.CO && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop == 5) { co_vs_raise_ip_fold++; }
                        else if (PH.SeatPosition == SeatPositionType.CO) { co_vs_raise_oop_fold++; }
                        else if (PH.SeatPosition == SeatPositionType.Button) { bt_vs_raise_oop_fold++; }
                        else if (PH.SeatPosition == SeatPositionType.SmallBlind) { sb_vs_raise_ip_fold++; }
                    }
                    if (PH.CalledThreeBetPreflop)
                    {
                        calledThreeBet++;
                        if (PH.SeatPosition == SeatPositionType.Early && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop > 1) { ep_vs_raise_ip_call++; }
                        else if (PH.SeatPosition == SeatPositionType.Early) { ep_vs_raise_oop_call++; }
                        else if (PH.SeatPosition == SeatPositionType.Middle && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop > 2) { mp_vs_raise_ip_call++; }
                        else if (PH.SeatPosition == SeatPositionType.Middle) { mp_vs_raise_oop_call++; }
                        else if (PH.SeatPosition == SeatPositionType.CO && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop == 5) { co_vs_raise_ip_call++; }
                        else if (PH.SeatPosition == SeatPositionType.CO) { co_vs_raise_oop_call++; }
                        else if (PH.SeatPosition == SeatPositionType.Button) { bt_vs_raise_oop_call++; }
                        else if (PH.SeatPosition == SeatPositionType.SmallBlind) { sb_vs_raise_ip_call++; }
                    }
                    if (PH.RaisedThreeBetPreflop)
                    {
                        raisedThreeBet++;
                        if (PH.SeatPosition == SeatPositionType.Early && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop > 1) { ep_vs_raise_ip_raise++; }
                        else if (PH.SeatPosition == SeatPositionType.Early) { ep_vs_raise_oop_raise++; }
                        else if (PH.SeatPosition == SeatPositionType.Middle && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop > 2) { mp_vs_raise_ip_raise++; }
                        else if (PH.SeatPosition == SeatPositionType.Middle) { mp_vs_raise_oop_raise++; }
                        else if (PH.SeatPosition == SeatPositionType.CO && PH.ThePlayedHand.PositionOfFirstThreeBetPreflop == 5) { co_vs_raise_ip_raise++; }
                        else if (PH.SeatPosition == SeatPositionType.CO) { co_vs_raise_oop_raise++; }
                        else if (PH.SeatPosition == SeatPositionType.Button) { bt_vs_raise_oop_raise++; }
                        else if (PH.SeatPosition == SeatPositionType.SmallBlind) { sb_vs_raise_ip_raise++; }
                    }

                }
                // Four-bet outcomes are independent ifs nested under FacedFourBetPreflop.
                if (PH.FacedFourBetPreflop)
                {
                    facedFourBet++;
                    if (PH.FoldedToFourBetPreflop) foldedtoFourBet++;
                    if (PH.CalledFourBetPreflop) calledFourBet++;
                    if (PH.RaisedFourBetPreflop) raisedFourBet++;
                }


                // Street calls and bets are copied into the local tallies for every played hand,
                // whatever streets it reached.
                FlopAction.TotalCalls += PH.TotalFlopCalls;
                TurnAction.TotalCalls += PH.TotalTurnCalls;
                RiverAction.TotalCalls += PH.TotalRiverCalls;

                FlopAction.TotalBets += PH.TotalFlopBets;
                TurnAction.TotalBets += PH.TotalTurnBets;
                RiverAction.TotalBets += PH.TotalRiverBets;

                // Possibility and execution are counted side by side per street. Nothing in this
                // class requires Made to imply Possible.
                if (PH.FlopContinuationBetPossible) flopContinuationBetPossible++;
                if (PH.FlopContinuationBetMade) flopContinuationBetMade++;
                if (PH.TurnContinuationBetPossible) turnContinuationBetPossible++;
                if (PH.TurnContinuationBetMade) turnContinuationBetMade++;
                if (PH.RiverContinuationBetPossible) riverContinuationBetPossible++;
                if (PH.RiverContinuationBetMade) riverContinuationBetMade++;

                // Each street's outcome counters are nested under that street's Facing flag.
                if (PH.FacingFlopContinuationBet)
                {
                    facingFlopContinuationBet++;
                    if (PH.CalledFlopContinuationBet) calledFlopContinuationBet++;
                    if (PH.FoldedToFlopContinuationBet) foldedToFlopContinuationBet++;
                    if (PH.RaisedFlopContinuationBet) raisedFlopContinuationBet++;
                }
                if (PH.FacingTurnContinuationBet)
                {
                    facingTurnContinuationBet++;
                    if (PH.CalledTurnContinuationBet) calledTurnContinuationBet++;
                    if (PH.FoldedToTurnContinuationBet) foldedToTurnContinuationBet++;
                    if (PH.RaisedTurnContinuationBet) raisedTurnContinuationBet++;
                }
                if (PH.FacingRiverContinuationBet)
                {
                    facingRiverContinuationBet++;
                    if (PH.CalledRiverContinuationBet) calledRiverContinuationBet++;
                    if (PH.FoldedToRiverContinuationBet) foldedToRiverContinuationBet++;
                    if (PH.RaisedRiverContinuationBet) raisedRiverContinuationBet++;
                }

                // Classifies the flop string by its first letter, with "F", "C", "R", "B" and "X"
                // each feeding one counter. The empty-string test guards the index read.
                if (PH.FlopAction != "" && PH.FlopAction[0] == 'F') FlopAction.Fold++;
                if (PH.FlopAction != "" && PH.FlopAction[0] == 'C') FlopAction.Call++;
                if (PH.FlopAction != "" && PH.FlopAction[0] == 'R') FlopAction.Raise++;
                if (PH.FlopAction != "" && PH.FlopAction[0] == 'B') { FlopAction.Bet++; }

                if (PH.FlopAction != "" && PH.FlopAction[0] == 'X') FlopAction.Check++;
                // A string that starts with "X" and has a second letter is further split by that
                // letter. For example, "XC" adds to both Check and CheckCall, and "XR" adds to
                // Check and CheckRaise.
                if (PH.FlopAction.Length >= 2 && PH.FlopAction[0] == 'X') { if (PH.FlopAction[1] == 'C') FlopAction.CheckCall++; else if (PH.FlopAction[1] == 'F') FlopAction.CheckFold++; else if (PH.FlopAction[1] == 'R') FlopAction.CheckRaise++; }

                // For example, a TotalFlopBets of 2 adds 1 to the tally's BetOrRaise and 1 to
                // totalAggressivePostFlopStreets, but 2 to totalPostFlopBetsOrRaises.
                if (PH.TotalFlopBets > 0) { FlopAction.BetOrRaise++; totalAggressivePostFlopStreets++; totalPostFlopBetsOrRaises += PH.TotalFlopBets; }
                // All three streets' calls are added here at once, so the turn and river blocks
                // below do not add calls again.
                totalPostFlopCalls += PH.TotalFlopCalls + PH.TotalTurnCalls + PH.TotalRiverCalls;

                // StreetUnopened index 1 is the flop. Both in-position counters require
                // LastToActOnFlop, and the bet test looks for "B" anywhere in the flop string, not
                // only at the start.
                if (PH.StreetUnopened[1] && PH.LastToActOnFlop) FlopAction.UnopenedInPosition++;
                if (PH.FlopAction.Contains("B") && PH.LastToActOnFlop) FlopAction.BetUnopenedInPosition++;
                // A string starting with "B" is split by its second letter: "BF" counts as
                // bet-fold, "BC" as bet-call and "BR" as bet-raise.
                if (PH.FlopAction.Length >= 2 && PH.FlopAction[0] == 'B') { if (PH.FlopAction[1] == 'F') FlopAction.BetFold++; else if (PH.FlopAction[1] == 'C') FlopAction.BetCall++; else if (PH.FlopAction[1] == 'R') FlopAction.BetRaise++; }

                // Only the letter right after the first "R" is examined. For example, in "XRC" the
                // first "R" is at index 1, so "C" is taken and RaiseCall is counted. "BR" ends
                // with the raise, so the end-of-string test skips it, and later raises in the same
                // string are not examined.
                if (PH.FlopAction.Length >= 2 && PH.FlopAction.Contains("R"))
                {
                    tempCounter = PH.FlopAction.IndexOf("R");
                    if (!(tempCounter + 1 == PH.FlopAction.Length))
                    {
                        string result = PH.FlopAction.Substring(tempCounter + 1, 1); // starting position, length
                        if (result == "F") FlopAction.RaiseFold++; else if (result == "C") FlopAction.RaiseCall++; else if (result == "R") FlopAction.RaiseRaise++;
                    }
                }


                // The same classification as the flop, applied to the turn string with
                // StreetUnopened[2] and LastToActOnTurn.
                if (PH.TurnAction != "" && PH.TurnAction[0] == 'F') TurnAction.Fold++;
                if (PH.TurnAction != "" && PH.TurnAction[0] == 'C') TurnAction.Call++;
                if (PH.TurnAction != "" && PH.TurnAction[0] == 'R') TurnAction.Raise++;
                if (PH.TurnAction != "" && PH.TurnAction[0] == 'B') TurnAction.Bet++;

                if (PH.TurnAction != "" && PH.TurnAction[0] == 'X') TurnAction.Check++;
                if (PH.TurnAction.Length >= 2 && PH.TurnAction[0] == 'X') { if (PH.TurnAction[1] == 'C') TurnAction.CheckCall++; else if (PH.TurnAction[1] == 'F') TurnAction.CheckFold++; else if (PH.TurnAction[1] == 'R') TurnAction.CheckRaise++; }

                // Turn bets add to the same two totals as the flop and count as one more
                // aggressive street.
                if (PH.TotalTurnBets > 0) { TurnAction.BetOrRaise++; totalAggressivePostFlopStreets++; totalPostFlopBetsOrRaises += PH.TotalTurnBets; }
                if (PH.StreetUnopened[2] && PH.LastToActOnTurn) TurnAction.UnopenedInPosition++;
                if (PH.TurnAction.Contains("B") && PH.LastToActOnTurn) TurnAction.BetUnopenedInPosition++;
                if (PH.TurnAction.Length >= 2 && PH.TurnAction[0] == 'B') { if (PH.TurnAction[1] == 'F') TurnAction.BetFold++; else if (PH.TurnAction[1] == 'C') TurnAction.BetCall++; else if (PH.TurnAction[1] == 'R') TurnAction.BetRaise++; }

                if (PH.TurnAction.Length >= 2 && PH.TurnAction.Contains("R"))
                {
                    tempCounter = PH.TurnAction.IndexOf("R");
                    if (!(tempCounter + 1 == PH.TurnAction.Length))
                    {
                        string result = PH.TurnAction.Substring(tempCounter + 1, 1); // starting position, length
                        if (result == "F") TurnAction.RaiseFold++; else if (result == "C") TurnAction.RaiseCall++; else if (result == "R") TurnAction.RaiseRaise++;
                    }
                }


                // The same classification applied to the river string with StreetUnopened[3] and
                // LastToActOnRiver.
                if (PH.RiverAction != "" && PH.RiverAction[0] == 'F') RiverAction.Fold++;
                if (PH.RiverAction != "" && PH.RiverAction[0] == 'C') RiverAction.Call++;
                if (PH.RiverAction != "" && PH.RiverAction[0] == 'R') RiverAction.Raise++;
                if (PH.RiverAction != "" && PH.RiverAction[0] == 'B') RiverAction.Bet++;

                if (PH.RiverAction != "" && PH.RiverAction[0] == 'X') RiverAction.Check++;
                if (PH.RiverAction.Length >= 2 && PH.RiverAction[0] == 'X') { if (PH.RiverAction[1] == 'C') RiverAction.CheckCall++; else if (PH.RiverAction[1] == 'F') RiverAction.CheckFold++; else if (PH.RiverAction[1] == 'R') RiverAction.CheckRaise++; }

                if (PH.TotalRiverBets > 0) { RiverAction.BetOrRaise++; totalAggressivePostFlopStreets++; totalPostFlopBetsOrRaises += PH.TotalRiverBets; }
                if (PH.StreetUnopened[3] && PH.LastToActOnRiver) RiverAction.UnopenedInPosition++;
                if (PH.RiverAction.Contains("B") && PH.LastToActOnRiver) RiverAction.BetUnopenedInPosition++;
                if (PH.RiverAction.Length >= 2 && PH.RiverAction[0] == 'B') { if (PH.RiverAction[1] == 'F') RiverAction.BetFold++; else if (PH.RiverAction[1] == 'C') RiverAction.BetCall++; else if (PH.RiverAction[1] == 'R') RiverAction.BetRaise++; }
                if (PH.RiverAction.Length >= 2 && PH.RiverAction.Contains("R"))
                {
                    tempCounter = PH.RiverAction.IndexOf("R");
                    if (!(tempCounter + 1 == PH.RiverAction.Length))
                    {
                        string result = PH.RiverAction.Substring(tempCounter + 1, 1); // starting position, length
                        if (result == "F") RiverAction.RaiseFold++; else if (result == "C") RiverAction.RaiseCall++; else if (result == "R") RiverAction.RaiseRaise++;
                    }
                }

                // Each threshold is compared against one street's BetAmount or CallAmount entry
                // alone, not against a running total across streets.
                if (PH.SawShowdown)
                {
                    if (PH.BetAmount[0] >= 25) bigBetPreflopSawShowdown++;
                    if (PH.BetAmount[0] >= 25 && PH.NetAmountWon > 0) bigBetPreflopWonShowdown++;

                    if (PH.BetAmount[1] >= 15) bigBetFlopSawShowdown++;
                    if (PH.BetAmount[1] >= 15 && PH.NetAmountWon > 0) bigBetFlopWonShowdown++;

                    if (PH.BetAmount[2] >= 20) bigBetTurnSawShowdown++;
                    if (PH.BetAmount[2] >= 20 && PH.NetAmountWon > 0) bigBetTurnWonShowdown++;

                    if (PH.BetAmount[3] >= 25) bigBetRiverSawShowdown++;
                    if (PH.BetAmount[3] >= 25 && PH.NetAmountWon > 0) bigBetRiverWonShowdown++;

                    if (PH.CallAmount[0] >= 25) bigCallPreflopSawShowdown++;
                    if (PH.CallAmount[0] >= 25 && PH.NetAmountWon > 0) bigCallPreflopWonShowdown++;

                    if (PH.CallAmount[1] >= 15) bigCallFlopSawShowdown++;
                    if (PH.CallAmount[1] >= 15 && PH.NetAmountWon > 0) bigCallFlopWonShowdown++;

                    if (PH.CallAmount[2] >= 20) bigCallTurnSawShowdown++;
                    if (PH.CallAmount[2] >= 20 && PH.NetAmountWon > 0) bigCallTurnWonShowdown++;

                    if (PH.CallAmount[3] >= 25) bigCallRiverSawShowdown++;
                    if (PH.CallAmount[3] >= 25 && PH.NetAmountWon > 0) bigCallRiverWonShowdown++;
                }




                // Each line tests SawShowdown itself, so these run for every played hand but count
                // only showdowns.
                if (PH.FlopAction.Contains("XR") && PH.SawShowdown) { flopCheckRaiseSawShowdown++; if (PH.NetAmountWon > 0) flopCheckRaiseWonShowdown++; }
                if (PH.TurnAction.Contains("XR") && PH.SawShowdown) { turnCheckRaiseSawShowdown++; if (PH.NetAmountWon > 0) turnCheckRaiseWonShowdown++; }
                if (PH.RiverAction.Contains("XR") && PH.SawShowdown) { riverCheckRaiseSawShowdown++; if (PH.NetAmountWon > 0) riverCheckRaiseWonShowdown++; }

                if (PH.FlopAction.Contains("R") && PH.SawShowdown) { flopRaiseSawShowdown++; if (PH.NetAmountWon > 0) flopRaiseWonShowdown++; }
                if (PH.TurnAction.Contains("R") && PH.SawShowdown) { turnRaiseSawShowdown++; if (PH.NetAmountWon > 0) turnRaiseWonShowdown++; }
                if (PH.RiverAction.Contains("R") && PH.SawShowdown) { riverRaiseSawShowdown++; if (PH.NetAmountWon > 0) riverRaiseWonShowdown++; }

                // The re-raise test needs "BR" or "RR" as adjacent letters. For example, "XRR"
                // matches through its "RR", while "XR" does not.
                if ((PH.FlopAction.Contains("BR") || PH.FlopAction.Contains("RR")) && PH.SawShowdown) { flopReRaiseSawShowdown++; if (PH.NetAmountWon > 0) flopReRaiseWonShowdown++; }
                if ((PH.TurnAction.Contains("BR") || PH.TurnAction.Contains("RR")) && PH.SawShowdown) { turnReRaiseSawShowdown++; if (PH.NetAmountWon > 0) turnReRaiseWonShowdown++; }
                if ((PH.RiverAction.Contains("BR") || PH.RiverAction.Contains("RR")) && PH.SawShowdown) { riverReRaiseSawShowdown++; if (PH.NetAmountWon > 0) riverReRaiseWonShowdown++; }



                // Qualifies hands where the player saw the flop and the preflop string has an "R"
                // but no "C". Being last to act with any "X" on the flop sends the hand to the
                // in-position turn counters. Any other flop goes to the out-of-position
                // check-response counters.
                if (PH.SawFlop && PH.PreflopAction.Contains("R") && !PH.PreflopAction.Contains("C"))
                {
                    if (PH.LastToActOnFlop && PH.FlopAction.Contains("X"))
                    {
                        if (PH.TurnAction.Contains("F")) turnFoldIPPassOnFlopCB++; else if (PH.TurnAction.Contains("C")) turnCallIPPassOnFlopCB++; else if (PH.TurnAction.Contains("R")) turnRaiseIPPassOnFlopCB++;
                    }
                    else
                    {
                        // "XC" is tested before "XF" and "XF" before "XR", so a string containing
                        // more than one of them is counted once, under the first match.
                        if (PH.FlopAction.Contains("XC")) flopCheckCallOOPPassOnCB++; else if (PH.FlopAction.Contains("XF")) flopCheckFoldOOPPassOnCB++; else if (PH.FlopAction.Contains("XR")) flopCheckRaiseOOPPassOnCB++;
                    }

                    // The turn-and-river pair runs only after a flop continuation bet was made,
                    // and repeats the flop-and-turn pattern one street later.
                    if (PH.FlopContinuationBetMade)
                    {
                        if (PH.LastToActOnTurn && PH.TurnAction.Contains("X"))
                        {
                            if (PH.RiverAction.Contains("F")) riverFoldIPPassOnTurnCB++; else if (PH.RiverAction.Contains("C")) riverCallIPPassOnTurnCB++; else if (PH.RiverAction.Contains("R")) riverRaiseIPPassOnTurnCB++;
                        }
                        else
                        {
                            if (PH.TurnAction.Contains("XC")) turnCheckCallOOPPassOnCB++; else if (PH.TurnAction.Contains("XF")) turnCheckFoldOOPPassOnCB++; else if (PH.TurnAction.Contains("XR")) turnCheckRaiseOOPPassOnCB++;
                        }
                    }

                }

                // Reads index 2 of the preflop string, which the length test makes safe.
                if (PH.RaisedThreeBetPreflop == true && PH.PreflopAction.Length > 2)
                {
                    facedfivebetpreflop++;

                    // Any third letter other than "F" or "C" counts as raised.
                    if (PH.PreflopAction[2] == 'F') { foldedtofivebetpreflop++; }
                    else if (PH.PreflopAction[2] == 'C') { calledfivebetpreflop++; }
                    else { raisedfivebetpreflop++; }

                }


                // Hands with ImporterVersion 2 set SkipStreetActions and skip the whole else
                // branch. That means all postFlopAction slot updates and the IP/OOP
                // continuation-bet and facing counters. All counters updated above this point are
                // already done either way.
                if (PH.ThePlayedHand.ImporterVersion == 2)
                {
                    SkipStreetActions = true;
                }
                else
                {
                    // Slot 0 receives all three street tallies combined through PostFlopActions' +
                    // operator. Slots 1, 2 and 3 receive the flop, turn and river tallies on their
                    // own.
                    postFlopAction[0] += FlopAction + RiverAction + TurnAction;
                    postFlopAction[1] += FlopAction;
                    postFlopAction[2] += TurnAction;
                    postFlopAction[3] += RiverAction;

                    // FlopType_ID picks one slot from 4 to 13, but not in order: 0 goes to 4, 1 to
                    // 6, 2 to 5, 3 to 8, 4 to 7, 5 to 10, 6 to 9, then 7, 8 and 9 go to 11, 12 and
                    // 13. Any other ID adds the flop tally to none of these slots.
                    if (PH.FlopType_ID == 0) { postFlopAction[4] += FlopAction; }
                    else if (PH.FlopType_ID == 1) { postFlopAction[6] += FlopAction; }
                    else if (PH.FlopType_ID == 2) { postFlopAction[5] += FlopAction; }
                    else if (PH.FlopType_ID == 3) { postFlopAction[8] += FlopAction; }
                    else if (PH.FlopType_ID == 4) { postFlopAction[7] += FlopAction; }
                    else if (PH.FlopType_ID == 5) { postFlopAction[10] += FlopAction; }
                    else if (PH.FlopType_ID == 6) { postFlopAction[9] += FlopAction; }
                    else if (PH.FlopType_ID == 7) { postFlopAction[11] += FlopAction; }
                    else if (PH.FlopType_ID == 8) { postFlopAction[12] += FlopAction; }
                    else if (PH.FlopType_ID == 9) { postFlopAction[13] += FlopAction; }


                    //cb

                    if (PH.FlopContinuationBetPossible)
                    {
                        // Slots 24, 25 and 26 collect the flop, turn and river tallies of hands
                        // where a continuation bet was possible on that street, whether or not one
                        // was made.
                        postFlopAction[24] += FlopAction;
                        if (PH.LastToActOnFlop)
                        {
                            couldcbetflopip++;
                            if (PH.FlopContinuationBetMade)
                            {
                                cbetflopip++;
                            }
                        }
                        else
                        {
                            couldcbetflopoop++;
                            if (PH.FlopContinuationBetMade)
                            {
                                cbetflopoop++;
                            }
                        }
                    }
                    if (PH.TurnContinuationBetPossible)
                    {
                        postFlopAction[25] += TurnAction;
                        // FlopType_ID 4 also copies the turn tally into slot 46 here and, in the
                        // river block, the river tally into slot 47.
                        if (PH.FlopType_ID == 4)
                        {
                            postFlopAction[46] += TurnAction;
                        }

                        if (PH.LastToActOnTurn)
                        {
                            couldcbetturnip++;
                            if (PH.TurnContinuationBetMade)
                            {
                                cbetturnip++;
                            }
                        }
                        else
                        {
                            couldcbetturnoop++;
                            if (PH.TurnContinuationBetMade)
                            {
                                cbetturnoop++;
                            }
                        }



                    }
                    if (PH.RiverContinuationBetPossible)
                    {
                        postFlopAction[26] += RiverAction;
                        if (PH.FlopType_ID == 4)
                        {
                            postFlopAction[47] += RiverAction;
                        }

                        if (PH.LastToActOnRiver)
                        {
                            couldcbetriverip++;
                            if (PH.RiverContinuationBetMade)
                            {
                                cbetriverip++;
                            }
                        }
                        else
                        {
                            couldcbetriveroop++;
                            if (PH.RiverContinuationBetMade)
                            {
                                cbetriveroop++;
                            }
                        }
                    }

                    //facing
                    if (PH.FacingFlopContinuationBet)
                    {
                        // Slots 27–29 hold the street tallies of hands that faced a continuation
                        // bet on that street. FlopType_ID 3 also sends the turn and river tallies
                        // to slots 48 and 49.
                        postFlopAction[27] += FlopAction;
                        if (PH.LastToActOnFlop)
                        {
                            facingflopcbetip++;
                            if (PH.FoldedToFlopContinuationBet) { foldtoflopcbetip++; }
                            else if (PH.CalledFlopContinuationBet) { callflopcbetip++; }
                            else { raiseflopcbetip++; }
                        }
                        else
                        {
                            facingflopcbetoop++;
                            if (PH.FoldedToFlopContinuationBet) { foldtoflopcbetoop++; }
                            else if (PH.CalledFlopContinuationBet) { callflopcbetoop++; }
                            else { raiseflopcbetoop++; }
                        }
                    }
                    if (PH.FacingTurnContinuationBet)
                    {
                        postFlopAction[28] += TurnAction;
                        if (PH.FlopType_ID == 3)
                        {
                            postFlopAction[48] += TurnAction;
                        }

                        if (PH.LastToActOnTurn)
                        {
                            facingturncbetip++;
                            if (PH.FoldedToTurnContinuationBet) { foldtoturncbetip++; }
                            else if (PH.CalledTurnContinuationBet) { callturncbetip++; }
                            else { raiseturncbetip++; }
                        }
                        else
                        {
                            facingturncbetoop++;
                            if (PH.FoldedToTurnContinuationBet) { foldtoturncbetoop++; }
                            else if (PH.CalledTurnContinuationBet) { callturncbetoop++; }
                            else { raiseturncbetoop++; }
                        }
                    }
                    if (PH.FacingRiverContinuationBet)
                    {
                        postFlopAction[29] += RiverAction;
                        if (PH.FlopType_ID == 3)
                        {
                            postFlopAction[49] += RiverAction;
                        }

                        if (PH.LastToActOnRiver)
                        {
                            facingrivercbetip++;
                            if (PH.FoldedToRiverContinuationBet) { foldtorivercbetip++; }
                            else if (PH.CalledRiverContinuationBet) { callrivercbetip++; }
                            else { raiserivercbetip++; }
                        }
                        else
                        {
                            facingrivercbetoop++;
                            if (PH.FoldedToRiverContinuationBet) { foldtorivercbetoop++; }
                            else if (PH.CalledRiverContinuationBet) { callrivercbetoop++; }
                            else { raiserivercbetoop++; }
                        }
                    }






                    //Check Raise
                    if (PH.FlopAction.StartsWith("XR"))
                    {
                        // After a flop string starting with "XR", the turn tally goes to slot 30,
                        // and any other flop containing "R" sends it to slot 32. Slots 31 and 33
                        // do the same for the river tally, based on the turn string.
                        postFlopAction[30] += TurnAction;
                    }
                    else if (PH.FlopAction.Contains("R"))
                    {
                        postFlopAction[32] += TurnAction;
                    }

                    if (PH.TurnAction.StartsWith("XR"))
                    {
                        postFlopAction[31] += RiverAction;
                    }
                    else if (PH.TurnAction.Contains("R"))
                    {
                        postFlopAction[33] += RiverAction;
                    }


                    //cbet justified.
                    if (PH.FlopContinuationBetPossible && !PH.FlopContinuationBetMade && PH.LastToActOnFlop)
                    {
                        // Slot 34 takes the turn tally when a flop continuation bet was possible,
                        // was not made, and the player was last to act. Slot 35 does the same one
                        // street later with the river tally.
                        postFlopAction[34] += TurnAction;
                    }

                    if (PH.TurnContinuationBetPossible && !PH.TurnContinuationBetMade && PH.LastToActOnTurn)
                    {
                        postFlopAction[35] += RiverAction;
                    }

                    // Slots 36–40 require FlopType_ID 1. 36 takes the flop tally when last to act
                    // without facing a flop c-bet. 37 takes the turn tally when last to act on the
                    // turn, having faced a flop c-bet with the flop string ending in "C", and
                    // facing no turn c-bet. 38 is the river version of 37. 39 takes the turn tally
                    // when not last to act and facing no flop c-bet. 40 takes the river tally when
                    // not last to act, a flop c-bet was faced, no turn c-bet was faced, and the
                    // turn string is exactly "X".
                    if (PH.LastToActOnFlop && !PH.FacingFlopContinuationBet && PH.FlopType_ID == 1)
                    {
                        postFlopAction[36] += FlopAction;
                    }

                    if (PH.LastToActOnTurn && PH.FacingFlopContinuationBet && !PH.FacingTurnContinuationBet && PH.FlopAction.EndsWith("C") && PH.FlopType_ID == 1)
                    {
                        postFlopAction[37] += TurnAction;
                    }

                    if (PH.LastToActOnRiver && PH.FacingTurnContinuationBet && !PH.FacingRiverContinuationBet && PH.TurnAction.EndsWith("C") && PH.FlopType_ID == 1)
                    {
                        postFlopAction[38] += RiverAction;
                    }

                    if (!PH.LastToActOnTurn && !PH.FacingFlopContinuationBet && PH.FlopType_ID == 1)
                    {
                        postFlopAction[39] += TurnAction;
                    }

                    if (!PH.LastToActOnRiver && PH.FacingFlopContinuationBet && !PH.FacingTurnContinuationBet && PH.TurnAction == "X" && PH.FlopType_ID == 1)
                    {
                        postFlopAction[40] += RiverAction;
                    }
                    // Slots 41 and 42 are not given a tally. Their Count, CallFold, CallCall and
                    // CallRaise fields are incremented from the first two preflop letters. Slot 41
                    // covers LimpPreflop hands, and slot 42 covers unopened big-blind hands whose
                    // preflop string starts with "C". A string that is just "C" increments Count
                    // only.
                    if (PH.LimpPreflop)
                    {
                        postFlopAction[41].Count++;
                        if (PH.PreflopAction.StartsWith("CF")) postFlopAction[41].CallFold++; else if (PH.PreflopAction.StartsWith("CC")) postFlopAction[41].CallCall++; else if (PH.PreflopAction.StartsWith("CR")) postFlopAction[41].CallRaise++;

                    }
                    if (PH.SeatPosition == SeatPositionType.BigBlind && PH.PreFlopActionStatus == 0 && PH.PreflopAction.StartsWith("C"))
                    {
                        postFlopAction[42].Count++;
                        if (PH.PreflopAction.StartsWith("CF")) postFlopAction[42].CallFold++; else if (PH.PreflopAction.StartsWith("CC")) postFlopAction[42].CallCall++; else if (PH.PreflopAction.StartsWith("CR")) postFlopAction[42].CallRaise++;
                    }

                    // Slots 44 and 45 take the next street's tally when the player faced and
                    // called a continuation bet and that street's string starts with "X". They are
                    // separate slots, so the order of these two blocks does not matter.
                    if (PH.FacingTurnContinuationBet && PH.CalledTurnContinuationBet && PH.TurnAction.StartsWith("X"))
                    {
                        postFlopAction[45] += RiverAction;
                    }
                    if (PH.FacingFlopContinuationBet && PH.CalledFlopContinuationBet && PH.FlopAction.StartsWith("X"))
                    {
                        postFlopAction[44] += TurnAction;
                    }


                    // Slot 43 takes the flop tally for FlopType_ID 1 hands where the player was
                    // not last to act and the flop string starts with "X" or "B".
                    if (!PH.LastToActOnFlop && PH.FlopType_ID == 1 && (PH.FlopAction.StartsWith("X") || PH.FlopAction.StartsWith("B")))
                    {
                        postFlopAction[43] += FlopAction;
                    }






                }

            }
       }

        /// <summary>
        /// Returns the dealt cards' short string when at least one card is known. Otherwise it
        /// builds a tag from the first street the hand did not reach: "PF" with no flop, "F" with
        /// no turn, "T" with no river, "R" with no showdown, and "SD" after a showdown. The tag
        /// ends in "Win" when NetAmountWon is above zero and in "Loss" otherwise, so a break-even
        /// hand is tagged as a loss.
        /// </summary>
        private string AddTrackedCards(PlayerHand PH)
        {
            if (PH.DealtCards.CardCount > 0) return PH.DealtCards.ToShortString();
            else
            {
                if (PH.NetAmountWon > 0)
                {
                    // For example, with unknown cards, a net result of +4, and a hand that saw the
                    // turn but not the river, this returns "TWin".
                    if (!PH.SawFlop) return "PFWin"; else if (!PH.SawTurn) return "FWin"; else if (!PH.SawRiver) return "TWin"; else if (!PH.SawShowdown) return "RWin"; else return "SDWin";
                }
                else
                {
                    if (!PH.SawFlop) return "PFLoss"; else if (!PH.SawTurn) return "FLoss"; else if (!PH.SawRiver) return "TLoss"; else if (!PH.SawShowdown) return "RLoss"; else return "SDLoss";
                }
            }
        }

    }
}
