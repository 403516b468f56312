// Stand-in for System.Data.OleDb.OleDbConnection and OleDbTransaction (Mono's throws
// NotImplementedException): hands the sqloledb database and the Jet files on to SQLite through
// Mono.Data.Sqlite, and reads the Jet Excel, HTML and text sources into an in-memory SQLite
// database (OleDbFileTables).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
	public sealed class OleDbConnection : Component {
		string is_cs = "";
		internal SqliteConnection isql;
		internal readonly List<OleDbDataReader> ilist_readers = new List<OleDbDataReader>();
		// 컬럼 이름 -> 선언된 형 (SQL 번역용), 열려 있는 동안만 보관
		internal Dictionary<string, Dictionary<string, string>> idic_columns;

		public OleDbConnection() { }

		public OleDbConnection(string connectionString) {
			ConnectionString = connectionString;
		}

		public string ConnectionString {
			get { return is_cs; }
			set {
				if (isql != null) throw new InvalidOperationException("Not allowed to change the 'ConnectionString' property. The connection's current state is open.");
				is_cs = value ?? "";
			}
		}

		public ConnectionState State {
			get { return isql == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		public void Open() {
			if (isql != null) throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
			Dictionary<string, string> ldic = Parse(is_cs);
			string ls_provider = Get(ldic, "Provider");
			string ls_source = Get(ldic, "Data Source");
			string ls_ext = Get(ldic, "Extended Properties");
			if (ls_provider.IndexOf("sqloledb", StringComparison.OrdinalIgnoreCase) >= 0) {
				string ls_dir = Environment.GetEnvironmentVariable("ZALVENIX_DB_DIR");
				if (string.IsNullOrEmpty(ls_dir)) ls_dir = AppDomain.CurrentDomain.BaseDirectory;
				isql = OpenFile(Path.Combine(ls_dir, Get(ldic, "Initial Catalog") + ".db"));
			} else if (ls_provider.IndexOf("Jet.OLEDB", StringComparison.OrdinalIgnoreCase) >= 0 || ls_provider.IndexOf("ACE.OLEDB", StringComparison.OrdinalIgnoreCase) >= 0) {
				if (ls_source == "") throw new InvalidOperationException("Could not find installable ISAM.");
				string ls_path = Path.GetFullPath(ls_source.Replace('\\', '/'));
				isql = ls_ext.Trim() == "" ? OpenFile(ls_path) : OleDbFileTables.Open(ls_path, ls_ext);
			} else {
				throw new InvalidOperationException("The '" + ls_provider + "' provider is not registered on the local machine.");
			}
		}

		// A database file that does not exist yet (or is empty) is made from the schema file of the
		// same name (X.sql) beside it or beside the program.
		static SqliteConnection OpenFile(string as_path) {
			string ls_schema = null;
			if (!File.Exists(as_path) || new FileInfo(as_path).Length == 0) {
				string ls_name = Path.GetFileNameWithoutExtension(as_path) + ".sql";
				foreach (string ls_dir in new string[] { Path.GetDirectoryName(as_path), AppDomain.CurrentDomain.BaseDirectory }) {
					if (File.Exists(Path.Combine(ls_dir, ls_name))) { ls_schema = Path.Combine(ls_dir, ls_name); break; }
				}
				if (ls_schema == null) throw new InvalidOperationException("Could not find file '" + as_path + "'.");
			}
			// WAL: one connection's reads do not block another's writes. Mono's Open sets the journal
			// mode itself from "Journal Mode" (default Delete): every open would take the file out of
			// WAL again, and fail with "database is locked" while another connection has used it.
			SqliteConnection lsql = new SqliteConnection("Data Source=" + as_path + ";Journal Mode=WAL");
			lsql.Open();
			try {
				Exec(lsql, "PRAGMA busy_timeout=10000");
				if (ls_schema != null) {
					using (SqliteTransaction ltr = lsql.BeginTransaction()) {
						Exec(lsql, File.ReadAllText(ls_schema));
						ltr.Commit();
					}
				}
			} catch {
				lsql.Dispose();
				if (ls_schema != null) File.Delete(as_path);
				throw;
			}
			return lsql;
		}

		internal static void Exec(SqliteConnection asql, string as_sql) {
			using (SqliteCommand lcmd = new SqliteCommand(as_sql, asql)) lcmd.ExecuteNonQuery();
		}

		// The commands of the connection run inside the transaction until Commit or Rollback.
		public OleDbTransaction BeginTransaction() {
			if (isql == null) throw new InvalidOperationException("BeginTransaction requires an open and available Connection. The connection's current state is closed.");
			return new OleDbTransaction(isql.BeginTransaction());
		}

		public void Close() {
			if (isql == null) return;
			foreach (OleDbDataReader lr in ilist_readers.ToArray()) lr.Close();
			isql.Dispose();
			isql = null;
			idic_columns = null;
		}

		protected override void Dispose(bool disposing) {
			if (disposing) Close();
			base.Dispose(disposing);
		}

		// OleDbSchemaGuid.Tables: TABLE_NAME of each table (restrictions: catalog, schema, name, type).
		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions) {
			if (isql == null) throw new InvalidOperationException("GetOleDbSchemaTable requires an open and available Connection.");
			if (schema != OleDbSchemaGuid.Tables) throw new ArgumentException("The schema is not supported.");
			DataTable ldt = new DataTable("Tables");
			foreach (string ls in new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }) ldt.Columns.Add(ls, typeof(string));
			string ls_name = restrictions != null && restrictions.Length > 2 ? restrictions[2] as string : null;
			string ls_type = restrictions != null && restrictions.Length > 3 ? restrictions[3] as string : null;
			if (ls_type != null && ls_type != "TABLE") return ldt;
			using (SqliteCommand lcmd = new SqliteCommand("select name from sqlite_master where type = 'table' and name not like 'sqlite!_%' escape '!' order by name", isql))
			using (SqliteDataReader lr = lcmd.ExecuteReader()) {
				while (lr.Read()) {
					string ls = lr.GetString(0);
					if (ls_name == null || string.Equals(ls, ls_name, StringComparison.OrdinalIgnoreCase)) ldt.Rows.Add(null, null, ls, "TABLE");
				}
			}
			return ldt;
		}

		// Declared column types of every table, for the SQL translation.
		internal Dictionary<string, Dictionary<string, string>> Columns() {
			if (idic_columns != null) return idic_columns;
			Dictionary<string, Dictionary<string, string>> ldic = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
			List<string> llist = new List<string>();
			using (SqliteCommand lcmd = new SqliteCommand("select name from sqlite_master where type in ('table', 'view')", isql))
			using (SqliteDataReader lr = lcmd.ExecuteReader()) {
				while (lr.Read()) llist.Add(lr.GetString(0));
			}
			foreach (string ls_table in llist) {
				Dictionary<string, string> lcols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				using (SqliteCommand lcmd = new SqliteCommand("PRAGMA table_info([" + ls_table + "])", isql))
				using (SqliteDataReader lr = lcmd.ExecuteReader()) {
					// an integer primary key is the table's identity column
					while (lr.Read()) {
						string ls_type = Convert.ToString(lr.GetValue(2));
						lcols[Convert.ToString(lr.GetValue(1))] = ls_type + (Convert.ToInt32(lr.GetValue(5)) == 1 && ls_type.ToUpperInvariant().Contains("INT") ? " identity" : "");
					}
				}
				ldic[ls_table] = lcols;
			}
			return idic_columns = ldic;
		}

		// key=value pairs split at ';', values may be quoted with " or '.
		internal static Dictionary<string, string> Parse(string as_cs) {
			Dictionary<string, string> ldic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			int i = 0;
			while (i < as_cs.Length) {
				int li_eq = as_cs.IndexOf('=', i);
				if (li_eq < 0) break;
				string ls_key = as_cs.Substring(i, li_eq - i).Trim().TrimStart(';').Trim();
				i = li_eq + 1;
				while (i < as_cs.Length && as_cs[i] == ' ') i++;
				string ls_value;
				if (i < as_cs.Length && (as_cs[i] == '"' || as_cs[i] == '\'')) {
					char lc = as_cs[i];
					int li_end = as_cs.IndexOf(lc, i + 1);
					if (li_end < 0) li_end = as_cs.Length;
					ls_value = as_cs.Substring(i + 1, li_end - i - 1);
					i = as_cs.IndexOf(';', Math.Min(li_end, as_cs.Length));
					if (i < 0) i = as_cs.Length;
				} else {
					int li_end = as_cs.IndexOf(';', i);
					if (li_end < 0) li_end = as_cs.Length;
					ls_value = as_cs.Substring(i, li_end - i).Trim();
					i = li_end;
				}
				i++;
				ldic[ls_key] = ls_value;
			}
			return ldic;
		}

		internal static string Get(Dictionary<string, string> adic, string as_key) {
			string ls;
			return adic.TryGetValue(as_key, out ls) ? ls : "";
		}
	}

	public sealed class OleDbTransaction {
		readonly SqliteTransaction itr;

		internal OleDbTransaction(SqliteTransaction atr) {
			itr = atr;
		}

		public void Commit() {
			itr.Commit();
		}

		public void Rollback() {
			itr.Rollback();
		}
	}
}
