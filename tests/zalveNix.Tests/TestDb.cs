using System;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace zalveNix.Tests {
	/// <summary>
	/// A new main database made from the shipped schema, and the main window's statics set as an
	/// accepted login sets them (Program.setLogin). Tests begin here, behind the login check.
	/// </summary>
	public static class TestDb {
		public const string Id = "test01";
		public static string Dir;

		/// <summary>
		/// Lays the program's shipped files (schemas, zalvenix.pbl) in Application.StartupPath, where the
		/// program looks for them; under the test host that is the host's folder, not this one.
		/// </summary>
		public static void Install() {
			TestHostLock.Take();
			string from = AppDomain.CurrentDomain.BaseDirectory;
			string to = System.Windows.Forms.Application.StartupPath;
			foreach (string f in Directory.GetFiles(from, "*.sql").Concat(Directory.GetFiles(from, "*.pbl"))) {
				File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
				string made = Path.Combine(to, Path.GetFileNameWithoutExtension(f));
				foreach (string old in new[] { made + ".mdb", made + ".dll" }) if (File.Exists(old)) File.Delete(old);
			}
		}

		public static void Login() {
			Install();
			Dir = Path.Combine(Path.GetTempPath(), "zalveNixTest", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			Environment.SetEnvironmentVariable("ZALVENIX_DB_DIR", Dir);
			Exec(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "zalveNixWebServerDB.sql")));
			Exec("insert into zalveNixInformation (noteid, managerPassword, userID) values (?, '1234', 0)", Id);
			Program.setLogin("localhost", "sa", "pw", Id);
		}

		public static SqliteConnection Open() {
			SqliteConnection cn = new SqliteConnection("Data Source=" + Path.Combine(Dir, "zalveNixWebServerDB.db") + ";Journal Mode=WAL");	// as the program opens it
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
