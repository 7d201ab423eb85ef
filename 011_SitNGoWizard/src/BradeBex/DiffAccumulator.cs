/*
 * Keeps a running minimum, maximum, sum and count of the values fed through Add, and reports min,
 * max and mean without storing the values.
 */
using System.Windows.Forms;
using SitNGoWizard.General;

namespace SitNGoWizard
{
	public class DiffAccumulator
	{
		#region Members

		public DiffAccumulator()
		{
		}

		#endregion // Members

		#region Fields

		private double _sumDiff;
		private int _diffCount;

		/// <summary>
		/// These start at the opposite extremes so the first Add replaces both.
		/// </summary>
		private double _minDiff = double.MaxValue;
		private double _maxDiff = double.MinValue;

		#endregion // Fields

		#region Accumulate

		public void Add(double diff)
		{
			if ( _minDiff > diff )
			{
				_minDiff = diff;
			}

			if ( _maxDiff < diff )
			{
				_maxDiff = diff;
			}
			
			_sumDiff += diff;
			_diffCount++;
		}

		#endregion // Accumulate

		#region Properties

		public double MinValue
		{
			get
			{
				return _minDiff;
			}
		}

		public double MaxValue
		{
			get
			{
				return _maxDiff;
			}
		}

		public double MeanValue
		{
			get
			{
				// With no values yet, the mean is reported as 0.0 instead of dividing by zero.
				if ( 0 >= _diffCount )
				{
					return 0.0;
				}

				return _sumDiff / _diffCount;
			}
		}

		#endregion // Properties
	}
}
