// Stand-in for the OnGame helper library, which reads the Ongame poker client's lobby through the Java
// Access Bridge on Windows. No such client runs here: it reports the tables a caller hands it (none
// unless given), each as { lobby record, player list }, both ';'-separated as the client gives them.
using System.Collections.Generic;
using System.Text;

namespace OnGame
{
    // Skin numbers as the client reports them.
    public enum OngameSkin { }

    public static class OnGame
    {
        public static List<string[]> Tables = new List<string[]>();
        private static int selected = -1;

        // "0" ready, "1" no lobby found, "2" and a skin number when that skin lacks the access bridge.
        public static string initializeOnGameLobby()
        {
            selected = -1;
            return Tables.Count == 0 ? "1" : "0";
        }

        public static string GetInstallFolder(OngameSkin skin) { return ""; }
        public static void installAccessBridge(string bridgeFolder, OngameSkin skin, string clientFolder) { }
        public static void selectFirstTable(int game) { selected = 0; }
        public static void selectNextTable(int game) { selected++; }
        public static int getHoldemTableCount() { return Tables.Count; }
        public static int getOmahaTableCount() { return Tables.Count; }
        public static bool getSelectedTable(StringBuilder text, int game) { return Read(Tables, selected, 0, text); }
        public static bool getPlayerList(StringBuilder text, int game) { return Read(Tables, selected, 1, text); }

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
