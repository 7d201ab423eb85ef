// The advisor's own controls for the leak views (step 8 and the leak list), missing from the repository,
// written from their callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CalleDor._5
{
    /// <summary>A small round option; one of a group is checked.</summary>
    internal class RadioOption : RadioButton
    {
        internal void SetChecked(bool value) { Checked = value; }
        internal bool IsChecked() { return Checked; }
    }

    internal class HandGridView : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; }
    }

    internal class UCEmptyText : UserControl
    {
        public UCEmptyText() { Controls.Add(new Label { Text = "No leaks found.", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter }); }
    }

    /// <summary>One filter's result in the step 8 list: its name, hand count and stat; a click selects it.</summary>
    internal class UCStep8FilterResult : UserControl
    {
        internal event EventHandler ExpandedChanged;
        internal event EventHandler FilterClicked;
        internal readonly FilterData Data;
        internal readonly Label TitleLabel = new Label { Dock = DockStyle.Top, Height = 20, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        internal readonly Label DetailLabel = new Label { Dock = DockStyle.Fill, Visible = false };
        internal bool Expanded;

        public UCStep8FilterResult(FilterData data)
        {
            Data = data;
            Size = new Size(190, 22);
            TitleLabel.Text = data.Name + " (" + (data.HandIds != null && data.Hands.Count == 0 ? data.HandIds.Count : data.Hands.Count) + ")";
            DetailLabel.Text = data.Description + Environment.NewLine + Math.Round(data.Value, 2) + " [" + data.LowerBound + " - " + data.UpperBound + "]";
            Controls.Add(DetailLabel);
            Controls.Add(TitleLabel);
            TitleLabel.Click += (s, e) => { SetExpanded(!Expanded); FilterClicked?.Invoke(Data, EventArgs.Empty); };
        }

        internal void SetExpanded(bool expanded)
        {
            Expanded = expanded;
            DetailLabel.Visible = expanded;
            Height = expanded ? 70 : 22;
            ExpandedChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The options of a new leak search in step 8.</summary>
    internal class FilterDialog : Form
    {
        internal AFy9ypRxdhDHY81lq77.ReportFilter Filter;
        internal bool RandomChecked, HoleCardsAll = true, StakesAll = true, TableTypeAll = true;
        internal string TableType = "";
        internal DateTime StartDate = new DateTime(1970, 1, 10), EndDate = DateTime.Today.AddDays(1);

        public FilterDialog()
        {
            Text = "Filter";
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}

namespace CalleDor._5.Step_1.Simple
{
    /// <summary>One category of the leak list: a header and its leaks, numbered from startIndex.</summary>
    internal class UCStep1SimpleLeaksGroup : UserControl
    {
        internal event EventHandler onExpand;
        internal LeakRecord.LeakCategory Category;
        internal readonly List<Label> LeakLabels = new List<Label>();

        internal void setLeaks(ref int startIndex, LeakRecord.LeakCategory category, List<LeakRecord> leaks)
        {
            Category = category;
            Width = 600;
            Label header = new Label { Text = category.ToString().Replace('_', ' '), Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Location = new Point(0, 0), AutoSize = true };
            header.Click += (s, e) => { foreach (Label l in LeakLabels) l.Visible = !l.Visible; Height = LeakLabels.Count > 0 && LeakLabels[0].Visible ? 22 + 20 * LeakLabels.Count : 22; onExpand?.Invoke(this, EventArgs.Empty); };
            Controls.Add(header);
            foreach (LeakRecord leak in leaks)
            {
                Label l = new Label { Text = startIndex++ + ". " + (leak.Description ?? string.Join(", ", leak.StatNames)) + " (" + Math.Round(leak.getErr(), 2) + ")", Location = new Point(10, 22 + 20 * LeakLabels.Count), Width = 580 };
                LeakLabels.Add(l);
                Controls.Add(l);
            }
            Height = 22 + 20 * LeakLabels.Count;
        }
    }
}

namespace CalleDor._5.Properties
{
    /// <summary>The images the code names; the originals are not in the repository, so each is a blank placeholder of its size.</summary>
    internal static class Resources
    {
        private static Bitmap Blank(int w, int h) { return new Bitmap(w, h); }
        internal static Bitmap Cards31 { get { return Blank(420, 168); } }
        internal static Bitmap info { get { return Blank(32, 32); } }
        internal static Bitmap biggestLeaks1 { get { return Blank(190, 49); } }
        internal static Bitmap biggestLeaks_DUTCH { get { return biggestLeaks1; } }
        internal static Bitmap biggestLeaks_GERMAN { get { return biggestLeaks1; } }
        internal static Bitmap biggestLeaks_SPN { get { return biggestLeaks1; } }
        internal static Bitmap biggestLeaks_RSN { get { return biggestLeaks1; } }
        internal static Bitmap biggestLeaks_ITA { get { return biggestLeaks1; } }
        internal static Bitmap biggestLeaks_FRA { get { return biggestLeaks1; } }
        internal static readonly Bitmap grade_circled_a_plus_pt_res = Blank(47, 32), grade_circled_a_pt_res = Blank(47, 32),
            grade_circled_a_minus_pt_res = Blank(47, 32), grade_circled_b_plus_pt_res = Blank(47, 32), grade_circled_b_pt_res = Blank(47, 32),
            grade_circled_b_minus_pt_res = Blank(47, 32), grade_circled_c_plus_pt_res = Blank(47, 32), grade_circled_c_pt_res = Blank(47, 32),
            grade_circled_c_minus_pt_res = Blank(47, 32), grade_circled_d_plus_pt_res = Blank(47, 32), grade_circled_d_pt_res = Blank(47, 32),
            grade_circled_d_minus_pt_res = Blank(47, 32), grade_circled_f_pt_res = Blank(47, 32);
    }
}
