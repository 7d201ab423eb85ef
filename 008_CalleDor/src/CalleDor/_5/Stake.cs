/*
 * Holds amount, level and currency text, a cash flag, a player count and a private version string.
 * Amount is text, so nothing here checks it as a number.
 */
using CalleDor._5;

namespace CalleDor._5
{
    class Stake
    {
        public string Amount;
        public bool IsCash;
        public string Level;
        public int Players;
        private string version;

        public string Currency;
    }
}
