using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SitNGoWizard.General;
using SitNGoWizard.Localization;
using SitNGoWizard.Poker;

namespace SitNGoWizard.UI
{
    /// <summary>Plain layout shared by the small dialogs below: a text, a body control, OK (and Cancel).</summary>
    internal static class DialogLayout
    {
        public static void Build(Form form, string title, string text, Control body, bool cancel)
        {
            form.Text = title;
            form.ClientSize = new Size(460, null == body ? 170 : 380);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            Label label = new Label { Text = text ?? string.Empty, Location = new Point(12, 12), Size = new Size(436, null == body ? 110 : 48) };
            form.Controls.Add(label);
            if (null != body)
            {
                body.Location = new Point(12, 64);
                body.Size = new Size(436, 270);
                form.Controls.Add(body);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(cancel ? 292 : 373, form.ClientSize.Height - 35) };
            form.Controls.Add(ok);
            form.AcceptButton = ok;
            if (cancel)
            {
                Button no = new Button { Text = CommonStrings.Instance.CancelLabel, DialogResult = DialogResult.Cancel, Location = new Point(373, form.ClientSize.Height - 35) };
                form.Controls.Add(no);
                form.CancelButton = no;
            }
        }
    }

    /// <summary>Shows an HTML file (warnings, bug report instructions) with an OK button.</summary>
    public class HtmlMessageDialog : BaseForm
    {
        public HtmlMessageDialog(Form parent, string title, string fileName) : base(parent, "HtmlMessageDialog")
        {
            WebBrowser browser = new WebBrowser();
            DialogLayout.Build(this, title, string.Empty, browser, false);
            browser.Navigate(new Uri(Path.GetFullPath(fileName)));
        }
    }

    /// <summary>Introduces contributing statistics; "do not show again" clears the start-up setting.</summary>
    public class CollectStatisticsIntroductionForm : BaseForm
    {
        public CollectStatisticsIntroductionForm(Form parent) : base(parent, "CollectStatisticsIntroductionForm")
        {
            CheckBox doNotShow = new CheckBox { Text = "Do not show this again" };
            DialogLayout.Build(this, Messages.Instance.MessageBoxTitle,
                "You can help improve the opponent models by sending the hand ranges of your hand range surveys (Tools menu).", doNotShow, false);
            FormClosed += delegate
            {
                Properties.Settings.Default.ShowCollectStatsIntroduction = !doNotShow.Checked;
                Properties.Settings.Default.Save();
            };
        }
    }

    /// <summary>Tells the user that the program closes while the named poker client runs.</summary>
    public class PokerSiteShutdownWarningForm : BaseForm
    {
        public PokerSiteShutdownWarningForm(string pokerSiteName) : base(null, "PokerSiteShutdownWarningForm")
        {
            DialogLayout.Build(this, Messages.Instance.MessageBoxTitle,
                string.Format("The {0} client application is running. SitNGo Wizard will now close.", pokerSiteName), null, false);
        }
    }

    /// <summary>Asks whether translate links should be shown (Yes / No).</summary>
    public class LocalizedStringEditorIntroduction : BaseForm
    {
        public LocalizedStringEditorIntroduction(Form parent) : base(parent, "LocalizedStringEditorIntroduction")
        {
            DialogLayout.Build(this, CommonStrings.Instance.TranslateLabel,
                "Would you like to help translate SitNGo Wizard? Translate links will then appear in the program's windows.", null, true);
            ((Button)AcceptButton).DialogResult = DialogResult.Yes;
            ((Button)CancelButton).DialogResult = DialogResult.No;
        }
    }

    /// <summary>Edits the user's translations of one localization context.</summary>
    public class LocalizedStringEditor : BaseForm
    {
        private readonly DataGridView m_grid = new DataGridView { AllowUserToAddRows = false, RowHeadersVisible = false };

        public LocalizedStringEditor(Form parent, string contextName) : base(parent, "LocalizedStringEditor")
        {
            m_grid.Columns.Add("Key", "Key");
            m_grid.Columns.Add("Text", LocalizationManager.Instance.LanguageName);
            m_grid.Columns[0].ReadOnly = true;
            // Rows are "Context.Key"; an empty context name lists every context.
            foreach (KeyValuePair<string, Dictionary<string, string>> context in LocalizationManager.Instance.GetCopyOfContexts(LocalizationManager.CultureLevel.Default))
            {
                if (string.Empty != contextName && context.Key != contextName) continue;
                foreach (string key in context.Value.Keys)
                    m_grid.Rows.Add(context.Key + "." + key, LocalizationManager.Instance.GetLocalizedString(context.Key, key));
            }
            DialogLayout.Build(this, CommonStrings.Instance.TranslateLabel, contextName, m_grid, true);
        }

