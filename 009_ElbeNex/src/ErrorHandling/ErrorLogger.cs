using System;

namespace ErrorHandling
{
    /// <summary>Writes caught exceptions with the place they were caught to the plug-in log.</summary>
    internal static class ErrorLogger
    {
        internal static void Log(Exception ex, string where)
        {
            ElbeNex.Logger.Log("[ERROR] " + where + ": " + ex);
        }
    }
}
