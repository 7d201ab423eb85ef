using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ElbeNex;
using OptionGrid;
using Registration;
using Reporting;
using Xunit;

namespace Tests.ElbeNex
{
    [Collection("ElbeNex")]
    public class HandFilterTests
    {
        // With no database every load fails and is logged; the status line still tells which
        // options were run, the last one of each pass.
        [Theory]
        [InlineData(false, "radioModeFirst")]
        [InlineData(true, "radioAllHands")]
        public void SelectionRunsTheOptionsTheCopyMayUse(bool registered, string lastOption)
        {
            RegistrationState.Registered = registered;
            try
            {
                UCStep1 step = new UCStep1();
                HandFilterControl filter = new HandFilterControl();
                filter.SetFilterSelection(null, true, false, "", System.DateTime.MinValue, System.DateTime.MaxValue);
                Assert.Contains(Ui.Get<RadioButton>(filter, lastOption).Text, step.statusLabel.Text);
                Assert.False(Ui.Get<RadioButton>(filter, "radioFirstFilter").Checked);
                Assert.False(Ui.Get<RadioButton>(filter, lastOption).Checked);
            }
            finally { RegistrationState.Registered = false; }
        }

        [Fact]
        public void TilesAreColouredByTheirResult()
        {
            HandFilterControl filter = new HandFilterControl();
            Panel options = Ui.Get<Panel>(filter, "optionPanel");
            PanelEx empty = Tile(options, new CoverageNode());
            CoverageNode losing = new CoverageNode { Ratio = -2 };
            losing.Entries.Add(new LookupTables.HandResult());
            PanelEx lost = Tile(options, losing);
            CoverageNode mixed = new CoverageNode();
            mixed.Entries.Add(new LookupTables.HandResult());
            mixed.SetExpanded(true);
            mixed.Children[0].Entries.Add(new LookupTables.HandResult());
            mixed.Children[1].Entries.Add(new LookupTables.HandResult());
            PanelEx bothWon = Tile(options, mixed);

            Ui.Call(filter, "ColorPanelsByResult");
            Assert.Equal(Color.FromArgb(243, 239, 239), empty.Style.BackColor1.Color);
            Assert.Equal(Color.FromArgb(247, 143, 143), lost.Style.BackColor1.Color);
            Assert.Equal(Color.Blue, bothWon.Style.BackColor1.Color);
            Assert.Equal(Color.White, bothWon.Style.ForeColor.Color);

            Ui.Call(filter, "ResetEntries");
            Assert.Empty(losing.Entries);
            Assert.Equal(0.0, losing.Ratio);
            Assert.Equal(Color.FromArgb(243, 239, 239), lost.Style.BackColor1.Color);
        }

        static PanelEx Tile(Panel options, CoverageNode node)
        {
            PanelEx tile = new PanelEx { Tag = node, Text = "tile" };
            options.Controls.Add(tile);
            return tile;
        }
    }
}
