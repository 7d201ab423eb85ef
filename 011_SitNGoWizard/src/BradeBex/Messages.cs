/*
 * Holds the user-facing message texts as one shared object, reached through the static Instance.
 * Each string property carries a LocalizedString attribute whose DefaultValue is the English text.
 * The attribute only stores metadata, so a property stays null until some code assigns it. The
 * class implements ILocalizable, but both of its begin and end hooks are empty, so no work is done
 * before or after the properties are filled.
 */
using SitNGoWizard.Localization;
using log4net;

namespace SitNGoWizard
{
    public class Messages : ILocalizable
    {
        /// <summary>
        /// Lazily created shared object behind Instance; it is null until the first read of
        /// Instance.
        /// </summary>
        private static Messages _instance;

        /// <summary>
        /// Backing field used only by PropertyName; every other property is an auto-property.
        /// </summary>
        private string _PropertyName;

        /// <summary>
        /// Creates the object on the first access and returns that same object on every later
        /// access, so any value assigned to one of its properties is seen by all readers.
        /// </summary>
        public static Messages Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Messages();
                }

                return _instance;
            }
        }

		/// <summary>
		/// Each attribute below records the text for its property, but the auto-property itself
		/// starts as null; the DefaultValue never reaches it unless assigned.
		/// </summary>
		[LocalizedString(DefaultValue="Message")]
		public string MessageBoxTitle {get; set;}

		[LocalizedString(DefaultValue="Waiting for Activation")]
		public string WaitingForActivationHeading {get; set;}

		[LocalizedString(DefaultValue="Your registration is being processed. If the SitNGo Wizard is not activated within 24 hours, please contact support@helpdesk.example.")]
		public string WaitingForActivationMessage {get; set;}

		[LocalizedString(DefaultValue="Trial Period Expired")]
		public string TrialPeriodExpiredHeading {get; set;}

		[LocalizedString(DefaultValue="Your SitNGo Wizard 30 day trial has expired. If you wish to continue using the software, please click the link below to register. Registration costs only $99US. And remember, registration comes with our no questions asked money back guarantee.")]
		public string TrialPeriodExpired {get; set;}

		/// <summary>
		/// Worded as a yes/no question, so it fits a prompt that asks the user for a choice rather
		/// than a plain notice.
		/// </summary>
		[LocalizedString(DefaultValue="Your SitNGo Wizard 30 day trial has expired. However, you are now eligible to get a one-time 15 day trial extension. Would you like to get the 15 day extenstion?")]
		public string TrialExtensionPrompt {get; set;}

		[LocalizedString(DefaultValue="Register now")]
		public string RegisterNow {get; set;}

		[LocalizedString(DefaultValue="License Error")]
		public string LicenseErrorHeading {get; set;}

		[LocalizedString(DefaultValue="Cannot connect to the server. Please try again.")]
		public string ConnectionError {get; set;}

		[LocalizedString(DefaultValue="Verify license")]
		public string VerifyLicenseMessage {get; set;}

		[LocalizedString(DefaultValue="Get a trial license")]
		public string GetTrial 
        {
            get;
            set;
        }

		[LocalizedString(DefaultValue="Your system clock is set to an invalid date. Please set it to the correct date and try again.")]
		public string SystemClock 
        {
            get;
            set;
        }

		[LocalizedString(DefaultValue="A problem has been detected with your license. Please try again or contact support@helpdesk.example for help.")]
		public string LicenseError {get; set;}

		[LocalizedString(DefaultValue="Exit")]
		public string Exit {get; set;}

		[LocalizedString(DefaultValue="No tournaments found")]
		public string NoTournamentsFoundHeading {get; set;}

		[LocalizedString(DefaultValue="No tournaments were found in the folder you selected. What do you want to do next?")]
		public string NoTournamentsFound {get; set;}

		[LocalizedString(DefaultValue="Open another tournament folder")]
        public string OpenTournamentFolder 
        {
            get;
            set;
        }

		[LocalizedString(DefaultValue="No games found")]
		public string NoGamesFoundHeading {get; set;}

		[LocalizedString(DefaultValue="No games that could be analyzed were found. Try selecting a different tournament.")]
		public string NoGamesFound {get; set;}

		[LocalizedString(DefaultValue="A fatal error has been encountered. Please contact customer support at support@helpdesk.example for assistance.")]
		public string FatalError 
        {
            get;
            set;
        }

		[LocalizedString(DefaultValue="The quiz manager cannot create a valid quiz game using the current quiz settings. Please adjust the quiz settings to be less restrictive and try again.")]
		public string QuizError {get; set;}

		[LocalizedString(DefaultValue="Select a User ID")]
		public string SelectUserID {get; set;}

		[LocalizedString(DefaultValue="No hand histories were found")]
		public string NoHandHistoriesFound {get; set;}

		[LocalizedString(DefaultValue="No files were selected.")]
		public string NoFilesSelected {get; set;}

		[LocalizedString(DefaultValue="Loading tournament")]
		public string LoadingTournament {get; set;}

		[LocalizedString(DefaultValue="Scanning tournaments")]
		public string ScanningTournaments {get; set;}

        [LocalizedString(DefaultValue = "New Game")]
        public string NewGameTournamentDescription
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Quiz Game")]
        public string QuizGameTournamentDescription
        {
            get;
            set;
        }

		/// <summary>
		/// The "Error:" and "Warning:" prefixes are part of these texts, so callers show them as
		/// they are without adding a label.
		/// </summary>
		[LocalizedString(DefaultValue="Error: This game cannot be analyzed because the hero stack is less than the blinds.")]
		public string HeroStackTooSmall {get; set;}

		[LocalizedString(DefaultValue="Error: This game cannot be analyzed because there are no active opponents.")]
		public string NoActiveOpponents {get; set;}

		[LocalizedString(DefaultValue="Error: This game cannot be analyzed because there are too many pot committed opponents.")]
		public string HeroNodePrunedError {get; set;}

		[LocalizedString(DefaultValue="Warning: A significant branch of the player action tree had to be pruned. The analysis may not be valid.")]
		public string HeroNodePrunedWarning {get; set;}

		[LocalizedString(DefaultValue="Error: This game cannot be analyzed because it is likely that more than 2 opponents will be all-in.")]
		public string SignificantBranchesPruned {get; set;}

		[LocalizedString(DefaultValue="Error: This game cannot be analyzed because it too many active opponents.")]
		public string TooManyActiveOpponents {get; set;}

		/// <summary>
		/// Composite format text with one placeholder that a caller fills. For example,
		/// string.Format(EffectiveStackWarning, 10) gives "...will risk more than 10 times the big
		/// blind." Calling string.Format with no argument for {0} throws a FormatException.
		/// </summary>
		[LocalizedString(DefaultValue="Warning: Pushing or calling all-in will risk more than {0} times the big blind.")]
		public string EffectiveStackWarning {get; set;}

		/// <summary>
		/// These four messages name a game field that has no value: the game ID, the site ID, the
		/// description, or the first player to act.
		/// </summary>
		[LocalizedString(DefaultValue="Game ID is undefined.")]
		public string GameIDUndefinedMessage {get; set;}

		[LocalizedString(DefaultValue="SiteID is undefined.")]
		public string SiteIDUndefinedMessage {get; set;}

		[LocalizedString(DefaultValue="Description is undefined.")]
		public string DescriptionUndefinedMessage {get; set;}

		[LocalizedString(DefaultValue="First player to act is undefined.")]
		public string FirstPlayerToActUndefined {get; set;}

        /// <summary>
        /// Unlike the others, this property stores its value in the explicit _PropertyName field;
        /// the getter and setter pass the value through unchanged.
        /// </summary>
        [LocalizedString(DefaultValue = "DefaultValue")]
        public string PropertyName
        {
            get
            {
                return _PropertyName;
            }
            set
            {
                _PropertyName = value;
            }
        }

		[LocalizedString(DefaultValue="No matching games were found.")]
		public string NoMatchingGamesMessage {get; set;}

        /// <summary>
        /// Empty ILocalizable hook; nothing is prepared or reset before the properties are
        /// localized.
        /// </summary>
        public void OnBeginLocalize()
        {
        }

        /// <summary>
        /// Empty ILocalizable hook; nothing is checked or updated after localization ends.
        /// </summary>
        public void OnEndLocalize()
        {
        }
    }
}
