using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Filters
{
    /// <summary>Plain OK/Cancel dialog base: controls stacked top-down, buttons at the bottom.</summary>
    internal class OkCancelForm : Form
    {
        private int nextTop = 10;

        protected OkCancelForm(string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 60);
        }

        protected T Add<T>(T control, int height = 22) where T : Control
        {
            control.SetBounds(10, nextTop, 280, height);
            Controls.Add(control);
            nextTop += height + 6;
            return control;
        }

        protected void AddButtons()
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(130, nextTop + 4) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(215, nextTop + 4), Width = 75 };
            ok.Width = 75;
            Controls.Add(ok); Controls.Add(cancel);
            AcceptButton = ok; CancelButton = cancel;
            ClientSize = new Size(300, nextTop + 40);
        }
    }

    /// <summary>Report options: guest/own data, leaving out the last thirty rows, the player and the date range the hand history is loaded for.</summary>
    internal class FilterDialog : OkCancelForm
    {
        private readonly CheckBox guestBox, thirtyBox, primaryBox;
        private readonly NumericUpDown playerBox;
        private readonly DateTimePicker startPicker, endPicker, referencePicker;

        public FilterDialog() : base("Filter")
        {
            guestBox = Add(new CheckBox { Text = "Guest data", Checked = true });
            thirtyBox = Add(new CheckBox { Text = "Last 30 only" });
            primaryBox = Add(new CheckBox { Text = "Primary ranges", Checked = true });
            playerBox = Add(new NumericUpDown { Maximum = int.MaxValue });
            startPicker = Add(new DateTimePicker { Value = DateTime.Today.AddMonths(-1) });
            endPicker = Add(new DateTimePicker { Value = DateTime.Today });
            referencePicker = Add(new DateTimePicker { Value = DateTime.Today });
            AddButtons();
        }

        public bool IsGuest { get { return guestBox.Checked; } set { guestBox.Checked = value; } }
        public bool FilterThirty { get { return thirtyBox.Checked; } set { thirtyBox.Checked = value; } }
        public bool UsePrimaryRanges { get { return primaryBox.Checked; } set { primaryBox.Checked = value; } }
        public int PlayerId { get { return (int)playerBox.Value; } set { playerBox.Value = value; } }
        public DateTime StartDate { get { return startPicker.Value; } set { startPicker.Value = value; } }
        public DateTime EndDate { get { return endPicker.Value; } set { endPicker.Value = value; } }
        public DateTime ReferenceDate { get { return referencePicker.Value; } set { referencePicker.Value = value; } }
    }

    /// <summary>The report's criteria: per player or all, date range or current week, game types and a row limit.</summary>
    internal class CriteriaDialog : OkCancelForm
    {
        private readonly CheckBox perPlayerBox, currentWeekBox;
        private readonly DateTimePicker fromPicker, toPicker;
        private readonly TextBox flopTypesBox;
        private readonly NumericUpDown limitBox;

        public CriteriaDialog() : base("Criteria")
        {
            perPlayerBox = Add(new CheckBox { Text = "Per player" });
            currentWeekBox = Add(new CheckBox { Text = "Current week", Checked = true });
            fromPicker = Add(new DateTimePicker { Value = DateTime.Today.AddDays(-7) });
            toPicker = Add(new DateTimePicker { Value = DateTime.Today });
            flopTypesBox = Add(new TextBox());
            limitBox = Add(new NumericUpDown { Minimum = -1, Maximum = int.MaxValue, Value = -1 });
            AddButtons();
        }

        public bool PerPlayer { get { return perPlayerBox.Checked; } set { perPlayerBox.Checked = value; } }
        public bool CurrentWeekSelected { get { return currentWeekBox.Checked; } set { currentWeekBox.Checked = value; } }
        public DateTime DateFrom { get { return fromPicker.Value; } set { fromPicker.Value = value; } }
        public DateTime DateTo { get { return toPicker.Value; } set { toPicker.Value = value; } }
        public string FlopTypes { get { return flopTypesBox.Text; } set { flopTypesBox.Text = value; } }
        public int Limit { get { return (int)limitBox.Value; } set { limitBox.Value = value; } }
    }

    /// <summary>Picks one entry from a list: a player record (SelectedPlayer) or a plain key (SelectedItem).</summary>
    internal class FileSelectionDialog : OkCancelForm
    {
        private readonly ListBox list;

        public FileSelectionDialog(List<PlayerStatistics.PlayerRecord> players) : this((System.Collections.IEnumerable)players) { }
        public FileSelectionDialog(List<string> keys) : this((System.Collections.IEnumerable)keys) { }

        private FileSelectionDialog(System.Collections.IEnumerable items) : base("Select")
        {
            list = Add(new ListBox(), 160);
            foreach (object item in items) list.Items.Add(item);
            if (list.Items.Count > 0) list.SelectedIndex = 0;
            AddButtons();
        }

        public PlayerStatistics.PlayerRecord SelectedPlayer { get { return list.SelectedItem as PlayerStatistics.PlayerRecord; } }
        public string SelectedItem { get { return list.SelectedItem as string; } }
    }

    /// <summary>Asks which chart to draw: cash rows per period (CashSelected) or the rows of one key.</summary>
    internal class SearchDialog : OkCancelForm
    {
        private readonly RadioButton cashButton;

        public SearchDialog() : base("Chart")
        {
            cashButton = Add(new RadioButton { Text = "Cash per period", Checked = true });
            Add(new RadioButton { Text = "By key" });
            AddButtons();
        }

        public bool CashSelected { get { return cashButton.Checked; } set { cashButton.Checked = value; } }
    }

    /// <summary>The filters the report run uses by default.</summary>
    internal static class DefaultFilter
    {
        public static FilterDialog[] Filters;
    }
}
