using System;
using System.Text;
using SitNGoWizard.General;

namespace SitNGoWizard
{
    /// <summary>
    /// Makes hand analysis easier from the poker hand analysis perspective as it contains the
    /// four values and uses the current hand ranking. Because the hand ranking can be changed
    /// the values are normalized (i.e, sometimes we do rounding to avoid difference between
    /// hand ranking definitions.
    /// </summary>
    public class HandRange
    {
        /// <summary>
        /// A range that has all values set to a valid ratio in the 0.0 to 1.0 range is totally defined.
        /// These values are used to determine what hands will cause a player to score a given action.
        /// </summary>
        public const double UNDEFINED = -1.0;

        // Data

        // Top N hands to implement an action
        private double m_includeHandRange;

        // Bottom N hands to avoid
        private double m_excludeHandRange;

        // Minimum on the N% threshold
        private double m_minimumIncludeHandRange;

        // Max hands to remain match for action at the highest action setting (i.e, the action can rarely be every hand)
        private double m_maximumHandRange;

        // We cache the hand range to hand rank decoders so they don't have to be calculated each time.
        private static int[] s_rangeToHandRank;
        private static int[] s_handRankToHandCount;

        /// <summary>
        /// Computes the ratio of the ExcludeHandRange to the IncludeHandRange to the
        /// maximum value allowed. This algorithm could be updated to any other function for
        /// this simplistic algorithm. A good consensus value is in the range of 75-80%
        /// </summary>
        public static double MaximumExcludeToIncludeHandRangeRatio
        {
            get
            {
                return 0.75;
            }
        }

        /// <summary>
        /// Computes the minimum ratio of the IncludeHandRange to the ExcludeHandRange which
        /// is just the reciprocal of the maximum value.
        /// </summary>
        public static double MinimumIncludeToExcludeHandRangeRatio
        {
            get
            {
                return 1.0 / MaximumExcludeToIncludeHandRangeRatio;
            }
        }

        /// <summary>
        /// Explicitly define the constructor, even if it is the default, because
        /// if all three values are 0 then we have no decision which is an error.
        /// </summary>
        public HandRange()
        {
            // No hands considered (by default) in the range
            m_includeHandRange = UNDEFINED;

            // Nothing is actively to be excluded
            m_excludeHandRange = 0.0;

            // No requirement to be within a minimum threshold
            m_minimumIncludeHandRange = 0.0;

            // By default we allow all hands
            m_maximumHandRange = 1.0;
        }

        /// <summary>
        /// I'd make this private, but the XML reader can't instantiate it.
        /// this constructor is useful largely to unit test set if a HandRange is
        /// mandatory or not.
        /// </summary>
        public HandRange(double includeHandRange)
            : this()
        {
            m_includeHandRange = includeHandRange;
        }

        /// <summary>
        /// The next constructor will take only 2 values, and define the rest as undefined.
        /// </summary>
        public HandRange(double includeHandRange, double excludeHandRange)
            : this(includeHandRange)
        {
            m_excludeHandRange = excludeHandRange;
        }

        /// <summary>
        /// Pass in the actual hand range ranks. This is useful for debugging, or simply
        /// implementing an action just on a range as determined by hand rank.
        /// </summary>
        public HandRange(int includeHandRank)
            : this(HandRankToRange(includeHandRank))
        {
        }

        /// <summary>
        /// Pass in the actual hand range ranks. This is useful for debugging, or simply
        /// implementing an action just on a range as determined by hand rank.
        /// </summary>
        public HandRange(int includeHandRank, int excludeHandRank)
            : this(HandRankToRange(includeHandRank), HandRankToRange(excludeHandRank))
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public HandRange(HandRange hr)
            : this(hr.IncludeRange, hr.ExcludeRange)
        {
        }

        /// <summary>
        /// This represents the top N% of hands for a player to start implementing their action.
        /// A straight call is all hands, Hold is zero.
        /// If we use a percentage of 100% then final hand will always work.
        /// </summary>
        public double IncludeRange
        {
            get
            {
                return m_includeHandRange;
            }
            set
            {
                m_includeHandRange = value;
                // Holds exclude at or below include. Lowering include pulls exclude down along
                // with it.
                if (m_excludeHandRange > m_includeHandRange)
                {
                    m_excludeHandRange = m_includeHandRange;
                }
            }
        }

