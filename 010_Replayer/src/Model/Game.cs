// The replayer's model types, missing from the repository, written from what the controls read:
// an operation (its entry type and kind), a game with its players, a player and the amount formatter.
using System.Collections.Generic;
using System.Globalization;

namespace JkFZritol5ew5hunBL
{
    internal class Operation
    {
        internal enum OperationType { Action, Date, ForMat }

        internal OperationType Type;
        // The kind a remote panel jumps to (0 to 3).
        internal int Kind;

        internal OperationType GetOperationType() { return Type; }
    }
}

namespace No2MMDHRSNuZLlHfJo
{
    internal class Game
    {
        internal List<Player> Players = new List<Player>();
    }

    internal class Player
    {
        internal string Name;
        internal bool IvyRuSXH8K;
        internal decimal Amount;

        internal decimal GetAmount(Game game) { return Amount; }
    }
}

namespace qD6RB9VrSmlQcSsnTO
{
    internal static class AmountFormatter
    {
        internal static string Format(decimal amount) { return amount.ToString("0.##", CultureInfo.InvariantCulture); }
    }
}
