/*
 * Enumerates 64-bit card masks that extend a set of shared cards, either exhaustively or by random
 * sampling. NextMaskIterator works out how many cards are missing and picks that many entries from
 * CardMasksTable in strictly increasing index order. It skips any entry that overlaps the dead
 * mask, so every yielded mask is a distinct combination ORed with shared. RandomMaskIterator
 * instead yields a fixed number of RandomHand draws. Both are lazy iterators: no work happens
 * until the caller enumerates them, and each new enumeration starts over.
 */
using System.Collections.Generic;

namespace IxreTro
{
    public partial class Calculator
    {

        /// <summary>
        /// Values run consecutively from 0 to 8 in the listed order, so casting a member to int
        /// gives its position in this list.
        /// </summary>
        public enum HandTypes
        {
            HighCard = 0,
            Pair = 1,
            TwoPair = 2,
            Trips = 3,
            Straight = 4,
            Flush = 5,
            FullHouse = 6,
            FourOfAKind = 7,
            StraightFlush = 8,
        }

        #region "CardMasks"

        /**
         * Returns every mask that completes the shared cards to the given
         * number of cards, skipping masks that contain dead cards.
         */
        public static IEnumerable<ulong> NextMaskIterator(ulong shared, ulong dead, int numberOfCards)
        {
            // Folding shared into dead makes every table entry that is already in shared fail the
            // overlap test below, so no card is added twice. This runs on the first MoveNext, not
            // when the method is called.
            dead |= shared;

            // The difference is the number of table entries to add. For example, with
            // numberOfCards 7 and a BitCount(shared) result of 5, control goes to case 2.
            switch (numberOfCards - BitCount(shared))
            {
                // This branch handles a negative difference or one above seven. The single 0 it
                // yields looks the same as case 0 with an empty shared mask.
                default:
                    yield return 0; // invalid card count
                    break;

                case 0:
                    yield return shared;
                    break; // only one hand possible

                case 1:
                    // Each entry that does not overlap dead is yielded once with shared added. The
                    // count equals the number of live entries.
                    for (int c1 = 0; c1 < CardMasksTableSize; ++c1)
                    {
                        ulong mcards1 = CardMasksTable[c1];
                        if ((dead & mcards1) != 0) continue;


                        yield return mcards1 | shared;
                    }
                    break;

                case 2:
                    // The outer bound stops one short of the end so that the inner index, which
                    // always starts one higher, still has an entry to take. For example, if 50
                    // entries are live, this case yields 50*49/2 = 1225 masks.
                    for (int c2 = 0; c2 < CardMasksTableSize - 1; ++c2)
                    {
                        ulong mcards1 = CardMasksTable[c2];
                        if ((dead & mcards1) != 0) continue;


                        // Starting at c2 + 1 keeps the indices strictly increasing. Each unordered
                        // pair is produced exactly once, and no entry is paired with itself.
                        for (int c3 = c2 + 1; c3 < CardMasksTableSize; ++c3)
                        {
                            ulong mcards2 = CardMasksTable[c3];
                            if ((dead & mcards2) != 0) continue;

                            yield return mcards1 | mcards2 | shared;
                        }

                    }
                    break;

                case 3:
                    // The deeper cases follow the same pattern. Loop j of k stops k - j entries
                    // before the end, and every inner index starts just past the outer one, so
                    // combinations come out in lexicographic index order.
                    for (int c4 = 0; c4 < CardMasksTableSize - 2; ++c4)
                    {
                        ulong mcards1 = CardMasksTable[c4];
                        if ((dead & mcards1) != 0) continue;


                        // A dead entry at any level is skipped before its inner loops run, which
                        // prunes every combination that would include it.
                        for (int c5 = c4 + 1; c5 < CardMasksTableSize - 1; ++c5)
                        {
                            ulong mcards2 = CardMasksTable[c5];
                            if ((dead & mcards2) != 0) continue;

                            // The partial OR is computed once per outer pair instead of once per
                            // innermost iteration, which saves work in the hottest loop.
                            ulong mcards_1_2 = mcards1 | mcards2;

                            for (int c6 = c5 + 1; c6 < CardMasksTableSize; ++c6)
                            {
                                ulong mcards3 = CardMasksTable[c6];
                                if ((dead & mcards3) != 0) continue;


                                yield return mcards_1_2 | mcards3 | shared;

                            }
                        }
                    }
                    break;

                case 4:
                    // With 50 live entries, this four-card case yields 50*49*48*47/24 = 230300
                    // masks, so the cost grows quickly with the number of missing cards.
                    for (int i1 = 0; i1 < CardMasksTableSize - 3; ++i1)
                    {
                        ulong mcards1 = CardMasksTable[i1];
                        if ((dead & mcards1) != 0) continue;


                        for (int i2 = i1 + 1; i2 < CardMasksTableSize - 2; ++i2)
                        {
                            ulong mcards2 = CardMasksTable[i2];
                            if ((dead & mcards2) != 0) continue;

                            ulong mcards_1_2 = mcards1 | mcards2;

                            for (int i3 = i2 + 1; i3 < CardMasksTableSize - 1; ++i3)
                            {
                                ulong mcards3 = CardMasksTable[i3];
                                if ((dead & mcards3) != 0) continue;

                                ulong mcards_1_2_3 = mcards_1_2 | mcards3;

                                for (int i4 = i3 + 1; i4 < CardMasksTableSize; ++i4)
                                {
                                    ulong mcards4 = CardMasksTable[i4];
                                    if ((dead & mcards4) != 0) continue;


                                    yield return mcards_1_2_3 | mcards4 | shared;
                                }

                            }
                        }
                    }
                    break;

                case 5:
                    // This is the five-card completion. Each level adds one more partial OR
                    // (mcards_1_2_3_4) so that the innermost loop does only one OR with the new
                    // entry and one with shared.
                    for (int c1 = 0; c1 < CardMasksTableSize - 4; ++c1)
                    {
                        ulong mcards1 = CardMasksTable[c1];
                        if ((dead & mcards1) != 0) continue;


                        for (int c2 = c1 + 1; c2 < CardMasksTableSize - 3; ++c2)
                        {
                            ulong mcards2 = CardMasksTable[c2];
                            if ((dead & mcards2) != 0) continue;

                            ulong mcards_1_2 = mcards1 | mcards2;

                            for (int c3 = c2 + 1; c3 < CardMasksTableSize - 2; ++c3)
                            {
                                ulong mcards3 = CardMasksTable[c3];
                                if ((dead & mcards3) != 0) continue;

                                ulong mcards_1_2_3 = mcards_1_2 | mcards3;

                                for (int c4 = c3 + 1; c4 < CardMasksTableSize - 1; ++c4)
                                {
                                    ulong mcards4 = CardMasksTable[c4];
                                    if ((dead & mcards4) != 0) continue;

                                    ulong mcards_1_2_3_4 = mcards_1_2_3 | mcards4;

                                    for (int c5 = c4 + 1; c5 < CardMasksTableSize; ++c5)
                                    {
                                        ulong mcards5 = CardMasksTable[c5];
                                        if ((dead & mcards5) != 0) continue;


                                        yield return mcards_1_2_3_4 | mcards5 | shared;

                                    }
                                }

                            }
                        }
                    }
                    break;

                case 6:
                    // The six-card completion uses the same bounds rule. The first index stops
                    // five entries before the end, so the five inner levels always have room.
                    for (int c1 = 0; c1 < CardMasksTableSize - 5; ++c1)
                    {
                        ulong mcards1 = CardMasksTable[c1];

                        if ((dead & mcards1) != 0) continue;

                        for (int c2 = c1 + 1; c2 < CardMasksTableSize - 4; ++c2)
                        {
                            ulong mcards2 = CardMasksTable[c2];
                            if ((dead & mcards2) != 0) continue;

                            ulong mcards_1_2 = mcards1 | mcards2;

                            for (int c3 = c2 + 1; c3 < CardMasksTableSize - 3; ++c3)
                            {
                                ulong mcards3 = CardMasksTable[c3];
                                if ((dead & mcards3) != 0) continue;

                                ulong mcards_1_2_3 = mcards_1_2 | mcards3;

                                for (int c4 = c3 + 1; c4 < CardMasksTableSize - 2; ++c4)
                                {
                                    ulong mcards4 = CardMasksTable[c4];
                                    if ((dead & mcards4) != 0) continue;

                                    ulong mcards_1_2_3_4 = mcards_1_2_3 | mcards4;

                                    for (int c5 = c4 + 1; c5 < CardMasksTableSize - 1; ++c5)
                                    {
                                        ulong mcards5 = CardMasksTable[c5];
                                        if ((dead & mcards5) != 0) continue;

                                        ulong mcards_1_2_3_4_5 = mcards_1_2_3_4 | mcards5;

                                        for (int c6 = c5 + 1; c6 < CardMasksTableSize; ++c6)
                                        {
                                            ulong mcards6 = CardMasksTable[c6];
                                            if ((dead & mcards6) != 0) continue;


                                            yield return mcards_1_2_3_4_5 | mcards6 | shared;
                                        }


                                    }
                                }

                            }
                        }
                    }
                    break;

                case 7:
                    // The seven-card case is the deepest one handled. Any larger difference falls
                    // to the default branch.
                    for (int c1 = 0; c1 < CardMasksTableSize - 6; ++c1)
                    {
                        ulong mcards1 = CardMasksTable[c1];

                        if ((dead & mcards1) != 0) continue;

                        for (int c2 = c1 + 1; c2 < CardMasksTableSize - 5; ++c2)
                        {
                            ulong mcards2 = CardMasksTable[c2];
                            if ((dead & mcards2) != 0) continue;

                            ulong mcards_1_2 = mcards1 | mcards2;

                            for (int c3 = c2 + 1; c3 < CardMasksTableSize - 4; ++c3)
                            {
                                ulong mcards3 = CardMasksTable[c3];
                                if ((dead & mcards3) != 0) continue;

                                ulong mcards_1_2_3 = mcards_1_2 | mcards3;

                                for (int c4 = c3 + 1; c4 < CardMasksTableSize - 3; ++c4)
                                {
                                    ulong mcards4 = CardMasksTable[c4];
                                    if ((dead & mcards4) != 0) continue;

                                    ulong mcards_1_2_3_4 = mcards_1_2_3 | mcards4;

                                    for (int c5 = c4 + 1; c5 < CardMasksTableSize - 2; ++c5)
                                    {
                                        ulong mcards5 = CardMasksTable[c5];
                                        if ((dead & mcards5) != 0) continue;

                                        ulong mcards_1_2_3_4_5 = mcards_1_2_3_4 | mcards5;

                                        for (int c6 = c5 + 1; c6 < CardMasksTableSize - 1; ++c6)
                                        {
                                            ulong mcards6 = CardMasksTable[c6];
                                            if ((dead & mcards6) != 0) continue;

                                            ulong mcards_1_2_3_4_5_6 = mcards_1_2_3_4_5 | mcards6;

                                            for (int c7 = c6 + 1; c7 < CardMasksTableSize; ++c7)
                                            {
                                                ulong mcards7 = CardMasksTable[c7];
                                                if ((dead & mcards7) != 0) continue;


                                                // Shared is ORed back in because dead only excluded
                                                // its cards from selection. The yielded mask holds
                                                // both the shared cards and the chosen ones.
                                                yield return mcards_1_2_3_4_5_6 | mcards7 | shared;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                    break;

            }


        }


        /// <summary>
        /// Yields exactly loops results, each from a separate RandomHand(shared, dead, ncards)
        /// call, so the masks depend on that method.
        /// </summary>
        public static IEnumerable<ulong> RandomMaskIterator(ulong shared, ulong dead, int ncards, int loops = 10000)
        {

            // A loops value of zero or less yields nothing. The default of 10000 applies when the
            // argument is omitted.
            for (int i = 0; i < loops; ++i)
            {
                yield return RandomHand(shared, dead, ncards);
            }


        }

        #endregion
    }
}
