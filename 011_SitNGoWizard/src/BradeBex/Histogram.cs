/*
 * Collects equity differences while tracking min, max, sum and how many are positive, and groups
 * them lazily into equal-width bins for charting. AddDiff appends a value and discards any
 * computed bins. The series accessors rebuild the bins on first use through ComputeSeries, which
 * takes the first of four step sizes giving twenty or fewer bins, or the last step size if none
 * does.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SitNGoWizard.General;

namespace SitNGoWizard
{
	public class Histogram
	{
		#region Members

		public Histogram()
		{
		}

		#endregion // Members

		#region Fields

		private double _sumDiffs;
		private int _positiveDiffCount;

		private double _minDiff = double.MaxValue;
		private double _maxDiff = double.MinValue;

		private List<double> _diffs;

		private int[] _seriesYValues;
		private double _minSeriesXValue;
		private double _seriesStepSize = 0.001;
		private double[] stepSizes = new double[] { 0.001, 0.002, 0.005, 0.010 };

		#endregion // Fields

		#region Properties

		public double MinDiff
		{
			get
			{
				return _minDiff;
			}
		}

		public double MaxDiff
		{
			get
			{
				return _maxDiff;
			}
		}

		public double MeanDiff
		{
			get
			{
				return _sumDiffs / _diffs.Count;
			}
		}

		public double PositiveDiffFraction
		{
			get
			{
				return (double)_positiveDiffCount / (double)_diffs.Count;
			}
		}

		public List<double> Diffs
		{
			get
			{
				return _diffs;
			}
		}

		#endregion // Properties

		#region Series

		public int SeriesCount
		{
			get
			{
				if ( null == _seriesYValues )
				{
					ComputeSeries();
				}
				if ( null == _seriesYValues )
				{
					return 0;
				}
				return _seriesYValues.Length;
			}
		}

		public double GetXValue(int index)
		{
			if ( null == _seriesYValues )
			{
				ComputeSeries();
			}

			if ( null == _seriesYValues || 0 > index || index >= _seriesYValues.Length )
			{
				return 0.0;
			}

			return System.Math.Round(_minSeriesXValue + _seriesStepSize * index, 3);
		}

		public double GetYValue(int index)
		{
			if ( null == _seriesYValues )
			{
				ComputeSeries();
			}

			if ( null == _seriesYValues || 0 > index || index >= _seriesYValues.Length )
			{
				return 0.0;
			}

			return _seriesYValues[index];
		}

		#endregion // Series

		#region Accumulate

		public void AddDiff(double diff)
		{
			if ( _diffs == null )
			{
				_diffs = new List<double>();
			}
			// The stored copy is rounded to four decimals, while the sum, min, max and positive
			// count use the unrounded value.
			_diffs.Add(System.Math.Round(diff, 4));

			_sumDiffs += diff;

			if ( _minDiff > diff )
			{
				_minDiff = diff;
			}

			if ( _maxDiff < diff )
			{
				_maxDiff = diff;
			}

			if ( 0.0 < diff )
			{
				_positiveDiffCount++;
			}

			// Clearing the bins forces the next series read to recompute them with this value
			// included.
			_seriesYValues = null;
		}

		private void ComputeSeries()
		{
			if ( null == _diffs || 0 == _diffs.Count )
			{
				return;
			}

			// Compute the number of steps
			// use the smallest step size that will guarantee a manageable number of bins
			int seriesCount = 1000;

			foreach ( double seriesStepSize in stepSizes )
			{
				_seriesStepSize = seriesStepSize;

				_minSeriesXValue = 0;
				if ( 0.0 > MinDiff )
				{
					// For a negative minimum, the start steps down until it is strictly below it:
					// MinDiff -0.0025 with step 0.001 goes 0, -0.001, -0.002, -0.003. A
					// non-negative minimum instead gets the largest multiple whose next bin edge
					// does not pass it.
					while ( _minSeriesXValue >= MinDiff )
					{
						_minSeriesXValue -= _seriesStepSize;
					}
				}
				else
				{
					while ( _minSeriesXValue + _seriesStepSize <= MinDiff )
					{
						_minSeriesXValue += _seriesStepSize;
					}
				}
			
				double maxSeriesXValue = _minSeriesXValue;

				// There is one bin per step edge from the start up to MaxDiff, plus one more. With
				// start -0.003, MaxDiff 0.004 and step 0.001 that is about nine bins, subject to
				// floating-point accumulation.
				seriesCount = 1;					// At least one last bucket for the rest
				while ( maxSeriesXValue <= MaxDiff )
				{				
					seriesCount++;
					maxSeriesXValue += _seriesStepSize;
				}

				if ( 20 >= seriesCount )
				{
					_minSeriesXValue = System.Math.Round(_minSeriesXValue, 3);
					break;
				}
			}

			_seriesYValues = new int[seriesCount];
			foreach ( double diff in _diffs )
			{
				// Each value is rounded to three decimals and truncated to its bin; values that
				// land outside the array are not counted.
				int index = (int)(double.Epsilon + (System.Math.Round(diff, 3) - _minSeriesXValue) / _seriesStepSize);
				if ( 0 <= index && index < _seriesYValues.Length )
				{
					_seriesYValues[index]++;
				}
			}
		}

		#endregion // Accumulate
	}
}
