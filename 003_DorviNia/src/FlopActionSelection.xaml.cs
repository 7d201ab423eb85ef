/*
 * Builds a query filter fragment from the flop actions picked in a multi-select list box. Each
 * selected item's Tag is joined with " or ", and the result is wrapped in parentheses. The
 * selection handler keeps the "Any" item from being selected together with other items. A flag
 * stops the handler from running again while its own changes to the selection raise the event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace DorviNia
{
    /// <summary>
    /// FlopActionSelection
    /// </summary>
    public partial class FlopActionSelection
    {

        /// <summary>
        /// Set while the handler edits SelectedItems, so the SelectionChanged events those edits
        /// raise are ignored.
        /// </summary>
        private bool adjustingSelection = false;

        /// <summary>
        /// FlopActionSelection
        /// </summary>
        public FlopActionSelection()
        {
            InitializeComponent();
        }

        public ListBox FlopActions
        {
            get { return FlopActionListBox; }
        }

        public string FlopActionFilter()
        {
            try
            {
                string flopActions = string.Empty;

                if (FlopActionListBox.SelectedItems != null && FlopActionListBox.SelectedItems.Count > 0)
                {
                    foreach (ListBoxItem selectedItems in FlopActionListBox.SelectedItems)
                    {
                        // Items without a Tag add nothing to the filter.
                        if (selectedItems.Tag != null)
                        {
                            if (flopActions.Length > 0)
                            {
                                flopActions += " or ";
                            }
                            flopActions += selectedItems.Tag.ToString();
                        }
                    }
                }

                // With tags A and B selected this returns " (A or B) ", and with nothing usable
                // selected it returns an empty string.
                return flopActions.Length > 0 ? " (" + flopActions + ") " : flopActions;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private void FlopActionListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (adjustingSelection)
                return;
            adjustingSelection = true;
            foreach (ListBoxItem addedItem in e.AddedItems)
            {
                if (addedItem.Content.ToString() == "Any")
                {
                    // When "Any" is added, every other selection is cleared and only the item at
                    // index 0 is selected.
                    FlopActionListBox.SelectedItems.Clear();                    
                    FlopActionListBox.SelectedIndex = 0;
                }
                else
                {
                    foreach (ListBoxItem item in FlopActionListBox.SelectedItems)
                        if (item.Content.ToString() == "Any")
                        {
                            // The loop stops after one removal because the collection it is
                            // walking through has just changed.
                            FlopActionListBox.SelectedItems.Remove(item);
                            break;
                        }
                }
            }
            e.Handled = true;
            // Cleared so later user selections are handled again.
            adjustingSelection = false;
        }
    }
}
