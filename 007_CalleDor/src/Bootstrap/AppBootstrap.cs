namespace Bootstrap
{
    /// <summary>Start-up hook the controls call before building themselves; nothing needs preparing here.</summary>
    internal static class AppBootstrap
    {
        public static void Initialize() { }
    }
}
