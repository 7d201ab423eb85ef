using Npgsql;
using System.Data;

namespace Database
{
    /// <summary>
    /// The tracker's PostgreSQL database, at the host, port and name the host's config gives
    /// (Mainf.LoadDatabaseConfig). Readers keep the connection open until CloseConnection.
    /// </summary>
    internal class DatabaseConnection
    {
        internal static string DbHost = "127.0.0.1";
        internal static string DbPort = "5432";
        internal static string DbName = "";

        /// <summary>Set to make a long read loop stop early.</summary>
        internal static bool StopRequested;

        internal NpgsqlConnection Connection;

        internal DatabaseConnection()
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder();
            builder.Host = DbHost;
            builder.Port = int.Parse(DbPort);
            builder.Database = DbName;
            Connection = new NpgsqlConnection(builder.ConnectionString);
        }

        internal NpgsqlDataReader ExecuteReader(string sql)
        {
            if (Connection.State != ConnectionState.Open) Connection.Open();
            NpgsqlCommand command = new NpgsqlCommand(sql, Connection);
            command.CommandTimeout = 0;
            return command.ExecuteReader();
        }

        internal void CloseConnection()
        {
            Connection.Close();
        }
    }
}
