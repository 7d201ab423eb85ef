/*
 * Attribute restricted to properties that only stores two optional strings, DefaultValue and
 * LinkTo, for reading through reflection.
 */
namespace SitNGoWizard.Localization
{
	using System;

	[AttributeUsage(AttributeTargets.Property)]
	public class LocalizedStringAttribute : Attribute
	{
		/// <summary>
		/// Both values stay null unless set as named arguments where the attribute is applied.
		/// </summary>
		private string _defaultValue = null;
		private string _linkTo = null;

		public LocalizedStringAttribute()
		{
		}

		public string DefaultValue
		{
			get
			{
				return _defaultValue;
			}
			set
			{
				_defaultValue = value;
			}
		}
		public string LinkTo
		{
			get
			{
				return _linkTo;
			}
			set
			{
				_linkTo = value;
			}
		}
	}
}
