namespace UpdateCheck
{
    /// <summary>One update-list entry; FindUpdate fills every field.</summary>
    internal class UpdateInfo
    {
        internal string FileName;
        internal string FullPath;
        internal string Version;
        internal string ProductKey;
        internal bool IsAvailable;
    }
}
