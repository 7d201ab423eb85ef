/*
 * Holds one static map from string keys to integer values.
 */
using System.Collections.Generic;

class Registry
{
    /// <summary>
    /// Starts null, so it must be assigned before any lookup.
    /// </summary>
    internal static Dictionary<string, int> Entries;

}
