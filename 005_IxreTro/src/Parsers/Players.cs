/*
 * Keeps a table's players indexed both by seat and by name, so parser code can look a player up
 * either way and read totals across everyone. Add writes both maps together. The indexers report
 * lookup or mismatch problems through the owning parser's SetError before touching the maps. The
 * aggregate properties recompute from the seat map on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxreTro.Parsers
{
    public class Players
    {
        #region Memebrs and Constructor
        private BaseParser ParserInstance;
        /// <summary>
        /// Seat number to player; every aggregate below reads from here.
        /// </summary>
        private Dictionary<int, PlayerInfo> Members = new Dictionary<int, PlayerInfo>();
        /// <summary>
        /// Name to seat; a name added again at a new seat is repointed here, while its old seat
        /// keeps its entry in Members.
        /// </summary>
        private Dictionary<string, int> SeatMap = new Dictionary<string, int>();
        public Players(BaseParser Instance) { ParserInstance = Instance; }
        #endregion
        #region Indexers
        public PlayerInfo this[int Seat]
        {
            get
            {
                if (!Members.ContainsKey(Seat)) ParserInstance.SetError(ErrorType.ParsingError, "No player found at seat " + Seat);
                // If SetError returns, a missing seat still makes this dictionary lookup throw
                // KeyNotFoundException.
                return Members[Seat];
            }
            set
            {
                if (!(Seat == value.Seat)) ParserInstance.SetError(ErrorType.ParsingError, "Tried to add player with mistach Seats: " + Seat + " and " + value.Seat + " for " + value.Name);
                // Add keys by value.Seat, not by the index, so a player with a mismatched seat is
                // stored at its own seat.
                Add(value);
            }
        }
        public PlayerInfo this[string Name]
        { 
            get
            {
                if (!SeatMap.ContainsKey(Name)) ParserInstance.SetError(ErrorType.ParsingError, "No player found with name " + Name);
                int Seat = SeatMap[Name];
                if (!Members.ContainsKey(Seat)) ParserInstance.SetError(ErrorType.ParsingError, "No player found at seat " + Seat);
                return Members[Seat];
            }
            set
            {
                if (!(Name == value.Name)) ParserInstance.SetError(ErrorType.ParsingError, "Tried to add player with mistach Names: " + Name + " and " + value.Name + " for seat " + value.Seat);
                Add(value);
            }
        }
        #endregion
        public void Add(PlayerInfo pi)
        {
            Members[pi.Seat] = pi;
            SeatMap[pi.Name] = pi.Seat;
        }
        public bool Contains(int Seat) { return Members.ContainsKey(Seat); }
        public bool Contains(string Name)
        {
            if (!SeatMap.ContainsKey(Name)) return false;
            // A name counts as present only if the seat it maps to is also in Members.
            return Members.ContainsKey(SeatMap[Name]);
        }
        #region Aggregrate Data
        /// <summary>
        /// If two seats hold the same name, ToDictionary throws ArgumentException, here and in the
        /// other name-keyed views.
        /// </summary>
        public Dictionary<string, decimal> AllWagers { get { return Members.ToDictionary(v => v.Value.Name, y => y.Value.Wagered); } }
        public Dictionary<string, decimal> AllWagersInStreet { get { return Members.ToDictionary(v => v.Value.Name, y => y.Value.WageredInStreet); } }
        public Dictionary<string, decimal> AllStacks { get { return Members.ToDictionary(v => v.Value.Name, y => y.Value.Stack); } }
        public Dictionary<string, decimal> AllWinnings { get { return Members.ToDictionary(v => v.Value.Name, y => y.Value.Winnings); } }
        public decimal TotalWagered { get { return Members.Sum(v => v.Value.Wagered); } }
        public decimal TotalWageredInStreet { get { return Members.Sum(v => v.Value.WageredInStreet); } }
        public decimal TotalStacks { get { return Members.Sum(v => v.Value.Stack); } }
        public decimal TotalWinnings { get { return Members.Sum(v => v.Value.Winnings); } }
        public decimal TotalTourneyWinnings { get { return Members.Sum(v => v.Value.TourneyWinnings); } }
        public decimal TotalTourneyBounties { get { return Members.Sum(v => v.Value.TourneyBounties); } }
        public int Count { get { return Members.Count(); } }
        /// <summary>
        /// Returns the live dictionary, so changes made through it bypass SeatMap.
        /// </summary>
        public Dictionary<int, PlayerInfo> All { get { return Members; } }
        public IEnumerable<KeyValuePair<string, PlayerInfo>> ByName { get { return Members.ToDictionary(v => v.Value.Name, y=> y.Value); } }
        #endregion
    }
}
