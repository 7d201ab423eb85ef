/*
 * Shows a list of coverage nodes as a vertical thermometer. Each node gets a tick and a name label
 * and a value label, stacked up the heat bar and coloured by its value. LoadRanges or
 * RequestRedraw store the list and set needsRebuild, and Refresh then raises the panel's Paint,
 * whose handler calls DrawScale. DrawScale draws the ticks on every paint, sorts handRanges in
 * place in ascending order, and rebuilds labels and bar colours only when needsRebuild was set.
 * GetTopHands, GetBoundaryValue and GetAverageValuePercent scan the list in its stored order, so
 * their results depend on a prior sort, while the hover handlers restyle labels using geometry
 * saved by DrawScale.
 */
namespace HandRangeDisplay
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class HandRangeView : UserControl
    {
        /// <summary>
        /// The list passed to LoadRanges is held by reference, and DrawScale reorders it in place,
        /// so the caller's list is reordered too.
        /// </summary>
        private List<Reporting.CoverageNode> handRanges;
        /// <summary>
        /// LoadRanges and RequestRedraw set this flag, and DrawScale clears it when it starts.
        /// While it is false, a paint only redraws ticks and leaves the labels and bar colours as
        /// they are.
        /// </summary>
        private bool needsRebuild;
        /// <summary>
        /// DrawScale computes this as heatBar.X minus tickLength. NameLabel_MouseLeave reads it to
        /// put a label back where DrawScale placed it, so it is meaningful only after a paint.
        /// </summary>
        private int leftTickX;
        private int tickLength;
        private System.ComponentModel.IContainer components;
        private ColorBar.ColorBar backgroundBar;
        private Panel thermometerPanel;
        private ColorBar.ColorBar heatBar;
        private Label titleLabel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ColorBar.ColorBar GetHeatBar()
        {
            return this.heatBar;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandRangeView()
        {
            this.handRanges = new List<Reporting.CoverageNode>();
            this.needsRebuild = false;
            this.leftTickX = 0;
            this.tickLength = 9;
            this.components = null;
            this.InitializeComponent();
            this.handRanges = new List<Reporting.CoverageNode>();
            // The heat bar stays hidden until a rebuild in DrawScale finds at least one range.
            this.heatBar.BorderStyle = BorderStyle.None;
            this.heatBar.Style = ColorBar.ColorBar.BarStyle.SolidColor;
            this.heatBar.Visible = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTitle(string title)
        {
            this.titleLabel.Text = title;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<HandSummaryModel.HandSummary> GetTopHands(int count)
        {
            // Collects the leading run of nodes whose percentage is negative, in the list's
            // current order. It stops at the first non-negative node or once five entries are
            // collected.
            List<HandSummaryModel.HandSummary> topHands = new List<HandSummaryModel.HandSummary>();
            for (int i = 0;  i < this.handRanges.Count;  i++)
            {
                if ((this.handRanges[i].GetPercentage()) >= 0)
                {
                    break;
                }
                HandSummaryModel.HandSummary summary = new HandSummaryModel.HandSummary(this.handRanges[i].GetFullName());
                summary.Ratio = this.handRanges[i].Ratio;
                summary.Total = this.handRanges[i].Total;
                // Only Covered is rounded, to two places; Ratio and Total are copied unchanged.
                summary.Covered = Math.Round(this.handRanges[i].Covered, 2);
                topHands.Add(summary);
                if (topHands.Count == 5)
                {
                    break;
                }
            }
            return topHands;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double GetBoundaryValue()
        {
            // Ends as the Ratio of the last node in the leading negative-percentage run. It is 0
            // if the list is empty or its first node is non-negative. Example: percentages -3, -1,
            // 2 with ratios 0.1, 0.2, 0.6 give 0.2.
            double boundary = 0;
            for (int i = 0;  i < this.handRanges.Count;  i++)
            {
                if ((this.handRanges[i].GetPercentage()) >= 0)
                {
                    break;
                }
                boundary = this.handRanges[i].Ratio;
            }
            return boundary;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double GetAverageValuePercent()
        {
            double covered = 0;
            int count = 0;
            for (int i = 0;  i < this.handRanges.Count;  i++)
            {
                // Same leading-negative scan as GetTopHands. The result is the mean Covered of the
                // ranges visited, scaled by 100, or 0 when none are visited.
                if ((this.handRanges[i].GetPercentage()) >= 0)
                {
                    break;
                }
                covered += this.handRanges[i].Covered;
                count++;
            }
            if (count == 0)
            {
                return 0;
            }
            // Example: two visited nodes with Covered 0.2 and 0.4 give (0.6 * 100) / 2 = 30.
            return ((covered * 100) / count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadRanges(string title, List<Reporting.CoverageNode> allHandRanges)
        {
            // The bar starts unfilled; only the rebuild at the end of DrawScale sets Value back to
            // 100.
            this.heatBar.Value = 0;
            this.titleLabel.Text = title;
            this.handRanges = allHandRanges;
            this.titleLabel.BringToFront();
            this.needsRebuild = true;
            // Refresh invalidates this control and its children and updates them, so the panel's
            // Paint runs DrawScale with needsRebuild set.
            base.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawScale(Graphics graphics)
        {
            this.heatBar.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            this.heatBar.BorderStyle = BorderStyle.None;
            // In the designer nothing is drawn and needsRebuild keeps its value.
            if (DesignTimeSupport.DesignModeHelper.IsDesignMode(this))
            {
                return;
            }
            // The flag is read and cleared first, so only this paint rebuilds; later paints redraw
            // only the ticks.
            bool rebuild = this.needsRebuild;
            this.needsRebuild = false;
            bool removed = true;
            int index;
            // Removes every Label in the panel except the one whose Name matches the string-table
            // entry. The scan restarts after each removal because RemoveAt shifts the indices, and
            // the loop ends on a pass that removes nothing.
            while ((rebuild) && (removed))
            {
                removed = false;
                index = 0;
                for (;index < this.thermometerPanel.Controls.Count; index++)
                {
                    if ((this.thermometerPanel.Controls[index] is Label) && (!(this.thermometerPanel.Controls[index].Name.Equals(Localization.StringTable.Get(12436)))))
                    {
                        this.thermometerPanel.Controls.RemoveAt(index);
                        removed = true;
                        break;
                    }
                }
            }
            this.tickLength = 9;
            // With the designer layout (heatBar at X 48, width 14), this gives leftTickX 39 and
            // rightTickX 71, so the ticks sit just outside each side of the bar.
            this.leftTickX = this.heatBar.Location.X - this.tickLength;
            int rightTickX = (this.heatBar.Location.X + this.heatBar.Size.Width) + this.tickLength;
            int step = 20;
            Pen tickPen = new Pen(Brushes.Black, 2);
            Font labelFont = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold);
            // A non-empty list gets a fresh colour list, filled below with one colour per node; an
            // empty list clears and hides the bar.
            if (rebuild)
            {
                if (this.handRanges.Count > 0)
                {
                    this.heatBar.ColorList = new List<Color>();
                    this.heatBar.Visible = true;
                }
                else
                {
                    this.heatBar.ColorList = null;
                    this.heatBar.Visible = false;
                }
            }
            // Tick spacing spreads the nodes over the heat bar's height less 24 pixels. Example:
            // height 585 and five nodes give 561 / 4 = 140. With one node the step comes from the
            // background bar's height; with none the divisor is -1, but no tick is drawn.
            if (this.handRanges.Count != 1)
            {
                step = ((this.heatBar.Height - 24) / (this.handRanges.Count - 1));
            }
            else
            {
                step = ((this.backgroundBar.Height - 24) / 2);
            }
            // The first tick sits 10 pixels above the bar's bottom, and y moves up by step for
            // each node, so the lowest value is at the bottom.
            int y = this.heatBar.Bottom - 10;
            index = 0;
            int selected, candidate;
            double candidatePercentage, candidateRatio, selectedPercentage, selectedRatio;
            Reporting.CoverageNode swap;
            // Selection sort in place, ascending by GetPercentage when UsePercentage is set and by
            // Ratio otherwise. Only a strictly smaller candidate replaces the current choice, and
            // the swaps give equal values no guaranteed order.
            for (;index < (this.handRanges.Count - 1); index++)
            {
                selected = index;
                for (candidate = (index + 1); candidate < this.handRanges.Count; candidate++)
                {
                    candidatePercentage = this.handRanges[candidate].GetPercentage();
                    candidateRatio = this.handRanges[candidate].Ratio;
                    selectedPercentage = this.handRanges[selected].GetPercentage();
                    selectedRatio = this.handRanges[selected].Ratio;
                    if (((ElbeNex.UCStep1.UsePercentage) && (candidatePercentage < selectedPercentage)) || ((!ElbeNex.UCStep1.UsePercentage) && (candidateRatio < selectedRatio)))
                    selected = candidate;
                }
                if (selected != index)
                {
                    swap = this.handRanges[selected];
                    this.handRanges[selected] = this.handRanges[index];
                    this.handRanges[index] = swap;
                }
            }
            double percentage, value;
            Label nameLabel, valueLabel;
            foreach (Reporting.CoverageNode node in this.handRanges)
            {
                percentage = Math.Round(node.GetPercentage(), 2);
                // The value that picks colours is rounded to two places, so 0.504 counts as 0.5
                // and stays in the middle band.
                value = (ElbeNex.UCStep1.UsePercentage ? percentage : Math.Round(node.Ratio, 2));
                if (rebuild)
                {
                    // Colour bands: below 0 is red, 0 to 0.5 inclusive is yellow, and above 0.5 is
                    // green. The labels below use the same bands, with black for the middle one.
                    if (value < 0)
                    this.heatBar.ColorList.Add(Color.Red);
                    else if ((value >= 0) && (value <= .5))
                    this.heatBar.ColorList.Add(Color.Yellow);
                    else
                    this.heatBar.ColorList.Add(Color.Green);
                }
                // Ticks are drawn on every paint, rebuild or not, because what is drawn on the
                // Graphics is not kept between paints.
                graphics.DrawLine(tickPen, this.leftTickX, y, (this.leftTickX + this.tickLength), y);
                graphics.DrawLine(tickPen, (rightTickX - this.tickLength), y, rightTickX, y);
                if (rebuild)
                {
                    nameLabel = new Label();
                    nameLabel.Font = new Font(labelFont.FontFamily, 6.2f, FontStyle.Bold);
                    nameLabel.AutoSize = false;
                    nameLabel.Text = node.GetFullName();
                    // Name labels sit left of the ticks and value labels right of them, each 14
                    // pixels tall and centred vertically on the tick's y.
                    nameLabel.Size = new Size((this.heatBar.Left - this.tickLength), 14);
                    nameLabel.Location = new Point((this.leftTickX - 40), (y - (nameLabel.Height / 2)));
                    nameLabel.BackColor = Color.Transparent;
                    nameLabel.TextAlign = ContentAlignment.MiddleCenter;
                    valueLabel = new Label();
                    valueLabel.Font = labelFont;
                    valueLabel.AutoSize = false;
                    valueLabel.Text = (ElbeNex.UCStep1.UsePercentage ? percentage.ToString() : Math.Round(node.Ratio, 2).ToString());
                    valueLabel.BackColor = Color.Transparent;
                    valueLabel.Location = new Point(rightTickX, (y - (nameLabel.Height / 2)));
                    if (value < 0)
                    nameLabel.ForeColor = valueLabel.ForeColor = Color.Red;
                    else if ((value >= 0) && (value <= .5))
                    nameLabel.ForeColor = valueLabel.ForeColor = Color.Black;
                    else
                    nameLabel.ForeColor = valueLabel.ForeColor = Color.Green;
                    valueLabel.Size = new Size(((this.Width - this.heatBar.Right) - this.tickLength), 14);
                    valueLabel.TextAlign = ContentAlignment.MiddleCenter;
                    // Tag carries the node, so the hover handlers can recompute its colour and
                    // HandClicked receivers can tell which node was clicked.
                    nameLabel.Tag = node;
                    valueLabel.Tag = node;
                    nameLabel.MouseEnter += this.NameLabel_MouseEnter;
                    nameLabel.MouseLeave += this.NameLabel_MouseLeave;
                    valueLabel.MouseEnter += this.ValueLabel_MouseEnter;
                    valueLabel.MouseLeave += this.ValueLabel_MouseLeave;
                    nameLabel.MouseClick += this.HandLabel_MouseClick;
                    valueLabel.MouseClick += this.HandLabel_MouseClick;
                    this.thermometerPanel.Controls.Add(nameLabel);
                    this.thermometerPanel.Controls.Add(valueLabel);
                    nameLabel.BringToFront();
                    valueLabel.BringToFront();
                }
                y = (y - step);
            }
            if (rebuild)
            {
                this.heatBar.Value = 100;
                this.heatBar.Smoothness = 4;
            }
        }

        /// <summary>
        /// Undoes NameLabel_MouseEnter. It restores the 6.2-point font and the left position and
        /// size DrawScale gave, keeping the current Top. It then recomputes the foreground with
        /// DrawScale's bands, from the unrounded value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NameLabel_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Default;
            Label label = sender as Label;
            label.Font = new Font(FontFamily.GenericSansSerif, 6.2f, FontStyle.Bold);
            label.Location = new Point((this.leftTickX - 40), (label.Top));
            label.Size = new Size((this.heatBar.Left - this.tickLength), 14);
            label.BackColor = Color.Transparent;
            Reporting.CoverageNode node = label.Tag as Reporting.CoverageNode;
            double value = (ElbeNex.UCStep1.UsePercentage ?
                (node.GetPercentage()): (node.Ratio));
            label.BackColor = Color.Transparent;
            if (value < 0)
            label.ForeColor = Color.Red;
            else if ((value >= 0) && (value <= .5))
            label.ForeColor = Color.Black;
            else
            label.ForeColor = Color.Green;
        }

        /// <summary>
        /// Enlarges the font, then turns AutoSize on and off to measure the width the text needs,
        /// keeping the wider of that and the current width. A black foreground becomes white so it
        /// stays readable on the black background; red and green are left as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NameLabel_MouseEnter(object sender, EventArgs e)
        {
            Label label = sender as Label;
            label.Font = new Font(FontFamily.GenericSansSerif, 7.2f, FontStyle.Bold);
            int oldWidth = label.Width;
            label.AutoSize = true;
            int autoWidth = label.Width;
            label.AutoSize = false;
            label.Width = Math.Max(oldWidth, autoWidth);
            label.BringToFront();
            label.BackColor = Color.Black;
            label.ForeColor = ((label.ForeColor == Color.Black) ? Color.White : label.ForeColor);
        }

        /// <summary>
        /// Restores the 7-point font and the band colour; the width widened on mouse enter is kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValueLabel_MouseLeave(object sender, EventArgs e)
        {
            Label label = sender as Label;
            this.Cursor = Cursors.Default;
            label.Font = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold);
            Reporting.CoverageNode node = label.Tag as Reporting.CoverageNode;
            double value = (ElbeNex.UCStep1.UsePercentage ?
                (node.GetPercentage()): (node.Ratio));
            label.BackColor = Color.Transparent;
            if (value < 0)
            label.ForeColor = Color.Red;
            else if ((value >= 0) && (value <= .5))
            label.ForeColor = Color.Black;
            else
            label.ForeColor = Color.Green;
        }

        /// <summary>
        /// Same hover effect as NameLabel_MouseEnter, with an 8-point font.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValueLabel_MouseEnter(object sender, EventArgs e)
        {
            Label label = sender as Label;
            label.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            int oldWidth = label.Width;
            label.AutoSize = true;
            int autoWidth = label.Width;
            label.AutoSize = false;
            label.Width = Math.Max(oldWidth, autoWidth);
            label.BringToFront();
            label.BackColor = Color.Black;
            label.ForeColor = ((label.ForeColor == Color.Black) ? Color.White : label.ForeColor);
        }

        /// <summary>
        /// Any exception from DrawScale is caught and dropped here, so it ends that paint's drawing
        /// without reaching the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ThermometerPanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                this.DrawScale(e.Graphics);
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HeatBar_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raises the control's own Click, then HandClicked with the clicked label as sender; the
        /// label's Tag holds the node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandLabel_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnClick(e);
            this.HandClicked(sender, e);
        }

        /// <summary>
        /// A click on the heat bar surfaces only as the control's Click, not as HandClicked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HeatBar_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        public event HandClickHandler HandClicked;

        /// <summary>
        /// Labels and colours are only rebuilt when the flag is set, so changes such as
        /// UsePercentage show only after this call; Refresh then runs the paint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RequestRedraw()
        {
            this.needsRebuild = true;
            base.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls. thermometerPanel fills the control with a stretched
        /// background image, holds titleLabel and heatBar, and has its Paint wired to DrawScale.
        /// backgroundBar is configured here, and DrawScale reads its height only when there is a
        /// single node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.backgroundBar = new ColorBar.ColorBar();
            this.thermometerPanel = new Panel();
            this.titleLabel = new Label();
            this.heatBar = new ColorBar.ColorBar();
            this.thermometerPanel.SuspendLayout();
            base.SuspendLayout();

            this.backgroundBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.backgroundBar.BorderStyle = BorderStyle.Fixed3D;
            this.backgroundBar.ColorList = null;
            this.backgroundBar.HeightThickness = .2f;
            this.backgroundBar.Location = new Point(49, 0);
            this.backgroundBar.Maximum = 100;
            this.backgroundBar.Minimum = 0;
            this.backgroundBar.Name = Localization.StringTable.Get(12450);
            this.backgroundBar.Orientation = ColorBar.ColorBar.enumOrientation.Vertical;
            this.backgroundBar.Reversed = false;
            this.backgroundBar.Size = new Size(13, 221);
            this.backgroundBar.Smoothness = 0;
            this.backgroundBar.Style = ColorBar.ColorBar.BarStyle.TransparantGradient;
            this.backgroundBar.TabIndex = 0;
            this.backgroundBar.Value = 0;
            this.backgroundBar.WidthThickness = .2f;
            this.thermometerPanel.BackgroundImage = ElbeNex.Properties.Resources.thermFinal;
            this.thermometerPanel.BackgroundImageLayout = ImageLayout.Stretch;
            this.thermometerPanel.Controls.Add(this.titleLabel);
            this.thermometerPanel.Controls.Add(this.heatBar);
            this.thermometerPanel.Dock = DockStyle.Fill;
            this.thermometerPanel.Location = new Point(0, 0);
            this.thermometerPanel.Name = Localization.StringTable.Get(12472);
            this.thermometerPanel.Size = new Size(112, 654);
            this.thermometerPanel.TabIndex = 4;
            this.thermometerPanel.Paint += this.ThermometerPanel_Paint;

            this.titleLabel.BackColor = Color.Transparent;
            this.titleLabel.Font = new Font(Localization.StringTable.Get(12488), 11f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.titleLabel.Location = new Point(35, 610);
            this.titleLabel.Name = Localization.StringTable.Get(12532);
            this.titleLabel.Size = new Size(43, 23);
            this.titleLabel.TabIndex = 6;
            this.titleLabel.Text = Localization.StringTable.Get(12546);
            this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;

            this.heatBar.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.heatBar.BackColor = SystemColors.ControlLight;
            this.heatBar.BackgroundImageLayout = ImageLayout.Stretch;
            this.heatBar.BorderStyle = BorderStyle.Fixed3D;
            this.heatBar.ColorList = null;
            this.heatBar.HeightThickness = .1f;
            this.heatBar.Location = new Point(48, 17);
            this.heatBar.Maximum = 100;
            this.heatBar.Minimum = 0;
            this.heatBar.Name = Localization.StringTable.Get(12554);
            this.heatBar.Orientation = ColorBar.ColorBar.enumOrientation.Vertical;
            this.heatBar.Reversed = false;
            this.heatBar.Size = new Size(14, 585);
            this.heatBar.Smoothness = 0;
            this.heatBar.Style = ColorBar.ColorBar.BarStyle.SolidColor;
            this.heatBar.TabIndex = 5;
            this.heatBar.Value = 0;
            this.heatBar.WidthThickness = .1f;
            this.heatBar.Load += this.HeatBar_Load;
            this.heatBar.Click += this.HeatBar_Click;

            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.thermometerPanel);
            this.Name = Localization.StringTable.Get(12576);
            this.Size = new Size(112, 654);
            this.thermometerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Signature of HandClicked; sender is the clicked name or value label.
        /// </summary>
        public delegate void HandClickHandler(object sender, EventArgs e);
    }
}
