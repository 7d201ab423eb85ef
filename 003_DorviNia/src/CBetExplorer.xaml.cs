/*
 * Queries flop continuation-bet hands and charts two things: how players act when facing a c-bet,
 * and which hand strengths bet, call or raise one. Each chart point also lets the user export,
 * view, replay or drill into the hands behind it. A query click turns the selection controls into
 * SQL, runs it on a thread-pool thread, and passes the DataSet back to the UI thread through the
 * static DataSetFilled event. There, rows that pass the board rank filters are tallied per
 * 5%-of-pot bucket into four sorted lists that feed the charts. Context-menu handlers rerun
 * queries on worker threads with the filter text and rank filters saved by the last query, so one
 * query must finish first.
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
using System.Windows.Media.Imaging;
using System.Data;
using NpgsqlTypes;
using DorviNia.Windows;
using System.IO;
using System.Threading;
using Visifire.Charts;
using System.Windows.Interop;


namespace DorviNia
{
    /// <summary>
    /// Interaction logic for CBetExplorer.xaml
    /// </summary>
    public partial class CBetExplorer : UserControl
    {
        #region Member Variables

        /// <summary>
        /// Set once the stake and site lists have been filled, so later Loaded events do not fill
        /// them again.
        /// </summary>
        private Boolean isLoaded = false;
        /// <summary>
        /// Count of chart queries still running. Button_Click sets it to 1, DataSetFilled_Handler
        /// counts it down and cancel resets it. UpdateQueryButton shows the progress display while
        /// it is above zero.
        /// </summary>
        private int queriesToRun = 0;
        /// <summary>
        /// Copied from the shared settings on each query click and carried in the query parameters.
        /// </summary>
        private String connectionString;
        /// <summary>
        /// The chart point most recently right-clicked. Every context-menu handler reads its XValue
        /// as the bucket and its Tag as the action or hand strength, so it must be set before any
        /// menu item runs.
        /// </summary>
        private DataPoint selectedDataPoint;
        /// <summary>
        /// Filter text from the last BuildFilter call. The export, detail and equity queries reuse
        /// it so they select the same hands as the charts, even if the selection controls have
        /// changed since.
        /// </summary>
        private string savedFilter = string.Empty;
        /// <summary>
        /// Board rank filters captured when query results arrive. Every later row check uses this
        /// list, including checks in worker-thread exports, rather than the current control state.
        /// </summary>
        private List<RankFilter> rankFilters;
        /// <summary>
        /// Holdem or tournament, set by the game type selector. It picks the BuildFilter branch and
        /// decides whether each query is rewritten for tournaments.
        /// </summary>
        private GameType gameType;
        /// <summary>
        /// Keyed by the faced c-bet bucket (result column 0). Each array holds fold, call and raise
        /// counts in that order.
        /// </summary>
        private SortedList<int, int[]> ActionFacingCBet;
        /// <summary>
        /// Keyed by the bucket of the c-bet that was made (result column 19). Each array counts the
        /// eight hand-strength flags of the hands that made it. This list and the two below stay
        /// null until the first result set arrives, which the y-axis handlers check.
        /// </summary>
        private SortedList<int, int[]> CBetStrength;
        /// <summary>
        /// Same shape as CBetStrength, but keyed by the faced c-bet bucket and counting only rows
        /// that called it.
        /// </summary>
        private SortedList<int, int[]> CallCBetStrength;
        /// <summary>
        /// Same shape again, counting only rows that raised the faced c-bet.
        /// </summary>
        private SortedList<int, int[]> RaiseCBetStrength;

        private RetrievingHands notificationWindow = new RetrievingHands();

        #endregion
        #region Initialization

        /// <summary>
        /// Wires the y-axis toggles of all four charts to redraw from the cached tallies. Also
        /// subscribes to the static DataSetFilled event and to the shared settings change event.
        /// Because DataSetFilled is static and each instance adds its own handler, one finished
        /// query runs the handler of every live instance.
        /// </summary>
        public CBetExplorer()
        {
            InitializeComponent();
            CBetExplorer.DataSetFilled += new DataSetFilledEventHandler(DataSetFilled_Handler);
            this.ActionCBet.YAxisSelectionChanged += new RoutedEventHandler(ActionCBetYAxis_Changed_Handler);
            this.ActionFold.YAxisSelectionChanged += new RoutedEventHandler(ActionFacingCBetYAxis_Changed_Handler);
            this.ActionCall.YAxisSelectionChanged += new RoutedEventHandler(ActionCallYAxis_Changed_Handler);
            this.ActionRaise.YAxisSelectionChanged += new RoutedEventHandler(ActionRaiseYAxis_Changed_Handler);
            this.GameTypeSelection.GameTypeChanged += new RoutedEventHandler(GameTypeSelection_GameTypeChanged);
            Common.Instance().SettingsChanged += new SettingsChangedEventHandler(SettingsChanged);
        }

        /// <summary>
        /// Refills the stake and site lists when shared settings change. The tournament selector
        /// only gets its site list refilled here.
        /// </summary>
        protected void SettingsChanged()
        {
            BelteLinDataAccess.Instance().LoadGameTypes(this.GameSelection.GameStakes);
            BelteLinDataAccess.Instance().LoadSiteTypes(this.GameSelection.PokerSites);
            BelteLinDataAccess.Instance().LoadSiteTypes(this.TourneySelection.PokerSites);

        }

        #endregion
        #region DB Query Methods

        /// <summary>
        /// Starts one chart query. It marks one query as running so the progress display appears,
        /// hides the old charts until new data arrives, refreshes the connection string and
        /// launches the background query.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            queriesToRun = 1; //only one here
            UpdateQueryButton();

            this.HideAllCharts();

            connectionString = Common.Instance().ConnectionString;

            PopulateCBetCharts();
        }


        /// <summary>
        /// Switches the visible filter panel. The stack-to-pot ratio control shows only for
        /// tournaments, matching BuildFilter, which reads it only in the tournament branch.
        /// </summary>
        private void GameTypeSelection_GameTypeChanged(object sender, RoutedEventArgs e)
        {
            if (this.GameTypeSelection.SelectedGameType == GameType.Holdem)
            {
                this.GameSelection.Visibility = Visibility.Visible;
                this.TourneySelection.Visibility = Visibility.Hidden;
                StackToPotRatio.Visibility = Visibility.Hidden;
                gameType = GameType.Holdem;
            }
            else
            {
                this.GameSelection.Visibility = Visibility.Hidden;
                this.TourneySelection.Visibility = Visibility.Visible;
                StackToPotRatio.Visibility = Visibility.Visible;
                gameType = GameType.HoldemTournament;
            }
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Guards against the size event firing before the viewbox exists.
            if (ResultsViewbox != null)
            {
                ResultsViewbox.Width = PlayerStatisticsResultsScrollViewer.ActualWidth;
                // Fits the scroller width while keeping the graph stack's aspect ratio. For
                // example, a 1000 by 600 stack in an 800-wide scroller gets a height of 800 × 600
                // / 1000 = 480.
                ResultsViewbox.Height = PlayerStatisticsResultsScrollViewer.ActualWidth * PlayerStatisticsResultsGraphStack.ActualHeight / PlayerStatisticsResultsGraphStack.ActualWidth;
            }
        }

        /// <summary>
        /// Hidden before each query; DataSetFilled_Handler and the Fill methods make them visible
        /// again when results arrive.
        /// </summary>
        private void HideAllCharts()
        {
            this.ActionCBet.Visibility = Visibility.Hidden;
            this.ActionFold.Visibility = Visibility.Hidden;
            this.ActionCall.Visibility = Visibility.Hidden;
            this.ActionRaise.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Cancels queries tagged "CBetExplorer", the same tag ExecuteQueryAsync passes. It then
        /// resets the counter so the Query button comes back at once. ExecuteQueryAsync returns
        /// without raising the event when it gets a null DataSet.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            BelteLinDataAccess.Instance().CancelActiveQueries("CBetExplorer");
            queriesToRun = 0;
            UpdateQueryButton();
        }


        /// <summary>
        /// Switches between the idle Query button and the progress display. With 2 queries running
        /// the text reads "Executing 2 queries...". A count of zero or below counts as idle.
        /// </summary>
        private void UpdateQueryButton()
        {

            // the button is disabled only during asynchronous queries
            if (queriesToRun <= 0)
            {
                QueryButton.Content = "Query";
                QueryButton.IsEnabled = true;
                QueryButton.Visibility = Visibility.Visible;

                ProgressText.Visibility = Visibility.Hidden;
                QueryProgressBar.Visibility = Visibility.Hidden;
                CancelButton.Visibility = Visibility.Hidden;
            }
            else
            {
                if (queriesToRun > 1)
                    ProgressText.Text = String.Format("Executing {0} queries...", queriesToRun);
                else
                    ProgressText.Text = "Executing 1 query...";

                ProgressText.Visibility = Visibility.Visible;
                QueryProgressBar.Visibility = Visibility.Visible;
                CancelButton.Visibility = Visibility.Visible;
                QueryButton.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Builds the main chart query with both BuildCBetActionsQuery arguments null and splices
        /// the current filter into its {%Filter%} placeholder. It then runs the query
        /// asynchronously with ActionFold as the target container. BuildFilter also stores the
        /// filter in savedFilter for the drill-down queries. The tournament rewrite is applied to
        /// the whole command, filter text included.
        /// </summary>
        private void PopulateCBetCharts()
        {
            String sqlCommand = BelteLinDataAccess.BuildCBetActionsQuery(null, null); ;
            sqlCommand = sqlCommand.Replace("{%Filter%}", BuildFilter());

            //if game type is tournament, change "pokerhands" to "tourneyhands" and "tourneysummaries_id is null" to "tourneysummaries_id is not null"
            if (gameType == GameType.HoldemTournament)
            {
                sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);
            }

            DoAsyncQuery(sqlCommand, this.ActionFold, true, false);
        }

        /// <summary>
        /// Returns the raw text of every hand in one bucket that took the given action; export,
        /// view and replay all use it. The query runs synchronously, so callers invoke this on
        /// worker threads. An action of 0 to 3 adds one column test (folded, called, raised, or
        /// c-bet made); any other value adds nothing. A handStrength of 0 keeps every hand.
        /// </summary>
        private List<string> GetCBetActionsHandsList(Int32 bucket, Int32 action, int handStrength)
        {
            String sqlCommand = BelteLinDataAccess.BuildCBetActionsExportQuery(bucket, action);

            // Uses the filter saved by the last chart query, not the current state of the
            // controls.
            sqlCommand = sqlCommand.Replace("{%Filter%}", savedFilter);

            string actionFilter = string.Empty;
            switch (action)
            {
                case 0: //fold
                    actionFilter = "and PH.flopfoldedtocbet = true ";
                    break;
                case 1: //call
                    actionFilter = "and calledcbet = true ";
                    break;
                case 2: //raise
                    actionFilter = "and raisedcbet = true ";
                    break;
                case 3: //cbet
                    actionFilter = "and PH.flopcbetmade = true ";
                    break;
            }

            sqlCommand = sqlCommand.Replace("{%Action%}", actionFilter);

            //if game type is tournament, change "pokerhands" to "tourneyhands" and "tourneysummaries_id is null" to "tourneysummaries_id is not null"
            if (gameType == GameType.HoldemTournament)
            {
                sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);
            }

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

            var hands = new List<string>();

            // Column 0 holds the hand text. Flop ranks go through FixCardRank before the board
            // rank test, exactly as in the chart tallies, so the listed hands are the ones that
            // were counted.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                var card1 = FixCardRank(dr.Field<int>("flopcard1"));
                var card2 = FixCardRank(dr.Field<int>("flopcard2"));
                var card3 = FixCardRank(dr.Field<int>("flopcard3"));

                if (MatchesRankFilters(card1, card2, card3, rankFilters))
                {
                    // A positive handStrength keeps only rows whose column 10 + handStrength is
                    // true; a Tag of 6 from a strength chart tests column 16. The handStrength > 0
                    // check means that column is only read when a strength filter was asked for.
                    if (handStrength == 0 || (handStrength > 0 && Convert.ToBoolean(dr[10 + handStrength])))
                        hands.Add(dr[0].ToString());
                }
            }
            return hands;
        }

        /// <summary>
        /// Wraps the hand list as one string plus a count. Hands are appended in row order with
        /// nothing inserted between them, so any separation comes from the stored hand text itself.
        /// </summary>
        private ExportedHands GetCBetActionsHandsText(Int32 bucket, Int32 action, int handStrength)
        {
            var hands = GetCBetActionsHandsList(bucket, action, handStrength);
            var sb = new StringBuilder();

            foreach (var str in hands)
            {
                sb.Append(str);
            }

            var result = new ExportedHands()
            {
                Count = hands.Count,
                HandText = sb.ToString()
            };

            return result;
        }

        /// <summary>
        /// Turns the selection controls into SQL conditions, each prefixed with " and " so the
        /// result can follow an existing WHERE condition; terms a and b give " and a and b". Cash
        /// games filter by stake, site, player count and date range; tournaments use the tournament
        /// selector's expressions plus the stack-to-pot ratio. Player name, position,
        /// player-statistic and flush-card filters apply to both. The result is also stored in
        /// savedFilter.
        /// </summary>
        private string BuildFilter()
        {
            string filter = "";
            List<string> filterList = new List<string>();
            string playerWhere;
            // en-US formatting makes the statistic thresholds below use a decimal point, as SQL
            // numeric literals require, whatever the user's locale.
            IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);

            //specific game filters
            if (gameType == GameType.Holdem)
            {
                // Index 0 of these combo boxes means no restriction; every other item carries its
                // database id in Tag.
                if (GameSelection.GameStakes.SelectedIndex > 0)
                {
                    ComboBoxItem cbi = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    filterList.Add(" PHKC.gametype_id = " + cbi.Tag.ToString() + " ");
                }

                // Added for every cash-game query together with the non-tournament flag, so this
                // branch never leaves the filter list empty.
                filterList.Add(" gametypes.pokergame = 1 ");
                filterList.Add(" gametypes.istourney = false "); //only grab non tournament hands

                if (GameSelection.PokerSites.SelectedIndex > 0)
                {
                    ComboBoxItem cbi = (ComboBoxItem)GameSelection.PokerSites.SelectedItem;
                    filterList.Add(" pokerhands.site_id = " + cbi.Tag.ToString() + " ");
                }

                //player count filters (max players, heads up, short handed)
                if (GameSelection.PlayerCountFilter.Length > 0)
                {
                    filterList.Add(GameSelection.PlayerCountFilter);
                }

                //if data range is limited from default
                DateTime startDate = GameSelection.StartDate.SelectedDate.Value;
                // The date condition is added only when the range differs from the default of
                // 1/1/1990 through today. Changing either end adds both bounds.
                NpgsqlDate fromDate = new NpgsqlDate(startDate);
                NpgsqlDate toDate = new NpgsqlDate(GameSelection.EndDate.SelectedDate.Value);

                if ((toDate != NpgsqlDate.Today || fromDate != new NpgsqlDate(DateTime.Parse("1/1/1990"))))
                {
                    filterList.Add(" pokerhands.handtimestamp >= '" + fromDate.ToString() + " 00:00:00' ");

                    // Arbitrary end time of 24 hours ensures all hands are grabbed sometime in grabbed day
                    filterList.Add(" pokerhands.handtimestamp <= '" + toDate.ToString() + " 24:00:00' ");
                }
            }
            else // Tournament
            {
                // Starts from the tournament selector's expressions instead of an empty list, and
                // the terms below are appended to that list.
                filterList = TourneySelection.GetFilterExpressions();

                filterList.Add(" gametypes.pokergame = 1 ");
                filterList.Add(" gametypes.istourney = true "); //only grab tournament hands

                // An empty string from the ratio control means no stack-to-pot restriction.
                if (StackToPotRatio.GetFilterString() != string.Empty)
                {
                    filterList.Add(StackToPotRatio.GetFilterString());
                }
            }

            // Users can search using custom player filters on players involved in the hand
            List<string> playerNames = CSVParser.Parser(PlayerSelection.ExcludePlayers.Text);

            // Excluded names are combined so that P must differ from every one of them. Cash games
            // compare names exactly. Tournaments use the PostgreSQL operator !~*, which is a
            // case-insensitive regular-expression non-match, so a listed name excludes every
            // player whose name contains a match for it. Single quotes inside a name are doubled
            // so they stay inside the SQL string literal.
            if (playerNames.Count > 0)
            {
                playerWhere = "";

                foreach (string s in playerNames)
                {

                    // Excluded names are ANDed together inside one parenthesised term, which is
                    // then ANDed with the rest.
                    if (playerWhere.Length > 0 && s.Length > 0) playerWhere = playerWhere + " AND ";

                    // Empty entries add nothing; the separator test above also checks the length,
                    // so empty entries leave no dangling AND. For Bob and Al in a cash game the
                    // term becomes "( P.playername != 'Bob' AND P.playername != 'Al') ".
                    if (s.Length > 0 && gameType != GameType.HoldemTournament)
                    {
                        playerWhere = playerWhere + "P.playername != '" + s.Trim().Replace("'", "''") + "'";
                    }

                    if (s.Length > 0 && gameType == GameType.HoldemTournament)
                    {
                        playerWhere = playerWhere + "P.playername !~* '" + s.Trim().Replace("'", "''") + "'";
                    }
                }

                // Nothing is added when every parsed name was empty.
                if (playerWhere.Length > 0) filterList.Add("( " + playerWhere + ") ");
            }

            // Included names are ORed, so a hand qualifies if any listed name matches P.
            // Tournaments again use ~*, the case-insensitive regular-expression match.
            playerNames = CSVParser.Parser(PlayerSelection.IncludePlayers.Text);

            if (playerNames.Count > 0)
            {
                playerWhere = "";

                foreach (string s in playerNames)
                {

                    if (playerWhere.Length > 0 && s.Length > 0) playerWhere = playerWhere + " OR ";

                    if (s.Length > 0 && gameType != GameType.HoldemTournament)
                    {
                        playerWhere = playerWhere + " P.playername = '" + s.Trim().Replace("'", "''") + "' ";
                    }
                    if (s.Length > 0 && gameType == GameType.HoldemTournament)
                    {
                        playerWhere = playerWhere + " P.playername ~* '" + s.Trim().Replace("'", "''") + "' ";
                    }
                }

                if (playerWhere.Length > 0) filterList.Add("( " + playerWhere + ") ");
            }

            // Index 1 keeps hands where the player was last to act on the street, index 2 keeps
            // those where they were not, and index 0 adds no condition.
            if (PlayerSelection.PositionInHand.SelectedIndex > 0)
            {
                if (PlayerSelection.PositionInHand.SelectedIndex == 1)
                    filterList.Add("lasttoactonstreet = true");
                if (PlayerSelection.PositionInHand.SelectedIndex == 2)
                    filterList.Add("lasttoactonstreet = false");
            }

            // The statistics subquery is built only when some bound differs from its default range
            // of 0 to 100. With default settings no per-player aggregate query is added.
            if (PlayerSelection.MinVPIP > 0 ||
                PlayerSelection.MaxVPIP < 100 ||
                PlayerSelection.MinPFR > 0 ||
                PlayerSelection.MaxPFR < 100 ||
                PlayerSelection.MinAF > 0 ||
                PlayerSelection.MaxAF < 100)
            {
                // Restricts P to players whose monthly compiled totals exceed the minimum hand
                // count and whose VPIP, PFR and aggression fall within the chosen bounds. The
                // {%Where%} placeholder is filled in further down with any stake and player-count
                // restriction.
                String statsSql = @"P.player_id in (
                    select cp.player_id
                    from compiledresults_month cp
                    join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id
                    {%Where%}
                    group by cp.player_id having sum(totalhands) > {%MinHands%} ";

                statsSql = statsSql.Replace("{%MinHands%}", PlayerSelection.MinHands.ToString());

                // Percentages are 100 × count / total hands, compared with the bound formatted to
                // one decimal. For 25 VPIP hands out of 100 the value is 25.0, which passes a
                // minimum of 20.0.
                if (PlayerSelection.MinVPIP > 0)
                    statsSql += String.Format(culture, " and 100.0*SUM(vpiphands)/SUM(totalhands) > {0:0.0} ", PlayerSelection.MinVPIP);
                if (PlayerSelection.MaxVPIP < 100)
                    statsSql += String.Format(culture, " and 100.0*SUM(vpiphands)/SUM(totalhands) < {0:0.0} ", PlayerSelection.MaxVPIP);
                if (PlayerSelection.MinPFR > 0)
                    statsSql += String.Format(culture, " and 100.0*SUM(pfrhands)/SUM(totalhands) > {0:0.0} ", PlayerSelection.MinPFR);
                if (PlayerSelection.MaxPFR < 100)
                    statsSql += String.Format(culture, " and 100.0*SUM(pfrhands)/SUM(totalhands) < {0:0.0} ", PlayerSelection.MaxPFR);
                // Aggression is bets divided by (calls + 0.01), which keeps the divisor above zero
                // for a player with no calls; 30 bets and 10 calls give 30 / 10.01 ≈ 3.0. The
                // aggression bounds are inclusive, while the percentage bounds are strict.
                if (PlayerSelection.MinAF > 0)
                    statsSql += String.Format(culture, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) >= {0:0.0} ", PlayerSelection.MinAF);
                if (PlayerSelection.MaxAF < 100)
                    statsSql += String.Format(culture, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) <= {0:0.0} ", PlayerSelection.MaxAF);

                // Closes the "in (" opened at the start of statsSql.
                statsSql += ") ";


                //add game type restriction
                string statsSqlWhereClause = string.Empty;
                // This stake restriction reads the cash-game selector in both game types.
                if (GameSelection.GameStakes.SelectedIndex > 0)
                {
                    ComboBoxItem cbi = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    statsSqlWhereClause = " cp.gametype_id = " + cbi.Tag.ToString() + " ";
                }

                //add player count filters (max players, heads up, short handed)
                if (GameSelection.PlayerCountFilter.Length > 0)
                {
                    // The player-count filter is written against pokerhands, so its table name is
                    // rewritten to cp, the alias used inside the subquery.
                    statsSqlWhereClause += ((statsSqlWhereClause.Length > 0) ? " and " : "") +
                        GameSelection.PlayerCountFilter.Replace("pokerhands", "cp");
                }

                // With no restriction the placeholder becomes an empty string, so the subquery
                // runs without a WHERE clause.
                if (statsSqlWhereClause.Length > 0)
                {
                    statsSql = statsSql.Replace("{%Where%}", "where " + statsSqlWhereClause + " ");
                }
                else
                {
                    statsSql = statsSql.Replace("{%Where%}", string.Empty);
                }

                filterList.Add(statsSql);
            }

            // Flop card filter
            if (BoardTextureSelection.GetFlushCardsFilter() != String.Empty)
            {
                // Flush-card condition from the board texture control. Rank filters are not part
                // of the SQL; they are applied to the result rows in code.
                filterList.Add(BoardTextureSelection.GetFlushCardsFilter());
            }

            // if no filters, quick return blank filter text
            if (filterList.Count <= 0)
                return "";

            // Each term gets its own leading " and ", so the first term also follows one.
            foreach (string filt in filterList)
            {
                filter = filter + " and " + filt;
            }

            // Saved before returning so the drill-down queries reuse exactly this text.
            savedFilter = filter;
            return filter;
        }

        #endregion
        #region DataSetFilled event

        /// <summary>
        /// Handler signature for DataSetFilled; it receives only the event arguments, with no
        /// sender.
        /// </summary>
        public delegate void DataSetFilledEventHandler(CBetExplorer.DataSetFilledEventArgs e);

        /// <summary>
        /// Static, so all instances share one invocation list.
        /// </summary>
        public static event DataSetFilledEventHandler DataSetFilled;

        /// <summary>
        /// Runs on a thread-pool thread. It executes the command with the "CBetExplorer" tag so
        /// CancelButton_Click can cancel it. It then posts DataSetFilled to this control's
        /// dispatcher, because the handlers change WPF controls and must run on the UI thread.
        /// </summary>
        private void ExecuteQueryAsync(object queryParams)
        {
            QueryParams qp = (QueryParams)queryParams;

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(qp.sqlCommand, "CBetExplorer");

            // Might bail here if query has been canceled
            if (ds == null)
            {
                return;
            }

            // Carries the target chart and the display flags from QueryParams through to the
            // handler.
            var args = new CBetExplorer.DataSetFilledEventArgs(ds, qp.targetChart, qp.showHistogram, qp.showPie);
            this.Dispatcher.BeginInvoke(CBetExplorer.DataSetFilled, args);
        }

        /// <summary>
        /// Runs on the UI thread when a query finishes. It counts the query down, shows the target
        /// chart, takes the current board rank filters, rebuilds all four tallies from scratch and
        /// then redraws the charts. Rows are read by position: 0 is the faced bucket, 1 to 3 are
        /// the fold, call and raise flags, 10 to 17 are eight hand-strength flags, 18 says whether
        /// a c-bet was made and 19 is that c-bet's bucket. The flop cards are read by name.
        /// </summary>
        private void DataSetFilled_Handler(DataSetFilledEventArgs e)
        {
            queriesToRun--;
            UpdateQueryButton();

            if (e.chartContainer != null)
            {
                e.chartContainer.Visibility = Visibility.Visible;

                if (e.showHistogram)
                {
                    e.chartContainer.ShowHistogram();
                }
            }

            // Kept in the field for later drill-downs, so those filter by the board ranks that
            // were selected when this data arrived.
            rankFilters = BoardTextureSelection.GetSortedRankFilters();

            // New lists each time, so tallies from an earlier query never carry over.
            ActionFacingCBet = new SortedList<int, int[]>();
            CBetStrength = new SortedList<int, int[]>();
            CallCBetStrength = new SortedList<int, int[]>();
            RaiseCBetStrength = new SortedList<int, int[]>();

            //loop through the data to populate charts
            foreach (DataRow dr in e.FilledDataSet.Tables[0].Rows)
            {
                // Rows whose flop fails the rank filters are left out of every tally.
                var card1 = FixCardRank(dr.Field<int>("flopcard1"));
                var card2 = FixCardRank(dr.Field<int>("flopcard2"));
                var card3 = FixCardRank(dr.Field<int>("flopcard3"));

                if (MatchesRankFilters(card1, card2, card3, rankFilters))
                {
                    // Each value is converted from its text form, so these columns must read as an
                    // integer or as True/False.
                    var cbetPercentage = Convert.ToInt32(dr[0].ToString());
                    var facingCBetFold = Convert.ToBoolean(dr[1].ToString());
                    var facingCBetCall = Convert.ToBoolean(dr[2].ToString());
                    var facingCBetRaise = Convert.ToBoolean(dr[3].ToString());

                    var hadCBet = Convert.ToBoolean(dr[18].ToString()); // Hero made a CBet on the flop
                    var cbetAmount = Convert.ToInt32(dr[19].ToString()); // CBet percentage of pot

                    // Initialize facing fold/call/raise data structure
                    if (!ActionFacingCBet.ContainsKey(cbetPercentage))
                    {
                        // Three counters in fold, call, raise order, which
                        // FillActionFacingCBetChart reads as indexes 0, 1 and 2.
                        int[] val = new int[3];
                        val[0] = 0;
                        val[1] = 0;
                        val[2] = 0;
                        ActionFacingCBet[cbetPercentage] = val;
                    }

                    // Get fold/call/raise data structure
                    int[] rec = ActionFacingCBet[cbetPercentage];

                    // add fold, call, and raise counters
                    if (facingCBetFold) rec[0] = rec[0] + 1;
                    if (facingCBetCall) rec[1] = rec[1] + 1;
                    if (facingCBetRaise) rec[2] = rec[2] + 1;

                    // The c-bet tally is keyed by column 19, while the call and raise tallies
                    // below are keyed by column 0. One row can add to several tallies. A row with
                    // several strength flags set adds to each matching index; a row flagged in
                    // columns 11 and 14 adds 1 to indexes 1 and 4.
                    if (hadCBet)
                    {
                        // Initialize CBet data structure
                        if (!CBetStrength.ContainsKey(cbetAmount))
                        {
                            var val = new int[8];

                            for (int i = 0; i < 8; i++)
                                val[i] = 0;

                            CBetStrength[cbetAmount] = val;
                        }

                        // Get CBet data structure
                        var rec2 = CBetStrength[cbetAmount];

                        // increment matching hand strength
                        for (int i = 0; i < 8; i++)
                        {
                            bool handCategory;
                            handCategory = Convert.ToBoolean(dr[10 + i].ToString());
                            if (handCategory) rec2[i] = rec2[i] + 1;
                        }
                    }

                    // The call and raise tallies count hand strengths only among rows flagged as
                    // calling or raising the c-bet.
                    if (facingCBetCall)
                    {
                        // Initialize CBet data structure
                        if (!CallCBetStrength.ContainsKey(cbetPercentage))
                        {
                            var val = new int[8];

                            for (int i = 0; i < 8; i++)
                                val[i] = 0;

                            CallCBetStrength[cbetPercentage] = val;
                        }

                        // Get CBet data structure
                        var rec3 = CallCBetStrength[cbetPercentage];

                        // increment matching hand strength
                        for (int i = 0; i < 8; i++)
                        {
                            bool handCategory;
                            handCategory = Convert.ToBoolean(dr[10 + i].ToString());
                            if (handCategory) rec3[i] = rec3[i] + 1;
                        }
                    }

                    if (facingCBetRaise)
                    {
                        // Initialize CBet data structure
                        if (!RaiseCBetStrength.ContainsKey(cbetPercentage))
                        {
                            var val = new int[8];

                            for (int i = 0; i < 8; i++)
                                val[i] = 0;

                            RaiseCBetStrength[cbetPercentage] = val;
                        }

                        // Get CBet data structure
                        var rec4 = RaiseCBetStrength[cbetPercentage];

                        // increment matching hand strength
                        for (int i = 0; i < 8; i++)
                        {
                            bool handCategory;
                            handCategory = Convert.ToBoolean(dr[10 + i].ToString());
                            if (handCategory) rec4[i] = rec4[i] + 1;
                        }
                    }
                }
            }

            // The last argument picks the context-menu handlers: 3 for c-bet, 1 for call and 2 for
            // raise. The facing-c-bet chart goes to the container carried in the event, which is
            // ActionFold for the main query.
            FillCallOrRaiseCBetChart(this.ActionCBet, CBetStrength, "Hand Strength of C-Bets", 3);
            FillActionFacingCBetChart(e.chartContainer, ActionFacingCBet);
            FillCallOrRaiseCBetChart(this.ActionCall, CallCBetStrength, "Hand Strength of C-Bet Calls", 1);
            FillCallOrRaiseCBetChart(this.ActionRaise, RaiseCBetStrength, "Hand Strength of C-Bet Raises", 2);
        }

        /// <summary>
        /// Tests the specified board cards against the selected rank filters. This method resets RankFilter.IsMatched
        /// to false for all RankFilters in the collection so repeated calls must not happen simultaneously.
        /// </summary>
        /// <param name="card1Rank"></param>
        /// <param name="card2Rank"></param>
        /// <param name="card3Rank"></param>
        /// <param name="rankFilters"></param>
        /// <returns>Returns true if all filters are matched once. Returns false otherwise.</returns>
        private bool MatchesRankFilters(int card1Rank, int card2Rank, int card3Rank, List<RankFilter> rankFilters)
        {
            // reset all IsMatch to false
            foreach (var rF in rankFilters)
            {
                // Reset first because the flags live on the shared RankFilter objects and keep
                // their values between calls; a true left over from the last board would let this
                // board pass.
                rF.IsMatched = false;
            }

            // find keeper for card 1
            foreach (var rF in rankFilters)
            {
                // Each card claims the first unclaimed filter, in list order, whose MinRank to
                // MaxRank range holds its rank, so list order matters. With filters [0–13] then
                // [10–13], the board 13, 5, 2 gives 13 the first filter, and neither 5 nor 2 fits
                // the second, so the board fails. With [10–13] listed first, 13 takes it and 5
                // takes [0–13], so the board passes.
                if (rF.MinRank >= 0 && // explicitly blank filter rows
                    !rF.IsMatched && // not already matched an earlier card
                    card1Rank >= rF.MinRank && card1Rank <= rF.MaxRank)
                {
                    rF.IsMatched = true;
                    break;
                }
            }

            // find keeper for card 2
            foreach (var rF in rankFilters)
            {
                if (rF.MinRank >= 0 && // explicitly blank filter rows
                    !rF.IsMatched && // not already matched an earlier card
                    card2Rank >= rF.MinRank && card2Rank <= rF.MaxRank)
                {
                    rF.IsMatched = true;
                    break;
                }
            }

            // find keeper for card 3
            foreach (var rF in rankFilters)
            {
                if (rF.MinRank >= 0 && // explicitly blank filter rows
                    !rF.IsMatched && // not already matched an earlier card
                    card3Rank >= rF.MinRank && card3Rank <= rF.MaxRank)
                {
                    rF.IsMatched = true;
                    break;
                }
            }

            // check to see if the board was matched
            foreach (var rF in rankFilters)
            {
                // Every filter must be claimed for the board to pass; cards left without a filter
                // do not matter. An empty list passes every board. A list of more than three
                // filters fails every board, because at most three can be claimed.
                if (!rF.IsMatched)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Packs the command and chart settings into the work-item state and returns at once;
        /// ExecuteQueryAsync does the work on a pool thread.
        /// </summary>
        private void DoAsyncQuery(String sqlCommand, HistogramAndPieChart chartContainer, Boolean showHistogram, Boolean showPie)
        {
            QueryParams qp = default(QueryParams);

            qp.connectionString = connectionString;
            qp.sqlCommand = sqlCommand;
            qp.targetChart = chartContainer;
            qp.showHistogram = showHistogram;
            qp.showPie = showPie;

            ThreadPool.QueueUserWorkItem(new WaitCallback(ExecuteQueryAsync), qp);
        }

        /// <summary>
        /// Draws the facing-c-bet chart: three stacked points per bucket for fold, call and raise,
        /// plus a pie of the totals. The old points are cleared before the null check, so a null
        /// tally leaves an empty chart.
        /// </summary>
        private void FillActionFacingCBetChart(HistogramAndPieChart chart, SortedList<int, int[]> chartData)
        {
            chart.Title = "Action when Facing C-Bet";
            chart.Subtitle = "";
            chart.Histogram.AxesX[0].Title = "% of Pot";
            chart.Visibility = Visibility.Visible;
            chart.ShowHistogram();
            chart.ClearHistogramData();

            if (chartData == null) return;

            // One menu instance serves every point; dp_MouseRightButtonUp records which point
            // opened it.
            var colMenu = new ContextMenu();
            colMenu.Background = Brushes.DarkGray;

            var menuExportHands = new MenuItem();
            menuExportHands.Header = "Export Hands...";
            menuExportHands.Foreground = Brushes.White;
            var exportIcon = new Image();
            exportIcon.Source = new BitmapImage(Common.SaveIconUri);
            menuExportHands.Icon = exportIcon;
            colMenu.Items.Add(menuExportHands);
            menuExportHands.Click += ActionFacingCBet_ExportHands;

            var menuViewHands = new MenuItem();
            menuViewHands.Header = "View Hands...";
            menuViewHands.Foreground = Brushes.White;
            menuViewHands.Click += ActionFacingCBet_ViewHands;
            colMenu.Items.Add(menuViewHands);

            var menuReplayHands = new MenuItem();
            menuReplayHands.Header = "Replay Hands...";
            menuReplayHands.Foreground = Brushes.White;
            var replayIcon = new Image();
            replayIcon.Source = new BitmapImage(Common.ReplayIconUri);
            menuReplayHands.Icon = replayIcon;
            menuReplayHands.Click += ActionFacingCBet_ReplayHands;
            colMenu.Items.Add(menuReplayHands);

            // Tracks the last bucket drawn. It starts at -1 so a first key of 0 needs no
            // placeholder. For keys 0 and 3, buckets 1 and 2 are filled with placeholders in all
            // eight series, which keeps the stacked series aligned.
            int lastCBet = -1;
            int foldCount = 0;
            int callCount = 0;
            int raiseCount = 0;
            int totalCBetHands = 0;
            int maxValue = 0;

            // SortedList yields buckets in ascending order, which the gap filling depends on.
            foreach (KeyValuePair<int, int[]> rec in chartData)
            {
                double val = rec.Key;

                var numFolds = rec.Value[0];
                var numCalls = rec.Value[1];
                var numRaises = rec.Value[2];

                // Totals are added before the break tests, so a bucket that ends the loop still
                // counts in the pie and subtitle but gets no bar.
                totalCBetHands += numFolds + numCalls + numRaises;
                foldCount += numFolds;
                callCount += numCalls;
                raiseCount += numRaises;
                maxValue = Math.Max(maxValue, numFolds + numCalls + numRaises);

                //handle missing entries by inserting placeholders
                while (val > lastCBet + 1)
                {
                    //call or raise hand strength and pie chart pull from the same data set, hence inserting data into all buckets
                    chart.AddHistogramPlaceholderDataPoint(0, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(1, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(2, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(3, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(4, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(5, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(6, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(7, lastCBet + 1, BucketLabel(lastCBet + 1));
                    lastCBet = lastCBet + 1; //increment to keep up, just added data point for that last cbet

                    // Placeholder filling stops at bucket 25. When a gap reaches it, the outer
                    // loop ends as well, so the bucket that needed the gap and any later ones get
                    // no points.
                    if (lastCBet >= 25) break;
                }
                if (lastCBet >= 25) break;

                // Fold count
                double rec2total = numFolds + numCalls + numRaises; // total keys with values matching fold
                double val2 = Convert.ToDouble(numFolds); // #keys with values matching fold

                DataPoint dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                // In percentage mode the height is count / bucket total × 100; otherwise it is
                // count / 100 × 100, which is the raw count. With 6 folds, 3 calls and 1 raise,
                // the fold bar is 60 in percentage mode and 6 in count mode, and its tooltip reads
                // 60%.
                dataPoint.YValue = val2 / (chart.ShowYAxisAsPercentage ? rec2total : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0:P0} fold facing C-Bet of {1} ({2} hands)", val2 / rec2total, BucketLabel(val), val2);
                dataPoint.Color = Common.LegendUnknownColor;
                // Tag holds the action code 0, 1 or 2. The facing-c-bet menu handlers pass it on
                // as the action, matching the fold, call and raise cases of
                // GetCBetActionsHandsList.
                dataPoint.Tag = 0;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[0].DataPoints.Add(dataPoint);

                // Call count
                rec2total = numFolds + numCalls + numRaises; // total keys with values matching call
                val2 = Convert.ToDouble(numCalls); // #keys with values matching call

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = val2 / (chart.ShowYAxisAsPercentage ? rec2total : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0:P0} call facing C-Bet of {1} ({2} hands)", val2 / rec2total, BucketLabel(val), val2);
                dataPoint.Color = Common.LegendHandStrengthCategory4Color;
                dataPoint.Tag = 1;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[1].DataPoints.Add(dataPoint);

                // Raise count
                rec2total = numFolds + numCalls + numRaises; // total keys with values matching raise
                val2 = Convert.ToDouble(numRaises); // #keys with values matching raise

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = val2 / (chart.ShowYAxisAsPercentage ? rec2total : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0:P0} raise facing C-Bet of {1} ({2} hands)", val2 / rec2total, BucketLabel(val), val2);
                dataPoint.Color = Common.LegendHandStrengthCategory6Color;
                dataPoint.Tag = 2;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[2].DataPoints.Add(dataPoint);

                // Call and Raise placeholders
                chart.AddHistogramPlaceholderDataPoint(3, Convert.ToInt32(val), BucketLabel(val));
                chart.AddHistogramPlaceholderDataPoint(4, Convert.ToInt32(val), BucketLabel(val));
                chart.AddHistogramPlaceholderDataPoint(5, Convert.ToInt32(val), BucketLabel(val));
                chart.AddHistogramPlaceholderDataPoint(6, Convert.ToInt32(val), BucketLabel(val));
                chart.AddHistogramPlaceholderDataPoint(7, Convert.ToInt32(val), BucketLabel(val));

                // Records the bucket just drawn so the next key's gap can be measured. Once a
                // bucket of 40 or above has been drawn, the loop ends.
                lastCBet = Convert.ToInt32(val);

                if (lastCBet >= 40) break;
            }

            // Count mode tops the axis at the largest bucket total, the height of the tallest
            // stacked bar; percentage mode tops it at 100.
            if (chart.ShowYAxisAsPercentage)
            {
                chart.Histogram.AxesY[0].Title = "Percentage";
                chart.Histogram.AxesY[0].AxisMaximum = 100;
            }
            else
            {
                chart.Histogram.AxesY[0].Title = "Hand Count";
                chart.Histogram.AxesY[0].AxisMaximum = maxValue;
            }

            //pie chart
            chart.ClearPieChartData();
            {
                // Slices use the counts summed over the buckets visited. The chart library fills
                // in the #AxisXLabel, #Percentage and #YValue keywords.
                DataPoint dataPoint = new DataPoint();
                dataPoint.AxisXLabel = "Folded to C-Bet";
                dataPoint.YValue = foldCount;
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendUnknownColor;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = "Called C-Bet";
                dataPoint.YValue = callCount;
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendHandStrengthCategory4Color;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = "Raised C-Bet";
                dataPoint.YValue = raiseCount;
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendHandStrengthCategory6Color;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                // Counts folds, calls and raises together over the buckets visited.
                chart.Subtitle = String.Format("{0:N0} occurances", totalCBetHands);
            }
        }

        /// <summary>
        /// Remembers the point so the menu handlers know which bucket and Tag were chosen, then
        /// opens that point's menu.
        /// </summary>
        void dp_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            selectedDataPoint = sender as DataPoint;
            (sender as DataPoint).ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Worker-thread body for Export and View. It fetches the hands synchronously, then sends
        /// the text to the viewer through the viewer's own dispatcher, writes it to the file, or
        /// both. Which of these happen depends on whether Viewer and Filename were set in the
        /// arguments.
        /// </summary>
        private void ExportOrViewActionFacingCBetHands(object args)
        {
            var exportOrShowArgs = ((ExportOrShowHandsArguments)args);

            var bucket = exportOrShowArgs.Param1;
            var action = exportOrShowArgs.Param2;
            var handStrength = exportOrShowArgs.Param3;

            var hands = new ExportedHands();
            hands = GetCBetActionsHandsText(bucket, action, handStrength);

            if (exportOrShowArgs.Viewer != null)
            {
                exportOrShowArgs.Viewer.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        exportOrShowArgs.Viewer.HandHistoryTextBox.Text = hands.HandText;
                    }));
            }

            if (exportOrShowArgs.Filename != string.Empty)
            {
                // The file is written on the worker thread; only the completion message box goes
                // back to the UI thread.
                var f = new StreamWriter(exportOrShowArgs.Filename);
                f.WriteLine(hands.HandText);
                f.Close();

                Dispatcher.BeginInvoke(new Action(() =>
                {
                    MessageBox.Show(string.Format("Exported {0} hands.", hands.Count));
                }));
            }
        }

        /// <summary>
        /// Export for the facing-c-bet chart, with no strength filter. Nothing happens when no file
        /// name is chosen.
        /// </summary>
        private void ActionFacingCBet_ExportHands(object sender, RoutedEventArgs e)
        {
            string filename;

            if ((filename = Common.GetExportFilename()) != null)
            {
                var bucket = Convert.ToInt32(selectedDataPoint.XValue);
                var action = Convert.ToInt32(selectedDataPoint.Tag);
                var handStrength = 0;

                var args = new ExportOrShowHandsArguments()
                {
                    Param1 = bucket,
                    Param2 = action,
                    Param3 = handStrength,
                    Filename = filename
                };

                ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewActionFacingCBetHands), args);
            }
        }

        /// <summary>
        /// Opens the viewer on the UI thread first; the worker fills it once the hands arrive. For
        /// bucket 3 and Tag 1 the title reads "Called hands facing 15-20% of pot C-Bet".
        /// </summary>
        private void ActionFacingCBet_ViewHands(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = Convert.ToInt32(selectedDataPoint.Tag);
            var handStrength = 0;

            var viewer = new HandHistoryViewer();
            viewer.Title = ActionToString(action) + " hands facing " + BucketLabel(bucket) + " of pot C-Bet";
            viewer.Show();

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
                Param3 = handStrength,
                Viewer = viewer
            };

            ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewActionFacingCBetHands), args);
        }

        /// <summary>
        /// Takes the same bucket and action as Export but goes through ReplayActionFacingCBetHands.
        /// </summary>
        private void ActionFacingCBet_ReplayHands(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = Convert.ToInt32(selectedDataPoint.Tag);
            var handStrength = 0;

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
                Param3 = handStrength,
            };

            ThreadPool.QueueUserWorkItem(new WaitCallback(ReplayActionFacingCBetHands), args);
        }

        /// <summary>
        /// Worker-thread body for replay: it shows a progress window, fetches and standardises each
        /// hand, then opens the replayer with them. Both UI steps are posted to the same dispatcher
        /// in order, so the window is created before the later step hides it, even though
        /// notificationWin is still null on this thread.
        /// </summary>
        private void ReplayActionFacingCBetHands(object args)
        {
            var parameters = (ExportOrShowHandsArguments)args;

            var bucket = parameters.Param1;
            var action = parameters.Param2;
            var handStrength = parameters.Param3;

            RetrievingHands notificationWin = null;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin = new RetrievingHands();
                notificationWin.Show();
            }));

            // The hand query runs here on the worker thread while the progress window is showing.
            var hands = GetCBetActionsHandsList(bucket, action, handStrength);
            var standardHandStrings = new List<string>();

            foreach (string rawhand in hands)
            {
                var h = new IxreTro.Hand(rawhand, string.Empty);
                standardHandStrings.Add(h.StandardizedHandString);
            }

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin.Hide();
                BelteLin.frmReplayer frm = new BelteLin.frmReplayer();
                frm.InitializeWithHands(standardHandStrings.ToArray(), string.Empty);
            }));
        }

        /// <summary>
        /// The call chart's handlers fix action 1 and take the hand strength from the clicked
        /// point's Tag, 1 to 8. GetCBetActionsHandsList turns that into a test of column 10 + Tag.
        /// </summary>
        private void CallCBet_ExportHands(object sender, RoutedEventArgs e)
        {
            string filename;

            if ((filename = Common.GetExportFilename()) != null)
            {
                var bucket = Convert.ToInt32(selectedDataPoint.XValue);
                var action = 1; //call
                var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

                var args = new ExportOrShowHandsArguments()
                {
                    Param1 = bucket,
                    Param2 = action,
                    Param3 = handStrength,
                    Filename = filename
                };

                ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewActionFacingCBetHands), args);
            }
        }

        /// <summary>
        /// Opens the viewer titled with the bucket and strength name, then fills it from a worker
        /// thread.
        /// </summary>
        private void CallCBet_ViewHands(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 1; //call
            var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            var viewer = new HandHistoryViewer();
            viewer.Title = "Called " + BucketLabel(bucket) + " of pot C-Bet with " + Common.HandStrengthToString(Convert.ToInt32(selectedDataPoint.Tag));
            viewer.Show();

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
                Param3 = handStrength,
                Viewer = viewer
            };

            ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewActionFacingCBetHands), args);
        }

        /// <summary>
        /// Replays the called hands of the clicked bucket and strength.
        /// </summary>
        private void CallCBet_ReplayHands(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 1; //call
            var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
                Param3 = handStrength,
            };

            ThreadPool.QueueUserWorkItem(new WaitCallback(ReplayActionFacingCBetHands), args);
        }

        /// <summary>
        /// Detail and equity requests pass only the bucket and action; the hand-strength split
        /// comes from the query results, not from the clicked series.
        /// </summary>
        private void CallCBet_DetailHands_Handler(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 1; //call

            var args = new ExportOrShowHandsArguments()
                {
                    Param1 = bucket,
                    Param2 = action,
                };
            ThreadPool.QueueUserWorkItem(new WaitCallback(CallCBet_DetailHands), args);
        }

        /// <summary>
        /// Fills the saved filter into the flop detail query for this bucket and action, tabulates
        /// the rows by made-hand value and opens a HandStrengthDetail window. The progress window
        /// is ordered as in replay.
        /// </summary>
        private void CallCBet_DetailHands(object args)
        {
            var parameters = (ExportOrShowHandsArguments)args;

            var bucket = parameters.Param1;
            var action = parameters.Param2;
            var sqlCommand = BelteLinDataAccess.BuildCBetActionsDetailsQuery(Street.Flop, action, bucket);

            sqlCommand = sqlCommand.Replace("{%Filter%}", savedFilter);

            //if game type is tournament, change "pokerhands" to "tourneyhands" and "tourneysummaries_id is null" to "tourneysummaries_id is not null"
            if (gameType == GameType.HoldemTournament)
            {
                sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);
            }

            RetrievingHands notificationWin = null;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin = new RetrievingHands();
                notificationWin.Show();
            }));

            // The query runs on the worker thread; only the window changes go through the
            // dispatcher.
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

            // Uses the rank filters captured with the last chart result, so the detail covers the
            // same boards as the chart.
            var handStrengthTable = BuildHandStrengthDetailTable(ds);

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin.Hide();

                var detailView = new HandStrengthDetail(handStrengthTable, bucket)
                {
                    Title = "Hand Strength Detail - Called C-Bet " + BucketLabel(bucket) + " of pot on Flop"
                };
                detailView.Show();
            }));
        }

        /// <summary>
        /// Sends the clicked bucket with action 1 to EquityVsRange on a pool thread.
        /// </summary>
        private void CallCBet_EquityVsRange_Handler(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 1; //call

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
            };
            ThreadPool.QueueUserWorkItem(new WaitCallback(EquityVsRange), args);
        }

        /// <summary>
        /// Reruns the actions query with the action and bucket instead of the two nulls used by
        /// PopulateCBetCharts. It converts the matching rows into category shares and opens the
        /// equity window for the flop.
        /// </summary>
        private void EquityVsRange(object args)
        {
            var parameters = (ExportOrShowHandsArguments)args;
            var bucket = parameters.Param1;
            var action = parameters.Param2;

            var sqlCommand = BelteLinDataAccess.BuildCBetActionsQuery(action, bucket);

            sqlCommand = sqlCommand.Replace("{%Filter%}", savedFilter);

            //if game type is tournament, change "pokerhands" to "tourneyhands" and "tourneysummaries_id is null" to "tourneysummaries_id is not null"
            if (gameType == GameType.HoldemTournament)
            {
                sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);
            }

            RetrievingHands notificationWin = null;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin = new RetrievingHands();
                notificationWin.Show();
            }));

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

            var range = BuildHandStrengthRangeTable(ds);

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin.Hide();
                var eqView = new EquityVsRange();
                eqView.Show(range, Street.Flop);
            }));
        }

        /// <summary>
        /// The raise chart's handlers mirror the call versions with action 2.
        /// </summary>
        private void RaiseCBet_ExportHands(object sender, RoutedEventArgs e)
        {
            string filename;

            if ((filename = Common.GetExportFilename()) != null)
            {
                var bucket = Convert.ToInt32(selectedDataPoint.XValue);
                var action = 2; //raise
                var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

                var args = new ExportOrShowHandsArguments()
                {
                    Param1 = bucket,
                    Param2 = action,
                    Param3 = handStrength,
                    Filename = filename
                };

                ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewActionFacingCBetHands), args);
            }
        }

        private void RaiseCBet_ViewHands(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 2; //raise
            var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            var viewer = new HandHistoryViewer();
            viewer.Title = "Raised " + BucketLabel(bucket) + " of pot C-Bet with " + Common.HandStrengthToString(Convert.ToInt32(selectedDataPoint.Tag));
            viewer.Show();

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
                Param3 = handStrength,
                Viewer = viewer
            };

            ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewActionFacingCBetHands), args);
        }

        private void RaiseCBet_ReplayHands(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 2; //raise
            var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
                Param3 = handStrength,
            };

            ThreadPool.QueueUserWorkItem(new WaitCallback(ReplayActionFacingCBetHands), args);
        }

        /// <summary>
        /// Detail for raised c-bets; only the action differs from the call version.
        /// </summary>
        private void RaiseCBet_DetailHands_Handler(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 2;

            var args = new ExportOrShowHandsArguments()
                {
                    Param1 = bucket,
                    Param2 = action,
                };
            ThreadPool.QueueUserWorkItem(new WaitCallback(RaiseCBet_DetailHands), args);
        }

        /// <summary>
        /// Same flow as CallCBet_DetailHands with the raise action and a raise title.
        /// </summary>
        private void RaiseCBet_DetailHands(object args)
        {
            var parameters = (ExportOrShowHandsArguments)args;

            var bucket = parameters.Param1;
            var action = parameters.Param2;

            var sqlCommand = BelteLinDataAccess.BuildCBetActionsDetailsQuery(Street.Flop, action, bucket);

            sqlCommand = sqlCommand.Replace("{%Filter%}", savedFilter);

            //if game type is tournament, change "pokerhands" to "tourneyhands" and "tourneysummaries_id is null" to "tourneysummaries_id is not null"
            if (gameType == GameType.HoldemTournament)
            {
                sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);
            }
            RetrievingHands notificationWin = null;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin = new RetrievingHands();
                notificationWin.Show();
            }));

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

            var handStrengthTable = BuildHandStrengthDetailTable(ds);

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin.Hide();

                var detailView = new HandStrengthDetail(handStrengthTable, bucket)
                {
                    Title = "Hand Strength Detail - Raised C-Bet " + BucketLabel(bucket) + " of pot on Flop"
                };
                detailView.Show();
            }));
        }

        /// <summary>
        /// Equity for the clicked raise bucket.
        /// </summary>
        private void RaiseCBet_EquityVsRange_Handler(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 2; //raise

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
            };
            ThreadPool.QueueUserWorkItem(new WaitCallback(EquityVsRange), args);
        }

        /// <summary>
        /// The c-bet chart's handlers use action 3, which keeps hands where a flop c-bet was made.
        /// </summary>
        private void CBet_ExportHands(object sender, RoutedEventArgs e)
        {
            string filename;

            if ((filename = Common.GetExportFilename()) != null)
            {
                var bucket = Convert.ToInt32(selectedDataPoint.XValue);
                var action = 3; //c-bet
                var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

                var args = new ExportOrShowHandsArguments()
                {
                    Param1 = bucket,
                    Param2 = action,
                    Param3 = handStrength,
                    Filename = filename
                };

                ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewActionFacingCBetHands), args);
            }
        }

        /// <summary>
        /// Opens a viewer titled with the bucket and strength, then fills it from a worker thread.
        /// </summary>
        private void CBet_ViewHands(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 3; //c-bet
            var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            var viewer = new HandHistoryViewer();
            viewer.Title = "C-Bet " + BucketLabel(bucket) + " of pot with " + Common.HandStrengthToString(Convert.ToInt32(selectedDataPoint.Tag));
            viewer.Show();

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
                Param3 = handStrength,
                Viewer = viewer
            };

            ThreadPool.QueueUserWorkItem(new WaitCallback(ExportOrViewActionFacingCBetHands), args);
        }

        /// <summary>
        /// Replays c-bet hands of the clicked bucket and strength.
        /// </summary>
        private void CBet_ReplayHands(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 3; //c-bet
            var handStrength = Convert.ToInt32(selectedDataPoint.Tag);

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
                Param3 = handStrength,
            };

            ThreadPool.QueueUserWorkItem(new WaitCallback(ReplayActionFacingCBetHands), args);
        }

        /// <summary>
        /// Detail for the c-bet chart with action 3.
        /// </summary>
        private void CBet_DetailHands_Handler(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 3;

            var args = new ExportOrShowHandsArguments()
                {
                    Param1 = bucket,
                    Param2 = action,
                };
            ThreadPool.QueueUserWorkItem(new WaitCallback(CBet_DetailHands), args);
        }

        /// <summary>
        /// Same flow as the call and raise detail methods with the c-bet action and title.
        /// </summary>
        private void CBet_DetailHands(object args)
        {
            var parameters = (ExportOrShowHandsArguments)args;

            var bucket = parameters.Param1;
            var action = parameters.Param2;

            var sqlCommand = BelteLinDataAccess.BuildCBetActionsDetailsQuery(Street.Flop, action, bucket);

            sqlCommand = sqlCommand.Replace("{%Filter%}", savedFilter);

            //if game type is tournament, change "pokerhands" to "tourneyhands" and "tourneysummaries_id is null" to "tourneysummaries_id is not null"
            if (gameType == GameType.HoldemTournament)
            {
                sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);
            }

            RetrievingHands notificationWin = null;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin = new RetrievingHands();
                notificationWin.Show();
            }));

            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

            var handStrengthTable = BuildHandStrengthDetailTable(ds);
           
            Dispatcher.BeginInvoke(new Action(() =>
            {
                notificationWin.Hide();

                var detailView = new HandStrengthDetail(handStrengthTable, bucket)
                {
                    Title = "Hand Strength Detail - Hands C-Bet " + BucketLabel(bucket) + " of pot on Flop"
                };
                detailView.Show();
            }));
        }

        /// <summary>
        /// Equity for the clicked c-bet bucket.
        /// </summary>
        private void CBet_EquityVsRange_Handler(object sender, RoutedEventArgs e)
        {
            var bucket = Convert.ToInt32(selectedDataPoint.XValue);
            var action = 3; //c-bet

            var args = new ExportOrShowHandsArguments()
            {
                Param1 = bucket,
                Param2 = action,
            };
            ThreadPool.QueueUserWorkItem(new WaitCallback(EquityVsRange), args);
        }
        
        /// <summary>
        /// Builds 200 rows keyed 0 to 199 by made-hand value, each with 17 counters. Index 0 counts
        /// matching hands; indexes 1 to 16 add up result columns 7 to 22, read as integers. A
        /// made-hand value outside 0 to 199 has no row, and the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, int[]> BuildHandStrengthDetailTable(DataSet ds)
        {
            var handStrengthTable = new Dictionary<int, int[]>();

            // Rows are created up front so every value has a zeroed row even when no hand has it.
            for (int i = 0; i < 200; i++ )
            {
                var row = new int[17];
                handStrengthTable.Add(i, row);
            }

            foreach ( DataRow dr in ds.Tables[0].Rows)
            {
                var card1 = FixCardRank(dr.Field<int>("flopcard1"));
                var card2 = FixCardRank(dr.Field<int>("flopcard2"));
                var card3 = FixCardRank(dr.Field<int>("flopcard3"));

                if(MatchesRankFilters(card1, card2, card3, rankFilters))
                { 
                    // 0 - 199
                    var madeHand = dr.Field<Int16>("madehandvalue");

                    // 16 summary categories + total
                    handStrengthTable[madeHand][0] = handStrengthTable[madeHand][0] + 1;

                    // Column 7 + i feeds counter 1 + i, so column 7 goes into counter 1. The
                    // columns are added, not tested, so each must hold an integer count.
                    for (int i = 0; i < 16; i++)
                    {
                        var idx = 7 + i;
                        var handCategory = dr.Field<int>(idx);
                        handStrengthTable[madeHand][1+i] = handStrengthTable[madeHand][1+i] + handCategory;
                    }
                }
            }

            return handStrengthTable;
        }

        /// <summary>
        /// Turns the rows that pass the board filter into the share of each of six hand categories,
        /// read from the boolean columns 10 to 15 in switch order. The divisor is the number of
        /// flags set, not the number of rows. Three rows flagged two pair, pair, and pair plus good
        /// draw give 4 flags, so pair is 0.5 and two pair and good draw are 0.25 each. With no
        /// flags set, every share is 0/0, which is NaN for doubles.
        /// </summary>
        private Dictionary<HandClassificationCategory, double> BuildHandStrengthRangeTable(DataSet ds)
        {
            var handStrengthTable = new Dictionary<HandClassificationCategory, double>();
            handStrengthTable.Add(HandClassificationCategory.TwoPairOrBetter, 0);
            handStrengthTable.Add(HandClassificationCategory.GoodDraw, 0);
            handStrengthTable.Add(HandClassificationCategory.TP_GKorBetter, 0);
            handStrengthTable.Add(HandClassificationCategory.TPWK, 0);
            handStrengthTable.Add(HandClassificationCategory.Pair, 0);
            handStrengthTable.Add(HandClassificationCategory.Nothing, 0);

            //holds the total number of matching
            double idx = 0;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                var card1 = FixCardRank(dr.Field<int>("flopcard1"));
                var card2 = FixCardRank(dr.Field<int>("flopcard2"));
                var card3 = FixCardRank(dr.Field<int>("flopcard3"));

                if (MatchesRankFilters(card1, card2, card3, rankFilters))
                {
                    // for each of the hand category flags
                    for (int i = 0; i < 6; i++)
                    {
                        bool handCategory;
                        handCategory = Convert.ToBoolean(dr[10 + i].ToString());
                        // sum the occurrences for each hand category occurance
                        if (handCategory)
                        {
                            switch (i)
                            {
                                case 0: // Two Pair or better
                                    handStrengthTable[HandClassificationCategory.TwoPairOrBetter] =
                                        handStrengthTable[HandClassificationCategory.TwoPairOrBetter] + 1;
                                    break;
                                case 1: // Good draw
                                    handStrengthTable[HandClassificationCategory.GoodDraw] =
                                        handStrengthTable[HandClassificationCategory.GoodDraw] + 1;
                                    break;
                                case 2: // Top Pair + TK or better
                                    handStrengthTable[HandClassificationCategory.TP_GKorBetter] =
                                        handStrengthTable[HandClassificationCategory.TP_GKorBetter] + 1;
                                    break;
                                case 3: // Top Pair + weak kicker
                                    handStrengthTable[HandClassificationCategory.TPWK] =
                                        handStrengthTable[HandClassificationCategory.TPWK] + 1;
                                    break;
                                case 4: // Pair
                                    handStrengthTable[HandClassificationCategory.Pair] =
                                        handStrengthTable[HandClassificationCategory.Pair] + 1;
                                    break;
                                case 5: // Nothing
                                    handStrengthTable[HandClassificationCategory.Nothing] =
                                        handStrengthTable[HandClassificationCategory.Nothing] + 1;
                                    break;
                            }
                            // increment the total
                            idx++;
                        }
                    }
                }
            }

            // convert the counts to percentage of total
            handStrengthTable[HandClassificationCategory.TwoPairOrBetter] =
                handStrengthTable[HandClassificationCategory.TwoPairOrBetter] / idx;
            handStrengthTable[HandClassificationCategory.GoodDraw] =
                handStrengthTable[HandClassificationCategory.GoodDraw] / idx;
            handStrengthTable[HandClassificationCategory.TP_GKorBetter] =
                handStrengthTable[HandClassificationCategory.TP_GKorBetter] / idx;
            handStrengthTable[HandClassificationCategory.TPWK] =
                handStrengthTable[HandClassificationCategory.TPWK] / idx;
            handStrengthTable[HandClassificationCategory.Pair] =
                handStrengthTable[HandClassificationCategory.Pair] / idx;
            handStrengthTable[HandClassificationCategory.Nothing] =
                handStrengthTable[HandClassificationCategory.Nothing] / idx;

            return handStrengthTable;
        }
        
        /// <summary>
        /// Draws one of the three hand-strength charts: eight stacked series per bucket plus a pie
        /// of the totals. action picks the handlers for the menu items: 1 for call, 2 for raise, 3
        /// for c-bet; any other value leaves the items without handlers. The tally arrays are read
        /// in a fixed order: series 0 takes index 5 and so on down to series 5 taking index 0, then
        /// series 6 and 7 take indexes 6 and 7.
        /// </summary>
        private void FillCallOrRaiseCBetChart(HistogramAndPieChart chart, SortedList<int, int[]> chartData, string title, int action)
        {
            chart.Title = title;
            chart.Subtitle = "";
            chart.Histogram.AxesX[0].Title = "% of Pot";
            chart.Visibility = Visibility.Visible;
            chart.ShowHistogram();
            chart.ClearHistogramData();

            // The old points are cleared before this check, so a null tally leaves an empty chart.
            if (chartData == null) return;

            var colMenu = new ContextMenu();
            colMenu.Background = Brushes.DarkGray;

            var menuExportHands = new MenuItem();
            menuExportHands.Header = "Export Hands...";
            menuExportHands.Foreground = Brushes.White;
            var exportIcon = new Image();
            exportIcon.Source = new BitmapImage(Common.SaveIconUri);
            menuExportHands.Icon = exportIcon;

            var menuViewHands = new MenuItem();
            menuViewHands.Header = "View Hands...";
            menuViewHands.Foreground = Brushes.White;

            var menuReplayHands = new MenuItem();
            menuReplayHands.Header = "Replay Hands...";
            menuReplayHands.Foreground = Brushes.White;
            var replayIcon = new Image();
            replayIcon.Source = new BitmapImage(Common.ReplayIconUri);
            menuReplayHands.Icon = replayIcon;

            var menuHandStrengthDetail = new MenuItem();
            menuHandStrengthDetail.Header = "Hand Strength Detail...";
            menuHandStrengthDetail.Foreground = Brushes.White;
            var detailsIcon = new Image();
            detailsIcon.Source = new BitmapImage(Common.DetailsIconUri);
            menuHandStrengthDetail.Icon = detailsIcon;

            var menuEquityVsRange = new MenuItem();
            menuEquityVsRange.Header = "Equity versus Range...";
            menuEquityVsRange.Foreground = Brushes.White;
            var equityIcon = new Image();
            equityIcon.Source = new BitmapImage(Common.EquityVsRangeIconUri);
            menuEquityVsRange.Icon = equityIcon;
            
            switch (action)
            {
                case 1: //call
                    menuExportHands.Click += CallCBet_ExportHands;
                    menuViewHands.Click += CallCBet_ViewHands;
                    menuReplayHands.Click += CallCBet_ReplayHands;
                    menuHandStrengthDetail.Click += CallCBet_DetailHands_Handler;
                    menuEquityVsRange.Click += CallCBet_EquityVsRange_Handler;
                    break;
                case 2: //raise
                    menuExportHands.Click += RaiseCBet_ExportHands;
                    menuViewHands.Click += RaiseCBet_ViewHands;
                    menuReplayHands.Click += RaiseCBet_ReplayHands;
                    menuHandStrengthDetail.Click += RaiseCBet_DetailHands_Handler;
                    menuEquityVsRange.Click += RaiseCBet_EquityVsRange_Handler;
                    break;
                case 3: //c-bet
                    menuExportHands.Click += CBet_ExportHands;
                    menuViewHands.Click += CBet_ViewHands;
                    menuReplayHands.Click += CBet_ReplayHands;
                    menuHandStrengthDetail.Click += CBet_DetailHands_Handler;
                    menuEquityVsRange.Click += CBet_EquityVsRange_Handler;
                    break;
            }

            colMenu.Items.Add(menuExportHands);
            colMenu.Items.Add(menuViewHands);
            colMenu.Items.Add(menuReplayHands);
            colMenu.Items.Add(menuHandStrengthDetail);

            // The equity item is added only when that feature is licensed; its handler is attached
            // either way.
            if (LicenseManager.IsFeatureLicensed(LicensedFeatures.EquityVsRangeCalculator))
            {
                colMenu.Items.Add(menuEquityVsRange);
            }

            // Hand variables
            int lastCBet = -1;
            // Per-category totals over the buckets visited, used by the pie and subtitle.
            int[] handStrengthSummary = new int[8];
            int totalHands = 0;
            double maxValue = 0;

            foreach (KeyValuePair<int, int[]> rec in chartData)
            {
                double val = rec.Key;

                // get the total number of qualifying hands
                for (int i = 0; i < 8; i++)
                {
                    // As in the facing chart, totals are added before the break tests, so a bucket
                    // that stops the loop still counts in the pie.
                    handStrengthSummary[i] += rec.Value[i];
                    totalHands += rec.Value[i];
                }

                //handle missing entries
                while (val > lastCBet + 1)
                {
                    //call or raise hand strength and pie chart pull from the same data set, hence inserting data into all buckets
                    chart.AddHistogramPlaceholderDataPoint(0, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(1, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(2, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(3, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(4, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(5, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(6, lastCBet + 1, BucketLabel(lastCBet + 1));
                    chart.AddHistogramPlaceholderDataPoint(7, lastCBet + 1, BucketLabel(lastCBet + 1));
                    lastCBet = lastCBet + 1; //increment to keep up, just added data point for that last cbet

                    if (lastCBet >= 25) break;
                }
                // Same placeholder filling and bucket-25 limit as the facing chart; placeholders
                // in all eight series keep the stacked bars aligned.
                if (lastCBet >= 25) break;

                // Sum of this bucket's eight counters, used as the denominator in percentage mode;
                // a hand with several flags counts once per flag. For counters 2, 1, 0, 3, 0, 4,
                // 0, 0 the total is 10, so the two-pair-or-better series (index 5) is 40%.
                double bucketTotal = 0;

                for (int i = 0; i < 8; i++)
                {
                    bucketTotal += rec.Value[i];
                }

                maxValue = Math.Max(maxValue, bucketTotal);

                // Two Pair or Better (value is rec.Value[5])
                double occurances = Convert.ToDouble(rec.Value[5]);
                DataPoint dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = occurances / (chart.ShowYAxisAsPercentage ? bucketTotal : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory1_Name, occurances / bucketTotal, occurances);
                dataPoint.Color = Common.LegendHandStrengthCategory1Color;
                // Tag is the tally index plus one, 1 to 8, so a clicked segment never carries 0,
                // which GetCBetActionsHandsList treats as no strength filter.
                dataPoint.Tag = 6;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[0].DataPoints.Add(dataPoint);

                // Good Draw
                occurances = Convert.ToDouble(rec.Value[4]);
                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = occurances / (chart.ShowYAxisAsPercentage ? bucketTotal : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory2_Name, occurances / bucketTotal, occurances);
                dataPoint.Color = Common.LegendHandStrengthCategory2Color;
                dataPoint.Tag = 5;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[1].DataPoints.Add(dataPoint);


                // Top Pair + TK or better
                occurances = Convert.ToDouble(rec.Value[3]);
                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = occurances / (chart.ShowYAxisAsPercentage ? bucketTotal : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory3_Name, occurances / bucketTotal, occurances);
                dataPoint.Color = Common.LegendHandStrengthCategory3Color;
                dataPoint.Tag = 4;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[2].DataPoints.Add(dataPoint);

                // Top Pair + Weak Kicker
                occurances = Convert.ToDouble(rec.Value[2]);
                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = occurances / (chart.ShowYAxisAsPercentage ? bucketTotal : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory4_Name, occurances / bucketTotal, occurances);
                dataPoint.Color = Common.LegendHandStrengthCategory4Color;
                dataPoint.Tag = 3;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[3].DataPoints.Add(dataPoint);

                // Pair
                occurances = Convert.ToDouble(rec.Value[1]);
                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = occurances / (chart.ShowYAxisAsPercentage ? bucketTotal : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory5_Name, occurances / bucketTotal, occurances);
                dataPoint.Color = Common.LegendHandStrengthCategory5Color;
                dataPoint.Tag = 2;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[4].DataPoints.Add(dataPoint);

                // Nothing
                occurances = Convert.ToDouble(rec.Value[0]);
                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = occurances / (chart.ShowYAxisAsPercentage ? bucketTotal : 100) * 100;
                dataPoint.ToolTipText = String.Format("{0} {1:P0} ({2} hands)", Common.HandStrengthCategory6_Name, occurances / bucketTotal, occurances);
                dataPoint.Color = Common.LegendHandStrengthCategory6Color;
                dataPoint.Tag = 1;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[5].DataPoints.Add(dataPoint);

                // Unknown (Won)
                occurances = Convert.ToDouble(rec.Value[6]);
                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = occurances / (chart.ShowYAxisAsPercentage ? bucketTotal : 100) * 100;
                dataPoint.ToolTipText = String.Format("Unknown (Won) {0:P0} ({1} hands)", occurances / bucketTotal, occurances);
                dataPoint.Color = Common.LegendUnknown_WonBrush;
                dataPoint.Tag = 7;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[6].DataPoints.Add(dataPoint);

                // Unknown (Folded)
                occurances = Convert.ToDouble(rec.Value[7]);
                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = BucketLabel(val);
                dataPoint.XValue = val;
                dataPoint.YValue = occurances / (chart.ShowYAxisAsPercentage ? bucketTotal : 100) * 100;
                dataPoint.ToolTipText = String.Format("Unknown (Folded) {0:P0} ({1} hands)", occurances / bucketTotal, occurances);
                dataPoint.Color = Common.LegendUnknown_FoldedBrush;
                dataPoint.Tag = 8;
                dataPoint.ContextMenu = colMenu;
                dataPoint.MouseRightButtonUp += dp_MouseRightButtonUp;
                chart.Histogram.Series[7].DataPoints.Add(dataPoint);

                // Once a bucket of 40 or above has been drawn, the loop ends.
                lastCBet = Convert.ToInt32(val);

                if (lastCBet >= 40) break;
            }

            if (chart.ShowYAxisAsPercentage)
            {
                chart.Histogram.AxesY[0].Title = "Percentage";
                chart.Histogram.AxesY[0].AxisMaximum = 100;
            }
            else
            {
                chart.Histogram.AxesY[0].Title = "Hand Count";
                // Count mode uses the largest bucket total as the axis top so the tallest stacked
                // bar fits.
                chart.Histogram.AxesY[0].AxisMaximum = maxValue;
            }

            //pie chart
            chart.ClearPieChartData();
            {
                // Slices follow the same reordering as the series, so the first slice is index 5.
                DataPoint dataPoint = new DataPoint();
                dataPoint.AxisXLabel = Common.HandStrengthCategory1_Name;
                dataPoint.YValue = handStrengthSummary[5];
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendHandStrengthCategory1Color;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = Common.HandStrengthCategory2_Name;
                dataPoint.YValue = handStrengthSummary[4];
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendHandStrengthCategory2Color;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = Common.HandStrengthCategory3_Name;
                dataPoint.YValue = handStrengthSummary[3];
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendHandStrengthCategory3Color;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = Common.HandStrengthCategory4_Name;
                dataPoint.YValue = handStrengthSummary[2];
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendHandStrengthCategory4Color;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = Common.HandStrengthCategory5_Name;
                dataPoint.YValue = handStrengthSummary[1];
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendHandStrengthCategory5Color;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = Common.HandStrengthCategory6_Name;
                dataPoint.YValue = handStrengthSummary[0];
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendHandStrengthCategory6Color;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = "Unknown (Won)";
                dataPoint.YValue = handStrengthSummary[6];
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendUnknown_WonBrush;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                dataPoint = new DataPoint();
                dataPoint.AxisXLabel = "Unknown (Folded)";
                dataPoint.YValue = handStrengthSummary[7];
                dataPoint.LabelText = "#AxisXLabel (#Percentage%)";
                dataPoint.ToolTipText = "#AxisXLabel #Percentage% (#YValue hands)";
                dataPoint.Color = Common.LegendUnknown_FoldedBrush;
                chart.Pie.Series[0].DataPoints.Add(dataPoint);

                // Counts flags, not distinct hands, over the buckets visited.
                chart.Subtitle = String.Format("{0:N0} occurances", totalHands);
            }
        }

        /// <summary>
        /// Buckets are 5% of the pot wide: bucket 3 gives "15-20%" and bucket 0 gives "0-5%".
        /// </summary>
        private String BucketLabel(double bucket)
        {
            return String.Format("{0}-{1}%", bucket * 5, (bucket + 1) * 5);
        }

        #endregion

        #region Events

        /// <summary>
        /// The y-axis handlers redraw from the cached tallies without querying again. Each does
        /// nothing until the first result set has created its list.
        /// </summary>
        private void ActionCBetYAxis_Changed_Handler(Object sender, RoutedEventArgs args)
        {
            if (CBetStrength != null)
            {
                FillCallOrRaiseCBetChart(ActionCBet, CBetStrength, "Hand Strength of C-Bets", 3);
            }
        }

        /// <summary>
        /// The facing-c-bet data is redrawn into ActionFold, the container PopulateCBetCharts
        /// targets.
        /// </summary>
        private void ActionFacingCBetYAxis_Changed_Handler(Object sender, RoutedEventArgs args)
        {
            if (ActionFacingCBet != null)
            {
                FillActionFacingCBetChart(ActionFold, ActionFacingCBet);
            }
        }

        private void ActionCallYAxis_Changed_Handler(Object sender, RoutedEventArgs args)
        {
            if (CallCBetStrength != null)
            {
                FillCallOrRaiseCBetChart(ActionCall, CallCBetStrength, "Hand Strength of C-Bet Calls", 1);
            }
        }

        private void ActionRaiseYAxis_Changed_Handler(Object sender, RoutedEventArgs args)
        {
            if (RaiseCBetStrength != null)
            {
                FillCallOrRaiseCBetChart(ActionRaise, RaiseCBetStrength, "Hand Strength of C-Bet Raises", 2);
            }
        }

        /// <summary>
        /// Converts a database rank, where ace is 1, to the scale the rank filters compare against.
        /// Ace becomes 14 and then 13, king 13 becomes 12, and a two becomes 1, so ace sorts above
        /// king.
        /// </summary>
        private Int32 FixCardRank(Int32 rankIn)
        {
            // coercing Ace to be 14 instead of 1 so that query results are in descending order

            var rankOut = rankIn;

            if (rankIn == 1) rankOut = 14;

            // The database returns card rank data as 1 - 13. However, tables store rank data in
            // as 0 - 12 so converting by subtracting 1.
            return rankOut - 1;
        }

        /// <summary>
        /// Fills the stake and site lists on the first successful load only, since WPF can raise
        /// Loaded again each time the control re-enters the visual tree. A swallowed exception
        /// leaves isLoaded false, so the next Loaded tries again.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!isLoaded)
                {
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
        /// Gives the verb used in viewer titles; action 3 and any other value get an empty string.
        /// </summary>
        private string ActionToString(int action)
        {
            switch (action)
            {
                case 0:
                    return "Folded";
                case 1:
                    return "Called";
                case 2:
                    return "Raised";
                default:
                    return "";
            }
        }
        #endregion
        #region DataSetFilledEventArgs class

        /// <summary>
        /// Event data for DataSetFilled. This class uses the constructor that takes a chart
        /// container; the other constructor leaves the container null and keeps both display flags
        /// at their default of true.
        /// </summary>
        public class DataSetFilledEventArgs : EventArgs
        {
            private DataSet ds;
            public HistogramAndPieChart chartContainer;
            private Chart barChart;
            private Chart pieChart;
            public Boolean showHistogram = true;
            public Boolean showPie = true;

            public DataSetFilledEventArgs(DataSet filledDataSet, Chart barChart, Chart pieChart)
            {
                this.ds = filledDataSet;
                this.barChart = barChart;
                this.pieChart = pieChart;
            }
            public DataSetFilledEventArgs(DataSet filledDataSet, HistogramAndPieChart chartContainer, Boolean showHistogram, Boolean showPie)
            {
                this.ds = filledDataSet;
                this.chartContainer = chartContainer;
                this.showHistogram = showHistogram;
                this.showPie = showPie;
            }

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

        #endregion
    }
}
