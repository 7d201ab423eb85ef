namespace Sessions
{
    /// <summary>
    /// Counts the busy sections under way (chart building, panel loads, label updates); each
    /// opening call is paired with its closing one.
    /// </summary>
    internal static class SessionTracker
    {
        internal static int Busy;

        internal static bool IsBusy { get { return Busy > 0; } }

        internal static void Start() { Busy++; }
        internal static void Stop() { if (Busy > 0) Busy--; }
        internal static void Suspend() { Start(); }
        internal static void Resume() { Stop(); }
        internal static void BeginActivity() { Start(); }
        internal static void EndActivity() { Stop(); }
    }
}
