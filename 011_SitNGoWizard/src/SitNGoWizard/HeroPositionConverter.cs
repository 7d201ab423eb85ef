/*
 * Supplies the fixed drop-down of hero positions for the quiz screen. Positions are filtered by
 * the maximum player count stored in QuizOptions.StaticOptions. Any, SmallBlind and BigBlind are
 * listed whatever the count.
 */
using System;
using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace SitNGoWizard
{
	/// <summary>
	/// Converter for the QuizHeroPosition property
	/// </summary>
	public class HeroPositionConverter : StringConverter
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
			ArrayList positions = new ArrayList();

			positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.Any));
            // The option is re-read for each threshold. With a maximum of 5 players the list is
            // Any, UnderTheGun, CutOff, Button, SmallBlind, BigBlind. Early and Late need 6, and
            // Middle needs 8.
            if (4 <= (int)QuizOptions.StaticOptions["quizMaximumPlayers"])
			{
                positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.UnderTheGun));
            }
            if (6 <= (int)QuizOptions.StaticOptions["quizMaximumPlayers"])
            {
                positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.Early));
            }
            if (8 <= (int)QuizOptions.StaticOptions["quizMaximumPlayers"])
            {
                positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.Middle));
            }
            if (6 <= (int)QuizOptions.StaticOptions["quizMaximumPlayers"])
            { 
                positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.Late));
            }
            if (5 <= (int)QuizOptions.StaticOptions["quizMaximumPlayers"])
            { 
                positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.CutOff));
            }
            if (3 <= (int)QuizOptions.StaticOptions["quizMaximumPlayers"])
            { 
                positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.Button));
            }
            positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.SmallBlind));
            positions.Add(Options.GetEnumDescription(Options.HeroPositionEnum.BigBlind));

			return new StandardValuesCollection(positions.ToArray(typeof(string)) as string[]);
		}
        
    }
}
