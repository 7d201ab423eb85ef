/*
 * Runs SQL text against PostgreSQL through one Npgsql connection per instance, built from the
 * host, port, user, password and database name held in LicenseManager. FillDataSet and
 * ExecuteNonQuery open the connection around a single statement and close it again. ExecuteReader
 * leaves the connection open for the returned reader and records its command in static fields.
 * KillStuckConnection acts on that static command, so it relies on ExecuteReader having run first.
 */
using App.Startup;
using CalleDor._;
using LicenseState;
using Npgsql;
using StringLookup;
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DataAccess2
{
	internal class PostgresGateway
	{
		/// <summary>
		/// Set by BuildConnection, and replaced when ExecuteReader rebuilds it on its second retry.
		/// </summary>
		public NpgsqlConnection Connection;

		/// <summary>
		/// Shared by all instances: ExecuteReader sets it and KillStuckConnection reads it, so
		/// KillStuckConnection fails while it is still null.
		/// </summary>
		internal static NpgsqlCommand ActiveCommand;

		public static bool IsReady;

		public static NpgsqlCommand LastCommand;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PostgresGateway()
		{
			EmptyHelper.Run();
			BuildConnection();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BuildConnection()
		{
			// The replacement is written back into LicenseManager's static DbName, so each new
			// instance applies it again to the already changed value.
			LicenseManager.DbName = LicenseManager.DbName.Replace(StringTable.Get(1221546), StringTable.Get(1221562));
			string connectionString = StringTable.Get(1221568) + LicenseManager.DbHost + StringTable.Get(1221586) + LicenseManager.DbPort + StringTable.Get(1221602) + LicenseManager.DbUser + StringTable.Get(1221616) + LicenseManager.DbPassword + StringTable.Get(1221630) + LicenseManager.DbName + StringTable.Get(1221654);
			Connection = new NpgsqlConnection(connectionString);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DataSet FillDataSet(string strSql)
		{
			DataSet dataSet = new DataSet();
			try
			{
				// Any failure here closes the connection and is passed on to the caller.
				Connection.Open();
				NpgsqlDataAdapter npgsqlDataAdapter = new NpgsqlDataAdapter(strSql, Connection);
				npgsqlDataAdapter.Fill(dataSet);
				Connection.Close();
			}
			catch (Exception)
			{
				Connection.Close();
				throw;
			}
			return dataSet;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExecuteNonQuery(string strSql)
		{
			try
			{
				Connection.Open();
				NpgsqlCommand npgsqlCommand = Connection.CreateCommand();
				npgsqlCommand.CommandText = strSql;
				npgsqlCommand.CommandType = CommandType.Text;
				// A timeout of 0 lets Npgsql wait with no limit.
				npgsqlCommand.CommandTimeout = 0;
				npgsqlCommand.ExecuteNonQuery();
				Connection.Close();
				Connection.Dispose();
			}
			catch (Exception)
			{
				if (Connection.State != ConnectionState.Closed)
				{
					Connection.Close();
				}
				throw;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CloseConnection()
		{
			Connection.Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void KillStuckConnection()
		{
			// The pool is cleared both before and after the cancel, and the command is then given
			// a new connection object that has no connection string.
			NpgsqlConnection.ClearPool(ActiveCommand.Connection);
			ActiveCommand.Cancel();
			NpgsqlConnection.ClearPool(ActiveCommand.Connection);
			ActiveCommand.Connection.Dispose();
			ActiveCommand.Connection = new NpgsqlConnection();
			try
			{
				// Any exception from the process lookup or close is swallowed.
				Process processById = Process.GetProcessById(ActiveCommand.Connection.ProcessID);
				processById.Close();
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NpgsqlDataReader ExecuteReader(string strSql)
		{
			NpgsqlDataReader result = null;
			// num counts attempts 0, 1 and 2.
			int num = 0;
			while (num < 3)
			{
				try
				{
					if (Connection.State != ConnectionState.Open)
					{
						Connection.Open();
					}
					LastCommand = new NpgsqlCommand(strSql, Connection)
					{
						CommandTimeout = 0
					};
					ActiveCommand = LastCommand;
					result = LastCommand.ExecuteReader();
					return result;
				}
				catch (Exception ex)
				{
					// Only errors whose lowercased text contains the looked-up string are retried,
					// and only after attempts 0 and 1. For example, matched errors on attempts 0
					// and 1 lead to a reopen with a pool clear, then a full rebuild, and attempt 2
					// either returns a reader or throws.
					if (ex.ToString().ToLower().Contains(StringTable.Get(1221734)) && num != 2)
					{
						Logger.Log(StringTable.Get(1221786));
						switch (num)
						{
						case 0:
							try
							{
								Logger.Log(StringTable.Get(1221824));
								Connection.Open();
							}
							catch (Exception ex2)
							{
								Logger.Log(ex2.ToString());
							}
							Logger.Log(StringTable.Get(1221898));
							NpgsqlConnection.ClearPool(Connection);
							Logger.Log(StringTable.Get(1221928));
							break;
						case 1:
							try
							{
								Logger.Log(StringTable.Get(1221956));
								BuildConnection();
							}
							catch (Exception ex3)
							{
								Logger.Log(ex3.ToString());
							}
							break;
						}
					}
					else
					{
						throw ex;
					}
				}
				num++;
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static PostgresGateway()
		{
			EmptyHelper.Run();
			// Starts false, and nothing in this class sets it.
			IsReady = false;
		}
	}
}