        /// <summary>
        /// This represents the top N% of hands to apply a different action then the one
        /// apply to everything above this value.
        /// </summary>
        public double ExcludeRange
        {
            get
            {
                return m_excludeHandRange;
            }
            set
            {
                m_excludeHandRange = value;
                // Setting exclude above include raises include to match, so the exclude ratio can
                // never be larger.
                if (m_excludeHandRange > m_includeHandRange)
                {
                    m_includeHandRange = m_excludeHandRange;
                }
            }
        }

        /// <summary>
        /// Return the number of hands that would match this hand range.
        /// </summary>
        public int IncludeRangeHandCount
        {
            get
            {
                InitializeCaches();
                // A rank of 0 reads entry 0 of the cumulative table, which is a count of zero
                // hands.
                return s_handRankToHandCount[IncludeRangeHandRank];
            }
        }

        /// <summary>
        /// Return the number of hands that would match this hand range.
        /// </summary>
        public int ExcludeRangeHandCount
        {
            get
            {
                InitializeCaches();
                return s_handRankToHandCount[ExcludeRangeHandRank];
            }
        }

        /// <summary>
        /// Returns the hand rank (1-169) of the hand at the top of the include range.
        /// If the IncludeRange is defined as 0 then this value will return 0.
        /// </summary>
        public int IncludeRangeHandRank
        {
            get
            {
                if (0.0 >= IncludeRange || 1.0 < IncludeRange)
                {
                    return 0;
                }
                InitializeCaches();
                // Scales the ratio to a 1000-slot table index, so 0.25 becomes slot 250. A ratio
                // of exactly 1.0 gives 1000, which the clamp turns into the last slot, 999.
                int range = (int)(1000.0 * IncludeRange);
                return s_rangeToHandRank[range <= 999 ? range : 999];
            }
        }

        /// <summary>
        /// Returns the hand rank (1-169) of the hand at the top of the exclude range.
        /// If the ExcludeRange is defined as 0 then this value will return 0.
        /// </summary>
        public int ExcludeRangeHandRank
        {
            get
            {
                if (0.0 >= ExcludeRange || 1.0 < ExcludeRange)
                {
                    return 0;
                }
                InitializeCaches();
                // Uses the same 1000-slot mapping as the include rank. The guard above returns 0
                // for an exclude of 0 or less, or above 1.0, so every index reaching here is
                // between 0 and 999.
                int range = (int)(1000.0 * ExcludeRange);
                return s_rangeToHandRank[range <= 999 ? range : 999];
            }
        }
        
        /// <summary>
        /// At times we want to know if we not only pass the include hand range test but
        /// this additional requirement
        /// </summary>
        public double MinimumHandRange
        {
            get
            {
                return m_minimumIncludeHandRange;
            }
            set
            {
                m_minimumIncludeHandRange = value;
            }
        }

        /// <summary>
        /// Some action would only apply if the hand range is not more then a given range
        /// no matter how poor the hand otherwise is. IE, if in a tournament post-flop never
        /// stack-off is a good long-term strategy.
        /// </summary>
        public double MaximumHandRange 
        {
            get
            {
                return m_maximumHandRange;
            }
            set
            {
                m_maximumHandRange = value;
            }
        }

        /// <summary>
        /// Return the hand rank for the minimum hand.
        /// </summary>
        public int MinimumHandRangeHandRank
        {
            get
            {
                InitializeCaches();
                // Has no guard for values at or below zero, unlike the include and exclude ranks.
                // The default minimum of 0.0 maps to slot 0, which holds rank 1 once the table is
                // filled.
                int range = (int)(1000.0 * MinimumHandRange);
                return s_rangeToHandRank[range <= 999 ? range : 999];
            }
        }

        /// <summary>
        /// Return the hand rank for the maximum hand.
        /// </summary>
        public int MaximumHandRangeHandRank
        {
            get
            {
                InitializeCaches();
                // The default maximum of 1.0 scales to 1000 and is clamped to slot 999.
                int range = (int)(1000.0 * MaximumHandRange);
                return s_rangeToHandRank[range <= 999 ? range : 999];
            }
        }
        
        /// <summary>
        /// Compares the include and exclude ranges for equality.
        /// We also check for null as sometimes we check for equality by itself.
        /// </summary>
        public bool IsEqualTo(HandRange hr)
        {
            if (null == hr)
            {
                return false;
            }
            return Util.ValuesAreEqual(IncludeRange, hr.IncludeRange) && Util.ValuesAreEqual(ExcludeRange, hr.ExcludeRange);
        }

