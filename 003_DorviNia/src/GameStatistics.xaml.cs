/*
 * Shows a poker statistics dashboard that queries a hand database and draws six histograms: pot
 * size, players who saw the flop, net won and net lost at showdown, the last street reached, and
 * winnings by position. A Query click builds one SQL filter from the cash-game or tournament
 * selectors and sends six queries to the thread pool. Each finished query is passed back to the UI
 * thread through the static DataSetFilled delegate, which lowers a pending-query counter and fills
 * the matching chart. Right-clicking a showdown bar stores that data point, and its context menu
 * runs follow-up queries on worker threads. Those follow-up queries reuse the last saved filter
 * and can export hands, view them, replay them, show hand-strength detail or show equity against
 * the range.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Visifire.Charts;

using DorviNia.Windows;
using BelteLin;
using Npgsql;

using System.IO;

namespace DorviNia
{
    public partial class GameStatistics : UserControl
    {
        /// <summary>
        /// Set once the first Loaded event has filled the stakes and site selectors, so later
        /// Loaded events do not reload them.
        /// </summary>
        bool isLoaded;
        /// <summary>
        /// Number of chart queries still pending. Button_Click sets it to six, each
        /// DataSetFilled_Handler call lowers it by one, and CancelButton_Click resets it to zero.
        /// UpdateQueryButton switches between the Query button and the progress display based on
        /// whether it is above zero.
        /// </summary>
        int queriesToRun;

        /// <summary>
        /// Copied from Common on each Query click and put into each QueryParams by DoAsyncQuery.
        /// </summary>
        string connectionString;

        /// <summary>
        /// The showdown-chart bar that was right-clicked last. Every context-menu handler reads its
        /// XValue as the bucket and its Tag as the hand-strength code, so it must be set before any
        /// menu item runs.
        /// </summary>
        DataPoint selectedDataPoint;
        /// <summary>
        /// Chooses between the cash-game and tournament filter branches and whether queries are
        /// passed through ConvertHoldemToTourneyQuery. It changes only in
        /// GameTypeSelection_GameTypeChanged.
        /// </summary>
        GameType gameType;

        /// <summary>
        /// Static backing delegate shared by every GameStatistics instance. Each constructor adds
        /// that instance's handler, so each query result is sent to every instance that has been
        /// constructed.
        /// </summary>
        static DataSetFilledEventHandler dataSetFilledHandler;
        /// <summary>
        /// Public add and remove accessors that change the same static delegate that
        /// ExecuteQueryAsync invokes on the dispatcher.
        /// </summary>
        public static event DataSetFilledEventHandler DataSetFilled
        {
            add { dataSetFilledHandler += value; }
            remove { dataSetFilledHandler -= value; }
        }

        /// <summary>
        /// Signature for the delegate that carries a filled DataSet and its target chart from a
        /// worker thread back to the UI thread.
        /// </summary>
        public delegate void DataSetFilledEventHandler(DataSetFilledEventArgs e);

        /// <summary>
        /// Connects the shared result delegate, each chart container's FillChart callback, the
        /// game-type selector and the global settings notification. Events can start arriving as
        /// soon as construction finishes.
        /// </summary>
        public GameStatistics()
        {
            InitializeComponent();

            // Adds this instance's handler to the static delegate so that results queued by
            // ExecuteQueryAsync reach DataSetFilled_Handler on the dispatcher.
            dataSetFilledHandler += new DataSetFilledEventHandler(DataSetFilled_Handler);
            // Each chart's FillChart is tied to its own Fill method, and DataSetFilled_Handler
            // calls it with that chart as the first argument.
            PotSize.FillChart += new FillHistogramAndPieChartDelegate(FillPotSizeChart);
            NumberOfPlayersSawFlop.FillChart += new FillHistogramAndPieChartDelegate(FillNumberOfPlayersSawFlopChart);
            NetWonAtShowdown.FillChart += new FillHistogramAndPieChartDelegate(FillWinningHandsAtShowdownChart);
            NetLostAtShowdown.FillChart += new FillHistogramAndPieChartDelegate(FillShowdownLossesChart);
            MaxStreet.FillChart += new FillHistogramAndPieChartDelegate(FillMaxStreetChart);
            WinningsByPosition.FillChart += new FillHistogramAndPieChartDelegate(FillExpectationByPositionChart);

            // Keeps gameType and the visible selector panel in step with the game-type control.
            GameTypeSelection.GameTypeChanged += new RoutedEventHandler(GameTypeSelection_GameTypeChanged);

            // Reloads the combo-box contents whenever the shared settings change, for example
            // after the database connection changes.
            Common.Instance().SettingsChanged += new SettingsChangedEventHandler(SettingsChanged);
        }

        /// <summary>
        /// Refills the stakes list and the cash and tournament site lists from the database. Any
        /// earlier selections are replaced by whatever the load methods put in.
        /// </summary>
        protected void SettingsChanged()
        {
            BelteLinDataAccess.Instance().LoadGameTypes(GameSelection.GameStakes);
            BelteLinDataAccess.Instance().LoadSiteTypes(GameSelection.PokerSites);
            BelteLinDataAccess.Instance().LoadSiteTypes(TourneySelection.PokerSites);
        }


        /// <summary>
        /// Starts a full refresh. It resets the counter, hides the charts and shows progress, then
        /// sends six queries to the thread pool without waiting for them.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Must equal the number of Populate calls below. Each result lowers the counter by
            // one, and the Query button comes back only when it reaches zero.
            queriesToRun = 6;

            // Charts stay collapsed until their result arrives, because DataSetFilled_Handler and
            // each Fill method make them visible again.
            HideAllCharts();
            UpdateQueryButton();

            // Read before the Populate calls because DoAsyncQuery copies this field into each
            // request.
            connectionString = Common.Instance().ConnectionString;
            // Each Populate call runs BuildFilter again, so savedFilter ends up with the same text
            // after all six calls.
            PopulatePotSizeChart();
            PopulateNumberOfPlayersSawFlopChart();
            PopulateWinningHandsAtShowdownChart();
            PopulateLosingHandsAtShowdownChart();
            PopulateMaxStreetChart();
            PopulateExpectationByPositionChart();
        }

        /// <summary>
        /// Filter text from the most recent BuildFilter call. Context-menu drill-downs put it into
        /// their queries so they match the hands behind the charts, even if the selectors have
        /// changed since the last Query click.
        /// </summary>
        private string savedFilter = string.Empty;
        /// <summary>
        /// Builds the text that replaces {%Filter%} in a query template that already has a WHERE
        /// clause. Each expression gets an " and " prefix. For example, the tournament branch with
        /// no selector terms gives " and  gametypes.pokergame = 1  and  gametypes.istourney = true
        /// ". Values from the combo-box item tags are joined straight into the text.
        /// </summary>
        private string BuildFilter()
        {
            string filter = "";
            List<string> filterGuts = new List<string>();

            // The cash-game branch uses the GameSelection controls, and any other game type uses
            // TourneySelection.
            if (gameType == GameType.Holdem)
            {
                // Index 0 means no stakes restriction, so only a later item adds a gametype_id
                // term, using the item's Tag as the id.
                if (GameSelection.GameStakes.SelectedIndex > 0)
                {
                    ComboBoxItem item = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    filterGuts.Add(" pokerhands.gametype_id = " + item.Tag.ToString() + " ");
                }

                // These two terms are always added in the cash-game branch, limiting rows to game
                // 1 outside tournaments.
                filterGuts.Add(" gametypes.pokergame = 1 ");
                filterGuts.Add(" gametypes.istourney = false ");

                if (GameSelection.PokerSites.SelectedIndex > 0)
                {
                    ComboBoxItem item = (ComboBoxItem)GameSelection.PokerSites.SelectedItem;
                    filterGuts.Add(" pokerhands.site_id = " + item.Tag.ToString() + " ");
                }

                // PlayerCountFilter is added as given when it is not empty, so it must already be
                // a complete SQL expression.
                if (GameSelection.PlayerCountFilter.Length > 0)
                {
                    filterGuts.Add(GameSelection.PlayerCountFilter);
                }

                // Reads SelectedDate.Value, so both date pickers must have a date here or
                // Nullable.Value throws.
                NpgsqlTypes.NpgsqlDate startDate = new NpgsqlTypes.NpgsqlDate(GameSelection.StartDate.SelectedDate.Value);
                NpgsqlTypes.NpgsqlDate endDate = new NpgsqlTypes.NpgsqlDate(GameSelection.EndDate.SelectedDate.Value);
                // The timestamp bounds are left out only when the range is exactly 1/1/1990
                // through today. Any change to either end adds both bounds.
                if (endDate != NpgsqlTypes.NpgsqlDate.Today ||
                    startDate != new NpgsqlTypes.NpgsqlDate(DateTime.Parse("1/1/1990")))
                {
                    // The start bound begins at midnight, and the end bound uses the end-date text
                    // with 24:00:00 so the whole end day is included.
                    filterGuts.Add(" pokerhands.handtimestamp >= '" + startDate.ToString() + " 00:00:00' ");
                    filterGuts.Add(" pokerhands.handtimestamp <= '" + endDate.ToString() + " 24:00:00' ");
                }
            }
            else
            {
                // The tournament selector gives its own list of expressions. The two fixed terms
                // are then added to that same list.
                filterGuts = TourneySelection.GetFilterExpressions();

                filterGuts.Add(" gametypes.pokergame = 1 ");
                filterGuts.Add(" gametypes.istourney = true ");
            }

            // Both branches above add at least two expressions, so in practice this check passes
            // and savedFilter is updated.
            if (filterGuts.Count == 0)
                return "";

            // Joins the expressions in order, each with a leading " and " so the result can follow
            // an existing condition such as WHERE 1=1.
            foreach (string expression in filterGuts)
            {
                filter += " and " + expression;
            }
            savedFilter = filter;

            return filter;
        }

        /// <summary>
        /// Builds the pot-size query for the current game type with the current filter and sends it
        /// to the PotSize chart.
        /// </summary>
        private void PopulatePotSizeChart()
        {

            string query = BelteLinDataAccess.BuildPotSizeQuery(gameType);
            query = query.Replace("{%Filter%}", BuildFilter());

            DoAsyncQuery(query, PotSize, true, false);
        }

        /// <summary>
        /// Draws pot sizes in big blinds as one column series. Pot sizes with no rows get
        /// zero-height columns so the x axis has no gaps. At most 100 columns are drawn in total.
        /// </summary>
        private void FillPotSizeChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "Pot Size";
            chart.Subtitle = "";
            // Each refresh starts from the same layout, and the subtitle stays empty until data
            // arrives.
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "Pot Size (BBs)";
            chart.Visibility = Visibility.Visible;
            
            // Always clear the series if we are refreshing the chart
            chart.Histogram.Series.Clear();
            // A new single column series is added before the null check, so a refresh with no data
            // still leaves an empty series in place.
            DataSeries series = new DataSeries();
            series.Bevel = false;
            series.RenderAs = RenderAs.Column;
            chart.Histogram.Series.Add(series);

            // A null DataSet leaves the chart visible with its title and an empty series.
            if (chartData == null)
                return;

            // The first pass adds up column 1 over all rows to get the total hand count that each
            // tooltip percentage uses.
            double numHands = 0;
            DataTable table = chartData.Tables[0];
            foreach (DataRow dr in table.Rows)
            {
                numHands += Convert.ToDouble(dr[1].ToString());
            }

            chart.Subtitle = String.Format("{0:N0} hands", numHands);

            // Tracks the x position just filled. For rows with pot sizes 1 and 4, the first row is
            // drawn at 1 and the counter becomes 1. The second row then adds zero points at 2 and
            // 3 and is drawn at 4, leaving the counter at 4.
            int sizeInBBs = 0;
            foreach (DataRow dr in table.Rows)
            {
                double potSize = Convert.ToDouble(dr[0].ToString());
                // Adds zero-height points until the counter is just below this pot size. The inner
                // break stops the fill at 100 even when a large pot size comes next.
                while (potSize > sizeInBBs + 1)
                {
                    DataPoint zeroPoint = new DataPoint();
                    zeroPoint.XValue = sizeInBBs + 1;
                    zeroPoint.YValue = 0;
                    chart.Histogram.Series[0].DataPoints.Add(zeroPoint);

                    sizeInBBs++;

                    // This is the 100-point limit inside the gap fill. The outer loop has a
                    // matching check after each real point.
                    if (sizeInBBs >= 100)
                        break;
                }
                // Reads the count by column name, while the total above used column 1 by position.
                double potCount = Convert.ToDouble(dr["potcount"].ToString());
                DataPoint dp = new DataPoint();
                dp.AxisXLabel = dr[0].ToString();
                dp.XValue = potSize;
                dp.YValue = potCount;
                // The percentage is this pot size's share of all hands. For example, 25 pots of
                // 4BB out of 1000 hands shows "2.5% 4BB pots".
                dp.ToolTipText = String.Format("{0:P1} {1}BB pots", (potCount / numHands), potSize);
                dp.Color = Common.LegendUnknownColor;
                chart.Histogram.Series[0].DataPoints.Add(dp);

                // A real point also uses up one x position, so the gap fill for the next row
                // starts after this pot size.
                sizeInBBs++;

                if (sizeInBBs >= 100)
                    break;

            }
        }

        /// <summary>
        /// Queries all winning-at-showdown buckets (a null bucket argument) with the current
        /// filter. For tournaments the query is converted, then the result goes to the
        /// NetWonAtShowdown chart.
        /// </summary>
        private void PopulateWinningHandsAtShowdownChart()
        {

            string query = BelteLinDataAccess.BuildWinningHandsAtShowdownQuery(null);
            query = query.Replace("{%Filter%}", BuildFilter());

            // The conversion runs after the filter has been inserted, so it changes the filter
            // text as well.
            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            DoAsyncQuery(query, NetWonAtShowdown, true, false);
        }

        /// <summary>
        /// Thread-pool worker for both View and Export on the winning chart. It loads the matching
        /// hands once, then fills the viewer window and/or writes the file, sending all UI work
        /// back through a Dispatcher.
        /// </summary>
        private void ExportOrViewWinningHandsAtShowdown(Object args)
        {
            // Param1 is the bucket taken from the bar's XValue, and Param2 is the hand-strength
            // code taken from its Tag.
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;

            ExportedHands hands = new ExportedHands();
            hands = GetWinningHandsAtShowdown(bucket, handStrength);

            // Update the hand history viewer window
            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                        // The title is built when the dispatcher runs this closure, so it reads
                        // selectedDataPoint.Tag at that time rather than Param2.
                        exportOrShowArgs.Viewer.Title = "Won " + bucket + "BBs at showdown with " + Common.HandStrengthToString(Convert.ToInt32(selectedDataPoint.Tag));
                    }));
            }
            
            // Export to the requested file
            if (exportOrShowArgs.Filename != String.Empty)
            {
                // Writes all the concatenated hand text in one WriteLine. The file is created or
                // overwritten at the chosen path.
                StreamWriter writer = new StreamWriter(exportOrShowArgs.Filename);
                writer.WriteLine(hands.HandText);
                writer.Close();

                // The MessageBox has to run on the UI thread, so it is queued on this control's
                // Dispatcher.
                this.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        MessageBox.Show(String.Format("Exported {0} hands.", hands.Count));
                    }));
            }
        }

        /// <summary>
        /// Asks for a target file on the UI thread. If the dialog gives a filename, it captures the
        /// selected bar's bucket and strength and exports on a worker thread.
        /// </summary>
        private void ExportWinningHandsAtShowdown_Handler(object sender, RoutedEventArgs e)
        {
            string filename = Common.GetExportFilename();
            if (filename != null)
            {
                // The bucket and strength are read here on the UI thread, so the worker gets the
                // values from the moment of the click.
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = filename;

                // No Viewer is set, so the worker runs only its export branch.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewWinningHandsAtShowdown), args);
            }
        }

        /// <summary>
        /// Opens an empty viewer window right away, then lets a worker thread fill it with the
        /// hands for the selected bucket and strength.
        /// </summary>
        private void ViewWinningHandsAtShowdown_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            // The window is created on the UI thread, and the worker later updates it through the
            // window's own Dispatcher.
            HandHistoryViewer viewHandHistoryWindow = new HandHistoryViewer();
            viewHandHistoryWindow.Show();

            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewHandHistoryWindow;

            ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewWinningHandsAtShowdown), args);
        }

        /// <summary>
        /// Builds the export query for the selected bucket using savedFilter, then hands it and the
        /// strength code to a worker that loads the hands into the replayer.
        /// </summary>
        private void ReplayWinningHandsAtShowdown_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            // Uses the export query, which returns one row per hand, rather than the summary query
            // used by the chart.
            string query = BelteLinDataAccess.BuildWinningHandsAtShowdownExportQuery(bucket);
            query = query.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            // The custom Tuple carries the query text and the hand-strength code into the worker
            // as one object.
            ThreadPool.QueueUserWorkItem(ReplayWinningHandsAtShowdown, new Tuple<string, int>(query, handStrength));
        }

        /// <summary>
        /// Runs the replay query on a thread-pool thread and standardizes each matching hand. It
        /// then opens the replayer on the UI thread and hides the progress window.
        /// </summary>
        private void ReplayWinningHandsAtShowdown(Object args)
        {
            Tuple<string, int> tuple = (Tuple<string, int>)args;
            string query = tuple.First;
            int handStrength = tuple.Second;

            // Show the "Getting Hands" window
            RetrievingHands notificationWin = null;
            // notificationWin is assigned inside this queued closure. The hide closure queued
            // later at the same priority runs after it, so it finds the window already created.
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin = new RetrievingHands();
                    notificationWin.Show();
                }));

            // This blocking call runs on the worker thread, so the UI stays responsive while the
            // progress window is shown.
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query);

            List<string> hands = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Strength code 0 keeps every row. A positive code k reads the boolean flag in
                // column 4 + k, so code 6 from a category-1 bar checks column 10 and code 8 for
                // unknown-folded checks column 12.
                if (handStrength == 0 || (handStrength > 0 && Convert.ToBoolean(row[4 + handStrength])))
                {
                    // Column 0 holds the raw hand text, which IxreTro.Hand turns into
                    // StandardizedHandString for the replayer.
                    IxreTro.Hand newHand = new IxreTro.Hand(row[0].ToString(), String.Empty);
                    hands.Add(newHand.StandardizedHandString);
                }
            }

            // The list has been fully built by this point, so the UI closure gets the complete set
            // of hands.
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin.Hide();

                    frmReplayer replayer = new frmReplayer();
                    replayer.InitializeWithHands(hands.ToArray(), String.Empty);
                }));
        }

        /// <summary>
        /// Runs the export query for one bucket and filters it by strength code, as the replay
        /// worker does. It returns the joined raw hand text and the number of hands kept.
        /// </summary>
        private ExportedHands GetWinningHandsAtShowdown(int bucket, int handStrength)
        {
            ExportedHands exportedHands = new ExportedHands();

            string query = BelteLinDataAccess.BuildWinningHandsAtShowdownExportQuery(bucket);
            // savedFilter matches the filter used for the chart the user clicked, not the current
            // state of the selectors.
            query = query.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query);

            exportedHands.Count = 0;
            StringBuilder text = new StringBuilder();
            // Each kept row's column 0 is added directly after the previous one, with no separator
            // inserted here.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Uses the same strength test as the replay path: code 0 keeps all rows, and code
                // k checks the flag in column 4 + k.
                if (handStrength == 0 || (handStrength > 0 && Convert.ToBoolean(row[4 + handStrength])))
                {
                    string handText = row[0].ToString();
                    text.Append(handText);

                    exportedHands.Count++;
                }
            }

            exportedHands.HandText = text.ToString();
            return exportedHands;
        }

        /// <summary>
        /// Sends the selected bar's bucket to a worker that opens the hand-strength breakdown for
        /// that bucket. The strength code is stored in the arguments but the worker does not read
        /// it.
        /// </summary>
        private void DetailWinningHandsAtShowdown_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            ThreadPool.QueueUserWorkItem(new WaitCallback(DetailWinningHandsAtShowdown), args);
        }

        /// <summary>
        /// Shows the progress window, runs the detail query for the bucket off the UI thread, then
        /// replaces the progress window with a HandStrengthDetail window built from the result.
        /// </summary>
        private void DetailWinningHandsAtShowdown(Object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;

            // Show the "Getting Hands" window
            RetrievingHands notificationWin = null;
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin = new RetrievingHands();
                    notificationWin.Show();
                }));

            // Blocking database call on the worker thread. The progress window stays up until the
            // closure below hides it.
            DataSet handStrengthDS = GetWinningHandsAtShowdownDetail(bucket);
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    // hide window loading hands
                    notificationWin.Hide();

                    // bring up window with detail
                    HandStrengthDetail handStrengthDetail = new HandStrengthDetail(handStrengthDS, bucket);
                    // BucketLabel turns the bucket into a ten-wide range. For example, bucket 3
                    // gives "30-40%".
                    handStrengthDetail.Title = "Hand Strength Detail - Winning Hands at Showdown" + " for " + BucketLabel(bucket) + " BBs ";
                    handStrengthDetail.Show();
                }));
        }

        /// <summary>
        /// Builds the per-bucket detail query from savedFilter, converts it for tournaments, and
        /// runs it synchronously on the calling thread.
        /// </summary>
        private DataSet GetWinningHandsAtShowdownDetail(int bucket)
        {
            string query = BelteLinDataAccess.BuildWinningHandsAtShowdownDetailQuery(bucket);
            query = query.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query);
            return ds;
        }

        /// <summary>
        /// Sends the selected bar's bucket to a worker that builds the winning hand-strength range
        /// and opens the equity-versus-range window.
        /// </summary>
        private void EquityVsWinningHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            ThreadPool.QueueUserWorkItem(new WaitCallback(EquityVsWinningHands), args);
        }

        /// <summary>
        /// Queries the summary for one winning bucket and turns the six strength-category counts in
        /// the first row into fractions of their sum. It then shows them as a river range in an
        /// EquityVsRange window.
        /// </summary>
        private void EquityVsWinningHands(Object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;

            // Passing a bucket narrows the chart's summary query to one row, while the chart
            // itself passes null to get every bucket.
            string query = BelteLinDataAccess.BuildWinningHandsAtShowdownQuery(bucket);
            query = query.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            // Show the "Getting Hands" window
            RetrievingHands notificationWin = null;
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin = new RetrievingHands();
                    notificationWin.Show();
                }));

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query);

            // Massage into hand strength ranges for histogram
            Dictionary<HandClassificationCategory, double> range = new Dictionary<HandClassificationCategory, double>();

            DataTable toShow = ds.Tables[0];
            // Only the first row is used, so the query must return at least one row for this
            // bucket.
            DataRow row = toShow.Rows[0];

            double totalHands = 0;
            // Adds up columns 1 to 6 by position. These are expected to be the six
            // strengthcategory totals read by name below, without the unknown-hand columns.
            for (int i = 0; i < 6; i++)
            {
                totalHands += row.Field<long>(i + 1);
            }

            // Each long count is divided by the double total, so the result is a fraction. With
            // counts 10, 20, 30, 40, 0, 0, category 6 (two pair or better) gets 0.0 and category 1
            // (nothing) gets 0.1.
            range.Add(HandClassificationCategory.TwoPairOrBetter, row.Field<long>("strengthcategory6total") / totalHands);
            range.Add(HandClassificationCategory.GoodDraw, row.Field<long>("strengthcategory5total") / totalHands);
            range.Add(HandClassificationCategory.TP_GKorBetter, row.Field<long>("strengthcategory4total") / totalHands);
            range.Add(HandClassificationCategory.TPWK, row.Field<long>("strengthcategory3total") / totalHands);
            range.Add(HandClassificationCategory.Pair, row.Field<long>("strengthcategory2total") / totalHands);
            range.Add(HandClassificationCategory.Nothing, row.Field<long>("strengthcategory1total") / totalHands);

            // Display the range vs. equity
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin.Hide();
                    EquityVsRange equityVsRange = new EquityVsRange();
                    // Adds the bucket, in big blinds, to whatever title EquityVsRange already has.
                    equityVsRange.Title += String.Format(" - Hands winning {0} BBs at showdown", bucket);
                    equityVsRange.Show(range, Street.River);
                }));
        }

        /// <summary>
        /// Draws winning showdown hands as eight stacked series, one per strength category plus
        /// unknown-won and unknown-folded. Each bucket of net big blinds won gets one point in
        /// every series. Each point shares one context menu for the drill-down actions.
        /// </summary>
        private void FillWinningHandsAtShowdownChart(HistogramAndPieChart chart, DataSet chartData)
        {
            // The raw DataSet is stored on the chart container, together with the drawn points.
            chart.ChartData = chartData;
            chart.Title = "Winning Hands at Showdown";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "Net Won (BBs)";
            chart.Visibility = Visibility.Visible;

            // Create the context menu for this chart
            ContextMenu contextMenu = new ContextMenu();
            // One menu instance is built for each fill and attached to every point drawn below.
            // Its items send clicks to the winning-side handlers, which read selectedDataPoint.
            contextMenu.Background = Brushes.DarkGray;

            MenuItem mi_export = new MenuItem();
            mi_export.Header = "Export Hands...";
            mi_export.Foreground = Brushes.White;
            Image export_icon = new Image();
            export_icon.Source = new BitmapImage(Common.SaveIconUri);
            mi_export.Icon = export_icon;
            contextMenu.Items.Add(mi_export);
            mi_export.Click += ExportWinningHandsAtShowdown_Handler;

            MenuItem mi_view = new MenuItem();
            mi_view.Header = "View Hands...";
            mi_view.Foreground = Brushes.White;
            contextMenu.Items.Add(mi_view);
            mi_view.Click += ViewWinningHandsAtShowdown_Handler;

            MenuItem mi_replay = new MenuItem();
            mi_replay.Header = "Replay Hands...";
            mi_replay.Foreground = Brushes.White;
            Image replay_icon = new Image();
            replay_icon.Source = new BitmapImage(Common.ReplayIconUri);
            mi_replay.Icon = replay_icon;
            contextMenu.Items.Add(mi_replay);
            mi_replay.Click += ReplayWinningHandsAtShowdown_Handler;

            MenuItem mi_detail = new MenuItem();
            mi_detail.Header = "Hand Strength Detail...";
            mi_detail.Foreground = Brushes.White;
            Image details_icon = new Image();
            details_icon.Source = new BitmapImage(Common.DetailsIconUri);
            mi_detail.Icon = details_icon;
            contextMenu.Items.Add(mi_detail);
            mi_detail.Click += DetailWinningHandsAtShowdown_Handler;

            MenuItem mi_eq_vs_range = new MenuItem();
            mi_eq_vs_range.Header = "Equity versus Range...";
            mi_eq_vs_range.Foreground = Brushes.White;
            Image eq_vs_range_icon = new Image();
            eq_vs_range_icon.Source = new BitmapImage(Common.EquityVsRangeIconUri);
            mi_eq_vs_range.Icon = eq_vs_range_icon;
            contextMenu.Items.Add(mi_eq_vs_range);
            mi_eq_vs_range.Click += EquityVsWinningHands_Handler;

            // Clears the histogram before the null check. The code below expects Series[0] through
            // Series[7] to exist after this call.
            chart.ClearHistogramData();

            // With no data the chart keeps its title and menu, but its subtitle and axis settings
            // are not updated.
            if (chartData == null)
                return;

            // Starts at -1 so that a first row with 0 BB winnings needs no placeholders. The loop
            // then keeps bb_inc equal to the last x position filled.
            int bb_inc = -1;

            // Calc total hands for percentage
            DataTable toPlot = chartData.Tables[0];

            double total = 0;
            double maxTotal = 0;
            // Rows must arrive in ascending order of column 0 for the gap fill to work, since each
            // row only fills positions above bb_inc.
            foreach (DataRow dr in toPlot.Rows)
            {
                double winnings = Convert.ToDouble(dr[0].ToString());
                // Fills missing whole-BB positions in all eight series. For example, after a row
                // at 0, a row at 3 adds placeholders at 1 and 2 and then draws at 3. The fill
                // stops at 100.
                while (winnings > bb_inc+1)
                {
                    chart.AddHistogramPlaceholderDataPoint(0, bb_inc+1, winnings.ToString());
                    chart.AddHistogramPlaceholderDataPoint(1, bb_inc+1, winnings.ToString());
                    chart.AddHistogramPlaceholderDataPoint(2, bb_inc+1, winnings.ToString());
                    chart.AddHistogramPlaceholderDataPoint(3, bb_inc+1, winnings.ToString());
                    chart.AddHistogramPlaceholderDataPoint(4, bb_inc+1, winnings.ToString());
                    chart.AddHistogramPlaceholderDataPoint(5, bb_inc+1, winnings.ToString());
                    chart.AddHistogramPlaceholderDataPoint(6, bb_inc+1, winnings.ToString());
                    chart.AddHistogramPlaceholderDataPoint(7, bb_inc+1, winnings.ToString());

                    bb_inc++;

                    if (bb_inc >= 100)
                        break;
                }
                // Row total across all eight columns, used both as the divisor for percentages and
                // as the height of the stack.
                double catTotal = Convert.ToDouble(dr["strengthcategory1total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory2total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory3total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory4total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory5total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory6total"].ToString()) +
                                Convert.ToDouble(dr["unknownwonhandtotal"].ToString()) +
                                Convert.ToDouble(dr["unknownfoldedhandtotal"].ToString());

                total += catTotal;
                maxTotal = Math.Max(maxTotal, catTotal);


                //Add data for strengthcategory1total
                double categ1Total = Convert.ToDouble(dr["strengthcategory1total"].ToString());

                DataPoint dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings;
                // In percentage mode this is the category's share of the row times 100, so 5 of 20
                // gives 25. Otherwise the divisor is 100 and the formula gives back the raw count,
                // so 5 gives 5.
                dp.YValue = categ1Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory1_Name, (categ1Total / catTotal), categ1Total);
                dp.Color = Common.LegendHandStrengthCategory1Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                // Tags map categories to the strength codes used in the row[4 + code] flag test.
                // Category 1 has code 6 and category 6 has code 1, while unknown-won is 7 and
                // unknown-folded is 8.
                dp.Tag = 6;
                chart.Histogram.Series[0].DataPoints.Add(dp);
                
                //Add data for strengthcategory2total
                double categ2Total = Convert.ToDouble(dr["strengthcategory2total"].ToString());

                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings;
                dp.YValue = categ2Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory2_Name, (categ2Total / catTotal), categ2Total);
                dp.Color = Common.LegendHandStrengthCategory2Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 5;
                chart.Histogram.Series[1].DataPoints.Add(dp);
                
                //Add data for strengthcategory3total
                double categ3Total = Convert.ToDouble(dr["strengthcategory3total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings;
                dp.YValue = categ3Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory3_Name, (categ3Total / catTotal), categ3Total);
                dp.Color = Common.LegendHandStrengthCategory3Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 4;
                chart.Histogram.Series[2].DataPoints.Add(dp);
               
                //Add data for strengthcategory4total
                double categ4Total = Convert.ToDouble(dr["strengthcategory4total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings;
                dp.YValue = categ4Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory4_Name, (categ4Total / catTotal), categ4Total);
                dp.Color = Common.LegendHandStrengthCategory4Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 3;
                chart.Histogram.Series[3].DataPoints.Add(dp);
                
                //Add data for strengthcategory5total
                double categ5Total = Convert.ToDouble(dr["strengthcategory5total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings;
                dp.YValue = categ5Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory5_Name, (categ5Total / catTotal), categ5Total);
                dp.Color = Common.LegendHandStrengthCategory5Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 2;
                chart.Histogram.Series[4].DataPoints.Add(dp);
                
                //Add data for strengthcategory6total
                double categ6Total = Convert.ToDouble(dr["strengthcategory6total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings;
                dp.YValue = categ6Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory6_Name, (categ6Total / catTotal), categ6Total);
                dp.Color = Common.LegendHandStrengthCategory6Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 1;
                chart.Histogram.Series[5].DataPoints.Add(dp);
               
                //Add data for unknownwonhandtotal
                double unknownWonTotal = Convert.ToDouble(dr["unknownwonhandtotal"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings;
                dp.YValue = unknownWonTotal / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("Unknown (Won) {0:P0} ({1} hands)",
                                    unknownWonTotal / catTotal, unknownWonTotal);
                dp.Color = Common.LegendUnknown_WonBrush;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 7;
                chart.Histogram.Series[6].DataPoints.Add(dp);
                
                //Add data for unknownfoldedhandtotal
                double unknownFoldedTotal = Convert.ToDouble(dr["unknownfoldedhandtotal"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings;
                dp.YValue = unknownFoldedTotal / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("Unknown (Folded) {0:P0} ({1} hands)",
                                    unknownFoldedTotal / catTotal, unknownFoldedTotal);
                dp.Color = Common.LegendUnknown_FoldedBrush;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 8;
                chart.Histogram.Series[7].DataPoints.Add(dp);
                
                bb_inc++;

                if (bb_inc >= 100)
                    break;
            }

            // The y axis follows the chart's percentage setting. It is capped at 100 in percentage
            // mode and at the largest row total in count mode.
            if (chart.ShowYAxisAsPercentage)
            {
            	chart.Histogram.AxesY[0].Title = "Percentage";
                chart.Histogram.AxesY[0].AxisMaximum = 100;
            }
            else
            {
            	chart.Histogram.AxesY[0].Title = "Hand Count";
            	chart.Histogram.AxesY[0].AxisMaximum = maxTotal;
            }
            
            // The subtitle shows the sum of all eight categories over every plotted row.
            chart.Subtitle = String.Format("{0:N0} hands", total);
        }

        /// <summary>
        /// Queries all losing-at-showdown buckets with the current filter, converts the query for
        /// tournaments, and sends the result to the NetLostAtShowdown chart.
        /// </summary>
        private void PopulateLosingHandsAtShowdownChart()
        {
            string query = BelteLinDataAccess.BuildLosingHandsAtShowdownQuery(null);
            query = query.Replace("{%Filter%}", BuildFilter());

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            DoAsyncQuery(query, NetLostAtShowdown, true, false);
        }

        /// <summary>
        /// Thread-pool worker for View and Export on the losing chart. It matches the winning-side
        /// worker but uses the losing export query.
        /// </summary>
        private void ExportOrViewLosingHandsAtShowdown(Object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;
            int handStrength = exportOrShowArgs.Param2;

            ExportedHands hands = new ExportedHands();
            hands = GetLosingHandsAtShowdown(bucket, handStrength);

            // Update the hand history viewer window
            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke(
                   new Action(() =>
                   {
                       exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                       // As on the winning side, the strength name comes from selectedDataPoint
                       // when the closure runs. The bucket comes from the bar's XValue, which is
                       // the negated loss amount.
                       exportOrShowArgs.Viewer.Title = "Lost " + bucket + "BBs at showdown with " + Common.HandStrengthToString(Convert.ToInt32(selectedDataPoint.Tag));
                   }));
            }
            
            // Export to the requested file
            if (exportOrShowArgs.Filename != String.Empty)
            {
                StreamWriter writer = new StreamWriter(exportOrShowArgs.Filename);
                writer.WriteLine(hands.HandText);
                writer.Close();

                this.Dispatcher.BeginInvoke(
                       new Action(() =>
                       {
                           MessageBox.Show(String.Format("Exported {0} hands.", hands.Count));
                       }));
            }
        }

        /// <summary>
        /// Asks for a target file and exports the losing hands for the selected bar in the
        /// background. A null filename from the dialog skips the export.
        /// </summary>
        private void ExportLosingHandsAtShowdown_Handler(object sender, RoutedEventArgs e)
        {
            string filename = Common.GetExportFilename();
            if (filename != null)
            {
                int bucket = Convert.ToInt32(selectedDataPoint.XValue);
                int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

                ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
                args.Param1 = bucket;
                args.Param2 = handStrength;
                args.Filename = filename;

                ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewLosingHandsAtShowdown), args);
            }
        }

        /// <summary>
        /// Opens an empty viewer and fills it on a worker thread with the losing hands for the
        /// selected bucket and strength.
        /// </summary>
        private void ViewLosingHandsAtShowdown_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            HandHistoryViewer viewHandHistoryWindow = new HandHistoryViewer();
            viewHandHistoryWindow.Show();

            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            args.Viewer = viewHandHistoryWindow;

            ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewLosingHandsAtShowdown), args);
        }

        /// <summary>
        /// Loads losing showdown hands for one bucket using savedFilter and keeps those whose
        /// strength flag matches. It returns the joined raw text and the number of hands kept.
        /// </summary>
        private ExportedHands GetLosingHandsAtShowdown(int bucket, int handStrength)
        {
            ExportedHands exportedHands = new ExportedHands();

            string query = BelteLinDataAccess.BuildLosingHandsAtShowdownExportQuery(bucket);
            query = query.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query);

            exportedHands.Count = 0;
            StringBuilder text = new StringBuilder();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Strength code 0 keeps all rows. Code k reads the boolean in column 4 + k, the
                // same column layout as the winning export query.
                if (handStrength == 0 || (handStrength > 0 && Convert.ToBoolean(row[4 + handStrength])))
                {
                    string handText = row[0].ToString();
                    text.Append(handText);

                    exportedHands.Count++;
                }
            }

            exportedHands.HandText = text.ToString();
            return exportedHands;
        }

        /// <summary>
        /// Sends the selected losing bar's bucket, which is the XValue and so the negated loss
        /// amount, to the detail worker.
        /// </summary>
        private void DetailLosingHandsAtShowdown_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            args.Param2 = handStrength;
            ThreadPool.QueueUserWorkItem(new WaitCallback(DetailLosingHandsAtShowdown), args);
        }

        /// <summary>
        /// Shows the progress window, runs the losing detail query off the UI thread, and opens
        /// HandStrengthDetail with the result on the UI thread.
        /// </summary>
        private void DetailLosingHandsAtShowdown(Object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            int bucket = exportOrShowArgs.Param1;

            // Show the "Getting Hands" window
            RetrievingHands notificationWin = null;
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin = new RetrievingHands();
                    notificationWin.Show();
                }));

            // The bucket reaches the detail query unchanged, so it carries the sign of the bar's
            // XValue.
            DataSet handStrengthDS = GetLosingHandsAtShowdownDetail(bucket);
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    // hide window loading hands
                    notificationWin.Hide();

                    // bring up window with detail
                    HandStrengthDetail handStrengthDetail = new HandStrengthDetail(handStrengthDS, bucket);
                    handStrengthDetail.Title = "Hand Strength Detail - Losing Hands at Showdown" + " for " + BucketLabel(bucket) + " BBs ";
                    handStrengthDetail.Show();
                }));
        }

        /// <summary>
        /// Builds the losing export query for the selected bucket and strength, then passes both to
        /// a worker that loads them into the replayer.
        /// </summary>
        private void ReplayLosingHandsAtShowdown_Handler(object sender, RoutedEventArgs e)
        {
            // XValue on the losing chart is the negated amount from column 0, and that value is
            // used as the bucket here.
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            string query = BelteLinDataAccess.BuildLosingHandsAtShowdownExportQuery(bucket);
            query = query.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            // The custom Tuple carries the finished query and the strength code into the worker.
            ThreadPool.QueueUserWorkItem(ReplayLosingHandsAtShowdown, new Tuple<string, int>(query, handStrength));
        }

        /// <summary>
        /// Runs the losing replay query in the background, standardizes each matching hand, and
        /// opens frmReplayer with them on the UI thread.
        /// </summary>
        private void ReplayLosingHandsAtShowdown(Object args)
        {
            Tuple<string, int> tuple = (Tuple<string, int>)args;
            string query = tuple.First;
            int handStrength = tuple.Second;

            // Show the "Getting Hands" window
            RetrievingHands notificationWin = null;
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin = new RetrievingHands();
                    notificationWin.Show();
                }));

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query);

            List<string> hands = new List<string>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // Uses the same flag test as the other drill-downs: code 0 keeps all rows and code
                // k checks column 4 + k.
                if (handStrength == 0 || (handStrength > 0 && Convert.ToBoolean(row[4 + handStrength])))
                {
                    IxreTro.Hand newHand = new IxreTro.Hand(row[0].ToString(), String.Empty);
                    hands.Add(newHand.StandardizedHandString);
                }
            }

            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin.Hide();

                    frmReplayer replayer = new frmReplayer();
                    replayer.InitializeWithHands(hands.ToArray(), String.Empty);
                }));
        }

        /// <summary>
        /// Builds and runs the losing detail query for one bucket with savedFilter. It is called
        /// from a worker thread and blocks until the DataSet is returned.
        /// </summary>
        private DataSet GetLosingHandsAtShowdownDetail(int bucket)
        {
            string query = BelteLinDataAccess.BuildLosingHandsAtShowdownDetailQuery(bucket);
            query = query.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query);
            return ds;
        }

        /// <summary>
        /// Sends the selected losing bar's XValue to the equity worker, which flips its sign before
        /// building the query.
        /// </summary>
        private void EquityVsLosingHands_Handler(object sender, RoutedEventArgs e)
        {
            int bucket = Convert.ToInt32(selectedDataPoint.XValue);
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = bucket;
            ThreadPool.QueueUserWorkItem(new WaitCallback(EquityVsLosingHands), args);
        }

        /// <summary>
        /// Builds the strength-category range for one losing bucket and shows it in EquityVsRange
        /// as a river range, as the winning version does.
        /// </summary>
        private void EquityVsLosingHands(Object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;
            // Undoes the negation made when the losing chart was drawn. A row with 5 in column 0
            // was drawn at XValue -5, so the query gets 5 again.
            int bucket = exportOrShowArgs.Param1 * -1;

            string query = BelteLinDataAccess.BuildLosingHandsAtShowdownQuery(bucket);
            query = query.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            // Show the "Getting Hands" window
            RetrievingHands notificationWin = null;
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin = new RetrievingHands();
                    notificationWin.Show();
                }));

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query);

            // Massage into hand strength ranges for histogram
            Dictionary<HandClassificationCategory, double> range = new Dictionary<HandClassificationCategory, double>();

            DataTable toShow = ds.Tables[0];
            // Only the first row of the result is used, so at least one row must come back for the
            // bucket.
            DataRow row = toShow.Rows[0];

            double totalHands = 0;
            // Adds the six strength-category counts by position (columns 1 to 6) to get the
            // divisor for each fraction.
            for (int i = 0; i < 6; i++)
            {
                totalHands += row.Field<long>(i + 1);
            }

            range.Add(HandClassificationCategory.TwoPairOrBetter, row.Field<long>("strengthcategory6total") / totalHands);
            range.Add(HandClassificationCategory.GoodDraw, row.Field<long>("strengthcategory5total") / totalHands);
            range.Add(HandClassificationCategory.TP_GKorBetter, row.Field<long>("strengthcategory4total") / totalHands);
            range.Add(HandClassificationCategory.TPWK, row.Field<long>("strengthcategory3total") / totalHands);
            range.Add(HandClassificationCategory.Pair, row.Field<long>("strengthcategory2total") / totalHands);
            range.Add(HandClassificationCategory.Nothing, row.Field<long>("strengthcategory1total") / totalHands);

            // Display the range vs. equity
            Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    notificationWin.Hide();
                    EquityVsRange equityVsRange = new EquityVsRange();
                    // The title shows the restored, non-negated bucket value.
                    equityVsRange.Title += String.Format(" - Hands losing {0} BBs at showdown", bucket);
                    equityVsRange.Show(range, Street.River);
                }));
        }

        /// <summary>
        /// Draws losing showdown hands as the same eight series as the winning chart, but each x
        /// position is the row's column 0 value negated. There is no gap fill here, and at most 120
        /// rows are drawn.
        /// </summary>
        private void FillShowdownLossesChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.ChartData = chartData;
            chart.Title = "Losing Hands at Showdown";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "Net Lost (BBs)";
            chart.Visibility = Visibility.Visible;
            
            // Create the context menu for this chart
            ContextMenu contextMenu = new ContextMenu();
            // One shared context menu for all losing points. Its items lead to the losing-side
            // handlers, which read selectedDataPoint.
            contextMenu.Background = Brushes.DarkGray;

            MenuItem mi_export = new MenuItem();
            mi_export.Header = "Export Hands...";
            mi_export.Foreground = Brushes.White;
            Image export_icon = new Image();
            export_icon.Source = new BitmapImage(Common.SaveIconUri);
            mi_export.Icon = export_icon;
            contextMenu.Items.Add(mi_export);
            mi_export.Click += ExportLosingHandsAtShowdown_Handler;

            MenuItem mi_view = new MenuItem();
            mi_view.Header = "View Hands...";
            mi_view.Foreground = Brushes.White;
            contextMenu.Items.Add(mi_view);
            mi_view.Click += ViewLosingHandsAtShowdown_Handler;

            MenuItem mi_replay = new MenuItem();
            mi_replay.Header = "Replay Hands...";
            mi_replay.Foreground = Brushes.White;
            Image replay_icon = new Image();
            replay_icon.Source = new BitmapImage(Common.ReplayIconUri);
            mi_replay.Icon = replay_icon;
            contextMenu.Items.Add(mi_replay);
            mi_replay.Click += ReplayLosingHandsAtShowdown_Handler;

            MenuItem mi_detail = new MenuItem();
            mi_detail.Header = "Hand Strength Detail...";
            mi_detail.Foreground = Brushes.White;
            Image details_icon = new Image();
            details_icon.Source = new BitmapImage(Common.DetailsIconUri);
            mi_detail.Icon = details_icon;
            contextMenu.Items.Add(mi_detail);
            mi_detail.Click += DetailLosingHandsAtShowdown_Handler;

            MenuItem mi_eq_vs_range = new MenuItem();
            mi_eq_vs_range.Header = "Equity versus Range...";
            mi_eq_vs_range.Foreground = Brushes.White;
            Image eq_vs_range_icon = new Image();
            eq_vs_range_icon.Source = new BitmapImage(Common.EquityVsRangeIconUri);
            mi_eq_vs_range.Icon = eq_vs_range_icon;
            contextMenu.Items.Add(mi_eq_vs_range);
            mi_eq_vs_range.Click += EquityVsLosingHands_Handler;

            // Clears the histogram before drawing. The loop then writes into Series[0] through
            // Series[7].
            chart.ClearHistogramData();

            if (chartData == null)
                return;


            // Calc total hands for percentage
            DataTable toPlot = chartData.Tables[0];

            // Counts the rows drawn so the loop can stop after 120.
            int bb_inc = 0;

            double total = 0;
            double maxTotal = 0;
            // Each row becomes one point in each of the eight series, with no placeholder points
            // between non-adjacent amounts.
            foreach (DataRow dr in toPlot.Rows)
            {
                double winnings = Convert.ToDouble(dr[0].ToString());

                double catTotal = Convert.ToDouble(dr["strengthcategory1total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory2total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory3total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory4total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory5total"].ToString()) +
                                Convert.ToDouble(dr["strengthcategory6total"].ToString()) +
                                Convert.ToDouble(dr["unknownwonhandtotal"].ToString()) +
                                Convert.ToDouble(dr["unknownfoldedhandtotal"].ToString());

                total += catTotal;
                maxTotal = Math.Max(maxTotal, catTotal);
                
                //Add data for strengthcategory1total
                double categ1Total = Convert.ToDouble(dr["strengthcategory1total"].ToString());
                
                DataPoint dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                // The x position is negated while the axis label keeps the original text. A row
                // with 5 is labelled "5" but placed at -5, and menu handlers read that -5 as the
                // bucket.
                dp.XValue = winnings * -1;
                // Same y formula as the winning chart: the share times 100 in percentage mode, or
                // the raw count otherwise.
                dp.YValue = categ1Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory1_Name, (categ1Total / catTotal), categ1Total);
                dp.Color = Common.LegendHandStrengthCategory1Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 6;
                chart.Histogram.Series[0].DataPoints.Add(dp);
                
                //Add data for strengthcategory2total
                double categ2Total = Convert.ToDouble(dr["strengthcategory2total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings * -1;
                dp.YValue = categ2Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory2_Name, (categ2Total / catTotal), categ2Total);
                dp.Color = Common.LegendHandStrengthCategory2Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 5;
                chart.Histogram.Series[1].DataPoints.Add(dp);
                
                //Add data for strengthcategory3total
                double categ3Total = Convert.ToDouble(dr["strengthcategory3total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings * -1;
                dp.YValue = categ3Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory3_Name, (categ3Total / catTotal), categ3Total);
                dp.Color = Common.LegendHandStrengthCategory3Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 4;
                chart.Histogram.Series[2].DataPoints.Add(dp);
                
                //Add data for strengthcategory4total
                double categ4Total = Convert.ToDouble(dr["strengthcategory4total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings * -1;
                dp.YValue = categ4Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory4_Name, (categ4Total / catTotal), categ4Total);
                dp.Color = Common.LegendHandStrengthCategory4Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 3;
                chart.Histogram.Series[3].DataPoints.Add(dp);
                
                //Add data for strengthcategory5total
                double categ5Total = Convert.ToDouble(dr["strengthcategory5total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings * -1;
                dp.YValue = categ5Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory5_Name, (categ5Total / catTotal), categ5Total);
                dp.Color = Common.LegendHandStrengthCategory5Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 2;
                chart.Histogram.Series[4].DataPoints.Add(dp);
                
                //Add data for strengthcategory6total
                double categ6Total = Convert.ToDouble(dr["strengthcategory6total"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings * -1;
                dp.YValue = categ6Total / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("{0} {1:P0} ({2} hands)",
                                   Common.HandStrengthCategory6_Name, (categ6Total / catTotal), categ6Total);
                dp.Color = Common.LegendHandStrengthCategory6Color;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 1;
                chart.Histogram.Series[5].DataPoints.Add(dp);
                
                //Add data for unknownwonhandtotal
                double unknownWonTotal = Convert.ToDouble(dr["unknownwonhandtotal"].ToString());

                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings * -1;
                dp.YValue = unknownWonTotal / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("Unknown (Won) {0:P0} ({1} hands)",
                                    unknownWonTotal / catTotal, unknownWonTotal);
                dp.Color = Common.LegendUnknown_WonBrush;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 7;
                chart.Histogram.Series[6].DataPoints.Add(dp);
                
                //Add data for unknownfoldedhandtotal
                double unknownFoldedTotal = Convert.ToDouble(dr["unknownfoldedhandtotal"].ToString());
                
                dp = new DataPoint();
                dp.AxisXLabel = winnings.ToString();
                dp.XValue = winnings * -1;
                dp.YValue = unknownFoldedTotal / (chart.ShowYAxisAsPercentage ? catTotal : 100) * 100;
                dp.ToolTipText = String.Format("Unknown (Folded) {0:P0} ({1} hands)",
                                    unknownFoldedTotal / catTotal, unknownFoldedTotal);
                dp.Color = Common.LegendUnknown_FoldedBrush;
                dp.ContextMenu = contextMenu;
                dp.MouseRightButtonUp += dp_MouseRightButtonUp;
                dp.Tag = 8;
                chart.Histogram.Series[7].DataPoints.Add(dp);

                // The row limit is counted by rows drawn, not by x value.
                bb_inc++;
                if (bb_inc >= 120)
                    break;
            }

            // The y axis is capped at 100 in percentage mode and at the largest row total in count
            // mode.
            if (chart.ShowYAxisAsPercentage)
            {
            	chart.Histogram.AxesY[0].Title = "Percentage";
                chart.Histogram.AxesY[0].AxisMaximum = 100;
            }
            else
            {
            	chart.Histogram.AxesY[0].Title = "Hand Count";
                chart.Histogram.AxesY[0].AxisMaximum = maxTotal;
            }
            
            chart.Subtitle = String.Format("{0:N0} hands", total);
        }

        
        /// <summary>
        /// Builds the max-street query for the current game type with the current filter and sends
        /// it to the MaxStreet chart.
        /// </summary>
        private void PopulateMaxStreetChart()
        {
            string query = BelteLinDataAccess.BuildMaxStreetQuery(gameType);
            query = query.Replace("{%Filter%}", BuildFilter());

            DoAsyncQuery(query, MaxStreet, true, false);
        }

        /// <summary>
        /// Draws five columns showing how many hands ended preflop, on the flop, turn or river, or
        /// at showdown. All five counts come from the first result row.
        /// </summary>
        private void FillMaxStreetChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "Max Street";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "Street";
            chart.Visibility = Visibility.Visible;
            
            // Replaces every series with one new column series on each refresh.
            chart.Histogram.Series.Clear();
            DataSeries series = new DataSeries();
            series.Bevel = false;
            series.RenderAs = RenderAs.Column;
            chart.Histogram.Series.Add(series);

            if (chartData == null)
                return;

            // Columns 0 to 4 of the first row are read as the five street counts, in street order.
            DataTable toPlot = chartData.Tables[0];

            double hands_endedPreFlop = 0;
            double hands_endedOnFlop = 0;
            double hands_endedOnTurn = 0;
            double hands_endedOnRiver = 0;
            double hands_endedAtShowdown = 0;
            double total = 0;

            // If the row is missing or a value does not parse, the exception is swallowed. The
            // counts read so far are kept, the others stay zero, and the total stays zero.
            try
            {
                hands_endedPreFlop = Convert.ToDouble(toPlot.Rows[0][0].ToString());
                hands_endedOnFlop = Convert.ToDouble(toPlot.Rows[0][1].ToString());
                hands_endedOnTurn = Convert.ToDouble(toPlot.Rows[0][2].ToString());
                hands_endedOnRiver = Convert.ToDouble(toPlot.Rows[0][3].ToString());
                hands_endedAtShowdown = Convert.ToDouble(toPlot.Rows[0][4].ToString());

                total = hands_endedPreFlop +
                        hands_endedOnFlop +
                        hands_endedOnTurn +
                        hands_endedOnRiver +
                        hands_endedAtShowdown;
            }
            catch (Exception)
            {
            }


            // The total of the five counts, formatted with thousands separators and no decimals.
            chart.Subtitle = String.Format("{0:N0} hands", total);

            // These points set only labels and y values, so the columns appear in the order they
            // are added.
            DataPoint dp = new DataPoint();

            dp.AxisXLabel = "Pre-Flop";
            dp.YValue = hands_endedPreFlop;
            dp.ToolTipText = String.Format("{0:P1} of games", hands_endedPreFlop / total);
            dp.Color = Common.LegendUnknownColor;
            chart.Histogram.Series[0].DataPoints.Add(dp);

            dp = new DataPoint();
            dp.AxisXLabel = "Flop";
            dp.YValue = hands_endedOnFlop;
            dp.ToolTipText = String.Format("{0:P1} of games", hands_endedOnFlop / total);
            dp.Color = Common.LegendUnknownColor;
            chart.Histogram.Series[0].DataPoints.Add(dp);

            dp = new DataPoint();
            dp.AxisXLabel = "Turn";
            dp.YValue = hands_endedOnTurn;
            dp.ToolTipText = String.Format("{0:P1} of games", hands_endedOnTurn / total);
            dp.Color = Common.LegendUnknownColor;
            chart.Histogram.Series[0].DataPoints.Add(dp);

            dp = new DataPoint();
            dp.AxisXLabel = "River";
            dp.YValue = hands_endedOnRiver;
            dp.ToolTipText = String.Format("{0:P1} of games", hands_endedOnRiver / total);
            dp.Color = Common.LegendUnknownColor;
            chart.Histogram.Series[0].DataPoints.Add(dp);

            dp = new DataPoint();
            dp.AxisXLabel = "Showdown";
            dp.YValue = hands_endedAtShowdown;
            dp.ToolTipText = String.Format("{0:P1} of games", hands_endedAtShowdown / total);
            dp.Color = Common.LegendUnknownColor;
            chart.Histogram.Series[0].DataPoints.Add(dp);

        }

        
        /// <summary>
        /// Builds the players-saw-flop query for the current game type with the current filter and
        /// sends it to the NumberOfPlayersSawFlop chart.
        /// </summary>
        private void PopulateNumberOfPlayersSawFlopChart()
        {
            string query = BelteLinDataAccess.BuildNumberOfPlayersSawFlopQuery(gameType);
            query = query.Replace("{%Filter%}", BuildFilter());
            
            DoAsyncQuery(query, NumberOfPlayersSawFlop, true, false);
        }

        /// <summary>
        /// Draws one column for each row of the result: the player count as the label and the
        /// number of hands as the height. The tooltips show each row's share of all hands.
        /// </summary>
        private void FillNumberOfPlayersSawFlopChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "Number of Players Saw Flop";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "Number of Players";
            chart.Visibility = Visibility.Visible;

            // Always clear the series if we are refreshing the chart
            chart.Histogram.Series.Clear();
            DataSeries series = new DataSeries();
            series.Bevel = false;
            series.RenderAs = RenderAs.Column;
            chart.Histogram.Series.Add(series);

            if (chartData == null)
                return;

            double numHands = 0;
            DataTable table = chartData.Tables[0];
            // Field<long> needs column 1 to hold an Int64. A value of another type throws
            // InvalidCastException instead of being converted.
            foreach (DataRow dr in table.Rows)
            {
                numHands += dr.Field<long>(1);
            }

            foreach (DataRow dr in table.Rows)
            {
                DataPoint dp = new DataPoint();
                // Column 0 must hold an Int16 (short) for this typed read to work.
                dp.AxisXLabel = dr.Field<short>(0).ToString();
                dp.YValue = dr.Field<long>(1);
                // Each long count is divided by the double total. For example, 300 of 1200 hands
                // shows "25.0% of hands".
                dp.ToolTipText = String.Format("{0:P1} of hands", (dr.Field<long>(1) / numHands));
                dp.Color = Common.LegendUnknownColor;
                chart.Histogram.Series[0].DataPoints.Add(dp);
            }

            chart.Subtitle = String.Format("{0:N0} hands", numHands);
        }

        
        /// <summary>
        /// Builds an inline query that adds up net big blinds won per position, split by whether
        /// the hand reached street 4 (showdown). Positive results have the rake added back before
        /// dividing by the big blind, and the result goes to the WinningsByPosition chart.
        /// </summary>
        private void PopulateExpectationByPositionChart()
        {
            // One row for each pair of position and showdown flag. netbbswon is a decimal sum and
            // handCount is a count, which is why the Fill method reads them as decimal and long.
            string query = @"
                SELECT positiontype_id, case when (maxstreetseen = 4) then true else false end as sawshowdown,
                    sum(cast((case when netamountwon > 0 then netamountwon + pokerhands.rakeamount else netamountwon end) as decimal)/ cast(gametypes.bigblind as decimal)) as netbbswon, count(*) as handCount
                FROM playerhandscashkeycolumns as PHKC
                JOIN pokerhands on PHKC.pokerhand_id = pokerhands.pokerhand_id
                JOIN gametypes on pokerhands.gametype_id = gametypes.gametype_id
                WHERE 1=1 {%Filter%}
                GROUP BY positiontype_id, sawshowdown
                ";

            // The template contains WHERE 1=1, so each " and " expression from BuildFilter can
            // follow it directly.
            query = query.Replace("{%Filter%}", BuildFilter());

            // The tournament conversion runs on the finished query, after the filter has been
            // inserted.
            if (gameType == GameType.HoldemTournament)
                query = BelteLinDataAccess.ConvertHoldemToTourneyQuery(query);

            DoAsyncQuery(query, WinningsByPosition, true, false);
        }

        /// <summary>
        /// Draws two column series per position: net big blinds won without showdown and with
        /// showdown. Each column is coloured by the sign of its value, and the tooltips also show
        /// the combined total for the position.
        /// </summary>
        private void FillExpectationByPositionChart(HistogramAndPieChart chart, DataSet chartData)
        {
            chart.Title = "Winnings by Position";
            chart.Subtitle = "";
            chart.ShowHistogramOnly();
            chart.Histogram.AxesX[0].Title = "Position";
            chart.Histogram.AxesY[0].Title = "Net BBs Won/Lost";
            chart.Visibility = Visibility.Visible;

            // The series are cleared and two new ones are added. Index 0 holds the no-showdown
            // values and index 1 the showdown values.
            chart.Histogram.Series.Clear();
            DataSeries series = new DataSeries();
            series.Bevel = false;
            series.RenderAs = RenderAs.Column;
            chart.Histogram.Series.Add(series);

            series = new DataSeries();
            series.Bevel = false;
            series.RenderAs = RenderAs.Column;
            chart.Histogram.Series.Add(series);

            if (chartData == null)
                return;

            DataTable table = chartData.Tables[0];

            // Six slots per array, indexed by positiontype_id, so the query must only return ids 0
            // to 5. Positions with no rows keep 0.
            double[] di_netBBsWithoutShowdown = new double[6];
            double[] di_netBBsWithoutShowdown_handCount = new double[6];
            double[] di_netBBsWithShowdown = new double[6];
            double[] di_netBBsWithShowdown_handCount = new double[6];
            double d_totalHands = 0;

            foreach (DataRow dr in table.Rows)
            {
                // The typed reads require positiontype_id as short, sawshowdown as bool, netbbswon
                // as decimal and handCount as long.
                int positiontype_id = dr.Field<short>("positiontype_id");
                bool sawshowdown = dr.Field<bool>("sawshowdown");
                double netBBsWon = (double)dr.Field<decimal>("netbbswon");
                long handCount = dr.Field<long>("handCount");

                // GROUP BY gives at most one row per position and flag, so each slot is written at
                // most once.
                if (sawshowdown)
                {
                    di_netBBsWithShowdown[positiontype_id] = netBBsWon;
                    di_netBBsWithShowdown_handCount[positiontype_id] = handCount;
                }
                else
                {
                    di_netBBsWithoutShowdown[positiontype_id] = netBBsWon;
                    di_netBBsWithoutShowdown_handCount[positiontype_id] = handCount;
                }

                // Counts hands with and without showdown together, giving the subtitle's number of
                // player hands.
                d_totalHands += handCount;
            }

            // One point per position in each series. Both points share the x value so they sit
            // side by side.
            for (int i = 0; i < 6; i++)
            {
                DataPoint dp = new DataPoint();
                dp.AxisXLabel = BelteLinDataAccess.PositionTypeIDToString(i);
                dp.XValue = i;
                dp.YValue = di_netBBsWithoutShowdown[i];
                // Placeholder {3} is the total for the position. For example, 12 BBs without
                // showdown and -5 with showdown gives "7 BBs won from" that position.
                dp.ToolTipText = String.Format(  "{0:N0} BBs won from {2} without showdown ({1:N0} hands)"
                                                     + "\n{3:N0} BBs won from {4}",
                                                    di_netBBsWithoutShowdown[i],
                                                    di_netBBsWithoutShowdown_handCount[i],
                                                    BelteLinDataAccess.PositionTypeIDToString(i),
                                                    di_netBBsWithoutShowdown[i] + di_netBBsWithShowdown[i],
                                                    BelteLinDataAccess.PositionTypeIDToString(i));

                // Zero or more uses the won brush and a negative value uses the folded brush.
                if (di_netBBsWithoutShowdown[i] >= 0)
                    dp.Color = Common.LegendUnknown_WonBrush;
                else
                    dp.Color = Common.LegendUnknown_FoldedBrush;

                chart.Histogram.Series[0].DataPoints.Add(dp);

                dp = new DataPoint();
                dp.AxisXLabel = BelteLinDataAccess.PositionTypeIDToString(i);
                dp.XValue = i;
                dp.YValue = di_netBBsWithShowdown[i];
                dp.ToolTipText = String.Format(  "{0:N0} BBs won from {2} with showdown ({1:N0} hands)"
                                                     + "\n{3:N0} BBs won from {4}",
                                                    di_netBBsWithShowdown[i],
                                                    di_netBBsWithShowdown_handCount[i],
                                                    BelteLinDataAccess.PositionTypeIDToString(i),
                                                    di_netBBsWithoutShowdown[i] + di_netBBsWithShowdown[i],
                                                    BelteLinDataAccess.PositionTypeIDToString(i));

                // The showdown series uses the category 5 colour for zero or more and the category
                // 6 colour for losses.
                if (di_netBBsWithShowdown[i] >= 0)
                    dp.Color = Common.LegendHandStrengthCategory5Color;
                else
                    dp.Color = Common.LegendHandStrengthCategory6Color;

                chart.Histogram.Series[1].DataPoints.Add(dp);
            }

            // The subtitle counts player hands, as the query counts rows per player hand.
            chart.Subtitle = String.Format("{0:N0} player hands (excluding rake)", d_totalHands);
        }


        /// <summary>
        /// Any selection other than Holdem is treated as a tournament. It shows the matching
        /// selector panel and sets gameType, which BuildFilter and the query conversion read.
        /// </summary>
        private void GameTypeSelection_GameTypeChanged(object sender, RoutedEventArgs e)
        {
            if (GameTypeSelection.SelectedGameType == GameType.Holdem)
            {
                GameSelection.Visibility = Visibility.Visible;
                TourneySelection.Visibility = Visibility.Collapsed;
                gameType = GameType.Holdem;
            }
            else
            {
                GameSelection.Visibility = Visibility.Collapsed;
                TourneySelection.Visibility = Visibility.Visible;
                gameType = GameType.HoldemTournament;
            }
        }

        /// <summary>
        /// Keeps the results viewbox as wide as the scroll viewer and scales its height to the
        /// chart stack's aspect ratio. For example, a 400-wide viewer and an 800 by 1200 stack give
        /// a height of 600.
        /// </summary>
        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ResultsViewbox != null)
            {
                // resize to fix the size of the results viewbox
                ResultsViewbox.Width = GameStatisticsResultsScrollViewer.ActualWidth;
                // Height is the viewer width times the stack height, divided by the stack width.
                ResultsViewbox.Height = (GameStatisticsResultsScrollViewer.ActualWidth * GameStatisticsResultsGraphStack.ActualHeight) / GameStatisticsResultsGraphStack.ActualWidth;
            }
        }

        /// <summary>
        /// Records the right-clicked bar before opening its menu, so the menu handler that runs
        /// next reads this bar's bucket and strength.
        /// </summary>
        private void dp_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            selectedDataPoint = (DataPoint)sender;
            ((DataPoint)sender).ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Collapses all six chart containers. Each one becomes visible again when its query result
        /// is handled.
        /// </summary>
        private void HideAllCharts()
        {
            PotSize.Visibility = Visibility.Collapsed;
            NumberOfPlayersSawFlop.Visibility = Visibility.Collapsed;
            NetWonAtShowdown.Visibility = Visibility.Collapsed;
            NetLostAtShowdown.Visibility = Visibility.Collapsed;
            MaxStreet.Visibility = Visibility.Collapsed;
            WinningsByPosition.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Fills the legend text from Common each time the control loads. Only on the first load it
        /// also sets the end date to today and loads the stakes and site lists.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Legend_Category1Name.Text = Common.HandStrengthCategory1_Name;
            Legend_Category2Name.Text = Common.HandStrengthCategory2_Name;
            Legend_Category3Name.Text = Common.HandStrengthCategory3_Name;
            Legend_Category4Name.Text = Common.HandStrengthCategory4_Name;
            Legend_Category6Name.Text = Common.HandStrengthCategory6_Name;

            // Exceptions from the first-time loading are caught and ignored. If one happens before
            // isLoaded is set, the next Loaded event tries again.
            try
            {
                if (isLoaded == false)
                {
                    // Setting the end date to today matches one half of BuildFilter's
                    // default-range test, so an unchanged range adds no timestamp terms.
                    GameSelection.EndDate.SelectedDate = DateTime.Today;
                    BelteLinDataAccess.Instance().LoadGameTypes(GameSelection.GameStakes);

                    BelteLinDataAccess.Instance().LoadSiteTypes(GameSelection.PokerSites);
                    BelteLinDataAccess.Instance().LoadSiteTypes(TourneySelection.PokerSites);

                    isLoaded = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Cancels the queries tagged "GameStatistics" and brings the Query button back at once by
        /// setting the pending count to zero.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same tag that ExecuteQueryAsync passes to ExecuteQuery, so only this
            // control's queries are cancelled.
            BelteLinDataAccess.Instance().CancelActiveQueries("GameStatistics");

            queriesToRun = 0;
            UpdateQueryButton();
        }

        /// <summary>
        /// Switches the toolbar between the idle state (Query button shown) and the busy state
        /// (progress text, progress bar and Cancel shown), based on queriesToRun.
        /// </summary>
        private void UpdateQueryButton()
        {
            // A count of zero or less counts as idle. That covers the count reaching zero normally
            // and the reset done by Cancel.
            if (queriesToRun <= 0)
            {
                QueryButton.Content = "Query";
                QueryButton.IsEnabled = true;
                QueryButton.Visibility = Visibility.Visible;
                ProgressText.Visibility = Visibility.Collapsed;
                QueryProgressBar.Visibility = Visibility.Collapsed;
                CancelButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Uses the plural form above one. For example, 3 shows "Executing 3 queries..."
                // and 1 shows "Executing 1 query...".
                if (queriesToRun > 1)
                    ProgressText.Text = String.Format("Executing {0} queries...", queriesToRun);
                else
                    ProgressText.Text = "Executing 1 query...";

                ProgressText.Visibility = Visibility.Visible;
                QueryProgressBar.Visibility = Visibility.Visible;
                CancelButton.Visibility = Visibility.Visible;

                QueryButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Turns a bucket index into a ten-point range. For example, 3 gives "30-40%", and 0.5
        /// gives "5-15%" because the value is a double.
        /// </summary>
        private string BucketLabel(double bucket)
        {
            return ((bucket * 10) + "-" + ((bucket + 1) * 10) + "%");
        }


        /// <summary>
        /// Thread-pool worker that runs one chart query under the "GameStatistics" tag. It then
        /// queues the static result delegate on this control's dispatcher with the DataSet and
        /// target chart.
        /// </summary>
        private void ExecuteQueryAsync(object queryParams)
        {
            QueryParams qp = (QueryParams)queryParams;
            // Blocking call on the worker thread. The tag lets CancelButton_Click cancel it.
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(qp.sqlCommand, "GameStatistics");
            // A null result ends the work item without raising the event, so that chart stays
            // hidden and queriesToRun is not lowered for it.
            if (ds == null)
                return;

            DataSetFilledEventArgs eventArgs = new DataSetFilledEventArgs(ds, qp.targetChart, qp.showHistogram, qp.showPie);

            // The static delegate runs on the UI thread, once for each GameStatistics instance
            // that has added a handler.
            Dispatcher.BeginInvoke(dataSetFilledHandler, eventArgs);
        }

        /// <summary>
        /// Runs on the UI thread for each finished query. It lowers the pending count, updates the
        /// toolbar, then shows the target chart and calls its FillChart with the DataSet.
        /// </summary>
        private void DataSetFilled_Handler(DataSetFilledEventArgs e)
        {
            // The counter goes down even after a cancel has set it to zero, and UpdateQueryButton
            // treats any negative value as idle.
            queriesToRun--;
            UpdateQueryButton();

            // Args made with the constructor that takes bar and pie charts have no chartContainer,
            // so nothing is filled for them.
            if (e.chartContainer != null)
            {
                e.chartContainer.Visibility = Visibility.Visible;
                e.chartContainer.FillChart(e.chartContainer, e.FilledDataSet);
            }
        }

        /// <summary>
        /// Packs the query, target chart, display flags and current connection string into a
        /// QueryParams and runs ExecuteQueryAsync on the thread pool. It returns before the query
        /// starts.
        /// </summary>
        private void DoAsyncQuery(string sqlCommand, HistogramAndPieChart chartContainer, bool showHistogram, bool showPie)
        {
            QueryParams qp = new QueryParams();
            qp.connectionString = connectionString;
            qp.sqlCommand = sqlCommand;
            qp.targetChart = chartContainer;
            qp.showHistogram = showHistogram;
            qp.showPie = showPie;

            // Results can come back in any order, since each query runs as its own work item.
            ThreadPool.QueueUserWorkItem(ExecuteQueryAsync, qp);
        }

        /// <summary>
        /// Carries a query result to the UI thread. It holds either a chart container with
        /// histogram and pie flags, or a separate bar chart and pie chart, depending on which
        /// constructor was used.
        /// </summary>
        public class DataSetFilledEventArgs : EventArgs
        {
            DataSet ds;
            public HistogramAndPieChart chartContainer;
            Chart barChart;
            Chart pieChart;
            public bool showHistogram = true;
            public bool showPie = true;

            /// <summary>
            /// Sets only the DataSet and the two Chart references. chartContainer stays null, and
            /// both show flags keep their default of true.
            /// </summary>
            public DataSetFilledEventArgs(DataSet filledDataSet, Chart barChart, Chart pieChart)
            {
                this.ds = filledDataSet;
                this.barChart = barChart;
                this.pieChart = pieChart;
            }

            /// <summary>
            /// Used by ExecuteQueryAsync. It sets the container and both flags, and leaves the
            /// separate bar and pie charts null.
            /// </summary>
            public DataSetFilledEventArgs(DataSet filledDataSet, HistogramAndPieChart chartContainer, bool showHistogram, bool showPie)
            {
                this.ds = filledDataSet;
                this.chartContainer = chartContainer;
                this.showHistogram = showHistogram;
                this.showPie = showPie;
            }

            /// <summary>
            /// Read-only access to the DataSet given to either constructor. DataSetFilled_Handler
            /// passes it to the chart's FillChart.
            /// </summary>
            public DataSet FilledDataSet
            {
                get { return ds; }
            }

            public Chart BarChart
            {
                get { return barChart; }
            }

            public Chart PieChart
            {
                get { return pieChart; }
            }
        }
    }
}
