/*
 * Decides whether a poker table is a fast-fold table by checking hand text markers and then a list
 * of lowercase table names that starts with built-in defaults. Construction first replaces the
 * defaults with a local file's lines, then queues a background download that refreshes that file.
 * The download writes the file only when the server copy is newer and small enough, then calls
 * LoadFromFile on FTPRushTables rather than on this list. The shared instance is created lazily on
 * first access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace IxreTro
{
    public class PartyFastForwardTable
    {
        private const String FASTFORWARD_TABLE_FILE_URL = "http://www.pokerstats.example/PartyFastForwardTables.txt";
        /// <summary>
        /// Relative path that is appended to the app data config folder, so the file sits three
        /// levels above it.
        /// </summary>
        private const String FASTFORWARD_TABLE_FILE = @"..\..\..\BelteLin\PartyFastForwardTables.txt";
        static PartyFastForwardTable _instance;
        private readonly List<String> _fastForwardTables;
        public PartyFastForwardTable()
        {
            _fastForwardTables = new List<String> { "supersonic", "bolt", "velocity", "rapid", "cobra" };
            LoadTableListFromFile();
            DownloadTableList();
        }

        public static PartyFastForwardTable Instance
        {
            get
            {
                if (_instance == null) _instance = new PartyFastForwardTable();
                return _instance;
            }
        }

        public Boolean IsFastForwardTable(String tableName)
        {
            return IsFastForwardTable(tableName, "");
        }

        /// <summary>
        /// Hand markers win over the name; otherwise the name is trimmed and lowercased, so " Bolt
        /// " matches "bolt". Hand must not be null.
        /// </summary>
        public Boolean IsFastForwardTable(String tableName, String Hand)
        {
            if (Hand.Contains(" fastforward ") || Hand.Contains(" FastForward ") || Hand.Contains(" Zap poker ")) return true;
            return _fastForwardTables.Contains(tableName.Trim().ToLower());
        }

        public static void DownloadTableList()
        {
            if (Configuration.DisableFTPRushTableListDownload) return;
            ThreadPool.QueueUserWorkItem(DownloadTableList_Worker);
        }

        public static void DownloadTableList_Worker(Object args)
        {
            // Only renames pool threads that have no name yet.
            if (Thread.CurrentThread.IsBackground && String.IsNullOrEmpty(Thread.CurrentThread.Name))
                Thread.CurrentThread.Name = "DownloadTableList_Worker";

            try
            {
                var req = WebRequest.Create(FASTFORWARD_TABLE_FILE_URL);
                var response = (HttpWebResponse)req.GetResponse();
                if (response.StatusCode != HttpStatusCode.OK) return;

                var fileName = FastForwardTableListFilename();
                if (File.Exists(fileName))
                {
                    // Stops when the local file is at least as new as the server's Last-Modified
                    // time.
                    if (response.LastModified <= File.GetLastWriteTime(fileName)) return;
                }

                var stream = response.GetResponseStream();
                var reader = new StreamReader(stream);
                var buffer = reader.ReadToEnd();
                reader.Close();
                stream.Close();
                response.Close();

                // A body over 1024 characters or containing the marker text is not saved.
                if (buffer.Contains("No Page Here") || buffer.Length > 1024)
                {
                    //invalid file
                    return;
                }

                File.WriteAllText(fileName, buffer, Encoding.UTF8);
                FTPRushTables.Instance().LoadFromFile();
            }
            catch (Exception)
            {
            }
        }

        private static String FastForwardTableListFilename()
        {
            return Path.Combine(CommonFunctions.AppDataConfigPath(), FASTFORWARD_TABLE_FILE);
        }

        internal void LoadTableListFromFile()
        {
            try
            {
                var fileName = FastForwardTableListFilename();
                if (!File.Exists(fileName)) return;
                var lines = File.ReadAllLines(fileName);
                // A file with fewer than three lines leaves the current list, for example the
                // defaults, in place.
                if (lines.Length < 3) return;
                // Cleared only after the read succeeded, so a read failure keeps the previous
                // names.
                _fastForwardTables.Clear();
                foreach (var line in lines)
                    _fastForwardTables.Add(line);
            }
            catch (Exception)
            {
            }
        }
    }
}
