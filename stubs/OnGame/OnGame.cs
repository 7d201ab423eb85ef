// Stand-in for the OnGame helper library, which reads the Ongame poker client's lobby through the Java
// Access Bridge on Windows. No such client runs here: it reports the tables of the lobby file (LobbyFile,
// "lobby.txt" beside the program), read anew when a scan starts. One table a line:
//   room|lobby record|player list
// room is "iPoker", "Ongame Holdem" or "Ongame Omaha"; the record and the player list are ';'-separated as
// the client gives them (Ongame: id;name;structure;stakes;players;avg pot;hands/h). Without the file, or with
// no Ongame table in it, there is no Ongame lobby.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace OnGame
{
    // Skin numbers as the client reports them.
    public enum OngameSkin { }

    public static class OnGame
    {
        public static string LobbyFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lobby.txt");
        private static List<string[]> holdem = new List<string[]>(), omaha = new List<string[]>();
        private static int selected = -1;

        // "0" ready, "1" no lobby found, "2" and a skin number when that skin lacks the access bridge.
        public static string initializeOnGameLobby()
        {
            holdem = ReadLobby("Ongame Holdem");
            omaha = ReadLobby("Ongame Omaha");
            selected = -1;
            return holdem.Count + omaha.Count == 0 ? "1" : "0";
        }

        public static string GetInstallFolder(OngameSkin skin) { return ""; }
        public static void installAccessBridge(string bridgeFolder, OngameSkin skin, string clientFolder) { }
        public static void selectFirstTable(int game) { selected = 0; }
        public static void selectNextTable(int game) { selected++; }
        public static int getHoldemTableCount() { return holdem.Count; }
        public static int getOmahaTableCount() { return omaha.Count; }
        public static bool getSelectedTable(StringBuilder text, int game) { return Read(Tables(game), selected, 0, text); }
        public static bool getPlayerList(StringBuilder text, int game) { return Read(Tables(game), selected, 1, text); }

        // Game 0 is Hold'em; the Omaha games share the Omaha list.
        private static List<string[]> Tables(int game) { return game == 0 ? holdem : omaha; }

        // The room's tables in the lobby file, each as { lobby record, player list }.
        internal static List<string[]> ReadLobby(string room)
        {
            List<string[]> tables = new List<string[]>();
            if (File.Exists(LobbyFile))
                foreach (string line in File.ReadAllLines(LobbyFile))
                {
                    string[] fields = line.Split('|');
                    if (fields.Length == 3 && fields[0] == room)
                        tables.Add(new[] { fields[1], fields[2] });
                }
            return tables;
        }

        // Overwrites the buffer, as the native calls do.
        internal static bool Read(List<string[]> tables, int index, int part, StringBuilder text)
        {
            text.Length = 0;
            if (index < 0 || index >= tables.Count)
                return false;
            text.Append(tables[index][part]);
            return true;
        }
    }
}
