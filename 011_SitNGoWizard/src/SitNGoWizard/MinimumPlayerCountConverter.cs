using System;
using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace SitNGoWizard
{
    /// <summary>
    /// Converts between quiz screen string and a numeric player count 
    /// ranging from the minimum player count of the current tourney structure to the quiz max player count
    /// </summary>
    public class MinimumPlayerCountConverter : StringConverter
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
			ArrayList res = new ArrayList();
			
			int minimumPlayers = QuizOptions.StaticOptions.CurrentTournamentStruture.MinimumPlayerCount;

            // The range runs from the structure minimum up to the quiz maximum inclusive; if the
            // quiz maximum is below the structure minimum, the list is empty.
            for (int i = minimumPlayers; i <= (int)QuizOptions.StaticOptions["quizMaximumPlayers"]; ++i)
			{
				// Values are offered as strings because this is a string converter; the property
				// setter must parse them back to numbers.
				res.Add(String.Format("{0}",i));
			}

			return new StandardValuesCollection(res.ToArray(typeof(string)) as string[]);
		}
	}
}
