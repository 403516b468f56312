// Part of the System.Data.OleDb stand-in: turns the SQL Server / Jet SQL that the programs send into
// SQLite SQL. Positional ? become @p0, @p1, ...; + with a text operand (declared column type or
// literal) joins strings (||); left(x, n) -> substr(x, 1, n); Jet #date# -> 'yyyy-MM-dd HH:mm:ss';
// delete * from -> delete from. Names in [brackets] and True/False SQLite takes as they are.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace System.Data.OleDb {
	internal static class OleDbSql {
		static readonly HashSet<string> ihs_keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
			"select", "where", "and", "or", "not", "between", "when", "then", "else", "case", "in", "like", "is",
			"by", "on", "set", "values", "return", "as", "having", "from", "distinct", "all", "union", "exists", "escape",
		};

		public static string Translate(string as_sql, OleDbConnection aconn, out List<string> alist_names) {
			alist_names = new List<string>();
			List<string> lt = Tokens(as_sql);
			Dictionary<string, Dictionary<string, string>> ldic_tables = null;
			List<Dictionary<string, string>> llist_used = null;
			for (int i = 0; i < lt.Count; i++) {
				string ls = lt[i];
				int li_prev = Prev(lt, i), li_next = Next(lt, i);
				if (ls == "?") {
					lt[i] = "@p" + alist_names.Count;
					alist_names.Add(lt[i]);
				} else if (ls.Length > 2 && ls[0] == '#') {
					DateTime ldt;
					JetDate(ls.Substring(1, ls.Length - 2), out ldt);
					lt[i] = "'" + ldt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
				} else if (ls == "*" && li_prev >= 0 && Is(lt[li_prev], "delete")) {
					lt[i] = "";
				} else if (Is(ls, "left") && li_next >= 0 && lt[li_next] == "(") {
					lt[i] = "substr";
					int li_depth = 0;
					for (int j = li_next; j < lt.Count; j++) {
						if (lt[j] == "(") li_depth++;
						else if (lt[j] == ")" && --li_depth == 0) break;
						else if (lt[j] == "," && li_depth == 1) { lt[j] = ", 1,"; break; }
					}
				} else if (ls == "+" && li_prev >= 0 && Operand(lt[li_prev])) {
					if (ldic_tables == null) {
						ldic_tables = aconn.Columns();
						llist_used = new List<Dictionary<string, string>>();
						foreach (string ls_t in lt) {
							Dictionary<string, string> ldic;
							if (ldic_tables.TryGetValue(Name(ls_t), out ldic)) llist_used.Add(ldic);
						}
						llist_used.AddRange(ldic_tables.Values);
					}
					if (IsText(lt[li_prev], llist_used) || (li_next >= 0 && IsText(lt[li_next], llist_used))) lt[i] = "||";
				}
			}
			InsertColumns(lt, aconn);
			return string.Concat(lt);
		}

		// insert into T select a, b, ... without a column list: as SQL Server, the values go to T's columns
		// in order, past its identity column; columns the select does not reach keep their defaults.
		static void InsertColumns(List<string> alist, OleDbConnection aconn) {
			int li_insert = Next(alist, -1), li_into = Next(alist, li_insert), li_table = Next(alist, li_into), li_select = Next(alist, li_table);
			if (li_select < 0 || !Is(alist[li_insert], "insert") || !Is(alist[li_into], "into") || !Is(alist[li_select], "select")) return;
			Dictionary<string, string> ldic;
			if (!aconn.Columns().TryGetValue(Name(alist[li_table]), out ldic)) return;
			int li_count = 1, li_depth = 0;
			for (int j = li_select + 1; j < alist.Count && !(li_depth == 0 && Is(alist[j], "from")); j++) {
				if (alist[j] == "(") li_depth++;
				else if (alist[j] == ")") li_depth--;
				else if (alist[j] == "," && li_depth == 0) li_count++;
			}
			List<string> llist_cols = new List<string>();
			foreach (KeyValuePair<string, string> lkv in ldic) {
				if (!lkv.Value.EndsWith(" identity") && llist_cols.Count < li_count) llist_cols.Add("[" + lkv.Key + "]");
			}
			alist[li_table] += " (" + string.Join(", ", llist_cols) + ") ";
		}

		static bool Is(string as_token, string as_word) {
			return string.Equals(as_token, as_word, StringComparison.OrdinalIgnoreCase);
		}

		static int Prev(List<string> alist, int i) {
			for (i--; i >= 0; i--) if (alist[i].Trim() != "") return i;
			return -1;
		}

		static int Next(List<string> alist, int i) {
			for (i++; i < alist.Count; i++) if (alist[i].Trim() != "") return i;
			return -1;
		}

		// The token ends an operand, so a + after it is binary.
		static bool Operand(string as_token) {
			char lc = as_token[0];
			if (as_token == ")" || as_token == "?" || lc == '\'' || lc == '[' || lc == '"' || lc == '@') return true;
			return (char.IsLetterOrDigit(lc) || lc == '_') && !ihs_keywords.Contains(as_token);
		}

		// A column name without brackets or table prefix.
		static string Name(string as_token) {
			string ls = as_token;
			int li = ls.LastIndexOf('.');
			if (li >= 0) ls = ls.Substring(li + 1);
			return ls.Trim('[', ']', '"');
		}

		static bool IsText(string as_token, List<Dictionary<string, string>> alist_tables) {
			if (as_token[0] == '\'') return true;
			if (char.IsDigit(as_token[0]) || !(char.IsLetter(as_token[0]) || as_token[0] == '_' || as_token[0] == '[' || as_token[0] == '"')) return false;
			string ls_name = Name(as_token), ls_type;
			foreach (Dictionary<string, string> ldic in alist_tables) {
				if (ldic.TryGetValue(ls_name, out ls_type)) return OleDbDataReader.DeclaredType(ls_type) == typeof(string);
			}
			return false;
		}

		// Jet writes dates as #m/d/yyyy# or #yyyy-mm-dd hh:mm:ss#; the program also formats them with the current culture.
		static bool JetDate(string as_text, out DateTime adt) {
			foreach (CultureInfo lci in new CultureInfo[] { CultureInfo.InvariantCulture, CultureInfo.CurrentCulture, new CultureInfo("ko-KR") }) {
				if (DateTime.TryParse(as_text, lci, DateTimeStyles.None, out adt)) return true;
			}
			adt = DateTime.MinValue;
			return false;
		}

		// Whitespace runs, quoted strings, [names], #dates#, words and single characters.
		static List<string> Tokens(string as_sql) {
			List<string> llist = new List<string>();
			int i = 0, n = as_sql.Length;
			while (i < n) {
				char lc = as_sql[i];
				int j = i + 1;
				if (char.IsWhiteSpace(lc)) {
					while (j < n && char.IsWhiteSpace(as_sql[j])) j++;
				} else if (lc == '\'' || lc == '"') {
					while (j < n && !(as_sql[j] == lc && (j + 1 >= n || as_sql[j + 1] != lc))) j += as_sql[j] == lc ? 2 : 1;
					j = Math.Min(j + 1, n);
				} else if (lc == '[') {
					j = as_sql.IndexOf(']', i);
					j = j < 0 ? n : j + 1;
				} else if (lc == '#') {
					int li_end = as_sql.IndexOf('#', i + 1);
					DateTime ldt;
					if (li_end > i + 1 && as_sql.IndexOf('\n', i, li_end - i) < 0 && JetDate(as_sql.Substring(i + 1, li_end - i - 1), out ldt)) j = li_end + 1;
				} else if (char.IsLetterOrDigit(lc) || lc == '_' || lc == '@' || lc == '$') {
					while (j < n && (char.IsLetterOrDigit(as_sql[j]) || as_sql[j] == '_' || as_sql[j] == '.' || as_sql[j] == '$')) j++;
					// a.[b]
					if (j < n && as_sql[j - 1] == '.' && as_sql[j] == '[') {
						int li_end = as_sql.IndexOf(']', j);
						j = li_end < 0 ? n : li_end + 1;
					}
				}
				llist.Add(as_sql.Substring(i, j - i));
				i = j;
			}
			return llist;
		}
	}
}
