/*
 * Three small holders that keep one value per betting street (pre-flop, flop, turn, river), as
 * int, double or bool. Each value can be read or written through a named property or through an
 * integer index, and both routes reach the same field. Fields start at 0 or false, so a new
 * instance reads as empty on every street.
 */
namespace IxreTro
{
    public class ByGamePositionInt
    {
        /// <summary>
        /// Index 0, 1 and 2 map to pre-flop, flop and turn. Every other index, including negative
        /// numbers and values above 3, falls through to river, so no index is ever rejected. For
        /// example, this[7] = 5 sets River to 5.
        /// </summary>
        public int this[int index]
        {
            get
            {
                if (index == 0) return preFlop;
                else if (index == 1) return flop;
                else if (index == 2) return turn;
                else return river;
            }
            set
            {
                if (index == 0) preFlop = value;
                else if (index == 1) flop = value;
                else if (index == 2) turn = value;
                else river = value;
            }
        }

        /// <summary>
        /// The named properties and the indexer share the backing fields, so this[1] and Flop
        /// always hold the same value.
        /// </summary>
        public int PreFlop
        {
            get { return preFlop; }
            set { preFlop = value; }
        }
        public int Flop
        {
            get { return flop; }
            set { flop = value; }
        }
        public int Turn
        {
            get { return turn; }
            set { turn = value; }
        }
        public int River
        {
            get { return river; }
            set { river = value; }
        }
        /// <summary>
        /// Zero is the starting value, which lets callers add to a street's count without setting
        /// it first.
        /// </summary>
        int preFlop = 0;
        int flop = 0;
        int turn = 0;
        int river = 0;
    }
    public class ByGamePositionDouble
    {
        /// <summary>
        /// Same index mapping as the int version: 0 to 2 are pre-flop to turn, and any other index
        /// is river.
        /// </summary>
        public double this[int index]
        {
            get
            {
                if (index == 0) return preFlop;
                else if (index == 1) return flop;
                else if (index == 2) return turn;
                else return river;
            }
            set
            {
                if (index == 0) preFlop = value;
                else if (index == 1) flop = value;
                else if (index == 2) turn = value;
                else river = value;
            }
        }
        public double PreFlop
        {
            get { return preFlop; }
            set { preFlop = value; }
        }
        public double Flop
        {
            get { return flop; }
            set { flop = value; }
        }
        public double Turn
        {
            get { return turn; }
            set { turn = value; }
        }
        public double River
        {
            get { return river; }
            set { river = value; }
        }
        double preFlop = 0;
        double flop = 0;
        double turn = 0;
        double river = 0;
    }
    public class ByGamePositionBool
    {
        /// <summary>
        /// Same index mapping again: 0 to 2 are pre-flop to turn, and anything else, including
        /// out-of-range values, reads or writes river.
        /// </summary>
        public bool this[int index]
        {
            get
            {
                if (index == 0) return preFlop;
                else if (index == 1) return flop;
                else if (index == 2) return turn;
                else return river;
            }
            set
            {
                if (index == 0) preFlop = value;
                else if (index == 1) flop = value;
                else if (index == 2) turn = value;
                else river = value;
            }
        }
        public bool PreFlop
        {
            get { return preFlop; }
            set { preFlop = value; }
        }
        public bool Flop
        {
            get { return flop; }
            set { flop = value; }
        }
        public bool Turn
        {
            get { return turn; }
            set { turn = value; }
        }
        public bool River
        {
            get { return river; }
            set { river = value; }
        }
        /// <summary>
        /// Every street starts false until a caller sets it.
        /// </summary>
        bool preFlop = false;
        bool flop = false;
        bool turn = false;
        bool river = false;
    }
}
