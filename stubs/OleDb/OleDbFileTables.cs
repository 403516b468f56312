// Part of the System.Data.OleDb stand-in: the Jet ISAM sources (Extended Properties "Excel 8.0",
// "HTML Import", "text;FMT=Delimited") read into an in-memory SQLite database, one table per sheet
// named as Jet names it (Sheet1$, Table1, file#csv), so the program's own SQL runs on them.
// .xls/.xlsx through ExcelDataReader; the file's first bytes decide how it is read (some ".xls" are
// HTML). Text without a byte-order mark that is not UTF-8 is read as code page 949.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using ExcelDataReader;
using Mono.Data.Sqlite;

namespace System.Data.OleDb {
	internal static class OleDbFileTables {
		public static SqliteConnection Open(string as_path, string as_ext) {
			string[] ls_parts = as_ext.Split(';');
			string ls_isam = ls_parts[0].Trim().ToLowerInvariant();
			bool lb_hdr = true, lb_imex = false;
			foreach (string ls in ls_parts) {
				string ls_p = ls.Replace(" ", "").ToUpperInvariant();
				if (ls_p == "HDR=NO") lb_hdr = false;
				if (ls_p == "IMEX=1") lb_imex = true;
			}
			// 시트 이름 -> 행 (각 행은 셀 값 목록)
			List<KeyValuePair<string, List<object[]>>> llist = new List<KeyValuePair<string, List<object[]>>>();
			if (ls_isam.StartsWith("text")) {
				// The Data Source is a folder (a file names its folder); each text file is a table "name#ext".
				string ls_dir = Directory.Exists(as_path) ? as_path : Path.GetDirectoryName(as_path);
				List<string> ls_files = new List<string>(Directory.GetFiles(ls_dir));
				ls_files.Sort(StringComparer.OrdinalIgnoreCase);
				foreach (string ls_file in ls_files) {
					string ls_extension = Path.GetExtension(ls_file).TrimStart('.').ToLowerInvariant();
					if (Array.IndexOf(new string[] { "txt", "csv", "tab", "asc", "htm", "html" }, ls_extension) < 0) continue;
					llist.Add(new KeyValuePair<string, List<object[]>>(Path.GetFileNameWithoutExtension(ls_file) + "#" + ls_extension, Delimited(ReadText(File.ReadAllBytes(ls_file)))));
				}
			} else {
				if (!File.Exists(as_path)) throw new InvalidOperationException("Could not find file '" + as_path + "'.");
				byte[] lb = File.ReadAllBytes(as_path);
				bool lb_binary = lb.Length >= 4 && ((lb[0] == 0xD0 && lb[1] == 0xCF && lb[2] == 0x11 && lb[3] == 0xE0) || (lb[0] == 'P' && lb[1] == 'K') || (lb[0] == 0x09 && lb[1] == 0x08));
				if (lb_binary) {
					if (!ls_isam.StartsWith("excel")) throw new InvalidOperationException("External table is not in the expected format.");
					Workbook(lb, lb_imex, llist);
				} else {
					string ls_text = ReadText(lb);
					if (ls_text.IndexOf("<table", StringComparison.OrdinalIgnoreCase) < 0) throw new InvalidOperationException("External table is not in the expected format.");
					List<KeyValuePair<string, List<object[]>>> ltables = Html(ls_text);
					if (ls_isam.StartsWith("html")) {
						llist = ltables;
					} else {
						// The Excel driver reads an HTML file as one sheet, its tables one under the other.
						List<object[]> lrows = new List<object[]>();
						foreach (KeyValuePair<string, List<object[]>> lkv in ltables) lrows.AddRange(lkv.Value);
						llist.Add(new KeyValuePair<string, List<object[]>>(SheetName(Path.GetFileNameWithoutExtension(as_path)), lrows));
					}
				}
			}
			SqliteConnection lsql = new SqliteConnection("Data Source=:memory:");
			lsql.Open();
			try {
				foreach (KeyValuePair<string, List<object[]>> lkv in llist) Load(lsql, lkv.Key, lkv.Value, lb_hdr, lb_imex);
			} catch {
				lsql.Dispose();
				throw;
			}
			return lsql;
		}

