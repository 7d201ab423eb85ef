using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using log4net;

namespace SitNGoWizard
{
	/// <summary>
	/// Access to SQLite2+ or SQLite3+.  This object will try to load sqlite2 first. 
	/// If it cannot, it will try to load sqlite3.
	/// </summary>
	public class SQLite
	{
		public enum ErrorCode : int
		{
			SQLITE_OK         =   0,   /* Successful result */
			/* beginning-of-error-codes */
			SQLITE_ERROR      =   1,   /* SQL error or missing database */
			SQLITE_INTERNAL   =   2,   /* An internal logic error in SQLite */
			SQLITE_PERM       =   3,   /* Access permission denied */
			SQLITE_ABORT      =   4,   /* Callback routine requested an abort */
			SQLITE_BUSY       =   5,   /* The database file is locked */
			SQLITE_LOCKED     =   6,   /* A table in the database is locked */
			SQLITE_NOMEM      =   7,   /* A malloc() failed */
			SQLITE_READONLY   =   8,   /* Attempt to write a readonly database */
			SQLITE_INTERRUPT  =   9,   /* Operation terminated by sqlite_interrupt() */
			SQLITE_IOERR      =  10,   /* Some kind of disk I/O error occurred */
			SQLITE_CORRUPT    =  11,   /* The database disk image is malformed */
			SQLITE_NOTFOUND   =  12,   /* (Internal Only) Table or record not found */
			SQLITE_FULL       =  13,   /* Insertion failed because database is full */
			SQLITE_CANTOPEN   =  14,   /* Unable to open the database file */
			SQLITE_PROTOCOL   =  15,   /* Database lock protocol error */
			SQLITE_EMPTY      =  16,   /* (Internal Only) Database table is empty */
			SQLITE_SCHEMA     =  17,   /* The database schema changed */
			SQLITE_TOOBIG     =  18,   /* Too much data for one row of a table */
			SQLITE_CONSTRAINT =  19,   /* Abort due to contraint violation */
			SQLITE_MISMATCH   =  20,   /* Data type mismatch */
			SQLITE_MISUSE     =  21,   /* Library used incorrectly */
			SQLITE_NOLFS      =  22,   /* Uses OS features not supported on host */
			SQLITE_AUTH       =  23,   /* Authorization denied */
			SQLITE_ROW        = 100,   /* sqlite_step() has another row ready */
			SQLITE_DONE       = 101    /* sqlite_step() has finished executing */
		};

		private string m_filename;
		private SQLite2 m_sqlite2;
		private SQLite3 m_sqlite3;

		public SQLite(string filename)
		{
			m_filename = filename;
			m_sqlite2 = null;
			m_sqlite3 = null;
		}

		/// <summary>
		/// Reuses the library already picked; with none, tries sqlite2 then sqlite3 and keeps
		/// whichever opens.
		/// </summary>
		private ErrorCode Open()
		{
			ErrorCode ecResult = ErrorCode.SQLITE_CANTOPEN;

			if (null != m_sqlite2)
			{
				return m_sqlite2.Open(m_filename);
			}
			else if (null != m_sqlite3)
			{
				return m_sqlite3.Open(m_filename);
			}
			else
			{
				m_sqlite2 = new SQLite2();
				if (ErrorCode.SQLITE_OK == m_sqlite2.Open(m_filename))
				{
					ecResult = ErrorCode.SQLITE_OK;
					return ecResult;
				}
				m_sqlite2 = null;

				m_sqlite3 = new SQLite3();
				if (ErrorCode.SQLITE_OK == m_sqlite3.Open(m_filename))
				{
					ecResult = ErrorCode.SQLITE_OK;
					return ecResult;
				}
				m_sqlite3 = null;
			}

			return ecResult;
		}
		
		private void Close()
		{
			if (null != m_sqlite3)
			{
				m_sqlite3.Close();
				m_sqlite3 = null;
			}
			else if (null != m_sqlite2)
			{
				m_sqlite2.Close();
				m_sqlite2 = null;
			}
		}

		/// <summary>
		/// Opens and closes around every call, so no handle stays open between queries; a failed
		/// open gives an empty list, not null.
		/// </summary>
		public ArrayList Query(string sql)
		{
			ArrayList arrayList = null;

			if (ErrorCode.SQLITE_OK == Open())
			{
				if (null != m_sqlite3) 
				{
					arrayList = m_sqlite3.Query(sql);
				}
				else if (null != m_sqlite2)
				{
					arrayList = m_sqlite2.Query(sql);
				}
				else
				{
					arrayList = new ArrayList();
				}
				Close();
			}
			else
			{
				arrayList = new ArrayList();
			}
				
			return arrayList;
		}

