/*
 * Splits a hand-range interval into stepCount equal buckets, each a DiffAccumulator. It converts
 * between a hand range and its bucket index, where bucket i sits at minHandRange + i * stepSize.
 */
using System;
using System.Windows.Forms;
using SitNGoWizard.General;

namespace SitNGoWizard
{
	public class DiffAccumulatorCollection
	{
		#region Members

		public DiffAccumulatorCollection(double minHandRange, double stepSize, int stepCount)
		{
			_minHandRange = minHandRange;
			_stepSize = stepSize;
			_stepCount = stepCount;

			_accumulators = new DiffAccumulator[_stepCount];
			for ( int i = 0; i < _stepCount; ++i )
			{
				_accumulators[i] = new DiffAccumulator();
			}
		}

		#endregion // Members

		#region Fields

		private double _minHandRange;
		private double _stepSize;
		private int _stepCount;

		private DiffAccumulator[] _accumulators;

		#endregion // Fields

		#region Properties

		public double MinHandRange
		{
			get
			{
				return _minHandRange;
			}
		}

		public double StepSize
		{
			get
			{
				return _stepSize;
			}
		}

		public int StepCount
		{
			get
			{
				return _stepCount;
			}
		}

		public DiffAccumulator[] Accumulators
		{
			get
			{
				return _accumulators;
			}
		}

		#endregion // Properties

		#region Conversions

		/// <param name="handRange">in percent</param>
		/// <returns>the index into the accumulators array</returns>
		public int HandRangeToIndex(double handRange)
		{
			// Ranges below this floor are raised to it before conversion.
			if (handRange < 0.004524886877828055)
			{
				handRange = 0.004524886877828055;
			}

			// Rounds to the nearest bucket. With minHandRange 0.10 and stepSize 0.02, a range of
			// 0.135 gives 1.75, which rounds to index 2. Math.Round sends exact halves to the even
			// neighbour, so 2.5 becomes 2.
			int diff = (int)System.Math.Round( (handRange - _minHandRange) / _stepSize, 0);

			return diff;
		}

		public double IndexToHandRange(int index)
		{
			return _minHandRange + index * _stepSize;
		}

		#endregion // Conversions

	}
}
