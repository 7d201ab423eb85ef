/*
 * Drives a poker "line explorer" view: it builds SQL filters from the selection controls, runs
 * line queries against the BelteLin database on thread-pool threads, and draws the results as
 * per-street action charts and range-detail histograms. A query click fills the primary chart for
 * the chosen street. Clicking a point then chains secondary charts for the later streets and
 * range-detail charts, using shared fields that record the path clicked so far (currentStreet,
 * activeStreet, previousActionFilters, savedFilter, savedRiverFilter, RangeDetailN*).
 * Right-clicking a point records selectedDataPoint, and the context-menu handlers rebuild a query
 * from that shared state to export, view, replay or analyse the matching hands. Every database
 * call runs off the UI thread, and results return through Dispatcher.BeginInvoke before any
 * control is touched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Data;
using System.Threading;
using Visifire.Charts;
using BelteLin;
using DorviNia.Windows;
using System.IO;

namespace DorviNia
{
	/// <summary>
	/// Interaction logic for LineExplorer.xaml
	/// </summary>
	public partial class LineExplorer : UserControl
	{
		#region constructor

		/// <summary>
		/// Subscribes to game-type switches and to settings changes, so a new database
		/// configuration reloads the lookup combo boxes without rebuilding the control.
		/// </summary>
		public LineExplorer()
		{
			this.InitializeComponent();
			GameTypeSelection.GameTypeChanged += new RoutedEventHandler(GameTypeSelection_GameTypeChanged);
			Common.Instance().SettingsChanged += new SettingsChangedEventHandler(SettingsChanged);
		}

		#endregion

		#region methods

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// Loaded can fire more than once for the same control, so the one-time setup is
				// guarded by isLoaded.
				if (!isLoaded)
				{
					// BuildFilter only adds a date range when the end date is not today or the
					// start date differs from its hard-coded value, so starting at today leaves
					// the date constraint off by default.
					GameSelection.EndDate.SelectedDate = DateTime.Today;

					// These tags are how the range-detail context-menu handlers later tell which
					// of the three histograms a right-clicked point belongs to.
					RangeDetail1.Histogram.Tag = "RangeDetail1";
					RangeDetail2.Histogram.Tag = "RangeDetail2";
					RangeDetail3.Histogram.Tag = "RangeDetail3";

					// Loads the game, site and action lookups from the database; a connection
					// failure is thrown here and lands in the catch below.
					SettingsChanged();

					isLoaded = true;
				}
			}
			catch (Exception)
			{
				// isLoaded is still false after a failure, so the next Loaded event retries the
				// whole setup.
				MessageBox.Show("Error connecting to BelteLin database. \nCheck settings under Tools -> Options.");
			}
		}

		/// <summary>
		/// Switching game type swaps the cash-game selector for the tournament selector, and
		/// records gameType, which later decides both the BuildFilter branch and whether queries
		/// are converted to tournament form.
		/// </summary>
		private void GameTypeSelection_GameTypeChanged(object sender, RoutedEventArgs e)
		{
			if (GameTypeSelection.SelectedGameType == DorviNia.GameType.Holdem)
			{
				GameSelection.Visibility = Visibility.Visible;
				TourneySelection.Visibility = Visibility.Collapsed;
				gameType = DorviNia.GameType.Holdem;
			}
			else
			{
				GameSelection.Visibility = Visibility.Collapsed;
				TourneySelection.Visibility = Visibility.Visible;
				gameType = DorviNia.GameType.HoldemTournament;
			}
		}

		/// <summary>
		/// Hides the primary line charts and all three range-detail charts, so no results from an
		/// earlier query stay on screen.
		/// </summary>
		private void HideAllCharts()
		{
			LineCharts.Visibility = Visibility.Collapsed;
			RangeDetail1.Visibility = Visibility.Collapsed;
			RangeDetail2.Visibility = Visibility.Collapsed;
			RangeDetail3.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Swaps the Query button for the progress text, bar and Cancel button while queriesToRun
		/// is positive. For example, 2 gives "Executing 2 queries...", and 0 or less restores the
		/// button.
		/// </summary>
		private void UpdateQueryButton()
		{
			if (queriesToRun > 0)
			{
				if (queriesToRun > 1)
					ProgressText.Text = string.Format("Executing {0} queries...", queriesToRun);
				else
					ProgressText.Text = "Executing 1 query...";

				ProgressText.Visibility = Visibility.Visible;
				QueryProgressBar.Visibility = Visibility.Visible;
				CancelButton.Visibility = Visibility.Visible;
				QueryButton.Visibility = Visibility.Collapsed;
			}
			else
			{
				QueryButton.Content = "Query";
				QueryButton.IsEnabled = true;
				QueryButton.Visibility = Visibility.Visible;
				ProgressText.Visibility = Visibility.Collapsed;
				QueryProgressBar.Visibility = Visibility.Collapsed;
				CancelButton.Visibility = Visibility.Collapsed;
			}
		}

		private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// SizeChanged can arrive before the named Viewbox exists, hence the null check.
			if (ResultsViewbox != null)
			{
				ResultsViewbox.Width = LineExplorerResultsScrollViewer.ActualWidth;
				// Scales the Viewbox to the scroll viewer's width and keeps the graph stack's
				// aspect ratio. Example: viewer width 800 with a 1000x500 stack gives height
				// 800*500/1000 = 400.
				ResultsViewbox.Height = LineExplorerResultsScrollViewer.ActualWidth * LineExplorerResultsGraphStack.ActualHeight / LineExplorerResultsGraphStack.ActualWidth;
			}
		}

		#endregion

		#region event handlers

		/// <summary>
		/// Starts a fresh exploration. It resets the counter, captures the street and board-texture
		/// mode, and queues the primary line query; the secondary and range-detail charts are only
		/// built later from chart clicks.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			queriesToRun = 0;

			HideAllCharts();

			connectionString = Common.Instance().ConnectionString;

			// currentStreet is the street of the primary chart for this whole exploration;
			// activeStreet starts equal to it and advances as secondary charts are filled.
			currentStreet = GetStreet();
			activeStreet = currentStreet;

			// A detailed board texture filter changes the query built by BuildLineQuery and
			// BuildSecondaryLineQuery, and its rank filters are captured here at query time.
			if (BoardTexture.IsSimpleFilter)
				useDetailBoardTextureFilter = false;
			else
			{
				useDetailBoardTextureFilter = true;
				flopRankFilters = BoardTexture.GetFlopRankFilters();
				turnRankFilter = BoardTexture.GetTurnRankFilter();
				riverRankFilter = BoardTexture.GetRiverRankFilter();
			}

			HideAllCharts();
			// PopulatePrimaryLineChart also rebuilds savedFilter and savedRiverFilter, which all
			// later chart clicks and menu actions reuse.
			PopulatePrimaryLineChart(currentStreet);

			// The counter covers only the primary query; ExecutePrimaryLineChartQuery decrements
			// it when that query returns a result.
			queriesToRun++;
			UpdateQueryButton();
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			// Cancels the queries registered under this control's name, which is the name the
			// chart queries pass to ExecuteQuery, then restores the Query button at once.
			BelteLinDataAccess.Instance().CancelActiveQueries("LineExplorer");
			queriesToRun = 0;
			UpdateQueryButton();
		}

		private void StreetSelection_Checked(object sender, RoutedEventArgs e)
		{
			// Checked can fire while the XAML is still loading, before FlopAction has been
			// assigned; those early calls are ignored.
			if (FlopAction == null)
				return;

			// Each street shows the action filters for the earlier streets only: flop shows none,
			// turn shows the flop actions, river shows both. The board texture control is told the
			// street too.
			if (sender == FlopStreet)
			{
				FlopAction.Visibility = Visibility.Collapsed;
				TurnAction.Visibility = Visibility.Collapsed;
				BoardTexture.SetStreet(Street.Flop);
			}

			if (sender == TurnStreet)
			{
				FlopAction.Visibility = Visibility.Visible;
				TurnAction.Visibility = Visibility.Collapsed;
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
		/// Reads the street radio buttons; if neither flop nor turn is checked, the result is
		/// River.
		/// </summary>
		private Street GetStreet()
		{
			if (FlopStreet.IsChecked == true)
				return Street.Flop;
			else if (TurnStreet.IsChecked == true)
				return Street.Turn;
			else
				return Street.River;
		}

		/// <summary>
		/// Builds the five-item menu (export, view, replay, hand strength detail, equity) shared by
		/// every point of one chart. A null handler leaves that item in place with no click action,
		/// and the view item has no icon.
		/// </summary>
		private ContextMenu CreateStandardContextMenu(RoutedEventHandler ExportHandsHandler, RoutedEventHandler ViewHandsHandler, RoutedEventHandler ReplayHandsHandler, RoutedEventHandler HandStrengthDetailHandler, RoutedEventHandler EquityVsRangeHandler)
		{
			ContextMenu cm = new ContextMenu();
			cm.Background = Brushes.DarkGray;

			MenuItem menuExportHands = new MenuItem();
			menuExportHands.Header = "Export Hands...";
			menuExportHands.Foreground = Brushes.White;
			Image image = new Image();
			image.Source = new BitmapImage(Common.SaveIconUri);
			menuExportHands.Icon = image; ;
			if (ExportHandsHandler != null)
				menuExportHands.Click += ExportHandsHandler;
			cm.Items.Add(menuExportHands);

			MenuItem menuViewHands = new MenuItem();
			menuViewHands.Header = "View Hands...";
			menuViewHands.Foreground = Brushes.White;

			if (ViewHandsHandler != null)
				menuViewHands.Click += ViewHandsHandler;
			cm.Items.Add(menuViewHands);

			MenuItem menuReplayHands = new MenuItem();
			menuReplayHands.Header = "Replay Hands...";
			menuReplayHands.Foreground = Brushes.White;
			image = new Image();
			image.Source = new BitmapImage(Common.ReplayIconUri);
			menuReplayHands.Icon = image;
			if (ReplayHandsHandler != null)
				menuReplayHands.Click += ReplayHandsHandler;
			cm.Items.Add(menuReplayHands);

			MenuItem menuHandStrengthDetail = new MenuItem();
			menuHandStrengthDetail.Header = "Hand Strength Detail...";
			menuHandStrengthDetail.Foreground = Brushes.White;
			image = new Image();
			image.Source = new BitmapImage(Common.DetailsIconUri);
			menuHandStrengthDetail.Icon = image;
			if (HandStrengthDetailHandler != null)
				menuHandStrengthDetail.Click += HandStrengthDetailHandler;
			cm.Items.Add(menuHandStrengthDetail);

			MenuItem menuEquityVsRange = new MenuItem();
			menuEquityVsRange.Header = "Equity versus Range...";
			menuEquityVsRange.Foreground = Brushes.White;
			image = new Image();
			image.Source = new BitmapImage(Common.EquityVsRangeIconUri);
			menuEquityVsRange.Icon = image;
			if (EquityVsRangeHandler != null)
				menuEquityVsRange.Click += EquityVsRangeHandler;
			cm.Items.Add(menuEquityVsRange);

			return cm;
		}

		#region primary line chart

		/// <summary>
		/// Builds the primary line query for the given street and hands it to a worker thread. The
		/// {%Filter%} placeholder is filled before the tournament conversion, so the conversion
		/// sees the complete SQL.
		/// </summary>
		private void PopulatePrimaryLineChart(DorviNia.Street street)
		{
			string sqlCommand = BelteLinDataAccess.BuildLineQuery(street, useDetailBoardTextureFilter, false, null);
			// The parameterless BuildFilter stores savedFilter and savedRiverFilter as a side
			// effect and returns the filter for currentStreet.
			sqlCommand = sqlCommand.Replace("{%Filter%}", BuildFilter());

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			// Runs the query on a thread-pool thread so the UI stays responsive; the SQL string is
			// the work item's state.
			ThreadPool.QueueUserWorkItem(new WaitCallback(ExecutePrimaryLineChartQuery), sqlCommand);
		}

		/// <summary>
		/// Worker-thread half of the primary query. A null DataSet returns without touching the
		/// counter or the charts.
		/// </summary>
		private void ExecutePrimaryLineChartQuery(Object sqlString)
		{
			string sqlCommand = sqlString.ToString();
			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand, this.GetType().Name);
			if (ds == null)
				return;

			// This runs on the worker thread; only the UI updates below are marshalled to the
			// dispatcher.
			queriesToRun--;

			// WPF controls may only be touched on their own thread, so the button update and chart
			// fill are queued to the UI dispatcher.
			Dispatcher.BeginInvoke(new Action(() =>
			{
				UpdateQueryButton();
				FillPrimaryLineChartQuery(ds);
			}));
		}

		/// <summary>
		/// Sums actiontotal over all rows first, because every point's percentage and the "Other"
		/// cut-off are relative to that total.
		/// </summary>
		private void FillPrimaryLineChartQuery(DataSet ds)
		{
			DataTable table = ds.Tables[0];
			LineCharts.ClearAllCharts();

			long totalActions = 0;
			foreach (DataRow row in table.Rows)
				totalActions += row.Field<long>("actiontotal");

			// Shows only the chart for the current street. Hidden keeps a container's layout space
			// while Collapsed gives it up, so later-street containers stay reserved for the
			// secondary charts.
			switch (currentStreet)
			{
				case Street.Flop:
					LineCharts.FlopChartContainer.Visibility = Visibility.Visible;
					LineCharts.TurnChartContainer.Visibility = Visibility.Hidden;
					LineCharts.RiverChartContainer.Visibility = Visibility.Hidden;
					FillPrimaryLineChart(LineCharts.FlopChart, table, totalActions);
					// The 0,0 format adds thousands separators, for example 12345 becomes
					// "12,345".
					LineCharts.FlopChartSubTitle.Text = String.Format("({0:0,0} player actions)", totalActions);
					LineCharts.FlopChartSubTitle2.Text = String.Empty;
					break;
				case Street.Turn:
					LineCharts.FlopChartContainer.Visibility = Visibility.Collapsed;
					LineCharts.TurnChartContainer.Visibility = Visibility.Visible;
					LineCharts.RiverChartContainer.Visibility = Visibility.Hidden;
					FillPrimaryLineChart(LineCharts.TurnChart, table, totalActions);
					LineCharts.TurnChartSubTitle.Text = String.Format("({0:0,0} player actions)", totalActions);
					LineCharts.TurnChartSubTitle2.Text = String.Empty;
					LineCharts.RiverChartSubTitle2.Text = String.Empty;
					break;
				case Street.River:
					LineCharts.FlopChartContainer.Visibility = Visibility.Collapsed;
					LineCharts.TurnChartContainer.Visibility = Visibility.Collapsed;
					LineCharts.RiverChartContainer.Visibility = Visibility.Visible;
					FillPrimaryLineChart(LineCharts.RiverChart, table, totalActions);
					LineCharts.RiverChartSubTitle.Text = String.Format("({0:0,0} player actions)", totalActions);
					LineCharts.RiverChartSubTitle2.Text = String.Empty;
					break;
			}
			LineCharts.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// Adds one data point per action row, in the order the query returns them, and all points
		/// share one context menu. Rows stop as soon as the remaining share drops under 1% of the
		/// total.
		/// </summary>
		private void FillPrimaryLineChart(Chart chart, DataTable table, long totalActions)
		{
			ContextMenu cm = CreateStandardContextMenu(ExportHands_Handler, ViewHands_Handler, ReplayHands_Handler, DetailHands_Handler, EquityVsRange_Handler);

			long accumulated = 0;

			foreach (DataRow row in table.Rows)
			{
				DataPoint dp = new DataPoint();
				// Example: totals 600, 300, 95 and 5 of 1000. After three rows accumulated is 995,
				// 1 - 0.995 = 0.005 < 0.01, so the fourth row becomes "Other" with 1000 - 995 = 5
				// (1%) and the loop ends.
				if ((1 - (accumulated * 1.0) / (totalActions * 1.0)) < 0.01)
				{
					dp.AxisXLabel = "Other";
					dp.YValue = (totalActions - accumulated) * 1.0;
					dp.LabelText = dp.AxisXLabel + String.Format(" ({0:P0})", (dp.YValue * 1.0) / (totalActions * 1.0));
					dp.ToolTipText = "Other";
					chart.Series[0].DataPoints.Add(dp);
					break;
				}

				dp.AxisXLabel = row[0].ToString();
				dp.YValue = row.Field<long>("actiontotal") * 1.0;
				dp.LabelText = dp.AxisXLabel + String.Format(" ({0:P0})", dp.YValue / totalActions);
				dp.ToolTipText = String.Format("{0} ({1} player actions)", row[0].ToString(), Convert.ToInt32(dp.YValue));
				// The tag carries the action text and its street; the click and menu handlers read
				// it back.
				dp.Tag = new Tuple<string, DorviNia.Street>(dp.AxisXLabel, currentStreet);
				dp.Color = ColorForAction(dp.AxisXLabel);
				// A left click drills down to the next street, and a right click records the point
				// for the context menu.
				dp.MouseLeftButtonUp += new MouseButtonEventHandler(PrimaryChart_MouseLeftButtonUp);
				dp.MouseRightButtonUp += new MouseButtonEventHandler(dp_MouseRightButtonUp);
				dp.ContextMenu = cm;

				chart.Series[0].DataPoints.Add(dp);

				accumulated += row.Field<long>("actiontotal");
			}
		}

		private void PrimaryChart_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// The river has no later street, so a click there only marks the point as selected.
			if (currentStreet != Street.River)
			{
				DataPoint dp = (DataPoint)sender;
				Tuple<string, Street> tag = (Tuple<string, Street>)dp.Tag;

				string action = tag.First.Trim();
				// Clicking the primary chart starts a new path: the action list is reset to this
				// single action and activeStreet goes back to the primary street.
				previousActionFilters = new List<string>();
				previousActionFilters.Add(action);
				activeStreet = currentStreet;

				// A flop click hides the turn chart that will be rebuilt, and the river chart is
				// hidden for any primary click; the later-street range details are collapsed for
				// the same reason.
				if (currentStreet == Street.Flop)
					LineCharts.TurnChart.Visibility = Visibility.Hidden;
				LineCharts.RiverChart.Visibility = Visibility.Hidden;

				RangeDetail2.Visibility = Visibility.Collapsed;
				RangeDetail3.Visibility = Visibility.Collapsed;
				// An action ending in F is a fold, so the line has no continuation and only the
				// range detail is drawn.
				if (action.Substring(action.Length - 1, 1) != "F")
					PopulateSecondaryLineChart(currentStreet + 1, previousActionFilters);
				PopulatePrimaryRangeDetailChart(activeStreet, action);
			}
			((DataPoint)sender).Selected = true;
		}

		/// <summary>
		/// Records which point the context menu refers to; every menu handler reads
		/// selectedDataPoint instead of its sender.
		/// </summary>
		private void dp_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			selectedDataPoint = (DataPoint)sender;
			if (selectedDataPoint.ContextMenu != null)
				selectedDataPoint.ContextMenu.IsOpen = true;
		}

		/// <summary>
		/// Maps the clicked action code to a PlayerAction by its last letter and queries
		/// RangeDetail1 for hands that took that action. Folds produce no query and leave the chart
		/// collapsed.
		/// </summary>
		private void PopulatePrimaryRangeDetailChart(Street street, string action)
		{
			RangeDetail1.Visibility = Visibility.Collapsed;

			PlayerAction playerAction;
			// Examples: "XB" ends in B and gives Bet. "XR" gives Raise. "BRC" ends in C and
			// contains B, so it gives CallRaise, while "XC" gives Call. "X" gives Check, and
			// anything else gives Fold.
			if (action.Substring(action.Length - 1, 1) == "B")
				playerAction = PlayerAction.Bet;
			else if (action == "BR")
				playerAction = PlayerAction.Bet;
			else if (action.Substring(action.Length - 1, 1) == "R")
				playerAction = PlayerAction.Raise;
			else if (action.Substring(action.Length - 1, 1) == "C")
			{
				if (action.Contains("B"))
					playerAction = PlayerAction.CallRaise;
				else
					playerAction = PlayerAction.Call;
			}
			else if (action.Substring(action.Length - 1, 1) == "X")
				playerAction = PlayerAction.Check;
			else
				playerAction = PlayerAction.Fold;

			if (playerAction != PlayerAction.Fold)
			{
				string sqlCommand = BelteLinDataAccess.BuildCallBetRaiseQuery(street, playerAction, false, false, null);

				RangeDetail1.Title = String.Format("Range for hands {0} on the {1}", ExpandActionString(action, true), street.ToString());

				// Filters on the action type id of the clicked code for this street. For Flop the
				// column becomes PHKC.Flopplayeractiontype_id.
				string actionString = "PHKC.{%street%}playeractiontype_id = " + BelteLinDataAccess.ActionTypeIdForString(action).ToString();
				actionString = actionString.Replace("{%street%}", street.ToString());

				// savedFilter starts with " and " when it is not empty, so it is joined to the
				// action clause with another " and "; the river uses the separately built river
				// filter.
				if (savedFilter.Length > 0)
				{
					if (street != Street.River)
						RangeDetail1Filter = savedFilter + " and " + actionString;
					else
						RangeDetail1Filter = savedRiverFilter + " and " + actionString;
				}
				else
					RangeDetail1Filter = actionString;

				// These fields let the RangeDetail1 context-menu handlers rebuild the same query
				// later.
				RangeDetail1Action = playerAction;
				RangeDetail1Street = currentStreet;


				sqlCommand = sqlCommand.Replace("{%Filter%}", RangeDetail1Filter);

				if (gameType == DorviNia.GameType.HoldemTournament)
					sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

				// The worker needs both the SQL and the action, because a check is drawn as a pie
				// chart only.
				Dictionary<string, object> ptr = new Dictionary<string, object>();
				ptr["sqlCommand"] = sqlCommand;
				ptr["action"] = playerAction;

				ThreadPool.QueueUserWorkItem(new WaitCallback(ExecutePrimaryRangeDetailQuery), ptr);
			}
			else if (playerAction == PlayerAction.Fold)
			{
				RangeDetail1.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Worker half of the RangeDetail1 query. A null result leaves the chart hidden, since
		/// PopulatePrimaryRangeDetailChart collapsed it first.
		/// </summary>
		private void ExecutePrimaryRangeDetailQuery(Object args)
		{
			Dictionary<string, object> argsDict = (Dictionary<string, object>)args;
			string sqlCommand = (string)argsDict["sqlCommand"];
			PlayerAction action = (PlayerAction)argsDict["action"];

			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand, this.GetType().Name);
			if (ds == null)
				return;

			Dispatcher.BeginInvoke(new Action(() =>
			{
				// A check range gets only the pie chart; all other actions get the histogram and
				// the pie. ChartData and the FillChart callback let the control redraw itself from
				// the stored data.
				if (action != PlayerAction.Check)
				{
					RangeDetail1.Visibility = Visibility.Visible;
					RangeDetail1.ChartData = ds;
					RangeDetail1.FillChart += new FillHistogramAndPieChartDelegate(FillPrimaryRangeDetailCharts);
					FillPrimaryRangeDetailCharts(RangeDetail1, ds);
				}
				else
				{
					RangeDetail1.Visibility = Visibility.Visible;
					RangeDetail1.ChartData = ds;
					RangeDetail1.FillChart += new FillHistogramAndPieChartDelegate(FillPrimaryRangeCheckDetailCharts);
					FillPrimaryRangeCheckDetailCharts(RangeDetail1, ds);
				}
			}));
		}

		/// <summary>
		/// Fills the histogram and pie for a non-check range. The bar points get the range-detail
		/// menu, whose handlers read the clicked bar's XValue and Tag.
		/// </summary>
		private void FillPrimaryRangeDetailCharts(HistogramAndPieChart chart, DataSet chartData)
		{
			ContextMenu cm = CreateStandardContextMenu(ExportRangeDetailHands_Handler, ViewRangeDetailHands_Handler, ReplayRangeDetailHands_Handler, DetailRangeDetailHands_Handler, EquityVsRangeDetailHands_Handler);

			chart.Visibility = Visibility.Visible;
			chart.ShowHistogram();
			Common.Instance().PopulateBarChart(chartData, chart, cm, dp_MouseRightButtonUp);
			Common.Instance().PopulatePieChart(chartData, chart);
		}

		/// <summary>
		/// Check ranges are drawn as a pie only, with no histogram and therefore no range-detail
		/// context menu.
		/// </summary>
		private void FillPrimaryRangeCheckDetailCharts(HistogramAndPieChart chart, DataSet chartData)
		{
			chart.Visibility = Visibility.Visible;
			Common.Instance().PopulatePieChart(chartData, chart);
			chart.ShowPieOnly();
		}

		#endregion

		#region secondary line chart

		/// <summary>
		/// Shows a "Loading..." subtitle in the target street's container and queues the secondary
		/// line query that is restricted by the earlier actions in previousActions.
		/// </summary>
		private void PopulateSecondaryLineChart(Street street, List<string> previousActions)
		{
			// A new turn chart invalidates any river chart built from an earlier turn click, so
			// the river chart and its container are hidden.
			if (street == Street.Turn)
			{
				LineCharts.TurnChartContainer.Visibility = Visibility.Visible;
				LineCharts.TurnChart.Visibility = Visibility.Hidden;
				LineCharts.TurnChartSubTitle.Text = "Loading...";
				LineCharts.TurnChartSubTitle2.Text = String.Empty;
				Chart chart = LineCharts.RiverChart;
				StackPanel containerControl = LineCharts.RiverChartContainer;
				chart.Visibility = Visibility.Hidden;
				containerControl.Visibility = Visibility.Hidden;
			}
			else
			{
				LineCharts.RiverChartContainer.Visibility = Visibility.Visible;
				LineCharts.RiverChart.Visibility = Visibility.Hidden;
				LineCharts.RiverChartSubTitle.Text = "Loading...";
				LineCharts.RiverChartSubTitle2.Text = String.Empty;
			}

			string sqlCommand = BelteLinDataAccess.BuildSecondaryLineQuery(street, useDetailBoardTextureFilter, previousActions, false, null);

			// Turn charts reuse savedFilter, which was built for currentStreet; river charts use
			// savedRiverFilter.
			string filter = street != Street.River ? savedFilter : savedRiverFilter;
			sqlCommand = sqlCommand.Replace("{%Filter%}", filter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			// The target street travels with the SQL so the fill step knows which chart to draw.
			ThreadPool.QueueUserWorkItem(new WaitCallback(ExecuteSecondaryLineChartQuery), new Tuple<string, Street>(sqlCommand, street));
		}

		/// <summary>
		/// Worker half of a secondary line query; it does not change queriesToRun.
		/// </summary>
		private void ExecuteSecondaryLineChartQuery(Object tuple)
		{
			string sqlCommand = ((Tuple<string, Street>)tuple).First;
			Street targetStreet = ((Tuple<string, Street>)tuple).Second;
			
			// Tagged like the other queries so Cancel reaches it. A null result is not filled.
			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand, this.GetType().Name);
			if (ds == null)
				return;

			Dispatcher.BeginInvoke(new Action(() =>
			{
				FillSecondaryLineChartQuery(ds, targetStreet);
			}));
		}

		/// <summary>
		/// Sums actiontotal over the rows, draws them into the target street's chart and sets that
		/// chart's subtitles from the action that led to it.
		/// </summary>
		private void FillSecondaryLineChartQuery(DataSet ds, Street targetStreet)
		{
			DataTable table = ds.Tables[0];

			long totalActions = 0;
			foreach (DataRow row in table.Rows)
				totalActions += row.Field<long>("actiontotal");

			ContextMenu cm = CreateStandardContextMenu(ExportHands_Handler, ViewHands_Handler, ReplayHands_Handler, DetailHands_Handler, EquityVsRange_Handler);

			// Filling the turn also hides the river chart and its container, since any river chart
			// came from a different turn path.
			switch (targetStreet)
			{
				case Street.Turn:
					LineCharts.TurnChart.Visibility = Visibility.Visible;
					LineCharts.TurnChartContainer.Visibility = Visibility.Visible;
					LineCharts.RiverChart.Visibility = Visibility.Hidden;
					LineCharts.RiverChartContainer.Visibility = Visibility.Hidden;
					FillSecondaryLineChart(LineCharts.TurnChart, table, totalActions, targetStreet, cm);
					break;
				case Street.River:
					LineCharts.RiverChart.Visibility = Visibility.Visible;
					LineCharts.RiverChartContainer.Visibility = Visibility.Visible;
					FillSecondaryLineChart(LineCharts.RiverChart, table, totalActions, targetStreet, cm);
					break;
				// Any other target draws into the turn chart.
				default:
					FillSecondaryLineChart(LineCharts.TurnChart, table, totalActions, targetStreet, cm);
					break;
			}

			// activeStreet is still the street that was clicked. Example: primary Flop, flop
			// click, so activeStreet = Flop and the turn subtitle reads "where Flop action was
			// Check/Bet" for "XB", using the last entry of previousActionFilters.
			switch (activeStreet + 1)
			{
				case Street.Turn:
					LineCharts.TurnChartSubTitle.Text = "where Flop action was " + ExpandActionString(previousActionFilters[previousActionFilters.Count - 1].ToString(), false);
					LineCharts.TurnChartSubTitle2.Text = String.Format("({0:0,0} player actions)", totalActions);
					break;
				case Street.River:
					LineCharts.RiverChartSubTitle.Text = "where Turn action was " + ExpandActionString(previousActionFilters[previousActionFilters.Count - 1].ToString(), false);
					LineCharts.RiverChartSubTitle2.Text = String.Format("({0:0,0} player actions)", totalActions);
					break;
			}

			// activeStreet moves forward to the filled street, so a later click produces river
			// subtitles; it never advances past the river.
			if (targetStreet != Street.River)
				activeStreet = targetStreet;
		}

		/// <summary>
		/// Same point-building rules as the primary chart, including the 1% "Other" cut-off, but it
		/// clears old points first because these charts are refilled on every upstream click.
		/// </summary>
		private void FillSecondaryLineChart(Chart chart, DataTable table, long totalActions, Street target, ContextMenu cm)
		{
			chart.Series[0].DataPoints.Clear();

			long accumulated = 0;

			foreach (DataRow row in table.Rows)
			{
				DataPoint dp = new DataPoint();
				if ((1 - (accumulated * 1.0) / (totalActions * 1.0)) < 0.01)
				{
					dp.AxisXLabel = "Other";
					dp.YValue = (totalActions - accumulated) * 1.0;
					dp.LabelText = dp.AxisXLabel + String.Format(" ({0:P0})", (dp.YValue * 1.0) / (totalActions * 1.0));
					dp.ToolTipText = "Other";
					chart.Series[0].DataPoints.Add(dp);
					break;
				}

				dp.AxisXLabel = row[0].ToString();
				dp.YValue = row.Field<long>("actiontotal") * 1.0;
				dp.LabelText = dp.AxisXLabel + String.Format(" ({0:P0})", dp.YValue / totalActions);
				dp.ToolTipText = String.Format("{0} ({1} player actions)", row[0].ToString(), Convert.ToInt32(dp.YValue));
				// The tag carries the street of this chart, which SecondaryChart_MouseLeftButtonUp
				// uses to trim the action path.
				dp.Tag = new Tuple<string, Street>(dp.AxisXLabel, target);
				dp.Color = ColorForAction(dp.AxisXLabel);
				dp.MouseLeftButtonUp += new MouseButtonEventHandler(SecondaryChart_MouseLeftButtonUp);
				dp.MouseRightButtonUp += new MouseButtonEventHandler(dp_MouseRightButtonUp);
				dp.ContextMenu = cm;

				chart.Series[0].DataPoints.Add(dp);

				accumulated += row.Field<long>("actiontotal");
			}
		}

		/// <summary>
		/// Extends the clicked path with a turn or river action. The path is trimmed first, so
		/// re-clicking an earlier street replaces that street's action and everything after it.
		/// </summary>
		private void SecondaryChart_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			DataPoint dp = (DataPoint)sender;
			Tuple<string, Street> tag = (Tuple<string, Street>)dp.Tag;

			string action = tag.First.Trim();
			Street targetStreet = tag.Second;

			// The list keeps one action per street from currentStreet up to the street before
			// targetStreet. Example: primary Flop with a click on the river chart keeps 2 entries
			// (flop, turn) and adds the river action to make 3.
			while (previousActionFilters.Count > (targetStreet - currentStreet))
				previousActionFilters.RemoveAt(previousActionFilters.Count - 1);
			previousActionFilters.Add(action);

			// Folds end the line and the river has no next street; in both cases only the range
			// detail is drawn.
			if (action.Substring(action.Length - 1, 1) != "F" && targetStreet != Street.River)
				PopulateSecondaryLineChart(targetStreet + 1, previousActionFilters);

			PopulateSecondaryRangeDetailChart(targetStreet, previousActionFilters);

			((DataPoint)sender).Selected = true;
		}

		/// <summary>
		/// Range detail for a secondary click. Paths of up to two actions use RangeDetail2 and
		/// longer paths use RangeDetail3. With a Flop primary, a turn click gives 2 actions and a
		/// river click gives 3.
		/// </summary>
		private void PopulateSecondaryRangeDetailChart(Street street, List<string> previousActions)
		{
			HistogramAndPieChart chart = null;

			// Picking RangeDetail2 also collapses RangeDetail3, because that chart came from a
			// deeper path that is no longer current.
			if (previousActions.Count <= 2)
			{
				chart = RangeDetail2;
				RangeDetail3.Visibility = Visibility.Collapsed;
			}
			else
				chart = RangeDetail3;
				
			chart.Visibility = Visibility.Collapsed;

			PlayerAction playerAction;
			string action = previousActions[previousActions.Count - 1];
			if (action.Substring(action.Length - 1, 1) == "B")
				playerAction = PlayerAction.Bet;
			else if (action.Substring(action.Length - 1, 1) == "R")
				playerAction = PlayerAction.Raise;
			else if (action.Substring(action.Length - 1, 1) == "C")
			{
				if (action.Contains("B"))
					playerAction = PlayerAction.CallRaise;
				else
					playerAction = PlayerAction.Call;
			}
			else if (action.Substring(action.Length - 1, 1) == "X")
				playerAction = PlayerAction.Check;
			else
				playerAction = PlayerAction.Fold;

			if (playerAction != PlayerAction.Fold)
			{
				string sqlCommand = BelteLinDataAccess.BuildCallBetRaiseQuery(street, playerAction, false, false, null);

				chart.Title = String.Format("Range for hands {0} on the {1}", ExpandActionString(action, true), street.ToString());

				// prevActionsString starts with " and ", so it is appended to the saved filter
				// directly, or used alone when there is no saved filter.
				string prevActionsString = BuildPrevActionsFilter(street, previousActions);
				string rangeDetailFilter;

				if (savedFilter.Length > 0)
				{
					if (street != Street.River)
						rangeDetailFilter = savedFilter + prevActionsString;
					else
						rangeDetailFilter = savedRiverFilter + prevActionsString;
				}
				else
					rangeDetailFilter = prevActionsString;

				sqlCommand = sqlCommand.Replace("{%Filter%}", rangeDetailFilter);

				// The chart choice is repeated here so that RangeDetail2 and RangeDetail3 each
				// keep the filter, action and street their context menus need.
				if (previousActions.Count <= 2)
				{
					RangeDetail2Filter = rangeDetailFilter;
					RangeDetail2Action = playerAction;
					RangeDetail2Street = street;
				}
				else
				{
					RangeDetail3Filter = rangeDetailFilter;
					RangeDetail3Action = playerAction;
					RangeDetail3Street = street;
				}
				
				if (gameType == DorviNia.GameType.HoldemTournament)
					sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

				// The target histogram goes to the worker with the SQL and action, so one worker
				// method serves both RangeDetail2 and RangeDetail3.
				Dictionary<string, object> ptr = new Dictionary<string, object>();
				ptr["sqlCommand"] = sqlCommand;
				ptr["chart"] = chart;
				ptr["action"] = playerAction;

				ThreadPool.QueueUserWorkItem(new WaitCallback(ExecuteSecondaryRangeDetailQuery), ptr);
			}
			else if (playerAction == PlayerAction.Fold)
			{
				chart.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Worker half of the secondary range query; it fills whichever chart was passed in,
		/// drawing a pie only for checks.
		/// </summary>
		private void ExecuteSecondaryRangeDetailQuery(Object args)
		{
			Dictionary<string, object> argsDict = (Dictionary<string, object>)args;
			string sqlCommand = (string)argsDict["sqlCommand"];
			HistogramAndPieChart chartContainer = (HistogramAndPieChart)argsDict["chart"];
			PlayerAction action = (PlayerAction)argsDict["action"];

			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand, this.GetType().Name);
			if (ds == null)
				return;
			
			Dispatcher.BeginInvoke(new Action(() =>
			{
				if (action != PlayerAction.Check)
				{
					chartContainer.Visibility = Visibility.Visible;
					chartContainer.ChartData = ds;
					chartContainer.FillChart += new FillHistogramAndPieChartDelegate(FillSecondaryRangeDetailCharts);
					FillSecondaryRangeDetailCharts(chartContainer, ds);
				}
				else
				{
					chartContainer.Visibility = Visibility.Visible;
					chartContainer.ChartData = ds;
					chartContainer.FillChart += new FillHistogramAndPieChartDelegate(FillSecondaryRangeCheckDetailCharts);
					FillSecondaryRangeCheckDetailCharts(chartContainer, ds);
				}
			}));
		}

		/// <summary>
		/// Same drawing as the primary range detail, including the range-detail context menu on the
		/// bars.
		/// </summary>
		private void FillSecondaryRangeDetailCharts(HistogramAndPieChart chart, DataSet chartData)
		{
			ContextMenu cm = CreateStandardContextMenu(ExportRangeDetailHands_Handler, ViewRangeDetailHands_Handler, ReplayRangeDetailHands_Handler, DetailRangeDetailHands_Handler, EquityVsRangeDetailHands_Handler);

			chart.Visibility = Visibility.Visible;
			chart.ShowHistogram();
			Common.Instance().PopulateBarChart(chartData, chart, cm, dp_MouseRightButtonUp);
			Common.Instance().PopulatePieChart(chartData, chart);
		}

		private void FillSecondaryRangeCheckDetailCharts(HistogramAndPieChart chart, DataSet chartData)
		{
			chart.Visibility = Visibility.Visible;
			Common.Instance().PopulatePieChart(chartData, chart);
			chart.ShowPieOnly();
		}

		#endregion

		/// <summary>
		/// Adds one action-type clause per path entry, walking backwards from the given street.
		/// Example: street Turn with path [flop action, turn action] gives " and
		/// PHKC.Turnplayeractiontype_id = id of the turn action  and  PHKC.Flopplayeractiontype_id
		/// = id of the flop action ".
		/// </summary>
		private string BuildPrevActionsFilter(Street street, List<string> prevActions)
		{
			List<string> actionStrings = new List<string>();
			Street currentStreet = street;

			for (int idx = prevActions.Count - 1; idx >= 0; idx--)
			{
				actionStrings.Add(String.Format(" PHKC.{0}playeractiontype_id = {1} ", currentStreet.ToString(), BelteLinDataAccess.ActionTypeIdForString(prevActions[idx]).ToString()));

				// The street is stepped back one per entry, so the path must hold exactly one
				// action per street ending at the given street.
				currentStreet--;
			}

			string result = String.Empty;
			foreach (string s in actionStrings)
				result += " and " + s;

			return result;
		}

		/// <summary>
		/// Exports the hands behind a right-clicked line-chart point. Cancelling the file dialog
		/// (null filename) does nothing.
		/// </summary>
		private void ExportHands_Handler(object sender, RoutedEventArgs e)
		{
			string filename = Common.GetExportFilename();
			if (filename != null)
			{
				DataPoint dp = selectedDataPoint;
				Tuple<string, Street> tag = (Tuple<string, Street>)dp.Tag;

				string action = tag.First.Trim();
				Street street = StreetForDataPoint(selectedDataPoint);

				string sqlCommand;
				// A point on the primary street uses the single-action line query; a later street
				// uses the secondary query restricted by the whole previousActionFilters path.
				if (street == currentStreet)
					sqlCommand = BelteLinDataAccess.BuildLineQuery(street, false, true, action);
				else
					sqlCommand = BelteLinDataAccess.BuildSecondaryLineQuery(street, false, previousActionFilters, true, action);

				// Uses the same saved filters as the charts, so the exported hands match the
				// counts shown.
				sqlCommand = sqlCommand.Replace("{%Filter%}", street != Street.River ? savedFilter : savedRiverFilter);

				if (gameType == DorviNia.GameType.HoldemTournament)
					sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

				Tuple<string, string> args = new Tuple<string, string>(filename, sqlCommand);
				ThreadPool.QueueUserWorkItem(new WaitCallback(ExportHands), args);
			}
		}

		/// <summary>
		/// The viewer window opens at once and its text is filled when the worker finishes.
		/// </summary>
		private void ViewHands_Handler(object sender, RoutedEventArgs e)
		{
			DataPoint dp = selectedDataPoint;
			Tuple<string, Street> tag = (Tuple<string, Street>)dp.Tag;

			string action = tag.First.Trim();
			Street street = StreetForDataPoint(selectedDataPoint);

			HandHistoryViewer viewer = new HandHistoryViewer();
			viewer.Show();
			viewer.Title = "Player " + ExpandActionString(action, true) + " on " + street.ToString();

			string sqlCommand;
			if (street == currentStreet)
				sqlCommand = BelteLinDataAccess.BuildLineQuery(street, false, true, action);
			else
				sqlCommand = BelteLinDataAccess.BuildSecondaryLineQuery(street, false, previousActionFilters, true, action);

			sqlCommand = sqlCommand.Replace("{%Filter%}", street != Street.River ? savedFilter : savedRiverFilter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			Tuple<HandHistoryViewer, string> args = new Tuple<HandHistoryViewer, string>(viewer, sqlCommand);
			ThreadPool.QueueUserWorkItem(new WaitCallback(ViewHands), args);
		}

		/// <summary>
		/// Builds the same hand query as export and view, then leaves the hand retrieval and
		/// replayer setup to a worker.
		/// </summary>
		private void ReplayHands_Handler(object sender, RoutedEventArgs e)
		{
			DataPoint dp = selectedDataPoint;
			Tuple<string, Street> tag = (Tuple<string, Street>)dp.Tag;

			string action = tag.First.Trim();
			Street street = StreetForDataPoint(selectedDataPoint);

			string sqlCommand;
			if (street == currentStreet)
				sqlCommand = BelteLinDataAccess.BuildLineQuery(street, false, true, action);
			else
				sqlCommand = BelteLinDataAccess.BuildSecondaryLineQuery(street, false, previousActionFilters, true, action);

			sqlCommand = sqlCommand.Replace("{%Filter%}", street != Street.River ? savedFilter : savedRiverFilter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			ThreadPool.QueueUserWorkItem(new WaitCallback(ReplayHands), sqlCommand);
		}

		/// <summary>
		/// Writes all hand texts into the chosen file on the worker thread, then reports the count
		/// on the UI thread.
		/// </summary>
		private void ExportHands(Object args)
		{
			string filename = ((Tuple<string, string>)args).First;
			string sqlCommand = ((Tuple<string, string>)args).Second;

			Tuple<string, int> hands = GetHandsAsText(sqlCommand);
			StreamWriter sw = new StreamWriter(filename);
			sw.WriteLine(hands.First);
			sw.Close();

			Dispatcher.BeginInvoke(new Action(() =>
			{
				MessageBox.Show(String.Format("Exported {0} hands.", hands.Second));
			}));
		}

		/// <summary>
		/// Only the text assignment is marshalled, because the viewer belongs to the UI thread.
		/// </summary>
		private void ViewHands(Object args)
		{
			HandHistoryViewer viewer = ((Tuple<HandHistoryViewer, string>)args).First;
			string sqlCommand = ((Tuple<HandHistoryViewer, string>)args).Second;

			Tuple<string, int> hands = GetHandsAsText(sqlCommand);

			Dispatcher.BeginInvoke(new Action(() =>
			{
				viewer.HandHistoryTextBox.Text = hands.First;
			}));
		}

		/// <summary>
		/// Loads the hand texts, converts each into the replayer's standard form and opens a
		/// replayer with them. A notification window shows while the query runs.
		/// </summary>
		private void ReplayHands(Object args)
		{
			string sqlCommand = (string)args;

			DorviNia.Windows.RetrievingHands notificationWin = null;
			// The dispatcher runs these queued actions in order, so the window created here exists
			// by the time the later action hides it.
			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWin = new Windows.RetrievingHands();
				notificationWin.Show();
			}));

			// This overload is called without the owner name used by the chart queries.
			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

			List<string> handStrings = new List<string>();
			string handStr;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				handStr = row[0].ToString();
				handStrings.Add(handStr);
			}

			List<string> standardHandStrings = new List<string>();
			IxreTro.Hand hand;
			// Each raw hand text is parsed and re-emitted as its standardized string, which is the
			// form InitializeWithHands receives.
			foreach (string handString in handStrings)
			{
				hand = new IxreTro.Hand(handString, String.Empty);
				standardHandStrings.Add(hand.StandardizedHandString);
			}

			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWin.Hide();

				frmReplayer replayer = new frmReplayer();
				replayer.InitializeWithHands(standardHandStrings.ToArray(), String.Empty);
			}));
		}

		/// <summary>
		/// Concatenates the first column of every row with no separator added and counts the rows.
		/// Example: 3 rows give their three texts joined together and a count of 3.
		/// </summary>
		private Tuple<string, int> GetHandsAsText(string sqlCommand)
		{
			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

			StringBuilder sb = new StringBuilder();
			int handCount = 0;
			string handStr;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				handStr = row[0].ToString();
				sb.Append(handStr);
				handCount++;
			}

			return new Tuple<string, int>(sb.ToString(), handCount);
		}

		/// <summary>
		/// Opens the hand strength detail for a line-chart point, choosing the primary or secondary
		/// detail query the same way the export handler does.
		/// </summary>
		private void DetailHands_Handler(object sender, RoutedEventArgs e)
		{
			DataPoint dp = selectedDataPoint;
			Tuple<string, Street> tag = (Tuple<string, Street>)dp.Tag;

			string action = tag.First.Trim();
			Street street = StreetForDataPoint(selectedDataPoint);

			string sqlCommand;
			if (street == currentStreet)
				sqlCommand = BelteLinDataAccess.BuildPrimaryLineDetailQuery(street, false, action);
			else
				sqlCommand = BelteLinDataAccess.BuildSecondaryLineDetailQuery(street, false, previousActionFilters, action);

			sqlCommand = sqlCommand.Replace("{%Filter%}", street != Street.River ? savedFilter : savedRiverFilter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			ThreadPool.QueueUserWorkItem(new WaitCallback(DetailHands), sqlCommand);
		}

		/// <summary>
		/// Uses the shared notificationWindow field rather than a new window per request.
		/// </summary>
		private void DetailHands(Object args)
		{
			string sqlCommand = (string)args;

			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWindow.Show();
			}));

			DataSet handStrengthDS = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWindow.Hide();

				// Bucket 0 is passed for line-chart points, while the range-detail version passes
				// the clicked bucket.
				HandStrengthDetail handStrengthDetail = new HandStrengthDetail(handStrengthDS, 0);
				handStrengthDetail.Title = "Hand Strength Detail";
				handStrengthDetail.Show();
			}));
		}

		/// <summary>
		/// Builds a hand strength query for the selected line-chart point; the worker turns it into
		/// a range and opens the equity window for the point's street.
		/// </summary>
		private void EquityVsRange_Handler(object sender, RoutedEventArgs e)
		{
			DataPoint dp = selectedDataPoint;
			Tuple<string, Street> tag = (Tuple<string, Street>)dp.Tag;

			string action = tag.First.Trim();
			Street street = StreetForDataPoint(selectedDataPoint);

			string sqlCommand;
			if (street == currentStreet)
				sqlCommand = BelteLinDataAccess.BuildPrimaryLineHandStrengthQuery(street, false, false, action);
			else
				sqlCommand = BelteLinDataAccess.BuildSecondaryLineHandStrengthQuery(street, false, previousActionFilters, false, action);

			sqlCommand = sqlCommand.Replace("{%Filter%}", street != Street.River ? savedFilter : savedRiverFilter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			ThreadPool.QueueUserWorkItem(new WaitCallback(EquityVsRange), new Tuple<string, Street>(sqlCommand, street));
		}

		/// <summary>
		/// Reads a single row of six strength-category counts and turns them into the fractions
		/// passed to EquityVsRange.Show.
		/// </summary>
		private void EquityVsRange(Object args)
		{
			string sqlCommand = ((Tuple<string, Street>)args).First;
			Street street = ((Tuple<string, Street>)args).Second;

			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWindow.Show();
			}));

			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

			Dictionary<HandClassificationCategory, double> range = new Dictionary<HandClassificationCategory, double>();

			DataTable table = ds.Tables[0];
			DataRow row = table.Rows[0];

			double total = 0;
			// Columns 1 to 6 by position make up the total. Example: counts 10, 20, 30, 40, 50, 50
			// give 200, so strengthcategory6total = 50 yields 0.25. With a zero total,
			// floating-point division gives NaN.
			for (int bucket = 0; bucket < 6; bucket++)
				total += row.Field<long>(bucket + 1);

			range.Add(HandClassificationCategory.TwoPairOrBetter, row.Field<long>("strengthcategory6total") / total);
			range.Add(HandClassificationCategory.GoodDraw, row.Field<long>("strengthcategory5total") / total);
			range.Add(HandClassificationCategory.TP_GKorBetter, row.Field<long>("strengthcategory4total") / total);
			range.Add(HandClassificationCategory.TPWK, row.Field<long>("strengthcategory3total") / total);
			range.Add(HandClassificationCategory.Pair, row.Field<long>("strengthcategory2total") / total);
			range.Add(HandClassificationCategory.Nothing, row.Field<long>("strengthcategory1total") / total);

			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWindow.Hide();

				DorviNia.Windows.EquityVsRange evr = new DorviNia.Windows.EquityVsRange();
				evr.Show(range, street);
			}));
		}

		/// <summary>
		/// Exports the hands behind a right-clicked range-detail bar. The histogram's tag chooses
		/// which saved filter and action to use.
		/// </summary>
		private void ExportRangeDetailHands_Handler(object sender, RoutedEventArgs e)
		{
			string filter;
			PlayerAction action;
			Street street = currentStreet;
			// RangeDetail2 and RangeDetail3 sit one and two streets after currentStreet; any other
			// tag is logged and the handler stops.
			switch (((FrameworkElement)selectedDataPoint.Chart).Tag.ToString())
			{
				case "RangeDetail1":
					filter = RangeDetail1Filter;
					action = RangeDetail1Action;
					break;
				case "RangeDetail2":
					filter = RangeDetail2Filter;
					action = RangeDetail2Action;
					street = currentStreet + 1;
					break;
				case "RangeDetail3":
					filter = RangeDetail3Filter;
					action = RangeDetail3Action;
					street = currentStreet + 2;
					break;
				default:
					Common.Instance().Logger.Error("LineExplorer::ExportRangeDetailHands_Handler - chart not found");
					return;
			}

			string filename = Common.GetExportFilename();
			if (filename != null)
			{
				// The bar's XValue is the bucketed grade passed to the query, and its Tag is read
				// as an integer hand strength that GetHandsList uses to filter rows.
				int bucketedGrade = Convert.ToInt32(selectedDataPoint.XValue);
				int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

				// Passing true for the fourth argument and a bucket selects the hand-listing form
				// of the range query, which the worker then filters by hand strength.
				string sqlCommand = BelteLinDataAccess.BuildCallBetRaiseQuery(street, action, false, true, bucketedGrade);
				sqlCommand = sqlCommand.Replace("{%Filter%}", filter);

				if (gameType == DorviNia.GameType.HoldemTournament)
					sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

				Dictionary<string, object> args = new Dictionary<string, object>();
				args["filename"] = filename;
				args["sqlCommand"] = sqlCommand;
				args["handStrength"] = handStrength;

				ThreadPool.QueueUserWorkItem(new WaitCallback(ExportRangeDetailHands), args);
			}
		}

		/// <summary>
		/// Worker half of the range-detail export: it filters rows by hand strength, writes them to
		/// the file and reports the count.
		/// </summary>
		private void ExportRangeDetailHands(Object args)
		{
			Dictionary<string, object> argsDict = (Dictionary<string, object>)args;
			string filename = argsDict["filename"].ToString();
			string sqlCommand = argsDict["sqlCommand"].ToString();
			int handStrength = Convert.ToInt32(argsDict["handStrength"]);


			Tuple<string, int> hands = GetRangeDetailHandsAsText(sqlCommand, handStrength);
			StreamWriter sw = new StreamWriter(filename);
			sw.WriteLine(hands.First);
			sw.Close();

			Dispatcher.BeginInvoke(new Action(() =>
			{
				MessageBox.Show(String.Format("Exported {0} hands.", hands.Second));
			}));
		}

		/// <summary>
		/// Same filter, action and street selection as the export handler, but the results go into
		/// a new viewer window.
		/// </summary>
		private void ViewRangeDetailHands_Handler(object sender, RoutedEventArgs e)
		{
			string filter;
			PlayerAction action;
			Street street = currentStreet;
			switch (((FrameworkElement)selectedDataPoint.Chart).Tag.ToString())
			{
				case "RangeDetail1":
					filter = RangeDetail1Filter;
					action = RangeDetail1Action;
					break;
				case "RangeDetail2":
					filter = RangeDetail2Filter;
					action = RangeDetail2Action;
					street = currentStreet + 1;
					break;
				case "RangeDetail3":
					filter = RangeDetail3Filter;
					action = RangeDetail3Action;
					street = currentStreet + 2;
					break;
				default:
					Common.Instance().Logger.Error("LineExplorer::ExportRangeDetailHands_Handler - chart not found");
					return;
			}

			int bucketedGrade = Convert.ToInt32(selectedDataPoint.XValue);
			int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

			string sqlCommand = BelteLinDataAccess.BuildCallBetRaiseQuery(street, action, false, true, bucketedGrade);
			sqlCommand = sqlCommand.Replace("{%Filter%}", filter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			// The viewer is shown before the query runs and filled by ViewRangeDetailHands when
			// the rows arrive.
			HandHistoryViewer viewer = new HandHistoryViewer();
			viewer.Show();

			Dictionary<string, object> args = new Dictionary<string, object>();
			args["viewer"] = viewer;
			args["sqlCommand"] = sqlCommand;
			args["handStrength"] = handStrength;

			ThreadPool.QueueUserWorkItem(new WaitCallback(ViewRangeDetailHands), args);
		}

		/// <summary>
		/// handStrength was stored boxed as an int, so it is unboxed directly.
		/// </summary>
		private void ViewRangeDetailHands(Object args)
		{
			Dictionary<string, object> argsDict = (Dictionary<string, object>)args;
			HandHistoryViewer viewer = (HandHistoryViewer)argsDict["viewer"];
			string sqlCommand = argsDict["sqlCommand"].ToString();
			int handStrength = (int)argsDict["handStrength"];

			Tuple<string, int> hands = GetRangeDetailHandsAsText(sqlCommand, handStrength);
			Dispatcher.BeginInvoke(new Action(() =>
			{
				viewer.HandHistoryTextBox.Text = hands.First;
			}));
		}

		/// <summary>
		/// Opens the hand strength detail for one histogram bucket, using the detail form of the
		/// range query.
		/// </summary>
		private void DetailRangeDetailHands_Handler(object sender, RoutedEventArgs e)
		{
			string filter;
			PlayerAction action;
			Street street = currentStreet;
			switch (((FrameworkElement)selectedDataPoint.Chart).Tag.ToString())
			{
				case "RangeDetail1":
					filter = RangeDetail1Filter;
					action = RangeDetail1Action;
					break;
				case "RangeDetail2":
					filter = RangeDetail2Filter;
					action = RangeDetail2Action;
					street = currentStreet + 1;
					break;
				case "RangeDetail3":
					filter = RangeDetail3Filter;
					action = RangeDetail3Action;
					street = currentStreet + 2;
					break;
				default:
					Common.Instance().Logger.Error("LineExplorer::ExportRangeDetailHands_Handler - chart not found");
					return;
			}

			int bucketedGrade = Convert.ToInt32(selectedDataPoint.XValue);
			int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

			string sqlCommand = BelteLinDataAccess.BuildCallBetRaiseDetailQuery(street, action, false, bucketedGrade);
			sqlCommand = sqlCommand.Replace("{%Filter%}", filter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			Dictionary<string, object> args = new Dictionary<string, object>();
			args["sqlCommand"] = sqlCommand;
			args["handStrength"] = handStrength;
			args["bucket"] = bucketedGrade;

			ThreadPool.QueueUserWorkItem(new WaitCallback(DetailRangeDetailHands), args);
		}

		/// <summary>
		/// Creates its own notification window. The queued show runs before the queued hide, so
		/// notificationWin is set when Hide is called.
		/// </summary>
		private void DetailRangeDetailHands(Object args)
		{
			Dictionary<string, object> argsDict = (Dictionary<string, object>)args;
			string sqlCommand = (string)argsDict["sqlCommand"];
			int handStrength = (int)argsDict["handStrength"];
			int bucket = (int)argsDict["bucket"];

			DorviNia.Windows.RetrievingHands notificationWin = null;
			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWin = new Windows.RetrievingHands();
				notificationWin.Show();
			}));

			DataSet handStrengthDS = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWin.Hide();

				HandStrengthDetail handStrengthDetail = new HandStrengthDetail(handStrengthDS, bucket);
				handStrengthDetail.Show();
			}));
		}

		/// <summary>
		/// Builds the range query for the clicked bucket with the listing flag off; the worker
		/// reads the category totals from its first row.
		/// </summary>
		private void EquityVsRangeDetailHands_Handler(object sender, RoutedEventArgs e)
		{
			string filter;
			PlayerAction action;
			Street street = currentStreet;
			switch (((FrameworkElement)selectedDataPoint.Chart).Tag.ToString())
			{
				case "RangeDetail1":
					filter = RangeDetail1Filter;
					action = RangeDetail1Action;
					break;
				case "RangeDetail2":
					filter = RangeDetail2Filter;
					action = RangeDetail2Action;
					street = currentStreet + 1;
					break;
				case "RangeDetail3":
					filter = RangeDetail3Filter;
					action = RangeDetail3Action;
					street = currentStreet + 2;
					break;
				default:
					Common.Instance().Logger.Error("LineExplorer::ExportRangeDetailHands_Handler - chart not found");
					return;
			}

			int bucketedGrade = Convert.ToInt32(selectedDataPoint.XValue);
			int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

			string sqlCommand = BelteLinDataAccess.BuildCallBetRaiseQuery(street, action, false, false, bucketedGrade);
			sqlCommand = sqlCommand.Replace("{%Filter%}", filter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			Dictionary<string, object> args = new Dictionary<string, object>();
			args["sqlCommand"] = sqlCommand;
			args["bucket"] = bucketedGrade;
			args["street"] = street;

			ThreadPool.QueueUserWorkItem(new WaitCallback(EquityVsRangeDetailHands), args);
		}

		/// <summary>
		/// Same conversion of six category counts into fractions as EquityVsRange, using the street
		/// of the clicked range chart.
		/// </summary>
		private void EquityVsRangeDetailHands(Object args)
		{
			Dictionary<string, object> argsDict = (Dictionary<string, object>)args;
			string sqlCommand = (string)argsDict["sqlCommand"];
			int bucket = (int)argsDict["bucket"];
			Street street = (Street)argsDict["street"];

			DorviNia.Windows.RetrievingHands notificationWin = null;
			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWin = new Windows.RetrievingHands();
				notificationWin.Show();
			}));

			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

			Dictionary<HandClassificationCategory, double> range = new Dictionary<HandClassificationCategory, double>();

			DataTable table = ds.Tables[0];
			DataRow row = table.Rows[0];

			double total = 0;
			for (int b = 0; b < 6; b++)
				total += row.Field<long>(b + 1);

			range.Add(HandClassificationCategory.TwoPairOrBetter, row.Field<long>("strengthcategory6total") / total);
			range.Add(HandClassificationCategory.GoodDraw, row.Field<long>("strengthcategory5total") / total);
			range.Add(HandClassificationCategory.TP_GKorBetter, row.Field<long>("strengthcategory4total") / total);
			range.Add(HandClassificationCategory.TPWK, row.Field<long>("strengthcategory3total") / total);
			range.Add(HandClassificationCategory.Pair, row.Field<long>("strengthcategory2total") / total);
			range.Add(HandClassificationCategory.Nothing, row.Field<long>("strengthcategory1total") / total);

			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWin.Hide();

				DorviNia.Windows.EquityVsRange evr = new DorviNia.Windows.EquityVsRange();
				evr.Show(range, street);
			}));
		}

		/// <summary>
		/// Replays the hands behind a range-detail bar, using the hand-listing query and the hand
		/// strength filter.
		/// </summary>
		private void ReplayRangeDetailHands_Handler(object sender, RoutedEventArgs e)
		{
			string filter;
			PlayerAction action;
			Street street = currentStreet;
			switch (((FrameworkElement)selectedDataPoint.Chart).Tag.ToString())
			{
				case "RangeDetail1":
					filter = RangeDetail1Filter;
					action = RangeDetail1Action;
					break;
				case "RangeDetail2":
					filter = RangeDetail2Filter;
					action = RangeDetail2Action;
					street = currentStreet + 1;
					break;
				case "RangeDetail3":
					filter = RangeDetail3Filter;
					action = RangeDetail3Action;
					street = currentStreet + 2;
					break;
				default:
					Common.Instance().Logger.Error("LineExplorer:ReplayRangeDetailHands_Handler - chart not found");
					return;
			}

			int bucketedGrade = Convert.ToInt32(selectedDataPoint.XValue);
			int handStrength = Convert.ToInt32(selectedDataPoint.Tag);

			string sqlCommand = BelteLinDataAccess.BuildCallBetRaiseQuery(street, action, false, true, bucketedGrade);
			sqlCommand = sqlCommand.Replace("{%Filter%}", filter);

			if (gameType == DorviNia.GameType.HoldemTournament)
				sqlCommand = BelteLinDataAccess.ConvertHoldemToTourneyQuery(sqlCommand);

			Dictionary<string, object> args = new Dictionary<string, object>();
			args["sqlCommand"] = sqlCommand;
			args["bucket"] = bucketedGrade;
			args["street"] = street;
			args["handStrength"] = handStrength;

			ThreadPool.QueueUserWorkItem(new WaitCallback(ReplayRangeDetailHands), args);
		}

		/// <summary>
		/// Unlike ReplayHands, this path goes through GetHandsList, so rows are filtered by hand
		/// strength before standardizing.
		/// </summary>
		private void ReplayRangeDetailHands(Object args)
		{
			Dictionary<string, object> argsDict = (Dictionary<string, object>)args;
			string sqlCommand = (string)argsDict["sqlCommand"];
			int bucket = (int)argsDict["bucket"];
			Street street = (Street)argsDict["street"];
			int handStrength = (int)argsDict["handStrength"];

			DorviNia.Windows.RetrievingHands notificationWin = null;
			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWin = new Windows.RetrievingHands();
				notificationWin.Show();
			}));

			List<string> handStrings = GetHandsList(sqlCommand, handStrength);

			List<string> standardHandStrings = new List<string>();
			IxreTro.Hand hand;
			foreach (string handString in handStrings)
			{
				hand = new IxreTro.Hand(handString, String.Empty);
				standardHandStrings.Add(hand.StandardizedHandString);
			}

			Dispatcher.BeginInvoke(new Action(() =>
			{
				notificationWin.Hide();

				frmReplayer replayer = new frmReplayer();
				replayer.InitializeWithHands(standardHandStrings.ToArray(), String.Empty);
			}));
		}

		/// <summary>
		/// Joins the filtered hand texts with no separator added and counts them.
		/// </summary>
		private Tuple<string, int> GetRangeDetailHandsAsText(string sqlCommand, int handStrength)
		{
			List<string> handStrings = GetHandsList(sqlCommand, handStrength);
			StringBuilder sb = new StringBuilder();
			int handCount = 0;
			foreach (string s in handStrings)
			{
				sb.Append(s);
				handCount++;
			}

			return new Tuple<string, int>(sb.ToString(), handCount);
		}

		/// <summary>
		/// Returns the first-column text of each row that passes the hand strength test; rows
		/// marked Deleted are skipped.
		/// </summary>
		private List<string> GetHandsList(string sqlCommand, int handStrength)
		{
			DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sqlCommand);

			List<string> result = new List<string>();
			string handStr;
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				if (row.RowState != DataRowState.Deleted)
				{
					// 0 keeps every row; a positive strength n keeps rows whose column 1 + n
					// converts to true, for example 3 reads column 4. A negative value keeps no
					// rows.
					if (handStrength == 0 || (handStrength > 0 && Convert.ToBoolean(row[1 + handStrength])))
					{
						handStr = row[0].ToString();
						result.Add(handStr);
					}
				}
			}
			return result;
		}

		#endregion

		#region Query Filter

		/// <summary>
		/// Turns every selection control into a list of SQL conditions for the given street and
		/// joins them as " and cond1 and cond2 ...", ready to replace {%Filter%} after an existing
		/// WHERE clause.
		/// </summary>
		private string BuildFilter(Street street)
		{
			string filter = "";
			List<string> constraints = new List<string>();

			// Numbers formatted with en-US always use a dot as decimal separator, which the SQL
			// needs whatever the user's locale is.
			IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);

			// Cash games filter by stakes, site, player count and date, while tournaments take
			// their conditions from the tourney selector and the stack-to-pot control.
			if (gameType == DorviNia.GameType.Holdem)
			{
				// GameSelection
				if (GameSelection.GameStakes.SelectedIndex > 0)
				{
					ComboBoxItem game = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
					// The combo items carry the database id in their Tag; index 0 means no
					// restriction.
					constraints.Add(" PHKC.gametype_id = " + game.Tag.ToString() + " ");
				}
				constraints.Add(" gametypes.pokergame = 1 ");
				constraints.Add(" gametypes.istourney = false ");

				if (GameSelection.PokerSites.SelectedIndex > 0)
				{
					ComboBoxItem pokerSite = (ComboBoxItem)GameSelection.PokerSites.SelectedItem;
					constraints.Add(" pokerhands.site_id = " + pokerSite.Tag.ToString() + " ");
				}

				if (this.GameSelection.PlayerCountFilter.Length > 0)
				{
					constraints.Add(this.GameSelection.PlayerCountFilter);
				}

				// The date pickers are cast to DateTime without a null check, so both must hold a
				// date here.
				NpgsqlTypes.NpgsqlDate startDate = new NpgsqlTypes.NpgsqlDate((DateTime)this.GameSelection.StartDate.SelectedDate);
				NpgsqlTypes.NpgsqlDate endDate = new NpgsqlTypes.NpgsqlDate((DateTime)this.GameSelection.EndDate.SelectedDate);

				if (endDate != NpgsqlTypes.NpgsqlDate.Today || startDate != new NpgsqlTypes.NpgsqlDate(DateTime.Parse("1/1/1990")))
				{
					// The time of day 24:00:00 makes the end date inclusive of the whole day.
					constraints.Add(" pokerhands.handtimestamp >= '" + startDate.ToString() + " 00:00:00' ");
					constraints.Add(" pokerhands.handtimestamp <= '" + endDate.ToString() + " 24:00:00' ");
				}

			}
			else
			{
				constraints = TourneySelection.GetFilterExpressions();
				constraints.Add(" gametypes.pokergame = 1 ");
				constraints.Add(" gametypes.istourney = true ");

				if (StackToPotRatio.GetFilterString() != String.Empty)
					constraints.Add(StackToPotRatio.GetFilterString());
			}

			// PlayerSelection
			List<string> exclusions = CSVParser.Parser(PlayerSelection.ExcludePlayers.Text);
			// Excluded players are ANDed together as "not this name". Names are trimmed and single
			// quotes are doubled so they stay inside the SQL literal.
			if (exclusions.Count > 0)
			{
				string playerList = "";
				foreach (string s in exclusions)
				{
					if (playerList.Length > 0 && s.Length > 0)
						playerList = playerList + " AND ";

					// Cash games compare names exactly, while tournaments use PostgreSQL's ~*
					// case-insensitive regular-expression match.
					if (s.Length > 0 && gameType != DorviNia.GameType.HoldemTournament)
						playerList = playerList + "P.playername != '" + s.Trim().Replace("'", "''") + "'";
					if (s.Length > 0 && gameType == DorviNia.GameType.HoldemTournament)
						playerList = playerList + "P.playername !~* '" + s.Trim().Replace("'", "''") + "'";
				}

				if (playerList.Length > 0)
					constraints.Add("( " + playerList + ") ");
			}

			// Included players are ORed and wrapped in parentheses, so any listed name passes
			// without loosening the other constraints.
			List<string> inclusions = CSVParser.Parser(PlayerSelection.IncludePlayers.Text);
			if (inclusions.Count > 0)
			{
				string playerList = "";
				foreach (string s in inclusions)
				{
					if (playerList.Length > 0 && s.Length > 0)
						playerList = playerList + " OR ";

					if (s.Length > 0 && gameType != GameType.HoldemTournament)
						playerList = playerList + " P.playername = '" + s.Trim().Replace("'", "''") + "' ";
					if (s.Length > 0 && gameType == GameType.HoldemTournament)
						playerList = playerList + " P.playername ~* '" + s.Trim().Replace("'", "''") + "' ";
				}

				if (playerList.Length > 0)
					constraints.Add("( " + playerList + ") ");
			}

			// HandSelection
			string streetString = street.ToString().ToLower();
			// Holds the minimum pot size typed in MinPotSize, in big blinds; text that is not a
			// number, or a value of 0 or less, adds no constraint.
			int numPlayersInHand;
			// Each street adds its board texture and pot-size conditions. Turn and river also add
			// the earlier-street action filters, with both flop and turn filters on the river.
			if (street == Street.Flop)
			{
				if (BoardTexture.SimpleBoardTextureFilter(Street.Flop) != String.Empty)
					constraints.Add(BoardTexture.SimpleBoardTextureFilter(Street.Flop));

				if (Int32.TryParse(HandSelection.MinPotSize.Text, out numPlayersInHand))
				{
					if (numPlayersInHand > 0)
						constraints.Add(String.Format("pokerhands.floppotsize >= {0}*gametypes.bigblind", numPlayersInHand));
				}
			}
			else if (street == Street.Turn)
			{
				if (FlopAction.FlopActionFilter() != String.Empty)
					constraints.Add(FlopAction.FlopActionFilter());
				if (BoardTexture.SimpleBoardTextureFilter(Street.Turn) != String.Empty)
					constraints.Add(BoardTexture.SimpleBoardTextureFilter(Street.Turn));

				if (Int32.TryParse(HandSelection.MinPotSize.Text, out numPlayersInHand))
				{
					if (numPlayersInHand > 0)
						constraints.Add(String.Format("pokerhands.turnpotsize >= {0}*gametypes.bigblind", numPlayersInHand));
				}
			}
			else if (street == Street.River)
			{
				if (FlopAction.FlopActionFilter() != String.Empty)
					constraints.Add(FlopAction.FlopActionFilter());
				if (TurnAction.TurnActionFilter() != String.Empty)
					constraints.Add(TurnAction.TurnActionFilter());
				if (BoardTexture.SimpleBoardTextureFilter(Street.River) != String.Empty)
					constraints.Add(BoardTexture.SimpleBoardTextureFilter(Street.River));

				if (Int32.TryParse(HandSelection.MinPotSize.Text, out numPlayersInHand))
				{
					if (numPlayersInHand > 0)
						constraints.Add(String.Format("pokerhands.riverpotsize >= {0}*gametypes.bigblind", numPlayersInHand));
				}
			}

			// Index 1 means exactly 2 players saw the street, 2 means exactly 3, and 3 means more
			// than 3. The column name uses the lower-case street, for example
			// numberofplayerssawturn.
			if (PlayersInHand.SelectedIndex > 0)
			{
				switch (PlayersInHand.SelectedIndex)
				{
					case 1:
						constraints.Add("pokerhands.numberofplayerssaw" + streetString + " = 2");
						break;
					case 2:
						constraints.Add("pokerhands.numberofplayerssaw" + streetString + " = 3");
						break;
					case 3:
						constraints.Add("pokerhands.numberofplayerssaw" + streetString + " > 3");
						break;
				}
			}

			// Index 1 keeps only the last player to act on the street, and index 2 keeps the
			// others.
			if (this.PlayerSelection.PositionInHand.SelectedIndex > 0)
			{
				if (this.PlayerSelection.PositionInHand.SelectedIndex == 1)
					constraints.Add("lasttoactonstreet = true");
				else
					if (this.PlayerSelection.PositionInHand.SelectedIndex == 2)
					constraints.Add("lasttoactonstreet = false");
			}

			// Unknown hole cards are stored with id 0 or less, so this keeps only hands with known
			// cards.
			if (HandSelection.ExcludeUnknown.IsChecked == true)
				constraints.Add("PHKC.holecardvalue_id > 0 ");

			// PlayerProfileFilter
			if (this.PlayerSelection.MinVPIP > 0 || this.PlayerSelection.MaxVPIP < 100.0 ||
				this.PlayerSelection.MinPFR > 0 || this.PlayerSelection.MaxPFR < 100.0 ||
				this.PlayerSelection.MinAF > 0 || this.PlayerSelection.MaxAF < 100.0)
			{
				// Restricts to players whose grouped monthly results fall inside the VPIP, PFR and
				// AF bounds. It applies only when some bound differs from its open default (0 or
				// 100).
				string filterString = "P.player_id in (\r\n" +
				"                    select cp.player_id\r\n" +
				"                    from compiledresults_month cp\r\n" +
				"                    join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id\r\n" +
				"                    {%Where%}\r\n" +
				"                    group by cp.player_id having sum(totalhands) > {%MinHands%} ";

				// Players need more than MinHands total hands before the ratio bounds are checked.
				filterString = filterString.Replace("{%MinHands%}", this.PlayerSelection.MinHands.ToString());

				// Example: MinVPIP 22.5 appends " and 100.0*SUM(vpiphands)/SUM(totalhands) > 22.5
				// ".
				if (this.PlayerSelection.MinVPIP > 0)
					filterString += String.Format(culture, " and 100.0*SUM(vpiphands)/SUM(totalhands) > {0:0.0} ", this.PlayerSelection.MinVPIP);

				if (this.PlayerSelection.MaxVPIP < 100.0)
					filterString += String.Format(culture, " and 100.0*SUM(vpiphands)/SUM(totalhands) < {0:0.0} ", this.PlayerSelection.MaxVPIP);

				if (this.PlayerSelection.MinPFR > 0)
					filterString += String.Format(culture, " and 100.0*SUM(pfrhands)/SUM(totalhands) > {0:0.0} ", this.PlayerSelection.MinPFR);
				if (this.PlayerSelection.MaxPFR < 100.0)
					filterString += String.Format(culture, " and 100.0*SUM(pfrhands)/SUM(totalhands) < {0:0.0} ", this.PlayerSelection.MaxPFR);

				// Adding 0.01 to the calls keeps the aggregation factor finite for players with no
				// calls.
				if (this.PlayerSelection.MinAF > 0)
					filterString += String.Format(culture, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) >= {0:0.0} ", this.PlayerSelection.MinAF);
				if (this.PlayerSelection.MaxAF < 100.0)
					filterString += String.Format(culture, " and SUM(totalbets)/(SUM(totalcalls) + 0.01) <= {0:0.0} ", this.PlayerSelection.MaxAF);

				filterString += ") ";

				// The subquery reuses the stakes and player-count choices, with pokerhands renamed
				// to cp so the player-count filter applies to the compiled results table.
				string whereClause = String.Empty;
				if (GameSelection.GameStakes.SelectedIndex > 0)
				{
					ComboBoxItem game = (ComboBoxItem)GameSelection.GameStakes.SelectedItem;
					whereClause = " cp.gametype_id = " + game.Tag.ToString() + " ";
				}

				if (this.GameSelection.PlayerCountFilter.Length > 0)
				{
					whereClause = whereClause + (whereClause.Length > 0 ? " and " : "") + this.GameSelection.PlayerCountFilter.Replace("pokerhands", "cp");
				}

				if (whereClause.Length > 0)
					filterString = filterString.Replace("{%Where%}", "where " + whereClause + " ");
				else
					filterString = filterString.Replace("{%Where%}", String.Empty);

				constraints.Add(filterString);
			}

			// HandSelection
			if (HandSelection.HandStrength.SelectedIndex > 0)
			{
				// Choosing a hand strength ticks ExcludeUnknown on the form. That box was read
				// earlier in this method, so the hole-card condition it adds appears in later
				// filter builds.
				HandSelection.ExcludeUnknown.IsChecked = true;
				switch (HandSelection.HandStrength.SelectedIndex)
				{
					// Before the river, made-hand categories also restrict the combined draw value
					// flushdrawvalue*100 + straightdrawvalue, and on the river only the made-hand
					// list applies.
					case 1:               // MADE HANDS
						if (street != Street.River)
						{
							constraints.Add(" (madehandvalue in (0,10,11,30,31,32,49,69)) and ((flushdrawvalue*100 + straightdrawvalue) in (0,500,503,504,505,600,603,604,605,700,703,704,705,800,803,804,805,900,903,904,905,3,4,5)) ");
						}
						else
						{
							constraints.Add(" (madehandvalue in (0,10,11,30,31,32,49,69)) ");
						}
						break;
					case 2:               // MADE HANDS W/ GK
						if (street != Street.River)
						{
							constraints.Add(" (madehandvalue in (21,22,26,27,28,29,44,45,47,48)) and ((flushdrawvalue*100 + straightdrawvalue) in (0,500,503,504,505,600,603,604,605,700,703,704,705,800,803,804,805,900,903,904,905,3,4,5)) ");
						}
						else
						{
							constraints.Add(" (madehandvalue in (21,22,26,27,28,29,44,45,47,48)) ");
						}
						break;
					case 3:               // TWO PAIR
						if (street != Street.River)
						{
							constraints.Add(" (madehandvalue in (25)) and ((flushdrawvalue*100 + straightdrawvalue) in (0,500,503,504,505,600,603,604,605,700,703,704,705,800,803,804,805,900,903,904,905,3,4,5)) ");
						}
						else
						{
							constraints.Add(" (madehandvalue in (25)) ");
						}
						break;
					case 4:               // SETS AND TRIPS
						if (street != Street.River)
						{
							constraints.Add(" (madehandvalue in (20,23,24)) and ((flushdrawvalue*100 + straightdrawvalue) in (0,500,503,504,505,600,603,604,605,700,703,704,705,800,803,804,805,900,903,904,905,3,4,5)) ");
						}
						else
						{
							constraints.Add(" (madehandvalue in (20,23,24,43,46)) ");
						}
						break;
					// On the river this choice adds no condition.
					case 5:				// GOOD DRAWS
						if (street != Street.River)
						{
							constraints.Add(" (madehandvalue in (0,10,11,20,21,22,23,24,25,26,27,28,29,30,31,32,49,69)) and ((flushdrawvalue*100 + straightdrawvalue) in (100,105,200,205,300,305,400,405,501,502,601,602,701,702,801,802,901,902,1,2,101,102,103,104,201,202,203,204,301,302,303,304,401,402,403,404))");
						}
						break;
					case 6:               // MADE HANDS AND GOOD DRAWS
						if (street != Street.River)
						{
							constraints.Add(" (madehandvalue in (40,41,42,43,44,45,46,47,48,60,61,62,63,64,65,66,67,68,80,81,82,83,100,101,102,103,104,105,106,107,108,120,121,122,123,124,125,126,140,141,142,160,161,162)) ");
						}
						else
						{
							constraints.Add(" (madehandvalue in (40,41,42,60,61,62,63,64,65,66,67,68,80,81,82,83,100,101,102,103,104,105,106,107,108,120,121,122,123,124,125,126,140,141,142,160,161,162)) ");
						}
						break;
				}
			}

			// A single made-hand category applies only when no hand strength group is selected;
			// its Tag holds the category id.
			if (HandSelection.MadeHandValue.SelectedIndex > 0 && HandSelection.HandStrength.SelectedIndex == 0)
			{
				Int32 handCategoryId = Convert.ToInt32(((ComboBoxItem)HandSelection.MadeHandValue.SelectedItem).Tag.ToString());
				constraints.Add(" madehandvalue = " + handCategoryId);
			}

			// PreflopAction Selection
			if (this.PreflopAction.PreflopActionFilter() != String.Empty)
				constraints.Add(this.PreflopAction.PreflopActionFilter());

			// An empty list gives "", so the placeholder simply vanishes from the query.
			if (constraints.Count == 0)
				return "";

			// Each condition is prefixed with " and ". Example: ["a","b"] gives " and a and b".
			foreach (string s in constraints)
				filter = filter + " and " + s;

			return filter;
		}

		/// <summary>
		/// Builds and stores both the current-street filter and the river filter in one go.
		/// Secondary charts and the menu handlers later read them as savedFilter and
		/// savedRiverFilter.
		/// </summary>
		private string BuildFilter()
		{
			string primaryLineFilter = BuildFilter(currentStreet);
			savedFilter = primaryLineFilter;

			string riverFilter = BuildFilter(Street.River);
			savedRiverFilter = riverFilter;

			return primaryLineFilter;
		}

		#endregion


		/// <summary>
		/// Reloads the stake, site and action-type lists from the database; it runs at load time
		/// and whenever the settings change.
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
		/// Chooses a bar colour by the first matching letter in this order: F, R, B, C, X. Any line
		/// containing a fold is gray, "XBR" is tomato, and "XB" gets the bet colour.
		/// </summary>
		private Brush ColorForAction(string action)
		{
			if (action.Contains("F"))
				return new SolidColorBrush(Colors.Gray);
			else if (action.Contains("R"))
				return new SolidColorBrush(Colors.Tomato);
			else if (action.Contains("B"))
				return new SolidColorBrush(Common.ColorFromHex("#db443f"));
			else if (action.Contains("C"))
				return new SolidColorBrush(Common.ColorFromHex("#ff9a2e"));
			else if (action.Contains("X"))
				return new SolidColorBrush(Common.ColorFromHex("#a8d44f"));

			return new SolidColorBrush(Colors.Gray);
		}

		/// <summary>
		/// Turns an action code into words joined by "/". For example, "XB" gives "Check/Bet", and
		/// in past tense "Checked/Bet", since "Bet" has no replacement. D and E add no word of
		/// their own.
		/// </summary>
		private string ExpandActionString(string actions, bool pastTense)
		{
			StringBuilder sb = new StringBuilder();
			char action;

			string act = actions.Trim();

			for (int idx = 0; idx < act.Length; idx++)
			{
				action = act[idx];

				if (sb.Length > 0)
					sb.Append("/");

				switch (action)
				{
					case 'D': break;
					case 'E': break;
					case 'F': sb.Append("Fold"); break;
					case 'X': sb.Append("Check"); break;
					case 'C': sb.Append("Call"); break;
					case 'B': sb.Append("Bet"); break;
					case 'R': sb.Append("Raise"); break;
				}
			}

			if (pastTense)
			{
				sb = sb.Replace("Fold", "Folded");
				sb = sb.Replace("Check", "Checked");
				sb = sb.Replace("Call", "Called");
				sb = sb.Replace("Raise", "Raised");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Maps the chart's element name to its street; names other than the three listed fall back
		/// to Flop.
		/// </summary>
		private Street StreetForDataPoint(DataPoint dp)
		{
			Street street;

			switch (((FrameworkElement)dp.Chart).Name)
			{
				case "FlopActionChart":
					street = Street.Flop;
					break;
				case "TurnActionChart":
					street = Street.Turn;
					break;
				case "RiverActionChart":
					street = Street.River;
					break;
				default:
					street = Street.Flop;
					break;
			}

			return street;
		}

		#region private variables

		/// <summary>
		/// Set once the Loaded setup has succeeded, so repeated Loaded events skip it.
		/// </summary>
		private bool isLoaded = false;
		/// <summary>
		/// A single notification window reused by the line-chart detail and equity actions; the
		/// range-detail workers create their own.
		/// </summary>
		private RetrievingHands notificationWindow = new RetrievingHands();

		private string connectionString = null;
		/// <summary>
		/// Number of outstanding primary queries. UpdateQueryButton shows progress while it is
		/// positive, and Cancel resets it to 0.
		/// </summary>
		private int queriesToRun;

		/// <summary>
		/// The point last right-clicked. Every context-menu handler reads it, so it must be set
		/// before a menu opens.
		/// </summary>
		private DataPoint selectedDataPoint = null;
		/// <summary>
		/// Street of the primary chart, fixed when Query is clicked; secondary streets and
		/// range-detail offsets are counted from it.
		/// </summary>
		private DorviNia.Street currentStreet;
		private DorviNia.Street activeStreet; // the last street for which a new chart was constructed via clicking on an action
		/// <summary>
		/// Filter built for currentStreet by BuildFilter(), reused by later clicks for every
		/// non-river query.
		/// </summary>
		private string savedFilter;
		/// <summary>
		/// Filter built for the river, reused by every river query in the current exploration.
		/// </summary>
		private string savedRiverFilter;

		/// <summary>
		/// Rank filters captured from the board texture control when the detailed texture mode is
		/// active.
		/// </summary>
		private List<RankFilter> flopRankFilters;
		private RankFilter turnRankFilter;
		private RankFilter riverRankFilter;

		/// <summary>
		/// One action code per street, from currentStreet onward, for the path clicked so far; the
		/// secondary queries and BuildPrevActionsFilter consume it.
		/// </summary>
		private List<string> previousActionFilters;

		/// <summary>
		/// Action, street and filter stored for each of the three range-detail charts, so their
		/// context menus can rebuild the query that filled them.
		/// </summary>
		private PlayerAction RangeDetail1Action;
		private PlayerAction RangeDetail2Action;
		private PlayerAction RangeDetail3Action;
		private DorviNia.Street RangeDetail1Street;
		private DorviNia.Street RangeDetail2Street;
		private DorviNia.Street RangeDetail3Street;
		private string RangeDetail1Filter = String.Empty;
		private string RangeDetail2Filter = String.Empty;
		private string RangeDetail3Filter = String.Empty;

		/// <summary>
		/// True when the board texture control is not in simple mode; it selects the detailed form
		/// of the line queries.
		/// </summary>
		private bool useDetailBoardTextureFilter;

		/// <summary>
		/// Set by the game type selector; it chooses the BuildFilter branch and whether queries are
		/// converted to the tournament form.
		/// </summary>
		private DorviNia.GameType gameType;

		#endregion

	}
}