		public string[] QuerySingleColumn(string sql)
		{
			ArrayList arrayList = null;

			if (ErrorCode.SQLITE_OK == Open())
			{
				if (null != m_sqlite3) 
				{
					arrayList = m_sqlite3.QuerySingleColumn(sql);
				}
				else if (null != m_sqlite2)
				{
					arrayList = m_sqlite2.QuerySingleColumn(sql);
				}

				Close();
			}

			// Null means the database did not open, unlike an empty array for no rows.
			if (null == arrayList) return null;

			return (string[])arrayList.ToArray(typeof(string));
		}

		public bool QuerySingleValue(string sql, out string value)
		{
			bool found = false;
			value = string.Empty;

			if (ErrorCode.SQLITE_OK == Open())
			{
				if (null != m_sqlite3) 
				{
					found = m_sqlite3.QuerySingleValue(sql, out value);
				}
				else if (null != m_sqlite2)
				{
					found = m_sqlite2.QuerySingleValue(sql, out value);
				}
				Close();
			}
			return found;
		}
	}

	/// <summary>
	/// Thin P/Invoke wrapper over sqlite3.dll holding a single connection handle.
	/// </summary>
	public class SQLite3
	{
		private enum ColumnType : int
		{
			SQLITE_INTEGER =  1,
			SQLITE_FLOAT   =  2,
			SQLITE_TEXT    =  3,
			SQLITE_BLOB    =  4,
			SQLITE_NULL    =  5
		};

		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern int sqlite3_open(string dbname, out IntPtr database);

		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern void sqlite3_close(IntPtr database);

		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern IntPtr sqlite3_errmsg(IntPtr database);
		
		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern int sqlite3_prepare(IntPtr db, /* Database handle */ 
			string sql,				/* SQL statement, UTF-8 encoded */
			int sqlLength,			/* Maximum length of zSql in bytes. */
			out IntPtr pStmt,		/* OUT: Statement handle */ 
			out IntPtr tail			/* OUT: Pointer to unused portion of zSql */
			);
		
		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern int sqlite3_step(IntPtr stmt);

		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern int sqlite3_column_count(IntPtr stmt);
		
		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern IntPtr sqlite3_column_name(IntPtr stmt, int col);

		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern int sqlite3_column_type(IntPtr stmt, int col);
		
		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern int sqlite3_column_int(IntPtr stmt, int col);

		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern long sqlite3_column_int64(IntPtr stmt, int col);

		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern double sqlite3_column_double(IntPtr stmt, int col);
		
		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern IntPtr sqlite3_column_text(IntPtr stmt, int col);
		
		[DllImport("sqlite3.dll", CharSet=CharSet.Ansi)]
		static extern int sqlite3_finalize(IntPtr stmt);

		/// <summary>
		/// Private sqlite3 fields
		/// </summary>
		private IntPtr m_database = IntPtr.Zero;

		/// <summary>
		/// Constructor
		/// </summary>
		public SQLite3()
		{
			m_database = IntPtr.Zero;
		}

		public string LastErrorMessage
		{
			get
			{
				return Marshal.PtrToStringAnsi(sqlite3_errmsg(m_database));
			}
		}

		public SQLite.ErrorCode Open(string filename)

		// method:	Open
		//
		// purpose:	Open sqlite database

		{
			SQLite.ErrorCode result = SQLite.ErrorCode.SQLITE_ERROR;

			try
			{
				IntPtr db = IntPtr.Zero;

				// Verify the configured filename exist
				if (null != filename && File.Exists(filename))
				{
					int sqlResult = sqlite3_open(filename, out db);
					result = (SQLite.ErrorCode)sqlResult;
					// If the open is successful, then save the connection
					if (0 == sqlResult)
					{
						m_database = db;
					}
				}
			}
			catch (Exception)
			{
			}

			return result;
		}

		public void Close()

		// method:	Close
		//
		// purpose:	Close database and release memory

		{
			if (IntPtr.Zero != m_database)
			{
				sqlite3_close(m_database);
				m_database = IntPtr.Zero;
			}
		}

		private IntPtr Prepare(string sql)
		{
			IntPtr stmt = IntPtr.Zero;

			if (IntPtr.Zero != m_database)
			{
				IntPtr tail;
				// The length is passed as a character count, while the parameter is bytes; any
				// nonzero result leaves no statement.
				if (0 != sqlite3_prepare(m_database, sql, sql.Length, out stmt, out tail))
				{
					stmt = IntPtr.Zero;
				}
			}

			return stmt;
		}

