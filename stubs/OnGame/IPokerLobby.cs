// Stand-in for the native iPoker lobby functions the scanner calls (lobby window handles, table
// selection, the selected table's record and player list), which read a Windows iPoker client. It
// reports the "iPoker" tables of the lobby file (see OnGame.cs), read anew when the scan finds the lobby
// (setHandlesIP), each as { lobby record, player list }; none without the file. Version 3 records are
// name;id;stakes;players;game;waitlist;avg pot;hands/h;currency, older ones
// name;id;stakes;players;waitlist;avg pot;hands/h;structure;currency.
using System.Collections.Generic;
using System.Text;

namespace OnGame
{
    public static class IPokerLobby
    {
        public static int Version = 3;
        private static List<string[]> Tables = new List<string[]>();
        private static int selected;

        public static void setHandlesIP() { Tables = OnGame.ReadLobby("iPoker"); }
        public static int GetIPokerVersion() { return Version; }
        public static void SelectFirstTableIP() { selected = 0; }
        public static void SelectNextTableIP() { selected++; }
        public static void ReSelectTableIP() { }
        public static int GetNumTablesInLobbyIP() { return Tables.Count; }
        public static int GetSelectedTableIndexIP() { return selected; }
        public static void GetTableAtIP(int index, StringBuilder text) { OnGame.Read(Tables, index, 0, text); }
        public static bool getSelectedTableIP(StringBuilder text) { return OnGame.Read(Tables, selected, 0, text); }
        public static void GetPlayerListIP(StringBuilder text) { OnGame.Read(Tables, selected, 1, text); }
    }
}