        /// <summary>
        /// Put it back to after construction time where nothing is defined.
        /// </summary>
        public void Clear()
        {
            // Resets only the include and exclude ratios. The minimum and maximum keep whatever
            // values they had.
            m_includeHandRange = UNDEFINED;
            m_excludeHandRange = 0.0;
        }

        // Helper method to convert between the hand count 'proportion' and the hand range floating point value.
        private static double HandCountToRange(int handCount)
        {
            // Normally hand counts are probabilities and require dividing by a constant, but we need to divide by the number
            // of pre-flop hands exactly so instead of passing in a double and calculating a number we just pass in the hand
            // count directly and do the division. The goal is to convert all hands into the proper probabilities.
            return Math.Round(handCount / 1326.0, 3);
        }

        // Helper method to convert the hand rank to a hand range
        private static double HandRankToRange(int handRank)
        {
            InitializeCaches();
            // Reads the cumulative count for the given rank and turns it back into a ratio. This
            // needs the caches filled, because the int constructors call this before any instance
            // exists.
            return HandCountToRange(s_handRankToHandCount[handRank]);
        }

        // If it hasn't been done so, initialize the static new tables if a hand ranking manager.
        private static void InitializeCaches()
        {
            // Index into the ranked hand range
            if (null == s_rangeToHandRank)
            {
                // Each slot stands for one thousandth of the 1326 starting-hand combinations. A
                // slot holds the rank of the last hand whose running count stays within that
                // fraction, and at least 1.
                s_rangeToHandRank = new int[1000];
                
                int handCounts = 0;
                int rangeIndex = 0;
                int currentRank = 0;

                // For each hand compute the hand frequency (as a hand count) and then determine
                // how many three-decimal entries to expect the probability value.
                foreach (string str in HandRankingManager.Instance.CurrentHandRanking.Hands)
                {
                    // Add up the hand counts for all hands include this one 
                    handCounts += DeckUtil.GetHandCount(str);

                    // Compute the number of 1000-point divisions based upon this hand count and fill in the table with the handRank
                    int rangeLimit = (int)((1000.0 * handCounts) / 1326.0);

                    // Fill in the hand rank
                    while (rangeIndex < rangeLimit && rangeIndex < 1000) s_rangeToHandRank[rangeIndex++] = currentRank == 0 ? 1 : currentRank;

                    // Keep track of the hand rank by adding 1 for each hand in the hand ranking
                    currentRank += 1;
                }

                // From 0.999 up only all the hands fit, so the last slot holds the rank of the last hand.
                s_rangeToHandRank[999] = currentRank;
            }

            // Index back into the hand ranking from the hand rank
            if (null == s_handRankToHandCount)
            {
                // Adds one extra entry so index 0 means zero hands. After that, entry N is the
                // combined hand count of the top N ranked hands.
                s_handRankToHandCount = new int[HandRankingManager.Instance.CurrentHandRanking.Hands.Count + 1];
                int handCount = 0;
                for (int handRank = 0; handRank <= HandRankingManager.Instance.CurrentHandRanking.Hands.Count; handRank++)
                {
                    if (0 < handRank)
                    {
                        handCount += DeckUtil.GetHandCount(HandRankingManager.Instance.CurrentHandRanking.Hands[handRank - 1]);
                    }
                    // The counts accumulate, so the entry for the last rank should come to the
                    // full 1326 combinations.
                    s_handRankToHandCount[handRank] = handCount;
                }
            }
        }

