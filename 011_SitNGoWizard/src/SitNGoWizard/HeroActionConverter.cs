/*
 * Supplies the fixed drop-down of hero actions for the quiz screen. The list depends on the hero
 * position currently stored in QuizOptions.StaticOptions.
 */
using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
	/// <summary>
	/// Converts between quiz screen string and Hero action, where hero position determines
	/// whether it's a push or call decision.
	/// </summary>
	public class HeroActionConverter : StringConverter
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
			ArrayList actions = new ArrayList();

            actions.Add(Options.GetEnumDescription(Options.HeroActionEnum.PushOrCall));

            // Rebuilt on each call: a big blind hero gets PushOrCall and CallOnly, a small blind
            // hero gets PushOrCall and PushOnly, and any other position gets all three.
            if ((int)QuizOptions.StaticOptions["quizHeroPosition"] != (int)Options.HeroPositionEnum.BigBlind)
            {
                actions.Add(Options.GetEnumDescription(Options.HeroActionEnum.PushOnly));
            }
	
            if ((int)QuizOptions.StaticOptions["quizHeroPosition"] != (int)Options.HeroPositionEnum.SmallBlind)
            {
                actions.Add(Options.GetEnumDescription(Options.HeroActionEnum.CallOnly));
            }

			return new StandardValuesCollection(actions.ToArray(typeof(string)) as string[]);
		}
	}
}
