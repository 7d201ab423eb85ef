using SitNGoWizard.Localization;

namespace SitNGoWizard
{
    /// <summary>
    /// Each property carries its English label as the attribute's DefaultValue. The properties keep
    /// public setters, so each label can be replaced with translated text at run time.
    /// </summary>
    public class AnalysisOptionsStrings : ILocalizable
    {
        private static AnalysisOptionsStrings _instance;
        /// <summary>
        /// This is the shared copy. The class still has the implicit public constructor, so other
        /// copies can be created, and they do not share this copy's text.
        /// </summary>
        public static AnalysisOptionsStrings Instance
        {
            get
            {
                // Created on the first read rather than when the type loads, so the strings object
                // does not exist until a caller asks for it.
                if (_instance == null)
                    _instance = new AnalysisOptionsStrings();
                // Every later read returns this same object, so text assigned to its properties is
                // seen by every caller that reads them through Instance.
                return _instance;
            }
        }

        #region Properties
        /// <summary>
        /// Category (2. Analaysis)
        /// </summary>
        [LocalizedString(DefaultValue = "2. Analysis")]
        public string Category { get; set; }

        /// <summary>
        /// Edge multiplier
        /// </summary>
        [LocalizedString(DefaultValue = "Edge multiplier")]
        public string EdgeMultiplier { get; set; }

        /// <summary>
        /// Minimum edge
        /// </summary>
        [LocalizedString(DefaultValue = "Minimum edge")]
        public string MinimumEdge { get; set; }

        /// <summary>
        /// Maximum edge
        /// </summary>
        [LocalizedString(DefaultValue = "Maximum edge")]
        public string MaximumEdge { get; set; }

        /// <summary>
        /// Maximum qualified stack size
        /// </summary>
        [LocalizedString(DefaultValue = "Maximum qualified stack size")]
        public string MaximumQualifiedStackSize { get; set; }

        /// <summary>
        /// Opponent looseness
        /// </summary>
        [LocalizedString(DefaultValue = "Opponent looseness")]
        public string OpponentLooseness { get; set; }

        /// <summary>
        /// Default opponent model
        /// </summary>
        [LocalizedString(DefaultValue = "Default opponent model")]
        public string DefaultOpponentModel { get; set; }

        /// <summary>
        /// Minimum opponent open range
        /// </summary>
        [LocalizedString(DefaultValue = "Minimum opponent open range")]
        public string MinimumOpponentOpenRange { get; set; }

        /// <summary>
        /// Maximum opponent open range
        /// </summary>
        [LocalizedString(DefaultValue = "Maximum opponent open range")]
        public string MaximumOpponentOpenRange { get; set; }

        /// <summary>
        /// Minimum opponent call one range
        /// </summary>
        [LocalizedString(DefaultValue = "Minimum opponent call one push range")]
        public string MinimumOpponentCall1Range { get; set; }

        /// <summary>
        /// Maximum opponent call one range
        /// </summary>
        [LocalizedString(DefaultValue = "Maximum opponent call one pus range")]
        public string MaximumOpponentCall1Range { get; set; }

        /// <summary>
        /// Minimum opponent call two pushes range
        /// </summary>
        [LocalizedString(DefaultValue = "Minimum opponent call two pushes range")]
        public string MinimumOpponentCall2Range { get; set; }

        /// <summary>
        /// Maximum opponent call two pushes range
        /// </summary>
        [LocalizedString(DefaultValue = "Maximum opponent call two pushes range")]
        public string MaximumOpponentCall2Range { get; set; }

        /// <summary>
        /// Stack size warning
        /// </summary>
        [LocalizedString(DefaultValue = "Stack size warning")]
        public string StackSizeWarning { get; set; }

        /// <summary>
        /// Simulate future games
        /// </summary>
        [LocalizedString(DefaultValue = "Simulate future games")]
        public string SimulateFutureGames { get; set; }

        /// <summary>
        /// Empirical opponent modeling
        /// </summary>
        [LocalizedString(DefaultValue = "Empirical opponent modeling")]
        public string EmpiricalOpponentModeling { get; set; }

        /// <summary>
        /// Equity model
        /// </summary>
        [LocalizedString(DefaultValue = "Equity model")]
        public string EquityModel { get; set; }

        /// <summary>
        /// Show analysis details
        /// </summary>
        [LocalizedString(DefaultValue = "Show analysis details")]
        public string ShowAnalysisDetails { get; set; }

        #endregion Properties

        #region ILocalizable Members

        /// <summary>
        /// Left empty. The class holds nothing but the label properties, so nothing has to be
        /// prepared here.
        /// </summary>
        public void OnBeginLocalize()
        {
        }

        /// <summary>
        /// Left empty for the same reason: there is no derived state to rebuild from the labels.
        /// </summary>
        public void OnEndLocalize()
        {
        }

        #endregion
    }
}
