using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SitNGoWizard.General
{
    /// <summary>
    /// The 169 starting hands ordered best first by their all-in win rate against one random hand
    /// (simulated once and cached in the data folder), and the win rates of hands and hand ranges.
    /// A hand rank is 1-based (1 = best); a range is the share of the 1326 two-card combinations.
    /// </summary>
    public class HandRanking
    {
        private const int RANKING_TRIALS = 20000;
        private const int WINRATE_TRIALS = 4000;
        private readonly List<string> _hands;
        private readonly int[] _cumulativeCounts;
        private readonly Dictionary<string, double[]> _winRates = new Dictionary<string, double[]>();

        public HandRanking()
        {
            string cache = Path.Combine(FileUtil.DataFolder, "HandRanking.txt");
            _hands = File.Exists(cache) ? File.ReadAllLines(cache).Where(h => 0 < h.Length).ToList() : null;
            if (null == _hands || 169 != _hands.Count)
            {
                _hands = ComputeRanking();
                File.WriteAllLines(cache, _hands.ToArray());
            }
            _cumulativeCounts = new int[170];
            for (int i = 0; i < 169; i++)
                _cumulativeCounts[i + 1] = _cumulativeCounts[i] + DeckUtil.GetHandCount(_hands[i]);
        }

        public List<string> Hands { get { return _hands; } }

        /// <summary>The rank whose top hands come nearest to the range; 0 for no hands.</summary>
        public int ToHandRank(double range)
        {
            if (0.0 >= range) return 0;
            double count = range * 1326.0;
            int rank = 1;
            while (rank < 169 && _cumulativeCounts[rank] + DeckUtil.GetHandCount(_hands[rank]) / 2.0 <= count)
                rank++;
            return rank;
        }

        public int ToHandRank(string hand)
        {
            return _hands.IndexOf(DeckUtil.NormalizeHand(hand)) + 1;
        }

        public string ToHandString(int handRank)
        {
            return _hands[Math.Max(1, Math.Min(169, handRank)) - 1];
        }

        /// <summary>The share of combinations held by the hands ranked 1..handRank.</summary>
        public double ToHandRange(int handRank)
        {
            return _cumulativeCounts[Math.Max(0, Math.Min(169, handRank))] / 1326.0;
        }

        /// <summary>Chance that seat playerIndex wins (0 = the hand, 1 = the range), ties split.</summary>
        public double GetWinRate(int playerIndex, string hand, int includeRank, int excludeRank)
        {
            return WinRates(hand, new[] { includeRank, excludeRank })[playerIndex];
        }

        /// <summary>Three-way: 0 = the hand, 1 and 2 = the ranges.</summary>
        public double GetWinRate(int playerIndex, string hand, int includeRank1, int excludeRank1, int includeRank2, int excludeRank2)
        {
            return WinRates(hand, new[] { includeRank1, excludeRank1, includeRank2, excludeRank2 })[playerIndex];
        }

        /// <summary>Range against range: 0 = the first, 1 = the second.</summary>
        public double GetWinRate(int playerIndex, int includeRank1, int excludeRank1, int includeRank2, int excludeRank2)
        {
            return WinRates(null, new[] { includeRank1, excludeRank1, includeRank2, excludeRank2 })[playerIndex];
        }

        /// <summary>
        /// Simulates the showdown of the given hand (specific cards, a class, or null/empty for the first
        /// range) against the ranges, with a fixed seed so the same question gives the same answer.
        /// </summary>
        private double[] WinRates(string hand, int[] ranks)
        {
            string key = hand + "|" + string.Join(",", ranks);
            double[] result;
            lock (_winRates)
            {
                if (_winRates.TryGetValue(key, out result))
                    return result;
            }

            List<List<int[]>> seats = new List<List<int[]>>();
            if (!string.IsNullOrEmpty(hand))
                seats.Add(Combos(hand));
            for (int i = 0; i < ranks.Length; i += 2)
            {
                List<int[]> range = new List<int[]>();
                for (int r = Math.Max(0, ranks[i + 1]); r < Math.Min(169, ranks[i]); r++)
                    range.AddRange(Combos(_hands[r]));
                seats.Add(range);
            }
            result = new double[seats.Count];
            if (seats.Any(s => 0 == s.Count))
            {
                for (int i = 0; i < result.Length; i++) result[i] = 1.0 / result.Length;
            }
            else
            {
                Simulate(seats, WINRATE_TRIALS, new Random(Seed(key)), result);
            }
            lock (_winRates)
            {
                _winRates[key] = result;
            }
            return result;
        }

        private static int Seed(string text)
        {
            int seed = 17;
            foreach (char c in text) seed = unchecked(seed * 31 + c);
            return seed & 0x7FFFFFFF;
        }

        private static void Simulate(List<List<int[]>> seats, int trials, Random random, double[] wins)
        {
            int n = seats.Count, done = 0;
            ulong[] holes = new ulong[n];
            int[] values = new int[n];
            for (int attempt = 0; done < trials && attempt < trials * 50; attempt++)
            {
                ulong dead = 0;
                bool ok = true;
                for (int i = 0; i < n && ok; i++)
                {
                    int[] c = seats[i][random.Next(seats[i].Count)];
                    holes[i] = (1UL << c[0]) | (1UL << c[1]);
                    ok = 0 == (dead & holes[i]);
                    dead |= holes[i];
                }
                if (!ok) continue;
                ulong board = 0;
                for (int k = 0; k < 5;)
                {
                    ulong card = 1UL << random.Next(52);
                    if (0 == ((dead | board) & card)) { board |= card; k++; }
                }
                int best = -1, winners = 0;
                for (int i = 0; i < n; i++)
                {
                    values[i] = DeckUtil.Evaluate(holes[i] | board);
                    if (values[i] > best) { best = values[i]; winners = 1; }
                    else if (values[i] == best) winners++;
                }
                for (int i = 0; i < n; i++)
                    if (values[i] == best) wins[i] += 1.0 / winners;
                done++;
            }
            for (int i = 0; i < n; i++) wins[i] = 0 < done ? wins[i] / done : 1.0 / n;
        }

        /// <summary>The two-card combinations (card numbers) of a class "AKs", or the one of "AhKd".</summary>
        private static List<int[]> Combos(string hand)
        {
            List<int[]> combos = new List<int[]>();
            if (4 == hand.Length)
            {
                combos.Add(new[] { DeckUtil.CardToInt(hand.Substring(0, 2)), DeckUtil.CardToInt(hand.Substring(2, 2)) });
                return combos;
            }
            int v0 = 12 - DeckUtil.RankToIndex(hand[0]), v1 = 12 - DeckUtil.RankToIndex(hand[1]);
            DeckUtil.HandType type = DeckUtil.GetHandType(hand);
            for (int s0 = 0; s0 < 4; s0++)
                for (int s1 = 0; s1 < 4; s1++)
                {
                    if (type == DeckUtil.HandType.Pair ? s1 <= s0 : (type == DeckUtil.HandType.Suited) != (s0 == s1))
                        continue;
                    combos.Add(new[] { v0 * 4 + s0, v1 * 4 + s1 });
                }
            return combos;
        }

        private static List<string> ComputeRanking()
        {
            List<string> classes = new List<string>();
            for (int i = 0; i < 13; i++)
                for (int j = i; j < 13; j++)
                {
                    if (i == j) classes.Add("" + DeckUtil.RANKS[i] + DeckUtil.RANKS[j]);
                    else { classes.Add("" + DeckUtil.RANKS[i] + DeckUtil.RANKS[j] + "s"); classes.Add("" + DeckUtil.RANKS[i] + DeckUtil.RANKS[j] + "o"); }
                }
            List<int[]> any = new List<int[]>();
            for (int a = 0; a < 52; a++)
                for (int b = a + 1; b < 52; b++)
                    any.Add(new[] { a, b });
            Dictionary<string, double> equity = new Dictionary<string, double>();
            foreach (string hand in classes)
            {
                double[] wins = new double[2];
                Simulate(new List<List<int[]>> { Combos(hand), any }, RANKING_TRIALS, new Random(Seed(hand)), wins);
                equity[hand] = wins[0];
            }
            return classes.OrderByDescending(h => equity[h]).ThenBy(h => h, StringComparer.Ordinal).ToList();
        }
    }

    public class HandRankingManager
    {
        private static HandRankingManager _instance;
        private HandRanking _current;

        private HandRankingManager() { }

        public static HandRankingManager Instance
        {
            get
            {
                lock (typeof(HandRankingManager))
                {
                    return _instance ?? (_instance = new HandRankingManager());
                }
            }
        }

        public HandRanking CurrentHandRanking
        {
            get
            {
                lock (this)
                {
                    return _current ?? (_current = new HandRanking());
                }
            }
        }
    }
}
