/*
 * Supplies a fixed drop-down whose entries are the poker site IDs held by the shared poker site
 * manager in QuizOptions, passed through unchanged.
 */
using System;
using Syncfusion.Windows.Forms;
using System.Windows.Forms;
using System.ComponentModel;
using SitNGoWizard.General;

namespace SitNGoWizard
{
	/// <summary>
	/// Converter for the QuizPokerSiteID property
	/// </summary>
	public class QuizPokerSiteIDConverter : StringConverter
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
			return new StandardValuesCollection(QuizOptions.s_pokerSiteManager.PokerSiteIDs);
		}
	}
}
