/*
 * Supplies a fixed drop-down of opponent model choices: "Random" followed by the names the
 * opponent model manager reports.
 */
using System;
using Syncfusion.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using SitNGoWizard.OpponentModel;

namespace SitNGoWizard
{
	/// <summary>
	/// Converter for the Opponent Model property.
	/// </summary>
	public class QuizOpponentModelConverter : StringConverter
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
			ArrayList models = new ArrayList();
			models.Add("Random");
			
			// Names are appended in the manager's order and are not checked for duplicates or for
			// a clash with "Random".
			foreach (string name in OpponentModelManager.Instance.OpponentModelNames) { models.Add(name); }

			return new StandardValuesCollection(models.ToArray(typeof(string)) as string[]);
		}
	}
}
