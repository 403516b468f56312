using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	/// <summary>The children and facility screens, opened from the main window's 아동 menu.</summary>
	public class ChildrenTests {
		/// <summary>Clicks a cell of the grid, as the user does.</summary>
		static void ClickCell(DataWindowControl dw, int row, string column) {
			Rectangle r = dw.Grid.GetCellDisplayRectangle(dw.Grid.Columns[column].Index, row - 1, false);
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, r.X + 2, r.Y + 2, 0);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dw.Grid, new object[] { e });
			typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dw.Grid, new object[] { e });
		}

		/// <summary>Types text into a cell of the grid, as the user does (the screen's AcceptText commits it).</summary>
		static void Type(DataWindowControl dw, int row, string column, string text) {
			ClickCell(dw, row, column);
			dw.Grid.BeginEdit(false);
			dw.Grid.EditingControl.Text = text;
			dw.Grid.NotifyCurrentCellDirty(true);
		}

		static void AddClass(string code, string name) {
			TestDb.Exec("insert into classTable (noteid, classCode, className) values (?, ?, ?)", TestDb.Id, code, name);
		}

		static string ClassName(string code) {
			return (string)TestDb.Scalar("select className from classTable where classCode = ? and noteid = ?", code, TestDb.Id);
		}

		[Fact]
		public void ChildClassListsTheClassesInCodeOrder() {
			TestDb.Login();
			AddClass("02", "햇님반");
			AddClass("01", "달님반");
			var main = Ui.Main();
			var f = Ui.Menu<FormChildClass>(main, "아동 반 관리");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			Assert.Equal("01 달님반 02 햇님반", dw.GetItemString(1, "classcode") + " " + dw.GetItemString(1, "classname") + " " + dw.GetItemString(2, "classcode") + " " + dw.GetItemString(2, "classname"));
			main.Close();
		}

		[Fact]
		public void ChildClassAddsAndSavesANewClass() {
			TestDb.Login();
			AddClass("01", "달님반");
			var main = Ui.Main();
			var f = Ui.Menu<FormChildClass>(main, "아동 반 관리");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAdd");
				Assert.Equal("02", dw.GetItemString(2, "classcode"));
				Type(dw, 2, "classname", "별님반");
				Ui.Click(f, "buttonSave");
				Assert.Equal(new[] { "저장하였습니다." }, ui.Messages);
			}
			Assert.Equal("별님반", ClassName("02"));
			Assert.Equal("N", dw.GetItemString(2, "row_status"));
			main.Close();
		}

		[Fact]
		public void ChildClassEditsAndSavesAClass() {
			TestDb.Login();
			AddClass("01", "달님반");
			AddClass("02", "햇님반");
			var main = Ui.Main();
			var f = Ui.Menu<FormChildClass>(main, "아동 반 관리");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				Type(dw, 2, "classname", "꽃님반");
				Ui.Click(f, "buttonSave");
			}
			Assert.Equal("꽃님반", ClassName("02"));
			Assert.Equal("달님반", ClassName("01"));
			main.Close();
		}

		[Fact]
		public void ChildClassDeletesAClassAndAsksFirstWhenChildrenAreInIt() {
			TestDb.Login();
			AddClass("01", "달님반");
			AddClass("02", "햇님반");
			TestDb.Exec("insert into childTable (noteid, chname, chstatus, classNo) values (?, '홍길동', '1', '02')", TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<FormChildClass>(main, "아동 반 관리");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				ClickCell(dw, 2, "classname");
				Ui.Click(f, "buttonDelete");   // 삭제? Yes; 반을 지우지 않겠습니까? Yes: kept
				Assert.Equal(2, ui.Messages.Count);
				Assert.Equal("햇님반", ClassName("02"));

				ClickCell(dw, 1, "classname");
				Ui.Click(f, "buttonDelete");
				Assert.Equal("삭제하였습니다.", ui.Messages[ui.Messages.Count - 1]);
			}
			Assert.Null(ClassName("01"));
			Assert.Equal(1, dw.RowCount);
			main.Close();
		}

		[Fact]
		public void ChildClassSaveRejectsADuplicateOrLongCodeAndWritesNothing() {
			TestDb.Login();
			AddClass("01", "달님반");
			var main = Ui.Main();
			var f = Ui.Menu<FormChildClass>(main, "아동 반 관리");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAdd");
				Type(dw, 2, "classname", "별님반");
				Type(dw, 2, "classcode", "01");
				Ui.Click(f, "buttonSave");
				Type(dw, 2, "classcode", "003");
				Ui.Click(f, "buttonSave");
				Assert.StartsWith("반 구분이 중복됩니다.", ui.Messages[0]);
				Assert.StartsWith("반 구분 코드는 2 자리로", ui.Messages[1]);
			}
			Assert.Equal(1L, TestDb.Scalar("select count(*) from classTable"));
			main.Close();
		}
	}
}
