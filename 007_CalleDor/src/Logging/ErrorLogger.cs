using System;
using System.IO;

namespace Logging
{
    /// <summary>
    /// Appends time-stamped lines to the log file in the application folder
    /// (ZalvoTra_logfile.txt unless ClearLogFile names another), while AppSettings.LoggingEnabled is set.
    /// </summary>
    internal static class ErrorLogger
    {
        public static string LogFile = "ZalvoTra_logfile.txt";

        public static void ClearLogFile(string fileName, bool create)
        {
            LogFile = fileName;
            string path = Path.Combine(AppConfiguration.AppSettings.AppDirectory, fileName);
            if (File.Exists(path)) File.Delete(path);
            if (create) File.WriteAllText(path, "");
        }

        public static void Log(string text)
        {
            if (!AppConfiguration.AppSettings.LoggingEnabled) return;
            try { File.AppendAllText(Path.Combine(AppConfiguration.AppSettings.AppDirectory, LogFile), DateTime.Now.ToString("s") + " " + text + Environment.NewLine); }
            catch (IOException) { }
        }

        public static void AddLog(string text) { Log(text); }
        public static void LogInformation(string text) { Log(text); }
        public static void Write(string text) { Log(text); }
        public static void name_s(string text) { Log(text); }
        public static void sQLPSm0tcl(string text) { Log(text); }
    }
}
