/*
 * Plain record of a file's path, name, extension, hash, version, read-only flag and size. All its
 * fields are internal to this assembly.
 */
using CalleDor._5;

namespace CalleDor._5
{
    class EFile
    {
        internal string FilePath;
        internal string FileName;
        internal string FileExtension;
        internal string FileHash;
        internal string FileVersion;
        internal bool IsReadOnly;
        /// <summary>
        /// Stored as long, so sizes beyond the int range fit.
        /// </summary>
        internal long FileSize;
    }
}
