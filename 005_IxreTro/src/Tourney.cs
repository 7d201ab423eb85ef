/*
 * Models one tournament, with its site, game, buy-in, timing and size data and a dictionary of
 * TourneyPlayer entries, and merges a second reading of the same tournament into it. A Tourney is
 * filled either field by field through its setters or from a DataTable whose rows each carry the
 * tournament columns beside one player's columns. UpdateWithTourney folds another Tourney's fields
 * and players into this one, choosing a rule per field by the two objects' import types. It then
 * reports which player names need inserting or updating, for the caller to act on. TourneySize and
 * TotalBuyin are derived when read rather than returned as stored.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Threading;
using System.Globalization;

namespace IxreTro
{
    public class Tourney
    {
        /// <summary>
        /// The key is whatever string the loader chooses: "PLYRID" plus Player_id when built from a
        /// DataTable, and the player name when a player is added by UpdateWithTourney.
        /// </summary>
        private Dictionary<string, TourneyPlayer> tourneyPlayers = new Dictionary<string, TourneyPlayer>();
        public Dictionary<string, TourneyPlayer> TourneyPlayers
        {
            get { return tourneyPlayers; }
            set { tourneyPlayers = value; }
        }

        private string tourneyNumber;
        private int site_id;
        private int pokerGame_id;
        private int pokerGameType_id;
        private int speedType_id = 2;
        private int tourneyTables = 1;
        private string tourneyType = "";
        private int tableSize;
        private int tourneySize;
        /// <summary>
        /// The value -1 marks buy-in and rake as not yet known; TotalBuyin tests for it, and the
        /// grow-only merge in UpdateWithTourney replaces it with any real amount of 0 or more.
        /// </summary>
        private int buyin = -1;
        private int rake = -1;
        private DateTime firstHandTimeStamp;
        private DateTime lastHandTimeStamp;
        private Decimal startingStackSize;
        private int importType_ID;

        private string filename = "";
        private DateTime fileLastModifiedTime;
        private int currency_id = 1;
        private Decimal tourneyStartChips = 0;

        public string TourneyNumber {
            get { return tourneyNumber; }
            set { tourneyNumber = value; }
        }

        public int Site_id
        {
            get { return site_id; }
            set { site_id = value; }
        }

        public int PokerGame_id
        {
            get { return pokerGame_id; }
            set { pokerGame_id = value; }
        }

        public int PokerGameType_id
        {
            get { return pokerGameType_id; }
            set { pokerGameType_id = value; }
        }

        public int SpeedType_id
        {
            get { return speedType_id; }
            set { speedType_id = value; }
        }

        public int TourneyTables
        {
            get { return tourneyTables; }
            set { tourneyTables = value; }
        }

        public string TourneyType
        {
            get { return tourneyType; }
            set { tourneyType = value; }
        }

        public int TableSize
        {
            get { return tableSize; }
            set { tableSize = value; }
        }

        /// <summary>
        /// The reported size is derived. When more players are recorded than the stored size and
        /// the import type is not 2, the player count wins, except on site 17, which keeps the
        /// stored size. Otherwise a positive stored size is used, and a zero or negative one falls
        /// back to the player count. E.g. stored 9 with 10 players on site 5 gives 10 and on site
        /// 17 gives 9; stored 0 with 6 players gives 6; import type 2 with stored 9 and 10 players
        /// gives 9.
        /// </summary>
        public int TourneySize {
            get {
                if (tourneyPlayers.Count > tourneySize && importType_ID != 2)
                {
                    if (site_id != 17 ) return tourneyPlayers.Count;
                    else return tourneySize; // let PokerStars keep tourneysize, issue where down to last bulletplayers wins
                }
                else if (tourneySize > 0) return tourneySize;
                else return tourneyPlayers.Count;
            }
            set {
                tourneySize = value;
            }
        }

        public int Buyin {
            get { return buyin; }
            set { buyin = value; }
        }

        public int Rake {
            get { return rake; }
            set { rake = value; }
        }

        /// <summary>
        /// Gives Buyin plus Rake only when both are 0 or more, and -1 otherwise; e.g. buy-in 10
        /// with rake 1 gives 11, while buy-in 10 with rake still -1 gives -1. Although it is
        /// declared int?, it never returns null.
        /// </summary>
        public int? TotalBuyin {
            get {
                if (rake>=0 && buyin>= 0) return Buyin + Rake;
                else return -1;
            }
        }

        public DateTime FirstHandTimeStamp
        {
            get { return firstHandTimeStamp; }
            set { firstHandTimeStamp = value; }
        }

        public DateTime LastHandTimeStamp
        {
            get { return lastHandTimeStamp; }
            set { lastHandTimeStamp = value; }
        }

        public decimal StartingStackSize
        {
            get
            {
                return startingStackSize;
            }
            set
            {
                // Any value above 30000 is stored as 30000, so 50000 becomes 30000; smaller
                // values, including zero and negatives, pass through unchanged.
                startingStackSize = value > 30000 ? 30000 : value;
            }
        }

        public int ImportType_ID
        {
            get { return importType_ID; }
            set { importType_ID = value; }
        }

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        public DateTime FileLastModifiedTime
        {
            get { return fileLastModifiedTime; }
            set { fileLastModifiedTime = value; }
        }

        public int Currency_id
        {
            get { return currency_id; }
            set { currency_id = value; }
        }

        public Decimal TourneyStartChips
        {
            get { return tourneyStartChips; }
            set { tourneyStartChips = value; }
        }

        /// <summary>
        /// Merges ModifiedTourney into this object in place and returns TourneyChanged, which most
        /// tourney-level updates set. Player changes do not affect that flag; they are reported
        /// through the two out lists, which are always new lists. Tourney fields are merged first,
        /// then each incoming player is either merged into the matching entry or added. Matching
        /// TourneyPlayer objects are changed directly, so every other reference to them sees the
        /// new values.
        /// </summary>
        public bool UpdateWithTourney(Tourney ModifiedTourney, out List<string> PlayerNamesToInsert, out List<string> PlayerNamesToUpdate)
        {
            PlayerNamesToInsert = new List<string>();
            PlayerNamesToUpdate = new List<string>();
            bool TourneyChanged = false;

            // Both import types are read once here, before ImportType_ID can be raised by the
            // promotion step or the import type 2 block. Every later HandHistory-only test, and
            // every player rule, therefore uses this object's type as it was on entry. E.g. a
            // HandHistory tourney promoted by a higher incoming type still takes the incoming
            // rake, buy-in, size and tables.
            int tourneyImportType_id = ImportType_ID;

            int modifyingImportType_id = ModifiedTourney.importType_ID;

            // When this object's own import type is Player, every tourney-level field is left
            // untouched, and in the loop below players already present are not merged; only unseen
            // players are added.
            if (tourneyImportType_id != (int)ImportTypeEnum.Player)
            {
                // Filetime, use most recent time
                if (FileLastModifiedTime < ModifiedTourney.FileLastModifiedTime)
                {
                    FileLastModifiedTime = ModifiedTourney.FileLastModifiedTime;
                    TourneyChanged = true;
                }

                // Firsthandtimestamp, use earliest firsthand
                if (firstHandTimeStamp > ModifiedTourney.firstHandTimeStamp)
                {
                    firstHandTimeStamp = ModifiedTourney.FirstHandTimeStamp;
                    TourneyChanged = true;
                }

                // StartingStacksize, use any non-zero
                if (0 >= StartingStackSize)
                {
                    StartingStackSize = ModifiedTourney.StartingStackSize;
                    //BlowUp PokerStars CAP
                    if (StartingStackSize > 30000)
                        StartingStackSize = 30000;
                    TourneyChanged = true;
                }

                // Promotes the higher import type
                if (ImportType_ID < ModifiedTourney.ImportType_ID)
                {
                    ImportType_ID = ModifiedTourney.ImportType_ID;
                    TourneyChanged = true;
                }
                // LastHandTimeStamp, use last handtimestamp
                if (lastHandTimeStamp < ModifiedTourney.LastHandTimeStamp)
                {
                    lastHandTimeStamp = ModifiedTourney.LastHandTimeStamp;
                    TourneyChanged = true;
                }

                // Rake, use max rake, only for handhistory
                if (rake < ModifiedTourney.rake && tourneyImportType_id == (int)ImportTypeEnum.HandHistory)
                {
                    rake = ModifiedTourney.rake;
                    TourneyChanged = true;
                }

                // BuyIn, use max buyin, only for handhistory
                if (buyin < ModifiedTourney.buyin && tourneyImportType_id == (int)ImportTypeEnum.HandHistory)
                {
                    buyin = ModifiedTourney.buyin;
                    TourneyChanged = true;
                }
                // Tourney size, use max tourneysize
                if (tourneySize < ModifiedTourney.tourneySize && tourneyImportType_id == (int)ImportTypeEnum.HandHistory)
                {
                    tourneySize = ModifiedTourney.tourneySize;
                    TourneyChanged = true;
                }

                // Tourney tables, use max tourneytables
                if (tourneyTables < ModifiedTourney.tourneyTables && tourneyImportType_id == (int)ImportTypeEnum.HandHistory)
                {
                    tourneyTables = ModifiedTourney.tourneyTables;
                    TourneyChanged = true;
                }

                // Tourney Type, prefer the known tourney types to blank or unknown
                if (tourneyType == "" && ModifiedTourney.tourneyType != "")
                {
                    tourneyType = ModifiedTourney.tourneyType;
                    TourneyChanged = true;
                }

                // A FullTiltFinish import type overrides the values below
                if (ModifiedTourney.ImportType_ID == 2)
                {
                    if (!(importType_ID == 2))
                    {
                        ImportType_ID = 2;
                        TourneyChanged = true;
                    }
                    // Rake, Buyin, TourneySize
                    if (rake != ModifiedTourney.Rake && ModifiedTourney.Rake > 0)
                    {
                        rake = ModifiedTourney.Rake;
                        TourneyChanged = true;
                    }
                    if (buyin != ModifiedTourney.buyin && ModifiedTourney.Buyin > 0)
                    {
                        buyin = ModifiedTourney.Buyin;
                        TourneyChanged = true;
                    }
                    // This reads the incoming TourneySize property, so the derived size from its
                    // getter is copied, not the stored field; e.g. an incoming stored 0 with 7
                    // players copies 7.
                    if (tourneySize != ModifiedTourney.TourneySize && ModifiedTourney.TourneySize > 0)
                    {
                        tourneySize = ModifiedTourney.TourneySize;
                    }
                }
            }

            // TourneyPlayers
            foreach (KeyValuePair<string, TourneyPlayer> tpStruct in ModifiedTourney.tourneyPlayers) {
                TourneyPlayer tp = tpStruct.Value;
                if (tourneyPlayers.ContainsKey(tpStruct.Key)) {
                    // Under a Player import type on this object, a matching player is left as it
                    // is and is not listed for update.
                    if (tourneyImportType_id != (int)ImportTypeEnum.Player)
                    {
                        bool tourneyPlayerChanged = false;
                        TourneyPlayer existingtp = tourneyPlayers[tpStruct.Key];
                        // FirstHandtimestamp, choose earliest
                        if (tp.FirstHandTimeStamp < existingtp.FirstHandTimeStamp)
                        {
                            existingtp.FirstHandTimeStamp = tp.FirstHandTimeStamp;
                            tourneyPlayerChanged = true;
                        }

                        // LastHandtimestamp
                        if (tp.LastHandTimeStamp != existingtp.LastHandTimeStamp)
                        {
                            // Handhistory
                            if (tourneyImportType_id == (int)ImportTypeEnum.HandHistory && modifyingImportType_id == (int)ImportTypeEnum.HandHistory)
                            {
                                if (existingtp.LastHandTimeStamp < tp.LastHandTimeStamp)
                                    existingtp.LastHandTimeStamp = tp.LastHandTimeStamp;
                            }
                            else if (tourneyImportType_id == (int)ImportTypeEnum.HandHistory && modifyingImportType_id == (int)ImportTypeEnum.FullTiltFinish)
                            {
                                existingtp.LastHandTimeStamp = existingtp.LastHandTimeStamp;
                            }
                            else if (tourneyImportType_id == (int)ImportTypeEnum.FullTiltFinish && modifyingImportType_id == (int)ImportTypeEnum.HandHistory)
                                existingtp.LastHandTimeStamp = tp.LastHandTimeStamp;
                            else if (tourneyImportType_id == (int)ImportTypeEnum.FullTiltFinish && modifyingImportType_id == (int)ImportTypeEnum.FullTiltFinish)
                            {
                                if (existingtp.LastHandTimeStamp < tp.LastHandTimeStamp)
                                    existingtp.LastHandTimeStamp = tp.LastHandTimeStamp;
                            }
                            tourneyPlayerChanged = true;
                        }
                        // Finishposition, use max finishposition
                        if (tp.StatedFinishPosition != existingtp.StatedFinishPosition) {
                            if (tourneyImportType_id == (int)ImportTypeEnum.HandHistory && modifyingImportType_id == (int)ImportTypeEnum.HandHistory) {
                                if (tp.StatedFinishPosition > existingtp.StatedFinishPosition)
                                    existingtp.StatedFinishPosition = tp.StatedFinishPosition;
                            }
                            else if (tourneyImportType_id == (int)ImportTypeEnum.HandHistory && modifyingImportType_id == (int)ImportTypeEnum.FullTiltFinish)
                                existingtp.StatedFinishPosition = tp.StatedFinishPosition;
                            else if (tourneyImportType_id == (int)ImportTypeEnum.FullTiltFinish && modifyingImportType_id == (int)ImportTypeEnum.HandHistory)
                            {
                            }
                            else if (tourneyImportType_id == (int)ImportTypeEnum.FullTiltFinish && modifyingImportType_id == (int)ImportTypeEnum.FullTiltFinish)
                            {
                                if (tp.StatedFinishPosition > existingtp.StatedFinishPosition)
                                    existingtp.StatedFinishPosition = tp.StatedFinishPosition;
                            }
                            tourneyPlayerChanged = true;
                        }
                        // Statedended, use true if true
                        if (tp.StatedTourneyEnded != existingtp.StatedTourneyEnded)
                        {
                            existingtp.StatedTourneyEnded = true;
                            tourneyPlayerChanged = true;
                        }
                        // Statedwinnings, use max winnings, only reason for network file is if this is a MTT
                        if (tp.StatedWinnings != existingtp.StatedWinnings)
                        {
                            if (tourneyImportType_id == (int)ImportTypeEnum.HandHistory && modifyingImportType_id == (int)ImportTypeEnum.HandHistory)
                            {
                                if (tp.StatedWinnings > existingtp.StatedWinnings)
                                    existingtp.StatedWinnings = tp.StatedWinnings;
                            }
                            else if (tourneyImportType_id == (int)ImportTypeEnum.HandHistory && modifyingImportType_id == (int)ImportTypeEnum.FullTiltFinish)
                                existingtp.StatedWinnings = tp.StatedWinnings;
                            else if (tourneyImportType_id == (int)ImportTypeEnum.FullTiltFinish && modifyingImportType_id == (int)ImportTypeEnum.HandHistory)
                            {
                            }
                            else if (tourneyImportType_id == (int)ImportTypeEnum.FullTiltFinish && modifyingImportType_id == (int)ImportTypeEnum.FullTiltFinish)
                            {
                                if (tp.StatedWinnings > existingtp.StatedWinnings)
                                    existingtp.StatedWinnings = tp.StatedWinnings;
                            }
                            tourneyPlayerChanged = true;
                        } // end stated winnings changed

                        // Rebuyamounts
                        if (tp.RebuyAmounts != existingtp.RebuyAmounts)
                        {
                            if (modifyingImportType_id == (int)ImportTypeEnum.FullTiltFinish && tp.RebuyAmounts > 0 && existingtp.RebuyAmounts == 0)
                            {
                                existingtp.RebuyAmounts = tp.RebuyAmounts;
                                tourneyPlayerChanged = true;
                            }
                        } // end rebuyamounts changed

                        // A merged player's name goes into PlayerNamesToUpdate only if one of the
                        // checks above flagged a change.
                        if (tourneyPlayerChanged) PlayerNamesToUpdate.Add(tp.PlayerName);

                    } // End Modifying existing Pre PlayersAdded
                } // End modifying existing player
                else {
                    // Playerid's are all 0, real tough to get good key
                    tourneyPlayers.Add(tp.PlayerName, tp);
                    PlayerNamesToInsert.Add(tp.PlayerName);
                }// End adding ability
            }
            // Callers need the out lists as well as this flag, because player additions and
            // updates do not change it.
            return TourneyChanged;
        }

        /// <summary>
        /// Leaves the field defaults in place: one table, speed type 2, buy-in and rake -1,
        /// currency 1, and an empty type and filename.
        /// </summary>
        public Tourney()
        {
        }

        /// <summary>
        /// Builds a tourney from rows that each repeat the tourney columns beside one player's
        /// columns. The first row supplies the tourney fields, and every row, the first included,
        /// becomes a TourneyPlayer. An empty table yields a tourney with default fields and no
        /// players; a missing column or an unparsable value throws.
        /// </summary>
        public Tourney(DataTable TourneyData) {
            // Sets the calling thread's culture to en-US and leaves it set. The parses here and in
            // TourneyPlayer(DataRow) then read dates and numbers in that format, and any later
            // code on the same thread also runs under en-US.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            bool firstpass = false;
            foreach (DataRow DR in TourneyData.Rows) {
                if (!firstpass) {
                    firstpass = true;
                    buyin = int.Parse(DR["Buyin"].ToString());
                    fileLastModifiedTime = DateTime.Parse(DR["FileLastModifiedTime"].ToString());
                    filename = DR["Filename"].ToString();
                    firstHandTimeStamp = DateTime.Parse(DR["FirstHandTimeStamp"].ToString());
                    importType_ID = int.Parse(DR["ImportType_id"].ToString());
                    lastHandTimeStamp = DateTime.Parse(DR["LastHandTimeStamp"].ToString());
                    pokerGame_id = int.Parse(DR["PokerGame"].ToString());
                    pokerGameType_id = int.Parse(DR["PokerGameType_ID"].ToString());
                    rake = int.Parse(DR["Rake"].ToString());
                    site_id = int.Parse(DR["Site_ID"].ToString());
                    speedType_id = int.Parse(DR["SpeedType_ID"].ToString());
                    tourneyNumber = DR["TourneyNumber"].ToString();
                    tourneySize = int.Parse(DR["TourneySize"].ToString());
                    tourneyTables = int.Parse(DR["TourneyTables"].ToString());
                    tourneyType = DR["TourneyType"].ToString();
                    currency_id = int.Parse(DR["Currency_ID"].ToString());
                }
                TourneyPlayer player = new TourneyPlayer(DR);
                // The key is "PLYRID" followed by the id, e.g. id 42 gives "PLYRID42". Two rows
                // with the same Player_id make Add throw ArgumentException.
                tourneyPlayers.Add("PLYRID" + player.Player_id.ToString(), player);
            }
        }
    }
}