        /// <summary>The texts as edited, for SaveCurrentUserContexts.</summary>
        public Dictionary<string, Dictionary<string, string>> Contexts
        {
            get
            {
                Dictionary<string, Dictionary<string, string>> contexts = new Dictionary<string, Dictionary<string, string>>();
                foreach (DataGridViewRow row in m_grid.Rows)
                {
                    string[] name = ((string)row.Cells[0].Value).Split(new[] { '.' }, 2);
                    if (!contexts.ContainsKey(name[0])) contexts[name[0]] = new Dictionary<string, string>();
                    contexts[name[0]][name[1]] = (string)row.Cells[1].Value ?? string.Empty;
                }
                return contexts;
            }
        }

        public static DialogResult Show(Form parent, string contextName)
        {
            using (LocalizedStringEditor editor = new LocalizedStringEditor(parent, contextName))
            {
                DialogResult result = editor.ShowDialog(parent);
                if (DialogResult.OK == result)
                    LocalizationManager.Instance.SaveCurrentUserContexts(editor.Contexts, LicenseManager.LicenseID, false);
                return result;
            }
        }
    }

    /// <summary>Lists the log and the hand histories loaded, for a bug report by mail.</summary>
    public class BugReportForm : BaseForm
    {
        public BugReportForm(Form parent, IEnumerable<string> handHistoryFiles) : base(parent, "BugReportForm")
        {
            ListBox files = new ListBox();
            files.Items.Add(Path.Combine(Util.GetDataFolder(), "SitNGoWizard.exe.log.txt"));   // the log "/log" writes
            foreach (string file in handHistoryFiles) files.Items.Add(file);
            DialogLayout.Build(this, "Bug Report", "Please attach these files to your bug report:", files, false);
        }
    }

    /// <summary>Shows the licence state; "Verify license" asks the licence server again.</summary>
    public class LicenseManagementForm : BaseForm
    {
        private readonly Label m_state = new Label();

        public LicenseManagementForm(Form parent) : base(parent, "LicenseManagementForm")
        {
            Button verify = new Button { Text = Messages.Instance.VerifyLicenseMessage, AutoSize = true };
            verify.Click += delegate { LicenseManager.ValidateLicense(); ShowState(); };
            FlowLayoutPanel body = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown };
            m_state.AutoSize = true;
            body.Controls.Add(m_state);
            body.Controls.Add(verify);
            DialogLayout.Build(this, HomePageStrings.Instance.LicenseManagementPrompt, string.Empty, body, true);
            ShowState();
        }

        public string StateText { get { return m_state.Text; } }

        private void ShowState()
        {
            m_state.Text = string.Format("State: {0}\nLicense ID: {1}\nDays remaining: {2}", LicenseManager.CurrentState,
                0 <= LicenseManager.LicenseID ? LicenseManager.LicenseID.ToString() : "None", LicenseManager.ActiveDaysRemaining);
        }
    }

    /// <summary>Edits the edge table (Edge.Instance): rows are stacks in big blinds, columns positions.</summary>
    public class EdgeEditor : BaseForm
    {
        private const int POSITIONS = 10, STACKS = 20;
        private readonly DataGridView m_grid = new DataGridView { AllowUserToAddRows = false };

        public EdgeEditor(Form parent) : base(parent, "EdgeEditor")
        {
            for (int p = 0; p < POSITIONS; p++) m_grid.Columns.Add("p" + p, p.ToString());
            for (int s = 1; s <= STACKS; s++)
            {
                int row = m_grid.Rows.Add();
                m_grid.Rows[row].HeaderCell.Value = s.ToString();
                for (int p = 0; p < POSITIONS; p++) m_grid[p, row].Value = Edge.Instance.ComputeEdge(p, s);
            }
            DialogLayout.Build(this, "Edge", "Edge required to push, by position (columns) and stack in big blinds (rows).", m_grid, true);
            FormClosing += delegate
            {
                if (DialogResult.OK != DialogResult) return;
                for (int s = 1; s <= STACKS; s++)
                    for (int p = 0; p < POSITIONS; p++)
                        Edge.Instance.SetEdge(p, s, Convert.ToDouble(m_grid[p, s - 1].Value));
            };
        }
    }
}
