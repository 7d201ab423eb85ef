/*
 * Holds a category heading and a set of labels whose default texts each read as a site name
 * followed by "default tournament structure". Each is a read-write string property tagged with
 * LocalizedString, and the English default text is set in the attribute's DefaultValue. One shared
 * object is reached through Instance, which creates it on first read and returns that same object
 * afterwards. The properties have no initializer, so each stays null until some code assigns it;
 * this class never copies the attribute text into them itself. OnBeginLocalize and OnEndLocalize
 * meet the ILocalizable contract and do nothing here.
 */
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    public class DefaultTournamentStructureOptions : ILocalizable
    {
        #region Singleton
        /// <summary>
        /// Backing store for the shared object. It is null until Instance is first read, and this
        /// class never resets it.
        /// </summary>
        private static DefaultTournamentStructureOptions _instance = null;

        /// <summary>
        /// Every read after the first returns the same object, so a value assigned through one
        /// caller is seen by every other caller of Instance.
        /// </summary>
        public static DefaultTournamentStructureOptions Instance
        {
            get
            {
                // The object is built here on first access, not when the type loads, so merely
                // referring to the class creates nothing.
                if (_instance == null)
                {
                    _instance = new DefaultTournamentStructureOptions();
                }

                return _instance;
            }
        }
        #endregion
    
        /// <summary>
        /// Heading for the group these labels belong to. Its default text begins with a number,
        /// which is kept as part of the string.
        /// </summary>
        [LocalizedString(DefaultValue = "3. Default Tournament Structures")]
        public string Category
        {
            get;
            set;
        }

        /// <summary>
        /// Every label from here down has the same shape: a read-write string whose attribute
        /// default names a site and then the phrase. Adding a site means adding one more property
        /// of this shape, because nothing else in this class lists them.
        /// </summary>
        [LocalizedString(DefaultValue = "AbsolutePoker default tournament structure")]
        public string AbsolutePokerDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "BetfairPoker default tournament structure")]
        public string BetfairPokerDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "BodogPoker default tournament structure")]
        public string BodogPokerDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "CakePoker default tournament structure")]
        public string CakePokerDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "MergePoker default tournament structure")]
        public string MergePokerDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "CryptoLogic default tournament structure")]
        public string CryptoLogicDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Entraction default tournament structure")]
        public string EntractionDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Everest default tournament structure")]
        public string EverestDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "FullTilt default tournament structure")]
        public string FullTiltDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "GiocoDigitale default tournament structure")]
        public string GiocoDigitaleDefaultTournamentStructure
        {
            get;
            set;
        }        
        
        [LocalizedString(DefaultValue = "IPNPoker default tournament structure")]
        public string IPNPokerDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "MicroGaming default tournament structure")]
        public string MicroGamingDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "OnGame default tournament structure")]
        public string OnGameDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Pacific default tournament structure")]
        public string PacificDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Party default tournament structure")]
        public string PartyDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "PKR default tournament structure")]
        public string PKRDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "PokerStars default tournament structure")]
        public string PokerStarsDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Titan default tournament structure")]
        public string TitanDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "UltimateBet default tournament structure")]
        public string UltimateBetDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "Winamax default tournament structure")]
        public string WinamaxDefaultTournamentStructure
        {
            get;
            set;
        }

        [LocalizedString(DefaultValue = "WPEX default tournament structure")]
        public string WPEXDefaultTournamentStructure
        {
            get;
            set;
        }
        
        /// <summary>
        /// Required by ILocalizable and left empty, so this hook has no effect for this class
        /// whenever it is called.
        /// </summary>
        public void OnBeginLocalize()
        {
        }

        /// <summary>
        /// Also empty. No derived state depends on these strings, so there is nothing to rebuild
        /// after they change.
        /// </summary>
        public void OnEndLocalize()
        {
        }
    }
}
