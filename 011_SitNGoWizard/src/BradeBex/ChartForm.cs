/*
 * Shows charts from a set of selectable data models, next to a tree of player actions whose
 * checked nodes pick what is plotted. A worker thread, started in the constructor, takes action
 * paths from a locked queue and calls the current model's ComputeData over and over until it
 * reports 100. Progress goes to the UI thread through Invoke, and a report of 100 makes
 * UpdateChart redraw. UpdateChart queues any checked path whose series are still missing, so a
 * compute and a redraw can follow one another. The owner sets Game, ActivePlayerActionNodePath or
 * CurrentDataModelType and then calls DataChanged to apply them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Syncfusion.Windows.Forms.Chart;
using Syncfusion.Windows.Forms.Tools;

namespace SitNGoWizard
{
    public partial class ChartForm : Form
    {
        /// <summary>
        /// Diff, HeroHandRange and GameSimulation are 0, 1 and 2, the order InitializeDataModels
        /// adds models to the combo box, so DataChanged can use the value as a SelectedIndex; None
        /// (-1) leaves the selection as it is.
        /// </summary>
        public enum DataModelType
        {
            None = -1,
            Diff,
            HeroHandRange,
            GameSimulation
        }

        private const String ALL_ACTIONS = "ALL";
        private static readonly ILog log = LogManager.GetLogger(typeof (ChartForm));

        /// <summary>
        /// Action paths waiting for the worker, shared by both threads and used only under lock on
        /// itself. The empty string stands for the data that belongs to no action, which
        /// UpdateChart fetches with an empty path.
        /// </summary>
        private readonly List<string> _playerActionQueue = new List<string>();
        private Game _game;
        /// <summary>
        /// Set by the Game setter and cleared by DataChanged, which then gives every model a new
        /// Game built from _game.
        /// </summary>
        private bool _gameChanged;
        /// <summary>
        /// Reset to -1 by InitializePlayerActions so that the first NextColor after a rebuild
        /// returns the first palette entry.
        /// </summary>
        private int _currentColorIndex;

        /// <summary>
        /// Z order of each action path, recreated on every tree rebuild and raised by AddNode and
        /// DrawPlayerActionChart.
        /// </summary>
        private Dictionary<String, int> _zOrders;

        /// <summary>
        /// True while DoWork runs; DoWork's finally block clears it, and KillThread waits on it.
        /// </summary>
        private bool _threadRunning;
        /// <summary>
        /// Set only by KillThread; both worker loops check it.
        /// </summary>
        private bool _threadCancelled = false;

        /// <summary>
        /// The model the worker computes and UpdateChart draws, replaced only by the combo box
        /// selection handler.
        /// </summary>
        private IDataModel _currentDataModel;

        /// <summary>
        /// Staged value that DataChanged applies to the combo box and then resets to None.
        /// </summary>
        public DataModelType CurrentDataModelType
        {
            get { return _dataModelType; }
            set { _dataModelType = value; }
        }

        private DataModelType _dataModelType;

        /// <summary>
        /// Empty means no active action; the tree builders then make the first non-hero node they
        /// reach the active one.
        /// </summary>
        private String _activePlayerActionNodePath = String.Empty;

        private bool _activePlayerActionNodePathChanged = false;
        /// <summary>
        /// The setter raises the changed flag only when the value really differs, so DataChanged
        /// re-checks the tree boxes only when needed.
        /// </summary>
        public string ActivePlayerActionNodePath
        {
            get { return _activePlayerActionNodePath; }
            set
            {
                if (_activePlayerActionNodePath != value)
                {
                    _activePlayerActionNodePath = value;
                    _activePlayerActionNodePathChanged = true;
                }
            }
        }

        /// <summary>
        /// Colours handed out in turn by NextColor to tree nodes; DrawPlayerActionChart draws each
        /// node's series in that node's text colour.
        /// </summary>
        private readonly Color[] ChartColor = new[]
                                                  {
                                                      Color.Red,
                                                      Color.Green,
                                                      Color.Blue,
                                                      Color.Orange,
                                                      Color.Cyan,
                                                      Color.Violet,
                                                      Color.DarkRed,
                                                      Color.DarkGreen,
                                                      Color.DarkBlue,
                                                      Color.DarkOrange,
                                                      Color.DarkCyan,
                                                      Color.DarkViolet
                                                  };
        /// <summary>
        /// Lets RaiseProgressChanged run ProgressChanged on the UI thread through Invoke.
        /// </summary>
        public delegate void ProgressChangedCallback(int percentDone);
        /// <summary>
        /// Set by ClearPlayerActionQueue to end the worker's compute loop early; the worker clears
        /// it before it starts each new path.
        /// </summary>
        private bool _stopCurrentCompute;

        public Game Game
        {
            get { return _game; }
            set
            {
                if (_game != value)
                {
                    _game = value;
                    _gameChanged = true;
                }
            }
        }

        /// <summary>
        /// Controls must exist before InitializeDataModels fills the combo box, and the worker
        /// starts last. It is a foreground thread and runs until KillThread sets the cancel flag.
        /// </summary>
        public ChartForm()
        {
            _game = null;
            _currentDataModel = null;
            _threadRunning = false;
            _threadCancelled = false;
            _playerActionQueue = new List<string>();

            InitializeComponent();

            progressBar.Value = 0;
            InitializeDataModels();

            chart.ShowToolTips = true;
            chart.ChartRegionMouseHover += chart_ChartRegionMouseHover;

            // With 4 small ticks per interval, each major grid interval is split into 5 dotted
            // parts on both axes.
            chart.PrimaryXAxis.DrawMinorGrid = true;
            chart.PrimaryXAxis.MinorGridLineType.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            chart.PrimaryXAxis.MinorGridLineType.ForeColor = Color.DarkGray;
            chart.PrimaryXAxis.SmallTicksPerInterval = 4;

            chart.PrimaryYAxis.DrawMinorGrid = true;
            chart.PrimaryYAxis.MinorGridLineType.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            chart.PrimaryYAxis.MinorGridLineType.ForeColor = Color.DarkGray;
            chart.PrimaryYAxis.SmallTicksPerInterval = 4;

            var doWorkThread = new System.Threading.Thread(DoWork);
            doWorkThread.Start();
        }

        /// <summary>
        /// Order matters: stop the running compute and empty the queue, reset all models, apply the
        /// staged model type, hand out new game data, rebuild the tree, and only then queue new
        /// work. This way the worker does not go on with paths that belong to the old data.
        /// </summary>
        public void DataChanged()
        {
            ClearPlayerActionQueue();

            foreach (IDataModel dataModel in comboBoxDataModels.Items)
            {
                dataModel.ResetData();
            }

            // Changing SelectedIndex fires comboBoxDataModels_SelectedIndexChanged, which switches
            // _currentDataModel and redraws before the rest of this method runs.
            if (DataModelType.None != _dataModelType)
            {
                comboBoxDataModels.SelectedIndex = (int)_dataModelType;
                _dataModelType = DataModelType.None;
            }

            if (_gameChanged)
            {
                _gameChanged = false;

                if (_game != null)
                {
                    // When the kept path is not in the new game's action tree, it is cleared, so
                    // the rebuild below makes the first non-hero node active.
                    if (_game.PlayerActionTree.FindNode(ActivePlayerActionNodePath) == null)
                    {
                        ActivePlayerActionNodePath = String.Empty;
                    }

                    foreach (IDataModel dataModel in comboBoxDataModels.Items)
                    {
                        dataModel.Game = new Game(_game);
                    }                    
                }
            }

            // The tree is rebuilt whenever a game is present, not only when it changed, and the
            // rebuild may fill an empty active path.
            if (_game != null)
            {
                InitializePlayerActions();
            }

            if (_activePlayerActionNodePathChanged)
            {
                _activePlayerActionNodePathChanged = false;
                UpdateActivePlayerInTreeView();
            }

            // The empty path is queued before the active one, so the worker first computes the
            // data tied to no action. Clearing the active path afterwards raises the changed flag
            // again; on the next call the rebuild sets it back to the first non-hero node and the
            // boxes are re-checked.
            AddToPlayerActionQueue(String.Empty);

            if (string.Empty != ActivePlayerActionNodePath)
            {
                AddToPlayerActionQueue(ActivePlayerActionNodePath);
                ActivePlayerActionNodePath = String.Empty;
            }
        }

        /// <summary>
        /// The stop flag is set after the queue is emptied, so the compute now running ends and
        /// nothing queued earlier follows it.
        /// </summary>
        private void ClearPlayerActionQueue()
        {
            lock (_playerActionQueue)
            {
                _playerActionQueue.Clear();
            }
            _stopCurrentCompute = true;
        }

        private IDataModel CurrentDataModel
        {
            get { return (IDataModel)comboBoxDataModels.SelectedItem; }
        }

        /// <summary>
        /// Duplicates are ignored. For example, a path that DataChanged queued and that
        /// DrawPlayerActionChart asks for again before the worker takes it stays in the queue once.
        /// </summary>
        private void AddToPlayerActionQueue(String path)
        {
            lock (_playerActionQueue)
            {
                if (!_playerActionQueue.Contains(path))
                {
                    _playerActionQueue.Add(path);
                }
            }
        }

        /// <summary>
        /// Polls every 100 ms until DoWork's finally block clears _threadRunning, handling pending
        /// messages meanwhile so a worker waiting in Invoke can go on. The worker checks the cancel
        /// flag only between ComputeData calls, so closing waits for the current call to return.
        /// </summary>
        private void KillThread()
        {
            while (_threadRunning)
            {
                _threadCancelled = true;
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// The outer try/finally makes sure _threadRunning is cleared however the thread ends. The
        /// inner catch logs a failure for one path and keeps the loop alive for the next one.
        /// </summary>
        private void DoWork()
        {
            try
            {
                _threadRunning = true;
                
                String path = String.Empty;

                while (!_threadCancelled)
                {
                    try
                    {
                        // Only the removal of the front path happens under the lock; the long
                        // compute runs outside it, so the UI can add paths meanwhile.
                        bool hasPath = false;
                        path = string.Empty;
                        lock (_playerActionQueue)
                        {
                            if (0 < _playerActionQueue.Count)
                            {
                                path = _playerActionQueue[0];
                                _playerActionQueue.RemoveAt(0);
                                hasPath = true;
                            }
                        }
                        
                        // When idle the worker sleeps 10 ms between polls of the queue.
                        if (!hasPath)
                        {
                            System.Threading.Thread.Sleep(10);
                            continue;
                        }

                        // With no game, or one that cannot be analysed, 100 is still reported, so
                        // the UI runs UpdateChart and clears or redraws the chart.
                        if (_game == null || !_game.CanAnalyze)
                        {
                            _stopCurrentCompute = false;
                            RaiseProgressChanged(100);
                            continue;
                        }

                        Console.WriteLine("DoWork: {0}", path);

                        // ComputeData is called with the same path until it returns a value
                        // outside 0..99 or a flag is set. For example, returns of 30, 30, 70, 100
                        // raise progress at 30, 70 and 100, and 100 redraws the chart. A return of
                        // -1 ends the loop with no report and no redraw.
                        int n = 0;

                        // The model gets a new Game built from _game before each path, and the
                        // stop flag is cleared after that, so a stop meant for the previous path
                        // does not end this one.
                        _currentDataModel.Game = new Game(_game);
                        _stopCurrentCompute = false;

                        while (!_stopCurrentCompute && !_threadCancelled && 0 <= n && 100 > n)
                        {
                            int r = _currentDataModel.ComputeData(path);
                            if (r != n)
                            {
                                n = r;
                                Console.WriteLine("DoWork: {0}%", n);
                                // Only values from 0 to 100 go to the UI; ProgressChanged treats
                                // 100 as done.
                                if (0 <= n && 100 >= n)
                                {
                                    RaiseProgressChanged(n);
                                }
                            }
                        }

                        Console.WriteLine("DoWork: done");
                    }
                    catch (Exception e)
                    {
                        log.Debug(e.Message);
                        log.Debug(e.StackTrace);
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                _threadRunning = false;
            }
        }

        /// <summary>
        /// The order of these models must match the DataModelType values. The fourth model has no
        /// enum value, so it can only be picked by hand.
        /// </summary>
        private void InitializeDataModels()
        {
            comboBoxDataModels.Items.Add(new DiffDataModel());
            comboBoxDataModels.Items.Add(new HeroHandRangeDataModel());
            comboBoxDataModels.Items.Add(new GameSimulationDataModel());
            comboBoxDataModels.Items.Add(new GameSimulationHistogramDataModel());
        }

        /// <summary>
        /// Rebuilds the tree from the game's action tree. Nodes on the first-child chain from the
        /// root down to the hero node become checkable top-level nodes with z order 0. Then come
        /// two fixed nodes holding the subtrees under the hero node's first child ("Hero Push") and
        /// its next sibling ("Hero Fold").
        /// </summary>
        private void InitializePlayerActions()
        {
            treeView.ShowCheckBoxes = true;

            treeView.Nodes.Clear();
            _currentColorIndex = -1;
            _zOrders = new Dictionary<string, int>();

            if(null == _game)
            {
                return;
            }

            PlayerActionTreeNode node = _game.PlayerActionTree.Root;

            for (; null != node && !node.IsHeroNode; node = (PlayerActionTreeNode)node.FirstNode)
            {
                var topLevelNode = new TreeNodeAdv(GetTreeNodeLabel(node));
                // The first non-hero node on the chain becomes active when no path is set.
                if (String.Empty == ActivePlayerActionNodePath)
                {
                    ActivePlayerActionNodePath = node.Path;
                }
                topLevelNode.Tag = node;

                topLevelNode.ShowCheckBox = true;
                topLevelNode.Checked = (node.Path == ActivePlayerActionNodePath);
                topLevelNode.TextColor = NextColor;

                treeView.Nodes.Add(topLevelNode);

                _zOrders[node.Path] = 0;
            }

            var heroNode = new TreeNodeAdv("Hero Push");
            // Both hero entries are tagged with the hero node itself, which the check updates
            // skip, so they never get a check box or a checked state.
            heroNode.Tag = _game.PlayerActionTree.HeroNode;
            heroNode.ShowCheckBox = false;

            treeView.Nodes.Add(heroNode);

            AddNode(heroNode.Nodes, (PlayerActionTreeNode)_game.PlayerActionTree.HeroNode.FirstNode);

            heroNode = new TreeNodeAdv("Hero Fold");
            heroNode.Tag = _game.PlayerActionTree.HeroNode;
            heroNode.ShowCheckBox = false;

            treeView.Nodes.Add(heroNode);

            AddNode(heroNode.Nodes, (PlayerActionTreeNode)_game.PlayerActionTree.HeroNode.NextNode);

            treeView.ExpandAll();
        }

        /// <summary>
        /// Starts from the tree's root; the recursive overload skips nodes that have no tag.
        /// </summary>
        private void UpdateActivePlayerInTreeView()
        {
            UpdateActivePlayerInTreeView(treeView.Root);
        }

        /// <summary>
        /// Checks only the non-hero action node whose path matches the active path and unchecks the
        /// others. It goes down through FirstNode and across through NextNode, so the recursion
        /// depth grows with the number of siblings as well as with the tree's depth.
        /// </summary>
        private void UpdateActivePlayerInTreeView(TreeNodeAdv treeNode)
        {
            if (null != treeNode.Tag)
            {
                var actionNode = (PlayerActionTreeNode) treeNode.Tag;
                if(null != actionNode && !actionNode.IsHeroNode)
                {
                    if (String.Empty == ActivePlayerActionNodePath)
                    {
                        ActivePlayerActionNodePath = actionNode.Path;
                    }
                    treeNode.Checked = (actionNode.Path == ActivePlayerActionNodePath);
                }
            }

            if(null != treeNode.FirstNode)
            {
                UpdateActivePlayerInTreeView(treeNode.FirstNode);
            }
            
            if(null != treeNode.NextNode)
            {
                UpdateActivePlayerInTreeView(treeNode.NextNode);
            }
        }

        /// <summary>
        /// Moves to the next colour and wraps. With 12 entries, index 11 gives DarkViolet and the
        /// next call goes back to 0 (Red); a negative index also restarts at 0.
        /// </summary>
        private Color NextColor
        {
            get
            {
                _currentColorIndex++;
                if (_currentColorIndex >= ChartColor.Length || 0 > _currentColorIndex)
                {
                    _currentColorIndex = 0;
                }
                return ChartColor[_currentColorIndex];
            }
        }

        /// <summary>
        /// Adds a node and then its siblings to the same collection, and then its children under
        /// the new tree node. Non-hero nodes get a check box only when editable, plus the next
        /// colour and a z order. The z order starts at 0 and goes up by one each time the same path
        /// appears again, so a path seen twice ends at 1.
        /// </summary>
        private void AddNode(TreeNodeAdvCollection nodes, PlayerActionTreeNode node)
        {
            if (null == nodes || null == node)
            {
                return;
            }

            var treeNode = new TreeNodeAdv(GetTreeNodeLabel(node));
            treeNode.Tag = node;
            treeNode.ShowCheckBox = false;

            if(!node.IsHeroNode)
            {
                treeNode.ShowCheckBox = node.IsEditable;
                if(String.Empty == ActivePlayerActionNodePath)
                {
                    ActivePlayerActionNodePath = node.Path;
                }

                treeNode.TextColor = NextColor;
                
                int zOrder = 0;
                if(_zOrders.TryGetValue(node.Path, out zOrder))
                {
                    zOrder++;
                }
                _zOrders[node.Path] = zOrder;
            }

            nodes.Add(treeNode);

            // Checked is set after the node is added to its collection.
            treeNode.Checked = (node.Path == ActivePlayerActionNodePath);

            if (null != node.NextNode)
            {
                AddNode(nodes, (PlayerActionTreeNode)node.NextNode);
            }

            if (null != node.FirstNode)
            {
                AddNode(treeNode.Nodes, (PlayerActionTreeNode)node.FirstNode);
            }
        }

        /// <summary>
        /// Builds labels of the form "Label (ShortDescription)" from the node's hand range.
        /// </summary>
        private string GetTreeNodeLabel(PlayerActionTreeNode node)
        {
            return node.Label + " (" + (node.HandRange.ShortDescription + ")");
        }
        
        /// <summary>
        /// Runs on the UI thread only and needs a selected model. During an active quiz game it
        /// disables the combo box and the chart and returns with the chart empty. With no game
        /// ctrlsEnabled stays false, so the chart stays empty.
        /// </summary>
        private void UpdateChart()
        {
            Console.WriteLine("UpdateChart starts");
            chart.Series.Clear();

            bool ctrlsEnabled = false;
            if (null != _game)
            {
                ctrlsEnabled = !(_game is QuizGame) || !((QuizGame)_game).ActiveQuizGame;
            }

            treeView.Enabled = _currentDataModel.UsesPlayerActions;
            comboBoxDataModels.Enabled = ctrlsEnabled;
            chart.Enabled = ctrlsEnabled;
            if (!ctrlsEnabled)
            {
                return;
            }

            chart.Text = _currentDataModel.Title;
            chart.PrimaryXAxis.Title = _currentDataModel.XAxisLabel;
            chart.PrimaryYAxis.Title = _currentDataModel.YAxisLabel;
            chart.ChartAreaToolTip = _currentDataModel.ToolTip;

            // Series for checked actions are drawn first, then the model's series for the empty
            // path, in black when they have no colour of their own.
            if (_currentDataModel.UsesPlayerActions)
            {
                DrawPlayerActionChart(treeView.Root);
            }

            ISeriesDataModel[] seriesList = _currentDataModel.GetChartSeriesDataModels(string.Empty);
            if (null != seriesList)
            {
                for (int i = 0; i < seriesList.Length; ++i)
                {
                    Color chartColor = seriesList[i].SeriesColor;
                    if (Color.Empty == chartColor)
                    {
                        chartColor = Color.Black;
                    }
                    ChartSeries series = CreateChartSeries(seriesList[i], chartColor, 0);
                    chart.Series.Add(series);
                }
            }

            chart.PrimaryXAxis.Range.Min = _currentDataModel.XAxisMin;
            chart.PrimaryXAxis.Range.Max = _currentDataModel.XAxisMax;
            // The axis shows ten major intervals. For example, a range of 0 to 100 gives an
            // interval of 10.
            chart.PrimaryXAxis.Range.Interval = 0.1 * (_currentDataModel.XAxisMax - _currentDataModel.XAxisMin);

            Console.WriteLine("UpdateChart returns");
        }

        /// <summary>
        /// Walks the tree through NextNode and FirstNode. A checked node with no series yet has its
        /// path queued, and the worker's final report of 100 brings UpdateChart back here. A
        /// selected node is drawn at z order 0. Any other node's stored z order goes up by one on
        /// every redraw, so after several redraws it has a higher z order than a path drawn fewer
        /// times.
        /// </summary>
        private void DrawPlayerActionChart(TreeNodeAdv treeNode)
        {
            if (treeNode.Checked)
            {
                string path = ((PlayerActionTreeNode) treeNode.Tag).Path;
                Console.WriteLine("DrawPlayer: {0}", path);

                ISeriesDataModel[] seriesList = _currentDataModel.GetChartSeriesDataModels(path);

                if (null == seriesList || 0 == seriesList.Length)
                {
                    AddToPlayerActionQueue(path);
                }
                else
                {
                    int zOrder = treeNode.IsSelected ? 0 : _zOrders[path] + 1;
                    _zOrders[path] = zOrder;
                    for (int i = 0; i < seriesList.Length; ++i)
                    {
                        ChartSeries series = CreateChartSeries(seriesList[i], treeNode.TextColor, zOrder);
                        chart.Series.Add(series);
                    }
                    Console.WriteLine("Draw: {0}", path);
                }
            }

            if(null != treeNode.NextNode)
            {
                DrawPlayerActionChart(treeNode.NextNode);
            }
            if(null != treeNode.FirstNode)
            {
                DrawPlayerActionChart(treeNode.FirstNode);
            }
        }

        /// <summary>
        /// The model's own colour, if set, overrides the colour passed in. Filled series types get
        /// a diagonal gradient from a much lighter tint to the colour, both at alpha 127; line and
        /// spline series get a solid brush.
        /// </summary>
        private ChartSeries CreateChartSeries(ISeriesDataModel seriesDataModel, Color color, int zOrder)
        {
            ChartSeriesType seriesType = ChartSeriesType.Line;
            Syncfusion.Drawing.BrushInfo brush = null;

            if (Color.Empty != seriesDataModel.SeriesColor)
            {
                color = seriesDataModel.SeriesColor;
            }

            Color[] backGroundColors = new Color[]
                                           {
                                               Color.FromArgb(127, ControlPaint.LightLight(ControlPaint.LightLight(color))),
                                               Color.FromArgb(127, color)
                                           };


            switch (seriesDataModel.SeriesType)
            {
                case SeriesType.Line:
                    seriesType = ChartSeriesType.Line;
                    brush = new Syncfusion.Drawing.BrushInfo(color);
                    break;
                case SeriesType.Spline:
                    seriesType = ChartSeriesType.Spline;
                    brush = new Syncfusion.Drawing.BrushInfo(color);
                    break;
                case SeriesType.SplineArea:
                    seriesType = ChartSeriesType.SplineArea;
                    brush = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, backGroundColors);
                    break;
                case SeriesType.Area:
                    seriesType = ChartSeriesType.Area;
                    brush = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, backGroundColors);
                    break;
                case SeriesType.AreaRange:
                    seriesType = ChartSeriesType.RangeArea;
                    brush = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, backGroundColors);
                    break;
                case SeriesType.Column:
                    seriesType = ChartSeriesType.Column;
                    brush = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, backGroundColors);
                    break;
                case SeriesType.Histogram:
                    color = Color.Blue;
                    seriesType = ChartSeriesType.Histogram;
                    brush = new Syncfusion.Drawing.BrushInfo(Syncfusion.Drawing.GradientStyle.BackwardDiagonal, backGroundColors);
                    break;
            }

            // The model is stored in Tag so the hover handler can ask it for tooltips; points are
            // drawn as 5x5 circles only when ShowDataPoints is set.
            var series = new ChartSeries(seriesDataModel.Name, seriesType)
                            {
                                Style = {Interior = brush, Symbol = {Shape = seriesDataModel.ShowDataPoints ? ChartSymbolShape.Circle : ChartSymbolShape.None, Size = new Size(5, 5)}},
                                ZOrder = zOrder,
                                Tag = seriesDataModel
                            };
            // AreaRange series take two Y values per X (index 0 as the lower bound, 1 as the
            // upper). Histogram series set the chart-wide DropSeriesPoints and use 20 bins with a
            // normal curve. Indexes the model reports as empty are left out of every series type.
            switch (seriesDataModel.SeriesType)
            {
                case SeriesType.AreaRange:
                    for (int x = 0; x < seriesDataModel.XCount; ++x)
                    {
                        if (!seriesDataModel.IsEmpty(x))
                        {
                            double xValue = seriesDataModel.GetX(x);
                            double yMinValue = seriesDataModel.GetY(x, 0);
                            double yMaxValue = seriesDataModel.GetY(x, 1);
                            series.Points.Add(xValue, new double[] { yMinValue, yMaxValue });
                        }
                    }
                    break;
                case SeriesType.Histogram:
                    chart.DropSeriesPoints = true;
                    series.ConfigItems.HistogramItem.NumberOfIntervals = 20;
                    series.ConfigItems.HistogramItem.ShowDataPoints = true;
                    series.ConfigItems.HistogramItem.ShowNormalDistribution = true;
                    for (int x = 0; x < seriesDataModel.XCount; ++x)
                    {
                        if (!seriesDataModel.IsEmpty(x))
                        {
                            double xValue = seriesDataModel.GetX(x);
                            double yValue = seriesDataModel.GetY(x, 0);

                            series.Points.Add(xValue, yValue);
                        }
                    }
                    break;
                default:
                    for (int x = 0; x < seriesDataModel.XCount; ++x)
                    {
                        if (!seriesDataModel.IsEmpty(x))
                        {
                            double xValue = seriesDataModel.GetX(x);
                            double yValue = seriesDataModel.GetY(x, 0);

                            series.Points.Add(xValue, yValue);
                        }
                    }
                    break;
            }
            return series;
        }

        /// <summary>
        /// Values below 100 only move the bar, so 45 sets it to 45. A value of 100 or more resets
        /// the bar and redraws the chart.
        /// </summary>
        private void ProgressChanged(int percentDone)
        {
            if (100 > percentDone)
            {
                progressBar.Value = percentDone;
                return;
            }

            progressBar.Value = 0;
            UpdateChart();
        }

        /// <summary>
        /// The worker calls this; Invoke blocks it until the UI thread has run ProgressChanged, and
        /// that is why KillThread keeps pumping messages while it waits.
        /// </summary>
        private void RaiseProgressChanged(int percentDone)
        {
            if (InvokeRequired)
            {
                Invoke(new ProgressChangedCallback(ProgressChanged), new object [] { percentDone });
                return;
            }

            ProgressChanged(percentDone);
        }

        /// <summary>
        /// Restores the saved bounds only when the location is not negative and the size is at
        /// least 100 by 50. The window is then pulled back inside the width and height of the union
        /// of all screens. For example, with a union 1920 wide, X 1800 and width 400 become X 1520.
        /// </summary>
        private void ChartForm_Load(object sender, EventArgs e)
        {
            Point location = Properties.Settings.Default.GameSimulationLocation;
            Size size = Properties.Settings.Default.GameSimulationSize;
            if (0 <= location.X && 0 <= location.Y && 100 <= size.Width && 50 <= size.Height)
            {
                var fullScreenBounds = new Rectangle();
                foreach (Screen screen in Screen.AllScreens)
                {
                    fullScreenBounds = Rectangle.Union(fullScreenBounds, screen.Bounds);
                }

                if (0 > location.X)
                {
                    location.X = 0;
                }
                else if (location.X + size.Width > fullScreenBounds.Width)
                {
                    location.X = fullScreenBounds.Width - size.Width;
                }
                if (0 > location.Y)
                {
                    location.Y = 0;
                }
                else if (location.Y + size.Height > fullScreenBounds.Height)
                {
                    location.Y = fullScreenBounds.Height - size.Height;
                }
                SetBounds(location.X, location.Y, size.Width, size.Height);
            }

            // A saved splitter distance of zero or less keeps the designer value.
            if (0 < Properties.Settings.Default.GameSimulationSplitterDistance)
            {
                splitContainer.SplitterDistance = Properties.Settings.Default.GameSimulationSplitterDistance;
            }
                        
        }

        /// <summary>
        /// The worker is stopped before the window settings are saved.
        /// </summary>
        private void ChartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            KillThread();
            Properties.Settings.Default.GameSimulationSplitterDistance = splitContainer.SplitterDistance;
            Properties.Settings.Default.GameSimulationLocation = new Point(Left, Top);
            Properties.Settings.Default.GameSimulationSize = new Size(Width, Height);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// A click may have changed check or selection state, so the chart is redrawn from the
        /// tree.
        /// </summary>
        private void treeView_Click(object sender, EventArgs e)
        {
            UpdateChart();
        }

        /// <summary>
        /// Acts only on a real change: it stops the current compute, switches the model, queues the
        /// empty path, and redraws at once. The redraw shows whatever the model already holds and
        /// queues checked paths that have no data.
        /// </summary>
        private void comboBoxDataModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxDataModels.SelectedItem != _currentDataModel)
            {
                ClearPlayerActionQueue();
                _currentDataModel = (IDataModel)comboBoxDataModels.SelectedItem;
                AddToPlayerActionQueue(String.Empty);
                treeView.Enabled = _currentDataModel.UsesPlayerActions;
                UpdateChart();
            }
        }

        /// <summary>
        /// A negative series index means the mouse is over no series. On a data point the model is
        /// asked for a tooltip by point index; anywhere else the mouse position is turned into
        /// chart values and the model is asked by X and Y values.
        /// </summary>
        private void chart_ChartRegionMouseHover(object sender, ChartRegionMouseEventArgs e)
        {
            if (0 <= e.Region.SeriesIndex)
            {
                ChartSeries series = chart.Series[e.Region.SeriesIndex];
                var seriesDataModel = (ISeriesDataModel) series.Tag;

                if (e.Region.IsChartPoint && 0 <= e.Region.PointIndex)
                {
                    e.Region.ToolTip = seriesDataModel.GetToolTip(e.Region.PointIndex, 0);
                }
                else
                {
                    var point = chart.ChartArea.GetValueByPoint(e.Point);
                    e.Region.ToolTip = seriesDataModel.GetToolTip(point.X, point.YValues);
                }
            }


        }

        /// <summary>
        /// Opens the compiled help file at a fixed topic id when the title-bar help button is
        /// pressed.
        /// </summary>
        private void OnHelpButtonClicked(object sender, CancelEventArgs e)
        {
            Help.ShowHelp(this, "BradeBex.chm", HelpNavigator.TopicId, "2800");
        }
    }
}
