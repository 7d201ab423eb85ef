using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace SitNGoWizard
{
    /// <summary>
    /// Provides the quiz screen choices for the minimum blind level: "Any" and
    /// the levels of the current tourney structure below the maximum allowable big blind
    /// </summary>
	public class MinimumBlindLevelConverter : StringConverter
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
			TournamentStructure struc = QuizOptions.StaticOptions.CurrentTournamentStruture;

			ArrayList res = new ArrayList();
			// "Any" is always first, so the list is never empty even when no level qualifies.
			res.Add("Any");

			int maximumBigBlind = QuizOptions.StaticOptions.MaximumAllowableBigBlind;

			foreach (TournamentStructure.Level lvl in struc.Levels) {

				// don't add the level or any greater
				if (lvl.BigBlind >= maximumBigBlind) { break; }
				res.Add(lvl.ToString());

				// or if it's the max level
				if (lvl.ToString() == QuizOptions.StaticOptions.MaximumBlindLevel) { break; }
			}

			return new StandardValuesCollection(res.ToArray(typeof(string)) as string[]);
		}
	}
}
