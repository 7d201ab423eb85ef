/*
 * Shows a single playing card as a clickable tile whose rank, suit symbol and colors come from a
 * card number. CardText or Card decode the card into rank and suit via HoldemHand.Hand, and
 * Refresh redraws the text, visibility and brushes from the private fields. A left-button release
 * toggles selection when enabled and raises bubbling CardSelected or CardDeSelected routed events,
 * so a parent element can handle clicks from many cards with one handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for CardButton.xaml
    /// </summary>
    public partial class CardButton : UserControl
    {
        /// <summary>
        /// _isActive controls whether the card tile is visible, _isSelected its highlight, and
        /// _isSelectionEnabled whether clicks toggle it.
        /// </summary>
        private string _cardText = string.Empty;
        private bool _isActive = true;
        private bool _isSelected = false;
        private bool _isSelectionEnabled = true;

        /// <summary>
        /// Bubble routing lets an ancestor container subscribe once for all CardButtons inside it.
        /// </summary>
        public static readonly RoutedEvent CardSelectedEvent =
            EventManager.RegisterRoutedEvent("CardSelected", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(CardButton));

        public static readonly RoutedEvent CardDeSelectedEvent =
            EventManager.RegisterRoutedEvent("CardDeSelected", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(CardButton));

        public event RoutedEventHandler CardSelected
        {
            add { AddHandler(CardSelectedEvent, value); }
            remove { RemoveHandler(CardSelectedEvent, value); }
        }

        public event RoutedEventHandler CardDeSelected
        {
            add { AddHandler(CardDeSelectedEvent, value); }
            remove { RemoveHandler(CardDeSelectedEvent, value); }
        }

        public CardButton()
        {
            InitializeComponent();

            MouseLeftButtonUp += CardButton_MouseLeftButtonUp;
        }

        /// <summary>
        /// Toggles selection and redraws before raising the matching event, so handlers already see
        /// the new IsSelected value and colors.
        /// </summary>
        private void CardButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isSelectionEnabled == false)
                return;

            if (_isSelected == false)
            {
                _isSelected = true;
                Refresh();
                RaiseEvent(new RoutedEventArgs(CardSelectedEvent, this));
            }
            else
            {
                _isSelected = false;
                Refresh();
                RaiseEvent(new RoutedEventArgs(CardDeSelectedEvent, this));
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                UpdateActive();
            }
        }

        /// <summary>
        /// Setting IsSelected from code redraws but raises neither routed event; only a click does.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                Refresh();
            }
        }

        public bool IsSelectionEnabled
        {
            get { return _isSelectionEnabled; }
            set { _isSelectionEnabled = value; }
        }

        /// <summary>
        /// The string is parsed by HoldemHand.Hand.ParseCard and the resulting number's rank and
        /// suit drive the display.
        /// </summary>
        public string CardText
        {
            get { return _cardText; }
            set
            {
                _cardText = value;

                _card = HoldemHand.Hand.ParseCard(value);
                _rank = HoldemHand.Hand.CardRank(_card);
                _suit = HoldemHand.Hand.CardSuit(_card);

                Refresh();
            }
        }

        /// <summary>
        /// Write-only: the raw card number is stored and split into rank and suit; there is no
        /// getter.
        /// </summary>
        public int Card
        {
            set
            {
                _card = value;

                _rank = HoldemHand.Hand.CardRank(_card);
                _suit = HoldemHand.Hand.CardSuit(_card);

                Refresh();
            }
        }

        /// <summary>
        /// -1 means no card set yet: no rank or suit case matches, so the text stays unchanged and
        /// both suit brushes fall back to black.
        /// </summary>
        private int _card = -1;
        private int _rank = -1;
        private int _suit = -1;

        /// <summary>
        /// Rank 0 to 12 maps to "2" through "A" and suit 0 to 3 to clubs, diamonds, hearts, spades;
        /// other values leave the previous text in place.
        /// </summary>
        private void UpdateCardText(int rank, int suit)
        {
            // All text updates are skipped while either named text element is still null.
            if (CardRank != null && CardSuit != null)
            {
                switch (rank)
                {
                    case 0:
                        CardRank.Text = "2";
                        break;
                    case 1:
                        CardRank.Text = "3";
                        break;
                    case 2:
                        CardRank.Text = "4";
                        break;
                    case 3:
                        CardRank.Text = "5";
                        break;
                    case 4:
                        CardRank.Text = "6";
                        break;
                    case 5:
                        CardRank.Text = "7";
                        break;
                    case 6:
                        CardRank.Text = "8";
                        break;
                    case 7:
                        CardRank.Text = "9";
                        break;
                    case 8:
                        CardRank.Text = "T";
                        break;
                    case 9:
                        CardRank.Text = "J";
                        break;
                    case 10:
                        CardRank.Text = "Q";
                        break;
                    case 11:
                        CardRank.Text = "K";
                        break;
                    case 12:
                        CardRank.Text = "A";
                        break;
                }

                switch (suit)
                {
                    case 0:
                        CardSuit.Text = "♣";
                        break;
                    case 1:
                        CardSuit.Text = "♦";
                        break;
                    case 2:
                        CardSuit.Text = "♥";
                        break;
                    case 3:
                        CardSuit.Text = "♠";
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed, so an inactive card keeps its space in the layout.
        /// </summary>
        private void UpdateActive()
        {
            if (_isActive)
            {
                CardBorder.Visibility = Visibility.Visible;
            }
            else
            {
                CardBorder.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// A selected card uses the selection brushes with black text; otherwise the suit brushes
        /// with white text.
        /// </summary>
        private void UpdateSelected()
        {
            if (_isSelected)
            {
                CardBorder.Background = (Brush)Resources["SelectedBackground"];
                CardBorder.BorderBrush = (Brush)Resources["SelectedBorder"];
                CardRank.Foreground = Brushes.Black;
                CardSuit.Foreground = Brushes.Black;
            }
            else
            {
                CardBorder.Background = BackgroundForSuit();
                CardBorder.BorderBrush = BorderForSuit();
                CardRank.Foreground = Brushes.White;
                CardSuit.Foreground = Brushes.White;
            }
        }

        /// <summary>
        /// Brushes are looked up by key in this control's Resources; an unknown suit gets black.
        /// </summary>
        private Brush BackgroundForSuit()
        {
            switch (_suit)
            {
                case 0:
                    return (Brush)Resources["ClubBackground"];
                case 1:
                    return (Brush)Resources["DiamondBackground"];
                case 2:
                    return (Brush)Resources["HeartBackground"];
                case 3:
                    return (Brush)Resources["SpadeBackground"];
            }

            return Brushes.Black;
        }

        private Brush BorderForSuit()
        {
            switch (_suit)
            {
                case 0:
                    return (Brush)Resources["ClubBorder"];
                case 1:
                    return (Brush)Resources["DiamondBorder"];
                case 2:
                    return (Brush)Resources["HeartBorder"];
                case 3:
                    return (Brush)Resources["SpadeBorder"];
            }

            return Brushes.Black;
        }

        /// <summary>
        /// Redraws once the control is loaded so values set earlier are shown.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Text first, then visibility, then colors; all three read only the private fields.
        /// </summary>
        private void Refresh()
        {
            UpdateCardText(_rank, _suit);
            UpdateActive();
            UpdateSelected();
        }
    }
}
