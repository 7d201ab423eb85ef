/*
 * Stores one recorded hand. Its private fields hold the day, variant and tourney strings, a flag,
 * groups of player strings, the bb amount, per-player results, flop, turn and river strings, and a
 * raise target with an all-in flag. Only HeroSeat, HeroStack, VillainStack, Notes, Ante and
 * Multiplier are public. The private fields can be read or written only by Hand's own members.
 */
using CalleDor._5;

namespace CalleDor._5
{
    class Hand
    {
        private string numberday;
        private string variant;
        private string tourneyident;
        private bool opensolved;
        /// <summary>
        /// Player strings come in three separate groups of 6, 8 and 9 fields rather than arrays, so
        /// each group must be handled field by field.
        /// </summary>
        private string p6player1;
        private string p6player2;
        private string p6player3;
        private string p6player4;
        private string p6player5;
        private string p6player6;
        private string p8player1;
        private string p8player2;
        private string p8player3;
        private string p8player4;
        private string p8player5;
        private string p8player6;
        private string p8player7;
        private string p8player8;
        private string p9player1;
        private string p9player2;
        private string p9player3;
        private string p9player4;
        private string p9player5;
        private string p9player6;
        private string p9player7;
        private string p9player8;
        private string p9player9;
        private double bb;
        /// <summary>
        /// There are nine result fields, one per numbered player. Nothing here ties them to a
        /// particular player group.
        /// </summary>
        private string resultplayer1;
        private string resultplayer2;
        private string resultplayer3;
        private string resultplayer4;
        private string resultplayer5;
        private string resultplayer6;
        private string resultplayer7;
        private string resultplayer8;
        private string resultplayer9;
        /// <summary>
        /// The three flop strings, then turn and river, are held separately, each null until
        /// assigned.
        /// </summary>
        private string flopA;
        private string flopB;
        private string flopC;
        private string turn;
        private string river;
        private string raisetoplayer;
        private bool raiseallin;

        public int HeroSeat;
        public double HeroStack;

        public double VillainStack;
        public string Notes;
        public int Ante;
        /// <summary>
        /// Multiplier is a float, unlike the double stack fields, so it carries less precision.
        /// </summary>
        public float Multiplier;
    }
}
