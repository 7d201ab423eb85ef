using System;

namespace SitNGoWizard.Poker
{
    public class ICM
    {
        /// <summary>Counts the place-probability evaluations (FastICM cuts them down).</summary>
        public static long HIT_COUNT;

        /// <summary>Chip value of a payout place, kept for quiz games.</summary>
        public static double ChipPayout { get; set; }

        public static void Initialize()
        {
            Initialize(null);
        }

        private static double[] _payouts = null;
        private static double[,] s_dynamicPayouts = null;
        private static Options s_options = null;
        private static int _minStackCount;
        private static bool _fastICM = true;
        private static int _maxPayoutDepth = 4;

        public static void Initialize(Options options)
        {
            s_options = options;

            // We have new payouts due to a prize pool change.
            {
                _payouts = null;
                s_dynamicPayouts = null;
            }
        }

        public static double[] Payouts
        {
            get { return _payouts; }
            set
            {
                _payouts = new double[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    _payouts[i] = value[i];
                }
                s_dynamicPayouts = null;
            }
        }

        public static double[,] DynamicPayouts
        {
            get
            {
                if (null == s_dynamicPayouts)
                {
                    InitializeDynamicPayouts();
                }
                return s_dynamicPayouts;
            }
        }

        public static int MaxPayoutDepth
        {
            get { return _maxPayoutDepth; }
            set { _maxPayoutDepth = value; }
        }

        public static bool FastICM
        {
            get { return _fastICM; }
            set { _fastICM = value; }
        }
        /// <summary>
        /// With FastICM, recursion stops once fewer than stackCount - MaxPayoutDepth + 2 players
        /// remain. For 9 stacks and a depth of 4 that is 7, so at most three eliminations are
        /// traced.
        /// </summary>
        private static void InitializeMinStackCount(int stackCount)
        {
            if (FastICM && stackCount > MaxPayoutDepth)
            {
                _minStackCount = stackCount - MaxPayoutDepth + 2;
            }
            else
            {
                _minStackCount = 0;
            }
        }

        /// <summary>
        /// For each payout amount > MaxDepth, we treat the payout as if it applied
        /// amongst only the players with the largest stacks after MaxDepth-1 eliminations.
        /// 
        /// This function returns a map of payout equities applied to the specified
        /// players based on the players in the tournament, such that each location
        /// beyond MaxDepth has an additional payout of its value applied to the
        /// players proportionally.
        /// </summary>
        /// <param name="stacks"></param>
        /// <returns></returns>
        public static double[] ComputeIgnoredDollarEquity(int[] stacks)
        {
            double[] ignoredEquity = new double[stacks.Length];
            // Payouts deeper than MaxPayoutDepth are spread by a stack score instead of full ICM.
            // For each such place, the stack at that index is the base, and a stack's score
            // shrinks as its distance from the base grows.
            if (MaxPayoutDepth < _payouts.Length)
            {
                // For each payout above the limit, we need to rank-order all of the players
                // and distribute that amount to the players not in the top PayoutDepth places.
                for (int di = MaxPayoutDepth; di < _payouts.Length && di < stacks.Length; di++)
                {
                    double[] adjustedStack = new double[stacks.Length];
                    // We determine a baseline stack count -- the point below which no one
                    // gets any chance of making the "fake" payout.
                    double baseStackCount = stacks[di];

                    double maxStackAboveBase = 0;
                    for (int i = 0; i < stacks.Length; i++)
                    {
                        adjustedStack[i] = System.Math.Abs(stacks[i] - baseStackCount);
                        maxStackAboveBase = maxStackAboveBase > adjustedStack[i] ? maxStackAboveBase : adjustedStack[i];
                    }

                    // Normalize, where the maximum is the max above the baseStack
                    // and the minimum is the baseStack.
                    double total = 0;
                    for (int i = 0; i < stacks.Length; i++)
                    {
                        // Score = maxDistance - distance + base, then normalised. Stacks
                        // {100,50,10} with base 10 give distances {90,40,0}, scores {10,60,100}
                        // and shares 10/170, 60/170 and 100/170.
                        adjustedStack[i] = maxStackAboveBase - adjustedStack[i] + baseStackCount;
                        total += adjustedStack[i];
                    }
                    for (int i = 0; i < stacks.Length; i++)
                    {
                        adjustedStack[i] /= total;

                        ignoredEquity[i] += _payouts[di] * adjustedStack[i];
                    }
                }
                double ignoredAmount = 0;
                for (int di = MaxPayoutDepth; di < _payouts.Length; di++)
                {
                    ignoredAmount += _payouts[di];
                }
                double totalEquityIgnored = 0;
                for (int i = 0; i < ignoredEquity.Length; i++)
                {
                    totalEquityIgnored += ignoredEquity[i];
                }

                // Compares the distributed amount with the sum of the ignored payouts;
                // Console.Write("") does nothing on a mismatch.
                if (0.0001 < System.Math.Abs(ignoredAmount - totalEquityIgnored))
                {
                    Console.Write("");
                }
            }
            return ignoredEquity;
        }

