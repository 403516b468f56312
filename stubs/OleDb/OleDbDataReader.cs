// Stand-in for System.Data.OleDb.OleDbDataReader: reads the SQLite rows typed as the real provider
// types them, by the columns' declared types (text -> String, integer -> Int32, bigint -> Int64,
// real/float -> Double, decimal/numeric/money -> Decimal, date/time -> DateTime, bit -> Boolean);
// an expression without a declared type by its value (a whole number that fits -> Int32).
// A typed getter on a column of another type throws InvalidCastException, as the provider does.
// The rows are read in full when the command runs and the SQLite statement ends at once: a reader
// left open (e.g. after an exception) would hold SQLite's read transaction, so its connection could
// no longer write once another had written (SQLITE_BUSY_SNAPSHOT, "database is locked") and would go
// on reading old rows. SQL Server's reader holds no such lock.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
	public sealed class OleDbDataReader : IDisposable {
		SqliteDataReader ird;
		OleDbConnection iconn;
		readonly List<object[]> ilist_rows = new List<object[]>();
		string[] is_names, is_types;
		int ii_row = -1, ii_affected;
		bool ib_closed;

		internal OleDbDataReader(SqliteCommand acmd, OleDbConnection aconn) {
			try {
				using (ird = acmd.ExecuteReader()) {
					int n = ird.FieldCount;
					is_names = new string[n];
					is_types = new string[n];
					while (ird.Read()) {
						object[] lo = new object[n];
						for (int i = 0; i < n; i++) lo[i] = Value(i);
						ilist_rows.Add(lo);
						if (ilist_rows.Count == 1) Names();
					}
					if (ilist_rows.Count == 0) Names();
					ii_affected = ird.RecordsAffected;
				}
			} finally {
				ird = null;
				acmd.Dispose();
			}
			iconn = aconn;
			iconn.ilist_readers.Add(this);
		}

		void Names() {
			for (int i = 0; i < is_names.Length; i++) {
				is_names[i] = ird.GetName(i);
				// Mono.Data.Sqlite gives the declared type, "" for an expression.
				is_types[i] = ird.GetDataTypeName(i);
			}
		}

		public int FieldCount { get { return is_names.Length; } }
		public bool HasRows { get { return ilist_rows.Count > 0; } }
		public bool IsClosed { get { return ib_closed; } }
		public int RecordsAffected { get { return ii_affected; } }
		public object this[int i] { get { return GetValue(i); } }
		public object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public bool Read() {
			if (ib_closed) throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
			if (ii_row < ilist_rows.Count) ii_row++;
			return ii_row < ilist_rows.Count;
		}

		public void Close() {
			if (ib_closed) return;
			ib_closed = true;
			iconn.ilist_readers.Remove(this);
		}

		public void Dispose() {
			Close();
		}

		public string GetName(int i) { return is_names[i]; }

		public int GetOrdinal(string name) {
			for (int i = 0; i < is_names.Length; i++) {
				if (string.Equals(is_names[i], name, StringComparison.OrdinalIgnoreCase)) return i;
			}
			throw new IndexOutOfRangeException(name);
		}

		public string GetDataTypeName(int i) { return is_types[i]; }

		// The declared type's .NET type, or null for an expression.
		internal static Type DeclaredType(string as_decl) {
			string ls = (as_decl ?? "").ToUpperInvariant();
			if (ls == "") return null;
			if (ls.Contains("BIGINT")) return typeof(long);
			if (ls.Contains("INT")) return typeof(int);
			if (ls.Contains("CHAR") || ls.Contains("TEXT") || ls.Contains("CLOB")) return typeof(string);
			if (ls.Contains("REAL") || ls.Contains("FLOA") || ls.Contains("DOUB")) return typeof(double);
			if (ls.Contains("DEC") || ls.Contains("NUM") || ls.Contains("MONEY") || ls.Contains("CURRENCY")) return typeof(decimal);
			if (ls.Contains("DATE") || ls.Contains("TIME")) return typeof(DateTime);
			if (ls.Contains("BIT") || ls.Contains("BOOL")) return typeof(bool);
			if (ls.Contains("BLOB") || ls.Contains("BINARY")) return typeof(byte[]);
			return null;
		}

		public object GetValue(int i) {
			if (i < 0 || i >= is_names.Length) throw new IndexOutOfRangeException("No column with the specified index was found.");
			if (ib_closed || ii_row < 0 || ii_row >= ilist_rows.Count) throw new InvalidOperationException("No data exists for the row/column.");
			return ilist_rows[ii_row][i];
		}

		// The current SQLite row's value, typed by the declared type.
		object Value(int i) {
			if (ird.IsDBNull(i)) return DBNull.Value;
			object lo;
			try {
				lo = ird.GetValue(i);
				// Mono.Data.Sqlite reads a column declared real as Single.
				if (lo is float) lo = ird.GetDouble(i);
			} catch (FormatException) {
				lo = ird.GetString(i);
			}
			Type lt = DeclaredType(ird.GetDataTypeName(i));
			try {
				if (lt == null) {
					if (lo is long && (long)lo >= int.MinValue && (long)lo <= int.MaxValue) return (int)(long)lo;
					return lo;
				}
				if (lt == typeof(string)) return lo is string ? lo : Convert.ToString(lo, CultureInfo.InvariantCulture);
				if (lo is string && lt != typeof(DateTime)) return lo;
				if (lt == typeof(DateTime) && lo is string) return DateTime.Parse((string)lo, CultureInfo.InvariantCulture);
				if (lt == typeof(byte[])) return lo;
				return Convert.ChangeType(lo, lt, CultureInfo.InvariantCulture);
			} catch (Exception) {
				return lo;
			}
		}

		public int GetValues(object[] values) {
			int n = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < n; i++) values[i] = GetValue(i);
			return n;
		}

		public Type GetFieldType(int i) {
			Type lt = DeclaredType(is_types[i]);
			if (lt != null) return lt;
			object lo = GetValue(i);
			return lo is DBNull ? typeof(object) : lo.GetType();
		}

		public bool IsDBNull(int i) { return GetValue(i) is DBNull; }

		T Get<T>(int i) {
			object lo = GetValue(i);
			if (!(lo is T)) throw new InvalidCastException("Specified cast is not valid.");
			return (T)lo;
		}

		public string GetString(int i) { return Get<string>(i); }
		public int GetInt32(int i) { return Get<int>(i); }
		public long GetInt64(int i) { return Get<long>(i); }
		public double GetDouble(int i) { return Get<double>(i); }
		public decimal GetDecimal(int i) { return Get<decimal>(i); }
		public DateTime GetDateTime(int i) { return Get<DateTime>(i); }
		public bool GetBoolean(int i) { return Get<bool>(i); }
	}
}
