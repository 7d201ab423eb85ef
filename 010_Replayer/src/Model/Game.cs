// The replayer's model types, missing from the repository, written from what the controls read:
// an operation (its entry type and kind), a game with its players, a player and the amount formatter.
using System.Collections.Generic;
using System.Globalization;

namespace JkFZritol5ew5hunBL
{
    internal class OV0DXrTfy9XtsghYkw
    {
        internal enum aOecHlGTPr7BmGpDAD { Action, Date, ForMat }

        internal aOecHlGTPr7BmGpDAD Type;
        // The kind a remote panel jumps to (0 to 3).
        internal int GTfF3cPRhw;

        internal aOecHlGTPr7BmGpDAD MXhFJpB5IL() { return Type; }
    }
}

namespace No2MMDHRSNuZLlHfJo
{
    internal class JfhChIq2h6VvE2lN6e
    {
        internal List<Player> zCPaXmLFIX = new List<Player>();
    }

    internal class Player
    {
        internal string aM4RIBkhg3;
        internal bool IvyRuSXH8K;
        internal decimal Amount;

        internal decimal hj0RxtuDGw(JfhChIq2h6VvE2lN6e game) { return Amount; }
    }
}

namespace qD6RB9VrSmlQcSsnTO
{
    internal static class ddMdojLR9RqlDH7T0x
    {
        internal static string NN6CeKo2M(decimal amount) { return amount.ToString("0.##", CultureInfo.InvariantCulture); }
    }
}