		// Jet's name of a sheet: Sheet1$, quoted where the name holds other than letters and digits.
		static string SheetName(string as_name) {
			foreach (char lc in as_name) {
				if (!char.IsLetterOrDigit(lc) && lc != '_') return "'" + as_name + "$'";
			}
			return as_name + "$";
		}

		static void Workbook(byte[] ab, bool ab_imex, List<KeyValuePair<string, List<object[]>>> alist) {
			using (MemoryStream lms = new MemoryStream(ab))
			using (IExcelDataReader lr = ExcelReaderFactory.CreateReader(lms)) {
				do {
					List<object[]> lrows = new List<object[]>();
					while (lr.Read()) {
						object[] lo = new object[lr.FieldCount];
						for (int i = 0; i < lo.Length; i++) {
							lo[i] = lr.GetValue(i);
							// A date cell reads as the text the sheet shows it as.
							if (lo[i] is DateTime && ab_imex) lo[i] = ((DateTime)lo[i]).ToString(DateFormat(lr.GetNumberFormatString(i)), CultureInfo.InvariantCulture);
						}
						lrows.Add(lo);
					}
					alist.Add(new KeyValuePair<string, List<object[]>>(SheetName(lr.Name), lrows));
				} while (lr.NextResult());
			}
		}

		// An Excel date format (yyyy-mm-dd, m/d/yy h:mm AM/PM, [$-412]...) as a .NET one.
		static string DateFormat(string as_excel) {
			string ls = Regex.Replace(as_excel ?? "", "\\[[^\\]]*\\]|\"|\\\\|;@", "").ToLowerInvariant();
			if (ls == "" || ls == "general") return "yyyy-MM-dd";
			bool lb_ampm = ls.Contains("am/pm");
			ls = ls.Replace("am/pm", "tt");
			StringBuilder lsb = new StringBuilder();
			for (int i = 0; i < ls.Length; i++) {
				char lc = ls[i];
				if (lc == 'm') {
					// minutes after an hour or before seconds, else month
					string ls_before = lsb.ToString().TrimEnd(':', ' ');
					string ls_after = ls.Substring(i).TrimStart('m').TrimStart(':', ' ');
					bool lb_minute = ls_before.EndsWith("h") || ls_before.EndsWith("H") || ls_after.StartsWith("s");
					lsb.Append(lb_minute ? 'm' : 'M');
				} else if (lc == 'h') {
					lsb.Append(lb_ampm ? 'h' : 'H');
				} else {
					lsb.Append(lc);
				}
			}
			return lsb.ToString();
		}

		// The text of a file: by its byte-order mark, else UTF-8 if valid, else code page 949.
		static string ReadText(byte[] ab) {
			if (ab.Length >= 2 && ab[0] == 0xFF && ab[1] == 0xFE) return Encoding.Unicode.GetString(ab, 2, ab.Length - 2);
			if (ab.Length >= 2 && ab[0] == 0xFE && ab[1] == 0xFF) return Encoding.BigEndianUnicode.GetString(ab, 2, ab.Length - 2);
			if (ab.Length >= 3 && ab[0] == 0xEF && ab[1] == 0xBB && ab[2] == 0xBF) return Encoding.UTF8.GetString(ab, 3, ab.Length - 3);
			try {
				return new UTF8Encoding(false, true).GetString(ab);
			} catch (ArgumentException) {
				return Encoding.GetEncoding(949).GetString(ab);
			}
		}

		// Comma-separated rows; "..." quotes a field ("" inside is a quote).
		static List<object[]> Delimited(string as_text) {
			List<object[]> lrows = new List<object[]>();
			foreach (string ls_line in as_text.Replace("\r\n", "\n").Split('\n')) {
				if (ls_line.Trim() == "") continue;
				List<object> lcells = new List<object>();
				StringBuilder lsb = new StringBuilder();
				bool lb_quoted = false;
				for (int i = 0; i < ls_line.Length; i++) {
					char lc = ls_line[i];
					if (lc == '"') {
						if (lb_quoted && i + 1 < ls_line.Length && ls_line[i + 1] == '"') { lsb.Append('"'); i++; } else lb_quoted = !lb_quoted;
					} else if (lc == ',' && !lb_quoted) {
						lcells.Add(lsb.ToString());
						lsb.Length = 0;
					} else {
						lsb.Append(lc);
					}
				}
				lcells.Add(lsb.ToString());
				lrows.Add(lcells.ToArray());
			}
			return lrows;
		}

