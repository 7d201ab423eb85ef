/*
 * Generates synthetic chart data for testing. Each ComputeData call appends one randomly scaled
 * sine sample to a list stored under the given key and returns a progress percentage.
 * GetChartSeriesDataModels wraps a key's list in a line series and an area-range series and caches
 * that pair per key. The series models keep a reference to the same list, so samples appended
 * after caching still show up in them. ResetData clears the lists, the cached series and the step
 * state.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace SitNGoWizard
{
    /// <summary>
    /// Data model to test charting (X=[0..1])
    /// </summary>
    public class TestDataModel : IDataModel
    {
        #region Properties
        public string Title
        {
            get { return "Test"; }
        }

        public string ToolTip
        {
            get { return Title; }
        }

        private Game _game = null;
        public Game Game
        {
            get { return _game; }
            set { _game = value; }
        }

        public bool UsesPlayerActions
        {
            get
            {
                return true;
            }
        }

        #region XBounds
        public string XAxisLabel
        {
            get { return "X Value"; }
        }

        public string YAxisLabel
        {
            get { return "Y Value"; }
        }

        public double XAxisMin
        {
            get { return 0; }
        }

        public double XAxisMax
        {
            get { return 1; }
        }
        #endregion
        #endregion

        #region Fields
        /// <summary>
        /// Number of steps in one sine period, and the divisor for the progress percentage.
        /// </summary>
        private const int _stepCount = 50;
        private int _currentStep = 0;
        private Dictionary<string, ISeriesDataModel[]> _seriesDataModels = new Dictionary<string, ISeriesDataModel[]>();
        private Dictionary<string, List<double>> _actionValues = new Dictionary<string, List<double>>();
        /// <summary>
        /// List that receives samples. Once set, it is reused on later calls whatever key is
        /// passed, until the step counter wraps or ResetData runs.
        /// </summary>
        private List<double> _currentValues = null;
        #endregion Fields

        #region Constructors
        public TestDataModel()
        {
        }
        #endregion

        #region Methods
        public void ResetData()
        {
            _currentStep = 0;
            _currentValues = null;
            _actionValues.Clear();
            _seriesDataModels.Clear();
        }

        public int ComputeData(String key)
        {
            // An empty key reports completion (100) at once and adds no sample.
            if (string.Empty == key)
            {
                return 100;
            }

            // A run covers steps 0 through 50, which is 51 samples. After that the counter
            // restarts and the list binding is dropped, so the next call looks its key up again.
            if (_currentStep > _stepCount)
            {
                _currentStep = 0;
                _currentValues = null;
            }

            // On a miss, TryGetValue leaves _currentValues null, so a fresh list is created and
            // registered. On a hit, new samples append to that key's existing list.
            if (_currentValues == null && !_actionValues.TryGetValue(key, out _currentValues))
            {
                _currentValues = new List<double>();
                _actionValues[key] = _currentValues;
            }

            // for test
            double rand = _rand.NextDouble();
            // One full sine period spans _stepCount steps, scaled by a random amplitude in [0, 1).
            // For example, step 25 gives sin(pi) = 0, and step 12 gives about 0.998 times rand.
            double value = rand * Math.Sin((Math.PI * 2 * _currentStep) / _stepCount);
            _currentValues.Add(value);
            System.Threading.Thread.Sleep(10);
            // end for test

            ++_currentStep;
            // Reports the step just taken as a percent: step 0 returns 0, step 1 returns 2
            // (integer division), and step 50 returns 100.
            return ((_currentStep - 1) * 100) / _stepCount;
        }

        public ISeriesDataModel[] GetChartSeriesDataModels(String key)
        {
            ISeriesDataModel[] dataModels = null;

            // Returns null when no data has been computed for the key. Otherwise the cached array
            // is reused, so the two series objects are built only once per key.
            if (!_seriesDataModels.TryGetValue(key, out dataModels))
            {
                List<double> values = null;
                if(_actionValues.TryGetValue(key, out values))
                {
                    dataModels = new TestSeriesDataModel[] { new TestSeriesDataModel(SeriesType.Line, values), new TestSeriesDataModel(SeriesType.AreaRange, values) };
                    _seriesDataModels[key] = dataModels;
                }
            }
            
            return dataModels;
        }

        public override string ToString()
        {
            return this.Title;
        }
        #endregion

        #region private

        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TestDataModel));

        // for test
        private static Random _rand = new Random();
        // end for test
        #endregion private
    }

    /// <summary>
    /// Presents a list of doubles as one chart series, with X taken from the index's fraction of
    /// the list length.
    /// </summary>
    public class TestSeriesDataModel : ISeriesDataModel
    {
        private SeriesType _seriesType;
        private List<double> _values;

        #region Constructors
        public TestSeriesDataModel(SeriesType type, List<double> values)
        {
            _seriesType = type;
            _values = values;
        }

        #endregion

        #region ISeriesDataModel Members

        public string Name
        {
            get { return "Test"; }
        }

        public int XCount
        {
            get { return _values.Count; }
        }

        public SeriesType SeriesType
        {
            get { return _seriesType; }
        }

        public Color SeriesColor
        {
            get { return Color.Empty; }
        }

        public bool ShowDataPoints
        {
            get { return false; }
        }

        public bool IsEmpty(int xIndex)
        {
            return false;
        }

        public double GetX(int xIndex)
        {
            // X lies in [0, 1) and never reaches 1. With 51 values, index 50 gives about 0.98.
            return (double)xIndex / (double)_values.Count;
        }

        public double GetY(int xIndex, int yIndex)
        {
            double value = _values[xIndex];

            // For an area range, yIndex 0 is always the lower bound and yIndex 1 the upper. For
            // -0.4 they are -0.8 and -0.2; for 0.4 they are 0.2 and 0.8.
            if (SeriesType.AreaRange == _seriesType)
            {
                if(value < 0)
                {
                    value *= yIndex == 0 ? 2.0 : 0.5;
                }
                else
                {
                    value *= yIndex == 0 ? 0.5 : 2.0;
                }
            }
            return value;
        }

        public string GetToolTip(int xIndex, int yIndex)
        {
            // Shows the same Y the chart plots, with two decimals.
            return string.Format("{0:0.00}", GetY(xIndex, yIndex));
        }

        public string GetToolTip(double xValue, double[] yValues)
        {
            return string.Empty;
        }
        #endregion


    }
}
