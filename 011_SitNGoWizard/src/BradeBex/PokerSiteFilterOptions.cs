/*
 * Holds the display text for a poker-site filter settings category: a category title plus one
 * string per site, each tagged with a LocalizedString attribute whose DefaultValue supplies the
 * English wording. The properties are captions, not on/off filter state, since every one is a
 * string. A single shared object is handed out through Instance, and the ILocalizable hooks it
 * implements do no work.
 */
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    public class PokerSiteFilterOptions : ILocalizable
    {
        /// <summary>
        /// Backing field for the shared object; stays null until Instance is first read.
        /// </summary>
        private static PokerSiteFilterOptions m_Instance;
        public static PokerSiteFilterOptions Instance
        {
            get
            {
                // The first read creates the object, and every later read returns that same
                // object, so text set on it is seen by all callers.
                if (m_Instance == null)
                {
                    m_Instance = new PokerSiteFilterOptions();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// The "4." numbering is part of the default text itself, not computed.
        /// </summary>
        [LocalizedString(DefaultValue = "4. Poker Site Filters")]
        public string Category { get; set; }

        /// <summary>
        /// Each Show property holds the caption for one site's filter; the setter allows the
        /// default English text to be replaced at run time.
        /// </summary>
        [LocalizedString(DefaultValue = "Show Absolute Poker")]
        public string ShowAbsolutePoker { get; set; }
        [LocalizedString(DefaultValue = "Show Betfair Poker")]
        public string ShowBetfairPoker { get; set; }
        [LocalizedString(DefaultValue = "Show Bodog Poker")]
        public string ShowBodogPoker { get; set; }
        [LocalizedString(DefaultValue = "Show Cake Poker")]
        public string ShowCakePoker { get; set; }
        [LocalizedString(DefaultValue = "Show Merge Poker")]
        public string ShowMergePoker { get; set; }
        [LocalizedString(DefaultValue = "Show CryptoLogic Poker")]
        public string ShowCryptoLogicPoker { get; set; }
        [LocalizedString(DefaultValue = "Show Entraction Poker")]
        public string ShowEntractionPoker { get; set; }
        [LocalizedString(DefaultValue = "Show Everest Poker")]
        public string ShowEverestPoker { get; set; }
        [LocalizedString(DefaultValue = "Show FullTilt Poker")]
        public string ShowFullTiltPoker { get; set; }
        [LocalizedString(DefaultValue = "Show GiocoDigitale Poker")]
        public string ShowGiocoDigitalePoker { get; set; }
        [LocalizedString(DefaultValue = "Show IPN Poker")]
        public string ShowIPNPoker { get; set; }
        [LocalizedString(DefaultValue = "Show OnGameNetwork")]
        public string ShowOnGameNetwork { get; set; }
        [LocalizedString(DefaultValue = "Show MicroGaming")]
        public string ShowMicroGaming { get; set; }
        [LocalizedString(DefaultValue = "Show Pacific Poker")]
        public string ShowPacificPoker { get; set; }
        [LocalizedString(DefaultValue = "Show OldParty Poker")]
        public string ShowOldPartyPoker { get; set; }
        [LocalizedString(DefaultValue = "Show Party Poker")]
        public string ShowPartyPoker { get; set; }
        [LocalizedString(DefaultValue = "Show PKR")]
        public string ShowPKR { get; set; }
        [LocalizedString(DefaultValue = "Show PokerStars")]
        public string ShowPokerStars { get; set; }
        [LocalizedString(DefaultValue = "Show Titan Poker")]
        public string ShowTitanPoker { get; set; }
        [LocalizedString(DefaultValue = "Show Ultimate Bet")]
        public string ShowUltimateBet { get; set; }
        [LocalizedString(DefaultValue = "Show Winamax")]
        public string ShowWinamax { get; set; }
        [LocalizedString(DefaultValue = "Show World Poker Exchange")]
        public string ShowWorldPokerExchange { get; set; }

        /// <summary>
        /// Both hooks are empty, so nothing extra happens on this object before or after its
        /// strings are localized.
        /// </summary>
        public void OnBeginLocalize() {}
        public void OnEndLocalize() {}
    }
}
