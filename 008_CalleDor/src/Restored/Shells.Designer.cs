// The lost designer halves of the small forms and controls whose code is only a constructor: the fields
// their code sets and an InitializeComponent that lays out the window plainly (their other controls are
// not in the repository).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CalleDor.Main
{
    internal partial class AboutForm { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "About"; } }
    internal partial class HelpForm { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Help"; } }
    internal partial class OptionsForm { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Options"; } }
    internal partial class PrintForm { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Print"; } }
    internal partial class ReportForm { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Report"; } }
    internal partial class StatusForm { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Status"; } }
    internal partial class NoteForm { private IContainer components; private string noteText; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Note"; } }
    internal partial class HistoryForm
    {
        private IContainer components;
        private bool isLoaded;
        private Panel overlayPanel;
        private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "History"; overlayPanel = new Panel { Dock = DockStyle.Fill }; Controls.Add(overlayPanel); }
    }
    internal partial class SerialKeyForm
    {
        private IContainer components;
        private KeyGenerateClassLibrary.KeyGenerate keyGenerator;
        private string encodedText, userName, serialKey, machineCode;
        private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Serial key"; }
    }
}

namespace CalleDor._5
{
    internal partial class CulminStakeDialog { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Stakes"; } }
    internal partial class InfoMessage { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Information"; } }
    internal partial class LBExporterMessage { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Export"; } }
    internal partial class RequestNewSerial { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Request a new serial"; } }
    internal partial class Temp { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); } }
    internal partial class TestPreview { private IContainer components; private void InitializeComponent() { components = new System.ComponentModel.Container(); Text = "Preview"; } }
    internal partial class LBCheckBox { private IContainer components; private bool isChecked; private void InitializeComponent() { components = new System.ComponentModel.Container(); Size = new Size(16, 16); } }
    internal partial class LBRadioButton { private IContainer components; private bool isChecked; private void InitializeComponent() { components = new System.ComponentModel.Container(); Size = new Size(16, 16); } }
    internal partial class PreflopCardLB { private bool isSelected; }
}

namespace CalleDor._5.Step_1
{
    /// <summary>The full-ring / 6-max switch: the slider label shows the current side.</summary>
    internal partial class FR6MaxSwitch
    {
        private IContainer components;
        private bool _is6Max;
        internal bool MoveSliderRight;
        private Label slider;
        private void InitializeComponent() { components = new System.ComponentModel.Container(); Size = new Size(80, 20); slider = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter }; Controls.Add(slider); }
        private void ApplySwitchState() { slider.Text = _is6Max ? "6-max" : "Full ring"; slider.TextAlign = MoveSliderRight ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft; }
    }
}

namespace CalleDor._5Limit
{
    internal partial class GraphThermometer { private bool shouldDraw; }
}

internal partial class PostgresConnection { private Npgsql.NpgsqlConnection con = new Npgsql.NpgsqlConnection(); }
