/*
 * Draws one row of a report from the ConfigEntry in Model: a progress bar on a numeric scale of
 * 0.._x_range for Model.Factor, two labelled markers above it for a pair of base values, rows of
 * range markers below it, and a grade image and text on the right. UpdateDisplay is the entry
 * point and needs Model set first; the parameterless constructor leaves Model null and does not
 * wire the mouse forwarding. setMetricValues picks _x_range and positions every scale-bound label,
 * exPanel_Paint draws the marker rows through drawDot, and drawDot records each marker in
 * _draw_rects for the tooltip hit-test in exPanel_MouseMove. The zoom buttons step _x_range by 10
 * within 10..100 through visibilityofArrows, which re-runs the layout and clears the recorded
 * markers.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GradeMeter
{
    partial class GradeMeterControl : UserControl
    {
        public GradeMeterControl()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
        }

        public GradeMeterControl(ConfigModels.ConfigEntry met)
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            // Wires the mouse forwarding before Model is assigned; the handlers do not read Model,
            // so this order is harmless.
            Commonfunctions();
            this.Model = met;
        }

        /// <summary>
        /// Re-raises clicks and mouse-enter from the panel and its direct children as this
        /// control's own events, so a container can handle the whole row as one control.
        /// lblBarValue sits inside progressBar1, not directly in panelEx1, so the loop misses it
        /// and it is wired separately. Controls nested deeper, such as the labels inside
        /// metricPanel, are not wired.
        /// </summary>
        private void Commonfunctions()
        {
            this.panelEx1.MouseClick += new MouseEventHandler(ex_MouseClick);
            this.panelEx1.MouseEnter += new EventHandler(ex_MouseEnter);
            this.panelEx1.MouseLeave += new EventHandler(ZalvoTraReportMetric_MouseLeave);
            foreach(Control c in this.panelEx1.Controls)
            {
                c.MouseClick += new MouseEventHandler(ex_MouseClick);
                c.MouseEnter += new EventHandler(ex_MouseEnter);
            }
            lblBarValue.MouseClick += new MouseEventHandler(ex_MouseClick);
            lblBarValue.MouseEnter += new EventHandler(ex_MouseEnter);
        }

        private void ZalvoTraReportMetric_MouseLeave(object sender, EventArgs e)
        {
            this.OnMouseLeave(e);

        }

        private void ex_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }

        private void ex_MouseEnter(object sender, EventArgs e)
        {
            this.OnMouseEnter(e);
        }

        /// <summary>
        /// Draws vertical black lines at the left and right edges of the control's height, framing
        /// the row.
        /// </summary>
        private void ZalvoTraReportMetric_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen p = new Pen(Brushes.Black, 1);
            g.DrawLine(p, 0, 0, 0, Height);
            g.DrawLine(p, Width, 0, Width, Height);
        }

        /// <summary>
        /// Darkens the panel gradient and sets _inverted so that ApplyBackground leaves the row
        /// colours alone until ClearHighlight runs.
        /// </summary>
        public void Highlight()
        {
            _inverted = true;
            panelEx1.Style.BackColor1.Color = Color.DarkGray;
            panelEx1.Style.BackColor2.Color = Color.DimGray;
        }

        public void ClearHighlight()
        {
            _inverted = false;
            panelEx1.Style.BackColor1.Color = Color.WhiteSmoke;
            panelEx1.Style.BackColor2.Color = Color.LightGray;
        }

        /// <summary>
        /// Alternates the control's back colour for striped rows, with normalColor for odd rows and
        /// colorLight for even ones, unless the row is highlighted.
        /// </summary>
        public void ApplyBackground(bool odd)
        {
            if (_inverted)
                return;

            this.BackColor = odd ? normalColor : colorLight;
        }

        /// <summary>
        /// Uses this control's Width and Height rather than the panel's, so the edge lines match
        /// those drawn by ZalvoTraReportMetric_Paint.
        /// </summary>
        private void panelEx1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen p = new Pen(Brushes.Black, 1);
            g.DrawLine(p, 0, 0, 0, Height);
            g.DrawLine(p, Width, 0, Width, Height);
        }

        public void UpdateDisplay()
        {
            // Cuts the key at its first capital "I" for display, so "AB3I7" shows "AB3". A key
            // that starts with "I" gives an empty label.
            if (Model.SourceKey.Contains("I"))
                lblDrop.Text = Model.SourceKey.Substring(0, Model.SourceKey.IndexOf("I"));
            else
                lblDrop.Text = Model.SourceKey;
            // In this branch the bar is zeroed, and lblBarValue is stretched over the whole bar
            // and centred so it works as a message banner. Every scale, zoom and grade element is
            // hidden.
            if (IsInvalid || Model.IsEnabled)
            {
                progressBar1.Value = 0;
                lblBarValue.AutoSize = false;
                lblBarValue.Location = new System.Drawing.Point(0, 0);
                lblBarValue.Size = progressBar1.Size;
                lblBarValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                lblBarValue.Text = IsInvalid ? "Invalid Data" : "Data Limit";
                lblBarValue.ForeColor = System.Drawing.Color.DarkRed;
                lblBarValue.Show();
                metricPanel.Hide();
                exPanel.Hide();
                zoomOut.Hide();
                zoomIn.Hide();
                lblGrade.Hide();
                zalvoTraGradePicBox.Hide();
            }
            else
            {
                // Both visibilityofArrows calls pass skipRange true, so they leave _x_range
                // untouched and only show zoomIn and then zoomOut. After them both buttons are
                // visible, whichever one setMetricValues hid.
                setMetricValues(true);
                visibilityofArrows(false, true);
                visibilityofArrows(true, true);
                // Exactly one right-hand indicator is shown. IsLocked takes precedence over
                // IsVisible, and value_lbl is the fallback.
                if (Model.IsLocked)
                    scorePicBox.Show();
                else if (Model.IsVisible)
                    arrowsPicBox.Show();
                else
                    value_lbl.Show();
                // A Margin of -1.0 is treated as a missing value and shown as red "n/r". The red
                // colour is not reset when a later call has a real margin.
                if (Model.Margin != -1.0)
                    lblGrade.Text = Model.Margin.ToString();
                else
                {
                    lblGrade.ForeColor = Color.Red;
                    lblGrade.Text = "n/r";
                }
                Image selGrade = GradeImageFor(Model.Threshold);
                zalvoTraGradePicBox.Image = selGrade;
            }
        }

        /// <summary>
        /// Rounds to one decimal and then maps bands of consecutive tenths to images, so there is
        /// no gap between bands. For example, 9.74 rounds to 9.7 and gives the A image, and 8.96
        /// rounds to 9.0 and gives A minus. Anything above 10 or below 5.1 after rounding falls
        /// through to the F image.
        /// </summary>
        internal static Image GradeImageFor(double grade)
        {
            grade = Math.Round(grade, 1);
            if (grade >= 9.8 && grade <= 10)
            {
                return ElbeNex.Properties.Resources.grade_circled_a_plus_pt_res;
            }
            else if (grade >= 9.3 && grade <= 9.7)
            {
                return ElbeNex.Properties.Resources.grade_circled_a_pt_res;
            }
            else if (grade >= 9 && grade <= 9.2)
            {
                return ElbeNex.Properties.Resources.grade_circled_a_minus_pt_res;
            }
            else if (grade >= 8.6 && grade <= 8.9)
            {
                return ElbeNex.Properties.Resources.grade_circled_b_plus_pt_res;
            }
            else if (grade >= 8 && grade <= 8.5)
            {
                return ElbeNex.Properties.Resources.grade_circled_b_pt_res;
            }
            else if (grade >= 7.6 && grade <= 7.9)
            {
                return ElbeNex.Properties.Resources.grade_circled_b_minus_pt_res;
            }
            else if (grade >= 7.2 && grade <= 7.5)
            {
                return ElbeNex.Properties.Resources.grade_circled_c_plus_pt_res;
            }
            else if (grade >= 6.6 && grade <= 7.1)
            {
                return ElbeNex.Properties.Resources.grade_circled_c_pt_res;
            }
            else if (grade >= 6.3 && grade <= 6.5)
            {
                return ElbeNex.Properties.Resources.grade_circled_c_minus_pt_res;
            }
            else if (grade >= 6 && grade <= 6.2)
            {
                return ElbeNex.Properties.Resources.grade_circled_d_plus_pt_res;
            }
            else if (grade >= 5.5 && grade <= 5.9)
            {
                return ElbeNex.Properties.Resources.grade_circled_d_pt_res;
            }
            else if (grade >= 5.1 && grade <= 5.4)
            {
                return ElbeNex.Properties.Resources.grade_circled_d_minus_pt_res;
            }
            else
            {
                return ElbeNex.Properties.Resources.grade_circled_f_pt_res;
            }
        }

        /// <summary>
        /// With shouldInitialize true it chooses the scale. The scale is 10 when Factor and both
        /// base values are at most 10, and widens to 20 when GetBaseLeft() is between 7 and 10.
        /// Otherwise it is 20 when all three are at most 20, widening to 30 when GetBaseLeft() is
        /// between 17 and 20. Otherwise the current _x_range is kept, which is 100 on a fresh
        /// control. With shouldInitialize false it keeps _x_range and only re-lays out.
        /// </summary>
        private void setMetricValues(bool shouldInitialize)
        {
            double you = Model.UseAlternate ? Model.BaseTop : Model.BaseBottom;
            double avg = Model.UseAlternate ? Model.BaseLeft : Model.BaseRight;
            if (shouldInitialize)
            {
                if (Model.Factor <= 10 && you <= 10 && avg <= 10)
                {
                    metricPanel.Width = 445;
                    _x_range = (Model.GetBaseLeft() >= 7) && (Model.GetBaseLeft() <= 10) ? 20 : 10;
                    zoomIn.Show();
                    zoomOut.Show();
                }
                else if (Model.Factor <= 20 && you <= 20 && avg <= 20)
                {
                    metricPanel.Width = 445;
                    _x_range = (Model.GetBaseLeft() >= 17) && (Model.GetBaseLeft() <= 20) ? 30 : 20;
                    zoomIn.Show();
                    zoomOut.Show();
                }
                else
                {
                    metricPanel.Width = 460;
                    zoomIn.Hide();
                    zoomOut.Show();
                }
            }
            else
            {
                metricPanel.Width = _x_range == 100 ? 460 : 445;
            }
            // Factor is truncated to int before scaling, and the division is integer. With Factor
            // 7.8 and range 10 the bar shows 7*100/10 = 70, and any factor beyond the range is
            // capped at 100.
            progressBar1.Value = Math.Min(100, ((int)Model.Factor * 100) / _x_range); //Progress Bar always runs from 0 to 100 to cover the whole width.
            // Converts a value to metricPanel x. The offset of 15 is progressBar1.Left (118) minus
            // metricPanel.Left (103), and the bar's 430 px are spread over _x_range units. With
            // range 10 a value of 6 lands at 15 + 6*43 = 273, and the label is then shifted left
            // by half its width to centre it.
            double youLoc = 15 + (you * ((double)progressBar1.Width / (double)_x_range));
            lblY1.Text = you.ToString();
            double halfLblWidth = youLoc - (lblY1.Width / 2);
            double halfLblWidth1 = youLoc - (lblY2.Width / 2);
            lblY1.Location = new Point((int)(halfLblWidth), lblY1.Location.Y);
            lblY2.Location = new Point((int)(halfLblWidth1), lblY2.Location.Y);
            double avgLoc = 15 + (avg * ((double)progressBar1.Width / (double)_x_range));
            lblX1.Text = avg.ToString();
            halfLblWidth = avgLoc - (lblX1.Width / 2);
            halfLblWidth1 = avgLoc - (lblX2.Width / 2);
            lblX1.Location = new Point((int)(halfLblWidth), lblX1.Location.Y);
            lblX2.Location = new Point((int)(halfLblWidth1), lblX2.Location.Y);
            if (Model.IsLocked)
            {
                // exDrop lives inside progressBar1, so its x is in bar coordinates with no offset.
                // dropPicBox is in panelEx1, so it receives the same spot shifted by the bar's
                // left edge.
                exDrop.Location = new Point((int)(Model.Factor * ((double)progressBar1.Width / (double)_x_range) - (exDrop.Width / 2)), exDrop.Location.Y);
                DropVal.Text = Math.Round(Model.Factor, 2).ToString();
                toolTip1.SetToolTip(DropVal, DropVal.Text);
                toolTip1.ToolTipTitle = Model.SourceKey + " Drop";
                toolTip1.ToolTipIcon = ToolTipIcon.Warning;
                dropPicBox.Location = new Point(progressBar1.Location.X + exDrop.Left, dropPicBox.Location.Y);
                lblDescription.Text = DropVal.Text;
                // Hides the outer drop marker once its left edge is past the bar's right end,
                // which happens when Factor exceeds the scale.
                if (dropPicBox.Location.X > progressBar1.Left + progressBar1.Width)
                    dropPicBox.Hide();
                else
                {
                    dropPicBox.SendToBack();
                    exDrop.Show();
                    dropPicBox.Show();
                }
            }
            else
            {
                // When not locked, the rounded factor is shown as text centred at the bar position
                // of Factor instead of the drop markers.
                lblBarValue.Text = Math.Round(Model.Factor, 2).ToString();
                lblBarValue.Location = new Point(((int)(Model.Factor * ((double)progressBar1.Width / (double)_x_range))) - (lblBarValue.Width / 2), lblBarValue.Location.Y);
                lblBarValue.Show();
            }
            // When the left edge of the average label lies within the span of the other label, it
            // is raised one pixel at a time until its bottom is above lblY1.Top + 3. With the
            // designer positions (both at y 12, height 13) it stops at y 1, bottom 14.
            if (lblX1.Left >= lblY1.Left && lblX1.Left <= lblY1.Right)
            {
                while (lblX1.Bottom >= lblY1.Top + 3)
                {
                    lblX1.Location = new Point(lblX1.Location.X, lblX1.Location.Y - 1);
                }
            }
            // If the average label starts past the panel's width, the scale is widened by 10 and
            // laid out again. The recursive call passes false, so this widening happens at most
            // once per initialisation.
            if (shouldInitialize && lblX1.Left > metricPanel.Width)
            {
                _x_range = _x_range + 10;
                setMetricValues(false);
            }
        }

        private void exDrop_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Converts the pair (you, my) to exPanel x positions with the same per-unit scale as the
        /// bar. start_point is the bar's left edge in exPanel coordinates, 118 - 103 = 15 with the
        /// designer layout. It draws end ticks from the top down to rec_y, a bar between them and a
        /// filled dot of radius 2.5 at the midpoint.
        /// </summary>
        private void drawDot(double you, double my, double yoursd, Graphics g, int rec_y, Color color)
        {
            Pen p = Pens.Black;
            Pen dotted_pen = new Pen(Color.Black);
            dotted_pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            Brush b = new SolidBrush(color);
            int start_point = progressBar1.Left - exPanel.Left;
            float you_start = (float)(start_point + you * ((double)progressBar1.Width / (double)_x_range));
            float you_end = (float)(start_point + my * ((double)progressBar1.Width / (double)_x_range));
            float center = (float)(you_start + (you_end - you_start) / 2);
            float rad = 2.5f;
            g.DrawLine(p, you_start, 0, you_start, rec_y);
            g.DrawLine(p, you_end, 0, you_end, rec_y);
            // When the span starts inside the scale but ends beyond it, the first two thirds of
            // the way from you_start to the panel's right edge are drawn solid and the rest
            // dotted. For width 445 and you_start 100, the solid part ends at 100 + 2*(345/3) =
            // 330.
            if (you < _x_range && my > _x_range)
            {
                g.DrawLine(p, you_start, rec_y, you_start + 2 * ((exPanel.Width - you_start) / 3), rec_y);
                g.DrawLine(dotted_pen, you_start + 2 * ((exPanel.Width - you_start) / 3), rec_y, you_end, rec_y);
            }
            else
            {
                g.DrawLine(p, you_start, rec_y, you_end, rec_y);
            }
            g.FillEllipse(b, center - rad, rec_y - rad, rad * 2, rad * 2);
            // Records the dot for hit-testing in exPanel_MouseMove. A marker is skipped when the
            // list already contains an equal one, which keeps repeated paints from adding
            // duplicates.
            MarkerPoint rect = new MarkerPoint(you, my, yoursd, new Point((int)center, rec_y), rad);
            if (!_draw_rects.Contains(rect))
                _draw_rects.Add(rect);

        }

        /// <summary>
        /// Drops a vertical line from the centre of each value label down to the bottom of
        /// metricPanel, pointing at its spot on the bar.
        /// </summary>
        private void ZalvoTraReportMetric_Paint_1(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen p = new Pen(Brushes.Black, 1);
            g.DrawLine(p, lblY1.Location.X + (lblY1.Width / 2), lblY1.Bottom, lblY1.Location.X + (lblY1.Width / 2), metricPanel.Height);
            g.DrawLine(p, lblX1.Location.X + (lblX1.Width / 2), lblX1.Bottom, lblX1.Location.X + (lblX1.Width / 2), metricPanel.Height);
        }

        /// <summary>
        /// Draws three rows of range markers: green at y 15, which needs exactly 3 ranges and 3
        /// values, then blue at y 20 and red at y 25, which each need exactly 4 of both. A row with
        /// any other count is skipped. UseAlternate chooses which lists of Model feed each row. An
        /// exception stops the remaining rows and is discarded, so painting never throws.
        /// </summary>
        private void exPanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                List<double[]> grid_pts;
                List<double> grid_sds;
                if (Model.UseAlternate)
                {
                    grid_pts = Model.PrimaryRanges;
                    grid_sds = Model.PrimaryValues;
                }
                else
                {
                    grid_pts = Model.AltPrimaryRanges;
                    grid_sds = Model.AltPrimaryValues;
                }
                if (grid_pts.Count == 3 && grid_sds.Count == 3)
                {
                    double[] point;
                    for (int i = 0; i < 3; i++)
                    {
                        point = grid_pts[i];
                        drawDot(point[0], point[1], grid_sds[i], g, 15, Color.Green);
                    }
                }
                if (Model.UseAlternate)
                {
                    grid_pts = Model.AltSecondaryRanges;
                    grid_sds = Model.AltSecondaryValues;
                }
                else
                {
                    grid_pts = Model.AltTertiaryRanges;
                    grid_sds = Model.AltTertiaryValues;
                }
                if (grid_pts.Count == 4 && grid_sds.Count == 4)
                {
                    double[] point;
                    for (int i = 0; i < 4; i++)
                    {
                        point = grid_pts[i];
                        drawDot(point[0], point[1], grid_sds[i], g, 20, Color.Blue);
                    }
                }
                if (Model.UseAlternate)
                {
                    grid_pts = Model.SecondaryRanges;
                    grid_sds = Model.SecondaryValues;
                }
                else
                {
                    grid_pts = Model.TertiaryRanges;
                    grid_sds = Model.TertiaryValues;
                }
                if (grid_pts.Count == 4 && grid_sds.Count == 4)
                {
                    double[] point;
                    for (int i = 0; i < 4; i++)
                    {
                        point = grid_pts[i];
                        drawDot(point[0], point[1], grid_sds[i], g, 25, Color.Red);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Hit-tests the pointer against a square of half-size rectangleSize around each recorded
        /// dot, and the first match wins. The tooltip is shown only when the matched marker differs
        /// from last_rect, so moving within one dot does not re-show it. The casts to Object make
        /// this a reference comparison.
        /// </summary>
        private void exPanel_MouseMove(object sender, MouseEventArgs e)
        {
            metricTip.ReshowDelay = 1;
            metricTip.AutomaticDelay = 1;
            metricTip.AutoPopDelay = 10000;
            bool is_rect_matched_found = false;
            foreach (MarkerPoint rect in _draw_rects)
            {
                if (e.X >= (rect.mousePoint.X - rect.rectangleSize) && e.X <= (rect.mousePoint.X + rect.rectangleSize) && e.Y >= (rect.mousePoint.Y - rect.rectangleSize) && e.Y <= (rect.mousePoint.Y + rect.rectangleSize))
                {
                    if (last_rect == null || ((Object)last_rect) != ((Object)rect))
                    {
                        metricTip.ToolTipTitle = "Your : " + rect.exploitability.ToString() + " Average : " + rect.others_exploitability.ToString();
                        metricTip.Show("Standard Deviation : " + rect.standardDeviation.ToString(), exPanel);
                    }
                    is_rect_matched_found = true;
                    last_rect = rect;
                    break;
                }
            }
            // Off every marker, the remembered marker is forgotten and the tooltip is hidden, so
            // re-entering the same dot shows it again.
            if (!is_rect_matched_found)
            {
                last_rect = null;
                metricTip.RemoveAll();

            }
        }

        /// <summary>
        /// With skipRange false, shouldHide true narrows the scale by 10 and false widens it by 10.
        /// The scale is clamped to 10 or 100, and the button that would pass the limit is hidden.
        /// For example, 20 narrows to 10 and hides zoomIn, and 90 widens to 100 and hides zoomOut.
        /// The layout is then recomputed, the markers are cleared because their x positions depend
        /// on the scale, and exPanel is repainted to record them again.
        /// </summary>
        private void visibilityofArrows(bool shouldHide, bool skipRange)
        {
            int rangeGap = 10;
            bool shouldApplyRange = true;
            if (shouldHide && _x_range - rangeGap <= 10 && !skipRange)
            {
                _x_range = 10;
                zoomOut.Show();
                zoomIn.Hide();
                shouldApplyRange = false;
            }
            else if (shouldHide)
                zoomOut.Show();
            else if (!shouldHide && _x_range + rangeGap >= 100 && !skipRange)
            {
                _x_range = 100;
                zoomIn.Show();
                zoomOut.Hide();
                shouldApplyRange = false;
            }
            else if (!shouldHide)
                zoomIn.Show();
            if (shouldApplyRange && !skipRange)
                _x_range = _x_range + (shouldHide ? -rangeGap : rangeGap);
            if (!skipRange)
            {
                setMetricValues(false);
                _draw_rects = new List<MarkerPoint>();
                exPanel.Refresh();
            }
        }

        /// <summary>
        /// Wired to zoomIn's click; it narrows the scale so each unit takes more width.
        /// </summary>
        private void radioDecrease_Click(object sender, EventArgs e)
        {
            visibilityofArrows(true, false);
        }

        /// <summary>
        /// Wired to zoomOut's click; it widens the scale, up to 100.
        /// </summary>
        private void radioIncrease_Click(object sender, EventArgs e)
        {
            visibilityofArrows(false, false);
        }

        /// <summary>
        /// Shared by both zoom buttons to show a hand cursor over them, restored by
        /// zoomIn_MouseLeave.
        /// </summary>
        private void zoomIn_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void zoomIn_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
    }


}
