/*
 * Compares two DataGridView rows by numeric cell values for a grid sort. A row whose cell is not a
 * number sorts after a numeric one whatever the direction, and two non-numeric rows tie. sortOrder
 * picks the direction for two numeric rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ZedGraph;

namespace GridSorting
{
    //class for sorting datagrid 
    class NumericRowComparer : IComparer
    {
        /// <summary>
        /// With sortOrder 1, a smaller x returns 1, so larger values come first: 3 against 5
        /// returns 1 and 5 goes ahead. Any other value reverses this.
        /// </summary>
        int sortOrder = 1;
        public NumericRowComparer(int m)
        {
            sortOrder = m;
        }
        public int Compare(Object x, Object y)
        {
            DataGridViewRow vDGVR1, vDGVR2;
            double tmp;
            try
            {
                vDGVR1 = x as DataGridViewRow;
                vDGVR2 = y as DataGridViewRow;

                // tmp only serves as the out target; && parses the second row only when the first
                // has already failed.
                if (!double.TryParse(Convert.ToString(vDGVR1.Cells[Localization.StringTable.Get(545296)].Value), out tmp) && !double.TryParse(Convert.ToString(vDGVR2.Cells[Localization.StringTable.Get(545312)].Value), out tmp))
                {
                    return 0;
                }
                else if (!double.TryParse(Convert.ToString(vDGVR1.Cells[Localization.StringTable.Get(545328)].Value), out tmp))
                {
                    // Only x is non-numeric here, so returning 1 puts it after y in both
                    // directions.
                    return 1;
                }
                else if (!double.TryParse(Convert.ToString(vDGVR2.Cells[Localization.StringTable.Get(545344)].Value), out tmp))
                {
                    // Only y is non-numeric here, so returning -1 keeps x ahead of it.
                    return -1;
                }

                else
                {
                    try
                    {
                        // The values are parsed again with double.Parse; if that throws, the inner
                        // catch takes over and the method ends at the final return 0.
                        return sortOrder == 1 ?
                        double.Parse(vDGVR1.Cells[Localization.StringTable.Get(545360)].Value.ToString()) <
                        double.Parse(vDGVR2.Cells[Localization.StringTable.Get(545376)].Value.ToString()) ?
                        1 : double.Parse(vDGVR1.Cells[Localization.StringTable.Get(545392)].Value.ToString()) ==
                        double.Parse(vDGVR2.Cells[Localization.StringTable.Get(545408)].Value.ToString()) ? 0 : -1
                        :
                        double.Parse(vDGVR1.Cells[Localization.StringTable.Get(545424)].Value.ToString()) >
                        double.Parse(vDGVR2.Cells[Localization.StringTable.Get(545440)].Value.ToString()) ?
                        1 : double.Parse(vDGVR1.Cells[Localization.StringTable.Get(545456)].Value.ToString()) ==
                        double.Parse(vDGVR2.Cells[Localization.StringTable.Get(545472)].Value.ToString()) ? 0 : -1
                        ;
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex) { }
            // Any exception lands here, including a null from the "as" casts or a missing
            // cell, so the pair compares equal and the sort is not interrupted.
            return 0;
        }
    }
}
