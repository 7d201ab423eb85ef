using System;
using System.Drawing;
using System.Windows.Forms;
using AppConfiguration;

namespace CalleDor._
{
    /// <summary>Window holding a web browser: help pages, licence details and tutorial movies are shown in it.</summary>
    internal class HelpViewer : Form
    {
        public WebBrowser Browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };

        public HelpViewer()
        {
            Text = "Help";
            Size = new Size(680, 640);
            Controls.Add(Browser);
        }

        /// <summary>Opens a movie page; a movie file, when given, is passed to it as "file".</summary>
        public void PlayMovie(string url, string file, bool autoPlay)
        {
            Browser.Navigate(string.IsNullOrEmpty(file) ? url : url + "?file=" + Uri.EscapeDataString(file) + (autoPlay ? "&autostart=true" : ""));
        }

        /// <summary>Shows a movie from its playlist page.</summary>
        public void ShowContent(string file, string playlistUrl, bool autoPlay) { PlayMovie(playlistUrl, file, autoPlay); }
    }

    /// <summary>Asks for a licence key; the static pair asks for and stores the export folder.</summary>
    internal class KeyEntryDialog : Filters.OkCancelForm
    {
        private readonly TextBox keyBox;

        public KeyEntryDialog() : base("Enter key")
        {
            keyBox = Add(new TextBox());
            AddButtons();
        }

        public string GetKey() { return keyBox.Text; }

        /// <summary>Lets the user pick the export folder; empty when cancelled.</summary>
        public static string PromptFolder()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : "";
        }

        public static void SetFolder(string folder) { AppSettings.ExportFolder = folder; }
    }

    /// <summary>Told when a step needs the full licence: offers the upgrade.</summary>
    internal class UpgradeDialog : Form
    {
        public UpgradeDialog()
        {
            Text = "Upgrade";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            Controls.Add(new Label { Text = "This step is part of the full version.", Location = new Point(10, 15), Size = new Size(300, 40) });
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(235, 70) };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }

    /// <summary>First-run question whether to open the practice page (Yes) or not.</summary>
    internal class LicenseDialog : Form
    {
        public LicenseDialog()
        {
            Text = "ZalvoTra";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            Controls.Add(new Label { Text = "Open the practice page?", Location = new Point(10, 15), Size = new Size(300, 40) });
            Controls.Add(new Button { Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(150, 70) });
            Controls.Add(new Button { Text = "No", DialogResult = DialogResult.No, Location = new Point(235, 70) });
        }
    }

    /// <summary>Shown when the tutorial movie could not be loaded.</summary>
    internal class Mainf2 : Form
    {
        public Mainf2()
        {
            Text = "ZalvoTra";
            ClientSize = new Size(300, 80);
            Controls.Add(new Label { Text = "The tutorial could not be loaded.", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }

    /// <summary>Tells the user a report found no rows.</summary>
    internal static class EmptyResultNotifier
    {
        public static void Show() { MessageBox.Show("No data found for these criteria.", "ZalvoTra", MessageBoxButtons.OK, MessageBoxIcon.Information); }
    }

    /// <summary>Settings holders the control creates; no member of theirs is read.</summary>
    internal class SettingsStore { }

    internal class ProfileSource { }

    /// <summary>Step 4's panel; the preview content is not known, so it shows its title only.</summary>
    internal class PreviewPanel : UserControl
    {
        private readonly Label title = new Label { Dock = DockStyle.Top, Text = "Preview", Font = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold), Height = 30 };

        public void Initialize() { if (!Controls.Contains(title)) Controls.Add(title); }

        public void RefreshPreview() { Invalidate(); }
    }

    /// <summary>Counts nested busy sections (Begin/End); Reset starts over.</summary>
    internal static class BusyState
    {
        public static int Depth { get; private set; }
        public static bool IsBusy { get { return Depth > 0; } }
        public static void Reset() { Depth = 0; }
        public static void Begin() { Depth++; }
        public static void End() { if (Depth > 0) Depth--; }
    }

    /// <summary>Base32 (RFC 4648, no padding) of a string's UTF-8 bytes, for the serial sent in the licence-info query.</summary>
    internal static class SerialCodec
    {
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

        public static string Base32Encode(string text)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text ?? "");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            int buffer = 0, bits = 0;
            foreach (byte b in bytes)
            {
                buffer = (buffer << 8) | b; bits += 8;
                while (bits >= 5) { sb.Append(Alphabet[(buffer >> (bits - 5)) & 31]); bits -= 5; }
            }
            if (bits > 0) sb.Append(Alphabet[(buffer << (5 - bits)) & 31]);
            return sb.ToString();
        }
    }
}
