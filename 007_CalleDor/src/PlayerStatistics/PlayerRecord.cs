/*
 * Loads player records from the database for one game type, optionally limited to a date window,
 * and returns them ordered by sampleChanged from highest to lowest. LoadPlayers builds the SQL
 * from StringTable fragments, the schema name and the settings, then reads it through
 * PostgresGateway. Rows that share a composed display name are merged into one record. The reader
 * and the connection are closed once the list is built and sorted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AppConfiguration;
using Localization;
using Npgsql;
using StatisticsReports;
using Database = DataAccess2.PostgresGateway;

namespace PlayerStatistics
{
    class PlayerRecord
    {

        #region Accessors

        public string BaseName;
        public bool IsGuest;
        public string Details;
        /// <summary>
        /// Read from the sampleChanged column, and used as the sort key in LoadPlayers.
        /// </summary>
        public int sampleChanged;
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        #endregion

        #region Static Methods
        public static List<PlayerRecord> LoadPlayers(Boolean lastYear, DateTime from, DateTime to, string gameType, int historyID)
        {
            // When lastYear is false, only periods that overlap the window are kept: they must end
            // on or after from and start on or before to. The invariant culture makes the
            // yyyy/MM/dd slashes literal on every machine culture.
            string history;
            if (!lastYear)
            {
                history = "AND \"endDate\" >= \'" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy/MM/dd}", from) +
                "\' AND \"startDate\" <= \'" + string.Format(CultureInfo.InvariantCulture, "{0:yyyy/MM/dd}", to) + "\'";
            }
            else
            {
                historyID = -1;
                history = "";
            }

            // The limit clause with PerformanceRecord.DefaultLimit is added only when the settings
            // are extended and not compact.
            string SQLString = StringTable.a4hP92QMpn(91708) + AppSettings.SchemaName + StringTable.a4hP92QMpn(92658) +
                ((AppSettings.IsExtended && !AppSettings.IsCompact) ? StringTable.a4hP92QMpn(92878) + PerformanceRecord.DefaultLimit : "") +
                StringTable.a4hP92QMpn(92908) + history + StringTable.a4hP92QMpn(93148);

            // When AppSettings.IsRunning is false, every double quote is removed from the SQL,
            // including the ones around column names.
            if (!AppSettings.IsRunning)
                SQLString = SQLString.Replace("\"", "");

            // Only MTTs and Midstakes replace the [type] placeholder. Any other gameType leaves it
            // in the text.
            switch (gameType)
            {
                case "MTTs":
                    SQLString = SQLString.Replace("[type]", "MTT");
                    break;
                case "Midstakes":
                    SQLString = SQLString.Replace("[type]", "Midstakes");
                    break;
            }

            List<PlayerRecord> returnList = new List<PlayerRecord>();
            Database LB = new Database();
            NpgsqlDataReader dr = LB.ExecuteReader(SQLString);

            while (dr.Read())
            {
                PlayerRecord newHistory = new PlayerRecord();
                // IsGuest is true only when doneEdit reads exactly 1, and it chooses which suffix
                // is appended to BaseName.
                newHistory.IsGuest = dr["doneEdit"].ToString().Equals("1");
                newHistory.BaseName = dr[StringTable.a4hP92QMpn(93906)].ToString();
                newHistory.Name = newHistory.BaseName + StringTable.a4hP92QMpn(93948) +
                    (newHistory.IsGuest ? StringTable.a4hP92QMpn(93980) : StringTable.a4hP92QMpn(93958));
                newHistory.Details = dr["editDate"].ToString();
                newHistory.sampleChanged = int.Parse(dr["sampleChanged"].ToString());
                // A row whose Name is already in the list only appends its editDate on a new line
                // to that entry's Details. The first entry's IsGuest and sampleChanged are kept.
                bool found = false;
                foreach (PlayerRecord son in returnList)
                {
                    if (son.Name.Equals(newHistory.Name))
                    {
                        son.Details = son.Details + "\n" + newHistory.Details;
                        found = true;
                        break;
                    }
                }
                if (!found)
                    returnList.Add(newHistory);
            }

            // Selection sort that puts the largest sampleChanged first, so 3, 9, 5 becomes 9, 5,
            // 3.
            for (int i = 0; i < returnList.Count - 1; i++)
            {
                int tempCount = i;

                for (int j = i + 1; j < returnList.Count; j++)
                {
                    if (returnList[j].sampleChanged > returnList[tempCount].sampleChanged)
                        tempCount = j;
                }

                PlayerRecord tempHistory = returnList[tempCount];
                returnList[tempCount] = returnList[i];
                returnList[i] = tempHistory;
            }

            dr.Close();
            LB.CloseConnection();

            return returnList;
        }
        #endregion
    }
}
