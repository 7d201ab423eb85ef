/*
 * Holds process-wide registration state in static members: status flags, product and message
 * strings, and file paths built under the folder of the executing assembly. License key, demo
 * mode, expired and registered sit in private fields reached through get and set methods or the
 * Registered property, while the other values are public fields that any code can set directly.
 */
using System.IO;
using System.Windows.Forms;
using BelteLin;
using System.Reflection;
using ZaltaVex.Licensing.v3;

namespace Registration
{
    static class RegistrationState
    {
        #region Variable

        public static bool Activated = false;
        static bool registered = false;
        static bool expired = false;
        public static string ProductName;
        public static string ProductVersion;
        public static string TrialMessage;
        public static string PurchaseUrl;
        public static string ActivationUrl;
        /// <summary>
        /// Static initializers run in declaration order, so AppDirectory must stay above the three
        /// paths; placed below them, it would still be null and each path would hold only its
        /// suffix.
        /// </summary>
        public static string AppDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        public static string LicenseFilePath = AppDirectory + Localization.StringTable.Get(545236);
        public static string SettingsFilePath = AppDirectory + Localization.StringTable.Get(545254);
        public static string BackupFilePath = AppDirectory + Localization.StringTable.Get(545272);
        public static bool Verified;
        public static bool Online;
        public static bool Checked = false;

        static string licenseKey;
        static bool demoMode = false;
        #endregion

        #region EngineID

        static public string GetLicenseKey()
        {
            // Returns null until SetLicenseKey has been called.
            return licenseKey;
        }

        static public void SetLicenseKey(string value)
        {
            licenseKey = value;
        }

        static public bool GetDemoMode()
        {
            return demoMode;
        }

        static public void SetDemoMode(bool value)
        {
            demoMode = value;
        }

        static public bool Registered
        {
            get { return registered; }
            set { registered = value; }
        }

        /// <summary>
        /// expired starts false and only SetExpired changes it.
        /// </summary>
        static public bool GetExpired()
        {
            return expired;
        }

        static public void SetExpired(bool value)
        {
            expired = value;
        }

        #endregion
    }
}