        // Attempt to hold onto hands that are just-post-flop
        public double ComputeHoldRange(string missingCards)
        {
            if (0.0 >= IncludeRange)
            {
                return 0.0;
            }

            // Ranges at or above 100% skip the counting entirely.
            if (1.0 <= IncludeRange)
            {
                return 1.0;
            }

            // Returns the range unchanged when no cards are missing. The comparison is by
            // reference value, so a null string goes on past this check.
            if (String.Empty == missingCards)
            {
                return IncludeRange;
            }

            int basis = 0;
            missingCards = DeckUtil.NormalizeHand(missingCards);
            DeckUtil.HandType type = DeckUtil.GetHandType(missingCards);
            switch (type)
            {
                case DeckUtil.HandType.Pair:
                    // Walks the ranks from just past exclude up to include. For each hand it adds
                    // how many combinations are left once the missing cards are taken out,
                    // compared with 6, 4 or 12 when no card is lost.
                    for (int handRank = ExcludeRangeHandRank + 1; handRank <= IncludeRangeHandRank; handRank++)
                    {
                        string hand = HandRankingManager.Instance.CurrentHandRanking.Hands[handRank - 1];
                        DeckUtil.HandType handRankType = DeckUtil.GetHandType(hand);
                        switch (handRankType)
                        {
                            case DeckUtil.HandType.Pair:
                                // With a pair taken out, a pair of the same rank keeps 1 of its 6
                                // combinations.
                                basis += (missingCards[0] == hand[0]) ? 1 : 6;
                                break;
                            case DeckUtil.HandType.Suited:
                                basis += (missingCards[0] == hand[0] || missingCards[0] == hand[1]) ? 2 : 4;
                                break;
                            case DeckUtil.HandType.Rainbow:
                                // Sharing a rank with the missing pair leaves 2 suits for that
                                // rank, so this adds 6 instead of 12.
                                basis += (missingCards[0] == hand[0] || missingCards[0] == hand[1]) ? 6 : 12;
                                break;
                        }
                    }
                    break;

                case DeckUtil.HandType.Suited:
                    for (int handRank = ExcludeRangeHandRank + 1; handRank <= IncludeRangeHandRank; handRank++)
                    {
                        string hand = HandRankingManager.Instance.CurrentHandRanking.Hands[handRank - 1];
                        DeckUtil.HandType handRankType = DeckUtil.GetHandType(hand);
                        switch (handRankType)
                        {
                            case DeckUtil.HandType.Pair:
                                basis += (missingCards[0] == hand[0] || missingCards[1] == hand[0]) ? 3 : 6;
                                break;
                            case DeckUtil.HandType.Suited:
                                basis += (missingCards[0] == hand[0] || missingCards[0] == hand[1] || missingCards[1] == hand[0] || missingCards[1] == hand[1]) ? 3 : 4;
                                break;
                            case DeckUtil.HandType.Rainbow:
                                if (missingCards[0] == hand[0])
                                {
                                    // Cuts the 12 offsuit combinations down to 6 when both ranks
                                    // match, or to 9 when only one rank does.
                                    basis += (missingCards[1] == hand[1]) ? 6 : 9;
                                }
                                else if (missingCards[0] == hand[1])
                                {
                                    basis += (missingCards[1] == hand[0]) ? 6 : 9;
                                }
                                else
                                {
                                    basis += (missingCards[1] == hand[0] || missingCards[1] == hand[1]) ? 9 : 12;
                                }
                                break;
                        }
                    }
                    break;

                case DeckUtil.HandType.Rainbow:
                    for (int handRank = ExcludeRangeHandRank + 1; handRank <= IncludeRangeHandRank; handRank++)
                    {
                        string hand = HandRankingManager.Instance.CurrentHandRanking.Hands[handRank - 1];
                        switch (DeckUtil.GetHandType(hand))
                        {
                            case DeckUtil.HandType.Pair:
                                basis += (missingCards[0] == hand[0] || missingCards[1] == hand[0]) ? 3 : 6;
                                break;
                            case DeckUtil.HandType.Suited:
                                if (missingCards[0] == hand[0])
                                {
                                    basis += (missingCards[1] == hand[1]) ? 2 : 3;
                                }
                                else if (missingCards[0] == hand[1] ||
                                         missingCards[1] == hand[0] ||
                                         missingCards[1] == hand[1])
                                {
                                    basis += 3;
                                }
                                else
                                {
                                    basis += 4;
                                }
                                break;
                            case DeckUtil.HandType.Rainbow:
                                if (missingCards[0] == hand[0])
                                {
                                    // Uses 7 when both ranks match the missing offsuit cards, and
                                    // 9 when only one rank matches.
                                    basis += (missingCards[1] == hand[1]) ? 7 : 9;
                                }
                                else if (missingCards[0] == hand[1] ||
                                         missingCards[1] == hand[0] ||
                                         missingCards[1] == hand[1])
                                {
                                    basis += 9;
                                }
                                else
                                {
                                    basis += 12;
                                }
                                break;
                        }
                    }
                    break;
            }
            
            // Divides by the number of two-card hands left once two cards are gone: 50 × 49 / 2 =
            // 1225.
            double newIncludeRange = ((double)(basis)) / 1225.0;
            if (0.0 > newIncludeRange)
            {
                newIncludeRange = 0.0;
            }
            else if (1.0 < newIncludeRange)
            {
                newIncludeRange = 1.0;
            }
            
            return newIncludeRange;
        }

