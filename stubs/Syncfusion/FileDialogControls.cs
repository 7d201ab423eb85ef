// Stand-ins for the Syncfusion editors of the hand history file dialog: ButtonAdv (a Button),
// FolderBrowser (the WinForms folder dialog), ComboBoxAdv (a ComboBox), DateTimePickerAdv (a
// DateTimePicker whose MinValue/MaxValue are clamped to the range it can show) and SuperToolTip
// (a ToolTip showing header and body, refreshed through UpdateToolTip when the pointer enters).
// The picker drops down the WinForms calendar, so its Calendar settings and DateCellQueryInfo
// (per-day styling) are kept but not shown.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms
{
    public enum ButtonAppearance { Metro }

    public partial class ButtonAdv : Button
    {
        public ButtonAppearance Appearance { get; set; }
        public Tools.ButtonTypes ButtonType { get; set; }
        public bool UseVisualStyle { get; set; }
    }

    public partial class FolderBrowser : Component
    {
        public string Description { get; set; }
        public string SelectLocation { get; set; }
        public string DirectoryPath { get; private set; }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var dlg = new FolderBrowserDialog { Description = Description, SelectedPath = SelectLocation ?? "" })
            {
                DialogResult result = dlg.ShowDialog(owner);
                if (result == DialogResult.OK) DirectoryPath = dlg.SelectedPath;
                return result;
            }
        }
    }
}

namespace Syncfusion.Windows.Forms.Tools
{
    public enum ButtonTypes { Browse }

    public partial class ComboBoxAdv : ComboBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public partial class DateTimePickerAdv : DateTimePicker, ISupportInitialize
    {
        public DateTimePickerAdv() { ShowCheckBox = true; }

        public event EventHandler CheckBoxCheckedChanged;

        public MonthCalendarAdv Calendar { get; } = new MonthCalendarAdv();
        public Color BorderColor { get; set; }
        public Image DropDownImage { get; set; }
        public DateTime MinValue { get { return MinDate; } set { MinDate = Clamp(value); } }
        public DateTime MaxValue { get { return MaxDate; } set { MaxDate = Clamp(value); } }
        /// <summary>The value, or null while the check box is cleared.</summary>
        public object BindableValue { get { return Checked ? (object)Value : null; } }

        private static DateTime Clamp(DateTime d)
        {
            return d < MinimumDateTime ? MinimumDateTime : d > MaximumDateTime ? MaximumDateTime : d;
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            // The WinForms picker reports check box clicks as value changes.
            if (Checked != lastChecked) { lastChecked = Checked; CheckBoxCheckedChanged?.Invoke(this, e); }
        }
        private bool lastChecked = true;

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public partial class MonthCalendarAdv : MonthCalendar, ISupportInitialize
    {
        public event DateCellQueryInfoEventHandler DateCellQueryInfo;

        public bool AllowMultipleSelection { get; set; }
        public CultureInfo Culture { get; set; }
        public Font DaysFont { get; set; }
        public Font HeaderFont { get; set; }
        public Font WeekFont { get; set; }
        public BrushInfo WeekInterior { get; set; }
        public DateTime[] SelectedDates { get; set; }
        public bool SizeToFit { get; set; }
        public ButtonAdv NoneButton { get; } = new ButtonAdv();
        public ButtonAdv TodayButton { get; } = new ButtonAdv();

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public delegate void DateCellQueryInfoEventHandler(object sender, DateCellQueryInfoEventArgs e);

    public partial class DateCellQueryInfoEventArgs : EventArgs
    {
        public object DateValue { get; set; }
        public DateCellStyleInfo Style { get; } = new DateCellStyleInfo();
    }

    public partial class DateCellStyleInfo
    {
        public DateCellFontInfo Font { get; } = new DateCellFontInfo();
        public Color TextColor { get; set; }
        public Color BackColor { get; set; }
        public bool Enabled { get; set; }
    }

    public partial class DateCellFontInfo { public bool Bold { get; set; } }

    public delegate void UpdateToolTipHandler(Component component, ref ToolTipInfo info);

    public partial class ToolTipInfo
    {
        public Color BackColor { get; set; }
        public ToolTipItem Header { get; } = new ToolTipItem();
        public ToolTipItem Body { get; } = new ToolTipItem();
        public ToolTipItem Footer { get; } = new ToolTipItem();
        public bool Separator { get; set; }

        internal string Text
        {
            get { return string.Join(Environment.NewLine, new[] { Header, Body, Footer }.Where(i => !i.Hidden && !string.IsNullOrEmpty(i.Text)).Select(i => i.Text)); }
        }
    }

    public partial class ToolTipItem
    {
        public string Text { get; set; }
        public Font Font { get; set; }
        public bool Hidden { get; set; }
    }

    public partial class SuperToolTip : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public SuperToolTip(Control owner) { }

        public event UpdateToolTipHandler UpdateToolTip;

        public int MaxWidth { get; set; }

        public void SetToolTip(Control control, ToolTipInfo info)
        {
            toolTip.SetToolTip(control, info.Text);
            control.MouseEnter += (s, e) =>
            {
                UpdateToolTip?.Invoke(control, ref info);
                toolTip.BackColor = info.BackColor;
                toolTip.SetToolTip(control, info.Text);
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
