/*
 * Exercises the class, register, leaving, living-record, admission, graduation, receipt,
 * consumable, fixture, book, media, toy, label and Excel-import screens, each reached from the
 * main window's menus, against the test database. Each test seeds rows with TestDb.Exec, opens a
 * form, works its grid and buttons, and checks both the grid and the stored rows. Steps wraps the
 * actions run inside a dialog. It catches any failure into the static field failed and closes the
 * dialog. Check, called after the button that opened the dialog, rethrows that failure, so an
 * assert inside a dialog still fails the test.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	/// <summary>The children and facility screens, opened from the main window's 아동 menu.</summary>
	public class ChildrenTests {
		/// <summary>
		/// Holds the failure from the latest Steps wrapper. It is static, so the wrapper and Check
		/// share it.
		/// </summary>
		static Exception failed;

		/// <summary>A dialog's steps; a failure closes the dialog and is thrown again by Check.</summary>
		static Action<T> Steps<T>(Action<T> steps) where T : Form {
			// Reset when the wrapper is built, so a failure left from an earlier test is not
			// reported again.
			failed = null;
			return d => {
				try { steps(d); } catch (Exception e) { failed = e; }
				// The dialog is closed whether or not the steps finished, so the button that
				// opened it can return.
				if (d.Visible) d.Close();
			};
		}

		static void Check() {
			// The original exception is kept as the inner exception.
			if (failed != null) throw new Exception("in the dialog", failed);
		}

		static void AddClass(string code, string name) {
			TestDb.Exec("insert into classTable (noteid, classCode, className) values (?, ?, ?)", TestDb.Id, code, name);
		}

		static string ClassName(string code) {
			// Returns null when this owner has no class with that code; the delete test relies on
			// it.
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
			// Rows inserted as 02 and then 01 must come back ordered 01, 02.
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
				// With class 01 present, the added line is given code 02.
				Assert.Equal("02", dw.GetItemString(2, "classcode"));
				Ui.Type(dw, 2, "classname", "별님반");
				Ui.Click(f, "buttonSave");
				Assert.Equal(new[] { "저장하였습니다." }, ui.Messages);
			}
			Assert.Equal("별님반", ClassName("02"));
			// After the save the line is marked N, no longer new.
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
				Ui.Type(dw, 2, "classname", "꽃님반");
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
			// The child in class 02 is what makes deleting 햇님반 ask a second question.
			TestDb.Exec("insert into childTable (noteid, chname, chstatus, classNo) values (?, '홍길동', '1', '02')", TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<FormChildClass>(main, "아동 반 관리");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				Ui.ClickCell(dw, 2, "classname");
				Ui.Click(f, "buttonDelete");   // 삭제? Yes; 반을 지우지 않겠습니까? Yes: kept
				Assert.Equal(2, ui.Messages.Count);
				Assert.Equal("햇님반", ClassName("02"));

				// Class 01 has no children, so it is deleted outright and its grid row goes.
				Ui.ClickCell(dw, 1, "classname");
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
				Ui.Type(dw, 2, "classname", "별님반");
				// Code 01 collides with the existing class and 003 has three digits. Each save
				// must stop with its own message and write nothing, so one row remains.
				Ui.Type(dw, 2, "classcode", "01");
				Ui.Click(f, "buttonSave");
				Ui.Type(dw, 2, "classcode", "003");
				Ui.Click(f, "buttonSave");
				Assert.StartsWith("반 구분이 중복됩니다.", ui.Messages[0]);
				Assert.StartsWith("반 구분 코드는 2 자리로", ui.Messages[1]);
			}
			Assert.Equal(1L, TestDb.Scalar("select count(*) from classTable"));
			main.Close();
		}

		[Fact]
		public void ChildClassKeepsAnUnsavedNewClassWhenItsScreenIsActivatedAgain() {
			var register = OpenRegister(out var main);
			var f = Ui.Menu<FormChildClass>(main, "아동 반 관리");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Ui.Click(f, "buttonAdd");
			Ui.Type(dw, 2, "classname", "별님반");
			// Activating another screen and then this one must not reload the grid and lose the
			// unsaved 02 line. DoEvents lets the activation events run before the check.
			register.Activate();
			f.Activate();
			Application.DoEvents();
			Assert.Equal("02 별님반", dw.GetItemString(dw.RowCount, "classcode") + " " + dw.GetItemString(dw.RowCount, "classname"));
			main.Close();
		}

		/// <summary>Class 01 with two current children and one that has left; the register opened from the menu.</summary>
		static FormChild OpenRegister(out FormZalveNixMain main) {
			// 박철수 has chstatus 2, a child who has left, so the register lists only the other two.
			TestDb.Login();
			AddClass("01", "달님반");
			foreach (string[] c in new[] { new[] { "홍길동", "1", "20200105" }, new[] { "김영희", "1", "20200302" }, new[] { "박철수", "2", "20190101" } })
				TestDb.Exec("insert into childTable (noteid, chname, chstatus, classNo, chbirth, chindate, chvisible) values (?, ?, ?, '01', ?, '20230301', 'Y')", TestDb.Id, c[0], c[1], c[2]);
			main = Ui.Main();
			return Ui.Menu<FormChild>(main, "원아 관리");
		}

		static object Child(string column, string name) {
			// The column name is concatenated into the SQL, and the lookup is by name, which the
			// fixtures keep unique.
			return TestDb.Scalar("select " + column + " from childTable where chname = ?", name);
		}

		[Fact]
		public void RegisterListsTheCurrentChildrenWithTheirClass() {
			var f = OpenRegister(out var main);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);
			// The classno cell's formatted value shows the class name, not its code.
			Assert.Equal("김영희 달님반 홍길동", dw.GetItemString(1, "chname") + " " + dw.Grid["classno", 0].FormattedValue + " " + dw.GetItemString(2, "chname"));
			main.Close();
		}

		[Fact]
		public void RegisterMovesAChildToANewClassAndSaves() {
			var f = OpenRegister(out var main);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			var classes = Ui.Menu<FormChildClass>(main, "아동 반 관리");
			using (Ui ui = new Ui()) {
				Ui.Click(classes, "buttonAdd");
				Ui.Type(Ui.Get<DataWindowControl>(classes, "dw_list"), 2, "classname", "햇님반");
				Ui.Click(classes, "buttonSave");
				// The register's class drop-down offers 햇님반, just saved on the other screen, and
				// stores its code 02.
				Ui.Type(dw, 2, "classno", "햇님반");   // 홍길동
				Ui.Click(f, "buttonSave");
				Assert.Equal(new[] { "저장하였습니다.", "저장하였습니다." }, ui.Messages);
			}
			// Only the class changed: 김영희 stays in 01 and 홍길동's birth date is untouched.
			Assert.Equal("02 01 20200105", Child("classNo", "홍길동") + " " + Child("classNo", "김영희") + " " + Child("chbirth", "홍길동"));
			// Row 2 is still 홍길동 after the save and now shows 햇님반.
			Assert.Equal("홍길동 햇님반", dw.GetItemString(2, "chname") + " " + dw.Grid["classno", 1].FormattedValue);
			main.Close();
		}

		[Fact]
		public void RegisterOpensTheChildSheetAndPrintsIt() {
			var f = OpenRegister(out var main);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			string name = null, cls = null;
			// name and cls are captured inside the dialog and checked after it closes.
			using (Ui ui = new Ui().When(Steps<FormChildStatus>(s => {
				var sheet = Ui.Get<DataWindowControl>(s, "dw_list");
				name = sheet.GetItemString(1, "chname");
				cls = sheet.Grid["classNo", 0].FormattedValue.ToString();
				Ui.Click(s, "buttonPrint");
			}))) {
				Ui.ClickCell(dw, 2, "chname");
				Ui.Click(f, "buttonStatus");
				Check();
				// Printing from the sheet must raise no message.
				Assert.Empty(ui.Messages);
			}
			Assert.Equal("홍길동", name);
			Assert.Equal("달님반", cls);
			main.Close();
		}

		[Fact]
		public void RegisterRecordsALeavingWithItsReason() {
			var f = OpenRegister(out var main);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui().When<FormChildOutText>(d => {
				Ui.Get<ComboBox>(d, "comboBoxReason").Text = "이사";
				Ui.Click(d, "buttonOK");
			})) {
				Ui.ClickCell(dw, 2, "chname");
				Ui.Click(f, "buttonOut");
			}
			// Leaving sets chstatus 2, today's yyyyMMdd as choutdate and the chosen reason as
			// choutmemo, and it drops the child from the register.
			Assert.Equal("2 " + DateTime.Today.ToString("yyyyMMdd") + " 이사", Child("chstatus", "홍길동") + " " + Child("choutdate", "홍길동") + " " + Child("choutmemo", "홍길동"));
			Assert.Equal(1, dw.RowCount);
			main.Close();
		}

		[Fact]
		public void LivingRecordSavesAndPrintsItsFrontAndBack() {
			var f = OpenRegister(out var main);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui().When(Steps<FormChildLivingRecord>(r => {
				var rec = Ui.Get<DataWindowControl>(r, "dw_list");
				Assert.Equal("홍길동", rec.GetItemString(1, "chname"));
				Ui.Type(rec, 1, "fname", "홍아빠");
				Ui.Click(r, "buttonSave");
				Ui.Click(r, "buttonPrint");
				// the server's table has no defaults: what a page's insert leaves out is NULL
				TestDb.Exec("update livingRecordTable set medical2 = null, checker = null, habit5 = null");
				// radioButton2 shows the back page; radioButton1 returns to the front, which must
				// still show the saved 홍아빠.
				Ui.Get<RadioButton>(r, "radioButton2").Checked = true;
				Ui.Type(rec, 1, "medical1", "수두");
				Ui.Click(r, "buttonSave");
				Ui.Click(r, "buttonPrint");
				Ui.Get<RadioButton>(r, "radioButton1").Checked = true;
				Assert.Equal("홍아빠", rec.GetItemString(1, "fname"));
			}))) {
				Ui.ClickCell(dw, 2, "chname");
				Ui.Click(f, "buttonLivingRecord");
				Check();
				Assert.Equal(new[] { "저장하였습니다.", "저장하였습니다." }, ui.Messages);
			}
			long no = (long)Child("childNo", "홍길동");
			Assert.Equal("홍아빠 수두", TestDb.Scalar("select fname || ' ' || medical1 from livingRecordTable where childNo = ?", no));
			// Two saves leave one row: the back page's save updates the row the front page
			// inserted.
			Assert.Equal(1L, TestDb.Scalar("select count(*) from livingRecordTable"));
			main.Close();
		}

		[Fact]
		public void LivingRecordSaveThatFailsIsNotShownSaved() {
			var f = OpenRegister(out var main);
			using (Ui ui = new Ui().When(Steps<FormChildLivingRecord>(r => {
				Ui.Type(Ui.Get<DataWindowControl>(r, "dw_list"), 1, "fname", "홍아빠");
				// Renaming the table makes the first save fail with SQLite's "no such table".
				// After the rename back, the second save must succeed, and only it may report
				// 저장하였습니다.
				TestDb.Exec("alter table livingRecordTable rename to livingRecordTableX");
				Ui.Click(r, "buttonSave");
				TestDb.Exec("alter table livingRecordTableX rename to livingRecordTable");
				Ui.Click(r, "buttonSave");
			}))) {
				Ui.ClickCell(Ui.Get<DataWindowControl>(f, "dw_list"), 2, "chname");
				Ui.Click(f, "buttonLivingRecord");
				Check();
				Assert.Contains("no such table", ui.Messages[0]);
				Assert.Equal(new[] { "저장하였습니다." }, ui.Messages.Skip(1));
			}
			Assert.Equal("홍아빠", TestDb.Scalar("select fname from livingRecordTable"));
			main.Close();
		}

		[Fact]
		public void InRequestSavesANewChildOnceRefusesItsIdNumberAgainAndPrints() {
			TestDb.Login();
			AddClass("01", "달님반");
			var main = Ui.Main();
			var f = Ui.Menu<FormChildInRequest>(main, "입소 신청서");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				Ui.Type(dw, 1, "chname", "이민준");
				Ui.Type(dw, 1, "chjumin", "2001011234567");
				Ui.Type(dw, 1, "classNo", "달님반");
				Ui.Click(f, "buttonSave");
				// Saving the same screen twice must not create the child twice; the second save
				// reports the child as already registered.
				Ui.Click(f, "buttonSave");
				Assert.StartsWith("아동 정보를 생성하였습니다.", ui.Messages[0]);
				Assert.StartsWith("아동정보에 등록한 아동입니다.", ui.Messages[1]);
				Ui.Click(f, "buttonPrint");
				// Printing sets the DataWindow zoom to 92.
				Assert.Equal("92", dw.Describe("datawindow.zoom"));
				f.Close();
				var second = Ui.Menu<FormChildInRequest>(main, "입소 신청서");
				var dw2 = Ui.Get<DataWindowControl>(second, "dw_list");
				Ui.Type(dw2, 1, "chname", "이민준");
				Ui.Type(dw2, 1, "chjumin", "2001011234567");
				Ui.Click(second, "buttonSave");
				// A fresh screen with the same id number is refused as a duplicate.
				Assert.Equal("주민등록번호가 중복되는 아동이 있습니다.", ui.Messages[2]);
				second.Close();
				// a failed insert is not shown as created, and the child can be saved again
				var failed = Ui.Menu<FormChildInRequest>(main, "입소 신청서");
				Ui.Type(Ui.Get<DataWindowControl>(failed, "dw_list"), 1, "chname", "최세나");
				TestDb.Exec("create trigger refuse before insert on childTable begin select raise(fail, 'refused'); end");
				Ui.Click(failed, "buttonSave");
				TestDb.Exec("drop trigger refuse");
				Assert.Contains("refused", ui.Messages[3]);
				// After the trigger is dropped the retry creates the child, for five messages in
				// all.
				Ui.Click(failed, "buttonSave");
				Assert.StartsWith("아동 정보를 생성하였습니다.", ui.Messages[4]);
				Assert.Equal(5, ui.Messages.Count);
				failed.Close();
				// These two have no id number, and both must be saved, so an empty number is not
				// taken as a duplicate; the final count is four.
				foreach (string name in new[] { "김하나", "박두리" }) {
					var g = Ui.Menu<FormChildInRequest>(main, "입소 신청서");
					Ui.Type(Ui.Get<DataWindowControl>(g, "dw_list"), 1, "chname", name);
					Ui.Click(g, "buttonSave");
					Assert.StartsWith("아동 정보를 생성하였습니다.", ui.Messages[ui.Messages.Count - 1]);
					g.Close();
				}
			}
			// The created child is current (1), in class 01, visible and admitted today.
			Assert.Equal("1 01 Y " + DateTime.Today.ToString("yyyyMMdd"), Child("chstatus", "이민준") + " " + Child("classNo", "이민준") + " " + Child("chvisible", "이민준") + " " + Child("chindate", "이민준"));
			Assert.Equal(4L, TestDb.Scalar("select count(*) from childTable"));
			main.Close();
		}

		static string Names(DataWindowControl dw) {
			string s = "";
			// Rows are 1-based; names are joined with single spaces.
			for (int i = 1; i <= dw.RowCount; i++) s += (i > 1 ? " " : "") + dw.GetItemString(i, "chname");
			return s;
		}

		[Fact]
		public void GraduateListFiltersByClassSortsAndPrints() {
			TestDb.Login();
			AddClass("01", "달님반");
			AddClass("02", "햇님반");
			foreach (string[] c in new[] { new[] { "나다은", "01", "20240228" }, new[] { "가나래", "02", "20230228" }, new[] { "다온", "01", "20220228" } })
				TestDb.Exec("insert into childTable (noteid, chname, chstatus, classNo, choutdate, chvisible) values (?, ?, '3', ?, ?, 'Y')", TestDb.Id, c[0], c[1], c[2]);
			var main = Ui.Main();
			var f = Ui.Menu<FormGraduateChildList>(main, "졸업 아동 연명부");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			// By default the list runs from the oldest choutdate; sort index 2 orders by name.
			Assert.Equal("다온 가나래 나다은", Names(dw));
			Ui.Get<ComboBox>(f, "comboBoxSort").SelectedIndex = 2;
			Assert.Equal("가나래 나다은 다온", Names(dw));
			Ui.Get<ComboBox>(f, "comboBoxClass").SelectedItem = "달님반";
			Assert.Equal("다온 나다은", Names(dw));
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonPrint");
				Assert.Empty(ui.Messages);
			}
			// Printing must leave the filtered list as it was.
			Assert.Equal("다온 나다은", Names(dw));
			main.Close();
		}

		[Fact]
		public void OutListListsTheLeftChildrenSavesTheirReasonAndPrints() {
			var register = OpenRegister(out var main);
			// 박철수 is the only child with chstatus 2, so he is the one listed; his out date and
			// reason are set here.
			TestDb.Exec("update childTable set choutdate = '20240228', choutmemo = '졸업' where chname = '박철수'");
			var f = Ui.Menu<FormOutChildList>(main, "퇴소 아동 연명부");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal("박철수", Names(dw));
			using (Ui ui = new Ui()) {
				Ui.Type(dw, 1, "choutmemo", "이사");
				Ui.Click(f, "buttonUpdate");
				Ui.Click(f, "buttonPrint");
				Assert.Equal(new[] { "저장하였습니다." }, ui.Messages);
			}
			// Saving the new reason keeps the out date.
			Assert.Equal("이사 20240228", Child("choutmemo", "박철수") + " " + Child("choutdate", "박철수"));
			main.Close();
		}

		[Fact]
		public void OutListKeepsAnUnsavedReasonWhenItsScreenIsActivatedAgain() {
			var register = OpenRegister(out var main);
			TestDb.Exec("update childTable set choutdate = '20240228', choutmemo = '졸업' where chname = '박철수'");
			var f = Ui.Menu<FormOutChildList>(main, "퇴소 아동 연명부");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Ui.Type(dw, 1, "choutmemo", "이사");
			register.Activate();
			f.Activate();
			Application.DoEvents();
			// The typed reason must survive the screen being activated again.
			Assert.Equal("이사", dw.GetItemString(1, "choutmemo"));
			main.Close();
		}

		[Fact]
		public void ReceiptYearTotalsAChildPrintsItsReceiptsAndSavesTheNurseryInfo() {
			var register = OpenRegister(out var main);
			long no = (long)Child("childNo", "홍길동");
			string year = DateTime.Today.Year.ToString();
			// Two 보육료 payments of this year, 100000 and 150000, give the one row its 250000.
			foreach (int money in new[] { 100000, 150000 })
				TestDb.Exec("insert into chargeTable (noteid, childNo, chargeDateYear, chargeDateMonth, chargeDateDay, chargeMoney, chargeGubun) values (?, ?, ?, '03', '10', ?, 6)", TestDb.Id, no, year, money);
			var f = Ui.Menu<FormPrintReceiptYear>(main, "연말정산 영수증 준비");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(1, dw.RowCount);
			Assert.Equal("홍길동 250000", dw.GetItemString(1, "cname") + " " + dw.GetItemDouble(1, "money"));
			// Clicking the check cell sets it to Y, choosing the child for buttonPrepare.
			Ui.ClickCell(dw, 1, "check");
			Assert.Equal("Y", dw.GetItemString(1, "check"));
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonPrepare");
				Assert.Empty(ui.Messages);
			}
			FormYearChild receipt = null;
			// The receipt form is found among the open forms.
			foreach (Form o in Application.OpenForms) if (o is FormYearChild) receipt = (FormYearChild)o;
			var rows = Ui.Get<DataWindowControl>(receipt, "dw_list");
			Assert.Equal(17, rows.RowCount);   // two receipts, then blank lines to fill the sheet
			Assert.Equal("홍길동 보육료 250000", rows.GetItemString(1, "chname") + " " + rows.GetItemString(2, "noteMemo") + " " + (rows.GetItemDouble(1, "chargeMoney1") + rows.GetItemDouble(2, "chargeMoney1")));
			Assert.Null(rows.GetItemString(3, "chname"));
			using (Ui ui = new Ui().When(Steps<FormNuseryInfo>(d => {
				Ui.Get<TextBox>(d, "textBoxNuseryName").Text = "햇살어린이집";
				Ui.Click(d, "buttonRegister");
			}))) {
				Ui.Click(receipt, "buttonPrint");
				// buttonSetup opens the nursery-info dialog, whose registration stores the name in
				// zalveNixInformation.
				Ui.Click(receipt, "buttonSetup");
				Check();
				Assert.Equal(new[] { "저장하였습니다." }, ui.Messages);
			}
			Assert.Equal("햇살어린이집", TestDb.Scalar("select nuseryName from zalveNixInformation where noteid = ?", TestDb.Id));
			receipt.Close();
			main.Close();
		}

		static string Column(DataWindowControl dw, string column) {
			string s = "";
			for (int i = 1; i <= dw.RowCount; i++) s += (i > 1 ? " " : "") + dw.GetItemString(i, column);
			return s;
		}

		[Fact]
		public void ConsumablesAddDeleteSaveSortAndPrint() {
			TestDb.Login();
			TestDb.Exec("insert into consumableTable (noteid, cName, clastdate, camount) values (?, '휴지', '20250101', 3), (?, '물티슈', '20250201', 5)", TestDb.Id, TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<FormConsumable>(main, "소모품 관리 대장");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal("휴지 물티슈", Column(dw, "cname"));
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAdd");
				Ui.Click(f, "buttonSave");      // a blank line is not saved
				Ui.Type(dw, 1, "cname", "비누");
				Ui.Type(dw, 1, "camount", "7");
				// The added line is row 1, so row 3 is 물티슈, set to 4.
				Ui.Type(dw, 3, "camount", "4");
				Ui.Click(f, "buttonSave");
				// Row 1 after the save is 휴지, which the final query shows gone.
				Ui.ClickCell(dw, 1, "cname");
				Ui.Click(f, "buttonDelete");
				Assert.StartsWith("소모품 이름이 입력되지 않은", ui.Messages[0]);
				Assert.Equal("저장하였습니다.", ui.Messages[1]);
				// Sort index 1 orders by name, and the print copy holds the two remaining items.
				Ui.Get<ComboBox>(f, "comboBoxSort").SelectedIndex = 1;
				Ui.Click(f, "buttonPrint");
				Assert.Equal(3, ui.Messages.Count);
			}
			Assert.Equal("물티슈 비누", Column(dw, "cname"));
			Assert.Equal("물티슈:4 비누:7", TestDb.Scalar("select group_concat(cName || ':' || camount, ' ') from (select * from consumableTable order by cName)"));
			Assert.Equal(2, Ui.Get<DataWindowControl>(f, "dw_print").RowCount);
			main.Close();
		}

		static FormFixtureList OpenFixtures(out FormZalveNixMain main) {
			TestDb.Login();
			TestDb.Exec("insert into fixtureGroup (noteid, gname) values (?, '교실')", TestDb.Id);
			// 책상 is in 교실, which exists in fixtureGroup; 복사기 names 사무실, which does not.
			TestDb.Exec("insert into fixtureTable (noteid, fixtureno, fixturename, buymoney, buyamount, gname) values (?, '1', '책상', 50000, 2, '교실'), (?, '2', '복사기', 900000, 1, '사무실')", TestDb.Id, TestDb.Id);
			main = Ui.Main();
			return Ui.Menu<FormFixtureList>(main, "비품대장");
		}

		static void Reason(Ui ui, string reason) {
			// Arms the reason dialog for the next change: the reason is typed and confirmed.
			ui.When<FormStatusText>(d => { Ui.Get<TextBox>(d, "textBoxReason").Text = reason; Ui.Click(d, "buttonOK"); });
		}

		[Fact]
		public void FixturesMakeTheFirstGroupThenAnItemInItAndFilterByGroup() {
			TestDb.Login();
			TestDb.Exec("insert into fixtureTable (noteid, fixtureno, fixturename, buymoney, buyamount, gname) values (?, '2', '복사기', 900000, 1, '사무실')", TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<FormFixtureList>(main, "비품대장");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			var group = Ui.Get<ComboBox>(f, "comboBoxGroup");
			using (Ui ui = new Ui().When(Steps<FormFixtureGroup>(g => {
				Ui.Click(g, "buttonAdd");
				Ui.Type(Ui.Get<DataWindowControl>(g, "dw_list"), 1, "gname", "교실");
				Ui.Click(g, "buttonSave");
			}))) {
				// Choosing the last entry, 비품 그룹 관리, opens the group dialog. Its steps add 교실,
				// which the drop-down then lists between separators.
				group.SelectedIndex = group.Items.Count - 1;
				Check();
				Assert.Equal("모든 비품 출력|--------------|교실|--------------|비품 그룹 관리", string.Join("|", group.Items.Cast<object>()));
				group.SelectedItem = "교실";
				Assert.Equal(0, dw.RowCount);
				// An item added while 교실 is selected is saved into that group.
				Ui.Click(f, "buttonAdd");
				Ui.Type(dw, 1, "fixturename", "책상");
				Ui.Click(f, "buttonUpdate");
				Assert.Equal(new[] { "저장하였습니다.", "정정된 내용을 저장하였습니다." }, ui.Messages);
			}
			Assert.Equal("책상", Column(dw, "fixturename"));
			Assert.Equal("교실", TestDb.Scalar("select gname from fixtureTable where fixturename = '책상'"));
			main.Close();
		}

		[Fact]
		public void AFixtureGroupSavedTwiceIsStoredOnce() {
			var f = OpenFixtures(out var main);
			using (Ui ui = new Ui().When(Steps<FormFixtureGroup>(g => {
				Ui.Click(g, "buttonAdd");
				Ui.Type(Ui.Get<DataWindowControl>(g, "dw_list"), 1, "gname", "사무실");
				Ui.Click(g, "buttonSave");
				// Saving twice must store 사무실 once; with the seeded 교실 that makes two groups.
				Ui.Click(g, "buttonSave");
			}))) {
				var group = Ui.Get<ComboBox>(f, "comboBoxGroup");
				group.SelectedIndex = group.Items.Count - 1;
				Check();
			}
			Assert.Equal("교실 사무실", TestDb.Scalar("select group_concat(gname, ' ') from (select gname from fixtureGroup order by gname)"));
			main.Close();
		}

		[Fact]
		public void FixturesAddSaveAndChangeAPriceOnlyWithAReason() {
			var f = OpenFixtures(out var main);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonAdd");
				Ui.Type(dw, 1, "fixturename", "의자");
				Ui.Type(dw, 3, "buymoney", "40000");   // 책상: the reason dialog is cancelled, the price goes back
				Assert.Equal(50000, dw.GetItemDouble(3, "buymoney"));
				// With the reason armed, the change to 45000 is kept and saved with status U and
				// the reason at the end of dataStatusText.
				Reason(ui, "할인");
				Ui.Type(dw, 3, "buymoney", "45000");
				Ui.Click(f, "buttonUpdate");
				Assert.Equal("정정된 내용을 저장하였습니다.", ui.Messages[ui.Messages.Count - 1]);
			}
			// The new chair, typed with no price, is stored with buymoney 0.
			Assert.Equal("의자 0", TestDb.Scalar("select fixturename || ' ' || buymoney from fixtureTable where fixturename = '의자'"));
			Assert.Equal("45000 U", TestDb.Scalar("select buymoney || ' ' || dataStatus from fixtureTable where fixturename = '책상'"));
			Assert.EndsWith(": 할인]", (string)TestDb.Scalar("select dataStatusText from fixtureTable where fixturename = '책상'"));
			main.Close();
		}

		[Fact]
		public void FixturesMarkDeletedDeleteAndPrint() {
			var f = OpenFixtures(out var main);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			using (Ui ui = new Ui()) {
				Reason(ui, "파손");
				Ui.ClickCell(dw, 2, "fixturename");
				Ui.Click(f, "buttonDelete");                // 책상: marked deleted with the reason, still listed
				Assert.Equal("D", TestDb.Scalar("select dataStatus from fixtureTable where fixturename = '책상'"));
				Assert.Equal(2, dw.RowCount);
				Ui.ClickCell(dw, 1, "fixturename");
				Ui.Click(f, "button1");                     // 복사기: deleted for good
				Ui.Click(f, "buttonPrint");
			}
			Assert.Equal(1L, TestDb.Scalar("select count(*) from fixtureTable"));
			var print = Ui.Get<DataWindowControl>(f, "dw_print");
			Assert.Equal("책상", Column(print, "fixturename"));
			// The print copy lists only the remaining 책상 and titles the group as all fixtures.
			Assert.Equal("그룹 : 모든 비품", print.Describe("groupName.text"));
			main.Close();
		}

		/// <summary>The book, media and toy lists' jobs: groups, filter, add, save, edit, mark deleted, delete, print.</summary>
		static void ItemListJobs<T>(string title, string table, string groupTable) where T : Form {
			TestDb.Login();
			TestDb.Exec("insert into " + groupTable + " (noteid, gname) values (?, '영아')", TestDb.Id);
			// gindex of the one group: 가 belongs to it, and 나 has gindex 0, no group.
			long g = (long)TestDb.Scalar("select gindex from " + groupTable);
			TestDb.Exec("insert into " + table + " (noteid, bookname, buydate, gindex) values (?, '가', '20240101', ?), (?, '나', '20240102', 0)", TestDb.Id, g, TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<T>(main, title);
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			var group = Ui.Get<ComboBox>(f, "comboBoxGroup");
			Assert.Equal("가 나", Column(dw, "bookname"));
			using (Ui ui = new Ui().When(Steps<FormFixtureGroup>(d => {
				Ui.Click(d, "buttonAdd");
				Ui.Type(Ui.Get<DataWindowControl>(d, "dw_list"), 1, "gname", "유아");
				Ui.Click(d, "buttonSave");
			}))) {
				// The last drop-down entry opens the group dialog, where 유아 is added, giving two
				// groups.
				group.SelectedIndex = group.Items.Count - 1;
				Check();
				group.SelectedItem = "영아";
				Assert.Equal("가", Column(dw, "bookname"));
				// The added line is row 1, so 가 is row 2 and gets writer 홍; after the update 다 is
				// listed in 영아.
				Ui.Click(f, "buttonAdd");
				Ui.Type(dw, 1, "bookname", "다");
				Ui.Type(dw, 2, "writer", "홍");
				Ui.Click(f, "buttonUpdate");
				Assert.Equal("가 다", Column(dw, "bookname"));
				Reason(ui, "분실");
				// Row 1 (가) is marked deleted with the reason 분실, and row 2 (다) is deleted for
				// good through button1.
				Ui.ClickCell(dw, 1, "bookname");
				Ui.Click(f, "buttonDelete");
				Ui.ClickCell(dw, 2, "bookname");
				Ui.Click(f, "button1");
				Ui.Click(f, "buttonPrint");
			}
			Assert.Equal(2L, TestDb.Scalar("select count(*) from " + groupTable));
			// 나 keeps its blank writer and status.
			Assert.Equal("가:홍:D 나: : ", TestDb.Scalar("select group_concat(bookname || ':' || writer || ':' || dataStatus, ' ') from (select * from " + table + " order by bookname)"));
			Assert.EndsWith(": 분실]", (string)TestDb.Scalar("select dataStatusText from " + table + " where bookname = '가'"));
			Assert.Equal(1, Ui.Get<DataWindowControl>(f, "dw_print").RowCount);
			main.Close();
		}

		[Fact]
		public void BookGroupIsTheOwnersOwn() {
			TestDb.Login();
			// Both owners have a group named 영아. The book points at this owner's gindex, and the
			// filter must resolve the name to that group.
			TestDb.Exec("insert into bookGroup (noteid, gname) values ('other', '영아'), (?, '영아')", TestDb.Id);
			TestDb.Exec("insert into bookList (noteid, bookname, buydate, gindex) values (?, '가', '20240101', (select gindex from bookGroup where noteid = ?))", TestDb.Id, TestDb.Id);
			var main = Ui.Main();
			var f = Ui.Menu<FormBookList>(main, "도서관리대장");
			Ui.Get<ComboBox>(f, "comboBoxGroup").SelectedItem = "영아";
			Assert.Equal("가", Column(Ui.Get<DataWindowControl>(f, "dw_list"), "bookname"));
			main.Close();
		}

		[Fact]
		public void BookListJobs() { ItemListJobs<FormBookList>("도서관리대장", "bookList", "bookGroup"); }

		[Fact]
		public void MediaListJobs() { ItemListJobs<FormMediaList>("미디어 관리 대장", "MovieList", "movieGroup"); }

		[Fact]
		public void ToyListJobs() { ItemListJobs<FormToyList>("교구관리대장", "ToyList", "toyGroup"); }

		[Fact]
		public void AddressLabelsByClassPreviewAndPrint() {
			TestDb.Login();
			AddClass("01", "달님반");
			AddClass("02", "햇님반");
			foreach (string[] c in new[] { new[] { "가람", "01" }, new[] { "나래", "01" }, new[] { "다솜", "01" }, new[] { "라온", "02" } })
				TestDb.Exec("insert into childTable (noteid, chname, chpname, zipcode, chaddr, chstatus, classNo) values (?, ?, '보호자', '12345', '서울', '1', ?)", TestDb.Id, c[0], c[1]);
			var main = Ui.Main();
			var f = Ui.Menu<FormDM>(main, "DM 발송용 라벨 출력");
			var dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Assert.Equal(2, dw.RowCount);   // two labels a row
			// Class 01 has three children: row 1 holds 가람 and 나래, and row 2 holds 다솜 and an empty
			// second slot.
			Assert.Equal("(가람의 보호자) (나래의 보호자) (다솜의 보호자) ", dw.GetItemString(1, "chname") + " " + dw.GetItemString(1, "chname2") + " " + dw.GetItemString(2, "chname") + " " + dw.GetItemString(2, "chname2"));
			// Preview is on while checkBoxSpace is checked and goes off once it is cleared.
			Assert.True(dw.PrintProperties.Preview);
			Ui.Get<ComboBox>(f, "comboBoxClass").SelectedItem = "전체아동";
			// 전체아동 brings in 라온 of class 02, filling row 2's second slot.
			Assert.Equal("(라온의 보호자)", dw.GetItemString(2, "chname2"));
			Ui.Get<CheckBox>(f, "checkBoxSpace").Checked = false;
			Assert.False(dw.PrintProperties.Preview);
			using (Ui ui = new Ui()) {
				Ui.Click(f, "buttonPrint");
				Assert.Empty(ui.Messages);
			}
			main.Close();
		}

		/// <summary>A ".xls" as the portal and many programs save it: an HTML table, its first row the titles.</summary>
		static string Sheet(params string[][] rows) {
			string file = System.IO.Path.Combine(TestDb.Dir, "children.xls");
			string html = "<html><body><table>";
			// Each array becomes one table row, its strings the cells.
			foreach (string[] r in rows) html += "<tr><td>" + string.Join("</td><td>", r) + "</td></tr>";
			System.IO.File.WriteAllText(file, html + "</table></body></html>");
			return file;
		}

		[Fact]
		public void RegisterImportsChildrenFromAnExcelFileWithAColumnMapping() {
			var f = OpenRegister(out var main);
			string file = Sheet(new[] { "반", "이름", "주민번호", "입소일" }, new[] { "달님", "홍길동", "200105-3123456", "2024.03.02" }, new[] { "달님", "최하나", "210203-4123456", "2024-03-04" });
			// 홍길동 gets the sheet's first id number without the dash, so the import matches and
			// updates him.
			TestDb.Exec("update childTable set chjumin = '2001053123456' where chname = '홍길동'");
			using (Ui ui = new Ui().When(Steps<FormChildDataFromExcel>(d => {
				Ui.Get<OpenFileDialog>(d, "openFileDialog1").FileName = file;
				Ui.Click(d, "buttonReadExcel");
				Assert.Equal("2", Ui.Get<TextBox>(d, "textBoxTotalCount").Text);
				// Each column combo shows the sheet's columns by their first data row's value, and
				// index n picks column n, so 1 to 4 map 반, 이름, 주민번호 and 입소일.
				Assert.Equal("홍길동", Ui.Get<ComboBox>(d, "comboBoxChName").Items[2]);
				Ui.Get<ComboBox>(d, "comboBoxClass").SelectedIndex = 1;
				Ui.Get<ComboBox>(d, "comboBoxChName").SelectedIndex = 2;
				Ui.Get<ComboBox>(d, "comboBoxChJumin").SelectedIndex = 3;
				Ui.Get<ComboBox>(d, "comboBoxChIndate").SelectedIndex = 4;
				Ui.Click(d, "buttonExcel");
			}))) {
				Ui.Click(f, "buttonExcel");
				Check();
				Assert.Equal("엑셀에서 아동을 불러와서 저장하였습니다.", ui.Messages[ui.Messages.Count - 1]);
			}
			// The class text 달님 is matched to class 01. The birth date 20210203 comes from the id
			// number's first six digits, and the dashed date is read as 20240304.
			Assert.Equal("01 20210203 20240304 1", Child("classNo", "최하나") + " " + Child("chbirth", "최하나") + " " + Child("chindate", "최하나") + " " + Child("chstatus", "최하나"));
			Assert.Equal("20240302", Child("chindate", "홍길동"));   // an existing child is updated, not added
			// The three seeded children plus the one new child make four.
			Assert.Equal(4L, TestDb.Scalar("select count(*) from childTable"));
			Assert.Equal("김영희 최하나 홍길동", Names(Ui.Get<DataWindowControl>(f, "dw_list")));   // the register was read again
			main.Close();
		}

		/// <summary>A row of the childcare portal's export: 24 columns, the program reads them by position.</summary>
		static string[] Portal(string jumin, string name, string cls, string indate, string outdate, string status) {
			// Unused cells hold "-". The fields sit at fixed indexes: 2 id number, 4 name, 12
			// class, 16 in date, 17 out date, 18 status and 23 phone.
			string[] r = new string[24];
			for (int i = 0; i < r.Length; i++) r[i] = "-";
			r[2] = jumin; r[3] = "서울"; r[4] = name; r[9] = "일반아동"; r[12] = cls; r[16] = indate; r[17] = outdate; r[18] = status; r[23] = "010-1234-5678";
			return r;
		}

		[Fact]
		public void RegisterImportsThePortalFileWithItsClasses() {
			var f = OpenRegister(out var main);
			string[] titles = new string[24];
			for (int i = 0; i < titles.Length; i++) titles[i] = "c" + i;
			string file = Sheet(titles, Portal("2101034123456", "최하나", "별님반", "2024.03.02", "", "현원"), Portal("1905053123456", "정두리", "별님반", "2023.03.02", "2024.02.28", "퇴소"));
			using (Ui ui = new Ui().When(Steps<FormChildDataFromBH_Excel>(d => {
				Ui.Get<OpenFileDialog>(d, "openFileDialog1").FileName = file;
				Ui.Click(d, "buttonReadExcel");
			}))) {
				Ui.Click(f, "buttonBHExcel");
				Check();
				Assert.Contains("반과 아동 정보가 모두 생성되었습니다.", ui.Messages);
			}
			// The unknown class 별님반 is created with the next code, 02.
			Assert.Equal("02", TestDb.Scalar("select classCode from classTable where className = '별님반'"));
			// 현원 gives chstatus 1, the dotted date becomes 20240302 and the phone loses its
			// dashes.
			Assert.Equal("1 02 20240302 01012345678", Child("chstatus", "최하나") + " " + Child("classNo", "최하나") + " " + Child("chindate", "최하나") + " " + Child("chptel", "최하나"));
			// 퇴소 gives chstatus 2 with the out date.
			Assert.Equal("2 20240228", Child("chstatus", "정두리") + " " + Child("choutdate", "정두리"));
			Assert.Equal("김영희 홍길동 최하나", Names(Ui.Get<DataWindowControl>(f, "dw_list")));
			main.Close();
		}

		[Fact]
		public void RegisterImportsThePortalFileWhoseLastRowHasNoIdNumber() {
			var f = OpenRegister(out var main);
			string[] titles = new string[24];
			for (int i = 0; i < titles.Length; i++) titles[i] = "c" + i;
			// The last row is blank apart from the "-" fillers.
			string file = Sheet(titles, Portal("2101034123456", "최하나", "달님반", "2024.03.02", "", "현원"), Portal("", "", "", "", "", ""));
			using (Ui ui = new Ui().When(Steps<FormChildDataFromBH_Excel>(d => {
				Ui.Get<OpenFileDialog>(d, "openFileDialog1").FileName = file;
				Ui.Click(d, "buttonReadExcel");
			}))) {
				Ui.Click(f, "buttonBHExcel");
				Check();
			}
			// That blank row must add no child, and the existing 달님반 is reused as class 01.
			Assert.Equal(4L, TestDb.Scalar("select count(*) from childTable"));
			Assert.Equal("01", Child("classNo", "최하나"));
			main.Close();
		}

		[Fact]
		public void RegisterImportsNewChildrenWithTheFeeCategoryGivenAsACodeOrAName() {
			var f = OpenRegister(out var main);
			string file = Sheet(new[] { "이름", "주민번호", "보육료" }, new[] { "최하나", "210203-4123456", "0202" }, new[] { "정두리", "190505-3123456", "영유아(만5세아법정기존)" });
			using (Ui ui = new Ui().When(Steps<FormChildDataFromExcel>(d => {
				Ui.Get<OpenFileDialog>(d, "openFileDialog1").FileName = file;
				Ui.Click(d, "buttonReadExcel");
				Ui.Get<ComboBox>(d, "comboBoxChName").SelectedIndex = 1;
				Ui.Get<ComboBox>(d, "comboBoxChJumin").SelectedIndex = 2;
				Ui.Get<ComboBox>(d, "comboBoxBase").SelectedIndex = 3;
				Ui.Click(d, "buttonExcel");
			}))) {
				Ui.Click(f, "buttonExcel");
				Check();
			}
			// The code 0202 is kept as given, and the category name is stored as the code 0401.
			Assert.Equal("0202 0401", Child("chcaregb", "최하나") + " " + Child("chcaregb", "정두리"));
			main.Close();
		}
	}
}
