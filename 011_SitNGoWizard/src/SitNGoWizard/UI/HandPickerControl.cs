using System;
using System.Drawing;
using System.Windows.Forms;
using SitNGoWizard.General;

namespace SitNGoWizard
{
    /// <summary>
    /// The 13×13 grid of starting hands (pairs on the diagonal, suited above, offsuit below). It
    /// shows a hand range as the hands ranked between the exclude and include ranges, or a single
    /// selected hand; clicking a cell selects that hand or moves the nearer range edge to it.
    /// </summary>
    public class HandPickerControl : UserControl
    {
        public enum SelectionModeEnum { IncludeHands, ExcludeHands, SingleHand }

        private readonly Cell[,] m_cells = new Cell[13, 13];
        private double m_include = 1.0, m_exclude = 0.0;
        private string m_selectedHand = string.Empty;

        public event HandRangeChangingHandler HandRangeChanging;
        public event HandRangeChangedHandler HandRangeChanged;
        public event HandChangedHandler HandChanged;

        public HandPickerControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            for (int row = 0; row < 13; row++)
                for (int col = 0; col < 13; col++)
                    m_cells[row, col] = new Cell(this, HandAt(row, col), row, col, false);
        }

        public static string HandAt(int row, int col)
        {
            string r = DeckUtil.RANKS;
            return row == col ? "" + r[row] + r[col] : row < col ? "" + r[row] + r[col] + "s" : "" + r[col] + r[row] + "o";
        }

        public SelectionModeEnum CurrentSelectionMode { get; set; }
        public bool ReadOnly { get; set; }
        public bool IncludeHandRangeEnabled { get; set; } = true;
        public bool ExcludeHandRangeEnabled { get; set; } = true;
        public double MinimumIncludeHandRange { get; set; }
        public double MaximumIncludeHandRange { get; set; } = 1.0;
        public double MinimumExcludeHandRange { get; set; }
        public double MaximumExcludeHandRange { get; set; } = 1.0;

        public double IncludeHandRange
        {
            get { return m_include; }
            set { m_include = value; m_selectedHand = string.Empty; SelectRange(); }
        }

        public double ExcludeHandRange
        {
            get { return m_exclude; }
            set { m_exclude = value; m_selectedHand = string.Empty; SelectRange(); }
        }

        public string SelectedHand
        {
            get { return m_selectedHand; }
            set
            {
                m_selectedHand = value ?? string.Empty;
                if (0 == m_selectedHand.Length) return;
                string hand = DeckUtil.NormalizeHand(m_selectedHand);
                foreach (Cell cell in m_cells) cell.Selected = cell.Hand == hand;
                Invalidate();
            }
        }

        /// <summary>Selects exactly the hands set in the 13×13 mask.</summary>
        public void SelectHands(bool[,] mask)
        {
            for (int row = 0; row < 13; row++)
                for (int col = 0; col < 13; col++)
                    m_cells[row, col].Selected = mask[row, col];
            Invalidate();
        }

        private void SelectRange()
        {
            HandRanking ranking = HandRankingManager.Instance.CurrentHandRanking;
            int include = ranking.ToHandRank(m_include), exclude = ranking.ToHandRank(m_exclude);
            foreach (Cell cell in m_cells) cell.Selected = cell.Rank > exclude && cell.Rank <= include;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (Cell cell in m_cells) cell.Draw(e.Graphics, e.ClipRectangle);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (ReadOnly || Width <= 0 || Height <= 0) return;
            int col = Math.Min(12, e.X * 13 / Width), row = Math.Min(12, e.Y * 13 / Height);
            Cell cell = m_cells[row, col];
            if (SelectionModeEnum.SingleHand == CurrentSelectionMode)
            {
                SelectedHand = cell.Hand;
                if (null != HandChanged) HandChanged(this, new HandPickerEventArgs(cell.Hand));
                return;
            }
            HandRanking ranking = HandRankingManager.Instance.CurrentHandRanking;
            double range = ranking.ToHandRange(cell.Rank);
            if (ExcludeHandRangeEnabled && (SelectionModeEnum.ExcludeHands == CurrentSelectionMode || !IncludeHandRangeEnabled))
                m_exclude = Math.Max(MinimumExcludeHandRange, Math.Min(MaximumExcludeHandRange, ranking.ToHandRange(cell.Rank - 1)));
            else if (IncludeHandRangeEnabled)
                m_include = Math.Max(MinimumIncludeHandRange, Math.Min(MaximumIncludeHandRange, range));
            SelectRange();
            HandPickerEventArgs args = new HandPickerEventArgs(m_include, m_exclude);
            if (null != HandRangeChanging) HandRangeChanging(this, args);
            if (null != HandRangeChanged) HandRangeChanged(this, args);
        }
    }
}
