using System;
using System.Collections.Generic;

namespace SitNGoWizard.General
{
    /// <summary>
    /// Card and starting-hand helpers. Cards are written "Ah", "Td"; starting hands are the 169
    /// classes "AA", "AKs", "AKo" (higher rank first).
    /// </summary>
    public static class DeckUtil
    {
        public const string RANKS = "AKQJT98765432";
        public const string SUITS = "cdhs";

        public enum HandType { Pair, Suited, Rainbow }

        public static int RankToIndex(char rank)
        {
            return RANKS.IndexOf(char.ToUpper(rank));
        }

        /// <summary>"AhKh" gives "AKs", "KdAh" gives "AKo", "7c7d" gives "77"; a class is returned as it is.</summary>
        public static string NormalizeHand(string hand)
        {
            if (null == hand || 4 != hand.Length)
                return hand;
            char r0 = char.ToUpper(hand[0]), r1 = char.ToUpper(hand[2]);
            if (RankToIndex(r0) > RankToIndex(r1)) { char t = r0; r0 = r1; r1 = t; }
            if (r0 == r1) return "" + r0 + r1;
            return "" + r0 + r1 + (char.ToLower(hand[1]) == char.ToLower(hand[3]) ? 's' : 'o');
        }

        public static HandType GetHandType(string hand)
        {
            if (hand[0] == hand[1]) return HandType.Pair;
            return (2 < hand.Length && 's' == hand[2]) ? HandType.Suited : HandType.Rainbow;
        }

        /// <summary>Number of two-card combinations of a hand class (6, 4 or 12).</summary>
        public static int GetHandCount(string hand)
        {
            switch (GetHandType(hand))
            {
                case HandType.Pair: return 6;
                case HandType.Suited: return 4;
                default: return 12;
            }
        }

        /// <summary>"AhKd" (spaces and commas allowed) gives { "Ah", "Kd" }.</summary>
        public static List<string> CardStringToArray(string cards)
        {
            List<string> list = new List<string>();
            string s = (cards ?? string.Empty).Replace(" ", "").Replace(",", "");
            for (int i = 0; i + 1 < s.Length; i += 2)
                list.Add(s.Substring(i, 2));
            return list;
        }

        public static string[] StringToCards(string cards)
        {
            return CardStringToArray(cards).ToArray();
        }

        public static string CardsToString(string[] cards)
        {
            return null == cards ? string.Empty : string.Concat(cards);
        }

        /// <summary>Card number 0..51 (value * 4 + suit, value 0 = deuce) of "Ah", or -1.</summary>
        public static int CardToInt(string card)
        {
            if (null == card || 2 > card.Length) return -1;
            int r = RankToIndex(card[0]), s = SUITS.IndexOf(char.ToLower(card[1]));
            return (0 > r || 0 > s) ? -1 : (12 - r) * 4 + s;
        }

        /// <summary>Best five of the cards (a bit per card number), as a number that grows with the hand's strength.</summary>
        public static int Evaluate(ulong cards)
        {
            int s0 = 0, s1 = 0, s2 = 0, s3 = 0;
            for (int v = 0; v < 13; v++)
            {
                ulong b = cards >> (v * 4);
                s0 |= (int)(b & 1) << v; s1 |= (int)((b >> 1) & 1) << v;
                s2 |= (int)((b >> 2) & 1) << v; s3 |= (int)((b >> 3) & 1) << v;
            }
            int flush = Bits(s0) >= 5 ? s0 : Bits(s1) >= 5 ? s1 : Bits(s2) >= 5 ? s2 : Bits(s3) >= 5 ? s3 : 0;
            if (0 != flush && 0 <= Straight(flush)) return (8 << 20) | Straight(flush);
            int ranks = s0 | s1 | s2 | s3, quads = s0 & s1 & s2 & s3, trips = 0, pairs = 0;
            if (0 != quads) { int q = High(quads); return (7 << 20) | (q << 4) | High(ranks & ~(1 << q)); }
            for (int v = 0; v < 13; v++)
            {
                int c = ((s0 >> v) & 1) + ((s1 >> v) & 1) + ((s2 >> v) & 1) + ((s3 >> v) & 1);
                if (3 == c) trips |= 1 << v; else if (2 == c) pairs |= 1 << v;
            }
            int t = 0 != trips ? High(trips) : -1;
            if (0 <= t && 0 != ((trips & ~(1 << t)) | pairs)) return (6 << 20) | (t << 4) | High((trips & ~(1 << t)) | pairs);
            if (0 != flush) return (5 << 20) | Top(flush, 5);
            if (0 <= Straight(ranks)) return (4 << 20) | Straight(ranks);
            if (0 <= t) return (3 << 20) | (t << 8) | Top(ranks & ~(1 << t), 2);
            if (2 <= Bits(pairs))
            {
                int p1 = High(pairs), p2 = High(pairs & ~(1 << p1));
                return (2 << 20) | (p1 << 8) | (p2 << 4) | High(ranks & ~(1 << p1) & ~(1 << p2));
            }
            if (0 != pairs) { int p = High(pairs); return (1 << 20) | (p << 12) | Top(ranks & ~(1 << p), 3); }
            return Top(ranks, 5);
        }

        private static int Bits(int m) { int n = 0; for (; m != 0; m &= m - 1) n++; return n; }

        private static int High(int m) { int v = -1; for (; m != 0; m >>= 1) v++; return v; }

        private static int Top(int m, int n)
        {
            int r = 0;
            for (int i = 0; i < n && m != 0; i++) { int h = High(m); r = (r << 4) | h; m &= ~(1 << h); }
            return r;
        }

        /// <summary>Value of the highest straight's top card (the wheel counts the five), or -1.</summary>
        private static int Straight(int m)
        {
            int ext = (m << 1) | ((m >> 12) & 1);
            for (int hi = 13; hi >= 4; hi--)
                if (0x1F == ((ext >> (hi - 4)) & 0x1F)) return hi - 1;
            return -1;
        }
    }
}
