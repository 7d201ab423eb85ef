/*
 * A WPF control around a list box of turn actions that turns the current selection into a filter
 * string and keeps the "Any" entry from being selected together with other entries. The selection
 * handler edits the selection itself, so it guards against being re-entered by the events its own
 * edits raise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace DorviNia
{
    public partial class TurnActionSelection : UserControl
    {
        /// <summary>
        /// Set while the handler changes the selection, so the nested SelectionChanged events
        /// return at once.
        /// </summary>
        private bool adjustingSelection = false;

        public TurnActionSelection()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        public ListBox TurnActions
        {
            get
            {
                return this.TurnActionListBox;
            }
        }

        /// <summary>
        /// Joins the Tag text of selected items with " or " and wraps it, so tags A and B give " (A
        /// or B) ". Untagged items are skipped, and no tagged selection or any exception gives an
        /// empty string.
        /// </summary>
        public string TurnActionFilter()
        {
            string strFilter = String.Empty;
            try
            {
                strFilter = String.Empty;
                if (TurnActionListBox.SelectedItems != null &&
                    TurnActionListBox.SelectedItems.Count > 0)
                {
                    foreach (ListBoxItem li in TurnActionListBox.SelectedItems)
                    {
                        if (li.Tag != null)
                        {
                            if (strFilter.Length > 0)
                            {
                                strFilter += " or ";
                            }
                            strFilter += li.Tag.ToString();
                        }
                    }
                }

                if (strFilter.Length > 0)
                {
                    strFilter = " (" + strFilter + ") ";
                }
            }
            catch (Exception)
            {
                strFilter = String.Empty;
            }
            return strFilter;
        }

        private void TurnActionListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.adjustingSelection) return;
            adjustingSelection = true;

            // did they add an item?
            foreach (ListBoxItem li in e.AddedItems)
            {
                // Choosing "Any" clears every other selection and then selects index 0.
                if (li.Content.ToString() == "Any")
                {
                    // remove all others
                    this.TurnActionListBox.SelectedItems.Clear();
                    this.TurnActionListBox.SelectedIndex = 0;
                }
                else
                {
                    // remove any
                    foreach (ListBoxItem li2 in TurnActionListBox.SelectedItems)
                    {
                        if (li2.Content.ToString() == "Any")
                        {
                            // Breaking straight after the removal stops the loop from going on
                            // over the collection it just changed.
                            TurnActionListBox.SelectedItems.Remove(li2);
                            break;
                        }
                    }
                }
            }

            e.Handled = true;

            adjustingSelection = false;
        }

    }
}
