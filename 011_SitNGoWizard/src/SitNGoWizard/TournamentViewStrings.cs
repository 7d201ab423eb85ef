/*
 * Holds the texts for a table of tournament games. Most columns have a short heading paired with a
 * longer description, such as "Plrs" with "Number of players remaining". Each text is a read-write
 * string property tagged with LocalizedString, and the English default sits in DefaultValue. The
 * shared object comes from Instance, which creates it on first read and reuses it afterwards.
 * Every property is null until something assigns it, and the two ILocalizable hooks do nothing.
 */
using System.Collections.Generic;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    public class TournamentViewStrings : ILocalizable
    {
        #region Singleton
        /// <summary>
        /// The single shared copy, filled in by Instance on demand and never cleared here.
        /// </summary>
        private static TournamentViewStrings _instance = null;

        public static TournamentViewStrings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new TournamentViewStrings();
                }

                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Stands alone with no paired heading, unlike the column texts below it.
        /// </summary>
        [LocalizedString(DefaultValue = "Tournament description")]
        public string TournamentDescription
        {
            get;
            set;
        }

        /// <summary>
        /// The pairs start here. Each Heading property is a short label and the matching
        /// Description property spells it out, for example "Pos" with "Your position". A new column
        /// should follow the same Heading and Description pattern.
        /// </summary>
        [LocalizedString(DefaultValue = "Game")]
        public string GameNumberHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Game number")]
        public string GameNumberDescription
        {
            get;
            set;
        }
        
        [LocalizedString(DefaultValue = "ID")]
        public string GameIDHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Game ID")]
        public string GameIDDescription
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Cards")]
        public string CardsHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Your hole cards")]
        public string CardsDescription
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Plrs")]
        public string PlayersHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Number of players remaining")]
        public string PlayersDescription
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Pos")]
        public string PositionHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Your position")]
        public string PositionDescription
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Stack")]
        public string StackHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Your stack size")]
        public string StackDescription
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Blinds")]
        public string BlindsHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Blinds and antes")]
        public string BlindsDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Going by their descriptions, "Prev" is the action before the user's and "Hero" is the
        /// user's own action.
        /// </summary>
        [LocalizedString(DefaultValue = "Prev")]
        public string PreviousActionHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Previous action")]
        public string PreviousActionDescription
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Hero")]
        public string HeroActionHeading
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Your action")]
        public string HeroActionDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Empty hooks required by ILocalizable; the class has nothing to prepare or refresh around
        /// localization.
        /// </summary>
        public void OnBeginLocalize()
        {
        }

        public void OnEndLocalize()
        {
        }
    }
}