        /// <summary>
        /// Because the full description of a hand range can be quite large, we support a short description
        /// which is always human readable and may not be accurate due to rounding.
        /// </summary>
        public string ShortDescription
        {
            get
            {
                string desc = String.Empty;

                if (0.0 >= m_excludeHandRange)
                {
                    // Shows the ratio as a percentage with one optional decimal, so an include of
                    // 0.155 with no exclude prints 15.5+.
                    desc = String.Format("{0:0.#}+", 100.0 * m_includeHandRange);
                }
                else
                {
                    // With both bounds set, prints exclude first, so 0.05 and 0.2 give 5-20.
                    desc = String.Format("{0:0.#}-{1:0.#}", 100.0 * m_excludeHandRange, 100.0 * m_includeHandRange);
                }

                return desc;
            }
        }
        /// <summary>
        /// Because the full description of a hand range can be quite large, we support a Long description
        /// which displays purely the include range range.
        /// </summary>
        public static string GetLongDescription(bool[,] mask, int maxLength)
        {
            // Start indexing at the top and figure out how far down we have to go
            string longDescription = GetLongDescription(mask);
            if (maxLength < longDescription.Length)
            {
                // Searches for a comma starting at maxLength - 4 and cuts there, leaving space for
                // the "..." that gets appended. maxLength must be at least 4, or IndexOf throws.
                // With no comma found, the full text is returned even if it is too long.
                int trimIndex = longDescription.IndexOf(',', maxLength - 4);
                if (0 < trimIndex)
                {
                    return longDescription.Substring(0, trimIndex) + "...";
                }
            }
            return longDescription;
        }

        /// <summary>
        /// Because the full description of a hand range can be quite large, we support a Long description
        /// which displays purely the include range range.
        /// </summary>
        public static string GetLongDescription(bool[,] mask)
        {
            // Check for all or nothing
            bool value = mask[0, 0];
            // Checks the whole grid, so a mask that is entirely true or entirely false comes out
            // as one word.
            bool allOrNothing = true;
            foreach (bool option in mask)
            {
                if (option != value)
                {
                    allOrNothing = false;
                    break;
                }
            }
            if (allOrNothing)
            {
                if (value)
                {
                    return "All";
                }
                return "None";
            }
            
            StringBuilder longDescription = new StringBuilder(GetPairsDescription(mask));
            
            // Add each row (Suited and Unsuited) to the table
            for (int rowIndex = 0; rowIndex < DeckUtil.RANKS.Length; rowIndex++)
            {
                string suitedDescription = GetSuitedDescription(mask, rowIndex);
                if (0 < suitedDescription.Length)
                {
                    string unsuitedDescription = GetUnsuitedDescription(mask, rowIndex);
                    if (0 < unsuitedDescription.Length)
                    {
                        // Checks whether each character of the unsuited text matches the suited
                        // text in the same order, skipping over the 's' markers. When they line
                        // up, only the unsuited text is appended.
                        bool usedSuits = true;
                        int suitedIndex = 0;
                        for (int unsuitedIndex = 0; unsuitedIndex < unsuitedDescription.Length; unsuitedIndex++)
                        {
                            // We can't handle 4+2+s in the ranking algorithm, it is always 4+s+2+s
                            if (suitedIndex >= suitedDescription.Length)
                            {
                                usedSuits = false;
                                break;
                            }
                            if ('s' == suitedDescription[suitedIndex])
                            {
                                suitedIndex++;
                            }

                            if (suitedIndex >= suitedDescription.Length ||
                                unsuitedDescription[unsuitedIndex] != suitedDescription[suitedIndex])
                            {
                                usedSuits = false;
                                break;
                            }
                            suitedIndex++;
                        }
                        if (usedSuits)
                        {
                            longDescription.Append("," + unsuitedDescription);
                        }
                        else
                        {
                            longDescription.Append("," + unsuitedDescription);
                            longDescription.Append("," + suitedDescription);
                        }
                    }
                    else
                    {
                        longDescription.Append("," + suitedDescription);
                    }
                }
            }
            return longDescription.ToString();
        }

