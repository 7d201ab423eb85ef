/*
 * Supplies the heading and the choice prompts for a start page whose default heading asks "What do
 * you want to do now?". Each text is a read-write string property tagged with LocalizedString,
 * with the English default in DefaultValue. One shared object is reached through Instance, which
 * creates it on first read and reuses it afterwards. The properties have no initializer, so they
 * are null until assigned, and the two ILocalizable hooks are empty.
 */
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    public class HomePageStrings : ILocalizable
    {
        #region Singleton
        private static HomePageStrings _instance = null;

        /// <summary>
        /// Creates the shared object lazily on the first read; every later read returns that same
        /// object.
        /// </summary>
        public static HomePageStrings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new HomePageStrings();
                }

                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// The default text is a question, and the prompt strings that follow supply the choices
        /// that answer it.
        /// </summary>
        [LocalizedString(DefaultValue = "What do you want to do now?")]
        public string HeadingString
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Analyze a new game")]
        public string NewGamePrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Open a tournament folder")]
        public string OpenTournamentPrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Browse recently opened tournament folders")]
        public string RecentFoldersPrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Take a hand range survey and help improve the Wizard's opponent models")]
        public string HandRangeSurveyPrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Start quiz")]
        public string QuizPrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Start tutorial")]
        public string TutorialPrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Open sample hand histories")]
        public string SampleHandHistoriesPrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Edit program options")]
        public string OptionsPrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Register the SitNGo Wizard")]
        public string LicenseManagementPrompt
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Select a Folder")]
        public string SelectFolderHeading
        {
            get;
            set;
        }

        /// <summary>
        /// Empty hook required by ILocalizable, like OnEndLocalize below; neither does any work for
        /// this class before or after localization.
        /// </summary>
        public void OnBeginLocalize()
        {
        }

        public void OnEndLocalize()
        {
        }
    }
}
