/*
 * Builds a SQL filter from the cash-game or tournament selections, player lists, stat bounds and
 * preflop action, runs the preflop range query on a thread-pool thread, and tallies the returned
 * hole cards into a per-position 13×13 grid for the chart. The DataSet comes back to the UI thread
 * through the static DataSetFilled event, raised with Dispatcher.BeginInvoke. The handler fills
 * the grid, attaches the export, view and replay menu, and decrements queriesToRun to restore the
 * Query button. Clicking a cell stores its StartingHand. The menu actions then rerun a detail
 * query for that hand off the UI thread, using the filter saved by the last BuildFilter call, and
 * send the results back through a dispatcher.
 */
using NpgsqlTypes;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using DorviNia.Windows;

namespace DorviNia
{
    public partial class PreflopRanges : UserControl
    {
        /// <summary>
        /// Carries a finished query result and the chart to reveal from the worker thread to
        /// DataSetFilled_Handler.
        /// </summary>
        public class DataSetFilledEventArgs : EventArgs
        {
            private DataSet ds;
            /// <summary>
            /// May be null, in which case the handler still fills PreflopRange but makes no chart
            /// visible.
            /// </summary>
            public HandRangeChart chartContainer;

            public DataSetFilledEventArgs(DataSet filledDataSet, HandRangeChart chartContainer)
            {
                ds = filledDataSet;
                this.chartContainer = chartContainer;
            }

            public DataSet FilledDataSet
            {
                get { return ds; }
            }
        }

        /// <summary>
        /// Takes the args as its single parameter so Dispatcher.BeginInvoke can pass them straight
        /// through.
        /// </summary>
        public delegate void DataSetFilledEventHandler(DataSetFilledEventArgs e);
        
        private bool isLoaded = false;
        /// <summary>
        /// Static, so it is shared by every PreflopRanges instance; each constructor adds its own
        /// handler, so one raise runs the handler of every instance that has been created.
        /// </summary>
        public static event DataSetFilledEventHandler DataSetFilled;
        /// <summary>
        /// Pending query count: set to 1 by Query, decremented by each handled result and zeroed by
        /// Cancel; UpdateQueryButton reads it to choose between the button and the progress
        /// display.
        /// </summary>
        private int queriesToRun;
        private string connectionString;
        /// <summary>
        /// Filter from the most recent BuildFilter call; detail queries reuse it so exported,
        /// viewed or replayed hands match the chart that was clicked rather than the current
        /// control values.
        /// </summary>
        private string savedFilter = string.Empty;
        /// <summary>
        /// Set by Card_MouseLeftButtonUp before the context menu opens; read by the menu handlers
        /// and by worker threads.
        /// </summary>
        private StartingHand selectedStartingHand;
        private GameType gameType;
        /// <summary>
        /// Readable form of the preflop action filter, captured by BuildFilter and used in the
        /// viewer window title.
        /// </summary>
        private string savedPreflopAction = String.Empty;
        private bool useColorBlindPalette;

        // yet another potential race condition:
        // 1) put up notification window when we fetch handtext so the user knows we're doing something
        // 2) this is cleared when create hand viewer or replayer
        private RetrievingHands notificationWindow = new RetrievingHands();
        
        /// <summary>
        /// Subscribes to the static DataSetFilled event, to game type changes and to the shared
        /// settings event.
        /// </summary>
        public PreflopRanges()
        {
            InitializeComponent();
            DataSetFilled += new DataSetFilledEventHandler(DataSetFilled_Handler);
            GameTypeSelection.GameTypeChanged += new RoutedEventHandler(GameTypeSelection_GameTypeChanged);
            Common.Instance().SettingsChanged += new SettingsChangedEventHandler(SettingsChanged);
        }

