/*
 * A WPF control that runs five player-statistics queries on thread-pool threads and draws each
 * result as a stacked histogram of loser, breakeven and winner player counts per bucket. A Query
 * click sets the outstanding-query counter to five and collapses every chart. It then builds each
 * SQL string by filling the {%Filter%} and {%Filter2%} placeholders from the selection panels, and
 * queues it through DoAsyncQuery. Each worker posts its DataSet back to the UI thread by invoking
 * the static DataSetFilled event through the Dispatcher. The handler decrements the counter,
 * refreshes the progress display and calls the chart's FillChart delegate, which the constructor
 * bound to one of the per-metric Fill methods. queriesToRun, connectionString and gameType are the
 * state shared between the click, filter and result paths.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Data;
using System.Threading;

using Visifire.Charts;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for PlayerStatistics.xaml
    /// </summary>
    public partial class PlayerStatistics : UserControl 
    {
        /// <summary>
        /// Signature of the DataSetFilled event: the whole payload travels in the args object, so
        /// the Dispatcher can invoke the delegate with a single argument.
        /// </summary>
        public delegate void DataSetFilledEventHandler(DataSetFilledEventArgs e);
        /// <summary>
        /// Carries a query result to the UI thread together with where to draw it. The first
        /// constructor supplies two Chart objects. The second supplies a HistogramAndPieChart
        /// container plus display flags, and it is the one this control uses. DataSetFilled_Handler
        /// draws only when chartContainer is set.
        /// </summary>
        public class DataSetFilledEventArgs : EventArgs
        {
            private DataSet ds;
            /// <summary>
            /// Left null by the first constructor; DataSetFilled_Handler skips drawing when it is
            /// null.
            /// </summary>
            public HistogramAndPieChart chartContainer = null;
            private Chart barChart;
            private Chart pieChart;
            /// <summary>
            /// Both flags default to true and keep that value when the first constructor is used;
            /// the second constructor overwrites them with the caller's choice.
            /// </summary>
            public Boolean showHistogram = true;
            public Boolean showPie = true;

            /// <summary>
            /// Stores the result and two separate charts, and leaves chartContainer null.
            /// </summary>
            public DataSetFilledEventArgs(DataSet filledDataSet, Chart barChart, Chart pieChart)
            {
                this.ds = filledDataSet;
                this.barChart = barChart;
                this.pieChart = pieChart;
            }
            /// <summary>
            /// Used by ExecuteQueryAsync with the values copied out of QueryParams, so the target
            /// chart and flags match the ones chosen when the query was queued.
            /// </summary>
            public DataSetFilledEventArgs(DataSet filledDataSet, HistogramAndPieChart chartContainer, Boolean showHistogram, Boolean showPie)
            {
                this.ds = filledDataSet;
                this.chartContainer = chartContainer;
                this.showHistogram = showHistogram;
                this.showPie = showPie;
            }

            /// <summary>
            /// Read-only views of the private fields; chartContainer and the flags are public
            /// fields instead and are read directly.
            /// </summary>
            public DataSet FilledDataSet { get { return ds; } }
            public Chart BarChart { get { return barChart; } }
            public Chart PieChart { get { return pieChart; } }
        }
        /// <summary>
        /// Makes the first-time setup in UserControl_Loaded run once. That setup is setting the end
        /// date and loading the combo boxes, which would otherwise be repeated on every Loaded
        /// event.
        /// </summary>
        private Boolean isLoaded = false;

        /// <summary>
        /// Number of queries still awaited. Button_Click sets it to 5 and DataSetFilled_Handler
        /// decrements it once per arriving result, while CancelButton_Click forces it to 0. Every
        /// change happens on the UI thread, and UpdateQueryButton treats any value at or below zero
        /// as idle.
        /// </summary>
        private int queriesToRun = 0;

        /// <summary>
        /// Snapshot of Common's connection string taken at click time and copied into each
        /// QueryParams, so every query of one click carries the same value.
        /// </summary>
        string connectionString;
        /// <summary>
        /// Set only by GameTypeSelection_GameTypeChanged and read by BuildFilter to pick the
        /// cash-game or tournament conditions; until that event fires it holds the enum's default
        /// value.
        /// </summary>
        private GameType gameType;

        /// <summary>
        /// Static, so it is shared by the class rather than owned by one control. ExecuteQueryAsync
        /// raises it through the Dispatcher, which makes subscribers run on the UI thread.
        /// </summary>
        public static event DataSetFilledEventHandler DataSetFilled;

        /// <summary>
        /// Wires the result path and the panel and settings events; the charts are drawn only
        /// through the FillChart delegates attached here.
        /// </summary>
        public PlayerStatistics()
        {
            InitializeComponent();

            // Subscribes before any query can be queued, so every result posted by
            // ExecuteQueryAsync finds this handler.
            DataSetFilled += new DataSetFilledEventHandler(DataSetFilled_Handler);

            // DataSetFilled_Handler calls container.FillChart with the container itself, so these
            // five bindings decide which Fill method draws each query's result.
            VPIP.FillChart += new FillHistogramAndPieChartDelegate(FillVPIPChart);
            PFR.FillChart += new FillHistogramAndPieChartDelegate(FillPFRChart);
            PostFlopAgg.FillChart += new FillHistogramAndPieChartDelegate(FillPostFlopAggChart);
            ThreeBet.FillChart += new FillHistogramAndPieChartDelegate(Fill3BetChart);
            WTSD.FillChart += new FillHistogramAndPieChartDelegate(FillWTSDChart);

            // Keeps gameType and the visible filter panel in step with the game-type selector.
            GameTypeSelection.GameTypeChanged += new RoutedEventHandler(GameTypeSelection_GameTypeChanged);
            // Lets a settings change reload the stake and site lists without recreating the
            // control.
            Common.Instance().SettingsChanged += new SettingsChangedEventHandler(SettingsChanged);
        }

        /// <summary>
        /// Reloads the stake list for cash games and the site lists for both the cash-game and
        /// tournament panels. It runs once from UserControl_Loaded and again on each settings
        /// change.
        /// </summary>
        protected void SettingsChanged()
        {
            BelteLinDataAccess.Instance().LoadGameTypes(GameSelection.GameStakes);
            BelteLinDataAccess.Instance().LoadSiteTypes(GameSelection.PokerSites);
            BelteLinDataAccess.Instance().LoadSiteTypes(TourneyPlayerSelection.PokerSites);
        }

        /// <summary>
        /// Starts a full refresh. The counter is set before any query is queued so each result
        /// decrements from 5. The charts are collapsed so each one reappears only when its own
        /// result is drawn. The connection string is captured before the Populate calls copy it
        /// into their QueryParams.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Must equal the number of Populate calls below; a larger value would leave the
            // progress display up after the last result, and a smaller one would switch back to
            // the Query button early.
            queriesToRun = 5;
            UpdateQueryButton();

            HideAllCharts();

            connectionString = Common.Instance().ConnectionString;

            // Each Populate call only queues work and returns at once, so the five queries run
            // concurrently and their charts fill in whatever order the results arrive.
            PopulateVPIPChart();

            PopulatePFRChart();

            PopulatePostFlopAggChart();

            Populate3BetChart();

            PopulateWTSDChart();
            return;

        }

        /// <summary>
        /// Selects the filter panel shown to the user. Only GameType.Holdem counts as cash games,
        /// and every other selection is treated as a tournament.
        /// </summary>
        void GameTypeSelection_GameTypeChanged(object sender, RoutedEventArgs e)
        {
            if (GameTypeSelection.SelectedGameType == GameType.Holdem)
            {
                GameSelection.Visibility = Visibility.Visible;
                TourneyPlayerSelection.Visibility = Visibility.Collapsed;
                gameType = GameType.Holdem;
            }
            else
            {
                GameSelection.Visibility = Visibility.Collapsed;
                TourneyPlayerSelection.Visibility = Visibility.Visible;
                gameType = GameType.HoldemTournament;
            }
        }

        /// <summary>
        /// Fits the results to the viewport width while keeping the graph stack's aspect ratio. For
        /// example, a viewport 800 wide and a stack of 400 by 1000 give a viewbox of 800 by
        /// 800*1000/400 = 2000. The null check skips the resize while ResultsViewbox is not yet
        /// set.
        /// </summary>
        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ResultsViewbox != null)
            {
                ResultsViewbox.Width = PlayerStatisticsResultsScrollViewer.ActualWidth;
                ResultsViewbox.Height = PlayerStatisticsResultsScrollViewer.ActualWidth * PlayerStatisticsResultsGraphStack.ActualHeight / PlayerStatisticsResultsGraphStack.ActualWidth;
            }
        }

        /// <summary>
        /// Collapsing all five charts at the start of a query means a chart whose query returns no
        /// DataSet stays hidden instead of showing stale data.
        /// </summary>
        private void HideAllCharts()
        {
            VPIP.Visibility = Visibility.Collapsed;
            PFR.Visibility = Visibility.Collapsed;
            PostFlopAgg.Visibility = Visibility.Collapsed;
            ThreeBet.Visibility = Visibility.Collapsed;
            WTSD.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Cancels the data layer's queries tagged "PlayerStatistics", the same tag
        /// ExecuteQueryAsync passes, and returns the UI to idle at once. A result already posted to
        /// the Dispatcher still reaches the handler and pushes the counter below zero, which
        /// UpdateQueryButton also treats as idle.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            BelteLinDataAccess.Instance().CancelActiveQueries("PlayerStatistics");
            queriesToRun = 0;
            UpdateQueryButton();
        }

        /// <summary>
        /// Switches between the idle state, with the Query button shown and enabled, and the busy
        /// state, with a progress text, a bar and a Cancel button. For example, a counter of 5
        /// shows "Executing 5 queries...", and after three results "Executing 2 queries...".
        /// </summary>
        private void UpdateQueryButton()
        {
            if (queriesToRun <= 0)
            {
                QueryButton.Content = "Query";
                QueryButton.IsEnabled = true;
                QueryButton.Visibility = System.Windows.Visibility.Visible;
                ProgressText.Visibility = System.Windows.Visibility.Collapsed;
                QueryProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                CancelButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                ProgressText.Text = string.Format("Executing {0} queries...", queriesToRun);
                ProgressText.Visibility = System.Windows.Visibility.Visible;
                QueryProgressBar.Visibility = System.Windows.Visibility.Visible;
                CancelButton.Visibility = System.Windows.Visibility.Visible;
                QueryButton.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        
        
        /// <summary>
        /// Runs on a thread-pool thread with the QueryParams queued by DoAsyncQuery. The query runs
        /// under the "PlayerStatistics" tag, so CancelButton_Click can cancel it. A null DataSet
        /// raises no event, so that chart stays collapsed and the counter is not decremented for
        /// it.
        /// </summary>
        private void ExecuteQueryAsync(object queryParams)
        {
            QueryParams q = (QueryParams)queryParams;
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(q.sqlCommand, "PlayerStatistics");
            if (ds == null)
            {
                return;
            }
            DataSetFilledEventArgs dsfe = new DataSetFilledEventArgs(ds, q.targetChart, q.showHistogram, q.showPie);
            // The chart controls belong to the UI thread, so the result is posted to the
            // Dispatcher instead of being drawn here; BeginInvoke returns without waiting for the
            // drawing.
            Dispatcher.BeginInvoke(DataSetFilled, dsfe); 
        }

        /// <summary>
        /// Runs on the UI thread once per posted result. The counter and progress text are updated
        /// before drawing, so they move on even when the args carry no container.
        /// </summary>
        private void DataSetFilled_Handler(DataSetFilledEventArgs e)
        {
            queriesToRun--;
            UpdateQueryButton();

            if (e.chartContainer != null)
            {
                e.chartContainer.Visibility = System.Windows.Visibility.Visible;
                // The container is passed as both target and argument; the bound method
                // (FillVPIPChart and so on) receives it as its chart parameter.
                e.chartContainer.FillChart(e.chartContainer, e.FilledDataSet);
            }
        }

        /// <summary>
        /// Bundles everything a worker needs into one QueryParams object, because QueueUserWorkItem
        /// hands its callback a single state argument.
        /// </summary>
        void DoAsyncQuery(string sqlCommand, HistogramAndPieChart chartContainer, Boolean showHistogram, Boolean showPie)
        {
            QueryParams q = new QueryParams();

            q.connectionString = connectionString;
            q.sqlCommand = sqlCommand;
            q.targetChart = chartContainer;
            q.showHistogram = showHistogram;
            q.showPie = showPie;

            System.Threading.ThreadPool.QueueUserWorkItem(ExecuteQueryAsync, q);
        }

        /// <summary>
        /// Builds the VP$IP query for the current breakeven range. {%Filter%} becomes the " and
        /// ..." conditions from BuildFilter and {%Filter2%} becomes the optional having clause.
        /// Only the histogram is requested.
        /// </summary>
        private void PopulateVPIPChart()
        {
            string sqlCommand = BelteLinDataAccess.BuildVPIPStatisticsQuery(PlayerBreakevenRange.BreakevenRange);

            sqlCommand = sqlCommand.Replace("{%Filter%}", BuildFilter());
            sqlCommand = sqlCommand.Replace("{%Filter2%}", BuildFilter2());
            DoAsyncQuery(sqlCommand, VPIP, true, false);
        }

        /// <summary>
        /// Draws the VP$IP histogram in 5% buckets. The result columns are read as r[0] bucket
        /// index, r[1] players in the bucket, r[2] winners, r[3] losers and r[4] breakeven. Series
        /// 0, 1 and 2 receive losers, breakeven and winners, and series 3 to 7 receive zeros. Every
        /// one of the eight series therefore gets a point at every bucket drawn.
        /// </summary>
        private void FillVPIPChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "VP$IP";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "VP$IP";

            chart.Visibility = System.Windows.Visibility.Visible;

            // Clears earlier points first, so a repeated query replaces the histogram instead of
            // appending to it.
            chart.ClearHistogramData();

            if (chartData == null)
                return;

            DataTable dt = chartData.Tables[0];

            // Index of the last bucket emitted. Starting at -1 means a first row for bucket 0
            // needs no padding.
            int bucket = -1;
            double subtitle_sum = 0;

            foreach (DataRow r in dt.Rows)
            {
                // Skip empties
                double this_bucket = Convert.ToDouble(r[0].ToString());
                // Fills gaps in the bucket sequence with zero points in all eight series. For
                // example, with bucket at 2 and a row for bucket 5, buckets 3 and 4 are padded and
                // bucket ends at 4. The cap of 100 ends the padding early.
                while (this_bucket > bucket + 1)
                {
                    DataPoint nullDataPoint;
                    nullDataPoint = new DataPoint();
                    nullDataPoint.AxisXLabel = BucketLabel(bucket + 1);
                    nullDataPoint.XValue = bucket + 1;
                    nullDataPoint.YValue = (double)0;
                    chart.Histogram.Series[0].DataPoints.Add(nullDataPoint);
                    nullDataPoint = new DataPoint();
                    nullDataPoint.AxisXLabel = BucketLabel(bucket + 1);
                    nullDataPoint.XValue = bucket + 1;
                    nullDataPoint.YValue = (double)0;
                    chart.Histogram.Series[1].DataPoints.Add(nullDataPoint);
                    nullDataPoint = new DataPoint();
                    nullDataPoint.AxisXLabel = BucketLabel(bucket + 1);
                    nullDataPoint.XValue = bucket + 1;
                    nullDataPoint.YValue = (double)0;
                    chart.Histogram.Series[2].DataPoints.Add(nullDataPoint);
                    nullDataPoint = new DataPoint();
                    nullDataPoint.AxisXLabel = BucketLabel(bucket + 1);
                    nullDataPoint.XValue = bucket + 1;
                    nullDataPoint.YValue = (double)0;
                    chart.Histogram.Series[3].DataPoints.Add(nullDataPoint);
                    nullDataPoint = new DataPoint();
                    nullDataPoint.AxisXLabel = BucketLabel(bucket + 1);
                    nullDataPoint.XValue = bucket + 1;
                    nullDataPoint.YValue = (double)0;
                    chart.Histogram.Series[4].DataPoints.Add(nullDataPoint);
                    nullDataPoint = new DataPoint();
                    nullDataPoint.AxisXLabel = BucketLabel(bucket + 1);
                    nullDataPoint.XValue = bucket + 1;
                    nullDataPoint.YValue = (double)0;
                    chart.Histogram.Series[5].DataPoints.Add(nullDataPoint);
                    nullDataPoint = new DataPoint();
                    nullDataPoint.AxisXLabel = BucketLabel(bucket + 1);
                    nullDataPoint.XValue = bucket + 1;
                    nullDataPoint.YValue = (double)0;
                    chart.Histogram.Series[6].DataPoints.Add(nullDataPoint);
                    nullDataPoint = new DataPoint();
                    nullDataPoint.AxisXLabel = BucketLabel(bucket + 1);
                    nullDataPoint.XValue = bucket + 1;
                    nullDataPoint.YValue = (double)0;
                    chart.Histogram.Series[7].DataPoints.Add(nullDataPoint);
                    bucket = bucket + 1;
                    if (bucket >= 100) break;
                }

                // The subtitle total adds r[1] for each row drawn, so rows after the bucket-20
                // cut-off are not counted.
                subtitle_sum += Convert.ToDouble(r[1].ToString());
                double sample = Convert.ToDouble(r[1].ToString());

                double loser = Convert.ToDouble(r[3].ToString());
                DataPoint loserDataPoint = new DataPoint();
                loserDataPoint.AxisXLabel = BucketLabel(this_bucket);
                loserDataPoint.XValue = this_bucket;
                loserDataPoint.YValue = loser;
                // The tooltip share is the column count over the row's player count. For example,
                // 30 losers out of 120 players format with P0 as 25 %.
                loserDataPoint.ToolTipText = BucketLabel(this_bucket) + string.Format(" VP$IP - {0:P0} of players are losers", loser / sample);
                loserDataPoint.Color = Common.LegendHandStrengthCategory6Color;

                chart.Histogram.Series[0].DataPoints.Add(loserDataPoint);

                double breakeven = Convert.ToDouble(r[4].ToString());
                DataPoint breakevenDataPoint = new DataPoint();
                breakevenDataPoint.AxisXLabel = BucketLabel(this_bucket);
                breakevenDataPoint.XValue = this_bucket;
                breakevenDataPoint.YValue = breakeven;
                breakevenDataPoint.ToolTipText = BucketLabel(this_bucket) + string.Format(" VP$IP - {0:P0} of players break even", breakeven / sample);
                breakevenDataPoint.Color = Common.LegendHandStrengthCategory2Color;

                chart.Histogram.Series[1].DataPoints.Add(breakevenDataPoint);

                double winner = Convert.ToDouble(r[2].ToString());
                DataPoint winnerDataPoint = new DataPoint();
                winnerDataPoint.AxisXLabel = BucketLabel(this_bucket);
                winnerDataPoint.XValue = this_bucket;
                winnerDataPoint.YValue = winner;
                winnerDataPoint.ToolTipText = BucketLabel(this_bucket) + string.Format(" VP$IP - {0:P0} of players are winners", winner / sample);
                winnerDataPoint.Color = Common.LegendHandStrengthCategory5Color;

                chart.Histogram.Series[2].DataPoints.Add(winnerDataPoint);

                double f1 = 0;
                DataPoint dataPointf1 = new DataPoint();
                dataPointf1.AxisXLabel = BucketLabel(this_bucket);
                dataPointf1.XValue = this_bucket;
                dataPointf1.YValue = f1;
                chart.Histogram.Series[3].DataPoints.Add(dataPointf1);

                DataPoint dataPointf2 = new DataPoint();
                dataPointf2.AxisXLabel = BucketLabel(this_bucket);
                dataPointf2.XValue = this_bucket;
                dataPointf2.YValue = f1;
                chart.Histogram.Series[4].DataPoints.Add(dataPointf2);

                DataPoint dataPointf3 = new DataPoint();
                dataPointf3.AxisXLabel = BucketLabel(this_bucket);
                dataPointf3.XValue = this_bucket;
                dataPointf3.YValue = f1;
                chart.Histogram.Series[5].DataPoints.Add(dataPointf3);

                DataPoint dataPointf4 = new DataPoint();
                dataPointf4.AxisXLabel = BucketLabel(this_bucket);
                dataPointf4.XValue = this_bucket;
                dataPointf4.YValue = f1;
                chart.Histogram.Series[6].DataPoints.Add(dataPointf4);

                DataPoint dataPointf5 = new DataPoint();
                dataPointf5.AxisXLabel = BucketLabel(this_bucket);
                dataPointf5.XValue = this_bucket;
                dataPointf5.YValue = f1;
                chart.Histogram.Series[7].DataPoints.Add(dataPointf5);

                // Advancing by exactly one per row keeps bucket equal to the row's index after
                // padding. This relies on rows arriving in ascending order with no repeated index.
                bucket = bucket + 1;
                // Stops once bucket 20 has been drawn, so at most 21 buckets appear, 0-5% through
                // 100-105%, and later rows are ignored.
                if (bucket >= 20) break;
            }

            chart.Subtitle = string.Format("{0:N0} players", subtitle_sum);
            chart.Histogram.AxesY[0].Title = "Players";
        }

        /// <summary>
        /// Same query set-up as PopulateVPIPChart, using the PFR query template.
        /// </summary>
        private void PopulatePFRChart()
        {
            string sqlCommand = BelteLinDataAccess.BuildPFRStatisticsQuery(PlayerBreakevenRange.BreakevenRange);

            sqlCommand = sqlCommand.Replace("{%Filter%}", BuildFilter());
            sqlCommand = sqlCommand.Replace("{%Filter2%}", BuildFilter2());
            DoAsyncQuery(sqlCommand, PFR, true, false);
        }

        /// <summary>
        /// Draws the PFR histogram with the same columns, 5% buckets, padding and bucket-20 cut-off
        /// as FillVPIPChart. The zero points come from the container's
        /// AddHistogramPlaceholderDataPoint.
        /// </summary>
        private void FillPFRChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "PFR";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "PFR";

            chart.Visibility = System.Windows.Visibility.Visible;

            chart.ClearHistogramData();

            if (chartData == null)
                return;

            DataTable dt = chartData.Tables[0];

            int bucket = -1;
            double subtitle_sum = 0;

            foreach (DataRow r in dt.Rows)
            {
                // Skip empties
                double this_bucket = Convert.ToDouble(r[0].ToString());
                // Zero points for every missing bucket index below this row's index, in all eight
                // series, with the padding capped at 100.
                while (this_bucket > bucket + 1)
                {
                    chart.AddHistogramPlaceholderDataPoint(0, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(1, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(2, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(3, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(4, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(5, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(6, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(7, bucket + 1, BucketLabel(bucket + 1));
                    bucket = bucket + 1;
                    if (bucket >= 100) break;
                }

                subtitle_sum += Convert.ToDouble(r[1].ToString());
                double sample = Convert.ToDouble(r[1].ToString());

                double loser = Convert.ToDouble(r[3].ToString());
                DataPoint loserDataPoint = new DataPoint();
                loserDataPoint.AxisXLabel = BucketLabel(this_bucket);
                loserDataPoint.XValue = this_bucket;
                loserDataPoint.YValue = loser;
                loserDataPoint.ToolTipText = BucketLabel(this_bucket) + string.Format(" PFR - {0:P0} of players are losers", loser / sample);
                loserDataPoint.Color = Common.LegendHandStrengthCategory6Color;

                chart.Histogram.Series[0].DataPoints.Add(loserDataPoint);

                double breakeven = Convert.ToDouble(r[4].ToString());
                DataPoint breakevenDataPoint = new DataPoint();
                breakevenDataPoint.AxisXLabel = BucketLabel(this_bucket);
                breakevenDataPoint.XValue = this_bucket;
                breakevenDataPoint.YValue = breakeven;
                breakevenDataPoint.ToolTipText = BucketLabel(this_bucket) + string.Format(" PFR - {0:P0} of players break even", breakeven / sample);
                breakevenDataPoint.Color = Common.LegendHandStrengthCategory2Color;

                chart.Histogram.Series[1].DataPoints.Add(breakevenDataPoint);

                double winner = Convert.ToDouble(r[2].ToString());
                DataPoint winnerDataPoint = new DataPoint();
                winnerDataPoint.AxisXLabel = BucketLabel(this_bucket);
                winnerDataPoint.XValue = this_bucket;
                winnerDataPoint.YValue = winner;
                winnerDataPoint.ToolTipText = BucketLabel(this_bucket) + string.Format(" PFR - {0:P0} of players are winners", winner / sample);
                winnerDataPoint.Color = Common.LegendHandStrengthCategory5Color;

                chart.Histogram.Series[2].DataPoints.Add(winnerDataPoint);

                // Placeholder series 3 to 7 take an integer X, so the row's bucket value is
                // converted with Convert.ToInt32, which rounds any fractional value.
                chart.AddHistogramPlaceholderDataPoint(3, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));
                chart.AddHistogramPlaceholderDataPoint(4, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));
                chart.AddHistogramPlaceholderDataPoint(5, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));
                chart.AddHistogramPlaceholderDataPoint(6, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));
                chart.AddHistogramPlaceholderDataPoint(7, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));

                // Keeps bucket equal to this row's index for the next gap check; after bucket 20
                // the loop ends.
                bucket = bucket + 1;
                if (bucket >= 20) break;
            }

            chart.Subtitle = string.Format("{0:N0} players", subtitle_sum);
            chart.Histogram.AxesY[0].Title = "Players";
        }

        /// <summary>
        /// Same query set-up as the others, using the aggression (AF) query template.
        /// </summary>
        private void PopulatePostFlopAggChart()
        {
            string sqlCommand = BelteLinDataAccess.BuildAFStatisticsQuery(PlayerBreakevenRange.BreakevenRange);

            sqlCommand = sqlCommand.Replace("{%Filter%}", BuildFilter());
            sqlCommand = sqlCommand.Replace("{%Filter2%}", BuildFilter2());
            DoAsyncQuery(sqlCommand, PostFlopAgg, true, false);
        }

        /// <summary>
        /// Draws post-flop aggression in half-unit buckets, where index b is labelled b/2.0, so
        /// bucket 7 shows "3.5". Rows up to index 20, an aggression of 10.0, get their own bars.
        /// Higher rows are summed into one overflow bar labelled "&gt; 10" at X 21.
        /// </summary>
        private void FillPostFlopAggChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "Post Flop Aggression";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "Post Flop Aggression";

            chart.Visibility = System.Windows.Visibility.Visible;

            chart.ClearHistogramData();

            if (chartData == null)
                return;

            // Accumulators for rows beyond index 20, and the player total across every row, which
            // feeds the subtitle.
            DataTable dt = chartData.Tables[0];
            
            double large_loser = 0;
            double large_breakeven = 0;
            double large_winner = 0;
            double large_sample = 0;
            int bucket = -1;

            foreach (DataRow r in dt.Rows)
            {
                // Skip empties
                double this_bucket = Convert.ToDouble(r[0].ToString());
                // Adds zero points labelled at half-unit scale while this row's index is above
                // bucket + 1, with the padding capped at index 21.
                while (this_bucket > bucket + 1)
                {
                    chart.AddHistogramPlaceholderDataPoint(0, bucket + 1, string.Format("{0:0.0}", (bucket + 1) / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(1, bucket + 1, string.Format("{0:0.0}", (bucket + 1) / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(2, bucket + 1, string.Format("{0:0.0}", (bucket + 1) / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(3, bucket + 1, string.Format("{0:0.0}", (bucket + 1) / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(4, bucket + 1, string.Format("{0:0.0}", (bucket + 1) / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(5, bucket + 1, string.Format("{0:0.0}", (bucket + 1) / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(6, bucket + 1, string.Format("{0:0.0}", (bucket + 1) / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(7, bucket + 1, string.Format("{0:0.0}", (bucket + 1) / 2.0));

                    bucket = bucket + 1;
                    if (bucket >= 21) break;
                }

                // Every row counts toward the subtitle, including those folded into the overflow
                // bar.
                large_sample += Convert.ToDouble(r[1].ToString());
                double sample = Convert.ToDouble(r[1].ToString());

                // Index 20 is the last individual bar, labelled "10.0".
                if (this_bucket <= 20)
                {
                    double loser = Convert.ToDouble(r[3].ToString());
                    DataPoint loserDataPoint = new DataPoint();
                    loserDataPoint.AxisXLabel = string.Format("{0:0.0}", this_bucket / 2.0);
                    loserDataPoint.XValue = this_bucket;
                    loserDataPoint.YValue = loser;
                    loserDataPoint.ToolTipText = string.Format("{0:P0} of players with Post Flop Aggression of {1} are losers", loser / sample, this_bucket / 2.0);
                    loserDataPoint.Color = Common.LegendHandStrengthCategory6Color;

                    chart.Histogram.Series[0].DataPoints.Add(loserDataPoint);

                    double breakeven = Convert.ToDouble(r[4].ToString());
                    DataPoint breakevenDataPoint = new DataPoint();
                    breakevenDataPoint.AxisXLabel = string.Format("{0:0.0}", this_bucket / 2.0);
                    breakevenDataPoint.XValue = this_bucket;
                    breakevenDataPoint.YValue = breakeven;
                    breakevenDataPoint.ToolTipText = string.Format("{0:P0} of players with Post Flop Aggression of {1} break even", breakeven / sample, this_bucket / 2.0);
                    breakevenDataPoint.Color = Common.LegendHandStrengthCategory2Color;

                    chart.Histogram.Series[1].DataPoints.Add(breakevenDataPoint);

                    double winner = Convert.ToDouble(r[2].ToString());
                    DataPoint winnerDataPoint = new DataPoint();
                    winnerDataPoint.AxisXLabel = string.Format("{0:0.0}", this_bucket / 2.0);
                    winnerDataPoint.XValue = this_bucket;
                    winnerDataPoint.YValue = winner;
                    winnerDataPoint.ToolTipText = string.Format("{0:P0} of players with Post Flop Aggression of {1} are winners", winner / sample, this_bucket / 2.0);
                    winnerDataPoint.Color = Common.LegendHandStrengthCategory5Color;

                    chart.Histogram.Series[2].DataPoints.Add(winnerDataPoint);

                    chart.AddHistogramPlaceholderDataPoint(3, Convert.ToInt32(this_bucket), string.Format("{0:0.0}", this_bucket / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(4, Convert.ToInt32(this_bucket), string.Format("{0:0.0}", this_bucket / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(5, Convert.ToInt32(this_bucket), string.Format("{0:0.0}", this_bucket / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(6, Convert.ToInt32(this_bucket), string.Format("{0:0.0}", this_bucket / 2.0));
                    chart.AddHistogramPlaceholderDataPoint(7, Convert.ToInt32(this_bucket), string.Format("{0:0.0}", this_bucket / 2.0));
                }
                else
                {
                    // Accumulate > 20 results
                    large_loser += Convert.ToDouble(r[3].ToString());
                    large_breakeven += Convert.ToDouble(r[4].ToString());
                    large_winner += Convert.ToDouble(r[2].ToString());
                }
            }

            // The overflow bar is added only when at least one overflow count is positive.
            if (large_loser > 0 || large_breakeven > 0 || large_winner > 0)
            {
                // Do the > 10 results
                double this_bucket = 21;
                // The overflow share uses the sum of the three counts rather than r[1]. For
                // example, 4 losers, 1 breakeven and 5 winners give a sample of 10, so the loser
                // tooltip reads 40 %.
                double sample = large_loser + large_winner + large_breakeven;

                double loser = large_loser;
                DataPoint loserDataPoint = new DataPoint();
                loserDataPoint.AxisXLabel = "> 10";
                loserDataPoint.XValue = this_bucket;
                loserDataPoint.YValue = loser;
                loserDataPoint.ToolTipText = string.Format("{0:P0} of players with Post Flop Aggression > {1} are losers", loser / sample, 10);
                loserDataPoint.Color = Common.LegendHandStrengthCategory6Color;

                chart.Histogram.Series[0].DataPoints.Add(loserDataPoint);

                double breakeven = large_breakeven;
                DataPoint breakevenDataPoint = new DataPoint();
                breakevenDataPoint.AxisXLabel = "> 10";
                breakevenDataPoint.XValue = this_bucket;
                breakevenDataPoint.YValue = breakeven;
                breakevenDataPoint.ToolTipText = string.Format("{0:P0} of players with Post Flop Aggression > {1} break even", breakeven / sample, 10);
                breakevenDataPoint.Color = Common.LegendHandStrengthCategory2Color;

                chart.Histogram.Series[1].DataPoints.Add(breakevenDataPoint);

                double winner = large_winner;
                DataPoint winnerDataPoint = new DataPoint();
                winnerDataPoint.AxisXLabel = "> 10";
                winnerDataPoint.XValue = this_bucket;
                winnerDataPoint.YValue = winner;
                winnerDataPoint.ToolTipText = string.Format("{0:P0} of players with Post Flop Aggression > {1} are winners", winner / sample, 10);
                winnerDataPoint.Color = Common.LegendHandStrengthCategory5Color;

                chart.Histogram.Series[2].DataPoints.Add(winnerDataPoint);

                chart.AddHistogramPlaceholderDataPoint(3, Convert.ToInt32(this_bucket), "> 10");
                chart.AddHistogramPlaceholderDataPoint(4, Convert.ToInt32(this_bucket), "> 10");
                chart.AddHistogramPlaceholderDataPoint(5, Convert.ToInt32(this_bucket), "> 10");
                chart.AddHistogramPlaceholderDataPoint(6, Convert.ToInt32(this_bucket), "> 10");
                chart.AddHistogramPlaceholderDataPoint(7, Convert.ToInt32(this_bucket), "> 10");
            }

            // The subtitle is the r[1] total over all rows, including rows drawn in the overflow
            // bar.
            chart.Subtitle = string.Format("{0:N0} players", large_sample);
            chart.Histogram.AxesY[0].Title = "Players";
        }

        /// <summary>
        /// Same query set-up as the others, using the 3-Bet query template.
        /// </summary>
        private void Populate3BetChart()
        {
            string sqlCommand = BelteLinDataAccess.Build3BetStatisticsQuery(PlayerBreakevenRange.BreakevenRange);

            sqlCommand = sqlCommand.Replace("{%Filter%}", BuildFilter());
            sqlCommand = sqlCommand.Replace("{%Filter2%}", BuildFilter2());
            DoAsyncQuery(sqlCommand, ThreeBet, true, false);
        }

        /// <summary>
        /// Draws the 3-Bet histogram with the same columns, padding and bucket-20 cut-off as
        /// FillPFRChart. The buckets are 2% wide, so bucket 3 is labelled "6-8%" and the last,
        /// bucket 20, is labelled "40-42%".
        /// </summary>
        private void Fill3BetChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "3-Bet";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "3-Bet %";

            chart.Visibility = System.Windows.Visibility.Visible;

            chart.ClearHistogramData();

            if (chartData == null)
                return;

            DataTable dt = chartData.Tables[0];

            int bucket = -1;
            double subtitle_sum = 0;

            foreach (DataRow r in dt.Rows)
            {
                // Skip empties
                double this_bucket = Convert.ToDouble(r[0].ToString());
                // Zero points for each missing bucket index, labelled with the 2% width so they
                // line up with the real bars.
                while (this_bucket > bucket + 1)
                {
                    chart.AddHistogramPlaceholderDataPoint(0, bucket + 1, BucketLabel(bucket + 1, 2));
                    chart.AddHistogramPlaceholderDataPoint(1, bucket + 1, BucketLabel(bucket + 1, 2));
                    chart.AddHistogramPlaceholderDataPoint(2, bucket + 1, BucketLabel(bucket + 1, 2));
                    chart.AddHistogramPlaceholderDataPoint(3, bucket + 1, BucketLabel(bucket + 1, 2));
                    chart.AddHistogramPlaceholderDataPoint(4, bucket + 1, BucketLabel(bucket + 1, 2));
                    chart.AddHistogramPlaceholderDataPoint(5, bucket + 1, BucketLabel(bucket + 1, 2));
                    chart.AddHistogramPlaceholderDataPoint(6, bucket + 1, BucketLabel(bucket + 1, 2));
                    chart.AddHistogramPlaceholderDataPoint(7, bucket + 1, BucketLabel(bucket + 1, 2));
                    bucket = bucket + 1;
                    if (bucket >= 100) break;
                }

                subtitle_sum += Convert.ToDouble(r[1].ToString());
                double sample = Convert.ToDouble(r[1].ToString());

                double loser = Convert.ToDouble(r[3].ToString());
                DataPoint loserDataPoint = new DataPoint();
                loserDataPoint.AxisXLabel = BucketLabel(this_bucket, 2);
                loserDataPoint.XValue = this_bucket;
                loserDataPoint.YValue = loser;
                loserDataPoint.ToolTipText = BucketLabel(this_bucket, 2) + string.Format(" 3-Bet - {0:P0} of players are losers", loser / sample);
                loserDataPoint.Color = Common.LegendHandStrengthCategory6Color;

                chart.Histogram.Series[0].DataPoints.Add(loserDataPoint);

                double breakeven = Convert.ToDouble(r[4].ToString());
                DataPoint breakevenDataPoint = new DataPoint();
                breakevenDataPoint.AxisXLabel = BucketLabel(this_bucket, 2);
                breakevenDataPoint.XValue = this_bucket;
                breakevenDataPoint.YValue = breakeven;
                breakevenDataPoint.ToolTipText = BucketLabel(this_bucket, 2) + string.Format(" 3-Bet - {0:P0} of players break even", breakeven / sample);
                breakevenDataPoint.Color = Common.LegendHandStrengthCategory2Color;

                chart.Histogram.Series[1].DataPoints.Add(breakevenDataPoint);

                double winner = Convert.ToDouble(r[2].ToString());
                DataPoint winnerDataPoint = new DataPoint();
                winnerDataPoint.AxisXLabel = BucketLabel(this_bucket, 2);
                winnerDataPoint.XValue = this_bucket;
                winnerDataPoint.YValue = winner;
                winnerDataPoint.ToolTipText = BucketLabel(this_bucket, 2) + string.Format(" 3-Bet - {0:P0} of players are winners", winner / sample);
                winnerDataPoint.Color = Common.LegendHandStrengthCategory5Color;

                chart.Histogram.Series[2].DataPoints.Add(winnerDataPoint);

                chart.AddHistogramPlaceholderDataPoint(3, Convert.ToInt32(this_bucket), BucketLabel(this_bucket, 2));
                chart.AddHistogramPlaceholderDataPoint(4, Convert.ToInt32(this_bucket), BucketLabel(this_bucket, 2));
                chart.AddHistogramPlaceholderDataPoint(5, Convert.ToInt32(this_bucket), BucketLabel(this_bucket, 2));
                chart.AddHistogramPlaceholderDataPoint(6, Convert.ToInt32(this_bucket), BucketLabel(this_bucket, 2));
                chart.AddHistogramPlaceholderDataPoint(7, Convert.ToInt32(this_bucket), BucketLabel(this_bucket, 2));

                // Advancing by one per row keeps bucket equal to this row's index, given ascending
                // distinct indexes; drawing stops after bucket 20.
                bucket = bucket + 1;
                if (bucket >= 20) break;
            }

            chart.Subtitle = string.Format("{0:N0} players", subtitle_sum);
            chart.Histogram.AxesY[0].Title = "Players";
        }

        /// <summary>
        /// Same query set-up as the others, using the WTSD query template.
        /// </summary>
        private void PopulateWTSDChart()
        {
            string sqlCommand = BelteLinDataAccess.BuildWTSDStatisticsQuery(PlayerBreakevenRange.BreakevenRange);

            sqlCommand = sqlCommand.Replace("{%Filter%}", BuildFilter());
            sqlCommand = sqlCommand.Replace("{%Filter2%}", BuildFilter2());
            DoAsyncQuery(sqlCommand, WTSD, true, false);
        }

        /// <summary>
        /// Draws the went-to-showdown histogram with the same columns, 5% buckets, padding and
        /// bucket-20 cut-off as FillPFRChart.
        /// </summary>
        private void FillWTSDChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "Went to Showdown %";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "WTSD %";

            chart.Visibility = System.Windows.Visibility.Visible;

            chart.ClearHistogramData();

            if (chartData == null)
                return;

            DataTable dt = chartData.Tables[0];

            int bucket = -1;
            double subtitle_sum = 0;

            foreach (DataRow r in dt.Rows)
            {
                // Skip empties
                double this_bucket = Convert.ToDouble(r[0].ToString());
                // Zero points in all eight series for each bucket index skipped by the query,
                // capped at 100.
                while (this_bucket > bucket + 1)
                {
                    chart.AddHistogramPlaceholderDataPoint(0, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(1, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(2, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(3, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(4, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(5, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(6, bucket + 1, BucketLabel(bucket + 1));
                    chart.AddHistogramPlaceholderDataPoint(7, bucket + 1, BucketLabel(bucket + 1));
                    bucket = bucket + 1;
                    if (bucket >= 100) break;
                }

                subtitle_sum += Convert.ToDouble(r[1].ToString());
                double sample = Convert.ToDouble(r[1].ToString());

                double loser = Convert.ToDouble(r[3].ToString());
                DataPoint loserDataPoint = new DataPoint();
                loserDataPoint.AxisXLabel = BucketLabel(this_bucket);
                loserDataPoint.XValue = this_bucket;
                loserDataPoint.YValue = loser;
                loserDataPoint.ToolTipText = BucketLabel(this_bucket)+string.Format(" WTSD - {0:P0} of players are losers", loser/sample);
                loserDataPoint.Color = Common.LegendHandStrengthCategory6Color;

                chart.Histogram.Series[0].DataPoints.Add(loserDataPoint);

                double breakeven = Convert.ToDouble(r[4].ToString());
                DataPoint breakevenDataPoint = new DataPoint();
                breakevenDataPoint.AxisXLabel = BucketLabel(this_bucket);
                breakevenDataPoint.XValue = this_bucket;
                breakevenDataPoint.YValue = breakeven;
                breakevenDataPoint.ToolTipText = BucketLabel(this_bucket) + string.Format(" WTSD - {0:P0} of players break even", breakeven / sample);
                breakevenDataPoint.Color = Common.LegendHandStrengthCategory2Color;

                chart.Histogram.Series[1].DataPoints.Add(breakevenDataPoint);

                double winner = Convert.ToDouble(r[2].ToString());
                DataPoint winnerDataPoint = new DataPoint();
                winnerDataPoint.AxisXLabel = BucketLabel(this_bucket);
                winnerDataPoint.XValue = this_bucket;
                winnerDataPoint.YValue = winner;
                winnerDataPoint.ToolTipText = BucketLabel(this_bucket) + string.Format(" WTSD - {0:P0} of players are winners", winner / sample);
                winnerDataPoint.Color = Common.LegendHandStrengthCategory5Color;

                chart.Histogram.Series[2].DataPoints.Add(winnerDataPoint);

                chart.AddHistogramPlaceholderDataPoint(3, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));
                chart.AddHistogramPlaceholderDataPoint(4, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));
                chart.AddHistogramPlaceholderDataPoint(5, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));
                chart.AddHistogramPlaceholderDataPoint(6, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));
                chart.AddHistogramPlaceholderDataPoint(7, Convert.ToInt32(this_bucket), BucketLabel(this_bucket));

                // Advancing by one per row keeps bucket equal to this row's index; the loop ends
                // after bucket 20, "100-105%".
                bucket = bucket + 1;
                if (bucket >= 20) break;
            }

            chart.Subtitle = string.Format("{0:N0} players", subtitle_sum);
            chart.Histogram.AxesY[0].Title = "Players";
        }

        /// <summary>
        /// Labels a 5%-wide bucket by its bounds, so bucket 3 gives "15-20%". Index 100 and above
        /// gives "Infinite". The bounds are formatted as doubles, so bucket 2.5 gives "12.5-17.5%".
        /// </summary>
        private string BucketLabel(double bucket)
        {
            if (bucket < 100)
                return "" + (bucket * 5)+"-"+((bucket+1)*5)+"%";
            else
                return "Infinite";
        }

        /// <summary>
        /// General form of BucketLabel with the width as a parameter. A width of 2 and bucket 3
        /// give "6-8%"; index 100 and above gives "Infinite".
        /// </summary>
        private string BucketLabel(double bucket, double bucketSize)
        {
            if (bucket < 100)
                return "" + (bucket * bucketSize) + "-" + ((bucket + 1) * bucketSize) + "%";
            else
                return "Infinite";
        }

        /// <summary>
        /// Builds the extra WHERE conditions substituted for {%Filter%}. Each condition is prefixed
        /// with " and ", so the result is meant to follow conditions already in the query template.
        /// The gameType field decides whether the cash-game panel or the tournament panel supplies
        /// the conditions.
        /// </summary>
        private string BuildFilter()
        {
            string result = "";
            List<string> filters = new List<String>();

           
            if (gameType == GameType.Holdem)
            {
                

                // Index 0 of each selection box means no restriction; any other item contributes
                // its Tag, inserted into the SQL text as it stands.
                if (GameSelection.GameStakes.SelectedIndex > 0)
                {
                    ComboBoxItem item = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    filters.Add(" cp.gametype_id = " + item.Tag.ToString() + " ");
                }


                // Show only real $ NL Holdem in the drop downs
                filters.Add(" gametypes.pokergame = 1 ");
                filters.Add(" gametypes.istourney = false ");


                if (GameSelection.PokerSites.SelectedIndex > 0)
                {
                    ComboBoxItem site = (ComboBoxItem)GameSelection.PokerSites.SelectedItem;
                    filters.Add(" players.site_id = " + site.Tag.ToString() + " ");
                }

               
                // Only applied when a player-count choice other than the first is made.
                if (GameSelection.PlayerCount.SelectedIndex > 0)
                {
                    string filter;
                    filter = GameSelection.PlayerCountFilter;
                    // The panel's filter text refers to columns as pokerhands.; the statistics
                    // queries use the cp alias, so the prefix is rewritten.
                    filter = filter.Replace("pokerhands.", "cp.");
                    filters.Add(filter);
                }

                if (GameSelection.StartDate.SelectedDate != null && GameSelection.EndDate.SelectedDate != null)
                {
                    DateTime dt1 = (DateTime)GameSelection.StartDate.SelectedDate;
                    DateTime dt2 = (DateTime)GameSelection.EndDate.SelectedDate;

                    // The month filter is skipped only when the range is exactly the default: end
                    // date today and start date at the panel's fixed earliest date. Changing
                    // either end adds both bounds.
                    if (dt2 != DateTime.Today ||
                        dt1 != DateTime.Parse("1/1/1990"))
                    {
                        // Months are encoded as year times 100 plus month, so they compare in
                        // calendar order. The day of month is dropped, which makes both the first
                        // and last months count in full.
                        Int32 nDt1 = dt1.Year * 100 + GameSelection.StartDate.SelectedDate.Value.Month;


                        Int32 nDt2 = dt2.Year * 100 + GameSelection.EndDate.SelectedDate.Value.Month;

                        filters.Add(" cp.playedonmonth >= " + nDt1 + " ");
                        filters.Add(" cp.playedonmonth <= " + nDt2 + " ");
                    }

                }
            }
            else
            {
                // The tournament panel supplies its own condition list, and the two game-type
                // conditions are appended to it.
                filters = TourneyPlayerSelection.GetFilterExpressions();
                // Show only real $ NL Holdem in the drop downs
                filters.Add(" gametypes.pokergame = 1 ");
                filters.Add(" gametypes.istourney = true ");
            }

            if (filters.Count == 0)
                return "";

            // Joins the conditions. For example, the conditions a and b give " and a and b".
            foreach (string filter in filters)
                result += " and " + filter;


            return result;
        }

        /// <summary>
        /// Returns the having clause substituted for {%Filter2%}, or an empty string, which removes
        /// the placeholder and leaves the player totals unfiltered.
        /// </summary>
        private string BuildFilter2()
        {
            string result = "";

            // If MinHands is not a whole number, no having clause is added. The check is a strict
            // "greater than", so a value of 50 keeps only players with 51 or more hands.
            int minHands;
            if (int.TryParse(PlayerSelection.MinHands.Text, out minHands) && minHands > 0)
            {
                result = " having sum(totalhands) > " + minHands;
            }
            return result;
        }


        /// <summary>
        /// First-time setup runs only on the first Loaded event. Setting the end date to today
        /// makes an untouched date range match the default check in BuildFilter. Any exception is
        /// caught and discarded. If one is thrown before isLoaded is set, the setup is tried again
        /// on the next Loaded event.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!isLoaded)
                {
                    GameSelection.EndDate.SelectedDate = DateTime.Today;
                    SettingsChanged();
                    isLoaded = true;
                }
            }
            catch (Exception)
            {

            }
        }

        

    }
}
