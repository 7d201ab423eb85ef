/*
 * Two comparers order ItemClass objects for Array.Sort by the text of one cell, whose column index
 * is fixed at construction. SortAscending passes the first item's text first to the
 * culture-sensitive string.Compare. SortDescending swaps the operands, so the same comparison
 * gives the reverse order. Both cast their arguments to ItemClass, so any other object type throws
 * InvalidCastException.
 */
using System.Collections;
using System.ComponentModel;
using Alnonix.Controls;

namespace Alnonix.SftTreeNET
{
    [Description("Default implementation of an IComparer class used with the ItemCollectionClass.Sort method to sort items in an ascending fashion, based on the cell text in a specified column.")]
    public sealed class SortAscending : IComparer
    {
        /// <summary>
        /// Column read from each item's Cells. It is not checked here, so a bad index fails only
        /// when Compare runs.
        /// </summary>
        private int m_ColumnIndex;

        [Description("Initializes a new instance of the SortAscending class.")]
        public SortAscending(int ColumnIndex)
        {
            m_ColumnIndex = ColumnIndex;
        }

        [Description("Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.")]
        public int Compare(object x, object y)
        {
            ItemClass Item1, Item2;
            Item1 = ((ItemClass)x);
            Item2 = ((ItemClass)y);
            return string.Compare(Item1.Cells[m_ColumnIndex].Text, Item2.Cells[m_ColumnIndex].Text);
        }
    }

    [Description("Default implementation of an IComparer class used with the ItemCollectionClass.Sort method to sort items in an descending fashion, based on the cell text in a specified column.")]
    public sealed class SortDescending : IComparer
    {
        private int m_ColumnIndex;

        [Description("Initializes a new instance of the SortDescending class.")]
        public SortDescending(int ColumnIndex)
        {
            m_ColumnIndex = ColumnIndex;
        }

        [Description("Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.")]
        public int Compare(object x, object y)
        {
            ItemClass Item1, Item2;
            Item1 = ((ItemClass)x);
            Item2 = ((ItemClass)y);
            // The swapped operands invert the sign: for texts "a" and "b" the result is positive,
            // so "b" is placed before "a".
            return string.Compare(Item2.Cells[m_ColumnIndex].Text, Item1.Cells[m_ColumnIndex].Text);
        }
    }
}
