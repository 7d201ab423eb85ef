// The advisor's settings page (page 1) and its shared settings and activity log, missing from the repository,
// written from their callers (Config.AppSettings is both the page control and the static settings).
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Config
{
    internal class AppSettings : UserControl
    {
        internal static bool UseBigBlinds;
        internal static bool ShowWinPercent;
        internal static ActivityLog ActivityLog = new ActivityLog();

        private readonly CheckBox bigBlindsBox = new CheckBox { Text = "Results in big blinds", AutoSize = true, Location = new System.Drawing.Point(10, 10) };
        private readonly CheckBox winPercentBox = new CheckBox { Text = "Show win percent", AutoSize = true, Location = new System.Drawing.Point(10, 35) };
        private string settingsName;
        internal bool Started;

        public AppSettings()
        {
            Controls.Add(bigBlindsBox);
            Controls.Add(winPercentBox);
            bigBlindsBox.CheckedChanged += (s, e) => UseBigBlinds = bigBlindsBox.Checked;
            winPercentBox.CheckedChanged += (s, e) => ShowWinPercent = winPercentBox.Checked;
        }

        internal void Load(string name)
        {
            settingsName = name;
            Reload();
        }

        internal void Reload()
        {
            bigBlindsBox.Checked = UseBigBlinds;
            winPercentBox.Checked = ShowWinPercent;
        }

        internal void Start() { Started = true; }
    }

    /// <summary>Progress messages and the steps marked done, as the host shows them.</summary>
    internal class ActivityLog
    {
        internal readonly List<string> Lines = new List<string>();
        internal readonly List<int> CompletedSteps = new List<int>();
        internal int CurrentTab;

        internal void Write(string text) { Lines.Add(text); Logger.Log(text); }
        internal void MarkStepComplete(bool reset, int step) { if (!CompletedSteps.Contains(step)) CompletedSteps.Add(step); }
        internal void Update(bool reset, int step) { MarkStepComplete(reset, step); }
        internal void SwitchTabs(bool reset, int step) { CurrentTab = step; MarkStepComplete(reset, step); }
    }
}
