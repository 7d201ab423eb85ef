/*
 * Exposes the game filter controls (stakes, poker site, player count and date range) to callers.
 * PlayerCountFilter turns the chosen player-count item into its Tag string. On load, the date
 * pickers default to a range covering about the last month. Callers read the controls directly and
 * can hide the site picker.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Npgsql;

namespace DorviNia
{
    /// <summary>
    /// GameSelection
    /// </summary>
    public partial class GameSelection
    {

        /// <summary>
        /// GameSelection
        /// </summary>
        public GameSelection()
        {
            InitializeComponent();
        }

        public System.Windows.Controls.ComboBox GameStakes
        {
            get { return GameStakesComboBox; }
        }

        public System.Windows.Controls.ComboBox PokerSites
        {
            get { return PokerSitesComboBox; }
        }

        public string PlayerCountFilter
        {
            get
            {
                // Index 0 counts as no player filter and gives an empty string; any other choice
                // returns that item's Tag.
                if (PlayersComboBox.SelectedIndex > 0)
                {
                    return ((System.Windows.Controls.ComboBoxItem)PlayersComboBox.SelectedItem).Tag.ToString();
                }
                return string.Empty;
            }
        }

        public System.Windows.Controls.ComboBox PlayerCount
        {
            get { return PlayersComboBox; }
        }
        public DatePicker StartDate
        {
            get { return StartDatePicker; }
        }

        public DatePicker EndDate
        {
            get { return EndDatePicker; }
        }

        public void HidePokerSiteSelection()
        {
            // Only the label and combo box are hidden; PokerSites still returns the combo box.
            this.PokerSiteLabel.Visibility = Visibility.Collapsed;
            this.PokerSitesComboBox.Visibility = Visibility.Collapsed;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The start picker only shows the month one month back and leaves its date unselected,
            // while the end picker selects and shows the current date.
            this.StartDate.DisplayDate = DateTime.Today.AddMonths(-1);
            this.EndDate.SelectedDate = DateTime.Now;
            this.EndDate.DisplayDate = DateTime.Now;
        }

    }
}
