// The lost designer half of AlertPanel (page 6), rebuilt with the controls the code declares, looks up or
// wires, laid out plainly: view and table-type radios, the period, the 13x13 grid of starting hands,
// the alert summary and the hand grid. Initialize (called by Mainf) builds the hand labels.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using StringLookup;

namespace HandHistoryStats
{
    internal partial class AlertPanel
    {
        private System.ComponentModel.IContainer components;
        private RadioButton allPlayersRadio, registeredAllRadio, playerGroupRadio, fullRingRadio, shortHandedRadio, anyHandRadio, tableSizeRadio, sixMaxRadio;
        private RadioButton detailRadio, otherHandRadio;
        private RadioButton filterRadioA, filterRadioB, filterRadioC, filterRadioD;
        private ComboBox filterCombo;
        private Label rangeLabel, statusLabel, resultCaptionLabel, summaryLabel, hintLabel;
        private Button customRangeButton, helpButton;
        private Panel resultsPanel, alertScrollPanel;
        private DataGridView handGrid;
        private ToolTip labelTooltip;
        private DateRangeDialog dateRangeDialog;

        private List<string> playerNames = new List<string>();
        private List<string> selectedPlayerNames = new List<string>();
        private List<App.Controls.BorderedLabel> playerButtons = new List<App.Controls.BorderedLabel>();
        private ReportFilter customFilter;
        private bool filterApplied, refreshPending, suppressRefresh;
        private int previousRangeIndex;
        private DateTime rangeStart, rangeEnd;
        private int lastHandCount;
        private double lastBigBlinds, lastSecondaryResult, lastResultA, lastResultB;

        public AlertPanel()
        {
            InitializeComponent();
        }

        private RadioButton Radio(string text, int x, int y, EventHandler click)
        {
            RadioButton r = new RadioButton { Text = text, AutoCheck = false, Location = new Point(x, y), Size = new Size(110, 20) };
            r.Click += click;
            Controls.Add(r);
            return r;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            labelTooltip = new ToolTip(components);
            dateRangeDialog = new DateRangeDialog(true, false, true);
            SuspendLayout();
            Size = new Size(940, 500);
            allPlayersRadio = Radio("All", 5, 5, HandleViewChecked);
            registeredAllRadio = Radio("All (registered)", 115, 5, HandleViewChecked);
            playerGroupRadio = Radio("Group", 225, 5, HandleViewChecked);
            fullRingRadio = Radio("Full ring", 335, 5, HandleViewChecked);
            shortHandedRadio = Radio("Short-handed", 445, 5, HandleViewChecked);
            anyHandRadio = Radio("Any hand", 555, 5, HandleViewChecked);
            tableSizeRadio = Radio("Table size", 665, 5, HandleViewChecked);
            sixMaxRadio = Radio("6-max", 775, 5, HandleViewChecked);
            detailRadio = Radio("Detail", 5, 25, HandleNoOp);
            otherHandRadio = Radio("Other hand", 115, 25, HandleNoOp);
            detailRadio.Hide(); otherHandRadio.Hide();
            filterRadioA = Radio(GetTableTypeName(9), 5, 25, HandleFilterChecked);
            filterRadioB = Radio(GetTableTypeName(10), 115, 25, HandleFilterChecked);
            filterRadioC = Radio(GetTableTypeName(11), 225, 25, HandleFilterChecked);
            filterRadioD = Radio(GetTableTypeName(12), 335, 25, HandleFilterChecked);
            filterCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(445, 25), Size = new Size(150, 21) };
            filterCombo.Items.AddRange(new object[] { StringTable.Get(405314), "Selected", "Custom..." });
            filterCombo.SelectedIndex = 0;
            filterCombo.SelectedIndexChanged += HandleRangeSelectionChanged;
            customRangeButton = new Button { Text = "Period...", Location = new Point(600, 25), Size = new Size(80, 22) };
            customRangeButton.Click += HandleCustomRangeClick;
            rangeLabel = new Label { Location = new Point(685, 28), Size = new Size(200, 18) };
            helpButton = new Button { Text = "?", Location = new Point(890, 25), Size = new Size(25, 22) };
            helpButton.Click += HandleHelpClick;
            resultsPanel = new Panel { Location = new Point(5, 50), Size = new Size(13 * 36 + 2, 13 * 26 + 2) };
            resultsPanel.Resize += OnPanelResize;
            resultCaptionLabel = new Label { Location = new Point(490, 50), AutoSize = true };
            statusLabel = new Label { Location = new Point(600, 50), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            hintLabel = new Label { Location = new Point(490, 70), Size = new Size(440, 18), Visible = false };
            alertScrollPanel = new Panel { Location = new Point(490, 90), Size = new Size(440, 250), AutoScroll = true };
            alertScrollPanel.Paint += OnPanelPaint;
            summaryLabel = new Label { Location = new Point(5, 5), MaximumSize = new Size(410, 0), AutoSize = true };
            alertScrollPanel.Controls.Add(summaryLabel);
            handGrid = new DataGridView { Location = new Point(5, 395), Size = new Size(925, 100), AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false };
            string[] headers = { "Time", "Game", "Hole", "Preflop", "Flop", "Flop action", "Turn", "Turn action", "River", "River action", "Net", "Net (BB)", "Profit", "Position", "Preflop line", "Action", "All-in", "Equity", "Hand", "Stack", "Seat" };
            for (int i = 0; i < headers.Length; i++)
            {
                DataGridViewColumn c = i == 2 || i == 4 || i == 6 || i == 8 || i == 19 ? new DataGridViewImageColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                c.HeaderText = headers[i];
                handGrid.Columns.Add(c);
            }
            handGrid.Columns[10].Name = StringTable.Get(405464);
            handGrid.CellMouseClick += HandleCellClick;
            Controls.AddRange(new Control[] { filterCombo, customRangeButton, rangeLabel, helpButton, resultsPanel, resultCaptionLabel, statusLabel, hintLabel, alertScrollPanel, handGrid });
            VisibleChanged += HandleDeferredLoad;
            ResumeLayout(false);
        }

        /// <summary>Builds the 13x13 starting-hand labels (pairs on the diagonal, suited above, offsuit below), all selected, and loads when first shown.</summary>
        internal void Initialize()
        {
            string[] ranks = DataAccess.RecordLookup.Keywords;
            resultsPanel.Controls.Clear();
            playerNames.Clear();
            playerButtons.Clear();
            for (int row = 0; row < ranks.Length; row++)
                for (int col = 0; col < ranks.Length; col++)
                {
                    string name = row == col ? ranks[row] + ranks[col] : row < col ? ranks[row] + ranks[col] + "s" : ranks[col] + ranks[row] + "o";
                    App.Controls.BorderedLabel label = new App.Controls.BorderedLabel { Text = name, Location = new Point(col * 36, row * 26), Size = new Size(36, 26), BackColor = Color.White, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 6.5f) };
                    label.Tag = new DataAccess.RecordLookup(name) { Label = name };
                    label.MouseClick += OnPlayerClick;
                    label.MouseEnter += OnLabelHover;
                    label.MouseLeave += OnCursorReset;
                    resultsPanel.Controls.Add(label);
                    playerNames.Add(name);
                    playerButtons.Add(label);
                }
            selectedPlayerNames = new List<string>(playerNames);
            previousRangeIndex = filterCombo.SelectedIndex;
            rangeLabel.Text = dateRangeDialog.RangeText;
            refreshPending = true;
        }
    }
}
