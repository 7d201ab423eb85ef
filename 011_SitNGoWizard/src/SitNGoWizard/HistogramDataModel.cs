/*
 * Supplies data for the simulation histogram chart and defines a keyed lookup table with linear
 * interpolation. ContinuousValueTable holds ascending row keys (and column keys in its 2D form)
 * with values, and looks them up with clamping and bracketing. GameSimulationHistogramDataModel
 * keeps no histogram of its own: every property reads GameSimulator.Instance, and
 * GetChartSeriesDataModels builds a histogram series plus an edge marker once the simulation's
 * diff count matches its step count. Its two nested series models turn the Histogram's fractional
 * x values into percents for the chart.
 */
using System;
using System.Collections.Generic;
using SitNGoWizard.Poker;

namespace SitNGoWizard {

    /// <summary>
    /// Each instance is built either as a 1D table (row keys and values) or as a 2D table (row
    /// keys, column keys and a grid). Only the matching GetValue overload may be used, and the key
    /// arrays must be in ascending order.
    /// </summary>
    class ContinuousValueTable {
        double[] m_rowKeys;
        double[] m_colKeys;
        double[] m_values1D;
        double[,] m_values2D;

        public ContinuousValueTable(double [] rowKeys, double [] values) {
            m_rowKeys = rowKeys;
            m_values1D = values;
        }

        public ContinuousValueTable(double [] rowKeys, double [] colKeys, double [,] values) {
            m_rowKeys = rowKeys;
            m_colKeys = colKeys;
            m_values2D = values;
        }

        public double [] RowKeys {
            get { return m_rowKeys; }
        }

        public double [] ColumnKeys {
            get { return m_colKeys; }
        }

        public double [] Values1D {
            get { return m_values1D; }
            set { m_values1D = value; }
        }

        public double[,] Values2D {
            get { return m_values2D; }
            set { m_values2D = value; }
        }

        /// <summary>
        /// Maps delta linearly from the range [low, high] onto [lowValue, highValue]. For example,
        /// delta 15 in [10, 20] with values 100 and 200 gives z = 0.5 and a result of 150. When
        /// high equals low it returns lowValue instead of dividing by zero, which is how exact or
        /// clamped matches return a single value.
        /// </summary>
        static double ComputeLinearInterpolation(double delta, double low, double high, double lowValue, double highValue) {
            if (high == low) { return lowValue; }
            double z = (delta - low) / (high - low);
            return z * (highValue - lowValue) + lowValue;
        }

        /// <param name="rowKey">lookup value to search for in rowKeys</param>
        static double ComputeLinearInterpolation(double rowKey, int col, double [] rowKeys, double[,] values) {
            // If rowKey is at or below a key, both indices point to that key. If it lies strictly
            // between two keys, they bracket it. If it is past every key, both stay on the last
            // key, so the lookup clamps to the last row.
            int size = rowKeys.Length;
            double delta = 0.0D;
            int i1 = size - 1;
            int i2 = size - 1;
            for (int i = 0; i < size - 1; ++i) {
                if (rowKey <= rowKeys[i]) { i1 = i2 = i; break; }
                else if (rowKey < rowKeys[i + 1]) {
                    delta = rowKey / (rowKeys[i + 1] - rowKeys[i]);
                    i1 = i;
                    i2 = i + 1;
                    break;
                }
            }
            return ComputeLinearInterpolation(delta, rowKeys[i1], rowKeys[i2], values[i1, col], values[i2, col]);

        }

        /// <summary>
        /// Finds the key indices that bracket key. With keys {0,10,20}: key 15 gives 1 and 2, key
        /// 10 gives 1 and 1, key -5 gives 0 and 0, and key 25 gives 2 and 2. A one-element array
        /// always gives 0 and 0, because the loop never runs.
        /// </summary>
        static void GetRange(ref int minIndex, ref int maxIndex, double key, double[] keys) {
            int size = keys.Length;
            minIndex = size - 1;
            maxIndex = size - 1;
            for (int i = 0; i < size - 1; ++i) {
                if (key <= keys[i]) {
                    minIndex = i;
                    maxIndex = i;
                    return;
                } else if (key < keys[i + 1]) {
                    minIndex = i;
                    maxIndex = i + 1;
                    return;
                }
            }
        }

