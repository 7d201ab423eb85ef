// The advisor's own licence state (LicenseState.LicenseManager), missing from the repository, written from its
// callers. Nothing here grants a licence: Registered is only set by the callers from a validated licence,
// which the licensing library refuses, so the advisor stays unregistered.
using System;
using System.IO;

namespace LicenseState
{
    internal static class LicenseManager
    {
        /// <summary>The host's install folder (ends with a separator), where config/, the key and licence files live.</summary>
        internal static string InstallFolder = AppDomain.CurrentDomain.BaseDirectory;
        internal static string AppPath { get { return InstallFolder; } }
        internal static string KeyFilePath { get { return Path.Combine(InstallFolder, "config", "key.xml"); } }
        internal static string LicensePath { get { return Path.Combine(InstallFolder, "ZalvoTra.lic"); } }
        internal static string PendingLicensePath { get { return Path.Combine(InstallFolder, "ZalvoTra.lic.pending"); } }

        internal static string DbHost, DbPort, DbPipe, DbSuffix, DbName;
        internal static string DbUser = "postgres", DbPassword = "";

        internal static bool Registered;
        internal static bool PendingRegistration, PendingUpgrade;
        private static bool freeVersion = true, trial;
        private static string playerQuery = "";
        private static bool optimizedPlayer;

        internal static void SetFreeVersion(bool free) { freeVersion = free; }
        internal static void SetTrial(bool isTrial) { trial = isTrial; }
        internal static bool IsFullVersion() { return Registered && !freeVersion && !trial; }
        internal static bool IsActivated() { return IsFullVersion(); }
        internal static string GetLicenseText() { return Registered ? (trial ? "Trial" : freeVersion ? "Free" : "Full") : "Unregistered"; }
        internal static int GetLicenseValue() { return Registered ? (IsFullVersion() ? 2 : 1) : 0; }

        internal static void SetPlayerQuery(string query) { playerQuery = query; }
        internal static string GetPlayerQuery() { return playerQuery; }
        internal static void SetOptimizedPlayer(bool optimized) { optimizedPlayer = optimized; }
        internal static bool IsOptimizedPlayer() { return optimizedPlayer; }
        /// <summary>The host database is PostgreSQL unless a pipe (embedded database) is configured.</summary>
        internal static bool UsesPostgres() { return string.IsNullOrEmpty(DbPipe); }
        internal static bool IsLbServiceRunning() { return System.Diagnostics.Process.GetProcessesByName("LBService").Length > 0; }
    }
}
