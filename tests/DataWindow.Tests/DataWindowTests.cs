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
