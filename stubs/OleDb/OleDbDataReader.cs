// Stand-in for System.Data.OleDb.OleDbDataReader: reads the SQLite rows typed as the real provider
// types them, by the columns' declared types (text -> String, integer -> Int32, bigint -> Int64,
// real/float -> Double, decimal/numeric/money -> Decimal, date/time -> DateTime, bit -> Boolean);
// an expression without a declared type by its value (a whole number that fits -> Int32).
// A typed getter on a column of another type throws InvalidCastException, as the provider does.
using System;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
	public sealed class OleDbDataReader : IDisposable {
		SqliteCommand icmd;
		SqliteDataReader ird;
		OleDbConnection iconn;

		internal OleDbDataReader(SqliteCommand acmd, OleDbConnection aconn) {
			try {
				ird = acmd.ExecuteReader();
			} catch {
				acmd.Dispose();
				throw;
			}
			icmd = acmd;
			iconn = aconn;
			iconn.ilist_readers.Add(this);
		}

		public int FieldCount { get { return ird.FieldCount; } }
		public bool HasRows { get { return ird.HasRows; } }
		public bool IsClosed { get { return ird == null; } }
		public int RecordsAffected { get { return ird.RecordsAffected; } }
		public object this[int i] { get { return GetValue(i); } }
		public object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public bool Read() {
			if (ird == null) throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
			return ird.Read();
		}

		public void Close() {
			if (ird == null) return;
			ird.Dispose();
			icmd.Dispose();
			ird = null;
			iconn.ilist_readers.Remove(this);
		}

		public void Dispose() {
			Close();
		}

		public string GetName(int i) { return ird.GetName(i); }

		public int GetOrdinal(string name) {
			for (int i = 0; i < ird.FieldCount; i++) {
				if (string.Equals(ird.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
			}
			throw new IndexOutOfRangeException(name);
		}

		public string GetDataTypeName(int i) { return ird.GetDataTypeName(i); }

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

		// Mono.Data.Sqlite gives the declared type, "" for an expression.
		string Declared(int i) { return ird.GetDataTypeName(i); }

		public object GetValue(int i) {
			if (i < 0 || i >= ird.FieldCount) throw new IndexOutOfRangeException("No column with the specified index was found.");
			if (ird.IsDBNull(i)) return DBNull.Value;
			object lo;
			try {
				lo = ird.GetValue(i);
				// Mono.Data.Sqlite reads a column declared real as Single.
				if (lo is float) lo = ird.GetDouble(i);
			} catch (FormatException) {
				lo = ird.GetString(i);
			}
			Type lt = DeclaredType(Declared(i));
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
			Type lt = DeclaredType(Declared(i));
			if (lt != null) return lt;
			object lo = GetValue(i);
			return lo is DBNull ? typeof(object) : lo.GetType();
		}

		public bool IsDBNull(int i) { return ird.IsDBNull(i); }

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
