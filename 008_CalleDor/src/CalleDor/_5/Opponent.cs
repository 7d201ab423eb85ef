/*
 * Records an opponent's name, nickname, hands played and won, winrate and profit. Stats gets its
 * own new OpponentStatistics for each instance, so it starts non-null.
 */
using CalleDor.Forms;

namespace CalleDor._5
{
    class Opponent
    {
        public string Name;
        public string Nickname;
        public int HandsPlayed;
        public int HandsWon;
        public double Winrate;
        public double Profit;
        public OpponentStatistics Stats = new OpponentStatistics();
    }
}
