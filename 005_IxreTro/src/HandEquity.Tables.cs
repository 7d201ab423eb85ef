using System.Collections.Generic;

namespace IxreTro
{
    public static partial class HandEquity
    {
        /// <summary>
        /// Heads-up preflop table: at (lookup index) the win share and at (lookup index + 1) the
        /// tie share of the first hand, filled in by exact enumeration of the boards the first
        /// time an entry is read.
        /// </summary>
        public static readonly EquityLookup EquityTable = new EquityLookup();

        /// <summary>Equity share (win + half the ties) of starting-hand class row against class column, classes numbered as GetHoleCardValueInt less one.</summary>
        public static readonly ClassEquityLookup EV_Array = new ClassEquityLookup();

        /// <summary>Makes sure every EquityTable entry has a pair of hands to enumerate.</summary>
        public static void UpdateEquityTable()
        {
            EquityTable.Prepare();
        }

        /// <summary>The 1326 two-card hands as masks with their Cards.</summary>
        internal static List<KeyValuePair<ulong, Cards>> AllPockets()
        {
            string ranks = "23456789TJQKA", suits = "cdhs";
            List<KeyValuePair<ulong, Cards>> list = new List<KeyValuePair<ulong, Cards>>();
            for (int a = 0; a < 52; a++)
                for (int b = a + 1; b < 52; b++)
                {
                    string text = "" + ranks[b % 13] + suits[b / 13] + ranks[a % 13] + suits[a / 13];
                    list.Add(new KeyValuePair<ulong, Cards>((1UL << a) | (1UL << b), new Cards(text)));
                }
            return list;
        }

        /// <summary>Win and tie shares of the first pocket against the second over every board.</summary>
        internal static decimal[] Enumerate(ulong first, ulong second)
        {
            long wins = 0, ties = 0, boards = 0;
            foreach (ulong board in Calculator.NextMaskIterator(0, first | second, 5))
            {
                uint a = Evaluate(first | board, 7), b = Evaluate(second | board, 7);
                if (a > b) wins++;
                else if (a == b) ties++;
                boards++;
            }
            return new decimal[] { (decimal)wins / boards, (decimal)ties / boards };
        }

        public class EquityLookup
        {
            private Dictionary<int, ulong[]> pairs;
            private readonly Dictionary<int, decimal[]> values = new Dictionary<int, decimal[]>();

            internal void Prepare()
            {
                lock (values)
                {
                    if (pairs != null) return;
                    pairs = new Dictionary<int, ulong[]>();
                    List<KeyValuePair<ulong, Cards>> all = AllPockets();
                    // The index depends only on the classes and how the suits meet, so first hands
                    // with their own suits fixed (clubs, then diamonds) reach every index.
                    foreach (KeyValuePair<ulong, Cards> me in all)
                    {
                        ulong m = me.Key;
                        bool canonical = m == (m & 0x1FFF) && Calculator.BitCount(m) == 2
                            || (m & 0x1FFF) != 0 && ((m >> DIAMOND_OFFSET) & 0x1FFF) != 0 && (m & ~0x3FFFFFFUL) == 0 && Calculator.BitCount(m & 0x1FFF) == 1;
                        if (!canonical) continue;
                        foreach (KeyValuePair<ulong, Cards> other in all)
                        {
                            if ((other.Key & m) != 0) continue;
                            int index = me.Value.GetLookupIndexVersusSingleHand(other.Value);
                            if (!pairs.ContainsKey(index)) pairs.Add(index, new ulong[] { m, other.Key });
                        }
                    }
                }
            }

            public decimal this[int index]
            {
                get
                {
                    Prepare();
                    int key = index - index % 2;
                    decimal[] v;
                    lock (values)
                        if (!values.TryGetValue(key, out v))
                        {
                            ulong[] pair = pairs[key];
                            v = Enumerate(pair[0], pair[1]);
                            values.Add(key, v);
                        }
                    return v[index % 2];
                }
            }
        }

        public class ClassEquityLookup
        {
            private List<ulong>[] classes;
            private readonly Dictionary<int, double> values = new Dictionary<int, double>();

            public double this[int hero, int villain]
            {
                get
                {
                    lock (values)
                    {
                        double v;
                        if (values.TryGetValue(hero * 169 + villain, out v)) return v;
                        if (classes == null)
                        {
                            classes = new List<ulong>[169];
                            for (int i = 0; i < 169; i++) classes[i] = new List<ulong>();
                            foreach (KeyValuePair<ulong, Cards> p in AllPockets())
                                classes[CommonFunctions.GetHoleCardValueInt(p.Value.ToShortString()) - 1].Add(p.Key);
                        }
                        // Every pair of non-overlapping hands of the two classes counts once;
                        // hands alike up to suits share one enumeration.
                        Dictionary<string, decimal[]> seen = new Dictionary<string, decimal[]>();
                        decimal sum = 0;
                        int count = 0;
                        foreach (ulong h in classes[hero])
                            foreach (ulong o in classes[villain])
                            {
                                if ((h & o) != 0) continue;
                                string key = SuitPattern(h, o);
                                decimal[] e;
                                if (!seen.TryGetValue(key, out e)) seen.Add(key, e = Enumerate(h, o));
                                sum += e[0] + e[1] / 2;
                                count++;
                            }
                        v = count == 0 ? 0 : (double)(sum / count);
                        values.Add(hero * 169 + villain, v);
                        return v;
                    }
                }
            }

            /// <summary>The four cards' ranks with their suits renamed in order of first use.</summary>
            private static string SuitPattern(ulong h, ulong o)
            {
                List<int> order = new List<int>();
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (ulong mask in new ulong[] { h, o })
                    for (int i = 51; i >= 0; i--)
                        if ((mask & (1UL << i)) != 0)
                        {
                            int suit = i / 13;
                            if (!order.Contains(suit)) order.Add(suit);
                            sb.Append(i % 13).Append('/').Append(order.IndexOf(suit)).Append(' ');
                        }
                return sb.ToString();
            }
        }
    }
}
