using System;
using System.Windows.Forms;
using Registration;

namespace ElbeNex
{
    /// <summary>
    /// First page (the user's queries): shows the progress of long runs and a status line, and
    /// says when the copy is unregistered.
    /// </summary>
    internal class UCStep1 : UserControl
    {
        internal static UCStep1 Instance;
        internal static bool HintsEnabled = true;

        internal Label progressLabel = new Label { AutoSize = true, Top = 10, Left = 10 };
        internal Panel progressPanel = new Panel { Top = 35, Left = 10, Height = 20, Width = 300, Visible = false };
        internal Label statusLabel = new Label { AutoSize = true, Top = 60, Left = 10 };
        internal Label demoLabel = new Label { AutoSize = true, Top = 85, Left = 10, ForeColor = System.Drawing.Color.Red, Text = "Unregistered copy" };
        internal int LastRefreshedStep;

        public UCStep1()
        {
            Instance = this;
            Controls.AddRange(new Control[] { progressLabel, progressPanel, statusLabel, demoLabel });
        }

        /// <summary>
        /// Reads ";;"-framed pairs: "&lt;lblProgress&gt;;;text;;&lt;lblProgress&gt;" sets the progress text,
        /// "&lt;pnlProgress&gt;;;True;;&lt;/pnlProgress&gt;" shows or hides the progress panel.
        /// </summary>
        internal void ReportProgress(string message)
        {
            string[] parts = message.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i + 1 < parts.Length; i++)
            {
                if (parts[i] == "<lblProgress>") progressLabel.Text = parts[i + 1];
                else if (parts[i] == "<pnlProgress>") progressPanel.Visible = parts[i + 1] == "True";
                else continue;
                i += 2;
            }
            Application.DoEvents();
        }

        /// <summary>Marks step page <paramref name="step"/> as changed and repaints.</summary>
        internal void RefreshStep(bool full, int step)
        {
            LastRefreshedStep = step;
            Refresh();
        }

        internal void SetStatusText(string text)
        {
            statusLabel.Text = text;
        }

        internal void RefreshState()
        {
            demoLabel.Visible = !RegistrationState.Registered;
        }
    }

    /// <summary>Second page (plots).</summary>
    internal class UCStep2 : UserControl { }

    /// <summary>The leak-search page: a search loads the leak history file and opens the leak view on it.</summary>
    internal class StepPanel : UserControl
    {
        internal bool Searching;

        internal void StartSearch()
        {
            Searching = true;
            Mainf.LoadLeakHistory();
            Searching = false;
            Imaging2.Catalog.Current.LeakView.ShowDialog();
        }

        internal void StopReset()
        {
            Searching = false;
        }
    }

    /// <summary>The page that runs every situation for the chosen source.</summary>
    internal class ContentPanel : UserControl
    {
        internal void RunAll()
        {
            Mainf.Instance.RunAllSituations();
        }
    }

    /// <summary>The update page.</summary>
    internal class UpdatePanel : UserControl { }

    /// <summary>The situation's detail grid; double-clicking a row replays its hand.</summary>
    internal class DetailGrid : DataGridView { }
}
