/*
 * Turns a board-texture panel's combo-box choices into query filters: three min/max rank pairs and
 * a flush-card choice. Each pair's two handlers share one pair of helpers, which keep the boxes
 * consistent as the user changes them: either both are blank or both are set with min no higher
 * than max. GetSortedRankFilters then reads the pairs into RankFilter objects, sorted narrowest
 * range first, and GetFlushCardsFilter yields a single SQL condition or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for BoardTextureSelection.xaml
    /// </summary>
    public partial class BoardTextureSelection : UserControl
    {
        public BoardTextureSelection()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns zero to three filters, one for each pair whose min and max boxes both have an
        /// index above zero; an empty list means no rank filtering was chosen.
        /// </summary>
        public List<RankFilter> GetSortedRankFilters()
        {
            var filters = new List<RankFilter>();

            // Read min/max fields into filters
            if (Card1MinComboBox.SelectedIndex > 0 && Card1MaxComboBox.SelectedIndex > 0)
            {
                var rankFilter = new RankFilter();
                rankFilter.MinRank = Card1MinComboBox.SelectedIndex;
                rankFilter.MaxRank = Card1MaxComboBox.SelectedIndex;
                // Range is the width of the selection in index steps, e.g. min 2 and max 5 give a
                // Range of 3.
                rankFilter.Range = rankFilter.MaxRank - rankFilter.MinRank;

                filters.Add(rankFilter);
            }

            if (Card2MinComboBox.SelectedIndex > 0 && Card2MaxComboBox.SelectedIndex > 0)
            {
                var rankFilter = new RankFilter();
                rankFilter.MinRank = Card2MinComboBox.SelectedIndex;
                rankFilter.MaxRank = Card2MaxComboBox.SelectedIndex;
                rankFilter.Range = rankFilter.MaxRank - rankFilter.MinRank;

                filters.Add(rankFilter);
            }

            if (Card3MinComboBox.SelectedIndex > 0 && Card3MaxComboBox.SelectedIndex > 0)
            {
                var rankFilter = new RankFilter();
                rankFilter.MinRank = Card3MinComboBox.SelectedIndex;
                rankFilter.MaxRank = Card3MaxComboBox.SelectedIndex;
                rankFilter.Range = rankFilter.MaxRank - rankFilter.MinRank;

                filters.Add(rankFilter);
            }

            // Sort so smallest range filters are first
            filters.Sort(new RankFilterRankSorter());

            // List.Sort is not stable, so filters with equal Range may come back in either order.
            return filters;
        }

        /// <summary>
        /// The combo index is used as the value, e.g. index 2 gives " pokerhands.flopflushcards =
        /// 2", with a leading space for concatenation; index 0 yields no condition.
        /// </summary>
        public string GetFlushCardsFilter()
        {
            if (FlushCardsComboBox.SelectedIndex > 0)
            {
                return " pokerhands.flopflushcards = " + FlushCardsComboBox.SelectedIndex;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Keeps a pair consistent after the max box changes: a blank max also blanks min, and a
        /// set max pulls min down to it or lifts a blank min to index 1.
        /// </summary>
        private void MaxSelectionChanged(ComboBox minCombo, ComboBox maxCombo)
        {
            // WPF can raise SelectionChanged while InitializeComponent is still building the
            // controls, before both fields are assigned.
            if (minCombo == null || maxCombo == null)
                return;

            if (maxCombo.SelectedIndex == 0)
            {
                // override value of min with zero if user selected blank for max

                if (minCombo.SelectedIndex != 0)
                    minCombo.SelectedIndex = 0;
            }
            else
            {
                // if max is less than min, then set min to same as max
                if (maxCombo.SelectedIndex < minCombo.SelectedIndex)
                {
                    // E.g. max moved to index 3 while min is 5: min becomes 3.
                    minCombo.SelectedIndex = maxCombo.SelectedIndex;
                }

                if (minCombo.SelectedIndex == 0)
                {
                    minCombo.SelectedIndex = 1;
                }
            }
        }

        /// <summary>
        /// Mirror of MaxSelectionChanged for a change to the min box: a blank min blanks max, and a
        /// set min fills a blank max with index 13 and pushes max up to min when min is greater.
        /// </summary>
        private void MinSelectionChanged(ComboBox minCombo, ComboBox maxCombo)
        {
            if (minCombo == null || maxCombo == null)
                return;

            if (minCombo.SelectedIndex == 0)
            {
                // override value of max with zero if user selected blank for min

                if (maxCombo.SelectedIndex != 0)
                    maxCombo.SelectedIndex = 0;
            }
            else
            {
                if (maxCombo.SelectedIndex == 0)
                {
                    maxCombo.SelectedIndex = 13;
                }

                // if min is greather than max, then set max to same as min
                if (minCombo.SelectedIndex > maxCombo.SelectedIndex)
                {
                    maxCombo.SelectedIndex = minCombo.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Each handler below passes its own row's two boxes, so all three rows share the same
        /// rules.
        /// </summary>
        private void Card1MinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MinSelectionChanged(Card1MinComboBox, Card1MaxComboBox);
        }

        private void Card1MaxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MaxSelectionChanged(Card1MinComboBox, Card1MaxComboBox);
        }

        private void Card2MinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MinSelectionChanged(Card2MinComboBox, Card2MaxComboBox);
        }

        private void Card2MaxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MaxSelectionChanged(Card2MinComboBox, Card2MaxComboBox);
        }

        private void Card3MinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MinSelectionChanged(Card3MinComboBox, Card3MaxComboBox);
        }

        private void Card3MaxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MaxSelectionChanged(Card3MinComboBox, Card3MaxComboBox);
        }
    }

    /// <summary>
    /// One rank range read from a row of boxes; -1 marks a bound that was never set.
    /// </summary>
    public class RankFilter
    {
        public int MinRank = -1;
        public int MaxRank = -1;
        public int Range = 0;
        public bool IsMatched = false;
    }

    /// <summary>
    /// Orders filters by ascending Range; a null filter would fail on the Range access.
    /// </summary>
    public class RankFilterRankSorter : IComparer<RankFilter>
    {
        public int Compare(RankFilter filter1, RankFilter filter2)
        {
            return filter1.Range.CompareTo(filter2.Range);
        }
    }
}
