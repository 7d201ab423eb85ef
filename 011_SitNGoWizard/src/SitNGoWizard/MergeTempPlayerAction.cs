/*
 * Holds one player action as a player ID, an action type string and an integer amount.
 */
using System;

namespace SitNGoWizard
{
    struct MergeTempPlayerAction
    {
        public MergeTempPlayerAction(string playerID, string type, int amount)
        {
            PlayerID = playerID;
            Type = type;
            Amount = amount;
        }

        public string PlayerID;
        public string Type;
        public int Amount;
    }
}
