/*
 * Modal 52-card picker that returns between a minimum and a maximum number of cards. Each button
 * is named Card{rank}_{suit}, and every lookup maps a card value to its button through
 * HoldemHand.Hand.CardRank and CardSuit. SelectCards stores the bounds, greys out dead cards,
 * marks the preselected ones and then shows the dialog. The select and deselect handlers keep
 * selectedCards in step with the buttons and enable OK only while the count is within the bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DorviNia;

namespace DorviNia.Windows
{
    public partial class CardSelector : Window
    {
        private int _maxCards;
        private int _minCards;
        /// <summary>
        /// Card values currently chosen, shared by the handlers and returned by SelectCards when OK
        /// is pressed.
        /// </summary>
        private List<int> selectedCards = new List<int>();

        public CardSelector()
        {
            InitializeComponent();
            this.Resources.Source = new System.Uri("pack://application:,,,/HoldemVision;component/resources/ExpressionDark.xaml");
            // Wires all 52 buttons, with 13 ranks and 4 suits; a missing Card{i}_{j} node makes
            // the handler subscription throw.
            for (int i = 0; i < 13; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    CardButton btn = (CardButton)LogicalTreeHelper.FindLogicalNode(this, "Card" + i + "_" + j);
                    btn.CardSelected += new RoutedEventHandler(Card_Selected);
                    btn.CardDeSelected += new RoutedEventHandler(Card_DeSelected);
                }
            }
        }

        public List<int> SelectCards(int minCards, int maxCards, List<int> deadCards, List<int> preSelectedCards)
        {
            _maxCards = maxCards;
            _minCards = minCards;
            DisableDeadCards(deadCards);
            SelectPreSelectedCards(preSelectedCards);
            // ShowDialog blocks until OK or Cancel sets DialogResult.
            bool? result = this.ShowDialog();
            if (result.GetValueOrDefault() && result.HasValue)
            {
                return selectedCards;
            }
            else {
                // When the dialog is not confirmed, the preselection is kept only if its size is
                // within the bounds. With min 2 and max 2, a one-card preselection returns null.
                if (preSelectedCards != null && preSelectedCards.Count>=minCards && preSelectedCards.Count<=maxCards) {
                    return preSelectedCards;
                } else {
                    return null;
                }
            }
        }

        private void DisableDeadCards(List<int> deadCards)
        {
            if (deadCards == null) return;
            foreach (int card in deadCards)
            {
                int rank = HoldemHand.Hand.CardRank(card);
                int suit = HoldemHand.Hand.CardSuit(card);

                CardButton btn = this.FindName(String.Format("Card{0}_{1}", rank.ToString(), suit.ToString())) as CardButton;
                // Cards with no matching button are skipped silently.
                if (btn != null)
                {
                    btn.IsActive = false;
                }
            }
        }

        private void SelectPreSelectedCards(List<int> preSelectedCards)
        {
            if (preSelectedCards == null) return;
            foreach (int card in preSelectedCards)
            {
                int rank = HoldemHand.Hand.CardRank(card);
                int suit = HoldemHand.Hand.CardSuit(card);

                CardButton btn = this.FindName(String.Format("Card{0}_{1}", rank.ToString(), suit.ToString())) as CardButton;
                if (btn != null)
                {
                    btn.IsSelected = true;
                    // Preselected cards enter selectedCards directly, without the max check that
                    // Card_Selected applies.
                    selectedCards.Add(card);
                }
            }
        }

        private void Card_Selected(object sender, System.Windows.RoutedEventArgs e)
        {
            CardButton btn = sender as CardButton;
            int card = HoldemHand.Hand.ParseCard(btn.CardText);
            // At the limit, the click is undone instead of being added. With max 2 and two cards
            // already chosen, a third click leaves its button unselected.
            if (selectedCards.Count < _maxCards)
            {
                selectedCards.Add(card);
                // OK is only ever enabled here; disabling is left to deselect and clear.
                if (selectedCards.Count >= _minCards)
                {
                    OKButton.IsEnabled = true;
                }
            }
            else
            {
                btn.IsSelected = false;
            }
        }

        private void Card_DeSelected(object sender, System.Windows.RoutedEventArgs e)
        {
            CardButton btn = sender as CardButton;
            int card = HoldemHand.Hand.ParseCard(btn.CardText);
            selectedCards.Remove(card);
            // Re-checks both bounds after the removal. With min 2, dropping from 2 cards to 1
            // disables OK.
            if (selectedCards.Count >= _minCards && selectedCards.Count <= _maxCards)
            {
                OKButton.IsEnabled = true;
            }
            else
            {
                OKButton.IsEnabled = false;
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog and returns this value from ShowDialog in
            // SelectCards.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            foreach (int card in selectedCards)
            {
                int rank = HoldemHand.Hand.CardRank(card);
                int suit = HoldemHand.Hand.CardSuit(card);

                CardButton btn = this.FindName(String.Format("Card{0}_{1}", rank, suit)) as CardButton;
                if (btn != null)
                {
                    btn.IsSelected = false;
                }
            }
            selectedCards.Clear();
            // After clearing the count is 0, so OK stays enabled only when the minimum is 0.
            if (selectedCards.Count >= _minCards && selectedCards.Count <= _maxCards)
            {
                OKButton.IsEnabled = true;
            }
            else
            {
                OKButton.IsEnabled = false;
            }
        }
    }
}
