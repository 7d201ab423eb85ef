/*
 * Stores per-stack, per-action counts for an opponent model in an SQLite database file and reads
 * them back. The constructor opens the file and builds the schema only when the file did not exist
 * beforehand. AddHandRange buffers rows in memory and writes them in one batch once 10000 are
 * queued or FlushCache is called, so buffered rows reach the file only after a flush.
 * IsDatabaseCompatible checks the StackString setting that CreateTables stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using SitNGoWizard.Data;
using SitNGoWizard.General;
using SitNGoWizard.Localization;
using log4net;

namespace SitNGoWizard.OpponentModel
{
    public class OpponentModelDatabase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The cache is flushed when its count reaches this value, so a batch holds at most 10000
        /// rows.
        /// </summary>
        private const int MAX_CACHE_SIZE = 10000;

        private IDatabaseConnection _database;
        private List<uint[]> _handRangeCache;
        
        /// <summary>
        /// Empty means the setting has not been read yet; after the first read it holds the stored
        /// value or "INVALID".
        /// </summary>
        private string _databaseStackString = string.Empty;

        public OpponentModelDatabase(string databaseFile)
        {
            // Checked before Open so the schema is built only for a file that did not exist
            // beforehand.
            bool databaseExists = File.Exists(databaseFile);

            _database = new SQLiteDatabaseConnection();
            _database.Open(databaseFile);

            _handRangeCache = new List<uint[]>();

            if (!databaseExists)
            {
                CreateTables();
            }
        }        

        public bool IsDatabaseCompatible(string stackString)
        {
            if (_database == null)
            {
                return false;
            }

            // The setting is queried once; later calls compare against the cached value.
            if (string.Empty == _databaseStackString)
            {
                 _databaseStackString = _database.QueryString("SELECT Value FROM Settings WHERE Key='StackString';", "xxx");
                if (_databaseStackString == null || string.Empty == _databaseStackString)
                {
                    // A null or empty result is replaced so the empty check above does not trigger
                    // another query.
                    _databaseStackString = "INVALID";
                }
            }

            return _databaseStackString == stackString;
        }
        
        public Dictionary<uint, int> QueryHandRanges(uint stackID)
        {
            if (null == _database)
            {
                return null;
            }

            string sql = string.Format("SELECT ActionID,Count FROM OpponentModel WHERE StackID={0};", stackID);

            ArrayList rows = _database.Query(sql);

            // Returns null rather than an empty dictionary when the stack has no rows, so callers
            // must check for null.
            if (null == rows || 0 == rows.Count)
            {
                return null;
            }

            Dictionary<uint, int> handRanges = new Dictionary<uint, int>();

            uint actionID;
            int count;

            foreach (Hashtable columns in rows)
            {
                actionID = 0;
                count = 0;

                // Rows whose columns do not parse are skipped; a repeated ActionID keeps the last
                // count read.
                if (uint.TryParse(columns["ActionID"].ToString(), out actionID)
                    && int.TryParse(columns["Count"].ToString(), out count))
                {
                    handRanges[actionID] = count;
                }
            }

            return handRanges;
        }

        public void AddHandRange(uint stackID, uint actionID, int handRange)
        {
            uint[] entry = new uint[3];
            entry[0] = stackID;
            entry[1] = actionID;
            entry[2] = (uint) handRange;

            _handRangeCache.Add(entry);

            // For example, the 10000th entry added triggers a flush and empties the cache.
            if (MAX_CACHE_SIZE <= _handRangeCache.Count)
            {
                FlushCache();
            }
        }

        public void FlushCache()
        {
            StringBuilder sql = new StringBuilder();

            // All entries become one string of INSERT statements sent in a single Execute call.
            foreach(uint[] entry in _handRangeCache)
            {
                sql.Append("INSERT INTO OpponentModel VALUES (");
                sql.Append(entry[0].ToString());
                sql.Append(",");
                sql.Append(entry[1].ToString());
                sql.Append(",");
                sql.Append(entry[2].ToString());
                sql.Append(");");
            }

            _database.Execute(sql.ToString());
            // Clearing happens only after Execute returns, so if it throws, the entries stay
            // queued.
            _handRangeCache.Clear();
        }

        public ArrayList GetStackIDs()
        {
            return _database.QuerySingleColumn("SELECT DISTINCT  StackID FROM OpponentModel;");
        }

        public ArrayList GetActionIDs(int stackID)
        {
            return _database.QuerySingleColumn("SELECT DISTINCT  ActionID FROM OpponentModel WHERE StackID=" + stackID.ToString() + ";");
        }

        private void CreateTables()
        {
            string sql = "CREATE TABLE IF NOT EXISTS OpponentModel (StackID INTEGER, ActionID INTEGER, Count INTEGER, PRIMARY KEY (StackID, ActionID));";

            _database.Execute(sql);
            _database.Execute("CREATE INDEX IF NOT EXISTS StackIDIndex ON OpponentModel (StackID);");
            _database.Execute("CREATE INDEX IF NOT EXISTS ActionIDIndex ON OpponentModel (ActionID);");

            _database.Execute("CREATE TABLE IF NOT EXISTS Settings (Key TEXT, Value TEXT, PRIMARY KEY (Key));");
            // Seeds LastTournamentID with '0' in a new database.
            _database.Execute("INSERT INTO Settings VALUES('LastTournamentID','0');");
                        
            string stackString = _database.QueryString("SELECT Value FROM Settings WHERE Key='StackString';", string.Empty);

            if(string.Empty == stackString)
            {
                string newStackString = EmpiricalOpponentModel.StackString ?? string.Empty;
                // Single quotes are doubled so the value stays inside the SQL string literal.
                _database.Execute(string.Format("INSERT INTO Settings VALUES('StackString','{0}');", newStackString.Replace("'", "''")));
            }
        }
    }
}
