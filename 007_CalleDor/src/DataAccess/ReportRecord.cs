/*
 * Loads hands for one spot from PostgreSQL in two stages. LoadReports runs one query for the
 * spot's hands and turns each row into a ReportRecord, then calls LoadTemplate for each record to
 * run a second query for that hand and keep its first result row in Template. Both queries are
 * built by string concatenation from the arguments and from AppSettings (SchemaName, IsExtended,
 * IsCompact). The static AbortRequested flag is checked before each hand so another thread can
 * stop the second stage early; the list is still returned, and hands not reached keep the empty
 * default Template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteLin;
using System.Windows.Forms;
using Database = DataAccess2.PostgresGateway;
using Npgsql;
using StatisticsReports;
using PokerHistory;
using AppConfiguration;
using Logging;

namespace DataAccess
{
    class ReportRecord
    {
        // Set to stop LoadReports between hands; it clears it when it returns.
        public static bool AbortRequested;
        /// <summary>
        /// These fields hold columns with different names: ReportCode is id_hand, ReportName is
        /// id_player, MinCount is bb, MaxCount is gamenumber, Total is playerhandsplayersyndicate
        /// and Average is contribution.
        /// </summary>
        public string ReportCode;
        public string ReportName;
        public int MinCount;
        public int MaxCount;
        public double Total;
        public double Average;
        public List<PokerHandRecord> Lines;
        public PerformanceRecord Template;

        public ReportRecord()
        {
            // Starts non-null, so a record whose template query never runs still has a Template.
            Template = new PerformanceRecord();
        }

        /// <summary>
        /// Get Hands with Contributions
        /// </summary>
        /// <param name="spot">Spot size</param>
        /// <param name="isSql">Hands that are FL/noFL</param>
        /// <param name="dateFrom">Date Limits</param>
        /// <param name="dateTo">Date Limits</param>
        /// <param name="leakDate">Date Limits</param>
        public static List<ReportRecord> LoadReports(int spot, bool isSql, DateTime dateFrom, DateTime dateTo, DateTime leakDate)
        {
            Database database = new Database();
            List<ReportRecord> reports = new List<ReportRecord>();

            // Only hands up to leakDate are taken here; dateFrom and dateTo filter the per-hand
            // query in LoadTemplate instead.
            string dateFilter = " and p.handdateandtime::date <= '" + String.Format("{0:yyyy-MM-dd}", leakDate) + "' ";
            string pfrFilter = " and playerhandsseat = pfr";

            // The site id is SchemaName lower-cased with "_limit" removed and inserted unquoted,
            // so "Site_Limit" gives "site". isSql picks the column ownershot1flop or
            // ownershot0flop.
            string query = "select h.id_hand, h.id_player, p.gamenumber, h.playerhandsplayersyndicate, bb, p.contribution "
                + " from handsplayers h, hands p        "
                + " where h.id_hand = p.id_hand  "
                + " and h.id_site = " + AppSettings.SchemaName.ToLower().Replace("_limit", "")
                + " " + pfrFilter
                + " and ownershot" + ((isSql) ? "1" : "0") + "flop" + "          "
                + dateFilter
                + " and spot = " + spot;
            query = query.Replace("\n", "");

            if (AppSettings.LoggingEnabled)
            {
                ErrorLogger.LogInformation("SQL for spot = " + spot + ":\n");
            }

            try
            {
                NpgsqlDataReader reader = database.ExecuteReader(query);
                while (reader.Read())
                {
                    ReportRecord returnValue = new ReportRecord();
                    returnValue.ReportCode = reader["id_hand"].ToString();
                    returnValue.ReportName = reader["id_player"].ToString();
                    // Int32.Parse and Double.Parse use the current culture. A database null reads
                    // as an empty string and throws, and that exception is not a
                    // PostgresException, so it leaves LoadReports.
                    returnValue.MinCount = Int32.Parse(reader["bb"].ToString());
                    returnValue.MaxCount = Int32.Parse(reader["gamenumber"].ToString());
                    returnValue.Total = Double.Parse(reader["playerhandsplayersyndicate"].ToString());
                    returnValue.Average = Double.Parse(reader["contribution"].ToString());

                    reports.Add(returnValue);

                }
                reader.Close();
                database.CloseConnection();
                if (AppSettings.LoggingEnabled)
                {
                    ErrorLogger.LogInformation("\nObtained all hands ok.");
                }
                   
            }
            catch (PostgresException ex)
            {
                // Only this one SqlState is absorbed, which leaves the list empty or partly
                // filled; any other database error is rethrown.
                if (ex.SqlState != "42P01")
                    throw ex;
            }
            try
            {
                foreach (ReportRecord returnValue in reports)
                {
                    //Se comprueba que no haya habido un suicidio
                    if (ReportRecord.AbortRequested == true)
                    {
                        throw new Exception("AbortThread");
                    }
                    if (AppSettings.LoggingEnabled)
                    {
                        ErrorLogger.LogInformation("\nHand: " + returnValue.ReportName);
                    }
                       
                    LoadTemplate(returnValue, isSql, dateFrom, dateTo);
                    if (AppSettings.LoggingEnabled)
                    {
                        ErrorLogger.LogInformation("\nSituación añadida.");
                    }
                       
                }
            }
            catch (PostgresException ex)
            {
                if (ex.SqlState != "42P01")
                    throw new Exception();
            }
            catch (Exception ex)
            {
                // The abort message is absorbed so the flag is still reset and the list returned.
                // Any other exception goes to the caller and skips the reset below.
                if (!ex.Message.Equals("AbortThread"))
                    throw ex;
            }

            ReportRecord.AbortRequested = false;
            if (AppSettings.LoggingEnabled)
            {
                ErrorLogger.LogInformation("Listo para salir.");
            }
            
            return reports;
        }

        private static void LoadTemplate(ReportRecord hand, bool isSql, 
            DateTime dateFrom, DateTime dateTo)
        {
            // Comparing on the date part keeps hands from any time of day on dateTo inside the
            // range.
            string dateFilter = " AND p.handdateandtime::date between '" + String.Format("{0:yyyy-MM-dd}", dateFrom) + "' and '"
                + String.Format("{0:yyyy-MM-dd}", dateTo) + "' and h.playerhandsseat IS NOT NULL ORDER BY p.playerstotalcollectedclean";

            // isSql chooses between a subquery on handssteals and a plain column test on the hand.
            string remainingPart = (isSql)
                ? "    AND (SELECT playerisfirstfltofpfr from handssteals WHERE potid = 1 AND handid = p.id_hand) = 0  "
                : "    AND playerisstealattempttopotprecontribution1total = 0 ";

            // The bbavg limit is added only when extended mode is on and compact mode is off.
            // dateFilter must come last because it ends with ORDER BY.
            string completeQ = "select h.flopwasraised2, successhand, p.playerstotalcollected + p.playerswinningshand AS FLR "
                + " FROM HANDSHANDS p, HANDSPLAYERS h where p.id_hand = h.id_hand and p.id_hand = " + hand.ReportCode
                + " AND (SELECT potfr from handspots WHERE handid = p.id_hand AND potid = 1) != 0 "
                + ((AppSettings.IsExtended && !AppSettings.IsCompact) ? " AND h.playerhandsbbavg <= " + PerformanceRecord.DefaultLimit : "")
                + " " + remainingPart
                + " " + dateFilter;
            completeQ = completeQ.Replace("\n", "");

            List<PerformanceRecord> records = PerformanceRecord.ExecuteQuery(completeQ);

            // ORDER BY is ascending, so records[0] is the row with the smallest
            // playerstotalcollectedclean. When there are no rows, an empty record replaces the one
            // from the constructor.
            hand.Template = (records.Count == 0) ? new PerformanceRecord() : records[0];
        }
    }
}
