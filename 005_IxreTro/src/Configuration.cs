/*
 * Holds the application's settings in static fields that start with built-in defaults and are
 * exposed through read-only or read-write properties. ReadConfigurationFile loads the XML file
 * Config\BelteLin.Config under the application path and overwrites each field whose setting name
 * it recognises, so callers see defaults until InitializeConfiguration or ReadConfigurationFile
 * has run. Several settings are packed strings: ObservedHand_* properties split one
 * comma-separated value by position, and AutoImportFolderAsList splits the folder list into lines.
 * Parsing runs under the en-US culture, and any exception during loading is swallowed, so a bad
 * entry leaves the remaining settings at their earlier values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;

namespace IxreTro
{

    /// <summary>
    /// All members are static, so every caller shares one set of values, and the setters and
    /// ReadConfigurationFile change it for the whole process without any locking.
    /// </summary>
    public static class Configuration
    {
        #region Properties

        public static bool DisableFTPRushTableListDownload
        {
            get
            {
                return disableFTPRushTableListDownload;
            }
        }

        public static string AutoRateSelectSettings
        {
            get
            {
                return autoRateSelectSettings;
            }
        }

        public static Boolean AllowNegativeRake
        {
            get
            {
                return allowNegativeRake;
            }
        }
        
        private static bool disableFTPRushTableListDownload = false;
        /// <summary>
        /// Returned whole by AutoRateSelectSettings; nothing in this class splits or checks its
        /// three comma-separated fields.
        /// </summary>
        private static string autoRateSelectSettings = "1,0,0";
        private static bool allowNegativeRake = false;
        /// <summary>
        /// Default used until the file is read; 15 is also what ReadConfigurationFile falls back to
        /// when the ArchiveHandTime entry parses neither as an integer nor as a decimal.
        /// </summary>
        private static int archiveHandTime = 15;
        private static bool williamHillAlternateDateFormat = false;
        private static bool ftpDealtRake = false;
        private static bool dailyCompiledStats = true;

        public static int ArchiveHandTime
        {
            get
            {
                return archiveHandTime;
            }
        }

        /// <summary>
        /// The setter changes the value only in memory; nothing in this class writes settings back
        /// to the configuration file.
        /// </summary>
        public static bool WilliamHillAlternateDateFormat
        {
            get
            {
                return williamHillAlternateDateFormat;
            }
            set
            {
                williamHillAlternateDateFormat = value;
            }
        }

        public static bool FTPDealtRake
        {
            get
            {
                return ftpDealtRake;
            }
        }

        public static Boolean DailyCompiledStats
        {
            get
            {
                return dailyCompiledStats;
            }
        }

        public static string ConnectionString
        {
            get
            {
                return "DATABASE=" + currentDatabase + ";" + connectionString.Replace("localhost","127.0.0.1");
            }
        }

        public static string CurrentDatabase
        {
            get
            {
                return currentDatabase;
            }
        }

        public static bool DisableHeroStatsInHUD
        {
            get
            {
                return false;
            }
        }

        public static string ObservedHandHistorySettings
        {
            get
            {
                return observedHandHistorySettings;
            }
        }

        /// <summary>
        /// Each ObservedHand_* property splits the whole settings string again on every call and
        /// takes one field by position, so the stored string must keep at least as many fields as
        /// the highest index read, or the access throws IndexOutOfRangeException.
        /// </summary>
        public static string ObservedHand_Save
        {
            get
            {
                // With the default string, field 0 is "ALL".
                return observedHandHistorySettings.Split(new Char[] { ',' })[0];
            }
        }

        public static string ObservedHand_LimitCashBBs
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[1];
            }
        }

        public static string ObservedHand_LimitCashSawFlop
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[2];
            }
        }

        public static string ObservedHand_LimitCashSawShowdown
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[3];
            }
        }

        public static string ObservedHand_NoLimitCashBBs
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[4];
            }
        }

        public static string ObservedHand_NoLimitCashSawFlop
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[5];
            }
        }

        public static string ObservedHand_NoLimitCashSawShowdown
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[6];
            }
        }

        public static string ObservedHand_LimitTourneyBBs
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[7];
            }
        }

        public static string ObservedHand_LimitTourneyChips
        {
            get
            {
                // With the default string, field 8 is "600".
                return observedHandHistorySettings.Split(new Char[] { ',' })[8];
            }
        }

        public static string ObservedHand_LimitTourneySawFlop
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[9];
            }
        }

        public static string ObservedHand_LimitTourneySawShowdown
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[10];
            }
        }

        public static string ObservedHand_NoLimitTourneyBBs
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[11];
            }
        }

        public static string ObservedHand_NoLimitTourneyChips
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[12];
            }
        }

        public static string ObservedHand_NoLimitTourneySawFlop
        {
            get
            {
                return observedHandHistorySettings.Split(new Char[] { ',' })[13];
            }
        }

        public static string ObservedHand_NoLimitTourneySawShowdown
        {
            get
            {
                // Field 14 is the last, so this property needs all 15 comma-separated fields; the
                // default ends with "True" here.
                return observedHandHistorySettings.Split(new Char[] { ',' })[14];
            }
        }

        public static string HeroPlayerIDs
        {
            get
            {
                return heroPlayerIDs;
            }
        }

        public static string AutoImportFolderList
        {
            get
            {
                return autoImportFolderList;
            }
        }

        public static Boolean InsertStandardizedHandHistory
        {
            get
            {
                return insertStandardizedHandHistory;
            }
        }

        public static decimal DefaultTourneyTotalBuyin
        {
            get
            {
                return defaultTourneyTotalBuyin;
            }
        }

        public static decimal DefaultTourneyRake
        {
            get
            {
                return defaultTourneyRake;
            }
        }

        /// <summary>
        /// Each DefaultSubSite* value comes from the file as an integer cast straight to
        /// SubSiteType, and a C# enum cast accepts integers that match no named member.
        /// </summary>
        public static SubSiteType DefaultSubSiteStars
        {
            get
            {
                return defaultSubSiteStars;
            }
        }

        public static SubSiteType DefaultSubSiteParty
        {
            get
            {
                return defaultSubSiteParty;
            }
        }

        public static SubSiteType DefaultSubSiteOngame
        {
            get
            {
                return defaultSubSiteOngame;
            }
        }

        public static SubSiteType DefaultSubSiteEverest
        {
            get
            {
                return defaultSubSiteEverest;
            }
        }

        public static SubSiteType DefaultSubSiteIpoker
        {
            get
            {
                return defaultSubSiteIpoker;
            }
        }

        public static SubSiteType DefaultSubSiteEverleaf
        {
            get
            {
                return defaultSubSiteEverleaf;
            }
        }

        /// <summary>
        /// Writable at run time; ReadConfigurationFile also replaces it from the OngameDBDelay
        /// entry, so a value set before loading is overwritten if the file contains that entry.
        /// </summary>
        public static Int32 OngameDBDelay
        {
            get
            {
                return ongameDBDelay;
            }
            set
            {
                ongameDBDelay = value;
            }
        }

        public static Boolean GroupImportArchiveByDay
        {
            get
            {
                return groupImportArchiveByDay;
            }
        }

        public static Boolean LogDatabaseCommands
        {
            get
            {
                return logDatabaseCommands;
            }
        }

        public static Boolean HUDIncludeOtherLimits
        {
            get
            {
                return hudIncludeOtherLimits;
            }
            set
            {
                hudIncludeOtherLimits = value;
            }
        }

        /// <summary>
        /// Holds a count that ReadConfigurationFile treats as months: a stored 365 is converted to
        /// 12 on load.
        /// </summary>
        public static Int32 HUDDateFilter
        {
            get
            {
                return hudDateFilter;
            }
            set
            {
                hudDateFilter = value;
            }
        }

        public static Boolean HUDMixRushHands
        {
            get
            {
                return hudMixRushHands;
            }
            set
            {
                hudMixRushHands = value;
            }
        }

        /// <summary>
        /// Loaded from the entry named "DisableHUDStatsWhenNoHero", not from one matching this
        /// property's name.
        /// </summary>
        public static Boolean DisableHUDWhenNoHero
        {
            get
            {
                return disableHUDWhenNoHero;
            }
        }

        public static Int32 AutoImportTimerDuration
        {
            get
            {
                return autoImportTimerDuration;
            }
        }

        public static String PlayerNumberFilter
        {
            get
            {
                return playerNumberFilter;
            }
        }

        public static String PlayerTourneyStackFilter
        {
            get
            {
                return playerTourneyStackFilter;
            }
        }

        public static Boolean IsTourneyStackFilterSet
        {
            get
            {
                // True whenever the stored filter differs in any character from the default
                // literal, so the same ranges written with "\r\n" line breaks or trailing spaces
                // also count as set.
                return playerTourneyStackFilter != "1:1,20\n2:1,20\n3:1,20\n4:1,20\n5:1,20\n6:1,20\n7:1,20\n8:1,20\n9:1,20\n10:1,20";
            }
        }
        #endregion

        #region Configuration variables

        private static string connectionString = "";
        private static string currentDatabase = "";
        private static bool disableHeroStatsInHUD = false;
        /// <summary>
        /// Fifteen comma-separated fields in a fixed order read by position through the
        /// ObservedHand_* properties; a replacement string from the file is stored without checking
        /// its field count.
        /// </summary>
        private static String observedHandHistorySettings = "ALL,3,False,True,6,False,True,3,600,False,True,6,600,False,True";
        private static String heroPlayerIDs = "";
        private static String autoImportFolderList = "";
        private static Boolean insertStandardizedHandHistory = false;
        private static Decimal defaultTourneyTotalBuyin = 11;
        private static Decimal defaultTourneyRake = 1;
        private static SubSiteType defaultSubSiteStars = SubSiteType.DotCom;
        private static SubSiteType defaultSubSiteParty = SubSiteType.DotCom;
        private static SubSiteType defaultSubSiteOngame = SubSiteType.DotCom;
        private static SubSiteType defaultSubSiteEverest = SubSiteType.DotCom;
        private static SubSiteType defaultSubSiteIpoker = SubSiteType.DotCom;
        private static SubSiteType defaultSubSiteEverleaf = SubSiteType.DotCom;
        private static Int32 ongameDBDelay = 30;
        private static Boolean groupImportArchiveByDay = true;
        private static Boolean logDatabaseCommands = false;
        private static Boolean hudIncludeOtherLimits = true;
        /// <summary>
        /// Default of 12 matches the value that an old 365 setting is converted to when loaded.
        /// </summary>
        private static Int32 hudDateFilter = 12;
        private static Boolean hudMixRushHands = false;
        private static Boolean disableHUDWhenNoHero = false;
        /// <summary>
        /// ReadConfigurationFile raises any loaded value below 5 to 5, so the default is also the
        /// smallest value this field takes after loading.
        /// </summary>
        private static Int32 autoImportTimerDuration = 5;
        /// <summary>
        /// Nine newline-separated entries of the form key:a,b with keys 2 to 10, each with the pair
        /// 2,10.
        /// </summary>
        private static String playerNumberFilter = "2:2,10\n3:2,10\n4:2,10\n5:2,10\n6:2,10\n7:2,10\n8:2,10\n9:2,10\n10:2,10";
        /// <summary>
        /// Ten newline-separated entries with keys 1 to 10, each with the pair 1,20;
        /// IsTourneyStackFilterSet compares against exactly this text.
        /// </summary>
        private static String playerTourneyStackFilter = "1:1,20\n2:1,20\n3:1,20\n4:1,20\n5:1,20\n6:1,20\n7:1,20\n8:1,20\n9:1,20\n10:1,20";
        #endregion

        /// <summary>
        /// Builds a new list on every read, so changes a caller makes to it do not reach the stored
        /// string.
        /// </summary>
        public static List<string> AutoImportFolderAsList
        {
            get
            {
                List<string> autoImportFolder = new List<string>();
                // Splits only on "\r\n" and drops empty entries; a string joined with bare "\n"
                // stays one item, and an empty setting yields an empty list.
                string[] autoImportFolderListPaths = autoImportFolderList.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string path in autoImportFolderListPaths)
                {
                    autoImportFolder.Add(path);
                }
                return autoImportFolder;
            }
        }

        #region Methods
        /// <summary>
        /// Both branches call ReadConfigurationFile; when the file is absent, the load inside it
        /// throws, that exception is swallowed there, and every setting keeps its default.
        /// </summary>
        public static void InitializeConfiguration()
        {
            if (File.Exists(CommonFunctions.ApplicationPath() + @"\Config\BelteLin.Config"))
            {
                ReadConfigurationFile();
            }
            else
            {
                ReadConfigurationFile();
            }
        }

        private static string XMLify(string text)
        {
            // The ampersand is replaced first so that the "&" in the entities added by later
            // replacements is not escaped a second time; for example "a<b" becomes "a&lt;b", not
            // "a&amp;lt;b".
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace("'", "&apos;").Replace("\"", "&quot;");
        }

        /// <summary>
        /// Reads every setting element in the file and assigns the matching field; names it does
        /// not recognise are skipped, and a repeated name ends up holding the last value read.
        /// </summary>
        public static void ReadConfigurationFile()
        {
            //saving current the user's current culture, switching to en-US
            //for decimal parsing
            CultureInfo StartCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Only the current thread's culture changes; en-US makes "11.50" parse with a dot as
            // the decimal separator whatever the user's regional settings, and the finally block
            // restores the original culture even when loading fails.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                XmlDocument doc = new XmlDocument();
                // The path is built with a backslash separator, the same one
                // InitializeConfiguration checks.
                doc.Load(CommonFunctions.ApplicationPath() + @"\Config\BelteLin.Config");

                // Get all settings nodes
                XmlNodeList settingsList = doc.SelectNodes("//setting");
                string settings_name;

                // Read all settings from XML file
                foreach (XmlNode node in settingsList)
                {
                    // A setting element without a name attribute throws here, which ends the loop
                    // through the outer catch, so settings listed after it in the file are not
                    // read.
                    settings_name = node.Attributes["name"].Value.ToString();

                    if (settings_name == "ConnectionString")
                        connectionString = node.InnerText;
                    else if (settings_name == "CurrentDatabase")
                        currentDatabase = node.InnerText;
                    else if (settings_name == "PlayerNumberFilter")
                        playerNumberFilter = node.InnerText;
                    else if (settings_name == "PlayerTourneyStackFilter")
                        playerTourneyStackFilter = node.InnerText;
                    else if (settings_name == "HUDDateFilter")
                    {
                        // A value that is not an integer throws and stops the loop here, leaving
                        // later settings unread.
                        hudDateFilter = Int32.Parse(node.InnerText);
                        if (hudDateFilter == 365)
                            hudDateFilter = 12; // Replace an old 365 days setting with 12 months.
                    }
                    else if (settings_name == "GroupImportArchiveByDay")
                        groupImportArchiveByDay = Boolean.Parse(node.InnerText);
                    else if (settings_name == "FTPDealtRake")
                        ftpDealtRake = Boolean.Parse(node.InnerText);
                    else if (settings_name == "DisableHUDStatsWhenNoHero")
                        disableHUDWhenNoHero = Boolean.Parse(node.InnerText);
                    else if (settings_name == "HUDIncludeOtherLimits")
                        hudIncludeOtherLimits = Boolean.Parse(node.InnerText);
                    else if (settings_name == "HeroPlayerIDs")
                        heroPlayerIDs = node.InnerText;
                    else if (settings_name == "LogDatabaseCommands")
                        logDatabaseCommands = Boolean.Parse(node.InnerText);
                    else if (settings_name == "DailyCompiledStats")
                        dailyCompiledStats = Boolean.Parse(node.InnerText);
                    else if (settings_name == "OngameDBDelay")
                        ongameDBDelay = Int32.Parse(node.InnerText);
                    else if (settings_name == "DisableHeroStatsInHUD")
                        disableHeroStatsInHUD = Boolean.Parse(node.InnerText);
                    else if (settings_name == "AllowNegativeRake")
                        allowNegativeRake = Boolean.Parse(node.InnerText);
                    else if (settings_name == "AutoImportFolderList")
                    {
                        autoImportFolderList = node.InnerText;
                        // AutoImportListInvalid reads autoImportFolderList, so the new text has to
                        // be stored before the check; if any line fails the check, the whole list
                        // is cleared instead of keeping only the good lines.
                        if (AutoImportListInvalid())
                        {
                            autoImportFolderList = "";
                        }
                    }
                    else if (settings_name == "ArchiveHandTime")
                    {
                        // Only this setting has its own fallback: integer text is taken as it is,
                        // decimal text such as "20.0" is converted to 20, and anything else
                        // becomes 15 without stopping the loop.
                        try
                        {
                            archiveHandTime = Int32.Parse(node.InnerText);
                        }
                        catch
                        {
                            try
                            {
                                // Convert.ToInt32 on a decimal rounds half to even, so "2.5" gives
                                // 2 and "3.5" gives 4.
                                archiveHandTime = Convert.ToInt32(decimal.Parse(node.InnerText));
                            }
                            catch
                            {
                                archiveHandTime = 15;
                            }
                        }
                    }
                    else if (settings_name == "ObservedHandHistorySettings")
                        observedHandHistorySettings = node.InnerText;
                    else if (settings_name == "InsertStandardizedHandHistory")
                        insertStandardizedHandHistory = Boolean.Parse(node.InnerText);
                    else if (settings_name == "WilliamHillAlternateDateFormat")
                        williamHillAlternateDateFormat = Boolean.Parse(node.InnerText);
                    else if (settings_name == "DefaultTourneyTotalBuyin")
                        defaultTourneyTotalBuyin = Decimal.Parse(node.InnerText);
                    else if (settings_name == "AutoRateSelectSettings")
                        autoRateSelectSettings = node.InnerText;
                    else if (settings_name == "DefaultTourneyRake")
                        defaultTourneyRake = Decimal.Parse(node.InnerText);
                    else if (settings_name == "AutoImportTimerDuration")
                    {
                        autoImportTimerDuration = Int32.Parse(node.InnerText);
                        // Raises small values to a floor of 5; for example a stored 2 becomes 5,
                        // while 10 is kept.
                        if (autoImportTimerDuration < 5)
                            autoImportTimerDuration = 5;
                    }
                    else if (settings_name == "DisableFTPRushTableListDownload")
                        disableFTPRushTableListDownload = Boolean.Parse(node.InnerText);
                    else if (settings_name == "DefaultSubSiteEverest")
                        defaultSubSiteEverest = (SubSiteType)Int32.Parse(node.InnerText);
                    else if (settings_name == "DefaultSubSiteEverleaf")
                        defaultSubSiteEverleaf = (SubSiteType)Int32.Parse(node.InnerText);
                    else if (settings_name == "DefaultSubSiteIpoker")
                        defaultSubSiteIpoker = (SubSiteType)Int32.Parse(node.InnerText);
                    else if (settings_name == "DefaultSubSiteOngame")
                        defaultSubSiteOngame = (SubSiteType)Int32.Parse(node.InnerText);
                    else if (settings_name == "DefaultSubSiteParty")
                        defaultSubSiteParty = (SubSiteType)Int32.Parse(node.InnerText);
                    else if (settings_name == "DefaultSubSiteStars")
                        defaultSubSiteStars = (SubSiteType)Int32.Parse(node.InnerText);
                }
            }
            catch
            {}
            finally
            {
                //setting culture back to user's culture
                System.Threading.Thread.CurrentThread.CurrentCulture = StartCulture;
            }
        }

        /// <summary>
        /// Returns true when any line of the folder list has fewer than four comma-separated
        /// fields, and false otherwise.
        /// </summary>
        private static bool AutoImportListInvalid()
         {
             // An empty list counts as valid, so clearing it to "" leaves a state this check
             // accepts.
             if (autoImportFolderList == "")
                 return false;

             // Goes through the property so that lines are split the same way as in
             // AutoImportFolderAsList, on "\r\n" with empty lines dropped.
             List<string> imports = Configuration.AutoImportFolderAsList;

             foreach (var import in imports)
             {
                 string[] commaSplit = import.Split(',');
                 // Only the minimum is checked; a line such as "C:\\hh,1,2" has three fields and
                 // makes the whole list invalid, while five or more fields pass.
                 if (commaSplit.Length < 4)
                 {
                     return true;
                 }
             }
             return false;
         }
        #endregion
    }
}// End of namespace
