// Stand-in for System.Data.OleDb.OleDbCommand, OleDbParameter(Collection), OleDbType and
// OleDbSchemaGuid: runs the command's SQL, translated by OleDbSql, on the connection's SQLite
// database, binding the positional ? parameters in order.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
	public sealed class OleDbCommand : Component {
		OleDbParameterCollection ipc = new OleDbParameterCollection();

		public OleDbCommand() { }

		public OleDbCommand(string cmdText) {
			CommandText = cmdText;
		}

		public OleDbCommand(string cmdText, OleDbConnection connection) {
			CommandText = cmdText;
			Connection = connection;
		}

		// SQLite runs every command of the connection inside its open transaction.
		public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction) : this(cmdText, connection) { }

		public string CommandText { get; set; } = "";
		/// <summary>
		/// Kept but never applied here; the real OleDbCommand passes it to the provider as the wait
		/// before the command gives up.
		/// </summary>
		public int CommandTimeout { get; set; } = 30;
		public CommandType CommandType { get; set; } = CommandType.Text;
		public OleDbConnection Connection { get; set; }
		public OleDbParameterCollection Parameters { get { return ipc; } }

		SqliteCommand Prepare(string as_what) {
			if (Connection == null || Connection.isql == null) throw new InvalidOperationException(as_what + " requires an open and available Connection. The connection's current state is closed.");
			List<string> llist_names;
			string ls_sql = OleDbSql.Translate(CommandText ?? "", Connection, out llist_names);
			if (llist_names.Count > ipc.Count) throw new InvalidOperationException("No value given for one or more required parameters.");
			SqliteCommand lcmd = new SqliteCommand(ls_sql, Connection.isql);
			for (int i = 0; i < llist_names.Count; i++) lcmd.Parameters.Add(new SqliteParameter(llist_names[i], ipc[i].Bind()));
			return lcmd;
		}

		public int ExecuteNonQuery() {
			using (SqliteCommand lcmd = Prepare("ExecuteNonQuery")) return lcmd.ExecuteNonQuery();
		}

		public OleDbDataReader ExecuteReader() {
			return new OleDbDataReader(Prepare("ExecuteReader"), Connection);
		}

		public OleDbDataReader ExecuteReader(CommandBehavior behavior) {
			// The behavior is ignored here, unlike the real OleDbCommand, where CloseConnection,
			// for one, closes the connection when the reader closes.
			return ExecuteReader();
		}

		// null when there is no row, DBNull for a NULL value.
		public object ExecuteScalar() {
			using (OleDbDataReader lr = new OleDbDataReader(Prepare("ExecuteScalar"), Connection)) {
				return lr.Read() ? lr.GetValue(0) : null;
			}
		}
	}

	public sealed class OleDbParameter {
		object io_value;

		public OleDbParameter() { }

		public OleDbParameter(string name, object value) {
			ParameterName = name;
			Value = value;
		}

		public OleDbParameter(string name, OleDbType dataType) {
			ParameterName = name;
			OleDbType = dataType;
		}

		public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType) {
			Size = size;
		}

		public string ParameterName { get; set; } = "";
		public OleDbType OleDbType { get; set; } = OleDbType.Empty;
		public int Size { get; set; }
		public object Value { get { return io_value; } set { io_value = value; } }

		// The value as SQLite takes it: numbers as Int64/Double, dates as 'yyyy-MM-dd HH:mm:ss' text.
		internal object Bind() {
			object lo = io_value;
			if (lo == null) throw new InvalidOperationException("Parameter " + ParameterName + " has no default value.");
			if (lo is DBNull) return lo;
			if (OleDbType == OleDbType.Integer) return Convert.ToInt64(lo, CultureInfo.InvariantCulture);
			if (lo is DateTime) return ((DateTime)lo).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			if (lo is bool) return (bool)lo ? 1L : 0L;
			// a whole number goes as one, so a text column stores 211 as "211", as SQL Server converts it
			if (lo is decimal || lo is float || lo is double) {
				double ld = Convert.ToDouble(lo, CultureInfo.InvariantCulture);
				return ld == Math.Floor(ld) && Math.Abs(ld) < 1e15 ? (object)(long)ld : ld;
			}
			if (lo is int || lo is short || lo is byte || lo is long || lo is uint || lo is ushort || lo is sbyte) return Convert.ToInt64(lo, CultureInfo.InvariantCulture);
			if (lo is string || lo is byte[]) return lo;
			return Convert.ToString(lo, CultureInfo.InvariantCulture);
		}
	}

	public sealed class OleDbParameterCollection {
		readonly List<OleDbParameter> ilist = new List<OleDbParameter>();

		public int Count { get { return ilist.Count; } }
		public OleDbParameter this[int index] { get { return ilist[index]; } }

		public OleDbParameter this[string name] {
			get { return ilist.Find(p => string.Equals(p.ParameterName, name, StringComparison.OrdinalIgnoreCase)); }
		}

		public OleDbParameter Add(OleDbParameter value) {
			ilist.Add(value);
			return value;
		}

		public OleDbParameter Add(string name, object value) {
			return Add(new OleDbParameter(name, value));
		}

		public OleDbParameter Add(string name, OleDbType type) {
			return Add(new OleDbParameter(name, type));
		}

		public OleDbParameter Add(string name, OleDbType type, int size) {
			return Add(new OleDbParameter(name, type, size));
		}

		public OleDbParameter AddWithValue(string name, object value) {
			return Add(new OleDbParameter(name, value));
		}

		public void Clear() {
			ilist.Clear();
		}
	}

	public enum OleDbType {
		Empty = 0,
		Integer = 3,
	}

	public static class OleDbSchemaGuid {
		public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
	}
}
