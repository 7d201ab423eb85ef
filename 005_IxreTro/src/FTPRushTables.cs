/*
 * Keeps a dictionary of rush poker table definitions, keyed by table name, and reads it from an
 * XML file in the application's config folder. The first call to Instance creates the single
 * object and queues a background download. That download replaces the local file only when the
 * server copy is newer and contains a RushTables element, then reloads the dictionary.
 * GetTableList returns the cached dictionary and loads it from the file on first use. LoadFromFile
 * writes built-in defaults first if the file is missing. The worker thread and callers share the
 * static _instance and its _rushTables field, which the worker may replace at any time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using System.Threading;

namespace IxreTro
{
    /// <summary>
    /// Holds one table's name, seat count, betting type and poker variant. Only mbTrny can change
    /// after construction, because it is a public field.
    /// </summary>
    public class RushTable
    {
        #region Private
            private string tableName;
            /// <summary>
            /// Set to false by the constructor, and nothing in this file sets it to true.
            /// </summary>
            public bool mbTrny;
            private int tableSize;
            private PokerGameType pokerGameType;
            private PokerGame pokerGame;
        #endregion

        #region Public Properties
            public string TableName { get { return tableName; } }
            public int TableSize { get { return tableSize; } }
            public PokerGameType PokerGameType { get { return pokerGameType; } }
            public PokerGame PokerGame { get { return pokerGame; } }

        #endregion
            public RushTable(string TableName, int TableSize, PokerGameType PokerGameType, PokerGame PokerGame)
            {
                tableName = TableName;
                tableSize = TableSize;
                pokerGameType = PokerGameType;
                pokerGame = PokerGame;
                mbTrny = false;
            }
    }

    public class FTPRushTables
    {
        private static string RUSHTABLEFILE = "FTPRushTables.xml";
        private static string RUSHTABLEFILEURL = "http://www.rushtables.example/FTPRushTables.xml";
        /// <summary>
        /// Name fragments returned as-is by GetRushStrings.
        /// </summary>
        private static string[] aRushStrings = { " Rush ",
                                                 "(Rush)",
                                                 "Rush OD",
                                                 "Kitchen Sink",
                                                 "Super Turbo Sat to The BLT",
                                                 "FTOPS Event #3",
                                                 "FTOPS Event #12",
                                                 "FTOPS Event #20",
                                                 "FTOPS Event #26",
                                                 "FTOPS Event #32",
                                                 "FTOPS Event #41"
                                               };

        /// <summary>
        /// Returns the static array itself rather than a copy, so changes a caller makes to its
        /// elements are seen by every later caller.
        /// </summary>
        public static string[] GetRushStrings()
        {
            return aRushStrings;
        }

        #region Static & Constructors
            private static FTPRushTables _instance;
            /// <summary>
            /// Stays null until a load parses the whole file, and a failed load leaves the previous
            /// dictionary in place.
            /// </summary>
            private Dictionary<string, RushTable> _rushTables = null;

            public FTPRushTables()
            {}

            /// <summary>
            /// _instance is assigned before the download is queued. When the worker later calls
            /// Instance(), it therefore gets this same object and does not start a second download.
            /// </summary>
            public static FTPRushTables Instance()
            {
                if (_instance == null)
                {
                    _instance = new FTPRushTables();
                    FTPRushTables.DownloadTableList();
                } 
                return _instance;
            }
        #endregion

        #region PublicInterface
            public static Dictionary<string,RushTable> GetTableList()
            {
                // May return null if the file could not be written or parsed on the first load.
                return Instance().GetTableListInternal();
            }

            /// <summary>
            /// Once a dictionary is cached, it is returned without touching the file. Only a
            /// download refresh or an explicit LoadFromFile call replaces it.
            /// </summary>
            protected Dictionary<string, RushTable> GetTableListInternal()
            {
                if(_rushTables != null)
                    return _rushTables;

                LoadFromFile();
                return _rushTables;
            }
        #endregion

        public static void DownloadTableList()
        {
            // When the configuration flag is set, nothing is queued, and the table list comes only
            // from the local file or the defaults.
            if (!Configuration.DisableFTPRushTableListDownload)
                ThreadPool.QueueUserWorkItem(new WaitCallback(FTPRushTables.DownloadTableList_Worker), null);
        }

        #region private
            /// <summary>
            /// Runs on a thread-pool thread. Any failure, whether network, HTTP, file or parse, is
            /// caught below, and the existing file and dictionary are left unchanged.
            /// </summary>
            public static void DownloadTableList_Worker(object args)
            {
                // Names the pool thread only if it has no name yet, so a name set elsewhere is
                // kept.
                if (Thread.CurrentThread.IsBackground && string.IsNullOrEmpty(Thread.CurrentThread.Name))
                    Thread.CurrentThread.Name = "DownloadTableList_Worker";

                try
                {
                    WebRequest webRequest = WebRequest.Create(FTPRushTables.RUSHTABLEFILEURL);
                    HttpWebResponse httpResponse = (HttpWebResponse)webRequest.GetResponse();

                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        string filename = Path.Combine(CommonFunctions.AppDataConfigPath(), RUSHTABLEFILE);
                        // Downloads when there is no local file, or when the server's
                        // Last-Modified time is later than the local write time. WriteDefaultFile
                        // backdates its file, so any server copy modified after that timestamp
                        // replaces the defaults on the next run.
                        if (!File.Exists(filename) || (File.Exists(filename) && httpResponse.LastModified > File.GetLastWriteTime(filename)))
                        {//Only download the file if it exist online and is newer then the local file
                            Stream responseStream = httpResponse.GetResponseStream();
                            StreamReader streamReader = new StreamReader(responseStream);
                            String buffer = streamReader.ReadToEnd();
                            streamReader.Close();
                            responseStream.Close();
                            httpResponse.Close();

                            // A response without the RushTables root tag is dropped, so the local
                            // file is never overwritten with, for example, an error page.
                            if (buffer.Contains("<RushTables>"))
                            {//Only save the file if its not garbage
                                System.IO.File.WriteAllText(filename, buffer, Encoding.UTF8);
                                // Rebuilds the dictionary from the file just written, so callers
                                // of GetTableList see the new list without restarting.
                                Instance().LoadFromFile();
                            }
                        }
                    }
                }
                catch (Exception) { }

            }

            /// <summary>
            /// Parses every RushTable element into a new dictionary and swaps it in only at the
            /// end. If any element fails to parse, nothing changes.
            /// </summary>
            public void LoadFromFile()
            {
                Dictionary<string, RushTable> tempTablelist = new Dictionary<string, RushTable>();
                string filename = Path.Combine(CommonFunctions.AppDataConfigPath(), RUSHTABLEFILE);
                // If the file is absent, the defaults are written first. If that write fails, the
                // Load below throws, and the catch leaves _rushTables as it was.
                if(!RushTableFileExists())
                    WriteDefaultFile();

                try
                {
                     XmlDocument numDoc = new XmlDocument();
                     // With no resolver, external DTDs and entities referenced by the file are not
                     // fetched.
                     numDoc.XmlResolver = null;
                     numDoc.Load(filename);

                     XmlNodeList lineRushTables = numDoc.SelectNodes("//RushTable");
                     foreach (XmlNode node in lineRushTables)
                     {
                         // A missing Name, TableSize, GameType or PokerGame attribute throws here
                         // or below and aborts the whole load.
                         string sName = node.Attributes["Name"].Value.ToString();
                         // Trims a trailing parenthesised part: "Hermes (x)" becomes the key
                         // "Hermes".
                         if (sName.Contains(" ("))//special tournament only build before the time code
                             sName = sName.Substring(0, sName.IndexOf(" ("));

                         // A non-numeric TableSize makes int.Parse throw, which aborts the load
                         // just like a missing attribute.
                         int nTableSize = int.Parse(node.Attributes["TableSize"].Value.ToString());

                         string sGameType = node.Attributes["GameType"].Value.ToString();
                         string sPokerGame = node.Attributes["PokerGame"].Value.ToString();

                         // Any GameType other than the two listed, including misspellings, becomes
                         // RushNLHoldem.
                         PokerGameType eGameType = PokerGameType.RushNLHoldem;    
                            switch (sGameType)
                            {
                                case "RushLIMHoldem":        eGameType = PokerGameType.RushLIMHoldem; break;
                                case "RushPLHoldem":         eGameType = PokerGameType.RushPLHoldem;  break;
                            }

                         // Any PokerGame other than Omaha or OmahaHiLo becomes TexasHoldem.
                         PokerGame ePokerGame = PokerGame.TexasHoldem;    
                            switch (sPokerGame)
                            {
                                case "Omaha":        ePokerGame = PokerGame.Omaha; break;
                                case "OmahaHiLo":    ePokerGame = PokerGame.OmahaHiLo; break;
                            }

                         RushTable aRushTable = new RushTable(sName, nTableSize, eGameType, ePokerGame);

                         // The first entry with a given name wins. After trimming, "Hermes (a)"
                         // and "Hermes (b)" both map to "Hermes", so the second is dropped.
                         if (!tempTablelist.ContainsKey(sName))
                            tempTablelist.Add(sName, aRushTable);
                     }
                   
                     // The whole new dictionary is assigned in one step. A reader holding the old
                     // reference keeps a complete old list rather than a half-built one.
                     _rushTables = tempTablelist;
                }
                catch {
                
                }
            }

            /// <summary>
            /// Overwrites any existing file with the built-in list. Returns false if writing or
            /// setting the timestamp fails.
            /// </summary>
            public static bool WriteDefaultFile()
            {
                string buffer = @"<?xml version=""1.0"" encoding=""utf-8"" ?>
                    <RushTables>
                        <RushTable Name=""Hermes"" TableSize=""9"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Swiftly Tilting"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Thunderbolt"" TableSize=""6"" GameType=""RushLIMHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Sonic Boom"" TableSize=""9"" GameType=""RushLIMHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Adrenaline"" TableSize=""9"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Afterburner"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Flash"" TableSize=""9"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Mercury"" TableSize=""9"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Zoom"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Supercharger"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Accelerator"" TableSize=""6"" GameType=""RushPLHoldem"" PokerGame=""Omaha"" />
                        <RushTable Name=""Vroom"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""Omaha"" />
                        <RushTable Name=""Apollo"" TableSize=""9"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Dart"" TableSize=""6"" GameType=""RushLIMHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Warp Speed"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Velociraptor"" TableSize=""9"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Mach 10"" TableSize=""9"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Lightning"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Blur"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Speeding Bullet"" TableSize=""6"" GameType=""RushNLHoldem"" PokerGame=""TexasHoldem"" />
                        <RushTable Name=""Celerity"" TableSize=""9"" GameType=""RushPLHoldem"" PokerGame=""Omaha"" />
                        <RushTable Name=""Alacrity"" TableSize=""6"" GameType=""RushPLHoldem"" PokerGame=""Omaha"" />
                        <RushTable Name=""Lickety Split"" TableSize=""6"" GameType=""RushPLHoldem"" PokerGame=""OmahaHiLo"" />
                    </RushTables>
                    ";

                try{
                    string filename = Path.Combine(CommonFunctions.AppDataConfigPath(), RUSHTABLEFILE);
                    System.IO.File.WriteAllText(filename, buffer, Encoding.UTF8);
                    // Sets an old write time so that the comparison in DownloadTableList_Worker
                    // treats a served file as newer than these defaults.
                    DateTime fileDate = new DateTime(2010,1,1);
                    System.IO.File.SetLastWriteTime(filename, fileDate);
                    return true;
                }
                catch { return false; }
            }

            /// <summary>
            /// Checks only that the file exists, not that its contents are valid XML.
            /// </summary>
            public static bool RushTableFileExists()
            {
                return System.IO.File.Exists( Path.Combine(CommonFunctions.AppDataConfigPath(),RUSHTABLEFILE));
            }
            #endregion
    }
}
