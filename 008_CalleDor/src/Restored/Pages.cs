// The advisor's own page controls and dialogs, missing from the repository, written from their callers.
// Their content beyond what the callers use is not in the repository.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>A page of the main control: the host calls Initialize once and LoadData when it is shown.</summary>
internal class PagePanel : UserControl
{
    internal int LoadCount;
    internal bool Initialized;
    internal Control Owner;
    internal virtual void Initialize() { Initialized = true; }
    internal virtual bool LoadData() { LoadCount++; return false; }
}

internal class PlayerPanel : PagePanel { }
internal class Connector : PagePanel { }
internal class ExportService : PagePanel { }
internal class StatsPanel : PagePanel { }
internal class Mapper : PagePanel { }

internal class Logger2 : PagePanel
{
    private static readonly string[] streets = { "Preflop", "Flop", "Turn", "River" };
    /// <summary>Street 1 to 4 by name.</summary>
    internal static string GetStreetName(int street) { return streets[street - 1]; }
}

/// <summary>Page 9: the leak list of all scanners.</summary>
internal class AnalysisPanel : PagePanel
{
    internal readonly CalleDor._5.Step_1.Simple.UCStep1SimpleView LeakView = new CalleDor._5.Step_1.Simple.UCStep1SimpleView { Dock = DockStyle.Fill };
    public AnalysisPanel() { Controls.Add(LeakView); }
    internal override bool LoadData()
    {
        base.LoadData();
        LeakView.LoadLeaks(true, null);
        return true;
    }
}

/// <summary>A link drawn as a toggle button: On marks the current one, SetAvailable greys out locked ones.</summary>
internal class LinkControl : CheckBox
{
    private bool on, available = true;
    public LinkControl() { Appearance = Appearance.Button; FlatStyle = FlatStyle.Flat; }
    internal bool On { get { return on; } set { on = value; BackColor = value ? Color.LightSteelBlue : SystemColors.Control; } }
    internal bool Available { get { return available; } }
    internal void SetAvailable(bool value) { available = value; ForeColor = value ? SystemColors.ControlText : SystemColors.GrayText; }
}

/// <summary>The registration prompt shown for locked pages; it registers nothing itself.</summary>
internal class RegistrationDialog : Form
{
    public RegistrationDialog()
    {
        Text = "Registration";
        Size = new Size(360, 160);
        Controls.Add(new Label { Text = "This page needs a registered version.", Dock = DockStyle.Top, Height = 50 });
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.Add(ok);
        AcceptButton = ok;
    }
}

internal class SplashDialog : Form { public SplashDialog() { Text = "ZalvoTra"; Size = new Size(300, 120); } }

internal class WaitDialog : Form
{
    private readonly Label caption = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
    public WaitDialog(bool loading) { FormBorderStyle = FormBorderStyle.None; Size = new Size(200, 60); Controls.Add(caption); SetCaption(loading); }
    internal void SetCaption(bool loading) { caption.Text = loading ? "Loading..." : "Please wait..."; }
}

/// <summary>The feedback form whose texts make up the mail.</summary>
internal class StepController : Form
{
    internal TextBox senderTextBox = new TextBox { Dock = DockStyle.Top };
    internal TextBox subjectTextBox = new TextBox { Dock = DockStyle.Top };
    internal TextBox messageTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true };
    public StepController()
    {
        Text = "Feedback";
        Button send = new Button { Text = "Send", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.AddRange(new Control[] { messageTextBox, subjectTextBox, senderTextBox, send });
    }
}

/// <summary>A browser window for help pages.</summary>
internal class BrowserForm : Form
{
    internal WebBrowser Browser = new WebBrowser { Dock = DockStyle.Fill };
    internal string Page;
    public BrowserForm() { Controls.Add(Browser); }
    /// <summary>Shows the text (an address, or HTML when it holds a tag) under the title.</summary>
    internal void LoadPage(string text, string title, bool navigate)
    {
        Page = text;
        if (title != null) Text = title;
        if (text != null && text.Contains("<")) Browser.DocumentText = text;
        else if (!string.IsNullOrEmpty(text)) Browser.Navigate(text);
    }
}

