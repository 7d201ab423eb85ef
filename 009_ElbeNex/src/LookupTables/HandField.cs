// The hand-field columns HandResult queries by; the code names them two ways (by meaning and by
// order), so both name sets share the same values.
global using HandField = LookupTables.HandResult.HandField;

namespace LookupTables
{
    internal partial class HandResult
    {
        internal enum HandField
        {
            Unknown = -1,
            HeroCards, Flop, Turn, River, Position, PreflopAction, Opponent, Player, Range,
            First = HeroCards, Second = Flop, Third = Turn, Fourth = River, Fifth = Position,
            Sixth = PreflopAction, Seventh = Opponent, Eighth = Player, Ninth = Range
        }
    }
}
