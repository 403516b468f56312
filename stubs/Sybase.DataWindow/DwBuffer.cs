// Stand-in for DataWindow .NET: the row buffer (1-based rows of named, case-insensitive columns)
// behind a DataWindowControl, shared between controls by ShareData, and behind a DataWindowChild.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sybase.DataWindow
{
	internal class DwRow
	{
		public readonly Dictionary<string, object> Values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		public bool Modified;
		public bool Selected;
	}

	internal class DwBuffer
	{
		public readonly List<string> Columns = new List<string>();
		public readonly List<DwRow> Rows = new List<DwRow>();
		public readonly List<DataWindowControl> Views = new List<DataWindowControl>();
		public DwObject Definition = new DwObject();

		public int RowCount { get { return Rows.Count; } }

		public int ColumnIndex(string as_column)
		{
			for (int i = 0; i < Columns.Count; i++)
				if (string.Equals(Columns[i], as_column, StringComparison.OrdinalIgnoreCase)) return i;
			return -1;
		}

		/// <summary>Columns are created when first set.</summary>
		public string EnsureColumn(string as_column)
		{
			int li = ColumnIndex(as_column);
			if (li >= 0) return Columns[li];
			Columns.Add(as_column);
			Changed();
			return as_column;
		}

		public string ColumnName(int ai_column)
		{
			if (ai_column < 1 || ai_column > Columns.Count) throw new ArgumentOutOfRangeException("column", "column " + ai_column);
			return Columns[ai_column - 1];
		}

		public DwRow Row(int ai_row)
		{
			if (ai_row < 1 || ai_row > Rows.Count) throw new ArgumentOutOfRangeException("row", "row " + ai_row + " of " + Rows.Count);
			return Rows[ai_row - 1];
		}

		/// <summary>0 or RowCount+1 appends; n inserts before row n. Returns the new row's number.</summary>
		public int InsertRow(int ai_row)
		{
			DwRow lr = new DwRow();
			foreach (KeyValuePair<string, object> kv in Definition.Initial)
			{
				EnsureColumn(kv.Key);
				lr.Values[kv.Key] = kv.Value;
			}
			if (ai_row < 0 || ai_row > Rows.Count + 1) return -1;
			int li = ai_row == 0 ? Rows.Count + 1 : ai_row;
			Rows.Insert(li - 1, lr);
			Changed();
			return li;
		}

		public int DeleteRow(int ai_row)
		{
			// Row 0 deletes the last row in this stub, unlike DataWindow .NET, where DeleteRow(0)
			// deletes the current row.
			if (ai_row == 0) ai_row = Rows.Count;
			if (ai_row < 1 || ai_row > Rows.Count) return -1;
			Rows.RemoveAt(ai_row - 1);
			Changed();
			return 1;
		}

		public void Reset()
		{
			Rows.Clear();
			Changed();
		}

		public object GetValue(int ai_row, string as_column)
		{
			object lo;
			return Row(ai_row).Values.TryGetValue(as_column, out lo) ? lo : null;
		}

		public void SetValue(int ai_row, string as_column, object ao_value)
		{
			DwRow lr = Row(ai_row);
			string ls = EnsureColumn(as_column);
			lr.Values[ls] = ao_value;
			lr.Modified = true;
			Refresh();
		}

		public string GetString(int ai_row, string as_column)
		{
			return Text(GetValue(ai_row, as_column));
		}

		/// <summary>An empty or non-numeric cell reads as 0.</summary>
		public double GetDouble(int ai_row, string as_column)
		{
			return Expr.Num(GetValue(ai_row, as_column));
		}

		public static string Text(object ao)
		{
			if (ao == null) return null;
			if (ao is double) return ((double)ao).ToString("0.##########", CultureInfo.InvariantCulture);
			return Convert.ToString(ao, CultureInfo.InvariantCulture);
		}

		public object Eval(string as_expr, int ai_row)
		{
			return Expr.Eval(as_expr, ai_row, delegate (int r, string c)
			{
				string ls_compute;
				if (Definition.Computes.TryGetValue(c, out ls_compute)) return Eval(ls_compute, r);
				if (r < 1 || r > Rows.Count) return null;
				return GetValue(r, c);
			}, Rows.Count);
		}

		public int FindRow(string as_expr, int ai_start, int ai_end)
		{
			if (Rows.Count == 0) return 0;
			// the direction comes from the arguments as given; a start past the last row finds nothing
			int li_step = ai_start <= ai_end ? 1 : -1;
			int li_start = li_step > 0 ? Math.Max(1, ai_start) : Math.Min(Rows.Count, ai_start);
			int li_end = li_step > 0 ? Math.Min(Rows.Count, ai_end) : Math.Max(1, ai_end);
			for (int i = li_start; li_step > 0 ? i <= li_end : i >= li_end; i += li_step)
			{
				object lo = Eval(as_expr, i);
				if (lo is bool && (bool)lo) return i;
			}
			return 0;
		}

		/// <summary>as_sort is "col a, col2 d"; rows are ordered stably.</summary>
		public void Sort(string as_sort)
		{
			if (string.IsNullOrEmpty(as_sort)) return;
			List<KeyValuePair<string, bool>> keys = new List<KeyValuePair<string, bool>>();
			foreach (string ls_part in as_sort.Split(','))
			{
				string[] la = ls_part.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (la.Length == 0) continue;
				bool lb_desc = la.Length > 1 && la[1].StartsWith("d", StringComparison.OrdinalIgnoreCase);
				keys.Add(new KeyValuePair<string, bool>(la[0], lb_desc));
			}
			List<KeyValuePair<int, DwRow>> ll = new List<KeyValuePair<int, DwRow>>();
			for (int i = 0; i < Rows.Count; i++) ll.Add(new KeyValuePair<int, DwRow>(i, Rows[i]));
			ll.Sort(delegate (KeyValuePair<int, DwRow> a, KeyValuePair<int, DwRow> b)
			{
				foreach (KeyValuePair<string, bool> k in keys)
				{
					object va, vb;
					a.Value.Values.TryGetValue(k.Key, out va);
					b.Value.Values.TryGetValue(k.Key, out vb);
					int c = Expr.CompareValues(va, vb);
					if (c != 0) return k.Value ? -c : c;
				}
				return a.Key.CompareTo(b.Key);
			});
			Rows.Clear();
			foreach (KeyValuePair<int, DwRow> kv in ll) Rows.Add(kv.Value);
			Changed();
		}

		/// <summary>Rows were added, removed or reordered, or a column was added: every view redraws.</summary>
		public void Changed()
		{
			foreach (DataWindowControl v in Views) v.SyncGrid();
		}

		public void Refresh()
		{
			foreach (DataWindowControl v in Views) v.RefreshGrid();
		}
	}
}
