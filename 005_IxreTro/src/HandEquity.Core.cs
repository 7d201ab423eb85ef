using System;
using System.Collections.Generic;
using System.Text;

namespace IxreTro
{
    /// <summary>
    /// The evaluator core the equity code calls. A card is bit (suit * 13 + rank) of a ulong mask,
    /// clubs first; ranks run 2 (0) to ace (12). A hand value is the hand type shifted by 24 and
    /// up to five significant ranks in 4-bit fields below it, so a larger value is a better hand.
    /// </summary>
    public static partial class HandEquity
    {
        public const int Rank2 = 0, Rank3 = 1, Rank4 = 2, Rank5 = 3, Rank6 = 4, Rank7 = 5, Rank8 = 6, Rank9 = 7,
            RankTen = 8, RankJack = 9, RankQueen = 10, RankKing = 11, RankAce = 12;
        public const int Clubs = 0, Diamonds = 1, Hearts = 2, Spades = 3;
        public const int CLUB_OFFSET = 13 * Clubs, DIAMOND_OFFSET = 13 * Diamonds, HEART_OFFSET = 13 * Hearts, SPADE_OFFSET = 13 * Spades;
        public const int TOP_CARD_SHIFT = 16, SECOND_CARD_SHIFT = 12, THIRD_CARD_SHIFT = 8, CARD_WIDTH = 4;
        public const uint CARD_MASK = 0x0F;
        /// <summary>Band starts of HandEnumerator's MadeHandValue, which HandEnumerator compares them with.</summary>
        public const int HANDTYPE_VALUE_STRAIGHT = 80, HANDTYPE_VALUE_FLUSH = 100;
        /// <summary>Low (8 or better) values: the five ranks high to low, ace as 1; smaller is better.</summary>
        public const uint LowHandVal_NOTHING = 0x0FFFFFFF;

        /// <summary>Number of set bits of each 13-bit rank set.</summary>
        public static readonly byte[] nBitsTable = new byte[8192];
        /// <summary>Top rank of the highest straight in each 13-bit rank set, 0 when there is none.</summary>
        public static readonly byte[] straightTable = new byte[8192];
        private static readonly byte[] topCardTable = new byte[8192];
        /// <summary>Two-card low draws (rank bits, ace = 4096), best first.</summary>
        public static readonly int[] LowMask;

        private static List<ushort> retList = new List<ushort>();
        private static uint[][] OmahaStraightTable = new uint[8192][];
        private static bool omahaStraightInitted = false;

        static HandEquity()
        {
            for (int i = 1; i < 8192; i++)
            {
                nBitsTable[i] = (byte)(nBitsTable[i >> 1] + (i & 1));
                int top = 12;
                while ((i & (1 << top)) == 0) top--;
                topCardTable[i] = (byte)top;
                // A five-rank run from rank r down; the wheel uses the ace as its low card.
                for (int r = RankAce; r >= Rank5; r--)
                {
                    int run = r == Rank5 ? 0x100F : 0x1F << (r - 4);
                    if ((i & run) == run) { straightTable[i] = (byte)r; break; }
                }
            }
            List<int> lows = new List<int>();
            int[] lowBits = { 4096, 1, 2, 4, 8, 16, 32, 64 };
            for (int hi = 1; hi < lowBits.Length; hi++)
                for (int lo = 0; lo < hi; lo++)
                    lows.Add(lowBits[hi] | lowBits[lo]);
            LowMask = lows.ToArray();
        }

        private static void InitOmahaStraightTable()
        {
            MakeOmahaStaightTable();
            omahaStraightInitted = true;
        }

        private static uint TopFive(uint ranks, int count)
        {
            uint value = 0;
            for (int shift = TOP_CARD_SHIFT; count > 0 && ranks != 0; count--, shift -= CARD_WIDTH)
            {
                uint top = topCardTable[ranks];
                value |= top << shift;
                ranks ^= 1u << (int)top;
            }
            return value;
        }