		public SQLite.ErrorCode Finalize(IntPtr stmt)
		{
			// Returns an error without calling sqlite3_finalize when there is no connection or
			// statement.
			if (IntPtr.Zero == m_database || IntPtr.Zero == stmt)
			{
				return SQLite.ErrorCode.SQLITE_ERROR;
			}

			return (SQLite.ErrorCode)sqlite3_finalize(stmt);
		}

		public ArrayList Query(string sql)
		// method:	Query
		//
		// arguments:	
		//				sql - Query which are UTF-8 encoded
		//
		// purpose:	Execute a Query

		{
			ArrayList arrayList = new ArrayList();

			if (IntPtr.Zero == m_database)
			{
				return arrayList;
			}

			IntPtr stmt = Prepare(sql);

			if (IntPtr.Zero == stmt)
			{
				return arrayList;
			}

			// For each row
			while (100 == sqlite3_step(stmt))
			{
				// Determine the number of columns
				int columnCount = sqlite3_column_count(stmt);

				// Create a row with the column names and values 
				Hashtable row = new Hashtable();
				for (int i=0; i<columnCount; i++)
				{
					// Get the column name
					string columnName = Marshal.PtrToStringAnsi(sqlite3_column_name(stmt, i));
				
					switch ((ColumnType)sqlite3_column_type(stmt, i))
					{
						case ColumnType.SQLITE_INTEGER:
							// Reads as 32-bit int, so larger integer values are truncated.
							row[columnName] = sqlite3_column_int(stmt, i);
							break;
					
						case ColumnType.SQLITE_FLOAT:
							row[columnName] = sqlite3_column_double(stmt, i);
							break;
					
						case ColumnType.SQLITE_TEXT:
						IntPtr psz = sqlite3_column_text(stmt, i);
						row[columnName] = Marshal.PtrToStringAnsi(psz);
						break;
					
						// NULL and BLOB columns are left out of the row, so lookups on them return
						// null.
						default:
							break;
					}
				}

				// Add the row to our query result
				arrayList.Add(row);
			}

			Finalize(stmt);

			return arrayList;
									
		}

		public ArrayList QuerySingleColumn(string sql)
		{
			ArrayList arrayList = new ArrayList();

			if (IntPtr.Zero == m_database)
			{
				return arrayList;
			}

			IntPtr stmt = Prepare(sql);

			if (IntPtr.Zero == stmt)
			{
				return arrayList;
			}

			// For each row
			while (100 == sqlite3_step(stmt))
			{
				// Rows whose first column is NULL or BLOB are skipped, so the result can hold
				// fewer entries than rows.
				switch ((ColumnType)sqlite3_column_type(stmt, 0))
				{
					case ColumnType.SQLITE_INTEGER:
						arrayList.Add(sqlite3_column_int(stmt, 0).ToString());
						break;
					
					case ColumnType.SQLITE_FLOAT:
						arrayList.Add(sqlite3_column_double(stmt, 0).ToString());
						break;
					
					case ColumnType.SQLITE_TEXT:
						IntPtr pszText = sqlite3_column_text(stmt, 0);
						arrayList.Add(Marshal.PtrToStringAnsi(pszText));
						break;
				}
			}

			Finalize(stmt);

			return arrayList;
									
		}

		public Hashtable QuerySingleRow(string sql)
		{
			Hashtable columns = new Hashtable();

			if (IntPtr.Zero == m_database)
			{
				return columns;
			}

			IntPtr stmt = Prepare(sql);

			if (IntPtr.Zero == stmt)
			{
				return columns;
			}

			// For one row
			if (100 == sqlite3_step(stmt))
			{

				// Determine the number of columns
				int columnCount = sqlite3_column_count(stmt);
				for (int i=0; i<columnCount; i++)
				{
					// Get the column name
					string columnName = Marshal.PtrToStringAnsi(sqlite3_column_name(stmt, i));
				
					switch ((ColumnType)sqlite3_column_type(stmt, i))
					{
						case ColumnType.SQLITE_INTEGER:
							columns[columnName] = sqlite3_column_int(stmt, i);
							break;
					
						case ColumnType.SQLITE_FLOAT:
							columns[columnName] = sqlite3_column_double(stmt, i);
							break;
					
						case ColumnType.SQLITE_TEXT:
							IntPtr pszValue = sqlite3_column_text(stmt, i);
							columns[columnName] = Marshal.PtrToStringAnsi(pszValue);
							break;
					
						default:
							break;
					}
				}
			}

			Finalize(stmt);

			return columns;
		}

