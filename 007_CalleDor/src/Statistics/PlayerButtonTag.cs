using System.Collections.Generic;

namespace Statistics
{
    /// <summary>What one cell of the 13x13 starting-hand grid holds: its hand name and key, and the hands, net total and count summed into it.</summary>
    internal class PlayerButtonTag
    {
        public static readonly string[] Ranks = { "2", "3", "4", "5", "6", "7", "8", "9", "T", "J", "Q", "K", "A" };

        public string HandName;
        public string Key;
        public double Total;
        public int HandCount;
        public List<PokerHistory.PokerHandRecord> Hands = new List<PokerHistory.PokerHandRecord>();

        public PlayerButtonTag(string handName) { HandName = handName; }

        public string HandKey { get { return Key; } }

        /// <summary>The key a cell is looked up by: its hand name, as PokerHandRecord.GetHandKey builds it.</summary>
        public static string GetKey(string handName) { return handName; }
    }
}
