/*
 * Fetches the date of one gamelist row by id through a PostgresGateway; the other fields and
 * Keywords are plain data with no logic here.
 */
using System;
using CalleDor._5;
using System.Windows.Forms;
using Npgsql;

namespace DataAccess
{
    class RecordLookup
    {
        public string Label;
        public string Value;
        public double Score;
        public double Weight;
        public static string[] Keywords = new string[] { "A", "2", "3", "4", "5", "6", "7", "8", "9", "T", "J", "Q", "K" };
        public int Rank;
        public double Ratio;
        public RecordLookup(string line)
        {
            Value = line;
        }
        public RecordLookup()
        {
        }
        public static string QueryValue(string session)
        {

            DataAccess2.PostgresGateway gateway = new DataAccess2.PostgresGateway();

            // Doubling single quotes stops one in session from closing the SQL literal; a null
            // session becomes an empty id.
            string query = "SELECT date FROM gamelist WHERE id=\'" + (session ?? "").Replace("'", "''") + "\'";
            NpgsqlDataReader dataGetStartCtr = gateway.ExecuteReader(query);
            string startDate = null;
            // Only the first row is read; with no match, null is returned.
            if (dataGetStartCtr.Read())
                startDate = dataGetStartCtr["date"].ToString();
            dataGetStartCtr.Close();

            gateway.CloseConnection();

            return startDate;
        }
    }
}
