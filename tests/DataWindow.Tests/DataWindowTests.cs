// Tests of the DataWindow stand-in's rules that the screens rest on.
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

public class DataWindowTests
{
	static DataWindowControl Rows(params string[] names)
	{
		DataWindowControl dw = new DataWindowControl();
		foreach (string n in names)
		{
			int r = dw.InsertRow(0);
			dw.SetItemString(r, "name", n);
			dw.SetItemDouble(r, "money", r * 10);
		}
		return dw;
	}

	[Fact]
	public void InsertBeforeRowAndAtRowCountPlusOne()
	{
		DataWindowControl dw = Rows("a", "b");
		Assert.Equal(1, dw.InsertRow(1));
		dw.SetItemString(1, "NAME", "first");
		Assert.Equal(4, dw.InsertRow(dw.RowCount + 1));
		dw.SetItemString(4, "name", "last");
		Assert.Equal(new[] { "first", "a", "b", "last" }, new[] { dw.GetItemString(1, "name"), dw.GetItemString(2, "name"), dw.GetItemString(3, "name"), dw.GetItemString(4, "Name") });
		Assert.Equal(0, dw.GetItemDouble(4, "money"));
		Assert.True(dw.IsItemNull(4, "money"));
	}

	[Fact]
	public void FindRowWithAndOrAndNoMatch()
	{
		DataWindowControl dw = Rows("a", "b", "a");
		Assert.Equal(3, dw.FindRow("name = 'a' and money = 30", 0, dw.RowCount));
		Assert.Equal(2, dw.FindRow("money > 100 or name = 'b'", 1, dw.RowCount));
		Assert.Equal(3, dw.FindRow("name = 'a'", 2, dw.RowCount));
		Assert.Equal(0, dw.FindRow("name = 'a' and money = 20", 0, dw.RowCount));
	}

	[Fact]
	public void SetSortWithTwoKeys()
	{
		DataWindowControl dw = Rows("b", "a", "b", "a");
		dw.SetSort("name a, money d");
		dw.Sort();
		Assert.Equal("a40 a20 b30 b10", string.Join(" ", new[] { 1, 2, 3, 4 }.Select(i => dw.GetItemString(i, "name") + dw.GetItemDouble(i, "money"))));
	}

	[Fact]
	public void ShareDataSeesTheSameRows()
	{
		DataWindowControl dw = Rows("a"), print = new DataWindowControl();
		dw.ShareData(print);
		dw.InsertRow(0);
		print.SetItemString(2, "name", "b");
		Assert.Equal(2, print.RowCount);
		Assert.Equal("b", dw.GetItemString(2, "name"));
		dw.ShareDataOff();
		dw.Reset();
		Assert.Equal(2, print.RowCount);
	}

	[Fact]
	public void UserEditRaisesItemChangedOnceAndRejectKeepsOldValue()
	{
		using (Form f = new Form())
		{
			DataWindowControl dw = Rows("a", "b");
			f.Controls.Add(dw);
			f.Show();
			int calls = 0;
			dw.ItemChanged += (s, e) => { calls++; if (e.Data == "bad") e.Action = ItemChangedAction.Reject; };
			dw.SetItemString(1, "name", "x");
			Assert.Equal(0, calls);

			dw.SetRow(2);
			dw.SetColumn("name");
			Assert.Equal(-1, Edit(dw, "bad"));
			Assert.Equal("b", dw.GetItemString(2, "name"));
			Assert.Equal(1, Edit(dw, "good"));
			dw.AcceptText();
			Assert.Equal("good", dw.GetItemString(2, "name"));
			Assert.Equal(2, calls);
		}
	}

