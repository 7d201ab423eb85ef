using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DorviNia
{
    public partial class PlayerSelection : UserControl
    {
        public PlayerSelection()
        {
            InitializeComponent();

            // Both boxes take their suggestions from the same data access lookup.
            ExcludePlayersAutocompleter.SearchMethod = BelteLinDataAccess.Instance().SuggestPlayers;
            IncludePlayersAutocompleter.SearchMethod = BelteLinDataAccess.Instance().SuggestPlayers;
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's ExcludePlayers op.
        /// </summary>
        public TextBox ExcludePlayers
        {
            get { return ExcludePlayersTextBox; }
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's IncludePlayers op.
        /// </summary>
        public TextBox IncludePlayers
        {
            get { return IncludePlayersTextBox; }
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's MinVPIP op.
        /// </summary>
        public double MinVPIP
        {
            // The range getters fall back to the open bound when the text does not parse: 0 for
            // minimums and 100 for VPIP and PFR maximums. Parsing uses the current culture.
            get
            {
                double tmpMinVPIP = 0;
                if (double.TryParse(MinVPIPTextBox.Text, out tmpMinVPIP))
                    return tmpMinVPIP;
                return 0;
            }
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's MaxVPIP op.
        /// </summary>
        public double MaxVPIP
        {
            get
            {
                double tmpMaxVPIP = 0;
                if (double.TryParse(MaxVPIPTextBox.Text, out tmpMaxVPIP))
                    return tmpMaxVPIP;
                return 100;
            }
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's MinPFR op.
        /// </summary>
        public double MinPFR
        {
            get
            {
                double tmpMinPFR = 0;
                if (double.TryParse(MinPFRTextBox.Text, out tmpMinPFR))
                    return tmpMinPFR;
                return 0;
            }
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's MaxPFR op.
        /// </summary>
        public double MaxPFR
        {
            get
            {
                double tmpMaxPFR = 0;
                if (double.TryParse(MaxPFRTextBox.Text, out tmpMaxPFR))
                    return tmpMaxPFR;
                return 100;
            }

        }

        /// <summary>
        /// A read-only property for the PlayerSelection's MinAF op.
        /// </summary>
        public double MinAF
        {
            get
            {
                double tmpMinAF = 0;
                if (double.TryParse(MinAFTextBox.Text, out tmpMinAF))
                    return tmpMinAF;
                return 0;
            }
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's MaxAF op.
        /// </summary>
        public double MaxAF
        {
            get
            {
                double tmpMaxAF = 0;
                if (double.TryParse(MaxAFTextBox.Text, out tmpMaxAF))
                    return tmpMaxAF;
                return 0;
            }
        }
        /// <summary>
        /// A read-only property for the PlayerSelection's MinHands op.
        /// </summary>
        public int MinHands
        {
            // An empty or unparsable box gives 20, so a minimum sample size always applies.
            get
            {
                int tmpMinHands = 0;
                if (int.TryParse(MinHandsTextBox.Text, out tmpMinHands))
                    return tmpMinHands;
                return 20;
            }
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's PositionInHand op.
        /// </summary>
        public ComboBox PositionInHand
        {
            get { return PositionInHandComboBox; }
        }
        /// <summary>
        /// Hides the position in hand selection.
        /// </summary>
        public void HidePositionInHandSelection()
        {
            // All three elements are collapsed so the row takes no layout space.
            PositionInHandCanvas.Visibility = Visibility.Collapsed;
            PositionInHandComboBox.Visibility = Visibility.Collapsed;
            PositionInHandLabel.Visibility = Visibility.Collapsed;
        }

        #region Private Methods & Functions

        /// <summary>
        /// Blocks typed characters that fail the numeric check. Pasted text does not go through
        /// this event.
        /// </summary>
        private void PreviewTextInput_NumericFilter(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !Common.AreAllValidNumericChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        #endregion Private Methods & Functions
    }
}
