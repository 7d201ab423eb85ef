using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IxreTro
{
    /// <summary>
    /// This class provides the icmEv value and euvEv envy values of player in SNG.
    /// </summary>
    public static class IcmEv
    {

        /// <summary>
        /// Holds n! for n from 0 to 10.
        /// </summary>
        private static readonly int[] factorial = { 1, 1, 2, 6, 24, 120, 720, 5040, 40320, 362880, 3628800 };

        /// <summary>
        /// The finishing orders for 0 to 4 all-in players. Each row lists player indexes best
        /// first, and a negative entry means that player tied with the entry before it. The index
        /// of a row is the order id shared by GetOrderCounts, the probability arrays and
        /// GetEVOutcomes.
        /// </summary>
        private static readonly int[][][] groupList =
            {
                /* 0 players */ new int[][]
                {
                    /* group 0 */ new int[] { 0 }
                },

                /* 1 players */ new int[][]
                {
                    /* group 0 */ new int[] { 0 }
                },

                /* 2 players */ new int[][]
                {
                    /* group 0 */ new int[] { 0, 1 }, /* A > B */
                    /* group 1 */ new int[] { 1, 0 }, /* B > A */
                    /* group 2 */ new int[] { 0,-1 }  /* A = B */
                },

                /* 3 players */ new int[][]
                {
                    /* group 0 */ new int[] { 0, 1, 2 }, /* A > B > C */
                    /* group 1 */ new int[] { 0, 2, 1 }, /* A > C > B */
                    /* group 2 */ new int[] { 1, 0, 2 }, /* B > A > C */
                    /* group 3 */ new int[] { 1, 2, 0 }, /* B > C > A */
                    /* group 4 */ new int[] { 2, 0, 1 }, /* C > A > B */
                    /* group 5 */ new int[] { 2, 1, 0 }, /* C > B > A */
                    /* group 6 */ new int[] { 0,-1, 2 }, /* A = B > C */
                    /* group 7 */ new int[] { 0,-2, 1 }, /* A = C > B */
                    /* group 8 */ new int[] { 1,-2, 0 }, /* B = C > A */
                    /* group 9 */ new int[] { 0, 1,-2 }, /* A > B = C */
                    /* group 10 */new int[] { 1, 0,-2 }, /* B > A = C */
                    /* group 11 */new int[] { 2, 0,-1 }, /* C > A = B */
                    /* group 12 */new int[] { 0,-1,-2 }  /* A = B = C */
                },

                /* 4 players */ new int[][]
                {
                    /* group 0 */ new int[] { 0, 1, 2, 3 }, /* A > B > C > D */
                    /* group 1 */ new int[] { 0, 1, 3, 2 }, /* A > B > D > C */
                    /* group 2 */ new int[] { 0, 2, 1, 3 }, /* A > C > B > D */
                    /* group 3 */ new int[] { 0, 2, 3, 1 }, /* A > C > D > B */
                    /* group 4 */ new int[] { 0, 3, 1, 2 }, /* A > D > B > C */
                    /* group 5 */ new int[] { 0, 3, 2, 1 }, /* A > D > C > B */
                    /* group 6 */ new int[] { 1, 0, 2, 3 }, /* B > A > C > D */
                    /* group 7 */ new int[] { 1, 0, 3, 2 }, /* B > A > D > C */
                    /* group 8 */ new int[] { 1, 2, 0, 3 }, /* B > C > A > D */
                    /* group 9 */ new int[] { 1, 2, 3, 0 }, /* B > C > D > A */
                    /* group 10 */new int[] { 1, 3, 0, 2 }, /* B > D > A > C */
                    /* group 11 */new int[] { 1, 3, 2, 0 }, /* B > D > C > A */
                    /* group 12 */new int[] { 2, 0, 1, 3 }, /* C > A > B > D */
                    /* group 13 */new int[] { 2, 0, 3, 1 }, /* C > A > D > B */
                    /* group 14 */new int[] { 2, 1, 0, 3 }, /* C > B > A > D */
                    /* group 15 */new int[] { 2, 1, 3, 0 }, /* C > B > D > A */
                    /* group 16 */new int[] { 2, 3, 0, 1 }, /* C > D > A > B */
                    /* group 17 */new int[] { 2, 3, 1, 0 }, /* C > D > B > A */
                    /* group 18 */new int[] { 3, 0, 2, 1 }, /* D > A > C > B */
                    /* group 19 */new int[] { 3, 0, 1, 2 }, /* D > A > B > C */
                    /* group 20 */new int[] { 3, 2, 0, 1 }, /* D > C > A > B */
                    /* group 21 */new int[] { 3, 2, 1, 0 }, /* D > C > B > A */
                    /* group 22 */new int[] { 3, 1, 0, 2 }, /* D > B > A > C */
                    /* group 23 */new int[] { 3, 1, 2, 0 }, /* D > B > C > A */
                    /* group 24 */new int[] { 0,-1, 2, 3 }, /* A = B > C > D */
                    /* group 25 */new int[] { 0,-1, 3, 2 }, /* A = B > D > C */
                    /* group 26 */new int[] { 0,-2, 1, 3 }, /* A = C > B > D */
                    /* group 27 */new int[] { 0,-2, 3, 1 }, /* A = C > D > B */
                    /* group 28 */new int[] { 0,-3, 1, 2 }, /* A = D > B > C */
                    /* group 29 */new int[] { 0,-3, 2, 1 }, /* A = D > C > B */
                    /* group 30 */new int[] { 1,-2, 0, 3 }, /* B = C > A > D */
                    /* group 31 */new int[] { 1,-2, 3, 0 }, /* B = C > D > A */
                    /* group 32 */new int[] { 1,-3, 0, 2 }, /* B = D > A > C */
                    /* group 33 */new int[] { 1,-3, 2, 0 }, /* B = D > C > A */
                    /* group 34 */new int[] { 2,-3, 0, 1 }, /* C = D > A > B */
                    /* group 35 */new int[] { 2,-3, 1, 0 }, /* C = D > B > A */
                    /* group 36 */new int[] { 0, 1,-2, 3 }, /* A > B = C > D */
                    /* group 37 */new int[] { 0, 1,-3, 2 }, /* A > B = D > C */
                    /* group 38 */new int[] { 0, 2,-3, 1 }, /* A > C = D > B */
                    /* group 39 */new int[] { 1, 0,-2, 3 }, /* B > A = C > D */
                    /* group 40 */new int[] { 1, 0,-3, 2 }, /* B > A = D > C */
                    /* group 41 */new int[] { 1, 2,-3, 0 }, /* B > C = D > A */
                    /* group 42 */new int[] { 2, 0,-1, 3 }, /* C > A = B > D */
                    /* group 43 */new int[] { 2, 0,-3, 1 }, /* C > A = D > B */
                    /* group 44 */new int[] { 2, 1,-3, 0 }, /* C > B = D > A */
                    /* group 45 */new int[] { 3, 0,-2, 1 }, /* D > A = C > B */
                    /* group 46 */new int[] { 3, 0,-1, 2 }, /* D > A = B > C */
                    /* group 47 */new int[] { 3, 1,-2, 0 }, /* D > B = C > A */
                    /* group 48 */new int[] { 0, 1, 2,-3 }, /* A > B > C = D */
                    /* group 49 */new int[] { 0, 2, 1,-3 }, /* A > C > B = D */
                    /* group 50 */new int[] { 0, 3, 1,-2 }, /* A > D > B = C */
                    /* group 51 */new int[] { 1, 0, 2,-3 }, /* B > A > C = D */
                    /* group 52 */new int[] { 1, 2, 0,-3 }, /* B > C > A = D */
                    /* group 53 */new int[] { 1, 3, 0,-2 }, /* B > D > A = C */
                    /* group 54 */new int[] { 2, 0, 1,-3 }, /* C > A > B = D */
                    /* group 55 */new int[] { 2, 1, 0,-3 }, /* C > B > A = D */
                    /* group 56 */new int[] { 2, 3, 0,-1 }, /* C > D > A = B */
                    /* group 57 */new int[] { 3, 0, 1,-2 }, /* D > A > B = C */
                    /* group 58 */new int[] { 3, 2, 0,-1 }, /* D > C > A = B */
                    /* group 59 */new int[] { 3, 1, 0,-2 }, /* D > B > A = C */
                    /* group 60 */new int[] { 0,-1,-2, 3 }, /* A = B = C > D */
                    /* group 61 */new int[] { 0,-1,-3, 2 }, /* A = B = D > C */
                    /* group 62 */new int[] { 0,-2,-3, 1 }, /* A = C = D > B */
                    /* group 63 */new int[] { 1,-2,-3, 0 }, /* B = C = D > A */
                    /* group 64 */new int[] { 0, 1,-2,-3 }, /* A > B = C = D */
                    /* group 65 */new int[] { 1, 0,-2,-3 }, /* B > A = C = D */
                    /* group 66 */new int[] { 2, 0,-1,-3 }, /* C > A = B = D */
                    /* group 67 */new int[] { 3, 0,-1,-2 }, /* D > A = B = C */
                    /* group 68 */new int[] { 0,-1,-2,-3 }, /* A = B = C = D */
                    /* group 69 */new int[] { 0,-1, 2,-3 }, /* A = B > C = D */
                    /* group 70 */new int[] { 2,-3, 0,-1 }, /* C = D > A = B */
                    /* group 71 */new int[] { 0,-2, 1,-3 }, /* A = C > B = D */
                    /* group 72 */new int[] { 1,-3, 0,-2 }, /* B = D > A = C */
                    /* group 73 */new int[] { 0,-3, 1,-2 }, /* A = D > B = C */
                    /* group 74 */new int[] { 1,-2, 0,-3 }  /* B = C > A = D */
                }
            };

        private static readonly int[] numberOfOrders = { 0, 1, 3, 13, 75 };


        /// <summary>
        /// Returns one row per seat. Column 0 is the ICM equity minus the result in the order that
        /// actually happened (the luck), and column 1 is the expected chip count. Only up to 4
        /// all-in players are supported, because groupList stops at 4; larger hands return null.
        /// </summary>
        public static decimal[,] GetSngAllInEv(string[] pockets, string board, string actualBoard, int[] allInPlayers, decimal[] contributed,
                decimal[] stacks, decimal[] prizes, int winner, string[] names, ref string text, int gameType, bool fast)
        {
            text = "";
            StringBuilder sb = new StringBuilder();
            int players = pockets.Length;

            if (players > 4)
                return null;

            ulong[] pocketMasks = new ulong[players];
            int pocketCount = 0;
            ulong mask = 0;
            sb.Append("SNG EV analysis\n");
            sb.Append("Board - " + board + "\n");
            sb.Append("Prizes ");
            foreach (decimal x in prizes) sb.Append("$" + x.ToString("0.00") + " ");
            sb.Append("\n\n");
            for (int i = 0; i < players; i++)
            {
                pocketCount = 0;
                pocketMasks[i] = HandEquity.ExtractInfoFromHand(pockets[i], ref pocketCount);
                // Game types 0, 1 and 2 check the pocket card count. Any other value skips the
                // check.
                switch (gameType)
                {
                    case 0: //"NLH 1v1" :
                        if (2 != pocketCount) throw new System.ArgumentException("There must be two pocket cards.");
                        break;
                    case 1:     //"Omaha NL 1v1":
                    case 2:     //"Omaha PL 1v1":
                        if (4 != pocketCount) throw new System.ArgumentException("There must be four pocket cards.");
                        break;
                }
                mask |= pocketMasks[i];
            }

            ulong boardMask = 0;
            ulong actualBoardMask = 0;

            // The same counter is passed to both extractions, so its value after them is not a
            // count of the actual board alone.
            int actualBoardCount = 0;
            boardMask = HandEquity.ExtractInfoFromHand(board, ref actualBoardCount);
            actualBoardMask = HandEquity.ExtractInfoFromHand(actualBoard, ref actualBoardCount);

            int[] counts;
            decimal[] orderProbs;
            int boardCount;
            int actualOrderIndex;

            // Heads-up with no board cards and a known winner uses precomputed equities. These are
            // scaled to counts per million, so the array keeps the same shape as the enumerated
            // path.
            if (2 == pocketMasks.Length && 0 == boardMask && winner >= 0 && fast)
            {
                decimal[] evs = HandEquity.GetEquityVersusSingleHand(pockets[0], pockets[1]);
                counts = new int[] {(int)(evs[0] * 1000000), (int)(evs[1] * 1000000), (int)(evs[2] * 1000000) };
                orderProbs = new decimal[] { evs[0], evs[1], evs[2] };
                boardCount = 1000000;
                // The winner must already be a groupList[2] index: 0 means A wins, 1 means B wins,
                // 2 means a tie.
                actualOrderIndex = winner;
            }
            else
            {
                // orderProbs[i] is the share of boards giving order i. For example, 1,000 of
                // 1,712,304 boards gives a probability of about 0.058%.
                counts = GetOrderCounts(pocketMasks, boardMask, actualBoardMask, mask, out boardCount, out actualOrderIndex);
                orderProbs = new decimal[counts.Length];
                for (int i = 0; i < counts.Length; i++)
                    orderProbs[i] = (decimal)counts[i] / (decimal)boardCount;
            }
                                                
            // GetEVOutcomes changes stacks and contributed in place, so the caller's arrays hold
            // leftover amounts afterwards.
            decimal[,,] outcomes = GetEVOutcomes(allInPlayers, stacks, contributed, prizes, orderProbs, pockets, ref text);
             

            decimal[,] chipsBeforeAnte = new decimal[stacks.Length, 2]; //chipsBeforeAnte[*,0] - IcmEV, chipsBeforeAnte[*,1] - wins in chips
            for (int i = 0; i < stacks.Length; i++)
            {
                chipsBeforeAnte[i, 0] = 0;
                chipsBeforeAnte[i, 1] = 0;
            }
            sb.Append("EV\tResult\tLuck\tHand\tPlayer\n");
            for (int i = 0; i < stacks.Length; i++)
            {
                for (int j = 0; j < orderProbs.Length; j++)
                {
                    //chipsBeforeAnte[i,0] EV from ICM
                    chipsBeforeAnte[i, 0] += outcomes[j, i, 0] * orderProbs[j];
                    //chipsBeforeAnte[i,1] Wins in Chips
                    chipsBeforeAnte[i, 1] += outcomes[j, i, 1] * orderProbs[j];
                }
                sb.Append("$" + chipsBeforeAnte[i, 0].ToString("0.00") + "\t$" + outcomes[actualOrderIndex, i, 0].ToString("0.00") + "\t");
                // Subtracting the actual outcome turns expected equity into luck. A negative value
                // means the player got more than expected, and it is printed as a positive amount.
                chipsBeforeAnte[i, 0] -= outcomes[actualOrderIndex, i, 0];
                chipsBeforeAnte[i, 1] = chipsBeforeAnte[i, 1];
                if (chipsBeforeAnte[i, 0] < 0)
                    sb.Append("$" + (-chipsBeforeAnte[i, 0]).ToString("0.00"));
                else
                {
                    decimal d = chipsBeforeAnte[i, 0];
                    // A result below expectation is shown in parentheses.
                    sb.Append("($" + d.ToString("0.00") + ")");
                }
                sb.Append("\t");

                // Pocket j belongs to the seat allInPlayers[j], so the hand is printed on that
                // seat's row.
                for (int j = 0; j < pockets.Length; j++)
                {
                    if (allInPlayers[j] == i)
                        sb.Append(pockets[j]);
                }
                sb.Append("\t" + names[i] + "\n");
            }
            // The per-order detail built by GetEVOutcomes is placed after the summary table.
            text = sb.ToString() + text;
            return chipsBeforeAnte;
        }

        /// <summary>
        /// Calculate the enabled tie order and the appropriate number
        /// </summary>
        /// <param name="pocketMasks">pocket masks of players</param>
        /// <param name="boardMask">board mask</param>
        /// <param name="actualBoard">actual board mask</param>
        /// <param name="deadMask">dead mask</param>
        /// <param name="boardCount">number of boards enumerated</param>
        /// <param name="actualIndex">the index of all in position</param>
        /// <returns>the appropriate number of the tie order</returns>
        public static int[] GetOrderCounts(ulong[] pocketMasks, ulong boardMask, ulong actualBoard, ulong deadMask, out int boardCount, out int actualIndex)
        {
            
            // Enumerates every completion of the board to five cards and counts how often each
            // finishing order results.
            int players = pocketMasks.Length;
            uint[] result = new uint[players];
            int[] order = new int[players];

            int[] orderCounts = new int[groupList[players].Length];
            decimal[] orderProbs = new decimal[groupList[players].Length];
            for (int i = 0; i < orderCounts.Length; i++) 
                orderCounts[i] = 0;

            boardCount = 0;
            actualIndex = -1;
            foreach (ulong comm in HandEquity.Hands(boardMask, deadMask, 5, 0))
            {
                for (int n = 0; n < players; n++)
                {
                    if (4 == CardCount(pocketMasks[n]))
                        result[n] = EvaluateOmaha(pocketMasks[n], comm);
                    else
                        result[n] = HandEquity.Evaluate(pocketMasks[n] | comm, 7);
                    order[n] = n;
                }

                // Bubble sort, strongest first, on the hand values. The order array is swapped
                // alongside, so order[k] is the player with the k-th best hand.
                do
                {
                    bool swapped = true;
                    for (int n = 0; n < players - 1; n++)
                        if (result[n] < result[n + 1])
                        {
                            uint tmp = result[n];
                            result[n] = result[n + 1];
                            result[n + 1] = tmp;
                            int t = order[n];
                            order[n] = order[n + 1];
                            order[n + 1] = t;
                            swapped = false;
                        }

                    if (swapped) break;
                } while (true);

                // Equal adjacent values mark the later player as tied with the one before, using
                // groupList's negative encoding.
                for (int n = 0; n < players - 1; n++)
                    if (result[n] == result[n + 1])
                        order[n + 1] = -order[n + 1];

                // The id of the finishing order for this board.
                int orderIndex = GetOrderListIndex(order);
                orderCounts[orderIndex] += 1;
                // Records which order the real board produced. If the real board is never
                // enumerated, actualIndex stays -1.
                if (comm == actualBoard)
                {
                    actualIndex = orderIndex;
                }
                boardCount += 1;
            }
            return orderCounts;
        }

        private static int[] GetOrderCountsOmaha(string[] pockets, string board, string actualBoard, ulong deadMask, 
            out int boardCount, out int actualIndex)
        {

            int players = pockets.Length;
            uint[] result = new uint[players];
            int[] order = new int[players];

            int[] orderCounts = new int[groupList[players].Length];
            decimal[] orderProbs = new decimal[groupList[players].Length];
            for (int i = 0; i < orderCounts.Length; i++)
                orderCounts[i] = 0;

            boardCount = 0;
            actualIndex = -1;

            ulong[][] omahaBoards = HandEquity.ExtractOmahaBoardInfoFromHand(board);
            ulong[][][] omahaHoles = new ulong[players][][];
            for (int i = 0; i < players; i++)
                omahaHoles[i] = HandEquity.ExtractOmahaHoleInfoFromHand(pockets[i]);
            foreach (ulong[] boardMask in omahaBoards)
            {
                foreach (ulong comm in HandEquity.Hands(boardMask[0], deadMask | boardMask[1], (int)boardMask[2] + 2, 0))
                {
                    for (int n = 0; n < players; n++)
                    {
                        result[n] = 0;
                        order[n] = n;
                        foreach (ulong[] mask in omahaHoles[n])
                        {
                            // Each player's hand values over their hole combinations are added
                            // together, and the sums are ranked.
                            result[n] += HandEquity.Evaluate(mask[0] | boardMask[0], 5);
                        }
                    }

                    do
                    {
                        bool swapped = true;
                        for (int n = 0; n < players - 1; n++)
                            if (result[n] < result[n + 1])
                            {
                                uint tmp = result[n];
                                result[n] = result[n + 1];
                                result[n + 1] = tmp;
                                int t = order[n];
                                order[n] = order[n + 1];
                                order[n + 1] = t;
                                swapped = false;
                            }

                        if (swapped) break;
                    } while (true);

                    for (int n = 0; n < players - 1; n++)
                        if (result[n] == result[n + 1])
                            order[n + 1] = -order[n + 1];

                    int orderIndex = GetOrderListIndex(order);
                    orderCounts[orderIndex] += 1;
                    int foo = 0;
                    if (comm == HandEquity.ExtractInfoFromHand(actualBoard, ref foo))
                    {
                        actualIndex = orderIndex;
                    }
                    // Each board adds 6 to the board count.
                    boardCount += 6;
                }
            }
            return orderCounts;
        }
        /// <summary>
        /// Finds the groupList row that exactly matches order. If no row matches, it returns 0, the
        /// first order.
        /// </summary>
        private static int GetOrderListIndex(int[] order)
        {
            int players = order.Length;
            for (int n = 0; n < groupList[players].Length; n++)
            {
                bool found = true;
                for (int i = 0; i < players; i++)
                {
                    if (groupList[players][n][i] != order[i])
                    {
                        found = false;
                        break;
                    }
                }

                if (found)
                    return n;
            }

            return 0;
        }
        private static int[] GetOrderFromIndex(int index, int size)
        {
            return groupList[size][index];
        }

        private static int CardCount(ulong m)
        {
            int c = 0;
            for (; m != 0; m &= m - 1)
                c++;
            return c;
        }

        // Best five-card hand using exactly two hole cards and three board cards.
        private static uint EvaluateOmaha(ulong pocket, ulong board)
        {
            uint best = 0;
            for (ulong h1 = pocket; h1 != 0; h1 &= h1 - 1)
                for (ulong h2 = h1 & (h1 - 1); h2 != 0; h2 &= h2 - 1)
                {
                    ulong hole = (h1 & ~(h1 - 1)) | (h2 & ~(h2 - 1));
                    for (ulong b1 = board; b1 != 0; b1 &= b1 - 1)
                        for (ulong b2 = b1 & (b1 - 1); b2 != 0; b2 &= b2 - 1)
                            for (ulong b3 = b2 & (b2 - 1); b3 != 0; b3 &= b3 - 1)
                            {
                                ulong cards = hole | (b1 & ~(b1 - 1)) | (b2 & ~(b2 - 1)) | (b3 & ~(b3 - 1));
                                uint v = HandEquity.Evaluate(cards, 5);
                                if (v > best)
                                    best = v;
                            }
                }
            return best;
        }

        /// <summary>
        /// Calculate the icm ev of each player
        /// </summary>
        /// <param name="prizes">prizes</param>
        /// <param name="stacks">stacks of players</param>
        /// <param name="orgStacks">stacks of players before the hand, used to rank busted players</param>
        /// <returns>icm ev of each player</returns>
        public static decimal[] GetIcmEvs(decimal[] prizes, decimal[] stacks, decimal[] orgStacks)
        {
            decimal sum = 0;
            int nZero = 0;
            for (int i = 0; i < stacks.Length; i++)
            {
                if (stacks[i] == 0) nZero++;
                sum = sum + stacks[i];
            }
            decimal[] ans = new decimal[stacks.Length];
            // Busted players can only take prizes that survivors cannot cover. For example, with 2
            // survivors out of 4 and 3 prizes, the busted player with the larger orgStack gets
            // prizes[2].
            if (nZero > 0 && stacks.Length - nZero < prizes.Length)
            {
                List<decimal> temp = new List<decimal>();
                foreach(decimal d in stacks)
                    if(d > 0)
                        temp.Add(d);
                // Computes ICM for the survivors alone, then maps the results back to seat
                // positions, skipping the zero seats.
                decimal[] temp_ans = GetIcmEvs(prizes, temp.ToArray(), null);
                decimal[] temp_ans2 = new decimal[stacks.Length];
                int removed = 0;
                for (int i = 0; i < stacks.Length; i++)
                {
                    if (stacks[i] > 0)
                    {
                        temp_ans2[i] = temp_ans[i - removed];
                    }
                    else
                    {
                        temp_ans2[i] = 0;
                        removed++;
                    }
                }
                do
                {
                    decimal max = 0;
                    int player = -1;
                    for (int i = 0; i < orgStacks.Length; i++)
                    {
                        if (stacks[i] > 0)
                            continue;
                        else if (orgStacks[i] > max)
                        {
                            max = orgStacks[i];
                            player = i;
                        }
                    }
                    // Setting the stack to 1 removes this player from the next search. Note that
                    // this writes into the caller's array.
                    stacks[player] = 1;
                    temp_ans2[player] = prizes[stacks.Length - nZero];
                    nZero--;
                }
                while (nZero > 0 && stacks.Length - nZero < prizes.Length);
                return temp_ans2;
            }
            else
            {
                ans = getEquity(prizes, stacks, sum, 0);
                return ans;
            }
        }
        
        // optimized version, assuming stacks and payouts are non-zero
        private static decimal getEquity(decimal[] payouts, decimal[] stacks, decimal total, int player, int depth)
        {
            decimal equity = stacks[player] / total * payouts[depth];

            // look for next best
            if (depth + 1 < payouts.Length)
            {
                for (int i = 0; i < stacks.Length; i++)
                {
                    if (i == player || stacks[i] <= 0)
                        continue;

                    decimal chips = stacks[i];
                    stacks[i] = 0;
                    equity += getEquity(payouts, stacks, total - chips, player, depth + 1) * chips / total;
                    stacks[i] = chips;
                }
            }

            return equity;
        }
        // optimized version, assuming stacks are non-zero and non-all-in conditions aren't needed
        private static decimal[] getEquity(decimal[] payouts, decimal[] stacks, decimal total, int depth)
        {
            // No more places are paid than there are players.
            int effectivePayouts = payouts.Length;
            if (stacks.Length < effectivePayouts)
                effectivePayouts = stacks.Length;
            decimal[] equity = new decimal[stacks.Length];
            for(int i = 0; i < stacks.Length; i++)
                equity[i] = stacks[i] / total * payouts[depth];

            // look for next best
            if (depth + 1 < effectivePayouts)
            {
                for (int i = 0; i < stacks.Length; i++)
                {
                    if (stacks[i] == 0) continue;
                    decimal chips = stacks[i];
                    // Zeroing the stack removes player i as the finisher of this place, and it is
                    // restored after the recursive call.
                    stacks[i] = 0;
                    if (total <= chips) continue;
                    decimal[] succ = getEquity(payouts, stacks, total - chips, depth + 1);
                    stacks[i] = chips;

                    for(int j = 0; j < stacks.Length; j++)
                        equity[j] += succ[j] * chips / total;
                }
            }
            
            return equity;
        }
        /// <summary>
        /// Splits the pot into side pots, then for every finishing order awards them and computes
        /// ICM. Result [order, seat, 0] is equity and [order, seat, 1] is the final chip count.
        /// </summary>
        private static decimal[,,] GetEVOutcomes(int[] allInPlayers, decimal[] stacks, decimal[] contributed, decimal[] prizes, decimal[] orderProbs, string[] pockets, ref string text)
        {
            int players = allInPlayers.Length;
            decimal[,,] ans = new decimal[groupList[players].Length, stacks.Length, 2]; //ans[*,*,0] icmEv ans[*,*,1] Wins in Chips
            decimal[] potSize = new decimal[players];
            int[] order = new int[players];
            for (int i = 0; i < players; i++)
            {
                order[i] = -1;
            }
            decimal[] orgStacks = new decimal[stacks.Length];
            for (int i = 0; i < stacks.Length; i++)
                orgStacks[i] = stacks[i];

            // Each pass creates one side pot capped by the smallest remaining all-in stack. For
            // example, all-ins of 100 and 300 with matching contributions give pot 0 = 200, capped
            // by the first player, and pot 1 = 200.
            for (int orderPosition = 0; orderPosition < players; orderPosition++)
            {
                decimal curPotSize = 0;
                decimal smallestStackAtRisk = decimal.MaxValue;
                int chipLimitPlayer = -1;
                for (int i = 0; i < players; i++)
                {
                    bool skip = false;
                    for (int j = 0; j < orderPosition; j++)
                    {
                        if (order[j] == allInPlayers[i])
                        {
                            skip = true;
                            break;
                        }
                    }
                    if (skip)
                        continue;
                    if (stacks[allInPlayers[i]] < smallestStackAtRisk)
                    {
                        chipLimitPlayer = allInPlayers[i];
                        smallestStackAtRisk = stacks[allInPlayers[i]];
                    }
                }
                for (int i = 0; i < players; i++)
                {
                    if (stacks[allInPlayers[i]] > 0)
                        stacks[allInPlayers[i]] -= smallestStackAtRisk;
                }

                // Every contributor pays at most the cap into this pot, and anything above the cap
                // remains for later pots.
                for (int i = 0; i < contributed.Length; i++)
                {
                    if (contributed[i] > smallestStackAtRisk)
                    {
                        curPotSize += smallestStackAtRisk;
                        contributed[i] -= smallestStackAtRisk;
                    }
                    else
                    {
                        curPotSize += contributed[i];
                        contributed[i] = 0;
                    }
                }

                // order[k] records which player capped pot k. That player is not eligible for any
                // later pot.
                order[orderPosition] = chipLimitPlayer;
                potSize[orderPosition] = curPotSize;
            }

            decimal[] tempStacks = new decimal[stacks.Length];
            for (int n = 0; n < groupList[players].Length; n++)
            {
                for (int i = 0; i < stacks.Length; i++)
                {
                    tempStacks[i] = stacks[i];
                }

                int[] orderList = (groupList[players])[n];
                // orderList[0] is the winner
                for (int i = 0; i < players; i++)
                {
                    List<int> potSharers = new List<int>();
                    // The pot goes to the best-ranked eligible player together with anyone tied
                    // directly after them, and stops at the first strict drop in rank.
                    for (int j = 0; j < orderList.Length && (0 == potSharers.Count || orderList[j] < 0); j++)
                    {
                        bool shouldAdd = true;
                        int shared = allInPlayers[System.Math.Abs(orderList[j])];
                        for (int k = 0; k < i; k++)
                        {
                            if (order[k] == shared)
                            {
                                shouldAdd = false;
                                break;
                            }
                        }
                        if (shouldAdd)
                            potSharers.Add(shared);
                    }

                    foreach (int potSharer in potSharers)
                    {
                        // Tied sharers split the pot evenly.
                        tempStacks[potSharer] += (potSize[i] / potSharers.Count);
                    }

                }
                // A clone is passed because GetIcmEvs can overwrite the stacks it receives.
                decimal[] orgStacks2 = (decimal[])tempStacks.Clone();
                decimal[] ans_n = GetIcmEvs(prizes, orgStacks2, orgStacks);
                
                text += "\nhand order " + OutOrderString(orderList, pockets);
                text += " probability " + orderProbs[n].ToString("0.0000%") + "\n";

                for (int i = 0; i < stacks.Length; i++)
                {
                    text += i.ToString() + " stack " + tempStacks[i].ToString() + ", icm ev $" + ans_n[i].ToString("0.00") + "\n";
                }
                for (int i = 0; i < stacks.Length; i++)
                {
                    ans[n, i, 0] = ans_n[i];
                    ans[n, i, 1] = tempStacks[i];
                }
            }
            return ans;
        }

        /// <summary>
        /// Convert the tie order to string like "A = B > C = D"
        /// </summary>
        /// <param name="order">the tie order</param>
        /// <param name="pockets">pocket of player</param>
        /// <returns>the outlook string</returns>
        private static string OutOrderString(int[] order, string[] pockets)
        {
            string ans = "";
            foreach (int n in order)
            {
                if (n < 0)
                    ans += " = ";
                else
                    ans += " > ";
                ans += pockets[System.Math.Abs(n)].ToString();
            }
            ans = ans.Trim(new char[] { '>', ' ' });
            return ans;
        }
    }
}
