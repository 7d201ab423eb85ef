namespace SitNGoWizard
{
	using SitNGoWizard.Localization;

	/// <summary>
	/// Localized labels shared by the toolbar, menus and dialogs (the hand filter labels match
	/// the HandFilterOption descriptions that AppOptions.HandFilter reads back).
	/// </summary>
	public class CommonStrings : ILocalizable
	{
		private static CommonStrings _instance;

		public static CommonStrings Instance
		{
			get { return _instance ?? (_instance = new CommonStrings()); }
		}

		[LocalizedString(DefaultValue="Cancel")]
		public string CancelLabel { get; set; }

		[LocalizedString(DefaultValue="Charts")]
		public string ChartsLabel { get; set; }

		[LocalizedString(DefaultValue="Chip")]
		public string ChipLabel { get; set; }

		[LocalizedString(DefaultValue="Copy")]
		public string CopyMainWindowLabel { get; set; }

		[LocalizedString(DefaultValue="Edit hand history")]
		public string EditHandHistoryLabel { get; set; }

		[LocalizedString(DefaultValue="Empirical")]
		public string EmpiricalLabel { get; set; }

		[LocalizedString(DefaultValue="Equity model")]
		public string EquityModelLabel { get; set; }

		[LocalizedString(DefaultValue="Graphic game view")]
		public string GraphicGameViewLabel { get; set; }

		[LocalizedString(DefaultValue="Home page")]
		public string HomeDescription { get; set; }

		[LocalizedString(DefaultValue="Home")]
		public string HomeLabel { get; set; }

		[LocalizedString(DefaultValue="ICM")]
		public string ICMLabel { get; set; }

		[LocalizedString(DefaultValue="New game")]
		public string NewDescription { get; set; }

		[LocalizedString(DefaultValue="New")]
		public string NewLabel { get; set; }

		[LocalizedString(DefaultValue="Next game")]
		public string NextDescription { get; set; }

		[LocalizedString(DefaultValue="Next")]
		public string NextLabel { get; set; }

		[LocalizedString(DefaultValue="Open a folder of hand histories")]
		public string OpenDescription { get; set; }

		[LocalizedString(DefaultValue="Open")]
		public string OpenLabel { get; set; }

		[LocalizedString(DefaultValue="Opponent modeling")]
		public string OpponentModelingLabel { get; set; }

		[LocalizedString(DefaultValue="Options")]
		public string OptionsLabel { get; set; }

		[LocalizedString(DefaultValue="Paste a hand history")]
		public string PasteHandHistoryDescription { get; set; }

		[LocalizedString(DefaultValue="Previous game")]
		public string PreviousDescription { get; set; }

		[LocalizedString(DefaultValue="Previous")]
		public string PreviousLabel { get; set; }

		[LocalizedString(DefaultValue="Quiz")]
		public string QuizLabel { get; set; }

		[LocalizedString(DefaultValue="Refresh")]
		public string RefreshDescription { get; set; }

		[LocalizedString(DefaultValue="Refresh")]
		public string RefreshLabel { get; set; }

		[LocalizedString(DefaultValue="Rule based")]
		public string RuleBasedLabel { get; set; }

		[LocalizedString(DefaultValue="Send hand to Nash calculator")]
		public string SendHandToNashCalculatorLabel { get; set; }

		[LocalizedString(DefaultValue="Show all games")]
		public string ShowAllGamesLabel { get; set; }

		[LocalizedString(DefaultValue="Show possible errors")]
		public string ShowErrorsLabel { get; set; }

		[LocalizedString(DefaultValue="Show qualified games")]
		public string ShowQualifiedGamesLabel { get; set; }

		[LocalizedString(DefaultValue="Show possible warnings and errors")]
		public string ShowWarningsLabel { get; set; }

		[LocalizedString(DefaultValue="Translate")]
		public string TranslateLabel { get; set; }

		[LocalizedString(DefaultValue="Translate: ")]
		public string TranslatePrefix { get; set; }

		[LocalizedString(DefaultValue="Up one level")]
		public string UpDescription { get; set; }

		[LocalizedString(DefaultValue="Up")]
		public string UpLabel { get; set; }

		[LocalizedString(DefaultValue="Warning")]
		public string WarningLabel { get; set; }

		public void OnBeginLocalize() { }

		public void OnEndLocalize() { }
	}
}
