using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ConfigModels;
using DesignTimeSupport;
using ElbeNex;
using GradeMeter;
using Registration;
using StatViews;
using Xunit;

namespace Tests.ElbeNex
{
    [Collection("ElbeNex")]
    public class StatTableTests
    {
        // A made-up stats row: per seat area, (name, value, no-data, invalid).
        static List<List<GradeMeterControl>> Row()
        {
            object[][][] areas =
            {
                new[] { new object[] { "Ann", 30.0, false, false }, new object[] { "Bob", 20.0, false, false }, new object[] { "Cid", 0.0, true, false } },
                new[] { new object[] { "Dan", 40.0, false, true } },
                new[] { new object[] { "Eve", 10.0, false, false } },
                new object[0][], new object[0][], new object[0][]
            };
            List<List<GradeMeterControl>> row = new List<List<GradeMeterControl>>();
            foreach (object[][] area in areas)
            {
                List<GradeMeterControl> meters = new List<GradeMeterControl>();
                foreach (object[] stat in area)
                {
                    GradeMeterControl meter = new GradeMeterControl(new ConfigEntry { Title = (string)stat[0], Factor = (double)stat[1], IsEnabled = (bool)stat[2] });
                    meter.IsInvalid = (bool)stat[3];
                    meters.Add(meter);
                }
                row.Add(meters);
            }
            return row;
        }

        static StatTableView Shown(out Form host)
        {
            DesignModeHelper.DesignModeEnabled = false;
            StatTableView view = new StatTableView();
            host = Ui.Host(view);
            return view;
        }

        [Fact]
        public void UnregisteredCopiesGradeOnlyTheFirstTwoAreas()
        {
            RegistrationState.Registered = false;
            StatTableView view = Shown(out Form host);
            view.UpdateCategoryCounts(Row());
            Assert.True(Ui.Get<PictureBox>(view, "gradePicture0").Visible);
            Assert.True(Ui.Get<PictureBox>(view, "gradePicture1").Visible);
            Assert.False(Ui.Get<PictureBox>(view, "gradePicture2").Visible);
            Assert.False(Ui.Get<PictureBox>(view, "gradePicture3").Visible);
            host.Dispose();
        }

        [Fact]
        public void AreasListValidPlayersWithData()
        {
            RegistrationState.Registered = true;
            try
            {
                StatTableView view = Shown(out Form host);
                view.UpdateCategoryCounts(Row());
                List<string>[] players = Ui.Get<List<string>[]>(view, "categoryPlayers");
                Assert.Equal(new[] { "Ann", "Bob" }, players[0]);
                Assert.Empty(players[1]);
                Assert.Equal(new[] { "Eve" }, players[2]);
                Assert.True(Ui.Get<PictureBox>(view, "gradePicture2").Visible);
                Assert.False(Ui.Get<PictureBox>(view, "gradePicture3").Visible);
                host.Dispose();
            }
            finally { RegistrationState.Registered = false; }
        }

        [Fact]
        public void ZoomingInPastTheFactorFillsTheBar()
        {
            // A factor of 15 gets the 0-20 range; one zoom step in narrows it to 0-10.
            GradeMeterControl meter = new GradeMeterControl(new ConfigEntry { SourceKey = "VPIP", Factor = 15, BaseLeft = 5, BaseRight = 5, BaseTop = 8, BaseBottom = 8 });
            Form host = Ui.Host(meter);
            meter.UpdateDisplay();
            ProgressBar bar = Ui.Get<ProgressBar>(meter, "progressBar1");
            Assert.Equal(75, bar.Value);
            Ui.Call(meter, "radioDecrease_Click", null, null);
            Assert.Equal(100, bar.Value);
            host.Dispose();
        }

        // The labelled grid moves its row labels with the rows: one row down per vertical step,
        // not at all when it scrolls sideways by pixels.
        [Fact]
        public void RowLabelsFollowOnlyVerticalScrolling()
        {
            LBGrid grid = new LBGrid();
            grid.Columns.Add("c0", "");
            grid.Rows.Add(3);
            Label label = new Label { Tag = "01", Top = 60 };
            grid.Controls.Add(label);
            Ui.Call(grid, "LBGrid_Scroll", grid, new ScrollEventArgs(ScrollEventType.ThumbPosition, 0, 40, ScrollOrientation.HorizontalScroll));
            Assert.Equal(60, label.Top);
            Ui.Call(grid, "LBGrid_Scroll", grid, new ScrollEventArgs(ScrollEventType.SmallIncrement, 0, 1, ScrollOrientation.VerticalScroll));
            Assert.Equal(60 - grid.Rows[0].Height, label.Top);
            grid.Dispose();
        }

        // A header cell's text is drawn in the middle of its cell, wherever the grid is scrolled.
        [Fact]
        public void HeaderTextStaysInItsCellWhenScrolled()
        {
            bool designMode = DesignModeHelper.DesignModeEnabled;
            DesignModeHelper.DesignModeEnabled = true;
            try
            {
                LBGrid grid = new LBGrid { FirstColHeader = true };
                grid.Columns.Add("c0", "");
                grid.Rows.Add(100);
                Form host = Ui.Host(grid);
                int atTop = HeaderTextTop(grid, 0);
                grid.FirstDisplayedScrollingRowIndex = 20;
                Assert.True(atTop >= 0);
                Assert.Equal(atTop, HeaderTextTop(grid, 20));
                host.Dispose();
            }
            finally { DesignModeHelper.DesignModeEnabled = designMode; }
        }

        // Paints row's first cell (a header cell) on black and returns the first pixel row holding text, or -1.
        static int HeaderTextTop(LBGrid grid, int row)
        {
            using (Bitmap bitmap = new Bitmap(60, 24))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Black);
                    Rectangle cell = new Rectangle(0, 0, 60, 24);
                    Ui.Call(grid, "OnCellPainting", new DataGridViewCellPaintingEventArgs(grid, g, cell, cell, row, 0, DataGridViewElementStates.None,
                        "W", "W", "", grid.DefaultCellStyle, new DataGridViewAdvancedBorderStyle(), DataGridViewPaintParts.All));
                }
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                        if (bitmap.GetPixel(x, y).R > 128)
                            return y;
                return -1;
            }
        }
    }
}
