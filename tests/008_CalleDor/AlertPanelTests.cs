using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HandHistoryStats;
using LicenseState;
using Xunit;

namespace Tests.CalleDor5
{
    // Page 6. The hand rows come from the host database through hidden SQL, so the totals per hand are
    // not loaded here; the alert rules, the period and the licence gate of the batch are.
    [Collection("CalleDor5")]
    public class AlertPanelTests
    {
        static AlertPanel Panel()
        {
            LicenseManager.Registered = false;
            AlertPanel p = new AlertPanel();
            p.Initialize();
            return p;
        }

        static List<string> Alerts(AlertPanel p, string radio, int hands, double net, double secondary, double a, double b)
        {
            Priv.Get<RadioButton>(p, radio).Checked = true;
            return (List<string>)Priv.Call(p, "BuildAlerts", hands, net, 0.0, secondary, a, b);
        }

        [Fact]
        public void Initialize_lays_out_the_169_starting_hands()
        {
            AlertPanel p = Panel();
            var labels = Priv.Get<List<App.Controls.BorderedLabel>>(p, "playerButtons");
            Assert.Equal(169, labels.Count);
            Assert.Equal("AA", labels[0].Text);
            Assert.Equal("A2s", labels[1].Text);
            Assert.Equal("A2o", labels[13].Text);
            Assert.Equal(169, Priv.Get<List<string>>(p, "selectedPlayerNames").Count);
        }

        [Fact]
        public void A_hand_load_that_fails_on_a_label_click_is_reported_and_the_panel_recovers()
        {
            AlertPanel p = Panel();
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            var label = Priv.Get<List<App.Controls.BorderedLabel>>(p, "playerButtons")[0];
            Priv.Call(p, "OnPlayerClick", label, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); // no database here
            Assert.Same(Cursors.Default, p.Cursor);
            Assert.Same(culture, System.Threading.Thread.CurrentThread.CurrentCulture);
        }

        [Fact]
        public void Alerts_follow_the_rules_of_the_checked_view()
        {
            Assert.Equal(new[] { "str402948" }, Alerts(Panel(), "allPlayersRadio", 1499, 5, 0, 0, 0)); // too few hands
            Assert.Empty(Alerts(Panel(), "allPlayersRadio", 1500, 5, 0, 0, 0));
            Assert.Equal(new[] { "str404360", "str404796" }, Alerts(Panel(), "shortHandedRadio", 49, 3, 0, 0, 0));
            Assert.Equal(new[] { "str404784" }, Alerts(Panel(), "shortHandedRadio", 50, -3, 0, 0, 0));
            Assert.Equal(new[] { "str404820" }, Alerts(Panel(), "anyHandRadio", 10, 2, -1, 0, 0));
            Assert.Empty(Alerts(Panel(), "anyHandRadio", 10, 0, -1, 0, 0)); // a zero result raises nothing
            Assert.Equal(new[] { "str405094" }, Alerts(Panel(), "sixMaxRadio", 10, -2, 0, 0, 0));
            Assert.Equal(new[] { "str405142", "str405154" }, Alerts(Panel(), "filterRadioA", 10, 0, 0, -1, -2));
            Assert.Equal(new[] { "str405202" }, Alerts(Panel(), "filterRadioC", 10, 0, 0, 1, 2));

            AlertPanel p = Panel();
            Alerts(p, "filterRadioB", 10, 7, 0, -1, -1);
            Assert.Equal(Environment.NewLine + Environment.NewLine + "str405166" + Environment.NewLine + Environment.NewLine + "str405178" + Environment.NewLine + Environment.NewLine,
                Priv.Get<Label>(p, "summaryLabel").Text);
            Assert.Equal(System.Drawing.Color.DarkGreen, Priv.Get<Label>(p, "statusLabel").ForeColor);
        }

        [Fact]
        public void Period_sets_the_range_and_its_label()
        {
            AlertPanel p = Panel();
            DateRangeDialog d = Priv.Get<DateRangeDialog>(p, "dateRangeDialog");
            d.UseDateRange = false;
            d.StartDate = new DateTime(2021, 3, 1);
            d.EndDate = new DateTime(2021, 4, 1);
            Priv.Call(p, "ApplyDateRange");
            Assert.Equal(d.StartDate, Priv.Get<DateTime>(p, "rangeStart"));
            Assert.Equal(d.EndDate, Priv.Get<DateTime>(p, "rangeEnd"));
            Label range = Priv.Get<Label>(p, "rangeLabel");
            Assert.Equal(d.RangeText, range.Text);
            Assert.Equal(7f, range.Font.Size);

            p.ResetDateRange(); // back to all dates
            Assert.Equal(new DateTime(1970, 1, 10), Priv.Get<DateTime>(p, "rangeStart"));
            Assert.Equal(DateTime.Today.AddDays(1), Priv.Get<DateTime>(p, "rangeEnd"));
        }

        [Fact]
        public void Custom_range_is_kept_when_confirmed_and_undone_when_cancelled()
        {
            AlertPanel p = Panel();
            ComboBox combo = Priv.Get<ComboBox>(p, "filterCombo");
            var cancelled = Priv.Answer<CustomRangeDialog>(DialogResult.Cancel);
            combo.SelectedIndex = 2;
            Assert.Equal(1, cancelled());
            Assert.Equal(0, combo.SelectedIndex);
            Assert.Null(Priv.Get<AFy9ypRxdhDHY81lq77.ReportFilter>(p, "customFilter"));

            var confirmed = Priv.Answer<CustomRangeDialog>(DialogResult.OK);
            combo.SelectedIndex = 2;
            Assert.Equal(1, confirmed());
            Assert.NotNull(Priv.Get<AFy9ypRxdhDHY81lq77.ReportFilter>(p, "customFilter"));
            Assert.Equal(2, Priv.Get<int>(p, "previousRangeIndex"));
        }

        [Fact]
        public void Unregistered_batch_runs_only_the_free_views()
        {
            AlertPanel p = Panel();
            int before = Config.AppSettings.ActivityLog.Lines.Count;
            p.ApplyFilterSelection(null, true, true, "", DateTime.Today, DateTime.Today);
            var lines = Config.AppSettings.ActivityLog.Lines.GetRange(before, Config.AppSettings.ActivityLog.Lines.Count - before);
            Assert.Equal(new[] { "str405518Allstr405576", "str405518All (registered)str405576", "str405582str405732str405640" }, lines);
            Assert.False(Priv.Get<RadioButton>(p, "allPlayersRadio").Checked);
            Assert.Equal("", Priv.Get<Label>(p, "summaryLabel").Text);
        }
    }
}