        /// <summary>
        /// Reloads the stakes list and the site lists for both the cash and the tournament
        /// selectors; runs on every settings change and on first load.
        /// </summary>
        protected void SettingsChanged()
        {
            BelteLinDataAccess.Instance().LoadGameTypes(GameSelection.GameStakes);
            BelteLinDataAccess.Instance().LoadSiteTypes(GameSelection.PokerSites);
            BelteLinDataAccess.Instance().LoadSiteTypes(TourneySelection.PokerSites);
        }

        /// <summary>
        /// Query click: records one pending query, switches to the progress display and hides the
        /// old chart before the new result arrives.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            queriesToRun = 1;
            UpdateQueryButton();
            HideAllCharts();

            // Captured before PopulatePreflopRanges, because DoAsyncQuery copies this field into
            // the query parameters.
            connectionString = Common.Instance().ConnectionString;
            PopulatePreflopRanges();
        }

        /// <summary>
        /// BuildFilter also refreshes savedFilter and savedPreflopAction, so this call fixes the
        /// filter that later detail queries reuse.
        /// </summary>
        private void PopulatePreflopRanges()
        {
            string sql = BelteLinDataAccess.BuildPreflopRangeQuery();
            // BuildFilter returns each condition prefixed with " and ", so the template's
            // placeholder has to follow existing conditions.
            sql = sql.Replace("{%Filter%}", BuildFilter());

            if (gameType == GameType.HoldemTournament)
            {
                // need to replace two references to compiledresults (it's joined in query twice)
                sql = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sql);
            }