	/// <summary>A shown grid with rows of name and noteMoney, the column spelled as the program first sets it.</summary>
	static DataWindowControl Shown(Form f, string pbl = "")
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "[dw_t]\n" + pbl);
		DataWindowControl dw = new DataWindowControl { Dock = DockStyle.Fill };
		dw.LibraryList = file;
		dw.DataWindowObject = "dw_t";
		f.Controls.Add(dw);
		f.Show();
		for (int i = 0; i < 2; i++) dw.SetItemString(dw.InsertRow(0), "name", "");
		dw.SetItemDouble(1, "noteMoney", 0);
		dw.SetItemDouble(2, "noteMoney", 0);
		return dw;
	}

	static void Click(DataWindowControl dw, int row, string column)
	{
		System.Drawing.Rectangle r = dw.Grid.GetCellDisplayRectangle(dw.Grid.Columns.Cast<DataGridViewColumn>().First(c => c.Name.ToLower() == column).Index, row - 1, false);
		MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0);
		foreach (string m in new[] { "OnMouseDown", "OnMouseUp" })
			typeof(Control).GetMethod(m, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dw.Grid, new object[] { e });
	}

	/// <summary>A click on the cell, the text typed key by key into its editor, Enter.</summary>
	static void Type(DataWindowControl dw, int row, string column, string text)
	{
		Click(dw, row, column);
		dw.Grid.BeginEdit(true);
		for (int i = 1; i <= text.Length; i++) dw.Grid.EditingControl.Text = text.Substring(0, i);
		dw.Grid.NotifyCurrentCellDirty(true);
		dw.Grid.EndEdit();
	}

	[Fact]
	public void AcceptTextInsideItemChangedReadsTheTypedValue()
	{
		using (Form f = new Form())
		{
			DataWindowControl dw = Shown(f);
			string read = null;
			dw.ItemChanged += (s, e) => { dw.AcceptText(); read = dw.GetItemString(e.RowNumber, "name") + "/" + dw.GetItemDouble(e.RowNumber, "notemoney"); };
			Type(dw, 2, "name", "memo");
			Assert.Equal("memo/0", read);
			Type(dw, 2, "notemoney", "1500");
			Assert.Equal("memo/1500", read);
			Assert.Equal(1500, dw.GetItemDouble(2, "noteMoney"));
		}
	}

	[Fact]
	public void AcceptTextInsideEditChangedKeepsTheEditGoing()
	{
		using (Form f = new Form())
		{
			DataWindowControl dw = Shown(f);
			var seen = new System.Collections.Generic.List<string>();
			dw.EditChanged += (s, e) => { dw.AcceptText(); seen.Add(dw.GetItemString(e.RowNumber, "name")); };
			int changed = 0;
			dw.ItemChanged += (s, e) => changed++;
			Type(dw, 2, "name", "abc");
			Assert.Equal(new[] { "a", "ab", "abc" }, seen);
			Assert.Equal("abc", dw.GetItemString(2, "name"));
			Assert.Equal(3, changed);
		}
	}

	[Fact]
	public void EventsNameColumnsInLowerCase()
	{
		using (Form f = new Form())
		{
			DataWindowControl dw = Shown(f);
			var names = new System.Collections.Generic.List<string>();
			dw.ItemFocusChanged += (s, e) => names.Add("focus " + e.ColumnName);
			dw.EditChanged += (s, e) => names.Add("edit " + e.ColumnName);
			dw.ItemChanged += (s, e) => names.Add("changed " + e.ColumnName + " " + dw.GetColumnName());
			Type(dw, 1, "notemoney", "7");
			Assert.Equal(new[] { "focus notemoney", "edit notemoney", "changed notemoney notemoney" }, names);
		}
	}

	[Fact]
	public void ClickTogglesATickColumnThroughItemChanged()
	{
		using (Form f = new Form())
		{
			DataWindowControl dw = Shown(f, "initial chk = 'N'\ncheckbox chk = Y, N\n");
			var names = new System.Collections.Generic.List<string>();
			dw.EditChanged += (s, e) => names.Add("edit");
			dw.ItemChanged += (s, e) => { names.Add(e.ColumnName + "=" + e.Data); if (e.RowNumber == 1 && e.Data == "N") e.Action = ItemChangedAction.Reject; };
			Click(dw, 2, "chk");
			Assert.Equal("Y", dw.GetItemString(2, "chk"));
			Click(dw, 2, "chk");
			Click(dw, 1, "chk");
			Click(dw, 1, "chk");
			Assert.Equal(new[] { "N", "Y" }, new[] { dw.GetItemString(2, "chk"), dw.GetItemString(1, "chk") });
			Assert.Equal(new[] { "chk=Y", "chk=N", "chk=Y", "chk=N" }, names);
		}
	}

	static int Edit(DataWindowControl dw, string text)
	{
		dw.Grid.BeginEdit(false);
		dw.Grid.EditingControl.Text = text;
		dw.Grid.NotifyCurrentCellDirty(true);
		return dw.AcceptText();
	}

	[Fact]
	public void SaveAsWritesTheRows()
	{
		DataWindowControl dw = Rows("a", "b");
		string file = Path.GetTempFileName();
		dw.SaveAs(file, FileSaveAsType.Excel, true, FileSaveAsEncoding.UTF8);
		Assert.Equal(new[] { "name\tmoney", "a\t10", "b\t20" }, File.ReadAllLines(file));
	}

	[Fact]
	public void EvaluateComputedFieldFromThePbl()
	{
		string pbl = Path.GetTempFileName();
		File.WriteAllText(pbl, "[dw_pay]\ninitial status = 'N'\ncompute compute_total = pay + plus * 2 - if(pay > 100, 1, 0)\ncompute compute_all = sum(pay for all)\n");
		DataWindowControl dw = new DataWindowControl();
		dw.LibraryList = pbl.Replace('/', '\\');
		dw.DataWindowObject = "dw_pay";
		dw.InsertRow(0);
		dw.SetItemDouble(1, "pay", 1000);
		dw.SetItemString(1, "plus", "50");
		dw.SetItemDouble(dw.InsertRow(0), "pay", 5);
		Assert.Equal("N", dw.GetItemString(2, "status"));
		Assert.Equal("1099", dw.Describe("evaluate('compute_total', 1)"));
		Assert.Equal("1005", dw.Describe("Evaluate('compute_all',1)"));
	}
}