        /// <summary>Value of the best five-card hand among the NumberOfCards cards of the mask.</summary>
        public static uint Evaluate(ulong cards, int NumberOfCards)
        {
            uint sc = (uint)(cards >> CLUB_OFFSET) & 0x1FFF, sd = (uint)(cards >> DIAMOND_OFFSET) & 0x1FFF;
            uint sh = (uint)(cards >> HEART_OFFSET) & 0x1FFF, ss = (uint)(cards >> SPADE_OFFSET) & 0x1FFF;
            uint ranks = sc | sd | sh | ss;
            int nRanks = nBitsTable[ranks];
            int nDups = NumberOfCards - nRanks;
            uint value = 0;

            if (nRanks >= 5)
            {
                foreach (uint suit in new uint[] { sc, sd, sh, ss })
                    if (nBitsTable[suit] >= 5)
                    {
                        if (straightTable[suit] != 0)
                            return HANDTYPE_VALUE(Calculator.HandTypes.StraightFlush) + ((uint)straightTable[suit] << TOP_CARD_SHIFT);
                        value = HANDTYPE_VALUE(Calculator.HandTypes.Flush) + TopFive(suit, 5);
                    }
                if (value == 0 && straightTable[ranks] != 0)
                    value = HANDTYPE_VALUE(Calculator.HandTypes.Straight) + ((uint)straightTable[ranks] << TOP_CARD_SHIFT);
                if (value != 0 && nDups < 3) return value;
            }

            uint twoMask = ranks ^ (sc ^ sd ^ sh ^ ss);
            uint threeMask = ((sc & sd) | (sh & ss)) & ((sc & sh) | (sd & ss));
            uint fourMask = sc & sd & sh & ss;
            switch (nDups)
            {
                case 0:
                    return HANDTYPE_VALUE(Calculator.HandTypes.HighCard) + TopFive(ranks, 5);
                case 1:
                    return HANDTYPE_VALUE(Calculator.HandTypes.Pair) + ((uint)topCardTable[twoMask] << TOP_CARD_SHIFT)
                        + (TopFive(ranks ^ twoMask, 3) >> CARD_WIDTH);
                case 2:
                    if (twoMask != 0)
                        return HANDTYPE_VALUE(Calculator.HandTypes.TwoPair) + (TopFive(twoMask, 2))
                            + ((uint)topCardTable[ranks ^ twoMask] << THIRD_CARD_SHIFT);
                    return HANDTYPE_VALUE(Calculator.HandTypes.Trips) + ((uint)topCardTable[threeMask] << TOP_CARD_SHIFT)
                        + (TopFive(ranks ^ threeMask, 2) >> CARD_WIDTH);
                default:
                    if (fourMask != 0)
                    {
                        uint quad = topCardTable[fourMask];
                        return HANDTYPE_VALUE(Calculator.HandTypes.FourOfAKind) + (quad << TOP_CARD_SHIFT)
                            + ((uint)topCardTable[ranks ^ (1u << (int)quad)] << SECOND_CARD_SHIFT);
                    }
                    if (threeMask != 0)
                    {
                        uint trips = topCardTable[threeMask];
                        uint rest = (twoMask | threeMask) ^ (1u << (int)trips);
                        if (rest != 0)
                            return HANDTYPE_VALUE(Calculator.HandTypes.FullHouse) + (trips << TOP_CARD_SHIFT)
                                + ((uint)topCardTable[rest] << SECOND_CARD_SHIFT);
                    }
                    if (value != 0) return value;
                    if (threeMask != 0)
                        return HANDTYPE_VALUE(Calculator.HandTypes.Trips) + ((uint)topCardTable[threeMask] << TOP_CARD_SHIFT)
                            + (TopFive(ranks ^ threeMask, 2) >> CARD_WIDTH);
                    uint pairs = TopFive(twoMask, 2);
                    uint used = (1u << (int)((pairs >> TOP_CARD_SHIFT) & CARD_MASK)) | (1u << (int)((pairs >> SECOND_CARD_SHIFT) & CARD_MASK));
                    return HANDTYPE_VALUE(Calculator.HandTypes.TwoPair) + pairs + ((uint)topCardTable[ranks ^ used] << THIRD_CARD_SHIFT);
            }
        }

        /// <summary>
        /// 8-or-better low of the cards: the five lowest distinct ranks up to eight, ace low, as
        /// hex digits high to low (8-6-4-2-A is 0x86421); LowHandVal_NOTHING when there is none.
        /// </summary>
        public static uint StdDeck_Lowball8_EVAL(ulong cards, int NumberOfCards)
        {
            uint ranks = (uint)((cards >> CLUB_OFFSET) | (cards >> DIAMOND_OFFSET) | (cards >> HEART_OFFSET) | (cards >> SPADE_OFFSET)) & 0x1FFF;
            // Ace moves to the bottom: bit 0 is the ace, bits 1..7 are two..eight.
            uint low = ((ranks >> 12) & 1) | ((ranks & 0x7F) << 1);
            if (nBitsTable[low] < 5) return LowHandVal_NOTHING;
            uint value = 0;
            int taken = 0;
            for (int bit = 0; taken < 5; bit++)
                if ((low & (1u << bit)) != 0) { value |= (uint)(bit + 1) << (4 * taken); taken++; }
            return value;
        }

