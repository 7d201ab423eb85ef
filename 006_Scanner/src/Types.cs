// The scanner's support types, missing from the repository, written from what Form1 uses: the
// enums, a lobby table, a scan profile, the shared settings and the log.
using System;
using System.IO;
using Microsoft.Win32;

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

    public class StProfile
    {
        public bool m_IPNServerSide, m_OGServerSide, m_MultiFetch;
        // 0 asks whether to switch to client-side scanning when the server finds nothing, 1 always switches.
        public int m_ISSwitch;
        public int m_MinPlayers = 0, m_MaxPlayers = 10, m_MaxWaitlist = 99;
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

        public static void WriteMyBoolSetting(string name, bool value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\FishFinder"))
                key.SetValue(name, value.ToString());
        }
    }
}
