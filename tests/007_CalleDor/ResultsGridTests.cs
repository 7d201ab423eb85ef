extern alias Limit;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Limit::GridSorting;

namespace Tests.CalleDorLimit
{
    [Collection("CalleDor Limit windows")]
    public class ResultsGridTests
    {
        static DataGridView Grid(int columns, params object[][] rows)
        {
            var g = new DataGridView { AllowUserToAddRows = false };
            for (int i = 0; i < columns; i++) g.Columns.Add("c" + i, "c" + i);
            foreach (var r in rows) g.Rows.Add(r);
            return g;
        }

        static object[] Row(string col2, string col31)
        {
            var r = new object[32];
            r[0] = col2 + "/" + col31; r[2] = col2; r[31] = col31;
            return r;
        }

        [Fact]
        public void Numeric_comparer_orders_by_column_31_and_puts_unparsed_column_2_last()
        {
            var g = Grid(32, Row("1", "3"), Row("x", "9"), Row("2", "7"), Row("3", "5"));
            var rows = g.Rows.Cast<DataGridViewRow>().ToArray();

            System.Array.Sort(rows, new NumericRowComparer(1).Compare);
            Assert.Equal(new[] { "2/7", "3/5", "1/3", "x/9" }, rows.Select(r => (string)r.Cells[0].Value));

            System.Array.Sort(rows, new NumericRowComparer(0).Compare);
            Assert.Equal(new[] { "1/3", "3/5", "2/7", "x/9" }, rows.Select(r => (string)r.Cells[0].Value));
        }

        [Fact]
        public void Sort_compare_puts_unparsed_cells_of_column_19_first_and_leaves_other_columns_to_the_grid()
        {
            var advisor = new Limit::CalleDor._.Mainf_Limit();
            var g = Grid(21, new object[21], new object[21]);
            DataGridViewSortCompareEventArgs Compare(int column, object a, object b)
            {
                var e = new DataGridViewSortCompareEventArgs(g.Columns[column], a, b, 0, 1);
                advisor.dgView_SortCompare(g, e);
                return e;
            }

            Assert.Equal(-1, Compare(19, "n/a", "4.5").SortResult);
            Assert.Equal(1, Compare(19, "10", "9.5").SortResult);
            Assert.Equal(0, Compare(19, "x", "y").SortResult);
            Assert.False(Compare(18, "10", "9.5").Handled);
        }
    }
}
