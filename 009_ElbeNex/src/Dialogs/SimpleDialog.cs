using System;
using System.Windows.Forms;

namespace ElbeNex
{
    /// <summary>Base of the plug-in's small dialogs: controls stacked top to bottom, then OK and Cancel.</summary>
    internal class SimpleDialog : Form
    {
        private FlowLayoutPanel rows = new FlowLayoutPanel();

        internal SimpleDialog(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            rows.FlowDirection = FlowDirection.TopDown;
            rows.AutoSize = true;
            rows.Dock = DockStyle.Fill;
            Controls.Add(rows);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            AcceptButton = ok;
            CancelButton = cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Load += (s, e) => rows.Controls.Add(buttons);
        }

        internal T AddRow<T>(T control) where T : Control
        {
            rows.Controls.Add(control);
            return control;
        }
    }

    /// <summary>Chooses which hands the filters are saved for: Hold'em and Omaha, or arbitrary ones.</summary>
    internal class ModeDialog : SimpleDialog
    {
        private RadioButton both;

        internal ModeDialog(bool bothFirst) : base("Filters")
        {
            both = AddRow(new RadioButton { Text = "Hold'em and OMAHA", AutoSize = true, Checked = bothFirst });
            AddRow(new RadioButton { Text = "Arbitrary", AutoSize = true, Checked = !bothFirst });
        }

        internal bool filter { get { return both.Checked; } }
    }

    /// <summary>Chooses how the leak chart picks its rows: by game mode, or by one name.</summary>
    internal class FilterDialog : SimpleDialog
    {
        private RadioButton byMode;

        internal FilterDialog() : base("Chart")
        {
            byMode = AddRow(new RadioButton { Text = "By mode", AutoSize = true, Checked = true });
            AddRow(new RadioButton { Text = "By name", AutoSize = true });
        }

        internal bool ByMode { get { return byMode.Checked; } }
    }

    /// <summary>Picks one database (or one name) from a list.</summary>
    internal class GameSelectDialog : SimpleDialog
    {
        private ListBox list = new ListBox { Width = 300, Height = 200 };

        internal GameSelectDialog(System.Collections.Generic.List<BreachReports.BreachRecord> records) : base("Select")
        {
            foreach (BreachReports.BreachRecord record in records) list.Items.Add(record);
            list.DisplayMember = "NameAndCurrencyAndGameType";
            AddRow(list);
        }

        internal GameSelectDialog(System.Collections.Generic.List<string> names) : base("Select")
        {
            foreach (string name in names) list.Items.Add(name);
            AddRow(list);
        }

        internal BreachReports.BreachRecord databaseSelected { get { return list.SelectedItem as BreachReports.BreachRecord; } }

        internal string SelectedName { get { return list.SelectedItem as string; } }
    }

    /// <summary>Where the situation figures come from: dates and the two source options.</summary>
    internal class SourceDialog : SimpleDialog
    {
        private CheckBox allDates = new CheckBox { Text = "All dates", Checked = true, AutoSize = true };
        private DateTimePicker from = new DateTimePicker(), to = new DateTimePicker();
        private CheckBox includeSolutions = new CheckBox { Text = "Include solutions", AutoSize = true };
        private CheckBox heroIsSmallBlind = new CheckBox { Text = "Hero in small blind", AutoSize = true };

        internal bool strNot;
        internal string Just_No_Null = "";

        internal SourceDialog() : base("Source")
        {
            AddRow(allDates);
            AddRow(from);
            AddRow(to);
            AddRow(includeSolutions);
            AddRow(heroIsSmallBlind);
            FormClosed += (s, e) => UpdateText();
            Init();
        }

        internal void Init()
        {
            allDates.Checked = true;
            UpdateText();
        }

        private void UpdateText()
        {
            strNot = allDates.Checked;
            Just_No_Null = allDates.Checked ? allDates.Text : from.Value.ToShortDateString() + " - " + to.Value.ToShortDateString();
        }

        internal bool IncludeSolutions { get { return includeSolutions.Checked; } }
        internal bool HeroIsSmallBlind { get { return heroIsSmallBlind.Checked; } }
        internal DateTime FromDate { get { return allDates.Checked ? DateTime.MinValue : from.Value.Date; } }
        internal DateTime ToDate { get { return allDates.Checked ? DateTime.MaxValue : to.Value.Date.AddDays(1).AddTicks(-1); } }
    }

    /// <summary>The feedback form: a filter name, where it was published, and a description.</summary>
    internal class NewFilterForm : SimpleDialog
    {
        internal TextBox textBoxNewFilter = new TextBox { Width = 300 };
        internal ComboBox comboBoxPub = new ComboBox { Width = 300 };
        internal TextBox textBoxDescription = new TextBox { Width = 300, Height = 80, Multiline = true };

        internal NewFilterForm() : base("Feedback")
        {
            AddRow(textBoxNewFilter);
            AddRow(comboBoxPub);
            AddRow(textBoxDescription);
        }
    }

    /// <summary>Shown instead of a feature an unregistered copy may not use.</summary>
    internal class ItemRecord : SimpleDialog
    {
        internal ItemRecord() : base("ElbeNex")
        {
            AddRow(new Label { Text = "This feature needs a registered copy.", AutoSize = true });
        }
    }
}
