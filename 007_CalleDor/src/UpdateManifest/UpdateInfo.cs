/*
 * Holds one update entry built by UpdateChecker.FindUpdate: file name and path, version text,
 * product key and availability.
 */
using System;

namespace UpdateManifest
{
    internal class UpdateInfo
    {
        internal string FileName;
        internal string FullPath;
        internal string Version;
        internal string Description;
        internal string ProductKey;
        internal bool IsAvailable;
        internal long SizeBytes;
    }
}
