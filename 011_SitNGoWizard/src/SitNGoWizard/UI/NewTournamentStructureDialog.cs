using System.Drawing;
using System.Windows.Forms;

namespace SitNGoWizard.UI
{
    /// <summary>
    /// Asks for a new user-defined tournament structure: its site, the structure it starts as a
    /// copy of, and its description (which becomes its ID).
    /// </summary>
    public class NewTournamentStructureDialog : BaseForm
    {
        private readonly ComboBox m_site = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly ComboBox m_copyFrom = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly TextBox m_description = new TextBox { Width = 250 };

        public NewTournamentStructureDialog(IPokerSiteManager pokerSiteManager, Options appOptions) : base(null, "NewTournamentStructureDialog")
        {
            m_site.Items.AddRange(pokerSiteManager.PokerSiteIDs);
            m_site.SelectedIndexChanged += delegate
            {
                m_copyFrom.Items.Clear();
                m_copyFrom.Items.AddRange(pokerSiteManager.GetTournamentStructures(SiteID).ToArray());
                if (0 < m_copyFrom.Items.Count) m_copyFrom.SelectedIndex = 0;
            };
            TableLayoutPanel body = new TableLayoutPanel { ColumnCount = 2 };
            body.Controls.AddRange(new Control[] { new Label { Text = "Poker site" }, m_site, new Label { Text = "Copy of" }, m_copyFrom,
                new Label { Text = "Description" }, m_description });
            DialogLayout.Build(this, "New Tournament Structure", string.Empty, body, true);
            FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                e.Cancel = DialogResult.OK == DialogResult && (null == CopyFrom || 0 == Description.Length);
            };
        }

        public string SiteID { get { return (string)m_site.SelectedItem; } set { m_site.SelectedItem = value; } }
        public TournamentStructure CopyFrom { get { return (TournamentStructure)m_copyFrom.SelectedItem; } }
        public string Description { get { return m_description.Text.Trim(); } set { m_description.Text = value; } }
    }
}
