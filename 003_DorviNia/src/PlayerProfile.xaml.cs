/*
 * Drives a WPF panel that groups poker players, either by up to ten user-defined profiles or by an
 * Auto Rate rule set, and plots the result as a pie chart and two VPIP/PFR scatter charts. A click
 * on the query button builds SQL from the profile editors and from the game, site, date and
 * minimum-hands filters. Each query runs on a thread-pool worker through BelteLinDataAccess, and
 * the worker posts the DataSet back to the UI thread through the dispatcher. The queriesToRun
 * counter is shared by the click, cancel and callback paths and decides whether the query button
 * or the progress text and cancel button are shown. The profileNames list is rebuilt before the
 * results arrive, because the fill methods read it to label slices and to choose which flag
 * columns to read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Npgsql;
using NpgsqlTypes;

using Visifire.Charts;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for PlayerProfile.xaml
    /// </summary>
    public partial class PlayerProfile : System.Windows.Controls.UserControl
    {
        #region defines

        /// <summary>
        /// Caps how many rows the Auto Rate scatter fill plots. The counter is tested before each
        /// row, and the loop breaks once the counter has passed this value.
        /// </summary>
        const int MAX_SCATTER_POINTS = 2500;

        #endregion

        #region state

        /// <summary>
        /// Guards the one-time settings load in UserControl_Loaded. It is set only after
        /// SettingsChanged returns without throwing.
        /// </summary>
        private bool isLoaded;
        /// <summary>
        /// Number of outstanding queries. Button_Click sets it to 2 or 1, each UI-thread callback
        /// decrements it, and CancelButton_Click zeroes it. UpdateQueryButton reads it to switch
        /// between the idle and busy layout.
        /// </summary>
        private int queriesToRun;
        /// <summary>
        /// Read from Common on each query click and copied into each query parameter object.
        /// </summary>
        private string connectionString;

        #endregion state

        /// <summary>
        /// Wires the static result events, the chart fill callbacks, game type switching and the
        /// global settings event. The chart containers call back through FillChart once a dataset
        /// reaches them.
        /// </summary>
        public PlayerProfile()
        {
            InitializeComponent();

            // These events are static, so each instance adds its handlers to lists shared by the
            // whole class, and a posted result runs every handler in those lists.
            PlayerProfile.DataSetFilled += new DataSetFilledEventHandler(DataSetFilled_Handler);
            PlayerProfile.ProfileDataSetFilled += new ProfileDataSetFilledEventHandler(ProfileDataSetFilled_Handler);

            // set up the chart callback function
            this.ProfilePie.FillChart += new FillHistogramAndPieChartDelegate(FillProfilePieChart);
            this.ProfileScatter.FillChart += new FillScatterChartDelegate(FillProfileScatterChart);

            this.GameTypeSelection.GameTypeChanged += new RoutedEventHandler(GameTypeSelection_GameTypeChanged);

            // A settings change reloads the stake and site lists through SettingsChanged.
            Common.Instance().SettingsChanged += new SettingsChangedEventHandler(SettingsChanged);

            // One engine shared by the rule set combo, Button_Click and the Auto Rate worker
            // thread. The worker calls EvaluateRuleSet on it before the UI reads its Rules and
            // player counts.
            autoRateEngine = new AutoRate();
        }

        #region callbacks

        /// <summary>
        /// Carries a finished pie-chart dataset, and the chart container that should draw it, from
        /// the worker thread to the UI thread.
        /// </summary>
        public class DataSetFilledEventArgs : EventArgs
        {
            private DataSet ds;
            /// <summary>
            /// Public field read by DataSetFilled_Handler; a null container makes the handler skip
            /// drawing.
            /// </summary>
            public HistogramAndPieChart chartContainer;

            public DataSetFilledEventArgs(DataSet filledDataSet, HistogramAndPieChart chartContainer)
            {
                this.ds = filledDataSet;
                this.chartContainer = chartContainer;
            }

            public DataSet FilledDataSet
            {
                get { return this.ds; }
            }
        }
        public delegate void DataSetFilledEventHandler(PlayerProfile.DataSetFilledEventArgs e);
        /// <summary>
        /// Raised only through Dispatcher.BeginInvoke in ExecuteQueryAsync, so its handlers run on
        /// the UI thread.
        /// </summary>
        public static event DataSetFilledEventHandler DataSetFilled;

        /// <summary>
        /// Same role as DataSetFilledEventArgs, but it targets a ScatterChart container for the
        /// scatter query.
        /// </summary>
        public class DataSetFilledEventArgs2 : EventArgs
        {
            private DataSet ds;
            public ScatterChart chartContainer;

            public DataSetFilledEventArgs2(DataSet filledDataSet, ScatterChart chartContainer)
            {
                this.ds = filledDataSet;
                this.chartContainer = chartContainer;
            }

            public DataSet FilledDataSet
            {
                get { return this.ds; }
            }
        }
        public delegate void ProfileDataSetFilledEventHandler(PlayerProfile.DataSetFilledEventArgs2 e);
        /// <summary>
        /// Raised only through Dispatcher.BeginInvoke in ExecuteQueryAsync2, so its handlers run on
        /// the UI thread.
        /// </summary>
        public static event ProfileDataSetFilledEventHandler ProfileDataSetFilled;

        //
        // Pie chart query thread function
        //
        private void ExecuteQueryAsync(Object queryParams)
        {
            // The state object is the one DoAsyncQuery queued, holding the SQL and the target pie
            // container.
            QueryParams qp = (QueryParams)queryParams;

            // Runs on a thread-pool thread. CancelButton_Click passes the same "PlayerProfile" tag
            // to CancelActiveQueries, which ties this query to the cancel button.
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(qp.sqlCommand, "PlayerProfile");

            // On a null result nothing is posted. No chart is drawn, and this query never
            // decrements queriesToRun.
            if (ds == null)
                return;

            // Tell the UI thread we have a filled data set
            PlayerProfile.DataSetFilledEventArgs dataReady = new DataSetFilledEventArgs(ds, qp.targetChart);
            // Posting the static event delegate queues its whole invocation list on the UI
            // dispatcher. WPF controls may only be touched from the thread that owns them.
            this.Dispatcher.BeginInvoke(DataSetFilled, dataReady);
        }

        //
        // Scatter chart query thread function
        //
        private void ExecuteQueryAsync2(Object queryParams)
        {
            // ProfileScatterQueryParams arrives boxed, and unboxing gives this thread its own copy
            // of the struct.
            ProfileScatterQueryParams qp = (ProfileScatterQueryParams)queryParams;

            // Uses the same "PlayerProfile" cancel tag as the pie query, so one cancel stops both.
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(qp.sqlCommand, "PlayerProfile");

            if (ds == null)
                return;

            // Tell the UI thread we have a filled data set
            PlayerProfile.DataSetFilledEventArgs2 dataReady = new DataSetFilledEventArgs2(ds, qp.targetChart);
            // Hands the dataset and the scatter container to ProfileDataSetFilled_Handler on the
            // UI thread.
            this.Dispatcher.BeginInvoke(ProfileDataSetFilled, dataReady);
        }

        //
        // Pie chart query UI thread callback
        //
        private void DataSetFilled_Handler(DataSetFilledEventArgs e)
        {
            // Runs on the UI thread. The counter is decremented before drawing, so the progress
            // text updates even when no container is attached.
            queriesToRun--;
            UpdateQueryButton();

            if (e.chartContainer != null)
            {
                e.chartContainer.Visibility = Visibility.Visible;
                // FillChart invokes the delegate attached in the constructor, which is
                // FillProfilePieChart for ProfilePie, passing the container and the dataset.
                e.chartContainer.FillChart(e.chartContainer, e.FilledDataSet);
            }
        }

        //
        // Scatter chart query UI thread callback
        //
        private void ProfileDataSetFilled_Handler(DataSetFilledEventArgs2 e)
        {
            // UI-thread twin of DataSetFilled_Handler for the scatter result; it also lowers the
            // shared counter by one.
            queriesToRun--;
            UpdateQueryButton();

            if (e.chartContainer != null)
            {
                e.chartContainer.Visibility = Visibility.Visible;
                // For ProfileScatter this invokes FillProfileScatterChart, which also fills
                // ProfileScatter2.
                e.chartContainer.FillChart(e.chartContainer, e.FilledDataSet);
            }
        }

        #endregion callbacks

        #region asynchronous query handling

        /// <summary>
        /// Packs the SQL and the target pie container for ExecuteQueryAsync and returns at once.
        /// The result arrives later through DataSetFilled.
        /// </summary>
        private void DoAsyncQuery(String sqlCommand, HistogramAndPieChart chartContainer)
        {
            QueryParams qp = new QueryParams();

            qp.connectionString = connectionString;
            qp.sqlCommand = sqlCommand;
            qp.targetChart = chartContainer;

            // Queue a new thread to execute the pie chart query
            ThreadPool.QueueUserWorkItem(new WaitCallback(ExecuteQueryAsync), qp);
        }

        /// <summary>
        /// ProfileScatterQueryParams is a value type here: every field is set on an unassigned
        /// local, which C# accepts only for structs. The worker receives the boxed copy.
        /// </summary>
        private void DoAsyncQuery2(String sqlCommand, ScatterChart chartContainer)
        {
            ProfileScatterQueryParams qp;

            qp.connectionString = connectionString;
            qp.sqlCommand = sqlCommand;
            qp.targetChart = chartContainer;

            // Queue a new thread to perform the scatter chart query
            ThreadPool.QueueUserWorkItem(new WaitCallback(ExecuteQueryAsync2), qp);
        }

        /// <summary>
        /// Maps an aggression factor to one of six brushes using bands with inclusive upper bounds:
        /// up to 1, then (1,2], (2,3], (3,4], (4,5], and above 5. Values at or below 1, including
        /// negatives, take the first band. For example, af = 2.997 falls in (2,3]. The gray
        /// fallback is reached only for NaN, because every comparison with NaN is false.
        /// </summary>
        Brush ColorAF(Double af)
        {
            if (af <= 1.0)
                return new SolidColorBrush(Common.ColorFromHex("#a0006600"));
            else if (af > 1.0 && af <= 2.0)
                return new SolidColorBrush(Common.ColorFromHex("#a000cf02"));
            else if (af > 2.0 && af <= 3.0)
                return new SolidColorBrush(Common.ColorFromHex("#a0ffff00"));
            else if (af > 3.0 && af <= 4.0)
                return new SolidColorBrush(Common.ColorFromHex("#a0ff9900"));
            else if (af > 4.0 && af <= 5.0)
                return new SolidColorBrush(Common.ColorFromHex("#a0fe0005"));
            else if (af > 5.0)
                return new SolidColorBrush(Common.ColorFromHex("#a0cc0005"));
            else
                return System.Windows.Media.Brushes.Gray;
        }

        #endregion asynchronous query handling

        #region UI event handlers

        /// <summary>
        /// Runs on each Loaded event. It refills the rule set combo from the engine's Holdem
        /// profiles, showing each tuple's First as the text and storing its Second as the Tag that
        /// LoadProfile later receives.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            autoRateRuleSets = autoRateEngine.GetHoldemProfiles();
            this.AutoRateRules.AutoRateRuleSetsCombobox.Items.Clear();
            foreach (Tuple<string, string> ruleSet in autoRateRuleSets)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = ruleSet.First;
                item.Tag = ruleSet.Second;
                this.AutoRateRules.AutoRateRuleSetsCombobox.Items.Add(item);
            }
            this.AutoRateRules.ProfileChanged += new RoutedEventHandler(AutoRateRules_ProfileChanged);

            AutoRate autoRate = new AutoRate();
            autoRate.GetHoldemProfiles();

            this.PlayerProfileType.ProfileTypeChanged += new RoutedEventHandler(PlayerProfileType_ProfileTypeChanged);

            // Exceptions from the first settings load are caught and dropped. isLoaded then stays
            // false, so the next Loaded event tries the load again.
            try
            {
                if (!isLoaded)
                {
                    SettingsChanged();
                    isLoaded = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the chosen rule set and binds its rules to the view. With no selection (index -1)
        /// nothing changes.
        /// </summary>
        private void AutoRateRules_ProfileChanged(object sender, RoutedEventArgs e)
        {
            if (this.AutoRateRules.AutoRateRuleSetsCombobox.SelectedIndex >= 0)
            {
                autoRateEngine.LoadProfile(
                    ((ComboBoxItem)this.AutoRateRules.AutoRateRuleSetsCombobox.SelectedItem).Tag.ToString());
                this.AutoRateRules.RuleSetView.ItemsSource = (IEnumerable)autoRateEngine.Rules;
            }
        }

        /// <summary>
        /// Switches between simple mode and Auto Rate mode. Simple mode shows the minimum-hands
        /// player selection and the ten profile editors; Auto Rate mode shows only the rule set
        /// panel. IsChecked is a nullable bool, so a null state is treated as Auto Rate.
        /// </summary>
        private void PlayerProfileType_ProfileTypeChanged(object sender, RoutedEventArgs e)
        {
            if (this.PlayerProfileType.SimpleProfileType.IsChecked == true)
            {
                this.AutoRateRules.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerSelection.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile1.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile2.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile3.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile4.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile5.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile6.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile7.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile8.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile9.Visibility = System.Windows.Visibility.Visible;
                this.PlayerProfile10.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.PlayerSelection.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile1.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile2.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile3.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile4.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile5.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile6.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile7.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile8.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile9.Visibility = System.Windows.Visibility.Collapsed;
                this.PlayerProfile10.Visibility = System.Windows.Visibility.Collapsed;
                this.AutoRateRules.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        ///     reload the game types and sites from the database
        /// </summary>
        protected void SettingsChanged()
        {
            // Stakes are loaded only into the cash game selector, while the site list goes into
            // both the cash and the tournament selectors.
            BelteLinDataAccess.Instance().LoadGameTypes(this.GameSelection.GameStakes);
            BelteLinDataAccess.Instance().LoadSiteTypes(this.GameSelection.PokerSites);
            BelteLinDataAccess.Instance().LoadSiteTypes(this.TourneyPlayerSelection.PokerSites);
        }

        /// <summary>
        ///     user started a player profile query
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Charts stay hidden until their fill callbacks make them visible. A query that
            // returns no dataset therefore leaves its chart hidden instead of showing the previous
            // result.
            HideAllCharts();

            // Read on every click, so a changed setting applies to the next query.
            connectionString = Common.Instance().ConnectionString;

            if (this.PlayerProfileType.SimpleProfileType.IsChecked == true)
            {
                // Matches the two queries queued below, pie and scatter; each of their callbacks
                // decrements it once.
                queriesToRun = 2;
                UpdateQueryButton();

                PopulatePlayerProfiles();
                PopulateScatterChart();
            }
            else
            {
                // Auto Rate mode needs a rule set. Without one, the click shows a message and
                // returns with the counter and button unchanged.
                if (AutoRateRules.AutoRateRuleSetsCombobox.SelectedIndex == -1)
                {
                    System.Windows.MessageBox.Show("Please select an Auto Rate rule set.");
                    return;
                }
                // Reloads the rule set from the selected item's Tag before querying, so the worker
                // evaluates the rule set that is currently selected.
                autoRateEngine.LoadProfile(
                    ((ComboBoxItem)AutoRateRules.AutoRateRuleSetsCombobox.SelectedItem).Tag.ToString());

                queriesToRun = 1;
                UpdateQueryButton();

                PopulatePlayerAutoRateProfiles();
            }
        }

        /// <summary>
        ///     player profile game type changed
        /// </summary>
        private void GameTypeSelection_GameTypeChanged(object sender, RoutedEventArgs e)
        {
            // Index 0 selects cash Holdem and any other index selects Holdem tournaments. The
            // stored gameType decides which branch BuildFilter takes.
            if (this.GameTypeSelection.SelectedGameType == 0)
            {
                // change to holdem
                this.GameSelection.Visibility = System.Windows.Visibility.Visible;
                this.TourneyPlayerSelection.Visibility = System.Windows.Visibility.Collapsed;

                gameType = GameType.Holdem;
            }
            else
            {
                // change to holdem tournament
                this.TourneyPlayerSelection.Visibility = System.Windows.Visibility.Visible;
                this.GameSelection.Visibility = System.Windows.Visibility.Collapsed;

                gameType = GameType.HoldemTournament;
            }
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Viewbox viewbox = ResultsViewbox;
        }

        /// <summary>
        /// Collapses the pie and both scatter containers. Both scatter fill methods make
        /// ProfileScatter2 visible again.
        /// </summary>
        private void HideAllCharts()
        {
            this.ProfilePie.Visibility = System.Windows.Visibility.Collapsed;
            this.ProfileScatter.Visibility = System.Windows.Visibility.Collapsed;
            this.ProfileScatter2.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Cancels the active queries tagged "PlayerProfile" and resets the counter, so the button
        /// returns to idle at once even if callbacks are still queued.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            BelteLinDataAccess.Instance().CancelActiveQueries("PlayerProfile");
            queriesToRun = 0;
            UpdateQueryButton();
        }

        /// <summary>
        /// A counter of 0 or below shows the query button; a callback arriving after a cancel can
        /// push it below zero, which still counts as idle. For example, with 2 queries the text
        /// reads "Executing 2 queries...", after the first callback "Executing 1 query...", and
        /// after the second callback the button returns.
        /// </summary>
        private void UpdateQueryButton()
        {
            if (queriesToRun <= 0)
            {
                this.QueryButton.Content = "Query";
                this.QueryButton.IsEnabled = true;
                this.QueryButton.Visibility = System.Windows.Visibility.Visible;

                this.ProgressText.Visibility = System.Windows.Visibility.Collapsed;
                this.QueryProgressBar.Visibility = System.Windows.Visibility.Collapsed;
                this.CancelButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                if (queriesToRun > 1)
                    this.ProgressText.Text = String.Format("Executing {0} queries...", queriesToRun);
                else
                    this.ProgressText.Text = "Executing 1 query...";

                this.ProgressText.Visibility = System.Windows.Visibility.Visible;
                this.QueryProgressBar.Visibility = System.Windows.Visibility.Visible;
                this.CancelButton.Visibility = System.Windows.Visibility.Visible;
                this.QueryButton.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        #endregion UI event handlers

        #region filters
        /// <summary>
        /// Display names of the set profiles in editor order; entry i names column group{i}. Both
        /// Populate methods rebuild it the same way, and the fill methods read it later on the UI
        /// thread.
        /// </summary>
        List<String> profileNames;

        /// <summary>
        /// Builds a two-level count query. The inner select groups rows by player and yields one
        /// 0/1 flag per set profile; the outer select counts the players and sums each flag. The
        /// result row holds the player count in column 0 and the per-profile counts in columns
        /// 1..n, which is what FillProfilePieChart reads.
        /// </summary>
        private void PopulatePlayerProfiles()
        {
            profileNames = new List<string>();

            String query = @"select count(1), {%ProfileSums%}
                                     from (
                                         select cp.player_id, 
                                            {%ProfileClauses%}                                         
                                         from compiledresults_month cp
                                             join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id
                                             join players on cp.player_id = players.player_id
                                             join gametypes on cp.gametype_id = gametypes.gametype_id
                                         where 1=1 {%Filter%}
                                         group by cp.player_id {%Filter2%}
                                     ) as vpipresults";

            // Group numbers go only to set profiles, so they stay contiguous from 0. For example,
            // if only profiles 2 and 5 are set, profile 2 becomes group0, profile 5 becomes
            // group1, and profileNames holds their two names in that order.
            int groupNumber = 0;
            String profileClauses = String.Empty;
            if (this.PlayerProfile1.IsSet() == true)
            {
                // The profile's clause is wrapped in CASE so a matching player yields 1 and any
                // other player yields 0. An empty ProfileName falls back to a numbered default
                // label.
                profileClauses += " case when (" + this.PlayerProfile1.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile1.ProfileName.Length > 0 ? this.PlayerProfile1.ProfileName : "Profile 1");
                groupNumber++;
            }
            if (this.PlayerProfile2.IsSet() == true)
            {
                // A comma is written only after an earlier group exists, so the select list never
                // starts with a comma.
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile2.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile2.ProfileName.Length > 0 ? this.PlayerProfile2.ProfileName : "Profile 2");
                groupNumber++;
            }
            if (this.PlayerProfile3.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile3.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile3.ProfileName.Length > 0 ? this.PlayerProfile3.ProfileName : "Profile 3");
                groupNumber++;
            }
            if (this.PlayerProfile4.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile4.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile4.ProfileName.Length > 0 ? this.PlayerProfile4.ProfileName : "Profile 4");
                groupNumber++;
            }
            if (this.PlayerProfile5.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile5.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile5.ProfileName.Length > 0 ? this.PlayerProfile5.ProfileName : "Profile 5");
                groupNumber++;
            }
            if (this.PlayerProfile6.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile6.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile6.ProfileName.Length > 0 ? this.PlayerProfile6.ProfileName : "Profile 6");
                groupNumber++;
            }
            if (this.PlayerProfile7.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile7.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile7.ProfileName.Length > 0 ? this.PlayerProfile7.ProfileName : "Profile 7");
                groupNumber++;
            }
            if (this.PlayerProfile8.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile8.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile8.ProfileName.Length > 0 ? this.PlayerProfile8.ProfileName : "Profile 8");
                groupNumber++;
            }
            if (this.PlayerProfile9.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile9.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile9.ProfileName.Length > 0 ? this.PlayerProfile9.ProfileName : "Profile 9");
                groupNumber++;
            }
            if (this.PlayerProfile10.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile10.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile10.ProfileName.Length > 0 ? this.PlayerProfile10.ProfileName : "Profile 10");
                groupNumber++;
            }

            // One sum per group, in group order. With two groups this gives "sum(group0),
            // sum(group1)", which lines up with profileNames.
            String profileSums = String.Empty;
            for (int i = 0; i < groupNumber; i++)
            {
                if (i > 0)
                    profileSums += ", ";
                profileSums += " sum(group" + i + ") ";
            }
            // Placeholders are filled by plain text substitution. Filter adds AND terms after
            // "where 1=1", and Filter2 adds an optional HAVING after the group by.
            query = query.Replace("{%ProfileSums%}", profileSums);
            query = query.Replace("{%ProfileClauses%}", profileClauses);
            query = query.Replace("{%Filter%}", BuildFilter());
            query = query.Replace("{%Filter2%}", BuildFilter2());

            // Sent to ProfilePie, whose fill delegate is FillProfilePieChart.
            DoAsyncQuery(query, this.ProfilePie);
        }

        /// <summary>
        /// Builds a per-player query for the scatter charts. Columns 0..3 are player id, VPIP and
        /// PFR as percentages of total hands, and aggression factor; one 0/1 flag column per set
        /// profile follows from column 4. Rows are ordered by hand count and limited to the 3000
        /// players with the most hands.
        /// </summary>
        private void PopulateScatterChart()
        {
            // Rebuilt in the same order as in PopulatePlayerProfiles, so both charts share the
            // same mapping from names to groups.
            profileNames = new List<string>();

            // VPIP and PFR are scaled to percent; for example, 250 VPIP hands out of 1000 give
            // 25.0. The + 0.01 in the AF denominator keeps a player with no calls from dividing by
            // zero: 30 bets and 10 calls give 30 / 10.01, about 2.997.
            String query = @"select cp.player_id, 100.0*sum(vpiphands)/sum(totalhands) as vpip, 100.0*sum(pfrhands)/sum(totalhands) as pfr,
                                            sum(totalbets)/(sum(totalcalls) + 0.01) as af,
                                            {%ProfileClauses%}
                                         from compiledresults_month cp
                                             join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id
                                             join players on cp.player_id = players.player_id
                                             join gametypes on cp.gametype_id = gametypes.gametype_id
                                         where 1=1 {%Filter%}
                                         group by cp.player_id {%Filter2%} order by sum(totalhands) desc limit 3000";

            // Same group numbering as PopulatePlayerProfiles; FillProfileScatterChart reads flag k
            // from column 4 + k.
            int groupNumber = 0;
            String profileClauses = String.Empty;
            if (this.PlayerProfile1.IsSet() == true)
            {
                profileClauses += " case when (" + this.PlayerProfile1.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile1.ProfileName.Length > 0 ? this.PlayerProfile1.ProfileName : "Profile 1");
                groupNumber++;
            }
            if (this.PlayerProfile2.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile2.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile2.ProfileName.Length > 0 ? this.PlayerProfile2.ProfileName : "Profile 2");
                groupNumber++;
            }
            if (this.PlayerProfile3.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile3.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile3.ProfileName.Length > 0 ? this.PlayerProfile3.ProfileName : "Profile 3");
                groupNumber++;
            }
            if (this.PlayerProfile4.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile4.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile4.ProfileName.Length > 0 ? this.PlayerProfile4.ProfileName : "Profile 4");
                groupNumber++;
            }
            if (this.PlayerProfile5.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile5.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile5.ProfileName.Length > 0 ? this.PlayerProfile5.ProfileName : "Profile 5");
                groupNumber++;
            }
            if (this.PlayerProfile6.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile6.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile6.ProfileName.Length > 0 ? this.PlayerProfile6.ProfileName : "Profile 6");
                groupNumber++;
            }
            if (this.PlayerProfile7.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile7.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile7.ProfileName.Length > 0 ? this.PlayerProfile7.ProfileName : "Profile 7");
                groupNumber++;
            }
            if (this.PlayerProfile8.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile8.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile8.ProfileName.Length > 0 ? this.PlayerProfile8.ProfileName : "Profile 8");
                groupNumber++;
            }
            if (this.PlayerProfile9.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile9.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile9.ProfileName.Length > 0 ? this.PlayerProfile9.ProfileName : "Profile 9");
                groupNumber++;
            }
            if (this.PlayerProfile10.IsSet() == true)
            {
                if (groupNumber > 0)
                    profileClauses += ", ";
                profileClauses += " case when (" + this.PlayerProfile10.GetQueryClause() + ") then 1 else 0 end as group" + groupNumber + " ";
                profileNames.Add(this.PlayerProfile10.ProfileName.Length > 0 ? this.PlayerProfile10.ProfileName : "Profile 10");
                groupNumber++;
            }

            query = query.Replace("{%ProfileClauses%}", profileClauses);
            query = query.Replace("{%Filter%}", BuildFilter());
            query = query.Replace("{%Filter2%}", BuildFilter2());

            // Sent to ProfileScatter, whose fill method also draws ProfileScatter2.
            DoAsyncQuery2(query, this.ProfileScatter);
        }

        /// <summary>
        /// Holds the last filter string built by BuildFilter.
        /// </summary>
        string savedFilter = String.Empty;
        /// <summary>
        /// Set by GameTypeSelection_GameTypeChanged. BuildFilter builds cash game terms only when
        /// it equals GameType.Holdem.
        /// </summary>
        GameType gameType;

		/// <summary>
		///     Build the filter clause for the selected player profile
		/// </summary>
		private String BuildFilter()
        {
            // Each collected term is later prefixed with " and ", so the result can follow "where
            // 1=1" directly; for example, terms a and b give " and a and b".
            String filter = "";
            List<String> filterTerms = new List<String>();

            if (gameType == GameType.Holdem)
            {
                // cash games filter builder
                if (this.GameSelection.GameStakes.SelectedIndex > 0)
                {
                    // Index 0 of the stakes combo adds no term; any other selection filters on the
                    // item's Tag as the game type id.
                    ComboBoxItem c = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
                    filterTerms.Add(" CP.gametype_id = " + c.Tag.ToString() + " ");
                }
                // Cash games always restrict to pokergame 1 and to non-tournament rows.
                filterTerms.Add(" gametypes.pokergame = 1 ");
                filterTerms.Add(" gametypes.istourney = false ");

                if (this.GameSelection.PokerSites.SelectedIndex > 0)
                {
                    ComboBoxItem c = (ComboBoxItem)GameSelection.PokerSites.SelectedItem;
                    filterTerms.Add(" players.site_id = " + c.Tag.ToString() + " ");
                }
                if (this.GameSelection.PlayerCount.SelectedIndex > 0)
                {
                    // The player count filter is written for pokerhands columns, so its prefix is
                    // renamed to the cp alias used in these queries.
                    string playerCountFilter = this.GameSelection.PlayerCountFilter;
                    playerCountFilter = playerCountFilter.Replace("pokerhands.", "cp.");
                    filterTerms.Add(playerCountFilter);
                }
                // Casting SelectedDate to DateTime throws InvalidOperationException when a picker
                // has no date, so both pickers need a selection here.
                NpgsqlTypes.NpgsqlDate startDate = new NpgsqlTypes.NpgsqlDate((DateTime)this.GameSelection.StartDate.SelectedDate);
                NpgsqlTypes.NpgsqlDate endDate = new NpgsqlTypes.NpgsqlDate((DateTime)this.GameSelection.EndDate.SelectedDate);

                // Month terms are added unless the range is at its default: end date today and
                // start date the fixed earliest date in this line.
                if (endDate != NpgsqlDate.Today || startDate != new NpgsqlDate(DateTime.Parse("1/1/1990")))
                {
                    // Dates become year * 100 + month, so months compare as integers in calendar
                    // order; month 3 of year Y gives Y * 100 + 3, which sorts after every month of
                    // year Y - 1. The day is dropped, so the whole start and end months are
                    // included.
                    Int32 yyyymmStart = ((DateTime)this.GameSelection.StartDate.SelectedDate).Year * 100 + this.GameSelection.StartDate.SelectedDate.Value.Month;
                    Int32 yyyymmEnd = this.GameSelection.EndDate.SelectedDate.Value.Year * 100 + this.GameSelection.EndDate.SelectedDate.Value.Month;

                    filterTerms.Add(" cp.playedonmonth >= " + yyyymmStart + " ");
                    filterTerms.Add(" cp.playedonmonth <= " + yyyymmEnd + " ");
                }
            }
            else
            {
                // tournament filter builder
                filterTerms = this.TourneyPlayerSelection.GetFilterExpressions();

                filterTerms.Add(" gametypes.pokergame = 1 ");		// tournament filter is essentially a Hold'em Filter
                // Tournament rows use the tournament selector's own terms plus these two game
                // terms; no stake, date or player-count terms are added on this path.
                filterTerms.Add(" gametypes.istourney = true ");
            }

            if (filterTerms.Count == 0)
                return "";

            foreach (String filterTerm in filterTerms)
            {
                filter += " and " + filterTerm;
            }

            savedFilter = filter;

            return filter;
        }

        private String BuildFilter2()
        {
            String filter = "";

            // Empty or non-numeric text in MinHands adds no HAVING clause. A value of 0 or less adds no
            // HAVING clause, and otherwise players must have strictly more hands than the entered
            // value.
            int minHands;
            if (Int32.TryParse(this.PlayerSelection.MinHands.Text, out minHands) && minHands > 0)
            {
                // The text is appended after the group by, so it becomes a HAVING clause on each
                // player's total hands; for example, 100 keeps players with 101 or more hands.
                filter = " having sum(totalhands) > " + minHands;
            }

            return filter;
        }

        #endregion filters

        #region graphing

        /// <summary>
        /// Draws the profile pie from the single row built by PopulatePlayerProfiles. It adds one
        /// slice per set profile in profileNames order, sized from column i + 1, plus an
        /// Uncategorized slice for players the sums do not cover.
        /// </summary>
        private void FillProfilePieChart(HistogramAndPieChart chart, DataSet chartData)
        {
            ProfilePie.Visibility = Visibility.Visible;
            ProfilePie.ShowPieOnly();
            Visifire.Charts.Chart p = ProfilePie.Pie;
            p.Visibility = Visibility.Visible;

            // Only the first table is read, and the loop below breaks after its first row.
            DataTable dt = chartData.Tables[0];

            // chart is the container passed back through FillChart, which for this query is
            // ProfilePie itself.
            chart.ClearPieChartData();

            // Ten slots match the ten profile editors; each editor adds at most one name, so
            // profileNames never holds more than ten.
            Int32[] counts = new int[10];
            int totalhands = 0;
            int total = 0;
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // Column 0 is the count(1) player count, which sets the total the slices are
                    // measured against.
                    totalhands = Convert.ToInt32(row[0]);
                    total = 0;
                    for (int i = 0; i < profileNames.Count; i++)
                    {
                        DataPoint dp = new DataPoint();
                        dp.AxisXLabel = profileNames[i];
                        // A NULL sum, which SQL returns when no player rows pass the filter,
                        // arrives as DBNull. Convert.ToInt32 throws on DBNull, and the slice is
                        // then counted as 0.
                        try
                        {
                            counts[i] = Convert.ToInt32(row[i + 1]);
                        }
                        catch (Exception)
                        {
                            counts[i] = 0;
                        }
                        total += counts[i];
                        dp.YValue = counts[i];
                        dp.LabelText = "#AxisXLabel (#Percentage%)";
                        dp.ToolTipText = "#AxisXLabel #Percentage% (#YValue players)";
                        // Slice colour is fixed by position i, so the first set profile always
                        // gets the first colour, the same one the profile scatter uses for group0.
                        if (i == 0)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#4386d8"));
                        }
                        else if (i == 1)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#ff9a2e"));
                        }
                        else if (i == 2)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#db443f"));
                        }
                        else if (i == 3)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#a8d44f"));
                        }
                        else if (i == 4)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#8560b3"));
                        }
                        else if (i == 5)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#3cbfe3"));
                        }
                        else if (i == 6)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#AFD8F8"));
                        }
                        else if (i == 7)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#008E8E"));
                        }
                        else if (i == 8)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#8BBA00"));
                        }
                        else if (i == 9)
                        {
                            dp.Color = new SolidColorBrush(Common.ColorFromHex("#FABD0F"));
                        }

                        p.Series[0].DataPoints.Add(dp);
                    }

                    // Players whose flags were all 0 add nothing to total, and the difference
                    // becomes an Uncategorized slice; for example, 500 players with group sums 120
                    // and 200 leave 180. When players match several profiles, total can reach or
                    // pass the count, and then no slice is added.
                    if (total < totalhands)
                    {
                        DataPoint dp = new DataPoint();
                        dp.AxisXLabel = "Uncategorized";
                        dp.YValue = totalhands - total;
                        dp.LabelText = "#AxisXLabel (#Percentage%)";
                        dp.ToolTipText = "#AxisXLabel #Percentage% (#YValue players)";
                        dp.Color = Common.LegendUnknownColor;

                        p.Series[0].DataPoints.Add(dp);
                    }
                    break;  // only need one row in this query
                }

                // The subtitle shows the column 0 player count with thousands separators.
                ProfilePie.Subtitle = String.Format("{0:N0} players", totalhands);
            }
            else
            {
                ProfilePie.Subtitle = "No players found";
            }
        }

        /// <summary>
        /// Draws two scatter plots from the same rows, with x = VPIP and y = PFR. The container
        /// passed in gets points coloured by ColorAF, and ProfileScatter2 gets points coloured by
        /// the first profile flag set on that row.
        /// </summary>
        private void FillProfileScatterChart(ScatterChart chart, DataSet chartData)
        {
            chart.Visibility = Visibility.Visible;
            Visifire.Charts.Chart c = chart.Chart;
            c.Visibility = Visibility.Visible;
            DataTable dt = chartData.Tables[0];

            // Old points are cleared so a new query replaces the plot instead of adding to it.
            c.Series[0].DataPoints.Clear();
            foreach (DataRow row in dt.Rows)
            {
                // Columns 1..3 hold VPIP, PFR and AF in the order of the PopulateScatterChart
                // select.
                Double vpip = Convert.ToDouble(row[1]);
                Double pfr = Convert.ToDouble(row[2]);
                Double af = Convert.ToDouble(row[3]);

                DataPoint dp = new DataPoint();
                dp.XValue = vpip;
                dp.YValue = pfr;
                dp.ToolTipText = String.Format("VPIP = {0:0.#}, PFR = {1:0.#}, AF = {2:0.#}", vpip, pfr, af);
                dp.Color = ColorAF(af);
                dp.MarkerSize = 4;

                c.Series[0].DataPoints.Add(dp);
            }

            ScatterChart chart2 = ProfileScatter2;
            chart2.Visibility = Visibility.Visible;
            // The AF legend is hidden on the second chart because its colours stand for profiles,
            // not AF bands.
            chart2.AFLegend.Visibility = Visibility.Collapsed;
            Visifire.Charts.Chart c2 = chart2.Chart;
            c2.Visibility = Visibility.Visible;
            c2.Series[0].DataPoints.Clear();

            foreach (DataRow row in dt.Rows)
            {
                Double vpip = Convert.ToDouble(row[1]);
                Double pfr = Convert.ToDouble(row[2]);
                Double af = Convert.ToDouble(row[3]);

                // Flags are tested in group order and the first one set wins. Each test first
                // checks that group k exists, so column 4 + k is read only when the query produced
                // it. For example, with two profiles only columns 4 and 5 are read, and a row with
                // both flags at 0 is drawn gray.
                DataPoint dp = new DataPoint();
                dp.XValue = vpip;
                dp.YValue = pfr;

                dp.ToolTipText = String.Format("VPIP = {0:0.#}, PFR = {1:0.#}, AF = {2:0.#}", vpip, pfr, af);

                // Shade each point if it is in a checked query series

                if (profileNames.Count - 1 >= 0 && Convert.ToInt32(row[4]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#4386d8"));
                }
                else if (profileNames.Count - 1 >= 1 && Convert.ToInt32(row[5]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#ff9a2e"));
                }
                else if (profileNames.Count - 1 >= 2 && Convert.ToInt32(row[6]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#db443f"));
                }
                else if (profileNames.Count - 1 >= 3 && Convert.ToInt32(row[7]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#a8d44f"));
                }
                else if (profileNames.Count - 1 >= 4 && Convert.ToInt32(row[8]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#8560b3"));
                }
                else if (profileNames.Count - 1 >= 5 && Convert.ToInt32(row[9]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#3cbfe3"));
                }
                else if (profileNames.Count - 1 >= 6 && Convert.ToInt32(row[10]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#AFD8F8"));
                }
                else if (profileNames.Count - 1 >= 7 && Convert.ToInt32(row[11]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#008E8E"));
                }
                else if (profileNames.Count - 1 >= 8 && Convert.ToInt32(row[12]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#8BBA00"));
                }
                else if (profileNames.Count - 1 >= 9 && Convert.ToInt32(row[13]) == 1)
                {
                    dp.Color = new SolidColorBrush(Common.ColorFromHex("#FABD0F"));
                }
                else
                {
                    dp.Color = System.Windows.Media.Brushes.Gray;
                }
                dp.MarkerSize = 4;

                // add it to the all results series
                c2.Series[0].DataPoints.Add(dp);
            }
        }

        #endregion graphing

        #region Auto Rate engine

        #region fields

        private List<Tuple<string, string>> autoRateRuleSets;      // ruleset title, xml source

        private AutoRate autoRateEngine;

        #endregion fields

        /// <summary>
        /// Takes the Auto Rate query from BelteLinDataAccess and adds the game filter but not the
        /// minimum-hands HAVING clause. It runs the query on the thread pool with the SQL string
        /// itself as the state.
        /// </summary>
        private void PopulatePlayerAutoRateProfiles()
       {
            String query = BelteLinDataAccess.BuildPlayerProfileAutoRateQuery();
            query = query.Replace("{%Filter%}", BuildFilter());
            ThreadPool.QueueUserWorkItem(RunPlayerAutoRateProfilesQuery, query);
        }

        private void RunPlayerAutoRateProfilesQuery(Object args)
        {
            // The state object is the query string queued by PopulatePlayerAutoRateProfiles.
            String query = args.ToString();
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(query, "PlayerProfile");

            if (ds == null)
                return;

            // Rule evaluation runs on the worker thread before the UI is touched; the pie then
            // reads the rule counts and totals this call produced.
            autoRateEngine.EvaluateRuleSet(ds);

            // The counter update and both chart fills are posted to the UI thread as one action.
            // The lambda captures ds, and the empty array passes no arguments to the Action.
            this.Dispatcher.BeginInvoke((Action)(() => 
            {
                queriesToRun--;
                UpdateQueryButton();

                FillAutoRateProfilesPieChart();
                FillAutoRateProfilesScatterChart(ds);
            }), new object[] { });
        }

        /// <summary>
        /// Adds one slice per rule in the engine's order, labelled Category 1, Category 2 and so on
        /// and sized by the rule's Count. An Uncategorized slice follows and is added even when its
        /// count is 0.
        /// </summary>
        private void FillAutoRateProfilesPieChart()
        {
            ProfilePie.Visibility = Visibility.Visible;
            ProfilePie.ShowPieOnly();
            Visifire.Charts.Chart c = ProfilePie.Pie;

            c.Series[0].DataPoints.Clear();

            int groupNumber = 1;
            foreach (AutoRateRule r in autoRateEngine.Rules)
            {
                DataPoint dp = new DataPoint();
                dp.AxisXLabel = String.Format("Category {0}", groupNumber);
                dp.YValue = r.Count;
                dp.LabelText = "#AxisXLabel (#Percentage%)";
                TextBlock tooltipContent = new TextBlock();
                tooltipContent.Text = dp.AxisXLabel;
                // The text tooltip is cleared and a TextBlock holding the label is set as the
                // tooltip instead.
                dp.ToolTipText = null;
                dp.ToolTip = tooltipContent;
                dp.Color = r.Color;

                c.Series[0].DataPoints.Add(dp);
                groupNumber++;
            }
            {
                DataPoint dp = new DataPoint();
                dp.AxisXLabel = "Uncategorized";
                dp.YValue = autoRateEngine.UncategorizedPlayers;
                dp.LabelText = "#AxisXLabel (#Percentage%)";
                dp.ToolTipText = "#AxisXLabel #Percentage% (#YValue players)";
                dp.Color = Common.LegendUnknownColor;

                c.Series[0].DataPoints.Add(dp);
                // The subtitle uses the engine's TotalPlayers rather than the sum of the slices.
                ProfilePie.Subtitle = String.Format("{0:N0} players", autoRateEngine.TotalPlayers);
            }
        }

        /// <summary>
        /// Plots each result row on both scatter charts: ProfileScatter2 coloured by the first
        /// matching rule and ProfileScatter coloured by AF. Columns are read by name and must exist
        /// with the types used below; Field&lt;decimal&gt; and Field&lt;Int64&gt; throw on a NULL
        /// value.
        /// </summary>
        private void FillAutoRateProfilesScatterChart(DataSet ds)
        {
            ProfileScatter.Visibility = Visibility.Visible;
            Visifire.Charts.Chart c = ProfileScatter.Chart;

            ProfileScatter2.Visibility = Visibility.Visible;
            ProfileScatter2.AFLegend.Visibility = Visibility.Collapsed;
            Visifire.Charts.Chart c2 = ProfileScatter2.Chart;

            DataTable dt = ds.Tables[0];

            c2.Series[0].DataPoints.Clear();
            c.Series[0].DataPoints.Clear();

            // Counts the rows plotted. The check runs before each row and breaks once count has
            // passed MAX_SCATTER_POINTS, so later rows are not drawn.
            Int32 count = 0;
            foreach (DataRow row in dt.Rows)
            {
                if (count > MAX_SCATTER_POINTS)
                    break;

                Double vpip = (Double)row.Field<decimal>("vpip");
                Double pfr = (Double)row.Field<decimal>("pfr");
                Double af = (Double)row.Field<decimal>("af");

                // The rule lookup gets the raw decimal statistics and the hand count; a null
                // result means no rule matched.
                AutoRateRule r = autoRateEngine.GetMatchingRule(row.Field<decimal>("vpip"),
                                                                row.Field<decimal>("pfr"),
                                                                row.Field<decimal>("threebet"),
                                                                row.Field<decimal>("stealatt"),
                                                                row.Field<decimal>("af"),
                                                                row.Field<decimal>("wtsd"),
                                                                row.Field<decimal>("watsd"),
                                                                row.Field<decimal>("wwsf"),
                                                                row.Field<Int64>("hands"));

                DataPoint dp = new DataPoint();
                dp.XValue = vpip;
                dp.YValue = pfr;
                String categoryString = String.Empty;

                // A matching rule supplies the point colour and a "Category n - " tooltip prefix
                // taken from its Index. Otherwise the point is gray and the prefix is empty.
                if (r != null)
                {
                    dp.Color = r.Color;
                    categoryString = String.Format("Category {0} - ", r.Index);
                }
                else
                    dp.Color = System.Windows.Media.Brushes.Gray;

                dp.ToolTipText = String.Format("{0} VPIP = {1:0.#}, PFR = {2:0.#}, AF = {3:0.#}",
                    categoryString, vpip, pfr, af);

                dp.MarkerSize = 4;

                // add it to the all results series
                c2.Series[0].DataPoints.Add(dp);

                // add a scatter point that colors by AF
                DataPoint dp3 = new DataPoint();
                dp3.XValue = vpip;
                dp3.YValue = pfr;
                dp3.ToolTipText = String.Format("{0} VPIP = {1:0.#}, PFR = {2:0.#}, AF = {3:0.#}",
                    categoryString, vpip, pfr, af);
                // The second point repeats the position and tooltip but takes its colour from
                // ColorAF, in the same AF bands as the simple-mode scatter.
                dp3.Color = ColorAF(af);
                dp3.MarkerSize = 4;

                c.Series[0].DataPoints.Add(dp3);

                count++;
            }
        }


        #endregion Auto Rate engine
    }
}
