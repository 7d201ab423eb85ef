/*
 * Orders DataGridView rows by a numeric score cell so a grid can sort with a custom comparer. The
 * constructor fixes the direction. Compare parses each row's score as a double and places rows
 * whose score does not parse after all numeric ones, in either direction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElbeNex
{
    // IComparer 인터페이스 구현: 숫자 비교자
    class RowScoreComparer : System.Collections.IComparer
    {
        private int _sortOrder;

        /// <summary>
        /// A sortOrder of 1 sorts scores from high to low; any other value sorts them from low to
        /// high.
        /// </summary>
        public RowScoreComparer(int sortOrder)
        {
            this._sortOrder = 1;
            this._sortOrder = sortOrder;
        }

        /// <summary>
        /// Rows are compared by the "실내게임성적" cell. A null row throws, is caught, and the pair
        /// counts as equal. A null cell Value counts as a non-numeric score.
        /// </summary>
        public int Compare(object x, object y)

        {
            try
            {
                DataGridViewRow r1 = x as DataGridViewRow;
                DataGridViewRow r2 = y as DataGridViewRow;
                double dd;
                // When neither score parses, the rows tie; the next two checks put a lone
                // non-numeric score last, so a blank row against 7 returns 1 for the blank.
                if (double.TryParse(Convert.ToString(r1.Cells["실내게임성적"].Value), out dd) == false &&
                    double.TryParse(Convert.ToString(r2.Cells["실내게임성적"].Value), out dd) == false)
                {
                    return 0;
                }

                if (double.TryParse(Convert.ToString(r1.Cells["실내게임성적"].Value), out dd) == false)
                {
                    return 1;
                }

                if (double.TryParse(Convert.ToString(r2.Cells["실내게임성적"].Value), out dd) == false)
                {
                    return -1;
                }

                try
                {
                    // 비교 결과를 넘겨줌
                    if (_sortOrder == 1)
                    {
                        // Returning 1 when r1 is smaller places it later, so scores 3 and 5 come
                        // out as 5, 3.
                        return (double.Parse(r1.Cells["실내게임성적"].Value.ToString()) < double.Parse(r2.Cells["실내게임성적"].Value.ToString())) ? 1 : ((double.Parse(r1.Cells["실내게임성적"].Value.ToString()) == double.Parse(r2.Cells["실내게임성적"].Value.ToString())) ? 0 : -1);
                    }
                    else
                    {
                        return (double.Parse(r1.Cells["실내게임성적"].Value.ToString()) > double.Parse(r2.Cells["실내게임성적"].Value.ToString())) ? 1 : ((double.Parse(r1.Cells["실내게임성적"].Value.ToString()) == double.Parse(r2.Cells["실내게임성적"].Value.ToString())) ? 0 : -1);
                    }
                }
                catch (Exception ex)
                {

                }
            }
            catch (Exception ex)
            {
                ;
            }

            // Reached only after a caught exception, which leaves the pair equal.
            return (0);
        }
    }
}
