// Stand-in for DataWindow .NET: reads the DataWindow objects from zalvenix.pbl, which here is a plain
// text file (the PowerBuilder library itself is absent).
//
// Format of the file (UTF-8; blank lines and lines starting with # or // are skipped):
//   [dw_name]                          one section per DataWindow object
//   columns = a, b, c                  column order (integer column indexes, grid order); optional
//   initial <column> = <value>         initial value given to <column> in every inserted row;
//                                      a bare number is stored as a number, 'text' or text as text
//   compute <name> = <expression>      computed field read by Describe("evaluate('<name>', row)"):
//                                      + - * / ( ), columns, numbers, if(c, a, b), sum(x for all)
//   visible <column> = <expression>    the column's visible expression: on a row where it gives 0
//                                      (or false) the cell shows nothing
//   child <column> = <data>, <display> drop-down child of <column>: the child's data column and
//                                      the column shown in its place
//   checkbox <column> = <on>, <off>    tick column: a click toggles it between the two values
//   values <column> = <data> <display>, ...  drop-down list of <column>: the display names are shown
//                                      and typed, their data kept (a bare number as a number)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Sybase.DataWindow
{
	internal class DwObject
	{
		public readonly List<string> Columns = new List<string>();
		public readonly List<KeyValuePair<string, object>> Initial = new List<KeyValuePair<string, object>>();
		public readonly Dictionary<string, string> Computes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public readonly Dictionary<string, string> Visibles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public readonly Dictionary<string, string[]> Children = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
		public readonly Dictionary<string, string[]> Checkboxes = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
		public readonly Dictionary<string, List<KeyValuePair<object, string>>> Values = new Dictionary<string, List<KeyValuePair<object, string>>>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The object as_name from the library file as_file; an empty object when either is absent.</summary>
		public static DwObject Load(string as_file, string as_name)
		{
			DwObject lo = new DwObject();
			if (string.IsNullOrEmpty(as_file) || string.IsNullOrEmpty(as_name)) return lo;
			string ls_path = as_file.Replace('\\', Path.DirectorySeparatorChar);
			if (!File.Exists(ls_path)) return lo;
			bool lb_in = false;
			foreach (string ls_raw in File.ReadAllLines(ls_path, Encoding.UTF8))
			{
				string ls = ls_raw.Trim();
				if (ls.Length == 0 || ls.StartsWith("#") || ls.StartsWith("//")) continue;
				if (ls.StartsWith("["))
				{
					lb_in = string.Equals(ls.Trim('[', ']', ' '), as_name, StringComparison.OrdinalIgnoreCase);
					continue;
				}
				int li_eq = ls.IndexOf('=');
				if (!lb_in || li_eq < 0) continue;
				string ls_key = ls.Substring(0, li_eq).Trim();
				string ls_value = ls.Substring(li_eq + 1).Trim();
				string[] la_key = ls_key.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
				string ls_kind = la_key[0].ToLowerInvariant();
				string ls_name = la_key.Length > 1 ? la_key[1].Trim() : "";
				if (ls_kind == "columns")
				{
					foreach (string c in ls_value.Split(',')) if (c.Trim().Length > 0) lo.Columns.Add(c.Trim());
				}
				else if (ls_kind == "initial")
				{
					double ld;
					object lv;
					if (ls_value.Length >= 2 && (ls_value[0] == '\'' || ls_value[0] == '"')) lv = ls_value.Substring(1, ls_value.Length - 2);
					else if (double.TryParse(ls_value, NumberStyles.Float, CultureInfo.InvariantCulture, out ld)) lv = ld;
					else lv = ls_value;
					lo.Initial.Add(new KeyValuePair<string, object>(ls_name, lv));
				}
				else if (ls_kind == "visible") lo.Visibles[ls_name] = ls_value;
				else if (ls_kind == "compute") lo.Computes[ls_name] = ls_value;
				else if (ls_kind == "child" || ls_kind == "checkbox")
				{
					string[] la = ls_value.Split(',');
					(ls_kind == "child" ? lo.Children : lo.Checkboxes)[ls_name] = new string[] { la[0].Trim(), (la.Length > 1 ? la[1] : la[0]).Trim() };
				}
				else if (ls_kind == "values")
				{
					List<KeyValuePair<object, string>> ll = lo.Values[ls_name] = new List<KeyValuePair<object, string>>();
					foreach (string ls_item in ls_value.Split(','))
					{
						string[] la = ls_item.Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
						double ld;
						if (la.Length > 0) ll.Add(new KeyValuePair<object, string>(double.TryParse(la[0], NumberStyles.Float, CultureInfo.InvariantCulture, out ld) ? (object)ld : la[0], (la.Length > 1 ? la[1] : la[0]).Trim()));
					}
				}
			}
			return lo;
		}
	}
}
