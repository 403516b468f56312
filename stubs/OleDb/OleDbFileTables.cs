// Part of the System.Data.OleDb stand-in: the Jet Excel, HTML and text sources read into an
// in-memory SQLite database.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
	internal static class OleDbFileTables {
		public static SqliteConnection Open(string as_path, string as_ext) {
			throw new NotSupportedException("Extended Properties=" + as_ext);
		}
	}
}
