/*
 * Builds a preflop filter clause from the selected combo-box item: the item's Content is the
 * visible label and its Tag holds the clause. For the "All-in Preflop" item, an extra condition
 * requires the preflop bet, call and post amounts to total at least the entered effective stack
 * times the big blind. The stack input panel is shown only while that item is selected.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DorviNia
{
    public partial class PreflopActionSelection : UserControl
    {
        /// <summary>
        /// PreflopActionSelection constructor using default parameters 
        /// </summary>
        public PreflopActionSelection()
        {
            InitializeComponent();
        }

        
        public string PreflopActionFilter()
        {
            try
            {
                if (((ComboBoxItem)SawFlopAsTypeComboBox.SelectedItem).Content.ToString() == "All-in Preflop")
                {
                    // Convert.ToInt32 throws on empty or non-integer text, and the catch then
                    // returns the plain Tag clause without the stack condition. For example, a
                    // stack of 20 appends ">= 20*gametypes.bigblind".
                    int iEffStackSize = Convert.ToInt32(MinEffStackSize.Text.ToString());
                    return ((ComboBoxItem)SawFlopAsTypeComboBox.SelectedItem).Tag.ToString() + " and PM.betamountpreflop + PM.callamountpreflop + PM.postamountpreflop >= " + iEffStackSize.ToString() + "*gametypes.bigblind";
                }
                else
                {
                    return ((ComboBoxItem)SawFlopAsTypeComboBox.SelectedItem).Tag.ToString();
                }
            }
            catch (Exception)
            {
                return ((ComboBoxItem)SawFlopAsTypeComboBox.SelectedItem).Tag.ToString();
            }
        }

        public string PreflopActionString()
        {
            return ((ComboBoxItem)SawFlopAsTypeComboBox.SelectedItem).Content.ToString();
        }

        private void SawFlopAsTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ComboBoxItem)(((ComboBox)sender).SelectedItem)).Content.ToString() == "All-in Preflop")
            {
                MinEffStackPanel.Visibility = Visibility.Visible;
            }
            else if (MinEffStackPanel != null)
            {
                // Hidden still reserves the panel's layout space, unlike Collapsed.
                MinEffStackPanel.Visibility = Visibility.Hidden;
            }
        }

    }
}