        public static double ComputeIgnoredDollarEquity(int[] stacks,
                                                        int playerIndex)
        {
            double ignoredEquity = 0;
            if (MaxPayoutDepth < _payouts.Length)
            {
                // For each payout above the limit, we need to rank-order all of the players
                // and distribute that amount to the players not in the top PayoutDepth places.
                for (int di = MaxPayoutDepth; di < _payouts.Length && di < stacks.Length; di++)
                {
                    double[] adjustedStack = new double[stacks.Length];
                    // We determine a baseline stack count -- the point below which no one
                    // gets any chance of making the "fake" payout.
                    double baseStackCount = stacks[di];

                    double maxStackAboveBase = 0;
                    for (int i = 0; i < stacks.Length; i++)
                    {
                        adjustedStack[i] = System.Math.Abs(stacks[i] - baseStackCount);
                        maxStackAboveBase = maxStackAboveBase > adjustedStack[i] ? maxStackAboveBase : adjustedStack[i];
                    }

                    // Normalize, where the maximum is the max above the baseStack
                    // and the minimum is the baseStack.
                    double total = 0;
                    for (int i = 0; i < stacks.Length; i++)
                    {
                        adjustedStack[i] = maxStackAboveBase - adjustedStack[i] + baseStackCount;
                        total += adjustedStack[i];
                    }
                    ignoredEquity += _payouts[di] * adjustedStack[playerIndex] / total;
                }
            }
            return ignoredEquity;
        }
        /// <summary>
        /// Row k holds the payouts for 1..k+1 places, each reduced by the next payout and
        /// normalised to sum to 1. Payouts {50,30,20} give row 1 = {20,0}/20 = {1,0}.
        /// </summary>
        private static void InitializeDynamicPayouts()
        {
            s_dynamicPayouts = new double[_payouts.Length, _payouts.Length];
            for (int outerIx = 0; outerIx < _payouts.Length; outerIx++)
            {
                double sum = 0;
                double nextPlace = (outerIx < _payouts.Length - 1) ? _payouts[outerIx + 1] : 0; // 0 or the next payout
                for (int innerIx = 0; innerIx <= outerIx; innerIx++)
                {
                    s_dynamicPayouts[outerIx, innerIx] = (_payouts[innerIx] - nextPlace);
                    sum += s_dynamicPayouts[outerIx, innerIx];
                }

                // normalize
                for (int innerIx = 0; innerIx <= outerIx; innerIx++)
                {
                    s_dynamicPayouts[outerIx, innerIx] /= sum;
                }
            }
        }

        /// <summary>
        /// Always returns the last row, whatever the player count.
        /// </summary>
        public static int GetDynamicPayoutIndex(int playerCount)
        {
            return DynamicPayouts.GetLength(0) - 1;
        }

        public static double ComputeChipEquity(int[] stacks, int heroIndex)
        {
            return stacks[heroIndex];
        }

        private static double ComputeNthPlaceEquityI(int[] stacks,
                                                     int player, int nth_place)
        {
            HIT_COUNT++;
            // First-place chance is stack over total chips. Higher places recurse over each
            // opponent winning first, with that opponent removed: the Malmuth-Harville model.
            if (1 == nth_place)
            {
                int sum = 0;
                for (int i = 0; i < stacks.Length; i++)
                {
                    sum += stacks[i];
                }
                return (double)stacks[player] / (double)sum;
            }
            if (_minStackCount > stacks.Length)
            {
                return 0;
            }

            // Initialize empty equity
            double p = 0;

            // Compute an expected next place for all of the sub-nth-place options, summing
            // the expecteds, weighted by their probability.
            // p(nth place | place i) * (sum(place j != i; place n of stacks
            //                              - place i)))
            for (int c = 0; c < stacks.Length; c++)
            {
                if (c != player)
                {
                    int[] stackMinusEliminatedPlayer = new int[stacks.Length - 1];
                    int newindx = 0;
                    int newplayer = 0;
                    for (int i = 0; i < stacks.Length; i++)
                    {
                        if (i != c)
                        {
                            stackMinusEliminatedPlayer[newindx] = stacks[i];
                            if (i == player)
                            {
                                newplayer = newindx;
                            }
                            newindx++;
                        }
                    }

                    double p_c = ComputeNthPlaceEquityI(stacks, c, 1);
                    double equity_c = ComputeNthPlaceEquityI(stackMinusEliminatedPlayer,
                                                             newplayer,
                                                             nth_place - 1);
                    double e = p_c * equity_c;
                    p += e;
                }
            }
            return p;
        }

        public static double ComputeDollarEquity(int[] stacks, int playerIndex)
        {
            if (playerIndex >= stacks.Length)
                return 0;

            InitializeMinStackCount(stacks.Length);
            int dynamicPayoutIndex = GetDynamicPayoutIndex(stacks.Length);
            // A busted player gets the last-place entry of the dynamic payout row if a payout
            // exists for that many players.
            if (1 > stacks[playerIndex])
            {
                if (stacks.Length > _payouts.Length)
                    return 0;

                return DynamicPayouts[dynamicPayoutIndex, stacks.Length - 1];
            }

            double dollarEquity = 0;
            for (int nth_place = 0; nth_place < stacks.Length && nth_place < DynamicPayouts.GetLength(0); nth_place++)
            {
                dollarEquity += (DynamicPayouts[dynamicPayoutIndex, nth_place] *
                                 ComputeNthPlaceEquityI(stacks, playerIndex, nth_place + 1));
            }

            // For those placing "deeper" than the Max Payout Depth, we can "distort" the payouts so that
            // in terms of traditional ICM the players at the front of the tournament
            // are not penalized for busting early (from tournaments with no root strategy)
            if (FastICM)
            {
                dollarEquity += ComputeIgnoredDollarEquity(stacks, playerIndex);
            }

            return dollarEquity;
        }

        /// <summary>The dollar equity of an outcome reached with the given probability.</summary>
        public static double ComputeDollarEquity(int[] stacks, int playerIndex, double globalProbability)
        {
            return ComputeDollarEquity(stacks, playerIndex);
        }

        public static double[] GetPayouts(int stackCount)
        {
            int dynamicPayoutIndex = GetDynamicPayoutIndex(stackCount);

            double[] result = new double[DynamicPayouts.GetLength(0)];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = DynamicPayouts[dynamicPayoutIndex, i];
            }
            return result;
        }
    }
}
