/*
 * Drives the pay screens end to end through their real forms and checks the results both in the
 * grids and in the database rows behind them. Each test logs in through TestDb, opens the main
 * window, and fills tables directly with SQL or through the staff and pay screens. The tests then
 * read payTable, employTable, noteData and zalveNixInformation back. Handlers for windows that
 * will open are queued with Ui.When before the click that opens them. EnterPay relies on the
 * static version type being switched to "Register" around the cash book's pay button and set back
 * to "Demo" afterwards.
 */
using System;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	public class PayTests {
		/// <summary>A working employee with a monthly salary, one in the family, born 1980.</summary>
		static long AddEmployee(string as_name, int ai_salary) {
			TestDb.Exec("insert into employTable (noteid, eName, emsalary, emstatus, emfamily, emchild, embirth, representperson, emgb, bankname, bankaccount) values (?, ?, ?, '1', 1, 0, '19800101', 'N', '0201', '국민', '123-45')", TestDb.Id, as_name, ai_salary);
			return (long)TestDb.Scalar("select max(eNo) from employTable");
		}

		/// <summary>Enters one employee's pay through the cash book's [급여] button (behind the trial gate), the employee picked in the grid, and saves it.</summary>
		static void EnterPay(FormZalveNixMain a_main, string as_name, DateTime a_date) {
			// The cash book has to be open first because the pay form is reached only through its
			// buttonAddPay.
			FormCashManager cash = Ui.Menu<FormCashManager>(a_main, "현금 출납부");
			FormZalveNixMain.is_versionType = "Register";
			using (Ui ui = new Ui()) {
				// The handler is queued before the click because the pay form opens while
				// buttonAddPay is being handled, and the test has to fill it and close it from
				// inside that call.
				ui.When<FormPayInput>(f => {
					Ui.Get<DateTimePicker>(f, "dateTimePicker1").Value = a_date;
					Ui.Get<CheckBox>(f, "checkBoxWithCashManager").Checked = true;
					Ui.Type(Ui.Get<DataWindowControl>(f, "dw_list"), 1, "ename", as_name);
					Ui.Click(f, "buttonSave");
					f.Close();
				});
				Ui.Click(cash, "buttonAddPay");
				// Exactly one message, the save confirmation, must have been shown; any extra
				// prompt or error makes the joined text differ.
				Assert.Equal("저장하였습니다.", string.Join("|", ui.Messages));
			}
			FormZalveNixMain.is_versionType = "Demo";
		}

		/// <summary>Answers the next file dialog with this path, as a user typing it and pressing Save (or Open).</summary>
		static void SaveAs(Ui ui, string as_path, string as_button = "Save") {
			// The handler takes the next window of any Form type, so it has to be queued right
			// before the click that opens the file dialog. Otherwise another window would take it.
			ui.When<Form>(d => {
				// The dialog's editable file-name box is found as the combo box with DropDown
				// style, and the path is typed into it before the matching button is pressed.
				foreach (Control c in All(d)) if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown) c.Text = as_path;
				foreach (Control c in All(d)) if (c is Button && c.Text == as_button) ((Button)c).PerformClick();
			});
		}

		/// <summary>
		/// Walks the whole control tree depth first, yielding each parent before its children, so
		/// controls nested in panels of the dialog are found as well.
		/// </summary>
		static System.Collections.Generic.IEnumerable<Control> All(Control a_parent) {
			foreach (Control c in a_parent.Controls) {
				yield return c;
				foreach (Control x in All(c)) yield return x;
			}
		}

		[Fact]
		public void StaffAddedThenPayWritten() {
			// Each test starts with a fresh login and a new main window, which it closes at the
			// end.
			TestDb.Login();
			var main = Ui.Main();
			using (Ui ui = new Ui()) {
				// 종사자 관리: two added and saved, a salary changed and saved, the second deleted
				var staff = Ui.Menu<FormEmployee>(main, "종사자 관리");
				DataWindowControl dw = Ui.Get<DataWindowControl>(staff, "dw_list");
				Ui.Click(staff, "buttonAdd");
				Ui.Type(dw, 1, "ename", "김교사");
				Ui.Type(dw, 1, "emsalary", "1900000");
				Ui.Type(dw, 1, "embirth", "19800101");
				// The second employee gets only a name and is saved with the first, so the
				// confirmation message appears once for both rows.
				Ui.Click(staff, "buttonAdd");
				Ui.Type(dw, 2, "ename", "이교사");
				Ui.Click(staff, "buttonSave");
				Ui.Type(dw, 1, "emsalary", "2000000");
				Ui.Click(staff, "buttonSave");
				Ui.ClickCell(dw, 2, "ename");
				Ui.Click(staff, "buttonDelete");
				Assert.Equal(1, dw.RowCount);
				// Two saves give two confirmations, and the delete adds its confirmation prompt
				// naming the employee. Nothing else may appear.
				Assert.Equal("저장하였습니다.|저장하였습니다.|[이교사] 종사자를 삭제하시겠습니까 ?", string.Join("|", ui.Messages));
			}
			// Only the first employee remains, with the changed salary and with status and family
			// values the screen itself filled in as 1.
			Assert.Equal("김교사|2000000|19800101|1|1", TestDb.Scalar("select group_concat(eName || '|' || emsalary || '|' || embirth || '|' || emstatus || '|' || emfamily) from employTable"));
			long eno = (long)TestDb.Scalar("select eNo from employTable");
			// the trial version stops at the cash book's gate
			using (Ui ui = new Ui()) {
				// Without the Register switch that EnterPay makes, the pay button only shows the
				// trial message.
				Ui.Click(Ui.Menu<FormCashManager>(main, "현금 출납부"), "buttonAddPay");
				Assert.Contains("체험판", ui.Messages[0]);
			}
			EnterPay(main, "김교사", new DateTime(2012, 3, 25));
			// 2,000,000: pension 4.5%, health 2.9%, care 6.55% of health, employment 0.55%, tax1 of the 2000 bracket, local 10%
			Assert.Equal("90000|58000|11000|35000|3790|3500|2000000", TestDb.Scalar("select minus1 || '|' || minus2 || '|' || minus3 || '|' || minus4 || '|' || minus6 || '|' || minus7 || '|' || pay from payTable where eName = ? and payDate = '20120325'", eno));
			// the expense row in the cash book is the net pay, linked from the pay row
			Assert.Equal(2000000L - 90000 - 58000 - 11000 - 35000 - 3790 - 3500, TestDb.Scalar("select noteMoney from noteData where noteNo = (select cashTableNoteNo from payTable where eName = ?) and sCode = '111' and dataType = '2'", eno));
			main.Close();
		}

		[Fact]
		public void PensionStopsFromTheSixtiethBirthday() {
			TestDb.Login();
			var main = Ui.Main();
			long e1 = AddEmployee("김교사", 2000000), e2 = AddEmployee("이교사", 2000000);
			// The first employee turned 60 yesterday and the second turns 60 tomorrow. The cut-off
			// is checked against today, not against the 2012 pay date.
			TestDb.Exec("update employTable set embirth = ? where eNo = ?", DateTime.Today.AddYears(-60).AddDays(-1).ToString("yyyyMMdd"), e1);
			TestDb.Exec("update employTable set embirth = ? where eNo = ?", DateTime.Today.AddYears(-60).AddDays(1).ToString("yyyyMMdd"), e2);
			EnterPay(main, "김교사", new DateTime(2012, 3, 25));
			EnterPay(main, "이교사", new DateTime(2012, 3, 25));
			// 60 since yesterday: no pension; 60 tomorrow: 4.5% of 2,000,000
			Assert.Equal("0|90000", TestDb.Scalar("select group_concat(minus1, '|') from (select minus1 from payTable where eName in (?, ?) order by eName)", e1, e2));
			main.Close();
		}

		[Fact]
		public void PayIsEnteredWithTheStoredBaseToPayChoice() {
			TestDb.Login();
			// With baseToPay set to 'Y' before the window opens, the entered pay row still carries
			// the full salary of 2,000,000.
			TestDb.Exec("update zalveNixInformation set baseToPay = 'Y'");
			var main = Ui.Main();
			long e1 = AddEmployee("김교사", 2000000);
			EnterPay(main, "김교사", new DateTime(2012, 3, 25));
			Assert.Equal(2000000L, TestDb.Scalar("select pay from payTable where eName = ?", e1));
			main.Close();
		}

		[Fact]
		public void PayListSignCorrectDelete() {
			TestDb.Login();
			var main = Ui.Main();
			long e1 = AddEmployee("김교사", 2000000), e2 = AddEmployee("이교사", 1800000);
			EnterPay(main, "김교사", new DateTime(2012, 2, 25));
			EnterPay(main, "김교사", new DateTime(2012, 3, 25));
			EnterPay(main, "이교사", new DateTime(2012, 3, 25));
			object note = TestDb.Scalar("select cashTableNoteNo from payTable where eName = ? and payDate = '20120325'", e2);
			// Both March pay rows share one cash-book entry, and the February entry holds the
			// first employee's net on the same salary. So March minus February is the second
			// employee's net alone.
			long net2 = (long)TestDb.Scalar("select noteMoney from noteData where noteNo = ?", note) - (long)TestDb.Scalar("select noteMoney from noteData where noteNo = (select cashTableNoteNo from payTable where payDate = '20120225')");
			using (Ui ui = new Ui()) {
				var f = Ui.Menu<FormPayList>(main, "급여 대장");
				// Year index 7 is 2012, so the year list starts at 2005. Month index 0 lists the
				// whole year, which is why it shows three rows and index 3 shows March's two.
				Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 3;
				DataWindowControl dw = Ui.Get<DataWindowControl>(f, "dw_list");
				Assert.Equal(2, dw.RowCount);
				Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 0;
				Assert.Equal(3, dw.RowCount);
				Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 3;

				// sign: the March row of the first employee, not his February row
				Ui.ClickCell(dw, 1, "paysign");
				// In payDate order the February row stays unsigned and only March is signed.
				Assert.Equal("미확인|확인", TestDb.Scalar("select group_concat(paySign, '|') from (select paySign from payTable where eName = ? order by payDate)", e1));

				// correct (정정): 100,000 more base pay moves the linked cash-book entry by as much; the row keeps its pay number
				Ui.Type(dw, 1, "pay", "2100000");
				Ui.Click(f, "buttonUpdate");
				// payNo 2 is the number this row got as the second pay entry; the correction
				// updates the row in place instead of inserting a new one.
				Assert.Equal("2100000|2", TestDb.Scalar("select pay || '|' || payNo from payTable where eName = ? and payDate = '20120325'", e1));

				// delete: the first employee's net pay leaves the shared entry, the second's stays
				dw.SetRow(1);
				Ui.Click(f, "buttonDelete");
				Assert.Equal(0L, TestDb.Scalar("select count(*) from payTable where eName = ? and payDate = '20120325'", e1));
				Assert.Equal(net2, TestDb.Scalar("select noteMoney from noteData where noteNo = ?", note));
				Assert.True(main.isCashManagerToBeReload());

				// another employee picked for the remaining row brings his grade with him
				TestDb.Exec("update employTable set eClass = 5 where eNo = ?", e1);
				Ui.Type(dw, 1, "ename", "김교사");
				Ui.Click(f, "buttonUpdate");
				Assert.Equal(5L, TestDb.Scalar("select eClass from payTable where payDate = '20120325'"));
			}
			main.Close();
		}

		[Fact]
		public void PayListCopiesMonthWithCashBook() {
			TestDb.Login();
			var main = Ui.Main();
			AddEmployee("김교사", 2000000);
			AddEmployee("이교사", 1800000);
			EnterPay(main, "김교사", new DateTime(2012, 3, 25));
			EnterPay(main, "이교사", new DateTime(2012, 3, 25));
			object march = TestDb.Scalar("select noteMoney from noteData where sCode = '111'");
			using (Ui ui = new Ui()) {
				var f = Ui.Menu<FormPayList>(main, "급여 대장");
				Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 3;
				Ui.Get<ComboBox>(f, "comboBoxCopyYear").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(f, "comboBoxCopyMonth").SelectedIndex = 3;
				Ui.Click(f, "buttonCopy");
			}
			// Both March rows are copied to the 25th of April, and both are linked to one April
			// cash-book entry with the same sCode.
			Assert.Equal(2L, TestDb.Scalar("select count(*) from payTable where payDate = '20120425' and cashTableNoteNo = (select noteNo from noteData where noteDateMonth = '04' and sCode = '111')"));
			// The April entry carries the same amount as March because the copied pay rows are
			// unchanged.
			Assert.Equal(march, TestDb.Scalar("select noteMoney from noteData where noteDateMonth = '04' and sCode = '111'"));
			main.Close();
		}

		[Fact]
		public void PayListPrintAndExcel() {
			TestDb.Login();
			var main = Ui.Main();
			AddEmployee("김교사", 2000000);
			EnterPay(main, "김교사", new DateTime(2012, 3, 25));
			string path = System.IO.Path.Combine(TestDb.Dir, "pay.xls");
			using (Ui ui = new Ui()) {
				var f = Ui.Menu<FormPayList>(main, "급여 대장");
				Ui.Get<ComboBox>(f, "comboBoxYear").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(f, "comboBoxMonth").SelectedIndex = 3;
				// 봉급대장 print: FormPrint shows the month's rows
				int li_rows = -1;
				// The print window is caught, its row count read and the window closed, so the
				// click returns; -1 stays only if the window never opened.
				ui.When<FormPrint>(p => { li_rows = Ui.Get<DataWindowControl>(p, "dw_list").RowCount; p.Close(); });
				Ui.Click(f, "buttonPrint");
				Assert.Equal(1, li_rows);
				// The save dialog handler is queued before the Excel button so the export is
				// written to this path. The file is then read with the system's default encoding.
				SaveAs(ui, path);
				Ui.Click(f, "buttonExcel");
			}
			Assert.Contains("김교사", System.IO.File.ReadAllText(path, System.Text.Encoding.Default));
			main.Close();
		}

		[Fact]
		public void PayReportsSumMonthAndYear() {
			TestDb.Login();
			var main = Ui.Main();
			long e1 = AddEmployee("김교사", 2000000), e2 = AddEmployee("이교사", 1800000);
			// Five pay rows, each with 1,000 in minus1. Two fall outside 2012, on 24 December 2012
			// and in January 2013, to test the period edges.
			foreach (object[] p in new[] { new object[] { e1, "20120125", 2000000 }, new object[] { e1, "20120325", 2100000 }, new object[] { e2, "20120325", 1800000 }, new object[] { e2, "20121224", 1700000 }, new object[] { e1, "20130125", 900000 } })
				TestDb.Exec("insert into payTable (noteid, eName, payDate, pay, minus1) values (?, ?, ?, ?, 1000)", TestDb.Id, p[0], p[1], p[2]);
			string path = System.IO.Path.Combine(TestDb.Dir, "sum.xls");
			using (Ui ui = new Ui()) {
				// 급여 대장 월별 합계: one row per employee over the period
				var sum = Ui.Menu<FormPayListSum>(main, "급여 대장 대장 월별 합계");
				Ui.Get<ComboBox>(sum, "comboBoxYear").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(sum, "comboBoxYearTo").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(sum, "comboBoxMonth").SelectedIndex = 0;
				Ui.Get<ComboBox>(sum, "comboBoxMonthTo").SelectedIndex = 11;
				DataWindowControl dw = Ui.Get<DataWindowControl>(sum, "dw_list");
				// Over January to December 2012 the first employee has 2,000,000 plus 2,100,000,
				// which is 4,100,000, and 2 × 1,000 in minus1. His 2013 row is left out.
				Assert.Equal(2, dw.RowCount);
				int row = dw.FindRow("ename = '김교사'", 1, dw.RowCount);
				Assert.Equal(4100000, dw.GetItemDouble(row, "pay"));
				Assert.Equal(2000, dw.GetItemDouble(row, "minus1"));
				SaveAs(ui, path);
				Ui.Click(sum, "buttonExcel");
				Assert.Contains("4100000", System.IO.File.ReadAllText(path));

				// 월별 지급/공제 급여 현황: each month in its own column
				var month = Ui.Menu<FormPayMonthList>(main, "월별 지급/공제 급여 현황");
				Ui.Get<ComboBox>(month, "comboBoxYear").SelectedIndex = 2012 - 2005;
				dw = Ui.Get<DataWindowControl>(month, "dw_list");
				row = dw.FindRow("ename = '김교사'", 1, dw.RowCount);
				// Columns pay1 to pay12 hold the months of the chosen year, so the March pay sits
				// in pay3 and the 24 December pay in pay12.
				Assert.Equal(2000000, dw.GetItemDouble(row, "pay1"));
				Assert.Equal(2100000, dw.GetItemDouble(row, "pay3"));
				Assert.Equal(1700000, dw.GetItemDouble(dw.FindRow("ename = '이교사'", 1, dw.RowCount), "pay12"));

				// 종사자별 월별 급여 대장 현황: one employee over a period
				var year = Ui.Menu<FormPayYearDetail>(main, "종사자별 월별 급여 대장 현황");
				Ui.Get<ComboBox>(year, "comboBoxYear").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(year, "comboBoxYearTo").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(year, "comboBoxMonthTo").SelectedIndex = 11;
				Ui.Get<ComboBox>(year, "comboBoxEName").SelectedItem = "김교사";
				dw = Ui.Get<DataWindowControl>(year, "dw_list");
				// Only the first employee's two 2012 rows, January and March, are listed; the 2013
				// row is outside the period.
				Assert.Equal(2, dw.RowCount);
				// sign: the March row alone; the chosen employee and his rows stay when the window comes back to the front
				Ui.ClickCell(dw, 2, "paysign");
				// Row 2 is March, so in payDate order January and the 2013 row stay unsigned.
				Assert.Equal("미확인|확인|미확인", TestDb.Scalar("select group_concat(paySign, '|') from (select paySign from payTable where eName = ? order by payDate)", e1));
				// Opening another window and returning must not reset the chosen employee or
				// reload his rows.
				Ui.Menu<FormPayMonthList>(main, "월별 지급/공제 급여 현황");
				Ui.Menu<FormPayYearDetail>(main, "종사자별 월별 급여 대장 현황");
				Assert.Equal("김교사|2", Ui.Get<ComboBox>(year, "comboBoxEName").SelectedItem + "|" + dw.RowCount);
				// batch print of a month (40 rows a page): January alone, and December
				for (int i = 0; i < 41; i++) TestDb.Exec("insert into payTable (noteid, eName, payDate, pay) values (?, ?, '20121225', 1000)", TestDb.Id, e2);
				year.batchData(2012, 1);
				// At 40 rows a page, January's one row needs one page and December's 42 rows need
				// two.
				Assert.Equal("1 월|1", Ui.Get<ComboBox>(year, "comboBoxMonth").SelectedItem + "|" + year.getPrintPages());
				year.batchData(2012, 12);
				Assert.Equal("12 월|2", Ui.Get<ComboBox>(year, "comboBoxMonth").SelectedItem + "|" + year.getPrintPages());
			}
			main.Close();
		}

		[Fact]
		public void MonthlyPayListKeepsStaffWhoLeftLaterThatYear() {
			TestDb.Login();
			var main = Ui.Main();
			long e1 = AddEmployee("김교사", 2000000);
			// The employee left at the end of June 2012 but was paid in March, so he must still
			// appear for 2012.
			TestDb.Exec("update employTable set emstatus = '2', emoutdate = '20120630' where eNo = ?", e1);
			TestDb.Exec("insert into payTable (noteid, eName, payDate, pay) values (?, ?, '20120325', 2000000)", TestDb.Id, e1);
			var month = Ui.Menu<FormPayMonthList>(main, "월별 지급/공제 급여 현황");
			Ui.Get<ComboBox>(month, "comboBoxYear").SelectedIndex = 2012 - 2005;
			DataWindowControl dw = Ui.Get<DataWindowControl>(month, "dw_list");
			Assert.Equal(2000000, dw.GetItemDouble(dw.FindRow("ename = '김교사'", 1, dw.RowCount), "pay3"));
			main.Close();
		}

		[Fact]
		public void PayBankAndPayslips() {
			TestDb.Login();
			var main = Ui.Main();
			long e1 = AddEmployee("김교사", 2000000);
			TestDb.Exec("insert into payTable (noteid, eName, payDate, pay, payPlus, minus1, minus4) values (?, ?, '20120325', 2000000, 100000, 90000, 35000)", TestDb.Id, e1);
			using (Ui ui = new Ui()) {
				// 은행용 급여 명세서: net pay with the bank account; the deduction account is kept on close
				var bank = Ui.Menu<FormPayBank>(main, "은행용 급여 명세서");
				// This year list uses 2006 as its first entry, and month index 2 is March here.
				Ui.Get<ComboBox>(bank, "comboBoxYear").SelectedIndex = 2012 - 2006;
				Ui.Get<ComboBox>(bank, "comboBoxMonth").SelectedIndex = 2;
				DataWindowControl dw = Ui.Get<DataWindowControl>(bank, "dw_list");
				Assert.Equal("김교사|국민|123-45", dw.GetItemString(1, "emname") + "|" + dw.GetItemString(1, "embank") + "|" + dw.GetItemString(1, "embankaccount"));
				// Net pay is 2,000,000 plus 100,000 minus 90,000 minus 35,000, which is 1,975,000.
				Assert.Equal(1975000, dw.GetItemDouble(1, "emsalary"));
				Ui.Click(bank, "buttonPrint");
				Ui.Get<TextBox>(bank, "textBoxBank").Text = "원장";
				// The text typed into textBoxBank is written to zalveNixInformation when the
				// window closes.
				bank.Close();
				Assert.Equal("원장", TestDb.Scalar("select payBankGongjeOwner from zalveNixInformation"));

				// 종사자별 급여 명세서: one payslip a month
				var slip = Ui.Menu<FormPayBankDetail>(main, "종사자별 급여 명세서");
				Ui.Get<ComboBox>(slip, "comboBoxYear").SelectedIndex = 2012 - 2005;
				Ui.Get<ComboBox>(slip, "comboBoxMonth").SelectedIndex = 0;
				Ui.Get<ComboBox>(slip, "comboBoxMonthTo").SelectedIndex = 11;
				dw = Ui.Get<DataWindowControl>(slip, "dw_list");
				Assert.Equal(1, dw.RowCount);
				// With the period set to January through December, only the March pay exists,
				// giving one payslip.
				Assert.Equal("<< 2012 년 3 월 급여 명세서 >>", dw.GetItemString(1, "p_title"));
				Assert.Equal(35000, dw.GetItemDouble(1, "minus4"));
				Ui.Click(slip, "buttonPrint");
				// The check covers both print clicks in this block: neither may show any message.
				Assert.Empty(ui.Messages);
			}
			main.Close();
		}

		/// <summary>
		/// Adds a row, saves it, changes the same cell and saves again. The table must then hold
		/// only the changed value, so the second save updated the row instead of adding one.
		/// Prefixing the table name makes a failure show which table went wrong.
		/// </summary>
		static void Grade(Form f, string as_table, string as_value) {
			DataWindowControl dw = Ui.Get<DataWindowControl>(f, "dw_list");
			Ui.Click(f, "buttonAdd");
			Ui.Type(dw, 1, as_value, "1000");
			Ui.Click(f, "buttonSave");
			Ui.Type(dw, 1, as_value, "2000");
			Ui.Click(f, "buttonSave");
			Assert.Equal(as_table + " 2000", as_table + " " + TestDb.Scalar("select group_concat(" + as_value + ") from " + as_table));
		}

		[Fact]
		public void PaySettingsAndGrades() {
			TestDb.Login();
			var main = Ui.Main();
			using (Ui ui = new Ui()) {
				// 급여 대장 양식 관리: six titles, then the allowances (제수당) among them; none ticked is refused
				var titles = Ui.Menu<FormPayTitleSetup>(main, "급여 대장 양식 관리");
				for (int i = 1; i < 7; i++) Ui.Get<TextBox>(titles, "textBoxPayTitle" + i).Text = "수당 " + i;
				Ui.Click(titles, "buttonSetPayTitle");
				// The titles are typed with a space before the number, while the stored values are
				// compared without it.
				Assert.Equal("수당1|수당6", TestDb.Scalar("select payTitle1 || '|' || payTitle6 from zalveNixInformation"));
				CheckedListBox list = Ui.Get<CheckedListBox>(titles, "checkedListBoxJesudang");
				// Item 0 is the only ticked entry at this point, so unticking it leaves none
				// ticked. The save is refused and the stored string stays "100000".
				list.SetItemChecked(0, false);
				Ui.Click(titles, "buttonSetJesudang");
				Assert.Equal("100000", TestDb.Scalar("select jesudangChk from zalveNixInformation"));
				list.SetItemChecked(2, true);
				list.SetItemChecked(3, true);
				Ui.Click(titles, "buttonSetJesudang");
				// The stored string has one character per list item, '1' where it is ticked: items
				// 2 and 3 give "001100".
				Assert.Equal("001100", TestDb.Scalar("select jesudangChk from zalveNixInformation"));

				// 호봉관리, 국민연금, 건강보험 관리: a grade is added and saved, then changed and saved
				Grade(Ui.Menu<FormSalaryClass>(main, "호봉관리"), "salaryclassTable", "sc_value1");
				Grade(Ui.Menu<FormNps>(main, "국민연금"), "npsTable", "nps_standard");
				Grade(Ui.Menu<FormHealthInsure>(main, "건강보험 관리"), "healthInsureTable", "nps_standard");
			}
			main.Close();
		}

		[Fact]
		public void EmployeesImportedFromExcel() {
			TestDb.Login();
			var main = Ui.Main();
			AddEmployee("김교사", 2000000);
			// the export of the childcare portal: a header row, then one row per staff member (an HTML table saved as .xls)
			string[] cells = new string[32];
			for (int i = 0; i < 32; i++) cells[i] = "c" + i;
			string head = "<tr><td>" + string.Join("</td><td>", cells) + "</td></tr>";
			cells[2] = "800101-2345678"; cells[3] = "박교사"; cells[5] = "시설장"; cells[9] = "3"; cells[10] = "2"; cells[11] = ""; cells[18] = "2011-03-02"; cells[19] = ""; cells[25] = "농협"; cells[26] = "301-0000"; cells[29] = "010-1234"; cells[30] = "123-456"; cells[31] = "서울";
			string path = System.IO.Path.Combine(TestDb.Dir, "staff.xls");
			System.IO.File.WriteAllText(path, "<html><body><table>" + head + "<tr><td>" + string.Join("</td><td>", cells) + "</td></tr></table></body></html>");
			using (Ui ui = new Ui()) {
				var f = Ui.Menu<FormEmployee>(main, "종사자 관리");
				DataWindowControl dw = Ui.Get<DataWindowControl>(f, "dw_list");
				Assert.Equal(1, dw.RowCount);
				ui.When<FormEmployeeDataFromBH_Excel>(d => {
					// The file dialog is answered from inside the import window's handler, just
					// before its read button opens it.
					SaveAs(ui, path, "Open");
					Ui.Click(d, "buttonReadExcel");
				});
				Ui.Click(f, "buttonExcel");
				Assert.Equal(2, dw.RowCount);
				Assert.Equal("박교사", dw.GetItemString(2, "eName"));
			}
			// The resident number is stored without the hyphen and the birth date 19800101 comes
			// from its first six digits. The entry date loses its dashes.
			Assert.Equal("8001012345678|19800101|0101|3|20110302|1", TestDb.Scalar("select emjumin || '|' || embirth || '|' || emgb || '|' || emrate || '|' || emindate || '|' || emstatus from employTable where eName = '박교사'"));
			main.Close();
		}
	}
}
