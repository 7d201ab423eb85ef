/*
 * Supplies a fixed drop-down holding one description for each value of the opponent previous
 * action enum.
 */
using System;
using Syncfusion.Windows.Forms;
using System.ComponentModel;

namespace SitNGoWizard
{
	/// <summary>
	/// Converter for the Quiz Opponent Previous Action property
	/// </summary>
	public class OpponentPreviousActionConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) 
		{
			Array values = Enum.GetValues(typeof(Options.OpponentPreviousActionEnum));

			string[] descriptions = new string[values.Length];

			// Descriptions keep the order Enum.GetValues returns, and no value is filtered out.
			for (int i = 0; i < values.Length; ++i)
			{
				descriptions[i] = Options.GetEnumDescription( (Options.OpponentPreviousActionEnum)values.GetValue(i));
			}

			return new StandardValuesCollection(descriptions);
		}
	}
}
