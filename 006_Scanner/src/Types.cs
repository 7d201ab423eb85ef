// The scanner's support types, missing from the repository, written from what Form1 uses: the
// enums, a lobby table, a scan profile, the shared settings and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Scanner
{
    public enum PokerRoom { None, iPoker, Party, Ongame }
    public enum PokerGame { Holdem, Omahahi, Omahahilo }
    public enum TStruc { NL, PL, FL, DontCare }

    public class Table
    {
        public Table(PokerRoom room, string name, TStruc structure, string stakes, string players, string waitlist,
            string avgPot, PokerGame game, string handsPerHour)
        {
            Room = room; Name = name; Structure = structure; Stakes = stakes; Players = players; Waitlist = waitlist;
            AvgPot = avgPot; Game = game; HandsPerHour = handsPerHour;
        }

        public PokerRoom Room { get; set; }
        public string Name { get; set; }
        public PokerGame Game { get; set; }
        public TStruc Structure { get; set; }
        public string Stakes { get; set; }
        public string Currency { get; set; }
        public string Players { get; set; }
        public string Waitlist { get; set; }
        public string AvgPot { get; set; }
        public string HandsPerHour { get; set; }
        public string PlayerNames { get; set; }
        public string TimeStamp { get; set; }
        public bool IsDeep { get; set; }
        public bool IsSpeed { get; set; }
        public bool IsCap { get; set; }
        public bool IsAnte { get; set; }
        public bool IsJackpot { get; set; }
    }

    // What a scan looks for in one room. Stakes lists the lobby's stakes ("1/2"), separated by '-'.
    public class ScanProfile
    {
        public PokerRoom Room;
        public string Stakes = "";
        public bool Holdem, Omaha;
        public bool NL, PL, FL;
        public bool Headsup, Shorthanded, Fullring;
        public bool Ante, Cap, Deep, Speed, Jackpot, Shallow, Default;
        public bool USD, EURO, GBP;
    }

    // The scan limits, under the names the settings file gives them.
    public class StProfile
    {
        [XmlElement("ST_IPNSERVER")] public bool m_IPNServerSide;
        [XmlElement("ST_OGSERVER")] public bool m_OGServerSide;
        [XmlElement("ST_MULTIFETCH")] public bool m_MultiFetch;
        // 0 asks whether to switch to client-side scanning when the server finds nothing, 1 always switches.
        [XmlElement("ST_ISSWITCH")] public int m_ISSwitch;
        [XmlElement("ST_MINPLAYERS")] public int m_MinPlayers = 0;
        [XmlElement("ST_MAXPLAYERS")] public int m_MaxPlayers = 10;
        [XmlElement("ST_MAXWAITLIST")] public int m_MaxWaitlist = 99;
    }

    // The settings file Scanner.settings.xml beside the program: the limits and the scan profiles.
    [XmlRoot("Settings")]
    public class ScannerSettings
    {
        public StProfile Limits = new StProfile();
        [XmlElement("ScanProfile")] public List<ScanProfile> Profiles = new List<ScanProfile>();
    }

    public class Log
    {
        public void AddToLog(string text, bool withTime)
        {
            File.AppendAllText(Path.Combine(Global.AppPath, "Scanner.log"), (withTime ? DateTime.Now + " " : "") + text);
        }
    }

    public static class Global
    {
        public static string AppPath = AppDomain.CurrentDomain.BaseDirectory;
        // Server-side scanning is granted by the scan server; nothing grants it here.
        public static bool g_AllowSSS;
        public static StProfile m_stProfile = new StProfile();
        public static SortableBindingList<ScanProfile> m_ScanProfiles = new SortableBindingList<ScanProfile>();
        public static Log m_Log = new Log();

        public static string SettingsFile { get { return Path.Combine(AppPath, "Scanner.settings.xml"); } }

        // Read at start; without the file the defaults stay and there are no profiles.
        public static void ReadSettings()
        {
            if (!File.Exists(SettingsFile))
                return;
            ScannerSettings settings;
            using (FileStream stream = File.OpenRead(SettingsFile))
                settings = (ScannerSettings)new XmlSerializer(typeof(ScannerSettings)).Deserialize(stream);
            m_stProfile = settings.Limits;
            m_ScanProfiles.Clear();
            foreach (ScanProfile profile in settings.Profiles)
                m_ScanProfiles.Add(profile);
        }

        // Saves one limit into the settings file, under the name it is read by.
        public static void WriteMyBoolSetting(string name, bool value)
        {
            lock (typeof(Global))
            {
                XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
                if (File.Exists(SettingsFile))
                    doc.Load(SettingsFile);
                else
                    doc.AppendChild(doc.CreateElement("Settings"));
                XmlNode limits = doc.DocumentElement["Limits"] ?? doc.DocumentElement.AppendChild(doc.CreateElement("Limits"));
                XmlNode node = limits[name] ?? limits.AppendChild(doc.CreateElement(name));
                node.InnerText = value ? "true" : "false";
                doc.Save(SettingsFile);
            }
        }
    }
}
