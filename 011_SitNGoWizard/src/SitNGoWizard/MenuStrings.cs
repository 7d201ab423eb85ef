/*
 * Holds the menu label texts as one shared object, each label a settable string property tagged
 * with a LocalizedString attribute that carries its default English text. Code reaches the object
 * through the static Instance property, which creates it on first access. The class also
 * implements ILocalizable, but its begin and end hooks are empty.
 */
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    public class MenuStrings: ILocalizable
	{
		/// <summary>
		/// Backing field for Instance; it stays null until Instance is first read.
		/// </summary>
		private static MenuStrings _instance;

		public static MenuStrings Instance
		{
			get
			{
				// Created on the first read only; every later read returns this same object, so a
				// label assigned on it is seen by all readers.
				if(_instance == null)
				{
					_instance = new MenuStrings();
				}

				return _instance;	
			}
		}

		#region Localized strings
		/// <summary>
		/// Each property starts null when the object is built; DefaultValue is attribute metadata,
		/// and nothing in this class copies it into the property.
		/// </summary>
		[LocalizedString(DefaultValue = "File")]
		public string FileMenuLabel { get; set; }
		[LocalizedString(DefaultValue = "Exit")]
		public string ExitLabel { get; set; }
		[LocalizedString(DefaultValue = "View")]
		public string ViewMenuLabel { get; set; }
		[LocalizedString(DefaultValue = "Hand filter")]
		public string HandFilterLabel { get; set; }
		[LocalizedString(DefaultValue = "Tools")]
		public string ToolsMenuLabel { get; set; }
		[LocalizedString(DefaultValue = "Opponent models")]
		public string OpponentModelsLabel { get; set; }
        [LocalizedString(DefaultValue = "Hand range survey")]
        public string HandRangeSurveyLabel { get; set; }
        [LocalizedString(DefaultValue = "User defined tournament structures")]
        public string UserDefinedTournamentStructuresLabel { get; set; }
        [LocalizedString(DefaultValue = "Default edge")]
        public string DefaultEdgeLabel { get; set; }
		[LocalizedString(DefaultValue = "Help")]
		public string HelpMenuLabel { get; set; }
		[LocalizedString(DefaultValue = "Home web page")]
		public string HomeWebPageLabel { get; set; }
		[LocalizedString(DefaultValue = "Frequently asked questions")]
		public string FrequentlyAskedQuestionsLabel { get; set; }
		[LocalizedString(DefaultValue = "Release notes")]
		public string ReleaseNotesLabel { get; set; }
		[LocalizedString(DefaultValue = "Support forums")]
		public string SupportForumsLabel { get; set; }
		[LocalizedString(DefaultValue = "Email customer support")]
		public string EmailCustomerSupportLabel { get; set; }
        [LocalizedString(DefaultValue = "License management")]
        public string LicenseManagementLabel { get; set; }
        [LocalizedString(DefaultValue = "Install previous version")]
        public string InstallPreviousVersionLabel { get; set; }
        [LocalizedString(DefaultValue = "Debug mode")]
        public string DebugModeLabel { get; set; }
        [LocalizedString(DefaultValue = "About")]
        public string AboutLabel { get; set; }
		#endregion

        /// <summary>
        /// Both hooks are empty, so nothing runs before or after the labels are set.
        /// </summary>
        public void OnBeginLocalize()
        {
        }
        public void OnEndLocalize()
        {
        }
    }
}
