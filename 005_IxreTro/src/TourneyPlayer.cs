/*
 * Holds one player's result in a tournament, keeping stated values beside calculated ones. The
 * Saved properties return the stated value when it differs from its unset marker, and otherwise
 * fall back to the calculated one. Instances are built empty or from a DataRow.
 * Tourney.UpdateWithTourney changes their stated and time fields in place when it merges two
 * readings.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace IxreTro
{
    public class TourneyPlayer
    {
        /// <summary>
        /// -1, 0 and null (for the stated ended flag) are the unset markers tested by the Saved
        /// properties, so a stated winnings of a real 0 cannot be told apart from an unset one.
        /// </summary>
        private int statedFinishPosition = -1;
        private int calculatedFinishPosition = -1;
        private int statedRebuyAmounts = 0;
        private int statedICMWinnings = 0;
        private int statedWinnings = 0;
        private int calculatedWinnings = 0;
        private int player_id = 0;
        private int currency_id = 1;

        public TourneyPlayer()
        { 
        }

        /// <summary>
        /// Copies the stated values and ids from the row; PlayerName and TheTourney are left null.
        /// Dates and numbers are parsed with the calling thread's current culture, which
        /// Tourney(DataTable) sets to en-US.
        /// </summary>
        public TourneyPlayer(DataRow DR)
        {
            firstHandTimeStamp = DateTime.Parse(DR["FirstHandTimeStamp"].ToString());
            lastHandTimeStamp = DateTime.Parse(DR["LastHandTimeStamp"].ToString());
            statedFinishPosition = int.Parse(DR["FinishPosition"].ToString());
            statedTourneyEnded = bool.Parse(DR["Tourney_Ended"].ToString());
            statedWinnings = int.Parse(DR["Winnings"].ToString());
            rebuyAmounts = int.Parse(DR["RebuyAmount"].ToString());
            player_id = int.Parse(DR["Player_ID"].ToString());
            currency_id = int.Parse(DR["Currency_ID"].ToString());
        }

        private Tourney theTourney;
        private string playerName;
        private DateTime firstHandTimeStamp;
        private DateTime lastHandTimeStamp;
        private int rebuyAmounts;
        private bool calculatedTourneyEnded;
        private bool? statedTourneyEnded;
        
        public Tourney TheTourney {
            get { return theTourney; }
            set { theTourney = value; }
        }

        public string PlayerName
        {
            get { return playerName; }
            set { playerName = value; }
        }

        public int SavedFinishPosition
        {
            get {
                // E.g. stated -1 with calculated 4 gives 4, while stated 2 gives 2. The stated
                // value passes through Convert.ToInt16, so a position above 32767 throws
                // OverflowException.
                if (statedFinishPosition != -1) return Convert.ToInt16(statedFinishPosition);
                    else return calculatedFinishPosition;
            }
        }

        public int SavedWinnings {
            get {
                // A stated 0 falls back to the calculated amount, e.g. stated 0 with calculated
                // 150 gives 150.
                if (statedWinnings != 0) return Convert.ToInt32(statedWinnings);
                    else return calculatedWinnings;
            }
        }

        public bool SavedTourneyEnded
        {
            get
            {
                // A null stated flag means no stated value, so the calculated flag is used.
                if (statedTourneyEnded != null) return Convert.ToBoolean(statedTourneyEnded);
                else return calculatedTourneyEnded;
            }
        }
        
        public int StatedFinishPosition {
            get { return statedFinishPosition; }
            set { statedFinishPosition = value; }
        }

        public int CalculatedFinishPosition {
            get {
                // Returns 0 whenever the owning tourney holds more than 10 players, e.g. 11
                // players gives 0 whatever was set. TheTourney must be set first, or reading this
                // throws NullReferenceException.
                if (TheTourney.TourneyPlayers.Count > 10) return 0;
                else return calculatedFinishPosition;
            }
            set { calculatedFinishPosition = value; }
        }

        public int StatedRebuyAmounts
        {
            get { return statedRebuyAmounts; }
            set { statedRebuyAmounts = value; }
        }

        public int StatedICMWinnings {
            get { return statedICMWinnings; }
            set { statedICMWinnings = value; }
        }

        public int StatedWinnings {
            get { return statedWinnings; }
            set { statedWinnings = value; }
        }

        public int CalculatedWinnings {
            get { return calculatedWinnings; }
            set { calculatedWinnings = value; }
        }

        public DateTime FirstHandTimeStamp {
            get { return firstHandTimeStamp; }
            set { firstHandTimeStamp = value; }
        }

        public DateTime LastHandTimeStamp {
            get { return lastHandTimeStamp; }
            set { lastHandTimeStamp = value; }
        }

        public int RebuyAmounts {
            get { return rebuyAmounts; }
            set { rebuyAmounts = value; }
        }

        public bool CalculatedTourneyEnded
        {
            get { return calculatedTourneyEnded; }
            set { calculatedTourneyEnded = value; }
        }

        public bool? StatedTourneyEnded
        {
            get { return statedTourneyEnded; }
            set { statedTourneyEnded = value; }
        }

        public int Player_id { 
            get { return player_id; }
            set { player_id = value; }
        }

        public int Currency_id {
            get { return currency_id; }
            set { currency_id = value; }
        }
    }
}
