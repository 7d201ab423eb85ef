using System;
using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace SitNGoWizard
{
    /// <summary>
    /// Converts between quiz screen string and a numeric player count 
    /// ranging from the quiz minimum player count to the player count of the current tourney structure
    /// </summary>
    public class MaximumPlayerCountConverter : StringConverter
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
			
			// The upper bound is the full player count of the structure, not the quiz maximum, so
			// the two player-count choices constrain each other.
			int maximumPlayers = QuizOptions.StaticOptions.CurrentTournamentStruture.PlayerCount;

            // The range runs from the quiz minimum up to the structure player count inclusive; an
            // empty list results when the quiz minimum exceeds that count.
            for (int i = (int)QuizOptions.StaticOptions["quizMinimumPlayers"]; i <= maximumPlayers; ++i)
			{
				res.Add(String.Format("{0}",i));
			}

			return new StandardValuesCollection(res.ToArray(typeof(string)) as string[]);
		}
	}
}