        /// <summary>
        /// Keys outside the table clamp to the first or last value. Otherwise it interpolates
        /// within the first segment whose upper key is at least rowKey. For example, keys {0,10,20}
        /// with values {0,5,40} and rowKey 15 give 5 + 0.5×35 = 22.5. The arrays must be non-empty
        /// and the same length.
        /// </summary>
        public double GetValue(double rowKey) {
            int size = m_rowKeys.Length;
            if (rowKey <= m_rowKeys[0]) { return m_values1D[0]; }
            if (rowKey >= m_rowKeys[size - 1]) { return m_values1D[size - 1]; }
            double result = m_values1D[size - 1];
            for (int i = 0; i < size - 1; ++i) {
                double x0 = m_rowKeys[i];
                double x1 = m_rowKeys[i + 1];
                if (rowKey <= x1) {
                    double y0 = m_values1D[i];
                    double y1 = m_values1D[i + 1];
                    result = ComputeLinearInterpolation(rowKey, x0, x1, y0, y1);
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Interpolates along rows in the lower and the upper bracketing column, then between those
        /// two results along the column. The -1 starting indices are always overwritten by
        /// GetRange. When a key matches exactly or falls outside, its two indices are equal and
        /// that axis reduces to a single value.
        /// </summary>
        public double GetValue(double rowKey, double colKey) {
            int minRow = -1;
            int maxRow = -1;
            int minCol = -1;
            int maxCol = -1;
            
            GetRange(ref minRow, ref maxRow, rowKey, m_rowKeys);
            GetRange(ref minCol, ref maxCol, colKey, m_colKeys);

            double deltaRow = minRow == maxRow ? 0.0D : rowKey / (maxRow - minRow);
            double deltaCol = minCol == maxCol ? 0.0D : colKey / (maxCol - minCol);

            double v0 = ComputeLinearInterpolation(deltaRow, m_rowKeys[minRow], m_rowKeys[maxRow], m_values2D[minRow, minCol], m_values2D[maxRow, minCol]);
            double v1 = ComputeLinearInterpolation(deltaRow, m_rowKeys[minRow], m_rowKeys[maxRow], m_values2D[minRow, maxCol], m_values2D[maxRow, maxCol]);
            double result = ComputeLinearInterpolation(deltaCol, m_colKeys[minCol], m_colKeys[maxCol], v0, v1);

            return result;
        }

    }


    public class GameSimulationHistogramDataModel : IDataModel {

        /// <summary>
        /// Caches the last series built for each key. ResetData clears it.
        /// </summary>
        Dictionary<string, ISeriesDataModel []> _seriesDataModels = new Dictionary<string, ISeriesDataModel []>();

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(GameSimulationHistogramDataModel));

        #region IDataModel Members

        public string Title { get { return "Simulation Histogram"; } }
        public bool UsesPlayerActions { get { return false; } }
        public string XAxisLabel { get { return "Diff(%)"; } }
        public string YAxisLabel { get { return "Sample Count"; } }
        /// <summary>
        /// Shows the statistics only after more than 100 samples; until then the tooltip is the
        /// chart title.
        /// </summary>
        public string ToolTip {
            get {
                Histogram histogram = GameSimulator.Instance.Histogram;         
                if (null != histogram && null != histogram.Diffs && 100 < histogram.Diffs.Count) {
                    return string.Format("Samples: {0}\n+EV: {1:0.%}\nMin Diff: {2:0.00%}\nMean Diff: {3:0.00%}\nMax Diff: {4:0.00%}",
                        histogram.Diffs.Count,
                        histogram.PositiveDiffFraction,
                        histogram.MinDiff,
                        histogram.MeanDiff,
                        histogram.MaxDiff);
                } else {
                    return Title;
                }
            } 
        }

        public double XAxisMin {
            get { 
                Histogram histogram = GameSimulator.Instance.Histogram;
                // Histogram x values are fractions, so they are multiplied by 100 to match the
                // "Diff(%)" axis. With no histogram the axis falls back to 0–100.
                return null == histogram ? 0.0D : 100.0D * histogram.GetXValue(0);
            } 
        }

        public double XAxisMax {
            get {
                Histogram histogram = GameSimulator.Instance.Histogram;
                return null == histogram ? 100.0D : 100.0D * histogram.GetXValue(histogram.SeriesCount - 1);
            } 
        }
        public Game Game {
            get { return null == GameSimulator.Instance ? null : GameSimulator.Instance.Game; }
            set { if (null != GameSimulator.Instance) { GameSimulator.Instance.Game = value; } }
        }

        /// <summary>
        /// Drops the simulator's game and the cached series, so the next GetChartSeriesDataModels
        /// builds fresh objects.
        /// </summary>
        public void ResetData() { GameSimulator.Instance.Game = null; _seriesDataModels.Clear(); }

        public int ComputeData(string key) {
            return GameSimulator.Instance.AddGameSimulation();
        }

        public ISeriesDataModel[] GetChartSeriesDataModels(string key) {
            ISeriesDataModel[] result = null;
            // Series are built only for the empty key and only when the histogram holds exactly
            // StepCount diffs. Otherwise it returns null, so the chart stays as it is while a
            // simulation is still filling in.
            if (string.Empty == key && null != GameSimulator.Instance.Histogram && null != GameSimulator.Instance.Histogram.Diffs && GameSimulator.Instance.StepCount == GameSimulator.Instance.Histogram.Diffs.Count) {
                result = new ISeriesDataModel[2];
                result[0] = new HistogramSeriesDataModel(SeriesType.SplineArea);
                // The edge marker needs the current Game's hero. The simulator's MaxYValue sets
                // the marker's height.
                result[1] = new EdgeSeriesDataModel(Game.Hero.HeroEdge, GameSimulator.Instance.MaxYValue);
                _seriesDataModels[key] = result;
            }
            return result;
        }

        #endregion

        public override string ToString() { return Title; }

        #region Inner classes

        public class HistogramSeriesDataModel : ISeriesDataModel {
            SeriesType _seriesType;

            public HistogramSeriesDataModel(SeriesType seriesType) {
                _seriesType = seriesType;
            }

            #region ISeriesDataModel Members

            public string Name { get { return SeriesType.Area == _seriesType ? "Spline" : "Histogram"; } }
            /// <summary>
            /// Returns 0 while the histogram or its Diffs is missing, so the chart asks for no
            /// points. GetX, GetY and GetToolTip read the histogram without a null check and rely
            /// on this guard.
            /// </summary>
            public int XCount { get { return null == GameSimulator.Instance.Histogram || null == GameSimulator.Instance.Histogram.Diffs ? 0 : GameSimulator.Instance.Histogram.SeriesCount; } }
            public SeriesType SeriesType { get { return _seriesType; } }
            /// <summary>
            /// Column series are drawn blue and every other type green, so the SplineArea series
            /// built above is green.
            /// </summary>
            public System.Drawing.Color SeriesColor { get { return SeriesType.Column == _seriesType ? System.Drawing.Color.Blue : System.Drawing.Color.Green; } }
            public bool ShowDataPoints { get { return false; } }

            public bool IsEmpty(int xIndex) { return false; }
            public double GetX(int xIndex) { return 100.0D * GameSimulator.Instance.Histogram.GetXValue(xIndex); }
            public double GetY(int xIndex, int yIndex) { 
                return GameSimulator.Instance.Histogram.GetYValue(xIndex);
            }
            public string GetToolTip(int xIndex, int yIndex) {
                Histogram histogram = GameSimulator.Instance.Histogram;
                return string.Format("Samples: {0}\n+EV: {1:0.%}\nMin Diff: {2:0.00%}\nMean Diff: {3:0.00%}\nMax Diff: {4:0.00%}",
                    histogram.Diffs.Count,
                    histogram.PositiveDiffFraction,
                    histogram.MinDiff,
                    histogram.MeanDiff,
                    histogram.MaxDiff);
            }

            public string GetToolTip(double xValue, double[] yValues) { return GetToolTip(0, 0); }
            #endregion
        }

        /// <summary>
        /// Draws the hero's edge as one vertical band on the same percent x axis as the histogram.
        /// </summary>
        public class EdgeSeriesDataModel : ISeriesDataModel {
            double _edge;
            double _maxYValue;

            public EdgeSeriesDataModel(double edge, double maxSampleCount) {
                _edge = edge;
                _maxYValue = maxSampleCount;
            }

            #region ISeriesDataModel Members

            public string Name { get { return "Edge"; } }
            public int XCount { get { return 1; } }
            public SeriesType SeriesType { get { return SeriesType.AreaRange; } }
            public System.Drawing.Color SeriesColor { get { return System.Drawing.Color.Empty; } }
            public bool ShowDataPoints { get { return false; } }

            public bool IsEmpty(int xIndex) { return false; }
            public double GetX(int xIndex) { return 100.0D * _edge; }
            public double GetY(int xIndex, int yIndex) { 
                // yIndex 0 is the bottom of the range and any other index is its top, 10% above
                // the tallest bar. For example, a MaxYValue of 200 gives a band from 0 to 220.
                return 0 == yIndex ? 0.0D : 1.1D * _maxYValue; 
            }
            public string GetToolTip(int xIndex, int yIndex) { 
                return string.Format("Edge: {0:0.00%}", _edge); 
            }
            public string GetToolTip(double xValue, double[] yValues) { 
                return string.Format("Edge: {0:0.00%}", _edge); 
            }
            #endregion
        }

        #endregion
    }
}
