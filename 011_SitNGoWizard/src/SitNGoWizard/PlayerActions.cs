/*
 * Supplies the localizable display names for player actions, from None through Fold, Check, Call,
 * Bet, Raise, Raise to, Reraise and Push, each with an English default on its LocalizedString
 * attribute. Instance is created lazily on first read and shared afterwards, and the empty
 * ILocalizable hooks mean no extra work surrounds localization.
 */
#region Using directives

using SitNGoWizard.Localization;

#endregion

namespace SitNGoWizard
{
    public class PlayerActions : ILocalizable
    {
        #region Member variables

        /// <summary>
        /// Null until Instance is first read, then reused by every later read.
        /// </summary>
        private static PlayerActions _instance;

        #endregion

        #region Properties

        public static PlayerActions Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PlayerActions();
                }
                return _instance;
            }
        }

        #region Localizable strings

        /// <summary>
        /// The default text sits in attribute metadata, so the property itself is null until
        /// assigned.
        /// </summary>
        [LocalizedString(DefaultValue = "None")]
        public string None { get; set; }
        [LocalizedString(DefaultValue = "Fold")]
        public string Fold { get; set; }
        [LocalizedString(DefaultValue = "Check")]
        public string Check { get; set; }
        [LocalizedString(DefaultValue = "Call")]
        public string Call { get; set; }
        [LocalizedString(DefaultValue = "Bet")]
        public string Bet { get; set; }
        [LocalizedString(DefaultValue = "Raise")]
        public string Raise { get; set; }
        [LocalizedString(DefaultValue = "Raise to")]
        public string RaiseTo { get; set; }
        [LocalizedString(DefaultValue = "Reraise")]
        public string Reraise { get; set; }
        [LocalizedString(DefaultValue = "Push")]
        public string Push { get; set; }

        #endregion

        #endregion

        #region Public methods

        /// <summary>
        /// Both hooks are empty; they exist only to satisfy ILocalizable.
        /// </summary>
        public void OnBeginLocalize()
        {
        }

        public void OnEndLocalize()
        {
        }

        #endregion
    }
}
