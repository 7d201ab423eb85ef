namespace SitNGoWizard.General
{
    public static class MathUtil
    {
		/// <summary>
		/// This is my implementation of a linear interpolation within a 2D array.  It computes the position of 'delta'
		/// between 'low' and 'high' as a percent, then maps that same percent onto the range between lowValue and highValue for
		/// use in the equity calculation.
		/// </summary>
		/// <param name="delta"></param>
		/// <param name="low"></param>
		/// <param name="high"></param>
		/// <param name="lowValue"></param>
		/// <param name="highValue"></param>
		/// <returns></returns>
		public static double ComputeLinearInterpolation(double delta, double low, double high, double lowValue, double highValue)
		{
            if (high == low)
            {
                return lowValue;
            }
            // Maps delta linearly: delta 5 between 0 and 10, with values 100 and 200, gives 150.
            // Delta outside the range extrapolates. Equal bounds return lowValue so there is no
            // division by zero.
            double x = (delta - low) / (high - low);
			return x * (highValue - lowValue) + lowValue;
		}

		public static double RoundToNearestStep( double value, double step )
		{
			return value;
		}       
    }
}
