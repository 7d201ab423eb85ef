using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using LookupTables;
using Reporting;

namespace OptionGrid
{
    /// <summary>
    /// The missing half of the hand-category grid: its option radios, the tile panel, the hands
    /// grid, the labels, and the small handlers the other halves call.
    /// </summary>
    internal partial class HandFilterControl
    {
        /// <summary>The date range and filter the last selection was loaded with.</summary>
        internal class DateRangeState
        {
            internal bool UseDateRange;
            internal string Filter = "";
            internal DateTime From = DateTime.MinValue;
            internal DateTime To = DateTime.MaxValue;
        }

        private RadioButton radioFirstFilter = new RadioButton { Text = "Post", Left = 5, Top = 5, AutoSize = true };
        private RadioButton radioSecondFilter = new RadioButton { Text = "Call", Left = 85, Top = 5, AutoSize = true };
        private RadioButton radioThirdFilter = new RadioButton { Text = "Raise", Left = 165, Top = 5, AutoSize = true };
        private RadioButton radioFour = new RadioButton { Text = "X", Left = 245, Top = 5, AutoSize = true };
        private RadioButton radioFifthFilterAlt = new RadioButton { Text = "Half", Left = 325, Top = 5, AutoSize = true };
        private RadioButton radioFifthFilter = new RadioButton { Text = "Pot", Left = 405, Top = 5, AutoSize = true };
        private RadioButton radioModeFirst = new RadioButton { Text = "Mode 1", Left = 5, Top = 30, AutoSize = true };
        private RadioButton radioModeSecond = new RadioButton { Text = "Mode 2", Left = 85, Top = 30, AutoSize = true };
        private RadioButton radioAllHands = new RadioButton { Text = "All hands", Left = 165, Top = 30, AutoSize = true };
        private Panel primaryGroup = new Panel { Left = 0, Top = 0, Width = 500, Height = 28 };
        private Panel secondaryGroup = new Panel { Left = 0, Top = 28, Width = 500, Height = 28 };
        private RadioButton[] primaryFilterRadios, secondaryFilterRadios;
        private ComboBox filterCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 510, Top = 5, Width = 150 };
        private Panel optionPanel = new Panel { Left = 5, Top = 60, Width = 660, Height = 300 };
        private DataGridView handsGrid = new DataGridView { Left = 5, Top = 365, Width = 930, Height = 280, AllowUserToAddRows = false, ReadOnly = true };
        private Label summaryLabel = new Label { Left = 670, Top = 60, AutoSize = true };
        private Label statusLabel = new Label { Left = 670, Top = 85, AutoSize = true };
        private Panel resultsPopup = new Panel { Left = 670, Top = 110, Width = 260, Height = 200, Visible = false };
        private ToolTip panelToolTip = new ToolTip();
        private List<CoverageNode> entries = new List<CoverageNode>();
        private BreachReports.BreachRecord loadedRecord;   // the record the selection was loaded for
        private int jo0iEdodK1;                          // the selected source index
        private DateRangeState dateRangeState = new DateRangeState();
        private bool isRefreshing;

        public HandFilterControl()
        {
            primaryFilterRadios = new RadioButton[] { radioFirstFilter, radioSecondFilter, radioThirdFilter, radioFour, radioFifthFilterAlt, radioFifthFilter };
            secondaryFilterRadios = new RadioButton[] { radioModeFirst, radioModeSecond, radioAllHands };
            primaryGroup.Controls.AddRange(primaryFilterRadios);
            secondaryGroup.Controls.AddRange(secondaryFilterRadios);
            foreach (RadioButton radio in secondaryFilterRadios) radio.Top = 5;
            // Fixed widths, so no radio's label covers the next radio's button.
            foreach (RadioButton radio in primaryFilterRadios) { radio.AutoSize = false; radio.Width = 78; }
            foreach (RadioButton radio in secondaryFilterRadios) { radio.AutoSize = false; radio.Width = 78; }
            filterCombo.Items.AddRange(new object[] { "First source", "Second source", "Database" });
            filterCombo.SelectedIndexChanged += OnFilterComboChanged;
            string[] columns = { "Time", "Game", "Hand", "Preflop", "Flop", "Flop action", "Turn", "Turn action", "River", "River action",
                Localization.Strings.Get(170870), "BB", "Amount", "Position", "Preflop action", "Action", "All-in", "Equity", "Hole cards", "Situation", "Comment" };
            foreach (string column in columns)
            {
                DataGridViewColumn gridColumn = column == "Hand" || column == "Flop" || column == "Turn" || column == "River" || column == "Situation"
                    ? (DataGridViewColumn)new DataGridViewImageColumn() : new DataGridViewTextBoxColumn();
                gridColumn.Name = gridColumn.HeaderText = column;
                handsGrid.Columns.Add(gridColumn);
            }
            Controls.AddRange(new Control[] { primaryGroup, secondaryGroup, filterCombo, optionPanel, handsGrid, summaryLabel, statusLabel, resultsPopup });
            Size = new Size(944, 664);
            // A click on an option loads its group: the filter radios the first, the mode radios the second.
            foreach (RadioButton radio in primaryFilterRadios) radio.Click += (s, e) => ResetPrimaryResults();
            foreach (RadioButton radio in secondaryFilterRadios) radio.Click += (s, e) => RefreshSecondaryResults();
            resultsPopup.Paint += DrawPanelBorder;
            CreateTiles();
        }

        /// <summary>
        /// One tile per hand field the hands are read by (HandResult.Entries), three to a row; a
        /// tile collects the hands whose tag is among the ids cached for its field.
        /// </summary>
        private void CreateTiles()
        {
            for (int i = 0; i < HandResult.Entries.Count; i++)
            {
                HandField field = HandResult.Entries[i];
                string name = HandResult.GetFieldName(field);
                CoverageNode node = new CoverageNode(name, field, name);
                node.Tags.AddRange(HandResult.GetCachedIntList(field, name));
                entries.Add(node);
                PanelEx tile = new PanelEx { Text = name, Tag = node, Left = 5 + i % 3 * 218, Top = 5 + i / 3 * 97, Width = 212, Height = 92 };
                tile.MouseClick += OnPanelClick;
                tile.MouseDown += OnPanelMouseDown;
                tile.MouseUp += OnPanelMouseUp;
                tile.MouseEnter += SetPanelToolTip;
                tile.MouseLeave += ResetCursorOnLeave;
                tile.Enter += OnPanelEnterNoOp;
                optionPanel.Controls.Add(tile);
            }
            ColorPanelsByResult();
        }

        private void UncheckPrimaryRadios()
        {
            foreach (RadioButton radio in primaryFilterRadios) radio.Checked = false;
        }

        private void UncheckSecondaryRadios()
        {
            foreach (RadioButton radio in secondaryFilterRadios) radio.Checked = false;
        }

        /// <summary>Shows the summed result of the loaded group, red when it is a loss.</summary>
        private void ShowTotal(double total, bool secondary)
        {
            summaryLabel.Text = Math.Round(total, 2).ToString();
            summaryLabel.ForeColor = total < 0 ? Color.DarkRed : Color.DarkGreen;
            statusLabel.Text = secondary ? radioModeFirst.Checked ? radioModeFirst.Text : radioModeSecond.Checked ? radioModeSecond.Text : radioAllHands.Text : "";
        }

        /// <summary>A new source reloads the group that was loaded last.</summary>
        private void OnFilterComboChanged(object sender, EventArgs e)
        {
            jo0iEdodK1 = filterCombo.SelectedIndex;
            if (isRefreshing) RefreshSecondaryResults();
            else ResetPrimaryResults();
        }
    }
}
