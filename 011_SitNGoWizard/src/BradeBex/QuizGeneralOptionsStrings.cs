/*
 * Holds the display texts for the general section of the quiz options: a category heading, a short
 * label for each setting, and a matching description for each setting. Each text is a settable
 * string property, and its default text is carried in the DefaultValue of its LocalizedString
 * attribute. The class implements ILocalizable, but both of its begin and end hooks are empty. A
 * single shared object is reached through Instance, so code that sets the texts and code that
 * reads them work on the same values.
 */
namespace SitNGoWizard
{
	using System;
    using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using SitNGoWizard.General;
	using SitNGoWizard.Localization;

    public class QuizGeneralOptionsStrings : ILocalizable
    {
        /// <summary>
        /// Shared object behind Instance; it stays null until Instance is first read.
        /// </summary>
        private static QuizGeneralOptionsStrings _instance;

        /// <summary>
        /// Creates the object on the first read and returns that same object on every later read.
        /// There is no setter, so callers cannot swap in another object, although its text
        /// properties remain writable.
        /// </summary>
        public static QuizGeneralOptionsStrings Instance
        {
            get
            {
                if ( _instance == null )
                {
                    _instance = new QuizGeneralOptionsStrings();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Heading text; the "1." prefix is part of the default text itself, not something added by
        /// this class.
        /// </summary>
        [LocalizedString( DefaultValue = "1. General" )]
        public String Category
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Poker site" )]
        public String PokerSite
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Tournament structure" )]
        public String TournamentStructure
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Difficulty" )]
        public String Difficulty
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Equity model" )]
        public String EquityModel
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Review mode" )]
        public String ReviewMode
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Stack round off" )]
        public String StackRoundOff
        {
            get;
            set;
        }

        /// <summary>
        /// The player-count labels pair with descriptions that speak of players in a hand, not at
        /// the table.
        /// </summary>
        [LocalizedString( DefaultValue = "Minimum players" )]
        public String MinimumPlayers
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Maximum players" )]
        public String MaximumPlayers
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Minimum blind level" )]
        public String MinimumBlindLevel
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Maximum blind level" )]
        public String MaximumBlindLevel
        {
            get;
            set;
        }

        /// <summary>
        /// From here on, each Description property pairs by name with a label above. For example,
        /// PokerSiteDescription explains PokerSite.
        /// </summary>
        [LocalizedString( DefaultValue = "The poker site." )]
        public String PokerSiteDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "The blind structure to use." )]
        public String TournamentStructureDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "The difficulty level." )]
        public String DifficultyDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "The equity model." )]
        public String EquityModelDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Automatic review of hands." )]
        public String ReviewModeDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "Round off stack sizes." )]
        public String StackRoundOffDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "The minimum number of players in a hand." )]
        public String MinimumPlayersDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "The maximum number of players in a hand." )]
        public String MaximumPlayersDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "The minimum blind level." )]
        public String MinimumBlindLevelDescription
        {
            get;
            set;
        }

        [LocalizedString( DefaultValue = "The maximum blind level." )]
        public String MaximumBlindLevelDescription
        {
            get;
            set;
        }

        /// <summary>
        /// Empty, so nothing extra runs before the texts are set.
        /// </summary>
        public void OnBeginLocalize()
        {
        }

        /// <summary>
        /// Empty; the class keeps no state built from the texts that would need refreshing once
        /// they change.
        /// </summary>
        public void OnEndLocalize()
        {
        }
    }
}
