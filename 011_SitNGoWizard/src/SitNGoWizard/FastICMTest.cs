/*
 * Checks that the fast ICM equity calculation agrees with the slow one across a grid of generated
 * tournaments. CreateStacks and CreatePayoutsList build the stack layouts and payout tables, and
 * the tests run every player of every combination through ICM.ComputeDollarEquity in both modes.
 * ICM's settings are static and shared, so Payouts, FastICM and HIT_COUNT are set again right
 * before each call. RunTest asserts the agreement, and the RunTimeTest pair times one mode at a
 * time and averages ICM.HIT_COUNT per call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using NUnit.Framework;
using SitNGoWizard.Poker;

namespace SitNGoWizard {
    [TestFixture]
    public class FastICMTest {
        /// <summary>
        /// When true, CreatePayoutsList also adds one five-place table built with equal top and
        /// bottom payout values.
        /// </summary>
        bool _donPayouts;

        [Test]
        public void RunTest(){
            List<double[]> payoutsList = CreatePayoutsList();
            for (int playerCount = _minPlayerCount; playerCount <= _maxPlayerCount; ++playerCount) {
                List<int[]> stacksList = CreateStacks(playerCount);
                foreach (int[] stacks in stacksList) {
                    foreach (double[] payouts in payoutsList) {
                        double sumOfEquitiesSlow = 0.0D;
                        double sumOfEquitiesFast = 0.0D;
                        for (int playerIndex = 0; playerIndex < playerCount; ++playerIndex){
                            // ICM keeps Payouts and FastICM in static state, so both are set right
                            // before each call. Otherwise a value left by an earlier call or test
                            // would leak into this one.
                            ICM.Payouts = payouts;
                            ICM.FastICM = false;
                            double equitySlow = ICM.ComputeDollarEquity(stacks, playerIndex);
                            sumOfEquitiesSlow += equitySlow;
                            ICM.FastICM = true;
                            double equityFast = ICM.ComputeDollarEquity(stacks, playerIndex);
                            sumOfEquitiesFast += equityFast;
                            double diff = equitySlow - equityFast;
                            // Each player's two equities may differ by less than 0.03, a share of
                            // the normalized prize pool. The message holds the stacks, payouts,
                            // player index, both equities and their difference, so a failing case
                            // can be reproduced.
                            Assert.IsTrue(0.03 > Math.Abs(diff), string.Format("Equity diff too large: {0}\t{1}\t{2}\t{3:0.000}\t{4:0.000}\t{5:0.000}", 
                                StacksToString(stacks),
                                PayoutsToString(payouts),
                                playerIndex,
                                equitySlow,
                                equityFast,
                                diff));
                        }
                        // The per-player results may differ slightly, but the summed equities of
                        // the table must match to within 1e-6.
                        Assert.IsTrue(0.000001 > Math.Abs(sumOfEquitiesSlow - sumOfEquitiesFast), "Sum of equities not equal.");
                    }
                }
            }
        }

        /// <summary>
        /// Runs one player through both modes and writes a tab-separated row: stacks, payouts,
        /// index, both equities, their difference and each mode's ICM.HIT_COUNT. HIT_COUNT is reset
        /// to zero before each run, so each count covers only that run.
        /// </summary>
        void TestFastICM(StreamWriter sw, int [] stacks, double [] payouts, int playerIndex) {
            ICM.Payouts = payouts;
            ICM.FastICM = false;
            ICM.HIT_COUNT = 0;
            double equitySlow = ICM.ComputeDollarEquity(stacks, playerIndex);
            long hitCountSlow = ICM.HIT_COUNT;
            ICM.FastICM = true;
            ICM.HIT_COUNT = 0;
            double equityFast = ICM.ComputeDollarEquity(stacks, playerIndex);
            long hitCountFast = ICM.HIT_COUNT;
            double diff = equitySlow - equityFast;
            sw.WriteLine("{0}\t{1}\t{2}\t{3:0.000}\t{4:0.000}\t{5:0.000}\t{6}\t{7}", StacksToString(stacks), PayoutsToString(payouts), playerIndex, equitySlow, equityFast, diff, hitCountSlow, hitCountFast);
        }

        /// <summary>
        /// Runs the full grid once with the slow mode and once with the fast mode, and prints each
        /// mode's timing figure and its average hit count.
        /// </summary>
        public void RunTimeTest(){
            double averageCaluclationInMillis;
            double averageHitsPerCalculation;
            RunTimeTest(false, out averageCaluclationInMillis, out averageHitsPerCalculation);
            Console.WriteLine("Slow: {0}, {1}", averageCaluclationInMillis, averageHitsPerCalculation);
            RunTimeTest(true, out averageCaluclationInMillis, out averageHitsPerCalculation);
            Console.WriteLine("Fast: {0}, {1}", averageCaluclationInMillis, averageHitsPerCalculation);
        }

        /// <summary>
        /// Uses the same grid as RunTest with FastICM fixed to fastEquity. With the field values as
        /// shown, that is 4 stack layouts × 12 payout tables × (5+6+…+10 = 45 players) = 2160
        /// equity calls.
        /// </summary>
        void RunTimeTest(bool fastEquity, out double averageCaluclationInMillis, out double averageHitsPerCalculation) {
            double sumOfEquities = 0.0D;
            long totalHitCount = 0;
            long computationCount = 0;

            List<double[]> payoutsList = CreatePayoutsList();
            // The clock starts after the payout tables are built but before the stacks are built,
            // so stack creation is counted in the timing.
            DateTime timeStart = DateTime.Now;
            for (int playerCount = _minPlayerCount; playerCount <= _maxPlayerCount; ++playerCount) {
                List<int[]> stacksList = CreateStacks(playerCount);
                foreach (int[] stacks in stacksList) {
                    foreach (double[] payouts in payoutsList) {
                        for (int playerIndex = 0; playerIndex < playerCount; ++playerIndex){
                            ICM.Payouts = payouts;
                            ICM.FastICM = fastEquity;
                            ICM.HIT_COUNT = 0;
                            sumOfEquities += ICM.ComputeDollarEquity(stacks, playerIndex);
                            totalHitCount += ICM.HIT_COUNT;
                            ++computationCount;
                        }
                    }
                }
            }
            TimeSpan elapsed = DateTime.Now - timeStart;
            averageCaluclationInMillis = elapsed.TotalMilliseconds;
            // Total hits over total calls. For example, 2160 calls with 43200 hits in total gives
            // 20 hits per call.
            averageHitsPerCalculation = (double)totalHitCount / (double)computationCount;
        }

        /// <summary>
        /// Prefixes the element count in parentheses. For example, {5,4,3,2,1} becomes "(5) 5 4 3 2
        /// 1".
        /// </summary>
        string StacksToString(int [] stacks) {
            StringBuilder sb = new StringBuilder(string.Format("({0})", stacks.Length));
            foreach (int stack in stacks) {
                if (0 < sb.Length) { sb.Append(" "); }
                sb.Append(stack.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same layout as StacksToString, with two decimals per payout. For example, {1.0} becomes
        /// "(1) 1.00".
        /// </summary>
        string PayoutsToString(double[] payouts) {
            StringBuilder sb = new StringBuilder(string.Format("({0})", payouts.Length));
            foreach (double payoutObj in payouts) {
                double payout = (double)payoutObj;
                if (0 < sb.Length) { sb.Append(" "); }
                sb.Append(string.Format("{0:0.00}", payout));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds up to four layouts for the given number of players, one for each enabled flag.
        /// For 5 players they are 5 4 3 2 1, then 105 104 103 102 101, then 10 1 1 1 1 (one big
        /// stack), then 10 10 10 10 1 (one small stack at the last seat).
        /// </summary>
        List<int []> CreateStacks(int playerCount) {
            List<int[]> result = new List<int[]>();
            if (_defaultStacks) {
                int[] stacks = new int[playerCount];
                for (int i = 0; i < playerCount; ++i) {
                    stacks[i] = playerCount - i;
                }
                result.Add(stacks);
            }
            if (_flatStacks) {
                int[] stacks = new int[playerCount];
                for (int i = 0; i < playerCount; ++i) {
                    stacks[i] = 100 + playerCount - i;
                }
                result.Add(stacks);
            }
            if (_oneBigStack) {
                int[] stacks = new int[playerCount];
                for (int i = 0; i < playerCount; ++i) {
                    stacks[i] = 1;
                }
                stacks[0] = 10;
                result.Add(stacks);
            }
            if (_oneSmallStack) {
                int[] stacks = new int[playerCount];
                for (int i = 0; i < playerCount; ++i) {
                    stacks[i] = 10;
                }
                stacks[playerCount - 1] = 1;
                result.Add(stacks);
            }
            return result;
        }

        /// <summary>
        /// For each payout count from _minPayoutCount to _maxPayoutCount it adds a steep table (top
        /// to bottom ratio 100:1) and a gentler one (10:1). With 5 to 10 that makes 12 tables.
        /// </summary>
        List<double[]> CreatePayoutsList(){
            List<double[]> payoutsList = new List<double[]>();
            for (int payoutCount = _minPayoutCount; payoutCount <= _maxPayoutCount; ++payoutCount) {
                if (_steepPayouts) {
                    payoutsList.Add(CreatePayouts(payoutCount, 100.0, 1.0));
                }
                if (_defaultPayouts) {
                    payoutsList.Add(CreatePayouts(payoutCount, 10.0, 1.0));
                }
            }
            if(_donPayouts){
                payoutsList.Add(CreatePayouts(5, 1.0, 1.0));
            }
            return payoutsList;
        }

        /// <summary>
        /// A single place pays the whole pool. Otherwise each place gets a value from
        /// Util.ComputeLinearInterpolation between payoutMax at place 0 and payoutMin at the last
        /// place, and the values are then divided by their total, so the table sums to 1.
        /// </summary>
        double [] CreatePayouts(int payoutCount, double payoutMax, double payoutMin) {
            double[] payouts = new double[payoutCount];
            if (1 == payoutCount) {
                payouts[0] = 1.0;
            } else {
                double totalPayout = 0.0;
                for (int i = 0; i < payoutCount; ++i) {
                    double x = i;
                    payouts[i] = Util.ComputeLinearInterpolation(x, 0.0, payoutCount - 1, payoutMax, payoutMin);
                    totalPayout += payouts[i];
                }
                for (int i = 0; i < payoutCount; ++i) {
                    payouts[i] /= totalPayout;
                }
            }
            return payouts;
        }

        /// <summary>
        /// These ranges and flags set the size of the test grid. Widening them multiplies the
        /// number of equity calls made by RunTest and RunTimeTest.
        /// </summary>
        int _minPlayerCount = 5;
        int _maxPlayerCount = 10;
        bool _defaultStacks = true;
        bool _flatStacks = true;
        bool _oneBigStack = true;
        bool _oneSmallStack = true;
        int _minPayoutCount = 5;
        int _maxPayoutCount = 10;
        bool _steepPayouts = true;
        bool _defaultPayouts = true;
    }
}
