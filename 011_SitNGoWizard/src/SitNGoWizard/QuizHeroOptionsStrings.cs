namespace SitNGoWizard
{
	using SitNGoWizard.Localization;

	/// <summary>
	/// Labels of the hero options of the quiz options dialog.
	/// </summary>
	public class QuizHeroOptionsStrings : ILocalizable
	{
		private static QuizHeroOptionsStrings _instance;

		public static QuizHeroOptionsStrings Instance
		{
			get { return _instance ?? (_instance = new QuizHeroOptionsStrings()); }
		}

		[LocalizedString(DefaultValue="2. Hero")]
		public string Category { get; set; }

		[LocalizedString(DefaultValue="Hero position")]
		public string HeroPosition { get; set; }

		[LocalizedString(DefaultValue="The position of the hero at the table.")]
		public string HeroPositionDescription { get; set; }

		[LocalizedString(DefaultValue="Hero action")]
		public string HeroAction { get; set; }

		[LocalizedString(DefaultValue="The actions the hero may choose between.")]
		public string HeroActionDescription { get; set; }

		[LocalizedString(DefaultValue="Minimum hero stack")]
		public string MinimumHeroStack { get; set; }

		[LocalizedString(DefaultValue="The smallest hero stack, in big blinds.")]
		public string MinimumHeroStackDescription { get; set; }

		[LocalizedString(DefaultValue="Maximum hero stack")]
		public string MaximumHeroStack { get; set; }

		[LocalizedString(DefaultValue="The largest hero stack, in big blinds.")]
		public string MaximumHeroStackDescription { get; set; }

		public void OnBeginLocalize() { }

		public void OnEndLocalize() { }
	}
}
