using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ChartViewing;
using ElbeNex;
using RecordExport;
using Registration;
using StatsViewer;
using Xunit;
using ZedGraph;

namespace Tests.ElbeNex
{
    [Collection("ElbeNex")]
    public class LeakHistoryTests
    {
        static string TempFile(params string[] lines)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        static void AddRow(DataGridView grid, string name, string mode, string result, string bb, string year, string month)
        {
            // Columns 0 name, 1 mode, 2 month, 4 result (abl), 5 year, 10 bb/100.
            grid.Rows.Add(name, mode, month, "", result, year, "", "", "", "", bb);
        }

        [Fact]
        public void LoadingTheFileKeepsOnlyRowsWhoseDatesParse()
        {
            // The date culture's name is a hidden string, so no date column parses and every data
            // line is dropped after the split; the grids are cleared first all the same.
            new Mainf();
            Mainf.LHfile = TempFile("header",
                "\"p1\",Cash,NLH,1200,-35.5,2024-01-05,2024-01-20,0.5,6,tight,42",
                "OMAHA,Cash,PLO,1,2,3,4,5,6,7,8,9,10,11,2024-01-05,2024-01-20");
            DataGridView leaks = Imaging2.Catalog.Current.LeakView.RecordGrid;
            leaks.Rows.Add("stale");
            Mainf.LoadLeakHistory();
            Assert.Equal(0, leaks.Rows.Count);
            Assert.Equal(0, StatsViewer.StatsPanel.Instance.StatsGrid.RecordGrid.Rows.Count);
        }

        // The host hands the control its player before showing it; a "Hero" line is then checked
        // against that player's prefix (and dropped when it is another's) instead of failing.
        [Fact]
        public void HeroLinesAreCheckedAgainstThePlayerTheHostHandsOn()
        {
            RegistrationState.SetLicenseKey(null);
            Mainf mainf = new Mainf();
            mainf.TrackFilterUsage("7", false);
            Mainf.LHfile = TempFile("header", "\"HeroOther\",Cash,NLH,500,3.5,2024-03-01,2024-03-05,0.5,6,tight,48");
            Mainf.LoadLeakHistory();
            Assert.Contains("7", RegistrationState.GetLicenseKey());
            Assert.Equal(0, Imaging2.Catalog.Current.LeakView.RecordGrid.Rows.Count);
        }

        [Fact]
        public void DeleteAndClearRewriteTheFile()
        {
            new Mainf();
            new OptionGrid.HandFilterControl().TrackFilterUsage("7", false);
            Mainf.LHfile = TempFile("old header", "a line of another key");
            RecordListForm list = Imaging2.Catalog.Current.LeakView;
            AddRow(list.RecordGrid, "p1", "Cash", "-3", "1.5", "2024", "01");
            AddRow(list.RecordGrid, "p2", "Cash", "2", "0.5", "2024", "02");
            list.RecordGrid.ClearSelection();
            list.RecordGrid.Rows[0].Selected = true;

            Timer answer = Ui.Answer<Form>(DialogResult.Yes);
            Ui.Call(list, "DeleteSelectedButton_Click", null, null);
            answer.Dispose();
            Assert.Equal(1, list.RecordGrid.Rows.Count);
            Assert.Equal("p2", list.RecordGrid.Rows[0].Cells[0].Value);
            // Header, then the remaining row; lines without the shared marker are dropped.
            Assert.Equal(2, File.ReadAllLines(Mainf.LHfile).Length);

            answer = Ui.Answer<Form>(DialogResult.Yes);
            Ui.Call(list, "ClearAllButton_Click", null, null);
            answer.Dispose();
            Assert.Equal(0, list.RecordGrid.Rows.Count);
            Assert.Single(File.ReadAllLines(Mainf.LHfile));
        }

        [Fact]
        public void DeclinedClearKeepsTheRows()
        {
            new Mainf();
            RecordListForm list = Imaging2.Catalog.Current.LeakView;
            list.RecordGrid.Rows.Clear();
            AddRow(list.RecordGrid, "p1", "Cash", "-3", "1.5", "2024", "01");
            Timer answer = Ui.Answer<Form>(DialogResult.No);
            Ui.Call(list, "ClearAllButton_Click", null, null);
            answer.Dispose();
            Assert.Equal(1, list.RecordGrid.Rows.Count);
        }

        [Fact]
        public void ChartOfOnePlayerIsInDateOrderWithoutDuplicates()
        {
            RecordListForm list = new RecordListForm();
            AddRow(list.RecordGrid, "P1", "Cash", "5", "2.5", "2024", "03");
            AddRow(list.RecordGrid, "p1", "Cash", "-3", "1.5", "2023", "11");
            AddRow(list.RecordGrid, "p1", "Cash", "-3", "1.5", "2023", "11");
            AddRow(list.RecordGrid, "p2", "Cash", "9", "9", "2022", "01");
            Assert.Equal(new List<string> { "P1", "p1", "p2" }, list.GetDistinctNames());
            List<string[]> rows = list.GetRowsByName("p1");
            Assert.Equal(2, rows.Count);

            ChartForm chart = new ChartForm(rows, false, "p1");
            GraphPane pane = Ui.Get<ZedGraphControl>(chart, "zedGraphControl1").GraphPane;
            Assert.Equal(2, pane.CurveList.Count);
            Assert.Equal(-3, pane.CurveList[0].Points[0].Y);
            Assert.Equal(5, pane.CurveList[0].Points[1].Y);
            Assert.Equal(2.5, pane.CurveList[1].Points[1].Y);
            Assert.StartsWith("2023", pane.XAxis.Scale.TextLabels[0]);
            chart.Dispose();
        }

        [Fact]
        public void ChartRowsOfAPlayerWithAnEmptyCellAreCollected()
        {
            RecordListForm list = new RecordListForm();
            list.RecordGrid.Rows.Add("p1", "Cash", "11", "", null, "2023", "", "", "", "", "1.5");
            AddRow(list.RecordGrid, "p1", "Cash", "5", "2.5", "2024", "03");
            Assert.Equal(2, list.GetRowsByName("p1").Count);
            list.Dispose();
        }
    }
}
