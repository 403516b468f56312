/*
 * Drives FormPrint through the constructors its callers use and checks the DataWindow it fills.
 * Each test logs in through TestDb, seeds codeTable, noteData or the budget, pay, charge and
 * register tables, builds a FormPrint, and reads the rows, columns and labels of dw_list. A
 * FormPrint is built from a kind label, a DataWindow object name, a key string and a title.
 * Windows opened from another screen are modal, so their values are captured inside a When
 * callback of a using Ui block, whose Messages list holds the message texts shown meanwhile. Code
 * and Note are also used by StatTests, so both classes depend on the rows they insert.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Sybase.DataWindow;
using Xunit;

namespace zalveNix.Tests {
	/// <summary>FormPrint as its callers open it: the vouchers, ledgers, budget statements and registers.</summary>
	public class PrintTests {
		/// <summary>
		/// Every FormPrint shows its rows in the dw_list control, so the tests read all results
		/// through this lookup.
		/// </summary>
		static DataWindowControl Dw(FormPrint f) { return Ui.Get<DataWindowControl>(f, "dw_list"); }

		/// <summary>An account (sCode) of the 2012 code set with its large and middle names.</summary>
		public static void Code(string type, string l, string m, string s, string sText) {
			// ACode joins a type prefix and the three codes: type "1" gives "1", any other type
			// gives "2". So Code("2", "200", "210", "211", …) stores "2200210211". The large and
			// middle names are the codes behind a fixed prefix, which is why later asserts expect
			// lcodetext such as "대400".
			TestDb.Exec("insert into codeTable (noteid, c_year, type, LCode, LCodeText, MCode, MCodeText, SCode, SCodeText, ACode) values (?, '2012', ?, ?, ?, ?, ?, ?, ?, ?)",
				TestDb.Id, type, l, "대" + l, m, "중" + m, s, sText, (type == "1" ? "1" : "2") + l + m + s);
		}

		/// <summary>
		/// Adds one note with minus 'N' and returns its number, read back as the largest noteNo.
		/// noteType follows dataType: "1" gives 1 and any other value gives 2.
		/// </summary>
		public static long Note(string dataType, string sCode, string proofNo, int money, string memo) {
			// Year, month and day are fixed, so tests that need another period update noteDateYear
			// or noteDateMonth after the insert.
			TestDb.Exec("insert into noteData (noteid, noteDateYear, noteDateMonth, noteDateDay, dataType, sCode, proofno, noteMoney, noteMemo, noteType, minus) values (?, '2026', '03', '05', ?, ?, ?, ?, ?, ?, 'N')",
				TestDb.Id, dataType, sCode, proofNo, money, memo, dataType == "1" ? 1 : 2);
			return (long)TestDb.Scalar("select max(noteNo) from noteData");
		}

		[Fact]
		public void ExpenseVoucherShowsAmountInWordsTogglesStampsAndLinesPrintsAndSavesBack() {
			TestDb.Login();
			Code("2", "200", "210", "211", "수용비");
			long no = Note("2", "211", "7", 1500000, "사무용품\r\n구입");
			using (Ui ui = new Ui()) {
				// The single-note constructor takes the kind, the DataWindow object, the note
				// number as a string key, and the window title.
				FormPrint f = new FormPrint("지출", "dw_printOutput", no.ToString(), "지출 결의서 출력");
				DataWindowControl dw = Dw(f);
				// The 1,500,000 amount is expected spelled out in number words between a fixed
				// prefix and suffix.
				Assert.Equal("금   일백오십만원 정", dw.GetItemString(1, "moneyKorean"));
				Assert.Equal("수용비", dw.GetItemString(1, "scodetext"));
				// year4 is expected to start as the note's year, month and day joined into
				// yyyyMMdd.
				Assert.Equal("20260305", dw.GetItemString(1, "year4"));

				// With enter-to-space on, the CR LF inside the memo is expected to turn into one
				// space.
				f.setEnterToSpace(true);
				Assert.Equal("사무용품 구입", dw.GetItemString(1, "notememo"));
				// Unchecking the stamp box is expected to hide picture p_1, which Describe reports
				// as "0".
				Ui.Get<CheckBox>(f, "checkBoxStamp").Checked = false;
				Assert.Equal("0", dw.Describe("p_1.visible"));

				// The form is shown before the edits and the save. The two queries after the click
				// confirm that a_name and year5 reached the noteData row of this note.
				f.Show();
				Ui.Type(dw, 1, "a_name", "김철수");
				Ui.Type(dw, 1, "year5", "20260310");
				Ui.Click(f, "buttonSave");
				Assert.True(f.checkSaved());
				Assert.Equal("김철수", TestDb.Scalar("select a_name from noteData where noteNo = ?", no));
				Assert.Equal("20260310", TestDb.Scalar("select year5 from noteData where noteNo = ?", no));

				// 앞면을 찍으면 뒷면 양식으로 바뀐다.
				Ui.Click(f, "button1");
				// After button1 prints the front page, the form is expected to switch dw_list to
				// the back-page object and to ask about printing the back sheet. The test checks
				// checkPrinted, the new object and that message.
				Assert.True(f.checkPrinted());
				Assert.Equal("dw_printoutput2", dw.DataWindowObject);
				Assert.Contains("지출결의서의 뒷장을 프린트하시겠습니까 ?", ui.Messages);
				f.Dispose();
			}
		}

		[Fact]
		public void GroupedEditModeVoucherSavesBackToEveryProofButNotTheMemo() {
			TestDb.Login();
			Code("1", "400", "410", "412", "필요경비");
			long a = Note("1", "412", "7", 10000, "가");
			long b = Note("1", "412", "8", 100000000, "나");
			using (Ui ui = new Ui()) {
				// The grouped constructor takes kind, object, title, date, and a combined memo
				// with one "[proof] memo" line per note. It then takes the total (10,000 +
				// 100,000,000 = 100,010,000), the proof numbers separated by spaces, and the
				// account code.
				FormPrint f = new FormPrint("수입", "dw_printIncome", "수입 결의서 출력", "20260305", "[7] 가\r\n[8] 나", 100010000, "7 8", "412");
				DataWindowControl dw = Dw(f);
				// The 100,010,000 total is expected in words as one hundred million ten thousand.
				Assert.Equal("금   일억일만원 정", dw.GetItemString(1, "moneyKorean"));
				Assert.Equal("대400", dw.GetItemString(1, "lcodetext"));
				f.Show();
				Ui.Type(dw, 1, "year4", "20260311");
				Ui.Click(f, "buttonSave");
				// Saving writes year4 to both notes named in the proof list, so two rows carry the
				// new value.
				Assert.Equal(2L, TestDb.Scalar("select count(*) from noteData where year4 = '20260311'"));
				// The combined memo is not written back: note a keeps its own memo, and reportMemo
				// on b is expected to hold a single space.
				Assert.Equal("가", TestDb.Scalar("select noteMemo from noteData where noteNo = ?", a));
				Assert.Equal(" ", TestDb.Scalar("select reportMemo from noteData where noteNo = ?", b));

				// 반납 결의서
				long r = Note("2", "412", "9", -30000, "반납");
				// A refund note with a negative amount is expected to show its money as a
				// parenthesised, comma-grouped figure after a backslash.
				FormPrint rf = new FormPrint("수입반납", "dw_printIncomeReject", r.ToString(), "반납 결의서 출력");
				Assert.Equal("(\\  -30,000 )", Dw(rf).GetItemString(1, "money"));
				f.Dispose();
				rf.Dispose();
			}
		}

		[Fact]
		public void VouchersDatedInJanuaryShowTheNamesOfTheCurrentCodeSet() {
			TestDb.Login();
			Code("2", "200", "210", "211", "수용비");
			Code("1", "400", "410", "412", "필요경비");
			long o = Note("2", "211", "7", 10000, "지출");
			long i = Note("1", "412", "8", 20000, "수입");
			// Both notes move to month 01, and the codes exist only with c_year 2012. The test
			// expects both vouchers still to show their small and large names and no message.
			TestDb.Exec("update noteData set noteDateMonth = '01'");
			using (Ui ui = new Ui()) {
				DataWindowControl output = Dw(new FormPrint("지출", "dw_printOutput", o.ToString(), "지출 결의서 출력"));
				DataWindowControl income = Dw(new FormPrint("수입", "dw_printIncome", i.ToString(), "수입 결의서 출력"));
				Assert.Equal(new[] { "수용비", "대200", "필요경비", "대400" },
					new[] { output.GetItemString(1, "scodetext"), output.GetItemString(1, "lcodetext"), income.GetItemString(1, "scodetext"), income.GetItemString(1, "lcodetext") });
				Assert.Empty(ui.Messages);
			}
		}

		[Fact]
		public void IncomeVoucherWithALongMemoPrintsTheRestOnASecondPage() {
			TestDb.Login();
			Code("1", "400", "410", "412", "필요경비");
			// The memo has 36 numbered lines plus a closing line. Printing is expected to move to
			// the next-page object, holding only that last line behind the line feed left from its
			// CR LF.
			long no = Note("1", "412", "7", 10000, string.Join("\r\n", Enumerable.Range(1, 36).Select(n => "줄" + n)) + "\r\n끝");
			using (Ui ui = new Ui()) {
				FormPrint f = new FormPrint("수입", "dw_printIncome", no.ToString(), "수입 결의서 출력");
				f.Show();
				Ui.Click(f, "button1");
				Assert.Equal("dw_printincome_nextpage", Dw(f).DataWindowObject);
				Assert.Equal("\n끝", Dw(f).GetItemString(1, "notememo"));
				f.Dispose();
			}
		}

		[Fact]
		public void PayrollLedgerCalledByEitherNameListsThePayOfTheMonthLandscape() {
			TestDb.Login();
			TestDb.Exec("insert into employTable (noteid, eName) values (?, '이영희')", TestDb.Id);
			// The pay row's eName holds the employee number, taken as the largest eNo, while
			// dw_list is expected to show the employee's name.
			TestDb.Exec("insert into payTable (noteid, eName, eClass, pay, payDate) values (?, (select max(eNo) from employTable), 3, 2000000, '20260325')", TestDb.Id);
			// Both ledger labels are passed with the month key 202603 to the same object. Each is
			// expected to list the one pay row and set the page combo to landscape.
			foreach (string name in new[] { "봉급대장", "급여대장" }) {
				FormPrint f = new FormPrint(name, "dw_printPayList", "202603", name + " 출력");
				Assert.Equal(1, Dw(f).RowCount);
				Assert.Equal("이영희", Dw(f).GetItemString(1, "eName"));
				Assert.Equal(2000000, Dw(f).GetItemDouble(1, "pay"));
				Assert.Equal("가로 인쇄", Ui.Get<ComboBox>(f, "comboBoxPage").Text);
				f.Dispose();
			}
		}

		[Fact]
		public void BudgetStatementComparesWithLastYearAndMarksAttachedProofs() {
			TestDb.Login();
			Code("1", "400", "410", "411", "보육료");
			Code("1", "400", "410", "412", "필요경비");
			// Account 411 has 5000 this year and 7000 the year before. Its proof is expected to
			// print as "별첨" rather than its own text, while 412's proof prints unchanged.
			TestDb.Exec("insert into budgetIncomeTable (noteid, budgetYear, sCode, budget, budgetProof) values (?, 2026, '411', 5000, '원아 20명'), (?, 2025, '411', 7000, ' '), (?, 2026, '412', 300, '교재비')", TestDb.Id, TestDb.Id, TestDb.Id);
			// The key for the income budget statement is the year followed by Y.
			FormPrint f = new FormPrint("세입예산", "dw_printbudgetinput", "2026Y", "세입 예산서 출력");
			DataWindowControl dw = Dw(f);
			int r = dw.FindRow("scode = '411'", 1, dw.RowCount);
			// For 411, 5000 - 7000 gives realincrease -2000, while increase is expected as 2000.
			Assert.Equal(new object[] { 5000.0, 7000.0, 2000.0, -2000.0, "별첨" },
				new object[] { dw.GetItemDouble(r, "budget"), dw.GetItemDouble(r, "prevbudget"), dw.GetItemDouble(r, "increase"), dw.GetItemDouble(r, "realincrease"), dw.GetItemString(r, "budgetProof") });
			Assert.Equal("교재비", dw.GetItemString(dw.FindRow("scode = '412'", 1, dw.RowCount), "budgetProof"));
			f.Dispose();

			// 전년도 추경 : 예산 입력 화면은 FormPrint 를 만든 뒤 추경 적용 여부를 넘긴다.
			TestDb.Exec("insert into budgetAddIncomeTable (noteid, budgetYear, budgetStep, sCode, budget) values (?, 2025, 1, '411', 8000)", TestDb.Id);
			// The prior year's supplementary step 1 of 8000 is expected to replace the base 7000
			// in prevbudget only when setUseBudgetAdd(true) is called.
			foreach (bool add in new[] { true, false }) {
				f = new FormPrint("세입예산", "dw_printbudgetinput", "2026Y", "세입 예산서 출력");
				f.setUseBudgetAdd(add);
				dw = Dw(f);
				Assert.Equal(add ? 8000 : 7000, dw.GetItemDouble(dw.FindRow("scode = '411'", 1, dw.RowCount), "prevbudget"));
				f.Dispose();
			}
		}

		[Fact]
		public void ExpenseBudgetStatementPrintsFromItsScreenAgainstLastYear() {
			TestDb.Login();
			Code("2", "200", "210", "211", "수용비");
			TestDb.Exec("insert into budgetOutputTable (noteid, budgetYear, sCode, budget) values (?, 2026, '211', 6000), (?, 2025, '211', 5000)", TestDb.Id, TestDb.Id);
			var main = Ui.Main();
			var screen = Ui.Menu<FormBudgetOutput>(main, "세출 예산서");
			// The year combo is indexed from 2005, so index 2026 - 2005 = 21 selects 2026.
			Ui.Get<ComboBox>(screen, "comboBoxYear").SelectedIndex = 2026 - 2005;
			string title = null;
			double[] amounts = null;
			using (Ui ui = new Ui()) {
				// The print window opens while buttonPrint runs, so its title and amounts are
				// captured inside When and the window is closed there. The asserts run after the
				// Ui block.
				ui.When<FormPrint>(p => {
					DataWindowControl dw = Dw(p);
					int r = dw.FindRow("scode = '211'", 1, dw.RowCount);
					title = dw.Describe("t_title.text");
					amounts = new[] { "budget", "prevbudget", "increase" }.Select(c => dw.GetItemDouble(r, c)).ToArray();
					p.Close();
				});
				Ui.Click(screen, "buttonPrint");
			}
			Assert.Equal("2026 년  세 출 예 산 서", title);
			// 6000 this year against 5000 last year gives an increase of 1000.
			Assert.Equal(new[] { 6000.0, 5000, 1000 }, amounts);
			main.Close();
		}

		[Fact]
		public void FeeLedgerSumsEachChildsMonthsOfTheAccountYearInTheClass() {
			TestDb.Login();
			TestDb.Exec("insert into classTable (noteid, classCode, className) values (?, '01', '햇님반'), (?, '02', '달님반')", TestDb.Id, TestDb.Id);
			// Two children are in different classes, and only the one in class 01 should appear
			// when the key names that class.
			TestDb.Exec("insert into childTable (noteid, chName, classNo, chvisible, chstatus, chcaregb, chindate) values (?, '가나', '01', 'Y', '1', '0101', '20250301'), (?, '다라', '02', 'Y', '1', '0101', '20250301')", TestDb.Id, TestDb.Id);
			long child = (long)TestDb.Scalar("select childNo from childTable where chName = '가나'");
			// One charge is in month 03 of 2026 and one in month 01 of 2027, to test which of them
			// the key's year takes in.
			TestDb.Exec("insert into chargeTable (noteid, childNo, chargeDateYear, chargeDateMonth, chargeMonth, chargeMoney, chargeEtcMoney) values (?, ?, '2026', '03', '03', 200000, 30000), (?, ?, '2027', '01', '01', 1000, 0)",
				TestDb.Id, child, TestDb.Id, child);
			// The key joins year-month and class name with an underscore. month03 is expected as
			// 200000 + 30000 extra = 230000. month01 stays 0, so the 2027 charge is not counted.
			// The object is expected to change to dw_printcharge.
			FormPrint f = new FormPrint("보육료대장", "dw_chargelist", "202610_햇님반", "보육료대장 출력");
			DataWindowControl dw = Dw(f);
			Assert.Equal(1, dw.RowCount);
			Assert.Equal(230000, dw.GetItemDouble(1, "month03"));
			Assert.Equal(0, dw.GetItemDouble(1, "month01"));
			Assert.Equal("dw_printcharge", dw.DataWindowObject);
			f.Dispose();
		}

		[Fact]
		public void SubsidyStatementAndRegistersListTheirRows() {
			TestDb.Login();
			// Only the row of the key year is expected, with its CR LF turned into a space.
			TestDb.Exec("insert into addGovTable (noteid, addDate, addText, addMoney, addOrg) values (?, '20260105', '인건비\r\n지원', 900000, '시청'), (?, '20250105', '작년', 1, ' ')", TestDb.Id, TestDb.Id);
			TestDb.Exec("insert into fixtureTable (noteid, fixtureno, fixturename, gname, buymoney) values (?, '001', '책상', '가구', 50000), (?, '002', '컴퓨터', '전자', 900000)", TestDb.Id, TestDb.Id);
			TestDb.Exec("insert into bookGroup (gname) values ('동화')");
			TestDb.Exec("insert into bookList (noteid, bno, bookname, gindex, buydate) values (?, 1, '해님달님', (select max(gindex) from bookGroup), '20260101'), (?, 2, '백과사전', 0, '20260102')", TestDb.Id, TestDb.Id);

			FormPrint gov = new FormPrint("정부보조금", "dw_printgovadd", "2026", "정부 보조금 명세서 출력");
			Assert.Equal(1, Dw(gov).RowCount);
			Assert.Equal("인건비 지원", Dw(gov).GetItemString(1, "addtext"));
			// The fixture register filters by group name, and so does the book register. An empty
			// book key lists both books, including the one with gindex 0.
			FormPrint fixture = new FormPrint("비품대장", "dw_printFixtureList", "가구", "비품대장 출력");
			Assert.Equal("책상", Dw(fixture).GetItemString(1, "fixturename"));
			Assert.Equal(1, Dw(fixture).RowCount);
			FormPrint books = new FormPrint("도서대장", "dw_printBookList", "동화", "도서대장 출력");
			Assert.Equal(1, Dw(books).RowCount);
			Assert.Equal("해님달님", Dw(books).GetItemString(1, "bookname"));
			FormPrint all = new FormPrint("도서대장", "dw_printBookList", "", "도서대장 출력");
			Assert.Equal(2, Dw(all).RowCount);
			foreach (FormPrint f in new[] { gov, fixture, books, all }) f.Dispose();
		}

		/// <summary>The next modal FormPrint is read by the action, then closed by its close label.</summary>
		static void Preview(Ui ui, Action<FormPrint, DataWindowControl> read) {
			ui.When<FormPrint>(p => { read(p, Dw(p)); Ui.Click(p, "labelClose"); });
		}

		[Fact]
		public void TransferStatementIsPrintedFromTheTransferListWithTheAccountNames() {
			TestDb.Login();
			Code("2", "200", "210", "211", "수용비");
			Code("2", "200", "210", "212", "공공요금");
			// The change is dated in the current year with a fixed month and day, so its date
			// moves with the clock.
			int year = DateTime.Now.Year;
			TestDb.Exec("insert into sCodeChangeTable (noteid, changeDate, fromLCode, fromMCode, fromSCode, fromChange, toLCode, toMCode, toSCode, toChange) values (?, ?, '200', '210', '211', 50000, '200', '210', '212', 50000)",
				TestDb.Id, year + "0410");
			var main = Ui.Main();
			var f = Ui.Menu<FormSCodeChangeList>(main, "과목 전용 조서");
			object[] seen = null;
			using (Ui ui = new Ui()) {
				Preview(ui, (p, dw) => seen = new object[] { p.Text, dw.RowCount, dw.GetItemString(1, "fromscodetext"), dw.GetItemString(1, "toscodetext"), dw.GetItemDouble(1, "tochange"), dw.Describe("t_base.text") });
				Ui.Click(f, "buttonPrint");
			}
			// The print window is expected to carry its title, one row, both account names, the
			// moved amount and the unit label.
			Assert.Equal(new object[] { "과목 전용 조서 출력", 1, "수용비", "공공요금", 50000.0, "(단위 : 원)" }, seen);
			main.Close();
		}

		[Fact]
		public void GeneralLedgerPrintsTheSummaryAndOneAccountFromTheLedgersPrintButtons() {
			TestDb.Login();
			Code("1", "400", "410", "412", "필요경비");
			Note("1", "412", "1", 30000, "교재비");
			Note("1", "412", "2", 5000, "교재비 둘째");
			var main = Ui.Main();
			var all = Ui.Menu<FormAllTreeList>(main, "총계정 원장");
			// Index 2 in both month combos picks the third month, covering both notes: 30000 +
			// 5000 = 35000 of income for 412.
			Ui.Get<ComboBox>(all, "comboBoxYear").SelectedIndex = 2026 - 2005;
			Ui.Get<ComboBox>(all, "comboBoxMonth").SelectedIndex = 2;
			Ui.Get<ComboBox>(all, "comboBoxMonthTo").SelectedIndex = 2;
			using (Ui ui = new Ui()) Ui.Click(all, "buttonPrint");
			DataWindowControl print = Ui.Get<DataWindowControl>(all, "dw_print");
			int r = print.FindRow("scode = '412'", 1, print.RowCount);
			Assert.Equal(new object[] { "dw_printAllTreeList_with_budget", "총 계 정 원 장 (수 입)", "2026 년 3 월", 35000.0 },
				new object[] { print.DataWindowObject, print.Describe("t_title.text"), print.Describe("t_month.text"), print.GetItemDouble(r, "income") });

			var detail = Ui.Menu<FormAllTreeListDetail>(main, "총계정원장 (계정별 현황)");
			Ui.Get<ComboBox>(detail, "comboBoxYear").SelectedIndex = 2026 - 2005;
			Ui.Get<ComboBox>(detail, "comboBoxMonth").SelectedIndex = 2;
			Ui.Get<ComboBox>(detail, "comboBoxMonthTo").SelectedIndex = 2;
			// radioButton2 switches to single-account mode. The mouse-up call opens the code tree,
			// which When answers with 412 before the print click.
			Ui.Get<RadioButton>(detail, "radioButton2").Checked = true;
			using (Ui ui = new Ui()) {
				ui.When<FormCodeTree>(d => { Ui.Get<TextBox>(d, "textBoxSCode").Text = "412"; Ui.Click(d, "buttonOK"); });
				Ui.Call(detail, "textBoxTree_MouseUp", detail, null);
				Ui.Click(detail, "buttonPrint");
			}
			print = Ui.Get<DataWindowControl>(detail, "dw_print");
			Assert.Equal("dw_printAllTree", print.DataWindowObject);
			Assert.Contains("필요경비", print.Describe("t_scodetext.text"));
			// The first two printed rows are skipped, leaving the memos of the two notes in order.
			Assert.Equal(new[] { "교재비", "교재비 둘째" }, Enumerable.Range(1, print.RowCount).Select(i => print.GetItemString(i, "notememo")).Skip(2));
			main.Close();
		}

		/// <summary>FormReadyBudgetList (budget part) opens this with the year; that screen is not in the build yet.</summary>
		[Fact]
		public void ReserveFundStatementCountsDownTheBudgetButNotDeletedUses() {
			TestDb.Login();
			Code("2", "700", "710", "711", "예비비");
			TestDb.Exec("insert into budgetOutputTable (noteid, budgetYear, sCode, budget) values (?, 2026, '711', 500000)", TestDb.Id);
			Note("2", "711", "1", 100000, "긴급 수리");
			// The note with proof 2 is marked deleted right after its insert, so its 50000 must
			// not lower the remainder.
			TestDb.Exec("update noteData set datastatus = 'D' where noteNo = ?", Note("2", "711", "2", 50000, "취소"));
			Note("2", "711", "3", 30000, "비품");
			DataWindowControl dw = Dw(new FormPrint("예비비", "dw_printReadyBudget", "2026", "예비비 사용 조서 출력"));
			Assert.Equal("2026 년 예비비 사용조서", dw.Describe("t_title.text"));
			// 500000 - 100000 = 400000. The deleted use repeats 400000, and the last gives 400000
			// - 30000 = 370000.
			Assert.Equal(new double[] { 400000, 400000, 370000 }, Enumerable.Range(1, 3).Select(i => dw.GetItemDouble(i, "remain")));
			Assert.Equal("예비비", dw.GetItemString(1, "scodetext"));
		}

		/// <summary>No screen of the code opens a receipt; the key is child~!@paid date + year month~!@amount.</summary>
		[Fact]
		public void ReceiptShowsTheChildTheMonthAndTheAmountInWords() {
			TestDb.Login();
			TestDb.Exec("insert into childTable (noteid, chName, chpname) values (?, '가나', '김부모')", TestDb.Id);
			long child = (long)TestDb.Scalar("select childNo from childTable");
			DataWindowControl dw = Dw(new FormPrint("보육료영수증", "dw_printreceipt", child + "~!@20260305202603~!@150000", "보육료 영수증 출력"));
			// 150000 is expected in words and as a bracketed figure, and the paid date is expected
			// split into year, month and day.
			Assert.Equal(new[] { "일금 일십오만원정", "(\\ 150,000)", "가나", "김부모", "2026", "03", "05" },
				new[] { "moneyKorean", "money", "cname", "pname", "year", "month", "realday" }.Select(c => dw.GetItemString(1, c)));
		}

		[Fact]
		public void SettlementAndBudgetSummariesReadTheYearSetByTheBatch() {
			TestDb.Login();
			Code("1", "400", "410", "412", "필요경비");
			Code("2", "200", "210", "211", "수용비");
			// Income 100000 and expense 30000 fall in 2024, income 50000 and expense 20000 in
			// 2025. Each note is moved to its year right after its insert.
			foreach (object[] n in new[] { new object[] { "2024", "1", 100000 }, new object[] { "2024", "2", 30000 }, new object[] { "2025", "1", 50000 }, new object[] { "2025", "2", 20000 } })
				TestDb.Exec("update noteData set noteDateYear = ? where noteNo = ?", n[0], Note((string)n[1], (string)n[1] == "1" ? "412" : "211", "1", (int)n[2], "메모"));
			TestDb.Exec("insert into budgetIncomeTable (noteid, budgetYear, sCode, budget) values (?, 2025, '412', 150000), (?, 2024, '412', 100000)", TestDb.Id, TestDb.Id);
			TestDb.Exec("insert into budgetOutputTable (noteid, budgetYear, sCode, budget) values (?, 2025, '211', 60000)", TestDb.Id);

			// With an empty key, the year comes from setYear, which is called before the
			// DataWindow is read.
			FormPrint report = new FormPrint("결산총괄", "dw_printreportall", "", "결산총괄 출력");
			report.setYear(2025);
			DataWindowControl dw = Dw(report);
			Assert.Equal("2025 년 세입, 세출결산 총괄 설명", dw.Describe("t_title.text"));
			Assert.Equal(new double[] { 150000, 120000, 60000, 20000, 100000 },
				new[] { "budgetIncome", "realIncome", "budgetOutput", "realOutput", "remained" }.Select(c => dw.GetItemDouble(1, c)));

			FormPrint budget = new FormPrint("예산총칙", "dw_printbudgetall", "", "예산총칙 출력");
			budget.setYear(2025);
			dw = Dw(budget);
			Assert.Equal("2025", dw.Describe("t_year1.text"));
			// increaseIncome is expected as the 2025 income budget minus the 2024 one: 150000 -
			// 100000 = 50000.
			Assert.Equal(new double[] { 150000, 60000, 50000 },
				new[] { "budgetIncome", "budgetOutput", "increaseIncome" }.Select(c => dw.GetItemDouble(1, c)));
			report.Dispose();
			budget.Dispose();
		}

		[Fact]
		public void BudgetSummaryComparesWithLastYearsLatestSupplementaryStep() {
			TestDb.Login();
			TestDb.Exec("insert into budgetIncomeTable (noteid, budgetYear, sCode, budget) values (?, 2025, '412', 150000), (?, 2024, '412', 100000)", TestDb.Id, TestDb.Id);
			// With the latest 2024 step at 120000, the increase is 150000 - 120000 = 30000, not
			// measured against the base 100000 or step 1.
			TestDb.Exec("insert into budgetAddIncomeTable (noteid, budgetYear, budgetStep, sCode, budget) values (?, 2024, 1, '412', 110000), (?, 2024, 2, '412', 120000)", TestDb.Id, TestDb.Id);
			FormPrint budget = new FormPrint("예산총칙", "dw_printbudgetall", "", "예산총칙 출력");
			budget.setYear(2025);
			Assert.Equal(30000, Dw(budget).GetItemDouble(1, "increaseIncome"));
			budget.Dispose();
		}

		[Fact]
		public void BatchPrintSavesTheChoicesListsTheContentsAndPrintsEachScreenOfTheChosenMonth() {
			TestDb.Login();
			Code("2", "200", "210", "211", "수용비");
			long no = Note("2", "211", "7", 1500000, "사무용품");
			TestDb.Exec("update noteData set noteDateYear = '2025', noteDateMonth = '11' where noteNo = ?", no);
			var main = Ui.Main();
			using (Ui ui = new Ui()) {
				ui.When<FormBatchPrint>(d => {
					// Index 20 selects 2025 and month index 10 selects November, the period the
					// note was moved to.
					Ui.Get<ComboBox>(d, "comboBoxYear").SelectedIndex = 2025 - 2005;
					Ui.Get<ComboBox>(d, "comboBoxMonth").SelectedIndex = 10;
					// Every box in groupBox1 is checked except the three named, and grouping is
					// turned off.
					foreach (CheckBox box in Ui.Get<GroupBox>(d, "groupBox1").Controls)
						box.Checked = box.Name != "checkBoxCashNote" && box.Name != "checkBoxAllTreeCode" && box.Name != "checkBoxReportNote";
					Ui.Get<CheckBox>(d, "checkBoxGroup").Checked = false;
					Ui.Click(d, "buttonPrint");
				});
				Ui.Menu<FormCashManager>(main, "일괄 출력");
				// The confirmation is expected to be the only message shown during the whole
				// batch.
				Assert.Equal(new[] { "정말로 출력하시겠습니까 ?" }, ui.Messages);
			}
			Assert.Equal("Y", TestDb.Scalar("select outputReport from checkBatchPrintTable"));
			DataWindowControl contents = Ui.Get<DataWindowControl>(main, "dw_printBatchTitle");
			Assert.Equal(new[] { "세입/세출 예산 총칙", "세입/세출 예산 총괄", "세입 예산서", "세출 예산서", "세입 추경 예산서", "세출 추경 예산서", "세입/세출 결산 총괄", "세입 결산서", "세출 결산서",
				"총계정원장 (총괄) (수입)", "총계정원장 (총괄) (지출)", "보육료 대장 (월별)", "보육료대장 (년간)", "급여대장", "지출 (반납) 결의서" },
				Enumerable.Range(1, contents.RowCount).Select(i => contents.GetItemString(i, "title")));
			// Pages are expected to run from 1 to 15, one for each contents row.
			Assert.Equal(Enumerable.Range(1, 15).Select(i => (double)i), Enumerable.Range(1, contents.RowCount).Select(i => contents.GetItemDouble(i, "page")));
			DataWindowControl ledger = Ui.Get<DataWindowControl>(main.MdiChildren.OfType<FormAllTreeList>().Single(), "dw_print");
			Assert.Equal("2025 년 11 월", ledger.Describe("t_month.text"));
			DataWindowControl budget = Ui.Get<DataWindowControl>(main.MdiChildren.OfType<FormBudgetAll>().Single(), "dw_print");
			Assert.Equal("2025 년 세입 세출 예산 총괄", budget.Describe("t_title.text"));
			Assert.Equal("2025 년  세 출 결 산 서", Ui.Get<DataWindowControl>(main.MdiChildren.OfType<FormReportBudgetOutput>().Single(), "dw_print").Describe("t_title.text"));
			// 묶지 않고 찍은 결의서에는 출력일이 남는다.
			Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd"), TestDb.Scalar("select printDate from noteData where noteNo = ?", no));
			// The main window is closed inside a Ui block, like the other UI actions that may show
			// messages.
			using (new Ui()) main.Close();
		}
	}
}
