/*
 * Wraps the SQLite 2 C API in `sqlite.dll`, holding one open database and at most one compiled
 * statement at a time. The call order is `Open`, then `Compile`, then `Execute` repeatedly while
 * it returns `SQLITE_ROW`, then `Finalize`, and finally `Close`. The `Query` helpers run that
 * whole cycle for a statement. Native error text is copied into `LastErrorMessage` only when the
 * library returns some, so an older message remains until it is replaced.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections;

namespace SitNGoWizard
{
	internal class SQLite2
	{
		private IntPtr m_database; //sqlite3 *m_database
		private IntPtr m_virtualMachine; // sqlite3_stmt *m_virtualMachine
		private string m_lastErrorMessage;

		// sqlite *sqlite_open(const char *dbname, int mode, char **errmsg)
		[DllImport ("sqlite.dll", EntryPoint = "sqlite_open") ]
		private static extern IntPtr sqlite_open(string dbname, int mode, StringBuilder errmsg);
		// void sqlite_close(sqlite3 *)
		[DllImport ("sqlite.dll", EntryPoint = "sqlite_close")]
		private static extern void sqlite_close(IntPtr db);

		// int sqlite3_compile(sqlite3 *db, const char *zSql, const char **pzTail, sqlite3_stmt **ppStmt, char **pzErrMsg);
		[DllImport ("sqlite.dll", EntryPoint = "sqlite_compile")]
		private static extern int sqlite_compile(IntPtr db, string sql, StringBuilder tail, out IntPtr vm, StringBuilder errmsg);

		// int sqlite_step(sqlite3_stmt *pStmt, int *pN, const char ***pazValue, const char ***pazColName);
		[DllImport ("sqlite.dll", EntryPoint = "sqlite_step")]
		private static extern int sqlite_step(IntPtr vm, out int columnCount, ref IntPtr value, out IntPtr columnName);

		// int sqlite3_finalize(sqlite3_stmt *pStmt, char **pzErrMsg);
		[DllImport ("sqlite.dll", EntryPoint = "sqlite_finalize")]
		private static extern int sqlite_finalize(IntPtr vm, StringBuilder errmsg);
    
		public SQLite2()
		{
			m_database = IntPtr.Zero;
			m_virtualMachine = IntPtr.Zero;
			m_lastErrorMessage = string.Empty;
		}

		public string LastErrorMessage
		{
			get  { return m_lastErrorMessage; }
		}

		/// <summary>
		/// Opens with mode 0. It returns `SQLITE_OK` only when a non-null handle comes back. Any
		/// exception from the native call, such as the DLL being unavailable, is swallowed and
		/// reported as `SQLITE_ERROR`.
		/// </summary>
		public SQLite.ErrorCode Open(string filename)
		{
			SQLite.ErrorCode status = SQLite.ErrorCode.SQLITE_ERROR;
			try
			{
				StringBuilder errorMessage = new StringBuilder(1024);
				m_database = SQLite2.sqlite_open(filename, 0, errorMessage);
				if (0 < errorMessage.Length)
				{
					m_lastErrorMessage = errorMessage.ToString();
				}
				status = (IntPtr.Zero != m_database) ? SQLite.ErrorCode.SQLITE_OK : SQLite.ErrorCode.SQLITE_ERROR;
			}
			catch (Exception)
			{
			}
			return status;
		}

		/// <summary>
		/// Clearing the handle makes repeated calls harmless, and it makes the query methods return
		/// null or false until `Open` succeeds again.
		/// </summary>
		public void Close()
		{
			if (IntPtr.Zero != m_database)
			{
				SQLite2.sqlite_close(m_database);
				m_database = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Returns null if no database is open or the SQL does not compile. Otherwise it returns
		/// one Hashtable per row, mapping column name to value. Rows are collected until `Execute`
		/// returns anything other than `SQLITE_ROW`, so an error mid-query yields the rows read so
		/// far.
		/// </summary>
		public ArrayList Query(string sql)
		{
			if (IntPtr.Zero == m_database)
			{
				return null;
			}
			if (SQLite.ErrorCode.SQLITE_OK != Compile(sql))
			{
				return null;
			}

			ArrayList results = new ArrayList();
			Hashtable values = null;
			while (SQLite.ErrorCode.SQLITE_ROW == Execute(out values))
			{
				results.Add(values);
			}
			// The statement is always finalized here, so the next `Compile` starts from a clean
			// handle.
			Finalize();
			return results;
		}

		/// <summary>
		/// Same cycle as `Query`, but keeps only the first column of each row.
		/// </summary>
		public ArrayList QuerySingleColumn(string sql)
		{
			if (IntPtr.Zero == m_database)
			{
				return null;
			}
			if (SQLite.ErrorCode.SQLITE_OK != Compile(sql))
			{
				return null;
			}
			ArrayList results = new ArrayList();
			string[] values = null;
			while (SQLite.ErrorCode.SQLITE_ROW == Execute(out values))
			{
				results.Add(values[0]);
			}
			Finalize();
			return results;
		}

		/// <summary>
		/// Reads only the first row's first column and then finalizes, dropping any other rows.
		/// Returns false when the query yields no row.
		/// </summary>
		public bool QuerySingleValue(string sql, out string value)
		{
			value = string.Empty;
			if (IntPtr.Zero == m_database)
			{
				return false;
			}

			if (SQLite.ErrorCode.SQLITE_OK != Compile(sql))
			{
				return false;
			}
			bool success = false;
			string[] values = null;
			if (SQLite.ErrorCode.SQLITE_ROW == Execute(out values) && 0 < values.Length)
			{
				value = values[0];
				success = true;
			}
			Finalize();
			return success;
		}

		/// <summary>
		/// Stores the compiled statement in `m_virtualMachine`, replacing any earlier handle.
		/// Callers finalize the previous statement first, as the query helpers do. The `tail`
		/// buffer is not read afterwards.
		/// </summary>
		public SQLite.ErrorCode Compile(string sql)
		{
			SQLite.ErrorCode status = SQLite.ErrorCode.SQLITE_ERROR;
			if (IntPtr.Zero != m_database)
			{
				StringBuilder tail = new StringBuilder(1024);
				StringBuilder errorMessage = new StringBuilder(1024);

				status = (SQLite.ErrorCode)SQLite2.sqlite_compile(m_database, sql, tail, out m_virtualMachine, errorMessage);
				if (0 < errorMessage.Length)
				{
					m_lastErrorMessage = errorMessage.ToString();
				}
			}
			return status;
		}

		/// <summary>
		/// Executes the SQLite virtual machine and returns the data of the current row in a Hashtable that maps column name to value.
		/// </summary>
		/// <param name="values">A Hashtable containing the contents of the current row.</param>
		/// <returns>SQLITE_ROW if another row is ready, SQLITE_DONE if the query has completed, or an SQLite error code.</returns>
		public SQLite.ErrorCode Execute(out Hashtable values)
		{
			// `values` is always a new table, even on error, so callers never receive null from
			// this overload.
			values = new Hashtable();
			if (IntPtr.Zero == m_database || IntPtr.Zero == m_virtualMachine)
			{
				return SQLite.ErrorCode.SQLITE_ERROR;
			}

			int colCount = 0;
			IntPtr array = (IntPtr)0;
			IntPtr colNameArray = (IntPtr)0;
			SQLite.ErrorCode status = SQLite.ErrorCode.SQLITE_ERROR;

			int ret = sqlite_step(m_virtualMachine, out colCount, ref array, out colNameArray);
			
			status = (SQLite.ErrorCode)ret;
			if ((int)SQLite.ErrorCode.SQLITE_ROW == ret)
			{
				// Column values are stored as an array of pointers to C strings
				for (int i = 0; i < colCount; i++)
				{
					// Reads the i-th pointer at byte offset i × `IntPtr.Size` from each native
					// array; with three columns and 4-byte pointers the offsets are 0, 4 and 8. A
					// NULL column value becomes a null string.
					IntPtr colName = Marshal.ReadIntPtr((IntPtr)((int)colNameArray + i * IntPtr.Size));
					IntPtr value = Marshal.ReadIntPtr((IntPtr)((int)array + i * IntPtr.Size));
					string colNameString = Marshal.PtrToStringAnsi(colName);
					// If two columns share a name, the later column's value overwrites the earlier
					// one.
					values[colNameString] =	Marshal.PtrToStringAnsi(value);
				}
			}
			return status;
		}

		/// <summary>
		/// Returns the row's values by position. `values` stays null unless the status is
		/// `SQLITE_ROW`, so callers check the status first.
		/// </summary>
		public SQLite.ErrorCode Execute(out string[] values)
		{
			values = null;
			if (IntPtr.Zero == m_database || IntPtr.Zero == m_virtualMachine)
			{
				return SQLite.ErrorCode.SQLITE_ERROR;
			}

			int colCount = 0;
			IntPtr array = (IntPtr)0;
			IntPtr colNameArray = (IntPtr)0;
			SQLite.ErrorCode status = SQLite.ErrorCode.SQLITE_ERROR;

			int ret = sqlite_step(m_virtualMachine, out colCount, ref array, out colNameArray);
			
			status = (SQLite.ErrorCode)ret;
			if ((int)SQLite.ErrorCode.SQLITE_ROW == ret)
			{
				values = new string[colCount];
				
				// Column values are stored as an array of pointers to C strings
				for (int i = 0; i < colCount; i++)
				{
					IntPtr value = Marshal.ReadIntPtr((IntPtr)((int)array + i * IntPtr.Size));
					values[i] = Marshal.PtrToStringAnsi(value);
				}
			}
			return status;
		}

		/// <summary>
		/// Like the positional overload, but also returns the column names, so both arrays have
		/// `colCount` entries.
		/// </summary>
		public SQLite.ErrorCode Execute(out string[] values, out string[] columnNames)
		{
			values = null;
			columnNames = null;
			if (IntPtr.Zero == m_database || IntPtr.Zero == m_virtualMachine)
			{
				return SQLite.ErrorCode.SQLITE_ERROR;
			}

			int colCount = 0;
			IntPtr array = (IntPtr)0;
			IntPtr colNameArray = (IntPtr)0;
			SQLite.ErrorCode status = SQLite.ErrorCode.SQLITE_ERROR;

			int ret = sqlite_step(m_virtualMachine, out colCount, ref array, out colNameArray);
			
			status = (SQLite.ErrorCode)ret;
			if ((int)SQLite.ErrorCode.SQLITE_ROW == ret)
			{
				values = new string[colCount];
				columnNames = new string[colCount];
				// Column values are stored as an array of pointers to C strings
				for (int i = 0; i < colCount; i++)
				{
					IntPtr colName = Marshal.ReadIntPtr((IntPtr)((int)colNameArray + i * IntPtr.Size));
					IntPtr value = Marshal.ReadIntPtr((IntPtr)((int)array + i * IntPtr.Size));
					values[i] = Marshal.PtrToStringAnsi(value);
					columnNames[i] = Marshal.PtrToStringAnsi(colName);
				}
			}
			return status;
		}

		/// <summary>
		/// Returns `SQLITE_ERROR` without calling native code when no statement is pending.
		/// </summary>
		public SQLite.ErrorCode Finalize()
		{
			if (IntPtr.Zero == m_database || IntPtr.Zero == m_virtualMachine)
			{
				return SQLite.ErrorCode.SQLITE_ERROR;
			}

			StringBuilder errorMessage = new StringBuilder(1024);
			SQLite.ErrorCode status = (SQLite.ErrorCode)sqlite_finalize(m_virtualMachine, errorMessage);
			if (0 < errorMessage.Length)
			{
				m_lastErrorMessage = errorMessage.ToString();
			}
			// After this, `Execute` and `Finalize` report `SQLITE_ERROR` until another `Compile`.
			m_virtualMachine = IntPtr.Zero;
			return status;
		}
	}
}
