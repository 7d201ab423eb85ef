/*
 * Sweeps one opponent's hand range across a series of widths and, at each width, records the
 * hero's push-minus-fold equity difference, producing a chart of diff against opponent hand range.
 * A caller repeats ComputeData with the same key: each call computes one more point and returns
 * percent done. GetChartSeriesDataModels then wraps the stored points in a DiffSeriesDataModel.
 * With an empty key it returns an EdgeSeriesDataModel, a flat line at the hero's edge. ResetData
 * clears the step counter and the stored diffs and series. The sweep state (current key, step and
 * range list) lives in fields shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SitNGoWizard
{
    /// <summary>
    /// Keeps the sweep position between ComputeData calls, so calls for one key must run in
    /// sequence until the returned progress reaches 100.
    /// </summary>
    public class DiffDataModel : IDataModel
    {
        #region Constants (1) 

        /// <summary>
        /// Highest multiplier of _stepSize tried when building the range list; with 0.05 this
        /// covers 0.00 to 1.00.
        /// </summary>
        private const int MAX_STEP_COUNT = 20;

        #endregion Constants 

        #region Fields (10) 

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DiffDataModel));
        private const double _stepSize = 0.05;
        /// <summary>
        /// Index into _handRanges of the next point ComputeData computes; it also counts the points
        /// already stored for the current key.
        /// </summary>
        private int _currentStep = 0;
        private Game _game;
        /// <summary>
        /// Game instance built from _game for the latest step; YAxisLabel and
        /// GetChartSeriesDataModels read it, and it is null after ResetData.
        /// </summary>
        private Game _copyOfGame = null;
        private string _key = string.Empty;
        private Dictionary<string, ISeriesDataModel[]> _seriesDataModels = new Dictionary<string, ISeriesDataModel[]>();
        /// <summary>
        /// Computed diffs per action-node key, in the same order as _handRanges.
        /// </summary>
        private Dictionary<string, List<double>> _opponentDiffs = new Dictionary<string, List<double>>();
        /// <summary>
        /// Opponent include ranges, as fractions, for every step of the sweep; built once per key
        /// and reused while the key stays the same.
        /// </summary>
        private List<double> _handRanges;
        /// <summary>
        /// Key of the sweep in progress; a different key restarts the sweep from step 0.
        /// </summary>
        private string _currentPath = string.Empty;

        #endregion Fields 

        #region Constructors (1) 

        public DiffDataModel()
        { }

        #endregion Constructors 

        #region Properties (8) 

        public string Title
        {
            get
            {
                return "Opponent Hand Range vs Diff";
            }
        }

        public string ToolTip
        {
            get { return Title; }
        }

        public Game Game
        {
            get
            {
                return _game;
            }
            set
            {
                _game = value;
            }
        }
        public bool UsesPlayerActions
        {
            get
            {
                return true;
            }
        }
        public string XAxisLabel
        {
            get { return "Opponent Hand Range(%)"; }
        }
        public string YAxisLabel
        {
            get
            {
                // When bit value 4 of the copied game's Flags is set, the diffs are divided by 100
                // (see ComputeData) and the label switches to Diff(C).
                if (_copyOfGame != null && 4 == ((int)_copyOfGame.Flags & 4))
                {
                    return "Diff(C)";
                }
                else
                {
                    return "Diff(%)";
                }
            }
        }
        public double XAxisMin
        {
            get
            {
                return 0;
            }
        }
        public double XAxisMax
        {
            get
            {
                return 100;
            }
        }

        #endregion Properties 

        #region Methods (12) 

        // Pulbic Methods (6) 

        public int ComputeData(string key)
        {
            _key = key;
            if (string.Empty == key || _game == null)
            {
                return -1;
            }

            // A new key discards the old range list, so InitializeHandRanges rebuilds it for the
            // new node's player.
            if (key != _currentPath)
            {
                _currentStep = 0;
                _currentPath = key;
                _handRanges = null;

                _copyOfGame = null;
            }

            // Each step works on a new Game built from _game, and the hand range is set on that
            // instance, not on _game.
            _copyOfGame = new Game(_game);
            PlayerActionTreeNode thisActionNode = _copyOfGame.PlayerActionTree.FindNode(key);
            if (thisActionNode == null)
            {
                return -1;
            }

            if (_handRanges == null || _handRanges.Count == 0)
            {
                InitializeHandRanges(thisActionNode);
            }

            List<double> opponentDiffs = null;
            // Diffs already stored for a key are replaced rather than appended to; they are
            // cleared at step 0.
            if (!_opponentDiffs.TryGetValue(key, out opponentDiffs))
            {
                opponentDiffs = new List<double>();
                _opponentDiffs[key] = opponentDiffs;
            }
            if (0 == _currentStep)
            {
                opponentDiffs.Clear();
            }

            _copyOfGame.PlayerActionTree.ClearCache();
            // Example: with the default 21-entry list, step 3 uses an include range of 0.10.
            HandRange handRange = new HandRange(_handRanges[_currentStep]);
            if (thisActionNode.HandRange.ExcludeRange > 0.0)
            {
                // Scales the node's exclude range by the same ratio as the include range. For
                // example, node include 0.40 and exclude 0.10 with a new include of 0.20 gives
                // exclude 0.05.
                handRange.ExcludeRange = thisActionNode.HandRange.ExcludeRange * (handRange.IncludeRange / thisActionNode.HandRange.IncludeRange);
            }
            _copyOfGame.SetUserDefinedHandRange(thisActionNode.Path, handRange);
            
            // Diff is push equity minus fold equity, divided by 100 when Flags has bit value 4
            // set, matching YAxisLabel.
            double diff = (_copyOfGame.EquityPush - _copyOfGame.EquityFold) / (4 == ((int)_copyOfGame.Flags & 4) ? 100 : 1);
            opponentDiffs.Add(diff);            
            _currentStep++;
            
            // Integer percent of steps done. With 21 ranges, the first call returns 4 and the
            // twenty-first returns 100.
            return (100 * _currentStep) / _handRanges.Count;
        }

        /// <summary>
        /// Builds the sweep: a lower bound, every 0.05 step strictly between the bounds, and an
        /// upper bound. With no open node for the player, the bounds are 1/221 and 1, giving 1/221,
        /// 0.05, …, 0.95 and 1 (21 entries). If the player's open node is a different node with
        /// include 0.30, the list is 1/221, 0.05 to 0.25, 0.30 (7 entries).
        /// </summary>
        private void InitializeHandRanges(PlayerActionTreeNode thisActionNode)
        {
            double excludeRange = 1.0 / 221.0;
            double includeRange = 1;
            // When the player already has an open action at another node, the sweep is limited to
            // that node's include range and starts at its exclude range if that is positive.
            PlayerActionTreeNode openPlayerActionNode = _copyOfGame.PlayerActionTree.FindOpenPlayerActionNode(thisActionNode.Player);
            if (openPlayerActionNode != null && openPlayerActionNode.Path != thisActionNode.Path)
            {
                includeRange = openPlayerActionNode.HandRange.IncludeRange;
                if (openPlayerActionNode.HandRange.ExcludeRange > 0.0)
                {
                    excludeRange = openPlayerActionNode.HandRange.ExcludeRange;
                }
            }
            if (_handRanges == null)
            {
                _handRanges = new List<double>();
            }

            _handRanges.Clear();
            _handRanges.Add(excludeRange);
            for (int i = 0; i <= MAX_STEP_COUNT; i++)
            {
                // Rounding to two places keeps multiples such as 0.15 exact enough to compare
                // against the bounds.
                double handRange = Math.Round(_stepSize * i, 2);
                // Strict comparisons keep steps equal to either bound out, so the bounds are not
                // listed twice.
                if (handRange > excludeRange + double.Epsilon && handRange < includeRange - double.Epsilon)
                {
                    _handRanges.Add(handRange);
                }
            }
            _handRanges.Add(includeRange);
        }

        /// <summary>
        /// Returns null when no diffs have been stored for a non-empty key. Otherwise the result is
        /// cached per key until ResetData.
        /// </summary>
        public ISeriesDataModel[] GetChartSeriesDataModels(string key)
        {
            ISeriesDataModel[] seriesDataModels = null;
            if (string.Empty == key)
            {
                // An empty key asks for the edge reference line, built fresh from _game on each
                // call.
                if (_game != null)
                {
                    seriesDataModels = new EdgeSeriesDataModel[1];
                    seriesDataModels[0] = new EdgeSeriesDataModel(_game);
                }
            }
            else if (!_seriesDataModels.TryGetValue(key, out seriesDataModels))
            {
                List<double> opponentDiffs = null;
                if (_opponentDiffs.TryGetValue(key, out opponentDiffs))
                {
                    PlayerActionTreeNode thisActionNode = _copyOfGame.PlayerActionTree.FindNode(key);

                    seriesDataModels = new DiffSeriesDataModel[1];
                    // The series gets the same List objects held here, so points added by later
                    // ComputeData calls show up in the cached series.
                    seriesDataModels[0] = new DiffSeriesDataModel(thisActionNode.Label, _handRanges, opponentDiffs);
                    _seriesDataModels[key] = seriesDataModels;
                }
            }
            return seriesDataModels;
        }

        /// <summary>
        /// _currentPath and _handRanges are kept, so a following ComputeData with the same key
        /// starts at step 0 and reuses the existing range list.
        /// </summary>
        public void ResetData()
        {
            _currentStep = 0;
            _copyOfGame = null;
            _opponentDiffs.Clear();
            _seriesDataModels.Clear();
        }

        public override string ToString()
        {
            return Title;
        }

        #endregion Methods 
    }

    /// <summary>
    /// Chart series over the lists filled by DiffDataModel: x is the opponent range and y the diff,
    /// both converted from fractions to percent.
    /// </summary>
    public class DiffSeriesDataModel : ISeriesDataModel
    {
        #region Constructors (1) 

        public DiffSeriesDataModel(string name, List<double> handRanges, List<double> opponentDiffs)
        {
            _name = name;
            _opponentHandRanges = handRanges;
            _opponentDiffs = opponentDiffs;
        }

        #endregion Constructors 

        #region Properties (7) 

        public string Name
        {
            get
            {
                return _name;
            }
        }
        public int XCount
        {
            get
            {
                return _opponentHandRanges.Count;
            }
        }
        public SeriesType SeriesType
        {
            get
            {
                return SeriesType.SplineArea;
            }
        }
        public System.Drawing.Color SeriesColor
        {
            get
            {
                return Color.Empty;
            }
        }
        public bool ShowDataPoints
        {
            get
            {
                return false;
            }
        }

        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        public bool IsEmpty(int xIndex)
        {
            // Points whose diff has not been computed yet are reported empty, so a partly finished
            // sweep draws only its finished part.
            return xIndex >= _opponentDiffs.Count;
        }
        public double GetX(int xIndex)
        {
            return 100.0 * _opponentHandRanges[xIndex];
        }
        public double GetY(int xIndex, int yIndex)
        {
            return 100.0 * _opponentDiffs[xIndex];
        }
        public string GetToolTip(int xIndex, int yIndex)
        {
            string toolTip = string.Empty;
            if (0 <= xIndex && xIndex < _opponentDiffs.Count)
            {
                // The diff is passed as a fraction because the 0.00% format multiplies by 100
                // itself; the hand range is already in percent from GetX.
                toolTip = string.Format("{0}\nOpp Hand Range: {1:0}%\nDiff: {2:0.00%}", Name, GetX(xIndex), _opponentDiffs[xIndex]);
            }
            return toolTip;
        }
        public string GetToolTip(double xValue, double[] yValues)
        {
            // Picks the computed point whose hand range in percent lies nearest to xValue.
            int xIndex = -1;
            double bestDistance = double.MaxValue;
            for (int i = 0; i < _opponentDiffs.Count && i < _opponentHandRanges.Count; i++)
            {
                double distance = Math.Abs(GetX(i) - xValue);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    xIndex = i;
                }
            }
            // When no diffs exist, xIndex stays -1 and the call returns an empty string.
            return GetToolTip(xIndex, 0);
        }

        #endregion Methods 

        #region Fields (3) 

        private List<double> _opponentHandRanges;
        private List<double> _opponentDiffs;
        private string _name = string.Empty;

        #endregion Fields 
    }

    /// <summary>
    /// Horizontal reference line at the hero's edge, drawn from x 0 to x 100 with the same y value
    /// at both ends.
    /// </summary>
    public class EdgeSeriesDataModel : ISeriesDataModel
    {
        #region Constructors (1) 

        public EdgeSeriesDataModel(Game game)
        {
            this.game = game;
        }

        #endregion Constructors 

        #region Properties (7) 

        #region ISeriesDataModel Members

        public string Name
        {
            get { return "Edge"; }
        }

        public int XCount
        {
            get { return 2; }
        }

        public SeriesType SeriesType
        {
            get { return SeriesType.Line; }
        }

        public Color SeriesColor
        {
            get { return Color.Blue; }
        }

        public bool ShowDataPoints
        {
            get { return false; }
        }

        #endregion
        #endregion Properties 

        #region Methods (4) 

        // Public Methods (4) 

        #region ISeriesDataModel Members

        public bool IsEmpty(int xIndex)
        {
            return false;
        }

        public double GetX(int xIndex)
        {
            return xIndex == 0 ? 0 : 100;
        }       

        public double GetY(int xIndex, int yIndex)
        {
            // Applies the same flag-bit-4 scaling as the diffs, so the line lies on the diff axis.
            return 100 * game.Hero.HeroEdge / (4 == ((int)game.Flags & 4) ? 100 : 1);
        }

        public string GetToolTip(int xIndex, int yIndex)
        {
            // Shows the raw HeroEdge as a percentage, without the flag scaling used by GetY.
            return string.Format("Edge: {0:0.00%}", game.Hero.HeroEdge);
        }

        public string GetToolTip(double xValue, double[] yValues)
        {
            return string.Format("Edge: {0:0.00%}", game.Hero.HeroEdge);
        }

        #endregion

        #endregion Methods 

        #region Fields (1) 

        private Game game;

        #endregion Fields 
    }
}
