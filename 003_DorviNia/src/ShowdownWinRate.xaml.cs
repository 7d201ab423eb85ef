/*
 * Charts one line per selected showdown hand category, plotting the value stored as equity against
 * pot-size buckets, within the chosen game, site, date, player and board filters. A Query click
 * builds one filter string, inserts it into a SQL template for each hand value, and queues one
 * thread-pool query per value. Each result is posted back to the UI thread. There, pendingQueries
 * and queriesToRun track which queries of the current run are still live, and the finished series
 * are added to the chart together once the count reaches zero. Right-clicking a point records it,
 * so the context-menu handlers can rebuild a hand-history query from its tag and the saved filter,
 * then export, view or replay those hands on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Threading;
using System.Data;
using Npgsql;
using NpgsqlTypes;
using System.IO;

using Visifire.Charts;
using Visifire.Commons;

using System.Windows.Threading;
using BelteLin;

using DorviNia.Windows;

namespace DorviNia {
    /// <summary>
    /// Interaction logic for ShowdownWinRate.xaml
    /// </summary>
    public partial class ShowdownWinRate : UserControl {
        /// <summary>
        /// Guards UserControl_Loaded so its setup runs once, because WPF can raise Loaded again
        /// when the control is re-added to the visual tree.
        /// </summary>
        private bool isLoaded = false;

        string connectionString;
        /// <summary>
        /// Count of showdown queries still outstanding in the current run. It is changed only on
        /// the UI thread, since the worker's decrement sits inside a dispatcher callback.
        /// UpdateQueryButton uses it to switch between idle and progress display.
        /// </summary>
        int queriesToRun;
        /// <summary>
        /// Filter text from the last BuildFilter call that had expressions. The context-menu
        /// handlers reuse it, so their hand lists match the plotted run rather than the current
        /// state of the filter controls.
        /// </summary>
        string savedFilter;
        /// <summary>
        /// Point last right-clicked. Its Tag holds the made hand value and pot bucket that the
        /// export, view and replay handlers read.
        /// </summary>
        DataPoint selectedDataPoint;

        /// <summary>
        /// Series built as results arrive and held back until the last live query of the run
        /// completes, so the chart receives every line at once.
        /// </summary>
        List<DataSeries> chartSeries;

        /// <summary>
        /// Argument tuples of queries in flight. A result is used only if its own tuple object is
        /// still in this list, matched by reference rather than by value.
        /// </summary>
        List<object> pendingQueries = new List<object>();

        /// <summary>
        /// Set by GameTypeSelection_GameTypeChanged. It selects the filter branch in BuildFilter
        /// and decides whether each query is converted to its tournament form.
        /// </summary>
        GameType gameType;

        public ShowdownWinRate() {
            this.InitializeComponent();
            // SettingsChanged is subscribed on the shared Common instance, so the stake and site
            // lists reload whenever the shared settings change.
            GameTypeSelection.GameTypeChanged += new RoutedEventHandler(GameTypeSelection_GameTypeChanged);
            Common common = Common.Instance();
            common.SettingsChanged += new DorviNia.SettingsChangedEventHandler(SettingsChanged);
        }

        private void QueryButton_Click(object sender, RoutedEventArgs e) {
            // Starts from zero; PopulateShowdownWinProbabilityChart counts up once per queued
            // query.
            queriesToRun = 0;

            List<int> madehandvalues = MadeHandSelection.GetSelectedHands();

            // With nothing selected, the warning is shown and the current chart and counters stay
            // as they are.
            if (madehandvalues.Count == 0) {
                MessageBox.Show("Please select one or more showdown hands to graph.", "Hold'em Vision", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The chart stays hidden only briefly, because PrepareShowdownWinProbabilityChart
            // makes it visible again before any query is queued.
            HideAllCharts();
            connectionString = Common.Instance().ConnectionString;

            PopulateShowdownWinProbabilityChart(madehandvalues);
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e) {
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            // Cancels the data layer's active queries under the "ShowdownWinProbability" name and
            // restores the Query button at once, without waiting for any worker.
            BelteLinDataAccess.Instance().CancelActiveQueries("ShowdownWinProbability");
            // Emptying the list makes any result still on its way fail the reference lookup in
            // ExecuteShowdownWinProbabilityQuery, so it is dropped without touching the chart or
            // the count.
            pendingQueries.Clear();
            queriesToRun = 0;
            UpdateQueryButton();
        }

        private void UpdateQueryButton() {
            // Zero or below means no work is left, so the Query button returns and the progress
            // controls hide. With three queries queued the text reads "Executing 3 queries...";
            // after two results it reads "Executing 1 query...".
            if (queriesToRun <= 0) {
                QueryButton.Content = "Query";
                QueryButton.IsEnabled = true;
                QueryButton.Visibility = Visibility.Visible;
                ProgressText.Visibility = Visibility.Hidden;
                QueryProgressBar.Visibility = Visibility.Hidden;
                CancelButton.Visibility = Visibility.Hidden;
            } else {
                if (queriesToRun > 1) {
                    ProgressText.Text = string.Format("Executing {0} queries...", queriesToRun);
                } else {
                    ProgressText.Text = "Executing 1 query...";
                }
                ProgressText.Visibility = Visibility.Visible;
                QueryProgressBar.Visibility = Visibility.Visible;
                CancelButton.Visibility = Visibility.Visible;
                QueryButton.Visibility = Visibility.Hidden;
            }
        }

        private void HideAllCharts() {
            LineChart.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Builds a dark-gray menu with three items. Any handler passed as null leaves its item
        /// without a Click action. FillShowdownWinProbabilityChart shares one menu among all points
        /// of a series.
        /// </summary>
        private ContextMenu CreateStandardContextMenu(RoutedEventHandler ExportHandsHandler, RoutedEventHandler ViewHandsHandler, RoutedEventHandler ReplayHandsHandler) {
            ContextMenu ContextMenu = new ContextMenu();
            ContextMenu.Background = Brushes.DarkGray;

            // Export Hands
            MenuItem ExportItem = new MenuItem();
            ExportItem.Header = "Export Hands...";
            ExportItem.Foreground = Brushes.White;
            // Each item gets its own Image, because a WPF element can have only one parent.
            Image saveIcon = new Image();
            saveIcon.Source = new System.Windows.Media.Imaging.BitmapImage(Common.SaveIconUri);
            ExportItem.Icon = saveIcon;
            if (ExportHandsHandler != null) {
                ExportItem.Click += ExportHandsHandler;
            }

            ContextMenu.Items.Add(ExportItem);
            // View Hands
            MenuItem ViewItem = new MenuItem();
            ViewItem.Header = "View Hands...";
            ViewItem.Foreground = Brushes.White;
            if (ViewHandsHandler != null) {
                ViewItem.Click += ViewHandsHandler;
            }
            ContextMenu.Items.Add(ViewItem);

            // Replay Hands
            MenuItem ReplayItem = new MenuItem();
            ReplayItem.Header = "Replay Hands...";
            ReplayItem.Foreground = Brushes.White;
            saveIcon = new Image();
            saveIcon.Source = new System.Windows.Media.Imaging.BitmapImage(Common.ReplayIconUri);
            ReplayItem.Icon = saveIcon;
            if (ReplayHandsHandler != null) {
                ReplayItem.Click += ReplayHandsHandler;
            }
            ContextMenu.Items.Add(ReplayItem);

            return ContextMenu;
        }

        /// <summary>
        /// Records the clicked point before opening its menu, so the menu handlers read the Tag of
        /// the right point.
        /// </summary>
        void dp_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            selectedDataPoint = (DataPoint)sender;
            if (selectedDataPoint.ContextMenu != null) {
                selectedDataPoint.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Holdem shows the cash-game panel; any other selection is treated as a tournament and
        /// shows the tournament panel instead.
        /// </summary>
        private void GameTypeSelection_GameTypeChanged(object sender, RoutedEventArgs e) {
            if (GameTypeSelection.SelectedGameType == GameType.Holdem) {
                GameSelection.Visibility = Visibility.Visible;
                TourneySelection.Visibility = Visibility.Hidden;
                gameType = GameType.Holdem;
            } else {
                GameSelection.Visibility = Visibility.Hidden;
                TourneySelection.Visibility = Visibility.Visible;
                gameType = GameType.HoldemTournament;
            }
        }

        /// <summary>
        /// Prepare clears the chart and resets both tracking lists first. Then each hand value gets
        /// its own SQL template with the filter inserted at {%Filter%}, converted to the tournament
        /// form when that game type is chosen.
        /// </summary>
        private void PopulateShowdownWinProbabilityChart(List<int> madehandvalues) {
            PrepareShowdownWinProbabilityChart();
            foreach (int madehandvalue in madehandvalues) {

                string sql = BelteLinDataAccess.BuildShowdownWinProbabilityQuery(madehandvalue);

                // BuildFilter runs once per hand value against the same controls, so every query
                // gets the same filter text and savedFilter ends up holding it.
                sql = sql.Replace("{%Filter%}", BuildFilter());

                if (gameType == GameType.HoldemTournament) {
                    sql = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sql);
                }

                var queryArgs = new Tuple<int, string>(madehandvalue, sql);
                // The tuple is recorded before it is queued, so the worker's callback finds it
                // unless the run is cancelled or replaced in the meantime.
                pendingQueries.Add(queryArgs);
                ThreadPool.QueueUserWorkItem(ExecuteShowdownWinProbabilityQuery, queryArgs);

                // The button display is updated per queued query; after the loop, queriesToRun
                // equals the number of selected hand values.
                queriesToRun++;
                UpdateQueryButton();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Only the database call happens here; all list, counter and
        /// chart work is posted to the UI thread.
        /// </summary>
        private void ExecuteShowdownWinProbabilityQuery(object args) {

            int madehandvalue = ((Tuple<int, string>)args).First;
            string sql = ((Tuple<int, string>)args).Second;

            // The "ShowdownWinProbability" name passed here is the same one CancelButton_Click
            // cancels by.
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sql, "ShowdownWinProbability");
            // A null result still decrements queriesToRun below, but adds no series.

            Monitor.Enter(LineChart);
            // The lock on LineChart is held only while the callback is queued. The callback itself
            // runs later on the UI thread, in the order the callbacks were posted.
            try {
                this.Dispatcher.BeginInvoke((Action)(() => {
                    // Results of a cancelled or earlier run are ignored.
                    int index = pendingQueries.FindIndex(q => ReferenceEquals(q, args));
                    if (index < 0) {
                        return;
                    }
                    pendingQueries.RemoveAt(index);

                    // The count drops only for live queries, so a stale result never changes the
                    // count of a newer run.
                    queriesToRun--;
                    UpdateQueryButton();

                    if (ds != null) {
                        FillShowdownWinProbabilityChart(madehandvalue, ds);
                    }
                    // Series are added once, when the last live query finishes. Their order is the
                    // order in which results arrived, not the order of selection.
                    if (queriesToRun == 0) {
                        foreach (DataSeries ds2 in chartSeries) {
                            LineChart.Series.Add(ds2);
                        }
                    }
                }));
            } finally {
                Monitor.Exit(LineChart);
            }

        }

        /// <summary>
        /// Must run before any query is queued. Replacing pendingQueries with a new list makes
        /// results of an earlier run miss the reference lookup, so they are dropped.
        /// </summary>
        private void PrepareShowdownWinProbabilityChart() {

            LineChart.Visibility = Visibility.Visible;
            LineChart.Series.Clear();
            chartSeries = new List<DataSeries>();
            pendingQueries = new List<object>();
        }

        /// <summary>
        /// Builds one line series from the first table. It reads the potbucket, equity, wins and
        /// losses columns and assumes rows come in rising potbucket order.
        /// </summary>
        private void FillShowdownWinProbabilityChart(int madehandvalue, DataSet ds) {
            DataSeries dataSeries1 = new DataSeries();
            dataSeries1.RenderAs = RenderAs.Line;
            // Only the legend text from MadeHandValueString is used; its brush is not applied
            // here.
            dataSeries1.LegendText = MadeHandValueString(madehandvalue).First;

            // One menu is shared by every point in this series; selectedDataPoint tells the
            // handlers which point was clicked.
            var contextMenu = CreateStandardContextMenu(ExportHands_Handler, ViewHands_Handler, ReplayHands_Handler);

            int rowNumber = 0;

            int xPos = 0;
            foreach (DataRow dr in ds.Tables[0].Rows) {

                double potbucket = dr.Field<double>("potbucket");
                // Equity becomes the Y value. Wins and losses serve only the sample-size threshold
                // and the tooltip count.
                double wentstowdown = (double)dr.Field<decimal>("equity");

                double wins = (double)dr.Field<decimal>("wins");
                double losses = (double)dr.Field<decimal>("losses");

                // Buckets with five or fewer hands (wins plus losses) are skipped. A later
                // qualifying bucket fills the gap they leave with empty points.
                if (wins + losses > 5) {
                    // Fill in any gaps
                    xPos++;
                    // Before the increment, xPos holds the last plotted bucket. Empty points then
                    // fill each whole step below potbucket. Example: last plotted bucket 3, next
                    // qualifying bucket 6: xPos becomes 4, empty points go at 4 and 5, and the
                    // real point goes at 6 labelled 60.
                    for (; xPos < potbucket; xPos++) {
                        DataPoint dp = new DataPoint();
                        dp.XValue = xPos;
                        // Labels are ten times the bucket index, so bucket 2 is labelled 20.
                        dp.AxisXLabel = (xPos * 10).ToString();
                        dataSeries1.DataPoints.Add(dp);
                    }

                    DataPoint dp2 = new DataPoint();
                    dp2.XValue = potbucket;
                    dp2.AxisXLabel = (potbucket * 10).ToString();
                    dp2.ToolTipText = string.Format("{0:0} hands", wins + losses);
                    dp2.YValue = wentstowdown;

                    // The Tag lets the context-menu handlers rebuild the hand-history query for
                    // exactly this hand value and bucket.
                    dp2.Tag = new Tuple<int, double>(madehandvalue, potbucket);
                    dp2.ContextMenu = contextMenu;
                    dp2.MouseRightButtonUp += new MouseButtonEventHandler(dp_MouseRightButtonUp);

                    dataSeries1.DataPoints.Add(dp2);

                }

                // Every row read is counted, plotted or not, so reading stops after the 19th row.
                if (++rowNumber > 18) {
                    break;
                }
            }
            chartSeries.Add(dataSeries1);
        }

        /// <summary>
        /// The file name is asked for on the UI thread, and a null answer ends the handler. The
        /// query and the file write run on a worker.
        /// </summary>
        void ExportHands_Handler(object sender, RoutedEventArgs e) {
            string filename;
            if ((filename = Common.GetExportFilename()) != null) {
                int madehandvalue = ((Tuple<int, double>)selectedDataPoint.Tag).First;
                double potbucket = ((Tuple<int, double>)selectedDataPoint.Tag).Second;

                string sql = BelteLinDataAccess.BuildShowdownWinProbabilityHandHistoryQuery(madehandvalue, potbucket);

                // savedFilter is used instead of calling BuildFilter again, so the hands match the
                // filter of the plotted run.
                sql = sql.Replace("{%Filter%}", savedFilter);

                if (gameType == GameType.HoldemTournament) {
                    sql = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sql);
                }

                Tuple<string, string> args = new Tuple<string, string>(filename, sql);

                ThreadPool.QueueUserWorkItem(ExportHands, args);
            }
        }

        /// <summary>
        /// The viewer window opens at once, empty. ViewHands fills its text box from the worker
        /// once the query returns.
        /// </summary>
        void ViewHands_Handler(object sender, RoutedEventArgs e) {

            int madehandvalue = ((Tuple<int, double>)selectedDataPoint.Tag).First;
            double potbucket = ((Tuple<int, double>)selectedDataPoint.Tag).Second;

            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();

            string sql = BelteLinDataAccess.BuildShowdownWinProbabilityHandHistoryQuery(madehandvalue, potbucket);

            sql = sql.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament) {
                sql = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sql);
            }

            var args = new Tuple<HandHistoryViewer, string>(viewer, sql);

            ThreadPool.QueueUserWorkItem(ViewHands, args);
        }


        /// <summary>
        /// Builds the same hand-history query as the export and view handlers and hands only the
        /// SQL to ReplayHands on a worker.
        /// </summary>
        void ReplayHands_Handler(object sender, RoutedEventArgs e) {
            int madehandvalue = ((Tuple<int, double>)selectedDataPoint.Tag).First;
            double potbucket = ((Tuple<int, double>)selectedDataPoint.Tag).Second;

            string sql = BelteLinDataAccess.BuildShowdownWinProbabilityHandHistoryQuery(madehandvalue, potbucket);

            sql = sql.Replace("{%Filter%}", savedFilter);

            if (gameType == GameType.HoldemTournament) {
                sql = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sql);
            }

            ThreadPool.QueueUserWorkItem(ReplayHands, sql);
        }

        /// <summary>
        /// Runs on a worker thread. The exported count is the number of rows returned, and
        /// StreamWriter replaces any existing file of that name.
        /// </summary>
        void ExportHands(Object args) {
            string filename = ((Tuple<string, string>)args).First;
            string sqlCommand = ((Tuple<string, string>)args).Second;

            Tuple<string, int> hands = GetHandsAsText(sqlCommand);

            StreamWriter w = new StreamWriter(filename);
            w.WriteLine(hands.First);
            w.Close();

            // The message box goes through the dispatcher because this method does not run on the
            // UI thread.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                MessageBox.Show(string.Format("Exported {0} hands.", hands.Second));
            }));
        }

        void ViewHands(Object args) {
            HandHistoryViewer viewer = ((Tuple<HandHistoryViewer, string>)args).First;
            string sqlCommand = ((Tuple<HandHistoryViewer, string>)args).Second;

            Tuple<string, int> hands = GetHandsAsText(sqlCommand);

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                viewer.HandHistoryTextBox.Text = hands.First;
            }));
        }

        /// <summary>
        /// The notification window is created by a dispatcher callback queued before the query
        /// runs. The later Hide callback is queued after it on the same dispatcher, so
        /// notificationWin is set by the time Hide runs.
        /// </summary>
        void ReplayHands(Object args) {

            string sqlCommand = (string)args;

            RetrievingHands notificationWin = null;

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin = new RetrievingHands();
                notificationWin.Show();
            }));
            DataSet hhds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

            var showdowncards = new List<string>();
            foreach (System.Data.DataRow hhdr in hhds.Tables[0].Rows) {
                {
                    var sd_handid = hhdr[0].ToString();
                    showdowncards.Add(sd_handid);
                }
            }
            var showdowncards_std = new List<string>();
            // Each first-column value is parsed as an IxreTro.Hand and passed on in its
            // standardized string form. The replayer receives these strings as one array.
            foreach (var hand in showdowncards) {
                IxreTro.Hand h = new IxreTro.Hand(hand, string.Empty);
                showdowncards_std.Add(h.StandardizedHandString);
            }

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin.Hide();
                var f = new frmReplayer();
                f.InitializeWithHands(showdowncards_std.ToArray(), string.Empty);
            }));
        }

        /// <summary>
        /// Appends the first column of each row in row order, adding no separator, and returns the
        /// text together with the row count.
        /// </summary>
        Tuple<string, int> GetHandsAsText(string sqlCommand) {
            DataSet hhds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

            var info = new StringBuilder();
            int handcount = 0;
            foreach (System.Data.DataRow hhdr in hhds.Tables[0].Rows) {
                {
                    var sd_handid = hhdr[0].ToString();
                    info.Append(sd_handid);
                    handcount++;
                }
            }

            return new Tuple<string, int>(info.ToString(), handcount);
        }

        /// <summary>
        /// Returns every active condition, each prefixed with " and ", to follow an existing WHERE
        /// clause in the template. Example: Holdem with one site chosen and no other controls set
        /// gives " and  gametypes.pokergame = 1  and  pokerhands.site_id = 3 ", plus any date,
        /// showdown and board terms. The result is also stored in savedFilter.
        /// </summary>
        private string BuildFilter() {
            string filter = "";
            List<string> filterExpressions = new List<string>();
            // en-US keeps a dot as the decimal separator in the SQL, so 22.5 is written as 22.5
            // whatever the local culture is.
            IFormatProvider formatProvider = new System.Globalization.CultureInfo("en-US");

            if (gameType == GameType.Holdem) {

                // Index 0 of each combo box means no restriction; other items carry the database
                // id in their Tag.
                if (GameSelection.GameStakes.SelectedIndex > 0) {
                    ComboBoxItem selectedGame = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    filterExpressions.Add(" PH.gametype_id = " + selectedGame.Tag.ToString() + " ");
                }

                filterExpressions.Add(" gametypes.pokergame = 1 ");

                if (GameSelection.PokerSites.SelectedIndex > 0) {
                    ComboBoxItem selectedSite = (ComboBoxItem)GameSelection.PokerSites.SelectedItem;
                    filterExpressions.Add(" pokerhands.site_id = " + selectedSite.Tag.ToString() + " ");
                }

                // The player-count expression is appended exactly as GameSelection provides it.
                if (GameSelection.PlayerCountFilter.Length > 0) {
                    filterExpressions.Add(GameSelection.PlayerCountFilter);
                }

                // .Value throws if either date picker has no selection; EndDate is set to today in
                // UserControl_Loaded.
                DateTime startDate = GameSelection.StartDate.SelectedDate.Value;
                DateTime endDate = GameSelection.EndDate.SelectedDate.Value;

                NpgsqlDate start = new NpgsqlDate(startDate);
                NpgsqlDate end = new NpgsqlDate(endDate);
                // The date range is added unless it is the default pair of 1 January 1990 to
                // today. The end bound uses 24:00:00 so the whole end day is included.
                if (end != NpgsqlDate.Today || start != new NpgsqlDate(DateTime.Parse("1/1/1990"))) {
                    filterExpressions.Add(" pokerhands.handtimestamp >= '" + start.ToString() + " 00:00:00' ");
                    filterExpressions.Add(" pokerhands.handtimestamp <= '" + end.ToString() + " 24:00:00' ");
                }

            } else {
                // The tournament panel supplies its own list, so the cash-game stake, site,
                // player-count and date terms are not added in this branch.
                filterExpressions = TourneySelection.GetFilterExpressions();
                filterExpressions.Add(" gametypes.pokergame = 1 ");
                filterExpressions.Add(" gametypes.istourney = true ");

                if (PlayerPosition.PositionInHand.SelectedIndex > 0) {
                    if (PlayerPosition.PositionInHand.SelectedIndex == 1) {
                        filterExpressions.Add("lasttoactonstreet = true");
                    } else if (PlayerPosition.PositionInHand.SelectedIndex == 2) {
                        filterExpressions.Add("lasttoactonstreet = false");
                    }
                }
            }

            // A showdown player-count term is added only when that control returns text.
            if (PlayersSawShowdown.GetFilterExpression() != String.Empty) {
                filterExpressions.Add(PlayersSawShowdown.GetFilterExpression());
            }

            // SelectedIndex 1 adds "last to act on the street is true" and 2 adds "false"; 0 adds
            // nothing.
            if (PlayerPosition.PositionInHand.SelectedIndex > 0) {
                if (PlayerPosition.PositionInHand.SelectedIndex == 1) {
                    filterExpressions.Add("lasttoactonstreet = true");
                } else if (PlayerPosition.PositionInHand.SelectedIndex == 2) {
                    filterExpressions.Add("lasttoactonstreet = false");
                }
            }

            // The player subquery is added only when at least one VPIP, PFR or AF bound has moved
            // off its full 0 to 100 range.
            if (PlayerSelection.MinVPIP > 0 || PlayerSelection.MaxVPIP < 100 ||
                PlayerSelection.MinPFR > 0 || PlayerSelection.MaxPFR < 100 ||
                PlayerSelection.MinAF > 0 || PlayerSelection.MaxAF < 100) {

                // The {%Where%} and {%MinHands%} placeholders are filled below. The stat bounds
                // are appended as extra HAVING terms before the closing parenthesis is added.
                string playerSelection = @"PHV.player_id in (
                    select cp.player_id
                    from compiledresults_month cp
                    join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id
                    {%Where%}
                    group by cp.player_id having sum(totalhands) > {%MinHands%} ";

                playerSelection = playerSelection.Replace("{%MinHands%}", PlayerSelection.MinHands.ToString());

                if (PlayerSelection.MinVPIP > 0) {
                    playerSelection += String.Format(formatProvider, " and 100.0*SUM(vpiphands)/SUM(totalhands) > {0:0.0} ", PlayerSelection.MinVPIP);
                }
                if (PlayerSelection.MaxVPIP < 100) {
                    playerSelection += String.Format(formatProvider, " and 100.0*SUM(vpiphands)/SUM(totalhands) < {0:0.0} ", PlayerSelection.MaxVPIP);
                }

                if (PlayerSelection.MinPFR > 0) {
                    playerSelection += String.Format(formatProvider, " and 100.0*SUM(pfrhands)/SUM(totalhands) > {0:0.0} ", PlayerSelection.MinPFR);
                }
                if (PlayerSelection.MaxPFR < 100) {
                    playerSelection += String.Format(formatProvider, " and 100.0*SUM(pfrhands)/SUM(totalhands) < {0:0.0} ", PlayerSelection.MaxPFR);
                }

                if (PlayerSelection.MinAF > 0) {
                    // Adding 0.01 to the call total avoids division by zero for players with no
                    // calls. Example: 30 bets and 10 calls gives about 2.998.
                    playerSelection += String.Format(formatProvider, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) >= {0:0.0} ", PlayerSelection.MinAF);
                }
                if (PlayerSelection.MaxAF < 100) {
                    playerSelection += String.Format(formatProvider, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) <= {0:0.0} ", PlayerSelection.MaxAF);
                }

                playerSelection += ") ";

                // The subquery reuses the stake and player-count choices from the cash-game panel,
                // with pokerhands renamed to the cp alias so the columns resolve inside it.
                string playerWhere = "";
                if (GameSelection.GameStakes.SelectedIndex > 0) {
                    ComboBoxItem selectedGame = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    playerWhere = " cp.gametype_id = " + selectedGame.Tag.ToString() + " ";
                }
                if (GameSelection.PlayerCountFilter.Length > 0) {
                    playerWhere += (playerWhere.Length > 0 ? " and " : "") + GameSelection.PlayerCountFilter.Replace("pokerhands", "cp");
                }

                if (playerWhere.Length > 0) {
                    playerSelection = playerSelection.Replace("{%Where%}", "where " + playerWhere + " ");
                } else {
                    playerSelection = playerSelection.Replace("{%Where%}", string.Empty);
                }
                filterExpressions.Add(playerSelection);
            }

            // Board texture terms are taken for the river, the street set in UserControl_Loaded.
            if (BoardTexture.SimpleBoardTextureFilter(Street.River) != string.Empty) {
                filterExpressions.Add(BoardTexture.SimpleBoardTextureFilter(Street.River));
            }

            if (filterExpressions.Count == 0) {
                return "";
            }

            foreach (string expression in filterExpressions) {
                filter += " and " + expression;
            }

            savedFilter = filter;

            return filter;

        }

        /// <summary>
        /// Reloads the stake list and both site lists from the database. It runs on first load and
        /// whenever the shared settings change.
        /// </summary>
        protected void SettingsChanged() {
            BelteLinDataAccess.Instance().LoadGameTypes(GameSelection.GameStakes);
            BelteLinDataAccess.Instance().LoadSiteTypes(GameSelection.PokerSites);
            BelteLinDataAccess.Instance().LoadSiteTypes(TourneySelection.PokerSites);
        }

        /// <summary>
        /// If setup throws, isLoaded stays false, so the next Loaded event tries again after the
        /// error message.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            try {
                if (!isLoaded) {
                    GameSelection.EndDate.SelectedDate = DateTime.Today;
                    SettingsChanged();
                    BoardTexture.SetStreet(Street.River);
                    isLoaded = true;
                }
            } catch (Exception) {
                MessageBox.Show("Error connecting to BelteLin database. \nCheck settings under Tools -> Options.");
            }
        }

        /// <summary>
        /// Maps a made-hand code to a legend label and a brush. Each brush comes from one of four
        /// base colours, lightened or darkened in HSL. Codes not listed give "Unknown" with a gray
        /// brush.
        /// </summary>
        Tuple<string, System.Windows.Media.Brush> MadeHandValueString(int madehandvalue) {

            // CC7B25  tan
            // C93E39  red
            // 35AACA  light blue
            // 3368A8  darkblue

            var lightBlue = Common.ColorFromHex("#FF35AACA");
            var darkBlue = Common.ColorFromHex("#FF3368A8");
            var tan = Common.ColorFromHex("#FFCC7B25");
            var red = Common.ColorFromHex("#FFC93E39");

            // Codes come in blocks, such as 20 to 29 for one-pair hands and 60 to 69 for sets and
            // trips. Within each case, the fraction shifts the base colour's lightness, so
            // neighbouring codes get related shades.
            switch (madehandvalue) {
                case 0:
                    return new Tuple<string, Brush>("No overcards", new SolidColorBrush(HslColor.FromColor(lightBlue).Lighten(0.20).ToColor()));
                case 10:
                    return new Tuple<string, Brush>("Two overcards", new SolidColorBrush(lightBlue));
                case 11:
                    return new Tuple<string, Brush>("One overcard", new SolidColorBrush(HslColor.FromColor(lightBlue).Lighten(0.10).ToColor()));
                case 20:
                    return new Tuple<string, Brush>("Over pair", new SolidColorBrush(HslColor.FromColor(tan).Darken(0.10).ToColor()));
                case 21:
                    return new Tuple<string, Brush>("Second pocket pair", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.1).ToColor()));
                case 22:
                    return new Tuple<string, Brush>("Low pocket pair", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.2).ToColor()));
                case 23:
                    return new Tuple<string, Brush>("TPTK", new SolidColorBrush(tan));
                case 24:
                    return new Tuple<string, Brush>("TPGK", new SolidColorBrush(HslColor.FromColor(tan).Lighten(0.1).ToColor()));
                case 25:
                    return new Tuple<string, Brush>("TPWK", new SolidColorBrush(HslColor.FromColor(darkBlue).Darken(0.10).ToColor()));
                case 26:
                    return new Tuple<string, Brush>("Second pair, Ace kicker", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.1).ToColor()));
                case 27:
                    return new Tuple<string, Brush>("Second pair, non-Ace kicker", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.15).ToColor()));
                case 28:
                    return new Tuple<string, Brush>("Bottom pair, Ace kicker", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.2).ToColor()));
                case 29:
                    return new Tuple<string, Brush>("Bottom Pair, non-Ace kicker", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.25).ToColor()));
                case 30:
                    return new Tuple<string, Brush>("Paired Board, two overcards", new SolidColorBrush(lightBlue));
                case 31:
                    return new Tuple<string, Brush>("Paired board, one overcard", new SolidColorBrush(HslColor.FromColor(lightBlue).Lighten(0.10).ToColor()));
                case 32:
                    return new Tuple<string, Brush>("Paired board, no overcards", new SolidColorBrush(HslColor.FromColor(lightBlue).Lighten(0.15).ToColor()));
                case 40:
                    return new Tuple<string, Brush>("Top two pair", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.2).ToColor()));
                case 41:
                    return new Tuple<string, Brush>("Top pair plus pair", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.2).ToColor()));
                case 42:
                    return new Tuple<string, Brush>("Non top two pair", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.25).ToColor()));
                case 43:
                    return new Tuple<string, Brush>("Top pair + paired board", new SolidColorBrush(HslColor.FromColor(tan).Lighten(0.1).ToColor()));
                case 44:
                    return new Tuple<string, Brush>("Second pair + paired board", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.15).ToColor()));
                case 45:
                    return new Tuple<string, Brush>("Low pair + paired board", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.2).ToColor()));
                case 46:
                    return new Tuple<string, Brush>("Pocket overpair + lower paired board", new SolidColorBrush(HslColor.FromColor(tan).Darken(0.2).ToColor()));
                case 47:
                    return new Tuple<string, Brush>("Pocket pair + higher paired board", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.15).ToColor()));
                case 48:
                    return new Tuple<string, Brush>("Pocket pair + lower paired board", new SolidColorBrush(HslColor.FromColor(darkBlue).Lighten(0.2).ToColor()));
                case 49:
                    return new Tuple<string, Brush>("Two pairs on board", new SolidColorBrush(HslColor.FromColor(lightBlue).Darken(0.2).ToColor()));
                case 60:
                    return new Tuple<string, Brush>("High set", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.1).ToColor()));
                case 61:
                    return new Tuple<string, Brush>("Second set", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.1).ToColor()));
                case 62:
                    return new Tuple<string, Brush>("Low set", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.15).ToColor()));
                case 63:
                    return new Tuple<string, Brush>("High trips, high kicker", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.1).ToColor()));
                case 64:
                    return new Tuple<string, Brush>("High trips, low kicker", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.15).ToColor()));
                case 65:
                    return new Tuple<string, Brush>("Second trips, high kicker", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.15).ToColor()));
                case 66:
                    return new Tuple<string, Brush>("Second trips, low kicker", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.15).ToColor()));
                case 67:
                    return new Tuple<string, Brush>("Low trips, high kicker", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.15).ToColor()));
                case 68:
                    return new Tuple<string, Brush>("Low trips, low kicker", new SolidColorBrush(HslColor.FromColor(red).Lighten(0.15).ToColor()));
                case 69:
                    return new Tuple<string, Brush>("Trips on board", new SolidColorBrush(HslColor.FromColor(lightBlue).Darken(0.3).ToColor()));
                case 80:
                    return new Tuple<string, Brush>("Two card nut straight", new SolidColorBrush(red));
                case 81:
                    return new Tuple<string, Brush>("One card nut straight", new SolidColorBrush(red));
                case 82:
                    return new Tuple<string, Brush>("Two card straight", new SolidColorBrush(HslColor.FromColor(red).Darken(0.05).ToColor()));
                case 83:
                    return new Tuple<string, Brush>("One card straight", new SolidColorBrush(HslColor.FromColor(red).Darken(0.05).ToColor()));
                case 84:
                    return new Tuple<string, Brush>("Straight on board", new SolidColorBrush(HslColor.FromColor(red).Darken(0.05).ToColor()));
                case 100:
                    return new Tuple<string, Brush>("Three flush board, nut flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.10).ToColor()));
                case 101:
                    return new Tuple<string, Brush>("Three flush board, high flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.10).ToColor()));
                case 102:
                    return new Tuple<string, Brush>("Three flush board, low flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.05).ToColor()));
                case 103:
                    return new Tuple<string, Brush>("Four flush board, nut flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.10).ToColor()));
                case 104:
                    return new Tuple<string, Brush>("Four flush board, high flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.10).ToColor()));
                case 105:
                    return new Tuple<string, Brush>("Four flush board, low flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.05).ToColor()));
                case 106:
                    return new Tuple<string, Brush>("Flush board, nut flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.10).ToColor()));
                case 107:
                    return new Tuple<string, Brush>("Flush board, high flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.10).ToColor()));
                case 108:
                    return new Tuple<string, Brush>("Flush board, low flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.05).ToColor()));
                case 120:
                    return new Tuple<string, Brush>("Full house with PP, no trips on board", new SolidColorBrush(HslColor.FromColor(red).Darken(0.15).ToColor()));
                case 121:
                    return new Tuple<string, Brush>("Full house with PP, trips on board", new SolidColorBrush(HslColor.FromColor(red).Darken(0.15).ToColor()));
                case 122:
                    return new Tuple<string, Brush>("Two card Full house without PP", new SolidColorBrush(HslColor.FromColor(red).Darken(0.15).ToColor()));
                case 123:
                    return new Tuple<string, Brush>("One card Full house, trips on board", new SolidColorBrush(HslColor.FromColor(red).Darken(0.15).ToColor()));
                case 124:
                    return new Tuple<string, Brush>("One card Full house, top pair", new SolidColorBrush(HslColor.FromColor(red).Darken(0.15).ToColor()));
                case 125:
                    return new Tuple<string, Brush>("One card Full house, bottom pair", new SolidColorBrush(HslColor.FromColor(red).Darken(0.15).ToColor()));
                case 126:
                    return new Tuple<string, Brush>("Full house on board", new SolidColorBrush(HslColor.FromColor(red).Darken(0.15).ToColor()));
                case 140:
                    return new Tuple<string, Brush>("Four of a kind with PP", new SolidColorBrush(HslColor.FromColor(red).Darken(0.2).ToColor()));
                case 141:
                    return new Tuple<string, Brush>("Four of a kind without PP", new SolidColorBrush(HslColor.FromColor(red).Darken(0.2).ToColor()));
                case 142:
                    return new Tuple<string, Brush>("Four of a kind on board", new SolidColorBrush(HslColor.FromColor(red).Darken(0.2).ToColor()));
                case 160:
                    return new Tuple<string, Brush>("Two card straight flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.25).ToColor()));
                case 161:
                    return new Tuple<string, Brush>("One card straight flush", new SolidColorBrush(HslColor.FromColor(red).Darken(0.25).ToColor()));
                case 162:
                    return new Tuple<string, Brush>("Straight flush on board", new SolidColorBrush(HslColor.FromColor(red).Darken(0.25).ToColor()));
                default:
                    return new Tuple<string, Brush>("Unknown", Brushes.Gray);
            }

        }
    }
}
