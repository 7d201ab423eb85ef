/*
 * Holds two localizable strings, with fallback texts for a main window bitmap image and a forum
 * target, behind one lazily created shared instance, following the same pattern as the other
 * strings classes.
 */
namespace SitNGoWizard.Localization
{
    public class CopyToClipboardOptionsStrings : ILocalizable
    {
        private static CopyToClipboardOptionsStrings _instance;

        /// <summary>
        /// The first read creates the object, and every later read returns that same object.
        /// </summary>
        public static CopyToClipboardOptionsStrings Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CopyToClipboardOptionsStrings();
                }

                return _instance;
            }
        }

        [LocalizedString(DefaultValue = "Main window bitmap image")]
        public string MainWindowBitmapImage { get; set; }

        [LocalizedString(DefaultValue = "2+2 Forums")]
        public string TwoPlusTwoForums { get; set; }

        #region ILocalizable Members

        /// <summary>
        /// Both hooks are empty, so they leave the object unchanged.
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