        private static string GetPairsDescription(bool[,] mask)
        {
            StringBuilder description = new StringBuilder();

            int previousIndex = -1;
            for (int rowIndex = DeckUtil.RANKS.Length - 1; rowIndex >= 0; rowIndex--)
            {
                // Looks at the diagonal from the lowest rank index upward. A run is opened at its
                // first selected pair and closed at the first pair that isn't selected.
                if (0 > previousIndex)
                {
                    if (mask[rowIndex, rowIndex])
                    {
                        previousIndex = rowIndex;
                    }
                }
                else if (!mask[rowIndex, rowIndex])
                {
                    if (0 < description.Length)
                    {
                        description.Append(",");
                    }
                    // A run one pair long prints as a single pair. A longer run prints as its two
                    // end pairs with a dash.
                    if (previousIndex == rowIndex + 1)
                    {
                        description.Append(String.Format("{0}{0}", DeckUtil.RANKS[previousIndex]));
                    }
                    else
                    {
                        description.Append(String.Format("{0}{0}-{1}{1}", DeckUtil.RANKS[previousIndex], DeckUtil.RANKS[rowIndex + 1]));
                    }
                    previousIndex = -1;
                }

            }
            if (0 <= previousIndex)
            {
                if (0 < description.Length)
                {
                    description.Append(",");
                }
                description.Append(String.Format("{0}{0}", DeckUtil.RANKS[previousIndex]));
                // Adds "+" when the run is still open at index 0, which means it goes all the way
                // to the top. Index 0 by itself gets no "+".
                if (0 < previousIndex)
                {
                    description.Append("+");
                }
            }
            return description.ToString();
        }

        private static string GetUnsuitedDescription(bool[,] mask, int columnIndex)
        {
            StringBuilder description = new StringBuilder();

            int previousIndex = -1;
            for (int rowIndex = DeckUtil.RANKS.Length - 1; rowIndex > columnIndex; rowIndex--)
            {
                if (0 > previousIndex)
                {
                    if (mask[rowIndex, columnIndex])
                    {
                        previousIndex = rowIndex;
                    }
                }
                else if (!mask[rowIndex, columnIndex])
                {
                    if (0 < description.Length)
                    {
                        description.Append(",");
                    }

                    if (previousIndex == rowIndex + 1)
                    {
                        description.Append(String.Format("{0}{1}", DeckUtil.RANKS[columnIndex], DeckUtil.RANKS[previousIndex]));
                    }
                    else
                    {
                        description.Append(String.Format("{0}{1}-{0}{2}", DeckUtil.RANKS[columnIndex], DeckUtil.RANKS[previousIndex], DeckUtil.RANKS[rowIndex + 1]));
                    }
                    previousIndex = -1;
                }

            }
            // An open run that ends at index 0 cannot happen here, because the loop stops above
            // columnIndex. This test leaves out only a run that started at index 0.
            if (0 < previousIndex)
            {
                if (0 < description.Length)
                {
                    description.Append(",");
                }

                description.Append(String.Format("{0}{1}", DeckUtil.RANKS[columnIndex], DeckUtil.RANKS[previousIndex]));
                // Adds "+" only when the run covers more than the next-lower rank under
                // columnIndex.
                if (columnIndex < previousIndex - 1)
                {
                    description.Append("+");
                }
            }

            return description.ToString();
        }

        private static string GetSuitedDescription(bool[,] mask, int rowIndex)
        {
            StringBuilder description = new StringBuilder();

            int previousIndex = -1;
            // Reads suited hands from the upper triangle, mask[row, col] with col greater than
            // row. Unsuited hands are read from the lower triangle.
            for (int colIndex = DeckUtil.RANKS.Length - 1; colIndex > rowIndex; colIndex--)
            {
                // For each falure 
                if (0 > previousIndex)
                {
                    if (mask[rowIndex, colIndex])
                    {
                        previousIndex = colIndex;
                    }
                }
                else if (!mask[rowIndex, colIndex])
                {
                    if (0 < description.Length)
                    {
                        description.Append(",");
                    }

                    if (previousIndex == colIndex + 1)
                    {
                        description.Append(String.Format("{0}{1}s", DeckUtil.RANKS[rowIndex], DeckUtil.RANKS[previousIndex]));
                    }
                    else
                    {
                        description.Append(String.Format("{0}{1}s-{0}{2}s", DeckUtil.RANKS[rowIndex], DeckUtil.RANKS[previousIndex], DeckUtil.RANKS[colIndex + 1]));
                    }
                    previousIndex = -1;
                }
            }
            if (0 < previousIndex)
            {
                if (0 < description.Length)
                {
                    description.Append(",");
                }

                description.Append(String.Format("{0}{1}s", DeckUtil.RANKS[rowIndex], DeckUtil.RANKS[previousIndex]));
                if (rowIndex < previousIndex - 1)
                {
                    description.Append("+");
                }
            }

            return description.ToString();            
        }

