// The advisor's own support classes, missing from the repository, written from their callers.
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace StringLookup
{
    /// <summary>The hidden string table: only a placeholder built from the id (usable as an XML name).</summary>
    internal static class StringTable
    {
        internal static string Get(int id) { return "str" + id; }
        internal static string FYqtlkQS2E(int id) { return Get(id); }
    }
}

namespace Translations
{
    public enum Languages { English, French, Italian, Russian, Spanish, German, Dutch }
}

namespace Formatting
{
    internal static class ConfigReader
    {
        internal static string SerialKeyTag = "SerialKey";
        // No translation tables ship: texts stay as given.
        internal static string Translate(string text) { return text; }
        internal static string GetText(string key) { return key; }
        internal static string Lookup(string key) { return key; }
        internal static string Normalize(string text) { return text == null ? null : text.Trim(); }
        internal static Translations.Languages GetLanguage() { return Translations.Languages.English; }

        /// <summary>Text between start and end (to the end of data when end is empty); "" when start is missing.</summary>
        internal static string ExtractBetween(string data, string start, string end, bool includeTags)
        {
            int i = data.IndexOf(start);
            if (i == -1) return "";
            int from = i + start.Length;
            int to = end.Length == 0 ? data.Length : data.IndexOf(end, from);
            if (to == -1) return "";
            return includeTags ? data.Substring(i, to + end.Length - i) : data.Substring(from, to - from);
        }

        internal static string ReadValue(string path, string tag)
        {
            return ExtractBetween(File.ReadAllText(path), "<" + tag + ">", "</" + tag + ">", false);
        }
    }
}

namespace Locale
{
    /// <summary>Switches the thread to the invariant culture while numbers are formatted and parsed.</summary>
    internal static class CultureHelper
    {
        private static CultureInfo systemCulture = Thread.CurrentThread.CurrentCulture;
        internal static void ReadSystemLocale() { systemCulture = Thread.CurrentThread.CurrentCulture; }
        internal static void ApplyLocaleOverride() { Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture; }
        internal static void RestoreLocale() { Thread.CurrentThread.CurrentCulture = systemCulture; }
    }
}

namespace Diagnostics2
{
    internal static class ErrorReporter
    {
        internal static void Report(Exception ex, string where) { Logger.Log(where + ": " + ex); }
        internal static void Log(Exception ex, string where) { Report(ex, where); }
        internal static void Handle(Exception ex) { Report(ex, ""); }
        // The forms shared with 007 (CalleDor.5Limit) report this way.
        internal static void Report(Exception ex) { Report(ex, ""); }
    }
}

/// <summary>The log file in the temp folder.</summary>
internal static class Logger
{
    internal static string LogPath = Path.Combine(Path.GetTempPath(), "ZalvoTra.log");
    internal static void AppendToLogFile(string text, bool append)
    {
        try { using (StreamWriter w = new StreamWriter(LogPath, append)) w.WriteLine(DateTime.Now + " " + text); } catch { }
    }
    internal static void Log(string text) { AppendToLogFile(text, true); }
    internal static void Write(string text) { Log(text); }
    internal static void Info(string text) { Log(text); }
    internal static void LogError(string text) { Log(text); }
}

namespace CalleDor.Container
{
    internal static class Logger
    {
        internal static void LogError(string text) { global::Logger.LogError(text); }
    }
}

/// <summary>Where the advisor keeps its settings, and whether it runs inside a designer.</summary>
internal static class DesignTimeGuard
{
    internal static bool GlobalDebug;
    internal static bool bIsPro;
    internal static string PATH_ZALVOTRAPRO = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalvoTra");
    internal static string PATH_USER_SAVE = PATH_ZALVOTRAPRO;
    internal static string PATH_SAVED_SETTINGS = Path.Combine(PATH_ZALVOTRAPRO, "settings.xml");
    internal static bool IsDesignTime(Control c) { return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (c.Site != null && c.Site.DesignMode); }
    internal static bool CanRun(Control c) { return !IsDesignTime(c); }
}

internal static class WindowHelper
{
    [DllImport("user32.dll")] private static extern bool SetForegroundWindow(IntPtr hWnd);
    [DllImport("user32.dll")] private static extern bool ShowWindowAsync(IntPtr hWnd, int cmd);
    internal static void BringToFront(IntPtr hWnd) { SetForegroundWindow(hWnd); }
    internal static void ShowWindow(IntPtr hWnd) { ShowWindowAsync(hWnd, 5); SetForegroundWindow(hWnd); }
}
