using System;
using System.Drawing;
using SitNGoWizard.General;

namespace SitNGoWizard
{
    /// <summary>
    /// A single cell in the hand picker control.
    /// </summary>
    public class Cell
    {
        // Attributes
        private const int CELL_COUNT = 13;
        private string    m_hand;
        private int       m_row;
        private int       m_col;
        private bool      m_selected;

        // Control reference
        private HandPickerControl m_parent;

        /// <summary>
        /// Construct a new cell.
        /// </summary>
        public Cell(HandPickerControl parent, string hand, int row, int col, bool selected)
        {
            m_parent   = parent;
            m_hand     = hand;
            m_row      = row;
            m_col      = col;
            m_selected = selected;
        }

        /// <summary>
        /// Return the name of the cell.
        /// </summary>
        public string Hand
        {
            get { return m_hand; }
        }

        /// <summary>
        /// Return the rank of the cell.
        /// </summary>
        public int Rank
        {
            get
            {
                // Looked up on every read, so the value follows whichever ranking is current
                // rather than the one active when the cell was built.
                return HandRankingManager.Instance.CurrentHandRanking.ToHandRank(Hand);
            }
        }

        /// <summary>
        /// Get the name of the cell.
        /// </summary>
        public string Name
        {
            get { return m_hand; }
        }

        /// <summary>
        /// Get/Set the selected state for the cell.
        /// </summary>
        public bool Selected
        {
            get { return m_selected; }
            set { m_selected = value; }
        }

        /// <summary>
        /// Extents of this cell
        /// </summary>
        public Rectangle Extents
        {
            get
            {
                Point ul = UpperLeft;
                Point lr = LowerRight;
                return new Rectangle(ul.X, ul.Y, lr.X - ul.X, lr.Y - ul.Y);
            }
        }

        /// <summary>
        /// Upper left point for this cell
        /// </summary>
        public Point UpperLeft
        {
            get
            {
                // Multiplying before dividing spreads the rounding remainder across cells, so
                // adjacent cells share edges with no gaps or overlaps.
                int x = m_col * m_parent.Width / DeckUtil.RANKS.Length;
                int y = m_row * m_parent.Height / DeckUtil.RANKS.Length;
                return new Point(x, y);
            }
        }

        /// <summary>
        /// Lower right coordinates for this cell
        /// </summary>
        public Point LowerRight
        {
            get
            {
                int x = (m_col + 1) * m_parent.Width / DeckUtil.RANKS.Length;
                int y = (m_row + 1) * m_parent.Height / DeckUtil.RANKS.Length;
                return new Point(x, y);
            }
        }

        /// <summary>
        /// Get the brush used to draw the background of a cell.
        /// </summary>
        private Brush BackgroundBrush
        {
            get
            {
                Color color;
                // Selection overrides the positional tint; otherwise cells above the diagonal,
                // below it and on it (row equals column) each get their own colour.
                if (m_selected)
                {
                    color = SystemColors.Highlight;
                }
                else if (m_row < m_col)
                {
                    color = Color.FromArgb(191, 255, 255);
                }
                else if (m_row > m_col)
                {
                    color = Color.FromArgb(255, 242, 191);
                }
                else
                {
                    color = Color.FromArgb(255, 191, 239);
                }
                // A new brush is created on every read.
                return new SolidBrush(color);
            }
        }

        /// <summary>
        /// Get the brush used to draw the foreground of a cell.
        /// </summary>
        public Brush ForegroundBrush
        {
            get
            {
                if (m_selected)
                {
                    return SystemBrushes.HighlightText;
                }
                else
                {
                    return SystemBrushes.ControlText;
                }
            }
        }

        /// <summary>
        /// Draw a single cell, but only if it intersects the given clip rectangle.
        /// </summary>
        public void Draw(Graphics graphics, Rectangle clipRectangle)
        {
            // One pixel is taken off each dimension so the last cell's outline stays inside the
            // control. For example, Width 260 gives w 259, and column 1 spans x 19 to 39 (518 /
            // 13), a width of 20.
            int w = m_parent.Width - 1;
            int h = m_parent.Height - 1;

            // Compute cell coordinates
            int x1 = (m_col + 0) * w / CELL_COUNT;
            int y1 = (m_row + 0) * h / CELL_COUNT;
            int x2 = (m_col + 1) * w / CELL_COUNT;
            int y2 = (m_row + 1) * h / CELL_COUNT;
            int cw = x2 - x1;
            int ch = y2 - y1;
            Rectangle r = new Rectangle(x1, y1, cw, ch);

            // Only draw, if inside clip area
            if (Rectangle.Empty == clipRectangle ||
                true == clipRectangle.IntersectsWith(r))
            {
                // Fill background
                using (Brush background = BackgroundBrush)
                {
                    graphics.FillRectangle(background, r);
                }

                // Draw outline only
                Pen pen = this.Selected &&
                    m_parent.CurrentSelectionMode != HandPickerControl.SelectionModeEnum.ExcludeHands
                    ? SystemPens.Window
                    : SystemPens.WindowFrame;
                graphics.DrawRectangle(pen, r);

                string   sPos  = m_hand;
                SizeF    sz = graphics.MeasureString(sPos, m_parent.Font);

                // Reduce to smaller strings
                while (1 < sPos.Length && sz.Width > cw)
                {
                    sPos = sPos.Substring(0, sPos.Length - 1);
                    sz = graphics.MeasureString(sPos, m_parent.Font);
                }

                // Compute centered position
                x1 += (cw - (int)sz.Width) / 2;
                y1 += (ch - (int)sz.Height) / 2;

                // Draw centered position, width or height
                graphics.DrawString(sPos, m_parent.Font, ForegroundBrush,
                        new PointF(x1, y1));
            }
        }

        /// <summary>
        /// Return string version of cell information.
        /// </summary>
        public override string ToString()
        {
            // The rank is computed twice here, once for the range and once for display, and each
            // time it reads the current ranking.
            string strInfo =
                String.Format("Cell: {0}, loc={1},{2}, range={3:#.###}, rank={4}, selected={5}", 
                m_hand, m_row, m_col,
                HandRankingManager.Instance.CurrentHandRanking.ToHandRange(Rank), 
                Rank, m_selected.ToString());
            return strInfo;
        }
    }
}
