extern alias Limit;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Limit::CalleDor._;
using Limit::ExportTool;
using Limit::ChartViews;

namespace Tests.CalleDorLimit
{
    [Collection("CalleDor Limit windows")]
    public class ExportAndChartTests
    {
        // Saved rows: key, period, day, -, total, midstakes, ..., 10 = midstakes amount.
        static ExportForm Saved(DataGridView other, params string[][] rows)
        {
            var form = new ExportForm();
            form.SetGrids(true, other);
            form.resultGrid.AllowUserToAddRows = false;
            foreach (var r in rows) form.resultGrid.Rows.Add(r);
            return form;
        }

        static string[] Row(string key, string period, string day, string month, string total, string mid) =>
            new[] { key, period, day, "", total, month, "", "", "", "", mid };

        [Fact]
        public void Export_writes_headers_then_own_rows_then_the_other_grid_and_deletes_rewrite_it()
        {
            Mainf_Limit.LHfile = Path.GetTempFileName();
            var other = new DataGridView { AllowUserToAddRows = false };
            other.Columns.Add("a", "A"); other.Rows.Add("other");
            var form = Saved(other, Row("cash", "30", "1", "2", "10", "4"), Row("cash", "", "3", "2", "12", "5"));
            form.Show();

            form.ExportToFile();
            var lines = File.ReadAllLines(Mainf_Limit.LHfile);
            Assert.Equal(string.Join("|", form.resultGrid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText)), lines[0]);
            Assert.Equal("cash@30@1@@10@2@@@@@4", lines[1]);
            Assert.Equal("other", lines[3]);

            form.resultGrid.ClearSelection();
            Ui.Answering(DialogResult.OK, () => Ui.Call(form, "btnDeleteRow_Click", null, System.EventArgs.Empty));
            Assert.Equal(2, form.resultGrid.Rows.Count);

            form.resultGrid.Rows[0].Selected = true;
            Ui.Answering(DialogResult.Yes, () => Ui.Call(form, "btnDeleteRow_Click", null, System.EventArgs.Empty));
            Assert.Equal("cash@@3@@12@2@@@@@5", File.ReadAllLines(Mainf_Limit.LHfile)[1]);

            Ui.Answering(DialogResult.No, () => Ui.Call(form, "btnDeleteAll_Click", null, System.EventArgs.Empty));
            Assert.Equal(1, form.resultGrid.Rows.Count);
            Ui.Answering(DialogResult.Yes, () => Ui.Call(form, "btnDeleteAll_Click", null, System.EventArgs.Empty));
            Assert.Equal(0, form.resultGrid.Rows.Count);
            Assert.Equal(new[] { "other" }, File.ReadAllLines(Mainf_Limit.LHfile).Skip(1));
            form.Dispose();
        }

        [Fact]
        public void Search_picks_cash_rows_by_period_or_rows_by_key_without_duplicates()
        {
            var form = Saved(new DataGridView(),
                Row("Cash NL", "30", "1", "2", "10", "4"), Row("Cash NL", "30", "1", "2", "10", "4"),
                Row("cash", "", "3", "2", "12", "5"), Row("Tourney", "30", "4", "2", "1", "1"));

            Assert.Equal(new[] { "Cash NL", "cash" }, form.GetUniqueKeys());
            Assert.Equal(new[] { new[] { "10", "4", "2", "1" } }, form.GetFilteredRows(false));
            Assert.Equal(new[] { new[] { "12", "5", "2", "3" } }, form.GetFilteredRows(true));
            Assert.Equal(2, form.GetRowsByKey("CASH NL").Count + form.GetRowsByKey("tourney").Count);
        }

        static string Label(System.DateTime d) => d.ToString("d/M/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        // The date of the last 365 days that falls on this day and month, as the chart labels it.
        static string Dated(int day, int month) =>
            Label(Enumerable.Range(0, 365).Select(i => System.DateTime.Today.AddDays(-i)).First(d => d.Day == day && d.Month == month));

        [Fact]
        public void Chart_plots_both_amounts_per_period_in_month_and_day_order_dated_within_the_last_365_days()
        {
            var rows = new List<string[]> { new[] { "30", "3", "2", "5" }, new[] { "10", "1", "1", "5" }, new[] { "20", "2", "1", "6" } };
            var chart = new ChartForm(rows, true, "Year");
            var pane = Ui.Get<ZedGraph.ZedGraphControl>(chart, "zedGraphControl1").GraphPane;

            Assert.Equal("Graphs of Account changes over the last 365 Days", pane.Title.Text);
            Assert.Equal(new[] { Dated(1, 5), Dated(2, 5), Dated(1, 6) }, pane.XAxis.Scale.TextLabels);
            Assert.Equal(new[] { 10.0, 30, 20 }, Enumerable.Range(0, 3).Select(i => pane.CurveList["MTTs"].Points[i].Y));
            Assert.Equal(new[] { 1.0, 3, 2 }, Enumerable.Range(0, 3).Select(i => pane.CurveList["Midstakes"].Points[i].Y));
            Assert.Equal(new[] { "9", "10" }, chart.SortRows(new List<string[]> { new[] { "1", "1", "1", "10" }, new[] { "1", "1", "1", "9" } }).Select(r => r[3]));
            Assert.Equal("Graphs of Account changes over the last Month - NL", Ui.Get<ZedGraph.ZedGraphControl>(new ChartForm(rows, false, "NL"), "zedGraphControl1").GraphPane.Title.Text);

            // A day and month later in the year than today falls in the year before.
            var days = new[] { System.DateTime.Today, System.DateTime.Today.AddDays(-100), System.DateTime.Today.AddDays(-364) };
            var dayRows = days.Select(d => new[] { "1", "1", d.Day.ToString(), d.Month.ToString() }).ToList();
            var labels = Ui.Get<ZedGraph.ZedGraphControl>(new ChartForm(dayRows, true, "Year"), "zedGraphControl1").GraphPane.XAxis.Scale.TextLabels;
            Assert.Equal(days.Select(Label).OrderBy(s => s), labels.OrderBy(s => s));
        }
    }
}
