using System.Drawing;
using System.Windows.Forms;

namespace SitNGoWizard.UI
{
    /// <summary>Edits a game's blinds and ante, and whether the small blind was eliminated.</summary>
    public class BlindPicker : BaseForm
    {
        private readonly NumericUpDown m_small = Field(), m_big = Field(), m_ante = Field();
        private readonly CheckBox m_eliminated = new CheckBox { Text = "Small blind eliminated", AutoSize = true };

        private static NumericUpDown Field() { return new NumericUpDown { Maximum = 1000000, Width = 100 }; }

        public BlindPicker(Form parent, Game game) : base(parent, "BlindPicker")
        {
            m_small.Value = game.SmallBlind;
            m_big.Value = game.BigBlind;
            m_ante.Value = game.Ante;
            m_eliminated.Checked = game.SmallBlindEliminated;
            TableLayoutPanel body = new TableLayoutPanel { ColumnCount = 2 };
            body.Controls.AddRange(new Control[] { new Label { Text = "Small blind" }, m_small, new Label { Text = "Big blind" }, m_big,
                new Label { Text = "Ante" }, m_ante, m_eliminated });
            DialogLayout.Build(this, "Blinds", string.Empty, body, true);
        }

        public int SmallBlind { get { return (int)m_small.Value; } set { m_small.Value = value; } }
        public int BigBlind { get { return (int)m_big.Value; } set { m_big.Value = value; } }
        public int Ante { get { return (int)m_ante.Value; } set { m_ante.Value = value; } }
        public bool SmallBlindEliminated { get { return m_eliminated.Checked; } set { m_eliminated.Checked = value; } }
    }
}
