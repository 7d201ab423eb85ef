using System;
using System.Collections;
using Mono.Data.Sqlite;

namespace SitNGoWizard.Data
{
    /// <summary>
    /// A connection to one database file; rows come back as Hashtables keyed by column name.
    /// </summary>
    public interface IDatabaseConnection
    {
        void Open(string file);
        void Execute(string sql);
        ArrayList Query(string sql);
        ArrayList QuerySingleColumn(string sql);
        Hashtable QuerySingleRow(string sql);
        int QueryInt(string sql, int defaultValue);
        string QueryString(string sql, string defaultValue);
    }

    /// <summary>
    /// SQLite through Mono's Mono.Data.Sqlite over the system libsqlite3 (loads on x86 and Arm);
    /// opening a file that does not exist creates it.
    /// </summary>
    public class SQLiteDatabaseConnection : IDatabaseConnection
    {
        private SqliteConnection _connection;

        public void Open(string file)
        {
            _connection = new SqliteConnection("Data Source=" + file);
            _connection.Open();
        }

        public void Execute(string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, _connection))
            {
                cmd.ExecuteNonQuery();
            }
        }

        public ArrayList Query(string sql)
        {
            ArrayList rows = new ArrayList();
            using (SqliteCommand cmd = new SqliteCommand(sql, _connection))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    Hashtable row = new Hashtable();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[reader.GetName(i)] = reader.GetValue(i);
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        public ArrayList QuerySingleColumn(string sql)
        {
            ArrayList values = new ArrayList();
            using (SqliteCommand cmd = new SqliteCommand(sql, _connection))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    values.Add(reader.GetValue(0));
                }
            }
            return values;
        }

        /// <summary>The first row, or null when there is none.</summary>
        public Hashtable QuerySingleRow(string sql)
        {
            ArrayList rows = Query(sql);
            return 0 < rows.Count ? (Hashtable)rows[0] : null;
        }

        /// <summary>The first value of the first row, or defaultValue when there is none or it is NULL.</summary>
        public int QueryInt(string sql, int defaultValue)
        {
            object value = QueryScalar(sql);
            return null == value ? defaultValue : Convert.ToInt32(value);
        }

        public string QueryString(string sql, string defaultValue)
        {
            object value = QueryScalar(sql);
            return null == value ? defaultValue : value.ToString();
        }

        private object QueryScalar(string sql)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, _connection))
            {
                object value = cmd.ExecuteScalar();
                return (value == null || value is DBNull) ? null : value;
            }
        }
    }
}
