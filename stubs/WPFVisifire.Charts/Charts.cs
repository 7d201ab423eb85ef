// Stand-in for the Visifire WPF charting library (WPFVisifire.Charts): the Chart, DataSeries, DataPoint
// and Axis members DorviNia uses. The chart lays its points out as columns, pie wedges, lines or points.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Visifire.Charts
{
    public enum RenderAs { Column, Pie, Line, Point }

    public class Axis
    {
        public string Title { get; set; }
        public object AxisMaximum { get; set; }
    }

    public class DataSeries
    {
        public DataSeries() { DataPoints = new ObservableCollection<DataPoint>(); }
        public RenderAs RenderAs { get; set; }
        public bool? Bevel { get; set; }
        public string LegendText { get; set; }
        public ObservableCollection<DataPoint> DataPoints { get; set; }
    }

    /// <summary>One point of a series; drawn by its chart as the geometry it is given.</summary>
    public class DataPoint : FrameworkElement
    {
        internal Geometry Shape;
        public object XValue { get; set; }
        public double YValue { get; set; }
        public string AxisXLabel { get; set; }
        public Brush Color { get; set; }
        public string ToolTipText { get { return ToolTip as string; } set { ToolTip = value; } }
        public string LabelText { get; set; }
        public bool? LabelEnabled { get; set; }
        public bool? Exploded { get; set; }
        public double? MarkerSize { get; set; }
        public bool Selected { get; set; }
        public Chart Chart { get; internal set; }

        protected override void OnRender(DrawingContext dc)
        {
            if (Shape != null)
                dc.DrawGeometry(Color ?? Brushes.SteelBlue, Selected ? new Pen(Brushes.Black, 2) : null, Shape);
        }
    }

    public class Chart : Canvas
    {
        public Chart()
        {
            Series = new ObservableCollection<DataSeries>();
            AxesX = new ObservableCollection<Axis> { new Axis() };
            AxesY = new ObservableCollection<Axis> { new Axis() };
            SizeChanged += (s, e) => Refresh();
            LayoutUpdated += (s, e) => { if (!Series.SelectMany(x => x.DataPoints).SequenceEqual(Children.OfType<DataPoint>())) Refresh(); };
        }

        public string Title { get; set; }
        public ObservableCollection<DataSeries> Series { get; set; }
        public ObservableCollection<Axis> AxesX { get; set; }
        public ObservableCollection<Axis> AxesY { get; set; }

        /// <summary>Places every data point of every series as a shape filling this chart; the column series of one x stand side by side.</summary>
        public void Refresh()
        {
            Children.Clear();
            double w = ActualWidth, h = ActualHeight;
            var points = Series.SelectMany(s => s.DataPoints).ToList();
            double max = AxesY[0].AxisMaximum != null ? Convert.ToDouble(AxesY[0].AxisMaximum)
                : Math.Max(1, points.Select(p => p.YValue).DefaultIfEmpty(0).Max());
            double xMax = Math.Max(1, points.Select(p => XOf(p)).DefaultIfEmpty(0).Max() + 1);
            var columns = Series.Where(x => x.RenderAs == RenderAs.Column).ToList();
            double slot = w / xMax, barWidth = slot * 0.8 / Math.Max(1, columns.Count);
            foreach (DataSeries s in Series)
            {
                double total = s.DataPoints.Sum(p => Math.Max(0, p.YValue)), angle = 0;
                foreach (DataPoint p in s.DataPoints)
                {
                    double x = XOf(p) * w / xMax, y = h - Math.Max(0, p.YValue) * h / max;
                    if (s.RenderAs == RenderAs.Pie)
                    {
                        double sweep = total > 0 ? 2 * Math.PI * p.YValue / total : 0, r = Math.Min(w, h) / 2;
                        p.Shape = Wedge(new Point(w / 2, h / 2), r, angle, sweep);
                        angle += sweep;
                    }
                    else if (s.RenderAs == RenderAs.Column)
                        p.Shape = new RectangleGeometry(new Rect(x + slot * 0.1 + columns.IndexOf(s) * barWidth, y, Math.Max(1, barWidth), h - y));
                    else
                        p.Shape = new EllipseGeometry(new Point(x, y), p.MarkerSize ?? 3, p.MarkerSize ?? 3);
                    p.Chart = this;
                    Children.Add(p);
                }
            }
        }

        static double XOf(DataPoint p)
        {
            double x;
            return p.XValue != null && double.TryParse(p.XValue.ToString(), out x) ? x : 0;
        }

        static Geometry Wedge(Point c, double r, double start, double sweep)
        {
            var g = new StreamGeometry();
            using (var ctx = g.Open())
            {
                ctx.BeginFigure(c, true, true);
                ctx.LineTo(new Point(c.X + r * Math.Cos(start), c.Y + r * Math.Sin(start)), false, false);
                ctx.ArcTo(new Point(c.X + r * Math.Cos(start + sweep), c.Y + r * Math.Sin(start + sweep)),
                    new Size(r, r), 0, sweep > Math.PI, SweepDirection.Clockwise, false, false);
            }
            return g;
        }
    }
}

namespace Visifire.Commons
{
    public static class Graphics
    {
        static readonly Random Rnd = new Random();

        public static Brush GetRandomColor()
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)Rnd.Next(256), (byte)Rnd.Next(256), (byte)Rnd.Next(256)));
        }
    }
}
