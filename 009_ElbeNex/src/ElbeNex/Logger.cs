/*
 * Writes timestamped lines to a log file beside the executable; LogIsOn gates every write, and
 * LogAdvanced writes only when AdvancedLogIsOn is also set.
 */
#nullable disable
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ElbeNex
{
    public class Logger
    {
        public static bool LogIsOn = true;
        public static bool AdvancedLogIsOn = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Log(string message) => WriteToLogFile(message, true);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogAdvanced(string message) { if (AdvancedLogIsOn) WriteToLogFile(message, true); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteToLogFile(string message, bool append)
        {
            if (!LogIsOn) return;
            try
            {
                string logFile = Application.ExecutablePath;
                // Keeps the path up to and including the last match of a table string; with no
                // match, LastIndexOf gives -1, so only the appended table strings remain.
                logFile = logFile.Substring(0, logFile.LastIndexOf(Localization.StringTable.Get(33382)) + 1) +
                          Localization.StringTable.Get(33388);
                logFile += Localization.StringTable.Get(33402);

                // An append value of false truncates the file; the writer is reopened and closed
                // on each call, and any exception is swallowed.
                var sw = new StreamWriter(logFile, append);
                DateTime now = DateTime.Now;
                sw.WriteLine(Localization.StringTable.Get(33418) + now.ToShortDateString() + Localization.StringTable.Get(33424) +
                             now.ToLongTimeString() + Localization.StringTable.Get(33430) + message);
                sw.Close();
            }
            catch (Exception) { }
        }
    }
}
