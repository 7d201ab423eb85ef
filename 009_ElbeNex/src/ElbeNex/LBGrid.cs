/*
 * A DataGridViewX that paints header cells, and optionally the first column, over a header image,
 * drawing their text in white. With UseLabels set, header-row and first-column text is shown by
 * transparent Label child controls instead. These labels are created during painting, found again
 * by their Tag, and moved by the scroll handler so they follow vertical scrolling.
 */
using System;
using DevComponents.DotNetBar.Controls;
using System.Drawing;
using System.Windows.Forms;
using ElbeNex.Properties;

namespace ElbeNex
{
    class LBGrid : DataGridViewX
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    

        /// <summary>
        /// When true, header-row and first-column text is shown by child labels rather than drawn
        /// on the cell.
        /// </summary>
        public bool UseLabels = false;
        /// <summary>
        /// Only affects drawn text: centred in the cell, or otherwise inset 2 px from the left
        /// edge.
        /// </summary>
        public bool AlignCenter = false;
        /// <summary>
        /// Treats column 0 of every data row as a header cell, with the same image and white text.
        /// </summary>
        public bool FirstColHeader = false;
        public LBGrid()
        {
            

            InitializeComponent();
            this.DoubleBuffered = true;
            this.Scroll += new ScrollEventHandler(LBGrid_Scroll);
        }

        /// <summary>
        /// Only labels whose Tag starts with '0' and whose second character isn't '-' are moved.
        /// These are column-0 data-row labels, since header-row tags end in "-1". The shift uses
        /// the first row's height for every row scrolled: with 22 px rows and a scroll from 0 to 3,
        /// a label moves up 66 px.
        /// </summary>
        private void LBGrid_Scroll(object sender, ScrollEventArgs e)
        {
            foreach (Control c in Controls)
                if (e.ScrollOrientation == ScrollOrientation.VerticalScroll && c is Label && c.Tag != null && c.Tag.ToString()[0] == '0' && c.Tag.ToString()[1] != '-')
                {
                    Label l = c as Label;
                    l.Location = new Point(l.Left, l.Top - Rows[0].Height * (e.NewValue - e.OldValue));
                }
        }

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (DesignTimeSupport.DesignModeHelper.IsRuntimeMode(this)) return;
        
            base.OnCellPainting(e);
            Graphics g = e.Graphics;
            // Row index -1 is the column-header row.
            if (e.RowIndex == -1 || (FirstColHeader && e.RowIndex >= 0 && e.ColumnIndex == 0))
            {
                g.DrawImage(Resources.gridHeader, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Width, e.CellBounds.Height);
                // Text is drawn here when labels are off, or for data-row cells outside column 0.
                // With UseLabels on, header-row and column-0 text comes from labels instead.
                if (e.Value != null && ((e.RowIndex != -1 && (e.ColumnIndex != 0 || !UseLabels)) || !UseLabels))
                {
                    Font font = new Font("", 8, FontStyle.Bold);
                    SizeF size = g.MeasureString(e.Value.ToString(), font);

                    g.DrawString(e.Value.ToString(), font,
                       Brushes.White,
                       new PointF(e.CellBounds.Left + (AlignCenter ?
                       (e.CellBounds.Width / 2 - size.Width / 2) : 2), e.CellBounds.Top +
                       e.CellBounds.Height / 2 - size.Height / 2));
                }
                // The Tag is the column index followed by the row index, so column 0, row 5 gives
                // "05". A label found by that Tag is reused, so each cell gets its labels only
                // once.
                if ((e.RowIndex == -1 || e.ColumnIndex == 0) && UseLabels)
                {
                    Label lable = null;
                    foreach (Control c in Controls)
                        if (c is Label && c.Tag != null && c.Tag.Equals(e.ColumnIndex.ToString()+e.RowIndex.ToString()))
                        {
                            lable = c as Label;
                            break;
                        }
                    if (lable == null)
                    { 
                        lable = new Label();
                        lable.BackColor = Color.Transparent;


                        // Only the first line goes in the main label. For "Mon\r\n12", it shows
                        // "Mon" and the second label shows "12".
                        if (e.Value != null)
                            if (e.Value.ToString().Contains(Environment.NewLine))
                                lable.Text = e.Value.ToString().Substring(0,e.Value.ToString().IndexOf(Environment.NewLine));
                            else
                                lable.Text = e.Value.ToString();
                        lable.ForeColor = Color.White;
                        lable.Font = new Font("", lable.Text.Contains("✗✮") ? 7 : 8, FontStyle.Bold);

                        // Data-row labels take the top four sixths of the cell, leaving room for
                        // the smaller second label below.
                        lable.Size = new Size(e.CellBounds.Width, e.RowIndex == -1 ? e.CellBounds.Height : 4*e.CellBounds.Height / 6);
                        lable.TextAlign = ContentAlignment.MiddleCenter;
                        lable.Tag = e.ColumnIndex.ToString() + e.RowIndex.ToString();
                       
                        if (e.RowIndex != -1)
                        {
                            Label lable2 = new Label();
                            lable2.Font = new Font("", 6, FontStyle.Bold);
                            lable2.Size = new Size(e.CellBounds.Width, (e.CellBounds.Height+2) / 3);
                            lable2.TextAlign = ContentAlignment.MiddleCenter;
                            lable2.ForeColor = Color.White;
                            lable2.BackColor = Color.Transparent;

                            if (e.Value != null && e.Value.ToString().Contains(Environment.NewLine))
                                lable2.Text = e.Value.ToString().Substring(e.Value.ToString().IndexOf(Environment.NewLine) + 2);

                            lable2.Tag = lable.Tag;
                            // 6.5/13 is one half, so with a 30 px row the 10 px second label
                            // starts 15 px down.
                            lable2.Location = new Point(e.CellBounds.Left,(int)(e.CellBounds.Top + 6.5*e.CellBounds.Height / 13f));
                            Controls.Add(lable2);

                        }
                        Controls.Add(lable);
                        lable.Location = new Point(e.CellBounds.Left, e.CellBounds.Top);
                    }
                }

                // Marking the event handled makes this custom painting replace the grid's default
                // painting for these cells.
                e.Handled = true;
            }
        }
    }
}
