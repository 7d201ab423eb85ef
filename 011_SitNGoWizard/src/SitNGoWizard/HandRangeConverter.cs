/*
 * Checks a string typed into a hand range field before the base Int32 converter turns it into an
 * integer. The text is parsed, rejected if negative, then checked against its partner minimum or
 * maximum, chosen by the property name. That partner is stored in QuizOptions.StaticOptions as a
 * fraction and compared in percent. Finally, values above 100 are rejected.
 */
using System;
using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

namespace SitNGoWizard
{
	/// <summary>
	/// A Converter that converts between quiz screen strings for the opponent hand ranges and
	/// integers.
	/// </summary>
	public class HandRangeConverter : Int32Converter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// Values that are not strings skip every check and go straight to the base converter.
			if (value.GetType() == typeof(System.String))
			{
				// Int32.Parse throws on text that is not a whole number, so that input never
				// reaches the range checks.
				int newRange = Int32.Parse((string)value);

				if (0 > newRange) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The hand range cannot be less than zero"); }

				switch (context.PropertyDescriptor.Name)
				{
					case "MinimumOpponentOpenRange":
					    // The stored partner is a fraction, so it is scaled to percent and
					    // rounded: a stored 0.29 compares as 29.
					    if (newRange > (int)Math.Round(100 * (double)QuizOptions.StaticOptions["quizOpponentOpenRangeMax"])) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The minimum hand range cannot be greater than the maximum hand range."); }
						break;
					case "MaximumOpponentOpenRange":
					    // A stored minimum of 0.15 becomes 15 here, so entering 10 as the maximum
					    // throws.
					    if (newRange < (int)Math.Round(100 * (double)QuizOptions.StaticOptions["quizOpponentOpenRangeMin"])) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The maximum hand range cannot be less than the minimum hand range."); }
						break;
					case "MinimumOpponentCallRange":
						if (newRange > (int)Math.Round(100 * (double)QuizOptions.StaticOptions["quizOpponentCallRangeMax"])) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The minimum hand range cannot be greater than the maximum hand range."); }
						break;
					case "MaximumOpponentCallRange":
						if (newRange < (int)Math.Round(100 * (double)QuizOptions.StaticOptions["quizOpponentCallRangeMin"])) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The maximum hand range cannot be less than the minimum hand range."); }
						break;
					case "MinimumOpponentOvercallRange":
						if (newRange > (int)Math.Round(100 * (double)QuizOptions.StaticOptions["quizOpponentOvercallRangeMax"])) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The minimum hand range cannot be greater than the maximum hand range."); }
						break;
					case "MaximumOpponentOvercallRange":
						if (newRange < (int)Math.Round(100 * (double)QuizOptions.StaticOptions["quizOpponentOvercallRangeMin"])) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The maximum hand range cannot be less than the minimum hand range."); }
						break;
					default:
						break;
				}

				// This runs after the partner check, so entering 150 as a minimum while the stored
				// maximum is 0.29 reports the min/max message rather than this one.
				if (100 < newRange) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The hand range cannot be greater than 100%."); }
			}
			return base.ConvertFrom(context, culture, value);
		}
    }
}
