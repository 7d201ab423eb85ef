using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Diagnostics2
{
    /// <summary>Reports a caught exception by writing it to the log; the program goes on.</summary>
    internal static class ErrorReporter
    {
        public static void Report(Exception ex) { Logging.ErrorLogger.Log("ERROR " + ex); }

        public static void JvC7p28tAW(Exception ex) { Report(ex); }
    }

    /// <summary>Tells whether a control is being shown by a forms designer rather than run.</summary>
    internal static class DesignModeChecker
    {
        public static bool FKus9E3fJc(Control control)
        {
            return LicenseManager.UsageMode == LicenseUsageMode.Designtime || (control.Site != null && control.Site.DesignMode);
        }
    }
}
