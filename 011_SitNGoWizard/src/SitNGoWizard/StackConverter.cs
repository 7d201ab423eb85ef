/*
 * Checks a string typed into a hero or opponent stack field before the base Int32 converter turns
 * it into an integer. Chosen by property name, the value is checked for a lower bound and against
 * its partner minimum or maximum in QuizOptions.StaticOptions. Then a common upper bound of 100 is
 * applied.
 */
using System;
using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Collections;

namespace SitNGoWizard
{
    /// <summary>
    /// A Converter that converts between quiz screen strings for the hero and opponent stack sizes and
    /// integers.
    /// </summary>
    public class StackConverter : Int32Converter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value.GetType() == typeof(System.String))
			{
				int newStack = Int32.Parse((string)value);

				switch (context.PropertyDescriptor.Name)
				{
					case "MinimumHeroStack":
						if (0 > newStack) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The stack size cannot be less than zero"); }
						// Stack partners are stored as plain integers, so unlike hand ranges no
						// percent scaling is applied.
						if (newStack > (int)QuizOptions.StaticOptions["quizHeroStackMax"]) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The minimum stack cannot be greater than the maximum stack."); }
						break;
					case "MaximumHeroStack":
						// Maximum stacks must be at least 1, while minimum stacks may be 0.
						if (1 > newStack) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The stack size cannot be less than 1"); }
						if (newStack < (int)QuizOptions.StaticOptions["quizHeroStackMin"]) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The maximum stack cannot be less than the minimum stack."); }
						break;
					case "MinimumOpponentStack":
						if (0 > newStack) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The stack size cannot be less than zero"); }
						if (newStack > (int)QuizOptions.StaticOptions["quizOpponentStackMax"]) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The minimum stack cannot be greater than the maximum stack."); }
						break;
					case "MaximumOpponentStack":
						if (1 > newStack) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The stack size cannot be less than 1"); }
						if (newStack < (int)QuizOptions.StaticOptions["quizOpponentStackMin"]) { throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "The maximum stack cannot be less than the minimum stack."); }
						break;
					default:
						break;
				}
                // This applies to every property name, including names outside the four cases,
                // which get no other check. With a stored minimum of 10, entering 120 as
                // MaximumHeroStack passes the check above and fails here.
                if (newStack > 100)
                {
                    throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name, "Stack size cannot be greater than 100 big blinds.");
                }
			}
			return base.ConvertFrom(context, culture, value);
		}
    }
}
