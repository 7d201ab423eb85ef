/*
 * Keeps a hand-strength filter and a made-hand-value filter mutually exclusive, and exposes both
 * combo boxes and an exclude-unknown check box to callers. Index 0 of each combo box acts as the
 * neutral choice, so picking a non-zero entry in one resets the other to index 0.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for HandSelection.xaml
    /// </summary>
    public partial class HandSelection
    {
        public HandSelection()
        {
            InitializeComponent();
        }

        public ComboBox HandStrength
        {
            get
            {
                return this.HandStrengthComboBox;
            }
        }

        public ComboBox MadeHandValue
        {
            get
            {
                return this.MadeHandValueComboBox;
            }
        }

        public CheckBox ExcludeUnknown
        {
            get
            {
                return this.ExcludeUnknownCheckBox;
            }
        }

        private void MinPotSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Marking the event handled when Common.AreAllValidIntegerChars rejects the typed text
            // stops that text from reaching the input box.
            e.Handled = !Common.AreAllValidIntegerChars(e.Text);
            base.OnPreviewTextInput(e);
        }

        private void HandStrengthComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Resetting the other box to 0 raises its own SelectionChanged, but that handler then
            // sees its own index 0 and does nothing, so the two handlers do not loop.
            if (this.HandStrengthComboBox.SelectedIndex > 0 && this.MadeHandValueComboBox.SelectedIndex > 0)
            {
                this.MadeHandValueComboBox.SelectedIndex = 0;
            }
        }

        private void MadeHandValueComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.MadeHandValueComboBox.SelectedIndex > 0 && this.HandStrengthComboBox.SelectedIndex > 0)
            {
                this.HandStrengthComboBox.SelectedIndex = 0;
            }
        }
    }
}
