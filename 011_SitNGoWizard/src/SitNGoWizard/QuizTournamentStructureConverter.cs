/*
 * Supplies a fixed drop-down of tournament structure IDs for the poker site currently selected in
 * the quiz options.
 */
using System;
using Syncfusion.Windows.Forms;
using System.Windows.Forms;
using System.ComponentModel;
using SitNGoWizard.General;
using System.Collections.Generic;

namespace SitNGoWizard
{
	/// <summary>
	/// Converter for the QuizTournamentStructure property
	/// </summary>
	public class QuizTournamentStructureConverter : StringConverter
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
            // The site option is read on every call, so the list follows a change of site whenever
            // the grid asks for values again.
            List<TournamentStructure> tourneys = QuizOptions.s_pokerSiteManager.GetTournamentStructures(QuizOptions.StaticOptions["quizPokerSite"].ToString());
            List<string> tourneyNames = new List<string>();
            foreach (TournamentStructure tourney in tourneys) {
                tourneyNames.Add(tourney.ID);
            }
			return new StandardValuesCollection(tourneyNames);
		}
	}
}
