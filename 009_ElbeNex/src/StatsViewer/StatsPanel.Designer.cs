using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ElbeNex;
using GradeMeter;
using RecordExport;

namespace StatsViewer
{
    /// <summary>
    /// The missing half of the player-stats panel: its controls (under the names LoadStats uses),
    /// the analysis-history list, and the small handlers LoadStats calls.
    /// </summary>
    internal partial class StatsPanel
    {
        internal static StatsPanel Instance;

        /// <summary>Stats an unregistered copy may still grade at the BTN and CO positions.</summary>
        internal static List<string> ExcludedNames = new List<string>();

        /// <summary>The analysis history (Omaha rows of the leak-history file).</summary>
        internal RecordListForm StatsGrid = new RecordListForm();

        private bool udk3soIqso;           // a load is running
        private bool g1o3u7LbRp;           // analysed as hero
        private string g8E3RUu8By = "";    // analysed player's name
        private ComboBox dNbjqSNnLT = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 5, Top = 5, Width = 150 };
        private Panel YkdjxeEbjj = new Panel { Left = 5, Top = 35, Width = 560, Height = 600, AutoScroll = true };
        private HostControl nTijSoZAiq = new HostControl { Left = 160, Top = 5, Text = "Positions" };
        private PanelEx yPhjGpy6fg = new PanelEx { Left = 575, Top = 35, Width = 340, Height = 60 };
        private Label zegjCKyOud = new Label { Left = 575, Top = 100, AutoSize = true };
        private Label j2KjOv6vyt = new Label { Left = 575, Top = 125, AutoSize = true, Text = "Locked" };
        private Label RtJjIU3tOk = new Label { Left = 675, Top = 125, AutoSize = true, Text = "Visible" };
        private Label mRJjeIbfSL = new Label { Left = 775, Top = 125, AutoSize = true, Text = "Margin" };
        private Label jEMjfUHsPE = new Label { Left = 575, Top = 145, AutoSize = true };
        private Label rGJj9We6XL = new Label { Left = 675, Top = 145, AutoSize = true };
        private Label mWpjkllpv6 = new Label { Left = 775, Top = 145, AutoSize = true };
        private Label xBmjKRaysC = new Label { Left = 575, Top = 170, AutoSize = true };
        private PictureBox hPDjc227gR = new PictureBox { Left = 575, Top = 195, Width = 64, Height = 64, SizeMode = PictureBoxSizeMode.StretchImage };
        private Panel SoBjpxrDtx = new Panel { Left = 575, Top = 265, Width = 340, Height = 90 };
        private Label U7fj5Tkg2D = new Label { Left = 0, Top = 0, Width = 110, Height = 40 };
        private Label xXJjwEP1gT = new Label { Left = 115, Top = 0, Width = 110, Height = 40 };
        private Label QM2jHaMaYk = new Label { Left = 230, Top = 0, Width = 110, Height = 40 };
        private Label PvMjV7uwYy = new Label { Left = 575, Top = 360, AutoSize = true };
        private PictureBox l5ajQkXWCG = new PictureBox { Left = 575, Top = 385, Width = 16, Height = 16, Visible = false };

        public StatsPanel()
        {
            Instance = this;
            SoBjpxrDtx.Controls.AddRange(new Control[] { U7fj5Tkg2D, xXJjwEP1gT, QM2jHaMaYk });
            Controls.AddRange(new Control[] { dNbjqSNnLT, YkdjxeEbjj, nTijSoZAiq, yPhjGpy6fg, zegjCKyOud, j2KjOv6vyt, RtJjIU3tOk, mRJjeIbfSL,
                jEMjfUHsPE, rGJj9We6XL, mWpjkllpv6, xBmjKRaysC, hPDjc227gR, SoBjpxrDtx, PvMjV7uwYy, l5ajQkXWCG });
            dNbjqSNnLT.SelectedIndexChanged += RJV3v2fwwe;
        }

        internal static bool IsFreeStat(string statName)
        {
            return ExcludedNames.Contains(statName);
        }

        /// <summary>Reads each stat against the hero's or the ally's ranges.</summary>
        private void jEj3CB1mTV(ConfigModels.ConfigEntry entry, bool asHero)
        {
            entry.UseAlternate = asHero;
        }

        /// <summary>Lists one group of meters, one under the other.</summary>
        private void uSk3JekiDo(List<GradeMeterControl> meters)
        {
            YkdjxeEbjj.Controls.Clear();
            int top = 0;
            for (int i = 0; i < meters.Count; i++)
            {
                GradeMeterControl meter = meters[i];
                meter.Top = top;
                meter.ApplyBackground(i % 2 == 1);
                meter.UpdateDisplay();
                meter.Click -= rEw3YOg83U;
                meter.Click += rEw3YOg83U;
                YkdjxeEbjj.Controls.Add(meter);
                top += meter.Height;
            }
        }

        private void aW731JwBvQ(int hands)
        {
            zegjCKyOud.Text = hands + " hands";
        }

        /// <summary>Shows the chosen meter's stat in the preview.</summary>
        private void rEw3YOg83U(object sender, EventArgs e)
        {
            GradeMeterControl meter = (GradeMeterControl)sender;
            PvMjV7uwYy.Text = meter.Model.SourceKey;
            l5ajQkXWCG.Show();
            yPhjGpy6fg.Text = meter.Model.Description;
            yPhjGpy6fg.Tag = meter;
        }

        private void Yly3HpAiQ1()
        {
            if (StatViews.StatTableView.currentInstance != null)
                StatViews.StatTableView.currentInstance.ShowEntryDetails("", "", "", null, "", "", "");
        }

        /// <summary>Shows the meter group the sorting box selects.</summary>
        private void RJV3v2fwwe(object sender, EventArgs e)
        {
            List<List<GradeMeterControl>> groups = dNbjqSNnLT.Tag as List<List<GradeMeterControl>>;
            if (groups != null && dNbjqSNnLT.SelectedIndex >= 0 && dNbjqSNnLT.SelectedIndex < groups.Count)
                uSk3JekiDo(groups[dNbjqSNnLT.SelectedIndex]);
        }

        /// <summary>A new analysis of the hero over all dates.</summary>
        internal void StartAnalysis()
        {
            LoadStats(false, false, false, true, false, DateTime.MinValue, DateTime.MaxValue, "", 0, "", null, null, null, null, false);
        }

        /// <summary>Writes the analysis history (the leak-history file) to a file the user picks.</summary>
        internal void ExportAnalysisData()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            if (File.Exists(Mainf.LHfile) && dialog.ShowDialog() == DialogResult.OK) File.Copy(Mainf.LHfile, dialog.FileName, true);
        }

        /// <summary>Replaces the analysis history with a file the user picks and reloads it.</summary>
        internal void ImportAnalysisData()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() != DialogResult.OK) return;
            File.Copy(dialog.FileName, Mainf.LHfile, true);
            Mainf.LoadLeakHistory();
        }

        /// <summary>Opens the analysis history list.</summary>
        internal void ShowHandPlayer(object sender, EventArgs e)
        {
            StatsGrid.Show();
        }
    }
}