		public bool QuerySingleValue(string sql, out string value)
		{
			value = string.Empty;

			if (IntPtr.Zero == m_database)
			{
				return false;
			}

			IntPtr stmt = Prepare(sql);
			if (IntPtr.Zero == stmt)
			{
				return false;
			}

			bool found = false;
			// For one row
			if (100 == sqlite3_step(stmt))
			{
				// Determine the number of columns
				int columnCount = sqlite3_column_count(stmt);
				// 3 is SQLITE_TEXT; a value of any other type reports not found.
				if (0 < columnCount && 3 == sqlite3_column_type(stmt, 0))
				{
					IntPtr pszValue = sqlite3_column_text(stmt, 0);
					value = Marshal.PtrToStringAnsi(pszValue);
					found = true;
				}
			}

			Finalize(stmt);

			return found;
		}

		public bool QuerySingleValue(string sql, out int value)
		{
			value = -1;

			if (IntPtr.Zero == m_database)
			{
				return false;
			}

			IntPtr stmt = Prepare(sql);
			if (IntPtr.Zero == stmt)
			{
				return false;
			}

			bool found = false;
			// For one row
			if (100 == sqlite3_step(stmt))
			{
				// Determine the number of columns
				int columnCount = sqlite3_column_count(stmt);
				if (0 < columnCount && 1 == sqlite3_column_type(stmt, 0))
				{
					value = sqlite3_column_int(stmt, 0);
					found = true;
				}
			}

			Finalize(stmt);

			return found;
		}

		public bool QuerySingleValue(string sql, out long value)
		{
			value = -1;

			if (IntPtr.Zero == m_database)
			{
				return false;
			}

			IntPtr stmt = Prepare(sql);
			if (IntPtr.Zero == stmt)
			{
				return false;
			}

			bool found = false;
			// For one row
			if (100 == sqlite3_step(stmt))
			{
				// Determine the number of columns
				int columnCount = sqlite3_column_count(stmt);
				if (0 < columnCount && 1 == sqlite3_column_type(stmt, 0))
				{
					value = sqlite3_column_int64(stmt, 0);
					found = true;
				}
			}

			Finalize(stmt);

			return found;
		}

		public bool QuerySingleValue(string sql, out double value)
		{
			value = 0.0;

			if (IntPtr.Zero == m_database)
			{
				return false;
			}

			IntPtr stmt = Prepare(sql);
			if (IntPtr.Zero == stmt)
			{
				return false;
			}

			bool found = false;
			// For one row
			if (100 == sqlite3_step(stmt))
			{
				// Determine the number of columns
				int columnCount = sqlite3_column_count(stmt);
				if (0 < columnCount && 2 == sqlite3_column_type(stmt, 0))
				{
					value = sqlite3_column_double(stmt, 0);
					found = true;
				}
			}

			Finalize(stmt);

			return found;
		}

		public bool Execute(string sql)
		// method:	Execute
		//
		// arguments:	
		//				sql - Query which are UTF-8 encoded
		//
		// purpose:	Execute a non-data Query (e.g. INSERT, DELETE, etc)

		{
			if (IntPtr.Zero == m_database)
			{
				return false;
			}

			IntPtr stmt = Prepare(sql);
			if (IntPtr.Zero == stmt)
			{
				log.Error(LastErrorMessage.ToString());
				return false;
			}

			int result = sqlite3_step(stmt);

			Finalize(stmt);

			// 101 is SQLITE_DONE; a statement that returns rows reports false.
			return (101 == result);
		}

		public static void Test()
		{
			string filename = @"E:\user\poker\test\parse\FullContactPoker\Test.db";
			SQLite3 sqlite3 = new SQLite3();

			if (SQLite.ErrorCode.SQLITE_OK == sqlite3.Open(filename))
			{
				sqlite3.Execute("BEGIN TRANSACTION");

				sqlite3.Execute("CREATE TABLE Test3(id VARCHAR(30) NOT NULL, startedAtYear INTEGER NOT NULL)");
				sqlite3.Execute("INSERT INTO Test3 VALUES('player0 xxxx-6-7 22:9:28',2007)");

				sqlite3.Execute("COMMIT");

				string sql = "SELECT * FROM Test3";

				sqlite3.Query(sql);

				sqlite3.Close();
			}
		}
		private static readonly ILog log = LogManager.GetLogger(typeof(SQLite3));		
	}
}