		// The <table>s of an HTML page, each named by its <caption> or Table1, Table2, ...
		static List<KeyValuePair<string, List<object[]>>> Html(string as_html) {
			List<KeyValuePair<string, List<object[]>>> llist = new List<KeyValuePair<string, List<object[]>>>();
			string ls = Regex.Replace(as_html, "<!--.*?-->|<script.*?</script>|<style.*?</style>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
			// 열린 표들: [행 목록, 현재 행, 현재 셀, 캡션]
			Stack<object[]> lstack = new Stack<object[]>();
			int li_count = 0, li_pos = 0;
			foreach (Match lm in Regex.Matches(ls, "<(/?)([a-zA-Z][a-zA-Z0-9]*)[^>]*>")) {
				string ls_text = ls.Substring(li_pos, lm.Index - li_pos);
				li_pos = lm.Index + lm.Length;
				if (lstack.Count > 0 && lstack.Peek()[2] != null) ((StringBuilder)lstack.Peek()[2]).Append(ls_text);
				string ls_tag = lm.Groups[2].Value.ToLowerInvariant();
				bool lb_end = lm.Groups[1].Value == "/";
				if (ls_tag == "table" && !lb_end) {
					object[] lt = new object[] { new List<object[]>(), null, null, null, ++li_count };
					llist.Add(new KeyValuePair<string, List<object[]>>(null, (List<object[]>)lt[0]));
					lstack.Push(lt);
				}
				if (lstack.Count == 0) continue;
				object[] ltable = lstack.Peek();
				if (ls_tag == "br" && ltable[2] != null) ((StringBuilder)ltable[2]).Append(' ');
				if (ls_tag == "caption") {
					if (lb_end && ltable[2] != null) ltable[3] = Cell(ltable[2]);
					ltable[2] = lb_end ? null : new StringBuilder();
				}
				if (ls_tag == "td" || ls_tag == "th" || ls_tag == "tr" || ls_tag == "table") {
					// a cell ends at its end tag or at the next cell, row or table tag
					if (ltable[2] != null && ltable[1] != null) ((List<object>)ltable[1]).Add(Cell(ltable[2]));
					ltable[2] = null;
					if (ls_tag == "tr" || ls_tag == "table") {
						if (ltable[1] != null) ((List<object[]>)ltable[0]).Add(((List<object>)ltable[1]).ToArray());
						ltable[1] = ls_tag == "tr" && !lb_end ? new List<object>() : null;
					} else if (!lb_end) {
						if (ltable[1] == null) ltable[1] = new List<object>();
						ltable[2] = new StringBuilder();
					}
				}
				if (ls_tag == "table" && lb_end) {
					lstack.Pop();
					int li = llist.FindIndex(kv => kv.Value == ltable[0]);
					llist[li] = new KeyValuePair<string, List<object[]>>(string.IsNullOrEmpty((string)ltable[3]) ? "Table" + ltable[4] : (string)ltable[3], (List<object[]>)ltable[0]);
				}
			}
			for (int i = 0; i < llist.Count; i++) {
				if (llist[i].Key == null) llist[i] = new KeyValuePair<string, List<object[]>>("Table" + (i + 1), llist[i].Value);
			}
			return llist;
		}

		static string Cell(object asb) {
			return Regex.Replace(WebUtility.HtmlDecode(asb.ToString()), "\\s+", " ").Trim();
		}

		// The rows as a table: first row the names with HDR=YES (else F1, F2, ...); leading empty rows
		// and columns dropped; a column's type guessed from its first 8 values (number -> float,
		// date -> datetime, else text; a tie goes to the number) unless IMEX=1 reads every cell as text.
		static void Load(SqliteConnection asql, string as_name, List<object[]> alist_rows, bool ab_hdr, bool ab_imex) {
			List<object[]> lrows = alist_rows.FindAll(r => Array.Exists(r, o => !Empty(o)));
			int li_first = int.MaxValue, li_last = -1;
			foreach (object[] lr in lrows) {
				for (int i = 0; i < lr.Length; i++) {
					if (Empty(lr[i])) continue;
					li_first = Math.Min(li_first, i);
					li_last = Math.Max(li_last, i);
				}
			}
			int n = Math.Max(li_last - li_first + 1, 1);
			if (li_last < 0) li_first = 0;
			string[] ls_names = new string[n];
			for (int i = 0; i < n; i++) {
				string ls_base = ab_hdr && lrows.Count > 0 ? Text(Value(lrows[0], li_first + i)) : "";
				if (ls_base == "") ls_base = "F" + (i + 1);
				string ls = ls_base;
				for (int k = 1; Array.IndexOf(ls_names, ls, 0, i) >= 0; k++) ls = ls_base + k;
				ls_names[i] = ls;
			}
			if (ab_hdr && lrows.Count > 0) lrows.RemoveAt(0);
			string[] ls_types = new string[n];
			for (int i = 0; i < n; i++) {
				int li_number = 0, li_date = 0, li_text = 0;
				for (int r = 0; r < Math.Min(8, lrows.Count); r++) {
					object lo = Value(lrows[r], li_first + i);
					if (Empty(lo)) continue;
					if (lo is double || lo is int || lo is long) li_number++;
					else if (lo is DateTime) li_date++;
					else li_text++;
				}
				// the most frequent type wins; a tie goes to the number, then the date
				ls_types[i] = ab_imex ? "text" : li_number > 0 && li_number >= li_text && li_number >= li_date ? "float" : li_date > 0 && li_date >= li_text ? "datetime" : "text";
			}
			StringBuilder lsb = new StringBuilder("create table " + Quote(as_name) + " (");
			for (int i = 0; i < n; i++) lsb.Append((i > 0 ? ", " : "") + Quote(ls_names[i]) + " " + ls_types[i]);
			OleDbConnection.Exec(asql, lsb.Append(")").ToString());
			lsb.Length = 0;
			lsb.Append("insert into " + Quote(as_name) + " values (");
			for (int i = 0; i < n; i++) lsb.Append(i > 0 ? ", ?" : "?");
			using (SqliteTransaction ltr = asql.BeginTransaction())
			using (SqliteCommand lcmd = new SqliteCommand(lsb.Append(")").ToString(), asql)) {
				SqliteParameter[] lp = new SqliteParameter[n];
				for (int i = 0; i < n; i++) lcmd.Parameters.Add(lp[i] = new SqliteParameter());
				foreach (object[] lr in lrows) {
					for (int i = 0; i < n; i++) {
						object lo = Value(lr, li_first + i);
						// Without IMEX a value of another type than its column's reads as NULL, as in Jet.
						if (Empty(lo)) lo = DBNull.Value;
						else if (ab_imex) lo = Text(lo);
						else if (ls_types[i] == "text") lo = lo is string ? lo : DBNull.Value;
						else if (ls_types[i] == "float") lo = lo is double || lo is int || lo is long ? Convert.ToDouble(lo, CultureInfo.InvariantCulture) : (object)DBNull.Value;
						else lo = lo is DateTime ? ((DateTime)lo).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : (object)DBNull.Value;
						lp[i].Value = lo;
					}
					lcmd.ExecuteNonQuery();
				}
				ltr.Commit();
			}
		}

		static object Value(object[] ar, int i) {
			return i < ar.Length ? ar[i] : null;
		}

		static bool Empty(object ao) {
			return ao == null || ao is DBNull || ao is string && ((string)ao).Trim() == "";
		}

		static string Text(object ao) {
			if (ao == null || ao is DBNull) return "";
			if (ao is DateTime) return ((DateTime)ao).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			return Convert.ToString(ao, CultureInfo.InvariantCulture);
		}

		static string Quote(string as_name) {
			return "\"" + as_name.Replace("\"", "\"\"") + "\"";
		}
	}
}
