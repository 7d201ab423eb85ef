/*
 * Orders DataGridView rows in two tiers. Rows whose cell at index 2 parses as a double come before
 * rows whose cell does not, and rows where both cells parse are ranked by the double in cell 31.
 * The constructor's argument sets the direction of that second tier. Any cast, null or parse
 * failure falls back to CompareNumeric, which only separates numeric cells from non-numeric ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace GridSorting
{
    //Comparador de números
    class NumericRowComparer : IComparer //Comparer
    {
        /// <summary>
        /// A value of 1 sorts cell 31 descending; any other value sorts it ascending.
        /// </summary>
        private int sortOrder = 1;
        public NumericRowComparer(int orden) { sortOrder = orden; }

        public int Compare(object row1, object row2)
        {
            DataGridViewRow DataGridViewRow1;
            DataGridViewRow DataGridViewRow2;

            try
            {
                // Se convierten los argumentos de entrada en dataGridViewRows.
                DataGridViewRow1 = (DataGridViewRow)row1;
                DataGridViewRow2 = (DataGridViewRow)row2;

                double número1;
                bool ret = double.TryParse(DataGridViewRow1.Cells[2].Value.ToString(), out número1);
                // Returns 0 when neither cell 2 parses, 1 to place row1 after when only its cell
                // fails, and -1 when only row2's cell fails.
                if (!ret && !double.TryParse(DataGridViewRow2.Cells[2].Value.ToString(), out número1))
                {
                    return 0;
                }
                else if (!double.TryParse(DataGridViewRow1.Cells[2].Value.ToString(), out número1))
                {
                    return 1;
                }
                else if (!double.TryParse(DataGridViewRow2.Cells[2].Value.ToString(), out número1))
                {
                    return -1;
                }
                else
                {
                    try
                    {
                        int Result;
                        // For sortOrder 1 and cell 31 values 5 and 8, row1 < row2 gives 1, so the
                        // row with 8 is placed first.
                        if (this.sortOrder == 1)
                            Result = (Double.Parse(DataGridViewRow1.Cells[31].Value.ToString()) <
                                          Double.Parse(DataGridViewRow2.Cells[31].Value.ToString()) ? 1 :
                                                     (Double.Parse(DataGridViewRow1.Cells[31].Value.ToString()) == Double.Parse(DataGridViewRow2.Cells[31].Value.ToString())) ? 0 : -1);
                        else
                            Result = (Double.Parse(DataGridViewRow1.Cells[31].Value.ToString()) >
                                         Double.Parse(DataGridViewRow2.Cells[31].Value.ToString()) ? 1 :
                                                    (Double.Parse(DataGridViewRow1.Cells[31].Value.ToString()) == Double.Parse(DataGridViewRow2.Cells[31].Value.ToString())) ? 0 : -1);
                        // Return the result of the comparison.
                        return Result;
                    }
                    catch (Exception e) { return CompareNumeric(row1, row2, 31); }
                }
            }
            catch (Exception e) { return CompareNumeric(row1, row2, 2); }
            // Cast or parse failures, and null cell values, are ordered in the catch blocks above:
            // rows whose cell parses come first.
            return 0;
        }

        private static bool IsNumeric(object row, int column)
        {
            DataGridViewRow r = row as DataGridViewRow;
            double n;
            // False for anything that is not a row, a column beyond the row's cells, a null value,
            // or text that does not parse.
            return r != null && column < r.Cells.Count && r.Cells[column].Value != null && double.TryParse(r.Cells[column].Value.ToString(), out n);
        }

        private static int CompareNumeric(object row1, object row2, int column)
        {
            bool a = IsNumeric(row1, column), b = IsNumeric(row2, column);
            // Numeric rows sort first whatever sortOrder is; two numeric rows, or two non-numeric
            // rows, compare equal here.
            return a == b ? 0 : (a ? -1 : 1);
        }
    }
}
