/*
 * Shows one data set as either a histogram or a pie chart in the same space, with two toggle
 * buttons that switch between them and keep each other unchecked. Callers clear and refill the
 * chart series directly and supply ChartData and the FillChart delegate. When the Y-axis selector
 * changes, the control records whether percentages are wanted, asks FillChart to redraw from the
 * stored ChartData, and then raises YAxisSelectionChanged. Because of this, ChartData and
 * FillChart must be set before a Y-axis change can redraw anything.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace DorviNia
{
    // Summary:
    //     Represents a user control that performs histogram & pie chart elements.
    public partial class HistogramAndPieChart
    {
        #region Fields

        /// <summary>
        /// Backing value for ShowYAxisSelection; its setter also shows or collapses the selector
        /// panel.
        /// </summary>
        private bool showYAxisSelection = false;

        /// <summary>
        /// Set to false when Y-axis index 0 is chosen and true for any other index; the control
        /// only stores it, so the fill delegate has to read ShowYAxisAsPercentage.
        /// </summary>
        private bool showYAxisAsPercentage = false;

        /// <summary>
        /// Kept so that a Y-axis change can pass the same data back to FillChart; while it is null,
        /// a Y-axis change only raises the notification.
        /// </summary>
        private DataSet chartData;

        /// <summary>
        /// Called with this control and ChartData so that the caller rebuilds the chart points.
        /// </summary>
        public FillHistogramAndPieChartDelegate FillChart = null;

        /// <summary>
        /// Raised after any redraw, with a fresh RoutedEventArgs.
        /// </summary>
        public RoutedEventHandler YAxisSelectionChanged = null;

        #endregion Fields

        #region Constructors

        public HistogramAndPieChart()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public Visifire.Charts.Chart Histogram { get => this.HistogramChart; }

        public Visifire.Charts.Chart Pie { get => this.PieChart; }

        public string Title
        {
            get
            {
                return this.ChartTitle.Text;
            }
            set
            {
                this.ChartTitle.Text = value;
            }
        }

        public string Subtitle
        {
            get
            {
                return this.ChartSubtitle.Text;
            }
            set
            {
                this.ChartSubtitle.Text = value;
            }
        }

        public bool ShowYAxisSelection
        {
            get
            {
                return this.showYAxisSelection;
            }
            set
            {
                this.showYAxisSelection = value;
                if (!this.showYAxisSelection)
                {
                    YAxisSelectionPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    YAxisSelectionPanel.Visibility = Visibility.Visible;
                }
            }
        }

        public bool ShowYAxisAsPercentage
        {
            get
            {
                return this.showYAxisAsPercentage;
            }
            set
            {
                this.showYAxisAsPercentage = value;
            }
        }

        public DataSet ChartData
        {
            get
            {
                return this.chartData;
            }
            set
            {
                this.chartData = value;
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Expects the histogram to have at least eight series, indexes 0 to 7, and empties each of
        /// them; with fewer series the indexing throws.
        /// </summary>
        public void ClearHistogramData()
        {
            this.Histogram.Series[0].DataPoints.Clear();
            this.Histogram.Series[1].DataPoints.Clear();
            this.Histogram.Series[2].DataPoints.Clear();
            this.Histogram.Series[3].DataPoints.Clear();
            this.Histogram.Series[4].DataPoints.Clear();
            this.Histogram.Series[5].DataPoints.Clear();
            this.Histogram.Series[6].DataPoints.Clear();
            this.Histogram.Series[7].DataPoints.Clear();
        }

        public void ClearPieChartData()
        {
            this.Pie.Series[0].DataPoints.Clear();
        }

        /// <summary>
        /// Adds a zero-height point so that a category keeps its label on the x axis without a bar;
        /// for example, (2, 5, "A") puts a point at x = 5 labelled "A" with Y = 0 into series 2.
        /// </summary>
        public void AddHistogramPlaceholderDataPoint(int series, int xValue, string xLabel)
        {
            Visifire.Charts.DataPoint dataPoint = new Visifire.Charts.DataPoint();
            dataPoint.AxisXLabel = xLabel;
            dataPoint.XValue = xValue;
            dataPoint.YValue = 0d;
            this.Histogram.Series[series].DataPoints.Add(dataPoint);
        }

        /// <summary>
        /// Swaps which chart is visible: if the pie is Collapsed or Hidden it is shown and the
        /// histogram collapsed, and otherwise the reverse. The toggle buttons' checked state and
        /// the Y-axis visibility are left as they are.
        /// </summary>
        public void Rotate()
        {
            if (this.PieChart.Visibility != Visibility.Visible)
            {
                this.PieChart.Visibility = Visibility.Visible;
                this.Histogram.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.PieChart.Visibility = Visibility.Collapsed;
                this.Histogram.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Hides only the two toggle buttons and leaves the currently visible chart unchanged.
        /// </summary>
        public void ShowHistogramOnly()
        {
            HistogramButton.Visibility = Visibility.Collapsed;
            PieButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Checking the buttons can raise the Checked handlers, and the block below then sets the
        /// same visibilities directly. It also restores the toggle buttons and the Y-axis controls
        /// that ShowPieOnly hid.
        /// </summary>
        public void ShowHistogram()
        {
            if (this.PieButton != null)
            {
                this.PieButton.IsChecked = false;
            }

            if (this.HistogramButton != null)
            {
                this.HistogramButton.IsChecked = true;
            }

            if ((this.PieChart != null)
            && (this.Histogram != null))
            {
                YAxis.Visibility = Visibility.Visible;
                YAxisLabel.Visibility = Visibility.Visible;
                HistogramButton.Visibility = Visibility.Visible;
                PieButton.Visibility = Visibility.Visible;
                this.PieChart.Visibility = Visibility.Collapsed;
                this.Histogram.Visibility = Visibility.Visible;
                HistogramButton.InvalidateVisual();
            }
        }

        /// <summary>
        /// Y-axis controls are Hidden rather than Collapsed, so they keep their layout space while
        /// the pie is shown.
        /// </summary>
        public void ShowPieOnly()
        {
            this.PieChart.Visibility = Visibility.Visible;
            this.Histogram.Visibility = Visibility.Collapsed;
            HistogramButton.Visibility = Visibility.Collapsed;
            PieButton.Visibility = Visibility.Collapsed;
            YAxis.Visibility = Visibility.Hidden;
            YAxisLabel.Visibility = Visibility.Hidden;
        }
        #endregion Public Methods

        #region Eventhandler

        /// <summary>
        /// Unchecking the pie button keeps only one toggle checked. The null checks skip the work
        /// if the handler runs before the named elements are assigned.
        /// </summary>
        private void HistogramButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.PieButton != null)
            {
                this.PieButton.IsChecked = false;
            }

            if ((this.PieChart != null)
            && (this.Histogram != null))
            {
                YAxis.Visibility = Visibility.Visible;
                YAxisLabel.Visibility = Visibility.Visible;
                this.PieChart.Visibility = Visibility.Collapsed;
                this.Histogram.Visibility = Visibility.Visible;
                HistogramButton.InvalidateVisual();
            }
        }

        /// <summary>
        /// The Y-axis selector and its label are hidden because the pie chart has no Y axis to
        /// rescale.
        /// </summary>
        private void PieButton_Checked(object sender, RoutedEventArgs e)
        {
            if (this.HistogramButton != null)
            {
                this.HistogramButton.IsChecked = false;
            }

            if ((this.PieChart != null) 
            && (this.Histogram != null))
            {
                YAxis.Visibility = Visibility.Hidden;
                YAxisLabel.Visibility = Visibility.Hidden;
                this.PieChart.Visibility = Visibility.Visible;
                this.Histogram.Visibility = Visibility.Collapsed;
                // Nudging the first slice down and back up leaves its value unchanged but makes
                // the pie chart redraw after it becomes visible. This is skipped if the pie series
                // has no data points yet.
                if (this.PieChart.Series[0].DataPoints.Count > 0)
                {
                    this.PieChart.Series[0].DataPoints[0].YValue -= 0.001;
                    this.PieChart.Series[0].DataPoints[0].YValue += 0.001;
                }
            }
        }

        /// <summary>
        /// The percentage flag is set before FillChart runs, so the redraw already sees the new
        /// choice; listeners are notified only after that redraw.
        /// </summary>
        private void YAxis_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.YAxis.SelectedIndex == 0)
            {
                this.showYAxisAsPercentage = false;
            }
            else
            {
                this.showYAxisAsPercentage = true;
            }

            if ((this.chartData != null)
            && (this.FillChart != null))
            {
                this.FillChart(this, this.chartData);
            }

            if (this.YAxisSelectionChanged != null)
            {
                this.YAxisSelectionChanged(this, new RoutedEventArgs());
            }
        }
        #endregion

        /// <summary>
        /// Shows the histogram and collapses the pie here, since checking a histogram button that
        /// is already checked raises no Checked event.
        /// </summary>
        public void ResetView()
        {
            this.Histogram.Visibility = Visibility.Visible;
            this.PieChart.Visibility = Visibility.Collapsed;
            // If the histogram button was unchecked, this raises its Checked handler, which also
            // unchecks the pie button; the next line covers the case where no event fires.
            this.HistogramButton.IsChecked = true;
            this.PieButton.IsChecked = false;
        }
    }
}
