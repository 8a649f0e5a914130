// Stands in for the Jet OLE DB provider (Microsoft.Jet.OLEDB.4.0), which exists only on Windows.
// Only the members the journal calls; the work is handed on to SQLite through Mono.Data.Sqlite,
// doing what Jet does for this code: bracketed names bound by position, date text stored as
// dates, Date/Time columns and expressions over them as DateTime, Long as Int32, Yes/No as Boolean.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDisposable
	{
		internal SqliteConnection cnSqlite;

		/// <summary>
		/// Takes the Data Source of a Jet connection string; like Jet, refuses a missing file.
		/// </summary>
		public OleDbConnection(string strConnection)
		{
			Match m = Regex.Match(strConnection, @"Data Source=([^;]*)", RegexOptions.IgnoreCase);
			cnSqlite = new SqliteConnection("Data Source=" + m.Groups[1].Value.Replace('\\', '/') + ";FailIfMissing=True");
		}

		public ConnectionState State { get { return cnSqlite.State; } }
		public void Open() { cnSqlite.Open(); }
		public void Close() { cnSqlite.Close(); }
		public void Dispose() { cnSqlite.Dispose(); }
	}

	public class OleDbParameter
	{
		public string ParameterName;
		public object Value;

		public OleDbParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}
	}

	public class OleDbParameterCollection : List<OleDbParameter>
	{
		public OleDbParameter Add(string name, object value)
		{
			OleDbParameter p = new OleDbParameter(name, value);
			Add(p);
			return p;
		}
	}

	public class OleDbCommand : IDisposable
	{
		string strCommand;
		internal OleDbConnection cnConnection;
		public OleDbParameterCollection Parameters = new OleDbParameterCollection();

		public OleDbCommand(string strCommand, OleDbConnection cnConnection)
		{
			this.strCommand = strCommand;
			this.cnConnection = cnConnection;
		}

		/// <summary>
		/// Rewrites the Jet text for SQLite: bracketed names take the parameters in order, and
		/// short dates and #y-m-d# literals become 'yyyy-MM-dd', which sorts and compares as a date.
		/// </summary>
		internal SqliteCommand ToSqlite()
		{
			int intNext = 0;
			string strSql = Regex.Replace(strCommand, @"\[(\w+)\]", m => intNext < Parameters.Count ? "@p" + intNext++ : m.Value);
			strSql = Regex.Replace(strSql, @"'([^']*)'|#([^#]*)#", m =>
			{
				DateTime dte;
				if (m.Groups[2].Success && DateTime.TryParseExact(m.Groups[2].Value, "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out dte))
					return "'" + dte.ToString("yyyy-MM-dd") + "'";
				if (m.Groups[1].Success && DateTime.TryParseExact(m.Groups[1].Value, CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, CultureInfo.CurrentCulture, DateTimeStyles.None, out dte))
					return "'" + dte.ToString("yyyy-MM-dd") + "'";
				return m.Value;
			});
			SqliteCommand cmd = new SqliteCommand(strSql, cnConnection.cnSqlite);
			for (int i = 0; i < Parameters.Count; i++)
				cmd.Parameters.AddWithValue("@p" + i, Parameters[i].Value);
			return cmd;
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = ToSqlite())
				return cmd.ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand cmd = ToSqlite())
			using (SqliteDataReader reader = cmd.ExecuteReader())
				return reader.Read() ? JetValue(reader.GetValue(0), reader.GetDataTypeName(0)) : null;
		}

		/// <summary>
		/// Jet gives Long as Int32. SQLite reads a DATETIME column as a date itself; an expression
		/// (no declared type) over a date column, such as MAX(dteDate), stays a date too. Text from
		/// a declared column stays text.
		/// </summary>
		internal static object JetValue(object value, string strType)
		{
			DateTime dte;
			if (value is long)
				return Convert.ToInt32(value);
			if (value is string && strType == "" && DateTime.TryParseExact((string)value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dte))
				return dte;
			return value;
		}

		public void Dispose() { }
	}

	public class OleDbDataAdapter
	{
		public OleDbCommand SelectCommand { get; set; }

		/// <summary>
		/// Opens and closes the connection itself when it finds it closed, as the real adapter does.
		/// </summary>
		public int Fill(DataTable dtTable)
		{
			OleDbConnection cn = SelectCommand.cnConnection;
			bool blnOpened = cn.State == ConnectionState.Closed;
			if (blnOpened)
				cn.Open();
			try
			{
				using (SqliteCommand cmd = SelectCommand.ToSqlite())
				using (SqliteDataReader reader = cmd.ExecuteReader())
				{
					List<object[]> rows = new List<object[]>();
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						for (int i = 0; i < row.Length; i++)
							row[i] = OleDbCommand.JetValue(reader.GetValue(i), reader.GetDataTypeName(i));
						rows.Add(row);
					}
					for (int i = 0; i < reader.FieldCount; i++)
					{
						Type t = reader.GetFieldType(i) == typeof(long) ? typeof(int) : reader.GetFieldType(i);
						foreach (object[] row in rows)
							if (row[i] != DBNull.Value)
							{
								t = row[i].GetType();
								break;
							}
						dtTable.Columns.Add(reader.GetName(i), t);
					}
					foreach (object[] row in rows)
						dtTable.Rows.Add(row);
					return rows.Count;
				}
			}
			finally
			{
				if (blnOpened)
					cn.Close();
			}
		}
	}
}
