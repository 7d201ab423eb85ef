using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using log4net;

namespace SitNGoWizard
{
    /// <summary>
    /// The program's licence and trial state. A fresh install starts a 30 day trial, recorded
    /// encrypted both in the data folder and in the registry (the earlier start wins, so deleting
    /// one copy does not restart the trial); an expired trial may be extended once by 15 days; a
    /// clock set back before the last run is an error. A licence is only ever confirmed by the
    /// licence server, which is not reachable here: no licence ID or key makes the state
    /// Registered.
    /// </summary>
    public static class LicenseManager
    {
        /// <summary>Ordered so that the states that run the program lie above Expired (BradeBexControl compares them).</summary>
        public enum State { Error, Expired, Trial, Registered }
        public enum ErrorCode { None, ServerConnection, SystemClock, InvalidLicense }

        public const int TRIAL_DAYS = 30;
        public const int EXTENSION_DAYS = 15;
        private const string REGISTRY_PATH = @"Software\In The Money\SitNGo Wizard\License";

        private static readonly ILog log = LogManager.GetLogger(typeof(LicenseManager));
        private static AppOptions s_appOptions;
        private static DateTime s_trialStart, s_lastRun;
        private static bool s_extended;

        public static State CurrentState { get; private set; } = State.Expired;
        public static ErrorCode CurrentErrorCode { get; private set; }
        public static int LicenseID { get; private set; } = -1;
        public static int ActiveDaysRemaining { get; private set; }
        public static string PreviousApplicationVersion { get; private set; } = string.Empty;

        public static bool IsValid
        {
            get { return State.Registered == CurrentState || (State.Trial == CurrentState && 0 < ActiveDaysRemaining); }
        }

        /// <summary>Lets AppOptions tell the designer from a running program.</summary>
        public static LicenseUsageMode UsageMode
        {
            get { return System.ComponentModel.LicenseManager.UsageMode; }
        }

        public static bool CanTrialBeExtended
        {
            get { return State.Expired == CurrentState && !s_extended && LicenseID < 0; }
        }

        private static LicenseFile[] Stores
        {
            get { return new LicenseFile[] { new LicenseFile(Path.Combine(Util.GetDataFolder(), "license.dat")), new LicenseRegistryFile(REGISTRY_PATH) }; }
        }

        public static void Initialize(Form parent, AppOptions appOptions)
        {
            s_appOptions = appOptions;
            DateTime now = DateTime.Now;
            s_trialStart = now;
            s_lastRun = DateTime.MinValue;
            s_extended = false;
            LicenseID = -1;
            PreviousApplicationVersion = string.Empty;
            foreach (LicenseFile store in Stores)
            {
                Read(store.Load());
            }
            CurrentErrorCode = ErrorCode.None;
            if (s_lastRun > now.AddHours(1))
            {
                CurrentState = State.Error;
                CurrentErrorCode = ErrorCode.SystemClock;
                ActiveDaysRemaining = 0;
                return;
            }
            s_lastRun = now;
            Update(now);
            Save();
        }

        public static void Reinitialize(Form parent)
        {
            Initialize(parent, s_appOptions);
        }

        /// <summary>Reads one stored record "licenseID|trialStart|extended|lastRun|version".</summary>
        private static void Read(string text)
        {
            string[] fields = (text ?? string.Empty).Split('|');
            if (5 != fields.Length)
            {
                return;
            }
            try
            {
                DateTime start = DateTime.Parse(fields[1], CultureInfo.InvariantCulture);
                DateTime lastRun = DateTime.Parse(fields[3], CultureInfo.InvariantCulture);
                LicenseID = Math.Max(LicenseID, int.Parse(fields[0], CultureInfo.InvariantCulture));
                if (start < s_trialStart) s_trialStart = start;
                if (lastRun > s_lastRun) s_lastRun = lastRun;
                s_extended |= bool.Parse(fields[2]);
                if (0 < fields[4].Length) PreviousApplicationVersion = fields[4];
            }
            catch (FormatException ex)
            {
                log.Warn(ex.Message);
            }
        }

        private static void Save()
        {
            string text = string.Join("|", LicenseID.ToString(CultureInfo.InvariantCulture),
                s_trialStart.ToString("o", CultureInfo.InvariantCulture), s_extended.ToString(),
                s_lastRun.ToString("o", CultureInfo.InvariantCulture), Application.ProductVersion);
            foreach (LicenseFile store in Stores)
            {
                store.Save(text);
            }
        }

        private static void Update(DateTime now)
        {
            int days = TRIAL_DAYS + (s_extended ? EXTENSION_DAYS : 0) - (int)(now.Date - s_trialStart.Date).TotalDays;
            ActiveDaysRemaining = Math.Max(0, days);
            CurrentState = 0 < ActiveDaysRemaining ? State.Trial : State.Expired;
            if (0 <= LicenseID)
            {
                ValidateLicense();
            }
        }

        public static void ExtendTrial()
        {
            if (!CanTrialBeExtended)
            {
                return;
            }
            s_extended = true;
            Update(DateTime.Now);
            Save();
        }

        /// <summary>
        /// A licence is confirmed only by the licence server, which cannot be reached: with a
        /// licence ID the state becomes Error (ServerConnection); without one the trial stands.
        /// </summary>
        public static void ValidateLicense()
        {
            if (0 <= LicenseID)
            {
                CurrentState = State.Error;
                CurrentErrorCode = ErrorCode.ServerConnection;
            }
        }

        /// <summary>The latest release list comes from the maker's server, not reachable here.</summary>
        public static string GetLastestRelease()
        {
            return string.Empty;
        }
    }
}