        public string LongDescription
        {
            get
            {
                // Get the include and exclude range hand ranks as concrete values
                int inc = IncludeRangeHandRank;
                int exc = ExcludeRangeHandRank;

                // No hands at all, or no hands showing
                if (1 > inc)
                {
                    return "No hands";
                }
                else if (169 <= inc && 0 >= exc)
                {
                    return "All hands";
                }

                // Test-draw our background table to populate the hands even if it is not visible
                bool[,] mask = new bool[DeckUtil.RANKS.Length, DeckUtil.RANKS.Length];

                // Ranks are 1-based and the hand list is 0-based. So this fills the list entries
                // exc through inc - 1, which are ranks exc + 1 to inc.
                for (int index = exc; index < inc; index++)
                {
                    // Take the hand (which will be normalized such as AKs or AKo) and get the indexes it represents
                    string hand = HandRankingManager.Instance.CurrentHandRanking.Hands[index];
                    int left = DeckUtil.RankToIndex(hand[0]);

                    if (hand[0] == hand[1])
                    {
                        mask[left, left] = true;
                    }
                    else if (2 < hand.Length && 's' == hand[2])
                    {
                        int right = DeckUtil.RankToIndex(hand[1]);
                        mask[left, right] = true;
                    }
                    else
                    {
                        int right = DeckUtil.RankToIndex(hand[1]);
                        mask[right, left] = true;
                    }
                }

                return GetLongDescription(mask);
            }
        }

        /// <summary>
        /// When we need to show the Hand Range to a user, or on the screen, this technique will produce a more pleasant
        /// output then just the full detailed value.
        /// </summary>
        public string DescriptionOld
        {
            get
            {
                // Get the include and exclude range hand ranks as concrete values
                int inc = IncludeRangeHandRank;
                int exc = ExcludeRangeHandRank;

                // No hands at all, or no hands showing
                if (1 > inc)
                {
                    return "No hands";
                }
                else if (169 <= inc && 0 >= exc)
                {
                    return "All hands";
                }

                int suitedRankedAt = -1;
                int pairRankedAt = 0;

                // Holder values that must be initialized for each ranked type
                int[] suitedRange = new int[DeckUtil.RANKS.Length];
                int[] unsuitedRange = new int[DeckUtil.RANKS.Length];
                int[] suitedBetweenStart = new int[DeckUtil.RANKS.Length];
                int[] suitedBetweenEnd = new int[DeckUtil.RANKS.Length];
                for (int x = 0; x < DeckUtil.RANKS.Length; x++)
                {
                    suitedRange[x] = unsuitedRange[x] = 0;
                    // Starts each row's end marker at RANKS.Length - x - 2. So a value of 0 only
                    // shows up naturally for the second-to-last row.
                    suitedBetweenStart[x] = suitedBetweenEnd[x] = DeckUtil.RANKS.Length - x - 2;
                }

                // Do not include the highest hand (0) itself as it is in the include range
                for (int index = exc + 1; index <= inc; index++)
                {
                    string hand = HandRankingManager.Instance.CurrentHandRanking.Hands[index - 1];
                    int rank1 = DeckUtil.RankToIndex(hand[0]);
                    if (hand[0] == hand[1])
                    {
                        // QQ
                        suitedRankedAt = rank1;
                        // Because pairRankedAt starts at 0, a rank index of 0 can't be told apart
                        // from an unset value.
                        if (0 == pairRankedAt)
                        {
                            pairRankedAt = rank1;
                        }
                    }
                    else if (2 < hand.Length && 's' == hand[2])
                    {
                        // QJs
                        int rank2 = DeckUtil.RankToIndex(hand[1]);
                        suitedRange[rank1] = rank2;
                        if (0 == suitedBetweenStart[rank1])
                        {
                            suitedBetweenStart[rank1] = rank2;
                        }
                    }
                    else
                    {
                        // QJ or QJo
                        int rank2 = DeckUtil.RankToIndex(hand[1]);
                        unsuitedRange[rank1] = rank2;
                        if (0 == suitedBetweenEnd[rank1])
                        {
                            suitedBetweenEnd[rank1] = rank2;
                        }
                    }
                }

                // Always generate ranges from the highest rank (A) first to the next highest (K)
                StringBuilder description = new StringBuilder();

                // Generate the pairs description
                if (0 <= suitedRankedAt)
                {
                    if (0 == pairRankedAt)
                    {
                        description.Append(String.Format("{0}{0}+", DeckUtil.RANKS[suitedRankedAt]));
                    }
                    else
                    {
                        description.Append(String.Format("{0}{0}-{1}{1}", DeckUtil.RANKS[suitedRankedAt], DeckUtil.RANKS[pairRankedAt]));
                    }
                }

                for (int rank1 = 0; rank1 < DeckUtil.RANKS.Length; rank1++)
                {
                    if (0 == suitedRange[rank1])
                    {
                        break;
                    }

                    // Detect if the next row has suited raise down to 2 and you need to compress it by not printing this row (Q, A2s, A2o, A3s, A3o, ...)
                    if ((rank1 < DeckUtil.RANKS.Length - 1) &&
                        suitedRange[rank1] == unsuitedRange[rank1] &&
                        suitedRange[rank1] == suitedRange[rank1 + 1] &&
                        unsuitedRange[rank1] == unsuitedRange[rank1 + 1])
                    {
                        // Nothing to do
                    }
                    else
                    {
                        // Every value in unsuitedRange is 0 or above, so this branch always runs.
                        if (0 <= unsuitedRange[rank1])
                        {
                            if (DeckUtil.RANKS.Length == suitedBetweenEnd[rank1])
                            {
                                description.Append(String.Format(",{0}{1}+", DeckUtil.RANKS[rank1], DeckUtil.RANKS[unsuitedRange[rank1]]));
                            }
                            else
                            {
                                description.Append(String.Format(",{0}{1}-{0}{2}", DeckUtil.RANKS[rank1], DeckUtil.RANKS[unsuitedRange[rank1]], DeckUtil.RANKS[suitedBetweenEnd[rank1]]));
                            }
                          
                        }
                        if (suitedRange[rank1] != unsuitedRange[rank1])
                        {
                            if (DeckUtil.RANKS.Length == suitedBetweenStart[rank1])
                            {
                                description.Append(String.Format(",{0}{1}s+", DeckUtil.RANKS[rank1], DeckUtil.RANKS[suitedRange[rank1]]));
                            }
                            else
                            {
                                description.Append(String.Format(",{0}{1}-{0}{2}", DeckUtil.RANKS[rank1], DeckUtil.RANKS[suitedRange[rank1]], DeckUtil.RANKS[suitedBetweenStart[rank1]]));
                            }
                        }
                    }

                }

                return description.ToString();
            }
        }

