/*
 * Turns the showdown combo box choice into a filter expression: the first entry or no selection
 * gives an empty string, and any later entry gives its item's Tag text.
 */
using System.Windows.Controls;

namespace DorviNia
{
    public partial class PlayersSawShowdown : UserControl
    {
        public PlayersSawShowdown()
        {
            InitializeComponent();
        }

        public string GetFilterExpression()
        {
            if (ShowdownPlayersComboBox.SelectedIndex > 0)
            {
                return ((ComboBoxItem)ShowdownPlayersComboBox.SelectedItem).Tag.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
