// Stand-in for Syncfusion's ChartControl and its series, axis, legend and toolbar classes: a Control
// that paints its title, axes with grid lines and titles, and its series (line, spline, area,
// range area, column; histogram drawn as columns), raises ChartRegionMouseHover over the plot, and
// shows a toolbar (save, copy, print, print preview, legend).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Chart
{
    public enum ChartSeriesType { Line, Spline, Area, SplineArea, RangeArea, Column, Histogram }
    public enum ChartSymbolShape { None, Circle }
    public enum ChartBorderSkinStyle { None }
    public enum ChartColorPalette { Default }

    public delegate void ChartRegionMouseEventHandler(object sender, ChartRegionMouseEventArgs e);

    public partial class ChartControl : Control
    {
        private readonly ToolTip toolTip = new ToolTip();
        private ToolStrip toolStrip;
        private Rectangle plot;
        private double xMin, xMax, yMin, yMax;

        public ChartControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Series = new ChartSeriesCollection(this);
            ChartArea = new ChartArea(this);
        }

        public event ChartRegionMouseEventHandler ChartRegionMouseHover;

        public bool AddRandomSeries { get; set; }
        public BrushInfo BackInterior { get; set; }
        public ChartBorderAppearance BorderAppearance { get; } = new ChartBorderAppearance();
        public ChartArea ChartArea { get; }
        public BrushInfo ChartInterior { get; set; }
        public string ChartAreaToolTip { get; set; }
        public Color[] CustomPalette { get; set; }
        public ChartColorPalette Palette { get; set; }
        public bool DropSeriesPoints { get; set; }
        public ChartLegend Legend { get; } = new ChartLegend();
        public ChartAxis PrimaryXAxis { get; } = new ChartAxis();
        public ChartAxis PrimaryYAxis { get; } = new ChartAxis();
        public ChartSeriesCollection Series { get; }
        public bool ShowToolTips { get; set; }
        public ChartTitle Title { get; } = new ChartTitle();
        public List<ChartTitle> Titles { get; } = new List<ChartTitle>();
        public ChartToolBar ToolBar { get; } = new ChartToolBar();

        public bool ShowToolbar
        {
            get { return toolStrip != null; }
            set
            {
                if (value == ShowToolbar) return;
                if (value) { toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden }; Controls.Add(toolStrip); toolStrip.VisibleChanged += (s, e) => Invalidate(); }
                else { Controls.Remove(toolStrip); toolStrip.Dispose(); toolStrip = null; }
            }
        }

        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (toolStrip == null) return;
            toolStrip.Items.Clear();
            foreach (ChartToolBarItem item in ToolBar.Items)
            {
                ToolStripItem button = item.CreateButton(this);
                if (button != null) toolStrip.Items.Add(button);
            }
            toolStrip.Visible = ToolBar.Visible;
        }

        /// <summary>The chart drawn into a bitmap of the control's size (toolbar left out).</summary>
        internal Bitmap ToBitmap()
        {
            var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bmp)) Draw(g);
            return bmp;
        }

        internal void Print(bool preview)
        {
            using (var doc = new PrintDocument())
            {
                doc.PrintPage += (s, e) => { using (Bitmap bmp = ToBitmap()) e.Graphics.DrawImage(bmp, e.MarginBounds.Location); };
                if (preview) using (var dlg = new PrintPreviewDialog { Document = doc }) dlg.ShowDialog(this);
                else using (var dlg = new PrintDialog { Document = doc }) if (dlg.ShowDialog(this) == DialogResult.OK) doc.Print();
            }
        }

        protected override void OnPaint(PaintEventArgs e) { Draw(e.Graphics); }

        private void Draw(Graphics g)
        {
            Rectangle all = ClientRectangle;
            if (all.Width <= 0 || all.Height <= 0) return;
            using (Brush b = (BackInterior ?? new BrushInfo(BackColor)).CreateBrush(all)) g.FillRectangle(b, all);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int top = toolStrip != null && toolStrip.Visible ? toolStrip.Height : 0;
            using (var titleFont = new Font(Font.FontFamily, Font.Size + 2, FontStyle.Bold))
            {
                TextRenderer.DrawText(g, Text, titleFont, new Rectangle(0, top, all.Width, 24), ForeColor, TextFormatFlags.HorizontalCenter);
                top += 26;
            }
            int legendWidth = Legend.Visible && Series.Count > 0 ? 110 : 0;
            plot = Rectangle.FromLTRB(60, top + 4, Math.Max(61, all.Width - 12 - legendWidth), Math.Max(top + 5, all.Height - 42));
            if (ChartInterior != null) using (Brush b = ChartInterior.CreateBrush(plot)) g.FillRectangle(b, plot);
            ComputeRanges();
            DrawAxes(g);
            var clip = g.Clip;
            g.SetClip(plot);
            // Higher z-orders are drawn first, so z-order 0 ends on top.
            foreach (ChartSeries s in Series.OrderByDescending(s => s.ZOrder)) DrawSeries(g, s, Series.IndexOf(s));
            g.Clip = clip;
            g.DrawRectangle(Pens.Gray, plot);
            if (legendWidth > 0)
                for (int i = 0; i < Series.Count; i++)
                {
                    var row = new Rectangle(plot.Right + 8, plot.Top + i * 18, legendWidth - 8, 16);
                    using (var b = new SolidBrush(SeriesColor(Series[i], i))) g.FillRectangle(b, row.X, row.Y + 3, 10, 10);
                    TextRenderer.DrawText(g, Series[i].Text, Font, new Rectangle(row.X + 14, row.Y, row.Width - 14, row.Height), ForeColor, TextFormatFlags.EndEllipsis);
                }
        }

        private void ComputeRanges()
        {
            var points = Series.SelectMany(s => s.Points.Items).ToList();
            xMin = PrimaryXAxis.Range.Min; xMax = PrimaryXAxis.Range.Max;
            if (!(xMax > xMin))
            {
                xMin = points.Count > 0 ? points.Min(p => p.X) : 0;
                xMax = points.Count > 0 ? points.Max(p => p.X) : 1;
                if (PrimaryXAxis.ForceZero) { xMin = Math.Min(0, xMin); xMax = Math.Max(0, xMax); }
            }
            var ys = points.SelectMany(p => p.YValues).ToList();
            yMin = PrimaryYAxis.Range.Max > PrimaryYAxis.Range.Min ? PrimaryYAxis.Range.Min : ys.Count > 0 ? ys.Min() : 0;
            yMax = PrimaryYAxis.Range.Max > PrimaryYAxis.Range.Min ? PrimaryYAxis.Range.Max : ys.Count > 0 ? ys.Max() : 1;
            if (PrimaryYAxis.ForceZero) { yMin = Math.Min(0, yMin); yMax = Math.Max(0, yMax); }
            if (!(xMax > xMin)) xMax = xMin + 1;
            if (!(yMax > yMin)) yMax = yMin + 1;
            if (!(PrimaryYAxis.Range.Max > PrimaryYAxis.Range.Min))
            {
                double step = NiceStep(yMax - yMin);
                yMin = Math.Floor(yMin / step) * step;
                yMax = Math.Ceiling(yMax / step) * step;
            }
        }

        /// <summary>About a tenth of the range, rounded to 1, 2 or 5 times a power of ten.</summary>
        private static double NiceStep(double range)
        {
            double mag = Math.Pow(10, Math.Floor(Math.Log10(range / 10)));
            double n = range / 10 / mag;
            return mag * (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10);
        }

        private float PX(double x) { return (float)(plot.Left + (x - xMin) / (xMax - xMin) * plot.Width); }
        private float PY(double y) { return (float)(plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height); }

        private void DrawAxes(Graphics g)
        {
            foreach (bool isX in new[] { true, false })
            {
                ChartAxis axis = isX ? PrimaryXAxis : PrimaryYAxis;
                double min = isX ? xMin : yMin, max = isX ? xMax : yMax;
                double step = axis.Range.Interval > 0 && isX && (max - min) / axis.Range.Interval <= 100 ? axis.Range.Interval : NiceStep(max - min);
                int minor = axis.DrawMinorGrid ? Math.Max(0, axis.SmallTicksPerInterval) : 0;
                using (var minorPen = new Pen(axis.MinorGridLineType.ForeColor) { DashStyle = axis.MinorGridLineType.DashStyle })
                    for (int i = 0; min + i * step <= max + step * 1e-9; i++)
                    {
                        double v = min + i * step;
                        float p = isX ? PX(v) : PY(v);
                        if (isX) g.DrawLine(Pens.LightGray, p, plot.Top, p, plot.Bottom); else g.DrawLine(Pens.LightGray, plot.Left, p, plot.Right, p);
                        for (int k = 1; k <= minor && v + step <= max + step * 1e-9; k++)
                        {
                            float q = isX ? PX(v + k * step / (minor + 1)) : PY(v + k * step / (minor + 1));
                            if (isX) g.DrawLine(minorPen, q, plot.Top, q, plot.Bottom); else g.DrawLine(minorPen, plot.Left, q, plot.Right, q);
                        }
                        string label = v.ToString("0.##");
                        if (isX) TextRenderer.DrawText(g, label, Font, new Rectangle((int)p - 30, plot.Bottom + 2, 60, 16), ForeColor, TextFormatFlags.HorizontalCenter);
                        else TextRenderer.DrawText(g, label, Font, new Rectangle(0, (int)p - 8, plot.Left - 4, 16), ForeColor, TextFormatFlags.Right);
                    }
                if (string.IsNullOrEmpty(axis.Title)) continue;
                if (isX) TextRenderer.DrawText(g, axis.Title, Font, new Rectangle(plot.Left, plot.Bottom + 20, plot.Width, 18), ForeColor, TextFormatFlags.HorizontalCenter);
                else
                {
                    var state = g.Save();
                    g.TranslateTransform(2, plot.Top + plot.Height / 2f);
                    g.RotateTransform(-90);
                    using (var b = new SolidBrush(ForeColor))
                    using (var f = new StringFormat { Alignment = StringAlignment.Center }) g.DrawString(axis.Title, Font, b, 0, 0, f);
                    g.Restore(state);
                }
            }
        }

        private Color SeriesColor(ChartSeries s, int index)
        {
            if (s.Style.Interior != null) return s.Style.Interior.BackColor;
            Color[] palette = CustomPalette != null && CustomPalette.Length > 0 ? CustomPalette : new[] { Color.Blue, Color.Red, Color.Green, Color.Orange };
            return palette[index % palette.Length];
        }

        private void DrawSeries(Graphics g, ChartSeries s, int index)
        {
            List<ChartPoint> pts = s.Points.Items.Where(p => p.YValues.Length > 0).OrderBy(p => p.X).ToList();
            if (pts.Count == 0) return;
            Color color = SeriesColor(s, index);
            PointF[] line = pts.Select(p => new PointF(PX(p.X), PY(p.YValues[0]))).ToArray();
            float baseY = PY(Math.Max(yMin, Math.Min(yMax, 0)));
            using (Brush fill = (s.Style.Interior ?? new BrushInfo(color)).CreateBrush(plot))
            using (var pen = new Pen(color, 2))
                switch (s.Type)
                {
                    case ChartSeriesType.Line:
                    case ChartSeriesType.Spline:
                        if (line.Length == 1) break;
                        if (s.Type == ChartSeriesType.Spline) g.DrawCurve(pen, line); else g.DrawLines(pen, line);
                        break;
                    case ChartSeriesType.Area:
                    case ChartSeriesType.SplineArea:
                        using (var path = new GraphicsPath())
                        {
                            path.AddLine(line[0].X, baseY, line[0].X, line[0].Y);
                            if (line.Length > 1) { if (s.Type == ChartSeriesType.SplineArea) path.AddCurve(line); else path.AddLines(line); }
                            path.AddLine(line[line.Length - 1].X, line[line.Length - 1].Y, line[line.Length - 1].X, baseY);
                            path.CloseFigure();
                            g.FillPath(fill, path);
                        }
                        break;
                    case ChartSeriesType.RangeArea:
                        var upper = pts.Select(p => new PointF(PX(p.X), PY(p.YValues[p.YValues.Length - 1])));
                        var ring = line.Concat(upper.Reverse()).ToArray();
                        if (ring.Length > 2) g.FillPolygon(fill, ring); else g.DrawLines(pen, ring);
                        break;
                    default: // Column, Histogram
                        float w = Math.Max(2f, plot.Width / (float)(pts.Count + 1) * 0.7f);
                        foreach (PointF p in line) g.FillRectangle(fill, p.X - w / 2, Math.Min(p.Y, baseY), w, Math.Abs(baseY - p.Y));
                        break;
                }
            if (s.Style.Symbol.Shape == ChartSymbolShape.Circle)
                using (var b = new SolidBrush(color))
                    foreach (PointF p in line) g.FillEllipse(b, p.X - s.Style.Symbol.Size.Width / 2f, p.Y - s.Style.Symbol.Size.Height / 2f, s.Style.Symbol.Size.Width, s.Style.Symbol.Size.Height);
        }

        /// <summary>The chart value under a control point.</summary>
        internal ChartPoint ValueAt(Point p)
        {
            if (plot.Width <= 0 || plot.Height <= 0) return new ChartPoint(0, 0);
            return new ChartPoint(xMin + (p.X - plot.Left) * (xMax - xMin) / plot.Width, yMin + (plot.Bottom - p.Y) * (yMax - yMin) / plot.Height);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!plot.Contains(e.Location)) { toolTip.SetToolTip(this, null); return; }
            var region = new ChartRegion { SeriesIndex = -1, PointIndex = -1 };
            double best = double.MaxValue;
            for (int si = 0; si < Series.Count; si++)
                for (int pi = 0; pi < Series[si].Points.Count; pi++)
                {
                    ChartPoint cp = Series[si].Points[pi];
                    if (cp.YValues.Length == 0) continue;
                    double d = Math.Abs(PX(cp.X) - e.X) + Math.Abs(PY(cp.YValues[0]) - e.Y);
                    if (d < 6 && d < best) { best = d; region.SeriesIndex = si; region.PointIndex = pi; region.IsChartPoint = true; }
                }
            if (region.SeriesIndex < 0 && Series.Count > 0)
            {
                // Off the points, the top-most series under the pointer's x is the region's series.
                ChartSeries s = Series.OrderBy(x => x.ZOrder).FirstOrDefault(x => x.Points.Count > 0);
                if (s != null) region.SeriesIndex = Series.IndexOf(s);
            }
            region.ToolTip = ChartAreaToolTip;
            ChartRegionMouseHover?.Invoke(this, new ChartRegionMouseEventArgs(region, e.Location));
            if (ShowToolTips && toolTip.GetToolTip(this) != region.ToolTip) toolTip.SetToolTip(this, region.ToolTip);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    public partial class ChartSeriesCollection : Collection<ChartSeries>
    {
        private readonly Control owner;
        internal ChartSeriesCollection(Control owner) { this.owner = owner; }
        protected override void InsertItem(int index, ChartSeries item) { base.InsertItem(index, item); owner.Invalidate(); }
        protected override void ClearItems() { base.ClearItems(); owner.Invalidate(); }
    }

    public partial class ChartSeries
    {
        public ChartSeries() { }
        public ChartSeries(string name, ChartSeriesType type) { Name = name; Text = name; Type = type; }

        public string Name { get; set; }
        public string Text { get; set; }
        public ChartSeriesType Type { get; set; }
        public int ZOrder { get; set; }
        public object Tag { get; set; }
        public ChartPointIndexer Points { get; } = new ChartPointIndexer();
        public ChartStyleInfo Style { get; } = new ChartStyleInfo();
        public ChartConfigItemCollection ConfigItems { get; } = new ChartConfigItemCollection();
    }

    public partial class ChartPoint
    {
        public ChartPoint(double x, params double[] yValues) { X = x; YValues = yValues; }
        public double X { get; }
        public double[] YValues { get; }
    }

    public partial class ChartPointIndexer
    {
        internal readonly List<ChartPoint> Items = new List<ChartPoint>();
        public int Count { get { return Items.Count; } }
        public ChartPoint this[int index] { get { return Items[index]; } }
        public void Add(double x, params double[] yValues) { Items.Add(new ChartPoint(x, yValues)); }
    }

    public partial class ChartStyleInfo
    {
        public BrushInfo Interior { get; set; }
        public ChartSymbolInfo Symbol { get; } = new ChartSymbolInfo();
        public ChartBordersInfo ElementBorders { get; } = new ChartBordersInfo();
        public ChartFontInfo Font { get; } = new ChartFontInfo();
    }

    public partial class ChartSymbolInfo
    {
        public ChartSymbolShape Shape { get; set; }
        public Size Size { get; set; } = new Size(5, 5);
    }

    public partial class ChartBordersInfo { public ChartBorder Inner { get; set; } }
    public partial class ChartBorder { }
    public partial class ChartFontInfo { public string Facename { get; set; } }
    public partial class ChartBorderAppearance { public ChartBorderSkinStyle SkinStyle { get; set; } }

    public partial class ChartConfigItemCollection { public ChartHistogramConfigItem HistogramItem { get; } = new ChartHistogramConfigItem(); }

    public partial class ChartHistogramConfigItem
    {
        public int NumberOfIntervals { get; set; }
        public bool ShowDataPoints { get; set; }
        public bool ShowNormalDistribution { get; set; }
    }

    public partial class ChartAxis
    {
        public bool DrawMinorGrid { get; set; }
        public bool ForceZero { get; set; }
        public string Title { get; set; }
        public int SmallTicksPerInterval { get; set; }
        public ChartLineInfo MinorGridLineType { get; } = new ChartLineInfo();
        public MinMaxInfo Range { get; } = new MinMaxInfo();
    }

    public partial class ChartLineInfo
    {
        public DashStyle DashStyle { get; set; }
        public Color ForeColor { get; set; } = Color.Gray;
    }

    public partial class MinMaxInfo
    {
        public double Min { get; set; }
        public double Max { get; set; }
        public double Interval { get; set; }
    }

    public partial class ChartArea
    {
        private readonly ChartControl owner;
        internal ChartArea(ChartControl owner) { this.owner = owner; }
        public BrushInfo BackInterior { get; set; }
        public ChartPoint GetValueByPoint(Point point) { return owner.ValueAt(point); }
    }

    public partial class ChartLegend
    {
        public Point Location { get; set; }
        public bool Visible { get; set; } = true;
    }

    public partial class ChartTitle { public string Name { get; set; } }

    public partial class ChartRegion
    {
        public int SeriesIndex { get; set; }
        public int PointIndex { get; set; }
        public bool IsChartPoint { get; set; }
        public string ToolTip { get; set; }
    }

    public partial class ChartRegionMouseEventArgs : EventArgs
    {
        public ChartRegionMouseEventArgs(ChartRegion region, Point point) { Region = region; Point = point; }
        public ChartRegion Region { get; }
        public Point Point { get; }
    }

    public partial class ChartToolBar
    {
        public ChartToolBarBorder Border { get; } = new ChartToolBarBorder();
        public List<ChartToolBarItem> Items { get; } = new List<ChartToolBarItem>();
        public bool ShowBorder { get; set; }
        public bool ShowGrip { get; set; }
        public bool Visible { get; set; }
    }

    public partial class ChartToolBarBorder { public float Width { get; set; } }

    /// <summary>A toolbar entry; each kind makes the button that does its job.</summary>
    public abstract partial class ChartToolBarItem
    {
        internal abstract ToolStripItem CreateButton(ChartControl chart);
    }

    public partial class ChartToolBarSaveItem : ChartToolBarItem
    {
        internal override ToolStripItem CreateButton(ChartControl chart)
        {
            return new ToolStripButton("Save", null, (s, e) =>
            {
                using (var dlg = new SaveFileDialog { Filter = "PNG image|*.png", FileName = "chart.png" })
                    if (dlg.ShowDialog(chart) == DialogResult.OK)
                        using (Bitmap bmp = chart.ToBitmap()) bmp.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Png);
            });
        }
    }

    public partial class ChartToolBarCopyItem : ChartToolBarItem
    {
        internal override ToolStripItem CreateButton(ChartControl chart)
        {
            return new ToolStripButton("Copy", null, (s, e) => { using (Bitmap bmp = chart.ToBitmap()) Clipboard.SetImage(bmp); });
        }
    }

    public partial class ChartToolBarPrintItem : ChartToolBarItem
    {
        internal override ToolStripItem CreateButton(ChartControl chart) { return new ToolStripButton("Print", null, (s, e) => chart.Print(false)); }
    }

    public partial class ChartToolBarPrintPreviewItem : ChartToolBarItem
    {
        internal override ToolStripItem CreateButton(ChartControl chart) { return new ToolStripButton("Preview", null, (s, e) => chart.Print(true)); }
    }

    public partial class ChartToolBarSplitter : ChartToolBarItem
    {
        internal override ToolStripItem CreateButton(ChartControl chart) { return new ToolStripSeparator(); }
    }

    /// <summary>This stand-in draws no 3-D view, so it adds no button.</summary>
    public partial class ChartToolBarSeries3DItem : ChartToolBarItem
    {
        internal override ToolStripItem CreateButton(ChartControl chart) { return null; }
    }

    public partial class ChartToolBarShowLegendItem : ChartToolBarItem
    {
        internal override ToolStripItem CreateButton(ChartControl chart)
        {
            return new ToolStripButton("Legend", null, (s, e) => { chart.Legend.Visible = !chart.Legend.Visible; chart.Invalidate(); });
        }
    }
}
