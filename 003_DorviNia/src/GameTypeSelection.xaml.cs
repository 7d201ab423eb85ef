/*
 * Lets the user pick one of two game types in a combo box, tints the root background to match the
 * choice and reports each change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DorviNia
{
	/// <summary>
	/// Interaction logic for GameTypeSelection.xaml
	/// </summary>
	public partial class GameTypeSelection : UserControl
	{
		/// <summary>
		/// Raised after each selection change, once the background has been updated.
		/// </summary>
		public RoutedEventHandler GameTypeChanged;
		
		public GameTypeSelection()
		{
			this.InitializeComponent();
			// Insert code required on object creation below this point.
			LayoutRoot.Background = Brushes.DarkGreen;
		}

		/// <summary>
		/// Index 0 maps to Holdem. Any other index, including -1 when nothing is selected, maps to
		/// HoldemTournament.
		/// </summary>
		public GameType SelectedGameType
		{
			get 
			{
				if (GameTypeComboBox.SelectedIndex == 0) return GameType.Holdem;
				else return GameType.HoldemTournament;
			}
		}

		private void GameTypeComboBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
		{
			if (GameTypeComboBox.SelectedIndex == 0) LayoutRoot.Background = Brushes.DarkGreen;
			else LayoutRoot.Background = Brushes.DarkGoldenrod;

			if (GameTypeChanged != null) GameTypeChanged(this, new RoutedEventArgs());
		}
	}
}
