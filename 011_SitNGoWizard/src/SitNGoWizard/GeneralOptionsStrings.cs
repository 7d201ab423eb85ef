/*
 * Holds the display texts for the general options page: one string property per option label and a
 * matching one per option description, each tagged with LocalizedString carrying its English
 * default text. A single shared object is created lazily through Instance, so any code that
 * assigns localized text updates that one object and every reader of Instance sees the same
 * values. Implementing ILocalizable lets the class take part in the localization framework, whose
 * begin and end hooks are empty here.
 */
#region Using directives

using SitNGoWizard.Localization;
using log4net;
using System.Windows.Forms;

#endregion

namespace SitNGoWizard
{
    /// <summary>
    /// Has no constructor logic; all state lives in the auto-properties below plus the static
    /// shared instance.
    /// </summary>
    public class GeneralOptionsStrings : ILocalizable
    {
        #region Member variables

        /// <summary>
        /// Stays null until Instance is first read; after that it holds the one object every later
        /// read returns.
        /// </summary>
        private static GeneralOptionsStrings _instance;

        #endregion

        #region Properties

        public static GeneralOptionsStrings Instance
        {
            get
            {
                // The first read builds the object and later reads skip this branch, so no more
                // than one object is ever made along this path and nothing is allocated until it
                // is needed.
                if (_instance == null)
                {
                    _instance = new GeneralOptionsStrings();
                }
                return _instance;
            }
        }

        #region Localizable strings

        /// <summary>
        /// The attribute's DefaultValue is only metadata and does not initialise the property, so
        /// each property stays null until something assigns it.
        /// </summary>
        [LocalizedString(DefaultValue = "1. General")]
        public string Category { get; set; }
        [LocalizedString(DefaultValue = "Hand filter")]
        public string HandFilter { get; set; }
        [LocalizedString(DefaultValue = "Language")]
        public string Language { get; set; }
        [LocalizedString(DefaultValue = "Show translate links")]
        public string ShowTranslateLinks { get; set; }
        [LocalizedString(DefaultValue = "Four color deck")]
        public string FourColorDeck { get; set; }
        [LocalizedString(DefaultValue = "Graphic game view")]
        public string GraphicGameView { get; set; }
        [LocalizedString(DefaultValue = "Case insensitive parser")]
        public string CaseInsensitiveParser { get; set; }
        [LocalizedString(DefaultValue = "Show stacks after action")]
        public string ShowStacksAfterAction { get; set; }
        [LocalizedString(DefaultValue = "Check for updates")]
        public string CheckForUpdates { get; set; }
        [LocalizedString(DefaultValue = "Collect statistics")]
        public string CollectStatistics { get; set; }
        [LocalizedString(DefaultValue = "Show connect to server confirmation")]
        public string ShowConnectToServerConfirmation { get; set; }
        [LocalizedString(DefaultValue = "Show anonymous player names")]
        public string ShowAnonymousPlayerNames { get; set; }
        [LocalizedString(DefaultValue = "PartyPoker application folder")]
        public string PartyPokerApplicationFolder { get; set; }
        [LocalizedString(DefaultValue = "PokerStars application folder")]
        public string PokerStarsApplicationFolder { get; set; }
        [LocalizedString(DefaultValue = "FullTiltPoker application folder")]
        public string FullTiltPokerApplicationFolder { get; set; }

        /// <summary>
        /// Each description pairs with the label property of the same name without the Description
        /// suffix, for example HandFilter and HandFilterDescription.
        /// </summary>
        [LocalizedString(DefaultValue = "Determines which types of hands to display.")]
        public string HandFilterDescription { get; set; }
        [LocalizedString(DefaultValue = "Select the current language.")]
        public string LanguageDescription { get; set; }
        [LocalizedString(DefaultValue = "Show translate links in views and dialogs.")]
        public string ShowTranslateLinksDescription { get; set; }
        [LocalizedString(DefaultValue = "Set to true to display a four color Deck.")]
        public string FourColorDeckDescription { get; set; }
        [LocalizedString(DefaultValue = "Display a graphical poker table in the game view.")]
        public string GraphicGameViewDescription { get; set; }
        [LocalizedString(DefaultValue = "Ignore case sensitivity when parsing hand history files. This option will allow the Wizard to parse hand histories exported by Poker Tracker, but will cause parsing to take longer.")]
        public string CaseInsensitiveParserDescription { get; set; }
        [LocalizedString(DefaultValue = "Set to true to subtract posted blinds or bets from the stacks displayed in the game view.")]
        public string ShowStacksAfterActionDescription { get; set; }
        [LocalizedString(DefaultValue = "Automatically check for updates.")]
        public string CheckForUpdatesDescription { get; set; }
        [LocalizedString(DefaultValue = "Collect and upload tournament statistics to the SitNGo Wizard web server.")]
        public string CollectStatisticsDescription { get; set; }
        [LocalizedString(DefaultValue = "Show confirmation dialog before connecting to the license server.")]
        public string ShowConnectToServerConfirmationDescription { get; set; }
        [LocalizedString(DefaultValue = "Show anonymous player names.")]
        public string ShowAnonymousPlayerNamesDescription { get; set; }
        [LocalizedString(DefaultValue = "The folder where the PartyPoker.com client is installed.")]
        public string PartyPokerApplicationFolderDescription { get; set; }
        [LocalizedString(DefaultValue = "The folder where the PokerStars.com client is installed.")]
        public string PokerStarsApplicationFolderDescription { get; set; }
        [LocalizedString(DefaultValue = "The folder where the FillTiltPoker.com client is installed.")]
        public string FullTiltPokerApplicationFolderDescription { get; set; }

        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Empty because the class has nothing to prepare before its strings are assigned; the
        /// method exists to satisfy ILocalizable.
        /// </summary>
        public void OnBeginLocalize()
        {
        }

        /// <summary>
        /// Likewise empty, as no value here is derived from the assigned strings afterwards.
        /// </summary>
        public void OnEndLocalize()
        {
        }

        #endregion
    }
}
