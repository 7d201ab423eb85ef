/*
 * Keeps application-wide settings in static fields that any code can read or change, with no
 * locking. The static constructor runs before the first access and sets the defaults: logging on,
 * extended and compact modes off, not running, and five XML file paths built from the folder of
 * the executing assembly. The folder fields, SchemaName and the trace and test flags keep their
 * type defaults (null or false) until other code assigns them.
 */
using System.Windows.Forms;
using BelteLin;
using Npgsql;
using System.IO;
using ZedGraph;
using System.Web;
namespace AppConfiguration
{
    internal static class AppSettings
    {
        public static bool LoggingEnabled;

        private static bool isExtended;

        private static bool isCompact;

        public static string ExportFolder;

        public static string BackupFolder;

        public static string TempFolder;

        public static string ArchiveFolder;

        public static string DownloadFolder;

        public static string AppDirectory;

        public static string ConfigFilePath;

        public static string ManifestFilePath;

        public static string PackageFilePath;

        public static string ResourceFilePath;

        public static string StateFilePath;

        public static bool IsTraceEnabled;

        public static bool IsTestMode;

        // Set with IsExtended from the licence: true for a trial licence.
        public static bool IsTrial;

        private static string schemaName;

        private static bool isRunning;

        /// <summary>
        /// Null until set, and ReportRecord.LoadReports lower-cases it to build its site filter, so
        /// it must be assigned before that call.
        /// </summary>
        public static string SchemaName
        {
            get { return schemaName; }
            set { schemaName = value; }
        }

        public static bool IsRunning
        {
            get { return isRunning; }
            set { isRunning = value; }
        }

        internal static bool IsExtended
        {
            get { return isExtended; }
            set { isExtended = value; }
        }

        internal static bool IsCompact
        {
            get { return isCompact; }
            set { isCompact = value; }
        }

        static AppSettings()
        {
            LoggingEnabled = true;
            isExtended = false;
            isCompact = false;
            // Uses the assembly's location rather than the working directory, so the XML files are
            // found beside the program however it is started.
            AppDirectory = Path.GetDirectoryName(global::System.Reflection.Assembly.GetExecutingAssembly().Location);
            // Each path is computed once here; assigning AppDirectory later does not change these
            // paths.
            ConfigFilePath = Path.Combine(AppDirectory, "Connections.xml");
            ManifestFilePath = Path.Combine(AppDirectory, "Databases.xml");
            PackageFilePath = Path.Combine(AppDirectory, "hhFileConversion.xml");
            ResourceFilePath = Path.Combine(AppDirectory, "reloadFile.xml");
            StateFilePath = Path.Combine(AppDirectory, "storedParameters.xml");
            isRunning = false;
        }
    }
}
