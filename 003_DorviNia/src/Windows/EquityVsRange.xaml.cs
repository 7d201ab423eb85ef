/*
 * Computes the hero's equity against an opponent range in a WPF window. The opponent's preflop
 * starting hands come from a SQL query built by BuildFilter and run on a background thread.
 * DataSetFilled_Handler turns the returned rows into a 13x13 count grid, and
 * BuildWeightedStartingHandRange turns that grid into weights. Once two hole cards, a board of at
 * least three cards and the grid are all present, ValidateInputsAndCalculate queues
 * CalculateEquity on the thread pool; it enumerates every villain hand and runout, weights the
 * outcomes by starting-hand weight and by the range's category shares, and posts the results back
 * to the UI thread. The results pie and the per-category hand chart read the stored _results and
 * _resultsByCategory, and the run counter _calculationRun makes superseded runs discard their
 * results.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using HoldemHand;
using NpgsqlTypes;
using Visifire.Charts;
using Path = System.Windows.Shapes.Path;

#endregion

namespace DorviNia.Windows
{
    public partial class EquityVsRange : Window
    {
        /// <summary>
        /// Holds the last non-empty fragment produced by BuildFilter; it is not reset when the
        /// filter comes out empty.
        /// </summary>
        private string savedFilter = string.Empty;
        private string savedPreflopAction = string.Empty;
        /// <summary>
        /// Opponent range as given to Show, mapping each hand classification category to its share,
        /// which the pie shows as a percentage; CalculateEquity uses these shares to reweight
        /// per-category outcomes.
        /// </summary>
        private Dictionary<HandClassificationCategory, double> _range;
        private Street _street;
        /// <summary>
        /// Hero's hole cards as a 64-bit mask with one bit set per card index, built from
        /// _myHandCardList; zero means no hand is chosen.
        /// </summary>
        private ulong _myHand;
        /// <summary>
        /// Card indices returned by the card selector; null until a valid pair is picked, and
        /// checked by ValidateInputsAndCalculate.
        /// </summary>
        private List<int> _myHandCardList;
        /// <summary>
        /// Known board cards as a mask in the same form as _myHand; CalculateEquity passes it as
        /// the shared cards that every runout must contain.
        /// </summary>
        private ulong _board;
        /// <summary>
        /// Three to five board card indices, or null; the count also decides which street is handed
        /// to the hand classifier.
        /// </summary>
        private List<int> _boardCardList;
        /// <summary>
        /// Per-hand results from the last finished calculation, keyed by the integer value of the
        /// HoldemHand 169 starting-hand enum; LayoutHandChart reads entries 0 to 168.
        /// </summary>
        private Dictionary<int, CategorizedPocketHandResult> _results;

        public EquityVsRange()
        {
            InitializeComponent();
            // Loads the shared control styles from the HoldemVision assembly's resource dictionary
            // through a pack URI.
            Resources.Source =
                new Uri("pack://application:,,,/HoldemVision;component/resources/ControlResources.xaml");
            // Lets keyboard input reach this WPF window when it is opened modelessly from a
            // Windows Forms message loop.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(this);
        }

        /// <summary>
        /// Entry point for callers. The range and street are stored, the window shown and the range
        /// pie drawn only when the equity calculator feature is licensed; otherwise a message box
        /// appears and the window is not shown.
        /// </summary>
        public void Show(Dictionary<HandClassificationCategory, double> range, Street street)
        {
            if (LicenseManager.IsFeatureLicensed(LicensedFeatures.EquityVsRangeCalculator))
            {
                _range = range;
                _street = street;

                Show();
                FillOpponentRangePie();
            }
            else
            {
                MessageBox.Show("This feature is only available with Hold'em Vision PRO", "Hold'em Vision",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Hides the previous equity figures, results pie, game count and hand chart; it runs
        /// whenever cards change and before each new calculation, so stale numbers never sit beside
        /// new inputs.
        /// </summary>
        private void ClearResults()
        {
            HeroEquityLabel.Visibility = Visibility.Collapsed;
            HeroEquityTextBox.Text = string.Empty;
            OpponentEquityLabel.Visibility = Visibility.Collapsed;
            OpponentEquityTextBox.Text = string.Empty;
            ResultsPieChart.Visibility = Visibility.Hidden;
            GameCountText.Text = string.Empty;

            CardGridLabel.Text = string.Empty;
            CardGrid.Children.Clear();
        }

        #region Control event handling

        /// <summary>
        /// Fills the game-stakes and poker-site combo boxes that BuildFilter later reads by
        /// selected index.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Load filter controls with correct info
            BelteLinDataAccess.Instance().LoadGameTypes(GameSelection.GameStakes);
            BelteLinDataAccess.Instance().LoadSiteTypes(GameSelection.PokerSites);
        }

        /// <summary>
        /// Reveals the backdrop of the scenario area once any input (hole cards, board or range)
        /// has been supplied.
        /// </summary>
        private void ShowResultsInputBackground()
        {
            ResultsSeparator.Visibility = Visibility.Visible;
            ScenarioOverviewBackground.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Draws one pie slice per range category, sized by its share and tagged with the category;
        /// _range must already be set, as Show does before calling this.
        /// </summary>
        private void FillOpponentRangePie()
        {
            RangePieChart.Visibility = Visibility.Visible;
            // Clearing first keeps repeated calls from stacking duplicate slices.
            RangePieChart.Series[0].DataPoints.Clear();

            foreach (HandClassificationCategory category in _range.Keys)
            {
                var dp = new DataPoint();
                dp.AxisXLabel = Common.GetEnumValueDescription(category);
                dp.YValue = _range[category];
                dp.Color = Common.ColorForCategory(category);
                dp.ToolTipText = string.Format("{0} is {1:P0} of opponent range", Common.GetEnumValueDescription(category), _range[category]);
                dp.LabelText = string.Format("{0}\n{1:P0}", Common.GetEnumValueDescription(category), _range[category]);
                dp.Tag = category;
                RangePieChart.Series[0].DataPoints.Add(dp);
            }
        }

        /// <summary>
        /// Lets the user pick two hole cards, mirrors them in both the input and the results tabs,
        /// rebuilds _myHand, and then revalidates, so a calculation starts as soon as all inputs
        /// exist.
        /// </summary>
        private void SelectMyHand_Click(object sender, RoutedEventArgs e)
        {
            var cardSelector = new CardSelector();
            List<int> cards = cardSelector.SelectCards(2, 2, _boardCardList, _myHandCardList);

            // A cancelled or incomplete selection falls to the else branch, which clears the hand
            // so validation marks it as missing.
            if (cards != null && cards.Count == 2)
            {
                MyCard1.Card = cards[0];
                MyCard2.Card = cards[1];
                MyCard1.Visibility = Visibility.Visible;
                MyCard2.Visibility = Visibility.Visible;
                HeroHandLabel.Visibility = Visibility.Visible;

                MyCard11.Card = cards[0];
                MyCard12.Card = cards[1];
                MyCard11.Visibility = Visibility.Visible;
                MyCard12.Visibility = Visibility.Visible;
                ResultsTabHandCards.Visibility = Visibility.Visible;

                ClearResults();

                // Each card index becomes one bit; cards 0 and 13, for example, give 1 | 8192 =
                // 8193.
                _myHand = 0;

                foreach (int handCard in cards)
                {
                    _myHand |= 1ul << handCard;
                }

                _myHandCardList = cards;

                ShowResultsInputBackground();
            }
            else
            {
                _myHand = 0;
                _myHandCardList = null;
            }

            // Runs in both branches, so the valid and invalid markers always reflect the latest
            // choice.
            ValidateInputsAndCalculate();
        }

        /// <summary>
        /// Follows the same flow as SelectMyHand_Click for a board of three to five cards; slots
        /// beyond the chosen count are collapsed in both tabs, so a shorter board does not leave an
        /// old turn or river card showing.
        /// </summary>
        private void SelectBoardCards_Click(object sender, RoutedEventArgs e)
        {
            var cardSelector = new CardSelector();
            List<int> cards = cardSelector.SelectCards(3, 5, _myHandCardList, _boardCardList);

            // Fewer than three cards, or a cancelled selection, clears the board.
            if (cards != null && cards.Count >= 3)
            {
                BoardCard1.Card = cards[0];
                BoardCard2.Card = cards[1];
                BoardCard3.Card = cards[2];
                BoardCard1.Visibility = Visibility.Visible;
                BoardCard2.Visibility = Visibility.Visible;
                BoardCard3.Visibility = Visibility.Visible;
                BoardLabel.Visibility = Visibility.Visible;

                BoardCard11.Card = cards[0];
                BoardCard12.Card = cards[1];
                BoardCard13.Card = cards[2];
                BoardCard11.Visibility = Visibility.Visible;
                BoardCard12.Visibility = Visibility.Visible;
                BoardCard13.Visibility = Visibility.Visible;
                ResultsTabBoardCards.Visibility = Visibility.Visible;

                // A flop hides both the turn and river slots; a turn hides only the river slot.
                if (cards.Count >= 4)
                {
                    BoardCard4.Card = cards[3];
                    BoardCard4.Visibility = Visibility.Visible;
                    BoardCard14.Card = cards[3];
                    BoardCard14.Visibility = Visibility.Visible;

                    if (cards.Count == 5)
                    {
                        BoardCard5.Card = cards[4];
                        BoardCard5.Visibility = Visibility.Visible;
                        BoardCard15.Card = cards[4];
                        BoardCard15.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        BoardCard5.Visibility = Visibility.Collapsed;
                        BoardCard15.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    BoardCard4.Visibility = Visibility.Collapsed;
                    BoardCard5.Visibility = Visibility.Collapsed;
                    BoardCard14.Visibility = Visibility.Collapsed;
                    BoardCard15.Visibility = Visibility.Collapsed;
                }

                ClearResults();

                // Set up board bitmask
                _board = 0;

                foreach (int boardCard in cards)
                {
                    _board |= 1ul << boardCard;
                }

                ShowResultsInputBackground();

                _boardCardList = cards;
            }
            else
            {
                _board = 0;
                _boardCardList = null;
            }

            ValidateInputsAndCalculate();
        }

        /// <summary>
        /// Starts the opponent range query. It records one outstanding query so UpdateQueryButton
        /// swaps the button for the progress display, captures the connection string for the worker
        /// thread, and then builds and launches the SQL.
        /// </summary>
        private void QueryButton_Click(object sender, RoutedEventArgs e)
        {
            queriesToRun = 1;
            UpdateQueryButton();

            connectionString = Common.Instance().ConnectionString;

            // Opponent range
            PopulatePreflopRange();
        }

        #endregion

        #region Opponent Preflop Range query generation

        /// <summary>
        /// Selects the opponent's hole cards for every matching hand. The database numbers cards 1
        /// to 52, and the SQL splits each into a rank of 1 to 13 (a remainder of 0 becomes 13) and
        /// a suit of (card - 1) / 13, so card 14 gives rank 1, suit 1. DataSetFilled_Handler reads
        /// these by column position: columns 2 and 4 are the ranks, 3 and 5 the suits.
        /// </summary>
        private void PopulatePreflopRange()
        {
            string sqlCommand =
                "select positiontype_id, sawflopastype_id,\r\n                                    case when holecard1int % 13 = 0 then 13 else holecard1int % 13 end as holecard1, (holecard1int-1) / 13 as holecard1suit,\r\n                                    case when holecard2int % 13 = 0 then 13 else holecard2int % 13 end as holecard2, (holecard2int-1) / 13 as holecard2suit,\r\n                                    holecard1int, holecard2int\r\n                                  from playerhandscashkeycolumns as PH \r\n                                    join playerhandscashmisc as PM on PH.playerhand_id = PM.playerhand_id\r\n                                    join players as P on PH.player_id = P.player_id\r\n                                    join pokerhands on PH.pokerhand_id = pokerhands.pokerhand_id\r\n                                    join gametypes on PH.gametype_id = gametypes.gametype_id\r\n                                  where\r\n                                    PH.holecard1int > 0 {%Filter%} ";
            // A non-empty filter always starts with " and ", so it attaches directly after the
            // holecard1int > 0 condition.
            sqlCommand = sqlCommand.Replace("{%Filter%}", BuildFilter());

            // No chart container is passed, so the handler skips its chart-visibility step.
            DoAsyncQuery2(sqlCommand, null);
        }

        /// <summary>
        /// Builds the extra WHERE conditions from the game, site, player-count, date, player-name,
        /// player-stat and preflop-action controls. Every part gets an " and " prefix, so the
        /// result is either empty or a chain that attaches straight onto an existing condition.
        /// </summary>
        private string BuildFilter()
        {
            var filterParts = new List<string>();

            // A fixed en-US culture makes decimal thresholds format with a period, such as 22.5,
            // whatever the user's locale, so the SQL stays parseable.
            var en_us = new CultureInfo("en-US");

            // gametype
            if (GameSelection.GameStakes.SelectedIndex > 0)
            {
                // Index 0 is treated as no selection; otherwise the item's Tag is the id written
                // into the SQL.
                var gamecbi = (ComboBoxItem) GameSelection.GameStakes.SelectedItem;
                filterParts.Add(" PH.gametype_id = " + gamecbi.Tag + " ");
            }

            // sitetype
            if (GameSelection.PokerSites.SelectedIndex > 0)
            {
                var sitecbi = (ComboBoxItem) GameSelection.PokerSites.SelectedItem;
                filterParts.Add(" pokerhands.site_id = " + sitecbi.Tag + " ");
            }

            // numplayers
            if (GameSelection.PlayerCountFilter.Length > 0)
            {
                // PlayerCountFilter is appended as it is, so it must already be a complete
                // condition.
                filterParts.Add(GameSelection.PlayerCountFilter);
            }

            // dates (only when they differ from the default span)
            var startDate = new NpgsqlDate(GameSelection.StartDate.SelectedDate.Value);
            // Both pickers need a date, because .Value on an empty nullable selection throws.
            var endDate = new NpgsqlDate(GameSelection.EndDate.SelectedDate.Value);

            // The date bounds are left out only when the end date is today and the start date
            // equals the default parsed here.
            if (endDate != NpgsqlDate.Today || startDate != new NpgsqlDate(DateTime.Parse("1/1/1990")))
            {
                filterParts.Add(
                    " pokerhands.handtimestamp >= '" + startDate + "' ");
                filterParts.Add(
                    " pokerhands.handtimestamp <= '" + endDate + "' ");
            }

            // Names to exclude are split by CSVParser; empty entries add neither a condition nor
            // an AND.
            List<string> stringParts = CSVParser.Parser(PlayerSelection.ExcludePlayers.Text);

            // excluded players (if any)
            if (stringParts.Count > 0)
            {
                string excluded = "";

                // Empty entries are skipped, and no separator is added for them.
                foreach (string toExclude in stringParts)
                {
                    if (excluded.Length > 0 && toExclude.Length > 0)
                    {
                        excluded += " AND ";
                    }

                    if (toExclude.Length > 0)
                    {
                        // Single quotes are doubled so a name containing one stays inside the SQL
                        // string literal; names A and B give ( P.playername != 'A' AND
                        // P.playername != 'B') .
                        excluded += "P.playername != '" + toExclude.Replace("'", "''") + "'";
                    }
                }

                if (excluded.Length > 0)
                {
                    // The group is added only when at least one non-empty name survived.
                    filterParts.Add("( " + excluded + ") ");
                }
            }

            // Included names are joined with OR, so a hand matches if its player is any of them,
            // while the whole group is ANDed with the other filters.
            stringParts = CSVParser.Parser(PlayerSelection.IncludePlayers.Text);
            // included players (if any)
            {
                if (stringParts.Count > 0)
                {
                    string included = "";

                    foreach (string toExclude in stringParts)
                    {
                        if (included.Length > 0 && toExclude.Length > 0)
                        {
                            included += " OR ";
                        }

                        if (toExclude.Length > 0)
                        {
                            included += " P.playername = '" + toExclude.Replace("'", "''") + "' ";
                        }
                    }

                    if (included.Length > 0)
                    {
                        filterParts.Add("( " + included + ") ");
                    }
                }

                // stats filter
                {
                    // The player-stats subquery is added only when at least one bound differs from
                    // its open default of 0 or 100.
                    if (PlayerSelection.MinVPIP > 0 || PlayerSelection.MaxVPIP < 100 || PlayerSelection.MinPFR > 0 ||
                        PlayerSelection.MaxPFR < 100 || PlayerSelection.MinAF > 0 || PlayerSelection.MaxAF < 100)
                    {
                        // Keeps players whose summed monthly totals exceed MinHands hands; each
                        // active bound then adds a HAVING condition on the same sums.
                        string include = @"P.player_id in (
                    select cp.player_id
                    from compiledresults_month cp
                    join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id
                    group by cp.player_id having sum(totalhands) > {%MinHands%} ";

                        include = include.Replace("{%MinHands%}", PlayerSelection.MinHands.ToString());

                        if (PlayerSelection.MinVPIP > 0)
                        {
                            // VPIP and PFR are compared as percentages of total hands; 30 VPIP
                            // hands out of 120 give 25.0.
                            include += string.Format(en_us, " and 100.0*SUM(vpiphands)/SUM(totalhands) > {0:0.0} ",
                                                      PlayerSelection.MinVPIP);
                        }
                        if (PlayerSelection.MaxVPIP < 100)
                        {
                            include += string.Format(en_us, " and 100.0*SUM(vpiphands)/SUM(totalhands) < {0:0.0} ",
                                                      PlayerSelection.MaxVPIP);
                        }

                        if (PlayerSelection.MinPFR > 0)
                        {
                            include += string.Format(en_us, " and 100.0*SUM(pfrhands)/SUM(totalhands) > {0:0.0} ",
                                                      PlayerSelection.MinPFR);
                        }
                        if (PlayerSelection.MaxPFR < 100)
                        {
                            include += string.Format(en_us, " and 100.0*SUM(pfrhands)/SUM(totalhands) < {0:0.0} ",
                                                      PlayerSelection.MaxPFR);
                        }

                        if (PlayerSelection.MinAF > 0)
                        {
                            // Aggression is bets over calls, and the 0.01 added to calls keeps a
                            // player with no calls from dividing by zero.
                            include += string.Format(en_us,
                                                      " and SUM(totalbets)/(SUM(totalcalls) + 0.01) >= {0:0.0} ",
                                                      PlayerSelection.MinAF);
                        }
                        if (PlayerSelection.MaxAF < 100)
                        {
                            include += string.Format(en_us,
                                                      " and SUM(totalbets)/(SUM(totalcalls) + 0.01) <= {0:0.0} ",
                                                      PlayerSelection.MaxAF);
                        }

                        // Closes the parenthesis opened by "P.player_id in (".
                        include += ") ";
                        filterParts.Add(include);
                    }

                    // preflop action
                    if (PreflopAction.PreflopActionFilter().Length > 0)
                    {
                        filterParts.Add(PreflopAction.PreflopActionFilter());
                    }

                    // put everything in a big WHERE chunk
                    string finalResult = "";

                    // With no parts the method returns an empty string and leaves savedFilter
                    // unchanged.
                    if (filterParts.Count == 0)
                    {
                        return "";
                    }

                    foreach (string filterPart in filterParts)
                    {
                        // Every part, including the first, gets the " and " prefix.
                        finalResult += " and " + filterPart;
                    }

                    savedFilter = finalResult;

                    return finalResult;
                }
            }
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Draws a 13x13 grid of coloured squares on the named canvas, with rank labels along the
        /// top and the left. Row and column 0 carry the A label, matching the grid from
        /// DataSetFilled_Handler, where index 0 is the highest rank.
        /// </summary>
        private void DrawHandWeightChart(double[,] weightMatrix, string canvasName)
        {
            int spacing = 2;
            var gridDisplay = (Canvas) FindName(canvasName);
            gridDisplay.Children.Clear();
            gridDisplay.Visibility = Visibility.Visible;

            // set width/height for each square accounting for 1 pixel borders
            double squareWidth = ((gridDisplay.Width - (14*spacing))/15);

            // Cells are coloured by weight divided by this maximum, so the heaviest cell reaches
            // 1.0; an all-zero grid makes every ratio NaN, which ColorHandWeight maps to its dark
            // fallback.
            double maxValue = MaxMatrix(weightMatrix);

            // draw squares for starting hand chart
            for (int row = 0; row <= 12; row++)
            {
                for (int col = 0; col <= 12; col++)
                {
                    var rect = new Rectangle();

                    rect.SetValue(FrameworkElement.WidthProperty, squareWidth);
                    rect.SetValue(FrameworkElement.HeightProperty, squareWidth);

                    // Cells start one square width plus one gap in from each edge, leaving the
                    // first row and column for labels; cell (0,0) sits at (w + 2, w + 2), where w
                    // = (canvas width - 28) / 15.
                    rect.SetValue(Canvas.TopProperty, ((row + 1)*squareWidth) + ((row+1) * spacing));
                    rect.SetValue(Canvas.LeftProperty, ((col + 1) * squareWidth) + ((col + 1)  * spacing));

                    rect.Fill = ColorHandWeight(weightMatrix[row, col]/maxValue);
                    rect.Stroke = Brushes.Gray;

                    gridDisplay.Children.Add(rect);
                }
            }

            // add labels for hands
            string[] indeces = {"A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2"};
            for (int i = 0; i < 13; i++)
            {
                var idxLabel = new TextBlock();
                idxLabel.Text = indeces[i];
                idxLabel.FontSize = 8;
                idxLabel.SetValue(Canvas.TopProperty, (double)(0.1));
                idxLabel.SetValue(Canvas.LeftProperty, (double)(((i+1) * squareWidth) + ((i + 2) * spacing)));
                idxLabel.Foreground = new SolidColorBrush(Colors.Gray);
                gridDisplay.Children.Add(idxLabel);

                idxLabel = new TextBlock();
                idxLabel.Text = indeces[i];
                idxLabel.FontSize = 8;
                idxLabel.SetValue(Canvas.TopProperty, (double)((i + 1) * squareWidth) + ((i + 1) * spacing));
                idxLabel.SetValue(Canvas.LeftProperty, (double)(2));
                idxLabel.Foreground = new SolidColorBrush(Colors.Gray);
                gridDisplay.Children.Add(idxLabel);
            }
        }

        #endregion

        /// <summary>
        /// Rebuilds the weights and redraws the main opponent range grid when the weighting scheme
        /// changes; nothing happens until range data has been loaded or while the combo box field
        /// is still unassigned.
        /// </summary>
        private void WeightSchemeSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_startingHandRangeMatrix != null && WeightSchemeSelection != null)
            {
                _weightModel = WeightSchemeSelection.SelectedIndex;
                DrawHandWeightChart(BuildWeightedStartingHandRange(), "OpponentRangeGrid");
            }
        }

        /// <summary>
        /// Number of database queries still outstanding; UpdateQueryButton shows the progress
        /// display while it is above zero.
        /// </summary>
        private int queriesToRun;
        /// <summary>
        /// Incremented on the UI thread for each queued calculation; a finished calculation
        /// publishes its results only if its own number still equals this value.
        /// </summary>
        private int _calculationRun;
        /// <summary>
        /// Copied into the query parameters for the worker thread when a query starts.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Selected weighting scheme: 0 keeps raw frequencies, while 1, 2 and 3 round weights up to
        /// fifths, thirds and halves of the maximum.
        /// </summary>
        private int _weightModel;
        /// <summary>
        /// Raw counts of the opponent's starting hands from the last query, with row and column 0
        /// the highest rank, suited hands above the diagonal and offsuit hands and pairs on or
        /// below it. It stays null until the first query finishes, which blocks calculation.
        /// </summary>
        private int[,] _startingHandRangeMatrix;
        /// <summary>
        /// Set to _range by each calculation and read by FillResultsPie for slice sizes.
        /// </summary>
        private Dictionary<HandClassificationCategory, double> _strengthWeights;
        /// <summary>
        /// Weighted win, tie and game totals per category from the last finished calculation.
        /// </summary>
        private Dictionary<HandClassificationCategory, PocketHandResult> _resultsByCategory;

        #region DataSetFilled

        /// <summary>
        /// Carries a query's filled DataSet and the chart it was requested for, which may be null.
        /// </summary>
        public class DataSetFilledEventArgs : EventArgs
        {
            private DataSet ds;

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

        public delegate void DataSetFilledEventHandler(DataSetFilledEventArgs e);

        /// <summary>
        /// The event is static, so every subscriber receives each completed query. Each window
        /// handles its own query results directly.
        /// </summary>
        public static event DataSetFilledEventHandler DataSetFilled;

        /// <summary>
        /// Runs on the worker thread started by DoAsyncQuery2. A null DataSet ends the thread with
        /// nothing posted. Otherwise the result goes first to this window's handler and then to any
        /// static subscribers, both through this window's Dispatcher, so they run on the UI thread
        /// in that order.
        /// </summary>
        private void ExecuteQueryAsync2(object queryParams)
        {
            var pqp = (PreflopRangeQueryParams) queryParams;

            DataSet filledDataSet = BelteLinDataAccess.Instance().ExecuteQuery(pqp.sqlCommand,
                                                                                    "EvsROpponentRange");

            if (filledDataSet == null)
            {
                return;
            }

            // trigger an event by a completed query
            var eventArgs = new DataSetFilledEventArgs(filledDataSet, pqp.targetChart);

            // jump back to the UI thread to realize the data binding
            Dispatcher.BeginInvoke(new DataSetFilledEventHandler(DataSetFilled_Handler), eventArgs);
            // The event is copied to a local so a subscriber removed between the null check and
            // the call cannot leave a null delegate to invoke.
            DataSetFilledEventHandler handlers = DataSetFilled;
            if (handlers != null)
            {
                Dispatcher.BeginInvoke(handlers, eventArgs);
            }
        }

        /// <summary>
        /// Runs on the UI thread once a query returns. It marks the query done, tallies every hand
        /// row into a 13x13 count grid, stores that grid as _startingHandRangeMatrix, redraws both
        /// range grids and revalidates, which starts an equity calculation if the cards are already
        /// chosen.
        /// </summary>
        private void DataSetFilled_Handler(DataSetFilledEventArgs e)
        {
            queriesToRun--;
            UpdateQueryButton();

            if (e.chartContainer != null)
            {
                e.chartContainer.Visibility = Visibility.Visible;
            }

            var hostCards = new int[13, 13];

            foreach (
                DataRow rw in
                    e.FilledDataSet.Tables[0].Rows)
            {
                // Ranks arrive as 1 to 13; FixCardRank maps them to 0 to 12 with rank 1 moved to
                // the top, so ranks 1, 2 and 13 become 12, 0 and 11.
                int idx1 = FixCardRank(Convert.ToInt32(rw[2].ToString()));
                int idx2 = FixCardRank(Convert.ToInt32(rw[4].ToString()));
                int suited1 = Convert.ToInt32(rw[3].ToString());
                int suited2 = Convert.ToInt32(rw[5].ToString());
                // Two cards of the same rank always differ in suit, so pairs take the not-suited
                // branch.
                bool suited = suited1 == suited2;

                int hostRow = Math.Max(idx1, idx2);
                int hostIdx = Math.Min(idx1, idx2);


                // if not suited, row is high card
                if (!suited)
                {
                    // Subtracting from 12 flips the order so the highest rank lands in row and
                    // column 0. Offsuit hands go below the diagonal: indices 12 and 11 give cell
                    // [1, 0], and a pair of 12s gives [0, 0].
                    hostCards[12 - hostIdx, 12 - hostRow]++;
                }
                else // put suited in offsuit
                {
                    // Suited hands go above the diagonal: indices 12 and 11 give cell [0, 1].
                    hostCards[12 - hostRow, 12 - hostIdx]++;
                }
            }

            WeightSchemeSelection.Visibility = Visibility.Visible;

            _startingHandRangeMatrix = hostCards;
            OpponentRangeThumbnail.Visibility = Visibility.Visible;

            // The weights are built once per canvas, and both calls read the same matrix and
            // scheme.
            DrawHandWeightChart(BuildWeightedStartingHandRange(), "OpponentRangeGrid");
            DrawHandWeightChart(BuildWeightedStartingHandRange(), "OpponentRangeThumbnail");

            ShowResultsInputBackground();
            OpponentRangeLabel.Visibility = Visibility.Visible;

            ValidateInputsAndCalculate();
        }

        /// <summary>
        /// Turns the raw counts into weights that sum to one. Each count is first divided by the
        /// total; for schemes 1 to 3 it is then rounded up to a step of the largest weight and the
        /// result renormalised, so a hand seen at least once keeps a nonzero weight and an unseen
        /// hand stays at zero. _startingHandRangeMatrix must be non-null.
        /// </summary>
        private double[,] BuildWeightedStartingHandRange()
        {
            int model = _weightModel;
            var output = new double[13, 13];

            //  produce starting hand range percentages to make weights easier
            for (int row = 0; row < 13; row++)
            {
                for (int col = 0; col < 13; col++)
                {
                    // With no rows the total is zero, and every entry becomes 0 / 0.0, which is
                    // NaN.
                    double handCount = (double) SumMatrix(_startingHandRangeMatrix);
                    output[row, col] = _startingHandRangeMatrix[row, col]/handCount;
                }
            }

            // normalize so that all weights sum to one
            double sum = SumMatrix(output);
            // Fractions of a total already sum to one, so this pass only absorbs rounding.
            double multiplier = 1/sum;

            for (int row = 0; row < 13; row++)
            {
                for (int col = 0; col < 13; col++)
                {
                    output[row, col] *= multiplier;
                }
            }

            if (model > 0)
            {
                double max = MaxMatrix(output);
                for (int row = 0; row < 13; row++)
                {
                    for (int col = 0; col < 13; col++)
                    {
                        switch (model)
                        {
                            case 1:
                                // With a maximum of 0.02, a weight of 0.007 is 0.35 of the max;
                                // times 5 that is 1.75, rounded up to 2, giving 0.4. The max
                                // itself gives 1.0.
                                output[row, col] = Math.Ceiling(output[row, col]/max*5)/5;
                                break;
                            case 2:
                                // Thirds: the same 0.35 gives ceil(1.05) / 3 = 2/3.
                                output[row, col] = Math.Ceiling(output[row, col]/max*3)/3;
                                break;
                            case 3:
                                // Halves: 0.35 gives ceil(0.7) / 2 = 0.5, so every seen hand ends
                                // at either 0.5 or 1.0.
                                output[row, col] = Math.Ceiling(output[row, col]/max*2)/2;
                                break;
                        }
                    }
                }

                // normalize again so that all weights sum to one
                sum = SumMatrix(output);
                // The stepped values no longer sum to one, so they are scaled back.
                multiplier = 1/sum;

                for (int row = 0; row < 13; row++)
                {
                    for (int col = 0; col < 13; col++)
                    {
                        output[row, col] *= multiplier;
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Maps the query's rank of 1 to 13 to an index of 0 to 12, with rank 1 placed highest: 1
        /// becomes 14 - 2 = 12, 2 becomes 0 and 13 becomes 11.
        /// </summary>
        private int FixCardRank(int rankIn)
        {
            int output = rankIn;

            if (rankIn == 1) // ace high is rank 14
            {
                output = 14;
            }

            return output - 2; // remove 2s from being the smallest
        }

        #endregion

        #region Async queries

        /// <summary>
        /// Starts one lowest-priority background thread per query; the parameters object carries
        /// everything the thread needs.
        /// </summary>
        private void DoAsyncQuery2(string sqlCommand, HandRangeChart chartContainer)
        {
            var pqp = new PreflopRangeQueryParams();
            pqp.connectionString = connectionString;
            pqp.sqlCommand = sqlCommand;
            pqp.targetChart = chartContainer;

            var thread = new Thread(ExecuteQueryAsync2);
            thread.Priority = ThreadPriority.Lowest;
            thread.Start(pqp);
        }

        #endregion

        /// <summary>
        /// Checks that two hole cards, at least three board cards and the range grid are all
        /// present. If not, a tick or cross is shown beside each input; if so, old results are
        /// cleared and CalculateEquity is queued with a newly incremented run number. Returns
        /// whether a calculation was queued.
        /// </summary>
        private bool ValidateInputsAndCalculate()
        {
            bool valid = false;

            valid = _myHandCardList != null 
                    && _myHandCardList.Count == 2 
                    && _boardCardList != null 
                    && _boardCardList.Count >= 3 
                    && _startingHandRangeMatrix != null;

            if (!valid)
            {
                InvalidInputDisplay.Visibility = Visibility.Visible;

                if (_myHandCardList == null || _myHandCardList.Count != 2)
                {
                    SelectHoleCards_Invalid.Visibility = Visibility.Visible;
                    SelectHoleCards_Ok.Visibility = Visibility.Collapsed;
                }
                else
                {
                    SelectHoleCards_Invalid.Visibility = Visibility.Collapsed;
                    SelectHoleCards_Ok.Visibility = Visibility.Visible;
                }

                if (_boardCardList == null || _boardCardList.Count < 3 || _boardCardList.Count > 5)
                {
                    SelectBoardCards_Invalid.Visibility = Visibility.Visible;
                    SelectBoardCards_Ok.Visibility = Visibility.Collapsed;
                }
                else
                {
                    SelectBoardCards_Invalid.Visibility = Visibility.Collapsed;
                    SelectBoardCards_Ok.Visibility = Visibility.Visible;
                }

                if (_startingHandRangeMatrix == null)
                {
                    SelectOpponentRange_Invalid.Visibility = Visibility.Visible;
                    SelectOpponentRange_Ok.Visibility = Visibility.Collapsed;
                }
                else
                {
                    SelectOpponentRange_Invalid.Visibility = Visibility.Collapsed;
                    SelectOpponentRange_Ok.Visibility = Visibility.Visible;
                }
            }
            else
            {
                InvalidInputDisplay.Visibility = Visibility.Hidden;

                // Old results are cleared before queuing, so until the posted update arrives only
                // the progress indicator shows.
                ClearResults();
                CalculatingProgress.Visibility = Visibility.Visible;

                // calculate
                ThreadPool.QueueUserWorkItem(CalculateEquity, ++_calculationRun);
            }

            return valid;
        }

        /// <summary>
        /// Runs off the UI thread. It reads _board, _myHand, _boardCardList, _range and the weight
        /// matrix. The posted UI update writes _results and _resultsByCategory unless a newer run
        /// has been queued.
        /// </summary>
        private void CalculateEquity(object args)
        {
            #region Loading pocket hands
            // Grid cells follow the range grid layout: when row >= col, an offsuit hand is built
            // from the ranks of row and col in spades and hearts, so a pair is always two distinct
            // cards; when row < col, a suited hand in hearts is built.
            string[] indeces = { "A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2" };
            var calculatedResults = new Dictionary<int, CategorizedPocketHandResult>();
            long totalGames = 0;

            // build array of starting hand values
            double[,] weightMatrix = BuildWeightedStartingHandRange();

            for (int row = 0; row < 13; row++)
            {
                for (int col = 0; col < 13; col++)
                {
                    int index1 = 0;
                    int index2 = 0;
                    string suitStr1 = "h";
                    string suitStr2 = "h";

                    if (row >= col)
                    {
                        index1 = row;
                        index2 = col;
                        suitStr1 = "s";
                    }
                    else
                    {
                        index1 = col;
                        index2 = row;
                    }
                    // Parsing one concrete hand and classifying it gives the 169-type key for that
                    // cell; row 0, col 1, for example, gives KhAh, the suited ace-king type.
                    ulong handMask = Hand.ParseHand(indeces[index1] + suitStr1 + indeces[index2] + suitStr2);
                    Hand.PocketHand169Enum ph169 = Hand.PocketHand169Type(handMask);

                    if (!calculatedResults.ContainsKey((int)ph169))
                    {
                        calculatedResults.Add((int)ph169, new CategorizedPocketHandResult());
                    }

                    // The 169 cells (13 pairs, 78 offsuit, 78 suited) map to distinct types, so
                    // each key from 0 to 168 gets exactly one entry carrying its cell's weight.
                    calculatedResults[(int) ph169].Weight = weightMatrix[row, col];

                }
            }
            #endregion

            // for every combination of villain hand
            double netHeroEquity = 0;
            double netVillainEquity = 0;

            // Hand.Hands(shared, dead, count) enumerates card masks; here it yields every two-card
            // villain hand that avoids the board and the hero cards. On a flop that is C(47,2) =
            // 1081 hands, each with C(45,2) = 990 runouts, or 1,070,190 games in all.
            foreach (ulong villainHand in Hand.Hands(0, _board | _myHand, 2))
            {
                Hand.PocketHand169Enum ph169 = Hand.PocketHand169Type(villainHand);

                // for every combination of board cards
                foreach (ulong combo in Hand.Hands(_board, _myHand | villainHand, 5))
                {
                    // Runouts are five-card boards that contain the known board and avoid both
                    // hands. The classifier receives only the villain hand and the known board, so
                    // every runout of one villain hand falls into the same category.
                    var hc = new HandClassifier(villainHand, _board);
                    HandClassificationCategory category =
                        hc.ClassifyHand(BoardCardCountToStreet()).Category;

                    // Hand.Evaluate scores seven cards, higher meaning stronger, so the
                    // comparisons below decide a win, a loss or a tie.
                    uint heroValue = Hand.Evaluate(_myHand | combo, 7);
                    uint villainValue = Hand.Evaluate(villainHand | combo, 7);

                    // set calculation
                    calculatedResults[(int) ph169].Cards = villainHand;

                    if (!calculatedResults[(int) ph169].CategorizedResult.ContainsKey(category))
                    {
                        calculatedResults[(int) ph169].CategorizedResult[category] = new PocketHandResult();
                    }

                    if (villainValue > heroValue)
                    {
                        calculatedResults[(int) ph169].VillainWins++;
                        calculatedResults[(int) ph169].CategorizedResult[category].VillainWins++;
                    }
                    else if (heroValue > villainValue)
                    {
                        calculatedResults[(int) ph169].HeroWins++;
                        calculatedResults[(int) ph169].CategorizedResult[category].HeroWins++;
                    }
                    else
                    {
                        calculatedResults[(int) ph169].Ties++;
                        calculatedResults[(int) ph169].CategorizedResult[category].Ties++;
                    }

                    // Every runout adds one game, so before weighting, HeroWins + VillainWins +
                    // Ties equals Games both for the hand total and for each category.
                    calculatedResults[(int) ph169].Games++;
                    calculatedResults[(int) ph169].CategorizedResult[category].Games++;
                    totalGames++;
                }
            }

            // Published for FillResultsPie; this assignment runs on the worker thread.
            _strengthWeights = _range;

            // apply weight
            for (int i = 0; i < 169; i++)
            {
                // Only the per-category counters are multiplied by the cell weight; the hand's own
                // totals stay unweighted.
                CategorizedPocketHandResult cphr = calculatedResults[i];
                foreach (HandClassificationCategory category in cphr.CategorizedResult.Keys)
                {
                    PocketHandResult phr = cphr.CategorizedResult[category];
                    phr.HeroWins *= cphr.Weight;
                    phr.Ties *= cphr.Weight;
                    phr.VillainWins *= cphr.Weight;
                    phr.Games *= cphr.Weight;
                }
            }

            // calculate overall results
            var categoryResults = new Dictionary<HandClassificationCategory, PocketHandResult>();

            // make result container for all types
            for (int index = 0; index < 169; index++)
            {
                // Sums the weighted counters of all 169 hand types into one total per category.
                CategorizedPocketHandResult cphr = calculatedResults[index];
                foreach (HandClassificationCategory category in cphr.CategorizedResult.Keys)
                {
                    PocketHandResult phr = cphr.CategorizedResult[category];

                    if (!categoryResults.ContainsKey(category))
                    {
                        categoryResults.Add(category, new PocketHandResult());
                    }

                    categoryResults[category].HeroWins += phr.HeroWins;
                    categoryResults[category].Ties += phr.Ties;
                    categoryResults[category].VillainWins += phr.VillainWins;
                    categoryResults[category].Games += phr.Games;
                }
            }

            // get total weight
            double denominator = 0;

            foreach (HandClassificationCategory category in categoryResults.Keys)
            {
                denominator += categoryResults[category].Games;
            }

            // remove categories we don't have games for
            double denominator2 = 0;
            // Only categories that produced games contribute their range share, so the shares of
            // empty categories are spread over the rest.
            foreach (HandClassificationCategory category in _range.Keys)
            {
                if (categoryResults.ContainsKey(category) && categoryResults[category].Games > 0)
                {
                    denominator2 += _range[category];
                }
            }

            // weigh results per category
            double heroEquity = 0;
            double villainEquity = 0;
            double ties = 0;
            double allGames = 0;

            foreach (HandClassificationCategory category in categoryResults.Keys)
            {
                if (categoryResults[category].Games > 0)
                {
                    // Scales each category so its part of the total matches its range share. With
                    // shares 0.6 and 0.4 and weighted games of 30 and 70, denominator is 100 and
                    // denominator2 is 1.0; percent is 100 * 0.6 / 30 = 2 and 100 * 0.4 / 70 ≈
                    // 0.571, so the categories count as 60 and 40 games. _range is indexed
                    // directly, so each category found must be one of its keys.
                    double percent = (denominator*(_range[category]/denominator2))/categoryResults[category].Games;

                    heroEquity += categoryResults[category].HeroWins*percent;
                    villainEquity += categoryResults[category].VillainWins*percent;
                    ties += categoryResults[category].Ties*percent;
                    allGames += categoryResults[category].Games*percent;
                }
            }

            // A tie counts as half a win for each side: 55 hero wins, 35 villain wins and 10 ties
            // over 100 games give 0.55 + 0.05 = 0.60 for the hero and 0.40 for the villain.
            netHeroEquity += heroEquity/allGames;
            netHeroEquity += ties/allGames/2.0;

            netVillainEquity += villainEquity/allGames;
            netVillainEquity += ties/allGames/2.0;

            Dispatcher.BeginInvoke(new Action(()=>
                                                  {
                                                      // Runs on the UI thread. A result whose run number
                                                      // is no longer the latest is dropped, so rapid card
                                                      // changes show only the newest calculation.
                                                      if ((int) args != _calculationRun)
                                                      {
                                                          return;
                                                      }

                                                      // set things to class variable
                                                      _resultsByCategory = categoryResults;
                                                      _results = calculatedResults;

                                                      CalculatingProgress.Visibility = Visibility.Hidden;
                                                      // show hero equity label
                                                      ScenarioOverviewBackground.Visibility = Visibility.Visible;
                                                      ResultsSeparator.Visibility = Visibility.Visible;
                                                      HeroEquityLabel.Visibility = Visibility.Visible;
                                                      HeroEquityTextBox.Text = string.Format("{0:0.0%}", netHeroEquity);
                                                      // The value is inverted, so high equity maps to the
                                                      // low bands of the colour scale.
                                                      HeroEquityTextBox.Foreground = ColorHandWeight(1-netHeroEquity);

                                                      // show vilain equity label
                                                      OpponentEquityLabel.Visibility = Visibility.Visible;
                                                      OpponentEquityTextBox.Text = string.Format("{0:0.0%}", netVillainEquity);
                                                      OpponentEquityTextBox.Foreground = ColorHandWeight(1-netVillainEquity);

                                                      // games count text
                                                      GameCountText.Text = string.Format("{0:0,0} games simulated", totalGames);                                                      
                                                      // FillResultsPie reads _resultsByCategory, assigned
                                                      // above, so it must run after that assignment.
                                                      FillResultsPie();
                                                  }));
        }

        /// <summary>
        /// Draws one slice per category in the last results, sized by the category's range share
        /// and coloured by hero equity against it. Slices with games get a click handler that opens
        /// the hand chart; a category whose weighted games came out as zero becomes a grey slice
        /// with no handler.
        /// </summary>
        private void FillResultsPie()
        {
            ResultsPieChart.Visibility = Visibility.Visible;
            ResultsPieChart.Series[0].DataPoints.Clear();

            foreach (HandClassificationCategory category in _resultsByCategory.Keys)
            {
                var dp = new DataPoint();
                    if (_resultsByCategory[category].Games > 0)
                    {
                        // Weighted wins plus half the weighted ties, over weighted games; 30 wins
                        // and 10 ties over 50 games give 0.6 + 0.1 = 0.7.
                        double equity = _resultsByCategory[category].HeroWins/_resultsByCategory[category].Games
                                        + (_resultsByCategory[category].Ties/_resultsByCategory[category].Games/2)
                            ;

                        dp.AxisXLabel = Common.GetEnumValueDescription(category);
                        dp.YValue = _strengthWeights[category];
                        dp.Color = ColorEquity(1 - equity);
                        dp.MouseLeftButtonUp += dp_MouseLeftButtonUp;
                        dp.ToolTipText = string.Format("Hero equity vs. {0} is {1:P0}\n{2} is {3:P0} of opponent range",
                                                       Common.GetEnumValueDescription(category), equity, Common.GetEnumValueDescription(category), _strengthWeights[category]);
                        dp.LabelText = string.Format("{0}\n{1:P0}", Common.GetEnumValueDescription(category), equity);
                        dp.Tag = category;
                        ResultsPieChart.Series[0].DataPoints.Add(dp);
                    }
                    else
                    {
                        dp.AxisXLabel = Common.GetEnumValueDescription(category);
                        dp.YValue = _strengthWeights[category];
                        dp.Color = Brushes.DarkGray;
                        dp.ToolTipText = "No combinations found";
                        dp.LabelText = string.Format("{0}", Common.GetEnumValueDescription(category)); 
                        ResultsPieChart.Series[0].DataPoints.Add(dp);
                    }   
            }
        }

        /// <summary>
        /// Collapses every other exploded slice and draws the hand chart for the clicked category,
        /// which is read from the slice's Tag.
        /// </summary>
        void dp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var dp = (DataPoint) sender;

            foreach (DataPoint dataPoint in ResultsPieChart.Series[0].DataPoints)
            {
                if (dataPoint != dp)
                {
                    dataPoint.Exploded = false;
                }
            }

            LayoutHandChart((HandClassificationCategory) dp.Tag);
        }

        /// <summary>
        /// Draws the hand chart for one category. Each of the 169 hand types becomes a square
        /// coloured by hero equity against that type within the category and sized by the type's
        /// weight relative to the largest. Types that never fell into the category keep -1 and get
        /// a full-size square with no fill. Reads _results, so a calculation must have finished.
        /// </summary>
        private void LayoutHandChart(HandClassificationCategory categoryForChart)
        {
            var hostCards = new int[13, 13];
            var weightMatrix = new double[13, 13];
            double maxWeight = 0;

            for (int i = 0; i < 169; i++)
            {
                var pkt = (Hand.PocketHand169Enum) i;
                // This grid is indexed by rank in the order 2 to A (0 to 12), the reverse of the
                // range grid; the drawing below flips it back with 14 - index.
                int row = StartingGridIndexFromPocket169(pkt, true);
                int col = StartingGridIndexFromPocket169(pkt, false);

                if (_results[i].CategorizedResult.ContainsKey(categoryForChart))
                {
                    // Equity as a truncated whole percent: 30 hero wins, 10 villain wins and 10
                    // ties give 100 * (0.6 + 0.1) = 70.
                    hostCards[row, col] = (int)(100 * ((_results[i].CategorizedResult[categoryForChart].HeroWins/
                                        (_results[i].CategorizedResult[categoryForChart].HeroWins +
                                         _results[i].CategorizedResult[categoryForChart].VillainWins+
                                         _results[i].CategorizedResult[categoryForChart].Ties))
                                           + 
                                           (_results[i].CategorizedResult[categoryForChart].Ties/
                                        (_results[i].CategorizedResult[categoryForChart].HeroWins +
                                         _results[i].CategorizedResult[categoryForChart].VillainWins +
                                         _results[i].CategorizedResult[categoryForChart].Ties)/2)));
                }
                else
                {
                    hostCards[row, col] = -1;
                }

                
                // A zero weight leaves the cell at 0, so a hand type with a result but no weight
                // draws as a zero-size square.
                if (_results[i].Weight > 0)
                {
            
                    weightMatrix[row, col] = _results[i].Weight;
                    maxWeight = Math.Max(maxWeight, weightMatrix[row, col]);
                }
            }

            int spacing = 2;
            var gridDisplay = (Canvas) FindName("CardGrid");
            gridDisplay.Children.Clear();
            gridDisplay.Visibility = Visibility.Visible;

            // set width/height for each square accounting for 1 pixel borders
            double squareWidth = ((gridDisplay.ActualWidth - (14*spacing))/15);
            // ActualWidth is used, so the canvas must already be laid out; rowOffset, one square
            // plus one gap, is where the rank labels sit.
            double rowOffset = squareWidth + spacing;

            // draw squares for starting hand chart
            for (int row = 12; row >= 0; row--)
            {
                for (int col = 12; col >= 0; col--)
                {
                    double squareSize = 10.0;

                    if (hostCards[row, col] >= 0)
                    {
                        // Squares shrink with weight and are centred in their cell by the
                        // (squareWidth - squareSize) / 2 offset; a weight half the maximum draws a
                        // square half as wide.
                        squareSize = (weightMatrix[row, col]/maxWeight)*squareWidth;
                    }
                    else
                    {
                        // For a positive width this is simply squareWidth, a full-size cell.
                        squareSize = Math.Sqrt(Math.Pow(squareWidth, 2));
                    }

                    var rect = new Rectangle();
                    rect.SetValue(FrameworkElement.WidthProperty, squareSize);
                    rect.SetValue(FrameworkElement.HeightProperty, squareSize);
                    // Index 12 (the ace) lands two slots from the edge and index 0 fourteen slots
                    // in, leaving the first two slots for labels.
                    rect.SetValue(Canvas.TopProperty,
                                  (((14 - row) * squareWidth) + (squareWidth - squareSize)/2) +
                                  (((14 - row) * spacing)));
                    rect.SetValue(Canvas.LeftProperty,
                                  (((14 - col) * squareWidth) + (squareWidth - squareSize)/2) +
                                  (((14 - col) * spacing)));
                    if (hostCards[row, col] >= 0)
                    {
                        rect.Fill = ColorEquity(1 - ((double) hostCards[row, col] / 100.0) );
                    }

                    if (hostCards[row, col] >= 0)
                    {
                        rect.Stroke = rect.Fill;
                    }

                    // Cells without a result show -1% in the tooltip.
                    rect.ToolTip = string.Format("{0}% Equity", hostCards[row, col]);
                    gridDisplay.Children.Add(rect);
                }
            }

            // add labels for hands
            string[] indeces = {"A", "K", "Q", "J", "T", "9", "8", "7", "6", "5", "4", "3", "2"};
            for (int i = 0; i < 13; i++)
            {
                var idxLabel = new TextBlock();
                idxLabel.Text = indeces[i];
                idxLabel.FontSize = 8;
                idxLabel.SetValue(Canvas.TopProperty, rowOffset);
                // Label i sits over grid index 12 - i, so "A" heads the column in slot 2.
                idxLabel.SetValue(Canvas.LeftProperty, (double) ((i + 2) * squareWidth + ((i + 3)*spacing)));
                idxLabel.Foreground = new SolidColorBrush(Colors.Gray);
                gridDisplay.Children.Add(idxLabel);

                idxLabel = new TextBlock();
                idxLabel.Text = indeces[i];
                idxLabel.FontSize = 8;
                idxLabel.SetValue(Canvas.TopProperty, (double) ((i + 2) * squareWidth + ((i+2)*spacing)));
                idxLabel.SetValue(Canvas.LeftProperty, rowOffset);
                idxLabel.Foreground = new SolidColorBrush(Colors.Gray);
                gridDisplay.Children.Add(idxLabel);
            }

            var suited = new TextBlock();
            suited.Text = "Suited";
            suited.FontSize = 8.5;
            suited.SetValue(Canvas.TopProperty,(double) 0);
            // The Suited caption goes at the top right, because suited hands land above the
            // diagonal; Unsuited is rotated to run up the left edge.
            suited.SetValue(Canvas.LeftProperty, (double) (gridDisplay.ActualWidth*.85));
            suited.Foreground = new SolidColorBrush(Colors.Gray);
            gridDisplay.Children.Add(suited);

            var unSuited = new TextBlock();
            unSuited.Text = "Unsuited";
            unSuited.FontSize = 8.5;
            unSuited.Foreground = new SolidColorBrush(Colors.Gray);
            var transform = new RotateTransform();
            transform.Angle = -90;
            unSuited.RenderTransform =
                transform;
            unSuited.SetValue(Canvas.LeftProperty, (double)0);
            // A -90 degree rotation turns text about its top-left corner, so placing that corner
            // at the bottom edge makes the word read upward from there.
            unSuited.SetValue(Canvas.TopProperty, (double)(gridDisplay.ActualHeight));
            gridDisplay.Children.Add(unSuited);

            // append label telling how percent vs. hand for chart shown
            CardGridLabel.Text = string.Format("Hero equity vs. {0}", Common.GetEnumValueDescription(categoryForChart));
        }

        /// <summary>
        /// Asks the data layer to cancel queries tagged for this window and resets the outstanding
        /// count, so the Query button comes back.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // cancel queries
            BelteLinDataAccess.Instance().CancelActiveQueries("EvsROpponentRange");

            queriesToRun = 0;
            UpdateQueryButton();
        }

        /// <summary>
        /// Updates the query button and progress display for the number of running queries.
        /// </summary>
        private void UpdateQueryButton()
        {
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
                    ProgressText.Text = string.Format("Executing {0} queries...", queriesToRun);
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
        /// Maps a 169-type enum value to a hand chart cell using its name: the characters at
        /// positions 6 and 7 are the two ranks, and position 8, when present, is s or o. For a name
        /// like PocketAKs the row is the first rank (A, 12) and the column the second (K, 11); for
        /// PocketAKo the two swap, and a pair returns the second rank for both.
        /// </summary>
        public int StartingGridIndexFromPocket169(Hand.PocketHand169Enum startingHand, bool returnRow)
        {
            string rankSweep = "23456789TJQKA";
            string startingHandString = startingHand.ToString();
            int firstIndex = rankSweep.IndexOf(startingHandString[6]);

            if (returnRow)
            {
                if (startingHandString.Length == 9 && startingHandString[8] == 's')
                {
                    return firstIndex;
                }
                else
                {
                    return rankSweep.IndexOf(startingHandString[7]);
                }
            }
            else
            {
                if (startingHandString.Length == 9 && startingHandString[8] == 'o')
                {
                    return firstIndex;
                }
                else
                {
                    return rankSweep.IndexOf(startingHandString[7]);
                }
            }
        }

        /// <summary>
        /// Returns the largest value in one slice of a three-dimensional array; it starts from 0,
        /// so a slice with no positive value returns 0.
        /// </summary>
        public int MaxMatrix(int[,,] matrix, int position)
        {
            int output = 0;

            for (int i = 0; i <= matrix.GetUpperBound(1); i++)
            {
                for (int j = 0; j <= matrix.GetUpperBound(2); j++)
                {
                    if (matrix[position, i, j] > output)
                    {
                        output = matrix[position, i, j];
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Works like the overload above but over the first six slices, so the first dimension
        /// needs at least six entries.
        /// </summary>
        public int MaxMatrix(int[,,] matrix)
        {
            int output = 0;

            for (int c = 0; c < 6; c++)
            {
                for (int i = 0; i <= matrix.GetUpperBound(1); i++)
                {
                    for (int j = 0; j <= matrix.GetUpperBound(2); j++)
                    {
                        if (matrix[c, i, j] > output)
                        {
                            output = matrix[c, i, j];
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// Returns the largest entry of a 2D matrix, or 0 when none is positive; callers divide by
        /// it, so an all-zero matrix gives them NaN.
        /// </summary>
        public double MaxMatrix(double[,] matrix)
        {
            double output = 0;

            for (int i = 0; i <= matrix.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= matrix.GetUpperBound(1); j++)
                {
                    if (matrix[i, j] > output)
                    {
                        output = matrix[i, j];
                    }
                }
            }

            return output;
        }

        public int SumMatrix(int[,,] matrix, int position)
        {
            int output = 0;

            for (int i = 0; i <= matrix.GetUpperBound(1); i++)
            {
                for (int j = 0; j <= matrix.GetUpperBound(2); j++)
                {
                    output += matrix[position, i, j];
                }
            }

            return output;
        }

        /// <summary>
        /// Integer sum, used as the total hand count in BuildWeightedStartingHandRange.
        /// </summary>
        public int SumMatrix(int[,] matrix)
        {
            int output = 0;

            for (int i = 0; i <= matrix.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= matrix.GetUpperBound(1); j++)
                {
                    output += matrix[i, j];
                }
            }

            return output;
        }

        public double SumMatrix(double[,] matrix)
        {
            double output = 0;

            for (int i = 0; i <= matrix.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= matrix.GetUpperBound(1); j++)
                {
                    output += matrix[i, j];
                }
            }

            return output;
        }

        /// <summary>
        /// Maps 3, 4 and 5 board cards to flop, turn and river. Any other count, or no board,
        /// falls back to PreFlop.
        /// </summary>
        private Street BoardCardCountToStreet()
        {
            List<int> boardCards = _boardCardList;
            if (boardCards == null)
                return Street.PreFlop;
            if (boardCards.Count == 3)
                return Street.Flop;
            if (boardCards.Count == 4)
            {
                return Street.Turn;
            }
            if (boardCards.Count == 5)
            {
                return Street.River;
            }
            return Street.PreFlop;
        }

        /// <summary>
        /// Maps a value from 0 to 1 onto ten colour bands of width 0.1, with 0.9 and above getting
        /// the first colour; zero, negatives and NaN fall through to the dark fallback. Callers
        /// pass either a ratio to a maximum or one minus an equity.
        /// </summary>
        private Brush ColorHandWeight(double weightPercent)
        {
            if (weightPercent >= 0.9)
            {
                return new SolidColorBrush(ColorFromHex("#cc0001"));
            }
            else if (weightPercent >= 0.8 && weightPercent < 0.9)
            {
                return new SolidColorBrush(ColorFromHex("#fe0005"));
            }
            else if (weightPercent >= 0.7 && weightPercent < 0.8)
            {
                return new SolidColorBrush(ColorFromHex("#ff6602"));
            }
            else if (weightPercent >= 0.6 && weightPercent < 0.7)
            {
                return new SolidColorBrush(ColorFromHex("#ff9900"));
            }
            else if (weightPercent >= 0.5 && weightPercent < 0.6)
            {
                return new SolidColorBrush(ColorFromHex("#fecb00"));
            }
            else if (weightPercent >= 0.4 && weightPercent < 0.5)
            {
                return new SolidColorBrush(ColorFromHex("#ffff00"));
            }
            else if (weightPercent >= 0.3 && weightPercent < 0.4)
            {
                return new SolidColorBrush(ColorFromHex("#99ff33"));
            }
            else if (weightPercent >= 0.2 && weightPercent < 0.3)
            {
                return new SolidColorBrush(ColorFromHex("#00cf02"));
            }
            else if (weightPercent >= 0.1 && weightPercent < 0.2)
            {
                return new SolidColorBrush(ColorFromHex("#009900"));
            }
            else if (weightPercent > 0 && weightPercent < 0.1)
            {
                return new SolidColorBrush(ColorFromHex("#006600"));
            }
            else return new SolidColorBrush(ColorFromHex("#111111"));
        }

        /// <summary>
        /// Uses the same bands as ColorHandWeight, except that exactly 0 joins the lowest band
        /// instead of the fallback, so a hand with 100% equity still gets a band colour.
        /// </summary>
        private Brush ColorEquity(double weightPercent)
        {
            if (weightPercent >= 0.9)
            {
                return new SolidColorBrush(ColorFromHex("#cc0001"));
            }
            else if (weightPercent >= 0.8 && weightPercent < 0.9)
            {
                return new SolidColorBrush(ColorFromHex("#fe0005"));
            }
            else if (weightPercent >= 0.7 && weightPercent < 0.8)
            {
                return new SolidColorBrush(ColorFromHex("#ff6602"));
            }
            else if (weightPercent >= 0.6 && weightPercent < 0.7)
            {
                return new SolidColorBrush(ColorFromHex("#ff9900"));
            }
            else if (weightPercent >= 0.5 && weightPercent < 0.6)
            {
                return new SolidColorBrush(ColorFromHex("#fecb00"));
            }
            else if (weightPercent >= 0.4 && weightPercent < 0.5)
            {
                return new SolidColorBrush(ColorFromHex("#ffff00"));
            }
            else if (weightPercent >= 0.3 && weightPercent < 0.4)
            {
                return new SolidColorBrush(ColorFromHex("#99ff33"));
            }
            else if (weightPercent >= 0.2 && weightPercent < 0.3)
            {
                return new SolidColorBrush(ColorFromHex("#00cf02"));
            }
            else if (weightPercent >= 0.1 && weightPercent < 0.2)
            {
                return new SolidColorBrush(ColorFromHex("#009900"));
            }
            else if (weightPercent >= 0 && weightPercent < 0.1)
            {
                return new SolidColorBrush(ColorFromHex("#006600"));
            }
            else return new SolidColorBrush(ColorFromHex("#111111"));
        }

        /// <summary>
        /// Parses #RRGGBB or #AARRGGBB hex; without an alpha pair the colour is fully opaque. For
        /// example, "#102030" gives red 16, green 32 and blue 48.
        /// </summary>
        private Color ColorFromHex(string colorString)
        {
            byte index = 0;
            string text = colorString.Replace("#", String.Empty);

            byte alpha = Convert.ToByte("FF", 16);

            if (text.Length == 8)
            {
                alpha = Convert.ToByte(text.Substring(index, 2), 16);
                index += 2;
            }

            byte red = Convert.ToByte(text.Substring(index, 2), 16);
            index += 2;

            byte green = Convert.ToByte(text.Substring(index, 2), 16);
            index += 2;

            byte blue = Convert.ToByte(text.Substring(index, 2), 16);
            index += 2;

            return Color.FromArgb(alpha, red, green, blue);
        }
    }
}