        /// <summary>
        /// Return a readable summary of the defined range values.
        /// </summary>
        public override string ToString()
        {
            string results = String.Empty;

            // Only the highest possible value can be undefined
            if (0.0 > m_includeHandRange)
            {
                results = "Undefined";
            }
            else if (0.0 >= m_excludeHandRange)
            {
                if (0.0 >= m_minimumIncludeHandRange)
                {
                    if (1.0 <= m_maximumHandRange)
                    {
                        results = String.Format("inc={0}", m_includeHandRange);
                    }
                    else
                    {
                        results = String.Format("inc={0}, max={1}", m_includeHandRange, m_maximumHandRange);
                    }
                }
                else if (1.0 <= m_maximumHandRange)
                {
                    results = String.Format("inc={0}, min={1}", m_includeHandRange, m_minimumIncludeHandRange);
                }
                else
                {
                    results = String.Format("inc={0}, min={1}, max={2}", m_includeHandRange, m_minimumIncludeHandRange, m_maximumHandRange);
                }
            }
            else if (0.0 >= m_minimumIncludeHandRange)
            {
                // Note that "MinimumIncludeHandRange=0.0" is just a waste as it can never apply to anything (anything < 0.0 doesn't exist)
                if (1.0 <= m_maximumHandRange)
                {
                    results = String.Format("inc={0}, exc={1}", m_includeHandRange, m_excludeHandRange);
                }
                else
                {
                    results = String.Format("inc={0}, exc={1}, max={2}", m_includeHandRange, m_excludeHandRange, m_maximumHandRange);
                }
            }
            else if (1.0 <= m_maximumHandRange)
            {
                // Note that there may be no "MaximumHandRange" of 1.0 then it is just a waste as it will never apply (> max check will never be true)
                results = String.Format("inc={0}, exc={1}, min={2}", m_includeHandRange, m_excludeHandRange, m_minimumIncludeHandRange);
            }
            else
            {
                results = String.Format("inc={0}, exc={1}, min={2}, max={3}", m_includeHandRange, m_excludeHandRange, m_minimumIncludeHandRange, m_maximumHandRange);
            }

            return results;
        } // ToString
    } // class HandRange
} // namespace SitNGoWizard
