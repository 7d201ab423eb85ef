using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace SitNGoWizard
{
    /// <summary>
    /// Provides the quiz screen choices for the maximum blind level: "Any" and
    /// the levels of the current tourney structure above the minimum allowable big blind
    /// </summary>
    public class MaximumBlindLevelConverter : StringConverter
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
			// "Any" is always offered, so at least one choice exists even when every level is
			// filtered out.
			res.Add("Any");

			int minimumBigBlind = QuizOptions.StaticOptions.MinimumAllowableBigBlind;

			foreach (TournamentStructure.Level lvl in struc.Levels) {

				// don't add level if minimum or any less
				if (lvl.BigBlind <= minimumBigBlind) { continue; }
				res.Add(lvl.ToString());
			}

			return new StandardValuesCollection(res.ToArray(typeof(string)) as string[]);
		}
	}
}
