using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ElbeNex;
using OptionGrid;
using Registration;
using Reporting;
using Xunit;

namespace Tests.ElbeNex
{
    // The registered pages as the host shows the control (the tabs' page numbers are hidden Tag
    // strings, so ShowPage is called as a tab click would).
    [Collection("ElbeNex")]
    public class PageTests
    {
        static Form Registered(out Mainf mainf)
        {
            RegistrationState.Registered = true;
            mainf = new Mainf();
            return Ui.Host(mainf);
        }

        [Fact]
        public void DataPagesShowTheMainPanelWithTheirParts()
        {
            try
            {
                using (Form host = Registered(out Mainf mainf))
                {
                    Control main = Ui.Get<Control>(mainf, "mainGroupPanel"), options = Ui.Get<Control>(mainf, "optionsGroupPanel");
                    Ui.Call(mainf, "ShowPage", 7, false, false);
                    Assert.True(Ui.Get<Control>(mainf, "modeComboBox").Visible);
                    Assert.True(Ui.Get<Control>(mainf, "resultView").Visible);

                    Ui.Call(mainf, "ShowPage", 8, false, false);
                    Assert.True(main.Visible);
                    Assert.True(Ui.Get<Control>(mainf, "resultView").Visible);
                    Assert.False(options.Visible);
                    Assert.True(Ui.Get<Control>(mainf, "menuGroupPanel").Visible);

                    Ui.Call(mainf, "ShowPage", 7, false, false);
                    Ui.Call(mainf, "ShowPage", 3, false, false);
                    Assert.True(Ui.Get<Control>(mainf, "menuGroupPanel").Visible);
                    Assert.False(options.Visible);

                    // Page 10 runs every filter level (the last one, a mode, is what page 1's status
                    // line tells) and shows the hand filter over the main panel.
                    Ui.Call(mainf, "ShowPage", 10, false, false);
                    HandFilterControl filter = Ui.Get<HandFilterControl>(mainf, "handFilterControl");
                    Assert.True(filter.Visible);
                    Assert.True(filter.Parent.Controls.GetChildIndex(filter) < filter.Parent.Controls.GetChildIndex(main));
                    Assert.Contains(Ui.Get<RadioButton>(filter, "radioAllHands").Text, UCStep1.Instance.statusLabel.Text);
                }
            }
            finally { RegistrationState.Registered = false; }
        }

        [Fact]
        public void ReportsPageLiesInTheVisibleArea()
        {
            try
            {
                using (Form host = Registered(out Mainf mainf))
                {
                    Ui.Call(mainf, "ShowPage", 6, false, false);
                    Control page = Ui.Get<Control>(mainf, "pnl_otchets");
                    Assert.True(page.Visible);
                    Assert.True(page.Parent.ClientRectangle.Contains(page.Bounds));
                }
            }
            finally { RegistrationState.Registered = false; }
        }

        // With no database each run stops at its load; what reaches page 1 tells which job ran.
        [Fact]
        public void FirstPageActionButtonsRunTheirJobs()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                using (Form host = Registered(out Mainf mainf))
                {
                    Ui.Call(mainf, "ShowPage", 1, false, false);
                    ComboBox situations = Ui.Get<ComboBox>(mainf, "modeComboBox");
                    situations.Items.Add("2. last situation");

                    Ui.Get<ButtonX>(mainf, "actionButton1").PerformClick();
                    Assert.Equal("2. last situation", UCStep1.Instance.progressLabel.Text);
                    Assert.True(Ui.Get<bool>(mainf, "isFirstPageRunAllDone"));

                    Ui.Get<ButtonX>(mainf, "actionButton2").PerformClick();
                    Assert.Contains(Ui.Get<RadioButton>(Ui.Get<HandFilterControl>(mainf, "handFilterControl"), "radioAllHands").Text, UCStep1.Instance.statusLabel.Text);

                    // The import starts a stats analysis, which reads in the en-US culture.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                    ButtonX import = Ui.Get<ButtonX>(mainf, "actionButton3");
                    Assert.True(import.Visible);
                    import.PerformClick();
                    Assert.Equal("en-US", Thread.CurrentThread.CurrentCulture.Name);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                RegistrationState.Registered = false;
            }
        }

        [Fact]
        public void FilterTilesAndRadiosRunTheirHandlers()
        {
            try
            {
                using (Form host = Registered(out Mainf mainf))
                {
                    Ui.Call(mainf, "ShowPage", 10, false, false);
                    HandFilterControl filter = Ui.Get<HandFilterControl>(mainf, "handFilterControl");
                    PanelEx tile = (PanelEx)Ui.Get<Panel>(filter, "optionPanel").Controls[0];
                    CoverageNode node = (CoverageNode)tile.Tag;
                    LookupTables.HandResult lost = new LookupTables.HandResult { NetAmountWon = "-1250", BigBlind = "50", StreetWentAllin = "", EquityPct = "" };
                    lost.SetHoleCards("");
                    node.Entries.Add(lost);

                    typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(tile, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                    DataGridView hands = Ui.Get<DataGridView>(filter, "handsGrid");
                    Assert.Equal(1, hands.Rows.Count);
                    Assert.Equal(-12.5, hands.Rows[0].Cells[10].Value);
                    Assert.Equal(2, tile.Style.BorderWidth);

                    // A filter radio loads the first group (clearing the tiles); a mode radio the second.
                    RadioButton raise = Ui.Get<RadioButton>(filter, "radioThirdFilter");
                    raise.PerformClick();
                    Assert.True(raise.Checked);
                    Assert.Empty(node.Entries);
                    Assert.False(Ui.Get<bool>(filter, "isRefreshing"));
                    Ui.Get<RadioButton>(filter, "radioModeSecond").PerformClick();
                    Assert.False(raise.Checked);
                    Assert.True(Ui.Get<bool>(filter, "isRefreshing"));
                }
            }
            finally { RegistrationState.Registered = false; }
        }
    }
}
