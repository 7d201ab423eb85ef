/*
 * Builds a board-texture SQL WHERE fragment for the flop, turn or river from this control's combo
 * boxes. SetStreet shows the turn and river high-card rows only for the streets that have those
 * cards, and BoardTextureFilter likewise reads only the boxes that apply to the street it is
 * given. Chosen conditions are joined with "and" into a single string that is empty when nothing
 * is chosen.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for BoardTextureSelection2.xaml
    /// </summary>
    public partial class BoardTextureSelection2 : UserControl
    {
        public BoardTextureSelection2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any other Street value leaves both rows as they are.
        /// </summary>
        public void SetStreet(Street street)
        {
            switch (street)
            {
                default:
                    break;
                case Street.Flop:
                    {
                        TurnHighCard.Visibility = Visibility.Collapsed;
                        RiverHighCard.Visibility = Visibility.Collapsed;
                    }
                    break;
                case Street.Turn:
                    {
                        TurnHighCard.Visibility = Visibility.Visible;
                        RiverHighCard.Visibility = Visibility.Collapsed;
                    }
                    break;
                case Street.River:
                    {
                        TurnHighCard.Visibility = Visibility.Visible;
                        RiverHighCard.Visibility = Visibility.Visible;
                    }
                    break;
            }
        }

        /// <summary>
        /// A box at index 0 adds nothing. Example: on Turn, flop high card index 5 and flush index
        /// 2 give " pokerhands.flophighcardvalue = 6 and  pokerhands.turnflushcards = 2".
        /// </summary>
        public string BoardTextureFilter(Street street)
        {
            List<string> whereClauses = new List<string>();

            string whereSql = string.Empty;

            if (FlopHighCardComboBox.SelectedIndex > 0)
            {
                // The stored value is the index plus one, e.g. index 5 is written as 6.
                whereClauses.Add(" pokerhands.flophighcardvalue = " + (FlopHighCardComboBox.SelectedIndex + 1));
            }

            if (street == Street.Turn || street == Street.River)
            {
                if (TurnHighCardComboBox.SelectedIndex > 0)
                {
                    whereClauses.Add(" pokerhands.turnhighcardvalue = " + (TurnHighCardComboBox.SelectedIndex + 1));
                }
            }

            if (street == Street.River)
            {
                if (RiverHighCardComboBox.SelectedIndex > 0)
                {
                    whereClauses.Add(" pokerhands.riverhighcardvalue = " + (RiverHighCardComboBox.SelectedIndex + 1));
                }
            }

            // flush board stuff filtering
            switch (street)
            {
                // The flush box is shared; only the column it targets changes with the street, and
                // other street values add no flush condition.
                case Street.Flop:
                    if (FlushCardsComboBox.SelectedIndex > 0)
                    {
                        whereClauses.Add(" pokerhands.flopflushcards = " + FlushCardsComboBox.SelectedIndex);
                    }
                    break;
                case Street.Turn:
                    if (FlushCardsComboBox.SelectedIndex > 0)
                    {
                        whereClauses.Add(" pokerhands.turnflushcards = " + FlushCardsComboBox.SelectedIndex);
                    }
                    break;
                case Street.River:
                    if (FlushCardsComboBox.SelectedIndex > 0)
                    {
                        whereClauses.Add(" pokerhands.riverflushcards = " + FlushCardsComboBox.SelectedIndex);
                    }
                    break;
            }

            foreach (string whereClause in whereClauses)
            {
                // " and " goes only between clauses, never before the first one.
                if (whereSql.Length > 0)
                {
                    whereSql += " and ";
                }
                
                whereSql += whereClause;
            }

            return whereSql;
        }
    }
}