/// <summary>The period choice (all dates or a range) the reports use.</summary>
internal class DateRangeDialog : Form
{
    internal bool UseDateRange = true, ForHero, Tables;
    internal string PeriodName = "";
    internal DateTime StartDate = DateTime.Today.AddMonths(-1), EndDate = DateTime.Today.AddDays(1);
    private readonly bool defaultAll;
    internal readonly CheckBox allDatesBox = new CheckBox { Text = "All dates", Dock = DockStyle.Top };
    internal readonly DateTimePicker fromPicker = new DateTimePicker { Dock = DockStyle.Top };
    internal readonly DateTimePicker toPicker = new DateTimePicker { Dock = DockStyle.Top };

    public DateRangeDialog(bool allDates, bool forHero, bool tables)
    {
        defaultAll = allDates; ForHero = forHero; Tables = tables;
        Text = "Period";
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.AddRange(new Control[] { toPicker, fromPicker, allDatesBox, ok });
        AcceptButton = ok;
        Reset();
    }

    internal string RangeText { get { return UseDateRange ? "All dates" : StartDate.ToShortDateString() + " - " + EndDate.ToShortDateString(); } }

    internal void Reset()
    {
        UseDateRange = defaultAll;
        allDatesBox.Checked = UseDateRange;
        fromPicker.Value = StartDate; toPicker.Value = EndDate;
    }

    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        if (DialogResult == DialogResult.OK)
        {
            UseDateRange = allDatesBox.Checked;
            StartDate = fromPicker.Value.Date; EndDate = toPicker.Value.Date;
        }
        base.OnFormClosed(e);
    }
}

/// <summary>Edits a custom report filter (hero or opponents, position).</summary>
internal class CustomRangeDialog : Form
{
    internal AFy9ypRxdhDHY81lq77.ReportFilter Filter;
    internal readonly CheckBox heroBox = new CheckBox { Text = "Hero", Dock = DockStyle.Top };
    internal readonly NumericUpDown positionBox = new NumericUpDown { Dock = DockStyle.Top, Maximum = 10 };
    public CustomRangeDialog(AFy9ypRxdhDHY81lq77.ReportFilter filter)
    {
        Filter = filter;
        heroBox.Checked = filter.IsHero;
        positionBox.Value = filter.PositionId;
        Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.AddRange(new Control[] { positionBox, heroBox, ok });
        AcceptButton = ok;
    }
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        if (DialogResult == DialogResult.OK) { Filter.IsHero = heroBox.Checked; Filter.PositionId = (int)positionBox.Value; }
        base.OnFormClosed(e);
    }
}

internal class StatusReporter { }
internal class ReportBuilder { }
internal class Record { internal string Name, Value; }
internal static class AppState { internal static Record[] Items; }
internal static class EmptyHelper { internal static void Run() { } }

namespace Scheduler
{
    /// <summary>The refresh clock and the window of leak-report rows it keeps.</summary>
    internal static class Clock
    {
        internal static ReportGridWindow Window = new ReportGridWindow(16);
        internal static ClockSettings Settings = new ClockSettings();
        internal static void Initialize() { }
        internal static Record GetSnapshot() { return new Record { Name = "clock", Value = DateTime.Now.ToString() }; }
    }
    internal class ClockSettings { internal int Interval = 60000; }
}

/// <summary>The preview surface; its static Reporter keeps the window of report rows.</summary>
internal class PreviewSurface : Panel
{
    internal static class Reporter { internal static ReportGridWindow ReportWindow = new ReportGridWindow(7); }
}

/// <summary>A window listing report rows in a grid.</summary>
internal class ReportGridWindow : Form
{
    internal DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
    internal bool AutoRefresh;
    internal int Interval;
    public ReportGridWindow(int columns)
    {
        for (int i = 0; i < columns; i++) Grid.Columns.Add("Column" + i, "");
        Controls.Add(Grid);
    }
    internal void Configure(bool autoRefresh, int interval) { AutoRefresh = autoRefresh; Interval = interval; }
}

internal class OpponentStatistics { }
