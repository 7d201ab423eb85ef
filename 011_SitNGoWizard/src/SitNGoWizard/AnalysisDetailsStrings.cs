/*
 * Holds the user-visible text for an analysis-details view: headings, short column labels such as
 * "Range%" and "Eq%", and longer description sentences. Each string is a settable property marked
 * with LocalizedString, whose DefaultValue gives the English text. One shared object is reached
 * through Instance, and the class implements ILocalizable with begin and end hooks that do
 * nothing.
 */
using System;
using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    public class AnalysisDetailsStrings : ILocalizable
    {
        #region singleton
        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static AnalysisDetailsStrings _instance;
        public static AnalysisDetailsStrings Instance
        {
            get
            {
                // The object is created lazily on the first read, and every later read returns
                // that same object.
                if ( _instance == null )
                {
                    _instance = new AnalysisDetailsStrings();
                }
                return _instance;
            }
        }
        #endregion

        // analysis titles
        [LocalizedString(DefaultValue = "Analysis Details")]
        public string Title { get; set; }
        [LocalizedString(DefaultValue = "Hero Push")]
        public string HeroPushHeading { get; set; }
        [LocalizedString(DefaultValue = "Hero Fold")]
        public string HeroFoldHeading { get; set; }

        // headers
        [LocalizedString(DefaultValue = "Range%")]
        public string RangeLabel { get; set; }
        /// <summary>
        /// Short labels here pair with the longer descriptions further down, such as HoldLabel with
        /// HoldDescription and WinLabel with WinDescription.
        /// </summary>
        [LocalizedString(DefaultValue = "Hold%")]
        public string HoldLabel { get; set; }
        [LocalizedString(DefaultValue = "Prob%")]
        public string ProbabilityLabel { get; set; }
        [LocalizedString(DefaultValue = "Winner")]
        public string WinnerLabel { get; set; }
        [LocalizedString(DefaultValue = "Side Pot")]
        public string SidePotLabel { get; set; }
        [LocalizedString(DefaultValue = "Win%")]
        public string WinLabel { get; set; }
        [LocalizedString(DefaultValue = "Eq%")]
        public string EquityPercentLabel { get; set; }
        /// <summary>
        /// "Eq%" and "EqC" are separate labels for equity as a percentage and equity in chips.
        /// </summary>
        [LocalizedString(DefaultValue = "EqC")]
        public string EquityChipsLabel { get; set; }
        /// <summary>
        /// EquityDescription has no matching entry in the descriptions group below; it sits with
        /// the headers.
        /// </summary>
        [LocalizedString(DefaultValue = "Your equity when this event occurs")]
        public string EquityDescription { get; set; }
        [LocalizedString(DefaultValue = "Expand")]
        public string ExpandLabel { get; set; }
        [LocalizedString(DefaultValue = "Collapse")]
        public string CollapseLabel { get; set; }

        // other strings
        [LocalizedString(DefaultValue = "Player action")]
        public string PlayerActionDescription { get; set; }
        [LocalizedString(DefaultValue = "The player's hand range")]
        public string RangeDescription { get; set; }
        [LocalizedString(DefaultValue = "How often opponent gets a hand in his calling range")]
        public string HoldDescription { get; set; }
        [LocalizedString(DefaultValue = "Probability of this event happening")]
        public string ProbabilityDescription { get; set; }
        [LocalizedString(DefaultValue = "Winner of a showdown")]
        public string WinnerDescription { get; set; }
        [LocalizedString(DefaultValue = "Winner of the side pot")]
        public string SidePotDescription { get; set; }
        [LocalizedString(DefaultValue = "Probability of winning a showdown")]
        public string WinDescription { get; set; }

        #region ILocalizable Members

        /// <summary>
        /// Both hooks are empty, so this class does no setup or cleanup of its own around
        /// localization.
        /// </summary>
        public void OnBeginLocalize() { }
        public void OnEndLocalize() { }

        #endregion        
    }
}