        /// <summary>The mask and the number of cards of a text such as "AhKd", "Ah Kd 2c" or "10h".</summary>
        public static ulong ExtractInfoFromHand(string Cards, ref int CardCount)
        {
            ulong mask = 0;
            int index = 0;
            if (Cards == null) return 0;
            while (true)
            {
                int card = NextCard(Cards, ref index);
                if (card == -1) break;
                if (card < 0) throw new ArgumentException("Bad hand string");
                mask |= 1UL << card;
                CardCount++;
            }
            return mask;
        }

        /// <summary>Every three-card part of the board: {those cards, the other board cards, 3}.</summary>
        public static ulong[][] ExtractOmahaBoardInfoFromHand(string Board)
        {
            int count = 0;
            ulong all = ExtractInfoFromHand(Board, ref count);
            List<ulong[]> parts = new List<ulong[]>();
            foreach (ulong three in SubMasks(all, 3)) parts.Add(new ulong[] { three, all ^ three, 3 });
            return parts.ToArray();
        }

        /// <summary>Every two-card part of an Omaha pocket: {those cards, the other two}.</summary>
        public static ulong[][] ExtractOmahaHoleInfoFromHand(string Pocket)
        {
            int count = 0;
            ulong all = ExtractInfoFromHand(Pocket, ref count);
            List<ulong[]> parts = new List<ulong[]>();
            foreach (ulong two in SubMasks(all, 2)) parts.Add(new ulong[] { two, all ^ two });
            return parts.ToArray();
        }

        private static IEnumerable<ulong> SubMasks(ulong all, int size)
        {
            List<ulong> bits = new List<ulong>();
            for (int i = 0; i < 52; i++) if ((all & (1UL << i)) != 0) bits.Add(1UL << i);
            int n = bits.Count;
            for (int m = 0; m < (1 << n); m++)
            {
                if (nBitsTable[m & 0x1FFF] + nBitsTable[(m >> 13) & 0x1FFF] != size) continue;
                ulong sub = 0;
                for (int i = 0; i < n; i++) if ((m & (1 << i)) != 0) sub |= bits[i];
                yield return sub;
            }
        }

        /// <summary>Every completion of shared to NumberOfCards cards without the dead ones; Loops above 0 draws that many at random instead.</summary>
        public static IEnumerable<ulong> Hands(ulong shared, ulong dead, int NumberOfCards, int Loops)
        {
            return Loops > 0 ? Calculator.RandomMaskIterator(shared, dead, NumberOfCards, Loops) : Calculator.NextMaskIterator(shared, dead, NumberOfCards);
        }

        /// <summary>The cards of a mask run together, highest first ("AhKd").</summary>
        public static string CardMaskToString(ulong mask)
        {
            return CardsFromMask2(mask);
        }

        /// <summary>
        /// Omaha flush draw, in HandEnumerator's draw codes: two or more pocket cards of a suit the
        /// board shows twice; 1 when the best pocket card of it is the best unseen rank, 2 when it
        /// is among the top three, else 3.
        /// </summary>
        public static int GetOmahaFlush(ulong hole, ulong board)
        {
            for (int suit = 0; suit < 4; suit++)
            {
                uint h = (uint)(hole >> (13 * suit)) & 0x1FFF, b = (uint)(board >> (13 * suit)) & 0x1FFF;
                if (nBitsTable[h] < 2 || nBitsTable[b] != 2) continue;
                uint unseen = 0x1FFF & ~b;
                int rank = 0;
                for (int r = 12; r >= 0; r--)
                    if ((unseen & (1u << r)) != 0)
                    {
                        rank++;
                        if ((h & (1u << r)) != 0) return rank == 1 ? 1 : rank <= 3 ? 2 : 3;
                    }
            }
            return 0;
        }
    }

    public partial class Calculator
    {
        public const int CardMasksTableSize = 52;
        public static readonly ulong[] CardMasksTable = new ulong[CardMasksTableSize];
        private static readonly Random random = new Random();

        static Calculator()
        {
            for (int i = 0; i < CardMasksTableSize; i++) CardMasksTable[i] = 1UL << i;
        }

        public static int BitCount(ulong mask)
        {
            int count = 0;
            for (; mask != 0; mask &= mask - 1) count++;
            return count;
        }

        /// <summary>Shared completed at random to ncards cards, none of them dead.</summary>
        public static ulong RandomHand(ulong shared, ulong dead, int ncards)
        {
            ulong hand = shared;
            dead |= shared;
            lock (random)
                while (BitCount(hand) < ncards)
                {
                    ulong card = CardMasksTable[random.Next(CardMasksTableSize)];
                    if ((dead & card) != 0) continue;
                    hand |= card;
                    dead |= card;
                }
            return hand;
        }
    }
}
