namespace SitNGoWizard
{
	using SitNGoWizard.Localization;

	/// <summary>
	/// Labels of the analysis summary in the game views (the XSLT views read them as {AnalysisSummaryStrings.Name}).
	/// </summary>
	public class AnalysisSummaryStrings : ILocalizable
	{
		private static AnalysisSummaryStrings _instance;

		public static AnalysisSummaryStrings Instance
		{
			get { return _instance ?? (_instance = new AnalysisSummaryStrings()); }
		}

		[LocalizedString(DefaultValue="Analysis")]
		public string Heading { get; set; }

		[LocalizedString(DefaultValue="Push $EV")]
		public string PushEquity { get; set; }

		[LocalizedString(DefaultValue="Fold $EV")]
		public string FoldEquity { get; set; }

		[LocalizedString(DefaultValue="Difference")]
		public string Difference { get; set; }

		[LocalizedString(DefaultValue="Edge")]
		public string Edge { get; set; }

		[LocalizedString(DefaultValue="Recommendation")]
		public string Recommendation { get; set; }

		[LocalizedString(DefaultValue="Status")]
		public string Status { get; set; }

		[LocalizedString(DefaultValue="Player")]
		public string Player { get; set; }

		[LocalizedString(DefaultValue="Stack")]
		public string Stack { get; set; }

		[LocalizedString(DefaultValue="Action")]
		public string Action { get; set; }

		[LocalizedString(DefaultValue="Blinds")]
		public string Blinds { get; set; }

		[LocalizedString(DefaultValue="Ante")]
		public string Ante { get; set; }

		[LocalizedString(DefaultValue="Hand")]
		public string Hand { get; set; }

		[LocalizedString(DefaultValue="Games")]
		public string Games { get; set; }

		[LocalizedString(DefaultValue="Game")]
		public string Game { get; set; }

		[LocalizedString(DefaultValue="Warning")]
		public string Warning { get; set; }

		public void OnBeginLocalize() { }

		public void OnEndLocalize() { }
	}
}