            // Returns at once; the result comes back later through DataSetFilled.
            DoAsyncQuery(sql, PreflopRange);
        }

        /// <summary>
        /// Runs synchronously on the calling worker thread. The grid indexes are turned back into
        /// stored ranks with UnFixCardRank, and the first column of every row is concatenated in
        /// row order. Count ends equal to the number of rows returned.
        /// </summary>
        private ExportedHands GetPreflopHands(int holecard1, int holecard2, Boolean suited, int position)
        {
            ExportedHands exportedHands = new ExportedHands();

            // we have to store the filter for the exported hand history by holding
            string sql = BelteLinDataAccess.BuildPreflopRangeDetailQuery(UnFixCardRank(holecard1), UnFixCardRank(holecard2), suited, position);
            // Uses savedFilter rather than a new BuildFilter call, so control changes since the
            // last Query do not affect the detail rows.
            sql = sql.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                sql = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sql);
            }

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sql);

            exportedHands.Count = 0;
            // grab handtext for all rows and send to exporter
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string handText = dr[0].ToString();
                // Hand texts are appended with no separator added here.
                sb.Append(handText);
                exportedHands.Count++;
            }
            exportedHands.HandText = sb.ToString();

            return exportedHands;
        }

        /// <summary>
        /// Export menu action: asks for a file name and aborts when none comes back, then hands the
        /// work to a thread-pool thread.
        /// </summary>
        private void ExportPreflopHands_Handler(object sender, RoutedEventArgs e)
        {
            string filename = Common.GetExportFilename();
            if (filename == null)
            {
                return;
            }

            int position = 0;
            int card1 = 0;
            int card2 = 0;
            bool isSuited = false;
            // The menu opens only through Card_MouseLeftButtonUp, which stores the clicked hand
            // first.
            position = selectedStartingHand.Position;
            card1 = selectedStartingHand.Card1;
            card2 = selectedStartingHand.Card2;
            isSuited = selectedStartingHand.IsSuited;

            // ExportOrShowPreflopHands reads only Filename and Viewer from these arguments and
            // takes the hand from selectedStartingHand itself.
            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = position;
            args.Param2 = card1;
            args.Param3 = card2;
            // Suitedness is encoded as 1 for suited and 0 for offsuit.
            args.Param4 = isSuited == true ? 1 : 0;
            args.Filename = filename;
            ThreadPool.QueueUserWorkItem(ExportOrShowPreflopHands, args);
        }

        /// <summary>
        /// View menu action: the viewer opens empty on the UI thread and is filled later by the
        /// worker through the viewer's own dispatcher.
        /// </summary>
        private void ViewPreflopHands_Handler(object sender, RoutedEventArgs e)
        {
            // show hand history viewer
            HandHistoryViewer viewer = new HandHistoryViewer();
            viewer.Show();

            int position = 0;
            int card1 = 0;
            int card2 = 0;
            bool isSuited = false;
            position = selectedStartingHand.Position;
            card1 = selectedStartingHand.Card1;
            card2 = selectedStartingHand.Card2;
            isSuited = selectedStartingHand.IsSuited;

            ExportOrShowHandsArguments args = new ExportOrShowHandsArguments();
            args.Param1 = position;
            args.Param2 = card1;
            args.Param3 = card2;
            args.Param4 = isSuited == true ? 1 : 0;
            args.Viewer = viewer;
            ThreadPool.QueueUserWorkItem(ExportOrShowPreflopHands, args);
        }

        /// <summary>
        /// Replay menu action: parsing the hands is done on a thread-pool thread as well as the
        /// query.
        /// </summary>
        private void ReplayPreflopHands_Handler(object sender, RoutedEventArgs e)
        {
            ThreadPool.QueueUserWorkItem(ReplayPreflopHands);
        }

        /// <summary>
        /// Builds the same detail query as the export and view paths, turns each row's hand text
        /// into a standardized hand string, and then, on the UI thread, hides the notice and passes
        /// the whole array to a new replayer.
        /// </summary>
        private void ReplayPreflopHands(object args)
        {
            int position = 0;
            int card1 = 0;
            int card2 = 0;
            bool isSuited = false;
            position = selectedStartingHand.Position;
            card1 = selectedStartingHand.Card1;
            card2 = selectedStartingHand.Card2;
            isSuited = selectedStartingHand.IsSuited;

            string sql = BelteLinDataAccess.BuildPreflopRangeDetailQuery(UnFixCardRank(card1), UnFixCardRank(card2), isSuited, position);
            sql = sql.Replace("{%Filter%}", savedFilter);
            if (gameType == GameType.HoldemTournament)
            {
                sql = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sql);
            }

            // since we're not in UI thread, we have to invoke
            Dispatcher.BeginInvoke((Action)(() => notificationWindow.Show()));
            // The notice is queued to the UI thread, so it can appear while this query is already
            // running.
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sql);
            List<string> hands = new List<string>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                IxreTro.Hand parsedHand = new IxreTro.Hand(dr[0].ToString(), string.Empty);
                hands.Add(parsedHand.StandardizedHandString);
            }

            // The replayer is a UI window, so it is created inside the dispatcher callback rather
            // than on this worker thread.
            Dispatcher.BeginInvoke((Action)(() =>
                                                {
                                                    notificationWindow.Hide();
                                                    BelteLin.frmReplayer f = new BelteLin.frmReplayer();
                                                    f.InitializeWithHands(hands.ToArray(), string.Empty);
                                                }));
        }

        /// <summary>
        /// Shared worker for export and view. A non-null Viewer receives the hand text and a title
        /// built from savedPreflopAction, the hand and the position; a non-empty Filename receives
        /// the same text, followed by a message box with the hand count. Both can apply to one
        /// call.
        /// </summary>
        private void ExportOrShowPreflopHands(object args)
        {
            ExportOrShowHandsArguments exportOrShowArgs = (ExportOrShowHandsArguments)args;

            int position = 0;
            int card1 = 0;
            int card2 = 0;
            bool isSuited = false;
            position = selectedStartingHand.Position;
            card1 = selectedStartingHand.Card1;
            card2 = selectedStartingHand.Card2;
            isSuited = selectedStartingHand.IsSuited;
            ExportedHands hands = new ExportedHands();
            hands = GetPreflopHands(card1, card2, isSuited, position);

            if (exportOrShowArgs.Viewer != null)
            {
                // The viewer's text box belongs to the UI thread, so the update is marshalled
                // through the viewer's dispatcher.
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke((Action) (() =>
                {
                    exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    exportOrShowArgs.Viewer.Title = savedPreflopAction + " with " + 
                        StartingHand.StartingHandString(card1, card2, isSuited) + " from " +
                        StartingHand.PositionString(position);
                }));
            }
            
            if (exportOrShowArgs.Filename != string.Empty)
            {
                System.IO.StreamWriter file = new System.IO.StreamWriter(exportOrShowArgs.Filename);
                file.WriteLine(hands.HandText);
                file.Close();
                this.Dispatcher.BeginInvoke((Action)(() => MessageBox.Show(String.Format("Exported {0} hands.", hands.Count))));
            }
        }

        /// <summary>
        /// Selection 0 is cash hold'em; any other value switches to tournaments. The stored
        /// gameType later decides the filters and the tournament query conversion.
        /// </summary>
        private void GameTypeSelection_GameTypeChanged(object sender, RoutedEventArgs e)
        {
            if (GameTypeSelection.SelectedGameType == 0)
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
        /// Keeps the viewbox as wide as the scroll viewer and scales its height by the stack's
        /// aspect ratio; for example, width 600 with a 300×200 stack gives height 400.
        /// </summary>
        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (ResultsViewbox != null)
            {
                ResultsViewbox.Width = PreflopRangeResultsScrollViewer.ActualWidth;
                ResultsViewbox.Height = PreflopRangeResultsScrollViewer.ActualWidth * PreflopRangeStack.ActualHeight / PreflopRangeStack.ActualWidth;
            }
        }

        private void HideAllCharts()
        {
            PreflopRange.Visibility = Visibility.Collapsed;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // The tag matches the one ExecuteQueryAsync passes, so only this control's queries are
            // cancelled.
            BelteLinDataAccess.Instance().CancelActiveQueries("PreflopRanges");
            queriesToRun = 0;
            UpdateQueryButton();
        }

        private void UpdateQueryButton()
        {
            // Zero or a negative count shows the Query button; a positive count shows the progress
            // text, the bar and Cancel, with the query count in singular or plural.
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
                if (queriesToRun > 1)
                {
                    ProgressText.Text = String.Format("Executing {0} queries...", queriesToRun);
                }
                else
                {
                    ProgressText.Text = "Executing 1 query...";
                }

                ProgressText.Visibility = Visibility.Visible;
                QueryProgressBar.Visibility = Visibility.Visible;
                CancelButton.Visibility = Visibility.Visible;

                QueryButton.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Thread-pool worker: runs the tagged query and returns without raising the event when the
        /// result is null, so queriesToRun stays as it is until Cancel zeroes it.
        /// </summary>
        private void ExecuteQueryAsync(object queryParams)
        {
            PreflopRangeQueryParams parms = (PreflopRangeQueryParams)queryParams;
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(parms.sqlCommand, "PreflopRanges");

            if (ds == null)
            {
                return;
            }

            DataSetFilledEventArgs filled_event_args = new DataSetFilledEventArgs(ds, parms.targetChart);
            // Invokes the static event, and so every subscribed handler, on this control's UI
            // thread.
            this.Dispatcher.BeginInvoke(DataSetFilled, filled_event_args);
        }

        /// <summary>
        /// Runs on the UI thread. Each row counts as one dealt hand at its position and rank cell;
        /// the grid, a new context menu and the current palette choice are then passed to
        /// PreflopRange.
        /// </summary>
        private void DataSetFilled_Handler(DataSetFilledEventArgs e)
        {
            if (e.chartContainer != null)
            {
                e.chartContainer.Visibility = Visibility.Visible;
            }
            
            // Indexed by position (the query's position column must be 0 to 5), then row and
            // column, with index 0 meaning ace after the 12 - rank flip.
            int[,,] totalHands = new int[6,13,13];

            int totalHandsDealt = 0;
            foreach (DataRow dr in e.FilledDataSet.Tables[0].Rows)
            {
                // Row layout read here: column 0 is the position, columns 2 and 4 are the ranks,
                // and columns 3 and 5 are their suits.
                int position = Convert.ToInt32(dr[0].ToString());

                // need to show Aces as highest rank
                int holecard1 = FixCardRank(Convert.ToInt32(dr[2].ToString()));
                int holecard2 = FixCardRank(Convert.ToInt32(dr[4].ToString()));
                
                int suit = Convert.ToInt32(dr[3].ToString());
                int holecardsuit = Convert.ToInt32(dr[5].ToString());

                bool sameSuit = suit == holecardsuit;

                // when suited, left column is higher card, when unsuited, left column is the lower card
                int highColumn = Math.Max(holecard1, holecard2);
                int lowColumn = Math.Min(holecard1, holecard2);

                // Example: A-K gives ranks 12 and 11. Offsuit counts at [p, 1, 0] and suited at
                // [p, 0, 1]. Pairs always differ in suit and land on the diagonal, so suited hands
                // fill the upper-right triangle and offsuit hands the lower-left.
                if (!sameSuit)
                {
                    totalHands[position, 12 - lowColumn, 12 - highColumn]++;
                }
                else
                {
                    totalHands[position, 12 - highColumn, 12 - lowColumn]++;
                }

                totalHandsDealt++;
            }

            // The item indexes must match the order in CreateStandardContextMenu: export, view,
            // replay.
            var menu = CreateStandardContextMenu();
            ((MenuItem)menu.Items[0]).Click += new RoutedEventHandler(ExportPreflopHands_Handler);
            ((MenuItem)menu.Items[1]).Click += new RoutedEventHandler(ViewPreflopHands_Handler);
            ((MenuItem)menu.Items[2]).Click += new RoutedEventHandler(ReplayPreflopHands_Handler);
            // Set before ShowGrid, so a palette toggle takes effect on the next result.
            PreflopRange.UseColorBlindPalette = useColorBlindPalette;
            PreflopRange.ShowGrid(totalHands, menu, new MouseButtonEventHandler(Card_MouseLeftButtonUp));

            // last one done takes care of itself
            queriesToRun--;
            // Restores the Query button once the count reaches zero.
            UpdateQueryButton();
        }

        /// <summary>
        /// ExecuteQueryAsync reads only sqlCommand and targetChart from these parameters.
        /// </summary>
        private void DoAsyncQuery(string sqlCommand, HandRangeChart chartContainer)
        {
            PreflopRangeQueryParams queryParams = new PreflopRangeQueryParams();
            queryParams.connectionString = connectionString;
            queryParams.sqlCommand = sqlCommand;
            queryParams.targetChart = chartContainer;

            ThreadPool.QueueUserWorkItem(ExecuteQueryAsync, queryParams);
        }

        /// <summary>
        /// Collects the conditions in a list, then joins them into one string, each prefixed with "
        /// and ". Also stores savedPreflopAction and savedFilter, which the detail queries reuse.
        /// </summary>
        private string BuildFilter()
        {
            string result = String.Empty;

            List<string> filters = new List<string>();
            // A fixed culture keeps decimal points as periods in the SQL, whatever the user's
            // locale.
            IFormatProvider format = new CultureInfo("en-US");

            if (gameType == GameType.Holdem)
            {
                // Index 0 adds no stake condition; other items carry the game type id in Tag.
                if (GameSelection.GameStakes.SelectedIndex > 0)
                {
                    ComboBoxItem cbi = (ComboBoxItem) GameSelection.GameStakes.SelectedItem;
                    filters.Add(" PHKC.gametype_id = " + cbi.Tag.ToString() + " ");
                }

                // most people have some junk hands in their db, so as a rule make all player queries NLHoldem
                filters.Add(" gametypes.pokergame = 1 ");
                
                // ignore tournaments
                filters.Add(" gametypes.istourney = false ");

                if (GameSelection.PokerSites.SelectedIndex > 0)
                {
                    ComboBoxItem cbi = (ComboBoxItem) GameSelection.PokerSites.SelectedItem;
                    filters.Add(" pokerhands.site_id = " + cbi.Tag.ToString() + " ");
                }

                if (GameSelection.PlayerCountFilter.Length > 0)
                {
                    filters.Add(GameSelection.PlayerCountFilter);
                }

                // checking for 'default' dates
                DateTime startDate = GameSelection.StartDate.SelectedDate.Value;
                // SelectedDate.Value throws if a picker has no date. The range is added only when
                // it differs from the default of 1/1/1990 to today.
                NpgsqlDate sDate = new NpgsqlDate(startDate);
                NpgsqlDate eDate = new NpgsqlDate(GameSelection.EndDate.SelectedDate.Value);
                if (eDate != NpgsqlDate.Today || 
                    sDate != new NpgsqlDate(DateTime.Parse("1/1/1990")))
                {
                    filters.Add(" pokerhands.handtimestamp >= '" + sDate.ToString() + " 00:00:00' ");
                    // In PostgreSQL, 24:00:00 is midnight at the end of the day, which makes the
                    // end date inclusive.
                    filters.Add(" pokerhands.handtimestamp <= '" + eDate.ToString() + " 24:00:00' ");
                }
            }
            else
            {
                // gametype is tournament
                filters = TourneySelection.GetFilterExpressions();

                // most people have some junk hands in their db, so as a rule make all player queries NLHoldem
                filters.Add(" gametypes.pokergame = 1 ");               
                // For tournaments the list starts from TourneySelection's expressions, and the
                // game type conditions are added to it.
                filters.Add(" gametypes.istourney = true ");
            }

            // Excluded names must all fail to match. Cash games use exact != and tournaments use
            // PostgreSQL's case-insensitive regex !~*. Quotes are doubled, so the entries bob and
            // o'neil give P.playername != 'bob' AND P.playername != 'o''neil'.
            List<string> excludeUsers = CSVParser.Parser(PlayerSelection.ExcludePlayers.Text);
            if (excludeUsers.Count > 0)
            {
                string users = String.Empty;
                foreach (String user in excludeUsers)
                {
                    // The separator is added only for a non-empty CSV entry. Excluded names must
                    // all fail to match, so they are joined with " AND ".
                    if (users.Length > 0 && user.Length > 0)
                    {
                        users += " AND ";
                    }
                    if (user.Length > 0 && gameType != GameType.HoldemTournament)
                    {
                        users += @"P.playername != '" + user.Trim().Replace("'", "''") + @"'";
                    }
                    if (user.Length > 0 && gameType == GameType.HoldemTournament)
                    {
                        users += @"P.playername !~* '" + user.Trim().Replace("'", "''") + "'";
                    }
                }
                if (users.Length > 0)
                {
                    filters.Add("( " + users + ") ");
                }
            }
            // Included names are ORed, so a player matching any one passes; tournaments again use
            // the case-insensitive regex ~*.
            List<string> includeUsers = CSVParser.Parser(PlayerSelection.IncludePlayers.Text);
            if (includeUsers.Count > 0)
            {
                string users = String.Empty;
                foreach (String user in includeUsers)
                {
                    if (users.Length > 0 && user.Length > 0)
                    {
                        users += " OR ";
                    }
                    if (user.Length > 0 && gameType != GameType.HoldemTournament)
                    {
                        users += @" P.playername = '" + user.Trim().Replace("'", "''") + @"' ";
                    }
                    if (user.Length > 0 && gameType == GameType.HoldemTournament)
                    {
                        users += @" P.playername ~* '" + user.Trim().Replace("'", "''") + @"' ";
                    }
                }
                if (users.Length > 0)
                {
                    filters.Add("( " + users + ") ");
                }
            }
            // The stats subquery is added only when a bound is narrowed from its default 0 to 100.
            // It keeps players whose monthly compiled totals exceed MinHands and meet every bound;
            // for example, MinVPIP 20 appends " and 100.0*SUM(vpiphands)/SUM(totalhands) > 20.0 ".
            if (PlayerSelection.MinVPIP > 0 || PlayerSelection.MaxVPIP < 100 ||
                PlayerSelection.MinPFR > 0 || PlayerSelection.MaxPFR < 100 ||
                PlayerSelection.MinAF > 0 || PlayerSelection.MaxAF < 100)
            {
                string additionalStats = @"P.player_id in (
                    select cp.player_id
                    from compiledresults_month cp
                    join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id
                    join gametypes on gametypes.gametype_id = cp.gametype_id
                    {%Where%}
                    group by cp.player_id having sum(totalhands) > {%MinHands%} ";
                additionalStats = additionalStats.Replace("{%MinHands%}", PlayerSelection.MinHands.ToString());
                if (PlayerSelection.MinVPIP > 0)
                {
                    additionalStats += String.Format(format, " and 100.0*SUM(vpiphands)/SUM(totalhands) > {0:0.0} ", PlayerSelection.MinVPIP);
                }
                if (PlayerSelection.MaxVPIP < 100)
                {
                    additionalStats += String.Format(format, " and 100.0*SUM(vpiphands)/SUM(totalhands) < {0:0.0} ", PlayerSelection.MaxVPIP);
                }
                if (PlayerSelection.MinPFR > 0)
                {
                    additionalStats += String.Format(format, " and 100.0*SUM(pfrhands)/SUM(totalhands) > {0:0.0} ", PlayerSelection.MinPFR);
                }
                if (PlayerSelection.MaxPFR < 100)
                {
                    additionalStats += String.Format(format, " and 100.0*SUM(pfrhands)/SUM(totalhands) < {0:0.0} ", PlayerSelection.MaxPFR);
                }
                if (PlayerSelection.MinAF > 0)
                {
                    // Adding 0.01 to the calls keeps the aggregation factor from dividing by zero
                    // for players who never called.
                    additionalStats += String.Format(format, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) >= {0:0.0} ", PlayerSelection.MinAF);
                }
                if (PlayerSelection.MaxAF < 100)
                {
                    additionalStats += String.Format(format, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) <= {0:0.0} ", PlayerSelection.MaxAF);
                }

                // need a gametype id or tournies will show zilch
                additionalStats += ") ";
                // this is for displaying currently selected game in stakes
                string whereClause = String.Empty;
                // A selected stake limits the stat totals to that game type id.
                if (GameSelection.GameStakes.SelectedIndex > 0)
                {
                    ComboBoxItem cbi = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    whereClause = " cp.gametype_id = " + cbi.Tag.ToString() + " ";
                }
                // for tournies, need gametypes.istourney = true to avoid the cash hands
                if (gameType == GameType.HoldemTournament)
                {
                    // Tournaments replace any stake condition with 1=1. Blind bounds are
                    // multiplied by 100 (50 gives bigblind >= 5000) and applied only when min is
                    // below max, with min above 0 or max below 10000. Int32.Parse throws on
                    // non-numeric text.
                    whereClause = " 1=1 ";
                    int minBlinds = Int32.Parse(TourneySelection.BlindsMin.Text);
                    int maxBlinds = Int32.Parse(TourneySelection.BlindsMax.Text);
                    if (minBlinds > 0 && minBlinds < maxBlinds)
                    {
                        whereClause += " and gametypes.bigblind >= " + (minBlinds * 100).ToString();
                    }
                    if (maxBlinds < 10000 && minBlinds < maxBlinds)
                    {
                        whereClause += " and gametypes.bigblind <= " + (maxBlinds * 100).ToString();
                    }
                    whereClause += " and gametypes.istourney = true ";
                }
                // The player count filter is written against pokerhands and is re-aliased to cp
                // for the subquery.
                if (GameSelection.PlayerCountFilter.Length > 0)
                {
                    whereClause += (whereClause.Length > 0 ? " and " : "") + GameSelection.PlayerCountFilter.Replace("pokerhands", "cp");
                }

                if (whereClause.Length > 0)
                {
                    // With no conditions the placeholder is removed and the subquery aggregates
                    // over all compiled rows.
                    additionalStats = additionalStats.Replace("{%Where%}", "where " + whereClause + " ");
                }
                else
                {
                    additionalStats = additionalStats.Replace("{%Where%}", String.Empty);
                }

                filters.Add(additionalStats);

            }

            // filters for preflop action
            filters.Add(PreflopAction.PreflopActionFilter());
            // Captured with the filter so the viewer title describes the same action that was
            // queried.
            savedPreflopAction = PreflopAction.PreflopActionString();
            
            if (filters.Count == 0)
            {
                return String.Empty;
            }

            foreach (String s in filters)
            {
                // Every condition, the first included, gets the " and " prefix, which is why the
                // template must already have a WHERE condition.
                result += " and " + s;
            }

            savedFilter = result;

            return result;
        }

        // lowest card 2 has index zero ... ace has index 12
        private int FixCardRank(int rankIn)
        {
            // Maps stored ranks with ace as 1 to indexes 0 to 12: 2 becomes 0, 13 becomes 11 and 1
            // becomes 14, then 12.
            int result = rankIn;
            if (rankIn == 1)
            {
                result = 14;
            }
            return result - 2;
        }

        // from internal card rank to actual rank
        private int UnFixCardRank(int rankIn)
        {
            // Inverts both the 12 - index flip and FixCardRank: grid index 0 gives 14, then 1
            // (ace), and index 12 gives rank 2.
            int result = 12 - rankIn;
            result += 2;

            if (result == 14)
            {
                result = 1;
            }

            return result;
        }

        #region load initial history data

        /// <summary>
        /// Loaded can fire more than once, so the flag runs setup only once. An exception is
        /// swallowed before the flag is set, so the next Loaded retries.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!isLoaded)
                {
                    SettingsChanged();
                    PlayerSelection.HidePositionInHandSelection();
                    isLoaded = true;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        private ContextMenu CreateStandardContextMenu()
        {
            // DataSetFilled_Handler attaches click handlers by item index, so the add order here
            // is a contract.
            ContextMenu cm = new ContextMenu();

            cm.Background = Brushes.DarkGray;

            MenuItem miExportHands = new MenuItem();
            miExportHands.Header = "Export Hands...";
            miExportHands.Foreground = Brushes.White;
            Image img = new Image();
            img.Source = new BitmapImage(Common.SaveIconUri);
            miExportHands.Icon = img;
            cm.Items.Add(miExportHands);

            MenuItem miViewHands = new MenuItem();
            miViewHands.Header = "View Hands...";
            miViewHands.Foreground = Brushes.White;
            cm.Items.Add(miViewHands);

            MenuItem miReplayHands = new MenuItem();
            miReplayHands.Header = "Replay Hands...";
            miReplayHands.Foreground = Brushes.White;
            img = new Image();
            img.Source = new BitmapImage(Common.ReplayIconUri);
            miReplayHands.Icon = img;
            cm.Items.Add(miReplayHands);

            return cm;
        }

        /// <summary>
        /// The sender must be a Rectangle tagged with a StartingHand, or the casts throw. A left
        /// click stores the hand and opens the cell's menu.
        /// </summary>
        private void Card_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Rectangle gridRect = (Rectangle) sender;
            selectedStartingHand = (StartingHand) gridRect.Tag;
            
            if (gridRect.ContextMenu != null)
            {
                gridRect.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Toggles the palette flag and swaps the visible legend at once; the grid colors change
        /// only when the next result is drawn.
        /// </summary>
        private void ChangePalette_Handler(object sender, MouseButtonEventArgs e)
        {
            if (useColorBlindPalette)
            {
                useColorBlindPalette = false;
                CBLegend.Visibility = Visibility.Hidden;
                NormalLegend.Visibility = Visibility.Visible;
            }
            else
            {
                useColorBlindPalette = true;
                CBLegend.Visibility = Visibility.Visible;
                NormalLegend.Visibility = Visibility.Hidden;
            }
        }
    }
}
