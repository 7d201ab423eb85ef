/*
 * Holds tournaments in one replaceable dictionary, keyed by whatever string its callers choose.
 */
using System.Collections.Generic;

namespace IxreTro
{
    public class Tourneys
    {
        private Dictionary<string, Tourney> tourneyList = new Dictionary<string, Tourney>();
        public Dictionary<string, Tourney> TourneyList
        {
            get { return tourneyList; }
            set { tourneyList = value; }
        }
    }
}
