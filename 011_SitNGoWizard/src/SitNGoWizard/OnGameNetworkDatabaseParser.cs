/*
 * Reads an OnGame Network SQLite database through the SQLite wrapper and writes its sessions,
 * tournaments and players out as text. Lookups chain by ID: session IDs lead to tournament IDs,
 * tournament IDs lead to hand IDs, and hand IDs lead to player names or seat lines. Every query
 * uses m_sqlite, which the constructor leaves null, so m_sqlite and m_filename must be set before
 * any call.
 */
using Poker;
using System;
using System.Collections;
using System.IO;

namespace SitNGoWizard
{
	/// <summary>
	/// Parses OnGame Network databases to recreate hand histories.
	/// </summary>
	internal class OnGameNetworkDatabaseParser
	{
		private const int SESSION_ID = 0;
		private const int TOURNAMENT_ID = 0;
		private const int TOURNAMENT_SESSION_ID = 26;
		private string m_filename;
		private SQLite m_sqlite;

		public OnGameNetworkDatabaseParser()
		{
			m_filename = string.Empty;
			m_sqlite = null;
		}

		private static string EscapeSql( string value )
		{
			// Doubling single quotes keeps a value inside the quoted '{0}' literal of each query,
			// and a null value formats as an empty string.
			return value == null ? null : value.Replace( "'", "''" );
		}

		public string[] GetSessionIDs()
		{
			return m_sqlite.QuerySingleColumn("SELECT id FROM Session");
		}

		public string[] GetTournamentIDs( string sessionID )
		{
			return m_sqlite.QuerySingleColumn( String.Format( "SELECT id FROM Tournament WHERE sessionID='{0}'", EscapeSql(sessionID) ) );
		}

		public string[] GetHandIDs( string tournamentID )
		{
			string query = String.Format("SELECT Hand.id FROM Hand,TournamentHand " +
				"WHERE TournamentHand.tournamentID='{0}' AND TournamentHand.handID=Hand.id", EscapeSql(tournamentID));
			return m_sqlite.QuerySingleColumn( query );
		}

		public string[] GetPlayerNames( string handID )
		{
			string query = String.Format("SELECT TournamentPlayer.playerName FROM " +
				"TournamentPlayer WHERE TournamentPlayer.handID='{0}'", EscapeSql(handID));
			return m_sqlite.QuerySingleColumn( query );
		}

		private string GetSessionFolder(string sessionID)
		{
			string folder = string.Empty;
			string query = String.Format("SELECT startedAtYear,startedAtMonth,startedAtDay FROM "+
				"Session WHERE id='{0}'", EscapeSql(sessionID));
			ArrayList results = m_sqlite.Query(query);
			if (0 < results.Count)
			{
				Hashtable session_info = (Hashtable)results[0];
				// Builds a YYYYMMDD name, so year 2009, month 3 and day 7 give "20090307". If no
				// session row matches, the name stays empty.
				folder = String.Format("{0:D4}{1:D2}{2:D2}",
					int.Parse(session_info["startedAtYear"].ToString()),
					int.Parse(session_info["startedAtMonth"].ToString()),
					int.Parse(session_info["startedAtDay"].ToString()));
			}

			// Keeps m_filename up to and including its last backslash. If there is no backslash,
			// LastIndexOf returns -1 and the base is empty, so the folder path is relative.
			string base_folder = m_filename.Substring(0, m_filename.LastIndexOf('\\')+1);
			string parent_folder = base_folder + folder + @"\";

			if (!Directory.Exists(parent_folder))
				Directory.CreateDirectory(parent_folder);

			return parent_folder;
		}

		public bool WriteHandHistories( string sessionID )
		{
			string dest = GetSessionFolder(sessionID);
			string[] tournamentIDs = GetTournamentIDs(sessionID);
			foreach (string tournamentID in tournamentIDs)
				WriteHandHistory(dest, tournamentID);
			return true;
		}

		public bool WriteHandHistory( string sessionFolder, string tournamentID )
		{
			try
			{
				string filename = sessionFolder + tournamentID + ".txt";

				// Opening the writer creates the file or truncates an existing one. Any exception
				// is swallowed, and the method still returns true.
				using(TextWriter writer = new StreamWriter(filename) )
				{
					writer.Close();
				}
			}
			catch(Exception)
			{}

			return true;
		}

		public bool WritePlayers(TextWriter writer, string handID)
		{
			string query = String.Format("SELECT name,position,cash FROM Player WHERE Player.handID='{0}'", EscapeSql(handID));
			ArrayList playerInfos = m_sqlite.Query(query);
			for (int p=0;p<playerInfos.Count;p++)
			{
				Hashtable playerInfo = (Hashtable)playerInfos[p];

				// Cash is divided by 100 with integer division, so 1550 prints as $15. Rows print
				// in the order the query returns them.
				writer.WriteLine("Seat {0}: {1} (${2})",
					playerInfo["position"],playerInfo["name"],int.Parse(playerInfo["cash"].ToString())/100);
			}

			return true;
		}	
	}
}
