/*
 * Converts poker tournament hands stored in a SQLite database into text hand histories, writing
 * one file per tournament. ExtractHandHistories opens the database, looks up each session's
 * tournaments and the session's output folder, and then WriteHandHistory goes through each
 * tournament's hands. A hand is written by a fixed chain of writers (header, seats, hero cards,
 * actions) that stops at the first one returning false, and a finished hand ends with an EndGame
 * line. Every query goes through m_sqlite, so ExtractHandHistories must set it before any other
 * method runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using System.Windows.Forms;

using log4net;

using TorlaRia.Variant;
using TorlaRia.Cards;

namespace SitNGoWizard
{
    /// <summary>
    /// Instantiate this class to extract hand histories for OnGameNetwork
    /// </summary>
    class OnGameNetworkDatabaseManager
    {
        #region Constants
        private const int SESSION_ID = 0;
        private const int TOURNAMENT_ID = 0;
        private const int TOURNAMENT_SESSION_ID = 26;

        #endregion

        #region Variables
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(OnGameNetworkDatabaseManager));

        private string m_sourceDatabaseFilename;
        private string m_destinationFolder;
        /// <summary>
        /// Set to seven days before construction; GetSessionIDs uses its year, month and day as
        /// lower bounds.
        /// </summary>
        private DateTime m_startTime;
        /// <summary>
        /// Counts the hands WriteHand completes; set back to zero at the start of each extraction.
        /// </summary>
        private int m_handCount;

        private SQLite m_sqlite;
        #endregion

        #region Session
        /// <summary>
        /// These column lists are joined with commas into SELECT statements, and the same names are
        /// then used as keys into the returned Hashtable rows, so renaming an entry changes both
        /// the query and the lookup.
        /// </summary>
        private static string[] s_sessionColumnNames = new string[]{
            "id",
            "startedAtYear","startedAtMonth","startedAtDay","startedAtHour","startedAtMinute","startedAtSecond",
            "endedAtYear","endedAtMonth","endedAtDay","endedAtHour","endedAtMinute","endedAtSecond"
        };
        #endregion
        #region Tournament
        private static string[] s_tournamentColumnNames = new string[]{
            "name",
            "startedAtYear","startedAtMonth","startedAtDay","startedAtHour","startedAtMinute","startedAtSecond",
            "entryFeePot","entryFeeRake","nrOfContestants","tournamentType","gameType","moneyType","limitType","nrOfMoneyWinners"
        };
        #endregion
        #region Hand
        private static string[] s_handColumnNames = new string[]{
            "startedAtYear","startedAtMonth","startedAtDay","startedAtHour","startedAtMinute","startedAtSecond","startedAtWeekday",
            "endedAtYear","endedAtMonth","endedAtDay","endedAtHour","endedAtMinute","endedAtSecond",
            "dealerPosition"
        };
        #endregion
        #region Action
        private static string[] s_actionColumnNames = new string[]{
            "counter","action","time","amount","phase","playerRelativeSeat","isActiveUser","playerName"
 };
        /// <summary>
        /// Numeric codes read from the Action table's action column; codes 5 and 6 have no member,
        /// so rows with them match no case in WriteActions and print nothing.
        /// </summary>
        private enum ActionType
        {
            Fold = 0,		//!< Player folded
            Check = 1,		//!< Player checked
            Call = 2,		//!< Player called someone else's bet/raise
            Bet = 3,		//!< Player bet/raised
            Post = 4,		//!< Player posted one of blinds
            BetAllIn = 7,				//!< Player bet/raised all-in
            CallAllIn = 8,				//!< Player called someone else's bet/raise all-in
        }
        #endregion
        #region PlayerCard
        private static string[] s_playerCardColumnNames = new string[]{
        "cardColor","cardValue","counter","round","playerName"
        };
        #endregion


        #region Constructor
        public OnGameNetworkDatabaseManager()
        {
            m_sourceDatabaseFilename = string.Empty;
            m_destinationFolder = string.Empty;
            m_startTime = DateTime.Now.AddDays(-7);
            m_handCount = 0;

            m_sqlite = null;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Makes two passes over sessionIDs. The first gathers every session's tournament IDs so
        /// the progress maximum equals the total tournament count, and the second writes one file
        /// per tournament. Returns true only if no exception escapes: WriteHandHistory catches its
        /// own failures, but errors from opening the database, GetTournamentIDs or GetSessionFolder
        /// end the whole run. The finally block resets the progress bar and label whatever the
        /// outcome.
        /// </summary>
        public bool ExtractHandHistories(string sourceFilename, string destinationFolder, string[] sessionIDs, 
            StatusStrip statusStrip, ToolStripProgressBar progressBar, ToolStripLabel toolStripLabel)
        {
            bool result = false;

            try
            {
                // Replaces the connection from any earlier call; every query method below reads
                // m_sqlite.
                m_sqlite = new SQLite(sourceFilename);

                m_sourceDatabaseFilename = sourceFilename;
                m_destinationFolder = destinationFolder;
                m_handCount = 0;

                //calculate the progress limits
                string[][] tournamentIDs = new string[sessionIDs.Length][];
                int max = 0;
                for (int i = 0; i < sessionIDs.Length; i++)
                {
                    tournamentIDs[i] = GetTournamentIDs(sessionIDs[i].ToString());
                    max += tournamentIDs[i].Length;
                }
                progressBar.Minimum = 0;
                progressBar.Maximum = max;
                progressBar.Value = 0;

                //extract the hand histories
                for (int i = 0; i < sessionIDs.Length; i++)
                {
                    string sessionID = sessionIDs[i].ToString();
                    string sessionFolder = GetSessionFolder(sessionID);
                    foreach (string tournamentID in tournamentIDs[i])
                    {
                        // Incremented before the tournament is written, so with 3 tournaments the
                        // bar shows 1 of 3 while the first one is being extracted.
                        progressBar.Value++;
                        toolStripLabel.Text = string.Format("Extracting tournament {0}", tournamentID);
                        // Repaints the strip so the new label and bar value are drawn before the
                        // write starts.
                        statusStrip.Refresh();
                        WriteHandHistory(sessionFolder, tournamentID);
                    }
                }

                result = true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
            }
            finally
            {
                //reset the progress monitor
                progressBar.Value = 0;
                toolStripLabel.Text = string.Empty;
                statusStrip.Refresh();
            }

            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted SQL literal it is placed
        /// in, e.g. a'b becomes a''b; null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        private bool WriteHandHistories(string sessionID)
        {
            System.Console.WriteLine("Session: {0}", sessionID);

            string sessionFolder = GetSessionFolder(sessionID);
            string[] tournamentIDs = GetTournamentIDs(sessionID);
            foreach (string tournamentID in tournamentIDs)
            {
                WriteHandHistory(sessionFolder, tournamentID);
            }

            return true;
        }

        private bool WriteHandHistory(string sessionFolder, string tournamentID)
        {
            try
            {
                System.Console.WriteLine("Tournament: {0}", tournamentID);

                // sessionFolder ends with a backslash (see GetSessionFolder), so this gives
                // <folder>\<tournamentID>.txt; an existing file is overwritten.
                string filename = sessionFolder + tournamentID + ".txt";
                using (TextWriter writer = new StreamWriter(filename))
                {
                    string[] handIDs = GetHandIDs(tournamentID);
                    foreach (string handID in handIDs)
                    {
                        // Each hand is handled on its own: a hand that fails or throws is logged,
                        // and the loop goes on to the next hand in the same file.
                        try
                        {
                            if (!WriteHand(writer, tournamentID, handID))
                            {
                                log.WarnFormat("Cannot extract hand {0} in tournament {1}", handID, tournamentID);
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Warn(ex.Message);
                        }
                    }
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                log.Warn(ex.Message);
                return false;
            }

            return true;
        }

        private bool WriteHand(TextWriter writer, string tournamentID, string handID)
        {
            // && stops at the first false, so a part is written only if every earlier part
            // returned true; lines already written for a failed hand stay in the file without an
            // EndGame line.
            if (WriteHandInfo(writer, tournamentID, handID) &&
                WritePlayers(writer, handID) &&
                WriteHeroCards(writer, handID) &&
                WriteActions(writer, handID, 1/*preflop*/))
            {
                writer.WriteLine("EndGame");
                m_handCount++;
                return true;
            }

            return false;
        }

        private bool WriteHandInfo(TextWriter writer, string tournamentID, string handID)
        {
            bool result = false;

            DateTime startTime, endTime;
            int buyin, rake, dealerPosition;
            // Both lookups must succeed. GetHandInfo overwrites the tournament's startTime, so the
            // header shows the hand's own start time. A tournament that GetTournamentInfo rejects
            // gets no header, so none of its hands are written.
            if (GetTournamentInfo(tournamentID, out startTime, out buyin, out rake))
            {
                if (GetHandInfo(handID, out startTime, out endTime, out dealerPosition))
                {
                    // The blank line separates this hand from the one before it in the same file.
                    writer.WriteLine();
                    writer.WriteLine("OnGame Network Game #{0}: Tournament #{1}, ${2}+${3} - {4}/{5}/{6} - {7}:{8}:{9}",
                        handID,
                        tournamentID,
                        buyin,
                        rake,
                        startTime.Year,
                        startTime.Month,
                        startTime.Day,
                        startTime.Hour,
                        startTime.Minute,
                        startTime.Second);

                    result = true;
                }
            }

            return result;
        }

        private bool WritePlayers(TextWriter writer, string handID)
        {
            string sql = string.Format("SELECT name,position,cash FROM Player WHERE Player.handID='{0}'", EscapeSql(handID));
            ArrayList ht = m_sqlite.Query(sql);
            for (int i = 0; i < ht.Count; i++)
            {
                Hashtable row = (Hashtable)ht[i];
                // position is unboxed directly as int and shown counting from one; cash is divided
                // by 100 with integer division, so 1550 prints as $15.
                writer.WriteLine("Seat {0}: {1} (${2})", ((int)row["position"]) + 1, row["name"], int.Parse(row["cash"].ToString()) / 100);
            }

            return true;
        }

        private bool WriteHeroCards(TextWriter writer, string handID)
        {
            bool result = false;

            //set the sql query
            StringBuilder sb = new StringBuilder("SELECT ", 1024);
            foreach (string columnName in s_playerCardColumnNames)
            {
                sb.Append(columnName + ",");
            }
            // Drops the trailing comma left by the loop.
            sb.Remove(sb.Length - 1, 1);
            sb.Append(string.Format(" FROM PlayerCard WHERE handID='{0}' AND cardColor<4 AND cardValue<13 AND round=0", EscapeSql(handID)));

            //do the query
            ArrayList heroCards = m_sqlite.Query(sb.ToString());

            //write the hero cards
            if (0 < heroCards.Count && 2 >= heroCards.Count)
            {
                string name = string.Empty;
                string[] cards = new string[2];
                int i = 0;
                for (int j = 0; j < heroCards.Count; j++)
                {
                    Hashtable row = (Hashtable)heroCards[j];

                    // Each row overwrites name, so the last row's player is the one printed.
                    name = row["playerName"].ToString();
                    // A color that matches no Suit case keeps this default of 'c'.
                    char suit = 'c';
                    int so = int.Parse(row["cardColor"].ToString());
                    switch (so)
                    {
                        case ((int)Suit.Clubs):
                            suit = 'c';
                            break;
                        case ((int)Suit.Spades):
                            suit = 's';
                            break;
                        case ((int)Suit.Hearts):
                            suit = 'h';
                            break;
                        case ((int)Suit.Diamonds):
                            suit = 'd';
                            break;
                    }
                    char number = '2';
                    int nu = int.Parse(row["cardValue"].ToString());
                    switch (nu)
                    {
                        case ((int)CardValue.Two):
                        case ((int)CardValue.Three):
                        case ((int)CardValue.Four):
                        case ((int)CardValue.Five):
                        case ((int)CardValue.Six):
                        case ((int)CardValue.Seven):
                        case ((int)CardValue.Eight):
                        case ((int)CardValue.Nine):
                            // For the Two to Nine cases the printed rank is the first character of
                            // the stored value plus two; a value that matches no case keeps the
                            // default '2'.
                            nu += 2;
                            number = nu.ToString()[0];
                            break;
                        case ((int)CardValue.Ten):
                            number = 'T';
                            break;
                        case ((int)CardValue.Jack):
                            number = 'J';
                            break;
                        case ((int)CardValue.Queen):
                            number = 'Q';
                            break;
                        case ((int)CardValue.King):
                            number = 'K';
                            break;
                        case ((int)CardValue.Ace):
                            number = 'A';
                            break;
                    }
                    cards[i] = number.ToString() + suit.ToString();
                    i++;

                    result = true;
                }

                writer.WriteLine("Dealt to {0} [{1} {2}]", name, cards[0], cards[1]);
            }

            return result;
        }

        private bool WriteActions(TextWriter writer, string handID, int phase)
        {
            bool result = false;

            //set the sql query
            StringBuilder sb = new StringBuilder("SELECT ", 1024);
            foreach (string columnName in s_actionColumnNames)
            {
                sb.Append(columnName + ",");
            }
            sb.Remove(sb.Length - 1, 1);
            // Reads only actions with phase up to 1, in counter order, so the output follows the
            // stored sequence.
            sb.Append(string.Format(" FROM Action WHERE handID='{0}' AND phase<=1 ORDER BY counter", EscapeSql(handID)));

            //do the query
            ArrayList actions = m_sqlite.Query(sb.ToString());

            //write the actions
            if (0 < actions.Count)
            {
                // Blind posts are held back instead of written at once: firstBlind/firstAmount
                // keep the earlier post and lastBlind/lastAmount the latest. The first later
                // action writes them as small and big blind and zeroes lastAmount so they print
                // once. Example: A posts 10, B posts 20, C folds gives 'A: posts small blind 10',
                // 'B: posts big blind 20', 'C: folds'; with a single post only the big blind line
                // appears.
                string firstBlind = string.Empty;
                string lastBlind = string.Empty;
                int firstAmount = 0;
                int lastAmount = 0;
                int i = 0;
                for (int j = 0; j < actions.Count; j++)
                {
                    Hashtable row = (Hashtable)actions[j];
                    switch ((ActionType)int.Parse(row["action"].ToString()))
                    {
                        case (ActionType.Fold):
                            if (0 < lastAmount)
                            {
                                if (0 < firstAmount)
                                {
                                    writer.WriteLine("{0}: posts small blind {1}", firstBlind, firstAmount);
                                }
                                writer.WriteLine("{0}: posts big blind {1}", lastBlind, lastAmount);
                                lastAmount = 0;
                            }
                            writer.WriteLine("{0}: folds", row["playerName"].ToString());
                            break;
                        case (ActionType.Check):
                            if (0 < lastAmount)
                            {
                                if (0 < firstAmount)
                                {
                                    writer.WriteLine("{0}: posts small blind {1}", firstBlind, firstAmount);
                                }
                                writer.WriteLine("{0}: posts big blind {1}", lastBlind, lastAmount);
                                lastAmount = 0;
                            }
                            writer.WriteLine("{0}: checks", row["playerName"].ToString());
                            break;
                        case (ActionType.Call):
                        case (ActionType.CallAllIn):
                            if (0 < lastAmount)
                            {
                                if (0 < firstAmount)
                                {
                                    writer.WriteLine("{0}: posts small blind {1}", firstBlind, firstAmount);
                                }
                                writer.WriteLine("{0}: posts big blind {1}", lastBlind, lastAmount);
                                lastAmount = 0;
                            }
                            // Plain calls and all-in calls print the same line; the amount is
                            // divided by 100 with integer division.
                            writer.WriteLine("{0}: calls {1}", row["playerName"].ToString(), int.Parse(row["amount"].ToString()) / 100);
                            break;
                        case (ActionType.Bet):
                        case (ActionType.BetAllIn):
                            if (0 < lastAmount)
                            {
                                if (0 < firstAmount)
                                {
                                    writer.WriteLine("{0}: posts small blind {1}", firstBlind, firstAmount);
                                }
                                writer.WriteLine("{0}: posts big blind {1}", lastBlind, lastAmount);
                                lastAmount = 0;
                            }
                            // Bets, raises and all-in bets all print as bets.
                            writer.WriteLine("{0}: bets {1}", row["playerName"].ToString(), int.Parse(row["amount"].ToString()) / 100);
                            break;
                        case (ActionType.Post):
                            if (0 < lastAmount)
                            {
                                // A second post moves the held post into the small-blind slot; a
                                // third post would shift them again and drop the earliest.
                                firstAmount = lastAmount;
                                firstBlind = lastBlind;
                                lastAmount = int.Parse(row["amount"].ToString()) / 100;
                                lastBlind = row["playerName"].ToString();
                            }
                            else
                            {
                                lastAmount = int.Parse(row["amount"].ToString()) / 100;
                                lastBlind = row["playerName"].ToString();
                            }
                            break;
                    }

                    // Set for every row, including codes that match no case, so any non-empty
                    // result counts as success; an empty result returns false and the hand is not
                    // completed.
                    result = true;
                }
            }

            return result;
        }

        private string[] GetSessionIDs()
        {
            ArrayList al = new ArrayList();

            // Year, month and day are each compared on their own against the matching part of
            // m_startTime.
            string sql = string.Format("SELECT id,endedAtYear,endedAtMonth,endedAtDay FROM Session WHERE endedAtYear>='{0}' AND endedAtMonth>='{1}' AND endedAtDay>='{2}'",
                m_startTime.Year,
                m_startTime.Month,
                m_startTime.Day);
            string[] sessionIDRows = m_sqlite.QuerySingleColumn(sql);
            foreach (string row in sessionIDRows)
            {
                al.Add(row);
            }

            return (string[])al.ToArray(typeof(string));
        }

        /// <summary>
        /// Returns the ids of tournaments whose sessionID matches, copied into a string array.
        /// </summary>
        private string[] GetTournamentIDs(string sessionID)
        {
            string sql = string.Format("SELECT id FROM Tournament WHERE sessionID='{0}'", EscapeSql(sessionID));

            ArrayList al = new ArrayList();

            string[] tournamentIDRows = m_sqlite.QuerySingleColumn(sql);
            foreach (string row in tournamentIDRows)
            {
                al.Add(row);
            }

            return (string[])al.ToArray(typeof(string));
        }

        private int GetHandCount(string tournamentID)
        {
            int count = 0;

            string sql = string.Format("SELECT COUNT(hand.id) FROM hand,tournamentHand WHERE tournamentHand.tournamentID='{0}' AND tournamentHand.handID=hand.id", EscapeSql(tournamentID));
            string value = string.Empty;
            // Parses the single COUNT value; the count stays 0 if the query gives no value.
            if (m_sqlite.QuerySingleValue(sql, out value))
            {
                count = int.Parse(value);
            }

            return count;
        }

        private string[] GetHandIDs(string tournamentID)
        {
            string sql = string.Format("SELECT Hand.id FROM Hand,TournamentHand WHERE TournamentHand.tournamentID='{0}' AND TournamentHand.handID=Hand.id", EscapeSql(tournamentID));

            return m_sqlite.QuerySingleColumn(sql);
        }

        private string[] GetPlayerNames(string handID)
        {
            string sql = string.Format("SELECT TournamentPlayer.playerName FROM TournamentPlayer WHERE TournamentPlayer.handID='{0}'", EscapeSql(handID));

            return m_sqlite.QuerySingleColumn(sql);
        }

        /// <summary>
        /// Builds the folder &lt;destination&gt;\&lt;name&gt;\&lt;date&gt;\ for a session and
        /// creates it if missing. The date comes from the session row's start fields, and the name
        /// is taken from the text of the session ID itself.
        /// </summary>
        private string GetSessionFolder(string sessionID)
        {
            string sessionFolder = string.Empty;
            {
                string sql = string.Format("SELECT startedAtYear,startedAtMonth,startedAtDay FROM Session WHERE id='{0}'", EscapeSql(sessionID));

                ArrayList al = m_sqlite.Query(sql);
                for (int i = 0; i < al.Count; i++)
                {
                    Hashtable ht = (Hashtable)al[i];
                    // The year is padded to four digits and the month and day to two, e.g. parts
                    // 7, 3, 9 give 00070309. With several rows the last one wins; with none
                    // sessionFolder stays empty, so the path ends in a double backslash.
                    sessionFolder = string.Format("{0:D4}{1:D2}{2:D2}",
                        int.Parse(ht["startedAtYear"].ToString()),
                        int.Parse(ht["startedAtMonth"].ToString()),
                        int.Parse(ht["startedAtDay"].ToString()));
                }
            }

            //get the extra tournament name folder
            string tournamentName = "Unknown";

            // Patterns are tried in order and the first match wins; each captures the text before
            // a numeric or short-word-and-number suffix, e.g. "Grand Cup abc 12, 345" matches only
            // the third and gives "Grand Cup". If none matches, the name stays Unknown.
            string[] patternLists = new string[] { 
                @"^(.*)\s\d{4}\-\d{1,2}\-\d{1,2}", 
                @"^(.*)_\w{1,4}\s\d{1,2}\,\s\d{1,4}",
                @"^(.*)\s\w{1,4}\s\d{1,2}\,\s\d{1,4}"
            };
            foreach(string pattern in patternLists)
            {
                System.Text.RegularExpressions.Regex pattern1Regex = new System.Text.RegularExpressions.Regex(pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.Match match1 = pattern1Regex.Match(sessionID);
                if (match1.Success && 1 < match1.Groups.Count && 0 < match1.Groups[1].Captures.Count)
                {
                    tournamentName = match1.Groups[1].Captures[0].Value.Trim();
                    break;
                }
            }

            string directory = m_destinationFolder + "\\" + tournamentName;
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // WriteHandHistory relies on the trailing backslash and appends the file name
            // directly.
            string folder = directory + "\\" + sessionFolder + "\\";
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }

        private bool GetTournamentInfo(string tournamentID, out DateTime startTime, out int buyin, out int rake)
        {
            bool result = false;

            startTime = DateTime.MinValue;
            buyin = 0;
            rake = 0;

            //set the sql query
            StringBuilder sb = new StringBuilder("SELECT ", 1024);
            foreach (string columnName in s_tournamentColumnNames)
            {
                sb.Append(columnName + ",");
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append(string.Format(" FROM Tournament WHERE id='{0}'", EscapeSql(tournamentID)));

            //do the query
            ArrayList al = m_sqlite.Query(sb.ToString());

            if (0 < al.Count)
            {
                Hashtable row = (Hashtable)al[0];
                int tournamentType = int.Parse(row["tournamentType"].ToString());
                // Returns true only for Normal or Playmoney tournaments with the NoLimit limit
                // type; any other row, or no row, keeps the defaults and returns false, so every
                // hand of that tournament is skipped.
                if (tournamentType == (int)TournamentType.Normal ||
                    tournamentType == (int)TournamentType.Playmoney)
                {
                    if ((int)LimitType.NoLimit == int.Parse(row["limitType"].ToString()))
                    {
                        startTime = new DateTime(
                                int.Parse(row["startedAtYear"].ToString()),
                                int.Parse(row["startedAtMonth"].ToString()),
                                int.Parse(row["startedAtDay"].ToString()),
                                int.Parse(row["startedAtHour"].ToString()),
                                int.Parse(row["startedAtMinute"].ToString()),
                                int.Parse(row["startedAtSecond"].ToString()));

                        // Entry fee and rake are divided by 100 with integer division, so 1050
                        // prints as 10.
                        buyin = int.Parse(row["entryFeePot"].ToString()) / 100;
                        rake = int.Parse(row["entryFeeRake"].ToString()) / 100;

                        result = true;
                    }
                }
            }

            return result;
        }

        private bool GetHandInfo(string handID, out DateTime startTime, out DateTime endTime, out int dealerPosition)
        {
            bool result = false;

            startTime = DateTime.MinValue;
            endTime = DateTime.MinValue;
            dealerPosition = -1;

            //set the sql query
            StringBuilder sb = new StringBuilder("SELECT ", 1024);
            foreach (string columnName in s_handColumnNames)
            {
                sb.Append(columnName + ",");
            }
            sb.Remove(sb.Length - 1, 1);
            sb.Append(string.Format(" FROM Hand WHERE id='{0}'", EscapeSql(handID)));

            //do the query
            ArrayList al = m_sqlite.Query(sb.ToString());

            // Only the first row is used; a missing hand returns false with both times at
            // DateTime.MinValue and dealerPosition at -1.
            if (0 < al.Count)
            {
                Hashtable row = (Hashtable)al[0];
                startTime = new DateTime(
                        int.Parse(row["startedAtYear"].ToString()),
                        int.Parse(row["startedAtMonth"].ToString()),
                        int.Parse(row["startedAtDay"].ToString()),
                        int.Parse(row["startedAtHour"].ToString()),
                        int.Parse(row["startedAtMinute"].ToString()),
                        int.Parse(row["startedAtSecond"].ToString()));
                endTime = new DateTime(
                        int.Parse(row["endedAtYear"].ToString()),
                        int.Parse(row["endedAtMonth"].ToString()),
                        int.Parse(row["endedAtDay"].ToString()),
                        int.Parse(row["endedAtHour"].ToString()),
                        int.Parse(row["endedAtMinute"].ToString()),
                        int.Parse(row["endedAtSecond"].ToString()));
                dealerPosition = int.Parse(row["dealerPosition"].ToString());

                result = true;
            }

            return result;
        }
        #endregion
    }
}
