/*
 * Combines two combo-box selections into one filter clause: the Tag of the selected flop-type item
 * and the Tag of the selected position item. The two are joined with " and " only when both are
 * non-empty. IsExpanded passes straight through to the LayoutRoot expander.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DorviNia
{
    public partial class PreflopActionSelection2 : UserControl
    {
        /// <summary>
        /// PreflopActionSelection2 constructor using default parameters 
        /// </summary>
        public PreflopActionSelection2()
        {
            InitializeComponent();
        }

        public string PreflopActionFilter()
        {
            try
            {
                // A failure here, such as no selected item or a missing Tag, falls to the catch
                // and yields an empty filter.
                string sSawFlopFilter = ((ComboBoxItem)SawFlopAsTypeComboBox.SelectedItem).Tag.ToString();
                string sPositionFilter = ((ComboBoxItem)PositionComboBox.SelectedItem).Tag.ToString();

                if (sSawFlopFilter.Length > 0)
                {
                    // For example, tags "A" and "B" give "A and B", while "A" with an empty
                    // position tag gives just "A".
                    return sSawFlopFilter + ((sPositionFilter.Length > 0) ? " and " + sPositionFilter : string.Empty);
                }
                else
                {
                    // With no flop-type clause, the position clause stands alone. If both are
                    // empty, the result is empty.
                    return (sPositionFilter.Length > 0) ? sPositionFilter : string.Empty;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get or set whether the expander should be expanded or not
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return LayoutRoot.IsExpanded;
            }
            set
            {
                LayoutRoot.IsExpanded = value;
            }
        }
    }
}
