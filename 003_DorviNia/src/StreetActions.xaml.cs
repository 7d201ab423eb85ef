/*
 * Builds the street-action charts of a WPF poker-statistics view and their drill-down actions.
 * Button_Click reads the street, board-texture and chart selections, and each Populate method
 * builds a SQL query with BuildFilter and passes it to DoAsyncQuery. DoAsyncQuery runs the query
 * on the thread pool, and the static DataSetFilled event is then raised back on the UI thread.
 * DataSetFilled_Handler calls the chart container's FillChart, which reaches one of the Fill
 * methods here to draw the histogram and pie points. Right-clicking a point stores it in
 * selectedDataPoint, and its menu queues export, view, replay, detail or equity work that
 * re-queries that point's hands using the savedFilter and settings captured by the last query run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using Npgsql;
using log4net;
using Visifire.Charts;
using Visifire.Commons;
using System.Globalization;
using System.Collections.Generic;
using IxreTro;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for StreetActions.xaml
    /// </summary>
    public partial class StreetActions : UserControl
    {

        #region "Class variables"

        /// <summary>
        /// Set after the first Loaded pass succeeds, so setting the end date and loading the lookup
        /// lists happens once. It stays false when that pass throws, so the next Loaded event tries
        /// again.
        /// </summary>
        private bool isLoaded;

        /// <summary>
        /// Refreshed from the Common settings on every Query click and stored in each QueryParams
        /// that DoAsyncQuery builds.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Number of chart queries still outstanding. Button_Click adds one per chart it starts,
        /// DataSetFilled_Handler subtracts one per result and CancelButton_Click resets it to zero.
        /// UpdateQueryButton shows the progress controls while it is above zero.
        /// </summary>
        private int queriesToRun;
        /// <summary>
        /// Street of the last Query click. Drill-down workers read it when they run, so they use
        /// the street the charts were built for unless another Query click has changed it
        /// meanwhile.
        /// </summary>
        private Street currentStreet;
        /// <summary>
        /// Data point last right-clicked, set by dp_MouseRightButtonUp. Every context-menu handler
        /// reads its XValue as the size bucket and its Tag as the strength or action index.
        /// </summary>
        Visifire.Charts.DataPoint selectedDataPoint;

        /// <summary>
        /// Filter text from the most recent BuildFilter call. Hands-list, detail and equity queries
        /// put it in place of {%Filter%} instead of rebuilding it, so they follow whichever chart
        /// query was built last.
        /// </summary>
        private string savedFilter;
        /// <summary>
        /// Rank ranges from the detailed board-texture panel, captured on a Query click only in
        /// detailed mode. MatchesRankFilters resets and sets flags on these shared objects, which
        /// is why rankFilterLock exists.
        /// </summary>
        private List<RankFilter> flopRankFilters;
        private RankFilter turnRankFilter;
        private RankFilter riverRankFilter;
        /// <summary>
        /// True when the board-texture panel is in detailed mode. Queries then return per-hand rows
        /// with card columns, and board matching happens in this class rather than in the SQL text.
        /// </summary>
        private bool useDetailBoardTextureFilter;
        /// <summary>
        /// Number of distinct flop suits MatchesSuitFilters requires; 0 means no suit restriction.
        /// </summary>
        private int suitCountFilter;
        /// <summary>
        /// Holdem or HoldemTournament, set by GameTypeSelection_GameTypeChanged. It decides which
        /// branch BuildFilter takes and whether queries pass through ConvertHoldemToTourneyQuery.
        /// </summary>
        private GameType gameType;
        /// <summary>
        /// Serializes MatchesRankFilters. Every call rewrites the IsMatched flags on the shared
        /// RankFilter objects, and calls come from whichever thread-pool worker is filtering rows
        /// at the time.
        /// </summary>
        private readonly object rankFilterLock = new object();

        #endregion

        /// <summary>
        /// Carries a query result to DataSetFilled subscribers. The second constructor, with a
        /// chart container and show flags, is the form ExecuteQueryAsync uses.
        /// </summary>
        public class DataSetFilledEventArgs : EventArgs
        {
            private DataSet ds;
            public HistogramAndPieChart chartContainer;
            private Chart barChart;
            private Chart pieChart;
            /// <summary>
            /// Both flags default to true and are overwritten only by the container constructor.
            /// </summary>
            public bool showHistogram = true;
            public bool showPie = true;

            /// <summary>
            /// Chart-pair form. It leaves chartContainer null, so DataSetFilled_Handler takes its
            /// error branch for arguments built this way.
            /// </summary>
            public DataSetFilledEventArgs(DataSet filledDataSet, Chart barChart, Chart pieChart) 
            {
                this.ds = filledDataSet;
                this.barChart = barChart;
                this.pieChart = pieChart;
            }

            /// <summary>
            /// Container form used for every chart query. The bar and pie chart fields stay null
            /// with it.
            /// </summary>
            public DataSetFilledEventArgs(DataSet filledDataSet, HistogramAndPieChart chartContainer, bool showHistogram, bool showPie)
            {
                this.ds = filledDataSet;
                this.chartContainer = chartContainer;
                this.showHistogram = showHistogram;
                this.showPie = showPie;
            }

            public DataSet FilledDataSet
            {
                get
                {
                    return ds;
                }
            }

            /// <summary>
            /// Set only by the chart-pair constructor; it is null when the container constructor
            /// was used.
            /// </summary>
            public Chart BarChart
            {
                get
                {
                    return barChart;
                }
            }

            public Chart PieChart
            {
                get
                {
                    return pieChart;
                }
            }
        }
        
        /// <summary>
        /// Handler signature for DataSetFilled: one argument holding the filled data set and its
        /// target chart container.
        /// </summary>
        public delegate void DataSetFilledEventHandler(DataSetFilledEventArgs e);
        /// <summary>
        /// Static, so each instance's constructor adds its handler to one shared event, and every
        /// raised result reaches every subscribed handler.
        /// </summary>
        public static event DataSetFilledEventHandler DataSetFilled;

        /// <summary>
        /// Wires the plumbing the query path depends on. DataSetFilled delivers results to
        /// DataSetFilled_Handler, and each container's FillChart hook is pointed at the Fill method
        /// that knows that chart's columns, so DataSetFilled_Handler can stay the same for every
        /// chart.
        /// </summary>
        public StreetActions()
        {
            InitializeComponent();

            // Because the event is static, each new instance adds another handler to it here.
            DataSetFilled += new DataSetFilledEventHandler(this.DataSetFilled_Handler);

            // After this wiring, a result for ActionBet ends in FillActionBetChart, one for
            // ActionFacingBet ends in FillActionFacingBetChart, and so on.
            ActionBet.FillChart += FillActionBetChart;
            ActionCall.FillChart += FillActionCallChart;
            ActionRaise.FillChart += FillActionRaiseChart;
            ActionCallRaise.FillChart += FillActionCallRaiseChart;
            ActionFacingBet.FillChart += FillActionFacingBetChart;
            ActionFacingRaise.FillChart += FillActionFacingRaiseChart;
            ActionCheck.FillChart += FillActionCheckChart;
            AIHandStrength.FillChart += FillAIHandStrengthChart;

            // A game-type change only updates gameType and panel visibility; the new type takes
            // effect from the next Query click.
            GameTypeSelection.GameTypeChanged += new RoutedEventHandler(GameTypeSelection_GameTypeChanged);
            
            // Reloads the lookup combo boxes whenever Common reports changed settings, through the
            // same SettingsChanged method the first Loaded pass calls.
            Common.Instance().SettingsChanged += new SettingsChangedEventHandler(SettingsChanged);

        }

        #region "Event handlers"

        /// <summary>
        /// Starts one asynchronous query for each selected chart on the chosen street. The Populate
        /// calls only queue work, and results return through Dispatcher.BeginInvoke on this same UI
        /// thread. No DataSetFilled_Handler can therefore run before this method returns, so
        /// counting queriesToRun up after each call is consistent. Example: bets, checks and all-in
        /// selected on the turn give a count of 3, and the Query button returns after three
        /// results.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            
            // Starting from zero drops any count left from an earlier run, including results of
            // that run that have not arrived yet.
            queriesToRun = 0;
            HideAllCharts();

            // Read again on every click, so a settings change applies to the next run.
            connectionString = Common.Instance().ConnectionString;

            // Set this value so that the event handlers know which street we're dealing with.
            currentStreet = GetStreet();

            // Rank filters are captured only in detailed mode. In simple mode the board texture
            // becomes SQL text inside BuildFilter, and the earlier rank filter fields are left as
            // they were but are not consulted while useDetailBoardTextureFilter is false.
            if (BoardTexture.IsSimpleFilter)
            {
                useDetailBoardTextureFilter = false;
            }
            else
            {
                useDetailBoardTextureFilter = true;
                flopRankFilters = BoardTexture.GetFlopRankFilters();
                turnRankFilter = BoardTexture.GetTurnRankFilter();
                riverRankFilter = BoardTexture.GetRiverRankFilter();

            }

            // Each Populate call also runs BuildFilter, so savedFilter ends up holding the filter
            // of the last chart started in this sequence.
            if (ChartSelection.ShowBetsChart)
            {
                PopulateBetChart(currentStreet);
                queriesToRun++;
            }
            if (ChartSelection.ShowCalledBetsChart)
            {
                PopulateCallChart(currentStreet);
                queriesToRun++;
            }
            if (ChartSelection.ShowRaisesChart)
            {
                PopulateRaiseChart(currentStreet);
                queriesToRun++;
            }
            if (ChartSelection.ShowCalledRaisesChart)
            {
                PopulateCallRaiseChart(currentStreet);
                queriesToRun++;
            }
            // The facing-bet and facing-raise charts run only when no strength category, no
            // made-hand value and no unknown-hand exclusion is selected. Their queries are built
            // with PlayerAction.Fold, for which BuildFilter leaves out those hand conditions.
            if (HandSelection.HandStrength.SelectedIndex == 0 && HandSelection.MadeHandValue.SelectedIndex == 0 && 
                (HandSelection.ExcludeUnknown.IsChecked == false))
            {
                if (ChartSelection.ShowFoldToRaisesChart)
                {
                    PopulateActionFacingRaiseChart(currentStreet);
                    queriesToRun++;
                }
                if (ChartSelection.ShowFoldToBetChart)
                {
                    PopulateActionFacingBetChart(currentStreet);
                    queriesToRun++;
                }
            }
            if (ChartSelection.ShowChecksChart)
            {
                PopulateCheckChart(currentStreet);
                queriesToRun++;
            }
            // All-in charts exist only for flop and turn; PopulateAIHandStrengthChart makes the
            // same street check.
            if ((currentStreet == Street.Flop) || (currentStreet == Street.Turn))
            {
                if (ChartSelection.ShowAllInChart)
                {
                    PopulateAIHandStrengthChart(currentStreet);
                    queriesToRun++;
                }
            }

            // With no charts selected the count stays at 0 and this just re-enables Query;
            // otherwise it switches to the progress display.
            UpdateQueryButton();

        }

        #region "Bet context menu handlers"

        /// <summary>
        /// Asks for a target file first and does nothing when that returns null. Otherwise the
        /// right-clicked point's bucket (XValue) and strength (Tag) go to ExportOrShowBetHands on a
        /// pool thread, so the query and file write do not block the UI.
        /// </summary>
        private void ExportBetHands_Handler(object sender, RoutedEventArgs e)
        {
            string exportFilename;
            
            if ((exportFilename = Common.GetExportFilename()) != null)
            {
                // selectedDataPoint is the point dp_MouseRightButtonUp stored when this menu
                // opened. XValue 3 becomes bucket 3, the 30-40% pot-size column.
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = exportFilename;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowBetHands), args);
            }
        }

        /// <summary>
        /// Opens the viewer at once on the UI thread and passes it to the worker, which later fills
        /// the viewer's text and title through the viewer's Dispatcher.
        /// </summary>
        private void ViewBetHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewer;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowBetHands), args);
        }

        /// <summary>
        /// Queues ReplayBetHands with the point's bucket and strength. The worker makes its own
        /// progress window and replayer on the UI thread.
        /// </summary>
        private void ReplayBetHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ReplayBetHands), args);
        }

        /// <summary>
        /// DetailBetHands reads only the bucket; the detail query is built from street and bucket,
        /// so the strength tag passed here has no effect there.
        /// </summary>
        private void DetailBetHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DetailBetHands), args);
        }

        /// <summary>
        /// The equity view needs the strength mix of the whole bucket, so only the bucket is
        /// passed.
        /// </summary>
        private void EquityVsBetHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(EquityVsBetHands), args);
        }

        #endregion

        #region "Call context menu handlers"

        /// <summary>
        /// Same export flow as the bet menu, routed to ExportOrShowCallHands, which rebuilds the
        /// Call query for the point's bucket and strength.
        /// </summary>
        private void ExportCallHands_Handler(object sender, RoutedEventArgs e)
        {
            string exportFilename;

            if ((exportFilename = Common.GetExportFilename()) != null)
            {
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = exportFilename;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowCallHands), args);
            }
        }

        /// <summary>
        /// Opens the viewer immediately and lets ExportOrShowCallHands fill it once the called
        /// hands are loaded.
        /// </summary>
        private void ViewCallHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewer;            
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowCallHands), args);
        }

        /// <summary>
        /// Queues ReplayCallHands with the bucket and strength of the clicked call bar.
        /// </summary>
        private void ReplayCallHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ReplayCallHands), args);
        }

        /// <summary>
        /// Queues DetailCallHands; only the bucket is read there.
        /// </summary>
        private void DetailCallHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DetailCallHands), args);
        }

        /// <summary>
        /// Queues EquityVsCallHands with just the bucket, since equity uses all strengths in it.
        /// </summary>
        private void EquityVsCallHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(EquityVsCallHands), args);
        }

        #endregion

        #region "Raise context menu handlers"

        /// <summary>
        /// Export for raise bars: asks for a filename, then queues ExportOrShowRaiseHands with the
        /// point's bucket and strength.
        /// </summary>
        private void ExportRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            string exportFilename;

            if ((exportFilename = Common.GetExportFilename()) != null)
            {
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = exportFilename;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowRaiseHands), args);
            }
        }

        /// <summary>
        /// View for raise bars: the viewer window is shown before the query starts and is filled by
        /// the worker.
        /// </summary>
        private void ViewRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewer;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowRaiseHands), args);
        }

        /// <summary>
        /// Queues ReplayRaiseHands for the clicked raise bar.
        /// </summary>
        private void ReplayRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ReplayRaiseHands), args);
        }

        /// <summary>
        /// Queues DetailRaiseHands; its detail query uses the bucket only.
        /// </summary>
        private void DetailRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DetailRaiseHands), args);
        }

        /// <summary>
        /// Queues EquityVsRaiseHands with the bucket.
        /// </summary>
        private void EquityVsRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(EquityVsRaiseHands), args);
        }

        #endregion

        #region "CallRaise context menu handlers"

        /// <summary>
        /// Export for call-raise bars, routed to ExportOrShowCallRaiseHands.
        /// </summary>
        private void ExportCallRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            string exportFilename;

            if ((exportFilename = Common.GetExportFilename()) != null)
            {
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = exportFilename;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowCallRaiseHands), args);
            }
        }

        /// <summary>
        /// View for call-raise bars, filled by ExportOrShowCallRaiseHands through the viewer's
        /// Dispatcher.
        /// </summary>
        private void ViewCallRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewer;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowCallRaiseHands), args);
        }

        /// <summary>
        /// Queues ReplayCallRaiseHands for the clicked bar.
        /// </summary>
        private void ReplayCallRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ReplayCallRaiseHands), args);
        }

        /// <summary>
        /// Queues DetailCallRaiseHands; only the bucket is read there.
        /// </summary>
        private void DetailCallRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DetailCallRaiseHands), args);
        }

        /// <summary>
        /// Queues EquityVsCallRaiseHands with the bucket.
        /// </summary>
        private void EquityVsCallRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(EquityVsCallRaiseHands), args);
        }

        #endregion

        #region "Action Facing Bet context menu handlers"

        /// <summary>
        /// Export for the facing-bet chart. Here Tag is the response index 0-3 set in
        /// FillActionFacingBetChart (fold, call, raise, check-raise), not a strength category.
        /// </summary>
        private void ExportActionFacingBetHands_Handler(object sender, RoutedEventArgs e)
        {
            string exportFilename;

            if ((exportFilename = Common.GetExportFilename()) != null)
            {
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = exportFilename;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowActionFacingBetHands), args);
            }
        }

        /// <summary>
        /// View for facing-bet points; the response index travels in Param2 and selects the column
        /// tested in GetActionFacingBetHandsList.
        /// </summary>
        private void ViewActionFacingBetHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewer;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowActionFacingBetHands), args);
        }

        /// <summary>
        /// Queues ReplayActionFacingBetHands with the bucket and response index. This menu has no
        /// detail or equity entries.
        /// </summary>
        private void ReplayActionFacingBetHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ReplayActionFacingBetHands), args);
        }

        #endregion

        #region "Action Facing Raise context menu handlers"

        /// <summary>
        /// Export for the facing-raise chart; Tag is the response index 0-2 from
        /// FillActionFacingRaiseChart.
        /// </summary>
        private void ExportActionFacingRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            string exportFilename;

            if ((exportFilename = Common.GetExportFilename()) != null)
            {
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = exportFilename;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowActionFacingRaiseHands), args);
            }
        }

        /// <summary>
        /// View for facing-raise points, filled by ExportOrShowActionFacingRaiseHands.
        /// </summary>
        private void ViewActionFacingRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewer;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowActionFacingRaiseHands), args);
        }

        /// <summary>
        /// Queues ReplayActionFacingRaiseHands with bucket and response index.
        /// </summary>
        private void ReplayActionFacingRaiseHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ReplayActionFacingRaiseHands), args);
        }

        #endregion

        #region "AI context menu handlers"

        /// <summary>
        /// Export for all-in bars. XValue is a big-blind bucket here, and Tag is the strength index
        /// 1-8 set in FillAIHandStrengthChart.
        /// </summary>
        private void ExportAIHands_Handler(object sender, RoutedEventArgs e)
        {
            string exportFilename;

            if ((exportFilename = Common.GetExportFilename()) != null)
            {
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = exportFilename;
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowAIHands), args);
            }
        }

        /// <summary>
        /// View for all-in bars, filled by ExportOrShowAIHands.
        /// </summary>
        private void ViewAIHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewer;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExportOrShowAIHands), args);
        }

        /// <summary>
        /// Queues ReplayAIHands for the clicked all-in bar.
        /// </summary>
        private void ReplayAIHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ReplayAIHands), args);
        }

        /// <summary>
        /// Queues DetailAIHands; its detail query uses the bucket only.
        /// </summary>
        private void DetailAIHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(DetailAIHands), args);
        }

        /// <summary>
        /// Queues EquityVsAllInHands with the big-blind bucket.
        /// </summary>
        private void EquityVsAllInHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(EquityVsAllInHands), args);
        }

        #endregion

        #endregion

        #region "Chart filling methods"

        /// <summary>
        /// Builds the bet-size query for the street, fills {%Filter%} with a fresh BuildFilter
        /// result and queues it. In detailed board mode ApplyBoardTextureFilter is the
        /// post-processor: it drops boards that fail the rank filters and turns the per-hand rows
        /// into per-bucket totals before the chart sees them. In simple mode the SQL result reaches
        /// the chart as returned.
        /// </summary>
        private void PopulateBetChart(Street street)
        {
          
            // Passes false as the fourth argument and no bucket, where the hands-list query passes
            // true and the clicked bucket.
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.Bet, useDetailBoardTextureFilter, false);
            actSubquery = actSubquery.Replace("{%Filter%}", BuildFilter(PlayerAction.Bet));

            if (useDetailBoardTextureFilter == false)
            {
                DoAsyncQuery(connectionString, actSubquery, ActionBet, true, true);
            }
            else
            {
                DoAsyncQuery(connectionString, actSubquery, ApplyBoardTextureFilter, ActionBet, true, true);
            }
        }

        /// <summary>
        /// Reached through ActionBet.FillChart when a bet result arrives. A new context menu is
        /// built on each fill so every bar opens the bet-specific handlers. dp_MouseRightButtonUp
        /// is attached so a right-click records the point before its menu opens.
        /// </summary>
        private void FillActionBetChart(HistogramAndPieChart chart, DataSet chartData)
        {
            
            ContextMenu standardContextMenu = CreateStandardContextMenu(ExportBetHands_Handler, ViewBetHands_Handler,
                ReplayBetHands_Handler, DetailBetHands_Handler, EquityVsBetHands_Handler);

            chart.Visibility = Visibility.Visible;
            Common.Instance().PopulateBarChart(chartData, chart, standardContextMenu, dp_MouseRightButtonUp);
            Common.Instance().PopulatePieChart(chartData, chart);
        }

        /// <summary>
        /// Runs on a worker thread and returns the raw hand-history strings for one bucket. It uses
        /// savedFilter rather than a fresh BuildFilter, so it follows the filter of the charts. In
        /// detailed board mode, rows whose board fails MatchesRankFilters are deleted first.
        /// handStrength 0 keeps every remaining row; a positive value keeps rows whose flag in
        /// column 1 + handStrength is true, so handStrength 1 reads column 2.
        /// </summary>
        private List<string> GetBetHandsList(Street street, int bucket, int handStrength)
        {
            List<string> handsList = new List<string>();
            List<DataRow> filteredRows = new List<DataRow>();

            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.Bet, useDetailBoardTextureFilter, true, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            // Tournament conversion is done here because this query does not pass through
            // DoAsyncQuery, which converts only the chart queries.
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);

            if (useDetailBoardTextureFilter)
            {
                // Non-matching rows are collected first and deleted afterwards; deleting inside
                // this loop could change the Rows collection while it is being enumerated.
                foreach (DataRow entry in ds.Tables[0].Rows) {
                    int card1Rank = FixCardRank(entry.Field<int>("flopcard1"));
                    int card2Rank = FixCardRank(entry.Field<int>("flopcard2"));
                    int card3Rank = FixCardRank(entry.Field<int>("flopcard3"));
                    int card4Rank = FixCardRank(entry.Field<int>("turncard"));
                    int card5Rank = FixCardRank(entry.Field<int>("rivercard"));
                    if (!(MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank)))
                    {
                        filteredRows.Add(entry);
                    }
                }
                foreach (DataRow filteredEntry in filteredRows)
                {
                    // A deleted row can stay in the table with RowState Deleted, and reading its
                    // fields throws, so the next loop checks RowState first.
                    filteredEntry.Delete();
                }
            }

            foreach (DataRow entry in ds.Tables[0].Rows)
            {
                if (entry.RowState != DataRowState.Deleted)
                {
                    // Column 0 holds the hand text. Example: handStrength 3 keeps a row only if
                    // column 4 converts to true.
                    if ((handStrength == 0) || (handStrength > 0 && Convert.ToBoolean(entry[1 + handStrength])))
                    {
                        string handStringRecord = entry[0].ToString();
                        handsList.Add(handStringRecord);
                    }
                }
            }

            return handsList;
        }

        /// <summary>
        /// Joins the hand strings with no separator, so any spacing between hands comes from the
        /// stored strings themselves. It also records the count for the export message.
        /// </summary>
        private ExportedHands GetBetHandsText(Street street, int bucket, int handStrength)
        {
            List<string> hands = GetBetHandsList(street, bucket, handStrength);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hand in hands)
            {
                sb.Append(hand);
            }
            ExportedHands returnValue = new ExportedHands();
            returnValue.Count = hands.Count;
            returnValue.HandText = sb.ToString();

            return returnValue;
        }

        /// <summary>
        /// Worker for both Export and View. It picks the title prefix from currentStreet and loads
        /// the hands; a street other than flop, turn or river leaves the result empty. It then
        /// fills the viewer if one was passed and writes the file if a filename was passed. Each UI
        /// change goes through a dispatcher because this runs on a pool thread.
        /// </summary>
        private void ExportOrShowBetHands(object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;
            string title = string.Empty;
            ExportedHands hands = new ExportedHands();
            switch (currentStreet)
            {
                case Street.Flop:
                    title += "Flop - ";
                    hands = this.GetBetHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.Turn:
                    title += "Turn - ";
                    hands = this.GetBetHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.River:
                    title += "River - ";
                    hands = this.GetBetHandsText(currentStreet, bucket, handStrength);
                    break;
                default:
                    break;
            }
            if (exportOrShowArgs.Viewer != null)
            {
                // The viewer was created on the UI thread, so its controls are set through its own
                // Dispatcher. Bucket 3 with strength 0 gives 'Flop - Bet 30-40% of pot with '
                // followed by the empty text HandStrengthToString returns for 0.
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke((Action)delegate()
                {
                    exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    exportOrShowArgs.Viewer.Title = title + "Bet " + (bucket * 10).ToString() + "-" + ((bucket + 1) * 10).ToString() +
                    "% of pot with " + HandStrengthToString(handStrength);
                });
            }
            // The file is written on the worker thread; only the message box goes to the UI
            // thread. WriteLine adds one line break after the joined text.
            if (exportOrShowArgs.Filename != string.Empty)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(exportOrShowArgs.Filename);
                sw.WriteLine(hands.HandText);
                sw.Close();
                this.Dispatcher.BeginInvoke((Action)delegate()
                {
                    MessageBox.Show(string.Format("Exported {0} hands.", hands.Count));
                });
            }
        }

        /// <summary>
        /// Shows a progress window, loads the bucket's hands, turns each into its standardized text
        /// through Hand, then hides the window and gives the array to a new replayer.
        /// notificationWin is set inside the first BeginInvoke and read inside the second. Both are
        /// queued on the same Dispatcher at the same priority, so the window exists before the hide
        /// runs.
        /// </summary>
        private void ReplayBetHands(object args)
        {
            ExportOrShowHandsArguments replayArgs = (ExportOrShowHandsArguments)args;
            int bucket = replayArgs.Param1;
            int handStrength = replayArgs.Param2;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            List<string> handStringsRaw = GetBetHandsList(currentStreet, bucket, handStrength);
            List<string> standardHandStrings = new List<string>();
            foreach (string handString in handStringsRaw)
            {
                // Hand parsing happens on the worker thread, so converting a large bucket does not
                // block the UI.
                Hand hand = new Hand(handString, string.Empty);
                standardHandStrings.Add(hand.StandardizedHandString);
            }
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                BelteLin.frmReplayer replayer = new BelteLin.frmReplayer();
                replayer.InitializeWithHands(standardHandStrings.ToArray(), string.Empty);
            });
        }

        /// <summary>
        /// Same progress-window pattern as ReplayBetHands. It queries the bucket's breakdown by
        /// made-hand value and opens HandStrengthDetail with it, titled through BucketLabel; bucket
        /// 2 on the flop gives 'Hands Bet 20-30% of pot on Flop'.
        /// </summary>
        private void DetailBetHands(object args)
        {
            ExportOrShowHandsArguments detailArgs = (ExportOrShowHandsArguments)args;
            int bucket = detailArgs.Param1;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });

            DataSet handStrengthDS = GetBetHandStrengthDetail(currentStreet, bucket);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.HandStrengthDetail detailDisplayWin = new DorviNia.Windows.HandStrengthDetail(handStrengthDS, bucket);
                detailDisplayWin.Title = "Hand Strength Detail - Hands Bet " + BucketLabel(bucket) + " of pot on " + currentStreet.ToString();
                detailDisplayWin.Show();
            });

        }

        /// <summary>
        /// Builds the bet detail query for one bucket with savedFilter and the tournament
        /// conversion when needed. In detailed board mode, ApplyBoardTextureFilterForDetails
        /// reduces the per-hand rows to one row per made-hand value with summed draw counts.
        /// </summary>
        private DataSet GetBetHandStrengthDetail(Street street, int bucket)
        {
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseDetailQuery(street, PlayerAction.Bet, useDetailBoardTextureFilter, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet handStrengthDS = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                handStrengthDS = ApplyBoardTextureFilterForDetails(handStrengthDS);
            }
            return handStrengthDS;
        }

        /// <summary>
        /// Turns the bucket's strength-category totals into fractions and opens EquityVsRange with
        /// them. In detailed board mode the per-hand rows are first regrouped by
        /// ApplyBoardTextureFilter. Only the first row is read. totalHands sums columns 1 to 6,
        /// which in the ApplyBoardTextureFilter layout are strengthcategory6total down to
        /// strengthcategory1total, so the two unknown columns are left out.
        /// </summary>
        private void EquityVsBetHands(object args)
        {
            ExportOrShowHandsArguments decryptedArgs = (ExportOrShowHandsArguments)args;
            int bucket = decryptedArgs.Param1;
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(currentStreet, PlayerAction.Bet, useDetailBoardTextureFilter, false, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                ds = ApplyBoardTextureFilter(ds);
            }

            // Example: totals 2,1,3,4,6,4 for categories 6 down to 1 give 20 hands,
            // TwoPairOrBetter 2/20 = 0.1 and Pair 6/20 = 0.3. The six fractions sum to 1 whenever
            // the total is positive.
            Dictionary<HandClassificationCategory, double> myRange = new Dictionary<HandClassificationCategory, double>();
            DataTable handStrengthDT = ds.Tables[0];
            DataRow handStrength = handStrengthDT.Rows[0];
            Double totalHands = 0;
            for (int r = 0; r < 6; r++)
            {
                totalHands += handStrength.Field<long>(r + 1);
            }
            myRange.Add(HandClassificationCategory.TwoPairOrBetter, (handStrength.Field<long>("strengthcategory6total") ) / totalHands);
            myRange.Add(HandClassificationCategory.GoodDraw, (handStrength.Field<long>("strengthcategory5total") ) / totalHands);
            myRange.Add(HandClassificationCategory.TP_GKorBetter, (handStrength.Field<long>("strengthcategory4total") ) / totalHands);
            myRange.Add(HandClassificationCategory.TPWK, (handStrength.Field<long>("strengthcategory3total") ) / totalHands);
            myRange.Add(HandClassificationCategory.Pair, (handStrength.Field<long>("strengthcategory2total") ) /totalHands);
            myRange.Add(HandClassificationCategory.Nothing, (handStrength.Field<long>("strengthcategory1total") ) / totalHands);
            // Opening the equity window happens on the UI thread after the data is ready, in the
            // same dispatcher queue that created notificationWin.
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.EquityVsRange equityVsRangeWin = new DorviNia.Windows.EquityVsRange();
                equityVsRangeWin.Show(myRange, currentStreet);
            });

        }


        /// <summary>
        ///  Call Chart
        /// </summary>
        private void PopulateCallChart(Street street)
        {
            

            // Call-chart version of PopulateBetChart: a fresh filter for PlayerAction.Call, then a
            // plain or board-filtered asynchronous query for the ActionCall container.
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.Call, useDetailBoardTextureFilter, false);
            actSubquery = actSubquery.Replace("{%Filter%}", BuildFilter(PlayerAction.Call));
            if (useDetailBoardTextureFilter == false)
            {
                DoAsyncQuery(connectionString, actSubquery, ActionCall, true, true);
            }
            else
            {
                DoAsyncQuery(connectionString, actSubquery, ApplyBoardTextureFilter, ActionCall, true, true);
            }
        }

        /// <summary>
        /// Call counterpart of FillActionBetChart; it binds the call-specific handlers to every bar
        /// of the call chart.
        /// </summary>
        private void FillActionCallChart(HistogramAndPieChart chart, DataSet chartData)
        {
            
            ContextMenu standardContextMenu = CreateStandardContextMenu(ExportCallHands_Handler, ViewCallHands_Handler,
                ReplayCallHands_Handler, DetailCallHands_Handler, EquityVsCallHands_Handler);

            chart.Visibility = Visibility.Visible;
            Common.Instance().PopulateBarChart(chartData, chart, standardContextMenu, dp_MouseRightButtonUp);
            Common.Instance().PopulatePieChart(chartData, chart);
        }

        /// <summary>
        /// Call version of GetBetHandsList, with the same savedFilter substitution, board deletion
        /// pass and column 1 + handStrength flag test.
        /// </summary>
        private List<string> GetCallHandsList(Street street, int bucket, int handStrength)
        {
            List<string> handsList = new List<string>();
            List<DataRow> filteredRows = new List<DataRow>();

            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.Call, useDetailBoardTextureFilter, true, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);

            if (useDetailBoardTextureFilter)
            {
                foreach (DataRow entry in ds.Tables[0].Rows)
                {
                    int card1Rank = FixCardRank(entry.Field<int>("flopcard1"));
                    int card2Rank = FixCardRank(entry.Field<int>("flopcard2"));
                    int card3Rank = FixCardRank(entry.Field<int>("flopcard3"));
                    int card4Rank = FixCardRank(entry.Field<int>("turncard"));
                    int card5Rank = FixCardRank(entry.Field<int>("rivercard"));
                    if (!(MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank)))
                    {
                        filteredRows.Add(entry);
                    }
                }
                foreach (DataRow filteredEntry in filteredRows)
                {
                    filteredEntry.Delete();
                }
            }

            foreach (DataRow entry in ds.Tables[0].Rows)
            {
                if (entry.RowState != DataRowState.Deleted)
                {
                    if ((handStrength == 0) || (handStrength > 0 && Convert.ToBoolean(entry[1 + handStrength])))
                    {
                        string handStringRecord = entry[0].ToString();
                        handsList.Add(handStringRecord);
                    }
                }
            }

            return handsList;
        }

        /// <summary>
        /// Concatenates the called hands and counts them, as GetBetHandsText does for bets.
        /// </summary>
        private ExportedHands GetCallHandsText(Street street, int bucket, int handStrength)
        {
            List<string> hands = GetCallHandsList(street, bucket, handStrength);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hand in hands)
            {
                sb.Append(hand);
            }
            ExportedHands returnValue = new ExportedHands();
            returnValue.Count = hands.Count;
            returnValue.HandText = sb.ToString();

            return returnValue;
        }

        /// <summary>
        /// Call version of ExportOrShowBetHands; only the word 'Call' in the viewer title differs.
        /// </summary>
        private void ExportOrShowCallHands(object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;
            string title = string.Empty;
            ExportedHands hands = new ExportedHands();
            switch (currentStreet)
            {
                case Street.Flop:
                    title += "Flop - ";
                    hands = this.GetCallHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.Turn:
                    title += "Turn - ";
                    hands = this.GetCallHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.River:
                    title += "River - ";
                    hands = this.GetCallHandsText(currentStreet, bucket, handStrength);
                    break;
                default:
                    break;
            }
            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke((Action)delegate()
                {
                    exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    exportOrShowArgs.Viewer.Title = title + "Call " + (bucket * 10).ToString() + "-" + ((bucket + 1) * 10).ToString() +
                    "% of pot with " + HandStrengthToString(handStrength);
                });
            }
            if (exportOrShowArgs.Filename != string.Empty)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(exportOrShowArgs.Filename);
                sw.WriteLine(hands.HandText);
                sw.Close();
                this.Dispatcher.BeginInvoke((Action)delegate()
                {
                    MessageBox.Show(string.Format("Exported {0} hands.", hands.Count));
                });
            }
        }

        /// <summary>
        /// Replay for called hands, with the same create-then-hide progress window ordering as
        /// ReplayBetHands.
        /// </summary>
        private void ReplayCallHands(object args)
        {
            ExportOrShowHandsArguments replayArgs = (ExportOrShowHandsArguments)args;
            int bucket = replayArgs.Param1;
            int handStrength = replayArgs.Param2;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            List<string> handStringsRaw = GetCallHandsList(currentStreet, bucket, handStrength);
            List<string> standardHandStrings = new List<string>();
            foreach (string handString in handStringsRaw)
            {
                Hand hand = new Hand(handString, string.Empty);
                standardHandStrings.Add(hand.StandardizedHandString);
            }
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                BelteLin.frmReplayer replayer = new BelteLin.frmReplayer();
                replayer.InitializeWithHands(standardHandStrings.ToArray(), string.Empty);
            });
        }

        /// <summary>
        /// Detail window for called hands, titled 'Hands Called' with the bucket's pot-percentage
        /// label.
        /// </summary>
        private void DetailCallHands(object args)
        {
            ExportOrShowHandsArguments detailArgs = (ExportOrShowHandsArguments)args;
            int bucket = detailArgs.Param1;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });

            DataSet handStrengthDS = GetCallHandStrengthDetail(currentStreet, bucket);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.HandStrengthDetail detailDisplayWin = new DorviNia.Windows.HandStrengthDetail(handStrengthDS, bucket);
                detailDisplayWin.Title = "Hand Strength Detail - Hands Called " + BucketLabel(bucket) + " of pot on " + currentStreet.ToString();
                detailDisplayWin.Show();
            });

        }

        /// <summary>
        /// Call detail query for one bucket, board-filtered through
        /// ApplyBoardTextureFilterForDetails in detailed mode.
        /// </summary>
        private DataSet GetCallHandStrengthDetail(Street street, int bucket)
        {
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseDetailQuery(street, PlayerAction.Call, useDetailBoardTextureFilter, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet handStrengthDS = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                handStrengthDS = ApplyBoardTextureFilterForDetails(handStrengthDS);
            }
            return handStrengthDS;
        }

        /// <summary>
        /// Call version of EquityVsBetHands. The progress window is queued before the tournament
        /// conversion here, which changes only the moment the window appears.
        /// </summary>
        private void EquityVsCallHands(object args)
        {
            ExportOrShowHandsArguments decryptedArgs = (ExportOrShowHandsArguments)args;
            int bucket = decryptedArgs.Param1;
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(currentStreet, PlayerAction.Call, useDetailBoardTextureFilter, false, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                ds = ApplyBoardTextureFilter(ds);
            }

            Dictionary<HandClassificationCategory, double> myRange = new Dictionary<HandClassificationCategory, double>();
            DataTable handStrengthDT = ds.Tables[0];
            DataRow handStrength = handStrengthDT.Rows[0];
            Double totalHands = 0;
            for (int r = 0; r < 6; r++)
            {
                totalHands += handStrength.Field<long>(r + 1);
            }
            myRange.Add(HandClassificationCategory.TwoPairOrBetter, (handStrength.Field<long>("strengthcategory6total")) / totalHands);
            myRange.Add(HandClassificationCategory.GoodDraw, (handStrength.Field<long>("strengthcategory5total")) / totalHands);
            myRange.Add(HandClassificationCategory.TP_GKorBetter, (handStrength.Field<long>("strengthcategory4total")) / totalHands);
            myRange.Add(HandClassificationCategory.TPWK, (handStrength.Field<long>("strengthcategory3total")) / totalHands);
            myRange.Add(HandClassificationCategory.Pair, (handStrength.Field<long>("strengthcategory2total")) / totalHands);
            myRange.Add(HandClassificationCategory.Nothing, (handStrength.Field<long>("strengthcategory1total")) / totalHands);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.EquityVsRange equityVsRangeWin = new DorviNia.Windows.EquityVsRange();
                equityVsRangeWin.Show(myRange, currentStreet);
            });
        }

        /// <summary>
        ///  Raise Chart
        /// </summary>
        private void PopulateRaiseChart(Street street)
        {

            // Raise-chart version of PopulateBetChart for PlayerAction.Raise, targeting
            // ActionRaise.
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.Raise, useDetailBoardTextureFilter, false);
            actSubquery = actSubquery.Replace("{%Filter%}", BuildFilter(PlayerAction.Raise));
            
            if (useDetailBoardTextureFilter == false)
            {
                DoAsyncQuery(connectionString, actSubquery, ActionRaise, true, true);
            }
            else
            {
                DoAsyncQuery(connectionString, actSubquery, ApplyBoardTextureFilter, ActionRaise, true, true);
            }
        }

        /// <summary>
        /// Builds the raise context menu and fills the ActionRaise container through Common's bar
        /// and pie helpers.
        /// </summary>
        private void FillActionRaiseChart(HistogramAndPieChart chart, DataSet chartData)
        {
            
            ContextMenu standardContextMenu = CreateStandardContextMenu(ExportRaiseHands_Handler, ViewRaiseHands_Handler,
                ReplayRaiseHands_Handler, DetailRaiseHands_Handler, EquityVsRaiseHands_Handler);

            chart.Visibility = Visibility.Visible;
            Common.Instance().PopulateBarChart(chartData, chart, standardContextMenu, dp_MouseRightButtonUp);
            Common.Instance().PopulatePieChart(chartData, chart);
        }

        /// <summary>
        /// Raise version of GetBetHandsList; same board pass and column 1 + handStrength test.
        /// </summary>
        private List<string> GetRaiseHandsList(Street street, int bucket, int handStrength)
        {
            List<string> handsList = new List<string>();
            List<DataRow> filteredRows = new List<DataRow>();

            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.Raise, useDetailBoardTextureFilter, true, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);

            if (useDetailBoardTextureFilter)
            {
                foreach (DataRow entry in ds.Tables[0].Rows)
                {
                    int card1Rank = FixCardRank(entry.Field<int>("flopcard1"));
                    int card2Rank = FixCardRank(entry.Field<int>("flopcard2"));
                    int card3Rank = FixCardRank(entry.Field<int>("flopcard3"));
                    int card4Rank = FixCardRank(entry.Field<int>("turncard"));
                    int card5Rank = FixCardRank(entry.Field<int>("rivercard"));
                    if (!(MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank)))
                    {
                        filteredRows.Add(entry);
                    }
                }
                foreach (DataRow filteredEntry in filteredRows)
                {
                    filteredEntry.Delete();
                }
            }

            foreach (DataRow entry in ds.Tables[0].Rows)
            {
                if (entry.RowState != DataRowState.Deleted)
                {
                    if ((handStrength == 0) || (handStrength > 0 && Convert.ToBoolean(entry[1 + handStrength])))
                    {
                        string handStringRecord = entry[0].ToString();
                        handsList.Add(handStringRecord);
                    }
                }
            }

            return handsList;
        }

        /// <summary>
        /// Concatenates raised hands and counts them for export or display.
        /// </summary>
        private ExportedHands GetRaiseHandsText(Street street, int bucket, int handStrength)
        {
            List<string> hands = GetRaiseHandsList(street, bucket, handStrength);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hand in hands)
            {
                sb.Append(hand);
            }
            ExportedHands returnValue = new ExportedHands();
            returnValue.Count = hands.Count;
            returnValue.HandText = sb.ToString();

            return returnValue;
        }

        /// <summary>
        /// Raise version of ExportOrShowBetHands, titled with 'Raise' and the bucket's pot range.
        /// </summary>
        private void ExportOrShowRaiseHands(object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;
            string title = string.Empty;
            ExportedHands hands = new ExportedHands();
            switch (currentStreet)
            {
                case Street.Flop:
                    title += "Flop - ";
                    hands = this.GetRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.Turn:
                    title += "Turn - ";
                    hands = this.GetRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.River:
                    title += "River - ";
                    hands = this.GetRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                default:
                    break;
            }
            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke((Action)delegate()
                {
                    exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    exportOrShowArgs.Viewer.Title = title + "Raise " + (bucket * 10).ToString() + "-" + ((bucket + 1) * 10).ToString() +
                    "% of pot with " + HandStrengthToString(handStrength);
                });
            }
            if (exportOrShowArgs.Filename != string.Empty)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(exportOrShowArgs.Filename);
                sw.WriteLine(hands.HandText);
                sw.Close();
                this.Dispatcher.BeginInvoke((Action)delegate()
                {
                    MessageBox.Show(string.Format("Exported {0} hands.", hands.Count));
                });
            }
        }

        /// <summary>
        /// Replay for raised hands, with the usual progress window ordering.
        /// </summary>
        private void ReplayRaiseHands(object args)
        {
            ExportOrShowHandsArguments replayArgs = (ExportOrShowHandsArguments)args;
            int bucket = replayArgs.Param1;
            int handStrength = replayArgs.Param2;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            List<string> handStringsRaw = GetRaiseHandsList(currentStreet, bucket, handStrength);
            List<string> standardHandStrings = new List<string>();
            foreach (string handString in handStringsRaw)
            {
                Hand hand = new Hand(handString, string.Empty);
                standardHandStrings.Add(hand.StandardizedHandString);
            }
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                BelteLin.frmReplayer replayer = new BelteLin.frmReplayer();
                replayer.InitializeWithHands(standardHandStrings.ToArray(), string.Empty);
            });
        }

        /// <summary>
        /// Detail window for raised hands, titled 'Hands Raised'.
        /// </summary>
        private void DetailRaiseHands(object args)
        {
            ExportOrShowHandsArguments detailArgs = (ExportOrShowHandsArguments)args;
            int bucket = detailArgs.Param1;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });

            DataSet handStrengthDS = GetRaiseHandStrengthDetail(currentStreet, bucket);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.HandStrengthDetail detailDisplayWin = new DorviNia.Windows.HandStrengthDetail(handStrengthDS, bucket);
                detailDisplayWin.Title = "Hand Strength Detail - Hands Raised " + BucketLabel(bucket) + " of pot on " + currentStreet.ToString();
                detailDisplayWin.Show();
            });

        }

        /// <summary>
        /// Raise detail query for one bucket, with the detail board filter in detailed mode.
        /// </summary>
        private DataSet GetRaiseHandStrengthDetail(Street street, int bucket)
        {
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseDetailQuery(street, PlayerAction.Raise, useDetailBoardTextureFilter, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet handStrengthDS = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                handStrengthDS = ApplyBoardTextureFilterForDetails(handStrengthDS);
            }
            return handStrengthDS;
        }

        /// <summary>
        /// Raise version of EquityVsBetHands; it reads only the six known strength totals of the
        /// first row.
        /// </summary>
        private void EquityVsRaiseHands(object args)
        {
            ExportOrShowHandsArguments decryptedArgs = (ExportOrShowHandsArguments)args;
            int bucket = decryptedArgs.Param1;
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(currentStreet, PlayerAction.Raise, useDetailBoardTextureFilter, false, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                ds = ApplyBoardTextureFilter(ds);
            }

            Dictionary<HandClassificationCategory, double> myRange = new Dictionary<HandClassificationCategory, double>();
            DataTable handStrengthDT = ds.Tables[0];
            DataRow handStrength = handStrengthDT.Rows[0];
            Double totalHands = 0;
            for (int r = 0; r < 6; r++)
            {
                totalHands += handStrength.Field<long>(r + 1);
            }
            myRange.Add(HandClassificationCategory.TwoPairOrBetter, (handStrength.Field<long>("strengthcategory6total")) / totalHands);
            myRange.Add(HandClassificationCategory.GoodDraw, (handStrength.Field<long>("strengthcategory5total")) / totalHands);
            myRange.Add(HandClassificationCategory.TP_GKorBetter, (handStrength.Field<long>("strengthcategory4total")) / totalHands);
            myRange.Add(HandClassificationCategory.TPWK, (handStrength.Field<long>("strengthcategory3total")) / totalHands);
            myRange.Add(HandClassificationCategory.Pair, (handStrength.Field<long>("strengthcategory2total")) / totalHands);
            myRange.Add(HandClassificationCategory.Nothing, (handStrength.Field<long>("strengthcategory1total")) / totalHands);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.EquityVsRange equityVsRangeWin = new DorviNia.Windows.EquityVsRange();
                equityVsRangeWin.Show(myRange, currentStreet);
            });
        }

        /// <summary>
        /// Call Raise Chart
        /// </summary>
        private void PopulateCallRaiseChart(Street street)
        {
            

            // Call-raise version of PopulateBetChart for PlayerAction.CallRaise, targeting
            // ActionCallRaise.
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.CallRaise, useDetailBoardTextureFilter, false);
            actSubquery = actSubquery.Replace("{%Filter%}", BuildFilter(PlayerAction.CallRaise));
            if (useDetailBoardTextureFilter == false)
            {
                DoAsyncQuery(connectionString, actSubquery, ActionCallRaise, true, true);
            }
            else
            {
                DoAsyncQuery(connectionString, actSubquery, ApplyBoardTextureFilter, ActionCallRaise, true, true);
            }

        }

        /// <summary>
        /// Fills ActionCallRaise with a menu bound to the call-raise handlers.
        /// </summary>
        private void FillActionCallRaiseChart(HistogramAndPieChart chart, DataSet chartData)
        {
            
            ContextMenu standardContextMenu = CreateStandardContextMenu(ExportCallRaiseHands_Handler, ViewCallRaiseHands_Handler,
                ReplayCallRaiseHands_Handler, DetailCallRaiseHands_Handler, EquityVsCallRaiseHands_Handler);

            chart.Visibility = Visibility.Visible;
            Common.Instance().PopulateBarChart(chartData, chart, standardContextMenu, dp_MouseRightButtonUp);
            Common.Instance().PopulatePieChart(chartData, chart);
        }

        /// <summary>
        /// Call-raise version of GetBetHandsList with the same filtering and flag test.
        /// </summary>
        private List<string> GetCallRaiseHandsList(Street street, int bucket, int handStrength)
        {
            List<string> handsList = new List<string>();
            List<DataRow> filteredRows = new List<DataRow>();

            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.CallRaise, useDetailBoardTextureFilter, true, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);

            if (useDetailBoardTextureFilter)
            {
                foreach (DataRow entry in ds.Tables[0].Rows)
                {
                    int card1Rank = FixCardRank(entry.Field<int>("flopcard1"));
                    int card2Rank = FixCardRank(entry.Field<int>("flopcard2"));
                    int card3Rank = FixCardRank(entry.Field<int>("flopcard3"));
                    int card4Rank = FixCardRank(entry.Field<int>("turncard"));
                    int card5Rank = FixCardRank(entry.Field<int>("rivercard"));
                    if (!(MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank)))
                    {
                        filteredRows.Add(entry);
                    }
                }
                foreach (DataRow filteredEntry in filteredRows)
                {
                    filteredEntry.Delete();
                }
            }

            foreach (DataRow entry in ds.Tables[0].Rows)
            {
                if (entry.RowState != DataRowState.Deleted)
                {
                    if ((handStrength == 0) || (handStrength > 0 && Convert.ToBoolean(entry[1 + handStrength])))
                    {
                        string handStringRecord = entry[0].ToString();
                        handsList.Add(handStringRecord);
                    }
                }
            }

            return handsList;
        }

        /// <summary>
        /// Concatenates the call-raise hands and counts them.
        /// </summary>
        private ExportedHands GetCallRaiseHandsText(Street street, int bucket, int handStrength)
        {
            List<string> hands = GetCallRaiseHandsList(street, bucket, handStrength);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hand in hands)
            {
                sb.Append(hand);
            }
            ExportedHands returnValue = new ExportedHands();
            returnValue.Count = hands.Count;
            returnValue.HandText = sb.ToString();

            return returnValue;
        }

        /// <summary>
        /// Call-raise version of ExportOrShowBetHands, titled 'Call Raise'.
        /// </summary>
        private void ExportOrShowCallRaiseHands(object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;
            string title = string.Empty;
            ExportedHands hands = new ExportedHands();
            switch (currentStreet)
            {
                case Street.Flop:
                    title += "Flop - ";
                    hands = this.GetCallRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.Turn:
                    title += "Turn - ";
                    hands = this.GetCallRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.River:
                    title += "River - ";
                    hands = this.GetCallRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                default:
                    break;
            }
            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke((Action)delegate()
                {
                    exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    exportOrShowArgs.Viewer.Title = title + "Call Raise " + (bucket * 10).ToString() + "-" + ((bucket + 1) * 10).ToString() +
                    "% of pot with " + HandStrengthToString(handStrength);
                });
            }
            if (exportOrShowArgs.Filename != string.Empty)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(exportOrShowArgs.Filename);
                sw.WriteLine(hands.HandText);
                sw.Close();
                this.Dispatcher.BeginInvoke((Action)delegate()
                {
                    MessageBox.Show(string.Format("Exported {0} hands.", hands.Count));
                });
            }
        }

        /// <summary>
        /// Replay for hands that called a raise.
        /// </summary>
        private void ReplayCallRaiseHands(object args)
        {
            ExportOrShowHandsArguments replayArgs = (ExportOrShowHandsArguments)args;
            int bucket = replayArgs.Param1;
            int handStrength = replayArgs.Param2;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            List<string> handStringsRaw = GetCallRaiseHandsList(currentStreet, bucket, handStrength);
            List<string> standardHandStrings = new List<string>();
            foreach (string handString in handStringsRaw)
            {
                Hand hand = new Hand(handString, string.Empty);
                standardHandStrings.Add(hand.StandardizedHandString);
            }
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                BelteLin.frmReplayer replayer = new BelteLin.frmReplayer();
                replayer.InitializeWithHands(standardHandStrings.ToArray(), string.Empty);
            });
        }

        /// <summary>
        /// Detail window titled 'Hands Calling a Raise' with the bucket label.
        /// </summary>
        private void DetailCallRaiseHands(object args)
        {
            ExportOrShowHandsArguments detailArgs = (ExportOrShowHandsArguments)args;
            int bucket = detailArgs.Param1;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });

            DataSet handStrengthDS = GetCallRaiseHandStrengthDetail(currentStreet, bucket);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.HandStrengthDetail detailDisplayWin = new DorviNia.Windows.HandStrengthDetail(handStrengthDS, bucket);
                detailDisplayWin.Title = "Hand Strength Detail - Hands Calling a Raise " + BucketLabel(bucket) + " of pot on " + currentStreet.ToString();
                detailDisplayWin.Show();
            });

        }

        /// <summary>
        /// Call-raise detail query for one bucket, board-filtered in detailed mode.
        /// </summary>
        private DataSet GetCallRaiseHandStrengthDetail(Street street, int bucket)
        {
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseDetailQuery(street, PlayerAction.CallRaise, useDetailBoardTextureFilter, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet handStrengthDS = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                handStrengthDS = ApplyBoardTextureFilterForDetails(handStrengthDS);
            }
            return handStrengthDS;
        }

        /// <summary>
        /// Call-raise version of EquityVsBetHands.
        /// </summary>
        private void EquityVsCallRaiseHands(object args)
        {
            ExportOrShowHandsArguments decryptedArgs = (ExportOrShowHandsArguments)args;
            int bucket = decryptedArgs.Param1;
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(currentStreet, PlayerAction.CallRaise, useDetailBoardTextureFilter, false, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                ds = ApplyBoardTextureFilter(ds);
            }

            Dictionary<HandClassificationCategory, double> myRange = new Dictionary<HandClassificationCategory, double>();
            DataTable handStrengthDT = ds.Tables[0];
            DataRow handStrength = handStrengthDT.Rows[0];
            Double totalHands = 0;
            for (int r = 0; r < 6; r++)
            {
                totalHands += handStrength.Field<long>(r + 1);
            }
            myRange.Add(HandClassificationCategory.TwoPairOrBetter, (handStrength.Field<long>("strengthcategory6total")) / totalHands);
            myRange.Add(HandClassificationCategory.GoodDraw, (handStrength.Field<long>("strengthcategory5total")) / totalHands);
            myRange.Add(HandClassificationCategory.TP_GKorBetter, (handStrength.Field<long>("strengthcategory4total")) / totalHands);
            myRange.Add(HandClassificationCategory.TPWK, (handStrength.Field<long>("strengthcategory3total")) / totalHands);
            myRange.Add(HandClassificationCategory.Pair, (handStrength.Field<long>("strengthcategory2total")) / totalHands);
            myRange.Add(HandClassificationCategory.Nothing, (handStrength.Field<long>("strengthcategory1total")) / totalHands);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.EquityVsRange equityVsRangeWin = new DorviNia.Windows.EquityVsRange();
                equityVsRangeWin.Show(myRange, currentStreet);
            });
        }

        /// <summary>
        /// Check Chart
        /// </summary>
        private void PopulateCheckChart(Street street)
        {
            // Check-chart query built like the bet chart, but for PlayerAction.Check; detailed
            // mode uses the same ApplyBoardTextureFilter post-processor.
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(street, PlayerAction.Check, useDetailBoardTextureFilter, false);
            actSubquery = actSubquery.Replace("{%Filter%}", BuildFilter(PlayerAction.Check));

            if (useDetailBoardTextureFilter == false)
            {
                DoAsyncQuery(connectionString, actSubquery, ActionCheck, true, true);
            }
            else
            {
                DoAsyncQuery(connectionString, actSubquery, ApplyBoardTextureFilter, ActionCheck, true, true);
            }

        }

        /// <summary>
        /// The check chart has no context menu and shows only the pie, so its bars offer no
        /// drill-down.
        /// </summary>
        private void FillActionCheckChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Visibility = Visibility.Visible;
            Common.Instance().PopulatePieChart(chartData, chart);
            chart.ShowPieOnly();
        }

        /// <summary>
        /// Action Facing Bet Chart
        /// </summary>
        private void PopulateActionFacingBetChart(Street street)
        {
            // Facing-bet query. The filter uses PlayerAction.Fold, so BuildFilter skips the
            // unknown-hand, strength and made-hand conditions. Detailed mode uses
            // ApplyActionFacingBetBoardTextureFilter because these rows carry folded, called,
            // raised and checkraised counts rather than strength flags. showPie false travels in
            // the event arguments; DataSetFilled_Handler reads only showHistogram, and the fill
            // method builds the pie series itself.
            string actSubquery = BelteLinDataAccess.BuildActionFacingBetQuery(street, PlayerAction.Bet, useDetailBoardTextureFilter, false);
            actSubquery = actSubquery.Replace("{%Filter%}", BuildFilter(PlayerAction.Fold));
            
            if (useDetailBoardTextureFilter == false)
            {
                DoAsyncQuery(connectionString, actSubquery, ActionFacingBet, true, false);
            }
            else
            {
                DoAsyncQuery(connectionString, actSubquery, ApplyActionFacingBetBoardTextureFilter, ActionFacingBet, true, false);
            }
        }

        /// <summary>
        /// Differs from the strength-based lists in its row test: a row is kept when column 2 +
        /// handStrength is above zero. Here handStrength is the response index from the point's
        /// Tag, so there is no value that selects all rows.
        /// </summary>
        private List<string> GetActionFacingBetHandsList(Street street, int bucket, int handStrength)
        {
            List<string> handsList = new List<string>();
            List<DataRow> filteredRows = new List<DataRow>();

            string actSubquery = BelteLinDataAccess.BuildActionFacingBetQuery(street, PlayerAction.Bet, useDetailBoardTextureFilter, true, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);

            if (useDetailBoardTextureFilter)
            {
                foreach (DataRow entry in ds.Tables[0].Rows)
                {
                    int card1Rank = FixCardRank(entry.Field<int>("flopcard1"));
                    int card2Rank = FixCardRank(entry.Field<int>("flopcard2"));
                    int card3Rank = FixCardRank(entry.Field<int>("flopcard3"));
                    int card4Rank = FixCardRank(entry.Field<int>("turncard"));
                    int card5Rank = FixCardRank(entry.Field<int>("rivercard"));
                    if (!(MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank)))
                    {
                        filteredRows.Add(entry);
                    }
                }
                foreach (DataRow filteredEntry in filteredRows)
                {
                    filteredEntry.Delete();
                }
            }

            foreach (DataRow entry in ds.Tables[0].Rows)
            {
                if (entry.RowState != DataRowState.Deleted)
                {
                    // Example: index 0 (folded) reads column 2 and index 3 (check-raised) reads
                    // column 5.
                    if (Convert.ToInt32(entry[2+handStrength]) > 0)
                    {
                        string handStringRecord = entry[0].ToString();
                        handsList.Add(handStringRecord);
                    }
                }
            }

            return handsList;
        }

        /// <summary>
        /// Concatenates the facing-bet hands and counts them.
        /// </summary>
        private ExportedHands GetActionFacingBetHandsText(Street street, int bucket, int handStrength)
        {
            List<string> hands = GetActionFacingBetHandsList(street, bucket, handStrength);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hand in hands)
            {
                sb.Append(hand);
            }
            ExportedHands returnValue = new ExportedHands();
            returnValue.Count = hands.Count;
            returnValue.HandText = sb.ToString();

            return returnValue;
        }

        /// <summary>
        /// Like ExportOrShowBetHands, but the title names the response instead of a strength
        /// category, using the same indices FillActionFacingBetChart stores in each Tag.
        /// </summary>
        private void ExportOrShowActionFacingBetHands(object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;
            string title = string.Empty;
            ExportedHands hands = new ExportedHands();
            switch (currentStreet)
            {
                case Street.Flop:
                    title += "Flop - ";
                    hands = this.GetActionFacingBetHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.Turn:
                    title += "Turn - ";
                    hands = this.GetActionFacingBetHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.River:
                    title += "River - ";
                    hands = this.GetActionFacingBetHandsText(currentStreet, bucket, handStrength);
                    break;
                default:
                    break;
            }
            string actionString = string.Empty;
            // Indices match the series and Tag values: 0 folded, 1 called, 2 raised, 3
            // check-raised; any other value leaves the word empty.
            switch (handStrength)
            {
                case 0:
                    actionString = "Folded";
                    break;
                case 1:
                    actionString = "Called";
                    break;
                case 2:
                    actionString = "Raised";
                    break;
                case 3:
                    actionString = "Check-Raised";
                    break;
                default:
                    break;
            }
            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke((Action)delegate()
                {
                    exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    // Bucket 2 with index 1 on the turn gives 'Turn -  Called facing 20-30% of pot
                    // bet'.
                    exportOrShowArgs.Viewer.Title = title + " " + actionString + " facing " + (bucket * 10).ToString() + "-" +
                        ((bucket + 1) * 10).ToString() + "% of pot bet";
                });
            }
            if (exportOrShowArgs.Filename != string.Empty)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(exportOrShowArgs.Filename);
                sw.WriteLine(hands.HandText);
                sw.Close();
                this.Dispatcher.BeginInvoke((Action)delegate()
                {
                    MessageBox.Show(string.Format("Exported {0} hands.", hands.Count));
                });
            }
        }

        /// <summary>
        /// Replay for facing-bet hands, with the usual progress window ordering.
        /// </summary>
        private void ReplayActionFacingBetHands(object args)
        {
            ExportOrShowHandsArguments replayArgs = (ExportOrShowHandsArguments)args;
            int bucket = replayArgs.Param1;
            int handStrength = replayArgs.Param2;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            List<string> handStringsRaw = GetActionFacingBetHandsList(currentStreet, bucket, handStrength);
            List<string> standardHandStrings = new List<string>();
            foreach (string handString in handStringsRaw)
            {
                Hand hand = new Hand(handString, string.Empty);
                standardHandStrings.Add(hand.StandardizedHandString);
            }
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                BelteLin.frmReplayer replayer = new BelteLin.frmReplayer();
                replayer.InitializeWithHands(standardHandStrings.ToArray(), string.Empty);
            });
        }

        /// <summary>
        /// Draws the facing-bet chart directly rather than through Common: four stacked series, one
        /// per response, for each bet-size bucket, plus a four-slice pie over all rows. Rows are
        /// taken in table order; missing bucket numbers get placeholder points so positions stay
        /// aligned across series.
        /// </summary>
        private void FillActionFacingBetChart(HistogramAndPieChart chartContainer, DataSet chartData)
        {
            Chart chart = chartContainer.Histogram;
            chart.Visibility = Visibility.Visible;
            chartContainer.ChartData = chartData;
            DataTable foldDataTable = chartData.Tables[0];
            chartContainer.ClearHistogramData();
            // Starts at zero hands and is replaced by the real total once all rows are drawn.
            chartContainer.Subtitle = string.Format("{0:N0} hands", 0);

            // Three entries only: export, view and replay. The Tags on this chart are responses,
            // not strength categories, so there is no strength detail or equity entry.
            ContextMenu copy = new ContextMenu();
            copy.Background = Brushes.DarkGray;

            MenuItem menuItem1 = new MenuItem();
            menuItem1.Header = "Export Hands...";
            menuItem1.Foreground = Brushes.White;
            Image icon1 = new Image();
            icon1.Source = new System.Windows.Media.Imaging.BitmapImage(Common.SaveIconUri);
            menuItem1.Icon = icon1;
            menuItem1.Click += ExportActionFacingBetHands_Handler;
            copy.Items.Add(menuItem1);

            MenuItem menuItem2 = new MenuItem();
            menuItem2.Header = "View Hands...";
            menuItem2.Foreground = Brushes.White;
            menuItem2.Click += ViewActionFacingBetHands_Handler;
            copy.Items.Add(menuItem2);

            MenuItem menuItem3 = new MenuItem();
            menuItem3.Header = "Replay Hands...";
            menuItem3.Foreground = Brushes.White;
            Image icon3 = new Image();
            icon3.Source = new System.Windows.Media.Imaging.BitmapImage(Common.ReplayIconUri);
            menuItem3.Icon = icon3;
            menuItem3.Click += ReplayActionFacingBetHands_Handler;
            copy.Items.Add(menuItem3);


            // curBucket is the last bucket drawn and starts before bucket 0. Example: rows at
            // buckets 0 and 3 draw bucket 0, placeholders at 1 and 2, then bucket 3.
            int curBucket = -1;
            double totalHands = 0;
            long maxHandCount = 0;
            foreach (DataRow row in foldDataTable.Rows)
            {
                var bucket = row.Field<double>("sizebucket");

                // Placeholders are added for series indices 0 to 7 at each missing bucket. Gap
                // filling stops once curBucket reaches 20; the row that needed the gap and every
                // later row are then skipped.
                while (bucket > curBucket + 1)
                {
                    chartContainer.AddHistogramPlaceholderDataPoint(0, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(1, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(2, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(3, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(4, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(5, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(6, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(7, curBucket + 1, BucketLabel(curBucket + 1));
                    curBucket++;
                    if (curBucket >= 20)
                        break;
                }
                if (curBucket >= 20)
                    break;

                var numberFolded = row.Field<long>("folded");
                var numberCalled = row.Field<long>("called");
                var numberRaised = row.Field<long>("raised");
                var numberCheckRaised = row.Field<long>("checkraised");
                // handTotal is the bucket's hand count over the four responses. It is the
                // percentage denominator and feeds the running maximum for the count axis.
                var handTotal = numberFolded + numberCalled + numberRaised + numberCheckRaised;
                totalHands += handTotal;
                maxHandCount = Math.Max(maxHandCount, handTotal);

                var dp = new Visifire.Charts.DataPoint();
                dp.AxisXLabel = BucketLabel(bucket);
                dp.XValue = bucket;
                // A long divided by a double gives a double. In percentage mode 30 folds out of
                // 120 give 30/120*100 = 25; in count mode the divisor 100 cancels the *100, so the
                // bar is 30.
                dp.YValue = numberFolded / (chartContainer.ShowYAxisAsPercentage ? handTotal : 100d) * 100;
                dp.ToolTipText = string.Format("{0:P0}, {1} hands folded", (double)numberFolded / (double)handTotal, numberFolded);
                dp.Color = Common.LegendUnknownColor;
                // The response index read back by the menu handlers and used as the column offset
                // in GetActionFacingBetHandsList.
                dp.Tag = 0;
                dp.ContextMenu = copy;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[0].DataPoints.Add(dp);

                dp = new Visifire.Charts.DataPoint();
                dp.AxisXLabel = BucketLabel(bucket);
                dp.XValue = bucket;
                dp.YValue = numberCalled / (chartContainer.ShowYAxisAsPercentage ? handTotal : 100d) * 100;
                dp.ToolTipText = string.Format("{0:P0}, {1} hands called", (double)numberCalled / (double)handTotal, numberCalled);
                dp.Color = Common.LegendHandStrengthCategory4Color;
                dp.Tag = 1;
                dp.ContextMenu = copy;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[1].DataPoints.Add(dp);

                dp = new Visifire.Charts.DataPoint();
                dp.AxisXLabel = BucketLabel(bucket);
                dp.XValue = bucket;
                dp.YValue = numberRaised / (chartContainer.ShowYAxisAsPercentage ? handTotal : 100d) * 100;
                dp.ToolTipText = string.Format("{0:P0}, {1} hands raised", (double)numberRaised / (double)handTotal, numberRaised);
                dp.Color = Common.LegendHandStrengthCategory6Color;
                dp.Tag = 2;
                dp.ContextMenu = copy;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[2].DataPoints.Add(dp);

                dp = new Visifire.Charts.DataPoint();
                dp.AxisXLabel = BucketLabel(bucket);
                dp.XValue = bucket;
                dp.YValue = numberCheckRaised / (chartContainer.ShowYAxisAsPercentage ? handTotal : 100d) * 100;
                dp.ToolTipText = string.Format("{0:P0}, {1} hands check-raised", (double)numberCheckRaised / (double)handTotal, numberCheckRaised);
                dp.Color = Brushes.Tomato;
                dp.Tag = 3;
                dp.ContextMenu = copy;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[3].DataPoints.Add(dp);

                curBucket++;
            }

            // Percentage mode fixes the axis top at 100. Count mode uses the largest single-bucket
            // total, so the tallest stack reaches the top.
            if (chartContainer.ShowYAxisAsPercentage)
            {
                chart.AxesY[0].Title = "Percentage";
                chart.AxesY[0].AxisMaximum = 100;
            }
            else
            {
                chart.AxesY[0].Title = "Hand Count";
                chart.AxesY[0].AxisMaximum = (double)maxHandCount;
            }
            
            chartContainer.Subtitle = string.Format("{0:N0} hands", totalHands);

            //pie
            {
                // The pie totals every row of the table, including any rows the histogram loop
                // skipped after the bucket limit.
                Chart pieChart = chartContainer.Pie;

                chartContainer.ClearPieChartData();
                long foldCount = 0;
                long callCount = 0;
                long raiseCount = 0;
                long checkraiseCount = 0;
                foreach (DataRow row in foldDataTable.Rows) {
                    foldCount += row.Field<long>("folded");
                    callCount += row.Field<long>("called");
                    raiseCount += row.Field<long>("raised");
                    checkraiseCount += row.Field<long>("checkraised");
                }
                {
                    long totalPieSegments = foldCount + callCount + raiseCount + checkraiseCount;

                    {
                        Visifire.Charts.DataPoint dp = new Visifire.Charts.DataPoint();
                        dp.AxisXLabel = "Folded";
                        dp.YValue = foldCount;
                        // YValue is a double, so dividing by the long total gives a fraction that
                        // {0:P0} prints as a whole percentage; 30 of 120 prints as 25 %.
                        dp.LabelText = dp.AxisXLabel + string.Format(" ({0:P0})", dp.YValue / totalPieSegments);
                        dp.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", dp.AxisXLabel, dp.YValue / totalPieSegments, dp.YValue);
                        dp.Color = Common.LegendUnknownColor;
                        pieChart.Series[0].DataPoints.Add(dp);

                        dp = new Visifire.Charts.DataPoint();
                        dp.AxisXLabel = "Called";
                        dp.YValue = callCount;
                        dp.LabelText = dp.AxisXLabel + string.Format(" ({0:P0})", dp.YValue / totalPieSegments);
                        dp.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", dp.AxisXLabel, dp.YValue / totalPieSegments, dp.YValue);
                        dp.Color = Common.LegendHandStrengthCategory4Color;
                        pieChart.Series[0].DataPoints.Add(dp);

                        dp = new Visifire.Charts.DataPoint();
                        dp.AxisXLabel = "Raised";
                        dp.YValue = raiseCount;
                        dp.LabelText = dp.AxisXLabel + string.Format(" ({0:P0})", dp.YValue / totalPieSegments);
                        dp.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", dp.AxisXLabel, dp.YValue / totalPieSegments, dp.YValue);
                        dp.Color = Common.LegendHandStrengthCategory6Color;
                        pieChart.Series[0].DataPoints.Add(dp);

                        dp = new Visifire.Charts.DataPoint();
                        dp.AxisXLabel = "Check Raised";
                        dp.YValue = checkraiseCount;
                        dp.LabelText = dp.AxisXLabel + string.Format(" ({0:P0})", dp.YValue / totalPieSegments);
                        dp.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", dp.AxisXLabel, dp.YValue / totalPieSegments, dp.YValue);
                        dp.Color = Brushes.Tomato;
                        pieChart.Series[0].DataPoints.Add(dp);
                    }
                }
            }

        }

        /// <summary>
        /// Action Facing Raise Chart
        /// </summary>
        private void PopulateActionFacingRaiseChart(Street street)
        {
            // Facing-raise query, with the same Fold filter and detailed-mode post-processor as
            // the facing-bet chart, for the ActionFacingRaise container.
            string actSubquery = BelteLinDataAccess.BuildActionFacingBetQuery(street, PlayerAction.Raise, useDetailBoardTextureFilter, false);
            actSubquery = actSubquery.Replace("{%Filter%}", BuildFilter(PlayerAction.Fold));
            
            if (useDetailBoardTextureFilter == false)
            {
                DoAsyncQuery(connectionString, actSubquery, ActionFacingRaise, true, false);
            }
            else
            {
                DoAsyncQuery(connectionString, actSubquery, ApplyActionFacingBetBoardTextureFilter, ActionFacingRaise, true, false);
            }
        }

        /// <summary>
        /// Facing-raise version of GetActionFacingBetHandsList; it keeps rows whose column 2 +
        /// response index is above zero.
        /// </summary>
        private List<string> GetActionFacingRaiseHandsList(Street street, int bucket, int handStrength)
        {
            List<string> handsList = new List<string>();
            List<DataRow> filteredRows = new List<DataRow>();

            string actSubquery = BelteLinDataAccess.BuildActionFacingBetQuery(street, PlayerAction.Raise, useDetailBoardTextureFilter, true, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);

            if (useDetailBoardTextureFilter)
            {
                foreach (DataRow entry in ds.Tables[0].Rows)
                {
                    int card1Rank = FixCardRank(entry.Field<int>("flopcard1"));
                    int card2Rank = FixCardRank(entry.Field<int>("flopcard2"));
                    int card3Rank = FixCardRank(entry.Field<int>("flopcard3"));
                    int card4Rank = FixCardRank(entry.Field<int>("turncard"));
                    int card5Rank = FixCardRank(entry.Field<int>("rivercard"));
                    if (!(MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank)))
                    {
                        filteredRows.Add(entry);
                    }
                }
                foreach (DataRow filteredEntry in filteredRows)
                {
                    filteredEntry.Delete();
                }
            }

            foreach (DataRow entry in ds.Tables[0].Rows)
            {
                if (entry.RowState != DataRowState.Deleted)
                {
                    if (Convert.ToInt32(entry[2+handStrength]) > 0)
                    {
                        string handStringRecord = entry[0].ToString();
                        handsList.Add(handStringRecord);
                    }
                }
            }

            return handsList;
        }

        /// <summary>
        /// Concatenates the facing-raise hands and counts them.
        /// </summary>
        private ExportedHands GetActionFacingRaiseHandsText(Street street, int bucket, int handStrength)
        {
            List<string> hands = GetActionFacingRaiseHandsList(street, bucket, handStrength);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hand in hands)
            {
                sb.Append(hand);
            }
            ExportedHands returnValue = new ExportedHands();
            returnValue.Count = hands.Count;
            returnValue.HandText = sb.ToString();

            return returnValue;
        }

        /// <summary>
        /// Facing-raise version of the facing-bet export. Only indices 0-2 have names here, so
        /// index 3 would leave the action word empty.
        /// </summary>
        private void ExportOrShowActionFacingRaiseHands(object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;
            string title = string.Empty;
            ExportedHands hands = new ExportedHands();
            switch (currentStreet)
            {
                case Street.Flop:
                    title += "Flop - ";
                    hands = this.GetActionFacingRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.Turn:
                    title += "Turn - ";
                    hands = this.GetActionFacingRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.River:
                    title += "River - ";
                    hands = this.GetActionFacingRaiseHandsText(currentStreet, bucket, handStrength);
                    break;
                default:
                    break;
            }
            string actionString = string.Empty;
            switch (handStrength)
            {
                case 0:
                    actionString = "Folded";
                    break;
                case 1:
                    actionString = "Called";
                    break;
                case 2:
                    actionString = "Raised";
                    break;
                default:
                    break;
            }
            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke((Action)delegate()
                {
                    exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    exportOrShowArgs.Viewer.Title = title + " " + actionString + " facing " + (bucket * 10).ToString() + "-" +
                        ((bucket + 1) * 10).ToString() + "% of pot raise";
                });
            }
            if (exportOrShowArgs.Filename != string.Empty)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(exportOrShowArgs.Filename);
                sw.WriteLine(hands.HandText);
                sw.Close();
                this.Dispatcher.BeginInvoke((Action)delegate()
                {
                    MessageBox.Show(string.Format("Exported {0} hands.", hands.Count));
                });
            }
        }

        /// <summary>
        /// Replay for facing-raise hands.
        /// </summary>
        private void ReplayActionFacingRaiseHands(object args)
        {
            ExportOrShowHandsArguments replayArgs = (ExportOrShowHandsArguments)args;
            int bucket = replayArgs.Param1;
            int handStrength = replayArgs.Param2;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            List<string> handStringsRaw = GetActionFacingRaiseHandsList(currentStreet, bucket, handStrength);
            List<string> standardHandStrings = new List<string>();
            foreach (string handString in handStringsRaw)
            {
                Hand hand = new Hand(handString, string.Empty);
                standardHandStrings.Add(hand.StandardizedHandString);
            }
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                BelteLin.frmReplayer replayer = new BelteLin.frmReplayer();
                replayer.InitializeWithHands(standardHandStrings.ToArray(), string.Empty);
            });
        }

        /// <summary>
        /// Three-series version of FillActionFacingBetChart for folds, calls and raises facing a
        /// raise, with the same gap filling, bucket limit, axis modes and pie.
        /// </summary>
        private void FillActionFacingRaiseChart(HistogramAndPieChart chartContainer, DataSet chartData)
        {
            Chart chart = chartContainer.Histogram;
            chart.Visibility = Visibility.Visible;
            chartContainer.ChartData = chartData;
            DataTable foldDataTable = chartData.Tables[0];
            chartContainer.ClearHistogramData();
            chartContainer.Subtitle = string.Format("{0:N0} hands", 0);

            ContextMenu copy = new ContextMenu();
            copy.Background = Brushes.DarkGray;

            MenuItem menuItem1 = new MenuItem();
            menuItem1.Header = "Export Hands...";
            menuItem1.Foreground = Brushes.White;
            Image icon1 = new Image();
            icon1.Source = new System.Windows.Media.Imaging.BitmapImage(Common.SaveIconUri);
            menuItem1.Icon = icon1;
            menuItem1.Click += ExportActionFacingRaiseHands_Handler;
            copy.Items.Add(menuItem1);

            MenuItem menuItem2 = new MenuItem();
            menuItem2.Header = "View Hands...";
            menuItem2.Foreground = Brushes.White;
            menuItem2.Click += ViewActionFacingRaiseHands_Handler;
            copy.Items.Add(menuItem2);

            MenuItem menuItem3 = new MenuItem();
            menuItem3.Header = "Replay Hands...";
            menuItem3.Foreground = Brushes.White;
            Image icon3 = new Image();
            icon3.Source = new System.Windows.Media.Imaging.BitmapImage(Common.ReplayIconUri);
            menuItem3.Icon = icon3;
            menuItem3.Click += ReplayActionFacingRaiseHands_Handler;
            copy.Items.Add(menuItem3);

            int curBucket = -1;
            double totalHands = 0;
            long maxHandCount = 0;
            foreach (DataRow row in foldDataTable.Rows)
            {
                var bucket = row.Field<double>("sizebucket");

                while (bucket > curBucket + 1)
                {
                    chartContainer.AddHistogramPlaceholderDataPoint(0, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(1, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(2, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(3, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(4, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(5, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(6, curBucket + 1, BucketLabel(curBucket + 1));
                    chartContainer.AddHistogramPlaceholderDataPoint(7, curBucket + 1, BucketLabel(curBucket + 1));
                    curBucket++;
                    if (curBucket >= 20)
                        break;
                }
                if (curBucket >= 20)
                    break;

                var numberFolded = row.Field<long>("folded");
                var numberCalled = row.Field<long>("called");
                var numberRaised = row.Field<long>("raised");
                // The total covers the three responses only, so the three bars of a bucket reach
                // 100 in percentage mode.
                var handTotal = numberFolded + numberCalled + numberRaised;
                totalHands += handTotal;
                maxHandCount = Math.Max(maxHandCount, handTotal);

                var dp = new Visifire.Charts.DataPoint();
                dp.AxisXLabel = BucketLabel(bucket);
                dp.XValue = bucket;
                dp.YValue = numberFolded / (chartContainer.ShowYAxisAsPercentage ? handTotal : 100d) * 100;
                dp.ToolTipText = string.Format("{0:P0}, {1} hands folded", (double)numberFolded / (double)handTotal, numberFolded);
                dp.Color = Common.LegendUnknownColor;
                dp.Tag = 0;
                dp.ContextMenu = copy;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[0].DataPoints.Add(dp);

                dp = new Visifire.Charts.DataPoint();
                dp.AxisXLabel = BucketLabel(bucket);
                dp.XValue = bucket;
                dp.YValue = numberCalled / (chartContainer.ShowYAxisAsPercentage ? handTotal : 100d) * 100;
                dp.ToolTipText = string.Format("{0:P0}, {1} hands called", (double)numberCalled / (double)handTotal, numberCalled);
                dp.Color = Common.LegendHandStrengthCategory4Color;
                dp.Tag = 1;
                dp.ContextMenu = copy;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[1].DataPoints.Add(dp);

                dp = new Visifire.Charts.DataPoint();
                dp.AxisXLabel = BucketLabel(bucket);
                dp.XValue = bucket;
                dp.YValue = numberRaised / (chartContainer.ShowYAxisAsPercentage ? handTotal : 100d) * 100;
                dp.ToolTipText = string.Format("{0:P0}, {1} hands raised", (double)numberRaised / (double)handTotal, numberRaised);
                dp.Color = Common.LegendHandStrengthCategory6Color;
                dp.Tag = 2;
                dp.ContextMenu = copy;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[2].DataPoints.Add(dp);

                curBucket++;
            }

            if (chartContainer.ShowYAxisAsPercentage)
            {
                chart.AxesY[0].Title = "Percentage";
                chart.AxesY[0].AxisMaximum = 100;
            }
            else
            {
                chart.AxesY[0].Title = "Hand Count";
                chart.AxesY[0].AxisMaximum = (double)maxHandCount;
            }

            chartContainer.Subtitle = string.Format("{0:N0} hands", totalHands);

            // pie
            {
                // Three-slice pie built from sums over every row, as in the facing-bet chart.
                Chart pieChart = chartContainer.Pie;

                chartContainer.ClearPieChartData();
                long foldCount = 0;
                long callCount = 0;
                long raiseCount = 0;
                foreach (DataRow row in foldDataTable.Rows) {
                    foldCount += row.Field<long>("folded");
                    callCount += row.Field<long>("called");
                    raiseCount += row.Field<long>("raised");
                }
                {
                    long totalPieSegments = foldCount + callCount + raiseCount;

                    {
                        Visifire.Charts.DataPoint dp = new Visifire.Charts.DataPoint();
                        dp.AxisXLabel = "Folded";
                        dp.YValue = foldCount;
                        dp.LabelText = dp.AxisXLabel + string.Format(" ({0:P0})", dp.YValue / totalPieSegments);
                        dp.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", dp.AxisXLabel, dp.YValue / totalPieSegments, dp.YValue);
                        dp.Color = Common.LegendUnknownColor;
                        pieChart.Series[0].DataPoints.Add(dp);

                        dp = new Visifire.Charts.DataPoint();
                        dp.AxisXLabel = "Called";
                        dp.YValue = callCount;
                        dp.LabelText = dp.AxisXLabel + string.Format(" ({0:P0})", dp.YValue / totalPieSegments);
                        dp.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", dp.AxisXLabel, dp.YValue / totalPieSegments, dp.YValue);
                        dp.Color = Common.LegendHandStrengthCategory4Color;
                        pieChart.Series[0].DataPoints.Add(dp);

                        dp = new Visifire.Charts.DataPoint();
                        dp.AxisXLabel = "Raised";
                        dp.YValue = raiseCount;
                        dp.LabelText = dp.AxisXLabel + string.Format(" ({0:P0})", dp.YValue / totalPieSegments);
                        dp.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", dp.AxisXLabel, dp.YValue / totalPieSegments, dp.YValue);
                        dp.Color = Common.LegendHandStrengthCategory6Color;
                        pieChart.Series[0].DataPoints.Add(dp);
                    }
                }
            }

        }

        /// <summary>
        /// AI Hand Strength Chart
        /// </summary>
        private void PopulateAIHandStrengthChart(Street street)
        {
            // Returns at once on the river; Button_Click already limits this chart to flop and
            // turn. The filter is built with PlayerAction.Bet, so strength and unknown-hand
            // conditions apply as they do for the bet chart.
            if ((street != Street.Flop) && (street != Street.Turn))
            {
                return;
            }
            

            string actSubquery = BelteLinDataAccess.BuildAIHandStrengthQuery(street, useDetailBoardTextureFilter);
            actSubquery = actSubquery.Replace("{%Filter%}", BuildFilter(PlayerAction.Bet));
            
            if (useDetailBoardTextureFilter == false)
            {
                DoAsyncQuery(connectionString, actSubquery, AIHandStrength, true, true);
            }
            else
            {
                DoAsyncQuery(connectionString, actSubquery, ApplyBoardTextureFilter, AIHandStrength, true, true);
            }
        }

        /// <summary>
        /// Uses the all-in detail query with the bucket inserted by replacing {%Bucket%} instead of
        /// passing it to the builder. The row test is the column 1 + handStrength flag check of the
        /// bet list, with Tag values 1-8 from FillAIHandStrengthChart.
        /// </summary>
        private List<string> GetAIHandsList(Street street, int bucket, int handStrength)
        {
            List<string> handsList = new List<string>();
            List<DataRow> filteredRows = new List<DataRow>();

            string actSubquery = BelteLinDataAccess.BuildAIHandStrengthDetailQuery(street, useDetailBoardTextureFilter);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            actSubquery = actSubquery.Replace("{%Bucket%}", bucket.ToString());
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);

            if (useDetailBoardTextureFilter)
            {
                foreach (DataRow entry in ds.Tables[0].Rows)
                {
                    int card1Rank = FixCardRank(entry.Field<int>("flopcard1"));
                    int card2Rank = FixCardRank(entry.Field<int>("flopcard2"));
                    int card3Rank = FixCardRank(entry.Field<int>("flopcard3"));
                    int card4Rank = FixCardRank(entry.Field<int>("turncard"));
                    int card5Rank = FixCardRank(entry.Field<int>("rivercard"));
                    if (!(MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank)))
                    {
                        filteredRows.Add(entry);
                    }
                }
                foreach (DataRow filteredEntry in filteredRows)
                {
                    filteredEntry.Delete();
                }
            }

            foreach (DataRow entry in ds.Tables[0].Rows)
            {
                if (entry.RowState != DataRowState.Deleted)
                {
                    if ((handStrength == 0) || (handStrength > 0 && Convert.ToBoolean(entry[1 + handStrength])))
                    {
                        string handStringRecord = entry[0].ToString();
                        handsList.Add(handStringRecord);
                    }
                }
            }

            return handsList;
        }

        /// <summary>
        /// Concatenates the all-in hands and counts them.
        /// </summary>
        private ExportedHands GetAIHandsText(Street street, int bucket, int handStrength)
        {
            List<string> hands = GetAIHandsList(street, bucket, handStrength);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string hand in hands)
            {
                sb.Append(hand);
            }
            ExportedHands returnValue = new ExportedHands();
            returnValue.Count = hands.Count;
            returnValue.HandText = sb.ToString();

            return returnValue;
        }

        /// <summary>
        /// Only flop and turn load hands. The title states the bucket in big blinds; bucket 2 gives
        /// 'All-In 20-30 BBs with' followed by the strength name.
        /// </summary>
        private void ExportOrShowAIHands(object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;
            string title = string.Empty;
            ExportedHands hands = new ExportedHands();
            switch (currentStreet)
            {
                case Street.Flop:
                    title += "Flop - ";
                    hands = this.GetAIHandsText(currentStreet, bucket, handStrength);
                    break;
                case Street.Turn:
                    title += "Turn - ";
                    hands = this.GetAIHandsText(currentStreet, bucket, handStrength);
                    break;
                default:
                    break;
            }
            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke((Action)delegate() 
                {
                    exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    exportOrShowArgs.Viewer.Title = title + "All-In " + (bucket * 10).ToString() + "-" + 
                        ((bucket + 1) * 10).ToString() + " BBs with " + HandStrengthToString(handStrength);
                });
            }
            if (exportOrShowArgs.Filename != string.Empty)
            {
                System.IO.StreamWriter sw = new System.IO.StreamWriter(exportOrShowArgs.Filename);
                sw.WriteLine(hands.HandText);
                sw.Close();
                this.Dispatcher.BeginInvoke((Action)delegate()
                {
                    MessageBox.Show(string.Format("Exported {0} hands.", hands.Count));
                });
            }
        }

        /// <summary>
        /// Replay for all-in hands, with the usual progress window ordering.
        /// </summary>
        private void ReplayAIHands(object args)
        {
            ExportOrShowHandsArguments replayArgs = (ExportOrShowHandsArguments)args;
            int bucket = replayArgs.Param1;
            int handStrength = replayArgs.Param2;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            List<string> handStringsRaw = GetAIHandsList(currentStreet, bucket, handStrength);
            List<string> standardHandStrings = new List<string>();
            foreach (string handString in handStringsRaw)
            {
                Hand hand = new Hand(handString, string.Empty);
                standardHandStrings.Add(hand.StandardizedHandString);
            }
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                BelteLin.frmReplayer replayer = new BelteLin.frmReplayer();
                replayer.InitializeWithHands(standardHandStrings.ToArray(), string.Empty);
            });
        }

        /// <summary>
        /// Draws the all-in histogram itself: eight stacked series per big-blind bucket (six
        /// strength categories plus unknown-won and unknown-folded), then lets Common build the
        /// pie. Gap filling and the limit at 20 work as in FillActionFacingBetChart, but the
        /// zero-height placeholder points are built inline with BBBucketLabel labels and no menu.
        /// </summary>
        private void FillAIHandStrengthChart(HistogramAndPieChart chartContainer, DataSet chartData)
        {
            chartContainer.ChartData = chartData;
            chartContainer.Visibility = Visibility.Visible;
            Chart chart = chartContainer.Histogram;

            ContextMenu standardContextMenu = CreateStandardContextMenu(ExportAIHands_Handler, ViewAIHands_Handler,
                ReplayAIHands_Handler, DetailAIHands_Handler, EquityVsAllInHands_Handler);

            DataTable dt = chartData.Tables[0];
            chartContainer.ClearHistogramData();
            chartContainer.Subtitle = string.Format("{0:N0} hands", 0);

            int curBucket = -1;
            double totalHands = 0;
            Double maxHandCount = 0;
            foreach (DataRow row in dt.Rows)
            {
                var bucket = row.Field<double>("sizebucket");

                while (bucket > curBucket + 1)
                {

                    var dp = new Visifire.Charts.DataPoint();
                    dp.AxisXLabel = BBBucketLabel(curBucket + 1);
                    dp.XValue = curBucket + 1;
                    dp.YValue = 0;
                    chart.Series[0].DataPoints.Add(dp);
                    dp = new Visifire.Charts.DataPoint();
                    dp.AxisXLabel = BBBucketLabel(curBucket + 1);
                    dp.XValue = curBucket + 1;
                    dp.YValue = 0;
                    chart.Series[1].DataPoints.Add(dp);
                    dp = new Visifire.Charts.DataPoint();
                    dp.AxisXLabel = BBBucketLabel(curBucket + 1);
                    dp.XValue = curBucket + 1;
                    dp.YValue = 0;
                    chart.Series[2].DataPoints.Add(dp);
                    dp = new Visifire.Charts.DataPoint();
                    dp.AxisXLabel = BBBucketLabel(curBucket + 1);
                    dp.XValue = curBucket + 1;
                    dp.YValue = 0;
                    chart.Series[3].DataPoints.Add(dp);
                    dp = new Visifire.Charts.DataPoint();
                    dp.AxisXLabel = BBBucketLabel(curBucket + 1);
                    dp.XValue = curBucket + 1;
                    dp.YValue = 0;
                    chart.Series[4].DataPoints.Add(dp);
                    dp = new Visifire.Charts.DataPoint();
                    dp.AxisXLabel = BBBucketLabel(curBucket + 1);
                    dp.XValue = curBucket + 1;
                    dp.YValue = 0;
                    chart.Series[5].DataPoints.Add(dp);
                    dp = new Visifire.Charts.DataPoint();
                    dp.AxisXLabel = BBBucketLabel(curBucket + 1);
                    dp.XValue = curBucket + 1;
                    dp.YValue = 0;
                    chart.Series[6].DataPoints.Add(dp);
                    dp = new Visifire.Charts.DataPoint();
                    dp.AxisXLabel = BBBucketLabel(curBucket + 1);
                    dp.XValue = curBucket + 1;
                    dp.YValue = 0;
                    chart.Series[7].DataPoints.Add(dp);
                    curBucket++;
                    if (curBucket >= 20)
                        break;
                }
                if (curBucket >= 20)
                    break;

                // rowtotal includes the two unknown columns, so the percentages here are of all
                // hands in the bucket, while EquityVsAllInHands divides by the six known
                // categories only.
                double rowtotal = row.Field<long>("strengthcategory1total") + row.Field<long>("strengthcategory2total") +
                                  row.Field<long>("strengthcategory3total") + row.Field<long>("strengthcategory4total") +
                                  row.Field<long>("strengthcategory5total") + row.Field<long>("strengthcategory6total") +
                                  row.Field<long>("unknownwonhandtotal") + row.Field<long>("unknownfoldedhandtotal");
                totalHands += rowtotal;
                maxHandCount = Math.Max(maxHandCount, rowtotal);

                double value = row.Field<long>("strengthcategory1total");
                var dp2 = new Visifire.Charts.DataPoint();
                dp2.AxisXLabel = BBBucketLabel(bucket);
                dp2.XValue = bucket;
                // The divisor is rowtotal in percentage mode and 100 otherwise; 12 hands of 48
                // show as 25 in percentage mode and 12 in count mode.
                dp2.YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowtotal : 100) * 100;
                dp2.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory1_Name,
                    value / rowtotal, value);
                dp2.Color = Common.LegendHandStrengthCategory1Color;
                // Tags run opposite to the series order: category 1 is Tag 6 and category 6 is Tag
                // 1. That matches HandStrengthToString, which maps 1 to category 6's name; Tags 7
                // and 8 mark the unknown series.
                dp2.Tag = 6;
                dp2.ContextMenu = standardContextMenu;
                dp2.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[0].DataPoints.Add(dp2);
                value = row.Field<long>("strengthcategory2total");
                dp2 = new Visifire.Charts.DataPoint();
                dp2.AxisXLabel = BBBucketLabel(bucket);
                dp2.XValue = bucket;
                dp2.YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowtotal : 100) * 100;
                dp2.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory2_Name,
                    value / rowtotal, value);
                dp2.Color = Common.LegendHandStrengthCategory2Color;
                dp2.Tag = 5;
                dp2.ContextMenu = standardContextMenu;
                dp2.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[1].DataPoints.Add(dp2);
                value = row.Field<long>("strengthcategory3total");
                dp2 = new Visifire.Charts.DataPoint();
                dp2.AxisXLabel = BBBucketLabel(bucket);
                dp2.XValue = bucket;
                dp2.YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowtotal : 100) * 100;
                dp2.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory3_Name,
                    value / rowtotal, value);
                dp2.Color = Common.LegendHandStrengthCategory3Color;
                dp2.Tag = 4;
                dp2.ContextMenu = standardContextMenu;
                dp2.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[2].DataPoints.Add(dp2);
                value = row.Field<long>("strengthcategory4total");
                dp2 = new Visifire.Charts.DataPoint();
                dp2.AxisXLabel = BBBucketLabel(bucket);
                dp2.XValue = bucket;
                dp2.YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowtotal : 100) * 100;
                dp2.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory4_Name,
                    value / rowtotal, value);
                dp2.Color = Common.LegendHandStrengthCategory4Color;
                dp2.Tag = 3;
                dp2.ContextMenu = standardContextMenu;
                dp2.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[3].DataPoints.Add(dp2);
                value = row.Field<long>("strengthcategory5total");
                dp2 = new Visifire.Charts.DataPoint();
                dp2.AxisXLabel = BBBucketLabel(bucket);
                dp2.XValue = bucket;
                dp2.YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowtotal : 100) * 100;
                dp2.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory5_Name,
                    value / rowtotal, value);
                dp2.Color = Common.LegendHandStrengthCategory5Color;
                dp2.Tag = 2;
                dp2.ContextMenu = standardContextMenu;
                dp2.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[4].DataPoints.Add(dp2);
                value = row.Field<long>("strengthcategory6total");
                dp2 = new Visifire.Charts.DataPoint();
                dp2.AxisXLabel = BBBucketLabel(bucket);
                dp2.XValue = bucket;
                dp2.YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowtotal : 100) * 100;
                dp2.ToolTipText = string.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory6_Name,
                    value / rowtotal, value);
                dp2.Color = Common.LegendHandStrengthCategory6Color;
                dp2.Tag = 1;
                dp2.ContextMenu = standardContextMenu;
                dp2.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[5].DataPoints.Add(dp2);
                value = row.Field<long>("unknownwonhandtotal");
                dp2 = new Visifire.Charts.DataPoint();
                dp2.AxisXLabel = BBBucketLabel(bucket);
                dp2.XValue = bucket;
                dp2.YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowtotal : 100) * 100;
                dp2.ToolTipText = string.Format("Unknown (Won) {0:P0} ({1} hands)", value / rowtotal, value);
                dp2.Color = Common.LegendUnknown_WonBrush;
                dp2.ContextMenu = standardContextMenu;
                dp2.Tag = 7;
                dp2.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[6].DataPoints.Add(dp2);
                value = row.Field<long>("unknownfoldedhandtotal");
                dp2 = new Visifire.Charts.DataPoint();
                dp2.AxisXLabel = BBBucketLabel(bucket);
                dp2.XValue = bucket;
                dp2.YValue = value / (chartContainer.ShowYAxisAsPercentage ? rowtotal : 100) * 100;
                dp2.ToolTipText = string.Format("Unknown (Folded) {0:P0} ({1} hands)", value / rowtotal, value);
                dp2.Color = Common.LegendUnknown_FoldedBrush;
                dp2.ContextMenu = standardContextMenu;
                dp2.Tag = 8;
                dp2.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Series[7].DataPoints.Add(dp2);

                curBucket++;
            }

            if (chartContainer.ShowYAxisAsPercentage)
            {
                chart.AxesY[0].Title = "Percentage";
                chart.AxesY[0].AxisMaximum = 100;
            }
            else
            {
                chart.AxesY[0].Title = "Hand Count";
                chart.AxesY[0].AxisMaximum = (object)maxHandCount;
            }

            chartContainer.Subtitle = string.Format("{0:N0} hands", totalHands);

            // The X axis title names big blinds, matching the BBBucketLabel labels on the points.
            chart.AxesX[0].Title = "BBs Bet/Called this street";

            // The pie comes from Common's helper over the same data set, so only the histogram is
            // custom here.
            Common.Instance().PopulatePieChart(chartData, chartContainer);

        }

        /// <summary>
        /// Detail window for all-in hands. Its title states the bucket in big blinds; bucket 1 on
        /// the turn gives 'All In 10-20 BBs on Turn'.
        /// </summary>
        private void DetailAIHands(object args)
        {
            ExportOrShowHandsArguments detailArgs = (ExportOrShowHandsArguments)args;
            int bucket = detailArgs.Param1;
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });

            DataSet handStrengthDS = GetAIHandStrengthDetail(currentStreet, bucket);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.HandStrengthDetail detailDisplayWin = new DorviNia.Windows.HandStrengthDetail(handStrengthDS, bucket);
                detailDisplayWin.Title = "Hand Strength Detail - Hands pushed All In " + (bucket*10).ToString() +
                    "-" + ((bucket + 1)*10).ToString() + " BBs on " + currentStreet.ToString();
                detailDisplayWin.Show();
            });

        }

        /// <summary>
        /// Uses the shared call/bet/raise detail builder with PlayerAction.AllIn, plus the detail
        /// board filter in detailed mode.
        /// </summary>
        private DataSet GetAIHandStrengthDetail(Street street, int bucket)
        {
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseDetailQuery(street, PlayerAction.AllIn, useDetailBoardTextureFilter, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DataSet handStrengthDS = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                handStrengthDS = ApplyBoardTextureFilterForDetails(handStrengthDS);
            }
            return handStrengthDS;
        }

        /// <summary>
        /// All-in version of EquityVsBetHands, built with BuildCallBetRaiseQuery and
        /// PlayerAction.AllIn for the clicked big-blind bucket.
        /// </summary>
        private void EquityVsAllInHands(object args)
        {
            ExportOrShowHandsArguments decryptedArgs = (ExportOrShowHandsArguments)args;
            int bucket = decryptedArgs.Param1;
            string actSubquery = BelteLinDataAccess.BuildCallBetRaiseQuery(currentStreet, PlayerAction.AllIn, useDetailBoardTextureFilter, false, bucket);
            actSubquery = actSubquery.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                actSubquery = BelteLinDataAccess.ConvertHoldemToTourneyQuery(actSubquery);
            }
            DorviNia.Windows.RetrievingHands notificationWin = null;
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin = new DorviNia.Windows.RetrievingHands();
                notificationWin.Show();
            });
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(actSubquery);
            if (useDetailBoardTextureFilter == true)
            {
                ds = ApplyBoardTextureFilter(ds);
            }

            Dictionary<HandClassificationCategory, double> myRange = new Dictionary<HandClassificationCategory, double>();
            DataTable handStrengthDT = ds.Tables[0];
            DataRow handStrength = handStrengthDT.Rows[0];
            Double totalHands = 0;
            for (int r = 0; r < 6; r++)
            {
                totalHands += handStrength.Field<long>(r + 1);
            }
            myRange.Add(HandClassificationCategory.TwoPairOrBetter, (handStrength.Field<long>("strengthcategory6total") ) / totalHands);
            myRange.Add(HandClassificationCategory.GoodDraw, (handStrength.Field<long>("strengthcategory5total") ) / totalHands);
            myRange.Add(HandClassificationCategory.TP_GKorBetter, (handStrength.Field<long>("strengthcategory4total") ) / totalHands);
            myRange.Add(HandClassificationCategory.TPWK, (handStrength.Field<long>("strengthcategory3total") ) / totalHands);
            myRange.Add(HandClassificationCategory.Pair, (handStrength.Field<long>("strengthcategory2total") ) / totalHands);
            myRange.Add(HandClassificationCategory.Nothing, (handStrength.Field<long>("strengthcategory1total") ) / totalHands);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                notificationWin.Hide();
                DorviNia.Windows.EquityVsRange equityVsRangeWin = new DorviNia.Windows.EquityVsRange();
                equityVsRangeWin.Show(myRange, currentStreet);
            });
        }

        #endregion

        #region "Utility methods"

        /// <summary>
        /// Hides every chart container before a run. Each container becomes visible again when its
        /// result is filled.
        /// </summary>
        private void HideAllCharts()
        {
            this.ActionRaise.Visibility = Visibility.Hidden;
            this.ActionCallRaise.Visibility = Visibility.Hidden;
            this.ActionFoldRaise.Visibility = Visibility.Hidden;
            this.ActionBet.Visibility = Visibility.Hidden;
            this.ActionCall.Visibility = Visibility.Hidden;
            this.ActionFold.Visibility = Visibility.Hidden;
            this.ActionFacingRaise.Visibility = Visibility.Hidden;
            this.ActionFacingBet.Visibility = Visibility.Hidden;
            this.ActionCheck.Visibility = Visibility.Hidden;
            this.AIHandStrength.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sizes the results Viewbox to the scroll viewer's width while keeping the chart stack's
        /// aspect ratio. A 1000 x 1500 stack in an 800-wide viewer gets height 800*1500/1000 =
        /// 1200. The null check covers SizeChanged arriving before ResultsViewbox exists.
        /// </summary>
        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ResultsViewbox != null)
            {
                ResultsViewbox.Width = this.StreetActionResultsScrollViewer.ActualWidth;
                ResultsViewbox.Height = this.StreetActionResultsScrollViewer.ActualWidth * StreetActionsResultsGraphStack.ActualHeight / StreetActionsResultsGraphStack.ActualWidth;
            }
        }

        /// <summary>
        /// River is the fallback when neither the flop nor the turn button is checked.
        /// </summary>
        private Street GetStreet()
        {
            if (FlopStreet.IsChecked == true)
            {
                return Street.Flop;
            }
            else if (TurnStreet.IsChecked == true)
            {
                return Street.Turn;
            }
            else
            {
                return Street.River;
            }
        }

        /// <summary>
        /// Builds a new five-item menu (export, view, replay, hand-strength detail, equity versus
        /// range) wired to the given handlers. A fresh instance on each call keeps the menus of
        /// different charts from sharing handlers.
        /// </summary>
        private ContextMenu CreateStandardContextMenu(RoutedEventHandler ExportHandsHandler, RoutedEventHandler ViewHandsHandler, 
            RoutedEventHandler ReplayHandsHandler, RoutedEventHandler HandStrengthDetailHandler, RoutedEventHandler EquityVsRangeHandler)
        {
            ContextMenu copy = new ContextMenu();
            copy.Background = Brushes.DarkGray;

            MenuItem menuItem1 = new MenuItem();
            menuItem1.Header = "Export Hands...";
            menuItem1.Foreground = Brushes.White;
            Image icon1 = new Image();
            icon1.Source = new System.Windows.Media.Imaging.BitmapImage(Common.SaveIconUri);
            menuItem1.Icon = icon1;
            menuItem1.Click += ExportHandsHandler;
            copy.Items.Add(menuItem1);

            MenuItem menuItem2 = new MenuItem();
            menuItem2.Header = "View Hands...";
            menuItem2.Foreground = Brushes.White;
            menuItem2.Click += ViewHandsHandler;
            copy.Items.Add(menuItem2);

            MenuItem menuItem3 = new MenuItem();
            menuItem3.Header = "Replay Hands...";
            menuItem3.Foreground = Brushes.White;
            Image icon3 = new Image();
            icon3.Source = new System.Windows.Media.Imaging.BitmapImage(Common.ReplayIconUri);
            menuItem3.Icon = icon3;
            menuItem3.Click += ReplayHandsHandler;
            copy.Items.Add(menuItem3);

            MenuItem menuItem4 = new MenuItem();
            menuItem4.Header = "Hand Strength Detail...";
            menuItem4.Foreground = Brushes.White;
            Image icon4 = new Image();
            icon4.Source = new System.Windows.Media.Imaging.BitmapImage(Common.DetailsIconUri);
            menuItem4.Icon = icon4;
            menuItem4.Click += HandStrengthDetailHandler;
            copy.Items.Add(menuItem4);

            MenuItem menuItem5 = new MenuItem();
            menuItem5.Header = "Equity versus Range...";
            menuItem5.Foreground = Brushes.White;
            Image icon5 = new Image();
            icon5.Source = new System.Windows.Media.Imaging.BitmapImage(Common.EquityVsRangeIconUri);
            menuItem5.Icon = icon5;
            menuItem5.Click += EquityVsRangeHandler;
            copy.Items.Add(menuItem5);

            return copy;
        }

        /// <summary>
        /// Maps the strength index stored in data-point Tags to a label. The numbering runs
        /// opposite to the category names: 1 is category 6 and 6 is category 1, while 7 and 8 are
        /// the two unknown kinds. 0 or any other value gives an empty string, which is what titles
        /// show for the all-strengths case.
        /// </summary>
        private string HandStrengthToString(int handStrength)
        {
            string result = string.Empty;
            switch (handStrength)
            {
                case 1:
                    result = Common.HandStrengthCategory6_Name;
                    break;
                case 2:
                    result = Common.HandStrengthCategory5_Name;
                    break;
                case 3:
                    result = Common.HandStrengthCategory4_Name;
                    break;
                case 4:
                    result = Common.HandStrengthCategory3_Name;
                    break;
                case 5:
                    result = Common.HandStrengthCategory2_Name;
                    break;
                case 6:
                    result = Common.HandStrengthCategory1_Name;
                    break;
                case 7:
                    result = "Unknown - Won w/o Showdown";
                    break;
                case 8:
                    result = "Unknown - Folded";
                    break;
                default:
                    break;
            }
            return result;
        }

        #endregion

        #region "Executed on Button_Click"


        /// <summary>
        /// Records the clicked point, then opens its menu by hand. The menu handlers read
        /// selectedDataPoint, so this has to run before any of them; a point without a ContextMenu
        /// is still recorded but opens nothing.
        /// </summary>
        private void dp_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            selectedDataPoint = (Visifire.Charts.DataPoint)sender;
            if (selectedDataPoint.ContextMenu != null)
            {
                selectedDataPoint.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Sets the board-texture panel's street and shows the action panels for earlier streets:
        /// flop actions for turn and river, turn actions for river only, matching the action
        /// filters BuildFilter adds. It returns early while FlopAction is still null, as when a
        /// radio button is checked during InitializeComponent before later elements exist.
        /// </summary>
        private void StreetSelection_Checked(object sender, RoutedEventArgs e)
        {
            if (FlopAction == null)
            {
                return;
            }

            if (sender == FlopStreet)
            {
                FlopAction.Visibility = Visibility.Hidden;
                TurnAction.Visibility = Visibility.Hidden;
                BoardTexture.SetStreet(Street.Flop);
            }
            if (sender == TurnStreet)
            {
                FlopAction.Visibility = Visibility.Visible;
                TurnAction.Visibility = Visibility.Hidden;
                BoardTexture.SetStreet(Street.Turn);
            }
            if (sender == RiverStreet)
            {
                FlopAction.Visibility = Visibility.Visible;
                TurnAction.Visibility = Visibility.Visible;
                BoardTexture.SetStreet(Street.River);
            }

        }

        /// <summary>
        /// Reloads the stakes, site and action-type lists from the database. It is called on the
        /// first Loaded pass and whenever Common raises SettingsChanged; exceptions go to the
        /// caller, and on first load they become the connection error message.
        /// </summary>
        protected void SettingsChanged()
        {
            BelteLinDataAccess.Instance().LoadGameTypes(GameSelection.GameStakes);
            BelteLinDataAccess.Instance().LoadSiteTypes(GameSelection.PokerSites);
            BelteLinDataAccess.Instance().LoadActionTypes(FlopAction.FlopActions, "flopplayeractiontype_id");
            BelteLinDataAccess.Instance().LoadActionTypes(TurnAction.TurnActions, "turnplayeractiontype_id");
            BelteLinDataAccess.Instance().LoadSiteTypes(TourneySelection.PokerSites);
        }

        /// <summary>
        /// Builds the WHERE fragments shared by all chart queries from the selection panels and
        /// returns them joined, each with a leading ' and ', for insertion at {%Filter%}. It also
        /// stores the result in the savedFilter field for drill-down queries. The action matters
        /// only for Fold and FoldToRaise, which skip the unknown-hand, strength and made-hand
        /// conditions.
        /// </summary>
        private string BuildFilter(PlayerAction action)
        {
            // This local hides the field of the same name; the field is assigned only at the end.
            string savedFilter = "";
            List<string> filterExpressions = new List<string>();
            // en-US keeps '.' as the decimal separator when the VPIP, PFR and AF limits are
            // written into SQL.
            System.IFormatProvider cultureUSEn = new CultureInfo("en-US");

            if (gameType == GameType.Holdem)
            {
                // Index 0 of each combo box means no restriction; other items carry their database
                // id in Tag.
                if (GameSelection.GameStakes.SelectedIndex > 0)
                {
                    ComboBoxItem item = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    filterExpressions.Add(" PHKC.gametype_id = " + item.Tag.ToString() + " ");
                }
                filterExpressions.Add(" gametypes.pokergame = 1 ");
                filterExpressions.Add(" gametypes.istourney = false ");
                if (GameSelection.PokerSites.SelectedIndex > 0)
                {
                    ComboBoxItem item = (ComboBoxItem)GameSelection.PokerSites.SelectedItem;
                    filterExpressions.Add(" pokerhands.site_id = " + item.Tag.ToString() + " ");
                }
                if (GameSelection.PlayerCountFilter.Length > 0)
                {
                    filterExpressions.Add(GameSelection.PlayerCountFilter);
                }

                NpgsqlTypes.NpgsqlDate start = new NpgsqlTypes.NpgsqlDate(GameSelection.StartDate.SelectedDate.Value),
                    end = new NpgsqlTypes.NpgsqlDate(GameSelection.EndDate.SelectedDate.Value);
                // Dates are filtered unless the range is exactly 1/1/1990 to today; that pair adds
                // no date condition.
                if (end != NpgsqlTypes.NpgsqlDate.Today || start != new NpgsqlTypes.NpgsqlDate(DateTime.Parse("1/1/1990")))
                {
                    filterExpressions.Add(" pokerhands.handtimestamp >= '" + start.ToString() + " 00:00:00' ");
                    filterExpressions.Add(" pokerhands.handtimestamp <= '" + end.ToString() + " 24:00:00' ");
                }
            }
            else
            {
                // Tournament conditions start from the tourney panel's own list, and the game-type
                // and stack-to-pot conditions are added to it.
                filterExpressions = TourneySelection.GetFilterExpressions();
                filterExpressions.Add(" gametypes.pokergame = 1 ");
                filterExpressions.Add(" gametypes.istourney = true ");
                if (StackToPotRatio.GetFilterString() != string.Empty)
                {
                    filterExpressions.Add(StackToPotRatio.GetFilterString());
                }
            }

            //exclude player names from list
            List<string> playerlist = CSVParser.Parser(PlayerSelection.ExcludePlayers.Text);
            // Exclusions are joined with AND, so a player must differ from every listed name. Cash
            // games compare with != and tournaments with PostgreSQL's case-insensitive
            // regular-expression operator !~*. Single quotes are doubled, so o'neil becomes
            // 'o''neil'.
            if (playerlist.Count > 0)
            {
                string exclFilter = "";
                foreach (string player in playerlist)
                {
                    // The separator goes only between non-empty names, so blank entries from the
                    // parser leave no dangling AND.
                    if (exclFilter.Length > 0 && player.Length > 0)
                    {
                        exclFilter += " AND ";
                    }
                    if (player.Length > 0 && gameType != GameType.HoldemTournament)
                        exclFilter += "P.playername != '" + player.Trim().Replace("'", "''") + "'";
                    if (player.Length > 0 && gameType == GameType.HoldemTournament)
                        exclFilter += "P.playername !~* '" + player.Trim().Replace("'", "''") + "'";
                }
                if (exclFilter.Length > 0)
                    filterExpressions.Add("( " + exclFilter + ") ");
            }
            // include player names from list
            List<string> inclPlayerlist = CSVParser.Parser(PlayerSelection.IncludePlayers.Text);
            // Inclusions are joined with OR, so any listed name qualifies; tournaments use the ~*
            // regular-expression match.
            if (inclPlayerlist.Count > 0)
            {
                string inclPFilter = "";
                foreach (string player in inclPlayerlist)
                {
                    if (inclPFilter.Length > 0 && player.Length > 0)
                    {
                        inclPFilter += " OR ";
                    }
                    if (player.Length > 0 && gameType != GameType.HoldemTournament)
                        inclPFilter += " P.playername = '" + player.Trim().Replace("'", "''") + "' ";
                    if (player.Length > 0 && gameType == GameType.HoldemTournament)
                        inclPFilter += " P.playername ~* '" + player.Trim().Replace("'", "''") + "' ";
                }
                if (inclPFilter.Length > 0)
                    filterExpressions.Add("( " + inclPFilter + ") ");
            }


            // street is reused below to build column names such as numberofplayerssawturn and to
            // choose the river or pre-river strength lists.
            string street = "";
            if (FlopStreet.IsChecked == true)
            {
                street = "flop";
                if (BoardTexture.SimpleBoardTextureFilter(Street.Flop) != string.Empty)
                {
                    filterExpressions.Add(BoardTexture.SimpleBoardTextureFilter(Street.Flop));
                }

                int p;
                // A positive whole number of big blinds sets a minimum pot for the street; 10
                // gives floppotsize >= 10*gametypes.bigblind. Text that does not parse, or 0, adds
                // nothing.
                if (int.TryParse(HandSelection.MinPotSize.Text, out p) && p > 0)
                {
                    filterExpressions.Add(string.Format("pokerhands.floppotsize >= {0}*gametypes.bigblind", p));
                }
            }
            else if (TurnStreet.IsChecked == true)
            {
                street = "turn";
                // Turn and river queries also carry the earlier streets' action filters, matching
                // the panels StreetSelection_Checked shows.
                if (FlopAction.FlopActionFilter() != string.Empty)
                {
                    filterExpressions.Add(FlopAction.FlopActionFilter());
                }
                if (BoardTexture.SimpleBoardTextureFilter(Street.Turn) != string.Empty)
                {
                    filterExpressions.Add(BoardTexture.SimpleBoardTextureFilter(Street.Turn));
                }

                int p;
                if (int.TryParse(HandSelection.MinPotSize.Text, out p) && p > 0)
                {
                    filterExpressions.Add(string.Format("pokerhands.turnpotsize >= {0}*gametypes.bigblind", p));
                }
            }
            else if (RiverStreet.IsChecked == true)
            {
                street = "river";
                if (FlopAction.FlopActionFilter() != string.Empty)
                {
                    filterExpressions.Add(FlopAction.FlopActionFilter());
                }
                if (TurnAction.TurnActionFilter() != string.Empty)
                {
                    filterExpressions.Add(TurnAction.TurnActionFilter());
                }
                if (BoardTexture.SimpleBoardTextureFilter(Street.River) != string.Empty)
                {
                    filterExpressions.Add(BoardTexture.SimpleBoardTextureFilter(Street.River));
                }

                int p;
                if (int.TryParse(HandSelection.MinPotSize.Text, out p) && p > 0)
                {
                    filterExpressions.Add(string.Format("pokerhands.riverpotsize >= {0}*gametypes.bigblind", p));
                }
            }

            // Index 1 selects exactly 2 players seeing the street, index 2 exactly 3, and index 3
            // more than 3.
            if (PlayersInHand.SelectedIndex > 0)
            {
                switch (PlayersInHand.SelectedIndex)
                {
                    case 1:
                        filterExpressions.Add("pokerhands.numberofplayerssaw" + street + " = 2");
                        break;
                    case 2:
                        filterExpressions.Add("pokerhands.numberofplayerssaw" + street + " = 3");
                        break;
                    case 3:
                        filterExpressions.Add("pokerhands.numberofplayerssaw" + street + " > 3");
                        break;
                    default:
                        break;
                }
            }

            // Index 1 keeps the player last to act on the street and index 2 the others.
            if (PlayerSelection.PositionInHand.SelectedIndex > 0)
            {
                if (PlayerSelection.PositionInHand.SelectedIndex == 1)
                {
                    filterExpressions.Add("lasttoactonstreet = true");
                }
                else if (PlayerSelection.PositionInHand.SelectedIndex == 2)
                {
                    filterExpressions.Add("lasttoactonstreet = false");
                }
            }

            // Hands with unknown hole cards are dropped only when requested and only for non-fold
            // actions.
            if (action != PlayerAction.Fold && action != PlayerAction.FoldToRaise)
            {
                if (HandSelection.ExcludeUnknown.IsChecked == true)
                {
                    filterExpressions.Add("PHKC.holecardvalue_id > 0 ");
                }
            }

            // player type filters
            if (PlayerSelection.MinVPIP > 0 || PlayerSelection.MaxVPIP < 100 || PlayerSelection.MinPFR > 0 ||
                PlayerSelection.MaxPFR < 100 || PlayerSelection.MinAF > 0 || PlayerSelection.MaxAF < 100)
            {
                // Player-type limits become a subquery over monthly compiled results: players are
                // grouped, must have more than MinHands hands, and must meet each active ratio
                // bound. It is added only when some bound is narrowed from its 0-100 default.
                string innerQuery = "P.player_id in (\r\n" +
                    "                    select cp.player_id\r\n" +
                    "                    from compiledresults_month cp\r\n" +
                    "                    join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id\r\n" +
                    "                    {%Where%}\r\n" +
                    "                    group by cp.player_id having sum(totalhands) > {%MinHands%} ";
                innerQuery = innerQuery.Replace("{%MinHands%}", PlayerSelection.MinHands.ToString());
                if (PlayerSelection.MinVPIP > 0)
                {
                    // Example: MinVPIP 22.5 adds ' and 100.0*SUM(vpiphands)/SUM(totalhands) > 22.5
                    // '.
                    innerQuery += string.Format(cultureUSEn, " and 100.0*SUM(vpiphands)/SUM(totalhands) > {0:0.0} ", PlayerSelection.MinVPIP);
                }
                if (PlayerSelection.MaxVPIP < 100)
                {
                    innerQuery += string.Format(cultureUSEn, " and 100.0*SUM(vpiphands)/SUM(totalhands) < {0:0.0} ", PlayerSelection.MaxVPIP);
                }
                if (PlayerSelection.MinPFR > 0)
                {
                    innerQuery += string.Format(cultureUSEn, " and 100.0*SUM(pfrhands)/SUM(totalhands) > {0:0.0} ", PlayerSelection.MinPFR);
                }
                if (PlayerSelection.MaxPFR < 100)
                {
                    innerQuery += string.Format(cultureUSEn, " and 100.0*SUM(pfrhands)/SUM(totalhands) < {0:0.0} ", PlayerSelection.MaxPFR);
                }
                if (PlayerSelection.MinAF > 0)
                {
                    // The 0.01 keeps the aggression ratio's divisor above zero; a player with 50
                    // bets and no calls scores 50/0.01 = 5000.
                    innerQuery += string.Format(cultureUSEn, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) >= {0:0.0} ", PlayerSelection.MinAF);
                }
                if (PlayerSelection.MaxAF < 100)
                {
                    innerQuery += string.Format(cultureUSEn, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) <= {0:0.0} ", PlayerSelection.MaxAF);
                }
                innerQuery += ") ";
                string whereClause = string.Empty;
                if (GameSelection.GameStakes.SelectedIndex > 0)
                {
                    ComboBoxItem item = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    whereClause = " cp.gametype_id = " + item.Tag.ToString() + " ";
                }
                if (GameSelection.PlayerCountFilter.Length > 0)
                {
                    // The player-count condition is written against pokerhands, so that table name
                    // is swapped for the cp alias to reuse it inside the subquery.
                    whereClause += (whereClause.Length > 0 ? " and " : "") + GameSelection.PlayerCountFilter.Replace("pokerhands", "cp");
                }
                // With no stakes or player-count condition the {%Where%} placeholder is removed,
                // leaving the subquery unfiltered by game.
                if (whereClause.Length > 0)
                {
                    innerQuery = innerQuery.Replace("{%Where%}", "where " + whereClause + " ");
                }
                else
                {
                    innerQuery = innerQuery.Replace("{%Where%}", string.Empty);
                }

                filterExpressions.Add(innerQuery);
            }
            if (action != PlayerAction.Fold && action != PlayerAction.FoldToRaise)
            {
                if (HandSelection.HandStrength.SelectedIndex > 0)
                {
                    // Choosing a strength category ticks ExcludeUnknown in the UI. The check above
                    // has already run for this call, so the hole-card condition is added from the
                    // next BuildFilter call onward, such as the next chart in the same Query
                    // click.
                    HandSelection.ExcludeUnknown.IsChecked = true;
                    switch (HandSelection.HandStrength.SelectedIndex)
                    {
                        case 1:
                            {
                                if (street != "river")
                                {
                                    // The draw part folds two columns into one number,
                                    // flushdrawvalue*100 + straightdrawvalue; 5 and 3 give 503.
                                    // River queries drop it and use the made-hand list alone.
                                    filterExpressions.Add(" (madehandvalue in (0,10,11,30,31,32,49,69)) " +
                                        "and ((flushdrawvalue*100 + straightdrawvalue) in " +
                                        "(0," +
                                        "500,503,504,505," +
                                        "600,603,604,605," +
                                        "700,703,704,705," +
                                        "800,803,804,805," +
                                        "900,903,904,905," +
                                        "3,4,5)) ");
                                }
                                else
                                {
                                    filterExpressions.Add(" (madehandvalue in (0,10,11,30,31,32,49,69)) ");
                                }
                                break;
                            }
                        case 2:
                            {
                                if (street != "river")
                                {
                                    filterExpressions.Add(" (madehandvalue in (21,22,26,27,28,29,44,45,47,48)) " +
                                        "and ((flushdrawvalue*100 + straightdrawvalue) in " +
                                        "(0," +
                                        "500,503,504,505," +
                                        "600,603,604,605," +
                                        "700,703,704,705," +
                                        "800,803,804,805," +
                                        "900,903,904,905," +
                                        "3,4,5)) ");
                                }
                                else
                                {
                                    filterExpressions.Add(" (madehandvalue in (21,22,26,27,28,29,44,45,47,48)) ");
                                }
                                break;
                            }
                        case 3:
                            {
                                if (street != "river")
                                {
                                    filterExpressions.Add(" (madehandvalue in (25)) " +
                                        "and ((flushdrawvalue*100 + straightdrawvalue) in " +
                                        "(0," +
                                        "500,503,504,505," +
                                        "600,603,604,605," +
                                        "700,703,704,705," +
                                        "800,803,804,805," +
                                        "900,903,904,905," +
                                        "3,4,5)) ");
                                }
                                else
                                {
                                    filterExpressions.Add(" (madehandvalue in (25)) ");
                                }
                                break;
                            }
                        case 4:
                            {
                                if (street != "river")
                                {
                                    filterExpressions.Add(" (madehandvalue in (20,23,24)) " +
                                        "and ((flushdrawvalue*100 + straightdrawvalue) in " +
                                        "(0," +
                                        "500,503,504,505," +
                                        "600,603,604,605," +
                                        "700,703,704,705," +
                                        "800,803,804,805," +
                                        "900,903,904,905," +
                                        "3,4,5)) ");
                                }
                                else
                                {
                                    // On the river this category's made-hand list also includes 43
                                    // and 46.
                                    filterExpressions.Add(" (madehandvalue in (20,23,24,43,46)) ");
                                }
                                break;
                            }
                        case 5:   // 'Good draw
                            {
                                if (street != "river")
                                {
                                    // This category has no river form, so on the river it adds no
                                    // condition.
                                    filterExpressions.Add(" (madehandvalue in (0,10,11,20,21,22,23,24,25,26,27,28,29,30,31,32,49,69)) " +
                                        "and ((flushdrawvalue*100 + straightdrawvalue) in " +
                                        "(100,105," +
                                        "200,205," +
                                        "300,305," +
                                        "400,405," +
                                        "501,502," +
                                        "601,602," +
                                        "701,702," +
                                        "801,802," +
                                        "901,902," +
                                        "1,2," +
                                        "101,102,103,104," +
                                        "201,202,203,204," +
                                        "301,302,303,304," +
                                        "401,402,403,404))");
                                }
                                break;
                            }
                        case 6:
                            {
                                if (street != "river")
                                {
                                    // Before the river the list also includes 43 to 48; the river
                                    // list goes from 40, 41 and 42 straight to 60.
                                    filterExpressions.Add(" (madehandvalue in (40,41,42,43,44,45,46,47,48,60,61,62,63,64,65,66,67,68," +
                                        "80,81,82,83,100,101,102,103,104,105,106,107,108,120,121,122,123,124,125,126," +
                                        "140,141,142,160,161,162)) ");
                                }
                                else
                                {
                                    filterExpressions.Add(" (madehandvalue in (40,41,42,60,61,62,63,64,65,66,67,68," +
                                        "80,81,82,83,100,101,102,103,104,105,106,107,108,120,121,122,123,124,125,126," +
                                        "140,141,142,160,161,162)) ");
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }

                // A single made-hand value applies only when no strength category is chosen; its
                // id comes from the selected item's Tag.
                if (HandSelection.MadeHandValue.SelectedIndex > 0 && HandSelection.HandStrength.SelectedIndex == 0)
                {
                    int i = Convert.ToInt32(((ComboBoxItem)HandSelection.MadeHandValue.SelectedItem).Tag.ToString());
                    filterExpressions.Add(" madehandvalue = " + i);
                }
            }


            // Preflop action conditions apply on every street.
            if (PreflopAction.PreflopActionFilter() != string.Empty)
            {
                filterExpressions.Add(PreflopAction.PreflopActionFilter());
            }

            if (filterExpressions.Count == 0) {
                return "";
            }

            // Example: two expressions x = 1 and y = 2 give ' and x = 1 and y = 2', ready to
            // follow an existing WHERE condition.
            foreach (string en in filterExpressions)
            {
                savedFilter = savedFilter + " and " + en;
            }

            // Stored for the hands-list, detail and equity queries started later from the chart
            // menus.
            this.savedFilter = savedFilter;
            return savedFilter;
        }
        #endregion

        #region "DoAsyncQuery variants"



        /// <summary>
        /// Packs the request into QueryParams, converts it to the tournament form when needed and
        /// queues ExecuteQueryAsync. Returning right after queueing lets Button_Click start every
        /// chart before any result is handled.
        /// </summary>
        private void DoAsyncQuery(string connectionString, string sqlCommand, HistogramAndPieChart chartContainer,
           bool showHistogram, bool showPie)
        {

            QueryParams queryParams = new QueryParams();
            queryParams.connectionString = connectionString;
            queryParams.sqlCommand = sqlCommand;
            queryParams.targetChart = chartContainer;
            queryParams.showHistogram = showHistogram;
            queryParams.showPie = showPie;
            if (gameType == GameType.HoldemTournament)
            {
                queryParams.sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(queryParams.sqlCommand);
            }
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExecuteQueryAsync), queryParams);
            
        }

        /// <summary>
        /// Same as the overload above, plus a post-processor that ExecuteQueryAsync applies to the
        /// data set on the worker thread before the chart sees it.
        /// </summary>
        private void DoAsyncQuery(string connectionString, string sqlCommand, QueryPostProcessor postProcessor,
            HistogramAndPieChart chartContainer, bool showHistogram, bool showPie)
        {

            QueryParams queryParams = new QueryParams();
            queryParams.connectionString = connectionString;
            queryParams.sqlCommand = sqlCommand;
            queryParams.targetChart = chartContainer;
            queryParams.showHistogram = showHistogram;
            queryParams.showPie = showPie;
            queryParams.postProcessor = postProcessor;
            if (gameType == GameType.HoldemTournament)
            {
                queryParams.sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(queryParams.sqlCommand);
            }
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(ExecuteQueryAsync), queryParams);

        }

        #endregion

        /// <summary>
        /// Bucket 2 gives '20-30%'. Fractional input is formatted as is, so 2.5 gives '25-35%'.
        /// </summary>
        private string BucketLabel(double bucket)
        {
            return (bucket * 10) + "-" + ((bucket + 1) * 10) + "%";
        }

        /// <summary>
        /// Big-blind form without the percent sign; bucket 2 gives '20-30'.
        /// </summary>
        private string BBBucketLabel(double bucket)
        {
            return (bucket * 10) + "-" + ((bucket + 1) * 10);
        }

        /// <summary>
        /// Pool-thread body for every chart query. The 'StreetActions' tag passed to ExecuteQuery
        /// is the one CancelButton_Click cancels. A null data set ends the work without raising
        /// DataSetFilled, so that query never counts down queriesToRun. The post-processor runs
        /// here so board filtering stays off the UI thread, and only the event is marshalled back.
        /// </summary>
        private void ExecuteQueryAsync(object queryParams)
        {
            QueryParams qp = (QueryParams)queryParams;
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(qp.sqlCommand, "StreetActions");
            if (ds == null)
            {
                return;
            }
            if (qp.postProcessor != null)
            {
                ds = qp.postProcessor(ds);
            }
            DataSetFilledEventArgs e = new DataSetFilledEventArgs(ds, qp.targetChart, qp.showHistogram, qp.showPie);
            this.Dispatcher.BeginInvoke((Action)delegate()
            {
                DataSetFilled(e);
            });
        }

        /// <summary>
        /// Runs on the UI thread for each finished query: it counts the query off, refreshes the
        /// button, then fills the target container.
        /// </summary>
        private void DataSetFilled_Handler(DataSetFilledEventArgs e)
        {
            queriesToRun--;

            UpdateQueryButton();

            
            // The container is made visible, and its histogram shown if requested, before filling.
            // FillChart then reaches the Fill method the constructor attached to this container.
            if (e.chartContainer != null)
            {
                e.chartContainer.Visibility = Visibility.Visible;
                if (e.showHistogram)
                {
                    e.chartContainer.ShowHistogram();
                }

                e.chartContainer.FillChart(e.chartContainer, e.FilledDataSet);
            }
            else
            {
                // Reached only by arguments built without a container, as the chart-pair
                // constructor builds them.
                throw new ApplicationException("Internal Error in DataSetFilledHandler");
            }

        }

        /// <summary>
        /// At zero or below, the Query button returns and the progress controls hide. Otherwise the
        /// text reports the remaining count, for example 'Executing 3 queries...' falling to
        /// 'Executing 1 query...' as results arrive.
        /// </summary>
        private void UpdateQueryButton()
        {
            if (queriesToRun <= 0)
            {
                this.QueryButton.Content = "Query";
                this.QueryButton.IsEnabled = true;
                this.QueryButton.Visibility = Visibility.Visible;
                this.ProgressText.Visibility = Visibility.Hidden;
                this.QueryProgressBar.Visibility = Visibility.Hidden;
                this.CancelButton.Visibility = Visibility.Hidden;
                return;
            }

            if (queriesToRun > 1)
            {
                ProgressText.Text = string.Format("Executing {0} queries...", queriesToRun);
            }
            else
            {
                ProgressText.Text = "Executing 1 query...";
            }
            ProgressText.Visibility = Visibility.Visible;
            QueryProgressBar.Visibility = Visibility.Visible;
            CancelButton.Visibility = Visibility.Visible;
            QueryButton.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Turns per-hand rows into per-bucket strength totals, keeping only boards that pass
        /// MatchesRankFilters. The SortedDictionary yields buckets in ascending order, which the
        /// histogram loops need for their gap filling. Example: three matching hands in bucket 2,
        /// two flagged strengthcategory6, give one bucket-2 row with strengthcategory6total 2.
        /// </summary>
        private DataSet ApplyBoardTextureFilter(DataSet unfilteredDS)
        {
            DataSet workingDS = BelteLinDataAccess.BuildEmptyCallBetRaiseDataSet(false);

            SortedDictionary<Double, Dictionary<string, long>> sizeBuckets = new SortedDictionary<double, Dictionary<string, long>>();
            foreach (DataRow row in unfilteredDS.Tables[0].Rows)
            {
                int card1Rank = FixCardRank(row.Field<int>("flopcard1"));
                int card2Rank = FixCardRank(row.Field<int>("flopcard2"));
                int card3Rank = FixCardRank(row.Field<int>("flopcard3"));
                int card4Rank = FixCardRank(row.Field<int>("turncard"));
                int card5Rank = FixCardRank(row.Field<int>("rivercard"));
                if (MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank))
                {
                    // Converting through the text form accepts the column whatever its numeric
                    // type, provided the text parses in the current culture.
                    Double bucket = Convert.ToDouble(row["sizebucket"].ToString());

                    if (!(sizeBuckets.ContainsKey(bucket)))
                    {
                        sizeBuckets.Add(bucket, new Dictionary<string, long>());
                    }
                    Dictionary<string, long> bucketEntry = sizeBuckets[bucket];

                    if (!(bucketEntry.ContainsKey("strengthcategory6total")))
                    {
                        bucketEntry.Add("strengthcategory6total", 0);
                        bucketEntry.Add("strengthcategory5total", 0);
                        bucketEntry.Add("strengthcategory4total", 0);
                        bucketEntry.Add("strengthcategory3total", 0);
                        bucketEntry.Add("strengthcategory2total", 0);
                        bucketEntry.Add("strengthcategory1total", 0);
                        bucketEntry.Add("unknownfoldedhandtotal", 0);
                        bucketEntry.Add("unknownwonhandtotal", 0);
                    }

                    // Each true flag adds 1, so each total counts hands rather than summing
                    // values.
                    bucketEntry["strengthcategory6total"] += (row.Field<bool>("strengthcategory6") ? 1 : 0);
                    bucketEntry["strengthcategory5total"] += (row.Field<bool>("strengthcategory5") ? 1 : 0);
                    bucketEntry["strengthcategory4total"] += (row.Field<bool>("strengthcategory4") ? 1 : 0);
                    bucketEntry["strengthcategory3total"] += (row.Field<bool>("strengthcategory3") ? 1 : 0);
                    bucketEntry["strengthcategory2total"] += (row.Field<bool>("strengthcategory2") ? 1 : 0);
                    bucketEntry["strengthcategory1total"] += (row.Field<bool>("strengthcategory1") ? 1 : 0);
                    bucketEntry["unknownfoldedhandtotal"] += (row.Field<bool>("unknownfoldedhand") ? 1 : 0);
                    bucketEntry["unknownwonhandtotal"] += (row.Field<bool>("unknownwonhand") ? 1 : 0);
                }
            }

            foreach (KeyValuePair<Double, Dictionary<string, long>> kvp in sizeBuckets)
            {
                // Values are added by position, so their order has to match the columns of the
                // empty data set: bucket, categories 6 down to 1, unknown-folded, unknown-won.
                workingDS.Tables[0].Rows.Add(kvp.Key, kvp.Value["strengthcategory6total"],
                    kvp.Value["strengthcategory5total"], kvp.Value["strengthcategory4total"],
                    kvp.Value["strengthcategory3total"], kvp.Value["strengthcategory2total"],
                    kvp.Value["strengthcategory1total"], kvp.Value["unknownfoldedhandtotal"],
                    kvp.Value["unknownwonhandtotal"]);
            }

            return workingDS;
        }

        /// <summary>
        /// Detail counterpart of ApplyBoardTextureFilter: matching rows are grouped by made-hand
        /// value. madehandvaluecount counts the hands, and each draw column is summed as an
        /// integer.
        /// </summary>
        private DataSet ApplyBoardTextureFilterForDetails(DataSet unfilteredDS)
        {
            DataSet workingDS = BelteLinDataAccess.BuildEmptyCallBetRaiseDetailDataSet();

            SortedDictionary<int, Dictionary<string, long>> sizeBuckets = new SortedDictionary<int, Dictionary<string, long>>();
            foreach (DataRow row in unfilteredDS.Tables[0].Rows)
            {
                int card1Rank = FixCardRank(row.Field<int>("flopcard1"));
                int card2Rank = FixCardRank(row.Field<int>("flopcard2"));
                int card3Rank = FixCardRank(row.Field<int>("flopcard3"));
                int card4Rank = FixCardRank(row.Field<int>("turncard"));
                int card5Rank = FixCardRank(row.Field<int>("rivercard"));
                if (MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank))
                {
                    // Read as a 16-bit field, so the query has to return madehandvalue as a
                    // smallint.
                    int madeHandValue = row.Field<Int16>("madehandvalue");

                    if (!(sizeBuckets.ContainsKey(madeHandValue)))
                    {
                        sizeBuckets.Add(madeHandValue, new Dictionary<string, long>());
                    }
                    Dictionary<string, long> bucketEntry = sizeBuckets[madeHandValue];

                    if (!(bucketEntry.ContainsKey("madehandvaluecount")))
                    {
                        bucketEntry.Add("madehandvaluecount", 0);
                        bucketEntry.Add("NoFlushDraw", 0);
                        bucketEntry.Add("TwoCardNutFlushDraw", 0);
                        bucketEntry.Add("TwoCardHighFlushDraw", 0);
                        bucketEntry.Add("TwoCardLowFlushDraw", 0);
                        bucketEntry.Add("OneCardNutFlushDraw", 0);
                        bucketEntry.Add("OneCardHighFlushDraw", 0);
                        bucketEntry.Add("OneCardLowFlushDraw", 0);
                        bucketEntry.Add("TwoCardBackdoorNutFlushDraw", 0);
                        bucketEntry.Add("TwoCardBackdoorFlushDraw", 0);
                        bucketEntry.Add("OneCardBackdoorNutFlushDraw", 0);
                        bucketEntry.Add("NoStraightDraw", 0);
                        bucketEntry.Add("TwoCardOpenEndedStraightDraw", 0);
                        bucketEntry.Add("TwoCardGutshotStraightDraw", 0);
                        bucketEntry.Add("OneCardOpenEndedStraightDraw", 0);
                        bucketEntry.Add("OneCardGutshotStraightDraw", 0);
                        bucketEntry.Add("TwoCardBackdoorStraightDraw", 0);
                    }

                    bucketEntry["madehandvaluecount"] += 1;
                    bucketEntry["NoFlushDraw"] += row.Field<int>("NoFlushDraw");
                    bucketEntry["TwoCardNutFlushDraw"] += row.Field<int>("TwoCardNutFlushDraw");
                    bucketEntry["TwoCardHighFlushDraw"] += row.Field<int>("TwoCardHighFlushDraw");
                    bucketEntry["TwoCardLowFlushDraw"] += row.Field<int>("TwoCardLowFlushDraw");
                    bucketEntry["OneCardNutFlushDraw"] += row.Field<int>("OneCardNutFlushDraw");
                    bucketEntry["OneCardHighFlushDraw"] += row.Field<int>("OneCardHighFlushDraw");
                    bucketEntry["OneCardLowFlushDraw"] += row.Field<int>("OneCardLowFlushDraw");
                    bucketEntry["TwoCardBackdoorNutFlushDraw"] += row.Field<int>("TwoCardBackdoorNutFlushDraw");
                    bucketEntry["TwoCardBackdoorFlushDraw"] += row.Field<int>("TwoCardBackdoorFlushDraw");
                    bucketEntry["OneCardBackdoorNutFlushDraw"] += row.Field<int>("OneCardBackdoorNutFlushDraw");
                    bucketEntry["NoStraightDraw"] += row.Field<int>("NoStraightDraw");
                    bucketEntry["TwoCardOpenEndedStraightDraw"] += row.Field<int>("TwoCardOpenEndedStraightDraw");
                    bucketEntry["TwoCardGutshotStraightDraw"] += row.Field<int>("TwoCardGutshotStraightDraw");
                    bucketEntry["OneCardOpenEndedStraightDraw"] += row.Field<int>("OneCardOpenEndedStraightDraw");
                    bucketEntry["OneCardGutshotStraightDraw"] += row.Field<int>("OneCardGutshotStraightDraw");
                    bucketEntry["TwoCardBackdoorStraightDraw"] += row.Field<int>("TwoCardBackdoorStraightDraw");
                }
            }

            foreach (KeyValuePair<int, Dictionary<string, long>> kvp in sizeBuckets)
            {
                // Positional again: made-hand value, count, the ten flush-draw sums, then the six
                // straight-draw sums, in the column order of the empty detail data set.
                workingDS.Tables[0].Rows.Add(kvp.Key, kvp.Value["madehandvaluecount"],
                    kvp.Value["NoFlushDraw"], kvp.Value["TwoCardNutFlushDraw"],
                    kvp.Value["TwoCardHighFlushDraw"], kvp.Value["TwoCardLowFlushDraw"],
                    kvp.Value["OneCardNutFlushDraw"], kvp.Value["OneCardHighFlushDraw"],
                    kvp.Value["OneCardLowFlushDraw"], kvp.Value["TwoCardBackdoorNutFlushDraw"],
                    kvp.Value["TwoCardBackdoorFlushDraw"], kvp.Value["OneCardBackdoorNutFlushDraw"],
                    kvp.Value["NoStraightDraw"], kvp.Value["TwoCardOpenEndedStraightDraw"],
                    kvp.Value["TwoCardGutshotStraightDraw"], kvp.Value["OneCardOpenEndedStraightDraw"],
                    kvp.Value["OneCardGutshotStraightDraw"], kvp.Value["TwoCardBackdoorStraightDraw"]);
            }

            return workingDS;
        }

        /// <summary>
        /// Facing-bet counterpart of ApplyBoardTextureFilter. It sums the per-row response counts
        /// of matching boards into one row per size bucket, in ascending bucket order.
        /// </summary>
        private DataSet ApplyActionFacingBetBoardTextureFilter(DataSet unfilteredDS)
        {
            DataSet workingDS = BelteLinDataAccess.BuildEmptyActionFacingBetDataSet(false);

            SortedDictionary<Double, Dictionary<string, long>> sizeBuckets = new SortedDictionary<double, Dictionary<string, long>>();
            foreach (DataRow row in unfilteredDS.Tables[0].Rows)
            {
                int card1Rank = FixCardRank(row.Field<int>("flopcard1"));
                int card2Rank = FixCardRank(row.Field<int>("flopcard2"));
                int card3Rank = FixCardRank(row.Field<int>("flopcard3"));
                int card4Rank = FixCardRank(row.Field<int>("turncard"));
                int card5Rank = FixCardRank(row.Field<int>("rivercard"));
                if (MatchesRankFilters(currentStreet, card1Rank, card2Rank, card3Rank, card4Rank, card5Rank))
                {
                    var bucket = row.Field<double>("sizebucket");

                    if (!(sizeBuckets.ContainsKey(bucket)))
                    {
                        sizeBuckets.Add(bucket, new Dictionary<string, long>());
                    }
                    Dictionary<string, long> bucketEntry = sizeBuckets[bucket];

                    if (!(bucketEntry.ContainsKey("folded")))
                    {
                        bucketEntry.Add("folded", 0);
                        bucketEntry.Add("called", 0);
                        bucketEntry.Add("raised", 0);
                        bucketEntry.Add("checkraised", 0);
                    }

                    // Input counts are ints, and the sums are kept as long, the type
                    // FillActionFacingBetChart reads.
                    bucketEntry["folded"] += row.Field<int>("folded");
                    bucketEntry["called"] += row.Field<int>("called");
                    bucketEntry["raised"] += row.Field<int>("raised");
                    bucketEntry["checkraised"] += row.Field<int>("checkraised");
                }
            }

            foreach (KeyValuePair<Double, Dictionary<string, long>> kvp in sizeBuckets)
            {
                workingDS.Tables[0].Rows.Add(kvp.Key, kvp.Value["folded"],
                    kvp.Value["called"], kvp.Value["raised"], kvp.Value["checkraised"]);
            }

            return workingDS;
        }

        /// <summary>
        /// Maps 1 to 13 and every other input to one less, so 2..13 become 1..12 and 1 ranks above
        /// all of them; 0 becomes -1.
        /// </summary>
        private int FixCardRank(int rankIn)
        {
            int rankOut = rankIn;
            if (rankIn == 1)
            {
                rankOut = 14;
            }
            return rankOut - 1;
        }

        /// <summary>
        /// A suitCountFilter of 0 accepts any flop; otherwise the number of distinct suits among
        /// the three cards must equal it.
        /// </summary>
        private bool MatchesSuitFilters(int card1Suit, int card2Suit, int card3Suit)
        {
            if (suitCountFilter == 0)
            {
                return true;
            }
            if (UniqueSuits(card1Suit, card2Suit, card3Suit) == suitCountFilter)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Checks one board against the captured rank filters under rankFilterLock. Flop filters
        /// are first cleared and then claimed greedily by the three flop cards, and every flop
        /// filter has to be claimed. The turn filter is checked only past the flop and the river
        /// filter only on the river.
        /// </summary>
        private bool MatchesRankFilters(Street street, int card1Rank, int card2Rank, int card3Rank, int card4Rank, int card5Rank)
        {
            lock (rankFilterLock)
            {
            foreach (RankFilter rf in flopRankFilters)
            {
                rf.IsMatched = false;
            }

            {
                bool turnMatchesAll = false;
                if (street == Street.Flop)  // wouldn't want to match if only checking flop
                {
                    turnMatchesAll = true;
                }

                {
                    bool riverMatchesAll = false;
                    if (street != Street.River)  // wouldn't want to match if only checking flop, turn
                    {
                        riverMatchesAll = true;
                    }

                    // Each flop card claims the first unclaimed filter with a non-negative MinRank
                    // whose range holds it; a card that no free filter accepts claims nothing.
                    // Example: filters 8-12, 0-5, 0-5 and cards 10, 3, 4 claim all three, so the
                    // flop passes.
                    foreach (RankFilter rf in flopRankFilters)
                    {
                        if ((rf.MinRank >= 0) && (rf.IsMatched == false) && (card1Rank >= rf.MinRank) && (card1Rank <= rf.MaxRank))
                        {
                            rf.IsMatched = true;
                            break;
                        }
                    }
                    foreach (RankFilter rf in flopRankFilters)
                    {
                        if ((rf.MinRank >= 0) && (rf.IsMatched == false) && (card2Rank >= rf.MinRank) && (card2Rank <= rf.MaxRank))
                        {
                            rf.IsMatched = true;
                            break;
                        }
                    }
                    foreach (RankFilter rf in flopRankFilters)
                    {
                        if ((rf.MinRank >= 0) && (rf.IsMatched == false) && (card3Rank >= rf.MinRank) && (card3Rank <= rf.MaxRank))
                        {
                            rf.IsMatched = true;
                            break;
                        }
                    }

                    // card4Rank > 0 also rejects a stored card value of 0, which FixCardRank turns
                    // into -1.
                    if ((street != Street.Flop) && (turnRankFilter != null) && (card4Rank > 0) && (turnRankFilter.MinRank >= 0) && 
                        (card4Rank >= turnRankFilter.MinRank) && (card4Rank <= turnRankFilter.MaxRank))
                    {
                        turnMatchesAll = true;
                    }

                    if ((street == Street.River) && (riverRankFilter != null) && (card5Rank > 0) && (riverRankFilter.MinRank >= 0) &&
                       (card5Rank >= riverRankFilter.MinRank) && (card5Rank <= riverRankFilter.MaxRank))
                    {
                        riverMatchesAll = true;
                    }

                    // One unclaimed flop filter fails the whole board, even when the turn and
                    // river match.
                    foreach (RankFilter rf in flopRankFilters)
                    {
                        if (rf.IsMatched == false)
                        {
                            return false;
                        }
                    }

                    if ((turnMatchesAll) && (riverMatchesAll))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
            }
            }

        }

        /// <summary>
        /// Counts distinct values among three suits; UniqueSuits(2, 2, 3) returns 2.
        /// </summary>
        private int UniqueSuits(int suit1, int suit2, int suit3)
        {
            List<int> suits = new List<int>();
            suits.Add(suit1);
            if (suits.Contains(suit2) == false)
            {
                suits.Add(suit2);
            }
            if (suits.Contains(suit3) == false)
            {
                suits.Add(suit3);
            }
            return suits.Count;
        }



        /// <summary>
        /// Legend names are refreshed on every Loaded event, while the date default and lookup
        /// loading run only until one pass succeeds. Any exception in that pass shows the
        /// connection message and leaves isLoaded false.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Legend_Category1Name.Text = Common.HandStrengthCategory1_Name;
            Legend_Category2Name.Text = Common.HandStrengthCategory2_Name;
            Legend_Category3Name.Text = Common.HandStrengthCategory3_Name;
            Legend_Category4Name.Text = Common.HandStrengthCategory4_Name;
            Legend_Category5Name.Text = Common.HandStrengthCategory5_Name;
            Legend_Category6Name.Text = Common.HandStrengthCategory6_Name;

            try
            {
                if (!isLoaded)
                {
                    this.GameSelection.EndDate.SelectedDate = DateTime.Today;

                    SettingsChanged();
                    isLoaded = true;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error connecting to BelteLin database. \nCheck settings under Tools -> Options.");
                return;
            }
        }

        /// <summary>
        /// Only the panels and gameType change here; charts already drawn keep their data until the
        /// next Query click.
        /// </summary>
        private void GameTypeSelection_GameTypeChanged(object sender, RoutedEventArgs e)
        {
            if (this.GameTypeSelection.SelectedGameType == DorviNia.GameType.Holdem)
            {
                this.GameSelection.Visibility = Visibility.Visible;
                this.TourneySelection.Visibility = Visibility.Hidden;
                this.StackToPotRatio.Visibility = Visibility.Hidden;
                gameType = GameType.Holdem;
            }
            else
            {
                this.GameSelection.Visibility = Visibility.Hidden;
                this.TourneySelection.Visibility = Visibility.Visible;
                this.StackToPotRatio.Visibility = Visibility.Visible;
                gameType = GameType.HoldemTournament;
            }
        }

        /// <summary>
        /// Asks the data access layer to cancel every query tagged 'StreetActions', then resets the
        /// counter at once, so the Query button comes back without waiting for those results.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            BelteLinDataAccess.Instance().CancelActiveQueries("StreetActions");
            queriesToRun = 0;
            UpdateQueryButton();
        }
    }
}
