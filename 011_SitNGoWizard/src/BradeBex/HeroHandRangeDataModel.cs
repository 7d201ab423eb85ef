/*
 * Computes, one point per call, how the hero's hand range changes as the opponent's range at a
 * chosen action-tree node is swept from a lower to an upper bound. ComputeData sets each grid
 * value as a user-defined range on a separate Game built from Game, then records the resulting
 * hero range and description under that key. Callers keep calling until it returns 100.
 * GetChartSeriesDataModels then wraps the stored lists in a cached series for charting.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace SitNGoWizard
{
    public class HeroHandRangeDataModel : IDataModel
    {
        /// <summary>
        /// Series cache per key. Entries hold references to the per-key lists below, so points that
        /// ComputeData adds later show up in a series that was already returned.
        /// </summary>
        private Dictionary<string, ISeriesDataModel[]> _seriesDataModels = new Dictionary<string, ISeriesDataModel[]>();

        /// <summary>
        /// Per key, hero hand range fractions in step order; index i belongs to the x value
        /// _handRanges[i].
        /// </summary>
        private Dictionary<string, List<double>> _heroHandRanges = new Dictionary<string, List<double>>();
        /// <summary>
        /// Per key, descriptions kept parallel to _heroHandRanges, one per computed point.
        /// </summary>
        private Dictionary<string, List<string>> _heroHandRangeDescriptions = new Dictionary<string, List<string>>();

        private static readonly ILog log = LogManager.GetLogger(typeof(HeroHandRangeDataModel));

        private const int MAX_STEP_COUNT = 20;
        /// <summary>
        /// Grid spacing as a fraction; with MAX_STEP_COUNT 20 the candidate grid runs from 0.00 to
        /// 1.00.
        /// </summary>
        private const double _stepSize = 0.05;

        /// <summary>
        /// Index into _handRanges of the next point to compute, which also equals the number of
        /// points done for the current key.
        /// </summary>
        private int _currentStep = 0;
        private string _currentPath = string.Empty;
        private Game _game = null;
        private Game _copyOfGame = null;
        /// <summary>
        /// Opponent hand range fractions (the x values) for _currentPath only; rebuilt after the
        /// key changes.
        /// </summary>
        private List<double> _handRanges = null;

        #region IXYAxesModel Members

        public string Title
        {
            get { return "Opponent Hand Range vs Hero Hand Range"; }
        }

        public string ToolTip
        {
            get { return Title; }
        }

        public Game Game
        {
            get { return _game; }
            set { _game = value; }
        }

        public bool UsesPlayerActions
        {
            get { return true; }
        }

        public string XAxisLabel
        {
            get { return "Opponent Hand Range(%)"; }
        }

        public string YAxisLabel
        {
            get { return "Hero Hand Range(%)"; }
        }

        public double XAxisMin 
        {
            get { return 0; }
        }

        public double XAxisMax
        {
            get { return 100.0; }
        }
        #endregion

        /// <summary>
        /// Clears results and caches but keeps _currentPath and _handRanges, so a later call with
        /// the same key restarts at step 0 on the existing grid instead of rebuilding it.
        /// </summary>
        public void ResetData()
        {
            _currentStep = 0;
            _copyOfGame = null;
            _heroHandRanges.Clear();
            _heroHandRangeDescriptions.Clear();
            _seriesDataModels.Clear();
        }

        // Returns percentage completion of data calc - clients should call until 100(%).
        public int ComputeData(string key)
        {
            // -1 means nothing was computed: the key is empty, there is no game, or (below) the
            // key is not found in the tree.
            if (string.Empty == key || null == _game)
            {
                return -1;
            }

            // Handle changes in the key - sets up for recalc.
            if (key != _currentPath)
            {
                _currentStep = 0;
                _currentPath = key;
                _handRanges = null;
                _copyOfGame = null;
            }

            if (null == _copyOfGame)
            {
                // Range changes in each step are applied to this instance rather than to _game.
                _copyOfGame = new Game(_game);
            }

            PlayerActionTreeNode thisActionNode = _copyOfGame.PlayerActionTree.FindNode(key);
            if (null == thisActionNode)
            {
                return -1;
            }

            if (null == _handRanges || 0 == _handRanges.Count)
            {
                InitializeHandRanges(thisActionNode);
            }

            List<double> heroHandRanges = null;
            // On a new key, results already stored for that key are replaced rather than
            // appended to; they are cleared at step 0.
            if (false == _heroHandRanges.TryGetValue(key, out heroHandRanges))
            {
                heroHandRanges = new List<double>();
                _heroHandRanges[key] = heroHandRanges;
            }

            List<string> heroHandRangeDescriptions = null;
            if (false == _heroHandRangeDescriptions.TryGetValue(key, out heroHandRangeDescriptions))
            {
                heroHandRangeDescriptions = new List<string>();
                _heroHandRangeDescriptions[key] = heroHandRangeDescriptions;
            }

            if (0 == _currentStep)
            {
                heroHandRanges.Clear();
                heroHandRangeDescriptions.Clear();
            }

            _copyOfGame.PlayerActionTree.ClearCache();

            // Each call handles exactly one grid point; callers stop at 100, since _currentStep
            // then equals _handRanges.Count.
            HandRange hr = new HandRange(_handRanges[_currentStep]);

            // Create hand range by scaling exclude range by ratio of opp 
            // hand range to current open node hand range.
            if (0.0 < thisActionNode.HandRange.ExcludeRange)
            {
                // Keeps the node's exclude-to-include ratio, e.g. node 0.30 include and 0.06
                // exclude, step 0.50 gives exclude 0.06 * 0.50 / 0.30 = 0.10.
                hr.ExcludeRange = thisActionNode.HandRange.ExcludeRange * hr.IncludeRange / thisActionNode.HandRange.IncludeRange;
            }

            // Set the hand range.
            _copyOfGame.SetUserDefinedHandRange(thisActionNode.Path, hr);

            // Make sure hero hand range computed in per hand view is updated correctly.
            _copyOfGame.Flags |= Game.GameFlags.ComputeHandRange;

            // Save values.
            heroHandRanges.Add(_copyOfGame.HeroHandRange);
            heroHandRangeDescriptions.Add(_copyOfGame.HeroHandRangeDescription);

            ++_currentStep;

            // Integer percent of the grid done. With 21 points this is 4 after the first call, 9
            // after the second and 100 after the 21st.
            return (100 * _currentStep) / _handRanges.Count;
        }

        private void InitializeHandRanges(PlayerActionTreeNode thisActionNode)
        {
            // Default bounds, used when the node is the player's open node or no open node is
            // found; the sweep then runs from this value up to 1.
            double min = 0.004524886877828055;
            double max = 1;

            // Go up in hand/action tree to get min of exclude range and max of include range.
            PlayerActionTreeNode openNode = _copyOfGame.PlayerActionTree.FindOpenPlayerActionNode(thisActionNode.Player);
            // For a later node of the same player, the sweep is limited to the open node's range:
            // its include range is the upper end and, if set, its exclude range is the lower end.
            if (null != openNode && openNode.Path != thisActionNode.Path)
            {
                max = openNode.HandRange.IncludeRange;
                if (0 < openNode.HandRange.ExcludeRange)
                {
                    min = openNode.HandRange.ExcludeRange;
                }
            }

            if (null == _handRanges)
            {
                _handRanges = new List<double>();
            }
            _handRanges.Clear();

            _handRanges.Add(min);
            for (int i = 0; i <= MAX_STEP_COUNT; ++i)
            {
                double val = Math.Round(_stepSize * i, 2);
                // Only grid values strictly inside min and max are added, so the ends are not
                // repeated. Bounds 0.10 and 0.30 give 0.10, 0.15, 0.20, 0.25, 0.30; the default
                // bounds give min, then 0.05 to 0.95, then 1, which is 21 points.
                if (min + double.Epsilon < val && max - double.Epsilon > val)
                {
                    _handRanges.Add(val);
                }
            }
            _handRanges.Add(max);
        }

        #region IChartDataSource Members

        /// <summary>
        /// Returns null for an empty key or for a key with no computed results. Otherwise it builds
        /// one series on the first request and returns the cached one afterwards.
        /// </summary>
        public ISeriesDataModel[] GetChartSeriesDataModels(string key)
        {
            ISeriesDataModel[] seriesModels = null;
            if (string.Empty != key)
            {
                if (false == _seriesDataModels.TryGetValue(key, out seriesModels))
                {
                    List<double> heroHandRanges = null;
                    List<string> heroHandRangeDescriptions = null;
                    if (_heroHandRanges.TryGetValue(key, out heroHandRanges) && 
                        _heroHandRangeDescriptions.TryGetValue(key, out heroHandRangeDescriptions))
                    {
                        PlayerActionTreeNode actionNode = _copyOfGame.PlayerActionTree.FindNode(key);
                        // Passes the current _handRanges grid as the x values; the series keeps
                        // these list references rather than copies.
                        seriesModels = new HeroHandRangeSeriesDataModel[1] { 
                            new HeroHandRangeSeriesDataModel(actionNode.Label, _handRanges, heroHandRanges, heroHandRangeDescriptions) 
                        };
                        _seriesDataModels[key] = seriesModels;
                    }
                }
            }

            return seriesModels;
        }

        #endregion

        public override string ToString()
        {
            return Title;
        }

    }  // End of HeroHandRangeDataModel
}
