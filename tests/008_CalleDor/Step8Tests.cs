using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalleDor._5;
using CalleDor._5.Properties;
using PokerHandHistory;
using Xunit;

namespace Tests.CalleDor5
{
    // Page 8, the biggest leaks. The filter definitions and hand SQL are not in the repository, so the
    // leaks come from the store (a previous run) and the hands are given directly.
    [Collection("CalleDor5")]
    public class Step8Tests
    {
        static (Form, UCStep8) Shown()
        {
            UCStep8 s = new UCStep8();
            Form f = new Form { Width = 1000, Height = 700 };
            f.Controls.Add(s);
            f.Show();
            return (f, s);
        }

        [Fact]
        public void Saved_leaks_are_listed_per_category_with_a_grade()
        {
            StoreTests.UseStore("<report><str451620 str451634='2020-01-01'>" + StoreTests.Rounds(StoreTests.Filter("old", -9, "1"))
                + "</str451620><str451620 str451634='2022-06-01'>" + StoreTests.Rounds(StoreTests.Filter("a", -2, "1,2"), StoreTests.Filter("b", -1, "3"))
                + "</str451620></report>");
            var (f, s) = Shown();
            Assert.Single(Priv.Get<Control>(s, "replayerPanel").Controls.OfType<global::Replayer.UCReplayer>());
            s.LoadSavedFilters();
            Panel results = Priv.Get<Panel>(s, "filterResultsContainer");
            Assert.Equal(2, results.Controls.Count); // the newest run
            Assert.Equal("a (2)", ((UCStep8FilterResult)results.Controls[0]).TitleLabel.Text);
            PictureBox grade = Priv.Get<PictureBox>(s, "gradePictureBox");
            Assert.Same(Resources.grade_circled_b_pt_res, grade.Image); // 2 of 5 filters hit, no hands loaded: 60
            Assert.True(grade.Visible);

            Priv.Get<ComboBox>(s, "categoryComboBox").SelectedIndex = 1; // no leaks there
            Assert.Empty(results.Controls);
            Assert.False(grade.Visible);
            f.Close();
        }

        [Fact]
        public void Grade_rises_with_the_winrate_and_falls_with_the_leaks_found()
        {
            var (f, s) = Shown();
            PictureBox grade = Priv.Get<PictureBox>(s, "gradePictureBox");
            FilterData Leak(double winRate) => new FilterData { WinRate = winRate, Hands = new List<PokerHand> { new PokerHand(), new PokerHand() } };
            Priv.Call(s, "UpdateGrade", 2, new List<FilterData> { Leak(0) });
            Assert.Same(Resources.grade_circled_a_pt_res, grade.Image); // (10 + 7) / 20
            Priv.Call(s, "UpdateGrade", 2, new List<FilterData> { Leak(-160) });
            Assert.Same(Resources.grade_circled_a_minus_pt_res, grade.Image); // (8 + 7) / 18
            Priv.Call(s, "UpdateGrade", 0, new List<FilterData> { Leak(-2000), Leak(-2000), Leak(-2000), Leak(-2000), Leak(-2000) });
            Assert.Same(Resources.grade_circled_f_pt_res, grade.Image);
            f.Close();
        }

        [Fact]
        public void Clicking_a_leak_shows_its_equity_and_hands()
        {
            var (f, s) = Shown();
            PokerHand.LoadCardImages();
            PokerHand lost = new PokerHand { NetAmountWon = "-2550", BigBlind = "50", EquityPct = "455", StreetWentAllin = "", HandTimeStamp = "t1" };
            lost.SetHandHistoryText("");
            var data = new FilterData { Name = "x", EquityTotal = 120, AllInCount = 2, Hands = new List<PokerHand> { lost, lost } };
            Priv.Call(s, "FilterResult_FilterClicked", data, EventArgs.Empty);
            Assert.Equal("60str7324", Priv.Get<Label>(s, "equityPercentLabel").Text);
            DataGridView grid = Priv.Get<DataGridView>(s, "handsGrid");
            // The first hand is listed and coloured; the net column's name is a hidden string, so the fill stops there.
            Assert.Single(grid.Rows);
            Assert.Equal(-25.5, grid.Rows[0].Cells[10].Value);
            Assert.Equal(-51.0, grid.Rows[0].Cells[11].Value);
            Assert.Equal(Color.FromArgb(247, 143, 143), grid.Rows[0].DefaultCellStyle.BackColor);
            f.Close();
        }
    }
}
