// The part's own simple pie chart (missing from the sources), written from PostFlopCombinations: segments with
// a path each, labels on a radius, dimming, and enter/leave/click events raised with the segment as sender.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DorviNia.SimpleCharts
{
    public class PieSegment
    {
        public double Percentage { get; set; }
        public string Label { get; set; }
        public Color ForegroundColor { get; set; }
        public HandClassificationCategory HandClassificationCategory { get; set; }
        public Street Street { get; set; }
        public Path Path { get; internal set; }
    }

    public class PieChart : Canvas
    {
        readonly Canvas _labels = new Canvas();
        bool _dimmed;

        public ObservableCollection<PieSegment> Segments { get; } = new ObservableCollection<PieSegment>();
        public double LabelRadius { get; set; }

        public event RoutedEventHandler PieSegmentEnter, PieSegmentLeave, PieSegmentMouseLeftButtonUp;

        public PieChart()
        {
            Segments.CollectionChanged += (s, e) => Draw();
            SizeChanged += (s, e) => Draw();
        }

        void Draw()
        {
            Children.Clear();
            _labels.Children.Clear();
            double r = Math.Min(Width, Height) / 2, angle = -Math.PI / 2;
            if (double.IsNaN(r)) return;
            var c = new Point(r, r);
            foreach (PieSegment segment in Segments)
            {
                double sweep = 2 * Math.PI * segment.Percentage / 100;
                var figure = new PathFigure { StartPoint = c, IsClosed = true };
                figure.Segments.Add(new LineSegment(At(c, r, angle), true));
                figure.Segments.Add(new ArcSegment(At(c, r, angle + sweep), new Size(r, r), 0, sweep > Math.PI, SweepDirection.Clockwise, true));
                var path = new Path { Data = new PathGeometry(new[] { figure }), Fill = new SolidColorBrush(segment.ForegroundColor), Stroke = Brushes.Black, StrokeThickness = 0, Opacity = _dimmed ? 0.5 : 1 };
                PieSegment current = segment;
                path.MouseEnter += (s, e) => Raise(PieSegmentEnter, current);
                path.MouseLeave += (s, e) => Raise(PieSegmentLeave, current);
                path.MouseLeftButtonUp += (s, e) => Raise(PieSegmentMouseLeftButtonUp, current);
                segment.Path = path;
                Children.Add(path);
                Point p = At(c, LabelRadius > 0 ? LabelRadius / 2 : r * 0.7, angle + sweep / 2);
                var label = new TextBlock { Text = segment.Label, Foreground = Brushes.White, FontSize = 10 };
                SetLeft(label, p.X);
                SetTop(label, p.Y);
                _labels.Children.Add(label);
                angle += sweep;
            }
            Children.Add(_labels);
        }

        static Point At(Point c, double r, double a) { return new Point(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a)); }

        void Raise(RoutedEventHandler handler, PieSegment segment)
        {
            if (handler != null) handler(segment, new RoutedEventArgs());
        }

        public void ShowLabels() { _labels.Visibility = Visibility.Visible; }
        public void HideLabels() { _labels.Visibility = Visibility.Hidden; }
        public void DimSegments() { SetDim(true); }
        public void BrightenSegments() { SetDim(false); }

        void SetDim(bool dim)
        {
            _dimmed = dim;
            foreach (PieSegment s in Segments)
                if (s.Path != null) s.Path.Opacity = dim ? 0.5 : 1;
        }
    }
}
