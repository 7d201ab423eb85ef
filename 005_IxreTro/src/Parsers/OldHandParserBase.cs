/*
 * Numbers the poker sites, the betting streets and the per-street action categories that parsed
 * hands and player statistics are sorted by. Every value is written out explicitly, so the
 * integers stay fixed if members are reordered.
 */
namespace IxreTro.Parsers
{
    public enum SitesType
    {
        Party = 0,
        FullTilt = 1,
        PokerStars = 2,
        Prima = 3,
        IPoker = 4,
        Absolute = 5,
        Crypto = 6,
        Bodog = 7,
        UltimateBet = 8,
        OnGame = 9,
        Everest = 10,
        /// <summary>
        /// Site values skip 11 and 13, so casting either integer gives a value with no name.
        /// </summary>
        Pacific = 12,
        Betfair = 14,
        Dracula = 15,
        Entraction = 16,
        CakePoker = 17,
        Boss = 18,
        Merge = 19,
        PKR = 20,
        Everleaf = 21,
        Winamax = 22,
        Barriere = 23,
        WPN = 24,
    }
    public enum StreetType
    {
        /// <summary>
        /// Each second-run street is its first-run street plus 3, so Flop 2 pairs with secondFlop
        /// 5. The four streets from Preflop to River are GamePositionType's values plus 1, so Turn,
        /// which is 2 there, is 3 here.
        /// </summary>
        None = 0, Preflop = 1, Flop = 2, Turn = 3, River = 4, secondFlop = 5, secondTurn = 6, secondRiver = 7, 
    }//Include second streets for run it twice.
}

namespace IxreTro
{
    /// <summary>
    /// 玩家花在每一街（牌局階段）的行動。
    /// </summary>
    public enum StreetActionTypes
    {
        overall = 0, flopoverall = 1, turnoverall = 2, riveroverall = 3, 
        floplimpedflop = 4, flopaspfr = 5, flopvspfr = 6, //翻牌
        flopas3Bet = 7, flopvs3Bet = 8, flopas4Bet = 9, flopvs4Bet = 10, 
        flopcalltworaisers = 11, flopraisetworaisers = 12, 
        floplimpreraised = 13,
        /// <summary>
        /// Each postflop member sits exactly 10 above its flop counterpart, from floplimpedflop 4
        /// and postfloplimpedflop 14 up to floplimpreraised 13 and postfloplimpreraised 23.
        /// </summary>
        postfloplimpedflop = 14, //翻牌後
        postflopaspfr = 15, postflopvspfr = 16, 
        postflopas3Bet = 17, 
        postflopvs3Bet = 18, 
        postflopas4Bet = 19, 
        postflopvs4Bet = 20,
        postflopcalltworaisers = 21, postflopraisetworaisers = 22, 
        postfloplimpreraised = 23,
        couldCBetFlop = 24, couldCBetTurn = 25, 
        couldCBetRiver = 26, 
        facingCBetFlop = 27, facingCBetTurn = 28, 
        facingCBetRiver = 29, 
        turnAfterFlopCheckRaise = 30, 
        riverAfterTurnCheckRaise = 31,
        turnAfterFlopRaise = 32, 
        riverAfterTurnRaise = 33, 
        TurnAfterSkippingFlopCbetIP = 34, 
        RiverAfterSkippingTurnCBetIP = 35,
        flopIPvsSkippedCBet = 36, 
        turnIPvsSkippedCBet = 37, 
        riverIPvsSkippedCBet = 38, 
        turnOOPvsSkippedFlopCbet = 39, 
        riverOOPvsSkippedTurnCBet = 40,
        preflopAfterLimp = 41, 
        preflopAfterSBComplete = 42,
        couldDonkbetFlop = 43,
        couldDonkBetTurn = 44,
        couldDonkBetRiver = 45,
        couldCBetTurn3BetPreFlop = 46, couldCBetRiver3BetPreFlop = 47, 
        facingCBetTurnvs3BetPreFlop = 48, facingCBetRivervs3BetPreFlop = 49,
    }
}
