/*
 * Lets the user pick board texture conditions for the flop, turn or river and turns those picks
 * into condition text and rank windows for filtering hands. SetStreet records the street, shows or
 * hides the turn and river controls and rebuilds the flush-card lists. GetTurnRankFilter and
 * GetRiverRankFilter read that recorded street, while SimpleBoardTextureFilter takes the street as
 * an argument. Paired min/max combo boxes for five card slots are kept consistent by selection
 * handlers. A simple/detailed mode choice decides which flush combo box is read and which panel is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace DorviNia
{
	public partial class MultiBoardTextureSelection : UserControl
	{
        /// <summary>
        /// Stays Flop until SetStreet runs, so the turn and river rank getters return null before
        /// that call.
        /// </summary>
        private Street _street = Street.Flop;
        /// <summary>
        /// Read only in UserControl_Loaded, so it must be set before the control loads to hide the
        /// mode selector.
        /// </summary>
        private bool _showDetailSelection = true;

        ///////////////////////////////////////////////////////
        public MultiBoardTextureSelection()
		{
			InitializeComponent();
		}

        public bool IsSimpleFilter
        {
            get
            {
                // IsChecked is a nullable bool, so an unchecked or indeterminate button both count
                // as not simple. The null check covers calls made before the named element exists.
                if (SimpleBoardTexture != null && SimpleBoardTexture.IsChecked == true) return true;
                return false;
            }
        }

        /// <summary>
        /// Changing this after the control has loaded has no effect on the mode selector's
        /// visibility.
        /// </summary>
        public bool ShowDetailBoardTexture
        {
            get { return _showDetailSelection; }
            set { _showDetailSelection = value; }
        }

        ///////////////////////////////////////////////////////
        public void SetStreet(Street street)
        {
            _street = street;

            // There is no default branch, so any other Street value leaves visibility as it was
            // but still rebuilds the flush lists below.
            switch (street)
            {
                case Street.Flop:
                    TurnHighCard.Visibility = Visibility.Collapsed;
                    RiverHighCard.Visibility = Visibility.Collapsed;
                    RankConstraint4.Visibility = Visibility.Collapsed;
                    RankConstraint5.Visibility = Visibility.Collapsed;
                    break;

                case Street.Turn:
                    TurnHighCard.Visibility = Visibility.Visible;
                    RiverHighCard.Visibility = Visibility.Collapsed;
                    RankConstraint4.Visibility = Visibility.Visible;
                    RankConstraint5.Visibility = Visibility.Collapsed;
                    break;

                case Street.River:
                    TurnHighCard.Visibility = Visibility.Visible;
                    RiverHighCard.Visibility = Visibility.Visible;
                    RankConstraint4.Visibility = Visibility.Visible;
                    RankConstraint5.Visibility = Visibility.Visible;
                    break;
            }

            // The flush lists are rebuilt on every street change so they offer only counts up to
            // the number of board cards.
            PopulateFlushCardsComboBoxes(street);
        }

        ///////////////////////////////////////////////////////
        public string SimpleBoardTextureFilter(Street street)
        {
            // Each condition starts with a space and they are joined with " and " at the end. An
            // empty return means no board texture constraint.
            List<string> conditions = new List<string>();
            string filterText = string.Empty;

            if (IsSimpleFilter)
            {
                // Index 0 is "Any" and adds nothing. The stored value is index + 1, so index 4
                // writes "flophighcardvalue = 5".
                if (FlopHighCardComboBox.SelectedIndex > 0)
                {
                    conditions.Add(" pokerhands.flophighcardvalue = " + (FlopHighCardComboBox.SelectedIndex + 1));
                }

                // The turn high card is checked only when the argument is turn or river, even if
                // its combo box still holds a choice from a later street.
                if (street == Street.Turn || street == Street.River)
                {
                    if (TurnHighCardComboBox.SelectedIndex > 0)
                    {
                        conditions.Add(" pokerhands.turnhighcardvalue = " + (TurnHighCardComboBox.SelectedIndex + 1));
                    }
                }

                if (street == Street.River)
                {
                    if (RiverHighCardComboBox.SelectedIndex > 0)
                    {
                        conditions.Add(" pokerhands.riverhighcardvalue = " + (RiverHighCardComboBox.SelectedIndex + 1));
                    }
                }
            }

            // The flush condition is added in both modes, from whichever combo box matches the
            // mode. Only the high-card conditions depend on simple mode.
            var comboBox = FlushCardsComboBox;
            if (!IsSimpleFilter)
            {
                comboBox = FlushCardsDetailComboBox;
            }
            switch (street)
            {
                case Street.Flop:
                    if (comboBox.SelectedIndex > 0)
                    {
                        // Unlike the high-card values, the index is used as is. Item positions
                        // match their text, so index 2 ("2") writes "flopflushcards = 2".
                        conditions.Add(" pokerhands.flopflushcards = " + comboBox.SelectedIndex);
                    }
                    break;

                case Street.Turn:
                    if (comboBox.SelectedIndex > 0)
                    {
                        conditions.Add(" pokerhands.turnflushcards = " + comboBox.SelectedIndex);
                    }
                    break;

                case Street.River:
                    if (comboBox.SelectedIndex > 0)
                    {
                        conditions.Add(" pokerhands.riverflushcards = " + comboBox.SelectedIndex);
                    }
                    break;
            }

            // Example: flop high-card index 4 and flush index 2 give "
            // pokerhands.flophighcardvalue = 5 and  pokerhands.flopflushcards = 2".
            foreach (string condition in conditions)
            {
                if (filterText.Length > 0)
                {
                    filterText += " and ";
                }
                filterText += condition;
            }

            return filterText;
        }

        ///////////////////////////////////////////////////////
        public List<RankFilter> GetFlopRankFilters()
        {
            var ranges = new List<RankFilter>();

            // A slot counts only when both boxes are past "Any". The min/max handlers keep each
            // pair either both set or both unset.
            if (Card1MinComboBox.SelectedIndex > 0 && Card1MaxComboBox.SelectedIndex > 0)
            {
                var rank = new RankFilter();
                rank.MinRank = Card1MinComboBox.SelectedIndex;
                rank.MaxRank = Card1MaxComboBox.SelectedIndex;
                // Range is the width of the window: min 3 and max 7 give Range 4. Range 0 means a
                // single exact index.
                rank.Range = rank.MaxRank - rank.MinRank;
                ranges.Add(rank);
            }
            if (Card2MinComboBox.SelectedIndex > 0 && Card2MaxComboBox.SelectedIndex > 0)
            {
                var rank = new RankFilter();
                rank.MinRank = Card2MinComboBox.SelectedIndex;
                rank.MaxRank = Card2MaxComboBox.SelectedIndex;
                rank.Range = rank.MaxRank - rank.MinRank;
                ranges.Add(rank);
            }
            if (Card3MinComboBox.SelectedIndex > 0 && Card3MaxComboBox.SelectedIndex > 0)
            {
                var rank = new RankFilter();
                rank.MinRank = Card3MinComboBox.SelectedIndex;
                rank.MaxRank = Card3MaxComboBox.SelectedIndex;
                rank.Range = rank.MaxRank - rank.MinRank;
                ranges.Add(rank);
            }

            // The order comes from RankFilterRankSorter. The list is empty when no slot is set.
            ranges.Sort(new RankFilterRankSorter());

            return ranges;
        }

        ///////////////////////////////////////////////////////
        public RankFilter GetTurnRankFilter()
        {
            // Returns null on the flop or when either box is "Any", so callers must handle null.
            if ( _street == Street.Turn || _street == Street.River )
            {
                if (Card4MinComboBox.SelectedIndex > 0 && Card4MaxComboBox.SelectedIndex > 0)
                {
                    var rank = new RankFilter();
                    rank.MinRank = Card4MinComboBox.SelectedIndex;
                    rank.MaxRank = Card4MaxComboBox.SelectedIndex;
                    rank.Range = rank.MaxRank - rank.MinRank;
                    return rank;
                }
            }

            return null;
        }

        ///////////////////////////////////////////////////////
        public RankFilter GetRiverRankFilter()
        {
            // Only the river has a fifth card. Otherwise, or when either box is "Any", the result
            // is null.
            if (_street == Street.River)
            {
                if (Card5MinComboBox.SelectedIndex > 0 && Card5MaxComboBox.SelectedIndex > 0)
                {
                    var rank = new RankFilter();
                    rank.MinRank = Card5MinComboBox.SelectedIndex;
                    rank.MaxRank = Card5MaxComboBox.SelectedIndex;
                    rank.Range = rank.MaxRank - rank.MinRank;
                    return rank;
                }
            }

            return null;
        }

        //////////////////////////////////////////////////////////
        private void MaxSelectionChanged(ComboBox minCombo, ComboBox maxCombo)
        {
            // SelectionChanged can fire while InitializeComponent is still assigning fields, so
            // the partner box may not exist yet.
            if (minCombo == null || maxCombo == null) return;

            // Clearing max back to "Any" also clears min, keeping the pair both set or both unset.
            // Setting min re-enters MinSelectionChanged, which finds both at 0 and stops.
            if (maxCombo.SelectedIndex == 0)
            {
                if (minCombo.SelectedIndex != 0)
                {
                    minCombo.SelectedIndex = 0;
                }
            }
            else
            {
                // Keeps min at or below max: with min 9, choosing max 5 moves min to 5. If min was
                // "Any", it becomes 1, so choosing max 5 alone gives the window 1 to 5.
                if (maxCombo.SelectedIndex < minCombo.SelectedIndex)
                {
                    minCombo.SelectedIndex = maxCombo.SelectedIndex;
                }
                if (minCombo.SelectedIndex == 0)
                {
                    minCombo.SelectedIndex = 1;
                }
            }
        }

        //////////////////////////////////////////////////////////
        private void MinSelectionChanged(ComboBox minCombo, ComboBox maxCombo)
        {
            if (minCombo == null || maxCombo == null) return;

            // Mirror of MaxSelectionChanged. Clearing min clears max, and each adjustment
            // re-enters the partner handler, which finds the pair consistent and changes nothing.
            if (minCombo.SelectedIndex == 0)
            {
                if (maxCombo.SelectedIndex != 0)
                {
                    maxCombo.SelectedIndex = 0;
                }
            }
            else
            {
                if (maxCombo.SelectedIndex == 0)
                {
                    // Index 13 is taken as the top of the list, so choosing min 4 while max is
                    // "Any" gives the window 4 to 13. The next check then raises max if it is
                    // below min.
                    maxCombo.SelectedIndex = 13;
                }
                if (minCombo.SelectedIndex > maxCombo.SelectedIndex)
                {
                    maxCombo.SelectedIndex = minCombo.SelectedIndex;
                }
            }
        }

        //////////////////////////////////////////////////////////
        private void Card1MinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each of the ten handlers below passes its slot's pair to the shared min/max logic.
            // The min boxes call MinSelectionChanged and the max boxes call MaxSelectionChanged.
            MinSelectionChanged(Card1MinComboBox, Card1MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card1MaxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MaxSelectionChanged(Card1MinComboBox, Card1MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card2MinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MinSelectionChanged(Card2MinComboBox, Card2MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card2MaxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MaxSelectionChanged(Card2MinComboBox, Card2MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card3MinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MinSelectionChanged(Card3MinComboBox, Card3MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card3MaxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MaxSelectionChanged(Card3MinComboBox, Card3MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card4MinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MinSelectionChanged(Card4MinComboBox, Card4MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card4MaxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MaxSelectionChanged(Card4MinComboBox, Card4MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card5MinComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MinSelectionChanged(Card5MinComboBox, Card5MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void Card5MaxComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MaxSelectionChanged(Card5MinComboBox, Card5MaxComboBox);
        }

        //////////////////////////////////////////////////////////
        private void BoardTextureDetail_Checked(object sender, RoutedEventArgs e)
        {
            // The panels may not exist yet during initialization. The visible panel follows
            // SimpleBoardTexture rather than the sender.
            if (SimpleSelection != null && DetailedSelection != null)
            {
                if (SimpleBoardTexture.IsChecked == true)
                {
                    SimpleSelection.Visibility = Visibility.Visible;
                    DetailedSelection.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Detailed mode requires the licensed feature. Without it, a warning is shown
                    // and the simple option is checked again, so the simple panel stays in place.
                    if (LicenseManager.IsFeatureLicensed(LicensedFeatures.DetailedBoardTexture))
                    {
                        SimpleSelection.Visibility = Visibility.Collapsed;
                        DetailedSelection.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        MessageBox.Show("This feature is only available with Hold'em Vision PRO",
                            "Hold'em Vision", MessageBoxButton.OK, MessageBoxImage.Warning);
                        SimpleBoardTexture.IsChecked = true;
                    }
                }
            }
        }

        //////////////////////////////////////////////////////////
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Every instance starts in simple mode when it loads, whatever the markup set.
            SimpleBoardTexture.IsChecked = true;

            if (!ShowDetailBoardTexture)
            {
                BoardTextureSelectionMode.Visibility = Visibility.Collapsed;
            }
        }

        //////////////////////////////////////////////////////////
        private void PopulateFlushCardsComboBoxes(Street street)
        {
            // Clear resets the selection, so the old indexes are saved and reapplied. An index
            // past the new end clamps to the last item: moving from river with "5" (index 5) to
            // flop selects index 3 ("3").
            int savedCardsFlushIndex = FlushCardsComboBox.SelectedIndex;
            int savedCardsDetailFlushIndex = FlushCardsDetailComboBox.SelectedIndex;

            FlushCardsComboBox.Items.Clear();
            FlushCardsDetailComboBox.Items.Clear();

            // Item position equals the flush count, with "Any" at 0. The flop offers 0 to 3, the
            // turn adds 4 and the river adds 5.
            FlushCardsComboBox.Items.Add(CreateComboBoxItem("Any"));
            FlushCardsComboBox.Items.Add(CreateComboBoxItem("1"));
            FlushCardsComboBox.Items.Add(CreateComboBoxItem("2"));
            FlushCardsComboBox.Items.Add(CreateComboBoxItem("3"));

            FlushCardsDetailComboBox.Items.Add(CreateComboBoxItem("Any"));
            FlushCardsDetailComboBox.Items.Add(CreateComboBoxItem("1"));
            FlushCardsDetailComboBox.Items.Add(CreateComboBoxItem("2"));
            FlushCardsDetailComboBox.Items.Add(CreateComboBoxItem("3"));

            if (street == Street.Turn || street == Street.River)
            {
                FlushCardsComboBox.Items.Add(CreateComboBoxItem("4"));
                FlushCardsDetailComboBox.Items.Add(CreateComboBoxItem("4"));
            }
            if (street == Street.River)
            {
                FlushCardsComboBox.Items.Add(CreateComboBoxItem("5"));
                FlushCardsDetailComboBox.Items.Add(CreateComboBoxItem("5"));
            }

            if (savedCardsFlushIndex < FlushCardsComboBox.Items.Count)
            {
                FlushCardsComboBox.SelectedIndex = savedCardsFlushIndex;
            }
            else
            {
                FlushCardsComboBox.SelectedIndex = FlushCardsComboBox.Items.Count - 1;
            }

            if (savedCardsDetailFlushIndex < FlushCardsDetailComboBox.Items.Count)
            {
                FlushCardsDetailComboBox.SelectedIndex = savedCardsDetailFlushIndex;
            }
            else
            {
                FlushCardsDetailComboBox.SelectedIndex = FlushCardsDetailComboBox.Items.Count - 1;
            }
        }

        //////////////////////////////////////////////////////////
        private ComboBoxItem CreateComboBoxItem(string content)
        {
            ComboBoxItem item = new ComboBoxItem();
            item.Content = content;
            return item;
        }

        //////////////////////////////////////////////////////////
    }
}
