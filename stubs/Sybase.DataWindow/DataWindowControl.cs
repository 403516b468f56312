// Stand-in for DataWindow .NET (Sybase.DataWindow.DataWindowControl): an editable grid (a DataGridView
// in virtual mode) over 1-based rows of named, case-insensitive columns; the printer is a plain stand-in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Sybase.DataWindow
{
	public interface IDataWindowBase
	{
	}

	public class DataWindowControl : UserControl, IDataWindowBase
	{
		private readonly DwGrid grid;
		private DwBuffer buffer = new DwBuffer();
		private string is_object = "";
		private string is_library = "";
		private string is_sort = "";
		private int il_row;
		private string is_column = "";
		private bool ib_redraw = true;
		private bool ib_syncing;
		private bool ib_pushing;
		private bool ib_editChanging;
		// the row, column and value being pushed while ItemChanged runs
		private int il_pushRow;
		private string is_pushColumn;
		private object io_pushValue;
		private readonly Dictionary<string, string> props = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, DataWindowChild> children = new Dictionary<string, DataWindowChild>(StringComparer.OrdinalIgnoreCase);
		private DataWindowScrollBars ie_scrollBars = DataWindowScrollBars.Both;
		private DataWindowBorderStyle ie_border = DataWindowBorderStyle.Fixed3D;

		public event ItemChangedEventHandler ItemChanged;
		public event ItemFocusChangedEventHandler ItemFocusChanged;
		public event EditChangedEventHandler EditChanged;
		public event RowFocusChangedEventHandler RowFocusChanged;
		public event RowFocusChangingEventHandler RowFocusChanging;
		public event DataWindowKeyDownEventHandler DataWindowKeyDown;

		public DataWindowControl()
		{
			grid = new DwGrid();
			grid.Dock = DockStyle.Fill;
			grid.VirtualMode = true;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.RowHeadersVisible = false;
			grid.MultiSelect = false;
			grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
			grid.BackgroundColor = Color.White;
			grid.CellValueNeeded += grid_CellValueNeeded;
			grid.CellValuePushed += grid_CellValuePushed;
			grid.CellFormatting += grid_CellFormatting;
			grid.CurrentCellChanged += grid_CurrentCellChanged;
			grid.CellMouseDown += grid_CellMouseDown;
			grid.EditingControlShowing += grid_EditingControlShowing;
			grid.KeyDown += grid_KeyDown;
			// The grid fills the control: its mouse, click and drag events are the control's.
			grid.MouseDown += delegate (object s, MouseEventArgs e) { OnMouseDown(e); };
			grid.MouseUp += delegate (object s, MouseEventArgs e) { OnMouseUp(e); };
			grid.MouseMove += delegate (object s, MouseEventArgs e) { OnMouseMove(e); };
			grid.Click += delegate (object s, EventArgs e) { OnClick(e); };
			grid.DoubleClick += delegate (object s, EventArgs e) { OnDoubleClick(e); };
			grid.DragEnter += delegate (object s, DragEventArgs e) { OnDragEnter(e); };
			grid.DragOver += delegate (object s, DragEventArgs e) { OnDragOver(e); };
			grid.DragDrop += delegate (object s, DragEventArgs e) { OnDragDrop(e); };
			Controls.Add(grid);
			buffer.Views.Add(this);
			PrintProperties = new DataWindowPrintProperties();
			CurrentEdit = new DataWindowEdit(this);
		}

		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
			set { base.AllowDrop = value; grid.AllowDrop = value; }
		}

		/// <summary>The grid that shows the rows (for tests that drive a user's edit).</summary>
		public DataGridView Grid { get { return grid; } }

		#region Setup
		public string LibraryList
		{
			get { return is_library; }
			set
			{
				is_library = value ?? "";
				buffer.Definition = DwObject.Load(is_library, is_object);
				foreach (string c in buffer.Definition.Columns) buffer.EnsureColumn(c);
			}
		}

		/// <summary>Setting the object resets the columns and rows and reads its definition from LibraryList.</summary>
		public string DataWindowObject
		{
			get { return is_object; }
			set
			{
				is_object = value ?? "";
				Detach();
				buffer.Columns.Clear();
				buffer.Rows.Clear();
				buffer.Definition = DwObject.Load(is_library, is_object);
				buffer.Columns.AddRange(buffer.Definition.Columns);
				props.Clear();
				children.Clear();
				is_sort = "";
				il_row = 0;
				is_column = "";
				grid.Columns.Clear();
				SyncGrid();
			}
		}

		public DataWindowScrollBars ScrollBars
		{
			get { return ie_scrollBars; }
			set
			{
				ie_scrollBars = value;
				switch (value)
				{
					// a grid wider than its window can always be scrolled sideways
					case DataWindowScrollBars.NoScrollBar:
					case DataWindowScrollBars.Horizontal: grid.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal; break;
					default: grid.ScrollBars = System.Windows.Forms.ScrollBars.Both; break;
				}
			}
		}

		public new DataWindowBorderStyle BorderStyle
		{
			get { return ie_border; }
			set
			{
				ie_border = value;
				grid.BorderStyle = value == DataWindowBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
			}
		}
		#endregion

		#region Rows
		public int RowCount { get { return buffer.RowCount; } }

		/// <summary>InsertRow(0) and InsertRow(RowCount+1) append; InsertRow(n) inserts before row n.</summary>
		public int InsertRow(int row)
		{
			int li = buffer.InsertRow(row);
			if (li > 0 && il_row == 0) il_row = 1;
			return li;
		}

		public int DeleteRow(int row)
		{
			int li = buffer.DeleteRow(row);
			if (il_row > buffer.RowCount) il_row = buffer.RowCount;
			return li;
		}

		public void Reset()
		{
			buffer.Reset();
			il_row = 0;
		}

		/// <summary>Copies rows start..end into target before beforeRow (past its end: appended).</summary>
		public int RowsCopy(int startRow, int endRow, DataBuffer copyBuffer, DataWindowControl targetDw, int beforeRow, DataBuffer targetBuffer)
		{
			// The copyBuffer and targetBuffer arguments are ignored, so rows always come from and
			// go to the shown rows. DataWindow instead copies between its primary, delete and
			// filter buffers as named.
			List<DwRow> ll = new List<DwRow>();
			for (int i = startRow; i <= endRow; i++)
			{
				DwRow lr = new DwRow();
				foreach (KeyValuePair<string, object> kv in buffer.Row(i).Values) lr.Values[kv.Key] = kv.Value;
				lr.Modified = true;
				ll.Add(lr);
			}
			DwBuffer target = targetDw.buffer;
			int li_at = Math.Max(0, Math.Min(beforeRow - 1, target.RowCount));
			foreach (DwRow lr in ll)
				foreach (string c in lr.Values.Keys) if (target.ColumnIndex(c) < 0) target.Columns.Add(c);
			target.Rows.InsertRange(li_at, ll);
			if (targetDw.il_row == 0 && target.RowCount > 0) targetDw.il_row = 1;
			target.Changed();
			return 1;
		}

		public int RowsCopy(int startRow, int endRow, DataWindowBuffer copyBuffer, DataWindowControl targetDw, int beforeRow, DataWindowBuffer targetBuffer)
		{
			// Both DataWindowBuffer arguments are dropped here too: the call always copies primary
			// rows to primary rows.
			return RowsCopy(startRow, endRow, DataBuffer.Primary, targetDw, beforeRow, DataBuffer.Primary);
		}

		/// <summary>Rows changed since they were inserted or since ResetUpdateStatus.</summary>
		public int ModifiedCount
		{
			get
			{
				int li = 0;
				foreach (DwRow lr in buffer.Rows) if (lr.Modified) li++;
				return li;
			}
		}

		public int ResetUpdateStatus()
		{
			foreach (DwRow lr in buffer.Rows) lr.Modified = false;
			return 1;
		}
		#endregion

		#region Columns
		public string GetItemString(int row, string column) { return buffer.GetString(row, column); }
		public string GetItemString(int row, int column) { return buffer.GetString(row, buffer.ColumnName(column)); }
		public double GetItemDouble(int row, string column) { return buffer.GetDouble(row, column); }
		public double GetItemDouble(int row, int column) { return buffer.GetDouble(row, buffer.ColumnName(column)); }
		/// <summary>
		/// Each SetItem and SetItemNull overload here returns 1 without checking the row or column.
		/// DataWindow returns -1 for a row or column that does not exist.
		/// </summary>
		public int SetItemString(int row, string column, string value) { buffer.SetValue(row, column, value); return 1; }
		public int SetItemString(int row, int column, string value) { buffer.SetValue(row, buffer.ColumnName(column), value); return 1; }
		public int SetItemDouble(int row, string column, double value) { buffer.SetValue(row, column, value); return 1; }
		public int SetItemDouble(int row, int column, double value) { buffer.SetValue(row, buffer.ColumnName(column), value); return 1; }
		public bool IsItemNull(int row, string column) { return buffer.GetValue(row, column) == null; }
		public bool IsItemNull(int row, int column) { return buffer.GetValue(row, buffer.ColumnName(column)) == null; }
		public int SetItemNull(int row, string column) { buffer.SetValue(row, column, null); return 1; }
		#endregion

		#region Editing
		public int CurrentRow { get { return il_row; } }

		/// <summary>Commits the edit in progress; ItemChanged is raised for it once. -1 when the edit is rejected.
		/// Inside ItemChanged it writes the value being pushed; inside EditChanged the edit goes on.</summary>
		public int AcceptText()
		{
			if (ib_pushing)
			{
				buffer.SetValue(il_pushRow, is_pushColumn, io_pushValue);
				return 1;
			}
			if (!grid.IsCurrentCellInEditMode) return 1;
			if (ib_editChanging) return Push(grid.CurrentCell.RowIndex + 1, grid.Columns[grid.CurrentCell.ColumnIndex].Name, grid.EditingControl.Text) ? 1 : -1;
			ib_rejected = false;
			grid.EndEdit();
			if (grid.IsCurrentCellInEditMode) grid.CancelEdit();
			return ib_rejected ? -1 : 1;
		}
		private bool ib_rejected;

		public int SetRow(int row)
		{
			if (row < 1 || row > buffer.RowCount) return -1;
			il_row = row;
			MoveGridCell();
			return 1;
		}

		public int SetColumn(string column)
		{
			int li = buffer.ColumnIndex(column);
			is_column = li >= 0 ? buffer.Columns[li] : column;
			MoveGridCell();
			// Returns 1 even for a name that matches no column, which is kept as the current
			// column. DataWindow returns -1 for a column that does not exist.
			return 1;
		}

		public int SetColumn(int column)
		{
			return SetColumn(buffer.ColumnName(column));
		}

		public string GetColumnName() { return is_column.ToLowerInvariant(); }

		/// <summary>Row 0 selects or deselects all rows.</summary>
		public int SelectRow(int row, bool select)
		{
			if (row == 0) foreach (DwRow lr in buffer.Rows) lr.Selected = select;
			else if (row >= 1 && row <= buffer.RowCount) buffer.Row(row).Selected = select;
			else return -1;
			buffer.Refresh();
			return 1;
		}

		public int ScrollToRow(int row)
		{
			if (buffer.RowCount == 0) return -1;
			row = Math.Max(1, Math.Min(row, buffer.RowCount));
			SetRow(row);
			if (ib_redraw && grid.RowCount >= row && grid.DisplayedRowCount(false) > 0) grid.FirstDisplayedScrollingRowIndex = row - 1;
			return 1;
		}

		public new void Scroll(ScrollAction action)
		{
			if (grid.RowCount == 0 || grid.DisplayedRowCount(false) == 0) return;
			int li = Math.Max(0, grid.FirstDisplayedScrollingRowIndex) + (action == ScrollAction.LineDown ? 1 : -1);
			grid.FirstDisplayedScrollingRowIndex = Math.Max(0, Math.Min(li, grid.RowCount - 1));
		}

		public int SetRedrawOff() { ib_redraw = false; return 1; }
		public int SetRedrawOn() { ib_redraw = true; SyncGrid(); return 1; }

		public DataWindowEdit CurrentEdit { get; private set; }

		/// <summary>The column (Gob.Name) and row under the mouse.</summary>
		public DataWindowObjectUnderMouse ObjectUnderMouse
		{
			get
			{
				DataGridView.HitTestInfo hit = grid.HitTest(grid.PointToClient(Control.MousePosition).X, grid.PointToClient(Control.MousePosition).Y);
				DataWindowObjectUnderMouse lo = new DataWindowObjectUnderMouse();
				if (hit.RowIndex >= 0) lo.RowNumber = hit.RowIndex + 1;
				if (hit.ColumnIndex >= 0) lo.Gob.Name = grid.Columns[hit.ColumnIndex].Name.ToLowerInvariant();
				return lo;
			}
		}
		#endregion

		#region Search and order
		/// <summary>
		/// The sort string is stored without being checked, so this always returns 1. DataWindow
		/// returns -1 for a sort string it cannot use.
		/// </summary>
		public int SetSort(string sort) { is_sort = sort ?? ""; return 1; }
		public int Sort() { buffer.Sort(is_sort); return 1; }

		/// <summary>The first row from start to end where expression holds; 0 when none.</summary>
		public int FindRow(string expression, int start, int end) { return buffer.FindRow(expression, start, end); }

		public int CalculateGroups() { buffer.Refresh(); return 1; }
		#endregion

		#region Sharing
		/// <summary>This control and the secondary show one row buffer.</summary>
		public int ShareData(IDataWindowBase secondary)
		{
			DataWindowControl other = (DataWindowControl)secondary;
			if (other == this) return -1;
			other.Detach();
			other.buffer.Views.Remove(other);
			foreach (string c in other.buffer.Columns) if (buffer.ColumnIndex(c) < 0) buffer.Columns.Add(c);
			other.buffer = buffer;
			buffer.Views.Add(other);
			other.il_row = buffer.RowCount > 0 ? 1 : 0;
			buffer.Changed();
			return 1;
		}

		/// <summary>Ends the sharing: this control keeps a copy of the rows it showed.</summary>
		public int ShareDataOff()
		{
			Detach();
			SyncGrid();
			return 1;
		}

		private void Detach()
		{
			if (buffer.Views.Count <= 1) return;
			buffer.Views.Remove(this);
			DwBuffer lb = new DwBuffer();
			lb.Definition = buffer.Definition;
			lb.Columns.AddRange(buffer.Columns);
			foreach (DwRow lr in buffer.Rows)
			{
				DwRow ln = new DwRow();
				foreach (KeyValuePair<string, object> kv in lr.Values) ln.Values[kv.Key] = kv.Value;
				ln.Modified = lr.Modified;
				lb.Rows.Add(ln);
			}
			lb.Views.Add(this);
			buffer = lb;
		}

		/// <summary>The drop-down child of column; the column shows the child's display value.</summary>
		public DataWindowChild GetChild(string column)
		{
			DataWindowChild lc;
			if (!children.TryGetValue(column, out lc))
			{
				string[] la;
				List<KeyValuePair<object, string>> ll;
				lc = buffer.Definition.Children.TryGetValue(column, out la) ? new DataWindowChild(la[0], la[1]) : new DataWindowChild(null, null);
				// a value list from the library fills the child's rows
				if (buffer.Definition.Values.TryGetValue(column, out ll))
					foreach (KeyValuePair<object, string> kv in ll)
					{
						int li = lc.InsertRow(0);
						if (kv.Key is double) lc.SetItemDouble(li, "data", (double)kv.Key); else lc.SetItemString(li, "data", (string)kv.Key);
						lc.SetItemString(li, "display", kv.Value);
					}
				children[column] = lc;
			}
			return lc;
		}

		/// <summary>The drop-down child of column if it has one; a column with a value list has it from the start.</summary>
		private bool TryChild(string column, out DataWindowChild child)
		{
			child = buffer.Definition.Values.ContainsKey(column) ? GetChild(column) : null;
			return child != null || children.TryGetValue(column, out child);
		}
		#endregion

		#region Properties
		/// <summary>Keeps each "name.property = value" it is given; a column's visible and its _t.text header show in the grid.</summary>
		public string Modify(string modString)
		{
			foreach (KeyValuePair<string, string> kv in ParseAssignments(modString))
			{
				string ls_key = kv.Key.ToLowerInvariant();
				props[ls_key] = kv.Value;
				int li_dot = ls_key.LastIndexOf('.');
				if (li_dot <= 0) continue;
				string ls_obj = ls_key.Substring(0, li_dot), ls_prop = ls_key.Substring(li_dot + 1);
				DataGridViewColumn lcol = GridColumn(ls_prop == "text" && ls_obj.EndsWith("_t") ? ls_obj.Substring(0, ls_obj.Length - 2) : ls_obj);
				if (lcol == null) continue;
				if (ls_prop == "visible") lcol.Visible = kv.Value.Trim() != "0";
				if (ls_prop == "text" && ls_obj.EndsWith("_t")) lcol.HeaderText = kv.Value;
			}
			// Returns an empty string for any input, even for unknown objects or properties.
			// DataWindow returns an error message when a modification fails.
			return "";
		}

		// The grid's own lookup is case-sensitive under Mono; column names are not.
		DataGridViewColumn GridColumn(string as_name)
		{
			foreach (DataGridViewColumn lcol in grid.Columns)
				if (string.Equals(lcol.Name, as_name, StringComparison.OrdinalIgnoreCase)) return lcol;
			return null;
		}

		/// <summary>Reads back what Modify set ("!" if never set), evaluate('pagecount()', n) and evaluate('expr', row).</summary>
		public string Describe(string propertyList)
		{
			string ls = (propertyList ?? "").Trim();
			if (ls.StartsWith("evaluate", StringComparison.OrdinalIgnoreCase))
			{
				int li_open = ls.IndexOf('('), li_close = ls.LastIndexOf(')');
				string ls_args = ls.Substring(li_open + 1, li_close - li_open - 1);
				int li_comma = ls_args.LastIndexOf(',');
				string ls_expr = ls_args.Substring(0, li_comma).Trim().Trim('\'', '"');
				int li_row = int.Parse(ls_args.Substring(li_comma + 1).Trim(), CultureInfo.InvariantCulture);
				if (string.Equals(ls_expr.Replace(" ", ""), "pagecount()", StringComparison.OrdinalIgnoreCase))
					return PageCount().ToString(CultureInfo.InvariantCulture);
				object lo = buffer.Eval(ls_expr, li_row);
				return lo is bool ? ((bool)lo ? "true" : "false") : DwBuffer.Text(lo) ?? "";
			}
			string lv;
			// Only what Modify stored can be read back. A property the object defines itself but
			// Modify never set gives "!". DataWindow reads such properties from the object's
			// definition.
			return props.TryGetValue(ls.Replace(" ", ""), out lv) ? lv : "!";
		}

		private static List<KeyValuePair<string, string>> ParseAssignments(string as_mod)
		{
			List<KeyValuePair<string, string>> ll = new List<KeyValuePair<string, string>>();
			string s = as_mod ?? "";
			int i = 0;
			while (i < s.Length)
			{
				while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
				int li_start = i;
				while (i < s.Length && s[i] != '=' && !char.IsWhiteSpace(s[i])) i++;
				string ls_key = s.Substring(li_start, i - li_start);
				while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
				if (i >= s.Length || s[i] != '=') { if (ls_key.Length == 0) break; continue; }
				i++;
				while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
				string ls_value;
				if (i < s.Length && (s[i] == '\'' || s[i] == '"'))
				{
					char q = s[i++];
					int li_end = i;
					while (li_end < s.Length && s[li_end] != q) li_end += s[li_end] == '~' ? 2 : 1;
					ls_value = s.Substring(i, Math.Min(li_end, s.Length) - i);
					i = li_end + 1;
				}
				else
				{
					li_start = i;
					while (i < s.Length && !char.IsWhiteSpace(s[i])) i++;
					ls_value = s.Substring(li_start, i - li_start);
				}
				ll.Add(new KeyValuePair<string, string>(ls_key, ls_value));
			}
			return ll;
		}

		private int PageCount()
		{
			return Math.Max(1, (buffer.RowCount + RowsPerPage - 1) / RowsPerPage);
		}
		/// <summary>
		/// The page count uses this fixed row count, not the layout or the printer. For example, 81
		/// rows give (81 + 39) / 40 = 3 pages. DataWindow computes pages from the actual print
		/// layout.
		/// </summary>
		private const int RowsPerPage = 40;
		#endregion

		#region Output
		/// <summary>Writes the rows as tab-separated text (every type), the column names first when headings.</summary>
		public int SaveAs(string fileName, FileSaveAsType saveAsType, bool colHeadings)
		{
			return SaveAs(fileName, saveAsType, colHeadings, FileSaveAsEncoding.Ansi);
		}

		public int SaveAs(string fileName, FileSaveAsType saveAsType, bool colHeadings, FileSaveAsEncoding encoding)
		{
			Encoding le = encoding == FileSaveAsEncoding.UTF8 ? new UTF8Encoding(true)
				: encoding == FileSaveAsEncoding.Utf16LE ? Encoding.Unicode : Encoding.Default;
			StringBuilder sb = new StringBuilder();
			if (colHeadings) sb.Append(string.Join("\t", buffer.Columns.ToArray())).Append("\r\n");
			foreach (DwRow lr in buffer.Rows)
			{
				string[] la = new string[buffer.Columns.Count];
				for (int c = 0; c < la.Length; c++)
				{
					object lo;
					lr.Values.TryGetValue(buffer.Columns[c], out lo);
					la[c] = (DwBuffer.Text(lo) ?? "").Replace("\t", " ").Replace("\r", " ").Replace("\n", " ");
				}
				sb.Append(string.Join("\t", la)).Append("\r\n");
			}
			File.WriteAllText(fileName.Replace('\\', Path.DirectorySeparatorChar), sb.ToString(), le);
			return 1;
		}

		public DataWindowPrintProperties PrintProperties { get; private set; }

		// The printer is a device: printing is a plain stand-in that sends nothing.
		public int Print() { return 1; }
		public int Print(bool showCancelDialog) { return 1; }
		/// <summary>
		/// No dialog is shown and 1 is returned. DataWindow opens the print dialog.
		/// </summary>
		public int PrintDialog() { return 1; }
		public int PrintDialog(bool showCancelDialog) { return 1; }
		#endregion

		#region Grid
		internal void SyncGrid()
		{
			if (!ib_redraw) return;
			ib_syncing = true;
			try
			{
				for (int i = 0; i < buffer.Columns.Count; i++)
				{
					string c = buffer.Columns[i];
					if (grid.Columns.Contains(c)) continue;
					// a tick column is ticked by a click, not typed into
					DataGridViewColumn col = buffer.Definition.Checkboxes.ContainsKey(c) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn { ReadOnly = true } : new DataGridViewTextBoxColumn();
					col.Name = c;
					col.HeaderText = c;
					col.SortMode = DataGridViewColumnSortMode.NotSortable;
					grid.Columns.Add(col);
				}
				if (grid.IsCurrentCellInEditMode && !ib_pushing && !ib_editChanging) grid.CancelEdit();
				int li_count = grid.Columns.Count > 0 ? buffer.RowCount : 0;
				if (grid.RowCount != li_count)
				{
					if (grid.CurrentCell != null && grid.CurrentCell.RowIndex >= li_count) grid.CurrentCell = null;
					grid.RowCount = li_count;
				}
				if (il_row > buffer.RowCount) il_row = buffer.RowCount;
				MoveGridCell();
				grid.Invalidate();
			}
			finally { ib_syncing = false; }
		}

		internal void RefreshGrid()
		{
			if (!ib_redraw) return;
			if (grid.Columns.Count < buffer.Columns.Count) SyncGrid();
			else grid.Invalidate();
		}

		private void MoveGridCell()
		{
			if (!ib_redraw || il_row < 1 || il_row > grid.RowCount || grid.Columns.Count == 0) return;
			int li_col = is_column.Length > 0 && grid.Columns.Contains(is_column) ? grid.Columns[is_column].Index
				: (grid.CurrentCell != null ? grid.CurrentCell.ColumnIndex : 0);
			if (!grid.Columns[li_col].Visible) return;
			if (grid.CurrentCell != null && grid.CurrentCell.RowIndex == il_row - 1 && grid.CurrentCell.ColumnIndex == li_col) return;
			bool lb = ib_syncing;
			ib_syncing = true;
			try { grid.CurrentCell = grid[li_col, il_row - 1]; }
			catch (InvalidOperationException) { }
			finally { ib_syncing = lb; }
		}

		private object DisplayValue(int ai_row, string as_column)
		{
			object lo = buffer.GetValue(ai_row, as_column);
			DataWindowChild lc;
			if (lo != null && TryChild(as_column, out lc)) return lc.Display(lo);
			return lo;
		}

		private void grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= buffer.RowCount || e.ColumnIndex >= grid.Columns.Count) return;
			string ls_col = grid.Columns[e.ColumnIndex].Name;
			string[] la_check;
			string ls_visible;
			if (buffer.Definition.Visibles.TryGetValue(ls_col, out ls_visible) && Expr.Num(buffer.Eval(ls_visible, e.RowIndex + 1)) == 0) return;
			e.Value = DwBuffer.Text(DisplayValue(e.RowIndex + 1, ls_col));
			if (buffer.Definition.Checkboxes.TryGetValue(ls_col, out la_check)) e.Value = (string)e.Value == la_check[0];
		}

		/// <summary>A click on a tick cell toggles it through ItemChanged.</summary>
		private void grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
		{
			string[] la_check;
			if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.RowIndex >= buffer.RowCount || e.ColumnIndex < 0
				|| !buffer.Definition.Checkboxes.TryGetValue(grid.Columns[e.ColumnIndex].Name, out la_check)) return;
			Push(e.RowIndex + 1, grid.Columns[e.ColumnIndex].Name, buffer.GetString(e.RowIndex + 1, grid.Columns[e.ColumnIndex].Name) == la_check[0] ? la_check[1] : la_check[0]);
		}

		private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex >= 0 && e.RowIndex < buffer.RowCount && buffer.Rows[e.RowIndex].Selected)
			{
				e.CellStyle.BackColor = SystemColors.Highlight;
				e.CellStyle.ForeColor = SystemColors.HighlightText;
			}
		}

		/// <summary>A user's edit: ItemChanged first (the buffer still holds the old value); Reject keeps the old value.</summary>
		private void grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			if (ib_syncing || ib_pushing || e.RowIndex < 0 || e.RowIndex >= buffer.RowCount) return;
			if (!Push(e.RowIndex + 1, grid.Columns[e.ColumnIndex].Name, e.Value == null ? "" : Convert.ToString(e.Value, CultureInfo.CurrentCulture))) ib_rejected = true;
		}

		/// <summary>ItemChanged for a value the user gave a cell, then the value is kept unless rejected.</summary>
		private bool Push(int li_row, string ls_col, string ls_data)
		{
			object lo_old = DisplayValue(li_row, ls_col);
			if (ls_data == (DwBuffer.Text(lo_old) ?? "")) return true;
			DataWindowChild lc;
			object lo_new = ls_data;
			if (TryChild(ls_col, out lc)) lo_new = lc.Data(ls_data);
			else if (buffer.GetValue(li_row, ls_col) is double)
			{
				double ld;
				if (double.TryParse(ls_data, NumberStyles.Any, CultureInfo.CurrentCulture, out ld)) lo_new = ld;
			}
			ItemChangedEventArgs args = new ItemChangedEventArgs();
			args.RowNumber = li_row;
			args.ColumnName = ls_col.ToLowerInvariant();
			args.Data = DwBuffer.Text(lo_new) ?? "";
			il_pushRow = li_row;
			is_pushColumn = ls_col;
			io_pushValue = lo_new;
			ib_pushing = true;
			try
			{
				if (ItemChanged != null) ItemChanged(this, args);
			}
			finally { ib_pushing = false; }
			if (args.Action == ItemChangedAction.Accept)
			{
				buffer.SetValue(li_row, ls_col, lo_new);
				return true;
			}
			buffer.Refresh();
			return false;
		}

		/// <summary>Only a user's click or key moves the current row and column; the grid's own moves are undone.</summary>
		private void grid_CurrentCellChanged(object sender, EventArgs e)
		{
			if (ib_syncing || grid.CurrentCell == null) return;
			if (grid.UserInput == 0)
			{
				BeginInvokeSafe(MoveGridCell);
				return;
			}
			int li_row = grid.CurrentCell.RowIndex + 1;
			string ls_col = grid.Columns[grid.CurrentCell.ColumnIndex].Name;
			bool lb_rowChanged = li_row != il_row;
			if (lb_rowChanged)
			{
				RowFocusChangingEventArgs ac = new RowFocusChangingEventArgs();
				ac.CurrentRowNumber = il_row;
				ac.NewRowNumber = li_row;
				if (RowFocusChanging != null) RowFocusChanging(this, ac);
				if (ac.Cancel)
				{
					BeginInvokeSafe(MoveGridCell);
					return;
				}
				il_row = li_row;
				RowFocusChangedEventArgs ar = new RowFocusChangedEventArgs();
				ar.RowNumber = li_row;
				if (RowFocusChanged != null) RowFocusChanged(this, ar);
			}
			if (lb_rowChanged || !string.Equals(ls_col, is_column, StringComparison.OrdinalIgnoreCase))
			{
				is_column = ls_col;
				ItemFocusChangedEventArgs af = new ItemFocusChangedEventArgs();
				af.RowNumber = il_row;
				af.ColumnName = ls_col.ToLowerInvariant();
				if (ItemFocusChanged != null) ItemFocusChanged(this, af);
			}
		}

		private void BeginInvokeSafe(Action a)
		{
			if (IsHandleCreated) BeginInvoke(a);
			else a();
		}

		private void grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			e.Control.TextChanged -= editor_TextChanged;
			e.Control.TextChanged += editor_TextChanged;
			e.Control.KeyDown -= grid_KeyDown;
			e.Control.KeyDown += grid_KeyDown;
		}

		private void editor_TextChanged(object sender, EventArgs e)
		{
			if (ib_syncing || !grid.IsCurrentCellInEditMode || EditChanged == null) return;
			EditChangedEventArgs args = new EditChangedEventArgs();
			args.RowNumber = il_row;
			args.ColumnName = grid.Columns[grid.CurrentCell.ColumnIndex].Name.ToLowerInvariant();
			args.Data = ((Control)sender).Text;
			ib_editChanging = true;
			try { EditChanged(this, args); }
			finally { ib_editChanging = false; }
		}

		private void grid_KeyDown(object sender, KeyEventArgs e)
		{
			if (DataWindowKeyDown != null) DataWindowKeyDown(this, e);
		}

		internal TextBox EditBox { get { return grid.EditingControl as TextBox; } }
		#endregion
	}

	/// <summary>The grid; it counts the user's clicks and keys in progress.</summary>
	internal class DwGrid : DataGridView
	{
		public int UserInput;

		protected override void OnMouseDown(MouseEventArgs e)
		{
			UserInput++;
			try { base.OnMouseDown(e); }
			finally { UserInput--; }
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			UserInput++;
			try { base.OnKeyDown(e); }
			finally { UserInput--; }
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			UserInput++;
			try { return base.ProcessDialogKey(keyData); }
			finally { UserInput--; }
		}
	}

	/// <summary>The edit control of the current cell.</summary>
	public class DataWindowEdit
	{
		private readonly DataWindowControl dw;
		internal DataWindowEdit(DataWindowControl adw) { dw = adw; }

		/// <summary>Selects length characters from start (1-based) in the cell being edited.</summary>
		public int SelectText(int start, int length)
		{
			TextBox lt = dw.EditBox;
			if (lt == null) return -1;
			lt.Select(Math.Max(0, start - 1), length);
			return 1;
		}
	}

	public class DataWindowGraphicObject
	{
		public string Name = "";
	}

	public class DataWindowObjectUnderMouse
	{
		public DataWindowGraphicObject Gob = new DataWindowGraphicObject();
		public int RowNumber;
	}

	public class DataWindowPrintProperties
	{
		public bool Preview { get; set; }
	}

	/// <summary>A drop-down list of a column: its rows, and which column is data and which is shown.</summary>
	public class DataWindowChild
	{
		private readonly DwBuffer buffer = new DwBuffer();
		private readonly string is_data, is_display;
		private int il_row;

		internal DataWindowChild(string as_data, string as_display)
		{
			is_data = as_data;
			is_display = as_display;
		}

		public int RowCount { get { return buffer.RowCount; } }
		public int Reset() { buffer.Reset(); il_row = 0; return 1; }
		public int InsertRow(int row) { return buffer.InsertRow(row); }
		/// <summary>
		/// Stores any row number without a range check and returns 1. DataWindow returns -1 for a
		/// row outside the child's rows.
		/// </summary>
		public int SetRow(int row) { il_row = row; return 1; }
		public int SetItemString(int row, string column, string value) { buffer.SetValue(row, column, value); return 1; }
		public int SetItemDouble(int row, string column, double value) { buffer.SetValue(row, column, value); return 1; }
		public string GetItemString(int row, string column) { return buffer.GetString(row, column); }
		public double GetItemDouble(int row, string column) { return buffer.GetDouble(row, column); }

		// Undeclared children take their first column as data and their second as display.
		private string DataColumn { get { return is_data ?? (buffer.Columns.Count > 0 ? buffer.Columns[0] : ""); } }
		private string DisplayColumn { get { return is_display ?? (buffer.Columns.Count > 1 ? buffer.Columns[1] : DataColumn); } }

		internal object Display(object ao_data)
		{
			string ls = DwBuffer.Text(ao_data);
			for (int i = 1; i <= buffer.RowCount; i++)
				if (Expr.CompareValues(buffer.GetValue(i, DataColumn), ao_data is double ? ao_data : ls) == 0)
					return buffer.GetValue(i, DisplayColumn);
			return ao_data;
		}

		internal object Data(string as_display)
		{
			for (int i = 1; i <= buffer.RowCount; i++)
				if (buffer.GetString(i, DisplayColumn) == as_display) return buffer.GetValue(i, DataColumn);
			return as_display;
		}
	}
}
