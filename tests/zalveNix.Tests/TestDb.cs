using System;
using System.IO;
using Mono.Data.Sqlite;

namespace zalveNix.Tests {
	/// <summary>
	/// A new main database made from the shipped schema, and the main window's statics set as an
	/// accepted login sets them (Program.setLogin). Tests begin here, behind the login check.
	/// </summary>
	public static class TestDb {
		public const string Id = "test01";
		public static string Dir;

		public static void Login() {
			Dir = Path.Combine(Path.GetTempPath(), "zalveNixTest", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			Environment.SetEnvironmentVariable("ZALVENIX_DB_DIR", Dir);
			Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zalveNixWebServerDB.sql")));
			Exec("insert into zalveNixInformation (noteid, managerPassword, userID) values (?, '1234', 0)", Id);
			Program.setLogin("localhost", "sa", "pw", Id);
		}

		public static SqliteConnection Open() {
			SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(Dir, "zalveNixWebServerDB.db"));
			cn.Open();
			return cn;
		}

		static SqliteCommand Command(SqliteConnection cn, string sql, object[] args) {
			SqliteCommand cmd = cn.CreateCommand();
			cmd.CommandText = sql;
			foreach (object a in args) cmd.Parameters.Add(new SqliteParameter { Value = a });
			return cmd;
		}

		public static int Exec(string sql, params object[] args) {
			using (SqliteConnection cn = Open()) return Command(cn, sql, args).ExecuteNonQuery();
		}

		public static object Scalar(string sql, params object[] args) {
			using (SqliteConnection cn = Open()) return Command(cn, sql, args).ExecuteScalar();
		}
	}
}
