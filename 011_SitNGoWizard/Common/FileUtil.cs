using System;
using System.IO;
using System.IO.Compression;

namespace SitNGoWizard.General
{
    /// <summary>
    /// Folders and files shared by the localization (004), the opponent models (012) and the program (011).
    /// </summary>
    public static class FileUtil
    {
        /// <summary>
        /// Returns the data folder where ITM files are kept and are guaranteed to be writeable.
        /// This points to a folder below the local application data folder, which is created if needed.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                // The folder is created on first use, so callers may write into it directly.
                string tempPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "In The Money") + Path.DirectorySeparatorChar;
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                return tempPath;
            }
        }

        /// <summary>The folder of the running program.</summary>
        public static string AppicationPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Returns the empirical opponent model folder below the program folder; its database is
        /// created on first use, so the folder is too.
        /// </summary>
        public static string OpponentModelingFolder
        {
            get
            {
                string folder = Path.Combine(AppicationPath, "Opponent Modeling");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        /// <summary>GZip-compresses src into dst.</summary>
        public static void CompressFile(string src, string dst)
        {
            using (FileStream input = File.OpenRead(src))
            using (FileStream output = File.Create(dst))
            using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
            {
                input.CopyTo(zip);
            }
        }

        /// <summary>
        /// The upload server is not part of this code (its account names are placeholders): nothing is
        /// sent and false is returned.
        /// </summary>
        public static bool UploadFileToWebServer(string file, string user, string password, bool compress, bool deleteAfter = false)
        {
            return false;
        }

        /// <summary>
        /// The download server is not part of this code (its account names are placeholders): nothing
        /// is fetched, so the file stays absent and false is returned.
        /// </summary>
        public static bool DownloadFileFromWebServer(string file, string user, string password, bool compressed, bool overwrite)
        {
            return false;
        }
    }
}
