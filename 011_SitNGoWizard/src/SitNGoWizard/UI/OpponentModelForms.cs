using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SitNGoWizard.OpponentModel;

namespace SitNGoWizard
{
    /// <summary>Names the opponent model that was changed.</summary>
    public class OpponentModelEventArgs : EventArgs
    {
        public OpponentModelEventArgs(string modelName) { ModelName = modelName; }

        public string ModelName { get; private set; }
    }
}

namespace SitNGoWizard.UI
{
    /// <summary>
    /// Shared body of the two model editors: the hand ranges of a rule based model (key → share of
    /// hands, -1 for unset), editable in a grid, saved with the model's own Save.
    /// </summary>
    public class HandRangeGrid : DataGridView
    {
        private RuleBasedOpponentModel m_model;

        public HandRangeGrid()
        {
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
            Columns.Add("Key", "Situation");
            Columns.Add("Range", "Hand range");
            Columns[0].ReadOnly = true;
        }

        public void Show(RuleBasedOpponentModel model, IEnumerable<int> keys)
        {
            m_model = model;
            Rows.Clear();
            if (null == model) return;
            foreach (int key in keys) Rows.Add(key, model.HandRanges[key]);
        }

        public void Save()
        {
            if (null == m_model) return;
            EndEdit();
            foreach (DataGridViewRow row in Rows)
                m_model.HandRanges[Convert.ToInt32(row.Cells[0].Value)] = Convert.ToDouble(row.Cells[1].Value);
            m_model.Save();
        }
    }

    /// <summary>Edits the user's custom opponent models; saving raises OpponentModelChanged.</summary>
    public class CustomOpponentModelForm : BaseForm
    {
        public delegate void OpponentModelEventHandler(object sender, OpponentModelEventArgs e);
        public event OpponentModelEventHandler OpponentModelChanged;

        private readonly ComboBox m_models = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 300 };
        private readonly HandRangeGrid m_grid = new HandRangeGrid { Location = new Point(12, 44), Size = new Size(436, 290) };

        public CustomOpponentModelForm(Form parent) : base(parent, "CustomOpponentModelForm")
        {
            Text = CommonStrings.Instance.OpponentModelingLabel;
            ClientSize = new Size(460, 380);
            Button save = new Button { Text = "Save", Location = new Point(373, 345) };
            save.Click += delegate { SaveModel(); };
            Controls.AddRange(new Control[] { m_models, m_grid, save });
            m_models.SelectedIndexChanged += delegate { ShowModel(); };
            foreach (string name in OpponentModelManager.Instance.CustomOpponentModelNames) m_models.Items.Add(name);
        }

        public string ModelName { get { return (string)m_models.SelectedItem; } }

        /// <summary>Selects the named model (if it is a custom one) for the given table.</summary>
        public void SetModel(string modelName, int playerCount, int playerIndex)
        {
            if (m_models.Items.Contains(modelName)) m_models.SelectedItem = modelName;
        }

        private void ShowModel()
        {
            CustomOpponentModel model;
            OpponentModelManager.Instance.CustomOpponentModels.TryGetValue(ModelName, out model);
            m_grid.Show(model, null == model ? new int[0] : (IEnumerable<int>)new List<int>(model.HandRanges.Keys));
        }

        public void SaveModel()
        {
            m_grid.Save();
            if (null != OpponentModelChanged) OpponentModelChanged(this, new OpponentModelEventArgs(ModelName));
        }
    }

    /// <summary>
    /// The hand range survey: for a tournament type and buy-in the user estimates the opponents'
    /// ranges in the survey's situations (asked in the survey's own order); saved to the survey
    /// folder.
    /// </summary>
    public class HandRangeSurveyForm : BaseForm
    {
        private readonly ComboBox m_type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 200 };
        private readonly ComboBox m_buyIn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(222, 12), Width = 120 };
        private readonly HandRangeGrid m_grid = new HandRangeGrid { Location = new Point(12, 44), Size = new Size(436, 290) };

        public HandRangeSurveyForm(Form parent) : base(parent, "HandRangeSurveyForm")
        {
            Text = HomePageStrings.Instance.HandRangeSurveyPrompt;
            ClientSize = new Size(460, 380);
            Button save = new Button { Text = "Save", DialogResult = DialogResult.OK, Location = new Point(373, 345) };
            save.Click += delegate { m_grid.Save(); };
            Controls.AddRange(new Control[] { m_type, m_buyIn, m_grid, save });
            m_type.Items.AddRange(CustomOpponentModel.TournamentTypeDisplayNames);
            m_buyIn.Items.AddRange(CustomOpponentModel.BuyInDisplayNames);
            m_type.SelectedIndexChanged += delegate { ShowSurvey(); };
            m_buyIn.SelectedIndexChanged += delegate { ShowSurvey(); };
        }

        public CustomOpponentModel Survey { get; private set; }

        private void ShowSurvey()
        {
            if (null == m_type.SelectedItem || null == m_buyIn.SelectedItem) return;
            RuleBasedOpponentModel.TournamentTypeEnum type = CustomOpponentModel.TournamentTypeFromDisplayName((string)m_type.SelectedItem);
            RuleBasedOpponentModel.BuyInEnum buyIn = CustomOpponentModel.BuyInFromDisplayName((string)m_buyIn.SelectedItem);
            Survey = OpponentModelManager.Instance.FindHandRangeSurvey(type, buyIn) ?? new CustomOpponentModel(type, buyIn);
            m_grid.Show(Survey, Survey.HandRangeKeys);
        }
    }
}
