/*
 * Charts a simulation of the hero's diff over opponent hand ranges, as computed by the shared
 * GameSimulator singleton. ComputeData hands the simulator this model's game if the simulator has
 * none, then adds a simulation. Once the simulator's step count matches its histogram's diff
 * count, GetChartSeriesDataModels builds three series from the accumulators for a key. Two are
 * min–max bands, one for each half of the range steps, and one is a mean line. The results are
 * cached per key. ResetData detaches the simulator's game, so the next ComputeData attaches the
 * current one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SitNGoWizard
{
    public class GameSimulationDataModel : IDataModel
    {
        #region Fields (3) 

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(GameSimulationDataModel));
        /// <summary>
        /// Game given to the simulator by ComputeData and used to look up node labels for series.
        /// </summary>
        private Game _game = null;
        /// <summary>
        /// Cached series per key, dropped by ResetData.
        /// </summary>
        private Dictionary<string, ISeriesDataModel[]> _seriesDataModels = new Dictionary<string, ISeriesDataModel[]>();

        #endregion Fields 

        #region Constructors (1) 

        public GameSimulationDataModel()
        {

        }

        #endregion Constructors 

        #region Properties (8) 

        public string Title
        {
            get
            {
                return "Simulation Hand Ranges";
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
            get { return "Diff(%)"; }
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

        #region Methods (8) 

        // Pulbic Methods (5) 

        public int ComputeData(string key)
        {
            if (GameSimulator.Instance.Game == null)
            {
                GameSimulator.Instance.Game = _game;
            }

            return GameSimulator.Instance.AddGameSimulation();
        }

        public ISeriesDataModel[] GetChartSeriesDataModels(string key)
        {
            ISeriesDataModel[] seriesDataModels = null;
            // Series are built only for a non-empty key with no cached entry, and only when the
            // simulator's StepCount equals its histogram's diff count. Otherwise the cached array
            // or null is returned.
            if (key != string.Empty && !_seriesDataModels.TryGetValue(key, out seriesDataModels) && 
                GameSimulator.Instance.Histogram != null && GameSimulator.Instance.Histogram.Diffs != null &&
                GameSimulator.Instance.StepCount == GameSimulator.Instance.Histogram.Diffs.Count)
            {
                DiffAccumulatorCollection accumulators = GameSimulator.Instance.GetAccumulators(key);
                if (accumulators != null)
                {
                    PlayerActionTreeNode thisActionNode = _game.PlayerActionTree.FindNode(key);

                    seriesDataModels = new ISeriesDataModel[3];
                    // The bands split at StepCount / 2, and both include that index. For example,
                    // with 21 steps they cover 0–10 and 10–20, so the two areas meet.
                    seriesDataModels[0] = new MinMaxSeriesDataModel(thisActionNode.Label, accumulators, 0, accumulators.StepCount / 2);
                    seriesDataModels[1] = new MinMaxSeriesDataModel(thisActionNode.Label, accumulators, accumulators.StepCount / 2, accumulators.StepCount - 1);
                    seriesDataModels[2] = new MeanSeriesDataModel(thisActionNode.Label, accumulators);
                    _seriesDataModels[key] = seriesDataModels;
                }
            }
            return seriesDataModels;
        }

        public void ResetData()
        {
            // The simulator's game is detached and the cached series, which hold its old
            // accumulators, are dropped.
            GameSimulator.Instance.Game = null;
            _seriesDataModels.Clear();
        }

        public override string ToString()
        {
            return Title;
        }

        #endregion Methods 

        #region Nested Classes (2) 

        /// <summary>
        /// Spline through the mean diff at each range step, in percent.
        /// </summary>
        public class MeanSeriesDataModel : ISeriesDataModel
        {
            // Constructors (1) 

            public MeanSeriesDataModel(string name, DiffAccumulatorCollection accumulators)
            {
                _name = name;
                _accumulators = accumulators;
            }

            // Properties (7) 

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
                    return _accumulators.StepCount;
                }
            }
            public SeriesType SeriesType
            {
                get
                {
                    return SeriesType.Spline;
                }
            }
            public System.Drawing.Color SeriesColor
            {
                get
                {
                    return Color.Black;
                }
            }
            public bool ShowDataPoints
            {
                get
                {
                    return false;
                }
            }

            // Public Methods (4) 

            public bool IsEmpty(int xIndex)
            {
                return false;
            }
            public double GetX(int xIndex)
            {
                return 100.0 * _accumulators.IndexToHandRange(xIndex);
            }
            public double GetY(int xIndex, int yIndex)
            {
                return 100.0 * _accumulators.Accumulators[xIndex].MeanValue;
            }
            public string GetToolTip(int xIndex, int yIndex)
            {
                string toolTip = string.Empty;
                if (0 <= xIndex && xIndex < _accumulators.Accumulators.Length)
                {
                    DiffAccumulator accumulator = _accumulators.Accumulators[xIndex];                    
                    toolTip = string.Format("{0}\nOpp Hand Range: {1:0%}\nMax: {2:0.00%}\nMean: {3:0.00%}\nMin: {4:0.00%}",
                            Name, _accumulators.IndexToHandRange(xIndex), accumulator.MaxValue, accumulator.MeanValue, accumulator.MinValue);
                }

                return toolTip;
            }
            public string GetToolTip(double xValue, double[] yValues)
            {
                // Converts the chart's percent x back to a fraction before mapping it to a step
                // index.
                int index = _accumulators.HandRangeToIndex(0.01 * xValue);
                return GetToolTip(index, 0);
            }

            // Private Fields (2) 

            private DiffAccumulatorCollection _accumulators;
            private string _name = string.Empty;
        }

        /// <summary>
        /// Area band between the minimum and maximum diff. Steps outside minXIndex..maxXIndex are
        /// reported empty, so each instance draws only its slice.
        /// </summary>
        public class MinMaxSeriesDataModel : ISeriesDataModel
        {
            // Constructors (1) 

            public MinMaxSeriesDataModel(string name, DiffAccumulatorCollection accumulators, int minXIndex, int maxXIndex)
            {
                _minXIndex = minXIndex;
                _maxXIndex = maxXIndex;
                _name = name;
                _accumulators = accumulators;
            }

            // Properties (7) 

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
                    return _accumulators.StepCount;
                }
            }
            public SeriesType SeriesType
            {
                get
                {
                    return SeriesType.AreaRange;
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

            // Public Methods (4) 

            public bool IsEmpty(int xIndex)
            {
                return xIndex < _minXIndex || xIndex > _maxXIndex;
            }
            public double GetX(int xIndex)
            {
                return 100.0 * _accumulators.IndexToHandRange(xIndex);
            }
            public double GetY(int xIndex, int yIndex)
            {
                // yIndex 0 gives the lower edge of the band (minimum); any other index gives the
                // upper edge (maximum).
                if (yIndex == 0)
                {
                    return 100 * _accumulators.Accumulators[xIndex].MinValue;
                }
                else
                {
                    return 100 * _accumulators.Accumulators[xIndex].MaxValue;
                }
            }
            public string GetToolTip(int xIndex, int yIndex)
            {
                string toolTip = string.Empty;
                if (0 <= xIndex && xIndex < _accumulators.Accumulators.Length)
                {
                    DiffAccumulator accumulator = _accumulators.Accumulators[xIndex];
                    // Values are passed as fractions because the percent formats multiply by 100
                    // themselves.
                    toolTip = string.Format("{0}\nOpp Hand Range: {1:0%}\nMax: {2:0.00%}\nMean: {3:0.00%}\nMin: {4:0.00%}",
                            Name, _accumulators.IndexToHandRange(xIndex), accumulator.MaxValue, accumulator.MeanValue, accumulator.MinValue);
                }

                return toolTip;
            }
            public string GetToolTip(double xValue, double[] yValues)
            {
                int index = _accumulators.HandRangeToIndex(0.01 * xValue);
                return GetToolTip(index, 0);
            }

            // Private Fields (5) 

            private DiffAccumulatorCollection _accumulators;
            private string _name = string.Empty;
            private int _maxXIndex;
            private int _minXIndex;
        }


        #endregion Nested Classes 
    }
}
